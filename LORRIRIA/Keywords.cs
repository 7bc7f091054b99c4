namespace LORRIRIA
{
    /// <summary>
    /// Index field names and the text pieces the indexer and the searcher build with. Each field
    /// name is the stored field of EMailData it stands for, so the indexer keeps it and the search
    /// window reads it under the same name.
    /// </summary>
    internal static class Keywords
    {
        public const string sCategory = EMailData.FDS_CATEGORY;
        public const string sFileDate = EMailData.FDS_RECEIVED_CODE;
        public const string sFilePath = EMailData.FDS_FOLDER;
        public const string sFileName = EMailData.FDS_FILENAME;
        public const string sFileSize = EMailData.FDS_ATTACHMENTSFILESCOUNT;
        public const string sAttachmentName = EMailData.FDS_ATTACHMENTS;
        public const string sAttachmentIndex = EMailData.FDS_BODY;
        public const string sFromName = EMailData.FDS_FROM;
        public const string sFromEmail = "FromEmail";
        public const string sToName = EMailData.FDS_RECIPIENTS;
        public const string sToEmail = "ToEmail";
        public const string sSubject = EMailData.FDS_SUBJECT;
        public const string sTimeInMilliseconds = EMailData.FDS_RECEIVED;

        public const string sUnreadableFilesFile = @"\Impact\ixvoTra\UnreadableFiles.txt";
        public const string sThreadName = "EMailIndexer(";
        public const string sThreadParens = ")";
        public const string sSpaceDash = " - ";
        public const string sSplitNewLine = "\r\n";
        public const string sSpace = " ";
        public const string sComma = ",";
        public const string sWildcard = "*";
        public const string sWildcardAsterisk = "*";
        public const string sWildcardQuestionMarks = "?";
        public const string sWildcardAltAsterisk = "%";
        public const string sWildcardAltQuestionMark = "_";
    }
}
