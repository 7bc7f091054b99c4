/*
 * Dialog for listing, adding and removing drop templates, each pairing a location path with a user
 * reference, and in two of its modes for picking one of them. The constructor takes the template
 * list from the configuration and a cloned location collection, then sets up controls for the
 * mode. Load fills the location combo, the reference suggestions and the filtered template list,
 * in that order. Add and delete change dtcEditing, rebuild the suggestions and the list, then call
 * OutlookUtility.StartCheckFolders. In Filing and RefSelection modes, SelectedTemplate holds the
 * chosen list item when the form ends with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ixvoTra.Common.Outlook
{
    public partial class frmDropTemplates : Form
    {
        /// <summary>
        /// Holds the object returned by Configuration.LocalInstance.dtcDropTemplates, so adds and
        /// removes go to that object rather than to a copy made here.
        /// </summary>
        public DropTemplateList dtcEditing;
        /// <summary>
        /// Cloned in the constructor; cbDemoLocations is filled in this collection's order, so a
        /// combo index is used directly as an index into it.
        /// </summary>
        public LocationCollection lcLocations;

        public DropTemplate SelectedTemplate = null;
        private DropTemplatesFormMode ffManageMode;
        /// <summary>
        /// Only read in RefSelection mode, where its sPath restricts both the template list and the
        /// selected location.
        /// </summary>
        private LocationInfo RelatedLocation; 

        /// <summary>
        /// Filing shows btnSelect, RefSelection shows btnRefSelect and locks the location combo,
        /// and Edit shows neither button.
        /// </summary>
        public frmDropTemplates(DropTemplatesFormMode FormMode = DropTemplatesFormMode.Edit, LocationInfo RelatedLocation = null)
        {
            InitializeComponent();
            // The user reference field is enabled only when the configuration's bAddUserRef flag
            // allows it.
            pbAddUserRef.Enabled = Configuration.LocalInstance.bAddUserRef;
            tbUserReference.Enabled = pbAddUserRef.Enabled;
            dtcEditing = Configuration.LocalInstance.dtcDropTemplates;
            lcLocations = Configuration.LocalInstance.Locations.Clone() as LocationCollection;
            TopMost = false;
            ffManageMode = FormMode;
            this.RelatedLocation = RelatedLocation;

            btnSelect.Visible = FormMode == DropTemplatesFormMode.Filing;
            btnRefSelect.Visible = FormMode == DropTemplatesFormMode.RefSelection;
            cbDemoLocations.Enabled = FormMode != DropTemplatesFormMode.RefSelection;
        }

        /// <summary>
        /// Builds the suggestion list from the distinct user references of all templates; for
        /// example, references "A", "B", "A" give ["A", "B"].
        /// </summary>
        private void FillSuggestionTextbox()
        {
            List<object> LocList = new List<object>();
            string s;

            foreach (DropTemplate template in dtcEditing)
            {
                s = template.sUserReference;
                if (!LocList.Contains(s))
                    LocList.Add(s);
            }
            tbUserReference.SuggestionList = LocList;
        }

        void frmDropTemplates_Load(object sender, EventArgs e)
        {
            FillLocationsComboBox();
            FillSuggestionTextbox();
            FillListBox();
            if (lbTemplates.Items.Count > 0)
                lbTemplates.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the list box from dtcEditing as clones, keeping the previous selection index
        /// where it is still in range.
        /// </summary>
        private void FillListBox()
        {
            try
            {
                int selIndex = lbTemplates.SelectedIndex;
                lbTemplates.Items.Clear();
                foreach (DropTemplate template in dtcEditing)
                {
                    // In RefSelection mode only templates at the related location pass; the search
                    // text then matches, case-insensitively, anywhere in the location or the user
                    // reference, and an empty search matches everything.
                    if (ffManageMode != DropTemplatesFormMode.RefSelection || template.sLocation == RelatedLocation.sPath)
                        if (tbSearch.Text.Length == 0 || template.sLocation.ToLower().Contains(tbSearch.Text.ToLower()) || template.sUserReference.ToLower().Contains(tbSearch.Text.ToLower()))
                            lbTemplates.Items.Add(template.Clone() as DropTemplate);
                }
                // With no prior selection the first row is chosen, and an index past the end is
                // clamped: index 5 with 3 rows becomes 2, and with 0 rows it becomes -1, which
                // clears the selection.
                if (selIndex < 0 && lbTemplates.Items.Count > 0)
                    selIndex = 0;
                if (selIndex >= lbTemplates.Items.Count)
                    selIndex = lbTemplates.Items.Count - 1;
                lbTemplates.SelectedIndex = selIndex;
                // Called directly because setting an unchanged index raises no event, and the
                // buttons must still follow the new list.
                lbTemplates_SelectedIndexChanged_1(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Fills the combo with clones of the locations, preserving and clamping the old selection
        /// like FillListBox.
        /// </summary>
        private void FillLocationsComboBox()
        {
            int selIndex = cbDemoLocations.SelectedIndex;
            cbDemoLocations.Items.Clear();
            foreach (LocationInfo location in lcLocations)
            {
                cbDemoLocations.Items.Add(location.Clone() as LocationInfo);
                if (ffManageMode == DropTemplatesFormMode.RefSelection && location.sPath == RelatedLocation.sPath)
                    cbDemoLocations.SelectedIndex = lcLocations.IndexOf(location);
            }
            if (selIndex < 0 && cbDemoLocations.Items.Count > 0)
                selIndex = 0;
            if (selIndex >= cbDemoLocations.Items.Count)
                selIndex = cbDemoLocations.Items.Count - 1;
            // In RefSelection mode this overrides the preserved index so the related location is
            // always the one selected.
            foreach (LocationInfo location in lcLocations)
            {
                if (ffManageMode == DropTemplatesFormMode.RefSelection && location.sPath == RelatedLocation.sPath)
                    selIndex = lcLocations.IndexOf(location);
            }
            cbDemoLocations.SelectedIndex = selIndex;
        }

        /// <summary>
        /// Asks for confirmation, removes the selected item from dtcEditing and the list box, then
        /// rebuilds the suggestions and the list.
        /// </summary>
        private void btnDelTemplate_Click(object sender, EventArgs e)
        {
            if (lbTemplates.SelectedIndex < 0)
                return;
            if (MessageBox.Show(this, "Do you want to remove selected template?", "Remove Template", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                dtcEditing.Remove(lbTemplates.SelectedItem as DropTemplate);
                lbTemplates.Items.Remove(lbTemplates.SelectedItem as DropTemplate);
                FillSuggestionTextbox();
                FillListBox();

                OutlookUtility.StartCheckFolders();
            }
        }

        /// <summary>
        /// Adds a template for the selected location and the typed reference, unless one with the
        /// same folder name already exists; the new template's row is then selected as the last
        /// item.
        /// </summary>
        private void AddDropTemplate(object sender, EventArgs e)
        {
            if (cbDemoLocations.SelectedIndex < 0)
                return;
            if (TemplateExists(lcLocations[cbDemoLocations.SelectedIndex], tbUserReference.Text))
            {
                MessageBox.Show(this, Localization.sResxCommon.GetString("DropTemplateExists"), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DropTemplate template;
            template = new DropTemplate { sLocation = lcLocations[cbDemoLocations.SelectedIndex].sPath, sUserReference = tbUserReference.Text };
            if (!dtcEditing.Contains(template))
            {
                dtcEditing.Add(template);
                FillSuggestionTextbox();
                FillListBox();
                lbTemplates.SelectedIndex = lbTemplates.Items.Count - 1;

                OutlookUtility.StartCheckFolders();
            }
        }

        /// <summary>
        /// Two templates count as the same when the folder name string from ToString(true) equals
        /// the one GenTemplateFolderName builds for the location and reference.
        /// </summary>
        private bool TemplateExists(LocationInfo li, string sReference)
        {
            foreach (DropTemplate template in dtcEditing)
                if (template.ToString(true) == DropTemplate.GenTemplateFolderName(li, sReference))
                    return true;
            return false;
        }

        private void lbTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the form is shown with ShowDialog, setting DialogResult closes it.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Acts as the mode's select button; in Edit mode it does nothing.
        /// </summary>
        private void lbTemplates_DoubleClick(object sender, EventArgs e)
        {
            if (lbTemplates.SelectedIndex >= 0)
            {
                if (ffManageMode == DropTemplatesFormMode.Filing)
                    btnSelect_Click(this, EventArgs.Empty);
                if (ffManageMode == DropTemplatesFormMode.RefSelection)
                    btnRefSelect_Click(this, EventArgs.Empty);
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            SelectedTemplate = lbTemplates.SelectedItem as DropTemplate;
            this.DialogResult = DialogResult.OK;
        }
        
        /// <summary>
        /// Shared shortcut handling: Escape cancels, Enter selects, Delete removes the selected
        /// template when that is enabled.
        /// </summary>
        private void frmDropTemplates_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    this.btnClose_Click(this, EventArgs.Empty);
                    e.Handled = true;
                    break;
                // Enter uses btnSelect only when it is visible and enabled (Filing mode with a row
                // selected); otherwise it goes through the double-click path.
                case Keys.Enter:
                    if (btnSelect.Visible && btnSelect.Enabled)
                        btnSelect_Click(this, EventArgs.Empty);
                    else
                        lbTemplates_DoubleClick(this, EventArgs.Empty);
                    e.Handled = true;
                    break;
                case Keys.Delete:
                    if (btnDelTemplate.Enabled)
                        btnDelTemplate_Click(this, EventArgs.Empty);
                    e.Handled = true;
                    break;
            }
            return;
        }

        /// <summary>
        /// Any close that did not set OK, such as the title bar button, ends with
        /// DialogResult.Cancel.
        /// </summary>
        private void frmDropTemplates_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                btnClose_Click(this, EventArgs.Empty);
        }

        private void btnRefSelect_Click(object sender, EventArgs e)
        {
            SelectedTemplate = lbTemplates.SelectedItem as DropTemplate;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The delete and both select buttons are enabled exactly when a row is selected.
        /// </summary>
        private void lbTemplates_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            btnDelTemplate.Enabled = (lbTemplates.SelectedIndex >= 0);
            btnSelect.Enabled = (lbTemplates.SelectedIndex >= 0);
            btnRefSelect.Enabled = (lbTemplates.SelectedIndex >= 0);
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            FillListBox();
        }

        /// <summary>
        /// Enter adds a template for the selected location and typed reference, without the folder
        /// name check done by AddDropTemplate; other keys except Delete go to the form's shortcut
        /// handling.
        /// </summary>
        private void tbUserReference_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (cbDemoLocations.SelectedIndex < 0)
                    return;
                DropTemplate template;
                template = new DropTemplate { sLocation = lcLocations[cbDemoLocations.SelectedIndex].sPath, sUserReference = tbUserReference.Text };
                if (!dtcEditing.Contains(template))
                {
                    dtcEditing.Add(template);
                    FillSuggestionTextbox();
                    FillListBox();
                    lbTemplates.SelectedIndex = lbTemplates.Items.Count - 1;

                    OutlookUtility.StartCheckFolders();
                }
                else
                    if (e.KeyCode != Keys.Delete)
                        frmDropTemplates_KeyDown(sender, e);
            }
            else
                if (e.KeyCode != Keys.Delete)
                    frmDropTemplates_KeyDown(sender, e);
        }

        /// <summary>
        /// Attached to cbDemoLocations; keys are forwarded except Delete and except while
        /// tbUserReference is showing suggestions.
        /// </summary>
        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (!tbUserReference.IsSuggesting && e.KeyCode != Keys.Delete)
                frmDropTemplates_KeyDown(sender, e);        
        }

        /// <summary>
        /// Attached to tbSearch; Delete is kept local so it edits text instead of removing a
        /// template.
        /// </summary>
        private void cbDemoLocations_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                frmDropTemplates_KeyDown(sender, e);
        }
    }
}
