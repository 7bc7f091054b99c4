/*
 * Presents one reusable licensing dialog that shows the renewal date, external IP, MAC address and
 * machine name, and lets the user register by serial number, by IP address, or by pasting an
 * offline activation text. Serial and IP registration start a worker thread while the click
 * handler pumps messages until it ends. The Licensing call stores its outcome in the reason and
 * brokenLicenseReason fields, which PerformPostRegistrationWork then reads to warn, block the
 * license, or apply it and report its status. Support and activation requests go to static event
 * subscribers, and a reconnect button pings the web service on its own thread. Closing only hides
 * the window, so Launch reuses the same static instance.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Net;

using Impact;

namespace ixvoTra.Common
{
	public class frmSerial : Form
	{
		#region Public members

		/// <summary>
		/// Raised by the Send button with the IP, MAC and machine label texts and this form; a true
		/// return makes the form confirm the email. With several subscribers only the last one's
		/// return value counts, as with any multicast delegate.
		/// </summary>
		public static event MakeSupportEmail SupportEmailCallback;
		/// <summary>
		/// Same arguments as SupportEmailCallback plus the hardware id from
		/// ImpactClient.GetHwId(true) as a fifth argument.
		/// </summary>
		public static event SendActivationRequest ActivationRequestCallback;

		public static frmSerial Instance
		{
			// The private constructor stores itself in _Instance, so only the first access builds
			// a form and later accesses return that same form.
			get { return _Instance ?? new frmSerial(); }
		}
		~frmSerial()
		{
			// Clears the shared reference so that a later Instance access would build a new form.
			_Instance = null;
		}

		#region Treated operations

		public static void Launch(IWin32Window hwnd)
		{
			// A null owner shows the dialog unowned; otherwise it stays above the given window.
			if (hwnd == null)
				Instance.Show();
			else
				Instance.Show(hwnd);

			// Set after Show, so code that runs during Show, such as the VisibleChanged handler,
			// cannot rely on IC.
			Instance.IC = ImpactClient.Instance;
		}

		#endregion

		#endregion

		#region Private members

		private ImpactClient IC;
		/// <summary>
		/// Reentrancy guard for txtSerial_TextChanged.
		/// </summary>
		private bool boo;
		/// <summary>
		/// Filled by the out parameters of Licensing.TrySerial or TryIp and read afterwards by
		/// PerformPostRegistrationWork, so the registration call must finish first.
		/// </summary>
		private LaunchCondition reason;
		private Licensing.BrokenLicenseCase brokenLicenseReason;
	  static frmSerial _Instance;

		private frmSerial()
		{
			_Instance = this;
			InitializeComponent();
		}

		#region [Control overrides]

		/// <summary>
		/// Trims the entered serial and enables the enter button when it is not empty.
		/// </summary>
		private void txtSerial_TextChanged(object sender, EventArgs e)
		{
			// Assigning Text below raises TextChanged again, and the flag makes that nested call
			// return at once. For example, ' AB12 ' becomes 'AB12' and enables Enter, while text
			// of only spaces trims to empty and disables it.
			if (boo)
				return;
			boo = true;

			txtSerial.Text = txtSerial.Text.Trim();
			
			boo = false;
			btnEnter.Enabled = txtSerial.Text.Length > 0;
		}

		private void MessageErrorRegisteringSerial()
		{
			if (this.InvokeRequired)
			{
				// Re-dispatches to the UI thread and blocks the calling thread until the box is
				// closed.
				this.Invoke(new ThreadStart(MessageErrorRegisteringSerial));
				return;
			}
			MessageBox.Show(this, Strings.NoRegisterSerial, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void RegisterSerial(object oSerial)
		{
			if (this.InvokeRequired)
			{
				// Started from btnEnter_Click's worker thread, this re-enters on the UI thread.
				// The Licensing call therefore runs inside the message loop that btnEnter_Click
				// keeps pumping, and the worker only waits on Invoke.
				this.Invoke(new ParameterizedThreadStart(RegisterSerial), oSerial);
				return;
			}

			try
			{
				string sConfirmedSerial = (string)oSerial;

				// On failure the progress image is hidden here; on success it stays until
				// btnEnter_Click hides it.
				if (!Licensing.TrySerial(TrialMaster.GetTrialOrigin(), sConfirmedSerial, out reason, out brokenLicenseReason))
				{
					MessageErrorRegisteringSerial();
					EnableGroupboxesAndButtons();
				}
			}
			catch (SoapException soapException)
			{
				ProcessException.DoProcess(soapException);
				EnableGroupboxesAndButtons();
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		private void RegisterIP()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ThreadStart(RegisterIP));
				return;
			}
			try
			{
				TrialMaster.GetTrialOrigin();

				// Same flow as RegisterSerial, but the check uses only the trial origin and no
				// serial.
				if (!Licensing.TryIp(TrialMaster.GetTrialOrigin(), out reason, out brokenLicenseReason))
				{
					MessageErrorRegisteringSerial();
					EnableGroupboxesAndButtons();
				}
			}
			catch (SoapException soapException)
			{
				ProcessException.DoProcess(soapException);
				EnableGroupboxesAndButtons();
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		private void btnEnter_Click(object sender, EventArgs e)
		{
			//--------------------------------------
			// Register by serial number
			//--------------------------------------
			try
			{
				// Shown before the worker starts so it is visible while the loop below pumps
				// messages.
				penProgress.Show();

				Thread registerSerial = new Thread(new ParameterizedThreadStart(RegisterSerial));
				registerSerial.Start(txtSerial.Text.Clone());

				// Processes window messages until the worker ends. This keeps the form responsive
				// and lets the worker's Invoke calls run; the handler continues only after
				// registration finishes.
				while (registerSerial.IsAlive == true)
					Application.DoEvents();

				penProgress.Hide();

				// Runs after every attempt, whatever TrySerial returned, and decides from the
				// reason fields alone.
				PerformPostRegistrationWork(true);
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
				penProgress.Hide();
			}
			// The form is hidden on both the success path and the error path.
			this.Hide();
		}

		private void btnRegisterByIP_Click(object sender, EventArgs e)
		{
			//--------------------------------------
			// Register by IP address
			//--------------------------------------
			try
			{
				penProgress.Show();

				Thread registerIP = new Thread(new ThreadStart(RegisterIP));
				registerIP.Start();

				while (registerIP.IsAlive == true)
					Application.DoEvents();

				penProgress.Visible = false;

				PerformPostRegistrationWork(false);
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
				penProgress.Hide();
			}
			this.Hide();
		}

		/// <summary>
		/// Turns the stored outcome into a user message and returns false when the license was
		/// rejected. For SerialNumberNG, a blocked serial only beeps, and the other four listed
		/// cases block the license via TrialMaster and explain why. ProtectedSecurity reports an
		/// already-imported activation. Any other outcome, including SerialNumberNG with a case not
		/// listed, falls through to applying the license.
		/// </summary>
		private bool PerformPostRegistrationWork(bool userEnteredSerialNumber)
		{
			string SucessMessage = String.Empty;

			if (reason == LaunchCondition.SerialNumberNG)
			{
				if (brokenLicenseReason == Licensing.BrokenLicenseCase.BlockedSerial)
				{
					System.Media.SystemSounds.Exclamation.Play();
					return false;
				}
				
				else if (brokenLicenseReason == Licensing.BrokenLicenseCase.OverUsage)
				{
					TrialMaster.BlockLicense();

					// Usage is fetched again for the entered serial, and its second element is
					// placed between the two message fragments.
					int[] aiUsage = ImpactClient.Instance.LicenseUsageBySerial(txtSerial.Text);
					MessageBox.Show(this, Strings.SerialIsFullyUsed0 + aiUsage[1] + Strings.SerialIsFullyUsed1, Strings.NoRegisterSerialTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.Hide();

					return false;
				}
				else if (brokenLicenseReason == Licensing.BrokenLicenseCase.Expired)
				{
					TrialMaster.BlockLicense();
					MessageBox.Show(this, Strings.NoRegisterSerialExpire, Strings.NoRegisterSerialTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.Hide();

					return false;
				}
				else if (brokenLicenseReason == Licensing.BrokenLicenseCase.BlockedMachine)
				{
					TrialMaster.BlockLicense();
					MessageBox.Show(this, Strings.NoRegisterSerialMachine, Strings.NoRegisterSerialTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.Hide();

					return false;
				}
				else if (brokenLicenseReason == Licensing.BrokenLicenseCase.NoReaccess)
				{
					TrialMaster.BlockLicense();
					MessageBox.Show(this, Strings.NoRegisterSerialNoReaccess, Strings.NoRegisterSerialTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					this.Hide();

					return false;
				}
			}
			else if (reason == LaunchCondition.ProtectedSecurity)
			{
				MessageBox.Show(this, Strings.ActivationAlreadyImported, Strings.NoRegisterSerialTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Hide();

				return false;
			}

			// The flag selects how the license is applied, by the typed serial or by the trial
			// origin alone, matching the button that was pressed.
			if (userEnteredSerialNumber == true)
				Licensing.ApplyLicenseBySerial(TrialMaster.GetTrialOrigin(), txtSerial.Text);
			else
				Licensing.ApplyLicenseByIP(TrialMaster.GetTrialOrigin());

			// The new search group push happens only when the settings form has an interprocess
			// channel.
			if (frmSettings.InterprocessComm != null)
				frmSettings.InterprocessComm.SendPushNewSearchGroup();

			// MESSAGE THE USER
			if (Licensing.CurrentLicense.lsStatus == Impact.ImpactWS.LicenseStatus.STATUS_OK)
				SucessMessage = Strings.RegisteredTitle;
			else
				if (Licensing.CurrentLicense.lsStatus == Impact.ImpactWS.LicenseStatus.STATUS_FREE)
					SucessMessage = String.Format(Strings.RegisteredOkFree, Licensing.CurrentLicense.sEnterprise, Licensing.CurrentLicense.aiLicenseUsage[1], Licensing.CurrentLicense.dtRenewalDate.ToString("dd-MMM-yyyy"));
				else
					SucessMessage = String.Format(Strings.NotActiveRegistered, Licensing.CurrentLicense.sEnterprise, Licensing.CurrentLicense.aiLicenseUsage[1], Licensing.CurrentLicense.dtRenewalDate.ToString("dd-MMM-yyyy"));

			// The text was chosen from the license status. STATUS_OK gives a plain title;
			// STATUS_FREE and any other status give formatted messages with the enterprise name,
			// the second usage element and the renewal date as two-digit day, short month name and
			// four-digit year.
			MessageBox.Show(this, SucessMessage, Strings.RegisteredTitleShort, MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.Hide();

			return true;
		}

		private void btnQuit_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		private void EnableGroupboxesAndButtons()
		{
			// Only hides the progress image; the InvokeRequired check lets any thread call it.
			if (this.InvokeRequired)
			{
				this.Invoke(new ThreadStart(EnableGroupboxesAndButtons));
				return;
			}
			penProgress.Hide();
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			try
			{
				Tracer.LogInfo("Sending support email");

				// Without subscribers nothing is sent and no confirmation appears, but both log
				// lines are still written.
				if (SupportEmailCallback != null)
					if (SupportEmailCallback(txtIP.Text, txtMAC.Text, txtMachine.Text, this))
						MessageBox.Show(this, Strings.EmailSent, Strings.RequestForSupport, MessageBoxButtons.OK, MessageBoxIcon.Information);

				Tracer.LogInfo("Support email sent");
			}

			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
		}

		private void frmSerial_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancelling the close keeps the single instance alive, so Launch can show it again.
			e.Cancel = true;
			this.Hide();
		}


		private void btnSendActivationRequest_Click(object sender, EventArgs e)
		{

			Tracer.LogInfo("Sending activation email  ");

			string hwid = ImpactClient.GetHwId(true);

			if (ActivationRequestCallback != null)
				if (ActivationRequestCallback(txtIP.Text, txtMAC.Text, txtMachine.Text, this, hwid))
					MessageBox.Show(this, Strings.ActivationRequestSent, Strings.RequestForSupport, MessageBoxButtons.OK, MessageBoxIcon.Information);

			Tracer.LogInfo("Support email sent");
		}

		private void btnOfflineActivation_Click(object sender, EventArgs e)
		{
			string msg = string.Empty;
			string title = string.Empty;
			// On failure Licensing supplies both message and title, and the form stays open so the
			// text can be corrected.
			if (!Licensing.TryToApplyOfflineLicense(txtOfflineActivation.Text, out msg, out title))
			{
				MessageBox.Show(this, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			MessageBox.Show(this, Strings.LicenseoOfflineImportSucc, Strings.LicenseoOfflineImportTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.Hide();


		}

		private void FormPre_VisibleChanged(object sender, EventArgs e)
		{
			// VisibleChanged also fires on hide; only showing refreshes the fields.
			if (Visible == false)
				return;

			txtOfflineActivation.Clear();

			// Clearing the serial raises TextChanged, which disables Enter until a new serial is
			// typed.
			txtSerial.Clear();
			// Without a current license, the renewal label keeps its previous text.
			if (Licensing.CurrentLicense != null)
				txtRenewal.Text = Licensing.CurrentLicense.dtRenewalDate.ToString("dd-MMM-yyyy");

			txtIP.Text = ImpactClient.Instance.ExternalIP;

			txtMAC.Text = ImpactClient.GetMACAddress(false);

			txtMachine.Text = System.Environment.MachineName;

			txtSerial.Text = String.Empty;
			txtOfflineActivation.Text = String.Empty;

		}

		private void btnReconnect_Click(object sender, EventArgs e)
		{
			Tracer.LogInfo("Attempting to reestablish network connectivity");
			// The separate thread keeps the UI responsive during the ping; PingWebService marshals
			// every UI change back through Invoke.
			Thread persistIPStatus = new Thread(PingWebService);
			persistIPStatus.Start();
		}

		private void MakeReconnectButtonEnabled()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(MakeReconnectButtonEnabled));
				return;
			}

			btnReconnect.Enabled = true;
			penProgress.Visible = false;
		}

		private void MakeProgressButtonDisabled()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(MakeProgressButtonDisabled));
				return;
			}
			btnReconnect.Enabled = false;

			penProgress.Visible = true;
		}

		

		/// <summary>
		/// Runs on the reconnect thread: it disables the button and shows the progress image,
		/// pings, reports, and then restores the button. Success selects the reconnect-ok text, its
		/// title and the Exclamation icon; failure selects the fail text, an empty title and the
		/// Information icon.
		/// </summary>
		private void PingWebService()
		{
			try
			{
				MakeProgressButtonDisabled();
				bool pingStatus;
				ImpactClient.Instance.Ping(out pingStatus);
				this.Invoke(
									new MethodInvoker(
											delegate
											{
												MessageBox.Show(this, pingStatus == true ? Strings.PersistIPReconnectOk : Strings.PersistIPReconnectFail, pingStatus == true ? Strings.PersistIPReconnectTitle : String.Empty, MessageBoxButtons.OK, pingStatus == true ? MessageBoxIcon.Exclamation : MessageBoxIcon.Information);
											}
										)
									);

			}
			catch (WebException webEx)
			{
				// Network-level failures show the not-connected box, and SOAP faults below show
				// the same text and title inline.
				Tracer.LogError("Web service connectivity check failed  [" + webEx.GetType() + "]  message:[" + ProcessException.GetMessageString(webEx));
				this.Invoke(new MethodInvoker(ShowNotConnected));
			}
			catch (SoapException sopEx)
			{
				Tracer.LogError("Web service connectivity check failed  [" + sopEx.GetType() + "]  message:[" + ProcessException.GetMessageString(sopEx));
				this.Invoke(new MethodInvoker(() => MessageBox.Show(this, Strings.PersistIPReconnectFail, Strings.PersistIPReconnectInternal, MessageBoxButtons.OK, MessageBoxIcon.Warning)));
			}
			catch (Exception ex)
			{
				ProcessException.DoProcess(ex);
			}
			finally
			{
				// Runs on every exit path, so the reconnect button is re-enabled and the progress
				// image hidden even after an exception.
				MakeReconnectButtonEnabled();
			}

		}

		private void ShowNotConnected()
		{
			MessageBox.Show(this, Strings.PersistIPReconnectFail, Strings.PersistIPReconnectInternal, MessageBoxButtons.OK, MessageBoxIcon.Warning);

		}

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private TextBox txtSerial;
		private Label lblSerial;
		/// <summary>
		/// Animated image shown while a registration or ping is running.
		/// </summary>
		private PictureBox penProgress;
		private Label lblIP;
		private Label txtIP;
		private Button btnRegisterByIP;
		private Label lblMachine;
		private Label txtMachine;
		private Label lblMAC;
		private Label txtMAC;
		private Button btnSend;
		private Label lblRenewal;
		private Label txtRenewal;
		private Button btnQuit;
		private Button btnEnter;
		private Button btnSendActivationRequest;
		private Label lblSerialHeader;
		private Label lblOfflineHeader;
		private TextBox txtOfflineActivation;
		private Label lblOfflineActivation;
		private Button btnOfflineActivation;
		private Button btnReconnect;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and places the controls, loads their names and captions from StringResources,
		/// and wires the TextChanged, Click, FormClosing and VisibleChanged handlers. Enter starts
		/// disabled and the progress image starts hidden, the state that txtSerial_TextChanged and
		/// the register handlers build on.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSerial));
			this.txtSerial = new System.Windows.Forms.TextBox();
			this.lblSerial = new System.Windows.Forms.Label();
			this.penProgress = new System.Windows.Forms.PictureBox();
			this.lblIP = new System.Windows.Forms.Label();
			this.txtIP = new System.Windows.Forms.Label();
			this.btnRegisterByIP = new System.Windows.Forms.Button();
			this.lblMachine = new System.Windows.Forms.Label();
			this.txtMachine = new System.Windows.Forms.Label();
			this.lblMAC = new System.Windows.Forms.Label();
			this.txtMAC = new System.Windows.Forms.Label();
			this.btnSend = new System.Windows.Forms.Button();
			this.lblRenewal = new System.Windows.Forms.Label();
			this.txtRenewal = new System.Windows.Forms.Label();
			this.btnQuit = new System.Windows.Forms.Button();
			this.btnEnter = new System.Windows.Forms.Button();
			this.btnSendActivationRequest = new System.Windows.Forms.Button();
			this.lblSerialHeader = new System.Windows.Forms.Label();
			this.lblOfflineHeader = new System.Windows.Forms.Label();
			this.txtOfflineActivation = new System.Windows.Forms.TextBox();
			this.lblOfflineActivation = new System.Windows.Forms.Label();
			this.btnOfflineActivation = new System.Windows.Forms.Button();
			this.btnReconnect = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.penProgress)).BeginInit();
			this.SuspendLayout();
			// 
			// txtSerial
			// 
			this.txtSerial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSerial.Location = new System.Drawing.Point(8, 397);
			this.txtSerial.Name = StringResources.GetString(1690485891);
			this.txtSerial.Size = new System.Drawing.Size(341, 20);
			this.txtSerial.TabIndex = 4;
			this.txtSerial.TextChanged += new System.EventHandler(this.txtSerial_TextChanged);
			// 
			// lblSerial
			// 
			this.lblSerial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSerial.AutoSize = true;
			this.lblSerial.Location = new System.Drawing.Point(5, 380);
			this.lblSerial.Name = StringResources.GetString(1690492040);
			this.lblSerial.Size = new System.Drawing.Size(71, 13);
			this.lblSerial.TabIndex = 2;
			this.lblSerial.Text = StringResources.GetString(1690485940);
			// 
			// penProgress
			// 
			this.penProgress.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.penProgress.Image = global::ixvoTra.Common.Properties.Resources.ProgressRoller_x32;
			this.penProgress.Location = new System.Drawing.Point(210, 419);
			this.penProgress.Name = StringResources.GetString(1690485920);
			this.penProgress.Size = new System.Drawing.Size(32, 32);
			this.penProgress.TabIndex = 3;
			this.penProgress.TabStop = false;
			this.penProgress.Visible = false;
			// 
			// lblIP
			// 
			this.lblIP.AutoSize = true;
			this.lblIP.Location = new System.Drawing.Point(8, 36);
			this.lblIP.Name = StringResources.GetString(1690485968);
			this.lblIP.Size = new System.Drawing.Size(95, 13);
			this.lblIP.TabIndex = 2;
			this.lblIP.Text = StringResources.GetString(1690485955);
			// 
			// txtIP
			// 
			this.txtIP.AutoSize = true;
			this.txtIP.Location = new System.Drawing.Point(128, 36);
			this.txtIP.Name = StringResources.GetString(1690486009);
			this.txtIP.Size = new System.Drawing.Size(88, 13);
			this.txtIP.TabIndex = 2;
			this.txtIP.Text = StringResources.GetString(1690485997);
			// 
			// btnRegisterByIP
			// 
			this.btnRegisterByIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnRegisterByIP.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnRegisterByIP.Location = new System.Drawing.Point(8, 423);
			this.btnRegisterByIP.Name = StringResources.GetString(1690485767);
			this.btnRegisterByIP.Size = new System.Drawing.Size(80, 24);
			this.btnRegisterByIP.TabIndex = 1;
			this.btnRegisterByIP.Text = StringResources.GetString(1690485768);
			this.btnRegisterByIP.UseVisualStyleBackColor = true;
			this.btnRegisterByIP.Click += new System.EventHandler(this.btnRegisterByIP_Click);
			// 
			// lblMachine
			// 
			this.lblMachine.AutoSize = true;
			this.lblMachine.Location = new System.Drawing.Point(8, 60);
			this.lblMachine.Name = StringResources.GetString(1690485798);
			this.lblMachine.Size = new System.Drawing.Size(118, 13);
			this.lblMachine.TabIndex = 2;
			this.lblMachine.Text = StringResources.GetString(1690485801);
			// 
			// txtMachine
			// 
			this.txtMachine.AutoSize = true;
			this.txtMachine.Location = new System.Drawing.Point(128, 60);
			this.txtMachine.Name = StringResources.GetString(1690485836);
			this.txtMachine.Size = new System.Drawing.Size(85, 13);
			this.txtMachine.TabIndex = 2;
			this.txtMachine.Text = StringResources.GetString(1690485884);
			// 
			// lblMAC
			// 
			this.lblMAC.AutoSize = true;
			this.lblMAC.Location = new System.Drawing.Point(8, 84);
			this.lblMAC.Name = StringResources.GetString(1690485864);
			this.lblMAC.Size = new System.Drawing.Size(99, 13);
			this.lblMAC.TabIndex = 2;
			this.lblMAC.Text = StringResources.GetString(1690485659);
			// 
			// txtMAC
			// 
			this.txtMAC.AutoSize = true;
			this.txtMAC.Location = new System.Drawing.Point(128, 84);
			this.txtMAC.Name = StringResources.GetString(1690485682);
			this.txtMAC.Size = new System.Drawing.Size(85, 13);
			this.txtMAC.TabIndex = 2;
			this.txtMAC.Text = StringResources.GetString(1690485884);
			// 
			// btnSend
			// 
			this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSend.Location = new System.Drawing.Point(272, 42);
			this.btnSend.Name = StringResources.GetString(1690485669);
			this.btnSend.Size = new System.Drawing.Size(77, 25);
			this.btnSend.TabIndex = 3;
			this.btnSend.Text = StringResources.GetString(1690485716);
			this.btnSend.UseVisualStyleBackColor = true;
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// lblRenewal
			// 
			this.lblRenewal.AutoSize = true;
			this.lblRenewal.Location = new System.Drawing.Point(8, 12);
			this.lblRenewal.Name = StringResources.GetString(1690485697);
			this.lblRenewal.Size = new System.Drawing.Size(120, 13);
			this.lblRenewal.TabIndex = 2;
			this.lblRenewal.Text = StringResources.GetString(1690485748);
			// 
			// txtRenewal
			// 
			this.txtRenewal.AutoSize = true;
			this.txtRenewal.Location = new System.Drawing.Point(128, 12);
			this.txtRenewal.Name = StringResources.GetString(1690485525);
			this.txtRenewal.Size = new System.Drawing.Size(66, 13);
			this.txtRenewal.TabIndex = 2;
			this.txtRenewal.Text = StringResources.GetString(1690485505);
			// 
			// btnQuit
			// 
			this.btnQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnQuit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnQuit.Location = new System.Drawing.Point(286, 422);
			this.btnQuit.Name = StringResources.GetString(1690492003);
			this.btnQuit.Size = new System.Drawing.Size(63, 25);
			this.btnQuit.TabIndex = 0;
			this.btnQuit.Text = StringResources.GetString(1690489440);
			this.btnQuit.UseVisualStyleBackColor = true;
			this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
			// 
			// btnEnter
			// 
			this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnEnter.Enabled = false;
			this.btnEnter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnEnter.Location = new System.Drawing.Point(94, 423);
			this.btnEnter.Name = StringResources.GetString(1690485566);
			this.btnEnter.Size = new System.Drawing.Size(72, 24);
			this.btnEnter.TabIndex = 5;
			this.btnEnter.Text = StringResources.GetString(1690485547);
			this.btnEnter.UseVisualStyleBackColor = true;
			this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
			// 
			// btnSendActivationRequest
			// 
			this.btnSendActivationRequest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSendActivationRequest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSendActivationRequest.Location = new System.Drawing.Point(9, 320);
			this.btnSendActivationRequest.Name = StringResources.GetString(1690485594);
			this.btnSendActivationRequest.Size = new System.Drawing.Size(172, 24);
			this.btnSendActivationRequest.TabIndex = 6;
			this.btnSendActivationRequest.Text = StringResources.GetString(1690485628);
			this.btnSendActivationRequest.UseVisualStyleBackColor = true;
			this.btnSendActivationRequest.Click += new System.EventHandler(this.btnSendActivationRequest_Click);
			// 
			// lblSerialHeader
			// 
			this.lblSerialHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSerialHeader.AutoSize = true;
			this.lblSerialHeader.Font = new System.Drawing.Font(StringResources.GetString(1690489133), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSerialHeader.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblSerialHeader.Location = new System.Drawing.Point(4, 363);
			this.lblSerialHeader.Name = StringResources.GetString(1690485401);
			this.lblSerialHeader.Size = new System.Drawing.Size(103, 13);
			this.lblSerialHeader.TabIndex = 7;
			this.lblSerialHeader.Text = StringResources.GetString(1690485388);
			// 
			// lblOfflineHeader
			// 
			this.lblOfflineHeader.AutoSize = true;
			this.lblOfflineHeader.Font = new System.Drawing.Font(StringResources.GetString(1690489133), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblOfflineHeader.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblOfflineHeader.Location = new System.Drawing.Point(4, 110);
			this.lblOfflineHeader.Name = StringResources.GetString(1690485412);
			this.lblOfflineHeader.Size = new System.Drawing.Size(108, 13);
			this.lblOfflineHeader.TabIndex = 7;
			this.lblOfflineHeader.Text = StringResources.GetString(1690485463);
			// 
			// txtOfflineActivation
			// 
			this.txtOfflineActivation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtOfflineActivation.Location = new System.Drawing.Point(9, 145);
			this.txtOfflineActivation.Multiline = true;
			this.txtOfflineActivation.Name = StringResources.GetString(1690485455);
			this.txtOfflineActivation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtOfflineActivation.Size = new System.Drawing.Size(340, 169);
			this.txtOfflineActivation.TabIndex = 8;
			// 
			// lblOfflineActivation
			// 
			this.lblOfflineActivation.AutoSize = true;
			this.lblOfflineActivation.Location = new System.Drawing.Point(8, 129);
			this.lblOfflineActivation.Name = StringResources.GetString(1690485502);
			this.lblOfflineActivation.Size = new System.Drawing.Size(81, 13);
			this.lblOfflineActivation.TabIndex = 2;
			this.lblOfflineActivation.Text = StringResources.GetString(1690485473);
			// 
			// btnOfflineActivation
			// 
			this.btnOfflineActivation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOfflineActivation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOfflineActivation.Location = new System.Drawing.Point(286, 320);
			this.btnOfflineActivation.Name = StringResources.GetString(1690485275);
			this.btnOfflineActivation.Size = new System.Drawing.Size(63, 24);
			this.btnOfflineActivation.TabIndex = 6;
			this.btnOfflineActivation.Text = StringResources.GetString(1690485302);
			this.btnOfflineActivation.UseVisualStyleBackColor = true;
			this.btnOfflineActivation.Click += new System.EventHandler(this.btnOfflineActivation_Click);
			// 
			// btnReconnect
			// 
			this.btnReconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReconnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnReconnect.Location = new System.Drawing.Point(245, 12);
			this.btnReconnect.Name = StringResources.GetString(1690485287);
			this.btnReconnect.Size = new System.Drawing.Size(104, 24);
			this.btnReconnect.TabIndex = 6;
			this.btnReconnect.Text = StringResources.GetString(1690485289);
			this.btnReconnect.UseVisualStyleBackColor = true;
			this.btnReconnect.Click += new System.EventHandler(this.btnReconnect_Click);
			// 
			// frmSerial
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(357, 455);
			this.Controls.Add(this.txtOfflineActivation);
			this.Controls.Add(this.lblOfflineHeader);
			this.Controls.Add(this.lblSerialHeader);
			this.Controls.Add(this.btnReconnect);
			this.Controls.Add(this.btnOfflineActivation);
			this.Controls.Add(this.btnSendActivationRequest);
			this.Controls.Add(this.btnEnter);
			this.Controls.Add(this.penProgress);
			this.Controls.Add(this.txtMAC);
			this.Controls.Add(this.lblMAC);
			this.Controls.Add(this.txtRenewal);
			this.Controls.Add(this.txtMachine);
			this.Controls.Add(this.lblMachine);
			this.Controls.Add(this.txtIP);
			this.Controls.Add(this.lblRenewal);
			this.Controls.Add(this.lblIP);
			this.Controls.Add(this.lblOfflineActivation);
			this.Controls.Add(this.lblSerial);
			this.Controls.Add(this.txtSerial);
			this.Controls.Add(this.btnQuit);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.btnRegisterByIP);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringResources.GetString(1690488998))));
			this.Name = StringResources.GetString(1690485314);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = StringResources.GetString(1690485362);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSerial_FormClosing);
			this.VisibleChanged += new System.EventHandler(this.FormPre_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.penProgress)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		#endregion
	}

}
