using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ixvoTra.COM.Outlook2003
{
    /// <summary>
    /// Main class of Outlook 2003 Addin for ixvoTra
    /// <seealso cref="IDTExtensibility2">IDTExtensibility2</seealso>
    /// </summary>
    [ProgId("ixvoTra.COM.Outlook2003.Addin2003")]
    [Guid("907D0C39-FDB8-4C37-A02E-098BFEB4C481")]
    public class Addin2003 : IEFAddin, IDTExtensibility2
    {
        #region Private fileds

        public const string AddinName = "ixvoTra.COM.Outlook2003.Addin2003";

        // Outlook Application Object
        private Outlook.Application _outApp;
        private object m_Instance;

        #endregion Private fileds

        public Addin2003()
        {
        }

        #region IDTExtensibility2 Members

        /// <summary>
        /// A place to run some code when the host application loads the add-in. 
        /// </summary>
        /// <param name="Application"><see cref="Outlook.Application">Outlook.Application</see></param>
        /// <param name="ConnectMode"><see cref="ext_ConnectMode">ext_ConnectMode</see></param>
        /// <param name="Instance">Indicates that the addin is been created by Outlook-COM</param>
        /// <param name="Custom">Custom parameters</param> 
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object Instance, ref Array Custom)
        {
            try
            {
                // If addin already started then just return.
                if (OutlookAddin.CheckAddinStarted()) return;
                
                // Allowing Visual Style for Dialog ase of Win2k3 and WinXP.
                System.Windows.Forms.Application.EnableVisualStyles();
                _outApp = (Outlook.Application)Application;
                m_Instance = Instance;
                // Checking for which version is going to load this addin...
                if (System.Text.RegularExpressions.Regex.IsMatch(_outApp.Version, "11.0."))
                {
                    Common.Tracer.MakeAddinLog();
                    SetUserAccounts();
                    AddinSettings.Initialize();
                    OutlookAddin.Instance.Startup(_outApp, this);
                }
            }
            catch (Exception e)
            {
                ProcessException.DoProcess(e);
            }
        }

        public void SetUserAccounts()
        {
            try
            {
                if (null == _outApp.Session)
                {
                    Common.Tracer.LogInfo("No MAPISession found. Can not collect user email addresses from Outlook.");
                    return;
                }

                Common.Tracer.LogInfo("Reading current user email address from Outlook. Got: " + _outApp.Session.CurrentUser.Address + " (--- !!!Skipping in LIVE!!!)");
                OutlookUtility.cslUserEmails.Add(_outApp.Session.CurrentUser.Address);

                Common.Tracer.LogInfo("Reading current user email address from Outlook. Got: " + _outApp.Session.CurrentUser.Name + " (--- !!!Skipping in LIVE!!!)");
                OutlookUtility.cslUserNames.Add(_outApp.Session.CurrentUser.Name);


                Common.Tracer.LogInfo("Reading current user email address from Exchange ... START");

                foreach (MAPIFolder folder in _outApp.Session.Folders)
                {
                    string[] folders = folder.Name.ToLower().Split("/\\".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                    foreach (var foldersName in folders)
                    {
                        if (System.Text.RegularExpressions.Regex.IsMatch(foldersName, OutlookUtility.mailFormat))
                        {
                            Common.Tracer.LogInfo("\t" + foldersName + " (--- !!!Skipping in LIVE!!!)");
                            OutlookUtility.cslUserEmails.Add(foldersName);
                        }
                    }
                }
                if (OutlookUtility.cslUserNames.Count == 0)
                {
                    Common.Tracer.LogInfo("Global username list is empty");
                }
                if (OutlookUtility.cslUserEmails.Count == 0)
                {
                    Common.Tracer.LogInfo("Global usermail list is empty");
                }
            }
            catch (Exception exp)
            {
                Common.Tracer.LogInfo("Exception in reading current usre email address: " + exp.Message + "\n" + exp.StackTrace);
                ProcessException.DoProcess(exp);
            }
        }

        /// <summary>
        /// A place to run code when the host application unloads the
        /// add-in. It can also be used to clear variables and do
        ///	other unloading operations.		 
        /// </summary>
        /// <param name="DisconnectMode"><see cref="ext_DisconnectMode">ext_DisconnectMode</see></param>
        /// <param name="custom">Custom serialized information</param>
        public void OnDisconnection(ext_DisconnectMode DisconnectMode, ref Array custom)
        {
            // Unloaded by the user while Outlook runs on: no OnBeginShutdown came first.
            if (DisconnectMode == ext_DisconnectMode.ext_dm_UserClosed)
                OnBeginShutdown(ref custom);
        }

        /// <summary>
        ///  A place to run code after a user-interface update for any reason, such as the loading,
        ///	unloading, or reloading of an add-in.		 
        /// </summary>
        /// <param name="Custom">Custom serialized information</param>
        public void OnAddInsUpdate(ref Array Custom)
        {
        }


        /// <summary>
        /// A place to run code after the host application finishes its
        /// startup sequence if the add-in is initially loaded by the host
        /// application.		 
        /// </summary>
        /// <param name="Custom">Custom serialized information</param>
        public void OnStartupComplete(ref Array Custom)
        {
        }

        /// <summary>
        /// A place to run code before the host application unloads
        /// an add-in that is stored in a file that ends with either
        ///	the .dll or .exe file name extensions.		 
        /// </summary>
        /// <param name="Custom">Custom serialized information</param>
        public void OnBeginShutdown(ref Array Custom)
        {
            OutlookAddin.Instance.StopFilingFoldersThread();
            OutlookAddin.Instance.Shutdown();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #endregion

        public bool IsRulesAccessible
        {
            get { return false; }
        }

        public bool ShowRulesManager(IntPtr ParentHWnd, int SelectedLocation = 0)
        {
            return false;
        }

        public void InitRulesModule()
        {
        }

        public bool TryApplyCommonRules(bool MergeRules, bool RemoveCommon)
        {
            return false;
        }

        public bool TryProcessMessage(string MessageId)
        {
            return false;
        }

        public bool TryClearRulesList()
        {
            return false;
        }

        public bool ExportRulesToFile(string Filename)
        {
            return false;
        }

        public bool DoesMessagePassesAnyRuleCriteria(Outlook.MailItem Message, bool SkipReceiveRules)
        {
            return false;
        }

        public bool EnableRules()
        {
            return false;
        }

        public bool DisableRules(bool Backup)
        {
            return false;
        }
    }
}
