// Stands in for Outlook's object model: mail folders, their subfolder and item collections (1-based,
// enumerable, ItemAdd raised where an item arrives) and the folder's property accessor, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public class MAPIFolder
    {
        private readonly NameSpace oSession;
        private object oParent;
        private string sName;

        internal MAPIFolder(NameSpace Session, object Parent, string Name)
        {
            oSession = Session;
            oParent = Parent;
            sName = Name;
            EntryID = Store.NewId();
            Items = new Items(this);
            Folders = new Folders(Session, this);
            PropertyAccessor = new PropertyAccessor();
        }

        public string Name
        {
            get { return sName; }
            set
            {
                sName = value;
                oSession.Application.OnChanged();
            }
        }

        public string EntryID { get; private set; }

        public string StoreID
        {
            // The stub reports the default store's ID for every folder, while Outlook gives the ID
            // of the store that actually holds the folder.
            get { return oSession.DefaultStore.StoreID; }
        }

        /// <summary>The parent folder, or the NameSpace for a store's root folder.</summary>
        public object Parent
        {
            get { return oParent; }
        }

        public string FolderPath
        {
            get
            {
                MAPIFolder oParentFolder = oParent as MAPIFolder;
                return oParentFolder == null ? "\\\\" + sName : oParentFolder.FolderPath + "\\" + sName;
            }
        }

        public Items Items { get; private set; }
        public Folders Folders { get; private set; }
        public PropertyAccessor PropertyAccessor { get; private set; }

        public NameSpace Session
        {
            get { return oSession; }
        }

        /// <summary>Moves the folder into Deleted Items, or removes it for good when it is already there.</summary>
        public void Delete()
        {
            MAPIFolder oParentFolder = oParent as MAPIFolder;
            if (oParentFolder == null)
                throw new COMException("Cannot delete this folder.");
            MAPIFolder oDeleted = oSession.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (this == oDeleted || IsWithin(oDeleted))
            {
                oParentFolder.Folders.Detach(this);
            }
            else
            {
                foreach (MAPIFolder oDefault in new[] { oSession.GetDefaultFolder(OlDefaultFolders.olFolderInbox), oSession.GetDefaultFolder(OlDefaultFolders.olFolderSentMail), oSession.GetDefaultFolder(OlDefaultFolders.olFolderOutbox), oSession.GetDefaultFolder(OlDefaultFolders.olFolderDrafts) })
                    if (this == oDefault)
                        throw new COMException("Cannot delete this folder.");
                oParentFolder.Folders.Detach(this);
                string sBase = sName;
                for (int i = 1; oDeleted.Folders.Find(sName) != null; i++)
                    sName = sBase + i;
                oParent = oDeleted;
                oDeleted.Folders.Attach(this);
            }
            oSession.Application.OnChanged();
        }

        internal bool IsWithin(MAPIFolder oAncestor)
        {
            for (MAPIFolder oFolder = oParent as MAPIFolder; oFolder != null; oFolder = oFolder.Parent as MAPIFolder)
                if (oFolder == oAncestor)
                    return true;
            return false;
        }

        internal MailItem FindItem(string sEntryID)
        {
            foreach (object oItem in Items)
                if (((MailItem)oItem).EntryID == sEntryID)
                    return (MailItem)oItem;
            foreach (MAPIFolder oSub in Folders)
            {
                MailItem oFound = oSub.FindItem(sEntryID);
                if (oFound != null)
                    return oFound;
            }
            return null;
        }
    }

    public class Folder : MAPIFolder
    {
        internal Folder(NameSpace Session, object Parent, string Name)
            : base(Session, Parent, Name)
        {
        }
    }

    public class Folders : IEnumerable
    {
        private readonly NameSpace oSession;
        private readonly object oParent;
        private readonly List<MAPIFolder> lstFolders = new List<MAPIFolder>();

        internal Folders(NameSpace Session, object Parent)
        {
            oSession = Session;
            oParent = Parent;
        }

        public int Count
        {
            get { lock (lstFolders) return lstFolders.Count; }
        }

        /// <summary>1-based index or the folder's name.</summary>
        public MAPIFolder this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    MAPIFolder oFolder = Find((string)Index);
                    if (oFolder == null)
                        throw new COMException("The attempted operation failed. An object could not be found.");
                    return oFolder;
                }
                // An index outside 1 to Count throws ArgumentOutOfRangeException from the list
                // here, where Outlook throws a COMException.
                lock (lstFolders) return lstFolders[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>A new subfolder; a name already used throws, as in Outlook.</summary>
        public MAPIFolder Add(string Name, object Type = null)
        {
            if (!(oParent is MAPIFolder))
                throw new COMException("Cannot create the folder.");
            if (Find(Name) != null)
                throw new COMException("Cannot create the folder. A folder with this name already exists.");
            // The Type argument is ignored, so every new folder is a plain Folder. In Outlook,
            // Type picks the folder's item type, such as a calendar or contacts folder.
            Folder oFolder = new Folder(oSession, oParent, Name);
            Attach(oFolder);
            oSession.Application.OnChanged();
            return oFolder;
        }

        public void Remove(int Index)
        {
            this[Index].Delete();
        }

        public IEnumerator GetEnumerator()
        {
            lock (lstFolders) return lstFolders.ToArray().GetEnumerator();
        }

        internal MAPIFolder Find(string sName)
        {
            lock (lstFolders)
            {
                foreach (MAPIFolder oFolder in lstFolders)
                    if (string.Equals(oFolder.Name, sName, StringComparison.OrdinalIgnoreCase))
                        return oFolder;
            }
            return null;
        }

        internal void Attach(MAPIFolder oFolder)
        {
            lock (lstFolders) lstFolders.Add(oFolder);
        }

        internal void Detach(MAPIFolder oFolder)
        {
            lock (lstFolders) lstFolders.Remove(oFolder);
        }
    }

    public class Items : IEnumerable, ItemsEvents_Event
    {
        private readonly MAPIFolder oFolder;
        private readonly List<MailItem> lstItems = new List<MailItem>();

        internal Items(MAPIFolder Folder)
        {
            oFolder = Folder;
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public int Count
        {
            get { lock (lstItems) return lstItems.Count; }
        }

        /// <summary>1-based index, or the subject of an item.</summary>
        public object this[object Index]
        {
            get
            {
                lock (lstItems)
                {
                    if (Index is string)
                    {
                        foreach (MailItem oItem in lstItems)
                            if (oItem.Subject == (string)Index)
                                return oItem;
                        throw new COMException("The attempted operation failed. An object could not be found.");
                    }
                    // As with Folders, an index outside 1 to Count throws
                    // ArgumentOutOfRangeException here instead of Outlook's COMException.
                    return lstItems[Convert.ToInt32(Index) - 1];
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (lstItems) return lstItems.ToArray().GetEnumerator();
        }

        /// <summary>Puts the item into this folder and raises ItemAdd (bRaise) and the host's Changed.</summary>
        internal void Add(MailItem oItem, bool bRaise = true)
        {
            if (string.IsNullOrEmpty(oItem.EntryID))
                oItem.EntryID = Store.NewId();
            oItem.Folder = oFolder;
            lock (lstItems) lstItems.Add(oItem);
            if (bRaise)
            {
                ItemsEvents_ItemAddEventHandler handler = ItemAdd;
                if (handler != null)
                    handler(oItem);
            }
            oFolder.Session.Application.OnChanged();
        }

        internal void Remove(MailItem oItem)
        {
            lock (lstItems) lstItems.Remove(oItem);
            oItem.Folder = null;
            oFolder.Session.Application.OnChanged();
        }
    }

    /// <summary>A folder's named MAPI properties; the stand-in keeps none, so deleting one changes nothing.</summary>
    public class PropertyAccessor
    {
        public void DeleteProperty(string SchemaName)
        {
        }
    }
}
