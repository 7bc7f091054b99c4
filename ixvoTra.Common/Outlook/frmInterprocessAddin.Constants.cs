namespace ixvoTra.Common.Outlook
{
    public partial class frmInterprocessAddin
    {
        /// <summary>
        /// The title of the search program's window (012 frmInterprocessDalveMex.ClassCaption).
        /// </summary>
        internal const string ADDIN_WINDOW_NAME = "ZentaNor Smart Filer";

        /// <summary>
        /// Separates the old file set from the new one (012 SendFiledLink).
        /// </summary>
        private const string FILE_SET_SEPARATOR = " #//MAIL: This #//FILES:";

        /// <summary>
        /// Separates the files within one file set (012 SendFiledLink).
        /// </summary>
        private const string ARCHIVE_SEPERATOR = ";";

        /// <summary>
        /// Separates the attachment list from the e-mail list (012 SendAsAttachments).
        /// </summary>
        private const string ATTACH_TO_ARCHIVE_SEPERATOR = "|";

        /// <summary>
        /// Separates the window handle from the machine id (012 SendMakeActivationRequest).
        /// </summary>
        private const string LICENSE_NUMBER_SEPERATOR = "\n";
    }
}
