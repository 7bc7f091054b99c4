/*
 * Orders drop templates for one sender. Templates whose suggestion list contains the sender come
 * first, ordered by GetLastFiled with the latest first; the rest follow, sorted by location. Any
 * exception goes to ProcessException and the pair counts as equal.
 */
using System;
using System.Collections.Generic;
using ixvoTra.Common;

namespace ixvoTra.Common
{
    public class DropTemplatesSuggestionSorter : IComparer<DropTemplate>
    {
        /// <summary>
        /// A null or empty sender matches no template, so the order is by location alone.
        /// </summary>
        public string sSender;

        #region ctor
        public DropTemplatesSuggestionSorter()
        {
        }
        public DropTemplatesSuggestionSorter(string sender)
        {
            sSender = sender;
        }
        #endregion
        
        #region IComparer<DropTemplate> Members

        public int Compare(DropTemplate First, DropTemplate Second)
        {
            try
            {
                bool bMemberContainsSender = First != null
                                             && !string.IsNullOrEmpty( sSender )
                                             && First.slSuggestion != null
                                             && First.slSuggestion.Contains( sSender );

                bool bOtherContainsSender = Second != null
                                            && !string.IsNullOrEmpty( sSender )
                                            && Second.slSuggestion != null
                                            && Second.slSuggestion.Contains( sSender );

                if (bMemberContainsSender && !bOtherContainsSender)
                    return -1;

				if ( !bMemberContainsSender )
				{
					if ( bOtherContainsSender )
						return 1;
				}

				// Neither contains the sender: compare locations with the culture-sensitive
				// string.CompareTo, or treat the pair as equal if either template is null.
				if ( !bMemberContainsSender && !bOtherContainsSender )
				{
					if ( First != null && Second != null )
                        return First.sLocation.CompareTo( Second.sLocation );
					else
						return 0;
				}

                // Reached only when both contain the sender; negating the date comparison puts
                // later dates first, and equal dates fall back to location.
                DateTime FirstDate = First.slSuggestion.GetLastFiled(sSender);
                DateTime SecondDate = Second.slSuggestion.GetLastFiled(sSender);

                int Result = 0;

                if (bMemberContainsSender)
                    if (bOtherContainsSender)
                        Result = FirstDate.CompareTo(SecondDate) * (-1);

                if (Result == 0)
                    Result = First.sLocation.CompareTo(Second.sLocation);

                return Result;
            }
            catch (Exception Ex)
            {
                ProcessException.DoProcess(Ex);
                return 0;
            }
        }

        #endregion
    }
}
