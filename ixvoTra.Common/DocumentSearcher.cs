/*
 * Reads a Lucene email index through an EmailIndex owner, using the owner's Reader, Searcher,
 * Location and ExceptionHandler. Results come either from a walk over every live document number
 * or from a BooleanQuery built from a free-text filter plus field constraints. Each matching
 * document is flattened into a StrStrDic by GetFields and added to a SearchResult with a score.
 * Configuration.LocalInstance.bSearchSubfolders decides which documents are kept. When it is off,
 * only documents whose stored folder equals the owner's Location are added. When it is on,
 * documents whose path is already in the result are skipped.
 */
using System;
using System.Threading;
using System.IO;

using ixvoTra.Common;
using LORRIRIA;

using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Index;
using Lucene.Net.Util;


/// <summary>
/// Keeps no state besides the owner, so every method reads the owner's reader, searcher and
/// location at the moment it runs.
/// </summary>
internal sealed class DocumentSearcher
{
    // fields
    private EmailIndex _owner;

    // constructor
    public DocumentSearcher(EmailIndex owner) { _owner = owner; }

    /// <summary>
    /// retrieve all file entries stored in the search index
    /// </summary>
    /// <param name="paths">file paths</param>
    /// <param name="dates">file dates</param>
    public void GetAllFilePaths(out ClonableStringList paths, out ClonableStringList dates)
    {
        // The two lists are parallel: entry i of dates belongs to the file at entry i of paths,
        // and an empty index yields two empty lists.
        paths = new ClonableStringList();
        dates = new ClonableStringList();

        // Document numbers run 0..MaxDoc-1; the slots of deleted documents in that range are
        // skipped (the live docs are null while the index has no deletions).
        IBits liveDocs = MultiFields.GetLiveDocs(_owner.Reader);
        int iNumDoc = _owner.Reader.MaxDoc;
        for (int i = 0; i < iNumDoc; i++)
        {
            if (liveDocs != null && !liveDocs.Get(i)) continue;
            Document doc = _owner.Searcher.Doc(i);
            // A document missing either stored field makes Path.Combine throw on the null, and
            // this method has no catch, so the exception reaches the caller.
            string path = System.IO.Path.Combine(doc.Get(Keywords.sFilePath), doc.Get(Keywords.sFileName));
            paths.Add(path);
            dates.Add(doc.Get(Keywords.sFileDate));
        }
    }

    /// <summary>
    /// adds the indexed documents of the current location to the result
    /// </summary>
    /// <param name="result">search result</param>
    public void AddMatchingFolderResults(SearchResult result)
    {
        try
        {
            // Used only in subfolder mode, to leave out documents whose full path the result
            // already holds.
            ClonableStringList filePaths = result.GetFilePaths();
            IBits liveDocs = MultiFields.GetLiveDocs(_owner.Reader);
            int iNumDoc = _owner.Reader.MaxDoc;
            for (int i = 0; i < iNumDoc; i ++)
            {
                if (liveDocs != null && !liveDocs.Get(i)) continue;
                // Tells the host that an abort inside this region may affect other tasks; it pairs
                // with EndCriticalRegion below for each document.
                System.Threading.Thread.BeginCriticalRegion();
                
                Document doc = _owner.Searcher.Doc(i);
                StrStrDic dataFields;
                GetFields(doc, out dataFields);
                // The folder test here is case-sensitive: a Location of C:\Mail keeps documents
                // stored under C:\Mail but not C:\Mail\Sub or c:\mail. Scores are 0.0f because
                // nothing is ranked.
                if (!Configuration.LocalInstance.bSearchSubfolders)
                {
                    if (dataFields.ContainsKey(Keywords.sFilePath) && dataFields[Keywords.sFilePath] == _owner.Location)
                        result.Add(dataFields, 0.0f);
                }
                else
                {
                    // In subfolder mode every live document not already in the result is added,
                    // whatever its folder.
                    if (!filePaths.Contains(Path.Combine(dataFields[Keywords.sFilePath], dataFields[Keywords.sFileName])))
                        result.Add(dataFields, 0.0f);
                }
                System.Threading.Thread.EndCriticalRegion();
            }
        }
        catch (ThreadAbortException)
        { /* void */ }
        catch (Exception ex)
        {
            // Any other exception ends the walk; documents added before it stay in the result.
            if (_owner.ExceptionHandler != null)
                _owner.ExceptionHandler(ex);
        }
    }

    /// <summary>
    /// handles the searching for relevant results
    /// </summary>
    /// <param name="sFilter">raw search string entered by user</param>
    /// <param name="dataFields">boolean dictionary controlling the query logic</param>
    /// <param name="result">search result</param>
    public void SearchWithFilters(string sFilter, StrStrDic dataFields, SearchResult result)
    {
        try
        {
            // MaxClauseCount is a static setting shared by all BooleanQuery instances in the
            // process; it is raised so that long filters with many clauses do not throw.
            BooleanQuery.MaxClauseCount = 268435455;
            BooleanQuery mainQuery = new BooleanQuery();
            // With no field constraints, only the free-text filter below restricts the search.
            if (dataFields != null && dataFields.Count > 0)
            {
                ClonableStringList dataKeys = new ClonableStringList();
                foreach (string key in dataFields.Keys)
                    dataKeys.Add(key);
                #region build date query
                if (dataKeys.Contains(Keywords.sFileDate))
                {
                    // The date value must hold two space-separated bounds, as in "A B", and both
                    // are inclusive. The range compares strings, so the order follows the stored
                    // text. A value with fewer than two tokens throws IndexOutOfRangeException,
                    // which the outer catch hands to the exception handler, and no search runs.
                    string[] temp = dataFields[Keywords.sFileDate].Split(Keywords.sSpace.ToCharArray());
                    Lucene.Net.Search.TermRangeQuery dateQuery = 
                        Lucene.Net.Search.TermRangeQuery.NewStringRange(Keywords.sFileDate, temp[0], temp[1], true, true);
                    mainQuery.Add(dateQuery, Occur.MUST);
                }
                #endregion
                #region build other query
                if (dataKeys.Contains(Keywords.sFromName))
                {
                    // Each comma-separated name becomes its own MUST clause, so "ann,bob" requires
                    // both names. Spaces next to commas stay part of the token.
                    string[] temp = dataFields[Keywords.sFromName].Split(Keywords.sComma.ToCharArray());
                    foreach (string fromName in temp)
                    {
                        Query fromNameQuery = CreateQuery(Keywords.sFromName, fromName);
                        mainQuery.Add(fromNameQuery, Occur.MUST);
                    }
                }
                if (dataKeys.Contains(Keywords.sToName))
                {
                    string[] temp = dataFields[Keywords.sToName].Split(Keywords.sComma.ToCharArray());
                    foreach (string toName in temp)
                    {
                        Query toNameQuery = CreateQuery(Keywords.sToName, toName);
                        mainQuery.Add(toNameQuery, Occur.MUST);
                    }
                }
                if (dataKeys.Contains(Keywords.sSubject))
                {
                    string[] temp = dataFields[Keywords.sSubject].Split(Keywords.sComma.ToCharArray());
                    foreach (string subject in temp)
                    {
                        Query subjectQuery = CreateQuery(Keywords.sSubject, subject);
                        mainQuery.Add(subjectQuery, Occur.MUST);
                    }
                }
                // Unlike the other fields, the category value is not split on commas, so the whole
                // string forms one clause.
                if (dataKeys.Contains(Keywords.sCategory))
                {
                    string temp = dataFields[Keywords.sCategory];
                    Query catQuery = CreateQuery(Keywords.sCategory, temp);
                    mainQuery.Add(catQuery, Occur.MUST);
                }
                if (dataKeys.Contains(Keywords.sAttachmentName))
                {
                    string[] temp = dataFields[Keywords.sAttachmentName].Split(Keywords.sComma.ToCharArray());
                    foreach (string attrName in temp)
                    {
                        Query attrNameQuery = CreateQuery(Keywords.sAttachmentName, attrName);
                        mainQuery.Add(attrNameQuery, Occur.MUST);
                    }
                }
                #endregion
            }
            #region set up local queries

            // Six per-field groups; every filter word adds one SHOULD clause to each group, so a
            // word matches if it hits any of these fields.
            BooleanQuery boolQueryFromName = new BooleanQuery();
            BooleanQuery boolQueryToName = new BooleanQuery();
            BooleanQuery boolQueryAttrName = new BooleanQuery();
            BooleanQuery boolQueryAttrIndex = new BooleanQuery();
            BooleanQuery boolQuerySubject = new BooleanQuery();
            BooleanQuery boolQueryCategory = new BooleanQuery();
            bool bContainsWildcards = false;
            string sWildFilter = null;
            // With an empty filter, no local query is added and only the field constraints apply.
            if (!string.IsNullOrEmpty(sFilter))
            {
                BooleanQuery localQuery = new BooleanQuery();
                string[] splitFilter = sFilter.Split(Keywords.sSpace.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (splitFilter.Length > 0 && sFilter.Length > 0)
                {
                    foreach (string f in splitFilter)
                    {
                        string lowerCaseQueryStr = f.ToLower();
                        // Only the first token that counts as a wildcard is kept in sWildFilter;
                        // once the flag is set, later tokens are not checked.
                        if (!bContainsWildcards)
                        {
                            // A token counts only when the whole lowercased token equals one of
                            // the four wildcard keywords.
                            bContainsWildcards =
                                (lowerCaseQueryStr == Keywords.sWildcardQuestionMarks) || 
                                (lowerCaseQueryStr == Keywords.sWildcardAsterisk) ||
                                (lowerCaseQueryStr == Keywords.sWildcardAltQuestionMark) ||
                                (lowerCaseQueryStr == Keywords.sWildcardAltAsterisk);

                            if (bContainsWildcards)
                                sWildFilter = lowerCaseQueryStr;
                        }
                        // Tokens longer than one character become WildcardQuery terms. FromName
                        // and ToName get sWildcard on both sides, a match anywhere in the text,
                        // while the other fields get it only after the token, a prefix match.
                        bool bFilterLettersOnly = lowerCaseQueryStr.Length != 1;
                        if (bFilterLettersOnly)
                        {
                            boolQueryFromName.Add(new WildcardQuery(new Term(Keywords.sFromName, Keywords.sWildcard + lowerCaseQueryStr + Keywords.sWildcard)), Occur.SHOULD);
                            boolQueryAttrName.Add(new WildcardQuery(new Term(Keywords.sAttachmentName, lowerCaseQueryStr + Keywords.sWildcard)), Occur.SHOULD);
                            boolQueryToName.Add(new WildcardQuery(new Term(Keywords.sToName, Keywords.sWildcard + lowerCaseQueryStr + Keywords.sWildcard)), Occur.SHOULD);
                            boolQuerySubject.Add(new WildcardQuery(new Term(Keywords.sSubject, lowerCaseQueryStr + Keywords.sWildcard)), Occur.SHOULD);
                            boolQueryAttrIndex.Add(new WildcardQuery(new Term(Keywords.sAttachmentIndex, lowerCaseQueryStr + Keywords.sWildcard)), Occur.SHOULD);
                            boolQueryCategory.Add(new WildcardQuery(new Term(Keywords.sCategory, lowerCaseQueryStr + Keywords.sWildcard)), Occur.SHOULD);
                        }
                        else
                        {
                            // A one-character token uses TermQuery, which does not expand
                            // wildcards: it matches only an indexed term equal to the token
                            // followed by the sWildcard text.
                            TermQuery fromNameQry = new TermQuery(new Term(Keywords.sFromName, lowerCaseQueryStr + Keywords.sWildcard));
                            TermQuery attrNameQry = new TermQuery(new Term(Keywords.sAttachmentName, lowerCaseQueryStr + Keywords.sWildcard));
                            TermQuery toNameQry = new TermQuery(new Term(Keywords.sToName, lowerCaseQueryStr + Keywords.sWildcard));
                            TermQuery subjectQry = new TermQuery(new Term(Keywords.sSubject, lowerCaseQueryStr + Keywords.sWildcard));
                            TermQuery attrIndexQry = new TermQuery(new Term(Keywords.sAttachmentIndex, lowerCaseQueryStr + Keywords.sWildcard));
                            TermQuery categoryQry = new TermQuery(new Term(Keywords.sCategory, lowerCaseQueryStr + Keywords.sWildcard));
                            boolQueryFromName.Add(fromNameQry, Occur.SHOULD);
                            boolQueryAttrName.Add(attrNameQry, Occur.SHOULD);
                            boolQueryToName.Add(toNameQry, Occur.SHOULD);
                            boolQuerySubject.Add(subjectQry, Occur.SHOULD);
                            boolQueryAttrIndex.Add(attrIndexQry, Occur.SHOULD);
                            boolQueryCategory.Add(categoryQry, Occur.SHOULD);
                        }
                    }
                }

                // A BooleanQuery holding only SHOULD clauses needs at least one to match. Adding
                // it as MUST therefore requires a document to match some filter word in some
                // field, on top of every field constraint.
                localQuery.Add(boolQueryFromName, Occur.SHOULD);
                localQuery.Add(boolQueryAttrName, Occur.SHOULD);
                localQuery.Add(boolQueryToName, Occur.SHOULD);
                localQuery.Add(boolQuerySubject, Occur.SHOULD);
                localQuery.Add(boolQueryAttrIndex, Occur.SHOULD);
                localQuery.Add(boolQueryCategory, Occur.SHOULD);
                mainQuery.Add(localQuery, Occur.MUST);
            }
            #endregion
            // Asks for as many hits as there are document slots so that every match comes back.
            // The Math.Max keeps n at least 1 for an empty index, where MaxDoc is 0.
            TopDocs hits = _owner.Searcher.Search(mainQuery, Math.Max(1, _owner.Searcher.IndexReader.MaxDoc));
            ClonableStringList resultFilePaths = result.GetFilePaths();
            // Scores are divided by the top score, but never by less than 1. With MaxScore 4, a
            // hit scoring 2 gets 0.5; with MaxScore 0.6 the divisor is 1, so that hit keeps 0.6.
            for (int i = 0; i < hits.ScoreDocs.Length; i++)
            {
                System.Threading.Thread.BeginCriticalRegion();
                StrStrDic temp;
                GetFields(_owner.Searcher.Doc(hits.ScoreDocs[i].Doc), out temp);
                if (!Configuration.LocalInstance.bSearchSubfolders)
                {
                    // Here the folder test ignores case, unlike AddMatchingFolderResults.
                    if (temp.ContainsKey(Keywords.sFilePath) && temp[Keywords.sFilePath].ToLower() == _owner.Location.ToLower())
                        result.Add(temp, hits.ScoreDocs[i].Score / Math.Max(1.0f, hits.MaxScore));
                } else {
                    if (!resultFilePaths.Contains(Path.Combine(temp[Keywords.sFilePath], temp[Keywords.sFileName])))
                        result.Add(temp, hits.ScoreDocs[i].Score / Math.Max(1.0f, hits.MaxScore));
                }
                System.Threading.Thread.EndCriticalRegion();
            }
            // A wildcard token adds a second, linear pass over all live documents. It keeps those
            // whose file name contains the wildcard token's text, ignoring case, with a fixed
            // score of 1.0f.
            if (bContainsWildcards)
            {
                // One critical region spans the whole scan rather than each document.
                System.Threading.Thread.BeginCriticalRegion();
                IBits liveDocs = MultiFields.GetLiveDocs(_owner.Reader);
                int iNumDocs = _owner.Reader.MaxDoc;
                for (int i = 0; i < iNumDocs; i++)
                {
                    if (liveDocs != null && !liveDocs.Get(i)) continue;
                    // Here the document is loaded through the reader, while the other loops go
                    // through the searcher.
                    Document doc = _owner.Reader.Document(i);
                    string sFilename = doc.Get(Keywords.sFileName);
                    if (!string.IsNullOrEmpty(sFilename) && sFilename.ToLower().Contains(sWildFilter.ToLower()))
                    {
                        StrStrDic temp;
                        GetFields(doc, out temp);
                        if (!Configuration.LocalInstance.bSearchSubfolders)
                        {
                            if (temp.ContainsKey(Keywords.sFilePath) && temp[Keywords.sFilePath].ToLower() == _owner.Location.ToLower())
                                result.Add(temp, 1.0f);
                        }
                        else
                        {
                            if (!resultFilePaths.Contains(Path.Combine(temp[Keywords.sFilePath], temp[Keywords.sFileName])))
                                result.Add(temp, 1.0f);
                        }
                    }
                } 
                System.Threading.Thread.EndCriticalRegion();
            }
        }
        catch (ThreadAbortException)
        { /* void */  }
        catch (Exception ex) { if (_owner.ExceptionHandler != null) _owner.ExceptionHandler(ex); }
    }

    /// <summary>
    /// search for relevant data field for a single file
    /// </summary>
    /// <param name="sFilePath">path to file in question</param>
    /// <param name="outDataFields">out dictionary containing all the relevant data</param>
    public void FindDocumentByPath(string sFilePath, out StrStrDic outDataFields)
    {
        try
        {
            // The file name and its folder are looked up, so files with the same name in different
            // folders are told apart.
            string sFilename = System.IO.Path.GetFileName(sFilePath);
            // Both terms must match exactly and with case. The folder is GetDirectoryName's
            // output, so it must equal the stored folder text character for character.
            BooleanQuery qry = new BooleanQuery();
            qry.Add(new TermQuery(new Term(Keywords.sFileName, sFilename)), Occur.MUST);
            qry.Add(new TermQuery(new Term(Keywords.sFilePath, System.IO.Path.GetDirectoryName(sFilePath))), Occur.MUST);
            // Only the top hit is read. TotalHits still counts every match, so any further
            // documents with the same name and folder are ignored.
            TopDocs hits = _owner.Searcher.Search(qry, 1);
            int iResLength = hits.TotalHits;
            if (iResLength > 0)
                GetFields(_owner.Searcher.Doc(hits.ScoreDocs[0].Doc), out outDataFields);
            else
                outDataFields = null;
        }
        catch (Exception ex)
        { 
            if (_owner.ExceptionHandler != null) 
                _owner.ExceptionHandler(ex); 
            // On failure the caller gets null, the same value as for a file that is not found.
            outDataFields = null; 
        }
    }

    /// <summary>
    /// compiles all requested fields into a dictionary
    /// </summary>
    /// <param name="doc">document to retrieve field data from</param>
    /// <param name="outDataFields">output dictionary containing the relevant data</param>
    private static void GetFields(Document doc, out StrStrDic outDataFields)
    {
        // Always adds these twelve keys, with a null value for any field the document does not
        // store. Category is not among them, so result entries carry no category.
        outDataFields = new StrStrDic();
        outDataFields.Add(Keywords.sFilePath, doc.Get(Keywords.sFilePath));
        outDataFields.Add(Keywords.sFileDate, doc.Get(Keywords.sFileDate));
        outDataFields.Add(Keywords.sFileSize, doc.Get(Keywords.sFileSize));
        outDataFields.Add(Keywords.sFromEmail, doc.Get(Keywords.sFromEmail));
        outDataFields.Add(Keywords.sToEmail, doc.Get(Keywords.sToEmail));
        outDataFields.Add(Keywords.sToName, doc.Get(Keywords.sToName));
        outDataFields.Add(Keywords.sSubject, doc.Get(Keywords.sSubject));
        outDataFields.Add(Keywords.sFileName, doc.Get(Keywords.sFileName));
        outDataFields.Add(Keywords.sFromName, doc.Get(Keywords.sFromName));
        outDataFields.Add(Keywords.sAttachmentName, doc.Get(Keywords.sAttachmentName));
        outDataFields.Add(Keywords.sAttachmentIndex, doc.Get(Keywords.sAttachmentIndex));
        outDataFields.Add(Keywords.sTimeInMilliseconds, doc.Get(Keywords.sTimeInMilliseconds));
    }

    /// <summary>
    /// build a query object based on the provided inputs
    /// </summary>
    /// <param name="sField">field name</param>
    /// <param name="text">field text</param>
    /// <returns>query object</returns>
    private Query CreateQuery(string sField, string text)
    {
        // MatchAllDocsQuery gives every document the same score, and the TermContainsFilter
        // decides which documents pass. These clauses therefore narrow the hits without ranking
        // any document above another.
        return new FilteredQuery(new MatchAllDocsQuery(),
                                new TermContainsFilter(
                                new Term(sField, text)));
    }
}
