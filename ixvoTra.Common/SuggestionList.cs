using System;
using System.Collections.Generic;

namespace ixvoTra.Common
{
    /// <summary>
    /// How often and when something (a sender address, a source path) was filed to the owner.
    /// </summary>
    [Serializable]
    public class SuggestingRating : ICloneable
    {
        public string sSuggestion;
        public int iRating;
        public DateTime dtLastFiled;

        public SuggestingRating()
        {
        }

        public SuggestingRating(string Suggestion, int Rating, DateTime LastFiled)
        {
            sSuggestion = Suggestion;
            iRating = Rating;
            dtLastFiled = LastFiled;
        }

        public object Clone()
        {
            return new SuggestingRating(sSuggestion, iRating, dtLastFiled);
        }
    }

    /// <summary>
    /// Ratings keyed by their text, compared ignoring case.
    /// </summary>
    [Serializable]
    public class SuggestionList : List<SuggestingRating>, ICloneable
    {
        public bool Contains(string Suggestion)
        {
            return Get(Suggestion) != null;
        }

        public SuggestingRating Get(string Suggestion)
        {
            return Find((sr) => { return string.Equals(sr.sSuggestion, Suggestion, StringComparison.OrdinalIgnoreCase); });
        }

        /// <summary>
        /// DateTime.MinValue when the text was never filed.
        /// </summary>
        public DateTime GetLastFiled(string Suggestion)
        {
            SuggestingRating sr = Get(Suggestion);
            return sr == null ? DateTime.MinValue : sr.dtLastFiled;
        }

        public object Clone()
        {
            SuggestionList slOut = new SuggestionList();
            foreach (SuggestingRating sr in this)
            {
                slOut.Add(sr.Clone() as SuggestingRating);
            }
            return slOut;
        }
    }
}
