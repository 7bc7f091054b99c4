using System;
using System.Windows.Forms;

namespace ixvoTra.Common.Outlook
{
    partial class frmLocations
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLocations));
            this.cmsListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miChooseLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.locationsSeparatorMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.miAttachTag = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveTag = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miShareLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.miUnshareLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefreshLocations = new System.Windows.Forms.ToolStripMenuItem();
            this.fbdPath = new System.Windows.Forms.FolderBrowserDialog();
            this.tipLocations = new System.Windows.Forms.ToolTip(this.components);
            this.txtKeyword = new System.Windows.Forms.TextBox();
            this.btnCancelSend = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.pbKeyword = new System.Windows.Forms.PictureBox();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnRemoveTag = new System.Windows.Forms.Button();
            this.btnAddTag = new System.Windows.Forms.Button();
            this.pbAddUserRef = new System.Windows.Forms.PictureBox();
            this.btnAbout = new System.Windows.Forms.Button();
            this.btnTemplates = new System.Windows.Forms.Button();
            this.btnDropTemplates = new System.Windows.Forms.Button();
            this.btnSelectForRules = new System.Windows.Forms.Button();
            this.btnPromptFoldersReplSend = new System.Windows.Forms.Button();
            this.btnShareLocation = new System.Windows.Forms.Button();
            this.pnlMainLayout = new System.Windows.Forms.Panel();
            this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSaveSend = new System.Windows.Forms.Button();
            this.mainButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.lbLocations = new System.Windows.Forms.ListBox();
            this.pbKeywordBkgr = new System.Windows.Forms.Panel();
            this.pnlAddUserRef = new System.Windows.Forms.Panel();
            this.txtAddUserRef = new ixvoTra.Common.Controls.SuggestionTextBox();
            this.pbAddUserRefBkgr = new System.Windows.Forms.Panel();
            this.pbProcessing = new System.Windows.Forms.PictureBox();
            this.tsAdmin = new System.Windows.Forms.ToolStripDropDownButton();
            this.ssAdmin = new System.Windows.Forms.StatusStrip();
            this.cmsListMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbKeyword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddUserRef)).BeginInit();
            this.pnlMainLayout.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.mainButtonPanel.SuspendLayout();
            this.pnlAddUserRef.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProcessing)).BeginInit();
            this.ssAdmin.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsListMenu
            // 
            this.cmsListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miChooseLocation,
            this.miRemoveLocation,
            this.miEditLocation,
            this.locationsSeparatorMenuItem,
            this.miAttachTag,
            this.miRemoveTag,
            this.toolStripSeparator1,
            this.miShareLocation,
            this.miUnshareLocation,
            this.miRefreshLocations});
            this.cmsListMenu.Name = "cmsListMenu";
            this.cmsListMenu.Size = new System.Drawing.Size(221, 192);
            this.cmsListMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmsListMenu_Opening);
            // 
            // miChooseLocation
            // 
            this.miChooseLocation.Image = ((System.Drawing.Image)(resources.GetObject("miChooseLocation.Image")));
            this.miChooseLocation.Name = "miChooseLocation";
            this.miChooseLocation.Size = new System.Drawing.Size(220, 22);
            this.miChooseLocation.Text = "Select directory...";
            this.miChooseLocation.Click += new System.EventHandler(this.miChooseLocation_Click);
            // 
            // miEditLocation
            // 
            this.miEditLocation.Image = ((System.Drawing.Image)(resources.GetObject("miEditLocation.Image")));
            this.miEditLocation.Name = "miEditLocation";
            this.miEditLocation.Size = new System.Drawing.Size(220, 22);
            this.miEditLocation.Text = "Select top-level directory...";
            this.miEditLocation.Click += new System.EventHandler(this.OnRenewCategories);
            // 
            // miRemoveLocation
            // 
            this.miRemoveLocation.Image = ((System.Drawing.Image)(resources.GetObject("miRemoveLocation.Image")));
            this.miRemoveLocation.Name = "miRemoveLocation";
            this.miRemoveLocation.Size = new System.Drawing.Size(220, 22);
            this.miRemoveLocation.Text = "Remove directory";
            this.miRemoveLocation.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // locationsSeparatorMenuItem
            // 
            this.locationsSeparatorMenuItem.Name = "locationsSeparatorMenuItem";
            this.locationsSeparatorMenuItem.Size = new System.Drawing.Size(217, 6);
            // 
            // miAttachTag
            // 
            this.miAttachTag.Image = ((System.Drawing.Image)(resources.GetObject("miAttachTag.Image")));
            this.miAttachTag.Name = "miAttachTag";
            this.miAttachTag.Size = new System.Drawing.Size(220, 22);
            this.miAttachTag.Text = "Attach directory tag...";
            this.miAttachTag.Click += new System.EventHandler(this.OnAddTag);
            // 
            // miRemoveTag
            // 
            this.miRemoveTag.Image = ((System.Drawing.Image)(resources.GetObject("miRemoveTag.Image")));
            this.miRemoveTag.Name = "miRemoveTag";
            this.miRemoveTag.Size = new System.Drawing.Size(220, 22);
            this.miRemoveTag.Text = "Remove directory tag...";
            this.miRemoveTag.Click += new System.EventHandler(this.OnRemoveTag);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
            // 
            // miShareLocation
            // 
            this.miShareLocation.Image = global::ixvoTra.Common.Outlook.Properties.Resources.ShareLocation_x16;
            this.miShareLocation.Name = "miShareLocation";
            this.miShareLocation.Size = new System.Drawing.Size(220, 22);
            this.miShareLocation.Text = "Share with other members of the team";
            this.miShareLocation.Click += new System.EventHandler(this.OnShareLocationClick);
            // 
            // miUnshareLocation
            // 
            this.miUnshareLocation.Image = global::ixvoTra.Common.Outlook.Properties.Resources.UnshareLocation_x16;
            this.miUnshareLocation.Name = "miUnshareLocation";
            this.miUnshareLocation.Size = new System.Drawing.Size(220, 22);
            this.miUnshareLocation.Text = "Remove from shared locations";
            this.miUnshareLocation.Click += new System.EventHandler(this.OnShareLocationClick);
            // 
            // miRefreshLocations
            // 
            this.miRefreshLocations.Image = ((System.Drawing.Image)(resources.GetObject("miRefreshLocations.Image")));
            this.miRefreshLocations.Name = "miRefreshLocations";
            this.miRefreshLocations.Size = new System.Drawing.Size(220, 22);
            this.miRefreshLocations.Text = "Refresh";
            this.miRefreshLocations.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // txtKeyword
            // 
            this.txtKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKeyword.Location = new System.Drawing.Point(51, 6);
            this.txtKeyword.Name = "txtKeyword";
            this.txtKeyword.Size = new System.Drawing.Size(435, 20);
            this.txtKeyword.TabIndex = 0;
            this.tipLocations.SetToolTip(this.txtKeyword, "Type a keyword here to filter the directories in the list.");
            this.txtKeyword.TextChanged += new System.EventHandler(this.OnKeywordChanged);
            this.txtKeyword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKeyword_KeyDown);
            // 
            // btnCancelSend
            // 
            this.btnCancelSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancelSend.Image = global::ixvoTra.Common.Outlook.Properties.Resources.MessageSend;
            this.btnCancelSend.Location = new System.Drawing.Point(29, 6);
            this.btnCancelSend.Name = "btnCancelSend";
            this.btnCancelSend.Size = new System.Drawing.Size(36, 23);
            this.btnCancelSend.TabIndex = 3;
            this.tipLocations.SetToolTip(this.btnCancelSend, "Cancel the send and save the email without attachments.");
            this.btnCancelSend.UseVisualStyleBackColor = true;
            this.btnCancelSend.Visible = false;
            this.btnCancelSend.Click += new System.EventHandler(this.btnCancelSend_Click);
            this.btnCancelSend.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyDown);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.Enabled = false;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSelect.Image = global::ixvoTra.Common.Outlook.Properties.Resources.MessageSave;
            this.btnSelect.Location = new System.Drawing.Point(71, 6);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(70, 23);
            this.btnSelect.TabIndex = 4;
            this.tipLocations.SetToolTip(this.btnSelect, "Save the email with the selected directory.");
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.OnSelect);
            this.btnSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyDown);
            // 
            // pbKeyword
            // 
            this.pbKeyword.Image = ((System.Drawing.Image)(resources.GetObject("pbKeyword.Image")));
            this.pbKeyword.Location = new System.Drawing.Point(12, 7);
            this.pbKeyword.Name = "pbKeyword";
            this.pbKeyword.Size = new System.Drawing.Size(32, 18);
            this.pbKeyword.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbKeyword.TabIndex = 23;
            this.pbKeyword.TabStop = false;
            this.tipLocations.SetToolTip(this.pbKeyword, "Type a keyword here to filter the directories in the list.");
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.Location = new System.Drawing.Point(147, 6);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(36, 23);
            this.btnSettings.TabIndex = 5;
            this.tipLocations.SetToolTip(this.btnSettings, "Close this window and open the settings window.");
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.OnCancel);
            this.btnSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyDown);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Enabled = false;
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Image")));
            this.btnRemove.Location = new System.Drawing.Point(40, 6);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(23, 23);
            this.btnRemove.TabIndex = 7;
            this.tipLocations.SetToolTip(this.btnRemove, "Remove the selected directory from the list.");
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.OnRemoveClick);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Enabled = false;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.Location = new System.Drawing.Point(187, 6);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 23);
            this.btnEdit.TabIndex = 10;
            this.tipLocations.SetToolTip(this.btnEdit, "Select top-level directory...");
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.OnCancelSend);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
            this.btnBrowse.Location = new System.Drawing.Point(11, 6);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(23, 23);
            this.btnBrowse.TabIndex = 6;
            this.tipLocations.SetToolTip(this.btnBrowse, "Select directory...");
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.OnChooseLocation);
            // 
            // btnRemoveTag
            // 
            this.btnRemoveTag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveTag.BackgroundImage")));
            this.btnRemoveTag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRemoveTag.Enabled = false;
            this.btnRemoveTag.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRemoveTag.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemoveTag.Location = new System.Drawing.Point(99, 6);
            this.btnRemoveTag.Name = "btnRemoveTag";
            this.btnRemoveTag.Size = new System.Drawing.Size(24, 23);
            this.btnRemoveTag.TabIndex = 9;
            this.tipLocations.SetToolTip(this.btnRemoveTag, "Remove a tag from the selected directory.");
            this.btnRemoveTag.UseVisualStyleBackColor = true;
            this.btnRemoveTag.Click += new System.EventHandler(this.OnRemoveTag);
            // 
            // btnAddTag
            // 
            this.btnAddTag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddTag.BackgroundImage")));
            this.btnAddTag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddTag.Enabled = false;
            this.btnAddTag.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddTag.Location = new System.Drawing.Point(69, 6);
            this.btnAddTag.Name = "btnAddTag";
            this.btnAddTag.Size = new System.Drawing.Size(24, 23);
            this.btnAddTag.TabIndex = 8;
            this.tipLocations.SetToolTip(this.btnAddTag, "Attach directory tag...");
            this.btnAddTag.UseVisualStyleBackColor = true;
            this.btnAddTag.Click += new System.EventHandler(this.OnAddTag);
            // 
            // pbAddUserRef
            // 
            this.pbAddUserRef.Image = ((System.Drawing.Image)(resources.GetObject("pbAddUserRef.Image")));
            this.pbAddUserRef.Location = new System.Drawing.Point(12, 7);
            this.pbAddUserRef.Name = "pbAddUserRef";
            this.pbAddUserRef.Size = new System.Drawing.Size(32, 18);
            this.pbAddUserRef.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbAddUserRef.TabIndex = 14;
            this.pbAddUserRef.TabStop = false;
            this.tipLocations.SetToolTip(this.pbAddUserRef, "Type a keyword here to filter the directories in the list.");
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.Location = new System.Drawing.Point(274, 6);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(23, 23);
            this.btnAbout.TabIndex = 12;
            this.tipLocations.SetToolTip(this.btnAbout, "View information about Northbay, ixvoTra, and paths on your PC.");
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnTemplates
            // 
            this.btnTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTemplates.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnTemplates.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnTemplates.Image = ((System.Drawing.Image)(resources.GetObject("btnTemplates.Image")));
            this.btnTemplates.Location = new System.Drawing.Point(216, 6);
            this.btnTemplates.Name = "btnTemplates";
            this.btnTemplates.Size = new System.Drawing.Size(23, 23);
            this.btnTemplates.TabIndex = 11;
            this.tipLocations.SetToolTip(this.btnTemplates, "Configure directories and tags shared between users.");
            this.btnTemplates.UseVisualStyleBackColor = true;
            this.btnTemplates.Click += new System.EventHandler(this.btnTemplates_Click);
            // 
            // btnDropTemplates
            // 
            this.btnDropTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDropTemplates.Enabled = false;
            this.btnDropTemplates.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDropTemplates.Image = ((System.Drawing.Image)(resources.GetObject("btnDropTemplates.Image")));
            this.btnDropTemplates.Location = new System.Drawing.Point(158, 6);
            this.btnDropTemplates.Name = "btnDropTemplates";
            this.btnDropTemplates.Size = new System.Drawing.Size(23, 23);
            this.btnDropTemplates.TabIndex = 10;
            this.tipLocations.SetToolTip(this.btnDropTemplates, "Manage saved messages for this directory.");
            this.btnDropTemplates.UseVisualStyleBackColor = true;
            this.btnDropTemplates.Click += new System.EventHandler(this.OnBtnDropTemplates_Click);
            // 
            // btnSelectForRules
            // 
            this.btnSelectForRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectForRules.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSelectForRules.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectForRules.Image")));
            this.btnSelectForRules.Location = new System.Drawing.Point(131, 35);
            this.btnSelectForRules.Name = "btnSelectForRules";
            this.btnSelectForRules.Size = new System.Drawing.Size(23, 23);
            this.btnSelectForRules.TabIndex = 10;
            this.tipLocations.SetToolTip(this.btnSelectForRules, "Save with selected directory.");
            this.btnSelectForRules.UseVisualStyleBackColor = true;
            this.btnSelectForRules.Visible = false;
            this.btnSelectForRules.Click += new System.EventHandler(this.OnBtnSelectForRules_Click);
            // 
            // btnPromptFoldersReplSend
            // 
            this.btnPromptFoldersReplSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPromptFoldersReplSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPromptFoldersReplSend.Image = ((System.Drawing.Image)(resources.GetObject("btnPromptFoldersReplSend.Image")));
            this.btnPromptFoldersReplSend.Location = new System.Drawing.Point(245, 6);
            this.btnPromptFoldersReplSend.Name = "btnPromptFoldersReplSend";
            this.btnPromptFoldersReplSend.Size = new System.Drawing.Size(23, 23);
            this.btnPromptFoldersReplSend.TabIndex = 26;
            this.tipLocations.SetToolTip(this.btnPromptFoldersReplSend, "Save Email in Selected Directory, but use Folder Replication for Attachments");
            this.btnPromptFoldersReplSend.UseVisualStyleBackColor = true;
            this.btnPromptFoldersReplSend.Visible = false;
            this.btnPromptFoldersReplSend.Click += new System.EventHandler(this.btnPromptFoldersReplSend_Click);
            // 
            // btnShareLocation
            // 
            this.btnShareLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShareLocation.Enabled = false;
            this.btnShareLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnShareLocation.Image = global::ixvoTra.Common.Outlook.Properties.Resources.ShareLocation_x16;
            this.btnShareLocation.Location = new System.Drawing.Point(129, 6);
            this.btnShareLocation.Name = "btnShareLocation";
            this.btnShareLocation.Size = new System.Drawing.Size(23, 23);
            this.btnShareLocation.TabIndex = 10;
            this.tipLocations.SetToolTip(this.btnShareLocation, "Share with other members of the team");
            this.btnShareLocation.UseVisualStyleBackColor = true;
            this.btnShareLocation.Click += new System.EventHandler(this.OnShareLocationClick);
            // 
            // pnlMainLayout
            // 
            this.pnlMainLayout.Controls.Add(this.buttonPanel);
            this.pnlMainLayout.Controls.Add(this.mainButtonPanel);
            this.pnlMainLayout.Controls.Add(this.pbKeyword);
            this.pnlMainLayout.Controls.Add(this.lbLocations);
            this.pnlMainLayout.Controls.Add(this.txtKeyword);
            this.pnlMainLayout.Controls.Add(this.pbKeywordBkgr);
            this.pnlMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainLayout.Location = new System.Drawing.Point(0, 26);
            this.pnlMainLayout.Name = "pnlMainLayout";
            this.pnlMainLayout.Size = new System.Drawing.Size(497, 268);
            this.pnlMainLayout.TabIndex = 13;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPanel.Controls.Add(this.btnSettings);
            this.buttonPanel.Controls.Add(this.btnSelect);
            this.buttonPanel.Controls.Add(this.btnCancelSend);
            this.buttonPanel.Controls.Add(this.btnSaveSend);
            this.buttonPanel.Controls.Add(this.btnSelectForRules);
            this.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.buttonPanel.Location = new System.Drawing.Point(303, 235);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Padding = new System.Windows.Forms.Padding(3, 3, 5, 0);
            this.buttonPanel.Size = new System.Drawing.Size(194, 33);
            this.buttonPanel.TabIndex = 28;
            // 
            // btnSaveSend
            // 
            this.btnSaveSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveSend.Enabled = false;
            this.btnSaveSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSaveSend.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveSend.Image")));
            this.btnSaveSend.Location = new System.Drawing.Point(160, 35);
            this.btnSaveSend.Name = "btnSaveSend";
            this.btnSaveSend.Size = new System.Drawing.Size(23, 23);
            this.btnSaveSend.TabIndex = 10;
            this.btnSaveSend.UseVisualStyleBackColor = true;
            this.btnSaveSend.Click += new System.EventHandler(this.OnCancelSend);
            // 
            // mainButtonPanel
            // 
            this.mainButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mainButtonPanel.Controls.Add(this.btnBrowse);
            this.mainButtonPanel.Controls.Add(this.btnRemove);
            this.mainButtonPanel.Controls.Add(this.btnAddTag);
            this.mainButtonPanel.Controls.Add(this.btnRemoveTag);
            this.mainButtonPanel.Controls.Add(this.btnShareLocation);
            this.mainButtonPanel.Controls.Add(this.btnDropTemplates);
            this.mainButtonPanel.Controls.Add(this.btnEdit);
            this.mainButtonPanel.Controls.Add(this.btnTemplates);
            this.mainButtonPanel.Controls.Add(this.btnPromptFoldersReplSend);
            this.mainButtonPanel.Controls.Add(this.btnAbout);
            this.mainButtonPanel.Location = new System.Drawing.Point(0, 235);
            this.mainButtonPanel.Name = "mainButtonPanel";
            this.mainButtonPanel.Padding = new System.Windows.Forms.Padding(8, 3, 0, 0);
            this.mainButtonPanel.Size = new System.Drawing.Size(304, 33);
            this.mainButtonPanel.TabIndex = 27;
            // 
            // lbLocations
            // 
            this.lbLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbLocations.ContextMenuStrip = this.cmsListMenu;
            this.lbLocations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbLocations.FormattingEnabled = true;
            this.lbLocations.IntegralHeight = false;
            this.lbLocations.Location = new System.Drawing.Point(11, 32);
            this.lbLocations.Name = "lbLocations";
            this.lbLocations.Size = new System.Drawing.Size(475, 203);
            this.lbLocations.TabIndex = 1;
            this.lbLocations.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbLocations_DrawItem);
            this.lbLocations.SelectedIndexChanged += new System.EventHandler(this.OnListItemSelect);
            this.lbLocations.DoubleClick += new System.EventHandler(this.OnListDoubleClick);
            this.lbLocations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyDown);
            this.lbLocations.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbLocations_MouseDown);
            this.lbLocations.MouseMove += new System.Windows.Forms.MouseEventHandler(delegate(object sender, MouseEventArgs e)
            {
                var showUncButton = Configuration.LocalInstance.bHideUNC;
                int index = lbLocations.IndexFromPoint(new System.Drawing.Point(e.X, e.Y));
                if (index >= 0 && index < lbLocations.Items.Count)
                {
                    LocationInfo currentLocation = m_tailoredLocations[index];
                    string kindComment = currentLocation.GetKindComment();
                    string tags = currentLocation.GetTagsString();
                    string fullTipText = currentLocation.sPath
                        + (string.IsNullOrEmpty(tags) ? string.Empty : Environment.NewLine + "[" + tags + "]")
                        + (string.IsNullOrEmpty(kindComment) ? string.Empty : Environment.NewLine + kindComment);

                    System.Drawing.SizeF wholeTextSizeF;
                    using (System.Drawing.Graphics gph = lbLocations.CreateGraphics())
                        wholeTextSizeF = gph.MeasureString(currentLocation.GetDisplayText(), lbLocations.Font);
                    int textWidth = (int)wholeTextSizeF.Width;

                    if (textWidth > lbLocations.Width - 6 || (showUncButton && !string.IsNullOrEmpty(tags)))
                    {
                        if (tipLocations.GetToolTip(lbLocations) != fullTipText)
                        {
                            tipLocations.SetToolTip(lbLocations, fullTipText);
                        }
                    }
                    else
                    {
                        tipLocations.SetToolTip(lbLocations, string.Empty);
                    }
                }
                else
                {
                    tipLocations.SetToolTip(lbLocations, string.Empty);
                }
            });
            // 
            // pbKeywordBkgr
            // 
            this.pbKeywordBkgr.BackColor = System.Drawing.Color.DarkGray;
            this.pbKeywordBkgr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbKeywordBkgr.ForeColor = System.Drawing.SystemColors.Control;
            this.pbKeywordBkgr.Location = new System.Drawing.Point(11, 6);
            this.pbKeywordBkgr.Name = "pbKeywordBkgr";
            this.pbKeywordBkgr.Size = new System.Drawing.Size(34, 20);
            this.pbKeywordBkgr.TabIndex = 25;
            // 
            // pnlAddUserRef
            // 
            this.pnlAddUserRef.Controls.Add(this.txtAddUserRef);
            this.pnlAddUserRef.Controls.Add(this.pbAddUserRef);
            this.pnlAddUserRef.Controls.Add(this.pbAddUserRefBkgr);
            this.pnlAddUserRef.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAddUserRef.Location = new System.Drawing.Point(0, 0);
            this.pnlAddUserRef.Name = "pnlAddUserRef";
            this.pnlAddUserRef.Size = new System.Drawing.Size(497, 26);
            this.pnlAddUserRef.TabIndex = 14;
            // 
            // txtAddUserRef
            // 
            this.txtAddUserRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtAddUserRef.Location = new System.Drawing.Point(51, 6);
            this.txtAddUserRef.Name = "txtAddUserRef";
            this.txtAddUserRef.Size = new System.Drawing.Size(435, 20);
            this.txtAddUserRef.SuggestionList = ((System.Collections.Generic.List<object>)(resources.GetObject("txtAddUserRef.SuggestionList")));
            this.txtAddUserRef.TabIndex = 0;
            this.txtAddUserRef.WatermarkText = "";
            this.txtAddUserRef.TextChanged += new System.EventHandler(this.txtAddUserRef_TextChanged);
            this.txtAddUserRef.KeyDown += new System.Windows.Forms.KeyEventHandler(delegate(object sender, KeyEventArgs e)
            {
                if (!txtAddUserRef.IsSuggesting && e.KeyCode != Keys.Delete)
                {
                    ListBox_KeyDown(this, e);
                }
            });
            // 
            // pbAddUserRefBkgr
            // 
            this.pbAddUserRefBkgr.BackColor = System.Drawing.Color.DarkGray;
            this.pbAddUserRefBkgr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbAddUserRefBkgr.ForeColor = System.Drawing.Color.Gray;
            this.pbAddUserRefBkgr.Location = new System.Drawing.Point(11, 6);
            this.pbAddUserRefBkgr.Name = "pbAddUserRefBkgr";
            this.pbAddUserRefBkgr.Size = new System.Drawing.Size(34, 20);
            this.pbAddUserRefBkgr.TabIndex = 15;
            // 
            // pbProcessing
            // 
            this.pbProcessing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbProcessing.Image = ((System.Drawing.Image)(resources.GetObject("pbProcessing.Image")));
            this.pbProcessing.Location = new System.Drawing.Point(4, 297);
            this.pbProcessing.Name = "pbProcessing";
            this.pbProcessing.Size = new System.Drawing.Size(16, 16);
            this.pbProcessing.TabIndex = 15;
            this.pbProcessing.TabStop = false;
            this.pbProcessing.Visible = false;
            // 
            // tsAdmin
            // 
            this.tsAdmin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAdmin.Image = ((System.Drawing.Image)(resources.GetObject("tsAdmin.Image")));
            this.tsAdmin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAdmin.Name = "tsAdmin";
            this.tsAdmin.ShowDropDownArrow = false;
            this.tsAdmin.Size = new System.Drawing.Size(20, 20);
            this.tsAdmin.ToolTipText = "Company mode is On - Click here to turn it OFF.";
            this.tsAdmin.Click += new System.EventHandler(this.tsAdmin_Click);
            // 
            // ssAdmin
            // 
            this.ssAdmin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAdmin});
            this.ssAdmin.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.ssAdmin.Location = new System.Drawing.Point(0, 294);
            this.ssAdmin.Name = "ssAdmin";
            this.ssAdmin.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ssAdmin.Size = new System.Drawing.Size(497, 22);
            this.ssAdmin.SizingGrip = false;
            this.ssAdmin.TabIndex = 10;
            this.ssAdmin.Text = "ssAdmin";
            // 
            // frmLocations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(497, 316);
            this.Controls.Add(this.pbProcessing);
            this.Controls.Add(this.pnlMainLayout);
            this.Controls.Add(this.pnlAddUserRef);
            this.Controls.Add(this.ssAdmin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLocations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Northbay PC Locations";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler((object sender, FormClosingEventArgs e) =>
                {
                    if (DialogResult == System.Windows.Forms.DialogResult.None)
                    {
                        OnCancel(sender, EventArgs.Empty);
                    }
                });
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(delegate(object sender, FormClosedEventArgs e)
            {
                m_knownForms.Remove(this);
            });
            this.Shown += new System.EventHandler(delegate(object sender, EventArgs e)
            {
                WinApi.WinApiProvider.SetForegroundWindow(this.Handle);
            });
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyDown);
            this.cmsListMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbKeyword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddUserRef)).EndInit();
            this.pnlMainLayout.ResumeLayout(false);
            this.pnlMainLayout.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.mainButtonPanel.ResumeLayout(false);
            this.pnlAddUserRef.ResumeLayout(false);
            this.pnlAddUserRef.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProcessing)).EndInit();
            this.ssAdmin.ResumeLayout(false);
            this.ssAdmin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cmsListMenu;
        private System.Windows.Forms.ToolStripMenuItem miChooseLocation;
        private System.Windows.Forms.ToolStripMenuItem miEditLocation;
        private System.Windows.Forms.ToolStripMenuItem miRemoveLocation;
        private System.Windows.Forms.FolderBrowserDialog fbdPath;
        private System.Windows.Forms.ToolTip tipLocations;
        private System.Windows.Forms.TextBox txtKeyword;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnCancelSend;
        private System.Windows.Forms.PictureBox pbKeyword;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnRemoveTag;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.ListBox lbLocations;
        private System.Windows.Forms.Button btnSaveSend;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnAddTag;
        private System.Windows.Forms.Panel pnlMainLayout;
        private System.Windows.Forms.PictureBox pbAddUserRef;
        private System.Windows.Forms.Panel pnlAddUserRef;
        private System.Windows.Forms.Panel pbKeywordBkgr;
        private System.Windows.Forms.ToolStripSeparator locationsSeparatorMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miAttachTag;
        private System.Windows.Forms.ToolStripMenuItem miRemoveTag;
        private System.Windows.Forms.FlowLayoutPanel mainButtonPanel;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Button btnTemplates;
        private System.Windows.Forms.PictureBox pbProcessing;
        private ixvoTra.Common.Controls.SuggestionTextBox txtAddUserRef;
        private System.Windows.Forms.Button btnDropTemplates;
        private System.Windows.Forms.Button btnSelectForRules;
        private System.Windows.Forms.FlowLayoutPanel buttonPanel;
        private System.Windows.Forms.Button btnPromptFoldersReplSend;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Button btnShareLocation;
        private System.Windows.Forms.ToolStripMenuItem miShareLocation;
        private System.Windows.Forms.ToolStripMenuItem miUnshareLocation;
        private System.Windows.Forms.Panel pbAddUserRefBkgr;
        private System.Windows.Forms.ToolStripDropDownButton tsAdmin;
        private System.Windows.Forms.StatusStrip ssAdmin;
        private System.Windows.Forms.ToolStripMenuItem miRefreshLocations;
    }
}
