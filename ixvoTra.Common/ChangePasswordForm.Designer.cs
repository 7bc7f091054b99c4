using System;
using System.Windows.Forms;

partial class ChangePasswordForm
{
    private System.ComponentModel.IContainer components = null;

    /// <summary>Clean up any dirty bread crumbs in the dispose method.</summary>
    /// <param name="disposing">Denotes whether to manage resources that are no longer required.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>Required methods for designer support.</summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordForm));
        this.labelOldPassword = new System.Windows.Forms.Label();
        this.checkOldPassword = new System.Windows.Forms.TextBox();
        this.newPassword = new System.Windows.Forms.TextBox();
        this.labelNewPassword = new System.Windows.Forms.Label();
        this.labelConfirmNewPassword = new System.Windows.Forms.Label();
        this.confirmPassword = new System.Windows.Forms.TextBox();
        this.cancelOdPassword = new System.Windows.Forms.Button();
        this.okODPassword = new System.Windows.Forms.Button();
        this.password_nomatch = new System.Windows.Forms.PictureBox();
        this.password_weak = new System.Windows.Forms.PictureBox();
        this.working = new System.Windows.Forms.PictureBox();
        this.labelStrength = new System.Windows.Forms.Label();
        this.strengthContainer = new System.Windows.Forms.ProgressBar();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.password_nomatch)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.password_weak)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.working)).BeginInit();
        this.SuspendLayout();
        // 
        // labelOldPassword
        // 
        this.labelOldPassword.AutoSize = true;
        this.labelOldPassword.Location = new System.Drawing.Point(9, 9);
        this.labelOldPassword.Name = "labelOldPassword";
        this.labelOldPassword.Size = new System.Drawing.Size(142, 13);
        this.labelOldPassword.TabIndex = 0;
        this.labelOldPassword.Text = "Current Password";
        // 
        // checkOldPassword
        // 
        this.checkOldPassword.AcceptsReturn = true;
        this.checkOldPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.checkOldPassword.Location = new System.Drawing.Point(12, 25);
        this.checkOldPassword.Name = "checkOldPassword";
        this.checkOldPassword.PasswordChar = '●';
        this.checkOldPassword.Size = new System.Drawing.Size(260, 20);
        this.checkOldPassword.TabIndex = 0;
        // 
        // newPassword
        // 
        this.newPassword.AcceptsReturn = true;
        this.newPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.newPassword.Location = new System.Drawing.Point(12, 68);
        this.newPassword.Name = "newPassword";
        this.newPassword.PasswordChar = '●';
        this.newPassword.Size = new System.Drawing.Size(238, 20);
        this.newPassword.TabIndex = 1;
        this.newPassword.TextChanged += new System.EventHandler(this.newPassword_TextChanged);
        // 
        // labelNewPassword
        // 
        this.labelNewPassword.AutoSize = true;
        this.labelNewPassword.Location = new System.Drawing.Point(9, 52);
        this.labelNewPassword.Name = "labelNewPassword";
        this.labelNewPassword.Size = new System.Drawing.Size(106, 13);
        this.labelNewPassword.TabIndex = 0;
        this.labelNewPassword.Text = "New Password";
        // 
        // labelConfirmNewPassword
        // 
        this.labelConfirmNewPassword.AutoSize = true;
        this.labelConfirmNewPassword.Location = new System.Drawing.Point(9, 95);
        this.labelConfirmNewPassword.Name = "labelConfirmNewPassword";
        this.labelConfirmNewPassword.Size = new System.Drawing.Size(116, 13);
        this.labelConfirmNewPassword.TabIndex = 0;
        this.labelConfirmNewPassword.Text = "Confirm Password";
        // 
        // confirmPassword
        // 
        this.confirmPassword.AcceptsReturn = true;
        this.confirmPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.confirmPassword.Location = new System.Drawing.Point(12, 111);
        this.confirmPassword.Name = "confirmPassword";
        this.confirmPassword.PasswordChar = '●';
        this.confirmPassword.Size = new System.Drawing.Size(238, 20);
        this.confirmPassword.TabIndex = 2;
        this.confirmPassword.TextChanged += new System.EventHandler(delegate(object sender, EventArgs e) { this.ValidatePasswordMatch(); });
        // 
        // cancelOdPassword
        // 
        this.cancelOdPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelOdPassword.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelOdPassword.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.cancelOdPassword.Location = new System.Drawing.Point(197, 185);
        this.cancelOdPassword.Name = "cancelOdPassword";
        this.cancelOdPassword.Size = new System.Drawing.Size(75, 23);
        this.cancelOdPassword.TabIndex = 4;
        this.cancelOdPassword.Text = "Cancel";
        this.cancelOdPassword.UseVisualStyleBackColor = true;
        // 
        // okOdPassword
        // 
        this.okODPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okODPassword.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.okODPassword.Location = new System.Drawing.Point(88, 185);
        this.okODPassword.Name = "okOdPassword";
        this.okODPassword.Size = new System.Drawing.Size(103, 23);
        this.okODPassword.TabIndex = 3;
        this.okODPassword.Text = "Set Password";
        this.okODPassword.UseVisualStyleBackColor = true;
        this.okODPassword.Click += new System.EventHandler(delegate(object sender, EventArgs e)
        {
            if (this.newPassword.Text != this.confirmPassword.Text)
            {
                MessageBox.Show(this, StringResources.GetString(-1445230392), StringResources.GetString(-1445230576), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (this.checkOldPassword.Text == this.newPassword.Text)
            {
                MessageBox.Show(this, StringResources.GetString(-1445230546), StringResources.GetString(-1445230187), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.ApplyBusy();
            this.service.ChangePasswordAsync(SessionInfo.gu(), this.checkOldPassword.Text, this.newPassword.Text);      
        });
        // 
        // password_nomatch
        // 
        this.password_nomatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.password_nomatch.BackColor = System.Drawing.SystemColors.Control;
        this.password_nomatch.Image = ((System.Drawing.Image)(resources.GetObject("password_nomatch.Image")));
        this.password_nomatch.Location = new System.Drawing.Point(256, 113);
        this.password_nomatch.Name = "password_nomatch";
        this.password_nomatch.Size = new System.Drawing.Size(16, 16);
        this.password_nomatch.TabIndex = 6;
        this.password_nomatch.TabStop = false;
        this.toolTip1.SetToolTip(this.password_nomatch, "Passwords do not match");
        this.password_nomatch.Visible = false;
        // 
        // password_weak
        // 
        this.password_weak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.password_weak.BackColor = System.Drawing.SystemColors.Control;
        this.password_weak.Image = ((System.Drawing.Image)(resources.GetObject("password_weak.Image")));
        this.password_weak.Location = new System.Drawing.Point(256, 70);
        this.password_weak.Name = "password_weak";
        this.password_weak.Size = new System.Drawing.Size(16, 16);
        this.password_weak.TabIndex = 6;
        this.password_weak.TabStop = false;
        this.toolTip1.SetToolTip(this.password_weak, "Password is not strong enough");
        this.password_weak.Visible = false;
        // 
        // working
        // 
        this.working.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.working.Image = ImageResources.GetWorkingBitmap();
        this.working.Location = new System.Drawing.Point(12, 188);
        this.working.Name = "working";
        this.working.Size = new System.Drawing.Size(16, 16);
        this.working.TabIndex = 6;
        this.working.TabStop = false;
        this.working.Visible = false;
        // 
        // labelStrength
        // 
        this.labelStrength.AutoSize = true;
        this.labelStrength.Location = new System.Drawing.Point(9, 137);
        this.labelStrength.Name = "labelStrength";
        this.labelStrength.Size = new System.Drawing.Size(121, 13);
        this.labelStrength.TabIndex = 7;
        this.labelStrength.Text = "New Password Strength";
        // 
        // strengthContainer
        // 
        this.strengthContainer.Location = new System.Drawing.Point(12, 153);
        this.strengthContainer.Maximum = 5;
        this.strengthContainer.Name = "strengthContainer";
        this.strengthContainer.Size = new System.Drawing.Size(260, 16);
        this.strengthContainer.TabIndex = 8;
        // 
        // ChangePasswordForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(284, 220);
        this.Controls.Add(this.strengthContainer);
        this.Controls.Add(this.labelStrength);
        this.Controls.Add(this.password_nomatch);
        this.Controls.Add(this.password_weak);
        this.Controls.Add(this.working);
        this.Controls.Add(this.okODPassword);
        this.Controls.Add(this.cancelOdPassword);
        this.Controls.Add(this.confirmPassword);
        this.Controls.Add(this.newPassword);
        this.Controls.Add(this.checkOldPassword);
        this.Controls.Add(this.labelConfirmNewPassword);
        this.Controls.Add(this.labelNewPassword);
        this.Controls.Add(this.labelOldPassword);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PasswordChange";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Set Password";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(delegate(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
                this.DialogResult = DialogResult.Cancel;
        });
        ((System.ComponentModel.ISupportInitialize)(this.password_nomatch)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.password_weak)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.working)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.Label labelOldPassword;
    private System.Windows.Forms.TextBox checkOldPassword;
    private System.Windows.Forms.TextBox newPassword;
    private System.Windows.Forms.Label labelNewPassword;
    private System.Windows.Forms.Label labelConfirmNewPassword;
    private System.Windows.Forms.TextBox confirmPassword;
    private System.Windows.Forms.Button cancelOdPassword;
    private System.Windows.Forms.Button okODPassword;
    private System.Windows.Forms.PictureBox password_nomatch;
    private System.Windows.Forms.PictureBox password_weak;
    private System.Windows.Forms.PictureBox working;
    private System.Windows.Forms.Label labelStrength;
    private System.Windows.Forms.ProgressBar strengthContainer;
    private System.Windows.Forms.ToolTip toolTip1;
}
