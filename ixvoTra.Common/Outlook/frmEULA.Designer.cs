namespace ixvoTra.Common.Outlook
{
    partial class frmEULA
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnLicenseFile;
        private System.Windows.Forms.Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEULA));
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.btnLicenseFile = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Location = new System.Drawing.Point(8, 80);
            this.panel1.Name = ResourceStrings.ResolveString(-1413869354);
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(680, 376);
            this.panel1.TabIndex = 2;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(1, 1);
            this.richTextBox1.Name = ResourceStrings.ResolveString(-1413868571);
            this.richTextBox1.Size = new System.Drawing.Size(678, 374);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = string.Empty;
            this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            this.richTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.richTextBox1_KeyPress);
            // 
            // btnLicenseFile
            // 
            this.btnLicenseFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnLicenseFile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLicenseFile.Font = new System.Drawing.Font(ResourceStrings.ResolveString(-1413869029), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLicenseFile.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btnLicenseFile.Location = new System.Drawing.Point(8, 464);
            this.btnLicenseFile.Name = ResourceStrings.ResolveString(-1413869052);
            this.btnLicenseFile.Size = new System.Drawing.Size(96, 24);
            this.btnLicenseFile.TabIndex = 4;
            this.btnLicenseFile.Text = ResourceStrings.ResolveString(-1413868998);
            this.btnLicenseFile.UseVisualStyleBackColor = true;
            this.btnLicenseFile.Click += new System.EventHandler(this.btnLicenseFile_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClose.Image = ixvoTra.Common.Properties.Resources.Exit_x16;
            this.btnClose.Location = new System.Drawing.Point(648, 464);
            this.btnClose.Name = ResourceStrings.ResolveString(-1413869334);
            this.btnClose.Size = new System.Drawing.Size(40, 24);
            this.btnClose.TabIndex = 3;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBox1.Image = ixvoTra.Common.Properties.Resources.Logo_212x60;
            this.pictureBox1.Location = new System.Drawing.Point(243, 8);
            this.pictureBox1.Name = ResourceStrings.ResolveString(-1413869020);
            this.pictureBox1.Size = new System.Drawing.Size(212, 60);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font(ResourceStrings.ResolveString(-1413869029), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(240, 472);
            this.label1.Name = ResourceStrings.ResolveString(-1413868970);
            this.label1.Size = new System.Drawing.Size(221, 18);
            this.label1.TabIndex = 5;
            this.label1.Text = ResourceStrings.ResolveString(-1413868987);
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmEULA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 498);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnLicenseFile);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = (System.Drawing.Icon)resources.GetObject(ResourceStrings.ResolveString(-1413868898));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.ResolveString(-1413868919);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
