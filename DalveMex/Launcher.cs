/*
 * Starts DalveMex as a single instance, makes sure a VELDANIAOutlookServer process is running, and
 * forwards command-line file paths to a window through WM_COPYDATA messages. The first instance
 * takes a named mutex, shows frmInterprocessDalveMex, sends any /NEW request, starts or finds the
 * server, and waits for frmInterprocessDalveMex.Instance to get a server window handle. It then
 * sends the file arguments, starts a background watcher and runs frmIndex. A later instance finds
 * the mutex already taken, so it only forwards its arguments and exits. The watcher ends the
 * application once no VELDANIAOutlookServer process is left.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

public static class Launcher
{
    /// <summary>
    /// Windows message id for WM_COPYDATA, which carries a COPYDATASTRUCT to another process's
    /// window; the wParam sent with it is 3 in SendFilePath2Outlook and 7 in OutlookNewMail.
    /// </summary>
    private const uint WM_COPYDATA = 0x004A;

    /// <summary>
    /// Set by ExecuteVELDANIAOutlookServer, either to a VELDANIAOutlookServer process already
    /// running or to the one it starts.
    /// </summary>
    private static Process serverOutlookProcess;

    static Launcher()
    {
    }

    [STAThread]
    static void Main(string[] args)
    {
        // Registered before any other startup step, so exceptions that escape later steps are
        // still passed to ProcessException.DoProcess.
        AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(Launcher.CurrentDomain_UnhandledException);

        Application.EnableVisualStyles();

        bool ret = true;
        // Stays null if the mutex constructor throws, which the finally block checks before
        // closing it.
        System.Threading.Mutex mutx = null;

        try
        {

            ixvoTra.Common.Tracer.MakeDalveMexLog();

            //唯一のIDを使用
            mutx = new System.Threading.Mutex(true,
                                              "{11548AE8-8045-42ac-BCD8-9E1FEFDE777B}",
                                              out ret);
            //作成されたかどうかで、起動しているかを調べる
            if (!ret)
            {
                //アプリケーションを終了する
                throw new SingleInstanceException();
            }
            // Reached only when this process created the named mutex (ret true); a false ret threw
            // SingleInstanceException, which sends control to the catch below.
            new DalveMex.frmInterprocessDalveMex().Show();

            // A "/NEW <path>" argument pair is sent here, before the server is found or started.
            ParameterCheck(args);

            ExecuteVELDANIAOutlookServer();

            DoMutualExclusion(args);

            StartWatching();
            
            System.Windows.Forms.Application.EnableVisualStyles();

            // Blocks in the message loop until frmIndex closes or Application.Exit is called, as
            // WatchingProc does.
            System.Windows.Forms.Application.Run(new DalveMex.frmIndex());
        }
        catch (SingleInstanceException)
        {
            // In a later instance the forwarding steps run again, but no server, watcher or main
            // form is started, and the process then ends.
            try
            {
                ParameterCheck(args);
                new DalveMex.frmInterprocessDalveMex().Show();
                DoMutualExclusion(args);
            }
            catch (Exception e)
            {
                ixvoTra.Common.ProcessException.DoProcess(e);
            }
        }
        finally
        {
            // In a later instance this handle never owned the mutex, so closing it leaves the
            // first instance's ownership in place.
            if (mutx != null) mutx.Close();
        }
    }

    private static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
    {
        // If ExceptionObject is not an Exception, the as cast yields null.
        ixvoTra.Common.ProcessException.DoProcess(e.ExceptionObject as Exception);
    }

    private static void ParameterCheck(string[] args)
    {
        // Matches only exactly two arguments whose first is "/NEW" in any letter case, such as
        // "/new C:\a.txt"; any other argument list is ignored here.
        if (args.Length == 2 && args[0].ToUpper() == "/NEW")
        {
            OutlookNewMail(args[1]);
        }
    }

    private static void ExecuteVELDANIAOutlookServer()
    {
        Process[] p = Process.GetProcessesByName("VELDANIAOutlookServer");
        if (0 < p.Length)
        {
            // If several processes have the name, the first one returned is taken.
            serverOutlookProcess = p[0];
        }
        else
        {
            serverOutlookProcess = Process.Start(new System.Diagnostics.ProcessStartInfo("VELDANIAOutlookServer"));
        }
    }

    private static void DoMutualExclusion(string[] args)
    {
        // Makes up to 60 tries with 5-second sleeps, about 5 minutes at most; Initialize runs only
        // while no handle is known, and the loop stops as soon as one appears.
        for (int i = 0; i < 60; i++)
        {
            if (DalveMex.frmInterprocessDalveMex.Instance.OutlookServerHWnd == IntPtr.Zero)
            {
                DalveMex.frmInterprocessDalveMex.Instance.Initialize();
            }
            if (DalveMex.frmInterprocessDalveMex.Instance.OutlookServerHWnd != IntPtr.Zero)
            {
                break;
            }
            System.Threading.Thread.Sleep(5000);
        }
        // If there is still no handle after the retries, no argument is sent.
        if (DalveMex.frmInterprocessDalveMex.Instance.OutlookServerHWnd != IntPtr.Zero)
        {
            // A single argument is sent without checking that the file exists; with several, each
            // is sent only if it is an existing file, so for "/NEW C:\a.txt" the "/NEW" entry is
            // skipped and C:\a.txt is sent again if it exists.
            if (args.Length == 1)//ドロップ直後のexeに渡すパターン
            {
                SendFilePath2Outlook(args[0]);
            }
            else foreach (string p in args)//アプリを起動ない状態でメールにドロップし、直後にファイルドロップアプリにパスを渡すパターン
            {
                if (System.IO.File.Exists(p))
                {
                    SendFilePath2Outlook(p);
                }
            }
        }
    }

    /// <summary>
    /// 指定したファイルパスを、 VELDANIAOutlookServer に渡し、メールの転送添付ファイルにつける。
    /// </summary>
    /// <param name="filepath"></param>
    private static void SendFilePath2Outlook(string filepath)
    {
        try
        {
            // Targets the window whose title equals ClassCaption; if there is none, nothing is
            // sent and no error is raised.
            IntPtr hWnd = WinApi.WinApiProvider.FindWindow(null, DalveMex.frmInterprocessDalveMex.ClassCaption);
            if (hWnd != IntPtr.Zero)
            {
                // Counted in the default ANSI code page, so a 10-character ASCII path gives len 10
                // and cbData 11, the extra byte leaving room for a terminating null.
                byte[] sarByte = System.Text.Encoding.Default.GetBytes(filepath);
                int len = sarByte.Length;
                WinApi.WinApiProvider.COPYDATASTRUCT cd;
                cd.dwData = new System.IntPtr(100);
                cd.lpData = filepath;
                cd.cbData = len + 1;
                // SendMessage returns only after the target window has handled the message.
                WinApi.WinApiProvider.SendMessage(hWnd, WM_COPYDATA, 3, ref cd);
            }
        }
        catch (Exception e)
        {
            ixvoTra.Common.ProcessException.DoProcess(e);
        }
    }

    private static void OutlookNewMail(string filepath)
    {
        try
        {
            // Same as SendFilePath2Outlook except that the wParam is 7.
            IntPtr hWnd = WinApi.WinApiProvider.FindWindow(null, DalveMex.frmInterprocessDalveMex.ClassCaption);
            if (hWnd != IntPtr.Zero)
            {
                byte[] sarByte = System.Text.Encoding.Default.GetBytes(filepath);
                int len = sarByte.Length;
                WinApi.WinApiProvider.COPYDATASTRUCT cd;
                cd.dwData = new System.IntPtr(100);
                cd.lpData = filepath;
                cd.cbData = len + 1;
                WinApi.WinApiProvider.SendMessage(hWnd, WM_COPYDATA, 7, ref cd);
            }
        }
        catch (Exception e)
        {
            ixvoTra.Common.ProcessException.DoProcess(e);
        }
    }

    private static void StartWatching()
    {
        try
        {
            System.Threading.Thread newThd = new System.Threading.Thread(new System.Threading.ThreadStart(WatchingProc));
            newThd.Name = "磁界属性LuMIS監視スレッド";
            // As a background thread, it does not keep the process alive once the main thread
            // ends.
            newThd.IsBackground = true;
            newThd.Start();
        }
        catch (Exception e)
        {
            ixvoTra.Common.ProcessException.DoProcess(e);
        }
    }

    private static void WatchingProc()
    {
        try
        {
            while (true)
            {
                // Checks every 3 seconds; when no VELDANIAOutlookServer process remains, it closes
                // frmIndex, stops the message loop and returns, which ends the thread.
                System.Threading.Thread.Sleep(3000);
                Process[] p = Process.GetProcessesByName("VELDANIAOutlookServer");
                if (p == null || p.Length == 0)
                {
                    DalveMex.frmIndex.Instance.Close();
                    System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
                    proc.Close();
                    System.Windows.Forms.Application.Exit();
                    return;
                }

                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // The runtime stops this background thread when DalveMex ends.
        }
        catch (Exception e)
        {
            ixvoTra.Common.ProcessException.DoProcess(e);
        }
    }

    private static void CheckVELDANIAOutlookServer()
    {
        try
        {
            if (!serverOutlookProcess.HasExited)
            {
                //起動できていない場合、再起動をかける。
                while (DalveMex.frmInterprocessDalveMex.Instance.OutlookServerHWnd == IntPtr.Zero)
                {
                    DalveMex.frmInterprocessDalveMex.Instance.Initialize();
                    System.Threading.Thread.Sleep(500);
                }
            }
        }
        catch (Exception e)
        {
            ixvoTra.Common.ProcessException.DoProcess(e);
        }
    }
}

internal sealed class SingleInstanceException : Exception
{
    internal SingleInstanceException()
    {
    }
}
