/*
 * Keeps a set of Outlook mail rules tagged for this add-in, and files the messages those rules
 * drop into a tracking folder. Managed rules carry marker strings such as "{path}", "{STOP}",
 * "{WAIT}" and "[FILED] from: " in their assign-to-category action, and receive rules also move
 * mail into the tracking folder that sits beside the Inbox. InitModule finds or creates that
 * folder, starts a one-shot 3-second timer raised on the calling thread, then reorders the rules.
 * Each tick strips the markers from the mail items in the folder and passes each one to
 * OutlookUtility.StartMessagesFiling, or moves it back to the Inbox. The other methods turn rules
 * into RuleInfo objects and back in order to export, import, back up, restore, match or delete
 * them, sharing the folder, its cached Items, the timer and the list of handled EntryIDs as static
 * state.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using Microsoft.Office.Interop.Outlook;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Exception = System.Exception;

namespace ixvoTra.Rules
{
    /// <summary>
    /// All members are static and the constructor does nothing, so callers use the type directly;
    /// the shared state lives in the static fields and is set up by InitModule.
    /// </summary>
    public class RulesModule
    {
        /// <summary>
        /// One-shot timer created in RegisterFastRuleThread; it stays null if that setup fails.
        /// AutoReset is false and OnFastRulesTimedEvent restarts it in its finally block, so passes
        /// do not overlap and each begins about 3 seconds after the previous one ended.
        /// </summary>
        private static System.Timers.Timer ApplyFastRulesTimer;

        public RulesModule()
        {
        }

        // Fast rules thread stuff

        // GetFolderPath(SpecialFolder) - SpecialFolders :: Personal, LocalApplicationData, ApplicationData, CommonApplicationData, CommonProgramFiles
        internal static readonly String RulesBackupPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\ixvoTra\\RulesBackupPipe15062010.xml";

        /// <summary>
        /// Sets up the tracking folder and timer first, then reorders the rules once. Any exception
        /// from either step goes to ProcessException.DoProcess rather than the silent variant used
        /// inside ApplyRules.
        /// </summary>
        public static void InitModule()
        {
            try
            {
                RegisterFastRuleThread();

                // The rule reordering is skipped when Keyboard.GetKeyState reports either the left
                // Control key or the Left key; the timer has already been started either way.
                if (!Keyboard.GetKeyState(Keys.LControlKey)
                    && !Keyboard.GetKeyState(Keys.Left))
                {
                    ApplyRules();
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Puts every common managed rule, one whose categories include "[FILED] from: ", ahead of
        /// all other rules, then rewrites each rule's ExecutionOrder to match its index and saves.
        /// It returns false if anything throws, including when GetRulesInterface returns null and
        /// Rules.Count fails; that failure is only logged silently.
        /// </summary>
        internal static bool ApplyRules()
        {
            try
            {
                Microsoft.Office.Interop.Outlook.Rules Rules = GetRulesInterface();

                List<Microsoft.Office.Interop.Outlook.Rule> rulesList = new List<Microsoft.Office.Interop.Outlook.Rule>();

                // Prepare rules list
                for (int i = 1; i <= Rules.Count; i++)
                {
                    try
                    {
                        // A rule that cannot be fetched by index is logged and left out, so it is
                        // neither moved nor checked below; Outlook collections are indexed from 1.
                        rulesList.Add(Rules[i]);
                    }
                    catch (Exception ex)
                    {
                        ProcessException.DoSilentProcess(ex);
                    }
                }

                // Walking the rules from last to first and moving each common one to the top
                // leaves the common rules at the top in their earlier relative order. Example: A,
                // B, C with A and C common; reversed, C moves up giving C, A, B, then A moves up
                // giving A, C, B.
                rulesList.Reverse();

                // Do work
                for (int i = 0; i < rulesList.Count; i++)
                {
                    Rule rule = rulesList[i];

                    bool isCommonRule;
                    // Only the out flag is used; it is true only for a managed rule whose
                    // categories contain "[FILED] from: ", so other rules are never moved.
                    IsRuleOurManaged(rule, out isCommonRule);

                    if (isCommonRule)
                        MoveRuleToTop(rule);
                }

                bool bChanged = false;
                // Rules.Count and Rules[i] are read afresh after the moves, so each rule gets the
                // execution order of its current position; the log line is written only if at
                // least one value differed.
                for (int i = 1; i <= Rules.Count; i++)
                {
                    if(Rules[i].ExecutionOrder != i)
                    {
                        bChanged = true;

                        Rules[i].ExecutionOrder = i;
                    }
                }

                if (bChanged == true)
                {
                    Tracer.LogInfo("Rules were updated (rules execution order)");
                }

                // Saved whether or not anything changed, so the moves made by MoveRuleToTop are
                // stored too.
                Rules.Save(Missing.Value);

                Marshal.ReleaseComObject(Rules);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoSilentProcess(ex);

                return false;
            }
        }

        /// <summary>
        /// Returns a Rules collection or null. The default store's rules are read first, but the
        /// loop then replaces them with the rules of the first store, by index, whose GetRules call
        /// succeeds, so the default store's collection is kept only when no store yields one. COM
        /// errors are logged silently; other exception types reach the caller.
        /// </summary>
        public static Microsoft.Office.Interop.Outlook.Rules GetRulesInterface()
        {
            Microsoft.Office.Interop.Outlook.Rules Rules = null;

            try
            {
                Rules = OutlookUtility.Application.Session.DefaultStore.GetRules();
            }
            catch (COMException ex)
            {
                ProcessException.DoSilentProcess(ex);
            }

            try
            {
                if (OutlookUtility.Application.Session.Stores.Count > 0)
                {
                    for (int i = 0; i < OutlookUtility.Application.Session.Stores.Count; i++)
                    {
                        Store store = null;
                        try
                        {
                            // Stores is indexed from 1, hence i + 1; a store that fails is logged
                            // with its number and, when it was obtained, its display name, and the
                            // loop tries the next one.
                            store = OutlookUtility.Application.Session.Stores[i + 1];

                            // Get Rules for that Email Account
                            Rules = store.GetRules();
                            break;
                        }
                        catch (COMException ex)
                        {
                            Tracer.LogError("Unable to process store " + (i + 1) + (store == null ? string.Empty : " (" + store.DisplayName + ")") + " properly - this error expected on MAPI-over-RPC over HTTP connections - skipping");
                            ProcessException.DoSilentProcess(ex);
                        }
                        finally
                        {
                            if (store != null)
                            {
                                // The store object is released in finally even after its rules
                                // were taken, before the break leaves the loop.
                                Marshal.ReleaseComObject(store);
                                store = null;
                            }
                        }
                    }
                }
            }
            catch (COMException ex)
            {
                ProcessException.DoSilentProcess(ex);
            }

            return Rules;
        }

        /// <summary>
        /// Reports false when no store yields a rules collection or a COM error reaches this
        /// method; the collection fetched for the test is released at once, so callers fetch their
        /// own afterwards.
        /// </summary>
        public static bool CheckRulesSupported()
        {
            bool bRes = true;

            try
            {
                Microsoft.Office.Interop.Outlook.Rules rules = GetRulesInterface();
                if (rules == null)
                    return false;

                Marshal.ReleaseComObject(rules);
            }
            catch (COMException)
            {
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Finds or creates the tracking folder among the children of the Inbox's parent, gives it
        /// its exact name, caches its Items and starts the fast-rules timer. If the Inbox parent is
        /// not a MAPIFolder, or any step throws, the exception goes to DoProcess, the timer is
        /// never started and RulesFolder may remain null.
        /// </summary>
        private static void RegisterFastRuleThread()
        {
            try
            {
                MAPIFolder maybeRootFolder = OutlookUtility.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent as MAPIFolder;

                bool RootFolderExists = false;

                // Look for the rules track folder beside the Inbox.
                for(int i = 1; i <= maybeRootFolder.Folders.Count; i++)
                {
                    MAPIFolder folder = maybeRootFolder.Folders[i];

                    // A prefix test, so a folder with extra text after "ixvoTra's rules track
                    // folder" is adopted too; it is renamed below to the exact name, which
                    // IsRuleOurManaged compares against.
                    if (folder.Name.StartsWith("ixvoTra's rules track folder"))
                    {
                        RulesFolder = folder;

                        RootFolderExists = true;

                        break;
                    }
                    else
                    {
                        // Folders that do not match are released as the scan goes; the matching
                        // one is kept in RulesFolder and stays referenced by that static field.
                        Marshal.ReleaseComObject(folder);
                        folder = null;
                    }
                }

                // This flag is always true, so a folder is created whenever the scan found none.
                bool CreateWorkFolder = true;

                // Create folder if not exist
                if (CreateWorkFolder == true && RootFolderExists == false)
                {
                    Tracer.LogInfo("Rule's remote track folder is not found, creating this folder");

                    RulesFolder = maybeRootFolder.Folders.Add("ixvoTra's rules track folder", Missing.Value);
                }

                // Очистим список флагов
                try
                {
                    // The property is removed from the folder each time the module starts; any
                    // exception from the call is swallowed so start-up continues.
                    RulesFolder.PropertyAccessor.DeleteProperty("http://schemas.microsoft.com/mapi/proptag/0x7D000003");
                }
                catch
                {
                }

                // The exact name matters because IsRuleOurManaged recognises receive rules only by
                // a MoveToFolder folder with exactly this name.
                if (RulesFolder.Name != "ixvoTra's rules track folder")
                {
                    Tracer.LogInfo("Rule's remote track folder is already found - transforming it to fit our access rights");

                    RulesFolder.Name = "ixvoTra's rules track folder";
                }

                // Work folder items
                RulesFolderItems = RulesFolder.Items;

                // 3000 ms between the end of one pass and the start of the next; with AutoReset
                // false the event fires once per Start.
                ApplyFastRulesTimer = new System.Timers.Timer(3000.0); // Interval for fast rules

                ApplyFastRulesTimer.Elapsed += new ElapsedEventHandler(OnFastRulesTimedEvent);

                ApplyFastRulesTimer.AutoReset = false;

                // Elapsed is raised on this thread, Outlook's, which owns the mail objects and the
                // lists a pass uses, instead of on a thread-pool thread.
                Control cOutlookThread = new Control();
                // CreateControl builds the window handle immediately, on the thread running
                // InitModule, and the timer then raises Elapsed through that handle on this same
                // thread.
                cOutlookThread.CreateControl();
                ApplyFastRulesTimer.SynchronizingObject = cOutlookThread;

                ApplyFastRulesTimer.Start();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Set by RegisterFastRuleThread and read by the timer pass, GetRulesFolder and, through
        /// it, the rule setup code; it stays null until that setup succeeds.
        /// </summary>
        private static MAPIFolder RulesFolder = null;
        /// <summary>
        /// Cached Items of RulesFolder; the timer pass fetches it again before each item and after
        /// each failure, releasing the old object in the failure path.
        /// </summary>
        private static Items RulesFolderItems = null;

        /// <summary>
        /// EntryIDs that ProcessMessageUnsafe has already stripped and recorded; a listed message
        /// is not processed by that method again.
        /// </summary>
        private static List<string> ProcessedFolderEntryIDs = new List<string>();

        /// <summary>
        /// Returns null until RegisterFastRuleThread has succeeded; callers assign the result to
        /// the MoveToFolder action of receive rules.
        /// </summary>
        internal static MAPIFolder GetRulesFolder()
        {
            return RulesFolder;
        }

        /// <summary>
        /// True when the rule's enabled assign-to-category action holds a category starting with
        /// "{STOP}"; false when that action is absent, disabled or its Categories value is not a
        /// string array.
        /// </summary>
        internal static bool IsOutgoingRuleWithStop(Rule rule)
        {
            // Check for null and stuff
            try
            {
                if (rule.Actions.AssignToCategory == null || rule.Actions.AssignToCategory.Enabled == false
                || rule.Actions.AssignToCategory.Categories == null || !(rule.Actions.AssignToCategory.Categories is string[]))
                    return false;

                // Check stop
                bool bHasStop = false;

                List<string> CategoriesStrings = new List<string>(rule.Actions.AssignToCategory.Categories as string[]);

                CategoriesStrings.ForEach(delegate(string cat)
                {
                    if (cat.StartsWith("{STOP}"))
                        bHasStop = true;
                });

                return bHasStop;

            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return true;
            }
        }

        /// <summary>
        /// The "{WAIT}" marker is what identifies send rules as managed in IsRuleOurManaged;
        /// returns false when the action is absent, disabled, not a string array, or reading it
        /// throws.
        /// </summary>
        internal static bool IsOutgoingRuleWithWait(Rule rule)
        {
            // Check for null and stuff
            try
            {
                if (rule.Actions.AssignToCategory == null || rule.Actions.AssignToCategory.Enabled == false
                || rule.Actions.AssignToCategory.Categories == null || !(rule.Actions.AssignToCategory.Categories is string[]))
                    return false;

                // Check wait
                bool bHasWait = false;

                List<string> CategoriesStrings = new List<string>(rule.Actions.AssignToCategory.Categories as string[]);

                CategoriesStrings.ForEach(delegate(string cat)
                {
                    if (cat.StartsWith("{WAIT}"))
                        bHasWait = true;
                });

                return bHasWait;

            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        /// <summary>
        /// Reads the markers of a rule's category action. strRemote gets the text after the
        /// six-character "{path}" prefix, and a later "{path}" entry overwrites an earlier one;
        /// bStop is set when any entry starts with "{STOP}". It returns true even when no "{path}"
        /// entry exists, leaving strRemote null, and it does not look at whether the action is
        /// enabled. Example: "Red", "{path}Projects", "{STOP}" gives strRemote "Projects" and bStop
        /// true.
        /// </summary>
        internal static bool GetRulesCategories(Rule rule, out string strRemote, out bool bStop)
        {
            strRemote = null;
            bStop = false;

            try
            {
                // Check for null
                if (rule == null || rule.Actions == null || rule.Actions.AssignToCategory == null
                    || rule.Actions.AssignToCategory.Categories == null || !(rule.Actions.AssignToCategory.Categories is string[]))
                    return false;

                List<string> CategoriesStrings = new List<string>(rule.Actions.AssignToCategory.Categories as string[]);

                // Process strings
                for (int i = 0; i < CategoriesStrings.Count; i++)
                {
                    string category = CategoriesStrings[i];

                    if (category.StartsWith("{STOP}"))
                        bStop = true;
                    else if (category.StartsWith("{path}"))
                        strRemote = category.Substring(6);
                }

                return true;

            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        /// <summary>
        /// One pass over the tracking folder, run by the timer on the thread that created its
        /// synchronizing control. It stops early when rules are switched off or the filing gate is
        /// closed, but its finally block releases the Inbox reference and restarts the timer on
        /// every exit, so these checks repeat every 3 seconds.
        /// </summary>
        private static void OnFastRulesTimedEvent(object source,
                                                  ElapsedEventArgs e)
        {
            MAPIFolder rootfolder = null;

            try
            {
                // AutoReset is false, so the timer is already stopped; stopping it again keeps it
                // idle while the pass runs.
                ApplyFastRulesTimer.Stop();

                if(!Configuration.LocalInstance.bUseRules)
                {
                    return;
                }

                // Filing pumps this thread's messages while its batch holds the filing gate; a pass
                // that comes then waits for the next tick, as waiting for the gate here never ends.
                if (!OutlookUtility.CanFile.WaitOne(0))
                {
                    return;
                }
                // WaitOne(0) only tests the gate without blocking; Set afterwards leaves it
                // signalled again, whatever the test did to it, before this pass starts any
                // filing.
                OutlookUtility.CanFile.Set();

                try
                {
                    // If the Inbox cannot be read, rootfolder stays null and messages that are not
                    // filed are left in the tracking folder.
                    rootfolder = OutlookUtility.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                }
                catch
                {
                }

                // Process our rules folder
                for (int i = 1; i <= RulesFolderItems.Count; i++)
                {
                    try
                    {
                        // Checked before each item, so switching rules off ends the pass part-way;
                        // the finally block still runs.
                        if (Configuration.LocalInstance.bUseRules == false)
                        {
                            return;
                        }

                        // Items is fetched from the folder again for every item, so the index and
                        // the loop bound refer to the folder's current contents, including
                        // messages moved in or out since the last step.
                        RulesFolderItems = RulesFolder.Items;

                        // Items that are not MailItem objects are logged and left in the folder.
                        MailItem mail_item = RulesFolderItems[i] as MailItem;

                        if (mail_item == null)
                        {
                            Tracer.LogInfo("Incorrect message in rules folder");
                            continue;
                        }

                        // True only when the message was handed to filing; false covers an already
                        // handled message, no categories, no "{path}" marker, and a path not
                        // listed in Configuration.LocalInstance.Locations.
                        bool bProcessed = ProcessMessageUnsafe(mail_item);

                        if (bProcessed == false)
                        {
                            // Сообщения, попавшие в папку трэкинга текущим триггером - не обрабатываем.
                            // Но перемещаем лишние сообщения, нефильтрованные в текущий триггер - если где-то нету нужной категории, например.
                            if (!OutlookUtility.MessagesInRulesProcessing.Contains(mail_item.EntryID))
                            {
                                // Move failures are ignored; the message stays in the folder and
                                // is met again on a later tick.
                                if (rootfolder != null)
                                {
                                    try
                                    {
                                        mail_item.Move(rootfolder);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // After any error on an item, the cached collection is released and
                        // fetched again, and the loop continues with the next index.
                        Marshal.ReleaseComObject(RulesFolderItems);

                        RulesFolderItems = RulesFolder.Items;

                        ProcessException.DoSilentProcess(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            finally
            {
                // Runs on every exit from the pass, including the early returns, so a new pass is
                // scheduled each time.
                if (rootfolder != null)
                {
                    Marshal.ReleaseComObject(rootfolder);
                }

                ApplyFastRulesTimer.Start();
            }
        }

        /// <summary>
        /// Strips the marker categories from one tracking-folder message and starts filing it. The
        /// categories string is split on "; " or ";" with empty parts dropped; "{STOP}", "{WAIT}",
        /// "{path}" and "[FILED] from: " entries are removed and turned into flags, and the rest
        /// are written back and saved before filing. Example: "Red; {path}Projects; {STOP}" leaves
        /// "Red" on the message, with PathString "Projects" and bStop true. The EntryID is recorded
        /// in ProcessedFolderEntryIDs and OutlookUtility.MessagesInRulesProcessing before the
        /// Locations check.
        /// </summary>
        public static bool ProcessMessageUnsafe(MailItem Message)
        {
            // Process
            string sSubject = Message.Subject;

            string EntryID = Message.EntryID;

            // A repeat returns false, and the timer pass then moves the message to the Inbox
            // unless MessagesInRulesProcessing still lists it.
            if (ProcessedFolderEntryIDs.Contains(EntryID))
                return false;

            Tracer.LogInfo("Processing message (EntryID is " + EntryID + ")");

            string categories = Message.Categories;

            if (string.IsNullOrEmpty(categories))
            {
                Tracer.LogInfo("Categories are empty for this item");
                // Messages without categories are not changed; the caller decides whether to move
                // them back.
                return false;
            }

            Tracer.LogInfo("Message has categories");

            List<string> lsCategories = new List<string>(categories.Split(new string[] { "; ", ";" }, System.StringSplitOptions.RemoveEmptyEntries));

            string PathString = null;
            bool bStop = false;
            bool bWaitForSent = false;

            // Cleanup garbage (если выставлены флаги ожидания и т.п. - снимается)
            int i = 0;
            while (i < lsCategories.Count)
            {
                string cat = lsCategories[i];
                // Only the trimmed copy is tested, while kept entries stay as they were split; the
                // index advances only when nothing was removed, because RemoveAt shifts the next
                // entry into position i.
                cat = cat.Trim();

                if (cat.StartsWith("{STOP}"))
                {
                    bStop = true;

                    lsCategories.RemoveAt(i);
                }
                else if (cat.StartsWith("{WAIT}"))
                {
                    bWaitForSent = true;

                    lsCategories.RemoveAt(i);
                }
                else if (cat.StartsWith("{path}"))
                {
                    // The destination is the text from character 6 of the category onward.
                    PathString = cat.Substring(6);

                    lsCategories.RemoveAt(i);
                } else if (cat.StartsWith("[FILED] from: ")) {
                    lsCategories.RemoveAt(i);
                } else
                    i++;
            }

            Tracer.LogInfo("Stop: " + bStop + ", path string: " + (PathString ?? "absent"));

            // A message without a usable "{path}" returns before anything is saved, so its
            // categories, including any "{STOP}" or "{WAIT}", stay as they were.
            if (string.IsNullOrEmpty(PathString))
            {
                Tracer.LogInfo("Path is empty for item: '" + categories + "'");
                return false;
            }

            // When every category was a marker, a single space is written instead of the joined
            // list.
            string processedCategories = lsCategories.Count == 0 ? " " : string.Join("; ", lsCategories.ToArray());

            Tracer.LogInfo("Setting categories (" + processedCategories + ")");

            Message.Categories = processedCategories;

            Tracer.LogInfo("Saving message");

            Message.Save();

            Tracer.LogInfo("Message saved successfully");

            // Recorded before the Locations check, so even a message that turns out not to be
            // filed is not processed by this method again.
            ProcessedFolderEntryIDs.Add(EntryID);

            OutlookUtility.MessagesInRulesProcessing.Add(EntryID);

            if (Configuration.LocalInstance.Locations.Contains(PathString))
            {
                Tracer.LogInfo("Запуск проверки письма с идентикатором '" + EntryID + "' на принятие решения о фильтрации");

                List<MailItem> MessagesList = new List<MailItem>();
                MessagesList.Add(Message);

                // The message goes alone in the list. The fifth argument is the inverse of bStop,
                // and the sixth is true whenever bStop is set and otherwise equals bWaitForSent.
                // Example: with "{STOP}" and no "{WAIT}", the fifth to seventh arguments are
                // false, true, false.
                OutlookUtility.StartMessagesFiling(MessagesList, PathString, string.Empty, true, !bStop, bStop ? true : bWaitForSent, bWaitForSent, false, null);
            }
            else
            {
                // The categories were already stripped and saved above, so a message that is moved
                // back keeps only its ordinary categories, and its EntryID stays in
                // ProcessedFolderEntryIDs.
                Tracer.LogInfo("Запуск проверки письма с идентикатором '" + EntryID + "', но не нашли путь '" + (PathString ?? "absent") + "' в списке очереди фильтрации");
                // Not filed: the pass moves the message back to the Inbox.
                OutlookUtility.MessagesInRulesProcessing.Remove(EntryID);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces a managed rule with one of ruleTypeNeeded when its type differs, keeping its
        /// name, enabled state, conditions, markers and execution order. With a matching type it
        /// returns true at once and rNew stays null, which SetRules checks before using rNew. The
        /// rule's data is captured through TransformRuleToInfo before the rule at the 1-based
        /// nOldPosInRules is removed; a rule that is not managed returns false and is left
        /// unchanged.
        /// </summary>
        internal static bool ApplyRulesProperties(Rule rOld, Microsoft.Office.Interop.Outlook.Rules Rules, int nOldPosInRules, OlRuleType ruleTypeNeeded, out Rule rNew, bool bSaveRules)
        {
            rNew = null;

            try
            {
                if (ruleTypeNeeded == rOld.RuleType)
                    return true;

                // Save original execution order
                int nExecutionOrder = rOld.ExecutionOrder;

                // Get common rule props
                RuleInfo ri;
                if (!TransformRuleToInfo(rOld, out ri, false))
                    return false;

                Rules.Remove(nOldPosInRules);

                //
                // Create proper type rule
                //
                rNew = Rules.Create(ri.Name, ruleTypeNeeded);

                bool bContainsAnyCondition;
                ri.IsEmpty(out bContainsAnyCondition);

                // The new rule is enabled only if the old one was and IsEmpty reported at least
                // one condition.
                rNew.Enabled = ri.RuleEnabled ? bContainsAnyCondition : false;

                SetRuleStateAccordingToType(rNew, ruleTypeNeeded);

                // Common Rule properties
                SetRuleFilters(rNew, ri, false);

                // Common Rule Actions
                RuleSetup(rNew, ri.FilingDestination, ri.LeaveACopy, false, ri.IsCommonRule, ruleTypeNeeded == OlRuleType.olRuleSend);

                // Move on the new position in Rules.
                Boolean bMoveUp = rNew.ExecutionOrder < nExecutionOrder;

                // The order is stepped by one per assignment until it equals the saved value.
                // Example: saved 3 and created at 5 gives bMoveUp false, so 5 becomes 4, then 3.
                while(rNew.ExecutionOrder != nExecutionOrder)
                    rNew.ExecutionOrder += (bMoveUp ? 1 : -1);

                // Saving is left to the caller when bSaveRules is false.
                if (bSaveRules == true)
                    Rules.Save(Missing.Value);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return false;
            }
        }

        /// <summary>
        /// Sets the actions a managed rule needs. Receive rules move mail to the tracking folder,
        /// category clearing is on for every type except send rules, and Stop is always enabled,
        /// which IsRuleOurManaged requires before it counts a rule as managed. Before the folder
        /// has been set up, GetRulesFolder returns null here.
        /// </summary>
        internal static bool SetRuleStateAccordingToType(Rule rule, OlRuleType ruleType)
        {
            try

            {
                if (ruleType == OlRuleType.olRuleReceive)
                {
                    rule.Actions.MoveToFolder.Folder = GetRulesFolder();
                    rule.Actions.MoveToFolder.Enabled = true;
                }

                rule.Actions.ClearCategories.Enabled = (ruleType != OlRuleType.olRuleSend);

                rule.Actions.Stop.Enabled = true;

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        // Collects information of our rules
        internal static List<RuleInfo> GetOurRules()
        {
            // Returns a RuleInfo for every managed rule that is not common; common and unmanaged
            // rules are skipped. A null collection gives an empty list, and an exception part-way
            // returns the entries gathered so far.
            List<RuleInfo> Info = new List<RuleInfo>();

            try
            {
                Microsoft.Office.Interop.Outlook.Rules Rules = GetRulesInterface();
                if (Rules == null)
                    return Info;

                for (int RulesIndex = 1; RulesIndex <= Rules.Count; RulesIndex++)
                {
                    // Find our rule
                    Rule rule = Rules[RulesIndex];

                    try
                    {
                        RuleInfo ri;

                        // bIgnoreCommon is true, which keeps common rules out of exports and
                        // backups.
                        if (!TransformRuleToInfo(rule, out ri, true))
                            continue;

                        Info.Add(ri);
                    }
                    finally
                    {
                        // Each rule is released in finally, which also runs when continue skips
                        // it.
                        Marshal.ReleaseComObject(rule);
                        rule = null;
                    }
                }

                Marshal.ReleaseComObject(Rules);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }

            return Info;
        }

        // Transforms Outlook Rule to Rule Information entity
        internal static bool TransformRuleToInfo(Rule rule, out RuleInfo info, bool bIgnoreCommon)
        {
            // Builds a RuleInfo from a managed rule, or returns false with info null or partly
            // filled. The "{STOP}" marker becomes LeaveACopy and the "{path}" text becomes
            // FilingDestination, matching RuleSetup, which writes "{STOP}" when a copy is to be
            // left. Condition lists are copied only from enabled conditions, so a disabled
            // condition's text is not carried over.
            info = null;

            try
            {
                bool bIsCommonRule;

                if (!IsRuleOurManaged(rule, out bIsCommonRule))
                    return false;

                if (bIsCommonRule && bIgnoreCommon)
                    return false;

                info = new RuleInfo();

                // Get filing path and do not leave copy
                if (!GetRulesCategories(rule, out info.FilingDestination, out info.LeaveACopy))
                    return false;

                // Common filtering props
                info.RuleEnabled = rule.Enabled;
                info.Name = rule.Name;

                info.IsCommonRule = bIsCommonRule;
                info.IsOutgoing = rule.RuleType == OlRuleType.olRuleSend;

                if (rule.Conditions.Body.Enabled)
                    foreach (object o in rule.Conditions.Body.Text as string[])
                        info.lsFilterBody.Add(o as string);

                if (rule.Conditions.Subject.Enabled)
                    foreach (object o in rule.Conditions.Subject.Text as string[])
                        info.lsFilterSubject.Add(o as string);

                if (rule.Conditions.SenderAddress.Enabled)
                    foreach (string sender in rule.Conditions.SenderAddress.Address as string[])
                        info.lsFilterFrom.Add(sender);

                if (rule.Conditions.RecipientAddress.Enabled)
                    foreach (string recipient in rule.Conditions.RecipientAddress.Address as string[])
                        info.lsFilterTo.Add(recipient);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        // Is rule managed by us
        internal static bool IsRuleOurManaged(Rule rule, out bool bCommonRule)
        {
            // A rule counts as managed when its Stop action is enabled and it is either a receive
            // rule moving mail to the folder named exactly "ixvoTra's rules track folder" or a
            // send rule carrying "{WAIT}". bCommonRule is set only for managed rules, to whether
            // an entry equals "[FILED] from: " exactly; any exception gives false with bCommonRule
            // false.
            bCommonRule = false;

            try
            {
                if (rule == null || rule.Actions == null)
                    return false;

                bool bIsReceiveRule = rule.RuleType == OlRuleType.olRuleReceive
                                      &&
                                      (
                                       rule.Actions.MoveToFolder != null
                                       && rule.Actions.MoveToFolder.Folder != null
                                       && rule.Actions.MoveToFolder.Folder.Name == "ixvoTra's rules track folder"
                                      );

                bool bIsSendRule = rule.RuleType == OlRuleType.olRuleSend && IsOutgoingRuleWithWait(rule);

                if (bIsReceiveRule || bIsSendRule)
                {
                    if (rule.Actions.Stop.Enabled)
                    {
                        bCommonRule = new List<string>(rule.Actions.AssignToCategory.Categories as string[]).Contains("[FILED] from: ");

                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        // Moves rule to the first execution position.
        internal static bool MoveRuleToTop(Rule rule)
        {
            // Each assignment lowers the execution order by one until it reaches 1; an order of 4
            // takes three steps. Nothing is saved here; the callers save afterwards.
            try
            {
                if (rule == null)
                    return false;

                while (rule.ExecutionOrder > 1)
                    rule.ExecutionOrder -= 1;

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoSilentProcess(ex);

                return false;
            }
        }

        // Applies general rule list.
        internal static bool SetRules(List<RuleInfo> ri, bool merge, bool bApplyAsCommon)
        {
            // Writes a list of RuleInfo into Outlook. Each non-empty entry updates the first rule
            // with the same name, managed or not, or creates a new rule of the matching type. The
            // rule's type is corrected through ApplyRulesProperties, then its conditions, markers,
            // tracking-folder move and Stop action are set and the collection is saved after each
            // rule. With bApplyAsCommon the caller's list is reversed in place, so moving each
            // rule to the top leaves them in list order: X, Y becomes Y, X, and X ends above Y.
            Microsoft.Office.Interop.Outlook.Rules Rules = null;

            try
            {
                Rules = GetRulesInterface();

                if (Rules == null)
                    return false;

                if (bApplyAsCommon)
                    ri.Reverse();

                MAPIFolder folder = GetRulesFolder();

                foreach (RuleInfo rule in ri)
                {
                    bool bContainsAnyCondition = false;

                    if (rule == null || rule.IsEmpty(out bContainsAnyCondition))
                        continue;

                    int nPos = 0;

                    // The position is 1-based and stays 0 when no rule has this name.
                    bool bQuitWorkEarly = FindOurRuleInRulesArray(Rules, rule.Name, ref nPos, null);

                    Rule rlNew = null;

                    if (bQuitWorkEarly)
                        rlNew = Rules[nPos];
                    else
                        rlNew = Rules.Create(rule.Name, rule.IsOutgoing ? OlRuleType.olRuleSend

                                                                        : OlRuleType.olRuleReceive);

                    // A rule without conditions is always disabled; a rule with conditions takes
                    // the saved Enabled state, unless it is merged into an existing rule, which
                    // keeps its own.
                    if(!bContainsAnyCondition || !merge || !bQuitWorkEarly)
                        rlNew.Enabled = rule.RuleEnabled ? bContainsAnyCondition : false;

                    // When merge is set and a rule with this name already exists, this block is
                    // skipped, so that rule keeps its conditions and actions and only the Enabled
                    // line above may change it.
                    if (!merge || bQuitWorkEarly == false)
                    {
                        Rule rNewer;
                        // For a newly created rule the type already matches, so the call returns
                        // at once and rlNew is kept; an existing rule of the other type is
                        // replaced and rNewer takes its place.
                        if (ApplyRulesProperties(rlNew, Rules, nPos, rule.IsOutgoing ? OlRuleType.olRuleSend : OlRuleType.olRuleReceive, out rNewer, true) && rNewer != null)
                            rlNew = rNewer;

                        SetRuleFilters(rlNew, rule, merge);

                        RuleSetup(rlNew, rule.FilingDestination, rule.LeaveACopy, false, bApplyAsCommon, rule.IsOutgoing);

                        if (!rule.IsOutgoing)
                        {
                            rlNew.Actions.MoveToFolder.Folder = folder;
                            rlNew.Actions.MoveToFolder.Enabled = true;
                        }

                        rlNew.Actions.Stop.Enabled = true;

                        if (bApplyAsCommon)
                            MoveRuleToTop(rlNew);

                        Rules.Save(Missing.Value);
                    }

                    if (rlNew != null)
                    {
                        Marshal.ReleaseComObject(rlNew);
                    }
                }

                // Runs after all writes, so execution orders are renumbered and common rules put
                // first once more; its result is not checked.
                ApplyRules();

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
            finally
            {
                if (Rules != null)
                {
                    Marshal.ReleaseComObject(Rules);
                }
            }
        }

        // Set filtering rule filters
        internal static void SetRuleFilters(Rule rule, RuleInfo info, bool merge)
        {
            // Apply only if not empty
            try
            {
                // With merge, each condition gets the union of its current entries and the new
                // ones, current ones first, with duplicates compared case-sensitively; without
                // merge the new lists replace them. Example: current subjects "a", "b" merged with
                // "b", "c" give "a", "b", "c".
                if (merge)
                {
                    // Body
                    List<string> bodyKeys = new List<string>(rule.Conditions.Body.Text as string[] ?? new string[0]);

                    foreach (string key in info.lsFilterBody)
                        if (!bodyKeys.Contains(key))
                            bodyKeys.Add(key);

                    // The single equals sign assigns Enabled and then tests it, so an empty list
                    // disables the condition and leaves its old text in place.
                    if (rule.Conditions.Body.Enabled = bodyKeys.Count > 0)
                        rule.Conditions.Body.Text = bodyKeys.ToArray();

                    // Subject
                    List<string> subjectKeys = new List<string>(rule.Conditions.Subject.Text as string[] ?? new string[0]);

                    foreach (string key in info.lsFilterSubject)
                        if (!subjectKeys.Contains(key))
                            subjectKeys.Add(key);

                    if (rule.Conditions.Subject.Enabled = subjectKeys.Count > 0)
                        rule.Conditions.Subject.Text = subjectKeys.ToArray();

                    // From
                    List<string> senders = new List<string>(rule.Conditions.SenderAddress.Address as string[] ?? new string[0]);

                    foreach (string sender in info.lsFilterFrom)
                        if (!senders.Contains(sender))
                            senders.Add(sender);

                    // The sender condition is switched off for any rule that is not a receive
                    // rule, even when senders were supplied.
                    if (rule.Conditions.SenderAddress.Enabled = senders.Count > 0 && rule.RuleType == OlRuleType.olRuleReceive)
                        rule.Conditions.SenderAddress.Address = senders.ToArray();

                    // To
                    List<string> recipients = new List<string>(rule.Conditions.RecipientAddress.Address as string[] ?? new string[0]);

                    foreach (string recipient in info.lsFilterTo)
                        if (!recipients.Contains(recipient))
                            recipients.Add(recipient);

                    if (rule.Conditions.RecipientAddress.Enabled = recipients.Count > 0)
                        rule.Conditions.RecipientAddress.Address = recipients.ToArray();
                }
                else
                {
                    // Body
                    if (rule.Conditions.Body.Enabled = info.lsFilterBody.Count > 0)
                        rule.Conditions.Body.Text = info.lsFilterBody.ToArray();

                    // Subject
                    if (rule.Conditions.Subject.Enabled = info.lsFilterSubject.Count > 0)
                        rule.Conditions.Subject.Text = info.lsFilterSubject.ToArray();

                    // From
                    if (rule.Conditions.SenderAddress.Enabled = info.lsFilterFrom.Count > 0 && rule.RuleType == OlRuleType.olRuleReceive)
                        rule.Conditions.SenderAddress.Address = info.lsFilterFrom.ToArray();

                    // To
                    if (rule.Conditions.RecipientAddress.Enabled = info.lsFilterTo.Count > 0)
                        rule.Conditions.RecipientAddress.Address = info.lsFilterTo.ToArray();
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        // Set filing rule actions
        internal static void RuleSetup(Rule r, string sPath, bool bLeaveOriginal, bool bAddCategory2, bool bCommonRule, bool bOutgoingRule)
        {
            // Rewrites the marker categories of a rule's assign-to-category action and enables it;
            // other categories on the rule are kept. An empty action starts from "{path}" plus
            // sPath. Existing "{path}" entries are replaced when they differ ignoring case, unless
            // bAddCategory2 is set. "{STOP}" is added when bLeaveOriginal is set and removed
            // otherwise, while "[FILED] from: " follows bCommonRule and "{WAIT}" follows
            // bOutgoingRule. Example: no categories, sPath "Projects", copy kept, not common,
            // outgoing gives "{path}Projects", "{STOP}", "{WAIT}".
            try
            {
                string[] strs = r.Actions.AssignToCategory.Categories as string[];

                if (strs == null || strs.Length == 0)
                    strs = new string[1] {"{path}" + sPath};

                List<string> lsCategories = new List<string>(strs);

                bool bHasStop = false, bHasPath = false;
                int nStopPos = -1;

                for (int i = 0; i < lsCategories.Count; i++)
                {
                    string cat = lsCategories[i];

                    if (!bHasStop && cat.StartsWith("{STOP}"))
                    {
                        bHasStop = true;
                        nStopPos = lsCategories.IndexOf(cat);
                    }
                    else if (cat.StartsWith("{path}"))
                    {
                        bHasPath = true;

                        string sCurrentPath = cat.Substring(6);

                        // The comparison ignores case, so "{path}projects" is left as it is for
                        // sPath "Projects".
                        if ((sCurrentPath.ToLower() != sPath.ToLower()) && !bAddCategory2)
                            lsCategories[i] = "{path}" + sPath;
                    }
                }

                // Fix leave original
                if (bLeaveOriginal && !bHasStop)
                {
                    lsCategories.Add("{STOP}");
                }
                else if (!bLeaveOriginal)
                {
                    // Only the first "{STOP}" entry found is removed.
                    if (bHasStop && nStopPos >= 0 && nStopPos < lsCategories.Count)
                        lsCategories.RemoveAt(nStopPos);
                }

                if (!bHasPath && !bAddCategory2)
                {
                    lsCategories.Add("{path}" + sPath);
                }

                // Fix common rule mark
                if (bCommonRule && !lsCategories.Contains("[FILED] from: "))
                    lsCategories.Add("[FILED] from: ");
                else if (!bCommonRule && lsCategories.Contains("[FILED] from: "))
                    lsCategories.Remove("[FILED] from: ");

                // Wait for sent is kept for outgoing rules only.
                if (bOutgoingRule && !lsCategories.Contains("{WAIT}"))
                    lsCategories.Add("{WAIT}");
                else if (!bOutgoingRule && lsCategories.Contains("{WAIT}"))
                    lsCategories.Remove("{WAIT}");

                r.Actions.AssignToCategory.Categories = lsCategories.ToArray();

                r.Actions.AssignToCategory.Enabled = true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        // Exports rules to file
        public static bool ExportRules(String XmlFilename)
        {
            // Writes the managed, non-common rules to XmlFilename as an XML-serialised
            // List<RuleInfo>, replacing any existing file. An empty name, or one containing a
            // character from Path.GetInvalidPathChars, returns false before Outlook is touched.
            try
            {
                if (string.IsNullOrEmpty(XmlFilename))
                    return false;

                List<char> aInvalidChars = new List<char>(Path.GetInvalidPathChars());
                foreach (char cInvChar in XmlFilename)
                {
                    if (aInvalidChars.Contains(cInvChar))
                        return false;
                }

                List<RuleInfo> rules = GetOurRules();

                XmlSerializer ser = new XmlSerializer(typeof (List<RuleInfo>));

                StringWriter writer = new StringWriter();

                ser.Serialize(writer, rules);

                File.WriteAllText(XmlFilename, writer.ToString());

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }

        }

        // Imports rules from file
        public static bool ImportRules(String XmlFilename, bool MergeRules, bool ApplyAsCommon)
        {
            // Reads the whole file and applies it through ImportRulesText and SetRules; an empty
            // or invalid name, or a file that does not exist, returns false without changing any
            // rule.
            try
            {
                if (string.IsNullOrEmpty(XmlFilename))
                    return false;

                List<char> aInvalidChars = new List<char>(Path.GetInvalidPathChars());
                foreach (char cInvChar in XmlFilename)
                {
                    if (aInvalidChars.Contains(cInvChar))
                        return false;
                }

                if (!File.Exists(XmlFilename))
                    return false;

                string sContent = File.ReadAllText(XmlFilename);

                return ImportRulesText(sContent, MergeRules, ApplyAsCommon);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        // Imports rules from text
        public static bool ImportRulesText(String XmlContents, bool MergeRules, bool ApplyAsCommon)
        {
            // Deserialises a List<RuleInfo> and passes it to SetRules, whose result is returned;
            // XML that fails to deserialise is caught and reported as false.
            try
            {
                if (string.IsNullOrEmpty(XmlContents))
                    return false;

                XmlSerializer ser = new XmlSerializer(typeof (List<RuleInfo>));

                StringReader reader = new StringReader(XmlContents);

                List<RuleInfo> rules = ser.Deserialize(reader) as List<RuleInfo>;

                return SetRules(rules, MergeRules, ApplyAsCommon);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        // Removes common rules only
        public static bool RemoveCommonRules()
        {
            // Deletes managed rules whose categories contain "[FILED] from: " and saves. The index
            // advances only when nothing was removed, because Remove shifts the next rule into the
            // same position. Example: with common rules at 2 and 3 of four, index 2 is removed
            // twice and the loop ends at index 3. A null collection throws and the method returns
            // false.
            try
            {
                Tracer.LogInfo("Удаляем общее правило");

                Microsoft.Office.Interop.Outlook.Rules Rules = GetRulesInterface();

                int RulesIndex = 1;

                while (RulesIndex <= Rules.Count)
                {
                    bool bCommonRule = false;

                    IsRuleOurManaged(Rules[RulesIndex], out bCommonRule);

                    if (bCommonRule)
                    {
                        Rules.Remove(RulesIndex);
                    }
                    else
                        RulesIndex++;
                }

                Rules.Save(Missing.Value);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        // Checks whether a rule with given name exists
        internal static bool DoesRuleExist(string ruleName, string strExceptThisName)
        {
            // True when any rule, managed or not, has exactly this name, unless strExceptThisName
            // equals it; an empty name returns false without fetching rules. Example: with a rule
            // named "A", the arguments "A" and "B" give true, while "A" and "A" give false.
            if (string.IsNullOrEmpty(ruleName))
                return false;

            Microsoft.Office.Interop.Outlook.Rules Rules = null;

            try
            {
                int nPos = -1;

                Rules = GetRulesInterface();

                return FindOurRuleInRulesArray(Rules, ruleName, ref nPos, strExceptThisName);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
            finally
            {
                if (Rules != null)
                {
                    Marshal.ReleaseComObject(Rules);
                }
            }
        }

        // Finds our rule with given name in rules array
        internal static bool FindOurRuleInRulesArray(Microsoft.Office.Interop.Outlook.Rules Rules, string ruleToMatchName, ref int ourRulePosition, string strExceptThisName)
        {
            // Searches by exact, case-sensitive name in collection order and stores the 1-based
            // position of the first match; when nothing matches, ourRulePosition keeps its
            // previous value.
            try
            {
                for (int i = 1; i <= Rules.Count; i++)
                {
                    // Find our rule

                    Rule rule = Rules[i];

                    if (rule.Name == ruleToMatchName)
                    {
                        // A match is skipped only when strExceptThisName equals the rule's name.
                        if (string.IsNullOrEmpty(strExceptThisName) || strExceptThisName != rule.Name)
                        {
                            ourRulePosition = i;
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        // Removes all rules passed in rules array
        public static bool ClearRulesList()
        {
            // Removes every rule in the collection, managed or not, always taking index 1 until
            // none remain, then saves.
            try
            {
                Microsoft.Office.Interop.Outlook.Rules Rules = GetRulesInterface();

                while(Rules.Count > 0)
                    Rules.Remove(1);

                Rules.Save(Missing.Value);

                Marshal.ReleaseComObject(Rules);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        /// <summary>
        /// True when at least one managed, enabled rule of an allowed type matches the message;
        /// each rule is released after it is tested, also on the early return. A null message or
        /// rules collection gives false.
        /// </summary>
        public static bool DoesMessagePassesAnyRuleCriteria(MailItem Message, bool SkipReceiveRules)
        {
            Microsoft.Office.Interop.Outlook.Rules Rules = null;

            try
            {
                Rules = GetRulesInterface();

                if (Message == null || Rules == null)
                    return false;

                for (int i = 1; i <= Rules.Count; i++)
                {
                    Rule rule = Rules[i];

                    try
                    {
                        if (DoesMessagePasseRule(Message, rule, SkipReceiveRules) == true)
                            return true;
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(rule);
                        rule = null;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return false;
            }
            finally
            {
                if (Rules != null)
                {
                    Marshal.ReleaseComObject(Rules);
                }
            }
        }

        /// <summary>
        /// Matches only managed rules, common ones included, and only enabled ones; receive rules
        /// are skipped when SkipReceiveRules is set. Each filter is a case-insensitive substring
        /// test, and a single match in the body, subject, sender or any recipient address is
        /// enough. Example: the subject filter "invoice" matches the subject "Re: INVOICE 12".
        /// </summary>
        private static bool DoesMessagePasseRule(MailItem Message, Rule rule, bool SkipReceiveRules)
        {
            try
            {
                RuleInfo ri = null;

                if (!TransformRuleToInfo(rule, out ri, false))
                    return false;

                if (!ri.RuleEnabled || (SkipReceiveRules == true && rule.RuleType == OlRuleType.olRuleReceive))
                    return false;

                bool bFoundAnyFilterMatch = false;

                foreach (string b in ri.lsFilterBody)
                    if (Message.Body.ToLower().Contains(b.ToLower()))
                    {
                        bFoundAnyFilterMatch = true;
                        break;
                    }

                bool bFoundAnySubjectMatch = false;

                foreach (string b in ri.lsFilterSubject)
                    if (Message.Subject.ToLower().Contains(b.ToLower()))
                    {
                        bFoundAnySubjectMatch = true;
                        break;
                    }

                bool bFoundAnyFromMatch = false;

                foreach (string b in ri.lsFilterFrom)
                    if (Message.SenderEmailAddress.ToLower().Contains(b.ToLower()))
                    {
                        bFoundAnyFromMatch = true;
                        break;
                    }

                // The break leaves only the recipient loop; the outer loop goes on, which does not
                // change the result once the flag is true.
                bool bFoundAnyToMatch = false;

                foreach (string b in ri.lsFilterTo)
                    foreach (Recipient r in Message.Recipients)
                        if (r.Address.ToLower().Contains(b.ToLower()))
                        {
                            bFoundAnyToMatch = true;
                            break;
                        }

                return bFoundAnyFilterMatch || bFoundAnySubjectMatch || bFoundAnyFromMatch || bFoundAnyToMatch;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
        }

        /// <summary>
        /// When Backup is set, it first writes the managed, non-common rules to RulesBackupPath and
        /// returns false if that fails. It then deletes every managed rule, common ones included,
        /// and calls frmRulesManager.ReloadRulesTimer.
        /// </summary>
        public static bool DisableRules(bool Backup)
        {
            try
            {
                // Make backup
                if (Backup && !BackupRules())
                    return false;

                // Remove our rules
                if (!RemoveOurRules())
                    return false;

                frmRulesManager.ReloadRulesTimer();

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return false;
            }
        }

        /// <summary>
        /// Re-creates the rules saved by BackupRules in replace mode, not as common rules, then
        /// reorders the whole list with ApplyRules; a backup file that does not exist makes it
        /// return false.
        /// </summary>
        public static bool EnableRules()
        {
            try
            {
                // ReLoad rules
                if (!RestoreRulesBackup())
                    return false;

                if (!ApplyRules())
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes every managed rule, common or not, moving the index only past the rules it
        /// keeps, and saves; each rule object is released whether it was removed or kept.
        /// </summary>
        public static bool RemoveOurRules()
        {
            Microsoft.Office.Interop.Outlook.Rules Rules = null;

            try
            {
                Rules = GetRulesInterface();

                if (Rules == null)
                    return false;

                int RulesIndex = 1;

                while (RulesIndex <= Rules.Count)
                {
                    Rule rule = Rules[RulesIndex];

                    bool bCommonRule = false;

                    if (IsRuleOurManaged(rule, out bCommonRule))
                    {
                        Rules.Remove(RulesIndex);

                        Marshal.ReleaseComObject(rule);
                        rule = null;
                    }
                    else
                    {
                        RulesIndex++;

                        Marshal.ReleaseComObject(rule);
                        rule = null;
                    }
                }

                Rules.Save(Missing.Value);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);

                return false;
            }
            finally
            {
                if (Rules != null)
                {
                    Marshal.ReleaseComObject(Rules);
                }
                Rules = null;
            }
        }

        public static bool BackupRules()
        {
            // RulesBackupPath lies in a folder under the user's application data directory, which
            // is created first; an error from that step is not caught here.
            Directory.CreateDirectory(Path.GetDirectoryName(RulesBackupPath));
            return ExportRules(RulesBackupPath);
        }

        public static bool RestoreRulesBackup()
        {
            // Uses replace mode and not common, so each backed-up rule is rewritten onto any
            // existing rule with the same name instead of being merged into it.
            return ImportRules(RulesBackupPath, false, false);
        }
    }
}
