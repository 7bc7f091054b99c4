/*
 * Lists the rules RulesModule.GetOurRules returns and edits one at a time in the fields beside the
 * list. lsRules and the list box share indices, so a selection maps straight to its RuleInfo. Save
 * builds a RuleInfo from the fields and checks it, renames the Outlook rule if the name changed,
 * writes it with RulesModule.SetRules and reloads. Delete removes the rule from Outlook's rules
 * collection and saves it. sEditedRuleName tells an existing rule from a new one, and bLoading
 * keeps the code's own list changes from reaching the selection handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using Microsoft.Office.Interop.Outlook;

namespace ixvoTra.Rules
{
    /// <summary>
    /// The rules manager: lists our filing rules (common rules are not shown) and adds, changes or
    /// deletes one. A rule is the words looked for in the body, subject, sender and recipients,
    /// the location the mail is filed to, whether a copy stays in Outlook and whether it applies
    /// to sent mail. Rules are written to Outlook through RulesModule.
    /// </summary>
    public class frmRulesManager : Form
    {
        /// <summary>
        /// Cleared in OnFormClosed, so Instance builds a new manager once the old one has closed.
        /// </summary>
        private static frmRulesManager _Instance;

        /// <summary>
        /// The open manager, created when there is none.
        /// </summary>
        public static frmRulesManager Instance
        {
            get
            {
                // A disposed manager is replaced as well as a missing one.
                if (_Instance == null || _Instance.IsDisposed)
                    _Instance = new frmRulesManager();

                return _Instance;
            }
        }

        /// <summary>
        /// Reloads the open manager's list shortly, from any thread, after rules were changed
        /// elsewhere (disabled, restored).
        /// </summary>
        public static void ReloadRulesTimer()
        {
            // The field is read once, so the checks and BeginInvoke use the same form even if
            // _Instance changes meanwhile.
            frmRulesManager frm = _Instance;

            // BeginInvoke needs a handle, so a manager that has not been shown is not reloaded
            // this way.
            if (frm == null || frm.IsDisposed || !frm.IsHandleCreated)
                return;

            frm.BeginInvoke(new MethodInvoker(delegate
            {
                // Stopping and restarting resets the 500 ms interval, so several calls close
                // together lead to one reload, 500 ms after the last.
                frm.tmrReloadRules.Stop();
                frm.tmrReloadRules.Start();
            }));
        }

        /// <summary>
        /// Index into cbLocation that a new rule starts with. It is kept even when out of range, in
        /// which case a new rule starts with no location.
        /// </summary>
        private int iLastLocationIndex = 0;
        /// <summary>
        /// In the same order as lbRules' items.
        /// </summary>
        private List<RuleInfo> lsRules = new List<RuleInfo>();
        // The name of the rule being edited; null while a new rule is being written.
        private string sEditedRuleName = null;
        /// <summary>
        /// True while the code itself clears or fills lbRules, so the selection handler ignores
        /// those changes.
        /// </summary>
        private bool bLoading = false;

        private ListBox lbRules;
        private Button btnNew;
        private Button btnDelete;
        private Label lblName;
        private TextBox txtName;
        private CheckBox chkEnabled;
        private Label lblWords;
        private Label lblBody;
        private TextBox txtBody;
        private Label lblSubject;
        private TextBox txtSubject;
        private Label lblFrom;
        private TextBox txtFrom;
        private Label lblTo;
        private TextBox txtTo;
        private Label lblLocation;
        private ComboBox cbLocation;
        private Button btnBrowseLocation;
        private CheckBox chkLeaveACopy;
        private CheckBox chkOutgoing;
        private Button btnSave;
        private Button btnClose;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread and can use the controls
        /// directly.
        /// </summary>
        private Timer tmrReloadRules;

        public frmRulesManager()
        {
            InitializeComponent();

            // Locations must be loaded before rules, since showing a rule or starting a new one
            // selects in cbLocation.
            LoadLocations();
            LoadRules(null);
        }

        /// <summary>
        /// The location a new rule starts with: its index in the locations list.
        /// </summary>
        public void SetLastLocationIndex(int iIndex)
        {
            iLastLocationIndex = iIndex;

            // Applied on screen only while a new rule is being written; an existing rule's
            // location is left as shown.
            if (sEditedRuleName == null && iIndex >= 0 && iIndex < cbLocation.Items.Count)
                cbLocation.SelectedIndex = iIndex;
        }

        private void LoadLocations()
        {
            // The selected path is reselected after the reload, and is added back if it is no
            // longer a location.
            string sSelected = cbLocation.SelectedItem as string;

            cbLocation.Items.Clear();

            // Null Locations leaves the list empty.
            if (Configuration.LocalInstance.Locations != null)
                foreach (LocationInfo li in Configuration.LocalInstance.Locations)
                    cbLocation.Items.Add(li.sPath);

            if (sSelected != null)
                SelectLocation(sSelected);
        }

        private void SelectLocation(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                cbLocation.SelectedIndex = -1;
                return;
            }

            // A destination that is no longer a location is still shown, so saving keeps it.
            int iIndex = cbLocation.Items.IndexOf(sPath);
            // Example: a destination not in the list is appended and selected, and it stays until
            // the next LoadLocations.
            if (iIndex < 0)
                iIndex = cbLocation.Items.Add(sPath);

            cbLocation.SelectedIndex = iIndex;
        }

        /// <summary>
        /// Reads our rules from Outlook and selects the rule named sSelectName, or the first one.
        /// </summary>
        private void LoadRules(string sSelectName)
        {
            // Replaced before the items are added, so indices match.
            lsRules = RulesModule.GetOurRules();

            bLoading = true;
            lbRules.Items.Clear();
            foreach (RuleInfo ri in lsRules)
                lbRules.Items.Add(ri.RuleEnabled ? ri.Name : ri.Name + " (disabled)");
            bLoading = false;

            // A null or unknown name falls back to the first rule, and no rules at all starts a
            // new rule. Selecting after bLoading is false raises SelectedIndexChanged, which shows
            // the rule.
            int iSelect = lsRules.FindIndex(delegate(RuleInfo ri) { return ri.Name == sSelectName; });
            if (iSelect < 0 && lsRules.Count > 0)
                iSelect = 0;

            if (iSelect >= 0)
                lbRules.SelectedIndex = iSelect;
            else
                BeginNewRule();

            btnDelete.Enabled = lbRules.SelectedIndex >= 0;
        }

        private void ShowRule(RuleInfo ri)
        {
            // Save uses this to detect a rename and passes it to DoesRuleExist.
            sEditedRuleName = ri.Name;

            txtName.Text = ri.Name;
            chkEnabled.Checked = ri.RuleEnabled;
            // Shown joined with "; "; GetWords splits on ';' and trims, so unchanged text saves
            // the same words.
            txtBody.Text = string.Join("; ", ri.lsFilterBody.ToArray());
            txtSubject.Text = string.Join("; ", ri.lsFilterSubject.ToArray());
            txtFrom.Text = string.Join("; ", ri.lsFilterFrom.ToArray());
            txtTo.Text = string.Join("; ", ri.lsFilterTo.ToArray());
            SelectLocation(ri.FilingDestination);
            chkLeaveACopy.Checked = ri.LeaveACopy;
            chkOutgoing.Checked = ri.IsOutgoing;
            // Outgoing rules start with From disabled, and Save leaves their sender words empty.
            txtFrom.Enabled = !ri.IsOutgoing;
        }

        private void BeginNewRule()
        {
            bLoading = true;
            // bLoading keeps this clear from reaching the selection handler.
            lbRules.ClearSelected();
            bLoading = false;

            sEditedRuleName = null;

            txtName.Text = string.Empty;
            chkEnabled.Checked = true;
            txtBody.Text = string.Empty;
            txtSubject.Text = string.Empty;
            txtFrom.Text = string.Empty;
            txtTo.Text = string.Empty;
            // An out-of-range remembered index leaves no location selected.
            cbLocation.SelectedIndex = iLastLocationIndex >= 0 && iLastLocationIndex < cbLocation.Items.Count ? iLastLocationIndex : -1;
            chkLeaveACopy.Checked = false;
            chkOutgoing.Checked = false;
            txtFrom.Enabled = true;

            btnDelete.Enabled = false;
            txtName.Focus();
        }

        // Words are separated by ';'.
        private static List<string> GetWords(TextBox txt)
        {
            List<string> lsWords = new List<string>();

            // Example: " a; ;b ;" gives a and b; empty and blank pieces are dropped.
            foreach (string sWord in txt.Text.Split(';'))
                if (sWord.Trim().Length > 0)
                    lsWords.Add(sWord.Trim());

            return lsWords;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                RuleInfo ri = new RuleInfo();

                ri.Name = txtName.Text.Trim();
                ri.RuleEnabled = chkEnabled.Checked;
                ri.FilingDestination = cbLocation.SelectedItem as string;
                ri.LeaveACopy = chkLeaveACopy.Checked;
                ri.IsCommonRule = false;
                ri.IsOutgoing = chkOutgoing.Checked;
                ri.lsFilterBody = GetWords(txtBody);
                ri.lsFilterSubject = GetWords(txtSubject);
                // For outgoing rules lsFilterFrom stays the empty list from RuleInfo, whatever the
                // box holds.
                if (!ri.IsOutgoing)
                    ri.lsFilterFrom = GetWords(txtFrom);
                ri.lsFilterTo = GetWords(txtTo);

                // All checks run before any Outlook call, so a warning leaves Outlook unchanged.
                if (ri.Name.Length == 0)
                {
                    MessageBox.Show(this, "Enter a name for the rule.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(ri.FilingDestination))
                {
                    MessageBox.Show(this, "Choose the location to file to.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (RulesModule.DoesRuleExist(ri.Name, sEditedRuleName))
                {
                    MessageBox.Show(this, "A rule named '" + ri.Name + "' already exists.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A renamed rule keeps its place: the Outlook rule is renamed before it is set up.
                if (sEditedRuleName != null && sEditedRuleName != ri.Name)
                    ChangeRule(sEditedRuleName, delegate(Rule rule) { rule.Name = ri.Name; });

                // On false the fields and list stay as they are and nothing is reloaded.
                if (!RulesModule.SetRules(new List<RuleInfo>(new RuleInfo[] { ri }), false, false))
                    return;

                // The location just saved becomes the start location of the next new rule.
                iLastLocationIndex = cbLocation.SelectedIndex;

                // Reloading by the saved name selects that rule again.
                LoadRules(ri.Name);
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        // Changes the rule with this name in a fresh rules collection and saves it.
        private static void ChangeRule(string sName, System.Action<Rule> change)
        {
            // A separate collection, released at the end. If none is returned, or the name is not
            // found, nothing is changed or saved, and Save goes on to SetRules.
            Microsoft.Office.Interop.Outlook.Rules Rules = RulesModule.GetRulesInterface();
            if (Rules == null)
                return;

            int nPos = 0;

            // nPos is set to the rule's position and used as the index into Rules.
            if (RulesModule.FindOurRuleInRulesArray(Rules, sName, ref nPos, null))
            {
                change(Rules[nPos]);
                Rules.Save(Missing.Value);
            }

            Marshal.ReleaseComObject(Rules);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (lbRules.SelectedIndex < 0)
                    return;

                // lsRules and lbRules share indices.
                string sName = lsRules[lbRules.SelectedIndex].Name;

                if (MessageBox.Show(this, "Delete the rule '" + sName + "'?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                Microsoft.Office.Interop.Outlook.Rules Rules = RulesModule.GetRulesInterface();
                if (Rules == null)
                    return;

                int nPos = 0;

                if (RulesModule.FindOurRuleInRulesArray(Rules, sName, ref nPos, null))
                {
                    // The removal is saved to Outlook only by the Save call that follows.
                    Rules.Remove(nPos);
                    Rules.Save(Missing.Value);
                }

                Marshal.ReleaseComObject(Rules);

                // After a deletion the first remaining rule is selected, or a new rule begins.
                LoadRules(null);
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            BeginNewRule();
        }

        private void lbRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoading)
                return;

            btnDelete.Enabled = lbRules.SelectedIndex >= 0;

            // With no selection only Delete is disabled; the fields keep their text.
            if (lbRules.SelectedIndex >= 0)
                ShowRule(lsRules[lbRules.SelectedIndex]);
        }

        private void chkOutgoing_CheckedChanged(object sender, EventArgs e)
        {
            // Outlook's send rules have no sender condition.
            txtFrom.Enabled = !chkOutgoing.Checked;
        }

        private void btnBrowseLocation_Click(object sender, EventArgs e)
        {
            using (frmLocations frm = new frmLocations(LocationManagerMode.RulesSelection))
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;

                // Locations may have been added in the locations manager.
                LoadLocations();
                // SelectLocation adds a path that is not yet listed, and clears the selection for
                // an empty one.
                SelectLocation(frm.SelectedLocationPath);
            }
        }

        private void tmrReloadRules_Tick(object sender, EventArgs e)
        {
            // Stopped first so each restart gives a single tick.
            tmrReloadRules.Stop();

            // Keeps the edited rule selected. While a new rule is being written the name is null,
            // so the first rule is selected and its values replace the fields.
            LoadRules(sEditedRuleName);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Only cleared if this form is still the registered instance.
            if (_Instance == this)
                _Instance = null;

            base.OnFormClosed(e);
        }

        /// <summary>
        /// Enter triggers Save and Escape closes the form; the reload timer waits 500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            lbRules = new ListBox();
            btnNew = new Button();
            btnDelete = new Button();
            lblName = new Label();
            txtName = new TextBox();
            chkEnabled = new CheckBox();
            lblWords = new Label();
            lblBody = new Label();
            txtBody = new TextBox();
            lblSubject = new Label();
            txtSubject = new TextBox();
            lblFrom = new Label();
            txtFrom = new TextBox();
            lblTo = new Label();
            txtTo = new TextBox();
            lblLocation = new Label();
            cbLocation = new ComboBox();
            btnBrowseLocation = new Button();
            chkLeaveACopy = new CheckBox();
            chkOutgoing = new CheckBox();
            btnSave = new Button();
            btnClose = new Button();
            tmrReloadRules = new Timer();
            SuspendLayout();
            lbRules.IntegralHeight = false;
            lbRules.Location = new Point(12, 12);
            lbRules.Size = new Size(200, 287);
            lbRules.SelectedIndexChanged += new EventHandler(lbRules_SelectedIndexChanged);
            btnNew.Location = new Point(12, 305);
            btnNew.Size = new Size(97, 23);
            btnNew.Text = "New";
            btnNew.Click += new EventHandler(btnNew_Click);
            btnDelete.Location = new Point(115, 305);
            btnDelete.Size = new Size(97, 23);
            btnDelete.Text = "Delete";
            btnDelete.Click += new EventHandler(btnDelete_Click);
            lblName.Location = new Point(228, 15);
            lblName.Size = new Size(80, 20);
            lblName.Text = "Name:";
            txtName.Location = new Point(314, 12);
            txtName.Size = new Size(290, 20);
            chkEnabled.Location = new Point(314, 38);
            chkEnabled.Size = new Size(290, 20);
            chkEnabled.Text = "Enabled";
            lblWords.Location = new Point(228, 64);
            lblWords.Size = new Size(376, 20);
            lblWords.Text = "File mail that has any of these words (separated by ';'):";
            lblBody.Location = new Point(228, 91);
            lblBody.Size = new Size(80, 20);
            lblBody.Text = "In the body:";
            txtBody.Location = new Point(314, 88);
            txtBody.Size = new Size(290, 20);
            lblSubject.Location = new Point(228, 117);
            lblSubject.Size = new Size(80, 20);
            lblSubject.Text = "In the subject:";
            txtSubject.Location = new Point(314, 114);
            txtSubject.Size = new Size(290, 20);
            lblFrom.Location = new Point(228, 143);
            lblFrom.Size = new Size(80, 20);
            lblFrom.Text = "From:";
            txtFrom.Location = new Point(314, 140);
            txtFrom.Size = new Size(290, 20);
            lblTo.Location = new Point(228, 169);
            lblTo.Size = new Size(80, 20);
            lblTo.Text = "To:";
            txtTo.Location = new Point(314, 166);
            txtTo.Size = new Size(290, 20);
            lblLocation.Location = new Point(228, 205);
            lblLocation.Size = new Size(80, 20);
            lblLocation.Text = "File to:";
            cbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLocation.Location = new Point(314, 202);
            cbLocation.Size = new Size(255, 21);
            btnBrowseLocation.Location = new Point(575, 201);
            btnBrowseLocation.Size = new Size(29, 23);
            btnBrowseLocation.Text = "...";
            btnBrowseLocation.Click += new EventHandler(btnBrowseLocation_Click);
            chkLeaveACopy.Location = new Point(314, 231);
            chkLeaveACopy.Size = new Size(290, 20);
            chkLeaveACopy.Text = "Leave a copy in Outlook";
            chkOutgoing.Location = new Point(314, 255);
            chkOutgoing.Size = new Size(290, 20);
            chkOutgoing.Text = "Apply to mail I send";
            chkOutgoing.CheckedChanged += new EventHandler(chkOutgoing_CheckedChanged);
            btnSave.Location = new Point(448, 305);
            btnSave.Size = new Size(75, 23);
            btnSave.Text = "Save";
            btnSave.Click += new EventHandler(btnSave_Click);
            btnClose.Location = new Point(529, 305);
            btnClose.Size = new Size(75, 23);
            btnClose.Text = "Close";
            btnClose.Click += delegate { Close(); };
            tmrReloadRules.Interval = 500;
            tmrReloadRules.Tick += new EventHandler(tmrReloadRules_Tick);
            AcceptButton = btnSave;
            CancelButton = btnClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(616, 340);
            Controls.Add(lbRules);
            Controls.Add(btnNew);
            Controls.Add(btnDelete);
            Controls.Add(lblName);
            Controls.Add(txtName);
            Controls.Add(chkEnabled);
            Controls.Add(lblWords);
            Controls.Add(lblBody);
            Controls.Add(txtBody);
            Controls.Add(lblSubject);
            Controls.Add(txtSubject);
            Controls.Add(lblFrom);
            Controls.Add(txtFrom);
            Controls.Add(lblTo);
            Controls.Add(txtTo);
            Controls.Add(lblLocation);
            Controls.Add(cbLocation);
            Controls.Add(btnBrowseLocation);
            Controls.Add(chkLeaveACopy);
            Controls.Add(chkOutgoing);
            Controls.Add(btnSave);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Filing rules";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
