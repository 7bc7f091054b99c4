/*
 * Static helpers for an Outlook add-in that saves mail items as .msg files into configured folder
 * locations. DoFiling gathers MailItems from an inspector or explorer, shows a location dialog and
 * hands them to StartMessagesFiling on a new thread. That method holds the CanFile event for the
 * whole batch, runs MailFilingBatch on a worker thread and may show a summary. Sent items carrying
 * a reference, and items dropped into template subfolders kept in step by CheckFilingFolders, are
 * filed the same way without a dialog. Methods share the static Application, the user address
 * lists and Configuration.LocalInstance, and support and activation mails are composed here as
 * well.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Outlook;
using System.Threading;
using System.Windows.Forms;
using LantaRix.OutlookStorage;
using System.IO;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;
using Recipient = Microsoft.Office.Interop.Outlook.Recipient;
using Message = LantaRix.OutlookStorage.Message;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Web;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Holds only static members. The Application property must be set before the Outlook-facing
    /// methods run, since they dereference it directly and only ProcessFilingFolders checks it for
    /// null.
    /// </summary>
    public class OutlookUtility
    {
        /// <summary>
        /// MessageClass that MarkMessageFiled writes to flag a filed item; passing Marked false
        /// writes the plain "IPM.Note" class back instead.
        /// </summary>
        public const string __ixvoTraFiledMessageClass = "IPM.Note.ixvoTraAddin.Filed";
        /// <summary>
        /// Name of the folder under the mailbox root that CheckFilingFolders creates or removes.
        /// That method finds it with StartsWith, so a copy renamed with a suffix is still found,
        /// whereas ProcessFilingFolders requires an exact name match.
        /// </summary>
        public const string __seFilerSpecialFolderName = "ixvoTra Cloud Sync";
        /// <summary>
        /// Per-user data file under roaming application data; MakeSupportEmail copies it into the
        /// support archive only when it exists.
        /// </summary>
        internal readonly static string addinDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ixvoTra\ixvoTra.dat";
        /// <summary>
        /// Auto-reset and initially signalled, so it acts as a lock that admits one
        /// StartMessagesFiling batch at a time: WaitOne takes the signal and the finally block
        /// there gives it back. Unlike a Monitor, it may be released from a thread other than the
        /// one that took it.
        /// </summary>
        public static EventWaitHandle CanFile = new EventWaitHandle(initialState: true,
                                                     mode: EventResetMode.AutoReset);
        /// <summary>
        /// Same one-at-a-time scheme as CanFile; both folder methods take it with WaitOne and give
        /// it back in their finally blocks.
        /// </summary>
        static EventWaitHandle CanCheckFolders = new EventWaitHandle(initialState: true,
                                             mode: EventResetMode.AutoReset);
        /// <summary>
        /// EntryIDs of template-folder items already queued for filing during the current
        /// ProcessFilingFolders pass; it is cleared at the end of each pass that completes without
        /// an exception.
        /// </summary>
        public static List<string> ProcessedTemplateFolderEmail = new List<string>();
        //внутренние данные
        private static Application Application_;
        /// <summary>
        /// Copy of the subject of the last support or activation mail, kept only when
        /// bPromptToSaveSentMessages is on.
        /// </summary>
        internal static string sCSavedSubject;
        /// <summary>
        /// When true, ShowOutlook returns without activating the Outlook main window.
        /// </summary>
        public static bool DontJumpOutlookWindow;
        /// <summary>
        /// Set by ShowMailLink before it displays the link mail, so that mail is displayed only
        /// once; MakeExplorerLink clears it whenever it creates a new link mail.
        /// </summary>
        public static bool bLinkItemVisible = false;
        /// <summary>
        /// File paths listed in the explorer link mail; MakeHTMLExplorerLink groups them by
        /// directory, and their count appears in the subject.
        /// </summary>
        public static List<string> lssExplorerFiles = new List<string>();
        /// <summary>
        /// Link mail reused across MakeExplorerLink calls; a new item is created only while this is
        /// null.
        /// </summary>
        public static MailItem olExplorerLinkItem = null;
        /// <summary>
        /// The user's own addresses. GetMessageDirection lowercases the sender and recipient
        /// addresses before Contains, so entries must be lowercase for those checks to match; the
        /// ReceivedByEntryID check compares without lowercasing. The support mail senders also
        /// queue these entries as fallback reply recipients.
        /// </summary>
        public static ClonableStringList cslUserEmails = new ClonableStringList();
        /// <summary>
        /// The user's display names, compared with ReceivedByName as given, without any case
        /// change; also queued as fallback reply recipients by the support mail senders.
        /// </summary>
        public static ClonableStringList cslUserNames = new ClonableStringList();
        public static bool bShowDalvemexOnInspectorClosed = false;
        /// <summary>
        /// Window handle that MakeSearch brings to the foreground; it starts as IntPtr.Zero.
        /// </summary>
        public static IntPtr pWindowOfDalveMex = IntPtr.Zero;
        /// <summary>
        /// Pattern searched in an HTML body by GetBillingInformation. .NET numbers unnamed groups
        /// before named ones, so Groups[1] there is the first capture, the word characters, "://"
        /// and dotted text before "/EmailAddress=", not UserTableID.
        /// </summary>
        private static readonly string regxEMAIL = @"<(\w+?:\/{2}[\w\.]+)\/EmailAddress=(?:[\w_\-\.]+)\/DirectoryName=<(?:.*?)>\/C=(?<UserTableID>\w+)\/O=\.{0,3}Contacts\/OU=[\w_\-]+\/CN=Recipients\/CN=(?:[\w_\-]+)>";
        private static readonly string regxEMAIL2 = @"{0}/DirectoryName=(.*?)/{}{}{}";
        public static bool BreakFiling = false;
        /// <summary>
        /// Whole-string address shape: a local part of word characters, dots, hyphens, plus signs
        /// or apostrophes, an @, then a domain with at least one more dot-separated label after the
        /// first.
        /// </summary>
        public static readonly string mailFormat = @"^[\w\.\-+']+@[\w\-]+(\.[\w\-]+)+$";
        public static List<string> MessagesInRulesProcessing = new List<string>();
        /// <summary>
        /// Backing fields for SentFolders and SentItemsForFiling; each is created on the first read
        /// of its property, so callers never see null.
        /// </summary>
        private static List<SentFolderInfo> listAvailableSentFolders = null;
        private static Dictionary<string, string> dictSentItemsForFiling = null;

        /// <summary>
        /// Outlook application object used throughout; it must be set before any filing or mail
        /// composition starts.
        /// </summary>
        public static Application Application
        {
            set { Application_ = value; }
            get { return Application_; }
        }
        public static List<SentFolderInfo> SentFolders
        {
            get
            {
                if (listAvailableSentFolders == null)
                    listAvailableSentFolders = new List<SentFolderInfo>();
                return listAvailableSentFolders;
            }
        }
        /// <summary>
        /// Maps the MD5 text produced by BuilUniqueIdentifier to a reference string.
        /// GetBillingInformation falls back to it when a message carries no billing value of its
        /// own, so keys must be built with that same method.
        /// </summary>
        public static Dictionary<string, string> SentItemsForFiling
        {
            get
            {
                if (dictSentItemsForFiling == null)
                    dictSentItemsForFiling = new Dictionary<string, string>();
                return dictSentItemsForFiling;
            }
        }
        public static string GetMyDocumentsFolder()
        {
            return System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
        public static string GetLocalAppDataFolder()
        {
            return System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }
        /// <summary>
        /// Makes the active explorer reload its view by switching to the default Inbox and straight
        /// back to the folder it showed. StartMessagesFiling calls this in its finally block so the
        /// view reflects items changed by filing. Any error goes to ProcessException.
        /// </summary>
        public static void RefreshCurrentFolder()
        {
            try
            {
                MAPIFolder mapiFolder_Inbox = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
                MAPIFolder mapiFolder_Now = Application.ActiveExplorer().CurrentFolder;
                Application.ActiveExplorer().CurrentFolder = mapiFolder_Inbox;
                Application.ActiveExplorer().CurrentFolder = mapiFolder_Now;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Classifies a message by testing it against the user's own addresses and default folders.
        /// Only items whose Sent property is true are examined, so an unsent draft returns Unknown.
        /// Sent and Received are independent flags, and a message can get both. COM failures are
        /// logged and yield Unknown; other exceptions go to ProcessException and also yield
        /// Unknown.
        /// </summary>
        private static MessageDirection GetMessageDirection(MailItem Message)
        {
            try
            {
                Tracer.LogInfo("OutlookUtility.GetMessageDirection");
                // Flags are ORed in. The tests of the form (flags & X) <= 0 below mean X has not
                // been set yet, so each later check runs only while the earlier ones have failed.
                MessageDirection messageDirection = MessageDirection.Unknown;
                Tracer.LogInfo("Message.Sent = " + (Message.Sent ? "true" : "false"));
                if (Message.Sent)
                {
                    if (!string.IsNullOrEmpty(Message.SenderEmailAddress))
                        if (cslUserEmails.Contains(Message.SenderEmailAddress.ToLower()))
                        {
                            Tracer.LogInfo("Message.Sent : Sender");
                            messageDirection |= MessageDirection.Sent;
                        }
                    // Fallback for Sent when the sender address did not match. The parent folder
                    // is compared with the default Sent Items folder using ==, a reference
                    // comparison of the two folder objects, unlike the EntryID comparison used for
                    // the Inbox further down.
                    if ((messageDirection & MessageDirection.Sent) <= 0)
                        if ((Message.Parent as MAPIFolder) == Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail))
                        {
                            Tracer.LogInfo("Message.Sent : Message.Parent == sentmail");
                            messageDirection |= MessageDirection.Sent;
                        }
                    // Two forms of each recipient address are tried, Address and
                    // AddressEntry.Address; the loop stops at the first recipient that belongs to
                    // the user.
                    foreach (Recipient recipient in Message.Recipients)
                    {
                        if (!string.IsNullOrEmpty(recipient.Address))
                            if (cslUserEmails.Contains(recipient.Address.ToLower()))
                            {
                                Tracer.LogInfo("Message.Sent : Recipient");
                                messageDirection |= MessageDirection.Received;
                                break;
                            }
                        if (!string.IsNullOrEmpty(recipient.AddressEntry.Address))
                            if (cslUserEmails.Contains(recipient.AddressEntry.Address.ToLower()))
                            {
                                Tracer.LogInfo("Message.Sent : Recipient");
                                messageDirection |= MessageDirection.Received;
                                break;
                            }
                    }
                    // Diagnostic only: when no recipient matched, the AddressEntry address of
                    // every recipient is written to the log before the folder-based checks run.
                    if ((messageDirection & MessageDirection.Received) <= 0)
                    {
                        Tracer.LogInfo("Message.Sent : not recipients address");
                        foreach (Recipient recipient in Message.Recipients)
                        {
                            Tracer.LogInfo("address = " + recipient.AddressEntry.Address);
                        }
                    }
                    // The remaining Received checks run in order and stop at the first success:
                    // parent EntryID equal to the default Inbox, parent named inbox in any letter
                    // case, ReceivedByName among the user names, and finally the ReceivedByEntryID
                    // recipient among the user addresses.
                    if ((messageDirection & MessageDirection.Received) <= 0)
                        if ((Message.Parent as MAPIFolder).EntryID == Message.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).EntryID)
                        {
                            Tracer.LogInfo("Message.Sent : Message.Parent == Message.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).EntryID");
                            messageDirection |= MessageDirection.Received;
                        }
                    // Matches any parent folder whose name lowercases to "inbox", which also
                    // covers an Inbox folder other than the default one.
                    if ((messageDirection & MessageDirection.Received) <= 0)
                    {
                        Tracer.LogInfo("Message.Sent : Message.Parent == inbox");
                        if ((Message.Parent as MAPIFolder).Name.ToLower() == "inbox")
                        {
                            Tracer.LogInfo("Message.Sent : Message.Parent == inbox");
                            messageDirection |= MessageDirection.Received;
                        }
                    }
                    if ((messageDirection & MessageDirection.Received) <= 0)
                    {
                        Tracer.LogInfo("Message.Sent : try mailboxowner");
                        if (cslUserNames.Contains(Message.ReceivedByName))
                        {
                            Tracer.LogInfo("Message.Sent : mailboxowner = " + Message.ReceivedByName);
                            messageDirection |= MessageDirection.Received;
                        }
                    }
                    // Any exception from resolving ReceivedByEntryID is swallowed, so the method
                    // still returns the flags it has found so far. This comparison does not
                    // lowercase the address.
                    if ((messageDirection & MessageDirection.Received) <= 0)
                    {
                        Tracer.LogInfo("Message.Sent : received by");
                        try
                        {
                            Recipient receivedByAddress = Application.Session.GetRecipientFromID(Message.ReceivedByEntryID);
                            if (receivedByAddress != null)
                                if (cslUserEmails.Contains(receivedByAddress.AddressEntry.Address))
                                {
                                    Tracer.LogInfo("Message.Sent : mailboxowner = " + Message.ReceivedByName);
                                    messageDirection |= MessageDirection.Received;
                                }
                        }
                        catch { }
                    }
                }
                // Example: the user mails a colleague and copies themselves. The sender matches
                // cslUserEmails and so does one recipient, so the result is Sent | Received.
                Tracer.LogInfo("GetMessageDirection:return " + messageDirection);
                return messageDirection;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Tracer.LogError("OutlookUtility.GetMessageDirection:" + ProcessException.GetMessageString(ex));
                return MessageDirection.Unknown;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return MessageDirection.Unknown;
            }
        }
        /// <summary>
        /// Builds the .msg file name for a message from the configured filename template. Each
        /// token value is prepared first: the sender name is cut to 30 characters, the user
        /// reference to 20, an empty subject becomes the {msg} token, and the direction becomes
        /// token text. After the template is applied, every character that Windows forbids in file
        /// names is replaced by an underscore.
        /// </summary>
        public static string BuildMessageFilename(string UserReference, MailItem Message)
        {
            string filename = Message.SenderName ?? string.Empty,
                    shortSubject = Message.Subject ?? string.Empty;
            if (string.IsNullOrEmpty(shortSubject))
                shortSubject = "{msg}";
            // The reference is used only when bAddUserRef is on and UserReference is not null. A
            // space is appended to it, so the value ends in a space unless it is truncated.
            string shortUserRef = Configuration.LocalInstance.bAddUserRef && (UserReference != null) ? (UserReference + " ") : string.Empty;
            // Truncation example: a 25-character reference plus its space is 26 characters, over
            // 20, so it becomes the first 19 characters followed by "*", 20 in all. The sender
            // below is cut the same way at 30: 29 characters plus "*".
            shortUserRef = shortUserRef.Length > 20 ? shortUserRef.Substring(0, 19) + "*" : shortUserRef;
            filename = filename.Length > 30 ? filename.Substring(0, 29) + "*" : filename;
            var dictParams = new Dictionary<TemplateConstantType, object>();
            // SentOn feeds the date token; the sender goes in trimmed and the subject unchanged.
            dictParams.Add(TemplateConstantType.Date, Message.SentOn);
            dictParams.Add(TemplateConstantType.Sender, filename.Trim());
            dictParams.Add(TemplateConstantType.Subject, shortSubject);
            dictParams.Add(TemplateConstantType.Reference, shortUserRef);
            // Direction tokens come in two spellings for two template constants. Received_Sent
            // gets {rcved} and/or {sent}, and Rcv_sd gets {rcv} and/or {sd}. A message with both
            // flags gets both tokens in that order; one with neither gets an empty value.
            MessageDirection messageDirection = GetMessageDirection(Message);
            string sReceivedString = string.Empty;
            if ((messageDirection & MessageDirection.Received) > 0)
                sReceivedString += "{rcved}";
            if ((messageDirection & MessageDirection.Sent) > 0)
                sReceivedString += "{sent}";
            sReceivedString = sReceivedString.Trim();
            dictParams.Add(TemplateConstantType.Received_Sent, sReceivedString);
            string sSentString = string.Empty;
            if ((messageDirection & MessageDirection.Received) > 0)
                sSentString += "{rcv}";
            if ((messageDirection & MessageDirection.Sent) > 0)
                sSentString += "{sd}";
            sSentString = sSentString.Trim();
            dictParams.Add(TemplateConstantType.Rcv_sd, sSentString);
            string filenameResult = Configuration.LocalInstance.ftFilename.BuildFilename(dictParams) + ".msg";
            // The "*" truncation marker is itself a forbidden file name character on Windows, so a
            // truncated sender or reference ends in "_" in the final name.
            var invalidChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidChars)
                filenameResult = filenameResult.Replace(invalidChar, '_');
            filenameResult = Regex.Replace(filenameResult, @"[" + new string(Path.GetInvalidFileNameChars()) + @"]", string.Empty, RegexOptions.CultureInvariant);
            return filenameResult;
        }
        /// <summary>
        /// Files the item open in an inspector. Non-mail items and an inspector without a current
        /// item are ignored. The suggestion address is preselected before the location dialog
        /// opens, and filing starts only when the dialog returns OK, using the path and reference
        /// chosen there, without folder replication.
        /// </summary>
        public static void DoFiling(Inspector Inspector)
        {
            if (Inspector == null) return;
            if (Inspector.CurrentItem == null) return;
            if (!(Inspector.CurrentItem is MailItem)) return;
            LetsPreselectAddress((MailItem)Inspector.CurrentItem);        //добавл€ем getsuggeston
            var currentMessage = (Inspector.CurrentItem as MailItem);
            LetsPreselectAddress(currentMessage);        //добавл€ем getsuggeston
            List<MailItem> lstMessages = new List<MailItem>()
                                         {
                                             currentMessage
                                         };
            var frm = new frmLocations(LocationManagerMode.Filing, false);
            var dialogResult = frm.ShowDialog();
            Tracer.LogInfo("After location form, " + dialogResult);
            if (dialogResult == DialogResult.OK)
            {
                // StartFilingInBackground returns at once and the filing waits on CanFile in its
                // own thread, so this method does not wait for filing to finish.
                StartFilingInBackground(lstMessages, frm.SelectedLocationPath, frm.RefValue, false, null);
            }
        }
        /// <summary>
        /// Files the explorer's selected mail items, or the current folder tree when the dialog's
        /// folder option is chosen. Non-mail items in the selection are skipped, and any exception
        /// while reading the selection or the current folder shows the disabled-filing dialog
        /// instead.
        /// </summary>
        public static void DoFiling(Explorer olExplorer)
        {
            try
            {
                if (olExplorer == null) return;
                List<MailItem> lstMessages = new List<MailItem>();
                bool bFileFolder = false, bIncludeSubFolders = false;
                try
                {
                    if (olExplorer.Selection != null)
                    {
                        foreach (var item in olExplorer.Selection)
                        {
                            if (item is MailItem)
                            {
                                lstMessages.Add(item as MailItem);
                            }
                        }
                    }
                    bFileFolder = lstMessages.Count > 0;     //true if one or more messages are selected
                    if (bFileFolder)
                        LetsPreselectAddress(lstMessages[0]);
                    // Counts mail items in the current folder and stops once the count reaches the
                    // selection size; COM collections are 1-based, hence Items[i + 1]. With one
                    // selected message and a folder whose first item is mail, the loop stops after
                    // one step and bIncludeSubFolders is true. With an empty selection the loop
                    // never runs, and 0 >= 0 also makes it true.
                    int nMailItems = 0;
                    for (int i = 0;
                         i < olExplorer.CurrentFolder.Items.Count && nMailItems < lstMessages.Count;
                         i++)
                        if (olExplorer.CurrentFolder.Items[i + 1] is MailItem) nMailItems++;
                    bIncludeSubFolders = nMailItems >= lstMessages.Count;
                    if (!bFileFolder && !bIncludeSubFolders)
                    {
                        ShowDisabledFilingForm();
                        return;
                    }
                }
                catch
                {
                    ShowDisabledFilingForm();
                    return;
                }
                // bIncludeSubFolders is passed to the dialog, and its FileFolder property is read
                // afterwards to pick between folder filing and selection filing.
                var frmLocations = new frmLocations(LocationManagerMode.Filing, bIncludeSubFolders);
                var result = frmLocations.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Folder filing collects every mail item in the current folder and its
                    // subfolders, then files lstFolderMessages with ReplicateFolders true and the
                    // current folder's FolderPath as ReplicateParentFolderPath.
                    if (frmLocations.FileFolder)
                    {
                        List<MailItem> lstFolderMessages = new List<MailItem>();
                        SearchFolderForMessages(olExplorer.CurrentFolder, ref lstFolderMessages);
                        lstMessages.AddRange(lstFolderMessages);
                        StartFilingInBackground(lstFolderMessages, frmLocations.SelectedLocationPath, frmLocations.RefValue, frmLocations.FileFolder, frmLocations.FileFolder ? olExplorer.CurrentFolder.FolderPath : null);
                    }
                    else
                        StartFilingInBackground(lstMessages, frmLocations.SelectedLocationPath, frmLocations.RefValue, frmLocations.FileFolder, frmLocations.FileFolder ? olExplorer.CurrentFolder.FolderPath : null);
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Depth-first collector: the mail items of a folder are appended before those of its
        /// subfolders, which are walked recursively through 1-based COM indexes. Returns true if a
        /// mail item was found at this level or below. An exception stops only the folder where it
        /// happens; items already added stay in the list and the caller's walk continues.
        /// </summary>
        private static bool SearchFolderForMessages(MAPIFolder subFolder, ref List<MailItem> lstMessages)
        {
            bool anyMailItem = false; //no any file-able item found
            try
            {
                for (int i = 0; i < subFolder.Items.Count; i++)
                {
                    MailItem mailItem = subFolder.Items[i + 1] as MailItem;
                    if (mailItem != null)
                    {
                        lstMessages.Add(mailItem);
                        anyMailItem = true;
                    }
                }
                for (int i = 0; i < subFolder.Folders.Count; i++)
                {
                    if (SearchFolderForMessages(subFolder.Folders[i + 1], ref lstMessages))
                        anyMailItem = true; //file-able item found
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            return anyMailItem;
        }

        /// <summary>
        /// Flags or unflags a filed message by rewriting its MessageClass and saving it. The parent
        /// folder's path is read first, so an item whose parent is not a folder throws before
        /// anything changes. COM errors are ignored without logging; other errors go to
        /// ProcessException.
        /// </summary>
        public static void MarkMessageFiled(MailItem Item, bool Marked = true)
        {
            try
            {
                string sFolderPath = (Item.Parent as MAPIFolder).FolderPath;
                Item.MessageClass = Marked ? __ixvoTraFiledMessageClass : "IPM.Note";
                Item.Save();
            }
            catch (System.Runtime.InteropServices.COMException) { }
            catch (Exception ex) { ProcessException.DoProcess(ex); }

        }
        /// <summary>
        /// Clears the dialog's preselected location, then shows the location dialog in
        /// DisabledFiling mode, modal and owned by the Outlook main window.
        /// </summary>
        private static void ShowDisabledFilingForm()
        {
            frmLocations.PreselectLocation(null);
            new frmLocations(LocationManagerMode.DisabledFiling, false).ShowDialog(new HwndWrapper(OutlookAddin.OutlookWindowPtr));
        }
        /// <summary>
        /// Hands the batch to a new thread so the caller is not blocked while StartMessagesFiling
        /// waits on CanFile and files. An empty list is dropped here. The thread passes
        /// DeleteAfterFiling, LeaveACopy and OutgoingCopy all false and leaves progress display
        /// allowed.
        /// </summary>
        private static void StartFilingInBackground(List<MailItem> Messages, string LocationPath, string UserReference, bool ReplicateFolders, string ReplicateParentFolderPath)
        {
            try
            {
                if (Messages.Count == 0) return;
                Thread thread = new Thread(
                    delegate()
                    {
                        StartMessagesFiling(Messages, LocationPath, UserReference, false, false, false, false, ReplicateFolders, ReplicateParentFolderPath);
                    });
                thread.Start();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Files one batch from start to end. Callers wait on CanFile, so batches run one after
        /// another; the batch options go into static MailFilingBatch fields, which is why they are
        /// set only while CanFile is held. The location is normalized and checked, the progress
        /// display set up, and FileMessages runs on a named worker thread while this thread pumps
        /// window messages. The finally block refreshes the explorer view and releases CanFile,
        /// also after the early return when the location check fails.
        /// </summary>
        public static void StartMessagesFiling(List<MailItem> Messages, string LocationPath, string UserReference, bool ForceHideProgress, bool DeleteAfterFiling, bool LeaveACopy, bool OutgoingCopy, bool ReplicateFolders = false, string ReplicateParentFolderPath = null)
        {
            // A null or empty list returns before CanFile is taken, so the finally below, which
            // releases it, is not reached on this path.
            if (Messages == null || Messages.Count == 0) return;
            try
            {
                try
                {
                    CanFile.WaitOne();
                    MailFilingBatch.deleteAfterFiling = DeleteAfterFiling;
                    MailFilingBatch.markUnread = LeaveACopy;
                    MailFilingBatch.skipMessages = OutgoingCopy;
                    MailFilingBatch.useFolderStructure = ReplicateFolders;
                    MailFilingBatch.folderRootPath = ReplicateParentFolderPath;
                    // Forces exactly one trailing backslash: D:\Files and D:\Files\\ both become
                    // D:\Files\. ShowFilingResults later appends bare file names to this path.
                    LocationPath = LocationPath.TrimEnd('\\') + @"\";
                    Tracer.LogInfo("Location path is " + LocationPath);
                    // A failed check returns quietly; CheckLocation has already logged it, and no
                    // message is shown on this path.
                    if (!OutlookUtility.CheckLocation(LocationPath))
                        return;
                    Tracer.LogInfo("..success");
                    MailFilingBatch filing = new MailFilingBatch();
                    // Only the first message's reference is looked up. Progress is shown unless
                    // ForceHideProgress is set, and then only for a batch of two or more or for a
                    // single message with no reference. Example: one sent item carrying a
                    // reference gets no progress display; three messages always get one.
                    string sBilling = GetBillingInformation(Messages[0]);
                    bool bShowProgress = !ForceHideProgress && (Messages.Count > 1 || Messages.Count > 0 && sBilling == null);
                    // frmInterprocessAddin.Instance receives the location, the progress flag and a
                    // starting count of 0 out of Messages.Count before the worker starts.
                    // SendFilingCloseFormAndSync below is reached after either outcome of the
                    // batch, but not after an exception.
                    frmInterprocessAddin.Instance.SendFilingSetLocation(LocationPath);
                    frmInterprocessAddin.Instance.SendFilingMakeForm(bShowProgress);
                    frmInterprocessAddin.Instance.SendFilingSetProgress(0, Messages.Count);
                    Tracer.LogInfo("Starting filing thread");
                    // Exceptions in the worker are caught and passed to ProcessException, since an
                    // unhandled exception on a thread would end the process.
                    Thread thread = new Thread(
                        delegate()
                        {
                            try
                            {
                                filing.FileMessages(Messages, LocationPath, UserReference);
                            }
                            catch (Exception ex)
                            {
                                ProcessException.DoProcess(ex);
                            }
                        })
                                    {Name = "Background FILING"};
                    thread.Start();
                    // Polls every 50 ms and calls DoEvents so window messages keep being processed
                    // on this thread while the worker files; the results are read only after the
                    // worker has ended.
                    while (thread.IsAlive)
                    {
                        Thread.Sleep(50);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    // A stopped batch marks the location not available, so CheckLocation refuses
                    // it from then on, and tells the user. Otherwise the summary appears unless
                    // progress was forced hidden, as it is for template-folder filing.
                    if (filing.IsStopped())
                    {
                        Configuration.LocalInstance.Locations.SetNotAvailable(LocationPath);
                        ShowLocationInnaccessibleMessage(LocationPath, null);
                    }
                    else if (!ForceHideProgress)
                        ShowFilingResults(Messages.Count, LocationPath, filing.filedNames, filing.duplicateNames, filing.failedNames);
                    frmInterprocessAddin.Instance.SendFilingCloseFormAndSync();
                }
                catch (Exception ex)
                {
                    ProcessException.DoProcess(ex);
                }
            }
            finally
            {
                RefreshCurrentFolder();
                CanFile.Set();
            }
        }
        /// <summary>
        /// Informational message box; with no owner given, it is owned by the Outlook main window
        /// through HwndWrapper.
        /// </summary>
        public static void ShowLocationInnaccessibleMessage(string locationPath, IWin32Window ownerWindow = null)
        {
            MessageBox.Show(ownerWindow ?? new HwndWrapper(OutlookAddin.OutlookWindowPtr), "Cannot access folder " + locationPath + ".\nPlease try later or choose another location.", "DalveMex Outlook Addon", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }
        /// <summary>
        /// Two-stage location check. A location already marked not available is refused without
        /// touching the disk. Otherwise PermissionsChecker tests the directory, and a failure marks
        /// the location not available so later calls fail fast.
        /// </summary>
        public static bool CheckLocation(string locationPath)
        {
            if (Configuration.LocalInstance.Locations.isNotAvailable(locationPath))
                // еще раз провер€ем достуность
            {
                Tracer.LogInfo("Location not available!");
                return false;
            }
            if (!(PermissionsChecker.CheckDirectory(locationPath)))   //location access
            {
                Tracer.LogInfo("Location " + locationPath + " not accessable for user " + Environment.UserName + "!");
                Configuration.LocalInstance.Locations.SetNotAvailable(locationPath);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds and shows the filing summary. File names are listed only for batches under 10
        /// messages; larger batches show counts, with the target path once for filed items. Filed
        /// names are prefixed with LocationPath, which ends in a backslash, while existing and
        /// failed names are shown as given. Nothing is shown, and Outlook is not brought forward,
        /// when all three lists are empty.
        /// </summary>
        private static void ShowFilingResults(int MessagesCount, string LocationPath, ClonableStringList cslFiled, ClonableStringList cslExists, ClonableStringList cslFailed)
        {
            try
            {
                string sResult = string.Empty;
                if (cslFiled.Count > 0)
                {
                    sResult = sResult + "Filed: " + cslFiled.Count + " message(s)";
                    if (MessagesCount < 10)
                    {
                        foreach (string sFilename in cslFiled)
                            sResult = sResult + "\n" + LocationPath + sFilename;
                    }
                    else
                        sResult = sResult + "\nto " + LocationPath;
                }
                if (cslExists.Count > 0)
                {
                    sResult = sResult + "\nAlready exist: " + cslExists.Count + " message(s)";
                    if (MessagesCount < 10)
                    {
                        foreach (string sFilename in cslExists)
                            sResult = sResult + "\n" + sFilename;
                    }
                }
                if (cslFailed.Count > 0)
                {
                    sResult = sResult + "\nFailed: " + cslFailed.Count;
                    if (MessagesCount < 10)
                    {
                        foreach (string sFilename in cslFailed)
                            sResult = sResult + "\n" + sFilename;
                    }
                }
                if (sResult != string.Empty)
                {
                    Tracer.LogInfo("Filing results are ready");
                    List<string> lssLocations = new List<string>();
                    lssLocations.Add(LocationPath);
                    Tracer.LogInfo("bPromptToSendLinks = " + (Configuration.LocalInstance.bPromptToSendLinks ? "yes" : "no"));
                    // The headline count is filed plus already existing; failures are not
                    // included. Example: 12 messages, 10 filed and 2 failed give "10 message(s)
                    // processed." followed by the Filed line, a "to" line with the path, and
                    // "Failed: 2".
                    sResult = string.Format("{0} message(s) processed.\n{1}", cslFiled.Count + cslExists.Count, sResult);
                    // With link prompting on, the user is asked whether to create the links mail
                    // and the plain confirmation is not shown. Without it, the confirmation
                    // appears only if bShowFilingConfirmation is set.
                    if (Configuration.LocalInstance.bPromptToSendLinks)
                    {
                        string sQuestion = sResult + "\n\nCreate an e-mail with links to the filed messages?";
                        Tracer.LogInfo("Prompt: " + sQuestion);
                        if (frmCustomMessageBox.Show(new HwndWrapper(OutlookAddin.OutlookWindowPtr), sQuestion, "ixvoTra filing", MessageBoxButtons.YesNo, Properties.Resources.FiledIcon_x16) == DialogResult.Yes)
                        {
                            Tracer.LogInfo("Make filing results link mail");
                            // The single location is passed with bSingleLocation true, so the bare
                            // file names are joined to it before use.
                            MakeFilingResultsLinkMail(cslFiled, cslExists, lssLocations, true);
                        }
                    }
                    else
                    {
                        Tracer.LogInfo("No prompt to send links");
                        Tracer.LogInfo("bShowFilingConfirmation = " + (Configuration.LocalInstance.bShowFilingConfirmation ? "yes" : "no"));
                        if (Configuration.LocalInstance.bShowFilingConfirmation)
                            frmCustomMessageBox.Show(new HwndWrapper(OutlookAddin.OutlookWindowPtr), sResult, "ixvoTra filing", MessageBoxButtons.OK, Properties.Resources.CheckMark_43x45);
                    }
                    ShowOutlook();
                }
                Tracer.LogInfo("Filing results shown");
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Records that srcPath was filed into locationPath. The configured location is matched by
        /// full path with trailing backslashes removed, using an exact, case-sensitive string
        /// comparison; an unmatched path records nothing. A new srcPath entry starts at rating 0
        /// and is then incremented, so the first filing leaves it at 1 with the current time. The
        /// configuration is saved on every successful call.
        /// </summary>
        internal static void RecordFiledLocation(string locationPath, string srcPath)
        {
            try
            {
                Tracer.LogInfo("ListPoint=" + srcPath + " for loc " + locationPath);
                var dInfo = new DirectoryInfo(locationPath);
                string strPath = dInfo.FullName.TrimEnd('\\');    //полный путь к папке
                LocationInfo curLocation = null;
                for (int i = 0; i < Configuration.LocalInstance.Locations.Count; i++)
                {
                    string sPointPath = Configuration.LocalInstance.Locations[i].sPath.TrimEnd('\\');
                    if (strPath == sPointPath)
                    {
                        curLocation = Configuration.LocalInstance.Locations[i];
                        break;
                    }
                }
                Tracer.LogInfo("ListPoint:founded = " + curLocation);
                if (curLocation == null)
                    return;
                if (curLocation.srcRatings == null)
                    curLocation.srcRatings = new SuggestionList();
                if (!curLocation.srcRatings.Contains(srcPath))
                    curLocation.srcRatings.Add(new SuggestingRating(srcPath, 0, DateTime.Now));
                curLocation.srcRatings.Get(srcPath).dtLastFiled = DateTime.Now;
                curLocation.srcRatings.Get(srcPath).iRating++;
                Configuration.LocalInstance.Save();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Opens, without sending, a new mail whose HTML body links the folders and filed messages;
        /// Display(false) shows it non-modally. The subject counts only the successful names.
        /// </summary>
        public static void MakeFilingResultsLinkMail(List<string> lssMailLinkSuccess, List<string> lssMailLinkExists, List<string> lssLocaitons, bool bSingleLocation)
        {
            try
            {
                MailItem mi = null;
                mi = Application.CreateItem(OlItemType.olMailItem) as MailItem;
                mi.BodyFormat = OlBodyFormat.olFormatPlain;
                mi.Subject = "ixvoTra filed items " + DateTime.Now + " files: " + lssMailLinkSuccess.Count;
                MakeHtmlLinksList(mi, lssMailLinkSuccess, lssMailLinkExists, lssLocaitons, bSingleLocation);
                mi.Display(false);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Writes one block per location: a link to the folder, then tables for filed and for
        /// already existing messages. A name is listed only if the file exists and sits directly in
        /// that location; files in subfolders are skipped without a log entry, and missing ones are
        /// logged. Each listed file is opened with Message to read its subject, submit time, sender
        /// and recipients, and is disposed in a finally block.
        /// </summary>
        private static void MakeHtmlLinksList(MailItem mi, List<string> lssMailLinkSuccess, List<string> lssMailLinkExists, List<string> lssLocaitons, bool bSingleLocation)
        {
            mi.HTMLBody = "<html><head><title>" + mi.Subject + "</title></head><body>";
            for (int iLoc = 0; iLoc < lssLocaitons.Count; iLoc++)
            {
                var sLocation = lssLocaitons[iLoc];
                mi.HTMLBody = mi.HTMLBody + "<table><tr><td><a href=\"" + (new Uri("file://" + sLocation)) +
                              "\">" + (new DirectoryInfo(sLocation)).Name + "</a></td></tr></table>";
                if (lssMailLinkSuccess.Count > 0)
                {
                    mi.HTMLBody += "<tr><td>files filed:</td></tr>";
                    mi.HTMLBody = mi.HTMLBody + "<table>";
                    foreach (var sFilenameSuccess in lssMailLinkSuccess)
                    {
                        string sFileFullname = sFilenameSuccess;
                        // With bSingleLocation the names are relative and get the location
                        // prepended; otherwise they must already be full paths.
                        if (bSingleLocation)
                            sFileFullname = Path.Combine(sLocation, sFileFullname);
                        if (File.Exists(sFileFullname))
                        {
                            var dirPath = new FileInfo(sFileFullname).DirectoryName.TrimEnd('\\');
                            // FileInfo.DirectoryName has no trailing separator, and for a non-root
                            // location neither does the FullName of the trimmed location. Example:
                            // D:\Files\a.msg passes for location D:\Files\, while
                            // D:\Files\Sub\a.msg does not.
                            if (dirPath == new DirectoryInfo(sLocation.TrimEnd('\\')).FullName)
                            {
                                var msg = new Message(sFileFullname);
                                try
                                {
                                    mi.HTMLBody += "<tr><td>";
                                    // Subject, sender and recipient display names are HTML-encoded
                                    // before insertion; the submit time is inserted without
                                    // encoding.
                                    mi.HTMLBody = mi.HTMLBody + "<a href=\"" +
                                                  (new Uri(sFileFullname, UriKind.Absolute)) + "\">" + HttpUtility.HtmlEncode(msg.Subject) +
                                                  "</a>";
                                    mi.HTMLBody = mi.HTMLBody + "<tr><td>TimestampFiled:" + msg.ClientSubmitTime +
                                                  "</td></tr>";
                                    mi.HTMLBody += "<tr><td>From:" + HttpUtility.HtmlEncode(msg.From) + "</td></tr>";
                                    mi.HTMLBody = mi.HTMLBody + "<tr><td>To:" +
                                                  string.Join(";", (msg.Recipients.ConvertAll(
                                                       delegate(LantaRix.OutlookStorage.Recipient rcp) { return HttpUtility.HtmlEncode(rcp.DisplayName); })).ToArray()) +
                                                  "</td></tr>";
                                    mi.HTMLBody += "</td></tr>";
                                }
                                finally { msg.Dispose(); }
                            }
                        }
                        else
                            Tracer.LogInfo("File " + sFileFullname + " not exists!");
                    }
                    mi.HTMLBody += "</table>";
                }
                // Same rendering as the filed list above, applied to names that already existed at
                // the location.
                if (lssMailLinkExists.Count > 0)
                {
                    mi.HTMLBody += "<tr><td>files already exists:</td></tr>";
                    mi.HTMLBody += "<table>";
                    foreach (var sFilenameSuccess in lssMailLinkExists)
                    {
                        string sFileFullname = sFilenameSuccess;
                        if (bSingleLocation)
                            sFileFullname = Path.Combine(sLocation, sFileFullname);
                        if (File.Exists(sFileFullname))
                        {
                            var dirPath = new FileInfo(sFileFullname).DirectoryName.TrimEnd('\\');
                            if (dirPath == new DirectoryInfo(sLocation.TrimEnd('\\')).FullName)
                            {
                                var msg = new Message(sFileFullname);
                                try
                                {
                                    mi.HTMLBody += "<tr><td>";
                                    mi.HTMLBody = mi.HTMLBody + "<a href=\"" +
                                                  (new Uri(sFileFullname, UriKind.Absolute)) + "\">" + HttpUtility.HtmlEncode(msg.Subject) +
                                                  "</a>";
                                    mi.HTMLBody = mi.HTMLBody + "<tr><td>TimestampFiled:" + msg.ClientSubmitTime +
                                                  "</td></tr>";
                                    mi.HTMLBody += "<tr><td>From:" + HttpUtility.HtmlEncode(msg.From) + "</td></tr>";
                                    mi.HTMLBody = mi.HTMLBody + "<tr><td>To:" +
                                                  string.Join(";", (msg.Recipients.ConvertAll(
                                                      delegate(LantaRix.OutlookStorage.Recipient rcp) { return HttpUtility.HtmlEncode(rcp.DisplayName); })).ToArray()) +
                                                  "</td></tr>";
                                    mi.HTMLBody += "</td></tr>";
                                }
                                finally { msg.Dispose(); }
                            }
                        }
                        else
                            Tracer.LogInfo("File " + sFileFullname + " not exists!");
                    }
                    mi.HTMLBody += "</table>";
                }
                mi.HTMLBody += "</p>";
            }
            mi.HTMLBody += "<br>";
            mi.HTMLBody += "</body></html>";
        }
        /// <summary>
        /// Creates the explorer link mail on first use and shows it non-modally. On every call it
        /// then refreshes the subject with the current time and file count and rebuilds the body
        /// from lssExplorerFiles.
        /// </summary>
        public static void MakeExplorerLink()
        {
            if (olExplorerLinkItem == null)
            {
                if (bLinkItemVisible)
                    bLinkItemVisible = false;
                olExplorerLinkItem = Application.CreateItem(OlItemType.olMailItem) as MailItem;
                olExplorerLinkItem.BodyFormat = OlBodyFormat.olFormatPlain;
                olExplorerLinkItem.Subject = "ixvoTra Addon Links";
                olExplorerLinkItem.Display();
            }
            olExplorerLinkItem.Subject = "ixvoTra Addon Links " + DateTime.Now + " files: " + lssExplorerFiles.Count;
            MakeHTMLExplorerLink();
        }
        /// <summary>
        /// Groups lssExplorerFiles by directory. stcColls holds each distinct directory in
        /// first-seen order, and lstFiles2Folders, parallel to the file list, holds each file's
        /// directory index. Example: A\1.msg, B\2.msg, A\3.msg give folders [A, B] and indexes [0,
        /// 1, 0], so A's table lists 1.msg and 3.msg and B's lists 2.msg. StringCollection.Contains
        /// is case-sensitive, so one folder spelled in two cases forms two groups.
        /// </summary>
        private static void MakeHTMLExplorerLink()
        {
            StringCollection stcColls = new StringCollection();   //список папок
            List<int> lstFiles2Folders = new List<int>();    //списаок в какой папке какой файл есть
            foreach (string sFile in lssExplorerFiles)
            {
                string sPath = new FileInfo(sFile).DirectoryName.TrimEnd('\\');
                if (!stcColls.Contains(sPath))
                    stcColls.Add(sPath);
                lstFiles2Folders.Add(stcColls.IndexOf(sPath));
            }
            olExplorerLinkItem.HTMLBody = "<html><head><title>" + olExplorerLinkItem.Subject + "</title></head><body>";
            // Each folder table scans the whole file list for matching indexes, so the work grows
            // with folders times files.
            for (int iFolder = 0; iFolder < stcColls.Count; iFolder++)
            {
                if (iFolder > 0)
                    olExplorerLinkItem.HTMLBody += "<td> </td>";
                olExplorerLinkItem.HTMLBody = olExplorerLinkItem.HTMLBody + "<table><tr><td><a href=\"" + (new Uri("file://" + stcColls[iFolder])) +
                                      "\">" + (new DirectoryInfo(stcColls[iFolder])).Name + "</a></td></tr>" +
                                              "<tr><td> </td></tr>";
                for (int iFile = 0; iFile < lssExplorerFiles.Count; iFile++)
                {
                    string sFilename = lssExplorerFiles[iFile];
                    if (iFolder == lstFiles2Folders[iFile])
                        olExplorerLinkItem.HTMLBody = olExplorerLinkItem.HTMLBody + "<tr><td><a href=\"" +
                            (new Uri("file:///" + sFilename, UriKind.Absolute)) + "\">" + Path.GetFileName(sFilename) + "</a></td></tr>";
                }
            }
            olExplorerLinkItem.HTMLBody += "</p>";
            olExplorerLinkItem.HTMLBody += "</body></html>";
        }
        /// <summary>
        /// Displays the link mail modally, once. The flag is set before Display, so calls made
        /// while the dialog is open do nothing. olExplorerLinkItem must already exist, so
        /// MakeExplorerLink has to run first.
        /// </summary>
        public static void ShowMailLink()
        {
            if (!bLinkItemVisible)
            {
                bLinkItemVisible = true;
                olExplorerLinkItem.Display(true);
            }
        }
        /// <summary>
        /// True when no autosave location is configured. A remembered missing-location flag is
        /// trusted unless bForceCheck is set; otherwise the disk is checked and the flag updated.
        /// Example: the folder disappears and a check sets the flag; later unforced calls return
        /// false even after the folder reappears, until a forced call clears the flag.
        /// </summary>
        public static bool CheckIfAutosaveLocationExists(bool bForceCheck)
        {
            if (string.IsNullOrEmpty(Configuration.LocalInstance.sAutosaveLocation))
                return true;
            bool bResult;
            if (Configuration.LocalInstance.bAutosaveLocationNotExists && !bForceCheck)
                bResult = false;
            else
            {
                bResult = Directory.Exists(Configuration.LocalInstance.sAutosaveLocation);
                Configuration.LocalInstance.bAutosaveLocationNotExists = !bResult;
            }
            return bResult;
        }

        /// <summary>
        /// Linear search of every store's folder tree for a mail item with the given EntryID;
        /// returns null when none matches.
        /// </summary>
        private static MailItem FindItem(string EntryId)
        {
            foreach (MAPIFolder folder in Application.Session.Folders)
            {
                MailItem item = FindItemPlus(EntryId, folder);
                if (item != null && EntryId == item.EntryID)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// Recursive step: subfolders are searched before this folder's own items, non-mail items
        /// are skipped, and the first match is returned.
        /// </summary>
        private static MailItem FindItemPlus(string EntryId, MAPIFolder folder)
        {
            MailItem item;
            foreach (MAPIFolder subFolder in folder.Folders)
            {
                item = FindItemPlus(EntryId, subFolder);
                if (item != null && (item.EntryID) == EntryId)
                    return item;
            }
            foreach (Object obj in folder.Items)
                if (obj is MailItem)
                {
                    item = obj as MailItem;
                    if ((item.EntryID) == EntryId)
                        return item;
                }
            return null;
        }

        /// <summary>
        /// Autosaves a newly received message when bAutosave is on, bAutosaveForFiled is off and
        /// the autosave folder exists by the cached check. An EntryID that cannot be resolved, or a
        /// non-mail item, returns quietly. The file name comes from BuildMessageFilename, and the
        /// message is saved in Unicode MSG format.
        /// </summary>
        public static void OnItemReceived(string sEntryID)
        {
            try
            {
                MailItem Message = null;
                try { Message = Application.Session.GetItemFromID(sEntryID, Type.Missing) as MailItem; }
                catch { }  //EntryID is not found for any reason.
                if (Message == null) return;
                if (
                    Configuration.LocalInstance.bAutosave
                    && !Configuration.LocalInstance.bAutosaveForFiled
                    && CheckIfAutosaveLocationExists(false)
                    )
                {
                    string sSaveAsPath = Path.Combine(Configuration.LocalInstance.sAutosaveLocation,
                                                      BuildMessageFilename(string.Empty, Message));
                    // An existing file of the same name is deleted first, so the newest save
                    // replaces it.
                    if (File.Exists(sSaveAsPath))
                        File.Delete(sSaveAsPath);
                    Message.SaveAs(sSaveAsPath, OlSaveAsType.olMSGUnicode);
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Handles an item added to a sent folder. With rules enabled the add-in interface gets the
        /// first try, but its result is only logged and the steps below run either way. If a
        /// reference string is found, it yields a user reference and a location path, and the
        /// message is filed as a batch of one on a new thread. A missing or empty user reference
        /// means no filing.
        /// </summary>
        public static void SentFolder_ItemAdd(object Item)
        {
            Tracer.LogInfo("OutlookUtility.SentFolder_ItemAdd(...)");
            MailItem message = null;
            try
            {
                message = Item as MailItem;
                if (message == null) return;
                Tracer.LogInfo("Message.EntryId = " + message.EntryID);
                Tracer.LogInfo(
                    "  -Message.CreationTime = " + message.CreationTime
                    );
                bool bProcessed;
                if (Configuration.LocalInstance.bUseRules)
                {
                    bProcessed = OutlookAddin.Instance.AddinInterface.TryProcessMessage(message.EntryID);
                    Tracer.LogInfo("OutlookAddin.Instance.AddinInterface.TryProcessMessage - " + (bProcessed ? "true" : "false") + "/.");
                }
                string referenceString = GetBillingInformation(message);
                if (referenceString != null)
                {
                    // Only the text before the first "ixvoTra_" marker is kept. It is then split on
                    // the delimiter into user reference and location path, in that order.
                    referenceString = referenceString.Split(new string[] { "ixvoTra_" }, StringSplitOptions.RemoveEmptyEntries)[0];
                    Tracer.LogInfo("Reference found: " + referenceString);
                    // Pieces beyond the second are ignored; a string without the delimiter leaves
                    // locationPath null.
                    string[] sesResults = referenceString.Split(new string[] { _ixvoTraUtility.__seFilerDelimiter }, StringSplitOptions.None);
                    string userReference = null, locationPath = null;
                    if (sesResults.Length > 0)
                        userReference = sesResults[0];
                    if (sesResults.Length > 1)
                        locationPath = sesResults[1];
                    Tracer.LogInfo("UserRef=" + userReference + ",locationpath=" + locationPath);
                    if (string.IsNullOrEmpty(userReference))
                        return;
                    List<MailItem> messages = new List<MailItem>();
                    messages.Add(message);
                    // StartMessagesFiling finds the same reference again for this single message,
                    // since GetBillingInformation is called there with removeLatter false, so no
                    // progress display is shown. This handler waits for the thread while pumping
                    // window messages every 25 ms, so it returns only after filing ends.
                    Thread thread =
                        new Thread(
                            delegate()
                            {
                                StartMessagesFiling(messages, locationPath, userReference, false, false, false, false, false, null);
                            });
                    thread.Start();
                    while (thread.IsAlive)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(25);
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            finally
            {
                message = null;
            }
        }
        /// <summary>
        /// Builds the MD5 key used by SentItemsForFiling from the recipients, subject and body
        /// only. The result is BitConverter's dash-separated uppercase hex, 16 bytes giving 47
        /// characters, or null if anything throws. Stored keys and looked-up keys must both come
        /// from this same normalization to match.
        /// </summary>
        private static string BuilUniqueIdentifier(MailItem message)
        {
            string items = null;
            try
            {
                var creationTime = message.CreationTime;
                creationTime.ToString("yyyyMMddHHmmssffffff");
                string sSender = message.SenderName + " " + message.SenderEmailAddress;
                var recipients = new List<string>();
                foreach (Recipient recipient in message.Recipients)
                {
                    // Quotes are trimmed from the display name. A name equal to the address adds
                    // the address once; otherwise "name address" is added.
                    string nameclean = recipient.Name.Trim(new[] { '\'', '"' });
                    recipients.Add(nameclean.Equals(recipient.Address) ? recipient.Address : (nameclean + " " + recipient.Address));
                }
                string sRcpt = String.Join(" ", recipients.ToArray());
                // Runs of whitespace in the subject become "{}" and stay, so "Re:  Hello world"
                // becomes "Re:{}Hello{}world". The body gets the same replacement, but the next
                // step strips runs of -+&^|!(){}?:~ and whitespace, which takes those braces out
                // again.
                string sSubject = Regex.Replace((message.Subject ?? string.Empty).Trim(), @"\s+", "{}", RegexOptions.Multiline),
                    sContents = Regex.Replace((message.HTMLBody ?? string.Empty).Trim(), @"\s+", "{}", RegexOptions.Multiline);
                // Body example: "<p>Hi  (there)</p>" becomes "<p>Hi{}(there)</p>", then the run
                // "{}(" and the ")" are removed, leaving "<p>Hithere</p>". HTML entities are
                // decoded only after this stripping.
                string sCommonRegex = "[-+&^|!(){}?:~\\s]+";
                sContents = Regex.Replace(sContents, sCommonRegex, string.Empty);
                sContents = Regex.Replace(sContents, @"\r|\n|\n\r", string.Empty).Trim();
                sContents = HttpUtility.HtmlDecode(sContents);
                string textToMD5 = sRcpt + " " + sSubject + " " + sContents;

                byte[] hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(textToMD5));
                items = BitConverter.ToString(hashBytes);
                Tracer.LogInfo("BillingMD5 is " + items);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            return items;
        }
        /// <summary>
        /// Shorthand that looks up a reference without removing it from SentItemsForFiling.
        /// </summary>
        private static string GetBillingInformation(MailItem message)
        {
            return GetBillingInformation(message, false);
        }
        /// <summary>
        /// Finds a reference for a message from three sources in turn: the BillingInformation
        /// property; then, for HTML or rich-text bodies, group 1 of regxEMAIL in the HTML body;
        /// then the SentItemsForFiling entry keyed by BuilUniqueIdentifier, removed when
        /// removeLatter is true. The result is HTML-decoded, and null stays null when no source
        /// matched, which callers test for.
        /// </summary>
        private static string GetBillingInformation(MailItem message, bool removeLatter)
        {
            string billing = message.BillingInformation;
            Tracer.LogInfo("GetBillingInformation(Billing) : " + (billing ?? "null"));
            if (billing == null)
                if (message.BodyFormat == OlBodyFormat.olFormatHTML || message.BodyFormat == OlBodyFormat.olFormatRichText)
                {
                    Match m = Regex.Match(message.HTMLBody, regxEMAIL, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    if (m.Success)
                        billing = m.Groups[1].Value;
                    Tracer.LogInfo("GetBillingInformation(HTMLBody) : " + (billing ?? "null"));
                }
            if (billing == null)
            {
                string sBillingMD5 = BuilUniqueIdentifier(message);
                if (SentItemsForFiling.ContainsKey(sBillingMD5))
                {
                    billing = SentItemsForFiling[sBillingMD5];
                    if (removeLatter)
                        SentItemsForFiling.Remove(sBillingMD5);
                }
                Tracer.LogInfo("GetBillingInformation(SentItemsForFiling) : " + (billing ?? "null"));
            }
            billing = HttpUtility.HtmlDecode(billing);
            return billing;
        }

        /// <summary>
        /// Sets frmLocations.SuggestionAddress before a location dialog opens. Sent takes
        /// precedence when both flags are set: it uses the first recipient's address, lowercased,
        /// or null when there are no recipients. A received-only message gives the lowercased
        /// sender address. For Unknown, the previous suggestion is left in place.
        /// </summary>
        private static void LetsPreselectAddress(MailItem Item)
        {
            try
            {
                Tracer.LogInfo("OutlookUtility.LetsPreselectAddress");
                MessageDirection curMessageDirection = GetMessageDirection(Item);
                if ((curMessageDirection & MessageDirection.Sent) > 0)
                {
                    if (Item.Recipients.Count > 0)
                    {
                        Tracer.LogInfo("List.olMessageToAddressList = " + Item.Recipients[1].Address.ToLower());
                        frmLocations.SuggestionAddress = Item.Recipients[1].Address.ToLower() ?? string.Empty;
                    }
                    else
                    {
                        Tracer.LogInfo("List.olMessageToAddressList = null");
                        frmLocations.SuggestionAddress = null;
                    }
                }
                else if ((curMessageDirection & MessageDirection.Received) > 0)
                {
                    Tracer.LogInfo("List.olMessageToAddressList = " + Item.SenderEmailAddress.ToLower());
                    frmLocations.SuggestionAddress = Item.SenderEmailAddress.ToLower() ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Returns an address for a message; ProcessFilingFolders passes it to
        /// frmDropBox.IncreaseRating. For a sent message it tries the recipient behind
        /// ReceivedByEntryID and falls back to the first recipient when that throws; a received
        /// message gives the sender; Unknown gives null. Unlike LetsPreselectAddress, nothing is
        /// lowercased here.
        /// </summary>
        public static string SuggestAddress(MailItem Message)
        {
            try
            {
                MessageDirection curMessageDirection = GetMessageDirection(Message);
                if ((curMessageDirection & MessageDirection.Sent) > 0)
                {
                    try
                    {
                        string ReceivedByEntryID = Message.ReceivedByEntryID;
                        return Application.Session.GetRecipientFromID(ReceivedByEntryID).Address;
                    }
                    catch
                    {
                    }
                    return Message.Recipients[1].Address ?? string.Empty;
                }
                else if ((curMessageDirection & MessageDirection.Received) > 0)
                    return Message.SenderEmailAddress ?? string.Empty;
                return null;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return null;
            }
        }

        /// <summary>
        /// Requests the search form through frmInterprocessAddin.Instance, then brings
        /// pWindowOfDalveMex to the foreground; errors go to ProcessException.
        /// </summary>
        public static void MakeSearch()
        {
            try
            {
                frmInterprocessAddin.Instance.SendShowSearchForm(false);
                WinApi.WinApiProvider.SetForegroundWindow(pWindowOfDalveMex);
                return;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        
        /// <summary>
        /// Composes and sends a high-importance support mail with machine details in the subject
        /// and body and a zip of diagnostics attached. Temp copies are made of the add-in log, the
        /// second log, the config, the locations, the activation data and the exported rules;
        /// backup .msg and .html files are added under their own paths. Returns true only after a
        /// Send succeeds; any failure on the way, including a missing config or locations file,
        /// returns false.
        /// </summary>
        public static bool MakeSupportEmail(string sIP, string sMAC, string sPCName, IWin32Window Parent)
        {
            Tracer.LogInfo("MakeSupportEmail"); 
            try
            {
                Tracer.LogInfo("MakeSupportEmail2");
                MailItem mailSupport = Application.CreateItem(OlItemType.olMailItem) as MailItem;
                mailSupport.BodyFormat = OlBodyFormat.olFormatHTML;
                mailSupport.Subject = "ixvoTra OutlookAddIn support: " + sIP + "/" + sMAC + "/" + sPCName + "/" + DateTime.Now;
                Tracer.LogInfo("mailSupport.Subject = " + mailSupport.Subject);
                mailSupport.To = "support@helpdesk.example";
                Tracer.LogInfo("mailSupport.To = " + mailSupport.To);
                // Replies are directed to the current user's address; the send fallback below
                // replaces it with other candidates.
                mailSupport.ReplyRecipients.Add(Application.Session.CurrentUser.Address);
                Tracer.LogInfo("mailSupport.ReplyRecipients.Add = " + Application.Session.CurrentUser.Address);
                mailSupport.Importance = OlImportance.olImportanceHigh;

                Tracer.LogInfo("Importance = High");

                mailSupport.HTMLBody = "<html><head><title>" + mailSupport.Subject + "</title></head><body>";
                Tracer.LogInfo("mailSupport.HTMLBody = start ");

                Tracer.LogInfo("mailSupport.HTMLBody = ip/mac/pc");

                mailSupport.HTMLBody += "<p> ixvoTra Addin support is requested <br>"
                    + "IpAddress: " + sIP + " <br>"
                    + "MacAddress: " + sMAC + "<br>"
                    + "Device name: " + sPCName + "<br>"
                    + "ixvoTra Addin Version : " + AddinSettings.Version3 + "</p>";
                mailSupport.HTMLBody += "<br>";
                mailSupport.HTMLBody += "</body></html>";

                Tracer.LogInfo("mailSupport.HTMLBody = end ");
                try
                {
                    var alAttachList = new ClonableStringList();

                    string sTempLog = null, sDalvemexTempLog = null, sconfig = null, slocations = null, sactivations = null,
                          srulesFname = null, sBackups;
                    #region Сохранение файлов во временную папку
                    Tracer.LogInfo("Track log file");
                    //Если лог аддина существует
                    if (File.Exists(Configuration.__sAddinLogPath))
                    {
                        // Each copy goes to the temp folder under the source's base name with a
                        // new extension. An older temp file is deleted first because File.Copy
                        // without overwrite throws when the target exists.
                        sTempLog = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Configuration.__sAddinLogPath) + ".txt"); //Темповое место сохранения
                        if (File.Exists(sTempLog))    //Удаление старого с таким же именем
                            File.Delete(sTempLog);
                        File.Copy(Configuration.__sAddinLogPath, sTempLog);
                        alAttachList.Add(sTempLog);
                        Tracer.LogInfo("Track log file - exists");
                    }
                    else
                    {
                        Tracer.LogInfo("Track log file - NOT-NOT exists");
                    }
                    //Если лог Люмис существует
                    Tracer.LogInfo("Search InterprocessService log files ");
                    if (File.Exists(Configuration.__sDalvemexLogPath))
                    {
                        sDalvemexTempLog = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Configuration.__sDalvemexLogPath) + ".txt"); //Темповое место сохранения
                        if (File.Exists(sDalvemexTempLog))    //Удаление старого с таким же именем
                            File.Delete(sDalvemexTempLog);
                        File.Copy(Configuration.__sDalvemexLogPath, sDalvemexTempLog);
                        alAttachList.Add(sDalvemexTempLog);
                        Tracer.LogInfo("Track Interprocess log file - exists");
                    }
                    else
                        Tracer.LogInfo("Track Interprocess log file - NOT-NOT exists");
                    //Если файлы отправки почты от Люмис
                    if (Directory.Exists(Configuration.__sBackupFolder))
                    {
                        // FileInfo.Extension includes the dot and is lowercased here, so .MSG and
                        // .Html files are included as well.
                        foreach (FileInfo fi in new DirectoryInfo(Configuration.__sBackupFolder).GetFiles())
                            if ((fi.Extension.ToLower().EndsWith(".msg") || fi.Extension.ToLower().EndsWith(".html")))  //сохранение только с определенным расширением
                                alAttachList.Add(fi.FullName);
                    }
                    else
                        Tracer.LogInfo("Track Sendmail log file - NONE");
                    //Настройки
                    Tracer.LogInfo("Track config file");
                    sconfig = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Configuration.__sConfigFullpath) + ".config"); //Темповое место сохранения
                    if (File.Exists(sconfig))    //Удаление старого с таким же именем
                        File.Delete(sconfig);
                    File.Copy(Configuration.__sConfigFullpath, sconfig);
                    alAttachList.Add(sconfig);
                    //точки
                    Tracer.LogInfo("Track locations file");
                    slocations = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Configuration.__sLocationsFullpath) + ".locations"); //Темповое место сохранения
                    if (File.Exists(slocations))    //Удаление старого с таким же именем
                        File.Delete(slocations);
                    File.Copy(Configuration.__sLocationsFullpath, slocations);
                    alAttachList.Add(slocations);
                    //Активации
                    if (File.Exists(addinDataPath))
                    {
                        Tracer.LogInfo("Track activations file");
                        sactivations = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(addinDataPath) + ".txt"); //Темповое место сохранения
                        if (File.Exists(sactivations))    //Удаление старого с таким же именем
                            File.Delete(sactivations);
                        File.Copy(addinDataPath, sactivations);
                        alAttachList.Add(sactivations);
                    }
                    //makerules
                    srulesFname = Path.Combine(Path.GetTempPath(), "ixvoTraRulesExport.rules");
                    // The rules file is attached only when the export reports success.
                    if (OutlookAddin.Instance.AddinInterface.ExportRulesToFile(srulesFname))
                    {
                        Tracer.LogInfo("Export rules");
                        alAttachList.Add(srulesFname);
                    }
                    // The zip stays in the temp folder after the copies are removed, and the
                    // attachment is added by value from it.
                    sBackups = Path.Combine(Path.GetTempPath(), "ixvoTraBackups.zip");
                    Archivation.ArchiveFiles(sBackups, alAttachList);
                    // Only the temp copies are deleted; the backup .msg and .html files, listed by
                    // their original paths, stay in the backup folder.
                    foreach (string sFilename in new string[] { sTempLog, sDalvemexTempLog, sconfig, slocations, sactivations, srulesFname })
                        if (File.Exists(sFilename))
                            File.Delete(sFilename);
                    mailSupport.Attachments.Add(sBackups, OlAttachmentType.olByValue, 1, "Support archive");
                    #endregion
                    Tracer.LogInfo("Message.Save");
                    mailSupport.Save();
                    Tracer.LogInfo("Message.SaveAfter");
                    if (Configuration.LocalInstance.bPromptToSaveSentMessages)
                    {
                        sCSavedSubject = mailSupport.Subject.Clone() as string;
                    }
                    // Send fallback: after a first COMException the queue is filled with the
                    // current user's address, then cslUserEmails, then cslUserNames. Each retry
                    // clears ReplyRecipients, adds the next queued entry and sends again, until a
                    // Send succeeds. If the queue runs dry, Dequeue throws
                    // InvalidOperationException, which the catch below turns into a false result.
                    COMException ex = null;
                    Queue<string> queToSend = new Queue<string>();
                    try
                    {
                        mailSupport.Send();        //отправили на первый ящик из списка
                    }
                    catch (COMException ex2)
                    {
                        Tracer.LogError("Sending error");
                        ex = ex2;
                        queToSend.Enqueue((Application.Session.CurrentUser.Address));
                        foreach (string sTo in cslUserEmails) queToSend.Enqueue(sTo);
                        foreach (string sTo in cslUserNames) queToSend.Enqueue(sTo);
                    }
                    while (ex != null)
                    {
                        while (mailSupport.ReplyRecipients.Count > 0)
                            mailSupport.ReplyRecipients.Remove(1);   //Пишем на другие ящики из списка
                        string sEmailAddr = queToSend.Dequeue();
                        mailSupport.ReplyRecipients.Add(sEmailAddr);
                        Tracer.LogInfo("mailSupport.ReplyRecipients.Add = " + sEmailAddr);
                        try
                        {
                            mailSupport.Send();
                            ex = null;
                        }
                        catch (COMException ex2)
                        {
                            Tracer.LogError("Sending error");
                            ex = ex2;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.LogInfo("Error sending message=" + ex.Message + ", stacek=" + ex.StackTrace);
                    ProcessException.DoProcess(ex);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Tracer.LogInfo("Error sending message2=" + ex.Message + ", stacek=" + ex.StackTrace);
                ProcessException.DoProcess(ex);
                return false;
            }
            Tracer.LogInfo("End - проблем нету"); 
            return true;
        }
        /// <summary>
        /// Same composition and send fallback as MakeSupportEmail, but the subject says activation
        /// request, the body also carries sEncMuid, and nothing is attached.
        /// </summary>
        public static bool MakeActivationRequestEmail(string sIP, string sMAC, string sPCName, IWin32Window Parent, string sEncMuid)
        {
            Tracer.LogInfo("MakeSupportEmail");
            try
            {
                Tracer.LogInfo("MakeSupportEmail2");
                MailItem mailSupport = Application.CreateItem(OlItemType.olMailItem) as MailItem;
                mailSupport.BodyFormat = OlBodyFormat.olFormatHTML;
                mailSupport.Subject = "ixvoTra OutlookAddIn activation request: " + sIP + "/" + sMAC + "/" + sPCName + "/" + DateTime.Now;
                Tracer.LogInfo("mailSupport.Subject = " + mailSupport.Subject);
                mailSupport.To = "support@helpdesk.example";
                Tracer.LogInfo("mailSupport.To = " + mailSupport.To);
                mailSupport.ReplyRecipients.Add(Application.Session.CurrentUser.Address);
                Tracer.LogInfo("mailSupport.ReplyRecipients.Add = " + Application.Session.CurrentUser.Address);
                mailSupport.Importance = OlImportance.olImportanceHigh;
                Tracer.LogInfo("Importance = High");
                mailSupport.HTMLBody = "<html><head><title>" + mailSupport.Subject + "</title></head><body>";
                Tracer.LogInfo("mailSupport.HTMLBody = start ");
                Tracer.LogInfo("mailSupport.HTMLBody = ip/mac/pc");

                mailSupport.HTMLBody += "<p> ixvoTra Addin support is requested <br>"
                    + "IpAddress: " + sIP + " <br>"
                    + "MacAddress: " + sMAC + "<br>"
                    + "Device name: " + sPCName + "<br>"
                    + "ixvoTra Addin Version : " + AddinSettings.Version3
                    + "<br>ixvoTra Addin identification: " + sEncMuid + "</p>";
                mailSupport.HTMLBody += "<br>";
                mailSupport.HTMLBody += "</body></html>";
                try
                {
                    Tracer.LogInfo("Message.Save");
                    mailSupport.Save();
                    Tracer.LogInfo("Message.SaveAfter");
                    if (Configuration.LocalInstance.bPromptToSaveSentMessages)
                    {
                        sCSavedSubject = mailSupport.Subject.Clone() as string;
                    }
                    // Same reply-recipient fallback queue as in MakeSupportEmail: the current
                    // user, then cslUserEmails, then cslUserNames, with false returned if all of
                    // them fail.
                    COMException ex = null;
                    Queue<string> queToSend = new Queue<string>();
                    try
                    {
                        mailSupport.Send();        //отправили на первый ящик из списка
                    }
                    catch (COMException ex2)
                    {
                        Tracer.LogError("Sending error");
                        ex = ex2;
                        queToSend.Enqueue((Application.Session.CurrentUser.Address));
                        foreach (string sTo in cslUserEmails) queToSend.Enqueue(sTo);
                        foreach (string sTo in cslUserNames) queToSend.Enqueue(sTo);
                    }
                    while (ex != null)
                    {
                        while (mailSupport.ReplyRecipients.Count > 0)
                            mailSupport.ReplyRecipients.Remove(1);   //Пишем на другие ящики из списка
                        string sEmailAddr = queToSend.Dequeue();
                        mailSupport.ReplyRecipients.Add(sEmailAddr);
                        Tracer.LogInfo("mailSupport.ReplyRecipients.Add = " + sEmailAddr);
                        try
                        {
                            mailSupport.Send();
                            ex = null;
                        }
                        catch (COMException ex2)
                        {
                            Tracer.LogError("Sending error");
                            ex = ex2;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.LogInfo("Error sending message=" + ex.Message + ", stacek=" + ex.StackTrace);
                    ProcessException.DoProcess(ex);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Tracer.LogInfo("Error sending message2=" + ex.Message + ", stacek=" + ex.StackTrace);
                ProcessException.DoProcess(ex);
                return false;
            }
            Tracer.LogInfo("End - проблем нету");
            return true;
        }
        /// <summary>
        /// Opens a new mail listing each existing file's subject, submit time, sender and
        /// recipients, without links, and attaches all given files zipped together. Missing files
        /// are logged and left out of the listing.
        /// </summary>
        public static void MakeEmailsAttachedEmail(ClonableStringList cslFilenames, ClonableStringList cslLocations)
        {
            try
            {
                Tracer.LogInfo("MakeEmailsAttachedEmail");
                MailItem mailLink = Application.CreateItem(OlItemType.olMailItem) as MailItem;
                mailLink.BodyFormat = OlBodyFormat.olFormatHTML;
                mailLink.Subject = "ixvoTra filed items " + DateTime.Now + " files: " + cslFilenames.Count;
                Tracer.LogInfo("mailLink.Subject = " + mailLink.Subject);
                mailLink.HTMLBody = "<html><head><title>" + mailLink.Subject + "</title></head><body>";
                if (cslFilenames.Count > 0)
                {
                    Tracer.LogInfo(cslFilenames.Count + "</pre> - header");
                    mailLink.HTMLBody += "<p>attached files:</p>";
                    mailLink.HTMLBody += "<table>";
                    foreach (string sFilenameSuccess in cslFilenames)
                    {
                        Tracer.LogInfo(("file:" + sFilenameSuccess));
                        if (File.Exists(sFilenameSuccess))
                        {
                            var msg = new Message(sFilenameSuccess);
                            try
                            {
                                mailLink.HTMLBody += "<tr><td>";
                                mailLink.HTMLBody = mailLink.HTMLBody + "<p>" + HttpUtility.HtmlEncode(msg.Subject) + "</p>";
                                mailLink.HTMLBody = mailLink.HTMLBody + "<tr><td>TimestampFiled:" + msg.ClientSubmitTime + "</td></tr>";
                                mailLink.HTMLBody += "<tr><td>From:" + HttpUtility.HtmlEncode(msg.From) + "</td></tr>";
                                mailLink.HTMLBody = mailLink.HTMLBody + "<tr><td>To:" + string.Join(";", (msg.Recipients.ConvertAll(delegate(LantaRix.OutlookStorage.Recipient rcp) { return HttpUtility.HtmlEncode(rcp.DisplayName); })).ToArray()) + "</td></tr>";
                                mailLink.HTMLBody += "</td></tr>";
                            }
                            finally { msg.Dispose(); }
                        }
                        else
                            Tracer.LogInfo("File " + sFilenameSuccess + " not exists!");
                    }
                    mailLink.HTMLBody += "</table>";
                }
                mailLink.HTMLBody += "</p>";
                mailLink.HTMLBody += "<br>";
                mailLink.HTMLBody += "</body></html>";
                try
                {
                    // DateTime.Now in the name can contain characters such as ":" or "/" that are
                    // not allowed in file names, so FileNamer removes invalid characters first.
                    string sAttachName = FileNamer.RemoveInvalidNameChars("ixvoTra filed items " + DateTime.Now + ".zip");
                    string sFilenameAttach = Path.Combine(Path.GetTempPath(), sAttachName);
                    Tracer.LogInfo("FilenameAttach in temp folder= " + sFilenameAttach);
                    Archivation.ArchiveFiles(sFilenameAttach, cslFilenames); //Архивируем файлы во временную папку
                    if (File.Exists(sFilenameAttach))
                    {
                        Tracer.LogInfo("FilenameAttach exits!");
                        // Attaching by value copies the file into the item, so the temp zip can be
                        // deleted straight away.
                        mailLink.Attachments.Add(sFilenameAttach, OlAttachmentType.olByValue, 1, sAttachName);
                        File.Delete(sFilenameAttach); //Удаление файла, он остается в аутлуке
                    }
                    Tracer.LogInfo("mailLink.Display()"); 
                    mailLink.Display(false);
                    // The inspector at index Count, the last in the 1-based collection, is taken
                    // to be the one just displayed and is brought to the front.
                    ShowMessageInspector(Application.Inspectors[Application.Inspectors.Count]);
                    return;
                }
                catch (Exception ex)
                {
                    ProcessException.DoProcess(ex);
                    return;
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
                return;
            }
        }
        /// <summary>
        /// Looks up a top-level window through WinApiProvider.FindWindow, by the class name
        /// "rctrl_renwnd32" and a title equal to the inspector caption, then activates, focuses and
        /// foregrounds it.
        /// </summary>
        private static void ShowMessageInspector(Inspector insp)
        {
            IntPtr ptr = WinApi.WinApiProvider.FindWindow("rctrl_renwnd32", insp.Caption);
            WinApi.WinApiProvider.ActivateWindow(ptr);
            WinApi.WinApiProvider.SetFocus(ptr);
            WinApi.WinApiProvider.SetForegroundWindow(ptr);
        }
        /// <summary>
        /// Brings the Outlook main window forward after filing results, unless
        /// DontJumpOutlookWindow is set; errors go to ProcessException.
        /// </summary>
        private static void ShowOutlook()
        {
            try
            {
                if (DontJumpOutlookWindow) return;
                WinApi.WinApiProvider.ActivateWindow(OutlookAddin.OutlookWindowPtr);
                WinApi.WinApiProvider.SetFocus(OutlookAddin.OutlookWindowPtr);
                WinApi.WinApiProvider.SetForegroundWindow(OutlookAddin.OutlookWindowPtr);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        /// <summary>
        /// Delegate created on the first StartCheckFolders call and reused for every later thread.
        /// </summary>
        static ThreadStart TS_ProcessFilingFolders;
        /// <summary>
        /// Starts a new named thread on each call. Overlapping calls do not run CheckFilingFolders
        /// side by side, because each pass waits on CanCheckFolders.
        /// </summary>
        public static void StartCheckFolders()
        {
            Tracer.LogInfo("Begin initialization of Filing folders");
            if (TS_ProcessFilingFolders == null)
                TS_ProcessFilingFolders = delegate()
                {
                    CheckFilingFolders();
                };
            Thread CheckThread = new Thread(TS_ProcessFilingFolders) ;
            CheckThread.Name = "Check filing folders";
            CheckThread.Start();
        }

        /// <summary>
        /// Keeps the "ixvoTra Cloud Sync" folder under the mailbox root in step with the drop
        /// templates. When folder filing is enabled, it creates one subfolder per template name and
        /// deletes any subfolder that matches no template. When folder filing is disabled, it
        /// removes the whole tree. It holds CanCheckFolders for the entire pass so that
        /// ProcessFilingFolders never walks folders that are being added or deleted.
        /// </summary>
        static void CheckFilingFolders()
        {
            #region process temp filing folders
            try
            {
                Tracer.LogInfo("->OutlookUtility.CheckFilingFolders");
                CanCheckFolders.WaitOne();
                Tracer.LogInfo("lock CanCheckFolders");
                Tracer.LogInfo("cados:enum all sessions folders");
                List<MAPIFolder> lstSessionFolders = new List<MAPIFolder>();
                foreach (MAPIFolder sessionFolder in Application.Session.Folders)
                    lstSessionFolders.Add(sessionFolder);
                Tracer.LogInfo("enum all sessions folders - ok");
                // The parent of the default Inbox is the root of the default store, under which
                // the special folder is kept.
                MAPIFolder rootFolder = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent as MAPIFolder;
                // Errors after the root folder is found are swallowed by the empty catch below;
                // only failures while enumerating stores or finding the root reach
                // ProcessException.
                try
                {
                    Tracer.LogInfo("search filing folder");
                    MAPIFolder mapiFilingFolder = null;
                    bool bExists = false;
                    mapiFilingFolder = null;
                    // StartsWith also finds a folder left renamed with the "-disabled-" suffix,
                    // and the rename below restores the exact name when filing is enabled again.
                    foreach (MAPIFolder rtSubFolder in rootFolder.Folders)
                    {
                        if (rtSubFolder.Name.StartsWith(__seFilerSpecialFolderName))
                        {
                            mapiFilingFolder = rtSubFolder;
                            bExists = true;
                            break;
                        }
                    }
                    if (Configuration.LocalInstance.bEnableFolderFiling)
                    //если включены папки то проверяем их наличие
                    {
                        Tracer.LogInfo("EnabledFolderFiling on!");
                        if (!bExists)
                        {
                            mapiFilingFolder = rootFolder.Folders.Add(__seFilerSpecialFolderName, Type.Missing);
                        }
                        if (__seFilerSpecialFolderName != mapiFilingFolder.Name)
                            mapiFilingFolder.Name = __seFilerSpecialFolderName;
                        // Existing subfolders by name. Every one that a template claims is removed
                        // from this map; whatever remains afterwards has no template and is
                        // deleted.
                        Dictionary<string, MAPIFolder> dictSubFolders = new Dictionary<string, MAPIFolder>();
                        Tracer.LogInfo("enum subfolders");
                        foreach (MAPIFolder fldSubFolder in mapiFilingFolder.Folders)
                            dictSubFolders.Add(fldSubFolder.Name, fldSubFolder);
                        // Example: with templates named A and B and existing subfolders B and C, B
                        // is kept, A is created and C is deleted. A COMException while adding one
                        // folder skips only that template.
                        for (int i = 0; i < Configuration.LocalInstance.dtcDropTemplates.Count; i++)
                        {
                            DropTemplate item = Configuration.LocalInstance.dtcDropTemplates[i];
                            try
                            {
                                if (dictSubFolders.ContainsKey(item.ToString(true)))
                                {
                                    dictSubFolders.Remove(item.ToString(true));
                                    continue;
                                }
                                mapiFilingFolder.Folders.Add(item.ToString(true), Type.Missing);
                            }
                            catch (System.Runtime.InteropServices.COMException ex)
                            {
                                int hr = ex.ErrorCode;
                            }
                        }
                        // Keys are copied to a list first because a Dictionary cannot be changed
                        // while its Keys are being enumerated.
                        List<string> lstKeys = new List<string>(dictSubFolders.Keys);
                        while (dictSubFolders.Count > 0)
                        {
                            dictSubFolders[lstKeys[0]].Delete();
                            dictSubFolders.Remove(lstKeys[0]);
                            lstKeys.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // With filing disabled, the subfolders are deleted one by one, ignoring
                        // errors, then the folder itself; if that delete fails, the folder is
                        // renamed with a "-disabled-" suffix instead.
                        if (bExists)
                        {
                            foreach (MAPIFolder rtSubFolder in mapiFilingFolder.Folders)
                            {
                                try { rtSubFolder.Delete(); }
                                catch { }
                            }
                            try
                            {
                                mapiFilingFolder.Delete();
                            }
                            catch
                            {
                                mapiFilingFolder.Name = __seFilerSpecialFolderName + "-disabled-";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            finally
            {
                // Released in finally so a failed pass still lets ProcessFilingFolders and later
                // checks run.
                CanCheckFolders.Set();
                Tracer.LogInfo("unlock CanCheckFolders");
            }
            #endregion
        }

        /// <summary>
        /// Files mail items found in template subfolders of the special folder into each template's
        /// location. It does nothing unless an Application with a session is set and folder filing
        /// is enabled. For each subfolder with items and a matching template, a missing target
        /// directory marks the location not available and the subfolder is skipped. Otherwise new
        /// mail items raise the template's rating for their suggested address and are filed on a
        /// new thread with progress hidden and DeleteAfterFiling true.
        /// </summary>
        public static void ProcessFilingFolders()
        {
            try
            {
                if (Application == null ||
                    Application.Session == null ||
                    Application.Session.Folders == null ||
                    !Configuration.LocalInstance.bEnableFolderFiling)
                    return;
                Tracer.LogInfo("->OutlookUtility.ProcessFilingFolders");
                Tracer.LogInfo("try to lock CanCheckFolders");
                CanCheckFolders.WaitOne();
                Tracer.LogInfo("lock CanCheckFolders");

                MAPIFolder mapiRootFolder = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent as MAPIFolder;
                // Here the folder name must equal the constant exactly, so a folder renamed with
                // the "-disabled-" suffix is ignored.
                foreach (MAPIFolder mapiFolder in mapiRootFolder.Folders)
                {
                    if (mapiFolder.Name == __seFilerSpecialFolderName)
                    {
                        foreach (MAPIFolder mapiSubFolder in mapiFolder.Folders)
                        {
                            // A subfolder maps to the first template whose ToString(true) equals
                            // its name; an empty subfolder, or one without a template, is skipped.
                            DropTemplate t_tplt = Configuration.LocalInstance.dtcDropTemplates.Find(delegate(DropTemplate tplt) { return tplt.ToString(true) == mapiSubFolder.Name; });
                            {
                                if (mapiSubFolder.Items.Count != 0 && t_tplt != null)
                                {
                                    // The configured location with exactly the same sPath string
                                    // is marked not available, and continue moves on to the next
                                    // subfolder.
                                    if (!Directory.Exists(t_tplt.sLocation))
                                    {
                                        Tracer.LogInfo("Folder " + t_tplt + " not exists! Set notavailable");
                                        foreach (LocationInfo li in Configuration.LocalInstance.Locations)
                                            if (li.sPath == t_tplt.sLocation)
                                            {
                                                li.bNotAvailable = true;
                                                break;
                                            }
                                        continue;
                                    }
                                    List<MailItem> lstFileMessages = new List<MailItem>();
                                    foreach (var item in mapiSubFolder.Items)
                                    {
                                        try
                                        {
                                            if (item is MailItem)
                                            {
                                                MailItem mailItem = item as MailItem;
                                                // Conflict items and items already queued in this
                                                // pass are skipped; a COMException on one item skips
                                                // only that item.
                                                if (mailItem.IsConflict)
                                                    continue;
                                                if (ProcessedTemplateFolderEmail.Contains(mailItem.EntryID))
                                                    continue;
                                                string sSuggestion = SuggestAddress(item as MailItem);
                                                frmDropBox.IncreaseRating(t_tplt, sSuggestion);
                                                lstFileMessages.Add(mailItem);
                                            }
                                        }
                                        catch (System.Runtime.InteropServices.COMException) { }
                                    }
                                    if (lstFileMessages.Count > 0)
                                    {
                                        // EntryIDs are recorded before the thread starts, so the
                                        // rest of this pass does not queue them again.
                                        lstFileMessages.ForEach(
                                            delegate(MailItem mi)
                                            {
                                                ProcessedTemplateFolderEmail.Add(mi.EntryID);
                                            });
                                        // StartMessagesFiling assigns deleteAfterFiling again from
                                        // its own argument, true here, once it holds CanFile.
                                        MailFilingBatch.deleteAfterFiling = false;
                                        // The thread is not awaited. Each such thread waits on
                                        // CanFile inside StartMessagesFiling, so batches from
                                        // several subfolders are filed one after another.
                                        Thread thread = new Thread(
                                            delegate()
                                            {
                                                OutlookUtility.StartMessagesFiling(lstFileMessages, t_tplt.sLocation, t_tplt.sUserReference, true, true, false, false, false, null);
                                            });
                                        thread.Start();
                                    }
                                }
                            }
                        }
                    }
                }
                // Cleared only after a pass that gets this far; an exception earlier leaves the
                // entries in place for the next pass.
                ProcessedTemplateFolderEmail.Clear();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            finally
            {
                // Released in finally so an exception during the pass does not leave
                // CheckFilingFolders waiting.
                CanCheckFolders.Set();
                Tracer.LogInfo("unlock CanCheckFolders");
            }
        }
    }
}
