using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// The add-in's end of the channel to the search process (implemented by
    /// frmInterprocessAddin); frmSettings and frmSerial reach it through frmSettings.InterprocessComm.
    /// </summary>
    public interface IInterprocessAddinSide
    {
        Form frmDropPanel { get; set; }
        void Initialize();
        void SendShutdownToSearchServer();
        void SendShowSearchForm(bool bOnInspectorClosed);
        void SendReadyStatus();
        void SendSaveCurrentColumns();
        void SendPushNewSearchGroup();
        void SendSyncConfig();
        void SendUpdateColumns();
        void SendFilingSetLocation(string sLocation);
        void SendFilingMakeForm(bool bVisible);
        void SendFilingCloseFormAndSync();
        void SendFilingSetProgress(int iCurrent, int iCount);
    }
}
