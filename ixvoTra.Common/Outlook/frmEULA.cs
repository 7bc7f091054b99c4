/*
 * Shows the license agreement from an RTF resource in a rich text box that accepts only navigation
 * keys, and offers a button that opens eula.rtf from the installation folder in WordPad.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ixvoTra.Common;


namespace ixvoTra.Common.Outlook
{
    public partial class frmEULA : Form
    {
        public frmEULA()
        {
            InitializeComponent();
            LoadEULA();
        }

        private void LoadEULA()
        {
            this.richTextBox1.Rtf = Properties.Resources.EULA;
            // Selecting all applies a 10-point font of the box's font family to the whole
            // document; the selection is then cleared.
            this.richTextBox1.SelectAll();
            Font eulaFont = new System.Drawing.Font(this.richTextBox1.Font.FontFamily, 10);
            this.richTextBox1.SelectionFont = eulaFont;
            this.richTextBox1.DeselectAll();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Navigation keys and Shift pass through for scrolling and selecting; all other keys are
        /// marked handled.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // only allow certain keys
            if (e.KeyCode != Keys.Down &&
                e.KeyCode != Keys.Up &&
                e.KeyCode != Keys.Left &&
                e.KeyCode != Keys.Right &&
                e.KeyCode != Keys.PageUp &&
                e.KeyCode != Keys.PageDown &&
                e.KeyCode != Keys.Home &&
                e.KeyCode != Keys.End &&
                e.KeyCode != Keys.ShiftKey)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every typed character is swallowed, so the text cannot be changed.
        /// </summary>
        private void richTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void btnLicenseFile_Click(object sender, EventArgs e)
        {
            string EULAPath = System.IO.Path.Combine(Configuration.LocalInstance.sInstallationPath, "eula.rtf");
            try
            {
                // The path is quoted so a folder containing spaces stays one argument; a failure
                // to start is only logged.
                System.Diagnostics.Process.Start("wordpad.exe", "\"" + EULAPath + "\"");
            }
            catch
            {
                Tracer.LogInfo("Path to 'eula.rtf' file (" + EULAPath + ") is not valid.");
            }
        }
        
    }
}
