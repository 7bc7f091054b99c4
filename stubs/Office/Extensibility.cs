// Stands in for Outlook's object model: the add-in connection interface (Extensibility, IDTExtensibility2)
// and stdole's picture type, as the host hands them to an add-in.
using System;
using System.Drawing;

namespace Extensibility
{
    public enum ext_ConnectMode
    {
        ext_cm_AfterStartup = 0,
        ext_cm_Startup = 1,
        ext_cm_External = 2,
        ext_cm_CommandLine = 3,
        ext_cm_Solution = 4,
        ext_cm_UISetup = 5
    }

    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed = 1,
        ext_dm_UISetupComplete = 2,
        ext_dm_SolutionClosed = 3
    }

    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}

namespace stdole
{
    public interface IPictureDisp
    {
        int Handle { get; }
        short Type { get; }
        int Width { get; }
        int Height { get; }
    }

    /// <summary>
    /// A picture made from an image, as the host shows it on a command bar button.
    /// </summary>
    public class StdPicture : IPictureDisp
    {
        public StdPicture(Image oImage)
        {
            Image = oImage;
        }

        public Image Image { get; private set; }

        public int Handle { get { return 0; } }
        public short Type { get { return 1; } }
        public int Width { get { return Image == null ? 0 : Image.Width; } }
        public int Height { get { return Image == null ? 0 : Image.Height; } }
    }
}
