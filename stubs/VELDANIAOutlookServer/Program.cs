// Stands in for the Outlook host program: VELDANIAOutlookServer.exe [2003|2007|2010] [storeFolder].
// Creates the stand-in Outlook Application over a store read from storeFolder (.msg files in subfolders
// such as Inbox and Sent Items), loads the ixvoTra add-in of that version and shows the Outlook window.
using System;
using System.IO;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VELDANIAOutlookServer
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string sYear = args.Length > 0 ? args[0] : "2010";
            string sVersion;
            switch (sYear)
            {
                case "2003": sVersion = "11.0.0.0"; break;
                case "2007": sVersion = "12.0.0.0"; break;
                case "2010": sVersion = "14.0.0.0"; break;
                default:
                    Console.Error.WriteLine("Usage: VELDANIAOutlookServer.exe [2003|2007|2010] [storeFolder]");
                    return 1;
            }
            string sStoreFolder = args.Length > 1 ? args[1]
                : Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VELDANIAOutlookServer"), "Store");
            Directory.CreateDirectory(sStoreFolder);

            System.Windows.Forms.Application.EnableVisualStyles();
            Outlook.Application oApplication = new Outlook.Application(sVersion, sStoreFolder);
            AddinHost oHost = new AddinHost(oApplication, sYear);
            System.Windows.Forms.Application.Run(new MainForm(oApplication, oHost, sStoreFolder));
            // Outlook's process ends with its window, whatever threads an add-in left running.
            Environment.Exit(0);
            return 0;
        }
    }
}
