/*
 * Coordinates a set of mail indexes, each keyed by the id AttachIndex returns, behind one lazily
 * created instance. A background thread named EMailSync waits on a manual-reset event, takes the
 * next index id from syncQueue and has that index's indexer process its mail. The result callback
 * sets the event again when a stage ends, so queued indexes are handled one after another.
 * Searches and listings each run on a new thread registered per index id in dicSearchThreads, and
 * a new request for the same index aborts the one still running. Each index's commitLock
 * serializes work on its documents, oSyncLock guards the queue, and Destroy stops the loop, aborts
 * searches and detaches every index.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using ixvoTra.Common;

namespace LORRIRIA
{
    public class EMailIndexMaster
    {
        /// <summary>
        /// Exception handler passed to each EmailIndex created in AttachIndex. An index receives
        /// the value current at the time it is attached.
        /// </summary>
        public static ExceptionProcessor ExProc = null;
        private static EMailIndexMaster emim;

        private EMailIndexMaster()
        {
            dicIndexes = new Dictionary<string, EmailIndex>();
            callbackHub = new EMailCallbackHub();
            syncQueue = new Queue<string>();
            queueSignal = new EventWaitHandle(false, EventResetMode.ManualReset);
            // The loop waits with a one-second timeout, so bDone is re-checked after at most a
            // second of idle waiting even when nothing is queued.
            continuousIndexing = new Thread(new ThreadStart(delegate()
            {
                // A ThreadAbortException, such as the one from the finalizer's Abort, ends the
                // loop quietly.
                try
                {
 
                    do
                    {
                        bool bSignaled = queueSignal.WaitOne(1000);
                        if (bSignaled)
                        {
                            // PopSyncQueue resets the event before dequeuing, so the next id is
                            // taken only after a result stage below, or a new push, sets it again.
                            string sKey = PopSyncQueue();
                            // An empty key, or one detached since it was queued, is skipped, and a
                            // closed index is not opened here but skipped the same way. The event
                            // is then set again only if more ids are waiting; otherwise the loop
                            // idles until the next push.
                            if ((!string.IsNullOrEmpty(sKey)) && (dicIndexes.ContainsKey(sKey)))
                            {
                                EmailIndex index = dicIndexes[sKey];
                                if (index.IsOpen())
                                {
                                    // Progress goes to the hub that SyncScan placed on the index.
                                    // Results go through the master's hub from the delegate below,
                                    // which also decides when the loop may move on.
                                    index.Indexer.IndexMails(new EMailProgressCallback(index.CallbackHub.RaiseProgress), new EMailResultCallback(delegate(object sender, LorririaStages Stage)
                                    {
                                        switch (Stage)
                                        {
                                            // Here sender is an index id. The event is set whether
                                            // or not the id is still attached, so the queue keeps
                                            // moving.
                                            case LorririaStages.UpdatingIndex:
                                                {
                                                    string sId = (string)sender;
                                                    if ((string.IsNullOrEmpty(sId) == false) && (dicIndexes.ContainsKey(sId)))
                                                    {
                                                        EmailIndex locID = dicIndexes[sId];
                                                        callbackHub.RaiseResult(locID.GetIndexId(), Stage);
                                                    }
                                                    queueSignal.Set();
                                                    break;
                                                }
                                            // Here sender is also used as an index key, but the
                                            // index's Location rather than its id is reported.
                                            case LorririaStages.LocationInaccessible:
                                                {
                                                    string sFolder = (string)sender;
                                                    if ((string.IsNullOrEmpty(sFolder) == false) && (dicIndexes.ContainsKey(sFolder)))
                                                    {
                                                        EmailIndex locFolder = dicIndexes[sFolder];
                                                        callbackHub.RaiseResult(locFolder.Location, Stage);
                                                    }
                                                    queueSignal.Set();
                                                    break;
                                                }
                                            // Here sender is the scan statistics. RemoveFiles is
                                            // called for missed files before the result is raised
                                            // to subscribers.
                                            case LorririaStages.Synchronization:
                                                {
                                                    EMailScanStatistics emscan = (EMailScanStatistics)sender;
                                                    // The indexer gives this id; an index detached
                                                    // mid-scan is no longer listed and has nothing to
                                                    // remove.
                                                    EmailIndex loc = dicIndexes.ContainsKey(emscan.sIndexId) ? dicIndexes[emscan.sIndexId] : null;
                                                    if (emscan.iFilesMissed > 0 && loc != null)
                                                    {
                                                        loc.RemoveFiles(emscan.cslMissedFiles);
                                                    }
                                                    callbackHub.RaiseResult(sender, Stage);
                                                    // The loop is released only when no files remain
                                                    // incoming. While iFilesIncoming is above zero it
                                                    // keeps waiting, re-checking bDone each second, and
                                                    // the next queued id waits too.
                                                    if (emscan.iFilesIncoming == 0)
                                                    {
                                                        queueSignal.Set();
                                                    }
                                                    break;
                                                }
                                        }
                                    }));                                    
                                }
                                else if (SafeSyncLeft() > 0)
                                    queueSignal.Set();
                            }
                            else if (SafeSyncLeft() > 0)
                                queueSignal.Set();
                        }

                    } while (bDone == false);
                }
                catch(ThreadAbortException)
                {
                }
            }));
            continuousIndexing.Name = "EMailSync";
            continuousIndexing.IsBackground = true;
            // Start runs inside the constructor, so the loop is live from the first Instance
            // access.
            continuousIndexing.Start();
        }

        /// <summary>
        /// Maps each index id to its EmailIndex. It is read by the sync thread and by search
        /// threads as well as by callers.
        /// </summary>
        Dictionary<string, EmailIndex> dicIndexes;
        EMailCallbackHub callbackHub;
        /// <summary>
        /// Guards syncQueue. PushFront replaces the queue object itself, so the lock has to be
        /// taken on this separate object.
        /// </summary>
        object oSyncLock = new object();
        /// <summary>
        /// Set by Destroy. It stops the sync loop and suppresses search events from threads that
        /// finish afterward.
        /// </summary>
        bool bDone;
        Queue<string> syncQueue;
        /// <summary>
        /// Manual-reset, so once set it stays set until PopSyncQueue resets it; a Set that arrives
        /// while indexing runs is not lost.
        /// </summary>
        EventWaitHandle queueSignal;
        Thread continuousIndexing;

        /// <summary>
        /// Holds one entry per index id for the search or listing thread currently running on it;
        /// access locks the dictionary itself.
        /// </summary>
        Dictionary<string, Thread> dicSearchThreads = new Dictionary<string, Thread>();

        /// <summary>
        /// Creates the instance on first access, which also starts the sync thread.
        /// </summary>
        public static EMailIndexMaster Instance
        {
            get
            {
                if (emim == null)
                    emim = new EMailIndexMaster();

                return emim;
            }
        }

        #region SearchResultsProps/..
        Action<SearchResult> SearchResultsCallback_Event;
        /// <summary>
        /// Raised on the search thread with each finished search's results. The add and remove
        /// accessors swap the delegate with CompareExchange and retry if another thread changed it
        /// between the read and the swap, so concurrent subscribers are not lost.
        /// </summary>
        public event Action<SearchResult> SearchResultsCallback
        {
            add
            {
                Action<SearchResult> snew, sold;
                do
                {
                    sold = SearchResultsCallback_Event;
                    snew = (Action<SearchResult>)Delegate.Combine(sold, value);
                } while (Interlocked.CompareExchange(ref SearchResultsCallback_Event, snew, sold) != sold);
            }
            remove
            {
                Action<SearchResult> sold, snew;
                do
                {
                    sold = SearchResultsCallback_Event;
                    snew = (Action<SearchResult>)Delegate.Remove(sold, value);
                } while (Interlocked.CompareExchange(ref SearchResultsCallback_Event, snew, sold) != sold);
            }
        }

        ThreadStart SearchCompleteCallback_Event;
        /// <summary>
        /// Raised after a search ends when no other search thread is still registered; subscription
        /// uses the same lock-free scheme as SearchResultsCallback.
        /// </summary>
        public event ThreadStart SearchCompleteCallback
        {
            add
            {
                ThreadStart old, newex;
                do
                {
                    old = SearchCompleteCallback_Event;
                    newex = (ThreadStart)Delegate.Combine(old, value);
                } while (Interlocked.CompareExchange(ref SearchCompleteCallback_Event, newex, old) != old);
            }
            remove
            {
                ThreadStart old, newex;
                do
                {
                    old = SearchCompleteCallback_Event;
                    newex = (ThreadStart)Delegate.Remove(old, value);
                } while (Interlocked.CompareExchange(ref SearchCompleteCallback_Event, newex, old) != old);
            }
        }
        #endregion

        /// <summary>
        /// Finalizer aborts the sync thread. That thread is a background thread, so the process can
        /// exit without Destroy being called.
        /// </summary>
        ~EMailIndexMaster()
        {
            continuousIndexing.Abort();
        }

        /// <summary>
        /// Order matters: bDone is set and the sync thread joined first, so no new indexing starts.
        /// Running searches are then aborted, and they raise no events because bDone is already
        /// set. Finally each index is committed, closed and removed through DetachIndex. Any
        /// exception stops the remaining steps and is discarded.
        /// </summary>
        public void Destroy()
        {
            try
            {
                bDone = true;
                // Join returns once the loop sees bDone, which takes up to the one-second wait
                // timeout plus whatever the current iteration is doing.
                continuousIndexing.Join();

                List<string> lsThreads = new List<string>(dicSearchThreads.Keys);
                lsThreads.ForEach(delegate(string s)
                {
                    dicSearchThreads[s].Abort();
                });
                dicSearchThreads.Clear();

                // A copy is iterated because DetachIndex removes entries from dicIndexes.
                foreach (EmailIndex index in new List<EmailIndex>(dicIndexes.Values))
                {
                    DetachIndex(index.GetIndexId());
                }
                dicIndexes.Clear();
            }
            catch(Exception)
            {
            }

        }

        #region Signing Callbacks
        /// <summary>
        /// Callbacks registered here are stored on the master's hub, which SyncScan assigns to each
        /// index it queues.
        /// </summary>
        public void SignProgressCallback(EMailProgressCallback Progress)
        {
            callbackHub.SetProgressCallback(Progress);
        }

        public void SignResultCallback(EMailResultCallback Result)
        {
            callbackHub.SetResultCallback(Result);
        }

        public void UnsignProgressCallback(EMailProgressCallback Progress)
        {
            callbackHub.RemoveProgressCallback(Progress);
        }

        public void UnsignResultCallback(EMailResultCallback Result)
        {
            callbackHub.RemoveResultCallback(Result);
        }
        #endregion

        #region Main
        /// <summary>
        /// Returns the id of an already attached index when the locations match, ignoring case and
        /// trailing backslashes, so "C:\Mail\" and "c:\mail" share one index. Otherwise it creates
        /// the index with ExProc, registers it under its id and opens it.
        /// </summary>
        public string AttachIndex(string sEMailLocation)
        {
            foreach(EmailIndex index in dicIndexes.Values)
            {
                if (index.Location.ToLower().TrimEnd('\\') == sEMailLocation.ToLower().TrimEnd('\\'))
                    return index.GetIndexId();
            }

            EmailIndex newIndex = new EmailIndex(sEMailLocation, ExProc);
            dicIndexes.Add(newIndex.GetIndexId(), newIndex);
            newIndex.Open();

            return newIndex.GetIndexId();
        }

        /// <summary>
        /// Commits first, then closes the index if it is open and drops it; an empty or unknown id
        /// does nothing.
        /// </summary>
        public void DetachIndex(string sIndexId)
        {
            Commit(sIndexId);
            if ((string.IsNullOrEmpty(sIndexId) == false) && (dicIndexes.ContainsKey(sIndexId)))
            {
                if (dicIndexes[sIndexId].IsOpen())
                {
                    dicIndexes[sIndexId].Close();
                }
                dicIndexes.Remove(sIndexId);
            }
        }

        /// <summary>
        /// Returns at once, while the query runs on a new thread and its results arrive through
        /// SearchResultsCallback. If the index cannot be opened, no thread starts and no event is
        /// raised.
        /// </summary>
        public void Search(string IndexId, string sQuery, StrStrDic ssdFilter)
        {
            if ((string.IsNullOrEmpty(IndexId) == false) && (dicIndexes.ContainsKey(IndexId)))
            {
                EmailIndex index = dicIndexes[IndexId];
                if (index.IsOpen() == false)
                    index.Open();

                if (index.IsOpen())
                {
                    Thread threadSearch = new Thread(new ThreadStart(delegate()
                    {
                        bool bThreadAborted = false;
                        SearchResult sRes = new SearchResult(IndexId);
                        Thread threadWasAlreadyThere;

                        try
                        {
                            threadWasAlreadyThere = null;
                            lock (dicSearchThreads)
                            {
                                if (dicSearchThreads.ContainsKey(IndexId))
                                    threadWasAlreadyThere = dicSearchThreads[IndexId];
                            }
                            if (threadWasAlreadyThere != null)
                            {
                                // ThreadState.Running is zero, so this test is true whenever the
                                // Stopped bit is clear, including for a thread that is waiting or
                                // sleeping.
                                if ((threadWasAlreadyThere.ThreadState & ThreadState.Stopped) == ThreadState.Running)
                                {
                                    threadWasAlreadyThere.Abort();
                                    // Joining lets the aborted thread's finally remove its own
                                    // entry first. Otherwise that finally could remove this
                                    // thread's entry, or the Add below could meet a duplicate key.
                                    threadWasAlreadyThere.Join();
                                }
                            }

                            lock (dicSearchThreads)
                            {
                                dicSearchThreads.Add(IndexId, Thread.CurrentThread);
                            }
                            
                            // Holding commitLock keeps the search from running alongside
                            // RemoveMissedFiles, GetMessageData or a SyncScan push on the same
                            // index.
                            lock(index.commitLock)
                            {
                                index.Tracker.SearchWithFilters(sQuery, ssdFilter, sRes);
                            }
                        }
                        catch (ThreadAbortException )
                        {
                            bThreadAborted = true;
                        }
                        catch (Exception ex)
                        {
                            // Other errors go to the index's handler; the results event still
                            // fires with whatever sRes holds at that point.
                            if (index.ExceptionHandler != null)
                                index.ExceptionHandler(ex);
                        }
                        finally
                        {
                            // The count is read under the same lock as the removal. For example,
                            // with searches on A and B where A ends first, A sees a count of 1 and
                            // fires only its results. B then sees 0 and also raises
                            // SearchCompleteCallback.
                            int numOfSearchThreads;
                            lock (dicSearchThreads)
                            {
                                if (dicSearchThreads.ContainsKey(IndexId))
                                    dicSearchThreads.Remove(IndexId);
                                numOfSearchThreads = dicSearchThreads.Count;
                            }

                            // Aborted threads, and threads ending during Destroy, raise nothing.
                            if ((SearchResultsCallback_Event != null) && (bDone == false) && ((bThreadAborted) == false))
                                SearchResultsCallback_Event(sRes);
                            if ((numOfSearchThreads == 0) && (SearchCompleteCallback_Event != null) && ((bDone)== false) && ((bThreadAborted) == false))
                                SearchCompleteCallback_Event();
                        }
                    }));
                    threadSearch.Name = "EMailSearch" + IndexId + "#";
                    threadSearch.Start();
                }
            }
        }

        /// <summary>
        /// Follows the same thread pattern as Search but lists the folder's indexed items. It
        /// shares the per-id slot in dicSearchThreads, so a listing and a search on the same index
        /// abort each other.
        /// </summary>
        public void ListAllIndexedItems(string IndexId)
        {
            if ((string.IsNullOrEmpty(IndexId) == false) && (dicIndexes.ContainsKey(IndexId)))
            {
                EmailIndex index = dicIndexes[IndexId];
                if (index.IsOpen() == false)
                    index.Open();

                if (index.IsOpen())
                {
                    Thread threadSearch = new Thread(new ThreadStart(delegate()
                    {
                        bool bThreadAborted = false;
                        SearchResult sRes = new SearchResult(IndexId);
                        Thread threadWasAlreadyThere;

                        try
                        {
                            threadWasAlreadyThere = null;
                            lock (dicSearchThreads)
                            {
                                if (dicSearchThreads.ContainsKey(IndexId))
                                    threadWasAlreadyThere = dicSearchThreads[IndexId];
                            }
                            if (threadWasAlreadyThere != null)
                            {
                                if ((threadWasAlreadyThere.ThreadState & ThreadState.Stopped) == ThreadState.Running)
                                {
                                    threadWasAlreadyThere.Abort();
                                    threadWasAlreadyThere.Join();
                                }
                            }

                            lock (dicSearchThreads)
                            {
                                dicSearchThreads.Add(IndexId, Thread.CurrentThread);
                            }

                            lock (index.commitLock)
                            {
                                index.Tracker.AddMatchingFolderResults(sRes);
                            }
                        }
                        catch (ThreadAbortException )
                        {
                            bThreadAborted = true;
                        }
                        catch (Exception ex)
                        {
                            if (index.ExceptionHandler != null)
                                index.ExceptionHandler(ex);
                        }
                        finally
                        {
                            int numOfSearchThreads;
                            lock (dicSearchThreads)
                            {
                                if (dicSearchThreads.ContainsKey(IndexId))
                                    dicSearchThreads.Remove(IndexId);
                                numOfSearchThreads = dicSearchThreads.Count;
                            }

                            if ((SearchResultsCallback_Event != null) && (bDone == false) && ((bThreadAborted) == false))
                                SearchResultsCallback_Event(sRes);
                            if ((numOfSearchThreads == 0) && (SearchCompleteCallback_Event != null) && ((bDone) == false) && ((bThreadAborted) == false))
                                SearchCompleteCallback_Event();
                        }
                    }));
                    threadSearch.Name = "ListAll(" + IndexId + ")";
                    threadSearch.Start();
                }
            }
        }

        /// <summary>
        /// Aborts every registered thread whose Stopped bit is clear, without waiting, and those
        /// threads raise no results or completion events. Their finally blocks wait for the
        /// dictionary lock held here, so their entries are removed only after this lock is
        /// released.
        /// </summary>
        public void AbortSearch()
        {
            try
            {
                lock (dicSearchThreads)
                {
                    List<Thread> lsthreads = new List<Thread>(dicSearchThreads.Values);
                    lsthreads.ForEach(delegate(Thread th)
                                          { if ((th.ThreadState & ThreadState.Stopped) == ThreadState.Running)
                                                { th.Abort(); }
                                          });
                }
            }
            catch(Exception exg)
            {
                ProcessException.DoProcess(exg);
            }
        }

        /// <summary>
        /// Opens the index on demand. It deletes documents for the given files under commitLock and
        /// refreshes only when the list is non-empty.
        /// </summary>
        public void RemoveMissedFiles(string sIndexId, ClonableStringList cslMissedFiles)
        {
            if ((string.IsNullOrEmpty(sIndexId) == false) && (dicIndexes.ContainsKey(sIndexId)))
            {
                EmailIndex index = dicIndexes[sIndexId];
                if (index.IsOpen() == false)
                    index.Open();

                if (index.IsOpen())
                {
                    lock (index.commitLock)
                    {
                        index.DeleteDocumentsFor(cslMissedFiles);
                        if (cslMissedFiles.Count > 0)
                            index.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// ssdData stays null when the id is unknown or the index cannot be opened; otherwise
        /// FindDocumentByPath sets it.
        /// </summary>
        public void GetMessageData(string sIndexId, string sFilename, out StrStrDic ssdData)
        {
            ssdData = null;
            if ((string.IsNullOrEmpty(sIndexId) == false) && (dicIndexes.ContainsKey(sIndexId)))
            {
                EmailIndex index = dicIndexes[sIndexId];
                if (index.IsOpen() == false)
                    index.Open();

                if (index.IsOpen())
                {
                    lock (index.commitLock)
                    {
                        index.Tracker.FindDocumentByPath(sFilename, out ssdData);
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the master's hub to the index before queueing it, so the sync thread's progress
        /// calls reach master subscribers. With bPrior the id goes to the front, so [A, B] with C
        /// prior becomes [C, A, B]; otherwise it goes to the back. This only queues the id;
        /// indexing happens later on the sync thread.
        /// </summary>
        public void SyncScan(string sIndexId, bool bPrior)
        {
            if ((string.IsNullOrEmpty(sIndexId) == false) && (dicIndexes.ContainsKey(sIndexId)))
            {
                EmailIndex index = dicIndexes[sIndexId];
                index.CallbackHub = callbackHub;

                if (index.IsOpen() == false)
                    index.Open();

                if (index.IsOpen())
                {
                    lock(index.commitLock)
                    {
                        SafePushSyncQueue(sIndexId, bPrior);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes an open index; a closed index is not opened.
        /// </summary>
        public void Commit(string sIndexId)
        {
            if ((string.IsNullOrEmpty(sIndexId) == false) && (dicIndexes.ContainsKey(sIndexId)))
            {
                EmailIndex index = dicIndexes[sIndexId];
                if (index.IsOpen())
                    index.Refresh();
            }
        }

        /// <summary>
        /// Clears only an open index and leaves a closed one as it is.
        /// </summary>
        public void CleanIndex(string sIndexId)
        {
            if ((string.IsNullOrEmpty(sIndexId) == false) && (dicIndexes.ContainsKey(sIndexId)))
            {
                EmailIndex index = dicIndexes[sIndexId];
                if (index.IsOpen())
                    index.ClearIndex();
            }
        }

        /// <summary>
        /// Reads the queue length under oSyncLock; the sync loop uses it to decide whether to set
        /// the event again.
        /// </summary>
        public int SafeSyncLeft()
        {
            int iNum;
            lock (oSyncLock) { iNum = syncQueue.Count; }
            return iNum;
        }

        /// <summary>
        /// Unknown keys are ignored, and the same id can be queued more than once. The event is set
        /// after the push, so an idle sync loop wakes without waiting out its timeout.
        /// </summary>
        void SafePushSyncQueue(string sKey, bool bToFront)
        {
            if (dicIndexes.ContainsKey(sKey))
            {
                lock (oSyncLock)
                {
                    if (bToFront)
                    {
                        syncQueue = PushFront(syncQueue, sKey);
                    }
                    else
                    {
                        syncQueue.Enqueue(sKey);
                    }
                }
                if (syncQueue.Count > 0)
                {
                    queueSignal.Set();
                }
            }
        }

        /// <summary>
        /// Builds a new queue with sKey first, followed by qs's items in their order, draining qs;
        /// the caller must store the returned queue. Taking oSyncLock again is allowed because the
        /// caller already holds it and Monitor locks are reentrant.
        /// </summary>
        Queue<string> PushFront(Queue<string> qs, string sKey)
        {
            Queue<string> qsnew = new Queue<string>();
            qsnew.Enqueue(sKey);
            lock(oSyncLock)
            {
                while (qs.Count > 0)
                    qsnew.Enqueue(qs.Dequeue());
            }
            return qsnew;
        }

        /// <summary>
        /// Resets the event first, so a push arriving after this point sets it again and is not
        /// missed. Returns null when the queue is empty.
        /// </summary>
        string PopSyncQueue()
        {
            queueSignal.Reset();
            if (syncQueue.Count > 0)
            {
                string str;
                lock (oSyncLock) { str = syncQueue.Dequeue(); }
                return str;
            }
            return null;
        }
        #endregion

        #region Metadata & Security

        #region GetMD5
        /// <summary>
        /// Returns the message hash as GetFileSignature gives it, for a file outside any attached
        /// index.
        /// </summary>
        public static string GetMessageMD5(string sFilename, ExceptionProcessor ExProc)
        {
            return LocationScanner.GetFileSignature(sFilename, ExProc);
        }

        /// <summary>
        /// Returns null for an unknown id or when computing the signature throws, and in the latter
        /// case the exception is passed to the index's handler.
        /// </summary>
        public string GetMessageMD5(string sIndexId, string sFilename)
        {
            if (dicIndexes.ContainsKey(sIndexId))
            {
                EmailIndex index = dicIndexes[sIndexId];
                try
                {
                    return LocationScanner.GetFileSignature(sFilename, index.ExceptionHandler);
                }
                catch (Exception exg)
                {
                    if (index.ExceptionHandler != null)
                        index.ExceptionHandler(exg);
                    return null;
                }
            }
            return null;
        }
        #endregion


        public static bool IndexExists(string sLocation)
        {
            return EmailIndex.IndexExists(sLocation);
        }

        /// <summary>
        /// Looks up by location and hash without needing an attached index; TryFindIndexedFile sets
        /// sFilename.
        /// </summary>
        public static bool EMailIndexed(string sEMailLocation, string sMD5, out string sFilename)
        {
            return EmailIndex.TryFindIndexedFile(sEMailLocation,
                                                                        sMD5,
                                                                        out sFilename);
        }

        /// <summary>
        /// Reads the message file directly through LocationScanner, unlike the instance overload,
        /// which reads stored fields from an attached index.
        /// </summary>
        public static EMailData GetMessageData(string sLocation, string sFilename)
        {
            return LocationScanner.LoadMessageFile(sLocation, sFilename);
        }

        /// <summary>
        /// Computes the location hash without needing an attached index.
        /// </summary>
        public string GetLocationId(string sEMailLocation)
        {
            return EmailIndex.HashLocation(sEMailLocation);
        }
        #endregion
    }
}
