using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Impact;
using WinApi;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;

namespace ixvoTra.Common.Outlook
{
    public delegate void RibbonShouldRefreshHandler(object sender);

    /// <summary>
    /// The add-in's hub: the three Outlook add-ins hand the application to Startup, which hooks
    /// Outlook's events, wraps its windows, opens the window DalveMex talks to and starts DalveMex.
    /// </summary>
    public class OutlookAddin
    {
        private const string __sDalveMexExecutable = "DalveMex.exe";
        private const int __iFilingFoldersPeriod = 10000;
        private const int __iDalveMexWaitTries = 60;

        private static OutlookAddin _Instance;

        private bool bStarted;
        private Application oApplication;
        private Explorers oExplorers;
        private Inspectors oInspectors;
        private readonly WrapperIndexer wiWrappers = new WrapperIndexer();
        private Thread thrFilingFolders;
        private readonly ManualResetEvent evtStopFilingFolders = new ManualResetEvent(false);

        public IEFAddin AddinInterface;
        public OfficeSelection OfficeKind;
        public Form frmDrop;

        /// <summary>
        /// Asks the 2007/2010 add-ins to invalidate their ribbons, so every callback is asked again.
        /// </summary>
        public static event RibbonShouldRefreshHandler RibbonShouldRefresh;

        private OutlookAddin()
        {
        }

        public static OutlookAddin Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new OutlookAddin();
                return _Instance;
            }
        }

        /// <summary>
        /// True between Startup and Shutdown.
        /// </summary>
        public static bool CheckAddinStarted()
        {
            return _Instance != null && _Instance.bStarted;
        }

        /// <summary>
        /// The main Outlook window (the active explorer's), the owner of the add-in's dialogs.
        /// </summary>
        public static IntPtr OutlookWindowPtr
        {
            get
            {
                try
                {
                    Explorer oExplorer = OutlookUtility.Application.ActiveExplorer();
                    if (oExplorer != null)
                        return WinApiProvider.FindWindow(null, oExplorer.Caption);
                }
                catch (Exception ex)
                {
                    ProcessException.DoSilentProcess(ex);
                }
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Must be called on Outlook's UI thread: the window DalveMex talks to, the drop panel and
        /// the splash screen are created here and live on this thread.
        /// </summary>
        public void Startup(Application Application, IEFAddin AddinInterface)
        {
            if (bStarted) return;
            try
            {
                Tracer.LogInfo("OutlookAddin.Startup, Outlook " + Application.Version);
                bStarted = true;
                oApplication = Application;
                OutlookUtility.Application = Application;
                this.AddinInterface = AddinInterface;
                OfficeKind = GetOfficeKind(Application.Version);

                // The drop panel is made first: the window DalveMex talks to takes it in its constructor.
                frmDrop = new frmDropBox();
                if (Configuration.LocalInstance.bShowDropPanel)
                    frmDrop.Show();
                frmInterprocessAddin.Instance.Show();
                frmSerial.SupportEmailCallback += OutlookUtility.MakeSupportEmail;
                frmSerial.ActivationRequestCallback += OutlookUtility.MakeActivationRequestEmail;

                Application.NewMailEx += OutlookUtility.OnItemReceived;
                Application.ItemSend += Application_ItemSend;
                HookSentFolder();

                oExplorers = Application.Explorers;
                oExplorers.NewExplorer += Explorers_NewExplorer;
                foreach (Explorer oExplorer in oExplorers)
                    WrapExplorer(oExplorer);
                oInspectors = Application.Inspectors;
                oInspectors.NewInspector += WrapInspector;
                foreach (Inspector oInspector in oInspectors)
                    WrapInspector(oInspector);

                InitRules();

                OutlookUtility.StartCheckFolders();
                evtStopFilingFolders.Reset();
                thrFilingFolders = new Thread(ProcessFilingFoldersLoop);
                thrFilingFolders.Name = "Process filing folders";
                thrFilingFolders.IsBackground = true;
                thrFilingFolders.Start();

                Thread thrDalveMex = new Thread(StartDalveMex);
                thrDalveMex.Name = "Start DalveMex";
                thrDalveMex.IsBackground = true;
                thrDalveMex.Start();

                ShowSplashScreen();
                RefreshRnT();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        public void Shutdown()
        {
            if (!bStarted) return;
            bStarted = false;
            Tracer.LogInfo("OutlookAddin.Shutdown");
            try
            {
                StopFilingFoldersThread();
                oApplication.NewMailEx -= OutlookUtility.OnItemReceived;
                oApplication.ItemSend -= Application_ItemSend;
                frmSerial.SupportEmailCallback -= OutlookUtility.MakeSupportEmail;
                frmSerial.ActivationRequestCallback -= OutlookUtility.MakeActivationRequestEmail;
                foreach (SentFolderInfo sfiSent in OutlookUtility.SentFolders)
                    sfiSent.FolderItems.ItemAdd -= OutlookUtility.SentFolder_ItemAdd;
                OutlookUtility.SentFolders.Clear();
                if (oExplorers != null)
                    oExplorers.NewExplorer -= Explorers_NewExplorer;
                if (oInspectors != null)
                    oInspectors.NewInspector -= WrapInspector;
                wiWrappers.Clear();
                if (frmDrop != null && !frmDrop.IsDisposed)
                    frmDrop.Close();
                frmInterprocessAddin.Instance.SendShutdownToSearchServer();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        public void StopFilingFoldersThread()
        {
            evtStopFilingFolders.Set();
            if (thrFilingFolders != null && thrFilingFolders.IsAlive && thrFilingFolders != Thread.CurrentThread)
                thrFilingFolders.Join(__iFilingFoldersPeriod);
            thrFilingFolders = null;
        }

        /// <summary>
        /// Ribbons and Toolbars: the ribbons are invalidated and the toolbars' visibility is checked again.
        /// </summary>
        public void RefreshRnT()
        {
            RibbonShouldRefreshHandler handler = RibbonShouldRefresh;
            if (handler != null)
                handler(this);
            foreach (WrapperClass wrapper in wiWrappers.Values)
            {
                if (wrapper is ExplorerWrapper)
                    ((ExplorerWrapper)wrapper).RefreshToolbar();
                else if (wrapper is InspectorWrapper)
                    ((InspectorWrapper)wrapper).RefreshToolbar();
            }
        }

        public void WrapInspector(Inspector Inspector)
        {
            try
            {
                if (wiWrappers[Inspector] != null) return;
                InspectorWrapper wrapper = new InspectorWrapper(Inspector);
                wrapper.Closed += Wrapper_Closed;
                wiWrappers.Add(wrapper.Id, wrapper);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void WrapExplorer(Explorer Explorer)
        {
            try
            {
                if (wiWrappers[Explorer] != null) return;
                ExplorerWrapper wrapper = new ExplorerWrapper(Explorer);
                wrapper.Closed += Wrapper_Closed;
                wiWrappers.Add(wrapper.Id, wrapper);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void Explorers_NewExplorer(Explorer Explorer)
        {
            WrapExplorer(Explorer);
            RefreshRnT();
        }

        private void Wrapper_Closed(Guid id)
        {
            wiWrappers.Remove(id);
        }

        private static OfficeSelection GetOfficeKind(string sVersion)
        {
            int iMajor;
            int.TryParse((sVersion ?? string.Empty).Split('.')[0], out iMajor);
            if (iMajor >= 14)
                return OfficeSelection.EqualOrMoreThen2010;
            if (iMajor == 12)
                return OfficeSelection.Before2010;
            return OfficeSelection.Before2007;
        }

        private void HookSentFolder()
        {
            MAPIFolder mfSent = oApplication.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            Items oSentItems = mfSent.Items;
            oSentItems.ItemAdd += OutlookUtility.SentFolder_ItemAdd;
            // The list keeps the Items object alive, and with it the handler.
            OutlookUtility.SentFolders.Add(new SentFolderInfo(mfSent, oSentItems));
        }

        /// <summary>
        /// Filing on send: the user picks the location (and reference) for the mail being sent; the
        /// choice travels with the mail in BillingInformation as "reference|location", which
        /// OutlookUtility.SentFolder_ItemAdd reads when the mail reaches Sent Items. "Cancel send"
        /// in the dialog stops the send.
        /// </summary>
        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            try
            {
                MailItem oMessage = Item as MailItem;
                if (oMessage == null || !Configuration.LocalInstance.bPromptToSaveSentMessages)
                    return;
                // The support and activation mails the add-in sends itself are not asked about.
                if (OutlookUtility.sCSavedSubject != null && oMessage.Subject == OutlookUtility.sCSavedSubject)
                    return;
                frmLocations oLocations = new frmLocations(LocationManagerMode.FilingOnSend, false);
                oLocations.SetSentEmailFiling();
                DialogResult eResult = oLocations.ShowDialog(new HwndWrapper(OutlookWindowPtr));
                if (eResult == DialogResult.Ignore)
                {
                    Cancel = true;
                }
                else if (eResult == DialogResult.OK)
                {
                    oMessage.BillingInformation = oLocations.RefValue + _ixvoTraUtility.__seFilerDelimiter + oLocations.SelectedLocationPath;
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Starts the rules module, after the server's instructions to clear the rules or to apply
        /// the common rules.
        /// </summary>
        private void InitRules()
        {
            try
            {
                if (ImpactClient.Instance.CheckRulesClearRequired())
                    AddinInterface.TryClearRulesList();
                AddinInterface.TryApplyCommonRules(ImpactClient.Instance.CheckRulesMergeRequired(),
                                                   ImpactClient.Instance.CheckCommonRulesRemoveOnMergeRequired());
            }
            catch (Exception ex)
            {
                // The server's instructions are optional; without the server the rules start as they are.
                ProcessException.DoSilentProcess(ex);
            }
            try
            {
                AddinInterface.InitRulesModule();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void ProcessFilingFoldersLoop()
        {
            while (!evtStopFilingFolders.WaitOne(__iFilingFoldersPeriod))
            {
                OutlookUtility.ProcessFilingFolders();
            }
        }

        /// <summary>
        /// Starts DalveMex from the installation folder unless its window is already there, waits
        /// for its window and tells it Outlook is ready.
        /// </summary>
        private void StartDalveMex()
        {
            try
            {
                if (!IsDalveMexRunning())
                {
                    // A configuration made just now has no installation path yet: it is this library's folder.
                    string sFolder = Configuration.LocalInstance.sInstallationPath;
                    if (string.IsNullOrEmpty(sFolder))
                        sFolder = Path.GetDirectoryName(typeof(OutlookAddin).Assembly.Location);
                    string sPath = Path.Combine(sFolder, __sDalveMexExecutable);
                    Tracer.LogInfo("Starting " + sPath);
                    ProcessStartInfo psiDalveMex = new ProcessStartInfo(sPath);
                    psiDalveMex.WorkingDirectory = sFolder;
                    Process.Start(psiDalveMex);
                }
                for (int iTry = 0; iTry < __iDalveMexWaitTries && bStarted; iTry++)
                {
                    if (WinApiProvider.FindWindow(null, frmInterprocessAddin.ADDIN_WINDOW_NAME) != IntPtr.Zero)
                        break;
                    Thread.Sleep(500);
                }
                if (bStarted)
                {
                    frmInterprocessAddin.Instance.SendReadyStatus();
                    frmInterprocessAddin.Instance.SendSyncConfig();
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private static bool IsDalveMexRunning()
        {
            if (WinApiProvider.FindWindow(null, frmInterprocessAddin.ADDIN_WINDOW_NAME) != IntPtr.Zero)
                return true;
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(__sDalveMexExecutable)).Length > 0;
        }

        /// <summary>
        /// The splash screen carries the EULA: it is shown until the EULA is accepted, once after
        /// installation, and whenever "show at start" is on.
        /// </summary>
        private void ShowSplashScreen()
        {
            Configuration cfg = Configuration.LocalInstance;
            if (cfg.bUserAgreeWithEula && cfg.bSplashscreenWasShown && !cfg.bShowSplashscreen)
                return;
            if (!cfg.bSplashscreenWasShown)
            {
                cfg.bSplashscreenWasShown = true;
                cfg.Save();
            }
            frmSplashScreen.Instance.OnEulaCheckPassed += (sender, e) => RefreshRnT();
            frmSplashScreen.Instance.Show();
        }
    }
}
