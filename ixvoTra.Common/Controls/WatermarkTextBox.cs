/*
 * Keeps an overlaid label in step with the box: each override for a change of text, focus, size or
 * font calls UpdateWatermark, which copies the font and back colour, resizes the label and decides
 * whether it shows. Setting WatermarkText does the same, so the label is right from the first
 * assignment on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common.Controls
{
    /// <summary>
    /// Text box that shows WatermarkText in grey while it is empty and has no focus. The text is
    /// painted by a label laid over the client area (EM_SETCUEBANNER is not available everywhere).
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        private string sWatermarkText = string.Empty;
        private Label lblWatermark;

        public WatermarkTextBox()
        {
            lblWatermark = new Label();
            lblWatermark.AutoSize = false;
            // Inset by one pixel; with the size set in UpdateWatermark this leaves a one-pixel
            // margin on every side.
            lblWatermark.Location = new Point(1, 1);
            lblWatermark.ForeColor = SystemColors.GrayText;
            lblWatermark.BackColor = SystemColors.Window;
            lblWatermark.Cursor = Cursors.IBeam;
            lblWatermark.Visible = false;
            // The label covers the text area, so a click on it would not reach the box; this
            // passes the focus on.
            lblWatermark.Click += (object sender, EventArgs e) => { Focus(); };
            Controls.Add(lblWatermark);
        }

        [Category("Appearance")]
        [DefaultValue("")]
        public string WatermarkText
        {
            get { return sWatermarkText; }
            set
            {
                // Null is stored as empty text, which keeps the label hidden.
                sWatermarkText = value ?? string.Empty;
                lblWatermark.Text = sWatermarkText;
                UpdateWatermark();
            }
        }

        private void UpdateWatermark()
        {
            lblWatermark.Font = Font;
            lblWatermark.BackColor = BackColor;
            // Clamped at zero, so a client area under 2 pixels never gives the label a negative
            // size.
            lblWatermark.Size = new Size(Math.Max(ClientSize.Width - 2, 0), Math.Max(ClientSize.Height - 2, 0));
            // Shown only when there is watermark text, the box is empty and it has no focus;
            // typing or focusing hides it.
            lblWatermark.Visible = sWatermarkText.Length > 0 && TextLength == 0 && !Focused;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            UpdateWatermark();
            base.OnTextChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            UpdateWatermark();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdateWatermark();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateWatermark();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateWatermark();
        }
    }
}
