namespace ixvoTra.Common.Outlook
{
    partial class frmDropTemplates
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lbTemplates;
        private System.Windows.Forms.Button btnDelTemplate;
        private System.Windows.Forms.Button btnAddTemplate;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.PictureBox pbAddUserRef;
        private System.Windows.Forms.Panel pnlLocationFrame;
        private System.Windows.Forms.PictureBox pbUserRef;
        private System.Windows.Forms.Panel pnlUserRefFrame;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.Panel pnlSearchFrame;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnRefSelect;
        private AutoCompleteComboBox cbDemoLocations;
        private ixvoTra.Common.Controls.SuggestionTextBox tbUserReference;
        private System.Windows.Forms.ToolTip toolTip;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDropTemplates));
            this.lbTemplates = new System.Windows.Forms.ListBox();
            this.btnDelTemplate = new System.Windows.Forms.Button();
            this.btnAddTemplate = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.tbUserReference = new ixvoTra.Common.Controls.SuggestionTextBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.cbDemoLocations = new AutoCompleteComboBox();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.pnlSearchFrame = new System.Windows.Forms.Panel();
            this.pbUserRef = new System.Windows.Forms.PictureBox();
            this.pnlUserRefFrame = new System.Windows.Forms.Panel();
            this.pbAddUserRef = new System.Windows.Forms.PictureBox();
            this.pnlLocationFrame = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnRefSelect = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserRef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddUserRef)).BeginInit();
            this.SuspendLayout();
            // 
            // lbTemplates
            // 
            this.lbTemplates.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lbTemplates.FormattingEnabled = true;
            this.lbTemplates.IntegralHeight = false;
            this.lbTemplates.Location = new System.Drawing.Point(12, 102);
            this.lbTemplates.Name = ResourceStrings.ResolveString(-1413869080);
            this.lbTemplates.Size = new System.Drawing.Size(443, 196);
            this.lbTemplates.TabIndex = 1;
            this.lbTemplates.SelectedIndexChanged += new System.EventHandler(this.lbTemplates_SelectedIndexChanged_1);
            this.lbTemplates.DoubleClick += new System.EventHandler(this.lbTemplates_DoubleClick);
            this.lbTemplates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDropTemplates_KeyDown);
            // 
            // btnDelTemplate
            // 
            this.btnDelTemplate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDelTemplate.Enabled = false;
            this.btnDelTemplate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelTemplate.Image = ixvoTra.Common.Properties.Resources.Remove_x16;
            this.btnDelTemplate.Location = new System.Drawing.Point(12, 302);
            this.btnDelTemplate.Name = ResourceStrings.ResolveString(-1413869542);
            this.btnDelTemplate.Size = new System.Drawing.Size(23, 23);
            this.btnDelTemplate.TabIndex = 4;
            this.toolTip.SetToolTip(this.btnDelTemplate, ResourceStrings.ResolveString(-1413869559));
            this.btnDelTemplate.UseVisualStyleBackColor = true;
            this.btnDelTemplate.Click += new System.EventHandler(this.btnDelTemplate_Click);
            // 
            // btnAddTemplate
            // 
            this.btnAddTemplate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddTemplate.Image = ixvoTra.Common.Outlook.Properties.Resources.AddFilingTemplate;
            this.btnAddTemplate.Location = new System.Drawing.Point(440, 19);
            this.btnAddTemplate.Name = ResourceStrings.ResolveString(-1413869513);
            this.btnAddTemplate.Size = new System.Drawing.Size(23, 73);
            this.btnAddTemplate.TabIndex = 3;
            this.toolTip.SetToolTip(this.btnAddTemplate, ResourceStrings.ResolveString(-1413869526));
            this.btnAddTemplate.UseVisualStyleBackColor = true;
            this.btnAddTemplate.Click += new System.EventHandler(this.AddDropTemplate);
            // 
            // pnlTop
            // 
            this.pnlTop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTop.Controls.Add(this.tbUserReference);
            this.pnlTop.Controls.Add(this.tbSearch);
            this.pnlTop.Controls.Add(this.cbDemoLocations);
            this.pnlTop.Controls.Add(this.btnAddTemplate);
            this.pnlTop.Controls.Add(this.pbSearch);
            this.pnlTop.Controls.Add(this.pnlSearchFrame);
            this.pnlTop.Controls.Add(this.pbUserRef);
            this.pnlTop.Controls.Add(this.pnlUserRefFrame);
            this.pnlTop.Controls.Add(this.pbAddUserRef);
            this.pnlTop.Controls.Add(this.pnlLocationFrame);
            this.pnlTop.Location = new System.Drawing.Point(-10, -9);
            this.pnlTop.Name = ResourceStrings.ResolveString(-1413869488);
            this.pnlTop.Size = new System.Drawing.Size(484, 103);
            this.pnlTop.TabIndex = 0;
            // 
            // tbUserReference
            // 
            this.tbUserReference.EnableSuggestion = false;
            this.tbUserReference.SuggestionList = (System.Collections.Generic.List<object>)resources.GetObject(ResourceStrings.ResolveString(-1413869497));
            this.tbUserReference.Location = new System.Drawing.Point(63, 47);
            this.tbUserReference.Name = ResourceStrings.ResolveString(-1413869459);
            this.tbUserReference.Size = new System.Drawing.Size(371, 20);
            this.tbUserReference.TabIndex = 0;
            this.tbUserReference.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbUserReference_KeyDown);
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(63, 73);
            this.tbSearch.Name = ResourceStrings.ResolveString(-1413869411);
            this.tbSearch.Size = new System.Drawing.Size(371, 20);
            this.tbSearch.TabIndex = 2;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbDemoLocations_KeyDown);
            // 
            // cbDemoLocations
            // 
            this.cbDemoLocations.EnableSuggestion = true;
            this.cbDemoLocations.EnableHoverDescription = false;
            this.cbDemoLocations.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbDemoLocations.FormattingEnabled = true;
            this.cbDemoLocations.Location = new System.Drawing.Point(63, 19);
            this.cbDemoLocations.Name = ResourceStrings.ResolveString(-1413869422);
            this.cbDemoLocations.Size = new System.Drawing.Size(371, 21);
            this.cbDemoLocations.TabIndex = 1;
            this.cbDemoLocations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            // 
            // pbSearch
            // 
            this.pbSearch.Image = ixvoTra.Common.Properties.Resources.FilterVert_x16;
            this.pbSearch.Location = new System.Drawing.Point(23, 74);
            this.pbSearch.Name = ResourceStrings.ResolveString(-1413869380);
            this.pbSearch.Size = new System.Drawing.Size(32, 18);
            this.pbSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbSearch.TabIndex = 16;
            this.pbSearch.TabStop = false;
            // 
            // pnlSearchFrame
            // 
            this.pnlSearchFrame.BackColor = System.Drawing.Color.DarkGray;
            this.pnlSearchFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlSearchFrame.ForeColor = System.Drawing.Color.Gray;
            this.pnlSearchFrame.Location = new System.Drawing.Point(22, 73);
            this.pnlSearchFrame.Name = ResourceStrings.ResolveString(-1413869396);
            this.pnlSearchFrame.Size = new System.Drawing.Size(34, 20);
            this.pnlSearchFrame.TabIndex = 17;
            // 
            // pbUserRef
            // 
            this.pbUserRef.Image = ixvoTra.Common.Properties.Resources.UserRef;
            this.pbUserRef.Location = new System.Drawing.Point(23, 48);
            this.pbUserRef.Name = ResourceStrings.ResolveString(-1413869405);
            this.pbUserRef.Size = new System.Drawing.Size(32, 18);
            this.pbUserRef.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbUserRef.TabIndex = 16;
            this.pbUserRef.TabStop = false;
            // 
            // pnlUserRefFrame
            // 
            this.pnlUserRefFrame.BackColor = System.Drawing.Color.DarkGray;
            this.pnlUserRefFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlUserRefFrame.ForeColor = System.Drawing.Color.Gray;
            this.pnlUserRefFrame.Location = new System.Drawing.Point(22, 47);
            this.pnlUserRefFrame.Name = ResourceStrings.ResolveString(-1413869354);
            this.pnlUserRefFrame.Size = new System.Drawing.Size(34, 20);
            this.pnlUserRefFrame.TabIndex = 17;
            // 
            // pbAddUserRef
            // 
            this.pbAddUserRef.Image = ixvoTra.Common.Properties.Resources.Location_20x15;
            this.pbAddUserRef.Location = new System.Drawing.Point(23, 20);
            this.pbAddUserRef.Name = ResourceStrings.ResolveString(-1413869371);
            this.pbAddUserRef.Size = new System.Drawing.Size(32, 19);
            this.pbAddUserRef.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbAddUserRef.TabIndex = 16;
            this.pbAddUserRef.TabStop = false;
            // 
            // pnlLocationFrame
            // 
            this.pnlLocationFrame.BackColor = System.Drawing.Color.DarkGray;
            this.pnlLocationFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlLocationFrame.ForeColor = System.Drawing.Color.Gray;
            this.pnlLocationFrame.Location = new System.Drawing.Point(22, 19);
            this.pnlLocationFrame.Name = ResourceStrings.ResolveString(-1413869321);
            this.pnlLocationFrame.Size = new System.Drawing.Size(34, 21);
            this.pnlLocationFrame.TabIndex = 17;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClose.Image = ixvoTra.Common.Properties.Resources.Exit_x16;
            this.btnClose.Location = new System.Drawing.Point(419, 302);
            this.btnClose.Name = ResourceStrings.ResolveString(-1413869334);
            this.btnClose.Size = new System.Drawing.Size(36, 23);
            this.btnClose.TabIndex = 3;
            this.toolTip.SetToolTip(this.btnClose, ResourceStrings.ResolveString(-1413868776));
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSelect.Image = ixvoTra.Common.Outlook.Properties.Resources.MessageSave;
            this.btnSelect.Location = new System.Drawing.Point(343, 302);
            this.btnSelect.Name = ResourceStrings.ResolveString(-1413868788);
            this.btnSelect.Size = new System.Drawing.Size(70, 23);
            this.btnSelect.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnSelect, ResourceStrings.ResolveString(-1413868798));
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnRefSelect
            // 
            this.btnRefSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnRefSelect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefSelect.Enabled = false;
            this.btnRefSelect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRefSelect.Image = (System.Drawing.Image)resources.GetObject(ResourceStrings.ResolveString(-1413868705));
            this.btnRefSelect.Location = new System.Drawing.Point(377, 302);
            this.btnRefSelect.Name = ResourceStrings.ResolveString(-1413868731);
            this.btnRefSelect.Size = new System.Drawing.Size(36, 23);
            this.btnRefSelect.TabIndex = 2;
            this.toolTip.SetToolTip(this.btnRefSelect, ResourceStrings.ResolveString(-1413868683));
            this.btnRefSelect.UseVisualStyleBackColor = true;
            this.btnRefSelect.Click += new System.EventHandler(this.btnRefSelect_Click);
            // 
            // frmDropTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 333);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnRefSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.btnDelTemplate);
            this.Controls.Add(this.lbTemplates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.ResolveString(-1413868697);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.ResolveString(-1413868660);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDropTemplates_FormClosing);
            this.Load += new System.EventHandler(this.frmDropTemplates_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDropTemplates_KeyDown);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserRef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddUserRef)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
