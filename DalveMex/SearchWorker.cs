/*
 * Keeps the index master and location collection that a search runs against, a named thread whose
 * entry point is DoSearch, and three multicast callbacks. Each subscribe or unsubscribe swaps its
 * delegate field with a compare-and-exchange retry loop, so registrations from several threads at
 * once are not lost. AddItem and AddSearch handle one location in this order: attach its index,
 * raise the before callback, look up an id for each child path, then raise the after callback.
 * Cancel aborts the thread only while it reports Running, then empties the current result.
 */
using ixvoTra.Common;
using LORRIRIA;
using System;
using System.Threading;
using System.Windows.Forms;

internal sealed class SearchWorker
{
    /// <summary>
    /// Set true when DoSearch starts and reset in its finally block, so it is false again however
    /// the thread body ends.
    /// </summary>
    private bool IsSearching;
    private Thread mSearchThread;
    /// <summary>
    /// These fields are null until a handler is added; readers copy them to a local before the null
    /// check so a concurrent removal cannot null the field between check and call.
    /// </summary>
    private MethodInvoker mSearchInit;
    private MethodInvoker mSearchComplete;
    private Action<SearchResultItem> mAddSearchResult;
    private EMailIndexMaster mailIndexCreator;
    private LocationCollection locations;
    private SearchResult mSearchResult;

    /// <summary>
    /// A null location collection raises ArgumentException, not ArgumentNullException.
    /// </summary>
    public SearchWorker(EMailIndexMaster aIndexMaster, LocationCollection aLocations)
    {
        if (aIndexMaster == null)
            throw new ArgumentNullException("aIndexMaster");

        if (aLocations == null)
            throw new ArgumentException("aLocations");

        this.EMailIndexCreator = aIndexMaster;
        this.Locations = aLocations;

        // The thread is created but not started here; whatever object is passed to Start arrives
        // in DoSearch as aParam.
        this.mSearchThread = new Thread(new ParameterizedThreadStart(DoSearch));
        this.mSearchThread.Name = "Thread: Search Engine";
    }

    private EMailIndexMaster EMailIndexCreator
    {
        get { return mailIndexCreator; }
        set { mailIndexCreator = value; }
    }

    private LocationCollection Locations
    {
        get { return locations; }
        set { locations = value; }
    }

    private SearchResult CurrentSearchResult
    {
        get { return mSearchResult; }
        set { mSearchResult = value; }
    }

    /// <summary>
    /// Builds the combined delegate and publishes it only if the field still holds the value read;
    /// otherwise CompareExchange returns the newer value and the loop retries with it. Adding one
    /// handler twice makes it run twice.
    /// </summary>
    public void AddBeforeIndexingHandler(MethodInvoker aEvent)
    {
        MethodInvoker mSearchInitLocal = mSearchInit;
        MethodInvoker mSearchInitLocalOld;
        do
        {
            mSearchInitLocalOld = mSearchInitLocal;
            MethodInvoker value = (MethodInvoker)Delegate.Combine(mSearchInitLocalOld, aEvent);
            mSearchInitLocal = Interlocked.CompareExchange(ref mSearchInit, value, mSearchInitLocalOld);
        }
        while (mSearchInitLocal != mSearchInitLocalOld);
    }
    /// <summary>
    /// Delegate.Remove drops the last occurrence of aEvent, leaves the list unchanged if it is
    /// absent, and yields null when the last handler goes.
    /// </summary>
    public void RemoveBeforeIndexingHandler(MethodInvoker aEvent)
    {
        MethodInvoker mSearchInitLocal = mSearchInit;
        MethodInvoker mSearchInitLocalOld;
        do
        {
            mSearchInitLocalOld = mSearchInitLocal;
            MethodInvoker value = (MethodInvoker)Delegate.Remove(mSearchInitLocalOld, aEvent);
            mSearchInitLocal = Interlocked.CompareExchange(ref mSearchInit, value, mSearchInitLocalOld);
        }
        while (mSearchInitLocal != mSearchInitLocalOld);
    }

    public void AddAfterIndexingHandler(MethodInvoker aEvent)
    {
        MethodInvoker mCompleteLocal = mSearchComplete;
        MethodInvoker mCompleteLocalOld;
        do
        {
            mCompleteLocalOld = mCompleteLocal;
            MethodInvoker value = (MethodInvoker)Delegate.Combine(mCompleteLocalOld, aEvent);
            mCompleteLocal = Interlocked.CompareExchange(ref mSearchComplete, value, mCompleteLocalOld);
        }
        while (mCompleteLocal != mCompleteLocalOld);
    }

    public void RemoveAfterIndexingHandler(MethodInvoker aEvent)
    {
        MethodInvoker mCompleteLocal = mSearchComplete;
        MethodInvoker mCompleteLocalOld;
        do
        {
            mCompleteLocalOld = mCompleteLocal;
            MethodInvoker value = (MethodInvoker)Delegate.Remove(mCompleteLocalOld, aEvent);
            mCompleteLocal = Interlocked.CompareExchange(ref mSearchComplete, value, mCompleteLocalOld);
        }
        while (mCompleteLocal != mCompleteLocalOld);
    }

    public void AddItemFoundHandler(Action<SearchResultItem> aEvent)
    {
        Action<SearchResultItem> mAddItemLocal = mAddSearchResult;
        Action<SearchResultItem> mAddItemLocalOld;
        do
        {
            mAddItemLocalOld = mAddItemLocal;
            Action<SearchResultItem> value = (Action<SearchResultItem>)Delegate.Combine(mAddItemLocalOld, aEvent);
            mAddItemLocal = Interlocked.CompareExchange(ref mAddSearchResult, value, mAddItemLocalOld);
        }
        while (mAddItemLocal != mAddItemLocalOld);
    }

    public void RemoveItemFoundHandler(Action<SearchResultItem> aEvent)
    {
        Action<SearchResultItem> mAddItemLocal = mAddSearchResult;
        Action<SearchResultItem> mAddItemLocalOld;
        do
        {
            mAddItemLocalOld = mAddItemLocal;
            Action<SearchResultItem> value = (Action<SearchResultItem>)Delegate.Remove(mAddItemLocalOld, aEvent);
            mAddItemLocal = Interlocked.CompareExchange(ref mAddSearchResult, value, mAddItemLocalOld);
        }
        while (mAddItemLocal != mAddItemLocalOld);
    }

    public void Cancel()
    {
        try
        {
            // ThreadState must equal exactly Running, so a thread that is unstarted, sleeping or
            // has the Background flag is not aborted.
            if (mSearchThread.ThreadState == ThreadState.Running)
                mSearchThread.Abort();
            if (CurrentSearchResult != null)
                CurrentSearchResult.Clear();
        }
        catch (Exception ex)
        {
            // Any failure, including one from Abort, goes to DoProcess instead of reaching the
            // caller.
            ProcessException.DoProcess(ex);
        }
    }

    private void DoSearch(object aParam)
    {
        try
        {
            IsSearching = true;
            var settings = aParam as IndexSettings;
            // Any argument that is not IndexSettings, null included, makes the body return at
            // once.
            if(settings == null)
                return;
        }
        catch (ThreadAbortException)
        { }
        catch (Exception ex)
        {
            // The abort raised by Cancel is caught silently just above and never reaches this
            // handler.
            ixvoTra.Common.ProcessException.DoProcess(ex);
        }
        finally
        {
            IsSearching = false;
        }
        return;
    }

    /// <summary>
    /// The parent index is attached before the before callback fires, child ids are looked up in
    /// list order, and the values GetLocationId returns are discarded.
    /// </summary>
    private void AddItem(LocationInfo aLocationInfo, IndexSettings aSettings)
    {
        mailIndexCreator.AttachIndex(aLocationInfo.sPath);

        MethodInvoker mSearchInitLocal = mSearchInit;
        if (mSearchInitLocal != null)
            mSearchInitLocal();

        aLocationInfo.ChildLocations.ForEach(
        delegate(LocationInfo aChildLocationInfo)
        {
            mailIndexCreator.GetLocationId(aChildLocationInfo.sPath);
        });

        MethodInvoker mCompleteLocal = mSearchComplete;
        if (mCompleteLocal != null)
            mCompleteLocal();
    }

    /// <summary>
    /// Same steps as AddItem, taking no settings.
    /// </summary>
    private void AddSearch(LocationInfo aLocationInfo)
    {
        mailIndexCreator.AttachIndex(aLocationInfo.sPath);

        MethodInvoker mSearchInitLocal = mSearchInit;
        if (mSearchInitLocal != null)
            mSearchInitLocal();

        aLocationInfo.ChildLocations.ForEach(
        delegate(LocationInfo aChildLocationInfo)
        {
            mailIndexCreator.GetLocationId(aChildLocationInfo.sPath);
        });

        MethodInvoker mCompleteLocal = mSearchComplete;
        if (mCompleteLocal != null)
            mCompleteLocal();
    }
}
