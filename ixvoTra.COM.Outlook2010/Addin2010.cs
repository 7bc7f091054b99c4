/*
 * Connects an ixvoTra COM add-in to Outlook through the IDTExtensibility2, ribbon and form-region
 * interfaces. OnConnection keeps the Outlook Application and publishes this object through the
 * static Instance property. On Outlook 2010 or later it then scans the mail accounts into
 * OutlookUtility's shared user-name and email lists and hands control to
 * OutlookAddin.Instance.Startup. Ribbon callbacks pass Explorer or Inspector contexts to
 * OutlookUtility, and GetGroupVisible gates the group on EULA and license state. The public rule
 * methods wrap RulesModule calls so that any exception is reported and returned as false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ixvoTra.Common;
using Extensibility;
using Impact;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using ixvoTra.Rules;
using ixvoTra.Common.Outlook;
using Exception = System.Exception;
using ixvoTra.Common.Office;
using System.Text.RegularExpressions;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Marshal = System.Runtime.InteropServices.Marshal;
using Resources = ixvoTra.Common.Properties.Resources;


namespace ixvoTra.COM.Outlook2010
{
	/// <summary>
	/// The object for implementing an Add-in.
	/// </summary>
	[ComVisible(true)]
	[Guid("EF30E677-90C1-4069-9CDC-0BF2F9A0178A")]
	[ProgId("ixvoTra.COM.Outlook2010.Addin2010")]
	public class Addin2010 : IEFAddin, IDTExtensibility2, IRibbonExtensibility, FormRegionStartup
	{

		#region Declarations

		//важно! имя аддина !!!!! (именно имя, а не полное квалифицированное имя, короче namespace)
		public const string __AddinName = "ixvoTra.COM.Outlook2010.Addin2010"; //CNST

		//Outlook
		private Microsoft.Office.Interop.Outlook.Application _application;
		private object _addIn;
		/// <summary>
		/// Kept in a field so the Inspectors COM wrapper that carries the NewInspector handler
		/// stays referenced for the add-in's lifetime instead of being collected with its
		/// subscription.
		/// </summary>
		private Inspectors _inspectors;
		private FormRegion _formRegion;

		//Ribbon
		private IRibbonUI ribbon;

		/// <summary>
		/// Set by OnConnection to the object Outlook created, and null until then. If OnConnection
		/// returns early because an add-in already started, it does not set this field.
		/// </summary>
		private static Addin2010 _instance;

		/// <summary>
		/// Caches only a positive result of RulesModule.CheckRulesSupported. A false result is
		/// checked again on the next IsRulesAccessible read.
		/// </summary>
		private bool _isRulesUsable;

		#endregion

		/// <summary>
		/// Subscribes to OutlookAddin's static RibbonShouldRefresh event. The ribbon field stays
		/// null until Ribbon_Load runs, so refresh requests raised before then are ignored.
		/// </summary>
		public Addin2010()
		{
			OutlookAddin.RibbonShouldRefresh += (param) => {
				if(ribbon != null)
				{
					ribbon.Invalidate();
				}
			};
		}

		/// <summary>
		/// Walks every account in the Outlook session and appends its user name and email addresses
		/// to the static OutlookUtility.cslUserNames and cslUserEmails lists. Each call appends
		/// again, and only the olEas branch checks for duplicates. The outer try covers failures
		/// while reading the session itself.
		/// </summary>
		private void VerifyAccounts()
		{
			try
			{
				//externap 4820
				if (_application.Session == null)
				{
					Tracer.LogInfo("Session == null");
					return;
				}

				if (_application.Session.Accounts == null)
				{
					Tracer.LogInfo("Session.Accounts == null");
					return;
				}

				foreach (Account a in _application.Session.Accounts) //коллекция Outlook Accounts COM-объектов
				{
					if (a == null)
					{
						Tracer.LogInfo("IAccount == null");
						continue;
					}

					// A failure on one account is logged and reported, and the loop moves on to
					// the next account. One bad account therefore does not stop the scan.
					try
					{
						//externap 4820
						if (!string.IsNullOrEmpty(a.UserName))
						{
							Tracer.LogInfo("current Account.UserName = " + a.UserName + " will be added to user names list");
							OutlookUtility.cslUserNames.Add(a.UserName);
						}

						switch (a.AccountType)
						{
							// IMAP and POP3 accounts add their SmtpAddress exactly as Outlook
							// gives it, with no lower-casing and no duplicate check.
							case OlAccountType.olImap:
								Tracer.LogInfo("current Account.AccountType = OlAccountType.olExchange");
								if (!string.IsNullOrEmpty(a.SmtpAddress))
								{
									Tracer.LogInfo("current Account.SmtpAddress = " + a.SmtpAddress + " will be added to user names list");
									OutlookUtility.cslUserEmails.Add(a.SmtpAddress);
								}
								break;
							case OlAccountType.olPop3:
								Tracer.LogInfo("current Account.AccountType = OlAccountType.olHttp");
								if (!string.IsNullOrEmpty(a.SmtpAddress))
								{
									Tracer.LogInfo("current Account.SmtpAddress = " + a.SmtpAddress + " will be added to user names list");
									OutlookUtility.cslUserEmails.Add(a.SmtpAddress);
								}
								break;
							case OlAccountType.olExchange:
								// Set once a matching Exchange user is found in the address-list
								// scan. It lets the outer loop over address lists stop after the
								// first match.
								var bMailboxMatched = false; //match to mailboxes
								Tracer.LogInfo("current Account.AccountType = OlAccountType.olExchangeMailbox");

								if (_application.Session.AddressLists == null) Tracer.LogInfo("_application.Session.AddressLists == null");

								if (a.CurrentUser != null)
								{
									var currentUser = a.CurrentUser;
									if (currentUser.AddressEntry == null)
									{
										Tracer.LogInfo("Recipient.AddressEntry == null");
										// This continue belongs to the foreach over accounts, not
										// the switch. The rest of this account is skipped and the
										// scan goes on with the next account.
										continue;
									}

									Tracer.LogInfo("Multiplecastring...");

									// An Exchange user entry contributes its primary SMTP address.
									// Any other entry type, or an Exchange entry with no
									// ExchangeUser, contributes its raw Address in lower case.
									if (currentUser.AddressEntry.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
									{
										var exU = currentUser.AddressEntry.GetExchangeUser();

										if (exU == null)
										{
											Tracer.LogInfo("Recipient.AddressEntry.GetExchangeUser() == null"+ currentUser.AddressEntry.Address.ToLower());
											OutlookUtility.cslUserEmails.Add(currentUser.AddressEntry.Address.ToLower());
										}
										else
										{
											Tracer.LogInfo("current ExchangeUser.PrimarySmtpAddress = " + exU.PrimarySmtpAddress);
											OutlookUtility.cslUserEmails.Add(exU.PrimarySmtpAddress);
										}
									}
									else
									{
										Tracer.LogInfo("Recipient.AddressEntry.GetExchangeUser() == null" + currentUser.AddressEntry.Address.ToLower());
										OutlookUtility.cslUserEmails.Add(currentUser.AddressEntry.Address.ToLower());
									}
								}
								else if (_application.Session.AddressLists == null)
								{
									Tracer.LogInfo("_application.Session.AddressLists == null");
								}
								else
								{
									// Used only when the Exchange account has no CurrentUser. The
									// code looks for an Exchange entry whose Alias equals the
									// account UserName, or whose PrimarySmtpAddress equals the
									// account SmtpAddress.
									Tracer.LogInfo("searching match to mailbox...");
									foreach (AddressList adrL in _application.Session.AddressLists)
									{
										if (adrL == null)
										{
											Tracer.LogInfo("IAddressList == null");
											continue;
										}

										if (adrL.AddressEntries == null)
										{
											Tracer.LogInfo("IAddressList.AddressEntries == null");
											continue;
										}

										foreach (AddressEntry entry in adrL.AddressEntries)
										{
											if (entry == null)
											{
												Tracer.LogInfo("IAddressEntry == null");
												// A null entry ends the scan of this address list
												// only. The outer loop then moves on to the next
												// list.
												break;
											}

											if (entry.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
											{

												var exUser = entry.GetExchangeUser();

												// On a match, both the primary SMTP address and the
												// Exchange Address are added in lower case. The scan
												// then stops.
												if (exUser.Alias == a.UserName || exUser.PrimarySmtpAddress == a.SmtpAddress)  //найдено точное совпадение с UserName
												{
													Tracer.LogInfo("current Account.SmtpAddress = " + exUser.PrimarySmtpAddress.ToLower() + " will be added to user names list");
													OutlookUtility.cslUserEmails.Add(exUser.PrimarySmtpAddress.ToLower());
													Tracer.LogInfo("current ExchangeAccount.Address = " + exUser.Address.ToLower() + " will be added to user names list");
													OutlookUtility.cslUserEmails.Add(exUser.Address.ToLower());
													bMailboxMatched = true;
													break;
												}
											}
										}

										if (bMailboxMatched)
										{
											break;
										}
									}
								}
								break;
							// EAS accounts use CurrentUser's name and lower-cased address when
							// they exist. Otherwise they fall back to pulling email-like tokens
							// out of DisplayName. Both paths skip values that are already in the
							// lists.
							case OlAccountType.olEas:  //external 4702
								Tracer.LogInfo("current Account.AccountType = OlAccountType.olPop3");

								if (a.CurrentUser != null)
								{
									var currentUser = a.CurrentUser;

									var resolvedEmail = currentUser.AddressEntry.Address.ToLower();
									var resolvedUserName = currentUser.Name;

									Tracer.LogInfo("current Account.UserName = " + resolvedUserName + " will be added to user names list");
									if (!OutlookUtility.cslUserNames.Contains(resolvedUserName))
										OutlookUtility.cslUserNames.Add(resolvedUserName);

									Tracer.LogInfo("current Account.SmtpAddress = " + resolvedEmail + " will be added to user names list");
									if (!OutlookUtility.cslUserEmails.Contains(resolvedEmail))
										OutlookUtility.cslUserEmails.Add(resolvedEmail);
								}
								else
								{
									Tracer.LogInfo("current Account.DisplayName = " + a.DisplayName + " will be added to user names list");
									// Each space-separated, lower-cased token is tested with an
									// unanchored pattern. It matches any token that has an @
									// followed somewhere later by a dot, so a token with a dot
									// only before the @ is rejected.
									var tokens = a.DisplayName.ToLower().Split(' '); //external
									foreach (string s in tokens)
									{
										if (Regex.IsMatch(s, @"(.*)\@(.*)\.(.*)"))
										{
											Tracer.LogInfo("current Account.SmtpAddress = " + s + " will be added to user names list"); //external
											if (!OutlookUtility.cslUserEmails.Contains(s))
												OutlookUtility.cslUserEmails.Add(s);
										}
									}
								}
								break;
						}
					}
					catch (Exception ex)
					{
						Tracer.LogInfo("Exception = " + ex.Message + " <----------------> StackTrace = " + ex.StackTrace);
						ProcessException.DoProcess(ex);
					}
				} //end of foreach

				// Empty lists are only logged. Nothing here treats them as a failure.
				if (OutlookUtility.cslUserNames.Count == 0)
				{
					Tracer.LogInfo("0 user names verified");
				}

				if (OutlookUtility.cslUserEmails.Count == 0)
				{
					Tracer.LogInfo("0 emails names verified");
				}
			}
			catch (Exception ex)
			{
				Tracer.LogInfo("Exception = " + ex.Message + " <----------------> StackTrace = " + ex.StackTrace);
				ProcessException.DoProcess(ex);
			}
		}

		/// <summary>
		/// Invalidates the ribbon whenever an inspector window opens, so that its getVisible and
		/// getEnabled callbacks are asked again.
		/// </summary>
		private void _inspectors_NewInspector(Microsoft.Office.Interop.Outlook.Inspector inspector)
		{
			if (Instance.RibbonUI != null) Instance.RibbonUI.Invalidate();
		}


		#region IDTExtensibility2 Members

		/// <summary>
		/// Callback for the IDTExtensibility2 interface.  Called when the Add-in is
		/// being loaded.
		/// </summary>
		public void OnConnection(object application, Extensibility.ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
		{
			try
			{
				// If addin already started then just return.
				if (OutlookAddin.CheckAddinStarted()) return;

				// Reached only when no add-in instance has started yet. The Application and add-in
				// objects are kept, and this object becomes the one that Instance returns.
				System.Windows.Forms.Application.EnableVisualStyles();
				_application = (Application)application;
				_addIn = AddInInst;
				// The object Outlook created is the one Instance hands out.
				_instance = this;

				// Outlook 2010 and later are served by this add-in.
				int iMajorVersion;
				// The major version is the text before the first dot. For a version string
				// starting "14.0" it parses to 14 and startup proceeds. For "12.0" it parses to 12
				// and none of the startup steps run, though the fields above are already set.
				if (int.TryParse(_application.Version.Split('.')[0], out iMajorVersion) && iMajorVersion >= 14)
				{
					Tracer.MakeAddinLog();
					// The handler is attached before the accounts are scanned. Accounts are
					// scanned and settings loaded before OutlookAddin.Instance.Startup receives
					// the application and this object.
					_inspectors = _application.Inspectors;
					_inspectors.NewInspector += _inspectors_NewInspector;
					VerifyAccounts();
					AddinSettings.Initialize();
					OutlookAddin.Instance.Startup(_application, this);
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		/// <summary>
		/// Callback for the IDTExtensibility2 interface.  Called when the Add-in is
		/// being unloaded.
		/// </summary>
		public void OnDisconnection(Extensibility.ext_DisconnectMode DisconnectMode, ref Array custom)
		{
			// Unloaded by the user while Outlook runs on: no Explorer Close shut the add-in down.
			if (DisconnectMode == Extensibility.ext_DisconnectMode.ext_dm_UserClosed)
				OutlookAddin.Instance.Shutdown();
		}

		/// <summary>
		/// Callback for the IDTExtensibility2 interface.  Called when the addin state
		/// is updated.
		/// </summary>
		public void OnAddInsUpdate(ref Array Custom)
		{

		}

		/// <summary>
		/// Callback for the IDTExtensibility2 interface.  Called when the host 
		/// application is finished loading.
		/// </summary>
		public void OnStartupComplete(ref Array Custom)
		{
		}

		/// <summary>
		/// Callback for the IDTExtensibility2 interface.  Called when the host 
		/// application is being unloaded.
		/// </summary>
		public void OnBeginShutdown(ref Array Custom)
		{
			// Runs on every shutdown. It stops OutlookAddin's filing-folders thread before the
			// forced collection below.
			OutlookAddin.Instance.StopFilingFoldersThread();

			// Forces a collection and waits for pending finalizers, so that COM wrappers no longer
			// referenced are finalized while Outlook is still shutting down.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		#endregion

		#region IFormRegionStartup Members

		public void BeforeFormRegionShow(FormRegion FormRegion)
		{
			// The region only carries the "filed" icon and layout; it has nothing to set up.
			_formRegion = FormRegion;
		}

		public object GetFormRegionStorage(string FormRegionName, object Item, int LCID,	OlFormRegionMode FormRegionMode, OlFormRegionSize FormRegionSize)
		{
			// Only the region named CustomMailFormRegion1 gets layout XML, wrapped in a
			// ByteArrayStream. Any other name returns null.
			if (FormRegionName == "CustomMailFormRegion1")
			{
                return new ByteArrayStream(Constants.g_strFormRegionOutlookXmlString);
			}

			return null;
		}

		public object GetFormRegionManifest(string FormRegionName, int LCID)
		{
            // The same manifest stream is returned for every region name and LCID.
            return new ByteArrayStream(Constants.g_strFormRegionManifestString);
		}

		/// <summary>
		/// Gets the form region icon.
		/// </summary>
		/// <param name="FormRegionName">Name of the form region.</param>
		/// <param name="LCID">The LCID.</param>
		/// <param name="Icon">The icon.</param>
		/// <returns></returns>
		public object GetFormRegionIcon(string FormRegionName, int LCID, OlFormRegionIcon Icon)
		{
			// The same 16-pixel filed icon is returned for every region name, LCID and icon kind.
			return OfficeImageConverter.Convert(ixvoTra.Common.Outlook.Properties.Resources.FiledIcon_x16);
		}

		#endregion

		#region Ribbon Handlers

		public IRibbonUI RibbonUI
		{
			get { return ribbon; }
		}

		public static Addin2010 Instance
		{
			get
			{
				// The object Outlook created, kept by OnConnection.
				return _instance;
			}
		}

		/// <summary>
		/// The ribbon Context is an Explorer here, while DoFiling1_Action below expects an
		/// Inspector. A context of the other type is silently ignored.
		/// </summary>
		public void DoFiling_Action(IRibbonControl control)
		{
			try
			{
				// Once ProcessException has flagged an out-of-memory state, this and the other
				// guarded callbacks do nothing.
				if (ProcessException.bMemoryOut)
					return;

				var explorer = control.Context as Microsoft.Office.Interop.Outlook.Explorer;
				if (explorer != null)
				{
					OutlookUtility.DoFiling(explorer);
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		public void DoFiling1_Action(IRibbonControl control)
		{
			try
			{
				if (ProcessException.bMemoryOut)
					return;

				var inspector = control.Context as Microsoft.Office.Interop.Outlook.Inspector;
				if (inspector != null)
				{
					OutlookUtility.DoFiling(inspector);
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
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
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		public void Settings_OnAction (IRibbonControl control)
		{
			try
			{
				// The rules setting is read before the dialog opens so that a change made in it
				// can be detected. Only an on-to-off change calls DisableRules, with the dialog's
				// backup choice, and only an off-to-on change calls EnableRules.
				bool bRulesWasEnabled = Common.Configuration.LocalInstance.bUseRules;

				var f = new frmSettings();
				if (f.ShowDialog() == DialogResult.OK)
				{
					if (bRulesWasEnabled && !Common.Configuration.LocalInstance.bUseRules)
					{
					    OutlookAddin.Instance.AddinInterface.DisableRules(f.ShouldBackupRules);
                    }
                    else if (!bRulesWasEnabled && Common.Configuration.LocalInstance.bUseRules)
                    {
                        OutlookAddin.Instance.AddinInterface.EnableRules();
                    }

                    OutlookUtility.StartCheckFolders();
				}
                // Runs whether the dialog was accepted or cancelled. StartCheckFolders, by
                // contrast, runs only after OK.
                OutlookAddin.Instance.RefreshRnT();
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		public void Help_OnAction (IRibbonControl control)
		{
			// The help path is built outside the try, so the catch can log it. Any failure to
			// start the file is logged and not reported further.
			var HelpFilePath = System.IO.Path.Combine(Common.Configuration.LocalInstance.sInstallationPath, Constants.g_strUserHelpFile);
			try
			{
				if (ProcessException.bMemoryOut)
					return;

				System.Diagnostics.Process.Start("file:///" + HelpFilePath);
			}
			catch
			{
				Tracer.LogInfo(@"Error opening user Help file - " + HelpFilePath + @"; File may be missing.");
			}
		}

		public void About_OnAction (IRibbonControl control)
		{
			// The About form is modeless and owned by the Outlook main window. Closing it restarts
			// the folder check.
			var _frmAbout = new frmAbout(OutlookAddin.OutlookWindowPtr);
			_frmAbout.FormClosed += (sender, ev) => 
			{
				OutlookUtility.StartCheckFolders();
			};
			_frmAbout.Show(new HwndWrapper(OutlookAddin.OutlookWindowPtr));
		}

		private void RestoreControl()
		{
			ribbon.Invalidate();
		}

		public void Serial_OnAction (IRibbonControl ctl)
		{
			frmSerial.Launch(null);
		}

        public void Rules_OnAction(IRibbonControl ctl)
        {
            // IntPtr.Zero makes ShowRulesManager show the form without an owner window.
            ShowRulesManager(IntPtr.Zero);
        }

		public void Context_OnAction(IRibbonControl miSelected)
		{
			switch (miSelected.Id)
			{
				case "Context1":
				case "Context2":
					break;
				default:
					break;
			}
		}

		#endregion

		#region Ribbon XML Support

		/// <summary>
		/// Gets the controls XML.
		/// </summary>
		/// <param name="ribbonID">The ribbon ID.</param>
		/// <returns></returns>
		public string GetCustomUI(string ribbonID)
		{
			// Explorer and Inspector ribbons each load their own embedded XML. Any other ribbon ID
			// gets an empty string, so Outlook adds no controls there.
			var xml = String.Empty;
			if (ribbonID == "Microsoft.Outlook.Explorer")
			{
                xml = GetResourceText("ixvoTra.COM.Outlook2010.Explorer.xml");
			}
			else if (ribbonID == "Microsoft.Outlook.Inspector")
			{
                xml = GetResourceText("ixvoTra.COM.Outlook2010.Inspector.xml");
			}
			return xml;
		}

		/// <summary>
		/// Callback to initialize the ribbon and load the images
		/// </summary>
		public void Ribbon_Load(IRibbonUI ribbonUI)
		{
			ribbon = ribbonUI;
		}

		/// <summary>
		/// Callback to load an image
		/// </summary>
		public System.Drawing.Bitmap Ribbon_LoadImage(string imageName)
		{
			try
			{
                // Images are looked up by name in ixvoTra.Common resources. A missing name, or a
                // resource that is not a Bitmap, yields null.
                return (System.Drawing.Bitmap)Resources.ResourceManager.GetObject(imageName);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Shows the group only after the EULA has been accepted and the license allows it. The
		/// license is loaded from the trial origin the first time and rechecked on later calls.
		/// </summary>
		public bool GetGroupVisible(IRibbonControl ctl)
		{
			try
			{
				if (ProcessException.bMemoryOut)
					return false;

				if (!Common.Configuration.LocalInstance.bUserAgreeWithEula) return false;

				LaunchCondition lc = 0;
				if (Licensing.CurrentLicense == null)
					lc = Licensing.UpdateLicense(TrialMaster.GetTrialOrigin());
				else
					lc = Licensing.CheckCurrentLicense();

				// Expired licenses are blocked and hide the group. A trial shows it only while
				// SilentTrialCheck passes. Limits and Perpetual always show it, and any other
				// condition falls through to the false below.
				switch (lc)
				{
					case LaunchCondition.ExpiredLicense:
						Tracer.LogInfo("License Expired");
						TrialMaster.BlockLicense();
						return false;
					case LaunchCondition.Trial:
						Tracer.LogInfo("Trial Version");
						return TrialMaster.SilentTrialCheck();
					case LaunchCondition.Limits:
						Tracer.LogInfo("License Enterpise");
						return true;
					case LaunchCondition.Perpetual:
						Tracer.LogInfo("Perpetual License");
						return true;
				}
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
			return false;
		}

		public bool GetEnable(IRibbonControl control)
		{
			// Only the control with Id NewRule2k7 is conditioned, on rule support here and on the
			// bUseRules setting in GetVisible. Every other control is always enabled and visible.
			return control.Id == "NewRule2k7" ? RulesModule.CheckRulesSupported() : true;
		}

		public bool GetVisible(IRibbonControl control)
		{
		    return control.Id == "NewRule2k7" ? Common.Configuration.LocalInstance.bUseRules : true;
		}

		public bool IsRulesAccessible
		{
			get
			{
				if (!_isRulesUsable)
					_isRulesUsable = RulesModule.CheckRulesSupported();
				return _isRulesUsable;
			}
		}

		/// <summary>
		/// Shows the shared rules manager at the given location index and brings it to the front.
		/// With a non-zero handle the form is owned by that window. A null manager or any exception
		/// returns false.
		/// </summary>
		public bool ShowRulesManager(IntPtr ParentHWnd, int SelectedLocation=0)
		{
			try
			{
				var rulesManager = frmRulesManager.Instance;
				if (rulesManager == null) return false;

				rulesManager.SetLastLocationIndex(SelectedLocation);

				if (ParentHWnd == IntPtr.Zero)
					rulesManager.Show();
				else
					rulesManager.Show(new HwndWrapper(ParentHWnd));

				rulesManager.Focus();
				rulesManager.BringToFront();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Resource names are compared ordinal and case-insensitively, and the first match is read
		/// to its end. If no embedded resource matches, null is returned.
		/// </summary>
		private static string GetResourceText(string resourceName)
		{
			var asm = Assembly.GetExecutingAssembly();
			string[] resourceNames = asm.GetManifestResourceNames();
			for (int i = 0; i < resourceNames.Length; ++i)
			{
				if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
				{
					using (var resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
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

		private void _inspectors_Close()
		{
			VerifyAccounts();
		}

		#endregion

		#region Public Methods

		public void InitRulesModule()
		{
			RulesModule.InitModule();
		}

        /// <summary>
        /// Fetches the common rules XML from ImpactClient first and returns false if that fails.
        /// With RemoveCommon set, the existing common rules are removed and the import still
        /// follows. Without it, an empty XML string only removes them and returns that result.
        /// </summary>
        public bool TryApplyCommonRules(bool MergeRules, bool RemoveCommon)
        {
            try
            {
                string strRules = null;
                if (!ImpactClient.Instance.GetRulesXml(ref strRules))
                    return false;

                if (RemoveCommon)
                {
                    if (!RulesModule.RemoveCommonRules())
                        return false;
                }
                else
                {
                    if (strRules == String.Empty)
                        return RulesModule.RemoveCommonRules();
                }

                // The rules text is imported with the caller's MergeRules flag and a fixed true
                // third argument. Any failure returns false.
                if (!RulesModule.ImportRulesText(strRules, MergeRules, true))
                    return false;                    

                return true;
            }
            catch (Exception _ex)
            {
                ProcessException.DoSilentProcess(_ex);
                return false;
            }
        }

		public bool TryProcessMessage(string MessageId)
		{
			try
			{
				// An ID that resolves to an item other than a MailItem yields null here, so the
				// method returns false without running the rules.
				var item = _application.Session.GetItemFromID(MessageId) as MailItem;
				if (item == null)
					return false;

				if (!RulesModule.ProcessMessageUnsafe(item))
					return false;                    

				return true;
			}
			catch (Exception _ex)
			{
                ProcessException.DoSilentProcess(_ex);
                return false;
			}
		}

		public bool TryClearRulesList()
		{
			try
			{
                return RulesModule.ClearRulesList();
			}
			catch (Exception _ex)
			{
                ProcessException.DoSilentProcess(_ex);
                return false;
			}
		}

		public bool ExportRulesToFile(string Filename)
		{
			try
			{
				return RulesModule.ExportRules(Filename);
			}
			catch (Exception _ex)
			{
                ProcessException.DoSilentProcess(_ex);
                return false;
			}
		}

		/// <summary>
		/// Unlike the Try methods above, which report through DoSilentProcess, this method and
		/// EnableRules and DisableRules report exceptions through ProcessException.DoProcess. All
		/// of them still return false.
		/// </summary>
		public bool DoesMessagePassesAnyRuleCriteria(MailItem Message, bool SkipReceiveRules)
		{
			try
			{
				return RulesModule.DoesMessagePassesAnyRuleCriteria(Message, SkipReceiveRules);
			}
			catch (Exception _ex)
			{
				ProcessException.DoProcess(_ex);
				return false;
			}
		}

		public bool EnableRules()
		{
			try
			{
				return RulesModule.EnableRules();
			}
			catch (Exception _ex)
			{
				ProcessException.DoProcess(_ex);
				return false;
			}
		}

		public bool DisableRules(bool Backup)
		{
			try
			{
				return RulesModule.DisableRules(Backup);
			}
			catch (Exception _ex)
			{
				ProcessException.DoProcess(_ex);
				return false;
			}
		}

		#endregion //Public Methods
	}
}
