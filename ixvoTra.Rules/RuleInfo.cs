using System.Collections.Generic;

namespace ixvoTra.Rules
{
    /// <summary>
    /// One filing rule as the rules manager, the backup and the server's common rules describe it.
    /// The field names are the XML format of an exported rules list (ArrayOfRuleInfo).
    /// </summary>
    public class RuleInfo
    {
        public string Name;
        public bool RuleEnabled;
        public string FilingDestination;
        public bool LeaveACopy;
        public bool IsCommonRule;
        public bool IsOutgoing;

        public List<string> lsFilterBody = new List<string>();
        public List<string> lsFilterSubject = new List<string>();
        public List<string> lsFilterFrom = new List<string>();
        public List<string> lsFilterTo = new List<string>();

        public RuleInfo()
        {
        }

        /// <summary>
        /// A rule without a name or without a destination cannot be set up. A rule without any
        /// word is not empty; it is kept disabled.
        /// </summary>
        public bool IsEmpty(out bool containsAnyCondition)
        {
            containsAnyCondition = lsFilterBody.Count > 0 || lsFilterSubject.Count > 0
                                   || lsFilterFrom.Count > 0 || lsFilterTo.Count > 0;

            return string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(FilingDestination);
        }
    }
}
