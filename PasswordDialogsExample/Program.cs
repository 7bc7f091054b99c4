/*
 * Only the first argument is checked, and without regard to case; any other argument, or none,
 * opens the password dialog, while /close prints the handles and returns without a form.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Opens ChangePasswordForm; with /close it runs WindowHelperForm.RequestClose instead.
/// </summary>
static class Program
{
    /// <summary>
    /// Windows Forms dialogs need a single-threaded apartment.
    /// </summary>
    [STAThread]
    static void Main(string[] asArgs)
    {
        Application.EnableVisualStyles();
        if (asArgs.Length > 0 && asArgs[0].ToLower() == "/close")
        {
            WindowHelperForm.GetInstance().RequestClose();
            Console.WriteLine("RequestClose sent to host " + WindowHelperForm.GetInstance().GetHostWindowHandle() + " and shell " + WindowHelperForm.GetInstance().GetShellWindowHandle());
            return;
        }
        new ChangePasswordForm().ShowDialog();
    }
}
