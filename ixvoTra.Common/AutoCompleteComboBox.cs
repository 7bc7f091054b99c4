/*
 * Extends a hover-aware combo box with a filtered suggestion list that appears under the text area
 * as the user types. Each text change rebuilds a ListBox from the combo's own Items, keeping those
 * whose text contains the typed text, ignoring case. The list is attached to the parent form only
 * while shown. Picking a suggestion, by click or Return, sets the combo's SelectedIndex from the
 * stored item index, which also hides the list. The isChange flag is raised around selection
 * changes made by code so they are not taken as a user pick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common {
    public class AutoCompleteComboBox : HoverComboBox {
        /// <summary>
        /// True only while code itself moves the suggestion selection; SelectedIndexChangedHandler
        /// returns early while it is set.
        /// </summary>
        private bool isChange;
        /// <summary>
        /// Created once in InitializeComponent and placed on the parent form rather than inside the
        /// combo, so it can extend below it.
        /// </summary>
        private ListBox suggestionBox;
        private ToolTip description_tooltip;

        private bool enablesuggestion;
        private bool enabledescription;

        public AutoCompleteComboBox() {
            // Failures here go to ProcessException.DoProcess instead of escaping the constructor.
            try {
                InitializeComponent();
                EnableSuggestion = true;
                EnableHoverDescription = false;

                description_tooltip = new ToolTip();

                this.Hover += new HoverEventHandler(AutoCompleteComboBox_Hover);
            } catch (Exception exception) {
                ProcessException.DoProcess(exception);
            }
        }

        // Properties
        [DefaultValue(true), Category("Suggestion")]
        public bool EnableSuggestion {
            get {
                return this.enablesuggestion;
            }
            set {
                this.enablesuggestion = value;
            }
        }

        [DefaultValue(false), Category("Suggestion")]
        public bool EnableHoverDescription {
            get {
                return this.enabledescription;
            }
            set {
                this.enabledescription = value;
            }
        }

        /// <summary>
        /// True only between a ShowSuggestionBox that found matches and the next HideSuggestionBox.
        /// </summary>
        public bool IsSuggesting {
            get {
                return this.suggestionBox.Visible;
            }
        }

        // Methods
        private void InitializeComponent() {
            this.suggestionBox = new ListBox {
                Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right),
                DrawMode = DrawMode.Normal,
                FormattingEnabled = true,
                IntegralHeight = false,
                Name = "suggestionBox",
                Visible = false,
                BackColor = this.BackColor,
                ForeColor = this.ForeColor,
                SelectionMode = SelectionMode.One,
                Margin = new Padding(0)
            };

            this.suggestionBox.SelectedIndexChanged += new EventHandler(this.SelectedIndexChangedHandler);
            this.suggestionBox.Format += new ListControlConvertEventHandler(this.FormatSuggestionBox);
            this.suggestionBox.Font = this.Font;
            this.suggestionBox.PerformLayout();

            this.suggestionBox.MouseMove += delegate(object sender, MouseEventArgs e) {
                if (!EnableHoverDescription) {
                    return;
                }

                int index = this.suggestionBox.IndexFromPoint(new Point(e.X, e.Y));
                if (index < 0) {
                    return;
                }

                // The list holds SuggestionItem wrappers; the entry is the combo item they point to.
                if (this.Items[(this.suggestionBox.Items[index] as SuggestionItem).Index] as ITextFormat == null) {
                    return;
                }

                ITextFormat fm = this.Items[(this.suggestionBox.Items[index] as SuggestionItem).Index] as ITextFormat;
                string note = fm.GetDescription();

                if (String.IsNullOrEmpty(note)) {
                    return;
                }

                this.description_tooltip.SetToolTip(this.suggestionBox, note);
            };
        }

        /// <summary>
        /// Shows the hovered item's description in a tooltip at the hover point, when hover
        /// descriptions are on and the item implements ITextFormat.
        /// </summary>
        private void AutoCompleteComboBox_Hover(object sender, HoverEventArgs e) {
            if (!EnableHoverDescription) {
                return;
            }

            if ((e.itemIndex < 0) || (e.itemIndex > this.Items.Count)) {
                return;
            }

            if (this.Items[e.itemIndex] as ITextFormat == null) {
                return;
            }

            ITextFormat fm = this.Items[e.itemIndex] as ITextFormat;
            string note = fm.GetDescription();

            this.description_tooltip.Show(note, this, e.ptWhere);
        }

        /// <summary>
        /// SuggestionItem wrappers display their Item, through GetDisplayText for ITextFormat and
        /// ToString otherwise. Entries built from ITextFormat items already hold a plain string, so
        /// they take the ToString path.
        /// </summary>
        private void FormatSuggestionBox(object sender, ListControlConvertEventArgs e) {
            if (e.ListItem is SuggestionItem) {
                object item = (e.ListItem as SuggestionItem).Item;

                if (item is ITextFormat) {
                    e.Value = (item as ITextFormat).GetDisplayText();
                    return;
                }

                e.Value = item.ToString();
            }
        }

        /// <summary>
        /// Turns a user choice in the list into the combo's SelectedIndex. Setting it runs
        /// OnSelectedIndexChanged, which hides the list as well.
        /// </summary>
        private void SelectedIndexChangedHandler(object sender, EventArgs e) {
            if (this.isChange) {
                return;
            }

            var item = this.suggestionBox.SelectedItem as SuggestionItem;

            if (item != null) {
                this.SelectedIndex = item.Index;
                this.HideSuggestionBox();
            }
        }

        /// <summary>
        /// Hides instead of showing when nothing matches, or when the only match equals the typed
        /// text ignoring case. For example, typing "red" with the sole match "Red" shows no list.
        /// </summary>
        private void ShowSuggestionBox() {
            try {
                var form = this.Parent.FindForm();
                this.FillSuggestionBox();

                // The single-match test reads the original combo item, not the suggestion text, so
                // a " [description]" suffix does not stop the equality check.
                if ((this.suggestionBox.Items.Count == 0) || ((this.suggestionBox.Items.Count == 1) && ((this.Items[(this.suggestionBox.Items[0] as SuggestionItem).Index] as ITextFormat != null) ? (this.Items[(this.suggestionBox.Items[0] as SuggestionItem).Index] as ITextFormat).GetDisplayText().ToLower() == this.Text.ToLower() : this.Items[(this.suggestionBox.Items[0] as SuggestionItem).Index].ToString().ToLower() == this.Text.ToLower()))) {
                    this.HideSuggestionBox();
                    return;
                }

                // Adding the list to the form lets it draw outside the combo's bounds;
                // BringToFront keeps it above sibling controls.
                form.Controls.Add(this.suggestionBox);
                this.SetSuggestionBoxSize();
                this.suggestionBox.Visible = true;
                this.suggestionBox.BringToFront();
            } catch (Exception exception) {
                ProcessException.DoProcess(exception);
            }
        }

        /// <summary>
        /// The Contains check makes repeated calls harmless when the list is already detached.
        /// </summary>
        private void HideSuggestionBox() {
            try {
                this.suggestionBox.Visible = false;
                var form = this.Parent.FindForm();
                if (form.Controls.Contains(this.suggestionBox)) {
                    form.Controls.Remove(this.suggestionBox);
                }
            } catch (Exception exception) {
                ProcessException.DoProcess(exception);
            }
        }

        /// <summary>
        /// ITextFormat entries are matched on their display text plus " [description]" when a
        /// description exists, so "Oslo [Norway]" matches typed "nor". Other entries are matched on
        /// ToString.
        /// </summary>
        private void FillSuggestionBox() {
            try {
                this.suggestionBox.Items.Clear();

                for (var i = 0; i < this.Items.Count; i++) {
                    if (this.Items[i] as ITextFormat != null) {
                        var item = (ITextFormat)this.Items[i];
                        var itemText = item.GetDisplayText();
                        var itemDescription = item.GetDescription();
                        itemText = (String.IsNullOrEmpty(itemDescription)) ? itemText : itemText + " [" + itemDescription + "]";

                        if (itemText.ToLower().Contains(this.Text.ToLower())) {
                            this.suggestionBox.Items.Add(
                                new SuggestionItem {
                                    Item = itemText,
                                    Index = i
                                }
                            );
                        }
                    } else if (this.Items[i].ToString().ToLower().Contains(this.Text.ToLower())) {
                        this.suggestionBox.Items.Add(
                            new SuggestionItem {
                                Item = this.Items[i],
                                Index = i
                            }
                        );
                    }
                }

                if (this.suggestionBox.Items.Count > 0) {
                    // The first match is preselected under isChange so the preselection is not
                    // committed as a pick.
                    this.isChange = true;
                    this.suggestionBox.SelectedIndex = 0;
                    this.isChange = false;
                }
            } catch (Exception exception) {
                ProcessException.DoProcess(exception);
            }
        }

        /// <summary>
        /// The height is the item count times the item height, plus 4, capped at 20 rows. With an
        /// item height of 13, 3 items give 43 and 30 items give 260. The list sits just below the
        /// combo, converted to form coordinates, and is 17 pixels narrower.
        /// </summary>
        private void SetSuggestionBoxSize() {
            try {
                var form = this.Parent.FindForm();
                var height = (this.suggestionBox.Items.Count * this.suggestionBox.ItemHeight) + 4;

                if (height > (this.suggestionBox.ItemHeight * 20)) {
                    height = this.suggestionBox.ItemHeight * 20;
                }

                this.suggestionBox.Location = form.PointToClient(this.PointToScreen(new Point(0, this.Height)));
                this.suggestionBox.Size = new Size(this.Width - 17, height);
            } catch (Exception exception) {
                ProcessException.DoProcess(exception);
            }
        }

        /// <summary>
        /// Keeps the list open when focus moved into it, so a click on a suggestion can still
        /// register.
        /// </summary>
        protected override void OnLostFocus(EventArgs e) {
            if (!this.suggestionBox.Focused) {
                this.HideSuggestionBox();
            }
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Opening the native drop-down closes the suggestion list, so only one list shows at a
        /// time.
        /// </summary>
        protected override void OnDropDown(EventArgs e) {
            try {
                this.HideSuggestionBox();
            } catch (Exception exception) {
                ProcessException.DoProcess(exception);
            }
            base.OnDropDown(e);
        }

        /// <summary>
        /// Does nothing without a parent, since placing the list needs the parent's form. The list
        /// shows only for non-empty text with EnableSuggestion on.
        /// </summary>
        protected override void OnTextChanged(EventArgs e) {
            try {
                if (this.Parent == null) {
                    return;
                }

                this.FillSuggestionBox();

                if ((this.Text.Length > 0) && (this.EnableSuggestion)) {
                    this.ShowSuggestionBox();
                } else {
                    this.HideSuggestionBox();
                }
            } catch (Exception exception) {
                ProcessException.DoProcess(exception);
            }
            base.OnTextChanged(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e) {
            this.HideSuggestionBox();
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Return commits the highlighted suggestion. Down and Up move the highlight within bounds
        /// under isChange, so moving does not commit. Escape hides the list. Keys acted on are
        /// marked handled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if ((e.KeyCode == Keys.Return) && (this.suggestionBox.Visible) && (this.suggestionBox.SelectedIndex >= 0)) {
                this.SelectedIndexChangedHandler(this, EventArgs.Empty);

                e.Handled = true;
            }

            if ((e.KeyCode == Keys.Down) && (this.suggestionBox.Visible) && (this.suggestionBox.Items.Count > 0)) {
                if (this.suggestionBox.SelectedIndex < (this.suggestionBox.Items.Count - 1)) {
                    this.isChange = true;
                    this.suggestionBox.SelectedIndex++;
                    this.isChange = false;
                }

                e.Handled = true;
            }

            if ((e.KeyCode == Keys.Escape) && (this.suggestionBox.Visible)) {
                this.HideSuggestionBox();
            }

            if ((e.KeyCode == Keys.Up) && (this.suggestionBox.Visible) && (this.suggestionBox.Items.Count > 0) && (this.suggestionBox.SelectedIndex > 0)) {
                if (this.suggestionBox.SelectedIndex > 0) {
                    this.isChange = true;
                    this.suggestionBox.SelectedIndex--;
                    this.isChange = false;
                }

                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Gives ITextFormat items their display text in the combo itself.
        /// </summary>
        protected override void OnFormat(ListControlConvertEventArgs e) {
            if (e.ListItem as ITextFormat != null) {
                var item = (ITextFormat)e.ListItem;
                e.Value = item.GetDisplayText();
            }

            base.OnFormat(e);
        }


        // Nested Type
        private sealed class SuggestionItem {
            // Fields
            public int Index;
            /// <summary>
            /// Item is the shown value: the built text for ITextFormat entries, otherwise the combo
            /// item itself. Index is its position in the combo's Items.
            /// </summary>
            public object Item;
        }
    }
}
