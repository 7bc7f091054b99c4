/*
 * Gives each wrapper a new Guid and a Closed event that passes that Guid. Subclasses raise the
 * event through OnClosed. Wrappers are kept in a dictionary keyed by Guid, which also offers
 * lookup by Outlook Inspector or Explorer.
 */
using System;
using System.Collections.Generic;

namespace ixvoTra.Common.Outlook
{
    public delegate void WrapperClosedDelegate(Guid id);
    public abstract class WrapperClass
    {
        public WrapperClass()
        {
            // Id is assigned only here, so it stays fixed for the wrapper's lifetime.
            Id = Guid.NewGuid();
        }

        public event WrapperClosedDelegate Closed;

        public Guid Id { get; private set; }

        protected void OnClosed()
        {
            // The null check skips raising the event when no handler is attached.
            if (Closed != null)
                Closed(Id);
        }
    }

    public class WrapperIndexer : Dictionary<Guid, WrapperClass>
    {
        public WrapperIndexer()
            : base()
        {
        }

        /// <summary>
        /// Scans every value in order and returns the first InspectorWrapper whose Inspector equals
        /// the argument by ==, or null if none matches. The base Guid indexer, by contrast, throws
        /// when a key is missing.
        /// </summary>
        public InspectorWrapper this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get
            {
                InspectorWrapper useWrapper = null;
                foreach (WrapperClass wrapper in Values)
                {
                    if ((wrapper as InspectorWrapper) != null && (wrapper as InspectorWrapper).Inspector == inspector)
                    {
                        useWrapper = (wrapper as InspectorWrapper);
                        break;
                    }
                }

                return useWrapper;
            }
        }

        /// <summary>
        /// Same linear scan as the Inspector overload, matching ExplorerWrapper instances by
        /// Explorer. It returns null when nothing matches.
        /// </summary>
        public ExplorerWrapper this[Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            get
            {
                ExplorerWrapper useWrapper = null;
                foreach (WrapperClass wrapper in Values)
                {
                    if ((wrapper as ExplorerWrapper) != null && (wrapper as ExplorerWrapper).Explorer == explorer)
                    {
                        useWrapper = (wrapper as ExplorerWrapper);
                        break;
                    }
                }

                return useWrapper;
            }
        }
    }
}
