using System;
using System.Collections.Generic;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Locations the sender was filed to most often come first; the rest, and equal ratings, keep
    /// the most recently used first.
    /// </summary>
    public class LocationBySenderSorter : IComparer<LocationInfo>
    {
        private string sSender;

        public LocationBySenderSorter(string sender)
        {
            sSender = sender;
        }

        public int Compare(LocationInfo First, LocationInfo Second)
        {
            int iRes = GetRating(Second).CompareTo(GetRating(First));
            if (iRes == 0)
                iRes = new LocationDateComparator().Compare(First, Second);
            return iRes;
        }

        /// <summary>
        /// The sender's rating on the location, or -1 when the sender was never filed there.
        /// </summary>
        private int GetRating(LocationInfo li)
        {
            if (li == null || li.srcRatings == null || String.IsNullOrEmpty(sSender) || !li.srcRatings.Contains(sSender))
                return -1;
            return li.srcRatings.Get(sSender).iRating;
        }
    }
}
