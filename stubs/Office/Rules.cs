// Stands in for Outlook's object model: a store's rules collection with the actions and conditions the
// add-ins set, kept in memory. Outlook's rule engine (running rules against mail) is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>The rules in execution order, 1-based.</summary>
    public class Rules : IEnumerable
    {
        private readonly List<Rule> lstRules = new List<Rule>();

        internal Rules()
        {
        }

        public int Count
        {
            get { lock (lstRules) return lstRules.Count; }
        }

        /// <summary>1-based index (the execution order) or the rule's name.</summary>
        public Rule this[object Index]
        {
            get
            {
                lock (lstRules)
                {
                    if (Index is string)
                    {
                        foreach (Rule oRule in lstRules)
                            if (oRule.Name == (string)Index)
                                return oRule;
                        throw new COMException("The rule could not be found.");
                    }
                    return lstRules[Convert.ToInt32(Index) - 1];
                }
            }
        }

        /// <summary>A new rule, put first (ExecutionOrder 1), as in Outlook.</summary>
        public Rule Create(string Name, OlRuleType RuleType)
        {
            Rule oRule = new Rule(this, Name, RuleType);
            lock (lstRules) lstRules.Insert(0, oRule);
            return oRule;
        }

        /// <summary>Removes the rule at this 1-based index or with this name.</summary>
        public void Remove(object Index)
        {
            Rule oRule = this[Index];
            lock (lstRules) lstRules.Remove(oRule);
        }

        /// <summary>The rules live in memory only; saving keeps them as they are.</summary>
        public void Save(object ShowProgress = null)
        {
        }

        public IEnumerator GetEnumerator()
        {
            lock (lstRules) return lstRules.ToArray().GetEnumerator();
        }

        internal int IndexOf(Rule oRule)
        {
            lock (lstRules) return lstRules.IndexOf(oRule) + 1;
        }

        internal void MoveTo(Rule oRule, int nOrder)
        {
            lock (lstRules)
            {
                if (nOrder < 1 || nOrder > lstRules.Count)
                    throw new COMException("The execution order is out of range.");
                lstRules.Remove(oRule);
                lstRules.Insert(nOrder - 1, oRule);
            }
        }
    }

    public class Rule
    {
        private readonly Rules oRules;

        internal Rule(Rules Rules, string sName, OlRuleType eType)
        {
            oRules = Rules;
            Name = sName;
            RuleType = eType;
            Enabled = true;
            Actions = new RuleActions();
            Conditions = new RuleConditions();
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public OlRuleType RuleType { get; private set; }
        public RuleActions Actions { get; private set; }
        public RuleConditions Conditions { get; private set; }

        /// <summary>The rule's 1-based position in Rules; setting it moves the rule there.</summary>
        public int ExecutionOrder
        {
            get { return oRules.IndexOf(this); }
            set { oRules.MoveTo(this, value); }
        }
    }

    public class RuleAction
    {
        internal RuleAction(OlRuleActionType eType)
        {
            ActionType = eType;
        }

        public bool Enabled { get; set; }
        public OlRuleActionType ActionType { get; private set; }
    }

    public class AssignToCategoryRuleAction : RuleAction
    {
        internal AssignToCategoryRuleAction()
            : base(OlRuleActionType.olRuleActionAssignToCategory)
        {
        }

        /// <summary>A string[] of category names.</summary>
        public object Categories { get; set; }
    }

    public class MoveOrCopyRuleAction : RuleAction
    {
        internal MoveOrCopyRuleAction()
            : base(OlRuleActionType.olRuleActionMoveToFolder)
        {
        }

        public MAPIFolder Folder { get; set; }
    }

    public class RuleActions
    {
        internal RuleActions()
        {
            AssignToCategory = new AssignToCategoryRuleAction();
            MoveToFolder = new MoveOrCopyRuleAction();
            // Only four of the actions of Outlook's RuleActions exist in this stub. Outlook's
            // collection also has others, such as CopyToFolder, Delete and MarkAsTask, and none of
            // them can be set here.
            ClearCategories = new RuleAction(OlRuleActionType.olRuleActionClearCategories);
            Stop = new RuleAction(OlRuleActionType.olRuleActionStop);
        }

        public AssignToCategoryRuleAction AssignToCategory { get; private set; }
        public MoveOrCopyRuleAction MoveToFolder { get; private set; }
        public RuleAction ClearCategories { get; private set; }
        public RuleAction Stop { get; private set; }
    }

    public class RuleCondition
    {
        internal RuleCondition(OlRuleConditionType eType)
        {
            ConditionType = eType;
        }

        public bool Enabled { get; set; }
        public OlRuleConditionType ConditionType { get; private set; }
    }

    public class TextRuleCondition : RuleCondition
    {
        internal TextRuleCondition(OlRuleConditionType eType)
            : base(eType)
        {
        }

        /// <summary>A string[] of words to look for.</summary>
        public object Text { get; set; }
    }

    public class AddressRuleCondition : RuleCondition
    {
        internal AddressRuleCondition(OlRuleConditionType eType)
            : base(eType)
        {
        }

        /// <summary>A string[] of addresses.</summary>
        public object Address { get; set; }
    }

    public class RuleConditions
    {
        internal RuleConditions()
        {
            // Only four conditions exist here. Outlook's RuleConditions also has others, such as
            // From, SentTo and Importance, which this stub does not offer.
            Body = new TextRuleCondition(OlRuleConditionType.olConditionBody);
            Subject = new TextRuleCondition(OlRuleConditionType.olConditionSubject);
            SenderAddress = new AddressRuleCondition(OlRuleConditionType.olConditionSenderAddress);
            RecipientAddress = new AddressRuleCondition(OlRuleConditionType.olConditionRecipientAddress);
        }

        public TextRuleCondition Body { get; private set; }
        public TextRuleCondition Subject { get; private set; }
        public AddressRuleCondition SenderAddress { get; private set; }
        public AddressRuleCondition RecipientAddress { get; private set; }
    }
}
