/*
 * Shows progress while prerequisites install. The worker thread reports through SetProgress, which
 * is marshalled onto the UI thread, and close requests are refused while bInstalling is true.
 */
using System;
#region using
using System.Windows.Forms;
#endregion

namespace Registrator
{
    #region frmInstalling
    public partial class frmInstalling : Form
    {
        #region Properties
        /// <summary>
        /// While true, a close request minimizes the form instead of closing it.
        /// </summary>
        public bool bInstalling = false;
        #endregion

        #region Constructor

        public frmInstalling()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        delegate void SetProgessDelegate(int iValue, int iMax);

        /// <summary>
        /// When called from the worker thread it re-invokes itself on the UI thread and blocks
        /// until that finishes. Maximum is set before Value because a Value above Maximum throws,
        /// for example when moving from 1/1 to 2/2.
        /// </summary>
        public void SetProgress(int iValue, int iMax)
        {
            if (InvokeRequired)
            {
                SetProgessDelegate d = new SetProgessDelegate(SetProgress);
                Invoke(d, new object[] { iValue, iMax });
                return;
            }
            else
            {
                pbInstall.Maximum = iMax;
                pbInstall.Value = iValue;
            }
        }
        #endregion

        private void frmInstalling_Shown(object sender, EventArgs e)
        {
            // Toggling taskbar presence and window state pushes the window to the foreground once
            // it appears.
            this.BringToFront();
            this.Focus();
            this.ShowInTaskbar = false;
            this.ShowInTaskbar = true;
            this.WindowState = FormWindowState.Minimized;
            this.WindowState = FormWindowState.Normal;
            base.Show();
        }

        private void frmInstalling_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bInstalling)
            {
                this.WindowState = FormWindowState.Minimized;
                e.Cancel = true;
            }
        }

    }
    #endregion
}
