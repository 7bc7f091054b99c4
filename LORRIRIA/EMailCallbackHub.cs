/*
 * Keeps two separate subscriber lists, one for progress reports and one for stage results, and
 * calls them when RaiseProgress or RaiseResult runs. Each list is a multicast delegate held in a
 * field that is replaced, not changed in place, using Delegate.Combine and Delegate.Remove inside
 * a compare-and-swap loop. Each list has its own lock object, shared by its set, remove and raise
 * methods, so changes and calls to one list happen one at a time without blocking the other list.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace LORRIRIA
{
    // manages multicast delegates for progess updates and results of the thread
    internal sealed class EMailCallbackHub
    {
        /// <summary>
        /// Null while nobody subscribes; otherwise the combined invocation list, which is replaced
        /// by a new delegate on each change.
        /// </summary>
        private EMailProgressCallback m_emailProgressMulticast = null;
        private EMailResultCallback m_emailResultMulticast = null;

        /// <summary>
        /// Held both while the progress list changes and while it is invoked, so a subscriber
        /// cannot be added or removed during a RaiseProgress call.
        /// </summary>
        private object m_progressSyncObj = new object();
        private object m_emailResultSyncObj = new object();

        #region properties

        /// <summary>
        /// Removing before adding keeps e in the list at most once and moves it to the end: with
        /// [A, B], setting A gives [B, A], and setting A again still gives [B, A].
        /// </summary>
        public void SetProgressCallback(EMailProgressCallback e)
        {
            lock (m_progressSyncObj)
            {
                // because of thread affinity, we need to remove and add the event, this is
                // synchronized.
                RemoveProgressUpdateInternal(e);
                AddProgressUpdateInternal(e);
            }
        }

        private void AddProgressUpdateInternal(EMailProgressCallback e)
        {
            // interlock for thread safety
            EMailProgressCallback initialValue = m_emailProgressMulticast;
            EMailProgressCallback lastValue;
            // CompareExchange stores newValue only if the field still holds lastValue, and it
            // returns what the field held; a different result means another writer got in first,
            // so the change is rebuilt from that value.
            do
            {
                lastValue = initialValue;
                EMailProgressCallback newValue = (EMailProgressCallback)Delegate.Combine(lastValue, e);
                initialValue = System.Threading.Interlocked.CompareExchange(ref m_emailProgressMulticast, newValue, lastValue);
            }
            while ((object)initialValue != (object)lastValue);
        }

        private void RemoveProgressUpdateInternal(EMailProgressCallback e)
        {
            // interlock for thread saftey
            EMailProgressCallback initialValue = m_emailProgressMulticast;
            EMailProgressCallback lastValue;
            do
            {
                lastValue = initialValue;
                // Removing a delegate that is not in the list returns the list unchanged, and
                // removing the only one gives null, which Combine later treats as an empty list.
                EMailProgressCallback newValue = (EMailProgressCallback)Delegate.Remove(lastValue, e);
                initialValue = System.Threading.Interlocked.CompareExchange(ref m_emailProgressMulticast, newValue, lastValue);
            }
            while ((object)initialValue != (object)lastValue);

        }

        public void RemoveProgressCallback(EMailProgressCallback e)
        {
            lock (m_progressSyncObj)
            {
                RemoveProgressUpdateInternal(e);
            }
            
        }
        /// <summary>
        /// Same remove-then-add rule as the progress list, under the result lock.
        /// </summary>
        public void SetResultCallback(EMailResultCallback e)
        {
            lock (m_emailResultSyncObj)
            {
                RemoveResultUpdateInternal(e);
                AddResultUpdateInternal(e);
            }
        }

        private void AddResultUpdateInternal(EMailResultCallback e)
        {
            // interlock for thread safety
            EMailResultCallback initialValue = m_emailResultMulticast;
            EMailResultCallback lastValue;
            do
            {
                lastValue = initialValue;
                EMailResultCallback newValue = (EMailResultCallback)Delegate.Combine(lastValue, e);
                initialValue = System.Threading.Interlocked.CompareExchange(ref m_emailResultMulticast, newValue, lastValue);
            }
            while ((object)initialValue != (object)lastValue);
        }

        private void RemoveResultUpdateInternal(EMailResultCallback e)
        {
            // interlock for thread saftey
            EMailResultCallback initialValue = m_emailResultMulticast;
            EMailResultCallback lastValue;
            do
            {
                lastValue = initialValue;
                EMailResultCallback newValue = (EMailResultCallback)Delegate.Remove(lastValue, e);
                initialValue = System.Threading.Interlocked.CompareExchange(ref m_emailResultMulticast, newValue, lastValue);
            }
            while ((object)initialValue != (object)lastValue);

        }
        
        
        public void RemoveResultCallback(EMailResultCallback e)
        {
            lock (m_emailResultSyncObj)
            {
                RemoveResultUpdateInternal(e);
            }

        }
        #endregion

        #region public method

        /// <summary>
        /// Handlers run in order on the caller's thread while the lock is held, so Set or Remove
        /// calls on other threads wait until the handlers return; an exception from one handler
        /// skips the rest and reaches the caller.
        /// </summary>
        internal void RaiseProgress(int current, int total, object scopeObject, LorririaStages stage)
        {
            // lock for thread affinity
            lock (m_progressSyncObj)
            {
                if (m_emailProgressMulticast != null)
                {
                    m_emailProgressMulticast(current, total, scopeObject, stage);
                }
            }
            
        }

        internal void RaiseResult(object sender, LorririaStages currentStage)
        {
            // lock for thread affinity
            lock (m_emailResultSyncObj)
            {
                if (m_emailResultMulticast != null)
                {
                    m_emailResultMulticast(sender, currentStage);
                }
            }
        }
        #endregion
    }
}
