/*
 * A fixed About dialog: InitializeComponent lays out the logo, two labels and OK, then the
 * constructor fills them with the product name and version from AddinSettings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Shows the product name and version. hParent is the window the box was opened from.
    /// </summary>
    public class frmAbout : Form
    {
        private IntPtr hParent;
        private PictureBox pbLogo;
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOK;

        public frmAbout(IntPtr ParentHandle)
        {
            hParent = ParentHandle;
            InitializeComponent();
            // If reading AddinSettings fails, the error is only logged; the labels stay empty and
            // the title stays "About".
            try
            {
                lblVersion.Text = "Version " + AddinSettings.FullVersion;
                lblProduct.Text = AddinSettings.ProductName;
                Text = "About " + lblProduct.Text;
            }
            catch (Exception ex)
            {
                Tracer.LogError("frmAbout: " + ProcessException.GetMessageString(ex));
            }
        }

        /// <summary>
        /// OK is both AcceptButton and CancelButton, so Enter and Esc also close the box.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            pbLogo = new PictureBox();
            lblProduct = new Label();
            lblVersion = new Label();
            btnOK = new Button();
            ((System.ComponentModel.ISupportInitialize)(pbLogo)).BeginInit();
            SuspendLayout();
            pbLogo.Image = ixvoTra.Common.Properties.Resources.Logo_212x60;
            pbLogo.Location = new Point(12, 12);
            pbLogo.Size = new Size(212, 60);
            lblProduct.Font = new Font(Font, FontStyle.Bold);
            lblProduct.Location = new Point(12, 84);
            lblProduct.Size = new Size(300, 18);
            lblVersion.Location = new Point(12, 106);
            lblVersion.Size = new Size(300, 18);
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(237, 134);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            AcceptButton = btnOK;
            CancelButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 169);
            Controls.Add(pbLogo);
            Controls.Add(lblProduct);
            Controls.Add(lblVersion);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "About";
            ((System.ComponentModel.ISupportInitialize)(pbLogo)).EndInit();
            ResumeLayout(false);
        }
    }
}
