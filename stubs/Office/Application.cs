// Stands in for Outlook's object model: the Application, its MAPI session (NameSpace), the one store
// with its account and address lists. Everything is held in memory; a store can be read from a folder
// of .msg files (subfolders become mail folders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _Application
    {
        string Version { get; }
        NameSpace Session { get; }
        Explorers Explorers { get; }
        Inspectors Inspectors { get; }
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        object CreateItem(OlItemType ItemType);
    }

    public delegate void ShowInspectorHandler(Inspector Inspector, bool Modal);

    public class Application : _Application, ApplicationEvents_11_Event
    {
        private readonly NameSpace oSession;
        private readonly Explorers oExplorers;
        private readonly Inspectors oInspectors;

        /// <summary>
        /// Host side: an Outlook of the given version ("11.0.0.0", "12.0.0.0", "14.0.0.0") over a store read
        /// from sStoreFolder (null or missing: an empty store), with one Explorer on the Inbox.
        /// </summary>
        public Application(string sVersion, string sStoreFolder)
        {
            Version = sVersion;
            oExplorers = new Explorers();
            oInspectors = new Inspectors();
            oSession = new NameSpace(this);
            oSession.DefaultStore.Load(sStoreFolder);
            oExplorers.Add(new Explorer(this, oSession.GetDefaultFolder(OlDefaultFolders.olFolderInbox)));
        }

        public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        /// <summary>Host side: raised after any change of folders or items (from any thread).</summary>
        public event EventHandler Changed;

        /// <summary>Host side: raised when an Inspector has to be shown (MailItem.Display).</summary>
        public event ShowInspectorHandler ShowInspector;

        public string Version { get; private set; }

        public NameSpace Session
        {
            get { return oSession; }
        }

        public Explorers Explorers
        {
            get { return oExplorers; }
        }

        public Inspectors Inspectors
        {
            get { return oInspectors; }
        }

        public Explorer ActiveExplorer()
        {
            // Returns the first Explorer in the collection whatever window is in front, where
            // Outlook returns the topmost one.
            return oExplorers.Count > 0 ? oExplorers[1] : null;
        }

        public Inspector ActiveInspector()
        {
            // Returns the last Inspector in the collection by position, not by which window has
            // focus as in Outlook.
            return oInspectors.Count > 0 ? oInspectors[oInspectors.Count] : null;
        }

        public object CreateItem(OlItemType ItemType)
        {
            // Any item type other than mail throws a COMException here, whereas Outlook also
            // creates appointments, contacts, tasks and other items.
            if (ItemType != OlItemType.olMailItem)
                throw new COMException("Only mail items are supported.");
            return new MailItem(oSession);
        }

        /// <summary>
        /// Host side: delivers a .msg file into the Inbox, raising the Inbox's ItemAdd and then NewMailEx.
        /// </summary>
        public MailItem ReceiveMail(string sMsgPath)
        {
            MailItem oMail = MsgFile.Read(oSession, sMsgPath);
            oMail.ReceivedTime = DateTime.Now;
            oMail.ReceivedByName = oSession.CurrentUser.Name;
            oMail.ReceivedByEntryID = oSession.CurrentUser.EntryID;
            oMail.UnRead = true;
            oSession.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(oMail);
            ApplicationEvents_11_NewMailExEventHandler handler = NewMailEx;
            if (handler != null)
                handler(oMail.EntryID);
            return oMail;
        }

        /// <summary>Raises ItemSend; true when a handler cancelled the send.</summary>
        internal bool OnItemSend(MailItem oMail)
        {
            bool bCancel = false;
            ApplicationEvents_11_ItemSendEventHandler handler = ItemSend;
            if (handler != null)
                handler(oMail, ref bCancel);
            return bCancel;
        }

        internal void OnShowInspector(Inspector oInspector, bool bModal)
        {
            ShowInspectorHandler handler = ShowInspector;
            if (handler != null)
                handler(oInspector, bModal);
        }

        internal void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public class NameSpace
    {
        private readonly Application oApplication;
        private readonly Store oStore;
        private readonly Stores oStores;
        private readonly Folders oFolders;
        private readonly Accounts oAccounts;
        private readonly AddressLists oAddressLists;

        internal NameSpace(Application Application)
        {
            oApplication = Application;
            oStore = new Store(this);
            oStores = new Stores(oStore);
            oFolders = new Folders(this, this);
            oFolders.Attach(oStore.RootFolder);
            oAccounts = new Accounts(this);
            oAddressLists = new AddressLists();
        }

        public Application Application
        {
            get { return oApplication; }
        }

        /// <summary>The account's user, from the store.</summary>
        public Recipient CurrentUser
        {
            get { return new Recipient(this, oStore.UserName + " <" + oStore.UserAddress + ">"); }
        }

        /// <summary>The root folders of the stores.</summary>
        public Folders Folders
        {
            get { return oFolders; }
        }

        public Accounts Accounts
        {
            get { return oAccounts; }
        }

        public AddressLists AddressLists
        {
            get { return oAddressLists; }
        }

        public Store DefaultStore
        {
            get { return oStore; }
        }

        public Stores Stores
        {
            get { return oStores; }
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return oStore.GetDefaultFolder(FolderType);
        }

        /// <summary>The item with this EntryID anywhere in the store; throws as Outlook does when there is none.</summary>
        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            // EntryIDStore is ignored and only mail items are searched, starting from the root
            // folder of the one store; Outlook uses EntryIDStore to pick the store.
            MailItem oItem = string.IsNullOrEmpty(EntryIDItem) ? null : oStore.RootFolder.FindItem(EntryIDItem);
            if (oItem == null)
                throw new COMException("The operation failed. An object could not be found.");
            return oItem;
        }

        /// <summary>The recipient whose EntryID this is (a recipient's EntryID encodes its address).</summary>
        public Recipient GetRecipientFromID(string EntryID)
        {
            string sAddress = Recipient.AddressFromEntryID(EntryID);
            if (sAddress == null)
                throw new COMException("The operation failed. An object could not be found.");
            return new Recipient(this, sAddress);
        }
    }

    public class Store
    {
        private readonly NameSpace oSession;
        private readonly Folder oRoot;
        private readonly Dictionary<OlDefaultFolders, Folder> dictDefault = new Dictionary<OlDefaultFolders, Folder>();
        private readonly Rules oRules;

        internal Store(NameSpace Session)
        {
            oSession = Session;
            StoreID = NewId();
            UserName = Environment.UserName;
            // The address is built from the login name under a fixed domain; Load may replace it
            // with the sender of a mail in Sent Items.
            UserAddress = Environment.UserName.ToLowerInvariant() + "@example.com";
            oRoot = new Folder(Session, Session, UserAddress);
            dictDefault[OlDefaultFolders.olFolderDeletedItems] = (Folder)oRoot.Folders.Add("Deleted Items");
            dictDefault[OlDefaultFolders.olFolderInbox] = (Folder)oRoot.Folders.Add("Inbox");
            dictDefault[OlDefaultFolders.olFolderOutbox] = (Folder)oRoot.Folders.Add("Outbox");
            dictDefault[OlDefaultFolders.olFolderSentMail] = (Folder)oRoot.Folders.Add("Sent Items");
            dictDefault[OlDefaultFolders.olFolderDrafts] = (Folder)oRoot.Folders.Add("Drafts");
            oRules = new Rules();
        }

        internal string UserName { get; private set; }
        internal string UserAddress { get; private set; }
        internal Folder RootFolder { get { return oRoot; } }

        public NameSpace Session
        {
            get { return oSession; }
        }

        public string StoreID { get; private set; }

        public string DisplayName
        {
            get { return oRoot.Name; }
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            // Only the five folders made in the constructor exist, so any other FolderType throws
            // KeyNotFoundException from the dictionary, while Outlook also has calendar, contacts
            // and other default folders.
            return dictDefault[FolderType];
        }

        /// <summary>The store's rules, kept in memory (Outlook's rule engine is not rebuilt).</summary>
        public Rules GetRules()
        {
            return oRules;
        }

        /// <summary>
        /// Reads sFolder: each subfolder becomes a mail folder under the root (Inbox, Sent Items... are the
        /// default ones), each .msg file in it a MailItem. The user's address is the sender of the first
        /// mail in Sent Items, if there is one.
        /// </summary>
        internal void Load(string sFolder)
        {
            if (string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder))
                return;
            LoadFolder(oRoot, sFolder);
            foreach (object oItem in dictDefault[OlDefaultFolders.olFolderSentMail].Items)
            {
                MailItem oMail = (MailItem)oItem;
                if (oMail.SenderEmailAddress.Contains("@"))
                {
                    UserAddress = oMail.SenderEmailAddress;
                    if (oMail.SenderName.Length > 0 && oMail.SenderName != oMail.SenderEmailAddress)
                        UserName = oMail.SenderName;
                    oRoot.Name = UserAddress;
                    break;
                }
            }
            Recipient oUser = oSession.CurrentUser;
            foreach (object oItem in dictDefault[OlDefaultFolders.olFolderInbox].Items)
            {
                MailItem oMail = (MailItem)oItem;
                oMail.ReceivedByName = oUser.Name;
                oMail.ReceivedByEntryID = oUser.EntryID;
            }
        }

        private void LoadFolder(MAPIFolder oFolder, string sPath)
        {
            string[] asFiles = Directory.GetFiles(sPath, "*.msg");
            Array.Sort(asFiles, StringComparer.OrdinalIgnoreCase);
            foreach (string sFile in asFiles)
                oFolder.Items.Add(MsgFile.Read(oSession, sFile), false);
            string[] asDirs = Directory.GetDirectories(sPath);
            Array.Sort(asDirs, StringComparer.OrdinalIgnoreCase);
            foreach (string sDir in asDirs)
            {
                string sName = Path.GetFileName(sDir);
                MAPIFolder oSub = oFolder.Folders.Find(sName) ?? oFolder.Folders.Add(sName);
                LoadFolder(oSub, sDir);
            }
        }

        internal static string NewId()
        {
            return "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant();
        }
    }

    public class Stores : IEnumerable
    {
        private readonly Store oStore;

        internal Stores(Store Store)
        {
            oStore = Store;
        }

        public int Count
        {
            // Always one store, where Outlook counts every store open in the profile.
            get { return 1; }
        }

        public Store this[object Index]
        {
            get
            {
                if (Index is string ? (string)Index == oStore.DisplayName : Convert.ToInt32(Index) == 1)
                    return oStore;
                throw new IndexOutOfRangeException();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new object[] { oStore }.GetEnumerator();
        }
    }

    /// <summary>The one SMTP (POP3) account of the store.</summary>
    public class Account
    {
        private readonly NameSpace oSession;

        internal Account(NameSpace Session)
        {
            oSession = Session;
        }

        public OlAccountType AccountType
        {
            // Fixed as POP3 whatever the store holds, where Outlook reports each account's own
            // type.
            get { return OlAccountType.olPop3; }
        }

        public string UserName
        {
            get { return oSession.DefaultStore.UserName; }
        }

        public string SmtpAddress
        {
            get { return oSession.DefaultStore.UserAddress; }
        }

        public string DisplayName
        {
            get { return oSession.DefaultStore.UserAddress; }
        }

        public Recipient CurrentUser
        {
            get { return oSession.CurrentUser; }
        }
    }

    public class Accounts : IEnumerable
    {
        private readonly Account oAccount;

        internal Accounts(NameSpace Session)
        {
            oAccount = new Account(Session);
        }

        public int Count
        {
            // Always one account, where Outlook counts all accounts in the profile.
            get { return 1; }
        }

        public Account this[object Index]
        {
            get
            {
                if (Index is string ? (string)Index == oAccount.DisplayName : Convert.ToInt32(Index) == 1)
                    return oAccount;
                throw new IndexOutOfRangeException();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new object[] { oAccount }.GetEnumerator();
        }
    }

    /// <summary>Address lists of an Exchange server; an SMTP store has none.</summary>
    public class AddressLists : IEnumerable
    {
        private readonly List<AddressList> lstLists = new List<AddressList>();

        public int Count
        {
            get { return lstLists.Count; }
        }

        public AddressList this[object Index]
        {
            get { return lstLists[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return lstLists.GetEnumerator();
        }
    }

    public class AddressList
    {
        internal AddressList(string sName)
        {
            Name = sName;
            AddressEntries = new AddressEntries();
        }

        public string Name { get; private set; }
        public AddressEntries AddressEntries { get; private set; }
    }

    public class AddressEntries : IEnumerable
    {
        private readonly List<AddressEntry> lstEntries = new List<AddressEntry>();

        public int Count
        {
            get { return lstEntries.Count; }
        }

        public AddressEntry this[object Index]
        {
            get { return lstEntries[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return lstEntries.GetEnumerator();
        }
    }

    public class AddressEntry
    {
        internal AddressEntry(string sName, string sAddress)
        {
            Name = sName;
            Address = sAddress;
        }

        public string Name { get; private set; }
        public string Address { get; private set; }

        public string Type
        {
            get { return "SMTP"; }
        }

        public string ID
        {
            get { return Recipient.EntryIDFromAddress(Address); }
        }

        public OlAddressEntryUserType AddressEntryUserType
        {
            get { return OlAddressEntryUserType.olSmtpAddressEntry; }
        }

        /// <summary>Null: an SMTP entry is no Exchange user.</summary>
        public ExchangeUser GetExchangeUser()
        {
            return null;
        }
    }

    /// <summary>An Exchange mailbox user; an SMTP store has none.</summary>
    public class ExchangeUser
    {
        internal ExchangeUser()
        {
        }

        public string Alias { get; internal set; }
        public string Address { get; internal set; }
        public string PrimarySmtpAddress { get; internal set; }
    }
}
