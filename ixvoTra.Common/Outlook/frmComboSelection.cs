/*
 * A modal picker. The constructor copies the strings into a drop-down-only combo box and
 * preselects the first entry. OK stores the selected index and closes with DialogResult.OK; Cancel
 * leaves iReturnedIndex at -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Asks the user to pick one entry of a list; iReturnedIndex is its index, or -1.
    /// </summary>
    public class frmComboSelection : Form
    {
        public int iReturnedIndex = -1;

        private Label lblPrompt;
        private ComboBox cbItems;
        private Button btnOK;
        private Button btnCancel;

        public frmComboSelection(string sCaption, string sPrompt, ClonableStringList cslItems)
        {
            InitializeComponent();
            Text = sCaption;
            lblPrompt.Text = sPrompt;
            foreach (string sItem in cslItems)
                cbItems.Items.Add(sItem);
            if (cbItems.Items.Count > 0)
                cbItems.SelectedIndex = 0;
            // With an empty list nothing is selected and OK stays disabled, so the caller can only
            // get Cancel and -1.
            btnOK.Enabled = cbItems.SelectedIndex >= 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            iReturnedIndex = cbItems.SelectedIndex;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblPrompt = new Label();
            cbItems = new ComboBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblPrompt.Location = new Point(12, 9);
            lblPrompt.Size = new Size(330, 32);
            cbItems.DropDownStyle = ComboBoxStyle.DropDownList;
            cbItems.Location = new Point(12, 44);
            cbItems.Size = new Size(330, 21);
            btnOK.Location = new Point(186, 76);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(267, 76);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(354, 111);
            Controls.Add(lblPrompt);
            Controls.Add(cbItems);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
