namespace LORRIRIA
{
    /// <summary>
    /// Index fields that identify one e-mail document: its file name and its message id.
    /// </summary>
    internal static class DocumentKeys
    {
        public const string SIGNATURE = EMailData.FDS_FILENAME;
        public const string MESSAGE_ID = EMailData.FDS_MESSAGEID;
    }
}
