// Stands in for Outlook's object model: a mail item with its recipients and attachments, kept in memory.
// Save/Move/Delete move it between the store's folders, Send raises ItemSend and files it in Sent Items,
// Display opens an Inspector, SaveAs writes a .msg file (MsgFile).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    public class MailItem
    {
        private readonly NameSpace oSession;
        private string sBody = "";
        private string sHTMLBody = "";

        internal MailItem(NameSpace Session)
        {
            oSession = Session;
            EntryID = "";
            Subject = "";
            SenderName = "";
            SenderEmailAddress = "";
            ReceivedByName = "";
            ReceivedByEntryID = "";
            MessageClass = "IPM.Note";
            Categories = "";
            BodyFormat = OlBodyFormat.olFormatHTML;
            Importance = OlImportance.olImportanceNormal;
            CreationTime = DateTime.Now;
            SentOn = new DateTime(4501, 1, 1);
            ReceivedTime = new DateTime(4501, 1, 1);
            Recipients = new Recipients(Session);
            ReplyRecipients = new Recipients(Session);
            Attachments = new Attachments();
        }

        /// <summary>Empty until the item is saved into a folder.</summary>
        public string EntryID { get; internal set; }
        public string Subject { get; set; }
        public string SenderName { get; internal set; }
        public string SenderEmailAddress { get; internal set; }
        public string ReceivedByName { get; internal set; }
        public string ReceivedByEntryID { get; internal set; }
        public string MessageClass { get; set; }
        public string BillingInformation { get; set; }
        public string Categories { get; set; }
        public OlImportance Importance { get; set; }
        public OlBodyFormat BodyFormat { get; set; }
        public bool Sent { get; internal set; }
        public bool UnRead { get; set; }
        /// <summary>
        /// IsConflict is fixed at false in this stub, whereas Outlook returns true when the item is
        /// in conflict with another copy of it.
        /// </summary>
        public bool IsConflict { get { return false; } }
        public DateTime SentOn { get; internal set; }
        public DateTime ReceivedTime { get; internal set; }
        public DateTime CreationTime { get; internal set; }
        public Recipients Recipients { get; private set; }
        public Recipients ReplyRecipients { get; private set; }
        public Attachments Attachments { get; private set; }

        /// <summary>The folder holding the item; a new item not yet saved belongs to Drafts.</summary>
        public object Parent
        {
            get { return Folder ?? oSession.GetDefaultFolder(OlDefaultFolders.olFolderDrafts); }
        }

        /// <summary>The folder that holds the item, null while it is in none.</summary>
        internal MAPIFolder Folder { get; set; }

        public NameSpace Session
        {
            get { return oSession; }
        }

        public string Body
        {
            get { return sBody; }
            set { sBody = value ?? ""; }
        }

        /// <summary>Setting it makes the item an HTML mail and its Body the text of the HTML.</summary>
        public string HTMLBody
        {
            get { return sHTMLBody; }
            set
            {
                sHTMLBody = value ?? "";
                BodyFormat = OlBodyFormat.olFormatHTML;
                sBody = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(sHTMLBody, @"<(head|script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]*>", "")).Trim();
            }
        }

        /// <summary>The display names of the To recipients; setting it replaces them.</summary>
        public string To
        {
            get { return Recipients.Names(OlMailRecipientType.olTo); }
            set { Recipients.SetNames(value, OlMailRecipientType.olTo); }
        }

        /// <summary>A new item is saved into Drafts; a stored one keeps its folder.</summary>
        public void Save()
        {
            if (Folder == null)
                oSession.GetDefaultFolder(OlDefaultFolders.olFolderDrafts).Items.Add(this);
            else
                oSession.Application.OnChanged();
        }

        /// <summary>Writes the item to a file: a .msg for olMSG/olMSGUnicode (the default), text for olTXT, HTML for olHTML.</summary>
        public void SaveAs(string Path, object Type = null)
        {
            OlSaveAsType eType = Type is OlSaveAsType ? (OlSaveAsType)Type : OlSaveAsType.olMSG;
            switch (eType)
            {
                // olMSG writes the same Unicode .msg here as olMSGUnicode, whereas Outlook writes
                // olMSG in the older ANSI format.
                case OlSaveAsType.olMSG:
                case OlSaveAsType.olMSGUnicode:
                    MsgFile.Write(this, Path);
                    break;
                case OlSaveAsType.olTXT:
                    File.WriteAllText(Path, "Subject: " + Subject + "\r\n\r\n" + Body);
                    break;
                case OlSaveAsType.olHTML:
                    File.WriteAllText(Path, BodyFormat == OlBodyFormat.olFormatHTML ? HTMLBody : "<html><body><pre>" + WebUtility.HtmlEncode(Body) + "</pre></body></html>");
                    break;
                // Other types that Outlook can write, such as olRTF, olDoc or olTemplate, throw
                // here.
                default:
                    throw new COMException("This save type is not supported: " + eType);
            }
        }

        /// <summary>
        /// Raises ItemSend; unless cancelled, closes the item's Inspector, stamps sender and date and files
        /// the item in Sent Items (raising its ItemAdd).
        /// </summary>
        public void Send()
        {
            if (Sent)
                throw new COMException("This item has already been sent.");
            if (Recipients.Count == 0)
                throw new COMException("There must be at least one name or distribution list in the To, Cc, or Bcc box.");
            if (oSession.Application.OnItemSend(this))
                return;
            Inspector oInspector = oSession.Application.Inspectors.Find(this);
            if (oInspector != null)
                oInspector.Close(OlInspectorClose.olDiscard);
            Recipient oUser = oSession.CurrentUser;
            SenderName = oUser.Name;
            SenderEmailAddress = oUser.Address;
            Sent = true;
            SentOn = DateTime.Now;
            // The stub files the item in Sent Items at once. Outlook hands it to the Outbox and
            // the mail transport first, so there it reaches Sent Items only later.
            if (Folder != null)
                Folder.Items.Remove(this);
            oSession.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Add(this);
        }

        /// <summary>Moves the item into the folder (raising its ItemAdd) and returns it.</summary>
        public object Move(MAPIFolder DestFldr)
        {
            if (DestFldr == null)
                throw new COMException("The destination folder is missing.");
            if (Folder != null)
                Folder.Items.Remove(this);
            DestFldr.Items.Add(this);
            return this;
        }

        /// <summary>Moves the item into Deleted Items, or removes it for good when it is there already.</summary>
        public void Delete()
        {
            MAPIFolder oFolder = Folder;
            MAPIFolder oDeleted = oSession.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (oFolder != null)
                oFolder.Items.Remove(this);
            if (oFolder == oDeleted || (oFolder != null && oFolder.IsWithin(oDeleted)))
                Folder = null;
            else
                oDeleted.Items.Add(this);
        }

        /// <summary>Opens the item in an Inspector (raising NewInspector); Modal asks the host for a modal window.</summary>
        public void Display(object Modal = null)
        {
            Inspector oInspector = oSession.Application.Inspectors.Find(this);
            if (oInspector == null)
            {
                oInspector = new Inspector(oSession.Application, this);
                oSession.Application.Inspectors.Add(oInspector);
            }
            oSession.Application.OnShowInspector(oInspector, Modal is bool && (bool)Modal);
        }
    }

    public class Recipients : IEnumerable
    {
        private readonly NameSpace oSession;
        private readonly List<Recipient> lstRecipients = new List<Recipient>();

        internal Recipients(NameSpace Session)
        {
            oSession = Session;
        }

        public int Count
        {
            get { lock (lstRecipients) return lstRecipients.Count; }
        }

        /// <summary>1-based index or the recipient's name.</summary>
        public Recipient this[object Index]
        {
            get
            {
                lock (lstRecipients)
                {
                    if (Index is string)
                    {
                        foreach (Recipient oRecipient in lstRecipients)
                            if (oRecipient.Name == (string)Index || oRecipient.Address == (string)Index)
                                return oRecipient;
                        throw new COMException("The attempted operation failed. An object could not be found.");
                    }
                    return lstRecipients[Convert.ToInt32(Index) - 1];
                }
            }
        }

        /// <summary>Adds a To recipient from a name or address ("Name &lt;address&gt;" too).</summary>
        public Recipient Add(string Name)
        {
            Recipient oRecipient = new Recipient(oSession, Name);
            lock (lstRecipients) lstRecipients.Add(oRecipient);
            return oRecipient;
        }

        public void Remove(int Index)
        {
            lock (lstRecipients) lstRecipients.RemoveAt(Index - 1);
        }

        public IEnumerator GetEnumerator()
        {
            lock (lstRecipients) return lstRecipients.ToArray().GetEnumerator();
        }

        internal string Names(OlMailRecipientType eType)
        {
            List<string> lstNames = new List<string>();
            foreach (Recipient oRecipient in this)
                if (oRecipient.Type == (int)eType)
                    lstNames.Add(oRecipient.Name);
            return string.Join("; ", lstNames.ToArray());
        }

        internal void AddRecipient(Recipient oRecipient)
        {
            lock (lstRecipients) lstRecipients.Add(oRecipient);
        }

        internal void SetNames(string sNames, OlMailRecipientType eType)
        {
            lock (lstRecipients) lstRecipients.RemoveAll(delegate(Recipient r) { return r.Type == (int)eType; });
            foreach (string sName in (sNames ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (sName.Trim().Length > 0)
                    Add(sName.Trim()).Type = (int)eType;
        }
    }

    public class Recipient
    {
        private readonly NameSpace oSession;

        /// <summary>From "Name &lt;address&gt;", an address, or a bare name (then without address).</summary>
        internal Recipient(NameSpace Session, string sText)
        {
            oSession = Session;
            Type = (int)OlMailRecipientType.olTo;
            sText = (sText ?? "").Trim();
            Match m = Regex.Match(sText, @"^\s*""?([^""<]*?)""?\s*<([^>]+)>\s*$");
            if (m.Success)
            {
                Address = m.Groups[2].Value.Trim();
                Name = m.Groups[1].Value.Trim().Length > 0 ? m.Groups[1].Value.Trim() : Address;
            }
            else
            {
                Name = sText;
                Address = sText.Contains("@") ? sText : "";
            }
        }

        internal Recipient(NameSpace Session, string sName, string sAddress, OlMailRecipientType eType)
        {
            oSession = Session;
            Name = string.IsNullOrEmpty(sName) ? (sAddress ?? "") : sName;
            Address = sAddress ?? "";
            Type = (int)eType;
        }

        public string Name { get; private set; }
        public string Address { get; private set; }

        /// <summary>OlMailRecipientType value.</summary>
        public int Type { get; set; }

        public string EntryID
        {
            get { return EntryIDFromAddress(Address); }
        }

        public AddressEntry AddressEntry
        {
            get { return new AddressEntry(Name, Address); }
        }

        public NameSpace Session
        {
            get { return oSession; }
        }

        /// <summary>A recipient's EntryID is its address, hex-encoded after a fixed prefix.</summary>
        internal static string EntryIDFromAddress(string sAddress)
        {
            if (string.IsNullOrEmpty(sAddress))
                return "";
            // Outlook's recipient EntryID is an opaque address book ID. The stub builds its own
            // from the address, and AddressFromEntryID turns only IDs of this form back into an
            // address, giving null for any other.
            return "00000000" + BitConverter.ToString(System.Text.Encoding.UTF8.GetBytes(sAddress)).Replace("-", "");
        }

        internal static string AddressFromEntryID(string sEntryID)
        {
            if (string.IsNullOrEmpty(sEntryID) || sEntryID.Length <= 8 || sEntryID.Length % 2 != 0 || !sEntryID.StartsWith("00000000"))
                return null;
            try
            {
                byte[] abAddress = new byte[(sEntryID.Length - 8) / 2];
                for (int i = 0; i < abAddress.Length; i++)
                    abAddress[i] = Convert.ToByte(sEntryID.Substring(8 + i * 2, 2), 16);
                return System.Text.Encoding.UTF8.GetString(abAddress);
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> lstAttachments = new List<Attachment>();

        internal Attachments()
        {
        }

        public int Count
        {
            get { lock (lstAttachments) return lstAttachments.Count; }
        }

        public Attachment this[object Index]
        {
            get { lock (lstAttachments) return lstAttachments[Convert.ToInt32(Index) - 1]; }
        }

        /// <summary>Attaches a copy of the file at Source (olByValue); DisplayName defaults to the file name.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Outlook also accepts an Outlook item as Source. The stub takes only a file path and
            // always copies the file's bytes, ignoring Type and Position.
            string sPath = Source as string;
            if (sPath == null)
                throw new COMException("Only files can be attached.");
            string sFileName = Path.GetFileName(sPath);
            Attachment oAttachment = new Attachment(sFileName, DisplayName is string ? (string)DisplayName : sFileName, File.ReadAllBytes(sPath));
            lock (lstAttachments) lstAttachments.Add(oAttachment);
            return oAttachment;
        }

        public void Remove(int Index)
        {
            lock (lstAttachments) lstAttachments.RemoveAt(Index - 1);
        }

        public IEnumerator GetEnumerator()
        {
            lock (lstAttachments) return lstAttachments.ToArray().GetEnumerator();
        }

        internal void AddData(string sFileName, byte[] abData)
        {
            lock (lstAttachments) lstAttachments.Add(new Attachment(sFileName, sFileName, abData));
        }
    }

    public class Attachment
    {
        internal Attachment(string sFileName, string sDisplayName, byte[] abData)
        {
            FileName = sFileName;
            DisplayName = sDisplayName;
            Data = abData;
        }

        public string FileName { get; private set; }
        public string DisplayName { get; set; }

        internal byte[] Data { get; private set; }
    }
}
