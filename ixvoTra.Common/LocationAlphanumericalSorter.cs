/*
 * Walks both paths with one index each: digit runs met on both sides at once are compared as whole
 * numbers, everything else one character at a time in lower case. The first difference decides; if
 * all compared parts match, the path with characters left sorts later.
 */
using System;
using System.Collections.Generic;

namespace ixvoTra.Common
{
    /// <summary>
    /// Orders locations by path ignoring case, with runs of digits compared by value, so
    /// "Case 2" comes before "Case 10".
    /// </summary>
    public class LocationAlphanumericalSorter : IComparer<LocationInfo>
    {
        public int Compare(LocationInfo li1, LocationInfo li2)
        {
            // A null path sorts as an empty string.
            return CompareAlphanumerical(li1.sPath ?? string.Empty, li2.sPath ?? string.Empty);
        }

        public static int CompareAlphanumerical(string s1, string s2)
        {
            int i1 = 0, i2 = 0;
            while (i1 < s1.Length && i2 < s2.Length)
            {
                // A run is taken only when both sides are at a digit; a digit against a letter
                // compares as characters.
                if (char.IsDigit(s1[i1]) && char.IsDigit(s2[i2]))
                {
                    int iStart1 = i1, iStart2 = i2;
                    while (i1 < s1.Length && char.IsDigit(s1[i1])) i1++;
                    while (i2 < s2.Length && char.IsDigit(s2[i2])) i2++;
                    // Leading zeros are dropped, so 007 and 7 are equal numbers and the walk goes
                    // on; a run of zeros becomes empty on both sides alike.
                    string sNum1 = s1.Substring(iStart1, i1 - iStart1).TrimStart('0');
                    string sNum2 = s2.Substring(iStart2, i2 - iStart2).TrimStart('0');
                    // More digits means a bigger number; same length compares digit by digit.
                    int iRes = sNum1.Length != sNum2.Length ? sNum1.Length.CompareTo(sNum2.Length) : string.CompareOrdinal(sNum1, sNum2);
                    if (iRes != 0)
                    {
                        // For "Case 2" against "Case 10" the runs are 2 and 10; length 1 against 2
                        // gives -1, so Case 2 comes first.
                        return iRes;
                    }
                }
                else
                {
                    int iRes = char.ToLowerInvariant(s1[i1]).CompareTo(char.ToLowerInvariant(s2[i2]));
                    if (iRes != 0)
                    {
                        return iRes;
                    }
                    i1++;
                    i2++;
                }
            }
            // Here one path has run out; "Case" against "Case 1" leaves 0 against 2 characters, so
            // Case sorts first.
            return (s1.Length - i1).CompareTo(s2.Length - i2);
        }
    }
}
