/*
 * Declares, without implementing, the operations of a rules module: checking whether rules are
 * accessible, showing a manager window, applying, processing, clearing, exporting, disabling and
 * enabling rules, and testing an Outlook mail item against rule criteria.
 */
using System;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace ixvoTra.Common.Outlook
{
    public interface IEFAddin
    {
        bool IsRulesAccessible { get; }
        /// <summary>
        /// SelectedLocation defaults to 0 when the caller omits it.
        /// </summary>
        bool ShowRulesManager(IntPtr ParentHWnd, int SelectedLocation = 0);
        void InitRulesModule();
        bool TryApplyCommonRules(bool MergeRules, bool RemoveCommon);
        bool TryProcessMessage(string MessageId);
        bool TryClearRulesList();
        bool ExportRulesToFile(string Filename);
        bool DoesMessagePassesAnyRuleCriteria(Outlook::MailItem Message, bool SkipReceiveRules);
        bool DisableRules(bool Backup);
        bool EnableRules();
    }
}
