/*
 * Keeps one hidden helper form per process and uses it to find two top-level windows by title and
 * send each of them the same message. GetInstance creates the form on first use. WaitForWindows
 * polls FindWindow until both handles are known, and RequestClose calls it before sending message
 * 0x406 to the host window and then to the shell window. The two handles live in the shared
 * instance and are set only by the polling loop.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using WinApi;

public sealed class WindowHelperForm : Form
{
    private static WindowHelperForm instance;
    private System.ComponentModel.IContainer components;
    private nint hostWindowHandle;
    private nint shellWindowHandle;

    /// <summary>
    /// The constructor also records itself as the shared instance, so a form built here becomes the
    /// one that GetInstance returns.
    /// </summary>
    private WindowHelperForm()
    {
        this.InitializeComponent();
        instance = this;
    }

    public static WindowHelperForm GetInstance()
    {
        if (WindowHelperForm.instance == null)
        {
            WindowHelperForm.instance = new WindowHelperForm();
        }
        return WindowHelperForm.instance;
    }

    public nint GetHostWindowHandle()
    {
        return this.hostWindowHandle;
    }

    private void SetHostWindowHandle(nint handle)
    {
        this.hostWindowHandle = handle;
    }

    public nint GetShellWindowHandle()
    {
        return this.shellWindowHandle;
    }

    private void SetShellWindowHandle(nint handle)
    {
        this.shellWindowHandle = handle;
    }

    public void WaitForWindows()
    {
        // Retries at most 50 times, 100 ms apart (about 5 s in all). Both handles are refreshed on
        // each pass, and the loop ends once both windows are found.
        for (int i = 0; i < 50 && (GetShellWindowHandle() == IntPtr.Zero || GetHostWindowHandle() == IntPtr.Zero); i++)
        {
            SetHostWindowHandle(WinApiProvider.FindWindow(null, StringTable.GetString(1203302710)));
            SetShellWindowHandle(WinApiProvider.FindWindow(null, StringTable.GetString(1203302678)));
            if ((GetShellWindowHandle() != IntPtr.Zero) && (GetHostWindowHandle() != IntPtr.Zero))
            {
                break;
            }
            Thread.Sleep(100);
        }
    }

    public void RequestClose()
    {
        // If both handles are already known, they are reused as they are; if either is still zero,
        // both are looked up again.
        WaitForWindows();
        WinApiProvider.SendMessage(GetHostWindowHandle(), 0x406, 0, 0);
        WinApiProvider.SendMessage(GetShellWindowHandle(), 0x406, 0, 0);
    }

    /// <summary>
    /// Hiding the form on Shown, together with the zero opacity, minimized state and missing
    /// taskbar entry set in InitializeComponent, keeps it from ever appearing.
    /// </summary>
    private void OnShown(object sender, EventArgs e)
    {
        Hide();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowHelperForm));
        this.SuspendLayout();
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(0x74, 0x1a);
        base.ControlBox = false;
        base.Icon = (Icon)resources.GetObject(StringTable.GetString(1203302769));
        base.Name = StringTable.GetString(1203302758);
        base.Opacity = 0.0;
        base.ShowInTaskbar = false;
        this.Text = StringTable.GetString(1203302749);
        base.WindowState = FormWindowState.Minimized;
        base.Shown += new EventHandler(this.OnShown);
        this.ResumeLayout(false);
    }
}
