/*
 * Shows a splash window that records the user's EULA agreement and a "don't show again" preference
 * in Configuration.LocalInstance. One lazily created instance is shared through Instance. On
 * Shown, the form reloads the settings into its checkboxes. On the exit button, it saves a new
 * agreement, raises OnEulaCheckPassed only when the agreement is recorded, and then closes whether
 * or not the user agreed. The other buttons and links open the About or EULA forms, a web page, or
 * an Explorer window.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ixvoTra.Common.Outlook {
    public class frmSplashScreen : Form {
        ///==============================================
        private static frmSplashScreen _Instance;

        /// <summary>
        /// Raised from btnConnect_Click only when the saved agreement flag is true at close time.
        /// </summary>
        public EventHandler OnEulaCheckPassed;

        private IContainer components;
        private Button btnConnect;
        private PictureBox pbLogo;
        private Button btnPartners;
        private Button btnEula;
        private Button btnAbout;
        private Panel pnlBottom;
        private CheckBox chkbDontShowAgain;
        private Label lblInfo;
        private Panel pnlContent;
        private LinkLabel llbatWork;
        private LinkLabel linkLabel1;
        private CheckBox chkbUserAgreeWithEula;

        private frmSplashScreen() {
            InitializeComponent();
        }

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        public static frmSplashScreen Instance {
            get {
                if (_Instance == null) {
                    _Instance = new frmSplashScreen();
                }

                return _Instance;
            }
        }

        ///==============================================
        private void llbWebSite_LinkClicked(object sender, EventArgs e) {
            Process.Start("http://www.vendor.example");
        }

        private void llbParners_LinkClicked(object sender, EventArgs e) {
            Process.Start("http://www.vendor.example");
        }

        private void btnAbout_Click(object sender, EventArgs e) {
            new frmAbout(Handle).Show(this);
        }

        private void btnEula_Click(object sender, EventArgs e) {
            new frmEULA().Show(this);
        }

        private void btnConnect_Click(object sender, EventArgs e) {
            try {
                // Saves only on the false-to-true change. Unchecking never withdraws an agreement
                // already recorded.
                if (chkbUserAgreeWithEula.Checked && !Configuration.LocalInstance.bUserAgreeWithEula) {
                    Configuration.LocalInstance.bUserAgreeWithEula = true;
                    Configuration.LocalInstance.Save();
                }

                if (
                    Configuration.LocalInstance.bUserAgreeWithEula &&
                    OnEulaCheckPassed != null) {
                    OnEulaCheckPassed( this, EventArgs.Empty);
                }

                // Reached whether or not the user agreed, so closing without agreeing raises no
                // event.
                Close();
            } catch (Exception X) {
                ProcessException.DoProcess(X);
            }
        }

        private void llbatWork_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            string path = Path.Combine(Configuration.LocalInstance.sInstallationPath, "iindexdms.exe");
            try {
                // "/select," makes Explorer open the installation folder with the file
                // highlighted. Any failure is logged, not shown to the user.
                Process.Start("explorer.exe", "/select,\"" + path + "\"");
            } catch {
                Tracer.LogInfo("Search for " + path + " failed.");
            }
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://www.vendor.example");
        }

        private void chkbDontShowAgain_CheckedChanged(object sender, EventArgs e) {
            try {
                // The setting is the inverse of the checkbox, and each change is saved straight
                // away.
                Configuration.LocalInstance.bShowSplashscreen = !chkbDontShowAgain.Checked;
                Configuration.LocalInstance.Save();
            } catch (Exception X) {
                ProcessException.DoProcess(X);
            }
        }

        private void frmSplashScreen_Shown(object sender, EventArgs e) {
            try {
                Configuration.RefreshLocal();
                // A forced setting locks the checkbox so the user cannot override it.
                chkbDontShowAgain.Enabled = !Configuration.LocalInstance._bShowSplashscreen.bForced;
                // Setting Checked in code fires CheckedChanged if the value differs, which saves
                // the setting again.
                chkbDontShowAgain.Checked = !Configuration.LocalInstance.bShowSplashscreen;
                chkbUserAgreeWithEula.Checked = Configuration.LocalInstance.bUserAgreeWithEula;
                if (Configuration.LocalInstance.bUserAgreeWithEula) {
                    // Once agreement is on record the box stays checked and locked, matching the
                    // no-withdrawal rule in btnConnect_Click.
                    chkbUserAgreeWithEula.Enabled = false;
                }
            } catch (Exception X) {
                ProcessException.DoProcess(X);
            }
        }

        ///==============================================
        protected override void Dispose( bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose( disposing);
        }

        /// <summary>
        /// Designer-style layout. Control names and texts are resolved through
        /// ResourceStrings.ResolveString, and the long llbatWork text comes from the resource
        /// manager under a resolved key. Each LinkArea counts characters: for llbatWork, 10
        /// characters starting at index 75 are clickable. The logo click reuses the website link
        /// handler.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSplashScreen));
            btnConnect = new Button();
            pbLogo = new PictureBox();
            btnPartners = new Button();
            btnEula = new Button();
            btnAbout = new Button();
            pnlBottom = new Panel();
            chkbDontShowAgain = new CheckBox();
            lblInfo = new Label();
            pnlContent = new Panel();
            linkLabel1 = new LinkLabel();
            llbatWork = new LinkLabel();
            chkbUserAgreeWithEula = new CheckBox();
            ((ISupportInitialize)(pbLogo)).BeginInit();
            pnlBottom.SuspendLayout();
            pnlContent.SuspendLayout();
            SuspendLayout();
            // 
            // btnConnect
            // 
            btnConnect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnConnect.FlatStyle = FlatStyle.Popup;
            btnConnect.Image = ixvoTra.Common.Properties.Resources.Exit_x16;
            btnConnect.Location = new Point(476, 266);
            btnConnect.Name = ResourceStrings.ResolveString(-1413869334);
            btnConnect.Size = new Size(36, 23);
            btnConnect.TabIndex = 0;
            btnConnect.UseVisualStyleBackColor = true;
            btnConnect.Click += new EventHandler(btnConnect_Click);
            // 
            // pbLogo
            // 
            pbLogo.Cursor = Cursors.Hand;
            pbLogo.Image = ixvoTra.Common.Properties.Resources.Logo_212x60;
            pbLogo.Location = new Point(12, 12);
            pbLogo.Name = ResourceStrings.ResolveString(-1413872373);
            pbLogo.Size = new Size(212, 60);
            pbLogo.TabIndex = 1;
            pbLogo.TabStop = false;
            pbLogo.Click += new EventHandler(llbWebSite_LinkClicked);
            // 
            // btnPartners
            // 
            btnPartners.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnPartners.FlatStyle = FlatStyle.Popup;
            btnPartners.Font = new Font(ResourceStrings.ResolveString(-1413869029), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            btnPartners.ForeColor = Color.FromArgb(64, 64, 64);
            btnPartners.Location = new Point(82, 266);
            btnPartners.Name = ResourceStrings.ResolveString(-1413872322);
            btnPartners.Size = new Size(64, 23);
            btnPartners.TabIndex = 0;
            btnPartners.Text = ResourceStrings.ResolveString(-1413872339);
            btnPartners.UseVisualStyleBackColor = true;
            btnPartners.Click += new EventHandler(llbParners_LinkClicked);
            // 
            // btnEula
            // 
            btnEula.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnEula.FlatStyle = FlatStyle.Popup;
            btnEula.Font = new Font(ResourceStrings.ResolveString(-1413869029), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            btnEula.ForeColor = Color.FromArgb(64, 64, 64);
            btnEula.Location = new Point(12, 266);
            btnEula.Name = ResourceStrings.ResolveString(-1413869052);
            btnEula.Size = new Size(64, 23);
            btnEula.TabIndex = 0;
            btnEula.Text = ResourceStrings.ResolveString(-1413872345);
            btnEula.UseVisualStyleBackColor = true;
            btnEula.Click += new EventHandler(btnEula_Click);
            // 
            // btnAbout
            // 
            btnAbout.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAbout.FlatStyle = FlatStyle.Popup;
            btnAbout.Image = ixvoTra.Common.Properties.Resources.Help_x16;
            btnAbout.Location = new Point(152, 266);
            btnAbout.Name = ResourceStrings.ResolveString(-1413873646);
            btnAbout.Size = new Size(30, 23);
            btnAbout.TabIndex = 0;
            btnAbout.UseVisualStyleBackColor = true;
            btnAbout.Click += new EventHandler(btnAbout_Click);
            // 
            // pnlBottom
            // 
            pnlBottom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlBottom.BorderStyle = BorderStyle.Fixed3D;
            pnlBottom.Controls.Add(chkbDontShowAgain);
            pnlBottom.Controls.Add(lblInfo);
            pnlBottom.Location = new Point(-7, 295);
            pnlBottom.Name = ResourceStrings.ResolveString(-1413872296);
            pnlBottom.Size = new Size(536, 41);
            pnlBottom.TabIndex = 3;
            // 
            // chkbDontShowAgain
            // 
            chkbDontShowAgain.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            chkbDontShowAgain.AutoSize = true;
            chkbDontShowAgain.FlatStyle = FlatStyle.Popup;
            chkbDontShowAgain.Font = new Font(ResourceStrings.ResolveString(-1413869029), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            chkbDontShowAgain.ForeColor = Color.Gray;
            chkbDontShowAgain.Location = new Point(304, 2);
            chkbDontShowAgain.Name = ResourceStrings.ResolveString(-1413872311);
            chkbDontShowAgain.Size = new Size(213, 22);
            chkbDontShowAgain.TabIndex = 1;
            chkbDontShowAgain.Text = ResourceStrings.ResolveString(-1413872263);
            chkbDontShowAgain.UseVisualStyleBackColor = true;
            chkbDontShowAgain.CheckedChanged += new EventHandler(chkbDontShowAgain_CheckedChanged);
            // 
            // lblInfo
            // 
            lblInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblInfo.AutoSize = true;
            lblInfo.Font = new Font(ResourceStrings.ResolveString(-1413869029), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lblInfo.ForeColor = Color.Gray;
            lblInfo.Location = new Point(15, 4);
            lblInfo.Name = ResourceStrings.ResolveString(-1413868970);
            lblInfo.Size = new Size(221, 18);
            lblInfo.TabIndex = 0;
            lblInfo.Text = ResourceStrings.ResolveString(-1413868987);
            // 
            // pnlContent
            // 
            pnlContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlContent.BackColor = SystemColors.Window;
            pnlContent.BorderStyle = BorderStyle.FixedSingle;
            pnlContent.Controls.Add(linkLabel1);
            pnlContent.Controls.Add(llbatWork);
            pnlContent.ForeColor = Color.Gray;
            pnlContent.Location = new Point(12, 78);
            pnlContent.Name = ResourceStrings.ResolveString(-1413872236);
            pnlContent.Padding = new Padding(3);
            pnlContent.Size = new Size(500, 182);
            pnlContent.TabIndex = 4;
            // 
            // linkLabel1
            // 
            linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            linkLabel1.DisabledLinkColor = Color.Red;
            linkLabel1.Font = new Font(ResourceStrings.ResolveString(-1413869029), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            linkLabel1.LinkArea = new LinkArea(64, 7);
            linkLabel1.LinkBehavior = LinkBehavior.NeverUnderline;
            linkLabel1.LinkColor = Color.Red;
            linkLabel1.Location = new Point(6, 154);
            linkLabel1.Name = ResourceStrings.ResolveString(-1413872246);
            linkLabel1.Size = new Size(486, 23);
            linkLabel1.TabIndex = 5;
            linkLabel1.TabStop = true;
            linkLabel1.Text = ResourceStrings.ResolveString(-1413872204);
            linkLabel1.UseCompatibleTextRendering = true;
            linkLabel1.VisitedLinkColor = Color.Red;
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabel1_LinkClicked);
            // 
            // llbatWork
            // 
            llbatWork.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            llbatWork.DisabledLinkColor = Color.Red;
            llbatWork.Font = new Font(ResourceStrings.ResolveString(-1413869029), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            llbatWork.LinkArea = new LinkArea(75, 10);
            llbatWork.LinkBehavior = LinkBehavior.NeverUnderline;
            llbatWork.LinkColor = Color.Red;
            llbatWork.Location = new Point(6, 3);
            llbatWork.Name = ResourceStrings.ResolveString(-1413872157);
            llbatWork.Size = new Size(486, 151);
            llbatWork.TabIndex = 5;
            llbatWork.TabStop = true;
            llbatWork.Text = resources.GetString(ResourceStrings.ResolveString(-1413872625));
            llbatWork.UseCompatibleTextRendering = true;
            llbatWork.VisitedLinkColor = Color.Red;
            llbatWork.LinkClicked += new LinkLabelLinkClickedEventHandler(llbatWork_LinkClicked);
            // 
            // chkbUserAgreeWithEula
            // 
            chkbUserAgreeWithEula.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            chkbUserAgreeWithEula.AutoSize = true;
            chkbUserAgreeWithEula.FlatStyle = FlatStyle.Popup;
            chkbUserAgreeWithEula.Font = new Font(ResourceStrings.ResolveString(-1413869029), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            chkbUserAgreeWithEula.ForeColor = Color.DimGray;
            chkbUserAgreeWithEula.Location = new Point(245, 266);
            chkbUserAgreeWithEula.Name = ResourceStrings.ResolveString(-1413872586);
            chkbUserAgreeWithEula.Size = new Size(225, 22);
            chkbUserAgreeWithEula.TabIndex = 1;
            chkbUserAgreeWithEula.Text = ResourceStrings.ResolveString(-1413872604);
            chkbUserAgreeWithEula.UseVisualStyleBackColor = true;
            // 
            // frmSplashScreen
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(521, 324);
            ControlBox = false;
            Controls.Add(chkbUserAgreeWithEula);
            Controls.Add(pnlContent);
            Controls.Add(pnlBottom);
            Controls.Add(pbLogo);
            Controls.Add(btnEula);
            Controls.Add(btnPartners);
            Controls.Add(btnAbout);
            Controls.Add(btnConnect);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = ((Icon)(resources.GetObject(ResourceStrings.ResolveString(-1413868898))));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = ResourceStrings.ResolveString(-1413872574);
            StartPosition = FormStartPosition.CenterScreen;
            Shown += new EventHandler(frmSplashScreen_Shown);
            ((ISupportInitialize)(pbLogo)).EndInit();
            pnlBottom.ResumeLayout(false);
            pnlBottom.PerformLayout();
            pnlContent.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
