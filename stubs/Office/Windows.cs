// Stands in for Outlook's object model: the Explorer (main window: current folder, selection, command
// bars) and the Inspectors (one per opened item), their collections and events. The host program draws
// them; closing one raises its Close event.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _Explorer
    {
        CommandBars CommandBars { get; }
        MAPIFolder CurrentFolder { get; set; }
        Selection Selection { get; }
        string Caption { get; }
        void Close();
    }

    public class Explorer : _Explorer, ExplorerEvents_10_Event
    {
        private readonly Application oApplication;
        private MAPIFolder oCurrentFolder;
        private Selection oSelection = new Selection(new object[0]);
        private ExplorerEvents_10_CloseEventHandler evClose;
        private bool bClosed;

        internal Explorer(Application Application, MAPIFolder Folder)
        {
            oApplication = Application;
            oCurrentFolder = Folder;
            CommandBars = new CommandBars();
        }

        /// <summary>
        /// Outlook's Explorer raises BeforeFolderSwitch ahead of FolderSwitch, and a handler can
        /// cancel the switch there. This stub has no BeforeFolderSwitch, so setting CurrentFolder
        /// always switches.
        /// </summary>
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;

        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close
        {
            add { evClose += value; }
            remove { evClose -= value; }
        }

        public Application Application
        {
            get { return oApplication; }
        }

        public NameSpace Session
        {
            get { return oApplication.Session; }
        }

        public CommandBars CommandBars { get; private set; }

        /// <summary>The window's title: the current folder and the host program's name.</summary>
        public string Caption
        {
            get { return oCurrentFolder.Name + " - VELDANIAOutlookServer"; }
        }

        /// <summary>Setting it shows that folder (raising FolderSwitch) and empties the selection.</summary>
        public MAPIFolder CurrentFolder
        {
            get { return oCurrentFolder; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                oCurrentFolder = value;
                ExplorerEvents_10_FolderSwitchEventHandler handler = FolderSwitch;
                if (handler != null)
                    handler();
                Select(new MailItem[0]);
            }
        }

        public Selection Selection
        {
            get { return oSelection; }
        }

        /// <summary>Closes the window: the Explorer leaves Explorers, then Close is raised.</summary>
        public void Close()
        {
            if (bClosed)
                return;
            bClosed = true;
            oApplication.Explorers.Remove(this);
            ExplorerEvents_10_CloseEventHandler handler = evClose;
            if (handler != null)
                handler();
        }

        /// <summary>Host side: the items selected in the window.</summary>
        public void Select(IEnumerable<MailItem> Items)
        {
            // Replacing the selection raises no event here. Outlook's Explorer raises
            // SelectionChange when its selection changes.
            oSelection = new Selection(new List<MailItem>(Items).ToArray());
        }
    }

    public class Explorers : IEnumerable, ExplorersEvents_Event
    {
        private readonly List<Explorer> lstExplorers = new List<Explorer>();

        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

        public int Count
        {
            get { lock (lstExplorers) return lstExplorers.Count; }
        }

        public Explorer this[object Index]
        {
            get { lock (lstExplorers) return lstExplorers[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            lock (lstExplorers) return lstExplorers.ToArray().GetEnumerator();
        }

        internal void Add(Explorer oExplorer)
        {
            lock (lstExplorers) lstExplorers.Add(oExplorer);
            ExplorersEvents_NewExplorerEventHandler handler = NewExplorer;
            if (handler != null)
                handler(oExplorer);
        }

        internal void Remove(Explorer oExplorer)
        {
            lock (lstExplorers) lstExplorers.Remove(oExplorer);
        }
    }

    /// <summary>The items selected in an Explorer, 1-based.</summary>
    public class Selection : IEnumerable
    {
        private readonly object[] aoItems;

        internal Selection(object[] Items)
        {
            aoItems = Items;
        }

        public int Count
        {
            get { return aoItems.Length; }
        }

        public object this[object Index]
        {
            get { return aoItems[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return aoItems.GetEnumerator();
        }
    }

    public interface _Inspector
    {
        object CurrentItem { get; }
        CommandBars CommandBars { get; }
        string Caption { get; }
        void Close(OlInspectorClose SaveMode);
    }

    public class Inspector : _Inspector, InspectorEvents_10_Event
    {
        private readonly Application oApplication;
        private InspectorEvents_10_CloseEventHandler evClose;
        private bool bClosed;

        internal Inspector(Application Application, MailItem Item)
        {
            oApplication = Application;
            CurrentItem = Item;
            CommandBars = new CommandBars();
        }

        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close
        {
            add { evClose += value; }
            remove { evClose -= value; }
        }

        public Application Application
        {
            get { return oApplication; }
        }

        public NameSpace Session
        {
            get { return oApplication.Session; }
        }

        public object CurrentItem { get; private set; }
        public CommandBars CommandBars { get; private set; }

        public string Caption
        {
            get
            {
                string sSubject = ((MailItem)CurrentItem).Subject;
                return (sSubject.Length > 0 ? sSubject : "Untitled") + " - Message";
            }
        }

        /// <summary>Closes the window (olSave saves the item first): it leaves Inspectors, then Close is raised.</summary>
        public void Close(OlInspectorClose SaveMode)
        {
            if (bClosed)
                return;
            bClosed = true;
            // olPromptForSave closes without asking and without saving here, the same as
            // olDiscard. Outlook instead asks the user when the item has unsaved changes.
            if (SaveMode == OlInspectorClose.olSave)
                ((MailItem)CurrentItem).Save();
            oApplication.Inspectors.Remove(this);
            InspectorEvents_10_CloseEventHandler handler = evClose;
            if (handler != null)
                handler();
        }
    }

    public class Inspectors : IEnumerable, InspectorsEvents_Event
    {
        private readonly List<Inspector> lstInspectors = new List<Inspector>();

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        public int Count
        {
            get { lock (lstInspectors) return lstInspectors.Count; }
        }

        public Inspector this[object Index]
        {
            get { lock (lstInspectors) return lstInspectors[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            lock (lstInspectors) return lstInspectors.ToArray().GetEnumerator();
        }

        internal void Add(Inspector oInspector)
        {
            lock (lstInspectors) lstInspectors.Add(oInspector);
            InspectorsEvents_NewInspectorEventHandler handler = NewInspector;
            if (handler != null)
                handler(oInspector);
        }

        internal void Remove(Inspector oInspector)
        {
            lock (lstInspectors) lstInspectors.Remove(oInspector);
        }

        internal Inspector Find(MailItem oItem)
        {
            lock (lstInspectors)
            {
                foreach (Inspector oInspector in lstInspectors)
                    if (oInspector.CurrentItem == oItem)
                        return oInspector;
            }
            return null;
        }
    }
}
