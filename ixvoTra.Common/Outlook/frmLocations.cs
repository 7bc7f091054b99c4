/*
 * Shows the stored filing locations in an owner-drawn list, filters them by keyword or tag, and
 * lets the user pick, add, remove, tag, share or configure them, with the LocationManagerMode
 * given to the constructor deciding which buttons show and what selecting does. Each open instance
 * registers in a static list, and changes to locations, tags or settings call UpdateAllInstances,
 * which runs OnReloadSettings on every form: it repairs and may re-sort
 * Configuration.LocalInstance.Locations, sets buttons for the mode and rebuilds the list through
 * OnKeywordChanged. The list box holds clones while m_tailoredLocations holds the stored objects
 * at the same indices, so edits made through m_tailoredLocations persist on Save. Results reach
 * the caller through DialogResult plus SelectedLocationPath, RefValue and FileFolder. Sharing and
 * refresh calls run on worker threads queued by an auto-reset wait handle, with UI updates
 * marshalled back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using WinApi;
using Impact;

namespace ixvoTra.Common.Outlook
{
    public partial class frmLocations : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sender address PopulateTailored uses to order locations in Normal and FilingOnSend
        /// modes; it is shared by all instances and ignored when null or empty.
        /// </summary>
        public static string SuggestionAddress;
        /// <summary>
        /// Set once in the constructor; decides which buttons are visible, whether the list is
        /// single or multi-select, and what double-click, select and cancel do.
        /// </summary>
        LocationManagerMode _Mode;
        /// <summary>
        /// Filtered view built by OnKeywordChanged: it holds the configuration's own LocationInfo
        /// objects in the same order as the clones in lbLocations, so index i in the list box is
        /// index i here, and changes made through this collection are written by
        /// Configuration.Save.
        /// </summary>
        LocationCollection m_tailoredLocations = new LocationCollection();
        /// <summary>
        /// Raised while code changes the list selection, so OnListItemSelect ignores the
        /// SelectedIndexChanged events this causes.
        /// </summary>
        bool m_bSelectionProgrammaticallyChanged;
        /// <summary>
        /// Set when the selection changes in SearchSelection mode; OnCancel and OnCancelSend then
        /// save and push the configuration to other processes.
        /// </summary>
        bool m_bSearchChanged;
        /// <summary>
        /// One-shot path set by PreselectLocation; the next LoadListBox of any instance selects it
        /// and clears it.
        /// </summary>
        private static string m_preselectLocatonPath;
        /// <summary>
        /// Created signaled with auto-reset, so each worker in PerformSyncBlockingOperationWithUi
        /// takes the signal in WaitOne and the next one waits until Set in the previous finally
        /// block; the operations therefore run one at a time.
        /// </summary>
        EventWaitHandle mutex;
        /// <summary>
        /// Path of the chosen location; set only by OnSelect and OnBtnSelectForRules just before
        /// they close the dialog with OK.
        /// </summary>
        public string SelectedLocationPath
        {
            get
            {
                return _SelectedLocationPath;
            }
            private set
            {
                _SelectedLocationPath = value;
            }
        }
        private string _SelectedLocationPath;

        /// <summary>
        /// Text of the user reference box at selection time, or null when that box is disabled
        /// because the user reference option is off.
        /// </summary>
        public string RefValue
        {
            get
            {
                return _RefValue;
            }
            private set
            {
                _RefValue = value;
            }
        }
        private string _RefValue;

        /// <summary>
        /// Becomes true only when the folder replication button ends in a select that closes with
        /// OK; it is false after every other close.
        /// </summary>
        public bool FileFolder
        {
            get
            {
                return _FileFolder;
            }
            private set
            {
                _FileFolder = value;
            }
        }
        private bool _FileFolder;

        /// <summary>
        /// Caller's opt-in for the folder replication button; the button shows only when this and
        /// the configuration's replication setting are both true.
        /// </summary>
        bool _EnableFolderExport;

        /// <summary>
        /// Every open instance, added in the constructor and removed in FormClosed, so
        /// UpdateAllInstances can reload each of them after a configuration change.
        /// </summary>
        static List<frmLocations> m_knownForms = new List<frmLocations>();

        /// <summary>
        /// Ensures the configuration has a location collection, registers the form, then reloads
        /// every open form including this one; registration must come before UpdateAllInstances, or
        /// this form would stay empty.
        /// </summary>
        public frmLocations(LocationManagerMode Mode, bool EnableFolderExport = false)
        {
            InitializeComponent();

            System.Windows.Forms.Application.EnableVisualStyles();

            mutex = new EventWaitHandle(true, EventResetMode.AutoReset);

            _Mode = Mode;

            FileFolder = false;

            // A null collection is replaced and saved at once, so later code can index and iterate
            // it without null checks.
            if (Configuration.LocalInstance.Locations == null)
            {
                Configuration.LocalInstance.Locations = new LocationCollection();
                Configuration.LocalInstance.Save();
            }

            m_knownForms.Add(this);

            _EnableFolderExport = EnableFolderExport;

            txtKeyword.Text = String.Empty;

            UpdateAllInstances();
        }

        /// <summary>
        /// Reloads settings in each registered form, so a change made in one window also reorders,
        /// refilters and re-enables buttons in all the others.
        /// </summary>
        public static void UpdateAllInstances()
        {
            m_knownForms.ForEach((e) => e.OnReloadSettings());
        }

        /// <summary>
        /// Stores a path for the next list load; calling it with no argument clears a pending
        /// preselection.
        /// </summary>
        public static void PreselectLocation(string LocationPath = null)
        {
            m_preselectLocatonPath = LocationPath;
        }

        /// <summary>
        /// Restores a selection after the list has been rebuilt. Without a preselected path, the
        /// previous index is clamped into range: with 5 items and a previous index of 7 it becomes
        /// 4; with 3 items and -1 it becomes 0; with 0 items any index becomes -1.
        /// </summary>
        private void LoadListBox(int iQueryIndex)
        {
            if (String.IsNullOrEmpty(m_preselectLocatonPath))
            {

                m_bSelectionProgrammaticallyChanged = true;

                if (iQueryIndex >= lbLocations.Items.Count)
                    iQueryIndex = lbLocations.Items.Count - 1;

                if (iQueryIndex < 0 && lbLocations.Items.Count > 0)
                    iQueryIndex = 0;

                lbLocations.SelectedIndex = iQueryIndex;
            }
            else
            {
                // A pending path is looked up in the filtered collection; if the keyword filtered
                // it out, the first item is selected, or nothing when the list is empty. The path
                // is consumed either way.
                int iIndex = m_tailoredLocations.IndexOf(m_preselectLocatonPath);

                lbLocations.SelectedIndex = (iIndex == -1) ? ((m_tailoredLocations.Count > 0) ? 0 : -1) : iIndex;
                m_preselectLocatonPath = null;
            }
            lbLocations.Refresh();

            m_bSelectionProgrammaticallyChanged = false;
        }

        /// <summary>
        /// Used in SearchSelection mode: switches to extended multi-selection and selects every
        /// location whose search flag is set, with the flag raised so each added index does not
        /// rewrite the search flags through OnListItemSelect.
        /// </summary>
        private void LoadMultiselectListBox()
        {
            m_bSelectionProgrammaticallyChanged = true;
            lbLocations.SelectionMode = SelectionMode.MultiExtended;
            for (int iIndex = 0; iIndex < m_tailoredLocations.Count; iIndex++)
            {
                if (m_tailoredLocations[iIndex].bSearchEnabeled)
                {

                    lbLocations.SelectedIndices.Add(iIndex);
                }
            }
            lbLocations.Refresh();
            m_bSelectionProgrammaticallyChanged = false;
        }

        /// <summary>
        /// Sorts the stored locations for the mode, then repairs them; while Fixup removes at least
        /// one entry with an empty path the whole step runs again, so it repeats until a pass finds
        /// none. Errors go to ProcessException instead of escaping into the caller's reload.
        /// </summary>
        private void InitializeInstance()
        {
            try
            {
                PopulateLocations();

                bool bFixables;
                Fixup(out bFixables);
                if (bFixables) InitializeInstance();


                if (Configuration.LocalInstance.Locations.Count == 0)
                    PopulateLocations();
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Normal and FilingOnSend use the sender-based order; SearchSelection, RulesSelection and
        /// DisabledFiling use the date order.
        /// </summary>
        private void PopulateLocations()
        {
            if (_Mode == LocationManagerMode.Normal ||
                _Mode == LocationManagerMode.FilingOnSend)
            {
                PopulateTailored();
            }
            else
            {
                PopulateNaturalOrder();
            }
        }

        /// <summary>
        /// Repairs stored entries in place under the shared locations lock: empty paths are removed
        /// and reported through bFixables, missing tag lists become empty lists, and unset
        /// last-used dates (DateTime.MinValue, as OnChooseLocation gives new entries) become the
        /// current time.
        /// </summary>
        private void Fixup(out bool bFixables)
        {
            bFixables = false;
            try
            {
                lock (LocationCollection.oLocationsLock)
                {
                    for (int i = 0; i < Configuration.LocalInstance.Locations.Count; i++)
                    {
                        var temp = Configuration.LocalInstance.Locations[i];

                        if (String.IsNullOrEmpty(temp.sPath))
                        {
                            Configuration.LocalInstance.Locations.Remove(temp);
                            bFixables = true;
                        }
                        if (temp.cslLocationTags == null)
                            temp.cslLocationTags = new ClonableStringList();

                        if (temp.dtLastUsed == DateTime.MinValue)
                            temp.dtLastUsed = DateTime.Now;
                    }
                }

            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }

        }

        /// <summary>
        /// Sorts the stored collection with LocationDateComparator and saves the new order.
        /// </summary>
        private void PopulateNaturalOrder()
        {
            if (Configuration.LocalInstance.Locations != null)
            {
                Configuration.LocalInstance.Locations.Sort(new LocationDateComparator());

                Configuration.LocalInstance.Locations = Configuration.LocalInstance.Locations;
                Configuration.LocalInstance.Save();
            }
        }

        /// <summary>
        /// Does nothing unless SuggestionAddress is set; otherwise reorders the stored collection
        /// with LocationBySenderSorter for that address and saves it.
        /// </summary>
        private void PopulateTailored()
        {
            if (!String.IsNullOrEmpty(SuggestionAddress))
            {
                if (Configuration.LocalInstance.Locations != null)
                {
                    Configuration.LocalInstance.Locations.Sort(new LocationBySenderSorter(SuggestionAddress));
                    Configuration.LocalInstance.Locations = Configuration.LocalInstance.Locations;
                    Configuration.LocalInstance.Save();
                }
            }
        }

        /// <summary>
        /// Reconfigures the dialog for sent emails saving model.
        /// </summary>
        public void SetSentEmailFiling()
        {
            // Only the settings button's icon and tooltip change; its Click handler is still
            // OnCancel.
            btnSettings.Image = global::ixvoTra.Common.Properties.Resources.Edit_x16;
            tipLocations.SetToolTip(btnSettings, "Save Email as Sent Email");
            btnCancelSend.Visible = true;
        }

        /// <summary>
        /// Disables search for locations that are filtered out of the list.
        /// </summary>
        private void CleanUpNonExisting()
        {
            // Runs on each keyword change in SearchSelection mode and saves at once, so
            // filtered-out locations keep their search flag off even after the filter is cleared
            // again.
            for (int i = 0; i < Configuration.LocalInstance.Locations.Count; i++)
            {
                var location = Configuration.LocalInstance.Locations[i];
                if (!m_tailoredLocations.Contains(location))
                {
                    location.bSearchEnabeled = false;
                }
            }

            Configuration.LocalInstance.Save();
        }

        /// <summary>
        /// Rebuilds both the list box and m_tailoredLocations from the stored locations. A location
        /// matches when the keyword is empty, its path contains the keyword ignoring case, or any
        /// of its tags contains it ignoring case: the keyword "proj" keeps both "D:\Projects" and a
        /// location tagged "ProjectX".
        /// </summary>
        private void OnKeywordChanged(object sender, EventArgs e)
        {
            try
            {
                // Captured before Clear, which drops the selection, so LoadListBox can restore the
                // position.
                int iLastSelected = lbLocations.SelectedIndex;

                lbLocations.Items.Clear();
                m_tailoredLocations = new LocationCollection();

                foreach (LocationInfo li in Configuration.LocalInstance.Locations)
                {
                    if (li.cslLocationTags == null)
                        li.cslLocationTags = new ClonableStringList();

                    if (String.IsNullOrEmpty(txtKeyword.Text) ||
                        li.sPath.ToUpper().Contains(txtKeyword.Text.ToUpper()))
                    {
                        // The list box gets a clone for drawing and reading, while the collection
                        // gets the stored object; both are appended together to keep their indices
                        // aligned.
                        lbLocations.Items.Add(li.Clone());
                        m_tailoredLocations.Add(li);
                    }
                    else
                    {
                        bool bInherent = false;
                        foreach (string sTag in li.cslLocationTags)
                        {
                            if (sTag.ToLower().Contains(txtKeyword.Text.ToLower()))
                            {
                                bInherent = true;
                            }
                        }

                        if (bInherent)
                        {
                            lbLocations.Items.Add(li.Clone());
                            m_tailoredLocations.Add(li);
                        }
                    }
                }

                // The user reference rule here matches txtAddUserRef_TextChanged;
                // OnListItemSelect, called at the end, sets this button again for the final
                // selection.
                btnSelect.Enabled = lbLocations.SelectedIndex >= 0;
                if (Configuration.LocalInstance.bAddUserRef && Configuration.LocalInstance.bAddUserRefRequired)
                btnSelect.Enabled &= txtAddUserRef.Text.Length > 0;

                // SearchSelection turns off search on hidden entries and then selects all flagged
                // ones; the other modes keep a single selection near the old index.
                if (_Mode == LocationManagerMode.SearchSelection)
                {
                    CleanUpNonExisting();
                    LoadMultiselectListBox();
                }
                else
                {
                    LoadListBox(iLastSelected);
                }

                // The load ran with the programmatic flag raised, so the handler is called once
                // here to update buttons and flags for the final selection.
                OnListItemSelect(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Runs on each user selection change and after each rebuild. It refreshes the user
        /// reference suggestions, copies the selection into each filtered location's search flag,
        /// and enables buttons from the selection count, the mode and the item's kind.
        /// </summary>
        private void OnListItemSelect(object sender, EventArgs e)
        {
            if (m_bSelectionProgrammaticallyChanged == true)
                return;
            Tracer.LogInfo("Entered OnListItemSelect");

            bool bAnyItemsSelected = lbLocations.SelectedIndices.Count > 0;
            bool bMultiselection = lbLocations.SelectedIndices.Count > 1;
            bool bFileFolder = _Mode == LocationManagerMode.Normal ||
                               _Mode == LocationManagerMode.FilingOnSend;

            // When a user reference is both enabled and required, an empty reference box blocks
            // saving.
            bool bUserRefValid = true;
            if (Configuration.LocalInstance.bAddUserRef && Configuration.LocalInstance.bAddUserRefRequired)
                bUserRefValid = txtAddUserRef.Text.Length > 0;

            LoadSelectionIntoMemory();
          
            Tracer.LogInfo("Unloaded items, selected items loaded");
            // Writes to the stored objects, so in every mode the current selection becomes the
            // saved search set, and each unselected filtered item is switched off.
            for (int iIndex = 0; iIndex < m_tailoredLocations.Count; iIndex++)
                m_tailoredLocations[iIndex].bSearchEnabeled = lbLocations.SelectedIndices.Contains(iIndex);

            Tracer.LogInfo("Configured selection");

            // Read from the list box clone; here it is only inspected, never changed.
            LocationInfo locationInfo = (bAnyItemsSelected) ? (lbLocations.SelectedItem as LocationInfo) : null;
            // Enterprise locations cannot be shared or unshared; a shared location shows the
            // unshare icon and tooltip instead.
            btnShareLocation.Enabled = bAnyItemsSelected && locationInfo.Kind != LocationKind.ffEnterprise;
            btnShareLocation.Image = 
                bAnyItemsSelected && locationInfo.Kind == LocationKind.ffShared ? 
                    Properties.Resources.UnshareLocation_x16 :
                        Properties.Resources.ShareLocation_x16;
            tipLocations.SetToolTip(btnShareLocation, 
                bAnyItemsSelected && locationInfo.Kind == LocationKind.ffShared ? 
                "Remove from shared locations"
                : "Share with other members of the team");
            btnAddTag.Enabled = bAnyItemsSelected && !bMultiselection;
            // Multi-selection disables the tag and removal buttons, since they act on one
            // location; removing an enterprise location also needs Licensed.
            btnRemoveTag.Enabled = bAnyItemsSelected && !bMultiselection && locationInfo.cslLocationTags.Count > 0;
            btnRemove.Enabled = bAnyItemsSelected && !bMultiselection && (locationInfo.Kind != LocationKind.ffEnterprise || Licensed);
            btnDropTemplates.Enabled = bAnyItemsSelected;
            btnEdit.Enabled = bAnyItemsSelected;
            btnSaveSend.Enabled = bAnyItemsSelected;
            btnSelectForRules.Enabled = bAnyItemsSelected;
            // Only Normal and FilingOnSend can save with a selected location; in those modes the
            // user reference rule decides.
            btnSelect.Enabled = (!bFileFolder || !bAnyItemsSelected)?false:bUserRefValid;

            // In SearchSelection each selection change is saved at once and recorded, so closing
            // the form also syncs other processes.
            if (_Mode == LocationManagerMode.SearchSelection)
            {
                Tracer.LogInfo("Entering SearchSelection");
                m_bSearchChanged = true;
                Tracer.LogInfo("Sending notification");
                Configuration.LocalInstance.Save();
            }
        }

        /// <summary>
        /// Fills the reference box's suggestion list with the user references of the drop templates
        /// stored for the selected location's path; with no selection the list is empty.
        /// </summary>
        private void LoadSelectionIntoMemory()
        {
            try
            {
                var referenceSuggestions = new List<object>();
                if (lbLocations.SelectedIndex >= 0)
                {
                    foreach (var templ in GetCorrespondingTemplts(lbLocations.SelectedItem as LocationInfo))
                    {
                        referenceSuggestions.Add(templ.sUserReference);
                    }
                }
                this.txtAddUserRef.SuggestionList = referenceSuggestions;

            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the stored location found by path, the drop
        /// templates that point at it and, for a shared location, its shared copy; the change is
        /// saved, sent to other processes and reloaded in all open forms.
        /// </summary>
        private void OnRemoveClick(object sender, EventArgs e)
        {
            if (lbLocations.SelectedItem == null)
                return;

            LocationInfo location = lbLocations.SelectedItem as LocationInfo;
            string sPath = location.sPath;
            bool bShared = location.Kind == LocationKind.ffShared;
            String message = bShared
                ?String.Format("Are you sure you want to remove and unshare \"{0}\"?", sPath)
                :String.Format("Are you sure you want to remove \"{0}\"", sPath);

            if (location.cslLocationTags.Count > 0)
            {
                sPath += " [";
                foreach (String tag in location.cslLocationTags)
                {
                    sPath += tag + "; ";
                }
                sPath = sPath.TrimEnd(' ', ';') + "]";
            }

            if (MessageBox.Show(
                message
                , String.Empty
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question
                , MessageBoxDefaultButton.Button1)
                == DialogResult.No)
                return;

            // Drop templates pointing at the removed path are deleted; if any were, folder checks
            // restart after the removal.
            bool bMessedDropTNames = false;
            Configuration.LocalInstance.dtcDropTemplates.RemoveAll(
                delegate(DropTemplate p)
                {
                    bool bRemoved = p.sLocation == ((LocationInfo)lbLocations.SelectedItem).sPath;
                    bMessedDropTNames |= bRemoved;
                    return bRemoved;
                });

            // The stored entry is found by path, because the selected item is a clone and not the
            // stored object.
            int iIndex =
                Configuration.LocalInstance.Locations.FindIndex(
                delegate(LocationInfo p)
                {
                    return p.sPath == location.sPath;
                });
            // Unsharing works on a clone and runs on a worker thread; the removal below goes on in
            // this thread without waiting for it.
            if (bShared)
            {
                LocationCollection coll = new LocationCollection();
                coll.Add((LocationInfo)Configuration.LocalInstance.Locations[iIndex].Clone());
                PerformSyncBlockingOperationWithUi(null, delegate() 
                    { Configuration.LocalInstance.ShareLocations(true, coll); });
            }
            Configuration.LocalInstance.Locations.RemoveAt(iIndex);
            Configuration.LocalInstance.Save();
            frmInterprocessAddin.Instance.SendSyncConfig();
            UpdateAllInstances();
            if (bMessedDropTNames)
                OutlookUtility.StartCheckFolders();
        }

        /// <summary>
        /// Adds a folder picked in the folder browser at the top of the stored list. A path already
        /// stored, compared as exact text, is refused with a message; otherwise the new entry is
        /// saved, synced and every form reloads, and there Fixup replaces its DateTime.MinValue
        /// date with the current time.
        /// </summary>
        private void OnChooseLocation(object sender, EventArgs e)
        {
            if (fbdPath.ShowDialog() == DialogResult.OK)
            {
                foreach (LocationInfo li in Configuration.LocalInstance.Locations)
                    if (li.sPath == fbdPath.SelectedPath)
                    {
                        MessageBox.Show(this, "An identical entry is already present in the configuration.", String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                LocationInfo li2 = new LocationInfo();
                li2.sPath = fbdPath.SelectedPath;
                li2.bDefault = false;
                li2.dtLastUsed = DateTime.MinValue;
                li2.cslLocationTags = new ClonableStringList();

                Configuration.LocalInstance.Locations.Insert(0, li2);
                Configuration.LocalInstance.Save();
                frmInterprocessAddin.Instance.SendSyncConfig();
                UpdateAllInstances();
            }
        }

        /// <summary>
        /// Context menu entry for OnChooseLocation; exceptions go to ProcessException instead of
        /// propagating out of the menu click.
        /// </summary>
        private void miChooseLocation_Click(object sender, EventArgs e)
        {
            try
            {
                OnChooseLocation(sender, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Closes with Cancel; in SearchSelection mode pending selection changes are saved and
        /// synced first. It is reached from btnSettings and from FormClosing when the form closes
        /// without a result.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            Tracer.LogInfo("Entering OnCancel");
            if (_Mode == LocationManagerMode.SearchSelection)
            {
                Tracer.LogInfo("_Mode == LocationManagerMode.SearchSelection");
                if (m_bSearchChanged)
                {
                    Tracer.LogInfo("Saving..");
                    Configuration.LocalInstance.Save();
                    Tracer.LogInfo("Sent notification");
                    frmInterprocessAddin.Instance.SendSyncConfig();
                }
            }

            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Validates and returns the selected location in Normal and FilingOnSend modes; other
        /// modes ignore it. A directory that fails PermissionsChecker is marked unavailable on the
        /// stored object, and the dialog stays open with a message.
        /// </summary>
        private void OnSelect(object sender, EventArgs e)
        {
            if (_Mode != LocationManagerMode.Normal &&
               _Mode != LocationManagerMode.FilingOnSend)
                return;

            LocationInfo locInfo = m_tailoredLocations[lbLocations.SelectedIndex];
            string innerPath = locInfo.sPath;

            Tracer.LogInfo("Selecting with bNotAvailable");
            // This method only sets bNotAvailable and never clears it, so an entry already marked
            // is refused even when the check passes.
            if (!PermissionsChecker.CheckDirectory(innerPath))
                locInfo.bNotAvailable = true;
            
            if (locInfo.bNotAvailable)
            {
                OutlookUtility.ShowLocationInnaccessibleMessage(locInfo.sPath, this);
                return;
            }

            SelectedLocationPath = m_tailoredLocations[lbLocations.SelectedIndex].sPath;
            // Null rather than empty tells the caller that user references were switched off.
            RefValue = txtAddUserRef.Enabled ? txtAddUserRef.Text : null;
            
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Sets DialogResult to Ignore, which closes the form when it is shown modally. Before
        /// that, the selected stored location is marked unavailable if its directory does not
        /// exist; SelectedLocationPath is not set here.
        /// </summary>
        private void btnCancelSend_Click(object sender, EventArgs e)
        {
            Tracer.LogInfo("Entering btnCancelSend_Click");
            if (lbLocations.SelectedIndex >= 0)
            {
                LocationInfo locInfo = m_tailoredLocations[lbLocations.SelectedIndex];
                string innerPath = locInfo.sPath;
                if (!locInfo.bNotAvailable && !System.IO.Directory.Exists(innerPath))
                    locInfo.bNotAvailable = true;
            }
            DialogResult = DialogResult.Ignore;
        }

        /// <summary>
        /// Keeps the select button in step with the reference box: a selection is needed and, when
        /// references are required, at least one character.
        /// </summary>
        private void txtAddUserRef_TextChanged(object sender, EventArgs e)
        {
            btnSelect.Enabled = lbLocations.SelectedIndex >= 0;
            if (Configuration.LocalInstance.bAddUserRef && Configuration.LocalInstance.bAddUserRefRequired)
                btnSelect.Enabled &= txtAddUserRef.Text.Length > 0;
        }

        /// <summary>
        /// Double-click and Return share this dispatch: SearchSelection applies the search set and
        /// closes when something is selected, Normal and FilingOnSend select only if the select
        /// button is enabled, RulesSelection returns a location for rules, and DisabledFiling does
        /// nothing.
        /// </summary>
        private void OnListDoubleClick(object sender, EventArgs e)
        {
            if (_Mode == LocationManagerMode.SearchSelection)
            {
                OnCancelSend(this, EventArgs.Empty);
                return;
            }

            if (_Mode == LocationManagerMode.Normal ||
               _Mode == LocationManagerMode.FilingOnSend)
            {
                if (btnSelect.Enabled == true)
                    OnSelect(this, EventArgs.Empty);

                return;
            }

            if (_Mode == LocationManagerMode.RulesSelection)
            {
                if(btnSelectForRules.Enabled)
                OnBtnSelectForRules_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// With at least one selected item, stores the search set, calls SendShowSearchForm(false)
        /// and closes with DialogResult.No. Outside SearchSelection the flags are copied from the
        /// selection and saved; in SearchSelection they are already stored, so the list is only
        /// re-sorted by date and saved. With nothing selected the form stays open.
        /// </summary>
        private void OnRenewCategories(object sender, EventArgs e)
        {
            try
            {
                // A call from another thread is marshalled onto the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(OnRenewCategories)
                    , new object[] {sender, e});
                }

                if (lbLocations.SelectedIndices.Count > 0)
                {
                    if (_Mode != LocationManagerMode.SearchSelection)
                    {
                        for (int iIndex = 0; iIndex < m_tailoredLocations.Count; iIndex++)
                            m_tailoredLocations[iIndex].bSearchEnabeled = lbLocations.SelectedIndices.Contains(iIndex);
                        Configuration.LocalInstance.Save();
                    }
                    else
                    {
                        this.PopulateNaturalOrder();
                    }

                    frmInterprocessAddin.Instance.SendShowSearchForm(false);
                    DialogResult = DialogResult.No;
                    Close();
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Used by btnEdit, btnSaveSend and double-click in SearchSelection: saves and syncs
        /// pending search changes, then applies the selection and closes through OnRenewCategories.
        /// </summary>
        private void OnCancelSend(object sender, EventArgs e)
        {
            Tracer.LogInfo("Entering OnCancelSend");
            if (_Mode == LocationManagerMode.SearchSelection)
            {
                Tracer.LogInfo("_Mode == LocationManagerMode.SearchSelection");
                if (m_bSearchChanged)
                {
                    Tracer.LogInfo("Saving..");
                    Configuration.LocalInstance.Save();
                    Tracer.LogInfo("Updating remote configuration");
                    frmInterprocessAddin.Instance.SendSyncConfig();
                }
            }

            OnRenewCategories(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Appends the typed tag to the stored location behind the selected row; this method does
        /// not check for duplicates, so the same text can be added twice. The change is saved,
        /// synced, and every form reloads so keyword filters see the new tag.
        /// </summary>
        private void OnAddTag(object sender, EventArgs e)
        {
            var inputTextDg = new frmInputText("Add Tag", "Type a new tag in the text box below and click OK.", false);

            if (inputTextDg.ShowDialog(this) == DialogResult.OK)
            {
                LocationInfo locInfo = m_tailoredLocations[lbLocations.SelectedIndex];
                if (locInfo.cslLocationTags == null)
                    locInfo.cslLocationTags = new ClonableStringList();

                locInfo.cslLocationTags.Add(inputTextDg.TypedText);
                Configuration.LocalInstance.Save();
                frmInterprocessAddin.Instance.SendSyncConfig();
                RefreshListForLocInfo(locInfo);
                UpdateAllInstances();
            }
        }

        /// <summary>
        /// Restarts folder checks when any drop template points at the location's path, using the
        /// same path test as OnRemoveClick.
        /// </summary>
        private static void RefreshListForLocInfo(LocationInfo li)
        {
            bool bChanged = false;
            Configuration.LocalInstance.dtcDropTemplates.ForEach(
                delegate(DropTemplate p)
                {
                    bChanged |= (p.sLocation == li.sPath);
                });

            if (bChanged)
                OutlookUtility.StartCheckFolders();
        }

        /// <summary>
        /// Full reload for one form: repairs and sorts the stored locations, applies configuration
        /// and mode to panels and buttons, clears the user reference, and rebuilds the filtered
        /// list, which in turn recomputes the selection-based states.
        /// </summary>
        private void OnReloadSettings()
        {
            InitializeInstance();

            bool bAddUserRef = Configuration.LocalInstance.bAddUserRef;
            pbAddUserRef.Enabled = bAddUserRef;
            txtAddUserRef.Enabled = bAddUserRef;
            pnlAddUserRef.Visible = bAddUserRef && (_Mode == LocationManagerMode.Normal ||
                                     _Mode == LocationManagerMode.FilingOnSend);
            // Docking handles the rearmost control first, so sending the top-docked reference
            // panel back keeps it above the filled main panel.
            pnlAddUserRef.SendToBack();

            // Layout is suspended while several buttons in the flow panel change visibility, then
            // reflowed once.
            mainButtonPanel.SuspendLayout();
            btnPromptFoldersReplSend.Visible = _EnableFolderExport && Configuration.LocalInstance.bEnableFoldersReplication;
            btnShareLocation.Visible = Configuration.LocalInstance.bEnableLocationsSharing;
            btnShareLocation.Image =
                lbLocations.SelectedItem != null && (lbLocations.SelectedItem as LocationInfo).Kind == LocationKind.ffShared ?
                Properties.Resources.UnshareLocation_x16 :
                Properties.Resources.ShareLocation_x16;
            tipLocations.SetToolTip(btnShareLocation, lbLocations.SelectedItem != null && (lbLocations.SelectedItem as LocationInfo).Kind == LocationKind.ffShared ?
                "Remove from shared locations"
                : "Share with other members of the team");
            btnSelectForRules.Visible = _Mode == LocationManagerMode.RulesSelection;
            txtAddUserRef.WatermarkText = bAddUserRef && Configuration.LocalInstance.bAddUserRefRequired ? 
                    "Enter subfolder name to append for auto-drop..." : "Auto drop suggestions...";
            btnEdit.Visible = _Mode != LocationManagerMode.SearchSelection;
            btnDropTemplates.Visible = _Mode != LocationManagerMode.SearchSelection;
            mainButtonPanel.ResumeLayout(true);

            // The mode picks the closing buttons: SearchSelection gets btnSaveSend, the filing
            // modes and DisabledFiling get btnSelect, and only FilingOnSend gets btnCancelSend.
            btnSaveSend.Visible = _Mode == LocationManagerMode.SearchSelection;
            btnSelect.Visible = _Mode == LocationManagerMode.Normal || 
                    _Mode == LocationManagerMode.DisabledFiling ||
                    _Mode == LocationManagerMode.FilingOnSend;

            btnCancelSend.Visible = _Mode == LocationManagerMode.FilingOnSend;

            // Cleared only when the box is in use, so an old reference does not carry over after a
            // reload.
            if (txtAddUserRef.Enabled)
                txtAddUserRef.Text = String.Empty;

            // Runs last, because it rebuilds the list from the locations just repaired and sorted.
            OnKeywordChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lets the user pick one of the selected location's tags and removes it by the index the
        /// picker returns, then saves, syncs and reloads every form.
        /// </summary>
        private void OnRemoveTag(object sender, EventArgs e)
        {
            LocationInfo locInfo = m_tailoredLocations[lbLocations.SelectedIndex];

            var dialog = new frmComboSelection("Remove Tag", "Select a tag from the combo box below and click Remove.",
                                        locInfo.cslLocationTags);

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                locInfo.cslLocationTags.RemoveAt(dialog.iReturnedIndex);
                Configuration.LocalInstance.Save();
                frmInterprocessAddin.Instance.SendSyncConfig();
                RefreshListForLocInfo(locInfo);
                UpdateAllInstances();
            }
        }

        /// <summary>
        /// Path into OnRemoveClick for the context menu, guarded against an empty selection;
        /// exceptions go to ProcessException.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (lbLocations.SelectedIndex >= 0)
                    OnRemoveClick(sender, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// The About window is owned by this form's handle and is modal only when this form itself
        /// is modal.
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            frmAbout dlg = new frmAbout(this.Handle);

            if (this.Modal)
                dlg.ShowDialog(new HwndWrapper(this.Handle));
            else
                dlg.Show(new HwndWrapper(this.Handle));
        }

        /// <summary>
        /// Opens the settings dialog and, on OK, compares the rules setting before and after: on to
        /// off calls DisableRules with the dialog's backup choice, off to on calls EnableRules, and
        /// no change calls neither; then all forms reload and the add-in refreshes.
        /// </summary>
        private void btnTemplates_Click(object sender, EventArgs e)
        {
            var currentMode = Configuration.LocalInstance.bUseRules;

            var dlg = new frmSettings();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (currentMode && !Configuration.LocalInstance.bUseRules)
                {
                    OutlookAddin.Instance.AddinInterface.DisableRules(dlg.ShouldBackupRules);
                }
                else if (!currentMode && Configuration.LocalInstance.bUseRules)
                {
                    OutlookAddin.Instance.AddinInterface.EnableRules();
                }
                UpdateAllInstances();
                OutlookAddin.Instance.RefreshRnT();
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Shared key handler for the list, the form, several buttons and both text boxes. It acts
        /// only with exactly one selected item: Return behaves like a double-click unless it comes
        /// from a button, and Delete removes the location when removal is allowed.
        /// </summary>
        private void ListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (lbLocations.SelectedItems.Count != 1)
                return;

            if (!(sender is Button) && e.KeyCode == Keys.Return)
                OnListDoubleClick(this, EventArgs.Empty);

            if (btnRemove.Enabled && e.KeyCode == Keys.Delete)
                OnRemoveClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Owner-draw handler for lbLocations: each row gets a background, its display text, an
        /// optional kind icon and a focus box. The text starts 15 pixels in when there is an icon
        /// and 3 otherwise, leaving room for the icon at x = 2.
        /// </summary>
        private void lbLocations_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            LocationInfo li = lbLocations.Items[e.Index] as LocationInfo;

            String listString = li.GetDisplayText(lbLocations, new Padding(3, 0, 3, 0));
            bool bSelected = (e.State & DrawItemState.Selected) > 0;
            bool bKeyboardFocused = (e.State & DrawItemState.Focus) > 0;
            System.Drawing.Image drawBmp = li.GetKindIcon();


            // Text and icon are centred the same way, top + height/2 - own height/2: in a 13-pixel
            // row at y = 26, a 13-pixel font starts at 26 and a 16-pixel icon at 24.5.
            float fImageOffset = drawBmp == null ? 3 : 15;

            //Draw background
            e.Graphics.FillRectangle(bSelected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
            //Draw text
            e.Graphics.DrawString(listString, lbLocations.Font,
            bSelected ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
            fImageOffset, e.Bounds.Y + e.Bounds.Height / 2.0f - lbLocations.Font.Height / 2.0f);
            //Draw a picture
            if (drawBmp != null)
            {
                e.Graphics.DrawImage(drawBmp, 2, e.Bounds.Y + e.Bounds.Height / 2.0f - drawBmp.Height / 2.0f);
            }
            //Draw focus rectangle
            if (bKeyboardFocused)
                e.DrawFocusRectangle();
        }

        /// <summary>
        /// Manages drop templates assigned for location.
        /// </summary>
        private void OnBtnDropTemplates_Click(object sender, EventArgs e)
        {
            if (lbLocations.SelectedItem == null)
                return;

            // Opens the template manager for the selected location; on OK the chosen template's
            // reference goes into the box with suggestions off, so setting the text from code does
            // not open the suggestion list.
            var dlg = new frmDropTemplates(DropTemplatesFormMode.RefSelection, lbLocations.SelectedItem as LocationInfo);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                txtAddUserRef.EnableSuggestion = false;
                txtAddUserRef.Text = dlg.SelectedTemplate.sUserReference;
                txtAddUserRef.EnableSuggestion = true;
            }
            LoadSelectionIntoMemory();

            // The dialog's editing list replaces the stored templates after any result, not only
            // OK, and is saved.
            Configuration.LocalInstance.dtcDropTemplates = dlg.dtcEditing.Clone() as DropTemplateList;
            Configuration.LocalInstance.Save();
            dlg.Dispose();
        }

        /// <summary>
        /// Returns clones of the drop templates whose location equals the given path, so callers
        /// read them without touching the stored list.
        /// </summary>
        private List<DropTemplate> GetCorrespondingTemplts(LocationInfo locationInfo)
        {
            var list = new List<DropTemplate>();
            foreach (var templ in Configuration.LocalInstance.dtcDropTemplates)
            {
                if (templ.sLocation == locationInfo.sPath)
                {
                    list.Add(templ.Clone() as DropTemplate);
                }
            }
            return list;
        }

        /// <summary>
        /// Forwards keys from the keyword box to the shared key handler, except Delete, which must
        /// edit the text instead of removing a location; nothing is forwarded while the reference
        /// box reports IsSuggesting.
        /// </summary>
        private void txtKeyword_KeyDown(object sender, KeyEventArgs e)
        {
            if (!txtAddUserRef.IsSuggesting && e.KeyCode != Keys.Delete)
                ListBox_KeyDown(this, e);
        }

        /// <summary>
        /// Rules mode only: returns the selected path with OK, for the caller to read from
        /// SelectedLocationPath.
        /// </summary>
        private void OnBtnSelectForRules_Click(object sender, EventArgs e)
        {
            if (_Mode == LocationManagerMode.RulesSelection)
            {
                Tracer.LogInfo("Entered OnBtnSelectForRules_Click");
                SelectedLocationPath = this.m_tailoredLocations[lbLocations.SelectedIndex].sPath;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Toggles sharing for the selected stored location. Unsharing asks first, sets the kind to
        /// general and sends a clone in the collection; sharing sets the kind to shared and sends
        /// an empty collection. ShareLocations runs on a worker thread, and afterwards all forms
        /// reload on the UI thread.
        /// </summary>
        private void OnShareLocationClick(object sender, EventArgs e)
        {
            if (lbLocations.SelectedIndex < 0)
                return;
            LocationInfo locationInfo = m_tailoredLocations[lbLocations.SelectedIndex];
            LocationCollection coll = new LocationCollection();
            if (locationInfo.Kind == LocationKind.ffShared)
            {
                if (MessageBox.Show(this,
                    "Do you want to remove this location from the shared locations? " +
                        "This will make location visible only to you.",
                    String.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                locationInfo.Kind = LocationKind.ffGeneral;
                coll.Add((LocationInfo)locationInfo.Clone());
            }
            else
                locationInfo.Kind = LocationKind.ffShared;
            // The clicked button is disabled until the operation ends; a menu item is not a
            // Control, so from the context menu ctrl is null and nothing is disabled.
            Control ctrl = sender as Control;
            PerformSyncBlockingOperationWithUi(ctrl, delegate() 
                { Configuration.LocalInstance.ShareLocations(true, coll); }, 
                delegate() { UpdateAllInstances(); });
        }

        /// <summary>
        /// Runs operation on a new thread with the spinner shown and ctrl disabled. The worker
        /// waits on the wait handle, so overlapping calls queue; errors go to ProcessException, and
        /// in finally the after-step, spinner reset and re-enable run on the UI thread through
        /// Invoke before the handle is released.
        /// </summary>
        private void PerformSyncBlockingOperationWithUi(Control ctrl, MethodInvoker operation = null, MethodInvoker afterOpeation = null)
        {
            if (ctrl != null)
                ctrl.Enabled = false;
            SetLockedForm();
            Thread ctrl_Thread = new Thread(delegate()
            {
                try
                {
                    mutex.WaitOne();
                    if (operation != null)
                        operation();
                }
                catch (Exception ex)
                {
                    ProcessException.DoProcess(ex);
                }
                finally
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate()
                        {
                            if (afterOpeation != null)
                                this.Invoke(afterOpeation);
                            SetUnLockedForm();
                            if (ctrl != null)
                                ctrl.Enabled = true;
                        });
                    }
                    else
                    {
                        if (afterOpeation != null)
                            this.Invoke(afterOpeation);
                        SetUnLockedForm();
                        if (ctrl != null)
                            ctrl.Enabled = true;
                    }
                    // Set comes after the synchronous Invoke, so the next queued operation starts
                    // only when this one's UI updates are done.
                    mutex.Set();
                }
            });
            ctrl_Thread.Start();
        }

        /// <summary>
        /// Shows the processing image only; no control is disabled here.
        /// </summary>
        private void SetLockedForm()
        {
            pbProcessing.Visible = true;
        }

        private void SetUnLockedForm()
        {
            pbProcessing.Visible = false;
        }

        /// <summary>
        /// Sets the context menu items from the current selection each time it opens. Removal needs
        /// a single item and, for an enterprise item, Licensed; the sharing items, their separator
        /// and Refresh show only when location sharing is on, with share hidden for enterprise or
        /// already shared items and unshare shown only for shared ones.
        /// </summary>
        private void cmsListMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool bLocEditable = Configuration.LocalInstance.bEnableLocationsSharing;

            //Do we have a selection
            bool bAnyItemsSelected = lbLocations.SelectedIndices.Count > 0;
            bool bMultiselection = lbLocations.SelectedIndices.Count > 1;
            LocationInfo locationInfo = (bAnyItemsSelected) ? (lbLocations.SelectedItem as LocationInfo) : null;
            bool bIsEnterprise = bAnyItemsSelected && locationInfo.Kind == LocationKind.ffEnterprise;
            bool bUnshare = bAnyItemsSelected && locationInfo.Kind == LocationKind.ffShared;

            miRemoveLocation.Enabled = bAnyItemsSelected && !bMultiselection && (!bIsEnterprise || Licensed);
            miAttachTag.Enabled = bAnyItemsSelected && !bMultiselection;
            miRemoveTag.Enabled = bAnyItemsSelected && !bMultiselection;

            toolStripSeparator1.Visible = bLocEditable;
            miShareLocation.Visible = bLocEditable && !bIsEnterprise && !bUnshare;
            miUnshareLocation.Visible = bLocEditable && bUnshare;
            miRefreshLocations.Visible = bLocEditable;
        }

        /// <summary>
        /// A right-click selects the row under the cursor so the context menu acts on it; a click
        /// on empty space keeps the current selection.
        /// </summary>
        private void lbLocations_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }
            int iIndex = lbLocations.IndexFromPoint(new System.Drawing.Point(e.X, e.Y));
            if (iIndex != -1)
            {
                lbLocations.SelectedIndex = iIndex;
            }
        }

        /// <summary>
        /// Calls ShareLocations(false, null) on a worker thread, then reloads every form.
        /// </summary>
        private void OnRefreshClick(object sender, EventArgs e)
        {
            PerformSyncBlockingOperationWithUi(sender as Control,
                delegate()
                {
                    Configuration.LocalInstance.ShareLocations(false, null);
                },
                delegate()
                {
                    UpdateAllInstances();
                });
        }

        private void btnPromptFoldersReplSend_Click(object sender, EventArgs e)
        {
            if (lbLocations.SelectedItem == null)
                return;

            // Only Yes goes on; any other answer leaves FileFolder unchanged.
            var res = MessageBox.Show("Are you sure you want to save email in selected location\r\nand use Folder Replication for replicating attachments to it?",
                string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes)
                return;

            // Folder replication filing uses the same checks as a normal select, with FileFolder
            // set first so the caller can read it; it stays set only if the select closed the dialog.
            FileFolder = true;
            OnSelect(sender, e);
            FileFolder = DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// Toggles the Licensed state. When it is off, the license is checked, a paraphrase is
        /// asked for and verification starts, with the spinner shown until TryAuthResultHandler
        /// runs; when it is on, it is turned off at once and all forms reload.
        /// </summary>
        private void tsAdmin_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Licensed)
                {
                    Impact.Licensing.CheckCurrentLicense();
                    var dlg = new frmInputText("Verification", "Send the location name to the administrator to receive a paraphrase. " +
                        "Enter the paraphrase in the box below, then click OK.", true);
                    if (dlg.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    string sPassword = dlg.TypedText;

                    // A false return means the request was not started, so no callback follows and
                    // the spinner stays hidden.
                    if (ImpactClient.Instance.StartTryAuthAdmin(sPassword, TryAuthResultHandler))
                        pbProcessing.Show();
                    else
                        MessageBox.Show("The location name verification cannot be sent. Please, try again.", "Connection problem", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Licensed = false;
                    tsAdmin.Image = global::ixvoTra.Common.Properties.Resources.Unlocked_x16;
                    tsAdmin.ToolTipText = "Unauthorized users are now restricted from changing shared locations.";
                    UpdateAllInstances();
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Callback for the verification started in tsAdmin_Click. On failure it names the owner,
        /// plus the enterprise name when the current license can supply one, and leaves Licensed
        /// off; on success it turns Licensed on, swaps the icon and reloads all forms.
        /// </summary>
        void TryAuthResultHandler(object sender, Impact.TryAuthResult res)
        {
            if (!res.AuthPassed)
            {
                string strEntname = string.Empty;
                try
                {
                    // Any failure reading the license leaves the name suffix empty.
                    strEntname = ", " + Impact.Licensing.CurrentLicense.sEnterprise;
                }
                catch
                {
                }
                pbProcessing.Hide();
                MessageBox.Show("Shared locations are owned by " + res.LicenseOwner + strEntname + ".\r\n" +
                    "If you would like to make changes, please request a paraphrase from them.", "Location is restricted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!Licensed)
            {
                Licensed = true;
                tsAdmin.Image = global::ixvoTra.Common.Properties.Resources.Lock_x16;
                tsAdmin.ToolTipText = "Unauthorized users are now permitted change shared locations.";
                UpdateAllInstances();
            }
            pbProcessing.Hide();
        }

        /// <summary>
        /// Per-form flag that allows removing enterprise locations; each new form starts with it
        /// off.
        /// </summary>
        private bool Licensed = false;

    }
}
