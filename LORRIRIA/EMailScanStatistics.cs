/*
 * Carries one scan's results. The EMailIndexMaster sync loop calls RemoveFiles on cslMissedFiles
 * when iFilesMissed is positive, and moves on when iFilesIncoming is zero.
 */
using ixvoTra.Common;


namespace LORRIRIA
{
    public class EMailScanStatistics
    {
        public ClonableStringList cslIndexedFiles;
        public ClonableStringList cslMissedFiles;
        public ClonableStringList cslIncomingFiles;
        public int iFilesFound;
        public int iFilesIndexed;
        public int iFilesMissed;
        public int iFilesIncoming;
        public string sIndexId;
        public string sLocationPath;

        public EMailScanStatistics()
        {
            cslIndexedFiles = new ClonableStringList();
            cslIncomingFiles = new ClonableStringList();
            cslMissedFiles = new ClonableStringList();
        }
    }
}
