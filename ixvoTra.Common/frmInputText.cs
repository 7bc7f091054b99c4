/*
 * Asks for a single line of text, optionally masked, in a modal dialog. OK and Cancel close it
 * through their DialogResult, and Enter and Escape press them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// Asks for one line of text. With bPassword the typed characters are masked.
    /// </summary>
    public class frmInputText : Form
    {
        private Label lblPrompt;
        private TextBox txtInput;
        private Button btnOK;
        private Button btnCancel;

        public frmInputText(string sCaption, string sPrompt, bool bPassword)
        {
            InitializeComponent();
            Text = sCaption;
            lblPrompt.Text = sPrompt;
            // When set, the system password character hides what is typed.
            txtInput.UseSystemPasswordChar = bPassword;
        }

        /// <summary>
        /// The text in the box (read after ShowDialog returned OK).
        /// </summary>
        public string TypedText
        {
            get { return txtInput.Text; }
        }

        private void InitializeComponent()
        {
            lblPrompt = new Label();
            txtInput = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblPrompt.Location = new Point(12, 9);
            lblPrompt.Size = new Size(336, 42);
            lblPrompt.Name = "lblPrompt";

            txtInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtInput.Location = new Point(12, 56);
            txtInput.Size = new Size(336, 20);
            txtInput.Name = "txtInput";
            txtInput.TabIndex = 0;

            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(192, 88);
            btnOK.Size = new Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.TabIndex = 1;

            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(273, 88);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.TabIndex = 2;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 123);
            Controls.Add(lblPrompt);
            Controls.Add(txtInput);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmInputText";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
