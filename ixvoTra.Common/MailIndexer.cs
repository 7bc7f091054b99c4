using System;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using System.IO;

using ixvoTra.Common;
using LORRIRIA;

using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Index;


/// <summary>
/// Reads the scanned queue with three worker threads that share one cursor, writes each message
/// into the index and reports progress.
/// </summary>
internal sealed class MailIndexer
{
    // fields
    EmailIndex m_Index;
    LocationScanner m_Scanner;
    ClonableStringList m_FilesInQueue;
    List<int> m_iFoldersProcessed;
    int m_iCurrentIndex = 0;
    /// <summary>
    /// The record file sits under the user's application-data folder, with
    /// Keywords.sUnreadableFilesFile added to that path by plain concatenation.
    /// </summary>
    internal static readonly string UnreadableFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Keywords.sUnreadableFilesFile;
    /// <summary>
    /// Loaded once per process when the type is first used; later changes to the file by other
    /// processes are not seen.
    /// </summary>
    static List<string> m_sProcessedFiles = LoadProcessedFiles();
    object _syncObject;
    EventWaitHandle _updateEvent;
    Thread[] _processorThreads;
    EventWaitHandle[] _processingCompletedEvents;

    // constructor
    public MailIndexer(EmailIndex index, LocationScanner scanner)
    {
        m_Index = index;
        m_Scanner = scanner;
        m_FilesInQueue = new ClonableStringList();
        _syncObject = new object();
        // Manual reset: stays signalled while queued files remain, so every waiting worker wakes,
        // not just one.
        _updateEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        _processorThreads = new Thread[3];
        // Auto-reset events, one per worker; IndexMails waits on all three to know when indexing
        // has finished.
        _processingCompletedEvents = new EventWaitHandle[3];
        for (int i = 0; i < 3; i++)
            _processingCompletedEvents[i] = new EventWaitHandle(
                false, EventResetMode.AutoReset);
    }

    /// <summary>
    /// begin the index processing part of the process
    /// </summary>
    private void StartProcessingIndex()
    {
        try
        {
            for (int i = 0; i < 3; i++)
            {
                Thread newThread = new Thread(new ParameterizedThreadStart(AddToIndex));
                // Each thread name carries its worker number and the index id, so log lines can
                // tell the workers and the indexes apart.
                newThread.Name = Keywords.sThreadName + (i + 1) + Keywords.sSpaceDash + m_Index.GetIndexId() + Keywords.sThreadParens;
                // The slot is stored and its completion event reset before the thread starts, so a
                // thread that finishes at once still finds its slot and its Set is not cleared.
                _processorThreads[i] = newThread;
                _processingCompletedEvents[i].Reset();
                newThread.Start(this);
            }
        }
        catch (Exception ex)
        { 
            if (m_Index.ExceptionHandler != null) 
                m_Index.ExceptionHandler(ex); 
        }
    }

    #region private methods

    /// <summary>
    /// gets the next file in the queue
    /// </summary>
    /// <returns></returns>
    private string GetNextFile()
    {
        try
        {
            // The cursor is checked, read and advanced under the lock, so no two workers take the
            // same file (with one file left, two could both pass a check made outside it).
            lock (_syncObject)
            if (m_iCurrentIndex < m_FilesInQueue.Count)
            {
                string sFilePath = m_FilesInQueue[m_iCurrentIndex];
                Interlocked.Increment(ref m_iCurrentIndex);
                // A worker that misses the signal stops after its 100 ms wait.
                if (m_iCurrentIndex < m_FilesInQueue.Count)
                    _updateEvent.Set();
                else
                    _updateEvent.Reset();
                // The caller gets its own copy of the path rather than the queue's entry.
                return sFilePath.Clone() as string;
            }
            _updateEvent.Reset();
            return null;
        }
        catch (Exception ex)
        {
            if (m_Index.ExceptionHandler != null)
                m_Index.ExceptionHandler(ex);
            return null;
        }
    }

    private EMailData GetEmlData()
    {
        try
        {
            string sThreadSafeFilePath = GetNextFile();
            // A null from an empty queue and a file deleted since the scan are treated the same:
            // no message is returned.
            if (string.IsNullOrEmpty(sThreadSafeFilePath) || !System.IO.File.Exists(sThreadSafeFilePath))
                return null;
            return m_Scanner.ReadMessage(sThreadSafeFilePath);
        }
        catch (Exception ex)
        {
            if (m_Index.ExceptionHandler != null)
                m_Index.ExceptionHandler(ex);
            return null;
        }
    }

    /// <summary>
    /// reads the location and indexes all of its mail files
    /// </summary>
    /// <param name="progressCallback">progress callback function pointer</param>
    /// <param name="resultCallback">result callback function pointer</param>
    public void IndexMails(EMailProgressCallback progressCallback,
        EMailResultCallback resultCallback)
    {
        try
        {
            Tracer.LogInfo("INDEXFILE: " + m_Index.Location +
                " - Beginning to read...");
            ClearData();
            bool noEmailData = false;
            // The scanner replaces both the queue and the folder-boundary list; ClearData only
            // cleared the earlier queue.
            m_Scanner.Scan(progressCallback, resultCallback, out m_FilesInQueue, out m_iFoldersProcessed, out noEmailData);
            Tracer.LogInfo("INDEXFILE: READ_ALL_FILES_OK - " + m_FilesInQueue.Count);

            if (m_FilesInQueue.Count > 0)
            {
                Tracer.LogInfo("INDEXFILE: StartProcessingIndex");
                StartProcessingIndex();
                Tracer.LogInfo("INDEXFILE: WaitAll");
                // Blocks the calling thread until all three workers have signalled completion.
                WaitHandle.WaitAll(_processingCompletedEvents);
                Tracer.LogInfo("INDEXFILE: OPTIMIZING");
                // One refresh after all workers finish, so searches see every added document.
                m_Index.Refresh();
                if (resultCallback != null)
                {
                    Tracer.LogInfo("INDEXFILE: UpdatingIndex");
                    resultCallback(m_Index.GetIndexId(), LorririaStages.UpdatingIndex);
                }
            }
            else
            {
                // With nothing queued, the callback fires only when the scanner reported that
                // there was no mail data.
                if (noEmailData && resultCallback != null)
                {
                    Tracer.LogInfo("INDEXFILE: instantcallback");
                    resultCallback(m_Index.GetIndexId(), LorririaStages.UpdatingIndex);
                }
            }
            Tracer.LogInfo("INDEXFILE: " + m_Index.Location + " - Reading Completed.");

        }
        catch (ScanException)
        {
            // A location that cannot be scanned is reported through the callback rather than the
            // exception handler.
            if (resultCallback != null)
                resultCallback(m_Index.GetIndexId(), LorririaStages.LocationInaccessible);

        }
        catch (Exception ex)
        { 
            if (m_Index.ExceptionHandler != null) 
                m_Index.ExceptionHandler(ex); 
        }
    }

    /// <summary>
    /// clears the existing queue down to null (0)
    /// </summary>
    private void ClearData()
    {
        m_FilesInQueue.Clear();
        m_iCurrentIndex = 0;
    }

    /// <summary>
    /// threaded method that processes index writes for the queued files
    /// </summary>
    /// <param name="state">indexer that owns the queue</param>
    private void AddToIndex(object state)
    {
        MailIndexer indexer = state as MailIndexer;

        try
        {
            bool bLoop = true;
            while (bLoop)
            {
                // thread-safe read of the next email file
                EMailData eml = GetEmlData();
                if (eml != null)
                {
                    // add current file's keyword data to index
                    AddSingleFileToIndex(eml);
                    // handle progress callback for application
                    int iNumFilesComplete, iProgressStep;
                    lock (_syncObject)
                    {
                        // This is the count of files taken from the queue, not finished, so it can
                        // run ahead of the files actually written.
                        iNumFilesComplete = indexer.m_iCurrentIndex;
                    }
                    // Progress is reported about every 1% of the queue; queues under 100 files
                    // report on every file.
                    iProgressStep = indexer.m_FilesInQueue.Count / 100;
                    if (iProgressStep < 1)
                        iProgressStep = 1;
                    // Refreshes when the file just taken ends a scanned folder or is the last in
                    // the queue, so results appear folder by folder.
                    if (m_iFoldersProcessed.Contains(iNumFilesComplete - 1) || iNumFilesComplete == m_FilesInQueue.Count)
                        m_Index.Refresh();

                    if (iNumFilesComplete % iProgressStep == 0 || iNumFilesComplete == indexer.m_FilesInQueue.Count)
                        indexer.m_Index.CallbackHub.RaiseProgress(iNumFilesComplete, m_FilesInQueue.Count - 1, indexer.m_Index.GetIndexId(), LorririaStages.UpdatingIndex);
                }
                // wait for new signal on eventwaithandle regarding new file(s) in queue
                bLoop = _updateEvent.WaitOne(100);
            }
        }
        catch (Exception ex)
        {
            if (m_Index.ExceptionHandler != null)
                m_Index.ExceptionHandler(ex);
        }
        finally
        {
            // note - reaches this state when there is no additional work for this thread
            HandleThreadProcessCompletion(indexer);
        }
    }

    /// <summary>
    /// handles the calling of all waiting threads' callback method
    /// to indicate completion of the process
    /// </summary>
    /// <param name="indexer">determines which thread is indexed</param>
    private static void HandleThreadProcessCompletion(MailIndexer indexer)
    {
        Tracer.LogInfo("INDEXER(" + Thread.CurrentThread.Name + ") THROW EVENT");
        int iIndex = -1;
        // A worker finds its own slot by thread identity; a thread not in the array signals
        // nothing.
        for (int i = 0; i < indexer._processorThreads.Length; i++)
        {
            if (indexer._processorThreads[i] == Thread.CurrentThread)
            {
                iIndex = i;
                break;
            }
        }
        if (iIndex != -1)
            indexer._processingCompletedEvents[iIndex].Set();
    }

    /// <summary>
    /// add single eml file to the index
    /// </summary>
    /// <param name="eml">email data object</param>
    private void AddSingleFileToIndex(EMailData eml)
    {
        try
        {
            if (eml != null)
            {
                List<IndexDataField> indexData = eml.GetData();
                // Add data to Lucene Document to be indexed
                Document doc = new Document();

                Field fld = null;
                foreach (IndexDataField fields in indexData)
                {
                    fld = null;
                    // Fields not listed here are silently left out of the document.
                    switch (fields.sName)
                    {
                        case Keywords.sCategory:
                            // Category, dates, paths, file names and size are stored unanalyzed so
                            // exact and range queries match the whole value; the rest go through
                            // the analyzer.
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.YES);
                            break;
                        case Keywords.sFileDate:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                            break;
                        case Keywords.sFilePath:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                            break;
                        case Keywords.sFileName:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                            break;
                        case Keywords.sAttachmentName:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                            break;
                        case Keywords.sAttachmentIndex:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                            break;
                        case Keywords.sFromEmail:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                            break;
                        case Keywords.sFromName:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                            break;
                        case Keywords.sSubject:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.YES);
                            break;
                        case Keywords.sToEmail:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.YES);
                            break;
                        case Keywords.sToName:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.YES);
                            break;
                        case Keywords.sFileSize:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.YES);
                            break;
                        case Keywords.sTimeInMilliseconds:
                            fld = new Field(fields.sName, Convert.ToString(fields.oValue) ?? String.Empty,
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.YES);
                            break;
                    }
                    // add document field to query
                    if (fld != null)
                        doc.Add(fld);
                }

                // only add to index when there are fields, to avoid errors on write
                if (doc.Fields.Count > 0)
                    m_Index.IndexWriter.AddDocument(doc);
            }
        }
        catch (Exception ex) 
        { 
            if (m_Index.ExceptionHandler != null) 
                m_Index.ExceptionHandler(ex); 
        }
    }

    /// <summary>
    /// stores the eml file path to a file for later retrieval
    /// </summary>
    /// <param name="sFile">eml file path</param>
    public static void MarkProcessed(string sFile)
    {
        // The in-memory list is updated even when appending to the file fails, so both can
        // disagree until the next load.
        m_sProcessedFiles.Add(sFile);
        try
        {
            File.AppendAllText(MailIndexer.UnreadableFilesPath,
                    System.DateTime.Now + Keywords.sSpaceDash + sFile + Keywords.sSplitNewLine);
        }
        catch { }
    }

    /// <summary>
    /// retrieves whether the input eml file has been recorded
    /// </summary>
    /// <param name="sFile">eml file path</param>
    /// <returns>whether the file has been recorded</returns>
    public static bool IsProcessed(string sFile)
    {
        // Linear, case-sensitive search over every recorded path.
        return m_sProcessedFiles.Find(delegate(string sTmp) { return sTmp == sFile; }) != null;
    }

    /// <summary>
    /// retrieves all the recorded eml files
    /// </summary>
    /// <returns>list of recorded files</returns>
    public static List<string> LoadProcessedFiles()
    {
        List<string> unreadable = new List<string>();

        try 
        { 
            unreadable.AddRange(
             new List<string>(File.ReadAllLines(UnreadableFilesPath))
                .ConvertAll(delegate(string sTmp)
                {
                    // A path that itself contains the separator is cut down to its last piece.
                    string[] sArr = sTmp.Split(new string[] { Keywords.sSpaceDash }, StringSplitOptions.RemoveEmptyEntries);
                    return sArr[sArr.Length - 1];
                }));
        } 
        catch { }
        return unreadable;
    }

    #endregion
}
