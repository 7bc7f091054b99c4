using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ixvoTra.Tests
{
    // Runs test code on an STA thread with a message loop, as the product's UI code expects, and
    // answers the message boxes that the product shows on its error paths (ProcessException.DoProcess).
    internal static class Ui
    {
        // The captions of the boxes closed, in order (ProcessException's caption names the exception's type).
        static readonly System.Collections.Generic.List<string> lsBoxCaptions = new System.Collections.Generic.List<string>();
        static System.Threading.Timer tmrCloser;
        // The answer the closer gives the boxes; a test that has to answer a question Yes sets it, and sets it back.
        public static DialogResult BoxAnswer = DialogResult.OK;

        public static void CloseMessageBoxes()
        {
            if (tmrCloser != null) return;
            // Xvfb's pointer sits at the screen's centre, where the boxes and forms open: each window mapped
            // under it makes Mono restart its one static hover timer on the window's thread, and the product's
            // worker-thread boxes doing that beside a pumping UI thread corrupt it (KillTimer "Key cannot be null").
            // No user moves the pointer here, so it waits in a corner no window covers.
            Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
            tmrCloser = new System.Threading.Timer(delegate (object o)
            {
                foreach (Form f in OpenForms())
                {
                    Form frm = f;
                    if (frm.GetType().FullName.Contains("MessageBox"))
                    {
                        lock (lsBoxCaptions) lsBoxCaptions.Add(frm.Text);
                        try { frm.BeginInvoke(new MethodInvoker(delegate { frm.DialogResult = BoxAnswer; frm.Close(); })); } catch { }
                        break;
                    }
                }
            }, null, 300, 300);
        }

        // The open forms of the process, or none when another thread opened or closed a form while the
        // list was read; the callers poll, so the next look reads it again. Mono's list is not thread-safe:
        // read during a change it throws, or (during a removal) shows a null entry or an index out of range.
        public static Form[] OpenForms()
        {
            try { return Application.OpenForms.OfType<Form>().ToArray(); }
            catch (InvalidOperationException) { return new Form[0]; }
            catch (ArgumentOutOfRangeException) { return new Form[0]; }
        }

        // Runs a on its own STA thread with a message loop and rethrows what it threw.
        public static void Run(Action a, int iTimeoutSeconds = 120)
        {
            CloseMessageBoxes();
            Exception exThrown = null;
            Thread t = new Thread(delegate ()
            {
                try { a(); }
                catch (Exception ex) { exThrown = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            if (!t.Join(iTimeoutSeconds * 1000)) throw new TimeoutException("UI code did not finish");
            if (exThrown != null) throw new Exception("UI code failed", exThrown);
        }

        // The captions of the boxes closed since there were iFrom of them.
        public static string[] BoxesSince(int iFrom)
        {
            lock (lsBoxCaptions) return lsBoxCaptions.GetRange(iFrom, lsBoxCaptions.Count - iFrom).ToArray();
        }

        // The number of boxes closed so far.
        public static int BoxCount
        {
            get { lock (lsBoxCaptions) return lsBoxCaptions.Count; }
        }

        // Waits, without pumping, until f is true or the time is out.
        public static bool WaitFor(Func<bool> f, int iSeconds)
        {
            for (DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds); DateTime.Now < dtEnd; Thread.Sleep(200))
                if (f()) return true;
            return f();
        }

        // Pumps the message loop of the calling thread until f is true or the time is out.
        public static bool PumpUntil(Func<bool> f, int iSeconds = 60)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds);
            while (DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                if (f()) return true;
                Thread.Sleep(20);
            }
            return f();
        }
    }
}
