// Stands in for the Outlook host program: the Explorer window. Folder tree, the mails of the current folder
// (their selection is the Explorer's Selection), the add-in's buttons, and the host's own actions: open a
// mail, new mail, receive a .msg file into the Inbox, and closing (which shuts the add-in down).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VELDANIAOutlookServer
{
    /// <summary>
    /// Mirrors the Explorer in a window. FillView rebuilds the folder tree and the current folder's
    /// mails from the session, and keeps the Explorer's selection in step with the list. Changed
    /// and FolderSwitch refill it through RefreshLater. The add-in is connected only after the
    /// window is shown. When the window closes, its inspector windows are closed first and then the
    /// add-in is shut down.
    /// </summary>
    internal class MainForm : Form
    {
        private readonly Outlook.Application oApplication;
        private readonly Outlook.Explorer oExplorer;
        private readonly AddinHost oHost;
        private readonly string sStoreFolder;
        private readonly ToolStrip tsHost = new ToolStrip();
        private readonly TreeView tvFolders = new TreeView();
        private readonly ListView lvMails = new ListView();
        private readonly StatusStrip ssStatus = new StatusStrip();
        private readonly ToolStripStatusLabel lblStatus = new ToolStripStatusLabel();
        private bool bRefreshPending;
        private bool bFilling;

        public MainForm(Outlook.Application Application, AddinHost Host, string StoreFolder)
        {
            oApplication = Application;
            oExplorer = Application.ActiveExplorer();
            oHost = Host;
            sStoreFolder = StoreFolder;

            Width = 900;
            Height = 600;
            tsHost.Items.Add("Open", null, delegate { OpenSelected(); });
            tsHost.Items.Add("New Mail", null, delegate { NewMail(); });
            tsHost.Items.Add("Receive .msg...", null, delegate { ReceiveMsg(); });
            tsHost.Items.Add("Exit", null, delegate { Close(); });

            tvFolders.Dock = DockStyle.Left;
            tvFolders.Width = 220;
            tvFolders.HideSelection = false;
            tvFolders.AfterSelect += delegate(object sender, TreeViewEventArgs e)
            {
                if (!bFilling && e.Node.Tag != oExplorer.CurrentFolder)
                    oExplorer.CurrentFolder = (Outlook.MAPIFolder)e.Node.Tag;
            };

            lvMails.Dock = DockStyle.Fill;
            lvMails.View = View.Details;
            lvMails.FullRowSelect = true;
            lvMails.HideSelection = false;
            lvMails.Columns.Add("From", 200);
            lvMails.Columns.Add("Subject", 380);
            lvMails.Columns.Add("Date", 150);
            lvMails.SelectedIndexChanged += delegate { if (!bFilling) SelectionToExplorer(); };
            lvMails.DoubleClick += delegate { OpenSelected(); };

            ssStatus.Items.Add(lblStatus);
            Controls.Add(lvMails);
            Controls.Add(tvFolders);
            Controls.Add(tsHost);
            Controls.Add(ssStatus);

            oApplication.Changed += delegate { RefreshLater(); };
            oApplication.ShowInspector += delegate(Outlook.Inspector oInspector, bool bModal) { ShowInspector(oInspector, bModal); };
            oExplorer.FolderSwitch += delegate { RefreshLater(); };
            Shown += delegate { ConnectAddin(); };
            FormClosing += delegate { Shutdown(); };
            FillView();
        }

        private void ConnectAddin()
        {
            oHost.Connect();
            AddinStrip oStrip = oHost.HasRibbon
                ? new AddinStrip(oHost, oExplorer, oHost.GetRibbon("Microsoft.Outlook.Explorer"))
                : new AddinStrip(oHost, oExplorer.CommandBars);
            Controls.Add(oStrip);
            Controls.SetChildIndex(oStrip, Controls.GetChildIndex(tsHost));
            FillView();
        }

        private void Shutdown()
        {
            foreach (Form oForm in new List<Form>(OwnedForms))
                oForm.Close();
            oHost.Shutdown();
        }

        /// <summary>Redraws tree and list once, on the window's thread, after changes from any thread.</summary>
        private void RefreshLater()
        {
            if (!IsHandleCreated || IsDisposed)
                return;
            lock (this)
            {
                if (bRefreshPending)
                    return;
                bRefreshPending = true;
            }
            BeginInvoke((MethodInvoker)delegate
            {
                lock (this) bRefreshPending = false;
                FillView();
            });
        }

        private void FillView()
        {
            bFilling = true;
            try
            {
                Outlook.MAPIFolder oCurrent = oExplorer.CurrentFolder;
                Text = oExplorer.Caption;
                lblStatus.Text = "Outlook " + oApplication.Version + " - " + sStoreFolder + " - " + oHost.Status;

                tvFolders.BeginUpdate();
                tvFolders.Nodes.Clear();
                TreeNode oCurrentNode = null;
                foreach (Outlook.MAPIFolder oRoot in oApplication.Session.Folders)
                    tvFolders.Nodes.Add(FolderNode(oRoot, oCurrent, ref oCurrentNode));
                tvFolders.ExpandAll();
                tvFolders.SelectedNode = oCurrentNode;
                tvFolders.EndUpdate();

                List<object> lstSelected = new List<object>();
                foreach (object oItem in oExplorer.Selection)
                    lstSelected.Add(oItem);
                lvMails.BeginUpdate();
                lvMails.Items.Clear();
                foreach (Outlook.MailItem oMail in oCurrent.Items)
                {
                    ListViewItem oRow = new ListViewItem(new[] { oMail.Sent ? oMail.SenderName : "(draft)", oMail.Subject, (oMail.Sent ? oMail.ReceivedTime : oMail.CreationTime).ToString("g") });
                    oRow.Tag = oMail;
                    oRow.Selected = lstSelected.Contains(oMail);
                    lvMails.Items.Add(oRow);
                }
                lvMails.EndUpdate();
            }
            finally
            {
                bFilling = false;
            }
            if (lvMails.SelectedItems.Count != oExplorer.Selection.Count)
                SelectionToExplorer();
        }

        private TreeNode FolderNode(Outlook.MAPIFolder oFolder, Outlook.MAPIFolder oCurrent, ref TreeNode oCurrentNode)
        {
            // The number in brackets is the total count of items in every folder, unlike Outlook,
            // which shows the unread count for most folders.
            TreeNode oNode = new TreeNode(oFolder.Items.Count > 0 ? oFolder.Name + " (" + oFolder.Items.Count + ")" : oFolder.Name);
            oNode.Tag = oFolder;
            foreach (Outlook.MAPIFolder oSub in oFolder.Folders)
                oNode.Nodes.Add(FolderNode(oSub, oCurrent, ref oCurrentNode));
            if (oFolder == oCurrent)
                oCurrentNode = oNode;
            return oNode;
        }

        private void SelectionToExplorer()
        {
            List<Outlook.MailItem> lstSelected = new List<Outlook.MailItem>();
            foreach (ListViewItem oRow in lvMails.SelectedItems)
                lstSelected.Add((Outlook.MailItem)oRow.Tag);
            oExplorer.Select(lstSelected);
        }

        private void OpenSelected()
        {
            foreach (object oItem in oExplorer.Selection)
                ((Outlook.MailItem)oItem).Display();
        }

        private void NewMail()
        {
            ((Outlook.MailItem)oApplication.CreateItem(Outlook.OlItemType.olMailItem)).Display();
        }

        private void ReceiveMsg()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Outlook messages (*.msg)|*.msg";
                dlg.Multiselect = true;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (string sFile in dlg.FileNames)
                {
                    try
                    {
                        oApplication.ReceiveMail(sFile);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, sFile + ": " + ex.Message, "VELDANIAOutlookServer");
                    }
                }
            }
        }

        private void ShowInspector(Outlook.Inspector oInspector, bool bModal)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { ShowInspector(oInspector, bModal); });
                return;
            }
            foreach (Form oForm in OwnedForms)
            {
                InspectorForm oOpen = oForm as InspectorForm;
                if (oOpen != null && oOpen.Inspector == oInspector)
                {
                    oOpen.Activate();
                    return;
                }
            }
            InspectorForm oNew = new InspectorForm(oInspector, oHost);
            if (bModal)
            {
                oNew.ShowDialog(this);
                oNew.Dispose();
            }
            else
            {
                oNew.Show(this);
            }
        }
    }
}
