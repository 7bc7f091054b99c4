using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Lucene.Net.Search;
using Lucene.Net.Index;
using ixvoTra.Common;
using LORRIRIA;

/// <summary>
/// Holds the Lucene index for one shared folder: its storage path, writer, reader and searcher,
/// plus the scanner, indexer and tracker that work against it.
/// </summary>
internal sealed class EmailIndex
{
    public EMailCallbackHub CallbackHub;
    public MailIndexer Indexer;
    public DocumentSearcher Tracker;
    public LocationScanner Scanner;
    public LORRIRIA.ExceptionProcessor ExceptionHandler;

    public string Location;
    public string IndexPath = null;

    public object commitLock = new object();
    object accessToInitialize = new object();
    object accessToIndex = new object();
    FSDirectory directory;
    public IndexWriter IndexWriter;
    public IndexReader Reader;
    public IndexSearcher Searcher;
    string sIndexId;

    public EmailIndex(string sLocation, LORRIRIA.ExceptionProcessor exceptionHandler)
    {
        ExceptionHandler = exceptionHandler;
        Location = sLocation;
        // The storage folder name is the folder name plus a lowercase MD5 of the path, so two
        // shared folders with the same name still get separate indexes.
        IndexPath = CalcIndexPath(sLocation);
        // Unlike IndexPath, this hash keeps the path as given, trailing backslash included, and
        // stays uppercase, so it is not the suffix of IndexPath.
        sIndexId = HashLocation(sLocation);
    }

    public static readonly string RootFolder = Path.Combine(
       System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixvoTra/KnowledgeBase");

    public string GetIndexId()
    {
        return sIndexId;
    }

    public bool IsOpen()
    {
        lock (accessToInitialize)
        {
            // All seven parts must be set; a half-finished Open or a Close reports the index as
            // closed.
            return directory != null && Reader != null && Searcher != null && IndexWriter != null
               && Indexer != null && Scanner != null && Tracker != null;
        }
    }

    public static string HashLocation(string sPath)
    {
        byte[] palinBinary = Encoding.UTF8.GetBytes(sPath);
        byte[] ID = MD5.Create().ComputeHash(palinBinary);
        return BitConverter.ToString(ID).Replace("-", string.Empty);
    }

    public void Open()
    {
        // Lucene objects come first because the scanner, indexer and tracker created in InitObject
        // take this instance and use its reader and writer.
        InitLucene();
        InitObject();
    }

    public void Close()
    {
        // Teardown runs in reverse of Open, dropping the users of the index before the Lucene
        // objects they point at.
        DiscardObject();
        DiscardLucene();
    }

    void InitLucene()
    {
        // create index storage folder
        DirectoryInfo storageFolder = new DirectoryInfo(IndexPath);
        if (!storageFolder.Exists) storageFolder.Create();

        // Registering before the Lucene objects open puts the location in the shared list even if
        // opening the index then fails.
        RegisterLocation();

        // create index directory, create index writer
        lock (accessToInitialize)
        {
            // Each object is created only when null, so calling Open again keeps whatever is
            // already open.
            if (directory == null)
            {
                // uses Lucene 4.8
                directory = FSDirectory.Open(storageFolder);
            }
            if (IndexWriter == null)
            {
                // uses Lucene 4.8
                IndexWriter = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, new StandardAnalyzer(LuceneVersion.LUCENE_48)));
                IndexWriter.Commit();
            }
            if (Reader == null)
            {
                // uses Lucene 4.8
                Reader = DirectoryReader.Open(directory);
            }
            if (Searcher == null)
            {
                // uses Lucene 4.8
                Searcher = new IndexSearcher(DirectoryReader.Open(directory));
            }
        }
    }

    void DiscardLucene()
    {
        // Searcher and reader are closed before the writer, and the directory they all share is
        // closed last.
        if (Searcher != null) { Searcher.IndexReader.Dispose(); Searcher = null; }
        if (Reader != null) { Reader.Dispose(); Reader = null; }
        if (IndexWriter != null) { IndexWriter.Dispose(); IndexWriter = null; }
        if (directory != null) { directory.Dispose(); directory = null; }
    }

    /// <summary>
    /// Record this instance to the location list file
    /// </summary>
    public void RegisterLocation()
    {
        lock (accessToIndex)
        {
            // Load current list
            List<String> locationList = new List<string>();
            // The list file sits in RootFolder, shared by every index; each line is the index
            // folder name, the separator, then the source location.
            string locationFileListPath = Path.Combine(RootFolder, KB.LOCATION_LIST);
            if (File.Exists(locationFileListPath))
                locationList.AddRange(File.ReadAllLines(locationFileListPath));
            // Add current location
            string locationEntry = Path.GetFileName(IndexPath) + KB.SEPARATOR + Location;
            // Exact-match check keeps repeated opens from adding duplicate lines; the same folder
            // spelled with and without a trailing backslash gives two lines.
            if (!locationList.Contains(locationEntry)) locationList.Add(locationEntry);
            // Write to list file
            File.WriteAllLines(locationFileListPath, locationList.ToArray());
        }
    }

    /// <summary>
    /// Delete the documents whose key is contained in the given list.
    /// </summary>
    /// <param name="Locations"></param>
    public void DeleteDocumentsFor(ClonableStringList Locations)
    {
        if (Locations == null) return;

        // Every document number up to MaxDoc is checked against the signature list; the slots of
        // deleted documents are skipped.
        IBits liveDocs = MultiFields.GetLiveDocs(Reader);
        for (int i = 0; i < Reader.MaxDoc; ++i)
        {
            if (liveDocs != null && !liveDocs.Get(i)) continue;
            Document document = Reader.Document(i);
            // If the document signature is contained in the deletion list, delete it.
            if (Locations.Contains(document.Get(DocumentKeys.SIGNATURE)))
                IndexWriter.DeleteDocuments(new Term(DocumentKeys.SIGNATURE, document.Get(DocumentKeys.SIGNATURE)));
        }
        // Deletions made through the writer only reach the index when committed here.
        IndexWriter.Commit();
    }

    void InitObject()
    {
        this.Scanner = new LocationScanner(this, Location);
        this.Indexer = new MailIndexer(this, this.Scanner);
        this.Tracker = new DocumentSearcher(this);
    }

    void DiscardObject()
    {
        this.Tracker = null;
        this.Indexer = null;
        this.Scanner = null;
    }

    /// <summary>
    /// Create the KB ID
    /// </summary>
    static string CalcIndexPath(string sSourcePath)
    {
        // Trimming the trailing backslash makes "C:\Mail\" and "C:\Mail" map to the same index
        // folder.
        string trimmedPath = sSourcePath.TrimEnd('\\');
        string folderName = Path.GetFileName(trimmedPath);
        string pathHash = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(trimmedPath)))
           .Replace("-", string.Empty).ToLower();
        string indexName = folderName + @"_" + pathHash;
        return RootFolder + @"\" + indexName;
    }

    public void Refresh()
    {
        // Takes the same lock the scanner holds while reading all indexed paths, so the reader is
        // never swapped in the middle of that read.
        lock (commitLock)
        {
            if (IndexWriter != null)
            {
                // apply any previous changes to the index
                IndexWriter.Commit();
                // optimize the index
                IndexWriter.ForceMerge(1);

                // renew the index reader and the index searcher
                Reader.Dispose();
                // A reader only sees commits made before it opened, so it is reopened after each
                // commit for searches to see new and deleted documents.
                Reader = DirectoryReader.Open(directory);
                Searcher.IndexReader.Dispose();
                Searcher = new IndexSearcher(DirectoryReader.Open(directory));
            }
        }
    }

    public void ClearIndex()
    {
        if (IndexWriter != null)
        {
            Tracer.LogInfo("TrunkKB is called.");
            // Every document is removed, but the reader and searcher stay on the old snapshot
            // until Refresh runs.
            IndexWriter.DeleteAll();
            IndexWriter.Commit();
            IndexWriter.ForceMerge(1);
        }
    }

    /// <summary>
    /// Check whether an index for the specified sSourcePath exists.
    /// </summary>
    public static bool IndexExists(string sSourcePath)
    {
        string indexPath = CalcIndexPath(sSourcePath);
        return DirectoryReader.IndexExists(FSDirectory.Open(indexPath));
    }

    /// <summary>
    /// Check if a document is already in the list.
    /// </summary>
    public static bool TryFindIndexedFile(string sSourcePath, string sMessageID, out string sSignature)
    {
        sSignature = null;
        string indexPath = CalcIndexPath(sSourcePath);

        // Opens its own searcher on the stored path, so it works without an open EmailIndex; only
        // the first hit's signature is returned.
        IndexSearcher indexSearcher = new IndexSearcher(DirectoryReader.Open(FSDirectory.Open(indexPath)));
        Term messageTerm = new Term(DocumentKeys.MESSAGE_ID, sMessageID);
        TermQuery messageQuery = new TermQuery(messageTerm);

        TopDocs hits = indexSearcher.Search(messageQuery, 1);
        int hitCount = hits.TotalHits;
        if (hitCount > 0)
        {
            Document document = indexSearcher.Doc(hits.ScoreDocs[0].Doc);
            sSignature = document.Get(DocumentKeys.SIGNATURE);
        }
        indexSearcher.IndexReader.Dispose();
        return hitCount > 0;
    }

    public void RemoveFiles(ClonableStringList lstFilesToDelete)
    {
        BooleanQuery[] aQueries = new BooleanQuery[lstFilesToDelete.Count];

        // Create the delete list
        for (int i = 0; i < lstFilesToDelete.Count; ++i)
        {
            // The SIGNATURE term holds the bare file name, so the folder is matched too: a mail of
            // the same name in another subfolder stays.
            var fileName = Path.GetFileName(lstFilesToDelete[i]);
            aQueries[i] = new BooleanQuery();
            aQueries[i].Add(new TermQuery(new Term(DocumentKeys.SIGNATURE, fileName)), Occur.MUST);
            aQueries[i].Add(new TermQuery(new Term(Keywords.sFilePath, Path.GetDirectoryName(lstFilesToDelete[i]))), Occur.MUST);
        }

        // remove it from the index
        IndexWriter.DeleteDocuments(aQueries);
        // Refresh commits the deletions and reopens the reader, so the removed files stop showing
        // up in searches.
        Refresh();
    }

    public override string ToString()
    {
        return "KB Version: " + GetIndexId() + " - " + IndexPath + " - ";
    }
}
