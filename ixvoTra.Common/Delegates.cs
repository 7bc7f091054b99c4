using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// Raised by ctlLabelTag when its close image is clicked; carries the tag's LabelId.
    /// </summary>
    public delegate void LabelClosedCallback(int iLabelId);

    /// <summary>
    /// frmSerial's "Send" button: the shown IP, MAC and machine name, and the dialog as owner.
    /// Returns true when the mail went out.
    /// </summary>
    public delegate bool MakeSupportEmail(string sIP, string sMAC, string sMachine, IWin32Window Owner);

    /// <summary>
    /// frmSerial's activation request: as MakeSupportEmail plus the hardware id.
    /// </summary>
    public delegate bool SendActivationRequest(string sIP, string sMAC, string sMachine, IWin32Window Owner, string sHwId);
}
