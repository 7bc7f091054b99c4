namespace ixvoTra.Common.Outlook
{
    public partial class frmInterprocessAddin
    {
        /// <summary>
        /// The title of the search program's window (DalveMex's frmInterprocessDalveMex.ClassCaption).
        /// </summary>
        internal const string ADDIN_WINDOW_NAME = "ZentaNor Smart Filer";

        /// <summary>
        /// Separates the old file set from the new one (DalveMex's SendFiledLink).
        /// </summary>
        private const string FILE_SET_SEPARATOR = " #//MAIL: This #//FILES:";

        /// <summary>
        /// Separates the files within one file set (DalveMex's SendFiledLink).
        /// </summary>
        private const string ARCHIVE_SEPERATOR = ";";

        /// <summary>
        /// Separates the attachment list from the e-mail list (DalveMex's SendAsAttachments).
        /// </summary>
        private const string ATTACH_TO_ARCHIVE_SEPERATOR = "|";

        /// <summary>
        /// Separates the window handle from the machine id (DalveMex's SendMakeActivationRequest).
        /// </summary>
        private const string LICENSE_NUMBER_SEPERATOR = "\n";
    }
}
