using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using LantaRix.OutlookStorage;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using ixvoTra.Common;

/// <summary>
/// Walks a shared folder with the Win32 find API and splits files into ones already indexed, new
/// message files, and indexed files that are gone.
/// </summary>
internal sealed class LocationScanner
{
    string sSharedLocation = null;
    EmailIndex KnowledgeBase = null;

    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    static extern IntPtr FindFirstFileW(string pFileName, out FindData pFindFileData);

    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    static extern bool FindNextFileW(IntPtr pFindHandle, out FindData pFindFileInformation);

    [DllImport("kernel32.dll", SetLastError = true)]
    static extern bool FindClose(IntPtr hFindFile);

    /// <summary>
    /// FindFirstFileW returns this value (-1) on failure, not zero.
    /// </summary>
    static readonly IntPtr INVALID_HANDLE = new IntPtr(-1);

    /// <summary>
    /// Field order and sizes follow the native WIN32_FIND_DATAW layout; changing them corrupts
    /// marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct FindData
    {
        public FileAttributes Attributes;
        public System.Runtime.InteropServices.ComTypes.FILETIME CreationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME LastWriteTime;
        public int SizeHigh;
        public int SizeLow;
        public int Reserved0;
        public int Reserved1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string AlternateFileName;
    }

    public LocationScanner(EmailIndex index, string sSharedLocation)
    {
        this.KnowledgeBase = index;
        this.sSharedLocation = sSharedLocation;
    }

    public void Scan(LORRIRIA.EMailProgressCallback aProgressCallback,
       LORRIRIA.EMailResultCallback aResultCallback, out ClonableStringList NewMessages,
       out List<int> StartIndexes, out bool MissedFiles)
    {
        LORRIRIA.EMailScanStatistics Statistics = null;
        try
        {
            // Prepare statistics
            Statistics = new LORRIRIA.EMailScanStatistics();
            LORRIRIA.EMailIndexedStatistics IndexedEmails = new LORRIRIA.EMailIndexedStatistics();
            NewMessages = new ClonableStringList();
            StartIndexes = new List<int>();

            Statistics.sLocationPath = sSharedLocation.Clone() as string;

            // Check if location exists
            if (!Directory.Exists(sSharedLocation))
                throw new ScanException("Task path does not exist.");

            // Get list of already indexed messages -- this list will be kept in sync during scan
            Statistics.sIndexId = KnowledgeBase.GetIndexId();
            // Holding commitLock stops Refresh from swapping the reader while all indexed paths
            // and MD5s are read.
            lock (KnowledgeBase.commitLock)
                KnowledgeBase.Tracker.GetAllFilePaths(out IndexedEmails.cslIndexedFilenames, out IndexedEmails.cslIndexedMD5s);

            // Ready to track missed files
            IndexedEmails.cslMissedFilenames.Clear();
            // Starts from every indexed file as missing; the traversal strikes off each one it
            // finds, so what is left at the end has vanished from disk.
            IndexedEmails.cslMissedFilenames.AddRange(IndexedEmails.cslIndexedFilenames);
            IndexedEmails.cslMissedMD5s.Clear();
            IndexedEmails.cslMissedMD5s.AddRange(IndexedEmails.cslIndexedMD5s);

            // Begin traversal
            RecScanning(sSharedLocation ?? String.Empty, aProgressCallback,
               ref NewMessages, ref Statistics, ref StartIndexes, ref IndexedEmails);

            // Done, check if filesd are missing in filesystem
            Statistics.iFilesMissed = IndexedEmails.cslMissedFilenames.Count;
            Statistics.cslMissedFiles = IndexedEmails.cslMissedFilenames;
            MissedFiles = (Statistics.iFilesMissed > 0);
            if (aResultCallback != null)
                aResultCallback.Invoke(Statistics, LORRIRIA.LorririaStages.Synchronization);
        }
        catch (ScanException)
        {
            // Rethrown so the caller sees a missing location; any other failure goes to the
            // handler and gives null outputs.
            throw;
        }
        catch (Exception x)
        {
            if (KnowledgeBase.ExceptionHandler != null)
                KnowledgeBase.ExceptionHandler(x);

            NewMessages = null;
            StartIndexes = null;
            MissedFiles = false;
        }
    }

    void RecScanning(string sPath, LORRIRIA.EMailProgressCallback uiCallback,
       ref ClonableStringList NewMessages, ref LORRIRIA.EMailScanStatistics Statistics,
       ref List<int> StartIndexes, ref LORRIRIA.EMailIndexedStatistics IndexedEmails)
    {
        // Filter for paths we are never to process...
        if (Regex.IsMatch(sPath, @"\\\w+\\7D\w+\\7D")) return;

        // Enum all files in this folder (non-recursively)
        FindData findFilesData;
        IntPtr hFindFile = FindFirstFileW(Path.Combine(sPath, "*"), out findFilesData);
        try
        {
            bool bStartIndexAdded = false;
            // If the first call fails, hasNext starts false and the loop body never runs.
            for (bool hasNext = (hFindFile != INVALID_HANDLE);
               hasNext; hasNext = FindNextFileW(hFindFile, out findFilesData))
            {
                // Get thru name
                string sFilepath = Path.Combine(sPath, findFilesData.FileName);

                // Already indexed?
                int UnindexedIndex = IndexedEmails.cslMissedFilenames.IndexOf(sFilepath);
                if (UnindexedIndex != -1)
                {
                    // Remove files that have already been indexed from the list.
                    IndexedEmails.cslMissedFilenames.RemoveAt(UnindexedIndex);
                    // The filename and MD5 lists are parallel, so both lose the same index to stay
                    // aligned.
                    IndexedEmails.cslMissedMD5s.RemoveAt(UnindexedIndex);
                    // Increment files indexed statistics
                    Statistics.iFilesIndexed++;
                    // Done here
                }
                // This is an incoming file, not already indexed...
                else
                {
                    // Only structured storage files are taken
                    if (NativeMethods.StgIsStorageFile(sFilepath) == 0)
                    {
                        // Remember where the messages of this sub folder begin
                        if (!bStartIndexAdded)
                        {
                            // Records where each subfolder's new messages begin in NewMessages;
                            // the root folder gets no entry, and a subfolder only gets one if it
                            // has new messages.
                            if (sPath != sSharedLocation && StartIndexes != null)
                                StartIndexes.Add(NewMessages.Count);
                            bStartIndexAdded = true;
                        }
                        // Add this item to the list of messages to parse, and to the list of
                        // files to examine for missing files once the whole pass is complete
                        NewMessages.Add(sFilepath);
                        Statistics.cslIncomingFiles.Add(sFilepath);

                        // On top -- increment files found statistics
                        Statistics.iFilesIncoming++;
                    }
                }
                // Track this regardless
                Statistics.iFilesFound++;
                // Callback to report
                uiCallback.Invoke(NewMessages.Count - 1, 0, sSharedLocation, LORRIRIA.LorririaStages.LocationScan);
            }
        }
        finally
        {
            // Checks for both the invalid-handle value and zero before closing, so only a real
            // handle is passed to FindClose.
            if (hFindFile != INVALID_HANDLE && hFindFile != IntPtr.Zero)
                FindClose(hFindFile);
        }

        // Callback
        uiCallback.Invoke(NewMessages.Count - 1, 0, sSharedLocation, LORRIRIA.LorririaStages.LocationScan);


        // ok, we're done w/ files. looks like now we need to do subfolders
        try
        {
            if (Configuration.LocalInstance.bSearchSubfolders)
                foreach (string sSubfolder in Directory.GetDirectories(sPath))
                {
                    // Subfolders that are configured as locations themselves are skipped; they
                    // have their own index.
                    if (!Configuration.LocalInstance.Locations.Contains(sSubfolder))
                        RecScanning(sSubfolder, uiCallback, ref NewMessages, ref Statistics,
                           ref StartIndexes, ref IndexedEmails);
                }
        }
        catch
        { }
    }

    public static LORRIRIA.EMailData LoadMessageFile(string sLocationPath, string sMailFileName)
    {
        // Create result object
        LORRIRIA.EMailData aEMail = new LORRIRIA.EMailData();

        // Skip messages that were already processed
        if (MailIndexer.IsProcessed(sMailFileName))
            return null;

        // Grab the archive
        Message mOutlook = new Message(sMailFileName);
        try
        {
            // Fill result object with information.
            aEMail.sMessageID = GetSignature(mOutlook, null);
            aEMail.sCategory = string.Join(" ", mOutlook.Categories);
            aEMail.sFilename = Path.GetFileName(sMailFileName);
            aEMail.sLocation = sLocationPath;
            aEMail.sFolder = Path.GetDirectoryName(sMailFileName);
            aEMail.sBody = mOutlook.BodyText;
            aEMail.sSubject = mOutlook.Subject;
            aEMail.sFrom = LORRIRIA.EMailData.PackSender(new LORRIRIA.EMailContact { sName = mOutlook.From, sAddress = mOutlook.FromEmail });
            aEMail.sUserTag = Path.GetFileName(sMailFileName.Clone() as string);
            // The regexes are greedy: in "a [x] b [y]" everything from the first "[" to the last
            // "]" goes, leaving "a ".
            aEMail.sUserTag = Regex.Replace(aEMail.sUserTag, @"\[.*\]", string.Empty);
            aEMail.sUserTag = Regex.Replace(aEMail.sUserTag, @"\(.*\)", string.Empty);
            if (!string.IsNullOrEmpty(mOutlook.From))
                aEMail.sUserTag = aEMail.sUserTag.Replace(mOutlook.From ?? string.Empty, string.Empty).Replace("--", string.Empty).Trim();

            // A null signature means the message could not be read; marking it processed keeps
            // later passes from trying it again.
            if (aEMail.sMessageID == null)
            {
                // If this is bad, mark it as processed now...
                if (!MailIndexer.IsProcessed(sMailFileName))
                    MailIndexer.MarkProcessed(sMailFileName);

                return null;
            }

            // Message data
            aEMail.dtDeliveryTime = mOutlook.ClientSubmitTime;
            //? need to pass a valid "mininal DateTime" value to Lucene. Ticks at the value of 9/17/1752 12:00:00 AM causes an exception in Lucene
            if (aEMail.dtDeliveryTime < LORRIRIA.EMailData.DT_LUCENE_MINVALUE)
                aEMail.dtDeliveryTime = LORRIRIA.EMailData.DT_LUCENE_MINVALUE;
            // Attachments
            aEMail.iAttachmentsCount = mOutlook.Attachments.Count;
            aEMail.lsAttachments = new List<string>();
            foreach (Attachment att in mOutlook.Attachments)
                aEMail.lsAttachments.Add(att.Filename);
            // Recipients
            aEMail.lsRecipients = new List<LORRIRIA.EMailContact>();
            foreach (Recipient r in mOutlook.Recipients)
                aEMail.lsRecipients.Add(new LORRIRIA.EMailContact { sName = r.DisplayName, sAddress = r.Email });
        }
        finally
        {
            mOutlook.Dispose();
        }

        // Success
        return aEMail;
    }

    /// <summary>
    /// This should be the single place for email parsing. All email traversing functions should call this function to parse the emails. (main interface)
    /// </summary>
    public LORRIRIA.EMailData ReadMessage(string sMailFileName)
    {
        LORRIRIA.EMailData aEMail = new LORRIRIA.EMailData();

        // Skip messages that were already processed
        if (MailIndexer.IsProcessed(sMailFileName))
            return null;

        // Any failure while reading the file yields no result
        try
        {
            // Open the message file
            Message mOutlook = new Message(sMailFileName);
            try
            {
                // Build mail information
                aEMail = new LORRIRIA.EMailData();
                aEMail.sMessageID = GetSignature(mOutlook, KnowledgeBase.ExceptionHandler);
                aEMail.sCategory = string.Join(" ", mOutlook.Categories);
                aEMail.sFilename = Path.GetFileName(sMailFileName);
                aEMail.sLocation = sSharedLocation;
                aEMail.sFolder = Path.GetDirectoryName(sMailFileName);
                aEMail.sBody = mOutlook.BodyText;
                aEMail.sSubject = mOutlook.Subject;
                aEMail.sFrom = LORRIRIA.EMailData.PackSender(new LORRIRIA.EMailContact { sName = mOutlook.From, sAddress = mOutlook.FromEmail });
                aEMail.sUserTag = Path.GetFileName(sMailFileName.Clone() as string);
                aEMail.sUserTag = Regex.Replace(aEMail.sUserTag, @"\[.*\]", string.Empty);
                aEMail.sUserTag = Regex.Replace(aEMail.sUserTag, @"\(.*\)", string.Empty);
                if (!string.IsNullOrEmpty(mOutlook.From))
                    aEMail.sUserTag = aEMail.sUserTag.Replace(mOutlook.From ?? string.Empty, string.Empty).Replace("--", string.Empty).Trim();

                // if the signature is bad, we go ahead to the return section and return null (stopping the processing of this email)               
                if (aEMail.sMessageID == null)
                {
                    if (!MailIndexer.IsProcessed(sMailFileName))
                        MailIndexer.MarkProcessed(sMailFileName);

                    return null;
                }

                // Message data
                aEMail.dtDeliveryTime = mOutlook.ClientSubmitTime;
                //? need to pass a valid "mininal DateTime" value to Lucene. Ticks at the value of 9/17/1752 12:00:00 AM causes an exception in Lucene
                if (aEMail.dtDeliveryTime < LORRIRIA.EMailData.DT_LUCENE_MINVALUE)
                    aEMail.dtDeliveryTime = LORRIRIA.EMailData.DT_LUCENE_MINVALUE;
                // Attachments
                aEMail.iAttachmentsCount = mOutlook.Attachments.Count;
                aEMail.lsAttachments = new List<string>();
                foreach (Attachment att in mOutlook.Attachments)
                    aEMail.lsAttachments.Add(att.Filename);
                // Recipients
                aEMail.lsRecipients = new List<LORRIRIA.EMailContact>();
                foreach (Recipient r in mOutlook.Recipients)
                    aEMail.lsRecipients.Add(new LORRIRIA.EMailContact { sName = r.DisplayName, sAddress = r.Email });
            }
            finally
            {
                mOutlook.Dispose();
            }
        }
        catch
        {
            return null;
        }

        // Success
        return aEMail;
    }

    /// <summary>
    /// Create a Message-Id for the given message file
    /// </summary>
    public static string GetFileSignature(string sFilepath,
       LORRIRIA.ExceptionProcessor exceptionHandler)
    {
        try
        {
            if (System.IO.File.Exists(sFilepath))
            {
                Message aOutlookMail = new Message(sFilepath);
                try
                {
                    return GetSignature(aOutlookMail, exceptionHandler);
                }
                finally
                {
                    aOutlookMail.Dispose();
                }
            }
            else
            {
                return null;
            }
        }
        catch (System.Runtime.InteropServices.COMException cx)
        {
            Tracer.LogError("GetSignature: Corrupt file:" + sFilepath + " :" + ProcessException.GetMessageString(cx));
            return null;
        }
        catch (Exception x)
        {
            if (exceptionHandler != null)
                exceptionHandler(x);
            return null;
        }
    }

    /// <summary>
    /// Create a Message-Id from the given parameters
    /// </summary>
    static string GetSignature(Message M, LORRIRIA.ExceptionProcessor exceptionHandler)
    {
        try
        {
            // dt is parsed from the Date header but never used; the signature depends only on
            // ClientSubmitTime, sender address and subject.
            DateTime dt = M.ClientSubmitTime;
            if (!string.IsNullOrEmpty(M.TransportHeaders))
            {
                int iDateBegin = M.TransportHeaders.IndexOf("Date:"), iDateEnd =
                   (iDateBegin == -1) ? -1 : M.TransportHeaders.IndexOf("\r\n", iDateBegin);
                if (iDateBegin >= 0 && iDateEnd > iDateBegin)
                {
                    // Skips 7 characters past the start of "Date:", the 5-letter tag plus two
                    // more, assuming a single space after the colon.
                    string sDate = M.TransportHeaders.Substring(iDateBegin + 7, iDateEnd - iDateBegin - 7);
                    DateTime.TryParse(sDate, out dt);
                }
            }
            // The "G" format depends on the current culture, so the same message can get a
            // different signature on machines with other regional settings.
            string sUnhashedSignature = M.ClientSubmitTime.ToString("G") + " - " +
               M.FromEmail + " - " + M.Subject;
            byte[] binaryHash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sUnhashedSignature));
            // Gives 32 uppercase hex digits, e.g. the 16 hash bytes 0A-1B-... become "0A1B...".
            return BitConverter.ToString(binaryHash).Replace("-", string.Empty);
        }
        catch (System.Runtime.InteropServices.COMException cx)
        {
            Tracer.LogError("GetSignature: Corrupt file:" + ProcessException.GetMessageString(cx));
            return null;
        }
        catch (Exception x)
        {
            if (exceptionHandler != null)
                exceptionHandler(x);
            return null;
        }
    }
}

/// <summary>
/// Thrown for a scan that cannot start, such as a missing location; Scan passes it up rather than
/// swallowing it.
/// </summary>
internal sealed class ScanException : Exception
{
    public ScanException(string message) : base(message) { }
}
