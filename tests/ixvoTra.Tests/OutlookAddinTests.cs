using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Extensibility;
using ixvoTra.COM.Outlook2003;
using ixvoTra.COM.Outlook2007;
using ixvoTra.COM.Outlook2010;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using Microsoft.Office.Core;
using WinApi;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ixvoTra.Tests
{
    // The add-ins as the Outlook stand-in loads them (issues 6 and 8): OnConnection starts the
    // OutlookAddin hub, the host's close sequence shuts it down; the ribbons and their licence gate.
    public class OutlookAddinTests
    {
        const string __sIpcWindowTitle = "Interprocess_DalveMex_Server_2468246B03884E2D88535A439F53AA88";

        class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
            public object Context { get; set; }
            public string Tag { get { return ""; } }
        }

        // Drops the add-in's window singletons (closing the ones made on this thread), so the next
        // start-up makes its own, as a new Outlook process does.
        static void NewWindows(bool bClose)
        {
            foreach (FieldInfo fi in new[] { typeof(frmInterprocessAddin).GetField("cInstance", BindingFlags.NonPublic | BindingFlags.Static),
                                             typeof(frmSplashScreen).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static) })
            {
                Form frm = (Form)fi.GetValue(null);
                if (bClose && frm != null)
                    frm.Dispose();
                fi.SetValue(null, null);
            }
        }

        // The settings start-up reads, saved (the splash screen reloads them); an empty installation
        // folder, so that no DalveMex is started from it.
        static void Settings(bool bEulaAccepted)
        {
            Configuration cfg = Configuration.LocalInstance;
            cfg.sInstallationPath = FilingTests.NewFolder("install");
            cfg.bUserAgreeWithEula = bEulaAccepted;
            cfg.bSplashscreenWasShown = bEulaAccepted;
            cfg.bShowSplashscreen = !bEulaAccepted;
            cfg.Save();
            NewWindows(false);
        }

        // As VELDANIAOutlookServer's AddinHost.Connect.
        static void Connect(IDTExtensibility2 addin, Outlook.Application app)
        {
            Array aCustom = new object[0];
            addin.OnConnection(app, ext_ConnectMode.ext_cm_Startup, addin, ref aCustom);
            addin.OnStartupComplete(ref aCustom);
        }

        // As AddinHost.Shutdown: OnBeginShutdown, the Explorers' Close, OnDisconnection.
        static void Close(IDTExtensibility2 addin, Outlook.Application app)
        {
            Array aCustom = new object[0];
            addin.OnBeginShutdown(ref aCustom);
            foreach (Outlook.Explorer oExplorer in app.Explorers)
                oExplorer.Close();
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref aCustom);
        }

        // Whatever a failed test left running, and the add-in's windows made on this thread.
        static void StopAll()
        {
            OutlookAddin.Instance.Shutdown();
            NewWindows(true);
        }

        [Fact]
        public void Addin2003StartsTheAddinAndClosingShutsItDown()
        {
            Ui.Run(delegate
            {
                using (FilingTests.DalveMexStandIn frmDalveMex = FilingTests.DalveMexWindow())
                {
                    Settings(false);
                    Outlook.Application app = new Outlook.Application("11.0.0.0", null);
                    Addin2003 addin = new Addin2003();
                    frmSplashScreen frmSplash = frmSplashScreen.Instance;
                    bool bSplashShown = false;
                    frmSplash.Shown += delegate { bSplashShown = true; };
                    try
                    {
                        Connect(addin, app);
                        Assert.True(OutlookAddin.CheckAddinStarted());
                        Assert.Same(app, OutlookUtility.Application);
                        Assert.NotEqual(IntPtr.Zero, WinApiProvider.FindWindow(null, __sIpcWindowTitle));
                        Assert.Single(OutlookUtility.SentFolders);
                        CommandBar cbToolbar = app.ActiveExplorer().CommandBars["ixvoTra"];
                        Assert.Contains(cbToolbar.Controls.Cast<CommandBarControl>(), c => c.Caption == "File");
                        // DalveMex is told to load the configuration (1030, its list of locations).
                        Assert.True(Ui.PumpUntil(() => frmDalveMex.lsMessages.Contains(1030), 30), "no configuration sent");

                        // Without a licence an opened mail shows none of the add-in's buttons.
                        Outlook.MailItem oMail = FilingTests.Receive(app, "Anna Berg", "Opened mail", DateTime.Now);
                        oMail.Display();
                        Ui.PumpUntil(() => false, 1);
                        Assert.DoesNotContain(app.ActiveInspector().CommandBars.Cast<CommandBar>(),
                            cb => cb.Visible && cb.Controls.Cast<CommandBarControl>().Any(c => c.Visible && c.Caption == "File"));
                        app.ActiveInspector().Close(Outlook.OlInspectorClose.olDiscard);

                        // The licence dialog's support button sends the support mail through Outlook,
                        // with the backup files zipped; they stay in the backup folder.
                        Directory.CreateDirectory(Configuration.__sBackupFolder);
                        string sBackup = Path.Combine(Configuration.__sBackupFolder, "kept.msg");
                        File.WriteAllText(sBackup, "backup");
                        frmSerial.Launch(null);
                        Assert.True(Ui.PumpUntil(() => frmSerial.Instance.Visible, 30), "frmSerial was not shown");
                        FilingTests.Field<Button>(frmSerial.Instance, "btnSend").PerformClick();
                        Assert.Contains(app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items.Cast<Outlook.MailItem>(),
                            m => m.Subject.StartsWith("ixvoTra OutlookAddIn support: "));
                        Assert.True(File.Exists(sBackup), "the support mail deleted the backup file");
                        CommonTests.DisposeSerial();

                        // The splash screen asks for the EULA until it is accepted; accepting it is saved.
                        Assert.True(Ui.PumpUntil(() => bSplashShown, 20), "no splash screen");
                        FilingTests.Field<CheckBox>(frmSplash, "chkbUserAgreeWithEula").Checked = true;
                        Button btnConnect = FilingTests.Field<Button>(frmSplash, "btnConnect");
                        Assert.True(Ui.PumpUntil(() => btnConnect.CanSelect, 20));
                        btnConnect.PerformClick();
                        Assert.False(frmSplash.Visible, "splash still shown");
                        Configuration.RefreshLocal();
                        Assert.True(Configuration.LocalInstance.bUserAgreeWithEula);

                        Close(addin, app);
                        Assert.False(OutlookAddin.CheckAddinStarted());
                        Assert.Empty(OutlookUtility.SentFolders);
                    }
                    finally
                    {
                        StopAll();
                    }
                }
            });
        }

        // The ribbon's callbacks are called by name (IDispatch): each name in the XML must be a
        // method of the add-in taking what Outlook hands it.
        // The form region of a filed mail is asked for under the name Outlook's registry holds for it.
        static void CheckConnectionAndRibbons(FilingTests.DalveMexStandIn frmDalveMex, IDTExtensibility2 addin, string sVersion, Func<object> fnInstance, string sRegionName, params string[] asRibbonIds)
        {
            // EULA not accepted: the licence check answers at once, and no background check shows its
            // error box (the service's failure) while this thread pumps.
            Settings(false);
            Outlook.Application app = new Outlook.Application(sVersion, null);
            try
            {
                frmDalveMex.lsMessages.Clear();
                Connect(addin, app);
                Assert.True(OutlookAddin.CheckAddinStarted());
                Assert.True(Ui.PumpUntil(() => frmDalveMex.lsMessages.Contains(1030), 30), "no configuration sent");
                Assert.Same(addin, fnInstance());
                Dictionary<string, Type> dictCallbacks = new Dictionary<string, Type>()
                {
                    { "onAction", typeof(IRibbonControl) }, { "getVisible", typeof(IRibbonControl) }, { "getEnabled", typeof(IRibbonControl) },
                    { "onLoad", typeof(IRibbonUI) }, { "loadImage", typeof(string) }
                };
                foreach (string sId in asRibbonIds)
                {
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(((IRibbonExtensibility)addin).GetCustomUI(sId));
                    foreach (XmlAttribute xa in xd.SelectNodes("//@*"))
                        if (dictCallbacks.ContainsKey(xa.LocalName))
                            Assert.True(addin.GetType().GetMethod(xa.Value, new[] { dictCallbacks[xa.LocalName] }) != null, sId + ": no callback " + xa.Value);
                    XmlElement[] axeButtons = xd.GetElementsByTagName("button").Cast<XmlElement>().ToArray();
                    HashSet<string> hsJobs = new HashSet<string>() { sId == "Microsoft.Outlook.Explorer" ? "DoFiling_Action" : "DoFiling1_Action",
                        "OnSearch_Action", "Settings_OnAction", "Help_OnAction", "About_OnAction", "Serial_OnAction", "Rules_OnAction" };
                    Assert.Superset(hsJobs, new HashSet<string>(axeButtons.Select(xe => xe.GetAttribute("onAction"))));
                    // Serial stays reachable when the licence hides the add-in's group.
                    XmlElement xeSerial = axeButtons.First(xe => xe.GetAttribute("onAction") == "Serial_OnAction");
                    Assert.Equal("", ((XmlElement)xeSerial.ParentNode).GetAttribute("getVisible"));
                }
                Assert.True(string.IsNullOrEmpty(((IRibbonExtensibility)addin).GetCustomUI("Microsoft.Outlook.Contact")));

                // As the Outlook stand-in opens a filed mail: manifest, storage, icon, then the region shown.
                Outlook.FormRegionStartup frs = (Outlook.FormRegionStartup)addin;
                Outlook.MailItem oFiled = (Outlook.MailItem)app.CreateItem(Outlook.OlItemType.olMailItem);
                oFiled.MessageClass = "IPM.Note.ixvoTraAddin.Filed";
                object oManifest = frs.GetFormRegionManifest(sRegionName, 1033);
                XmlDocument xdRegion = new XmlDocument();
                xdRegion.LoadXml(oManifest as string ?? new StreamReader((Stream)oManifest).ReadToEnd());
                XmlElement xeRegion = xdRegion.DocumentElement;
                Assert.Equal(sRegionName, xeRegion["name", xeRegion.NamespaceURI].InnerText);
                Assert.Equal("ixvoTra", xeRegion["title", xeRegion.NamespaceURI].InnerText);
                Assert.NotNull(frs.GetFormRegionStorage(sRegionName, oFiled, 1033, Outlook.OlFormRegionMode.olFormRegionRead, Outlook.OlFormRegionSize.olFormRegionTypeSeparate));
                Assert.NotNull(((stdole.StdPicture)frs.GetFormRegionIcon(sRegionName, 1033, Outlook.OlFormRegionIcon.olFormRegionIconDefault)).Image);
                frs.BeforeFormRegionShow(new Outlook.FormRegion());

                Close(addin, app);
                Assert.False(OutlookAddin.CheckAddinStarted());
            }
            finally
            {
                StopAll();
            }
        }

        [Fact]
        public void Addins2007And2010ConnectAndServeTheirRibbons()
        {
            Ui.Run(delegate
            {
                using (FilingTests.DalveMexStandIn frmDalveMex = FilingTests.DalveMexWindow())
                {
                    CheckConnectionAndRibbons(frmDalveMex, new Addin2007(), "12.0.0.0", () => Addin2007.Instance, "ixvoTraAddinRegion2007", "Microsoft.Outlook.Explorer", "Microsoft.Outlook.Mail.Read");
                    CheckConnectionAndRibbons(frmDalveMex, new Addin2010(), "14.0.0.0", () => Addin2010.Instance, "CustomMailFormRegion1", "Microsoft.Outlook.Explorer", "Microsoft.Outlook.Inspector");
                }
            });
        }

        // DalveMex's list of filed files (WM_COPYDATA 1, split on ";") goes into the links mail, a
        // list of one file too.
        [Fact]
        public void FilesSentByDalveMexGoIntoTheLinksMail()
        {
            Ui.Run(delegate
            {
                OutlookUtility.Application = new Outlook.Application("14.0.0.0", null);
                OutlookUtility.olExplorerLinkItem = null;
                OutlookUtility.lssExplorerFiles.Clear();
                string sFile = Path.Combine(FilingTests.NewFolder("linked"), "filed.msg");
                WinApiProvider.COPYDATASTRUCT cds = new WinApiProvider.COPYDATASTRUCT() { dwData = (IntPtr)0x64, lpData = sFile, cbData = sFile.Length + 1 };
                try
                {
                    WinApiProvider.SendMessage(frmInterprocessAddin.Instance.Handle, 0x4A, 1, ref cds);
                    Assert.Equal(new[] { sFile }, OutlookUtility.lssExplorerFiles.ToArray());
                    Assert.Contains("filed.msg", OutlookUtility.olExplorerLinkItem.HTMLBody);
                }
                finally
                {
                    OutlookUtility.olExplorerLinkItem = null;
                    OutlookUtility.lssExplorerFiles.Clear();
                    NewWindows(true);
                }
            });
        }

        [Fact]
        public void RibbonGroupStaysHiddenWithoutALicence()
        {
            Ui.Run(delegate
            {
                Configuration.LocalInstance.bUserAgreeWithEula = true;
                RibbonControl ctl = new RibbonControl() { Id = "ixvoTraGroup" };
                Assert.False(new Addin2007().GetGroupVisible(ctl));
                Assert.False(new Addin2010().GetGroupVisible(ctl));
            });
        }
    }
}
