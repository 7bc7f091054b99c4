/*
 * Drives one shared EMailIndexMaster through its callbacks and checks what it indexes and finds in
 * folders of .msg files. Master() wires the result, progress and search callbacks once into static
 * lists guarded by oLock and into the evSearch event. Scan starts an asynchronous SyncScan and
 * polls those lists until this scan's clean report has arrived, and also its sync report when
 * files came in. Search clears the results, starts a search or a listing, and waits for the
 * completion signal. Each wait counts only the entries added after the call, because the lists
 * keep growing across tests. The "Index" collection runs these tests one after another, and its
 * fixture destroys the master at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ixvoTra.Common;
using LORRIRIA;
using Xunit;

namespace ixvoTra.Tests
{
    // Indexes and searches .msg files through EMailIndexMaster the way frmIndex drives it.
    [Collection("Index")]
    public class LorririaTests
    {
        /// <summary>
        /// Guards all four lists: the callbacks add to them on the index's threads, and WaitFor
        /// reads them under the same lock.
        /// </summary>
        static readonly object oLock = new object();
        static readonly List<string> lsSynced = new List<string>();
        static readonly List<EMailScanStatistics> lsCleaned = new List<EMailScanStatistics>();
        static readonly List<string> lsErrors = new List<string>();
        static readonly List<SearchResult> lsResults = new List<SearchResult>();
        /// <summary>
        /// Set by SearchCompleteCallback; Search resets it before starting, so a signal left by an
        /// earlier search cannot end the wait.
        /// </summary>
        static readonly AutoResetEvent evSearch = new AutoResetEvent(false);
        /// <summary>
        /// Created on the first Master() call and reused afterwards, so the callbacks are signed
        /// only once.
        /// </summary>
        static EMailIndexMaster im;
        // Run once by the next scan's progress report, on the scan's own thread.
        static Action acOnScan;

        /// <summary>
        /// Writes a real .msg file with one fixed recipient. Because the body repeats the subject,
        /// a text search for a subject word finds the mail.
        /// </summary>
        internal static void WriteMsg(string sPath, string sFromName, string sFromAddr, string sSubject, DateTime dtSent)
        {
            using (MsgKit.Email e = new MsgKit.Email(new MsgKit.Sender(sFromAddr, sFromName), sSubject, false))
            {
                e.Recipients.AddTo("carl@example.org", "Carl");
                e.BodyText = "Body of " + sSubject;
                e.SentOn = dtSent;
                e.ReceivedOn = dtSent;
                e.Save(sPath);
            }
        }

        static EMailIndexMaster Master()
        {
            if (im == null)
            {
                // Exceptions handed to ExProc land in lsErrors next to the Error-stage reports,
                // and Scan's failure message prints them.
                EMailIndexMaster.ExProc = delegate (Exception ex) { lock (oLock) lsErrors.Add(ex.ToString()); };
                im = EMailIndexMaster.Instance;
                im.SignResultCallback(new EMailResultCallback(delegate (object sRet, LorririaStages msStage)
                {
                    // as frmIndex.OnSearchStatus
                    lock (oLock)
                    {
                        // Commit runs inside the callback before the id is recorded, so a Scan
                        // that waits on lsSynced sees the index after the commit.
                        if (msStage == LorririaStages.Sync) { im.Commit((string)sRet); lsSynced.Add((string)sRet); }
                        if (msStage == LorririaStages.Clean)
                        {
                            // The statistics' missed files are removed from the index before
                            // lsCleaned records them, so a later Search no longer lists them.
                            EMailScanStatistics st = (EMailScanStatistics)sRet;
                            im.RemoveMissedFiles(st.sIndexId, st.cslMissedFiles);
                            lsCleaned.Add(st);
                        }
                        // Error reports carry a string, for example the path of a missing folder
                        // (see MissingFolderReportsItsErrorStage).
                        if (msStage == LorririaStages.Error) lsErrors.Add((string)sRet);
                    }
                }));
                im.SignProgressCallback(delegate (int iCurrent, int iTotal, object oInfo, LorririaStages kind)
                {
                    // Interlocked.Exchange takes acOnScan and clears it in one step, so the hook
                    // runs on the first Scan-stage report only, however many follow.
                    Action ac = kind == LorririaStages.Scan ? Interlocked.Exchange(ref acOnScan, null) : null;
                    if (ac != null) ac();
                });
                im.SearchResultsCallback += delegate (SearchResult r) { lock (oLock) lsResults.Add(r); };
                im.SearchCompleteCallback += delegate () { evSearch.Set(); };
            }
            return im;
        }

        /// <summary>
        /// Polls up to 600 times at 100 ms intervals, about 60 seconds in all, and returns false on
        /// timeout. The predicate runs under oLock so the lists are read consistently.
        /// </summary>
        static bool WaitFor(Func<bool> f)
        {
            for (int i = 0; i < 600; i++)
            {
                lock (oLock) if (f()) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        static EMailScanStatistics Scan(string sIndexId)
        {
            int iCleaned, iSynced;
            // The counts are taken before SyncScan, so lsCleaned[iCleaned] is this scan's report
            // and not an earlier one.
            lock (oLock) { iCleaned = lsCleaned.Count; iSynced = lsSynced.Count; }
            Master().SyncScan(sIndexId, false);
            Assert.True(WaitFor(() => lsCleaned.Count > iCleaned), "scan ended " + string.Join("\n", lsErrors));
            EMailScanStatistics st;
            lock (oLock) st = lsCleaned[iCleaned];
            // A sync report is awaited only when files came in. Deleting alpha makes a scan with 0
            // incoming and 1 missed, which skips this wait.
            if (st.iFilesIncoming > 0) Assert.True(WaitFor(() => lsSynced.Count > iSynced), "index updated");
            return st;
        }

        static string Search(string sIndexId, string sText, StrStrDic ssdFilter)
        {
            lock (oLock) lsResults.Clear();
            evSearch.Reset();
            // A null text lists every indexed item; an empty text with a filter searches by the
            // filter alone.
            if (sText == null) Master().ListAllIndexedItems(sIndexId);
            else Master().Search(sIndexId, sText, ssdFilter);
            Assert.True(evSearch.WaitOne(30000), "search completed");
            Thread.Sleep(100);
            lock (oLock) return Names(lsResults);
        }

        static string Names(IEnumerable<SearchResult> results)
        {
            // Flattens the documents of every result, takes their "Save" field, sorts and joins
            // them, so the order the index returns doesn't matter. No documents gives "".
            return string.Join(",", results.SelectMany(r => r.lsDocuments).Select(d => d.ssdDocumentFields["Save"]).OrderBy(s => s));
        }

        [Fact]
        public void IndexesFindsAndFollowsChanges()
        {
            string sMails = Path.Combine(Path.GetTempPath(), "lorriria_mails");
            Directory.CreateDirectory(Path.Combine(sMails, "Sub"));
            WriteMsg(Path.Combine(sMails, "alpha.msg"), "Anna Berg", "anna@example.org", "Quarterly budget review", new DateTime(2019, 3, 10, 9, 0, 0));
            WriteMsg(Path.Combine(sMails, "beta.msg"), "Bruno Diaz", "bruno@example.org", "Holiday plans", new DateTime(2020, 6, 15, 14, 30, 0));
            WriteMsg(Path.Combine(sMails, "Sub", "gamma.msg"), "Cecile Ott", "cecile@example.org", "Server migration", new DateTime(2021, 11, 20, 18, 45, 0));
            // Not a mail: the count of 3 below shows it is left out.
            File.WriteAllText(Path.Combine(sMails, "notes.txt"), "not a mail");
            Configuration.LocalInstance.Locations.Add(new LocationInfo() { sPath = sMails, bSearchEnabeled = true });

            string sIndexId = Master().AttachIndex(sMails);
            Assert.Equal(3, Scan(sIndexId).iFilesIncoming);
            Assert.Equal("alpha.msg,beta.msg,gamma.msg", Search(sIndexId, null, null));
            Assert.Equal("gamma.msg", Search(sIndexId, "migration", null));
            Assert.Equal("beta.msg", Search(sIndexId, "bruno", null));
            // The filter value is part of the sender's address, and only gamma's sender matches
            // it.
            Assert.Equal("gamma.msg", Search(sIndexId, "", new StrStrDic() { { Keywords.sFromName, "cecile@example" } }));
            // Two packed dates joined by Keywords.sSpace form a range from 2020-01-01 to
            // DateTime.MaxValue. Beta (2020-06-15) and gamma (2021-11-20) fall inside it; alpha
            // (2019-03-10) does not.
            string sRange = EMailData.PackDate(new DateTime(2020, 1, 1)) + Keywords.sSpace + EMailData.PackDate(DateTime.MaxValue);
            Assert.Equal("beta.msg,gamma.msg", Search(sIndexId, "", new StrStrDic() { { Keywords.sFileDate, sRange } }));

            WriteMsg(Path.Combine(sMails, "Sub", "delta.msg"), "Dora Fox", "dora@example.org", "Contract renewal", new DateTime(2022, 2, 2));
            File.Delete(Path.Combine(sMails, "alpha.msg"));
            // The rescan meets delta as the one incoming file and alpha as the one missed file.
            // Alpha was the only "budget" mail, so that search then finds nothing.
            EMailScanStatistics st = Scan(sIndexId);
            Assert.Equal(1, st.iFilesIncoming);
            Assert.Equal(1, st.iFilesMissed);
            Assert.Equal("beta.msg,delta.msg,gamma.msg", Search(sIndexId, null, null));
            Assert.Equal("", Search(sIndexId, "budget", null));
        }

        // Mails of the same name in two subfolders are told apart: the data looked up by a full
        // path is that file's, and a mail removed from one subfolder leaves the index entry of its
        // namesake in the other.
        [Fact]
        public void MailsOfTheSameNameInTwoFoldersAreToldApart()
        {
            string sMails = FilingTests.NewFolder("lorriria_namesakes");
            Directory.CreateDirectory(Path.Combine(sMails, "Inbox"));
            Directory.CreateDirectory(Path.Combine(sMails, "Sent"));
            WriteMsg(Path.Combine(sMails, "Inbox", "RE budget.msg"), "Anna Berg", "anna@example.org", "RE: budget", new DateTime(2019, 3, 10));
            WriteMsg(Path.Combine(sMails, "Sent", "RE budget.msg"), "Carl Ek", "carl@example.org", "RE: budget", new DateTime(2019, 3, 11));
            string sIndexId = Master().AttachIndex(sMails);
            Assert.Equal(2, Scan(sIndexId).iFilesIncoming);
            foreach (string sFolder in new[] { "Inbox", "Sent" })
            {
                StrStrDic ssdData;
                Master().GetMessageData(sIndexId, Path.Combine(sMails, sFolder, "RE budget.msg"), out ssdData);
                // The stored path field is the mail's folder, so each namesake returns its own
                // folder.
                Assert.Equal(Path.Combine(sMails, sFolder), ssdData[Keywords.sFilePath]);
            }

            File.Delete(Path.Combine(sMails, "Inbox", "RE budget.msg"));
            Assert.Equal(1, Scan(sIndexId).iFilesMissed);
            // Only the Sent copy is left after the Inbox copy is removed.
            Assert.Equal("RE budget.msg", Search(sIndexId, null, null));
        }

        // The index as a rescan leaves it between RemoveFiles and the next commit, with the slot of a
        // removed mail still in the reader: the indexed paths, the listing, a sender filter and a
        // deletion by signature skip that slot and reach the documents after it.
        [Fact]
        public void SkipsDeletedDocumentsAndReachesTheOnesAfterThem()
        {
            string sMails = FilingTests.NewFolder("lorriria_deleted");
            List<string> lsIndexErrors = new List<string>();
            // Used directly, without the master; its errors are collected and must stay empty
            // (checked below).
            EmailIndex ei = new EmailIndex(sMails, ex => lsIndexErrors.Add(ex.ToString()));
            ei.Open();
            ei.CallbackHub = new EMailCallbackHub();
            try
            {
                foreach (string s in new[] { "a", "b", "c" })
                    WriteMsg(Path.Combine(sMails, s + ".msg"), "Anna " + s, s + "@example.org", "Report " + s, new DateTime(2020, 1, 1));
                // Indexes with a no-op progress callback; Refresh makes the reader see the new
                // documents.
                ei.Indexer.IndexMails(delegate (int iCurrent, int iTotal, object oInfo, LorririaStages kind) { }, null);
                ei.Refresh();
                // the mail in the first slot goes; the ones in the slots after it stay
                string sFirst = ei.Reader.Document(0).Get(Keywords.sFileName), sMiddle = ei.Reader.Document(1).Get(Keywords.sFileName), sLast = ei.Reader.Document(2).Get(Keywords.sFileName);
                string sRest = string.Join(",", new[] { sMiddle, sLast }.OrderBy(s => s));
                File.Delete(Path.Combine(sMails, sFirst));
                ei.RemoveFiles(new ClonableStringList() { Path.Combine(sMails, sFirst) });
                // MaxDoc still counts the deleted slot, while NumDocs does not: 3 against 2.
                Assert.Equal(3, ei.Reader.MaxDoc);
                Assert.Equal(2, ei.Reader.NumDocs);

                ClonableStringList cslPaths, cslDates;
                ei.Tracker.GetAllFilePaths(out cslPaths, out cslDates);
                Assert.Equal(sRest, string.Join(",", cslPaths.Select(Path.GetFileName).OrderBy(s => s)));
                SearchResult srAll = new SearchResult(ei.GetIndexId());
                ei.Tracker.AddMatchingFolderResults(srAll);
                Assert.Equal(sRest, Names(new[] { srAll }));
                SearchResult srFrom = new SearchResult(ei.GetIndexId());
                ei.Tracker.SearchWithFilters("", new StrStrDic() { { Keywords.sFromName, "anna" } }, srFrom);
                Assert.Equal(sRest, Names(new[] { srFrom }));

                // Takes a file name, not a full path; after the Refresh only the middle mail's
                // path remains.
                ei.DeleteDocumentsFor(new ClonableStringList() { sLast });
                ei.Refresh();
                ei.Tracker.GetAllFilePaths(out cslPaths, out cslDates);
                Assert.Equal(sMiddle, string.Join(",", cslPaths.Select(Path.GetFileName)));
                Assert.Empty(lsIndexErrors);
            }
            finally
            {
                // In the finally block, so the index is closed even when an assertion fails.
                ei.Close();
            }
        }

        // A newer search on an index aborts the one still running there, and AbortSearch stops a
        // running one: only the newer search reports. The index is held, as a commit holds it, so
        // each search is still running when the next call comes.
        [Fact]
        public void NewerSearchOrAbortStopsTheRunningSearch()
        {
            string sMails = FilingTests.NewFolder("lorriria_searches");
            WriteMsg(Path.Combine(sMails, "anna.msg"), "Anna Berg", "anna@example.org", "Quarterly budget review", new DateTime(2019, 3, 10));
            WriteMsg(Path.Combine(sMails, "bruno.msg"), "Bruno Diaz", "bruno@example.org", "Holiday plans", new DateTime(2020, 6, 15));
            string sIndexId = Master().AttachIndex(sMails);
            Scan(sIndexId);
            // Reads the master's private dictionaries by field name; fRunning locks the thread
            // dictionary while reading it.
            EmailIndex ei = FilingTests.Field<Dictionary<string, EmailIndex>>(Master(), "dicIndexes")[sIndexId];
            Dictionary<string, Thread> dicThreads = FilingTests.Field<Dictionary<string, Thread>>(Master(), "dicSearchThreads");
            Func<Thread> fRunning = () => { lock (dicThreads) return dicThreads.ContainsKey(sIndexId) ? dicThreads[sIndexId] : null; };

            lock (oLock) lsResults.Clear();
            evSearch.Reset();
            // While commitLock is held each search keeps running, so the second call arrives
            // before the first has finished.
            lock (ei.commitLock)
            {
                Master().Search(sIndexId, "anna", null);
                Assert.True(WaitFor(() => fRunning() != null), "search running");
                Thread thFirst = fRunning();
                Master().Search(sIndexId, "bruno", null);
                // Passes once a thread other than thFirst is registered for the index.
                Assert.True(WaitFor(() => fRunning() != null && fRunning() != thFirst), "newer search running");
            }
            Assert.True(evSearch.WaitOne(30000), "search completed");
            // Gives any late report from the aborted search time to arrive before only bruno.msg
            // is expected.
            Thread.Sleep(500);
            lock (oLock) Assert.Equal("bruno.msg", Names(lsResults));

            lock (oLock) lsResults.Clear();
            evSearch.Reset();
            lock (ei.commitLock)
            {
                Master().Search(sIndexId, "anna", null);
                Assert.True(WaitFor(() => fRunning() != null), "search running");
                // Called while the lock is still held. Once it is released, neither a completion
                // within 2 s nor any result may follow.
                Master().AbortSearch();
            }
            Assert.False(evSearch.WaitOne(2000), "aborted search completed");
            lock (oLock) Assert.Empty(lsResults);
        }

        // The index is detached while its rescan runs; the scan still reports the missing mail it met.
        [Fact]
        public void ScanOfADetachedIndexEnds()
        {
            string sMails = FilingTests.NewFolder("lorriria_detach");
            WriteMsg(Path.Combine(sMails, "alpha.msg"), "Anna Berg", "anna@example.org", "Quarterly budget review", new DateTime(2019, 3, 10));
            string sIndexId = Master().AttachIndex(sMails);
            Scan(sIndexId);
            File.Delete(Path.Combine(sMails, "alpha.msg"));
            int iErrors;
            lock (oLock) iErrors = lsErrors.Count;

            // Runs on the scan's thread at its first Scan-stage progress, detaching the index
            // mid-scan. The scan must still report its one missed mail and add no error.
            acOnScan = delegate { Master().DetachIndex(sIndexId); };
            Assert.Equal(1, Scan(sIndexId).iFilesMissed);
            lock (oLock) Assert.Equal(iErrors, lsErrors.Count);
        }

        // A message's data reads back from the field list it is stored as.
        [Fact]
        public void MessageDataReadsBackItsFieldList()
        {
            EMailData ed = new EMailData() { sFilename = "gamma.msg", sSubject = "Server migration", lsRecipients = new List<EMailContact>(), lsAttachments = new List<string>(), dtDeliveryTime = new DateTime(2021, 11, 20, 18, 45, 0) };
            EMailData edBack = new EMailData();
            // A round trip through GetData and SetData; only the delivery time is compared.
            edBack.SetData(ed.GetData());
            Assert.Equal(ed.dtDeliveryTime, edBack.dtDeliveryTime);
        }

        [Fact]
        public void MissingFolderReportsItsErrorStage()
        {
            // This folder is not created here, yet AttachIndex still returns an id to scan.
            string sMissing = Path.Combine(Path.GetTempPath(), "no_such_location");
            int iErrors;
            lock (oLock) iErrors = lsErrors.Count;
            Master().SyncScan(Master().AttachIndex(sMissing), false);
            // The first new error must be exactly the folder's path. The count is checked first,
            // so lsErrors[iErrors] exists when it is read.
            Assert.True(WaitFor(() => lsErrors.Count > iErrors && lsErrors[iErrors] == sMissing));
        }
    }
}
