/*
 * Shows the add-in's options dialog and moves values between its controls and the shared
 * Configuration.LocalInstance. When the dialog is shown, OnShown refreshes the configuration,
 * copies every value into the controls with LoadSettings, and then applies the per-setting locks
 * with ReadLocksFromConfiguration. OK writes values and locks back into the configuration, saves
 * it, and tells the other process to resync. Holding Alt when the dialog opens asks for an admin
 * secret. If authentication passes, the lock checkboxes and two upload buttons appear; those
 * buttons serialize a freshly loaded configuration on a worker thread and send it through
 * ImpactClient.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Impact;

namespace ixvoTra.Common
{
	/// <summary>
	/// Summary description for frmSettings.
	/// </summary>
	public class frmSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Link to the other process, or null. Every use in this form is null-checked, either
		/// directly or by the caller's test before ReloadCurrentColumns runs.
		/// </summary>
		public static IInterprocessAddinSide InterprocessComm;

		/// <summary>
		/// Working filename template that the dialog edits. It is taken from the configuration
		/// through Clone in LoadSettings, replaced after a confirmed template edit, and assigned
		/// back to the configuration only by SaveSettings.
		/// </summary>
		private FilenameTemplate ftFT = null;
		/// <summary>
		/// Packed column layout string, kept apart from the configuration until SaveColumnsSettings
		/// copies it over. LoadSettings sets it, ReloadCurrentColumns refreshes it, and a confirmed
		/// column editor replaces it.
		/// </summary>
		private string sOutlookColumns = null;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox checkBoxAddUserRef;
		private System.Windows.Forms.CheckBox checkBoxDeleteMailAfterFiling;
		private System.Windows.Forms.CheckBox checkBoxUserRefRequired;
		private System.Windows.Forms.CheckBox checkBoxDetectSendEvent;
		private System.Windows.Forms.CheckBox checkBoxSaveSentMessages;
		private System.Windows.Forms.Button btnInputSerialKey;
		private System.Windows.Forms.CheckBox checkHideUNC;
		private System.Windows.Forms.Button btnEditTemplate;
		private System.Windows.Forms.CheckBox checkFilingConfirmation;
		private System.Windows.Forms.CheckBox checkBoxShowSplashScreen;
		private System.Windows.Forms.CheckBox checkBoxShowSearchScoring;
		private System.Windows.Forms.CheckBox checkBoxAutosave;
		private System.Windows.Forms.TextBox boxAutosave;
		private System.Windows.Forms.FolderBrowserDialog sourceAutosaveLocation;
		private System.Windows.Forms.RadioButton radioButtonAutosaveForNew;
		private System.Windows.Forms.RadioButton radioButtonAutosaveForFiled;
		private System.Windows.Forms.PictureBox imgAutosaveDefault;
		private System.Windows.Forms.ToolTip toolTips;
		private System.Windows.Forms.CheckBox checkSearchSubfolders;
		private System.Windows.Forms.CheckBox checkBoxShowDropPanel;
		private System.Windows.Forms.Button btnPresetCollections;
		private System.Windows.Forms.CheckBox checkBoxFastDrop;
		private System.Windows.Forms.CheckBox checkBoxFolderFiling;
		private System.Windows.Forms.Button btnBackupConfig;
		private System.Windows.Forms.CheckBox checkUseRules;
		private System.Windows.Forms.CheckBox checkAllowReplicateFolders;
		private System.Windows.Forms.CheckBox checkAllowLocationsSharing;
		private System.Windows.Forms.CheckBox checkAddUserRefLock;
		private System.Windows.Forms.CheckBox checkUserRefRequiredLock;
		private System.Windows.Forms.CheckBox checkAutosaveLock;
		private System.Windows.Forms.CheckBox checkFolderFilingLock;
		private System.Windows.Forms.CheckBox checkDeleteMailAfterFilingLock;
		private System.Windows.Forms.CheckBox checkHideUNCLock;
		private System.Windows.Forms.CheckBox checkDetectSendEventLock;
		private System.Windows.Forms.CheckBox checkSearchSubfoldersLock;
		private System.Windows.Forms.CheckBox checkShowDropPanelLock;
		private System.Windows.Forms.CheckBox checkBoxSaveSentMessagesLocked;
		private System.Windows.Forms.CheckBox checkFilingConfirmationLock;
		private System.Windows.Forms.CheckBox checkShowSearchScoringLock;
		private System.Windows.Forms.CheckBox checkShowSplashScreenLock;
		private System.Windows.Forms.CheckBox checkFastDropLock;
		private System.Windows.Forms.CheckBox checkUseRulesLock;
		private System.Windows.Forms.CheckBox checkAllowReplicateFoldersLock;
		private System.Windows.Forms.CheckBox checkAllowLocationsSharingLock;
		private System.Windows.Forms.CheckBox checkPreventBackupLock;
		private System.Windows.Forms.Label lblLocksGroup;
		private System.Windows.Forms.CheckBox checkFilenameTemplateLock;
		private System.Windows.Forms.CheckBox checkCanChangeLicenseLock;
		private System.Windows.Forms.CheckBox checkPresetCollectionsLock;
		private System.Windows.Forms.PictureBox imgNetworkLocation;
		private System.Windows.Forms.Button btnWriteSettingsToHCPP;
		private System.Windows.Forms.Button btnBackupConfigRules;
		private System.Windows.Forms.Button btnLocationFilters;
		/// <summary>
		/// Text typed at the hidden admin prompt. It is passed unchanged to the admin
		/// authentication and to both upload calls, and stays null if the prompt was never
		/// confirmed.
		/// </summary>
		private string hcppAdminSecret = null;
		/// <summary>
		/// True when Ctrl and Alt were held as the dialog appeared. It reveals the autosave
		/// controls and is one of the two conditions for showing the network-location warning icon.
		/// </summary>
		private bool _bShowDebugButton = false;
		/// <summary>
		/// Set only by the OK handler when the user turns rule detection off: Yes gives true and No
		/// gives false. Cancel leaves the earlier value.
		/// </summary>
		private bool shouldBackupRules = false;

		public frmSettings()
		{
			// Visual styles must be enabled before InitializeComponent creates the controls, or
			// those controls keep the classic look.
			Application.EnableVisualStyles();

			InitializeComponent();

			SetShouldBackupRules(false);
		}

		/// <summary>
		/// The caller reads this after the dialog closes to decide whether the active filing rules
		/// should be backed up.
		/// </summary>
		public bool ShouldBackupRules { get { return shouldBackupRules; } }
		private void SetShouldBackupRules(bool value)
		{
			shouldBackupRules = value;
		}

		/// <summary>
		/// Will load the settings from the config files
		/// and directly into the form
		/// </summary>
		private void LoadSettings()
		{
			// personal
			checkBoxAddUserRef.Checked				  = Configuration.LocalInstance.bAddUserRef;
			// Setting Checked raises CheckedChanged only when the value changes, and the designer
			// default here is unchecked. The handler is therefore called directly so the dependent
			// "required" box gets the right Enabled state even when the stored value is false.
			OnCheckBoxAddUserRefChanged(this, EventArgs.Empty);

			checkBoxDeleteMailAfterFiling.Checked	  = Configuration.LocalInstance.bDeleteMailAfterFiling;
			checkBoxUserRefRequired.Checked			  = Configuration.LocalInstance.bAddUserRefRequired;
			checkFilingConfirmation.Checked			  = Configuration.LocalInstance.bShowFilingConfirmation;
			checkBoxShowSplashScreen.Checked		  = Configuration.LocalInstance.bShowSplashscreen;
			checkBoxDetectSendEvent.Checked			  = Configuration.LocalInstance.bPromptToSendLinks;
			checkBoxShowSearchScoring.Checked		  = Configuration.LocalInstance.bShowSearchScoring;
			checkBoxSaveSentMessages.Checked		  = Configuration.LocalInstance.bPromptToSaveSentMessages;
			checkHideUNC.Checked					  = Configuration.LocalInstance.bHideUNC;
			checkBoxShowDropPanel.Checked			  = Configuration.LocalInstance.bShowDropPanel;
			checkBoxFastDrop.Checked				  = Configuration.LocalInstance.bFastDrop;
			checkSearchSubfolders.Checked			  = Configuration.LocalInstance.bSearchSubfolders;
			checkAllowReplicateFolders.Checked		  = Configuration.LocalInstance.bEnableFoldersReplication;
			checkAllowLocationsSharing.Checked		  = Configuration.LocalInstance.bEnableLocationsSharing;
			
			checkBoxAutosave.Checked = Configuration.LocalInstance.bAutosave;
			radioButtonAutosaveForFiled.Checked    = Configuration.LocalInstance.bAutosaveForFiled;
			// The two radio buttons are always set as opposites, so exactly one is checked
			// whatever the stored flag is.
			radioButtonAutosaveForNew.Checked      = ! Configuration.LocalInstance.bAutosaveForFiled;
			// A null stored location becomes an empty string, so the text box never receives null.
			boxAutosave.Text           = Configuration.LocalInstance.sAutosaveLocation ?? string.Empty;

			checkBoxFolderFiling.Checked			  = Configuration.LocalInstance.bEnableFolderFiling;

			// Passing false lets IsAutosaveLocationExists reuse a cached "missing" result without
			// probing the disk. The warning icon shows only when the location is missing and debug
			// mode is on.
			imgNetworkLocation.Visible = ! this.IsAutosaveLocationExists(false) && _bShowDebugButton;

			// The form edits the result of Clone, not the configuration's own template, so Cancel
			// leaves the configuration's template as it was.
			ftFT                   = Configuration.LocalInstance.ftFilename.Clone() as FilenameTemplate;

			// A null stored column layout becomes an empty string before it is kept.
			sOutlookColumns = (Configuration.LocalInstance.sColumnsByOrder ?? string.Empty).Clone() as string;
			checkUseRules.Checked					  = Configuration.LocalInstance.bUseRules;
		}

		/// <summary>
		/// Applies the locks of the configuration to the form elements
		/// </summary>
		private void ReadLocksFromConfiguration()
		{
			// Each editable control is enabled only when its setting is not forced. Each lock
			// checkbox then mirrors the forced flag. Setting a lock's Checked fires
			// OnCheckBoxSettingsLockChanged when the value changes, and that handler sets the same
			// Enabled state again. Both autosave radio buttons follow the one AutosaveForFiled
			// lock, and the Filters button follows the autosave-location lock.
			Configuration cfg = Configuration.LocalInstance;
			checkBoxAddUserRef.Enabled            = ! cfg._bAddUserRef.bForced;
			checkBoxUserRefRequired.Enabled       = ! cfg._bAddUserRefRequired.bForced;
			checkBoxDeleteMailAfterFiling.Enabled = ! cfg._bDeleteMailAfterFiling.bForced;
			checkBoxSaveSentMessages.Enabled      = ! cfg._bPromptToSaveSentMessages.bForced;
			checkBoxDetectSendEvent.Enabled       = ! cfg._bPromptToSendLinks.bForced;
			checkHideUNC.Enabled                  = ! cfg._bHideUNC.bForced;
			checkBoxShowSplashScreen.Enabled      = ! cfg._bShowSplashscreen.bForced;
			checkFilingConfirmation.Enabled       = ! cfg._bShowFilingConfirmation.bForced;
			checkBoxShowSearchScoring.Enabled     = ! cfg._bShowSearchScoring.bForced;
			checkSearchSubfolders.Enabled         = ! cfg._bSearchSubfolders.bForced;
			checkBoxAutosave.Enabled              = ! cfg._bAutosave.bForced;
			radioButtonAutosaveForFiled.Enabled   = ! cfg._bAutosaveForFiled.bForced;
			radioButtonAutosaveForNew.Enabled     = ! cfg._bAutosaveForFiled.bForced;
			btnLocationFilters.Enabled            = ! cfg._sAutosaveLocation.bForced;
			btnInputSerialKey.Enabled             = ! cfg._bCanChangeLicense.bForced;
			btnEditTemplate.Enabled               = ! cfg._ftFilename.bForced;
			btnPresetCollections.Enabled          = ! cfg._sColumnsByOrder.bForced;
			checkBoxShowDropPanel.Enabled         = ! cfg._bShowDropPanel.bForced;
			checkBoxFastDrop.Enabled              = ! cfg._bFastDrop.bForced;
			checkBoxFolderFiling.Enabled          = ! cfg._bEnableFolderFiling.bForced;
			btnBackupConfig.Enabled               = ! cfg._bPreventBackup.bForced;
			checkUseRules.Enabled                 = ! cfg._bUseRules.bForced;
			checkAllowReplicateFolders.Enabled    = ! cfg._bEnableFoldersReplication.bForced;
			checkAllowLocationsSharing.Enabled    = ! cfg._bEnableLocationsSharing.bForced;

			checkAddUserRefLock.Checked            = cfg._bAddUserRef.bForced;
			checkUserRefRequiredLock.Checked       = cfg._bAddUserRefRequired.bForced;
			checkAutosaveLock.Checked              = cfg._bAutosave.bForced;
			checkFolderFilingLock.Checked          = cfg._bEnableFolderFiling.bForced;
			checkDeleteMailAfterFilingLock.Checked = cfg._bDeleteMailAfterFiling.bForced;
			checkHideUNCLock.Checked               = cfg._bHideUNC.bForced;
			checkBoxSaveSentMessagesLocked.Checked = cfg._bPromptToSaveSentMessages.bForced;
			checkDetectSendEventLock.Checked       = cfg._bPromptToSendLinks.bForced;
			checkSearchSubfoldersLock.Checked      = cfg._bSearchSubfolders.bForced;
			checkShowDropPanelLock.Checked         = cfg._bShowDropPanel.bForced;
			checkFilingConfirmationLock.Checked    = cfg._bShowFilingConfirmation.bForced;
			checkShowSearchScoringLock.Checked     = cfg._bShowSearchScoring.bForced;
			checkShowSplashScreenLock.Checked      = cfg._bShowSplashscreen.bForced;
			checkFastDropLock.Checked              = cfg._bFastDrop.bForced;
			checkUseRulesLock.Checked              = cfg._bUseRules.bForced;
			checkAllowReplicateFoldersLock.Checked = cfg._bEnableFoldersReplication.bForced;
			checkAllowLocationsSharingLock.Checked = cfg._bEnableLocationsSharing.bForced;
			checkPreventBackupLock.Checked         = cfg._bPreventBackup.bForced;
			checkFilenameTemplateLock.Checked      = cfg._ftFilename.bForced;
			checkCanChangeLicenseLock.Checked      = cfg._bCanChangeLicense.bForced;
			checkPresetCollectionsLock.Checked     = cfg._sColumnsByOrder.bForced;
		}

		/// <summary>
		/// Collects requested attributes of the form elements
		/// and saves them to the Configuration
		/// </summary>
		private void SaveSettings(Configuration cfg)
		{
			// personal configuration
			cfg.bAddUserRef              = checkBoxAddUserRef.Checked;
			cfg.bAddUserRefRequired		 = checkBoxUserRefRequired.Checked;
			cfg.bDeleteMailAfterFiling   = checkBoxDeleteMailAfterFiling.Checked;
			cfg.bPromptToSendLinks       = checkBoxDetectSendEvent.Checked;
			cfg.bPromptToSaveSentMessages = checkBoxSaveSentMessages.Checked;
			cfg.bHideUNC                 = checkHideUNC.Checked;
			cfg.bShowSplashscreen        = checkBoxShowSplashScreen.Checked;
			cfg.bShowFilingConfirmation  = checkFilingConfirmation.Checked;
			cfg.bShowSearchScoring       = checkBoxShowSearchScoring.Checked;
			cfg.bSearchSubfolders		 = checkSearchSubfolders.Checked;
			cfg.bFastDrop				 = checkBoxFastDrop.Checked;
			cfg.bAutosave                = checkBoxAutosave.Checked;
			cfg.bAutosaveForFiled        = radioButtonAutosaveForFiled.Checked;
			cfg.sAutosaveLocation        = boxAutosave.Text;
			cfg.bEnableFolderFiling      = checkBoxFolderFiling.Checked;
			// Assigns the working template object itself, which is either the clone made in
			// LoadSettings or one returned by the template editor.
			cfg.ftFilename               = ftFT;
			cfg.bShowDropPanel			 = checkBoxShowDropPanel.Checked;
			cfg.bUseRules				 = checkUseRules.Checked;
			cfg.bEnableFoldersReplication = checkAllowReplicateFolders.Checked;
			cfg.bEnableLocationsSharing	  = checkAllowLocationsSharing.Checked;

			SaveColumnsSettings(cfg);
		}
		/// <summary>
		/// The inverse of the lock half of ReadLocksFromConfiguration: each of the 21 lock
		/// checkboxes sets the forced flag of its setting. Like SaveSettings, it writes nothing to
		/// disk.
		/// </summary>
		private void WriteLocksToConfiguration(Configuration cfg)
		{
			cfg._bAddUserRef.bForced                 = checkAddUserRefLock.Checked;
			cfg._bAddUserRefRequired.bForced         = checkUserRefRequiredLock.Checked;
			cfg._bAutosave.bForced                   = checkAutosaveLock.Checked;
			cfg._bEnableFolderFiling.bForced         = checkFolderFilingLock.Checked;
			cfg._bDeleteMailAfterFiling.bForced      = checkDeleteMailAfterFilingLock.Checked;
			cfg._bHideUNC.bForced                    = checkHideUNCLock.Checked;
			cfg._bPromptToSaveSentMessages.bForced   = checkBoxSaveSentMessagesLocked.Checked;
			cfg._bPromptToSendLinks.bForced          = checkDetectSendEventLock.Checked;
			cfg._bSearchSubfolders.bForced           = checkSearchSubfoldersLock.Checked;
			cfg._bShowDropPanel.bForced              = checkShowDropPanelLock.Checked;
			cfg._bShowFilingConfirmation.bForced     = checkFilingConfirmationLock.Checked;
			cfg._bShowSearchScoring.bForced          = checkShowSearchScoringLock.Checked;
			cfg._bShowSplashscreen.bForced           = checkShowSplashScreenLock.Checked;
			cfg._bFastDrop.bForced                   = checkFastDropLock.Checked;
			cfg._bUseRules.bForced                   = checkUseRulesLock.Checked;
			cfg._bEnableFoldersReplication.bForced   = checkAllowReplicateFoldersLock.Checked;
			cfg._bEnableLocationsSharing.bForced     = checkAllowLocationsSharingLock.Checked;
			cfg._bPreventBackup.bForced              = checkPreventBackupLock.Checked;
			cfg._ftFilename.bForced                  = checkFilenameTemplateLock.Checked;
			cfg._bCanChangeLicense.bForced           = checkCanChangeLicenseLock.Checked;
			cfg._sColumnsByOrder.bForced             = checkPresetCollectionsLock.Checked;
		}

		private void OnCheckBoxAddUserRefChanged(object sender, System.EventArgs e)
		{
			// The "required" option is usable only while manual references are allowed and the
			// option is not forced. For example, unchecking "Allow manual references" disables it
			// even if its lock is clear. This reads the configuration's forced flag, not the lock
			// checkbox on the form.
			checkBoxUserRefRequired.Enabled = checkBoxAddUserRef.Checked && !Configuration.LocalInstance._bAddUserRefRequired.bForced;
		}

		private void OnBtnInputSerialKeyClick(object sender, System.EventArgs e)
		{
			frmSerial.Launch(this);
		}

		private void OnBtnEditTemplateClick(object sender, System.EventArgs e)
		{
			// The editor receives a clone. After OK the result is cloned again before being kept,
			// and Cancel leaves ftFT unchanged.
			frmTemplate f = new frmTemplate(ftFT.Clone() as FilenameTemplate);
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				ftFT = (f.ftFT.Clone() as FilenameTemplate);
			}
		}

		/// <summary>
		/// On success the user gets a confirmation. On any exception the error is only written to
		/// the log and no message is shown.
		/// </summary>
		private void OnBtnBackupConfiguration(object sender, EventArgs e)
		{
			try
			{
				Configuration.Backup(false);
				MessageBox.Show(this, "Configuration successfully saved at the parent folder of Alternative Locations config file", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception x)
			{
				Tracer.LogError("[OnSaveConfiguration] Save operation was failed [" + x.GetType() + "] " + x.Message);
			}
		}

		/// <summary>
		/// Activate editing of columns by user
		/// See frmColumnEditor
		/// </summary>
		private void OnBtnPresetCollectionsClick(object sender, System.EventArgs e)
		{
			ShowColumnsDialog();
		}

		private void ShowColumnsDialog()
		{
			// The configuration is reloaded first so the editor starts from the current stored
			// layout rather than the one loaded when the dialog opened.
			Configuration.RefreshLocal();
			string[] asNames;
			bool[] abVisible;
			frmColumnEditor.UnpackColumnsInfo(Configuration.LocalInstance.sColumnsByOrder ?? string.Empty, out asNames, out abVisible);
			// An empty name or visibility list means nothing usable is stored. If the other
			// process is reachable, it is asked to save its current columns, which are then read
			// back.
			if ((asNames.Length == 0 || abVisible.Length == 0) && InterprocessComm != null)
			{
				ReloadCurrentColumns(out asNames, out abVisible);
			}
			else
			{
				foreach (string sColumn in asNames)
				{
					// A single null column name also triggers the reload. The loop stops there
					// because asNames and abVisible have just been replaced.
					if (sColumn == null && InterprocessComm != null)
					{
						ReloadCurrentColumns(out asNames, out abVisible);
						break;
					}
				}
			}
			// When no reload happened or the other process is unavailable, the editor receives
			// whatever was unpacked, possibly empty arrays.
			frmColumnEditor f = new frmColumnEditor(asNames, abVisible);
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				// The packed result is built from the same arrays that were given to the editor,
				// and it is kept only after OK.
				sOutlookColumns = frmColumnEditor.PackColumnsInfo(asNames, abVisible);
			}
		}

		/// <summary>
		/// The order matters: the other process saves its columns first, the configuration is
		/// refreshed second, and only then is the stored string read. Reading earlier would return
		/// the old layout. sOutlookColumns is updated as well, so saving the dialog keeps the
		/// reloaded layout even if the column editor is later cancelled.
		/// </summary>
		private void ReloadCurrentColumns(out string[] asNames, out bool[] abVisible)
		{
			InterprocessComm.SendSaveCurrentColumns();
			Configuration.RefreshLocal();
			sOutlookColumns = Configuration.LocalInstance.sColumnsByOrder.Clone() as string;
			frmColumnEditor.UnpackColumnsInfo(Configuration.LocalInstance.sColumnsByOrder ?? string.Empty, out asNames, out abVisible);
		}

		private void SaveColumnsSettings(Configuration cfg)
		{
			cfg.sColumnsByOrder = sOutlookColumns;
		}

		/// <summary>
		/// This method implements a complex logic of network location detection
		/// </summary>
		private bool IsAutosaveLocationExists(bool bNotBusy)
		{
			if (string.IsNullOrEmpty(Configuration.LocalInstance.sAutosaveLocation))
			{
				return true;
			}

			bool IsExists;
			if (Configuration.LocalInstance.bAutosaveLocationNotExists && ! bNotBusy)
			{
				IsExists = false;
			}
			else
			{
				IsExists = Directory.Exists(Configuration.LocalInstance.sAutosaveLocation);
				Configuration.LocalInstance.bAutosaveLocationNotExists = ! IsExists;
			}

			return IsExists;
		}

		private void OnCheckBoxChanged_AutosaveChanged(object sender, System.EventArgs e)
		{
			// The four autosave sub-controls are enabled only when autosave is checked and its
			// lock is clear. For example, checked with the lock set disables all four.
			boxAutosave.Enabled = checkBoxAutosave.Checked && ! checkAutosaveLock.Checked;
			btnLocationFilters.Enabled = checkBoxAutosave.Checked && ! checkAutosaveLock.Checked;
			radioButtonAutosaveForFiled.Enabled = checkBoxAutosave.Checked && ! checkAutosaveLock.Checked;
			radioButtonAutosaveForNew.Enabled = checkBoxAutosave.Checked && ! checkAutosaveLock.Checked;
		}

		/// <summary>
		/// The Filters button opens the folder picker. The new path appears in the read-only text
		/// box and reaches the configuration only when OK runs SaveSettings.
		/// </summary>
		private void OnBtnAutosaveLocationClick(object sender, System.EventArgs e)
		{
			if (sourceAutosaveLocation.ShowDialog(this) == DialogResult.OK)
			{
				boxAutosave.Text = sourceAutosaveLocation.SelectedPath;
				// Passing true forces a fresh disk probe instead of trusting the cached "missing"
				// flag.
				imgNetworkLocation.Visible = ! IsAutosaveLocationExists(true) && _bShowDebugButton;
			}
		}

		private void OnBtnOKClicked(object sender, System.EventArgs e)
		{
			// Turning rules off when they were on asks whether to keep the rules. Cancel returns
			// before anything is saved, so the dialog stays open with its edits.
			if (Configuration.LocalInstance.bUseRules && ! checkUseRules.Checked)
			{
				switch (MessageBox.Show(this, "Some filing rules are active, previously saved in the configuration. These rules will not be applied without detection. Your may save the rules for later use. Save them now?", string.Empty, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
				{
					case DialogResult.Yes:
						SetShouldBackupRules(true);
						break;
					case DialogResult.No:
						SetShouldBackupRules(false);
						break;
					case DialogResult.Cancel:
						return;
				}
			}
			// Turning rules on only shows a notice; the new value is saved by the steps that
			// follow.
			if (! Configuration.LocalInstance.bUseRules && checkUseRules.Checked)
			{
				MessageBox.Show(this, "Rule detection has been activated. Rules will be taken after restart." + "\n\r" + "Upon restart, click any message to trigger the prompt to select the rules, or use the 'Run Rules' button from the Actions tab", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			// Values and locks are both written into the live instance before Save, so a single
			// write to disk persists both.
			SaveSettings(Configuration.LocalInstance);
			WriteLocksToConfiguration(Configuration.LocalInstance);
			Configuration.LocalInstance.Save();
			// The other process is told to sync only after the save, so it reads the new values.
			// The drop panel's visibility is applied directly here.
			if (InterprocessComm != null)
			{
				if (InterprocessComm.frmDropPanel != null)
				{
					InterprocessComm.frmDropPanel.Visible = Configuration.LocalInstance.bShowDropPanel;
				}

				InterprocessComm.SendSyncConfig();
				InterprocessComm.SendUpdateColumns();
			}

			// A modeless form has to close itself. For a modal one, setting DialogResult closes it
			// and reports OK to the caller.
			if (! Modal)
			{
				Close();
			}
			else
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Each lock disables its own target control while checked and enables it when cleared,
		/// without looking at the forced flags. The autosave lock affects only the autosave
		/// checkbox here; its sub-controls are handled by OnCheckBoxChanged_AutosaveChanged. A
		/// sender that matches no lock changes nothing.
		/// </summary>
		private void OnCheckBoxSettingsLockChanged(object sender, System.EventArgs e)
		{
			if(sender == checkAddUserRefLock)
			{
				checkBoxAddUserRef.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkUserRefRequiredLock)
			{
				checkBoxUserRefRequired.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkAutosaveLock)
			{
				checkBoxAutosave.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkFolderFilingLock)
			{
				checkBoxFolderFiling.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkDeleteMailAfterFilingLock)
			{
				checkBoxDeleteMailAfterFiling.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkHideUNCLock)
			{
				checkHideUNC.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkPreventBackupLock)
			{
				btnBackupConfig.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkFilenameTemplateLock)
			{
				btnEditTemplate.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkCanChangeLicenseLock)
			{
				btnInputSerialKey.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkPresetCollectionsLock)
			{
				btnPresetCollections.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkBoxSaveSentMessagesLocked)
			{
				checkBoxSaveSentMessages.Enabled = !(sender as CheckBox).Checked;
			}
			else if (sender == checkDetectSendEventLock)
			{
				checkBoxDetectSendEvent.Enabled = ! (sender as CheckBox).Checked;
			}
			else if (sender == checkSearchSubfoldersLock)
			{
				checkSearchSubfolders.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkShowDropPanelLock)
			{
				checkBoxShowDropPanel.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkFilingConfirmationLock)
			{
				checkFilingConfirmation.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkShowSearchScoringLock)
			{
				checkBoxShowSearchScoring.Enabled = ! (sender as CheckBox).Checked;
			}
			else if (sender == checkShowSplashScreenLock)
			{
				checkBoxShowSplashScreen.Enabled = ! (sender as CheckBox).Checked;
			} 
			else if(sender == checkFastDropLock)
			{
				checkBoxFastDrop.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkUseRulesLock)
			{
				checkUseRules.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkAllowReplicateFoldersLock)
			{
				checkAllowReplicateFolders.Enabled = ! (sender as CheckBox).Checked;
			}
			else if(sender == checkAllowLocationsSharingLock)
			{
				checkAllowLocationsSharing.Enabled = ! (sender as CheckBox).Checked;
			}
		}

		private void OnSaveHcppdSettingsClick(object sender, EventArgs e)
		{
			// Runs on a thread named WriteConfig. It loads a separate configuration from the two
			// stored paths, overlays the form's values and locks, and serializes it with SaveTo
			// into a temporary file. The file's text is read, the file is deleted, and the text is
			// uploaded with the admin secret. Because a separate configuration is used,
			// Configuration.LocalInstance is not changed.
			new Thread(() =>
			{
				Configuration cfg;
				Configuration.LoadFromFiles(Configuration.__sConfigFullpath, Configuration.__sLocationsFullpath, out cfg);
				string sTempPath = Path.GetTempFileName();

				SaveSettings(cfg);
				WriteLocksToConfiguration(cfg);
				cfg.SaveTo(sTempPath, null, null);
				string data = File.ReadAllText(sTempPath);
				File.Delete(sTempPath);

				bool success = ImpactClient.Instance.SetCommonConfigXML(data, hcppAdminSecret);
				// The result message box is shown on the UI thread through Invoke, parented to
				// this form.
				Invoke(new MethodInvoker(() =>
				{
					MessageBox.Show(this, success ? "Settings were applied" : "Unable to upload shared settings", string.Empty, MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
				}));
			}){ Name = "WriteConfig" }.Start();
		}

		private void OnWriteSettingsToHCPPClick(object sender, EventArgs e)
		{
			// Wired to the "Backup Filing Rules" button. It follows the same load, overlay and
			// temp-file steps as the options upload, but serializes only cfg.Locations and sends
			// it with SetCommonLocationsXML on a thread named WriteLocations.
			new Thread(new ThreadStart(() =>
			{
				Configuration cfg;
				Configuration.LoadFromFiles(Configuration.__sConfigFullpath, Configuration.__sLocationsFullpath, out cfg);
				string sTempPath = Path.GetTempFileName();

				SaveSettings(cfg);
				WriteLocksToConfiguration(cfg);
				cfg.Locations.Save(sTempPath);
				string data = File.ReadAllText(sTempPath);
				File.Delete(sTempPath);

				bool success = ImpactClient.Instance.SetCommonLocationsXML(data, hcppAdminSecret);

				// must be invoked from main thread: cause there is modal dialog
				Invoke(new MethodInvoker(() =>
				{  MessageBox.Show(this, success ? "Settings were applied" : "Unable to upload shared settings", string.Empty, MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Warning);  }));
			})){ Name = "WriteLocations" }.Start();
		}

		/// <summary>
		/// For a modal dialog the Cancel button's DialogResult closes it, so only a modeless form
		/// needs an explicit Close. Nothing is saved in either case.
		/// </summary>
		private void OnCancelClicked(object sender, System.EventArgs e)
		{
			if (! Modal)
			{  Close();  }
		}

		private void OnLoad(object sender, EventArgs e)
		{
			Application.EnableVisualStyles();
		}

		/// <summary>
		/// The modifier keys are read at the moment the dialog appears. Ctrl+Shift selects the long
		/// version text for the title, and Ctrl+Alt turns on debug mode.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			if (! Modal)
			{  ShowInTaskbar = true;  }

			bool bShowLongVersion = (ModifierKeys & Keys.Control) != 0 && (ModifierKeys & Keys.Shift) != 0;
			// The flag is set before LoadSettings, because LoadSettings reads it to decide on the
			// warning icon.
			_bShowDebugButton = (ModifierKeys & Keys.Control) != 0 && (ModifierKeys & Keys.Alt) != 0;

			Configuration.RefreshLocal();
			LoadSettings();
			ReadLocksFromConfiguration();

			// Debug mode reveals the hidden autosave controls, applies their enabled rules, and
			// makes the form taller to fit them.
			if (_bShowDebugButton)
			{
				checkBoxAutosave.Visible = true;
				radioButtonAutosaveForFiled.Visible = true;
				radioButtonAutosaveForNew.Visible = true;
				boxAutosave.Visible = true;
				btnLocationFilters.Visible = true;
				OnCheckBoxChanged_AutosaveChanged(this, System.EventArgs.Empty);

				this.Height = 652;
			}

			// The active state of the short and long direction items in the stored template is
			// copied into frmTemplate's static flags before any template editing.
			foreach (FilenameTemplateItem ftiItem in Configuration.LocalInstance.ftFilename)
			{
				if (ftiItem.tctType == TemplateConstantType.fntcDirShort)
				{
					frmTemplate.bDirectionMark = ftiItem.bActive;
				}
				if (ftiItem.tctType == TemplateConstantType.fntcDirLong)
				{
					frmTemplate.bDirectionMarkLong = ftiItem.bActive;
				}
			}

			// The chosen version text is appended in parentheses only when it is non-empty;
			// otherwise the title stays as it was.
			string s = bShowLongVersion ? AddinSettings.Version3 : AddinSettings.Version2;
			if (! string.IsNullOrEmpty(s))
			{
				this.Text += " (" + s + ")";
			}

			AskAdminAndDoMagic();
		}

		/// <summary>
		/// The secret prompt is built every time but shown only when Alt is held. The &amp;&amp;
		/// stops ShowDialog from running otherwise. Ctrl+Alt therefore both turns on debug mode and
		/// opens the prompt.
		/// </summary>
		private void AskAdminAndDoMagic()
		{
			bool bAltPressed = (ModifierKeys & Keys.Alt) != 0;
			frmInputText frmGetAssessKey = new frmInputText("Hidden Message", "Enter to show hidden controls via breaking the fifth Lou Bega's rule", true);
			if(bAltPressed && frmGetAssessKey.ShowDialog() == DialogResult.OK)
			{
				hcppAdminSecret = frmGetAssessKey.TypedText;
				// On confirmation the secret is kept for later uploads and admin authentication
				// starts. The callback changes the layout only when AuthPassed is true; otherwise
				// nothing in it runs.
				ImpactClient.Instance.StartTryAuthAdmin(hcppAdminSecret, (o, evtArgs) =>
				{
					if(evtArgs.AuthPassed)
					{
						// Layout is suspended so all the visibility changes and moves are applied
						// in one pass. The finally block resumes it even if a step throws.
						SuspendLayout();
						try
						{
							imgAutosaveDefault.Visible = false;

							// The lock checkboxes (the autosave one only while autosave is shown), the
							// lock label and the upload buttons are made visible. Other buttons and
							// checkboxes anchored left but not right move 26 pixels right, beside
							// their locks, for example checkBoxAddUserRef from x=16 to x=42. Radio
							// buttons and the text box are not moved.
							foreach(Control ctrl in Controls)
							{
								if((ctrl.Name.Contains("Lock") && (ctrl != checkAutosaveLock || checkBoxAutosave.Visible)) || ctrl == lblLocksGroup || ctrl == btnWriteSettingsToHCPP || ctrl == btnBackupConfigRules)
								{
									ctrl.Visible = true;
								}
								else if(ctrl is Button || ctrl is CheckBox)
								{
									// Only controls anchored to the left edge and not the right
									// are moved. Right-anchored buttons such as OK stay put, and
									// left-and-right anchored controls would change width meaning.
									if((ctrl.Anchor & AnchorStyles.Left) != AnchorStyles.None && (ctrl.Anchor & AnchorStyles.Right) == AnchorStyles.None)
									{
										ctrl.Left += 26;
									}
								}
							}
						}
						finally
						{
							ResumeLayout();
						}
					}
				});
				// The default-state icon is shown right after authentication starts, and the
				// callback hides it again when authentication passes.
				imgAutosaveDefault.Visible = true;
			}
		}

		/// <summary>
		/// Disposes the designer's component container, which holds the tooltip, and then the
		/// form's own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The autosave controls, all lock checkboxes, the lock label, both upload
		/// buttons and both icons start hidden. Lock checkboxes sit at x=16, the same place as the
		/// options they guard, which is why the admin layout shifts the options right. Cancel
		/// carries DialogResult.Cancel, the Filters button opens the folder picker, "Save Options"
		/// calls OnSaveHcppdSettingsClick, and "Backup Filing Rules" calls
		/// OnWriteSettingsToHCPPClick.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
			this.btnOK = new System.Windows.Forms.Button();
			this.checkBoxUserRefRequired = new System.Windows.Forms.CheckBox();
			this.checkBoxAddUserRef = new System.Windows.Forms.CheckBox();
			this.btnInputSerialKey = new System.Windows.Forms.Button();
			this.checkBoxSaveSentMessages = new System.Windows.Forms.CheckBox();
			this.checkBoxDetectSendEvent = new System.Windows.Forms.CheckBox();
			this.checkBoxDeleteMailAfterFiling = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.checkHideUNC = new System.Windows.Forms.CheckBox();
			this.btnEditTemplate = new System.Windows.Forms.Button();
			this.checkFilingConfirmation = new System.Windows.Forms.CheckBox();
			this.checkBoxShowSplashScreen = new System.Windows.Forms.CheckBox();
			this.checkBoxShowSearchScoring = new System.Windows.Forms.CheckBox();
			this.checkBoxAutosave = new System.Windows.Forms.CheckBox();
			this.checkBoxShowDropPanel = new System.Windows.Forms.CheckBox();
			this.boxAutosave = new System.Windows.Forms.TextBox();
			this.sourceAutosaveLocation = new System.Windows.Forms.FolderBrowserDialog();
			this.radioButtonAutosaveForNew = new System.Windows.Forms.RadioButton();
			this.radioButtonAutosaveForFiled = new System.Windows.Forms.RadioButton();
			this.toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.btnBackupConfigRules = new System.Windows.Forms.Button();
			this.checkSearchSubfolders = new System.Windows.Forms.CheckBox();
			this.btnPresetCollections = new System.Windows.Forms.Button();
			this.checkBoxFastDrop = new System.Windows.Forms.CheckBox();
			this.checkBoxFolderFiling = new System.Windows.Forms.CheckBox();
			this.btnBackupConfig = new System.Windows.Forms.Button();
			this.checkAllowLocationsSharing = new System.Windows.Forms.CheckBox();
			this.checkUseRules = new System.Windows.Forms.CheckBox();
			this.checkAllowReplicateFolders = new System.Windows.Forms.CheckBox();
			this.imgAutosaveDefault = new System.Windows.Forms.PictureBox();
			this.imgNetworkLocation = new System.Windows.Forms.PictureBox();
			this.btnLocationFilters = new System.Windows.Forms.Button();
			this.checkAddUserRefLock = new System.Windows.Forms.CheckBox();
			this.checkUserRefRequiredLock = new System.Windows.Forms.CheckBox();
			this.checkAutosaveLock = new System.Windows.Forms.CheckBox();
			this.checkFolderFilingLock = new System.Windows.Forms.CheckBox();
			this.checkDeleteMailAfterFilingLock = new System.Windows.Forms.CheckBox();
			this.checkHideUNCLock = new System.Windows.Forms.CheckBox();
			this.checkPreventBackupLock = new System.Windows.Forms.CheckBox();
			this.checkFilenameTemplateLock = new System.Windows.Forms.CheckBox();
			this.checkCanChangeLicenseLock = new System.Windows.Forms.CheckBox();
			this.checkPresetCollectionsLock = new System.Windows.Forms.CheckBox();
			this.lblLocksGroup = new System.Windows.Forms.Label();
			this.checkDetectSendEventLock = new System.Windows.Forms.CheckBox();
			this.checkBoxSaveSentMessagesLocked = new System.Windows.Forms.CheckBox();
			this.checkSearchSubfoldersLock = new System.Windows.Forms.CheckBox();
			this.checkShowDropPanelLock = new System.Windows.Forms.CheckBox();
			this.checkFilingConfirmationLock = new System.Windows.Forms.CheckBox();
			this.checkShowSearchScoringLock = new System.Windows.Forms.CheckBox();
			this.checkShowSplashScreenLock = new System.Windows.Forms.CheckBox();
			this.checkFastDropLock = new System.Windows.Forms.CheckBox();
			this.checkUseRulesLock = new System.Windows.Forms.CheckBox();
			this.checkAllowReplicateFoldersLock = new System.Windows.Forms.CheckBox();
			this.checkAllowLocationsSharingLock = new System.Windows.Forms.CheckBox();
			this.btnWriteSettingsToHCPP = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.imgAutosaveDefault)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imgNetworkLocation)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOK.Location = new System.Drawing.Point(215, 489);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(121, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.OnBtnOKClicked);
			// 
			// checkBoxUserRefRequired
			// 
			this.checkBoxUserRefRequired.AutoSize = true;
			this.checkBoxUserRefRequired.Checked = true;
			this.checkBoxUserRefRequired.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUserRefRequired.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxUserRefRequired.Location = new System.Drawing.Point(32, 40);
			this.checkBoxUserRefRequired.Name = "checkBoxUserRefRequired";
			this.checkBoxUserRefRequired.Size = new System.Drawing.Size(187, 17);
			this.checkBoxUserRefRequired.TabIndex = 31;
			this.checkBoxUserRefRequired.Text = "Prompt for reference if not provided";
			this.checkBoxUserRefRequired.UseVisualStyleBackColor = true;
			// 
			// checkBoxAddUserRef
			// 
			this.checkBoxAddUserRef.AutoSize = true;
			this.checkBoxAddUserRef.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxAddUserRef.Location = new System.Drawing.Point(16, 16);
			this.checkBoxAddUserRef.Name = "checkBoxAddUserRef";
			this.checkBoxAddUserRef.Size = new System.Drawing.Size(140, 17);
			this.checkBoxAddUserRef.TabIndex = 29;
			this.checkBoxAddUserRef.Text = "Allow manual references";
			this.checkBoxAddUserRef.UseVisualStyleBackColor = true;
			this.checkBoxAddUserRef.CheckedChanged += new System.EventHandler(this.OnCheckBoxAddUserRefChanged);
			// 
			// btnInputSerialKey
			// 
			this.btnInputSerialKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnInputSerialKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnInputSerialKey.Location = new System.Drawing.Point(12, 394);
			this.btnInputSerialKey.Name = "btnInputSerialKey";
			this.btnInputSerialKey.Size = new System.Drawing.Size(139, 23);
			this.btnInputSerialKey.TabIndex = 32;
			this.btnInputSerialKey.Text = "Change License...";
			this.btnInputSerialKey.UseVisualStyleBackColor = true;
			this.btnInputSerialKey.Click += new System.EventHandler(this.OnBtnInputSerialKeyClick);
			// 
			// checkBoxSaveSentMessages
			// 
			this.checkBoxSaveSentMessages.AutoSize = true;
			this.checkBoxSaveSentMessages.Checked = true;
			this.checkBoxSaveSentMessages.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSaveSentMessages.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxSaveSentMessages.Location = new System.Drawing.Point(16, 113);
			this.checkBoxSaveSentMessages.Name = "checkBoxSaveSentMessages";
			this.checkBoxSaveSentMessages.Size = new System.Drawing.Size(170, 17);
			this.checkBoxSaveSentMessages.TabIndex = 31;
			this.checkBoxSaveSentMessages.Text = "Prompt to save sent messages";
			this.checkBoxSaveSentMessages.UseVisualStyleBackColor = true;
			// 
			// checkBoxDetectSendEvent
			// 
			this.checkBoxDetectSendEvent.AutoSize = true;
			this.checkBoxDetectSendEvent.Checked = true;
			this.checkBoxDetectSendEvent.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDetectSendEvent.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxDetectSendEvent.Location = new System.Drawing.Point(16, 89);
			this.checkBoxDetectSendEvent.Name = "checkBoxDetectSendEvent";
			this.checkBoxDetectSendEvent.Size = new System.Drawing.Size(172, 17);
			this.checkBoxDetectSendEvent.TabIndex = 31;
			this.checkBoxDetectSendEvent.Text = "Prompt to link sent messages";
			this.checkBoxDetectSendEvent.UseVisualStyleBackColor = true;
			// 
			// checkBoxDeleteMailAfterFiling
			// 
			this.checkBoxDeleteMailAfterFiling.AutoSize = true;
			this.checkBoxDeleteMailAfterFiling.Checked = true;
			this.checkBoxDeleteMailAfterFiling.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDeleteMailAfterFiling.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxDeleteMailAfterFiling.Location = new System.Drawing.Point(16, 64);
			this.checkBoxDeleteMailAfterFiling.Name = "checkBoxDeleteMailAfterFiling";
			this.checkBoxDeleteMailAfterFiling.Size = new System.Drawing.Size(135, 17);
			this.checkBoxDeleteMailAfterFiling.TabIndex = 31;
			this.checkBoxDeleteMailAfterFiling.Text = "Delete saved messages";
			this.checkBoxDeleteMailAfterFiling.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(342, 489);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 32;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.OnCancelClicked);
			// 
			// checkHideUNC
			// 
			this.checkHideUNC.AutoSize = true;
			this.checkHideUNC.Checked = true;
			this.checkHideUNC.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkHideUNC.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkHideUNC.Location = new System.Drawing.Point(16, 136);
			this.checkHideUNC.Name = "checkHideUNC";
			this.checkHideUNC.Size = new System.Drawing.Size(182, 17);
			this.checkHideUNC.TabIndex = 31;
			this.checkHideUNC.Text = "Substitute UNC with system paths";
			this.checkHideUNC.UseVisualStyleBackColor = true;
			// 
			// btnEditTemplate
			// 
			this.btnEditTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnEditTemplate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnEditTemplate.Location = new System.Drawing.Point(12, 423);
			this.btnEditTemplate.Name = "btnEditTemplate";
			this.btnEditTemplate.Size = new System.Drawing.Size(139, 23);
			this.btnEditTemplate.TabIndex = 32;
			this.btnEditTemplate.Text = "Edit Filename Template";
			this.btnEditTemplate.UseVisualStyleBackColor = true;
			this.btnEditTemplate.Click += new System.EventHandler(this.OnBtnEditTemplateClick);
			// 
			// checkFilingConfirmation
			// 
			this.checkFilingConfirmation.AutoSize = true;
			this.checkFilingConfirmation.Checked = true;
			this.checkFilingConfirmation.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkFilingConfirmation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkFilingConfirmation.Location = new System.Drawing.Point(16, 182);
			this.checkFilingConfirmation.Name = "checkFilingConfirmation";
			this.checkFilingConfirmation.Size = new System.Drawing.Size(135, 17);
			this.checkFilingConfirmation.TabIndex = 31;
			this.checkFilingConfirmation.Text = "Confirm and display filing saving";
			this.checkFilingConfirmation.UseVisualStyleBackColor = true;
			// 
			// checkBoxShowSplashScreen
			// 
			this.checkBoxShowSplashScreen.AutoSize = true;
			this.checkBoxShowSplashScreen.Checked = true;
			this.checkBoxShowSplashScreen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowSplashScreen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxShowSplashScreen.Location = new System.Drawing.Point(16, 159);
			this.checkBoxShowSplashScreen.Name = "checkBoxShowSplashScreen";
			this.checkBoxShowSplashScreen.Size = new System.Drawing.Size(163, 17);
			this.checkBoxShowSplashScreen.TabIndex = 31;
			this.checkBoxShowSplashScreen.Text = "Show splash screen";
			this.checkBoxShowSplashScreen.UseVisualStyleBackColor = true;
			// 
			// checkBoxShowSearchScoring
			// 
			this.checkBoxShowSearchScoring.AutoSize = true;
			this.checkBoxShowSearchScoring.Checked = true;
			this.checkBoxShowSearchScoring.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowSearchScoring.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxShowSearchScoring.Location = new System.Drawing.Point(16, 205);
			this.checkBoxShowSearchScoring.Name = "checkBoxShowSearchScoring";
			this.checkBoxShowSearchScoring.Size = new System.Drawing.Size(204, 17);
			this.checkBoxShowSearchScoring.TabIndex = 31;
			this.checkBoxShowSearchScoring.Text = "Enable searching and scoring documents";
			this.checkBoxShowSearchScoring.UseVisualStyleBackColor = true;
			// 
			// checkBoxAutosave
			// 
			this.checkBoxAutosave.AutoSize = true;
			this.checkBoxAutosave.Checked = true;
			this.checkBoxAutosave.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAutosave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxAutosave.Location = new System.Drawing.Point(16, 251);
			this.checkBoxAutosave.Name = "checkBoxAutosave";
			this.checkBoxAutosave.Size = new System.Drawing.Size(186, 17);
			this.checkBoxAutosave.TabIndex = 31;
			this.checkBoxAutosave.Text = "Auto-save when selecting a location";
			this.checkBoxAutosave.Visible = false;
			this.checkBoxAutosave.UseVisualStyleBackColor = true;
			this.checkBoxAutosave.CheckedChanged += new System.EventHandler(this.OnCheckBoxChanged_AutosaveChanged);
			// 
			// checkBoxShowDropPanel
			// 
			this.checkBoxShowDropPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxShowDropPanel.AutoSize = true;
			this.checkBoxShowDropPanel.Checked = true;
			this.checkBoxShowDropPanel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowDropPanel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxShowDropPanel.Location = new System.Drawing.Point(16, 275);
			this.checkBoxShowDropPanel.Name = "checkBoxShowDropPanel";
			this.checkBoxShowDropPanel.Size = new System.Drawing.Size(104, 17);
			this.checkBoxShowDropPanel.TabIndex = 31;
			this.checkBoxShowDropPanel.Text = "Show drop box";
			this.checkBoxShowDropPanel.UseVisualStyleBackColor = true;
			// 
			// boxAutosave
			// 
			this.boxAutosave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.boxAutosave.Location = new System.Drawing.Point(32, 274);
			this.boxAutosave.Name = "boxAutosave";
			this.boxAutosave.ReadOnly = true;
			this.boxAutosave.Size = new System.Drawing.Size(327, 20);
			this.boxAutosave.TabIndex = 33;
			this.boxAutosave.Visible = false;
			// 
			// radioButtonAutosaveForNew
			// 
			this.radioButtonAutosaveForNew.AutoSize = true;
			this.radioButtonAutosaveForNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonAutosaveForNew.Location = new System.Drawing.Point(32, 300);
			this.radioButtonAutosaveForNew.Name = "radioButtonAutosaveForNew";
			this.radioButtonAutosaveForNew.Size = new System.Drawing.Size(204, 17);
			this.radioButtonAutosaveForNew.TabIndex = 34;
			this.radioButtonAutosaveForNew.TabStop = true;
			this.radioButtonAutosaveForNew.Text = "Open for new filing or empty documents";
			this.radioButtonAutosaveForNew.UseVisualStyleBackColor = true;
			this.radioButtonAutosaveForNew.Visible = false;
			// 
			// radioButtonAutosaveForFiled
			// 
			this.radioButtonAutosaveForFiled.AutoSize = true;
			this.radioButtonAutosaveForFiled.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonAutosaveForFiled.Location = new System.Drawing.Point(32, 323);
			this.radioButtonAutosaveForFiled.Name = "radioButtonAutosaveForFiled";
			this.radioButtonAutosaveForFiled.Size = new System.Drawing.Size(181, 17);
			this.radioButtonAutosaveForFiled.TabIndex = 34;
			this.radioButtonAutosaveForFiled.TabStop = true;
			this.radioButtonAutosaveForFiled.Text = "Open for associating mail or metadata";
			this.radioButtonAutosaveForFiled.UseVisualStyleBackColor = true;
			this.radioButtonAutosaveForFiled.Visible = false;
			// 
			// btnBackupConfigRules
			// 
			this.btnBackupConfigRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBackupConfigRules.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBackupConfigRules.Location = new System.Drawing.Point(215, 431);
			this.btnBackupConfigRules.Name = "btnBackupConfigRules";
			this.btnBackupConfigRules.Size = new System.Drawing.Size(121, 23);
			this.btnBackupConfigRules.TabIndex = 5;
			this.btnBackupConfigRules.Text = "Backup Filing Rules";
			this.btnBackupConfigRules.UseVisualStyleBackColor = true;
			this.btnBackupConfigRules.Visible = false;
			this.btnBackupConfigRules.Click += new System.EventHandler(this.OnWriteSettingsToHCPPClick);
			// 
			// checkSearchSubfolders
			// 
			this.checkSearchSubfolders.AutoSize = true;
			this.checkSearchSubfolders.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkSearchSubfolders.Location = new System.Drawing.Point(16, 228);
			this.checkSearchSubfolders.Name = "checkSearchSubfolders";
			this.checkSearchSubfolders.Size = new System.Drawing.Size(109, 17);
			this.checkSearchSubfolders.TabIndex = 37;
			this.checkSearchSubfolders.Text = "Scan subfolders";
			this.checkSearchSubfolders.UseVisualStyleBackColor = true;
			// 
			// btnPresetCollections
			// 
			this.btnPresetCollections.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPresetCollections.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPresetCollections.Location = new System.Drawing.Point(12, 452);
			this.btnPresetCollections.Name = "btnPresetCollections";
			this.btnPresetCollections.Size = new System.Drawing.Size(139, 23);
			this.btnPresetCollections.TabIndex = 36;
			this.btnPresetCollections.Text = "Configure Outlook Views...";
			this.btnPresetCollections.UseVisualStyleBackColor = true;
			this.btnPresetCollections.Click += new System.EventHandler(this.OnBtnPresetCollectionsClick);
			// 
			// checkBoxFastDrop
			// 
			this.checkBoxFastDrop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxFastDrop.AutoSize = true;
			this.checkBoxFastDrop.Checked = true;
			this.checkBoxFastDrop.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxFastDrop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxFastDrop.Location = new System.Drawing.Point(16, 298);
			this.checkBoxFastDrop.Name = "checkBoxFastDrop";
			this.checkBoxFastDrop.Size = new System.Drawing.Size(125, 17);
			this.checkBoxFastDrop.TabIndex = 31;
			this.checkBoxFastDrop.Text = "Save drops immediately";
			this.checkBoxFastDrop.UseVisualStyleBackColor = true;
			// 
			// checkBoxFolderFiling
			// 
			this.checkBoxFolderFiling.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxFolderFiling.AutoSize = true;
			this.checkBoxFolderFiling.Checked = true;
			this.checkBoxFolderFiling.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxFolderFiling.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxFolderFiling.Location = new System.Drawing.Point(16, 252);
			this.checkBoxFolderFiling.Name = "checkBoxFolderFiling";
			this.checkBoxFolderFiling.Size = new System.Drawing.Size(106, 17);
			this.checkBoxFolderFiling.TabIndex = 31;
			this.checkBoxFolderFiling.Text = "Enable folder filing tree";
			this.checkBoxFolderFiling.UseVisualStyleBackColor = true;
			// 
			// btnBackupConfig
			// 
			this.btnBackupConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnBackupConfig.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBackupConfig.Location = new System.Drawing.Point(12, 489);
			this.btnBackupConfig.Name = "btnBackupConfig";
			this.btnBackupConfig.Size = new System.Drawing.Size(139, 23);
			this.btnBackupConfig.TabIndex = 38;
			this.btnBackupConfig.Text = "Backup Preferences";
			this.btnBackupConfig.UseVisualStyleBackColor = true;
			this.btnBackupConfig.Click += new System.EventHandler(this.OnBtnBackupConfiguration);
			// 
			// checkAllowLocationsSharing
			// 
			this.checkAllowLocationsSharing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkAllowLocationsSharing.AutoSize = true;
			this.checkAllowLocationsSharing.Checked = true;
			this.checkAllowLocationsSharing.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkAllowLocationsSharing.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkAllowLocationsSharing.Location = new System.Drawing.Point(16, 366);
			this.checkAllowLocationsSharing.Name = "checkAllowLocationsSharing";
			this.checkAllowLocationsSharing.Size = new System.Drawing.Size(140, 17);
			this.checkAllowLocationsSharing.TabIndex = 55;
			this.checkAllowLocationsSharing.Text = "Enable location sharing";
			this.checkAllowLocationsSharing.UseVisualStyleBackColor = true;
			// 
			// checkUseRules
			// 
			this.checkUseRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkUseRules.AutoSize = true;
			this.checkUseRules.Checked = true;
			this.checkUseRules.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkUseRules.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkUseRules.Location = new System.Drawing.Point(16, 321);
			this.checkUseRules.Name = "checkUseRules";
			this.checkUseRules.Size = new System.Drawing.Size(125, 17);
			this.checkUseRules.TabIndex = 31;
			this.checkUseRules.Text = "Enable filing automation";
			this.checkUseRules.UseVisualStyleBackColor = true;
			// 
			// checkAllowReplicateFolders
			// 
			this.checkAllowReplicateFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkAllowReplicateFolders.AutoSize = true;
			this.checkAllowReplicateFolders.Checked = true;
			this.checkAllowReplicateFolders.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkAllowReplicateFolders.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkAllowReplicateFolders.Location = new System.Drawing.Point(16, 343);
			this.checkAllowReplicateFolders.Name = "checkAllowReplicateFolders";
			this.checkAllowReplicateFolders.Size = new System.Drawing.Size(241, 17);
			this.checkAllowReplicateFolders.TabIndex = 31;
			this.checkAllowReplicateFolders.Text = "Enable retention folders (deprecated)";
			this.checkAllowReplicateFolders.UseVisualStyleBackColor = true;
			// 
			// imgAutosaveDefault
			// 
			this.imgAutosaveDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.imgAutosaveDefault.Image = global::ixvoTra.Common.Properties.Resources.ProgressGreen_x16;
			this.imgAutosaveDefault.Location = new System.Drawing.Point(193, 493);
			this.imgAutosaveDefault.Name = "imgAutosaveDefault";
			this.imgAutosaveDefault.Size = new System.Drawing.Size(16, 16);
			this.imgAutosaveDefault.TabIndex = 54;
			this.imgAutosaveDefault.TabStop = false;
			this.toolTips.SetToolTip(this.imgAutosaveDefault, "Click the Warning button or drop a message to View and Edit the configuration");
			this.imgAutosaveDefault.Visible = false;
			// 
			// imgNetworkLocation
			// 
			this.imgNetworkLocation.BackColor = System.Drawing.Color.Transparent;
			this.imgNetworkLocation.Image = global::ixvoTra.Common.Properties.Resources.Danger_x16;
			this.imgNetworkLocation.Location = new System.Drawing.Point(34, 276);
			this.imgNetworkLocation.Name = "imgNetworkLocation";
			this.imgNetworkLocation.Size = new System.Drawing.Size(16, 16);
			this.imgNetworkLocation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.imgNetworkLocation.TabIndex = 35;
			this.imgNetworkLocation.TabStop = false;
			this.toolTips.SetToolTip(this.imgNetworkLocation, "Cannot access the Network Autosave location at application start-up");
			this.imgNetworkLocation.Visible = false;
			// 
			// btnLocationFilters
			// 
			this.btnLocationFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLocationFilters.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnLocationFilters.Location = new System.Drawing.Point(365, 272);
			this.btnLocationFilters.Name = "btnLocationFilters";
			this.btnLocationFilters.Size = new System.Drawing.Size(52, 23);
			this.btnLocationFilters.TabIndex = 32;
			this.btnLocationFilters.Text = "Filters...";
			this.btnLocationFilters.UseVisualStyleBackColor = true;
			this.btnLocationFilters.Visible = false;
			this.btnLocationFilters.Click += new System.EventHandler(this.OnBtnAutosaveLocationClick);
			// 
			// checkAddUserRefLock
			// 
			this.checkAddUserRefLock.AutoSize = true;
			this.checkAddUserRefLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkAddUserRefLock.Location = new System.Drawing.Point(16, 19);
			this.checkAddUserRefLock.Name = "checkAddUserRefLock";
			this.checkAddUserRefLock.Size = new System.Drawing.Size(13, 12);
			this.checkAddUserRefLock.TabIndex = 39;
			this.checkAddUserRefLock.UseVisualStyleBackColor = true;
			this.checkAddUserRefLock.Visible = false;
			this.checkAddUserRefLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkUserRefRequiredLock
			// 
			this.checkUserRefRequiredLock.AutoSize = true;
			this.checkUserRefRequiredLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkUserRefRequiredLock.Location = new System.Drawing.Point(16, 43);
			this.checkUserRefRequiredLock.Name = "checkUserRefRequiredLock";
			this.checkUserRefRequiredLock.Size = new System.Drawing.Size(13, 12);
			this.checkUserRefRequiredLock.TabIndex = 40;
			this.checkUserRefRequiredLock.UseVisualStyleBackColor = true;
			this.checkUserRefRequiredLock.Visible = false;
			this.checkUserRefRequiredLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkAutosaveLock
			// 
			this.checkAutosaveLock.AutoSize = true;
			this.checkAutosaveLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkAutosaveLock.Location = new System.Drawing.Point(16, 253);
			this.checkAutosaveLock.Name = "checkAutosaveLock";
			this.checkAutosaveLock.Size = new System.Drawing.Size(13, 12);
			this.checkAutosaveLock.TabIndex = 31;
			this.checkAutosaveLock.UseVisualStyleBackColor = true;
			this.checkAutosaveLock.Visible = false;
			this.checkAutosaveLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkFolderFilingLock
			// 
			this.checkFolderFilingLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkFolderFilingLock.AutoSize = true;
			this.checkFolderFilingLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkFolderFilingLock.Location = new System.Drawing.Point(16, 254);
			this.checkFolderFilingLock.Name = "checkFolderFilingLock";
			this.checkFolderFilingLock.Size = new System.Drawing.Size(13, 12);
			this.checkFolderFilingLock.TabIndex = 49;
			this.checkFolderFilingLock.UseVisualStyleBackColor = true;
			this.checkFolderFilingLock.Visible = false;
			this.checkFolderFilingLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkDeleteMailAfterFilingLock
			// 
			this.checkDeleteMailAfterFilingLock.AutoSize = true;
			this.checkDeleteMailAfterFilingLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkDeleteMailAfterFilingLock.Location = new System.Drawing.Point(16, 67);
			this.checkDeleteMailAfterFilingLock.Name = "checkDeleteMailAfterFilingLock";
			this.checkDeleteMailAfterFilingLock.Size = new System.Drawing.Size(13, 12);
			this.checkDeleteMailAfterFilingLock.TabIndex = 47;
			this.checkDeleteMailAfterFilingLock.UseVisualStyleBackColor = true;
			this.checkDeleteMailAfterFilingLock.Visible = false;
			this.checkDeleteMailAfterFilingLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkHideUNCLock
			// 
			this.checkHideUNCLock.AutoSize = true;
			this.checkHideUNCLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkHideUNCLock.Location = new System.Drawing.Point(16, 139);
			this.checkHideUNCLock.Name = "checkHideUNCLock";
			this.checkHideUNCLock.Size = new System.Drawing.Size(13, 12);
			this.checkHideUNCLock.TabIndex = 43;
			this.checkHideUNCLock.UseVisualStyleBackColor = true;
			this.checkHideUNCLock.Visible = false;
			this.checkHideUNCLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkPreventBackupLock
			// 
			this.checkPreventBackupLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkPreventBackupLock.AutoSize = true;
			this.checkPreventBackupLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkPreventBackupLock.Location = new System.Drawing.Point(16, 495);
			this.checkPreventBackupLock.Name = "checkPreventBackupLock";
			this.checkPreventBackupLock.Size = new System.Drawing.Size(13, 12);
			this.checkPreventBackupLock.TabIndex = 52;
			this.checkPreventBackupLock.UseVisualStyleBackColor = true;
			this.checkPreventBackupLock.Visible = false;
			this.checkPreventBackupLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkFilenameTemplateLock
			// 
			this.checkFilenameTemplateLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkFilenameTemplateLock.AutoSize = true;
			this.checkFilenameTemplateLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkFilenameTemplateLock.Location = new System.Drawing.Point(16, 429);
			this.checkFilenameTemplateLock.Name = "checkFilenameTemplateLock";
			this.checkFilenameTemplateLock.Size = new System.Drawing.Size(13, 12);
			this.checkFilenameTemplateLock.TabIndex = 52;
			this.checkFilenameTemplateLock.UseVisualStyleBackColor = true;
			this.checkFilenameTemplateLock.Visible = false;
			this.checkFilenameTemplateLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkCanChangeLicenseLock
			// 
			this.checkCanChangeLicenseLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkCanChangeLicenseLock.AutoSize = true;
			this.checkCanChangeLicenseLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkCanChangeLicenseLock.Location = new System.Drawing.Point(16, 400);
			this.checkCanChangeLicenseLock.Name = "checkCanChangeLicenseLock";
			this.checkCanChangeLicenseLock.Size = new System.Drawing.Size(13, 12);
			this.checkCanChangeLicenseLock.TabIndex = 52;
			this.checkCanChangeLicenseLock.UseVisualStyleBackColor = true;
			this.checkCanChangeLicenseLock.Visible = false;
			this.checkCanChangeLicenseLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkPresetCollectionsLock
			// 
			this.checkPresetCollectionsLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkPresetCollectionsLock.AutoSize = true;
			this.checkPresetCollectionsLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkPresetCollectionsLock.Location = new System.Drawing.Point(16, 458);
			this.checkPresetCollectionsLock.Name = "checkPresetCollectionsLock";
			this.checkPresetCollectionsLock.Size = new System.Drawing.Size(13, 12);
			this.checkPresetCollectionsLock.TabIndex = 52;
			this.checkPresetCollectionsLock.UseVisualStyleBackColor = true;
			this.checkPresetCollectionsLock.Visible = false;
			this.checkPresetCollectionsLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// lblLocksGroup
			// 
			this.lblLocksGroup.AutoSize = true;
			this.lblLocksGroup.BackColor = System.Drawing.Color.Transparent;
			this.lblLocksGroup.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblLocksGroup.Location = new System.Drawing.Point(7, 3);
			this.lblLocksGroup.Name = "lblLocksGroup";
			this.lblLocksGroup.Size = new System.Drawing.Size(31, 13);
			this.lblLocksGroup.TabIndex = 53;
			this.lblLocksGroup.Text = "Lock";
			this.lblLocksGroup.Visible = false;
			// 
			// checkDetectSendEventLock
			// 
			this.checkDetectSendEventLock.AutoSize = true;
			this.checkDetectSendEventLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkDetectSendEventLock.Location = new System.Drawing.Point(16, 92);
			this.checkDetectSendEventLock.Name = "checkDetectSendEventLock";
			this.checkDetectSendEventLock.Size = new System.Drawing.Size(13, 12);
			this.checkDetectSendEventLock.TabIndex = 46;
			this.checkDetectSendEventLock.UseVisualStyleBackColor = true;
			this.checkDetectSendEventLock.Visible = false;
			this.checkDetectSendEventLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkBoxSaveSentMessagesLocked
			// 
			this.checkBoxSaveSentMessagesLocked.AutoSize = true;
			this.checkBoxSaveSentMessagesLocked.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxSaveSentMessagesLocked.Location = new System.Drawing.Point(16, 116);
			this.checkBoxSaveSentMessagesLocked.Name = "checkBoxSaveSentMessagesLocked";
			this.checkBoxSaveSentMessagesLocked.Size = new System.Drawing.Size(13, 12);
			this.checkBoxSaveSentMessagesLocked.TabIndex = 45;
			this.checkBoxSaveSentMessagesLocked.UseVisualStyleBackColor = true;
			this.checkBoxSaveSentMessagesLocked.Visible = false;
			this.checkBoxSaveSentMessagesLocked.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkSearchSubfoldersLock
			// 
			this.checkSearchSubfoldersLock.AutoSize = true;
			this.checkSearchSubfoldersLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkSearchSubfoldersLock.Location = new System.Drawing.Point(16, 231);
			this.checkSearchSubfoldersLock.Name = "checkSearchSubfoldersLock";
			this.checkSearchSubfoldersLock.Size = new System.Drawing.Size(13, 12);
			this.checkSearchSubfoldersLock.TabIndex = 51;
			this.checkSearchSubfoldersLock.UseVisualStyleBackColor = true;
			this.checkSearchSubfoldersLock.Visible = false;
			this.checkSearchSubfoldersLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkShowDropPanelLock
			// 
			this.checkShowDropPanelLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkShowDropPanelLock.AutoSize = true;
			this.checkShowDropPanelLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkShowDropPanelLock.Location = new System.Drawing.Point(16, 277);
			this.checkShowDropPanelLock.Name = "checkShowDropPanelLock";
			this.checkShowDropPanelLock.Size = new System.Drawing.Size(13, 12);
			this.checkShowDropPanelLock.TabIndex = 48;
			this.checkShowDropPanelLock.UseVisualStyleBackColor = true;
			this.checkShowDropPanelLock.Visible = false;
			this.checkShowDropPanelLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkFilingConfirmationLock
			// 
			this.checkFilingConfirmationLock.AutoSize = true;
			this.checkFilingConfirmationLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkFilingConfirmationLock.Location = new System.Drawing.Point(16, 185);
			this.checkFilingConfirmationLock.Name = "checkFilingConfirmationLock";
			this.checkFilingConfirmationLock.Size = new System.Drawing.Size(13, 12);
			this.checkFilingConfirmationLock.TabIndex = 42;
			this.checkFilingConfirmationLock.UseVisualStyleBackColor = true;
			this.checkFilingConfirmationLock.Visible = false;
			this.checkFilingConfirmationLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkShowSearchScoringLock
			// 
			this.checkShowSearchScoringLock.AutoSize = true;
			this.checkShowSearchScoringLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkShowSearchScoringLock.Location = new System.Drawing.Point(16, 208);
			this.checkShowSearchScoringLock.Name = "checkShowSearchScoringLock";
			this.checkShowSearchScoringLock.Size = new System.Drawing.Size(13, 12);
			this.checkShowSearchScoringLock.TabIndex = 41;
			this.checkShowSearchScoringLock.UseVisualStyleBackColor = true;
			this.checkShowSearchScoringLock.Visible = false;
			this.checkShowSearchScoringLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkShowSplashScreenLock
			// 
			this.checkShowSplashScreenLock.AutoSize = true;
			this.checkShowSplashScreenLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkShowSplashScreenLock.Location = new System.Drawing.Point(16, 162);
			this.checkShowSplashScreenLock.Name = "checkShowSplashScreenLock";
			this.checkShowSplashScreenLock.Size = new System.Drawing.Size(13, 12);
			this.checkShowSplashScreenLock.TabIndex = 44;
			this.checkShowSplashScreenLock.UseVisualStyleBackColor = true;
			this.checkShowSplashScreenLock.Visible = false;
			this.checkShowSplashScreenLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkFastDropLock
			// 
			this.checkFastDropLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkFastDropLock.AutoSize = true;
			this.checkFastDropLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkFastDropLock.Location = new System.Drawing.Point(16, 300);
			this.checkFastDropLock.Name = "checkFastDropLock";
			this.checkFastDropLock.Size = new System.Drawing.Size(13, 12);
			this.checkFastDropLock.TabIndex = 50;
			this.checkFastDropLock.UseVisualStyleBackColor = true;
			this.checkFastDropLock.Visible = false;
			this.checkFastDropLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkUseRulesLock
			// 
			this.checkUseRulesLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkUseRulesLock.AutoSize = true;
			this.checkUseRulesLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkUseRulesLock.Location = new System.Drawing.Point(16, 323);
			this.checkUseRulesLock.Name = "checkUseRulesLock";
			this.checkUseRulesLock.Size = new System.Drawing.Size(13, 12);
			this.checkUseRulesLock.TabIndex = 50;
			this.checkUseRulesLock.UseVisualStyleBackColor = true;
			this.checkUseRulesLock.Visible = false;
			this.checkUseRulesLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkAllowReplicateFoldersLock
			// 
			this.checkAllowReplicateFoldersLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkAllowReplicateFoldersLock.AutoSize = true;
			this.checkAllowReplicateFoldersLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkAllowReplicateFoldersLock.Location = new System.Drawing.Point(16, 345);
			this.checkAllowReplicateFoldersLock.Name = "checkAllowReplicateFoldersLock";
			this.checkAllowReplicateFoldersLock.Size = new System.Drawing.Size(13, 12);
			this.checkAllowReplicateFoldersLock.TabIndex = 50;
			this.checkAllowReplicateFoldersLock.UseVisualStyleBackColor = true;
			this.checkAllowReplicateFoldersLock.Visible = false;
			this.checkAllowReplicateFoldersLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// checkAllowLocationsSharingLock
			// 
			this.checkAllowLocationsSharingLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkAllowLocationsSharingLock.AutoSize = true;
			this.checkAllowLocationsSharingLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkAllowLocationsSharingLock.Location = new System.Drawing.Point(16, 368);
			this.checkAllowLocationsSharingLock.Name = "checkAllowLocationsSharingLock";
			this.checkAllowLocationsSharingLock.Size = new System.Drawing.Size(13, 12);
			this.checkAllowLocationsSharingLock.TabIndex = 56;
			this.checkAllowLocationsSharingLock.UseVisualStyleBackColor = true;
			this.checkAllowLocationsSharingLock.Visible = false;
			this.checkAllowLocationsSharingLock.CheckedChanged += new System.EventHandler(this.OnCheckBoxSettingsLockChanged);
			// 
			// btnWriteSettingsToHCPP
			// 
			this.btnWriteSettingsToHCPP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnWriteSettingsToHCPP.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnWriteSettingsToHCPP.Location = new System.Drawing.Point(215, 460);
			this.btnWriteSettingsToHCPP.Name = "btnWriteSettingsToHCPP";
			this.btnWriteSettingsToHCPP.Size = new System.Drawing.Size(121, 23);
			this.btnWriteSettingsToHCPP.TabIndex = 5;
			this.btnWriteSettingsToHCPP.Text = "Save Options";
			this.btnWriteSettingsToHCPP.UseVisualStyleBackColor = true;
			this.btnWriteSettingsToHCPP.Visible = false;
			this.btnWriteSettingsToHCPP.Click += new System.EventHandler(this.OnSaveHcppdSettingsClick);
			// 
			// frmSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(429, 522);
			this.Controls.Add(this.checkAllowLocationsSharing);
			this.Controls.Add(this.checkAllowLocationsSharingLock);
			this.Controls.Add(this.imgAutosaveDefault);
			this.Controls.Add(this.btnBackupConfig);
			this.Controls.Add(this.checkSearchSubfolders);
			this.Controls.Add(this.btnPresetCollections);
			this.Controls.Add(this.checkBoxUserRefRequired);
			this.Controls.Add(this.btnEditTemplate);
			this.Controls.Add(this.btnInputSerialKey);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.checkBoxAddUserRef);
			this.Controls.Add(this.checkBoxShowSearchScoring);
			this.Controls.Add(this.checkFilingConfirmation);
			this.Controls.Add(this.checkHideUNC);
			this.Controls.Add(this.checkBoxShowSplashScreen);
			this.Controls.Add(this.checkBoxSaveSentMessages);
			this.Controls.Add(this.btnBackupConfigRules);
			this.Controls.Add(this.btnWriteSettingsToHCPP);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.checkBoxDetectSendEvent);
			this.Controls.Add(this.checkBoxDeleteMailAfterFiling);
			this.Controls.Add(this.checkBoxShowDropPanel);
			this.Controls.Add(this.checkBoxFolderFiling);
			this.Controls.Add(this.checkAllowReplicateFolders);
			this.Controls.Add(this.checkUseRules);
			this.Controls.Add(this.checkBoxFastDrop);
			this.Controls.Add(this.btnLocationFilters);
			this.Controls.Add(this.imgNetworkLocation);
			this.Controls.Add(this.radioButtonAutosaveForFiled);
			this.Controls.Add(this.radioButtonAutosaveForNew);
			this.Controls.Add(this.boxAutosave);
			this.Controls.Add(this.checkAutosaveLock);
			this.Controls.Add(this.checkBoxAutosave);
			this.Controls.Add(this.checkSearchSubfoldersLock);
			this.Controls.Add(this.checkUserRefRequiredLock);
			this.Controls.Add(this.checkAddUserRefLock);
			this.Controls.Add(this.checkShowSearchScoringLock);
			this.Controls.Add(this.checkFilingConfirmationLock);
			this.Controls.Add(this.checkHideUNCLock);
			this.Controls.Add(this.checkShowSplashScreenLock);
			this.Controls.Add(this.checkBoxSaveSentMessagesLocked);
			this.Controls.Add(this.checkDetectSendEventLock);
			this.Controls.Add(this.checkDeleteMailAfterFilingLock);
			this.Controls.Add(this.checkShowDropPanelLock);
			this.Controls.Add(this.checkAllowReplicateFoldersLock);
			this.Controls.Add(this.checkUseRulesLock);
			this.Controls.Add(this.checkFolderFilingLock);
			this.Controls.Add(this.checkFastDropLock);
			this.Controls.Add(this.checkPreventBackupLock);
			this.Controls.Add(this.checkPresetCollectionsLock);
			this.Controls.Add(this.checkFilenameTemplateLock);
			this.Controls.Add(this.checkCanChangeLicenseLock);
			this.Controls.Add(this.lblLocksGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ixvoTra Options";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Shown += new System.EventHandler(this.OnShown);
			((System.ComponentModel.ISupportInitialize)(this.imgAutosaveDefault)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imgNetworkLocation)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
