/*
 * Runs the Outlook 2007 COM add-in. It serves the form region icon, manifest and storage, and
 * picks ribbon XML for each ribbon ID. Ribbon callbacks stop early when
 * ProcessException.bMemoryOut is set; otherwise they pass work to OutlookUtility, the settings and
 * about forms, or the licensing checks. The rules methods wrap RulesModule calls, catch
 * exceptions, log them and return false. SetUserAccounts reads the session's accounts into the
 * static user-name and e-mail lists of OutlookUtility. Ribbon_Load stores the ribbon in _RibbonUI,
 * which DoRibbonRefresh and Inspectors_NewInspector later invalidate; before Ribbon_Load runs,
 * they skip it through null checks.
 */
using System;
using Extensibility;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using ixvoTra.Common.Office;

using System.IO;
using Impact;
using System.Windows.Forms;
using System.Drawing;
using ixvoTra.Rules;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using Exception = System.Exception;

namespace ixvoTra.COM.Outlook2007
{
  /// <summary>
  /// The object for implementing an Add-in.
  /// </summary>
  /// <seealso class='IDTExtensibility2' />
  [GuidAttribute("6CEF6990-FEB0-446F-B035-66ACD3891BF8"), ProgIdAttribute("ixvoTra.COM.Outlook2007.Addin2007"), ComVisible(true)]
  public partial class Addin2007 : IDTExtensibility2, IRibbonExtensibility, FormRegionStartup, ixvoTra.Common.Outlook.IEFAddin
  {
    /// <summary>
    /// Matches the ProgId given in the class attributes.
    /// </summary>
    public const string AddinName = "ixvoTra.COM.Outlook2007.Addin2007";
    /// <summary>
    /// GetFormRegionStorage returns storage only for a region whose name equals this string
    /// exactly, compared ordinally and with case.
    /// </summary>
    private const string __AddinRegionName = "ixvoTraAddinRegion2007";

    #region - Form Region support -

    private FormRegion Region;

    /// <summary>
    /// Gives the same 16-pixel filed icon for every region name, locale and icon kind, converted by
    /// OfficeImageConverter into a picture object for Outlook.
    /// </summary>
    public object GetFormRegionIcon(string FormRegionName, int LCID, OlFormRegionIcon Icon)
    {
      return OfficeImageConverter.Convert(ixvoTra.Common.Outlook.Properties.Resources.FiledIcon_x16);
    }

    /// <summary>
    /// The same manifest resource is returned whatever region name or LCID is asked for.
    /// </summary>
    public object GetFormRegionManifest(string FormRegionName, int LCID)
    {
      return Properties.Resources.ixvoTraFormRegionXml;
    }

    /// <summary>
    /// Any other region name gets null.
    /// </summary>
    public object GetFormRegionStorage(string FormRegionName, object Item, int LCID, OlFormRegionMode FormRegionMode, OlFormRegionSize FormRegionSize)
    {
      if (FormRegionName == Addin2007.__AddinRegionName)
      {
        return Properties.Resources.ixvoTraFormRegionOfs;
      }
      return null;
    }
    #endregion

    /// <summary>
    /// Caches only a positive result. Once the check has returned true, it is not run again; while
    /// it returns false, every read of IsRulesAccessible calls CheckRulesSupported again.
    /// </summary>
    private bool _IsRulesSupported = false;
    public bool IsRulesAccessible
    {
      get
      {
        if (!_IsRulesSupported)
        {
          _IsRulesSupported = RulesModule.CheckRulesSupported();
        }
        return _IsRulesSupported;
      }
    }

    /// <summary>
    /// Returns false when frmRulesManager.Instance is null or when anything throws, since the catch
    /// swallows every exception. With IntPtr.Zero the form is shown without an owner; otherwise the
    /// handle is wrapped as its owner window. SelectedLocation is passed to SetLastLocationIndex
    /// before the form is shown.
    /// </summary>
    public bool ShowRulesManager(IntPtr ParentHWnd, int SelectedLocation = 0)
    {
      try
      {
        frmRulesManager rule_manager = frmRulesManager.Instance;
        if (rule_manager == null)
          return false;

        rule_manager.SetLastLocationIndex(SelectedLocation);

        if (ParentHWnd == IntPtr.Zero)
          rule_manager.Show();
        else
          rule_manager.Show(new HwndWrapper(ParentHWnd));

        rule_manager.Focus();
        rule_manager.BringToFront();
        return true;
      }
      catch
      { }
      return false;
    }

    public void InitRulesModule()
    {
      RulesModule.InitModule();
    }

    /// <summary>
    /// When the download reports failure, returns false. When RemoveCommon is true, common rules
    /// are removed first and the downloaded XML is then imported, even if it is empty. When
    /// RemoveCommon is false, an empty string means only the removal runs. Otherwise the XML is
    /// imported, with MergeRules passed through. Any exception goes to DoSilentProcess and gives
    /// false.
    /// </summary>
    public bool TryApplyCommonRules(bool MergeRules, bool RemoveCommon)
    {
      try
      {
        string XMLRules = null;

        // download rules
        if (Impact.ImpactClient.Instance.GetRulesXml(ref XMLRules))
        {
          if (RemoveCommon)
          {
            if (!RulesModule.RemoveCommonRules())
              return false;
          }
          else
          {
            if (XMLRules == string.Empty)
            {
              // we have empty common rules record - remove all common rules from our ixvoTra profile table and exit
              return RulesModule.RemoveCommonRules();
            }
          }
          return RulesModule.ImportRulesText(XMLRules, MergeRules, true);
        }
        return false;
      }
      catch (Exception e)
      {
        ProcessException.DoSilentProcess(e);
        return false;
      }
    }
    /// <summary>
    /// Finds the item by entry ID in the current session. The as-cast turns any item that is not a
    /// MailItem into null, which returns false without processing.
    /// </summary>
    public bool TryProcessMessage(string MessageId)
    {
      try
      {
        MailItem mail_item = olApplication.Session.GetItemFromID(MessageId) as MailItem;
        if (mail_item == null)
        {
          return false;
        }
        if(!RulesModule.ProcessMessageUnsafe(mail_item))
        {
          return false;
        }
        return true; 
      }
      catch (Exception e)
      {
        ProcessException.DoSilentProcess(e);
        return false;
      }
    }

    /// <summary>
    /// Like TryApplyCommonRules and ExportRulesToFile, this reports errors through DoSilentProcess.
    /// The three rule methods that follow use DoProcess instead.
    /// </summary>
    public bool TryClearRulesList()
    {
      try
      {
        return RulesModule.ClearRulesList();
      }
      catch(Exception e)
      {
        ProcessException.DoSilentProcess(e);
        return false;
      }
    }

    public bool ExportRulesToFile(string Filename)
    {
      try
      {
        return RulesModule.ExportRules(Filename);
      }
      catch (Exception e)
      {
        ProcessException.DoSilentProcess(e);
        return false;
      }
    }

    /// <summary>
    /// An exception is reported and then counts as the message passing no rule criteria.
    /// </summary>
    public bool DoesMessagePassesAnyRuleCriteria(MailItem Message, bool SkipReceiveRules)
    {
      try
      {
        return RulesModule.DoesMessagePassesAnyRuleCriteria(Message, SkipReceiveRules);
      }
      catch (Exception e)
      {
        ProcessException.DoProcess(e);
        return false;
      }
    }

    public bool EnableRules()
    {
      try
      {
        return RulesModule.EnableRules();
      }
      catch (Exception e)
      {
        ProcessException.DoProcess(e);
        return false;
      }
    }

    public bool DisableRules(bool Backup)
    {
      try
      {
        return RulesModule.DisableRules(Backup);
      }
      catch (Exception e)
      {
        ProcessException.DoProcess(e);
        return false;
      }
    }

    /// <summary>
    /// Both TryProcessMessage and SetUserAccounts read the session through this field. It must be
    /// set before they run; otherwise they throw, and their catch blocks handle the exception.
    /// </summary>
    private Microsoft.Office.Interop.Outlook.Application olApplication;
    private object oInstance;
    /// <summary>
    /// Adds entries to the static OutlookUtility lists without clearing them first. Each account
    /// has its own try: a COMException there returns from the whole method, so the remaining
    /// accounts are skipped, while any other exception is reported and the loop moves on to the
    /// next account.
    /// </summary>
    private void SetUserAccounts()
    {
      //  setup username field
      try
      {
        if (olApplication.Session == null)
        {
          Tracer.LogInfo("Application session is empty...");
          return;
        }
        if (olApplication.Session.Accounts == null)
        {
          Tracer.LogInfo("Application session accounts is empty...");
          return;
        }

        foreach (Account account in olApplication.Session.Accounts)
        {
          try
          {
            if (account == null)
            {
              Tracer.LogInfo("Account is null!");
              continue;
            }
            // username
            if (!string.IsNullOrEmpty(account.UserName))
            {
              Tracer.LogInfo("Detected user name - '" + account.UserName + "'");
              OutlookUtility.cslUserNames.Add(account.UserName);
            }

            // email address
            switch (account.AccountType)
            {
              // IMAP and POP3 addresses are stored as given. Exchange addresses are lower-cased
              // before they are added.
              case OlAccountType.olImap:
                Tracer.LogInfo("User account type is IMAP");
                if (!string.IsNullOrEmpty(account.SmtpAddress))
                {
                  Tracer.LogInfo("Detected user email address - '" + account.SmtpAddress + "'");
                  OutlookUtility.cslUserEmails.Add(account.SmtpAddress);
                }
                break;
              case OlAccountType.olPop3:
                Tracer.LogInfo("User account type is POP3");
                if (!string.IsNullOrEmpty(account.SmtpAddress))
                {
                  Tracer.LogInfo("Detected user email address - '" + account.SmtpAddress + "'");
                  OutlookUtility.cslUserEmails.Add(account.SmtpAddress);
                }
                break;
              // For Exchange, every entry of every address list is scanned for an Exchange user
              // whose alias equals the account user name or whose primary SMTP address equals the
              // account's SMTP address. On a match, both the primary SMTP address and the Exchange
              // address are added, and found ends both loops.
              case OlAccountType.olExchange:
                bool found = false;
                Tracer.LogInfo("User account type is MS Exchange");
                // ok, heavy work for exchange users
                if (olApplication.Session.AddressLists == null)
                {
                  Tracer.LogInfo("Session address list is null...");
                  break;
                }
                Tracer.LogInfo("Scanning account address lists...");
                foreach (AddressList list in olApplication.Session.AddressLists)
                {
                  if (list == null)
                  {
                    Tracer.LogInfo("Address list is null...");
                    continue;
                  }
                  if (list.AddressEntries == null)
                  {
                    Tracer.LogInfo("List address entries is null...");
                    continue;
                  }
                  foreach (AddressEntry add in list.AddressEntries)
                  {
                    // A null entry ends the scan of the current list only; the outer loop goes on
                    // to the next address list.
                    if (add == null)
                    {
                      Tracer.LogInfo("Address is null... breaking address search");
                      break;
                    }
                    // only exchange users handling here
                    if (add.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry)
                    {
                      ExchangeUser user_add = add.GetExchangeUser();
                      if (user_add.Alias == account.UserName || user_add.PrimarySmtpAddress == account.SmtpAddress)
                      {

                        Tracer.LogInfo("Detected user email address - '" + user_add.PrimarySmtpAddress.ToLower() + "'");
                        OutlookUtility.cslUserEmails.Add(user_add.PrimarySmtpAddress.ToLower());

                        Tracer.LogInfo("Detected user exchange address - '" + user_add.Address.ToLower() + "'");
                        OutlookUtility.cslUserEmails.Add(user_add.Address.ToLower());

                        found = true;
                        break;
                      }
                    }
                  }//foreach (AddressEntry add in list.AddressEntries)
                  if (found)
                    break;
                }//foreach (AddressList list in olApplication.Session.AddressLists)
                break;
              case OlAccountType.olOtherAccount:
                // ok, statistically impossible to determine, what mask our user uses for display name
                Tracer.LogInfo("User account type is other");
                Tracer.LogInfo("User display name is '" + account.DisplayName + "'");
                string[] m_DisplayNameParts = account.DisplayName.Split(" ".ToCharArray());
                foreach (string part in m_DisplayNameParts)
                {
                  if (Regex.IsMatch(part, @"\b[\w.%-]+@[\w.-]+\.[A-Za-z]{2,4}\b"))
                  {
                    Tracer.LogInfo("Detected user email address - '" + part + "'");
                    OutlookUtility.cslUserEmails.Add(part);
                  }
                }
                break;
            }//switch (account.AccountType)

          }
          catch (COMException cex)
          {
            // sometime it fails... silently exit, though, it's not most good way to make it...
            Tracer.LogInfo("Unhandled COMException - " + cex.Message + "\r\n" + cex.StackTrace);
            // This return also skips the two empty-list checks at the end of the method.
            return;
          }
          catch (Exception ex)
          {
            Tracer.LogInfo("Unhandled exception - " + ex.Message + "\r\n" + ex.StackTrace);
            ProcessException.DoProcess(ex);
          }
        }//foreach (Account account in olApplication.Session.Accounts)

        // These checks only log; no error is raised and the method returns normally.
        if(OutlookUtility.cslUserNames.Count == 0)
        {
          Tracer.LogInfo("Failed to get username for accounts");
        }

        if (OutlookUtility.cslUserEmails.Count == 0)
        {
          Tracer.LogInfo("Failed to get email address for accounts");
        }
      }
      catch (COMException cex)
      {
        // sometime it fails... silently exit, though, it's not most good way to make it...
        Tracer.LogInfo("Unhandled COMException - " + cex.Message + "\r\n" + cex.StackTrace);
        return;
      }
      catch (Exception ex)
      {
        Tracer.LogInfo("Unhandled exception - " + ex.Message + "\r\n" + ex.StackTrace);
        ProcessException.DoProcess(ex);
      }
    }
    private Inspectors f_inspectors;
    /// <summary>
    /// Invalidates the ribbon through the static Instance rather than this, so every new inspector
    /// window asks the ribbon callbacks again for visibility and enabled state.
    /// </summary>
    private void Inspectors_NewInspector(Inspector Inspector)
    {
      if (Addin2007.Instance.RibbonUI != null)
      {
        Addin2007.Instance.RibbonUI.Invalidate();
      }
    }
    /// <summary>
    /// Implements the OnDisconnection method of the IDTExtensibility2 interface.
    /// Receives notification that the Add-in is being unloaded.
    /// </summary>
    /// <param name="DisconnectMode">Describes how the Add-in is being unloaded.</param>
    /// <param name="custom">Array of parameters that are host application specific.</param>
    /// <seealso class='IDTExtensibility2' />
    public void OnDisconnection(Extensibility.ext_DisconnectMode DisconnectMode, ref System.Array custom)
    {
      // Unloaded by the user while Outlook runs on: no OnBeginShutdown came first.
      if (DisconnectMode == Extensibility.ext_DisconnectMode.ext_dm_UserClosed)
        OnBeginShutdown(ref custom);
    }
    /// <summary>
    /// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
    /// Receives notification that the collection of Add-ins has changed.
    /// </summary>
    /// <param name="custom">Array of parameters that are host application specific.</param>
    /// <seealso class='IDTExtensibility2' />		
    public void OnAddInsUpdate(ref System.Array Custom)
    {

    }

    /// <summary>
    /// Implements the OnStartupComplete method of the IDTExtensibility2 interface.
    /// Receives notification that the Add-in is being loaded.
    /// </summary>
    /// <param name="custom">Array of parameters that are host application specific.</param>
    /// <seealso class='IDTExtensibility2' />
    public void OnStartupComplete(ref System.Array Custom)
    {

    }

    #region Ribbon

    public IRibbonUI RibbonUI
    {
      get { return _RibbonUI; }
    }

    private static Addin2007 _Instance;
    /// <summary>
    /// The object Outlook created, kept by OnConnection. Inspectors_NewInspector invalidates its
    /// ribbon.
    /// </summary>
    public static Addin2007 Instance
    {
      get
      {
        return _Instance;
      }
    }

    /// <summary>
    /// Each object built subscribes its own DoRibbonRefresh to the static RibbonShouldRefresh
    /// event, so that event can invalidate this object's ribbon.
    /// </summary>
    public Addin2007()
    {
      OutlookAddin.RibbonShouldRefresh += this.DoRibbonRefresh;
    }

    /// <summary>
    /// The explorer ribbon button. If the control's context is not an Explorer, nothing happens.
    /// </summary>
    public void DoFiling_Action(IRibbonControl control)
    {
      try
      {
        if (ProcessException.bMemoryOut)
          return;

        // Get active exlorer
        Explorer explorer = control.Context as Explorer;
        if (explorer != null)
        {
          OutlookUtility.DoFiling(explorer);
        }
      }
      catch (Exception e)
      {
        ProcessException.DoProcess(e);
      }
    }

    /// <summary>
    /// The inspector counterpart of DoFiling_Action: it files the item open in the inspector the
    /// control belongs to.
    /// </summary>
    public void DoFiling1_Action(IRibbonControl control)
    {
      try
      {
        if (ProcessException.bMemoryOut)
          return;

        Inspector inspector = control.Context as Inspector;
        if (inspector != null)
        {
          OutlookUtility.DoFiling(inspector);
        }
      }
      catch (Exception e)
      {
        ProcessException.DoProcess(e);
      }
    }

    public void OnSearch_Action(IRibbonControl control)
    {
      try
      {
        if (ProcessException.bMemoryOut)
          return;
        OutlookUtility.MakeSearch();
      }
      catch(Exception e)
      {
        ProcessException.DoProcess(e);
      }
    }

    private void RunSetUserAccounts() { this.SetUserAccounts(); }

    /// <summary>
    /// bUseRules is read before the dialog so that, after OK, a change can be detected. A change
    /// from on to off disables rules with the backup choice from the form, and a change from off to
    /// on enables them. StartCheckFolders runs only after OK, but RefreshRnT runs even when the
    /// dialog is cancelled.
    /// </summary>
    public void Settings_OnAction(IRibbonControl control)
    {
      bool UsesRules = Configuration.LocalInstance.bUseRules;

      frmSettings settings = new frmSettings();
      if (settings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        if(UsesRules && !Configuration.LocalInstance.bUseRules)
        {
          OutlookAddin.Instance.AddinInterface.DisableRules(settings.ShouldBackupRules);
        }
        else if(!UsesRules && Configuration.LocalInstance.bUseRules)
        {
          OutlookAddin.Instance.AddinInterface.EnableRules();
        }

        OutlookUtility.StartCheckFolders();
      }
      OutlookAddin.Instance.RefreshRnT();
    }

    public void Help_OnAction(IRibbonControl control)
    {
      // The path is built outside the try so that the catch can log it. Any failure of
      // Process.Start is logged with the same missing-file message.
      string helpFile = System.IO.Path.Combine(Configuration.LocalInstance.sInstallationPath, "help.pdf");
      try
      {
        if (ProcessException.bMemoryOut)
          return;

        System.Diagnostics.Process.Start("file:///" + helpFile);
      }
      catch
      {
        Tracer.LogInfo("File '" + helpFile + "' doesn't exists...");
      }

    }

    /// <summary>
    /// The form is modeless and owned by the Outlook window. Folder checking restarts in
    /// fAbout_FormClosed once the form closes.
    /// </summary>
    public void About_OnAction(IRibbonControl control)
    {
      frmAbout f_about = new frmAbout(OutlookAddin.OutlookWindowPtr);
      f_about.FormClosed += new FormClosedEventHandler(fAbout_FormClosed);
      f_about.Show(new HwndWrapper(OutlookAddin.OutlookWindowPtr));
    }

    private void fAbout_FormClosed(object sender, FormClosedEventArgs e)
    {
      OutlookUtility.StartCheckFolders();
    }

    private void ThreadProc()
    {
      MessageBox.Show("Thread '" + System.Threading.Thread.CurrentThread.Name + "' started!");
    }

    private void Ribbon_Activate()
    {
      _RibbonUI.Invalidate();
    }

    public void Serial_OnAction(IRibbonControl ctl)
    {
      frmSerial.Launch(null);
    }

    public void Rules_OnAction(IRibbonControl ctl)
    {
      ShowRulesManager(IntPtr.Zero);
    }

    public void Context_OnAction(IRibbonControl miSelected)
    {
      // figure out which menu item was selected
      switch (miSelected.Id)
      {
        case "OpenMessage":
          break;
        case "FileTo":
          break;
      }
    }

    private IRibbonUI _RibbonUI;

    /// <summary>
    /// Only the mail-read inspector and the explorer get custom XML. Any other ribbon ID gets an
    /// empty string, so no custom UI is added to that ribbon.
    /// </summary>
    public string GetCustomUI(string ribbonID)
    {
      string retVal = "";

      switch (ribbonID)
      {
        case "Microsoft.Outlook.Mail.Read":
          retVal = GetResourceText("ixvoTra.COM.Outlook2007.RibbonEmail.xml");
          break;
        case "Microsoft.Outlook.Explorer":
          retVal = GetResourceText("ixvoTra.COM.Outlook2007.RibbonExplorer.xml");
          break;
      }

      return retVal;
    }

    /// <summary>
    /// The null check covers RibbonShouldRefresh firing before Outlook has called Ribbon_Load.
    /// </summary>
    private void DoRibbonRefresh(object sender)
    {
      if (_RibbonUI != null)
        _RibbonUI.Invalidate();
    }

    /// <summary>
    /// Outlook passes the ribbon here when it loads; the ribbon is stored so later refreshes can
    /// call Invalidate on it.
    /// </summary>
    public void Ribbon_Load(IRibbonUI ribbonUI)
    {
      this._RibbonUI = ribbonUI;
    }

    /// <summary>
    /// Looks the name up in the Common project's resources. A missing name, a resource that is not
    /// a Bitmap, or an exception each give null.
    /// </summary>
    public Bitmap Ribbon_LoadImage(string imageName)
    {
      try
      {
        return ixvoTra.Common.Properties.Resources.ResourceManager.GetObject(imageName) as Bitmap;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Group visibility doubles as the licensing gate. It returns false when memory is out, when
    /// the EULA is not accepted, when the license is ILLEGAL (which also blocks it), or when the
    /// result is any value not listed. TRIAL hands the decision to SilentTrialCheck, and BASIC and
    /// OVERFLOW show the group.
    /// </summary>
    public bool GetGroupVisible(IRibbonControl ctl)
    {
      try
      {
        if (ProcessException.bMemoryOut)
          return false;

        if (!Configuration.LocalInstance.bUserAgreeWithEula)
          return false;


        #region Validating Silent Common mode
        // When no license is loaded yet, it is built from the trial origin before the check runs.
        if (Licensing.CurrentLicense == null)
          Licensing.UpdateLicense(TrialMaster.GetTrialOrigin());

        LaunchCondition LaunchCheckResult = Licensing.CheckCurrentLicense();

        switch (LaunchCheckResult)
        {
          case LaunchCondition.ILLEGAL:
            {
              Tracer.LogInfo("Licensing check failed");
              TrialMaster.BlockLicense();
              return false;
            }
          case LaunchCondition.TRIAL:
            Tracer.LogInfo("Got trial license");
            return TrialMaster.SilentTrialCheck();

          case LaunchCondition.BASIC:
            Tracer.LogInfo("Got basic license");
            return true;

          case LaunchCondition.OVERFLOW:
            Tracer.LogInfo("Got overflow license");
            return true;
        }

        return false;
        #endregion
      }
      catch(Exception ex)
      {
        ProcessException.DoProcess(ex);
      }
      return false;
    }

    /// <summary>
    /// Only the rules button depends on a check, here whether rules are supported; every other
    /// control is enabled.
    /// </summary>
    public bool GetEnable(IRibbonControl control)
    {
      switch(control.Id)
      {
        case "ixvoTraRulesButton":
          return RulesModule.CheckRulesSupported();
        default:
          return true;
      }
    }
    /// <summary>
    /// Only the rules button is hidden, and only when rules are turned off in the local
    /// configuration; every other control is visible.
    /// </summary>
    public bool GetVisible(IRibbonControl control)
    {
      switch (control.Id)
      {
        case "ixvoTraRulesButton":
          return ixvoTra.Common.Configuration.LocalInstance.bUseRules;
        default:
          return true;
      }
    }

    /// <summary>
    /// Searches the manifest resource names with a case-insensitive ordinal comparison and reads
    /// the first match completely as text. When no name matches, it returns null.
    /// </summary>
    private static string GetResourceText(string resourceName)
    {
      Assembly asm = Assembly.GetExecutingAssembly();
      string[] resourceStreams = asm.GetManifestResourceNames();
      for (int i = 0; i < resourceStreams.Length; i++)
      {
        if (string.Compare(resourceName, resourceStreams[i], StringComparison.OrdinalIgnoreCase) == 0)
        {
          using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(
              resourceStreams[i])))
          {
            if (resourceReader != null)
            {
              return resourceReader.ReadToEnd();
            }
          }
        }
      }
      return null;
    }

    #endregion

  }
}
