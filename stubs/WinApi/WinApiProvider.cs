// Stands in for user32 window messages between this product's own windows in different processes
// (FindWindow, SendMessage, PostMessage, IsWindow, SetForegroundWindow, SetFocus, GetCursorPos),
// which do not exist under Mono on Linux. Each process that uses this class publishes its windows
// through a loopback listener registered in a temp folder; a message reaches the window's WndProc
// on the window's own thread. Window handles are the real Control.Handle values (X window ids, so
// unique on one display), and only windows of processes on the same display are seen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WinApi
{
    /// <summary>
    /// Carries user32-style calls to windows in this process and in others. At class load each
    /// process opens a loopback listener and writes its port to a file named by process and domain
    /// id in a per-display folder. A sender tries the local control first. Otherwise it connects to
    /// each listed port in turn and sends a one-byte request. The receiver runs the call on the
    /// target's thread through BeginInvoke. Waiting senders keep running calls queued for their own
    /// thread from a shared pending list, so two sides sending to each other can each handle the
    /// other's call.
    /// </summary>
    public static class WinApiProvider
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        private const byte REQ_FIND = 1;
        private const byte REQ_ISWINDOW = 2;
        private const byte REQ_SEND = 3;
        private const byte REQ_POST = 4;
        private const byte REQ_FOREGROUND = 5;
        private const byte REQ_FOCUS = 6;
        private const byte REQ_ACTIVATE = 7;

        private static readonly MethodInfo miWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);
        private static readonly object oLock = new object();
        private static readonly List<PendingCall> lsPending = new List<PendingCall>();
        private static readonly string sRegistryFolder;
        private static readonly string sRegistryFile;
        private static readonly TcpListener tlListener;

        static WinApiProvider()
        {
            string sDisplay = Environment.GetEnvironmentVariable("DISPLAY") ?? "";
            sRegistryFolder = Path.Combine(Path.Combine(Path.GetTempPath(), "ixvoTraWinApi"), "display" + sDisplay.Replace(':', '_').Replace('/', '_'));
            Directory.CreateDirectory(sRegistryFolder);

            tlListener = new TcpListener(IPAddress.Loopback, 0);
            tlListener.Start();
            Thread thAccept = new Thread(AcceptLoop);
            thAccept.IsBackground = true;
            thAccept.Start();

            sRegistryFile = Path.Combine(sRegistryFolder, Process.GetCurrentProcess().Id + "-" + AppDomain.CurrentDomain.Id + ".port");
            File.WriteAllText(sRegistryFile, ((IPEndPoint)tlListener.LocalEndpoint).Port.ToString());
            AppDomain.CurrentDomain.ProcessExit += OnExit;
            AppDomain.CurrentDomain.DomainUnload += OnExit;
        }

        #region user32

        /// <summary>
        /// Finds a top-level window of the product by its title, in this process first and then in
        /// the other registered processes; hidden windows are found too. The product's windows have
        /// no class name of their own, so a given class (such as Outlook's) matches none of them.
        /// </summary>
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            // When several windows share the title, this returns the first form of this process,
            // or of the first process that answers, not the top one in z-order as user32 does.
            IntPtr hWnd = FindLocal(lpClassName, lpWindowName);
            if (hWnd == IntPtr.Zero)
            {
                foreach (int iPort in OtherProcesses())
                {
                    hWnd = new IntPtr(Ask(iPort, bw =>
                                                 {
                                                     bw.Write(REQ_FIND);
                                                     WriteString(bw, lpClassName);
                                                     WriteString(bw, lpWindowName);
                                                 }, br => br.ReadInt64()));
                    if (hWnd != IntPtr.Zero)
                    {
                        break;
                    }
                }
            }
            return hWnd;
        }

        public static bool IsWindow(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
            {
                return false;
            }
            if (Control.FromHandle(hWnd) != null)
            {
                return true;
            }
            return AskOthers(REQ_ISWINDOW, hWnd, null).HasValue;
        }

        /// <summary>
        /// Calls the window's WndProc on its thread and waits for it; while waiting, messages sent
        /// to this thread's own windows are still handled, as user32 does.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            return Send(hWnd, Msg, wParam, lParam, null);
        }

        /// <summary>
        /// The structure is marshalled again in the receiving process, so the receiver reads it with
        /// m.GetLParam(typeof(COPYDATASTRUCT)) while handling the message.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam)
        {
            return Send(hWnd, Msg, wParam, 0, lParam);
        }

        public static IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, ref COPYDATASTRUCT lParam)
        {
            return Send(hWnd, (int)Msg, wParam, 0, lParam);
        }

        /// <summary>
        /// Queues the message for the window's thread and returns at once.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            // A zero hWnd only gives false here, unlike user32, which posts to the calling
            // thread's queue. HWND_BROADCAST also matches no window, so nothing is broadcast.
            if (hWnd == IntPtr.Zero)
            {
                return false;
            }
            Control cTarget = Control.FromHandle(hWnd);
            if (cTarget != null)
            {
                return DeliverMessage(cTarget, Msg, wParam, lParam, null, false).HasValue;
            }
            return AskOthers(REQ_POST, hWnd, bw => WriteMessage(bw, Msg, wParam, lParam, null)).HasValue;
        }

        /// <summary>
        /// This returns true as soon as the activation is queued, before the window comes to the
        /// front. It also applies none of the foreground restrictions user32 has.
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            return ActivateAny(hWnd, REQ_FOREGROUND);
        }

        public static IntPtr SetFocus(IntPtr hWnd)
        {
            // This returns hWnd itself on success, unlike user32, which returns the window that
            // had the focus before. It also reaches windows of other threads and processes, which
            // user32's SetFocus does not.
            return ActivateAny(hWnd, REQ_FOCUS) ? hWnd : IntPtr.Zero;
        }

        /// <summary>
        /// Restores the window if it is minimized and brings it to the front.
        /// </summary>
        public static void ActivateWindow(IntPtr hWnd)
        {
            ActivateAny(hWnd, REQ_ACTIVATE);
        }

        public static bool GetCursorPos(ref Point lpPoint)
        {
            lpPoint = Cursor.Position;
            return true;
        }

        #endregion

        #region Sender side

        private static IntPtr Send(IntPtr hWnd, int iMsg, int wParam, int lParam, COPYDATASTRUCT? cdsData)
        {
            if (hWnd == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            Control cTarget = Control.FromHandle(hWnd);
            if (cTarget != null)
            {
                return new IntPtr(DeliverMessage(cTarget, iMsg, wParam, lParam, cdsData, true) ?? 0);
            }

            // The other process is asked from a helper thread, so this thread can go on handling
            // what is sent to its own windows in the meantime (the other side may send back first).
            long? lResult = null;
            bool bDone = false;
            Thread thAsk = new Thread(() =>
                                      {
                                          try
                                          {
                                              lResult = AskOthers(REQ_SEND, hWnd, bw => WriteMessage(bw, iMsg, wParam, lParam, cdsData));
                                          }
                                          finally
                                          {
                                              lock (oLock)
                                              {
                                                  bDone = true;
                                                  Monitor.PulseAll(oLock);
                                              }
                                          }
                                      });
            thAsk.IsBackground = true;
            thAsk.Start();
            WaitFor(() => bDone);
            return new IntPtr(lResult ?? 0);
        }

        private static bool ActivateAny(IntPtr hWnd, byte byRequest)
        {
            if (hWnd == IntPtr.Zero)
            {
                return false;
            }
            Control cTarget = Control.FromHandle(hWnd);
            if (cTarget != null)
            {
                return Deliver(cTarget, () => Activate(cTarget, byRequest), false).HasValue;
            }
            return AskOthers(byRequest, hWnd, null).HasValue;
        }

        /// <summary>
        /// Asks each other process in turn about the window until its owner answers; null when no
        /// process owns it.
        /// </summary>
        private static long? AskOthers(byte byRequest, IntPtr hWnd, Action<BinaryWriter> aArgs)
        {
            foreach (int iPort in OtherProcesses())
            {
                long? lResult = Ask(iPort, bw =>
                                           {
                                               bw.Write(byRequest);
                                               bw.Write(hWnd.ToInt64());
                                               if (aArgs != null)
                                               {
                                                   aArgs(bw);
                                               }
                                           }, br => br.ReadBoolean() ? br.ReadInt64() : (long?)null);
                if (lResult.HasValue)
                {
                    return lResult;
                }
            }
            return null;
        }

        private static T Ask<T>(int iPort, Action<BinaryWriter> aRequest, Func<BinaryReader, T> fReply)
        {
            try
            {
                using (TcpClient tcClient = new TcpClient())
                {
                    tcClient.Connect(IPAddress.Loopback, iPort);
                    NetworkStream nsStream = tcClient.GetStream();
                    BinaryWriter bwWriter = new BinaryWriter(nsStream);
                    aRequest(bwWriter);
                    bwWriter.Flush();
                    return fReply(new BinaryReader(nsStream));
                }
            }
            catch (IOException)
            {
                return default(T);
            }
            catch (SocketException)
            {
                return default(T);
            }
        }

        /// <summary>
        /// The listener ports of the other live processes on this display; entries left by processes
        /// that are gone are removed.
        /// </summary>
        private static List<int> OtherProcesses()
        {
            List<int> lsPorts = new List<int>();
            foreach (string sFile in Directory.GetFiles(sRegistryFolder, "*.port"))
            {
                if (sFile == sRegistryFile)
                {
                    continue;
                }
                int iPid;
                int iPort;
                if (!int.TryParse(Path.GetFileName(sFile).Split('-')[0], out iPid))
                {
                    continue;
                }
                if (!IsRunning(iPid))
                {
                    try
                    {
                        File.Delete(sFile);
                    }
                    catch (IOException)
                    {
                    }
                    continue;
                }
                try
                {
                    if (int.TryParse(File.ReadAllText(sFile), out iPort))
                    {
                        lsPorts.Add(iPort);
                    }
                }
                catch (IOException)
                {
                }
            }
            return lsPorts;
        }

        private static bool IsRunning(int iPid)
        {
            try
            {
                Process.GetProcessById(iPid);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static void OnExit(object sender, EventArgs e)
        {
            try
            {
                File.Delete(sRegistryFile);
            }
            catch (IOException)
            {
            }
        }

        #endregion

        #region Receiver side

        private static void AcceptLoop()
        {
            while (true)
            {
                TcpClient tcClient;
                try
                {
                    tcClient = tlListener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                Thread thServe = new Thread(Serve);
                thServe.IsBackground = true;
                thServe.Start(tcClient);
            }
        }

        private static void Serve(object oClient)
        {
            using (TcpClient tcClient = (TcpClient)oClient)
            {
                try
                {
                    NetworkStream nsStream = tcClient.GetStream();
                    BinaryReader brReader = new BinaryReader(nsStream);
                    BinaryWriter bwWriter = new BinaryWriter(nsStream);
                    byte byRequest = brReader.ReadByte();
                    if (byRequest == REQ_FIND)
                    {
                        string sClass = ReadString(brReader);
                        string sTitle = ReadString(brReader);
                        bwWriter.Write(FindLocal(sClass, sTitle).ToInt64());
                    }
                    else
                    {
                        Control cTarget = Control.FromHandle(new IntPtr(brReader.ReadInt64()));
                        long? lResult = null;
                        if (byRequest == REQ_SEND || byRequest == REQ_POST)
                        {
                            int iMsg = brReader.ReadInt32();
                            int wParam = brReader.ReadInt32();
                            int lParam = brReader.ReadInt32();
                            COPYDATASTRUCT? cdsData = null;
                            if (brReader.ReadBoolean())
                            {
                                COPYDATASTRUCT cds;
                                cds.dwData = new IntPtr(brReader.ReadInt64());
                                cds.cbData = brReader.ReadInt32();
                                cds.lpData = ReadString(brReader);
                                cdsData = cds;
                            }
                            if (cTarget != null)
                            {
                                lResult = DeliverMessage(cTarget, iMsg, wParam, lParam, cdsData, byRequest == REQ_SEND);
                            }
                        }
                        else if (cTarget != null)
                        {
                            lResult = byRequest == REQ_ISWINDOW ? 1 : Deliver(cTarget, () => Activate(cTarget, byRequest), false);
                        }
                        bwWriter.Write(lResult.HasValue);
                        if (lResult.HasValue)
                        {
                            bwWriter.Write(lResult.Value);
                        }
                    }
                    bwWriter.Flush();
                }
                catch (IOException)
                {
                }
            }
        }

        private static IntPtr FindLocal(string lpClassName, string lpWindowName)
        {
            if (lpClassName != null)
            {
                return IntPtr.Zero;
            }
            foreach (Form fForm in LocalForms())
            {
                if (lpWindowName == null || string.Equals(fForm.Text, lpWindowName, StringComparison.OrdinalIgnoreCase))
                {
                    return fForm.Handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The top-level forms of this process whose window exists, shown or not. Mono lists every
        /// window of the process in Hwnd.windows, also forms never shown, which
        /// Application.OpenForms leaves out; OpenForms is used where that table is not there.
        /// </summary>
        private static List<Form> LocalForms()
        {
            ArrayList alHandles = new ArrayList();
            Type tHwnd = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
            FieldInfo fiWindows = tHwnd == null ? null : tHwnd.GetField("windows", BindingFlags.Static | BindingFlags.NonPublic);
            if (fiWindows != null)
            {
                Hashtable htWindows = (Hashtable)fiWindows.GetValue(null);
                lock (htWindows)
                {
                    alHandles.AddRange(htWindows.Keys);
                }
            }
            else
            {
                foreach (Form fOpen in Application.OpenForms)
                {
                    if (fOpen.IsHandleCreated)
                    {
                        alHandles.Add(fOpen.Handle);
                    }
                }
            }

            List<Form> lsForms = new List<Form>();
            foreach (IntPtr hWnd in alHandles)
            {
                Form fForm = Control.FromHandle(hWnd) as Form;
                if (fForm != null && fForm.TopLevel && !fForm.IsDisposed && !lsForms.Contains(fForm))
                {
                    lsForms.Add(fForm);
                }
            }
            return lsForms;
        }

        private static long? DeliverMessage(Control cTarget, int iMsg, int wParam, int lParam, COPYDATASTRUCT? cdsData, bool bWait)
        {
            return Deliver(cTarget, () => CallWndProc(cTarget, iMsg, wParam, lParam, cdsData), bWait);
        }

        private static long CallWndProc(Control cTarget, int iMsg, int wParam, int lParam, COPYDATASTRUCT? cdsData)
        {
            IntPtr pLParam = new IntPtr(lParam);
            if (cdsData.HasValue)
            {
                pLParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
                Marshal.StructureToPtr(cdsData.Value, pLParam, false);
            }
            try
            {
                object[] aArgs = { Message.Create(cTarget.Handle, iMsg, new IntPtr(wParam), pLParam) };
                // Every message, posted ones included, goes straight to WndProc. It never passes
                // through the message loop, so IMessageFilter and PreProcessMessage do not see
                // posted messages as they would with user32.
                miWndProc.Invoke(cTarget, aArgs);
                return ((Message)aArgs[0]).Result.ToInt64();
            }
            finally
            {
                if (cdsData.HasValue)
                {
                    Marshal.DestroyStructure(pLParam, typeof(COPYDATASTRUCT));
                    Marshal.FreeHGlobal(pLParam);
                }
            }
        }

        private static long Activate(Control cTarget, byte byRequest)
        {
            Form fForm = cTarget as Form ?? cTarget.FindForm();
            if (byRequest == REQ_FOCUS)
            {
                cTarget.Focus();
            }
            else if (fForm != null)
            {
                if (byRequest == REQ_ACTIVATE && fForm.WindowState == FormWindowState.Minimized)
                {
                    fForm.WindowState = FormWindowState.Normal;
                }
                fForm.Activate();
            }
            return 1;
        }

        /// <summary>
        /// Runs the call on the control's thread: at once when that is this thread, otherwise queued
        /// there, and when bWait also handed to that thread if it is itself waiting in Send. Null
        /// when the window is gone.
        /// </summary>
        private static long? Deliver(Control cTarget, Func<long> fCall, bool bWait)
        {
            PendingCall pcCall = new PendingCall(cTarget, fCall);
            if (bWait && !cTarget.InvokeRequired)
            {
                pcCall.Run();
                return pcCall.lResult;
            }
            if (bWait)
            {
                lock (oLock)
                {
                    lsPending.Add(pcCall);
                }
            }
            try
            {
                cTarget.BeginInvoke((MethodInvoker)pcCall.Run);
            }
            catch (InvalidOperationException)
            {
                lock (oLock)
                {
                    lsPending.Remove(pcCall);
                }
                return null;
            }
            if (bWait)
            {
                WaitFor(() => pcCall.bDone || (!pcCall.bTaken && cTarget.IsDisposed));
                lock (oLock)
                {
                    lsPending.Remove(pcCall);
                }
            }
            return pcCall.lResult;
        }

        /// <summary>
        /// Waits until fDone, meanwhile running the sent calls meant for windows of this thread.
        /// </summary>
        private static void WaitFor(Func<bool> fDone)
        {
            while (true)
            {
                PendingCall pcNext;
                lock (oLock)
                {
                    if (fDone())
                    {
                        return;
                    }
                    pcNext = lsPending.Find(pc => !pc.bTaken && pc.cTarget.IsHandleCreated && !pc.cTarget.InvokeRequired);
                    if (pcNext == null)
                    {
                        Monitor.Wait(oLock, 200);
                        continue;
                    }
                }
                pcNext.Run();
            }
        }

        private class PendingCall
        {
            public readonly Control cTarget;
            private readonly Func<long> fCall;
            public bool bTaken;
            public bool bDone;
            public long lResult;

            public PendingCall(Control cTarget, Func<long> fCall)
            {
                this.cTarget = cTarget;
                this.fCall = fCall;
            }

            public void Run()
            {
                lock (oLock)
                {
                    if (bTaken)
                    {
                        return;
                    }
                    bTaken = true;
                    lsPending.Remove(this);
                }
                try
                {
                    lResult = fCall();
                }
                catch (Exception ex)
                {
                    // As with a real window procedure, the exception belongs to the receiving
                    // thread, not to the sender.
                    Application.OnThreadException(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                }
                finally
                {
                    lock (oLock)
                    {
                        bDone = true;
                        Monitor.PulseAll(oLock);
                    }
                }
            }
        }

        #endregion

        #region Wire

        private static void WriteMessage(BinaryWriter bwWriter, int iMsg, int wParam, int lParam, COPYDATASTRUCT? cdsData)
        {
            bwWriter.Write(iMsg);
            bwWriter.Write(wParam);
            bwWriter.Write(lParam);
            bwWriter.Write(cdsData.HasValue);
            if (cdsData.HasValue)
            {
                bwWriter.Write(cdsData.Value.dwData.ToInt64());
                bwWriter.Write(cdsData.Value.cbData);
                // Only the lpData string is sent, and it is sent whole; cbData travels only as a
                // number. The receiver's copy is marshalled again from that string, not built from
                // the cbData bytes that user32 copies for WM_COPYDATA. The structure is also
                // carried with any message number, not only WM_COPYDATA.
                WriteString(bwWriter, cdsData.Value.lpData);
            }
        }

        private static void WriteString(BinaryWriter bwWriter, string sValue)
        {
            bwWriter.Write(sValue != null);
            if (sValue != null)
            {
                bwWriter.Write(sValue);
            }
        }

        private static string ReadString(BinaryReader brReader)
        {
            return brReader.ReadBoolean() ? brReader.ReadString() : null;
        }

        #endregion
    }
}
