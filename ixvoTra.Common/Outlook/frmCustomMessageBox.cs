/*
 * Shows a modal message box with an optional picture to the left of the text and buttons chosen by
 * a MessageBoxButtons value. Show builds the form, runs it over the owner window, disposes it, and
 * returns the DialogResult of the button that closed it. The constructor fills in the controls,
 * adds the buttons and sizes the window to fit the wrapped text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// A message box that shows the caller's own picture beside the text.
    /// </summary>
    public class frmCustomMessageBox : Form
    {
        private PictureBox pbImage;
        private Label lblText;
        private FlowLayoutPanel pnlButtons;

        private frmCustomMessageBox(string sText, string sCaption, MessageBoxButtons Buttons, Image Picture)
        {
            InitializeComponent();
            Text = sCaption;
            lblText.Text = sText;
            pbImage.Image = Picture;
            // A null picture hides the box, but its 48-pixel height still counts in the window
            // size computed below.
            pbImage.Visible = Picture != null;
            switch (Buttons)
            {
                case MessageBoxButtons.OKCancel:
                    AddButtons(DialogResult.OK, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    AddButtons(DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButtons(DialogResult.Yes, DialogResult.No, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButtons(DialogResult.Yes, DialogResult.No);
                    break;
                case MessageBoxButtons.RetryCancel:
                    AddButtons(DialogResult.Retry, DialogResult.Cancel);
                    break;
                default:
                    AddButtons(DialogResult.OK);
                    break;
            }
            // MaximumSize has a height of zero, so height is not limited: the text wraps at 420
            // pixels and the label grows downward.
            Size szText = lblText.GetPreferredSize(lblText.MaximumSize);
            // Width is the label's right edge plus 12, at least 300: text 200 wide gives
            // 72+200+12=284, so 300. Height adds 24 of margin and the button strip: one 13-pixel
            // line gives 48+24+35=107.
            ClientSize = new Size(Math.Max(300, lblText.Left + szText.Width + 12),
                                  Math.Max(szText.Height, pbImage.Height) + 24 + pnlButtons.Height);
        }

        public static DialogResult Show(IWin32Window Owner, string sText, string sCaption, MessageBoxButtons Buttons, Image Picture)
        {
            using (var frm = new frmCustomMessageBox(sText, sCaption, Buttons, Picture))
                return frm.ShowDialog(Owner);
        }

        /// <summary>
        /// The first button is the default one; Cancel, or else the last button, answers Escape.
        /// </summary>
        private void AddButtons(params DialogResult[] Results)
        {
            // The panel flows right to left, so adding the buttons last-first makes them read left
            // to right in the given order.
            for (int i = Results.Length - 1; i >= 0; i--)
            {
                var btn = new Button();
                btn.Text = Results[i].ToString();
                btn.DialogResult = Results[i];
                btn.Size = new Size(75, 23);
                pnlButtons.Controls.Add(btn);
                if (i == 0)
                    AcceptButton = btn;
                // The last button is visited first and takes Escape; a Cancel entry reached later
                // replaces it.
                if (Results[i] == DialogResult.Cancel || (i == Results.Length - 1 && CancelButton == null))
                    CancelButton = btn;
            }
        }

        private void InitializeComponent()
        {
            pbImage = new PictureBox();
            lblText = new Label();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();
            pbImage.Location = new Point(12, 12);
            pbImage.Size = new Size(48, 48);
            pbImage.SizeMode = PictureBoxSizeMode.CenterImage;
            lblText.AutoSize = true;
            lblText.Location = new Point(72, 12);
            lblText.MaximumSize = new Size(420, 0);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Height = 35;
            pnlButtons.Padding = new Padding(6);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblText);
            Controls.Add(pbImage);
            Controls.Add(pnlButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
