using System;
using System.Drawing;
using System.Windows.Forms;

using LORRIRIA;

namespace DalveMex
{
    /// <summary>
    /// Progress window of a filing run in the add-in. The add-in sets the target location, asks
    /// for the window, reports progress, and finally closes it, after which the location is
    /// synced and searched again so the filed mails show up.
    /// </summary>
    public class SearchProgressForm : Form
    {
        static SearchProgressForm _Instance;
        static string _sPendingPath;

        private Label lblLocation;
        private ProgressBar pbFiling;

        public SearchProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The location the next filing run writes to.
        /// </summary>
        public static void SetPendingPath(string sPath)
        {
            _sPendingPath = sPath;
            if (_Instance != null)
                _Instance.lblLocation.Text = "Filing to " + sPath;
        }

        /// <summary>
        /// Creates the window for a filing run, shown only when bVisible is set. It stays on top,
        /// since the add-in's window (hOwner) belongs to another process.
        /// </summary>
        public static void ShowForWindow(IntPtr hOwner, bool bVisible)
        {
            // A window the user closed is not reused.
            if (_Instance == null || _Instance.IsDisposed)
                _Instance = new SearchProgressForm();

            _Instance.lblLocation.Text = "Filing to " + _sPendingPath;
            if (bVisible)
            {
                _Instance.Show();
                _Instance.BringToFront();
            }
        }

        public static void SetProgress(int iCurrent, int iCount)
        {
            if (_Instance == null)
                return;

            _Instance.pbFiling.Maximum = iCount;
            _Instance.pbFiling.Value = Math.Min(iCurrent, iCount);
        }

        /// <summary>
        /// Filing has ended: the window closes, the filed location loses its committed state and a
        /// search with a rescan runs.
        /// </summary>
        public static void StartSearch()
        {
            if (_Instance != null)
            {
                _Instance.Close();
                _Instance = null;
            }

            frmIndex f = frmIndex.Instance;
            if (f != null)
            {
                if (!string.IsNullOrEmpty(_sPendingPath))
                    f.SetLocationChanged(EMailIndexMaster.Instance.AttachIndex(_sPendingPath));
                f.StartSearchAndIndex();
            }
            _sPendingPath = null;
        }

        private void InitializeComponent()
        {
            this.lblLocation = new Label();
            this.pbFiling = new ProgressBar();
            this.SuspendLayout();
            // 
            // lblLocation
            // 
            this.lblLocation.AutoEllipsis = true;
            this.lblLocation.Location = new Point(12, 9);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new Size(360, 20);
            this.lblLocation.TabIndex = 0;
            // 
            // pbFiling
            // 
            this.pbFiling.Location = new Point(12, 34);
            this.pbFiling.Name = "pbFiling";
            this.pbFiling.Size = new Size(360, 18);
            this.pbFiling.Style = ProgressBarStyle.Continuous;
            this.pbFiling.TabIndex = 1;
            // 
            // SearchProgressForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 64);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.pbFiling);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SearchProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Filing";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
