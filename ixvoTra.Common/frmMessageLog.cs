/*
 * Keeps a list of timestamped message lines that all threads share, and mirrors it into whichever
 * log window is open. AddMessage formats a line, adds it to the static list under oLock, drops the
 * oldest line once the list is over the cap, and reads the open window in the same lock. The
 * window append is then posted to the window's own thread. The constructor replays the list and
 * registers itself as the open window inside that same lock. OnFormClosed clears the registration
 * only if this window is still the one registered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// The error messages reported in this process (ProcessException). AddMessage only records
    /// them, from any thread, and shows no window; an open log window shows what was recorded
    /// and then follows new messages.
    /// </summary>
    public class frmMessageLog : Form
    {
        /// <summary>
        /// The list holds at most 500 lines, so adding the 501st removes the first.
        /// </summary>
        private const int __iMaxMessages = 500;
        private static readonly object oLock = new object();
        private static readonly List<string> lsMessages = new List<string>();
        private static frmMessageLog _OpenLog = null;

        private TextBox txtLog;

        public frmMessageLog()
        {
            InitializeComponent();
            lock (oLock)
            {
                foreach (string sLine in lsMessages)
                {
                    txtLog.AppendText(sLine + Environment.NewLine);
                }
                _OpenLog = this;
            }
        }

        public static void AddMessage(string sMessage)
        {
            // Null becomes empty, CR characters are dropped and each LF becomes a newline plus
            // four spaces. For example, "a\r\nb" gives a line with b indented under the timestamp.
            string sLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + (sMessage ?? string.Empty).Replace("\r", string.Empty).Replace("\n", Environment.NewLine + "    ");
            frmMessageLog fLog;
            lock (oLock)
            {
                lsMessages.Add(sLine);
                if (lsMessages.Count > __iMaxMessages)
                {
                    lsMessages.RemoveAt(0);
                }
                // The window is only read inside the lock and is used after it, so no UI call is
                // made while oLock is held.
                fLog = _OpenLog;
            }
            // BeginInvoke needs a window handle, so a window that has none yet or is disposed is
            // skipped; the line is still kept in the list.
            if (fLog != null && fLog.IsHandleCreated && !fLog.IsDisposed)
            {
                // The append is queued on the window's thread and the caller returns at once.
                fLog.BeginInvoke(new MethodInvoker(() => { fLog.txtLog.AppendText(sLine + Environment.NewLine); }));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            lock (oLock)
            {
                // Another window may since have been registered as the open log, and that
                // registration must stay.
                if (_OpenLog == this)
                {
                    _OpenLog = null;
                }
            }
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            txtLog = new TextBox();
            SuspendLayout();
            txtLog.Dock = DockStyle.Fill;
            txtLog.Multiline = true;
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.WordWrap = false;
            txtLog.Name = "txtLog";
            ClientSize = new Size(600, 400);
            Controls.Add(txtLog);
            Name = "frmMessageLog";
            Text = "Message log";
            ResumeLayout(false);
        }
    }
}
