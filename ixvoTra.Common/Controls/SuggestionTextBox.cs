/*
 * Extends a watermark text box with a drop-down of matching entries. Each text change filters
 * SuggestionList by case-insensitive substring into a ListBox. When there is something useful to
 * show, that ListBox is added to the owning form, placed just under the box and brought to the
 * front. Picking an entry copies its display text into the box and removes the list again; the
 * arrow keys move the highlight and Return accepts it. The list holds SuggestionItem wrappers, so
 * ITextFormat entries show GetDisplayText both in the list and in the box, with an optional
 * tooltip from GetDescription on hover. The allowSuggestionSelectCallBack flag is cleared around
 * programmatic selection changes so they are not taken as a pick.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ixvoTra.Common.Controls
{
    public class SuggestionTextBox : WatermarkTextBox
    {

        #region Private Datas
        /// <summary>
        /// Cleared while code moves the selection itself; while it is false, SelectedIndexChanged
        /// neither copies text nor hides the list.
        /// </summary>
        private bool allowSuggestionSelectCallBack = true;
        /// <summary>
        /// Created once in the constructor; it lives outside this control and is added to and
        /// removed from the parent form's Controls on every show and hide.
        /// </summary>
        private ListBox SuggestionListBox;
        private bool bEnableSuggestion;
        /// <summary>
        /// Source entries, either ITextFormat objects or any object matched through ToString; the
        /// setter swaps the list reference, so later edits to a replaced list are not seen.
        /// </summary>
        private List<object> sSuggestionList = new List<object>();
        private bool bEnableHoverDescription;
        /// <summary>
        /// One tooltip for the whole ListBox; each hover over an entry with a description replaces
        /// its text.
        /// </summary>
        private ToolTip tip;
        #endregion

        #region Constructor
        public SuggestionTextBox()
        {

            // Must run before anything touches SuggestionListBox; it copies this control's
            // BackColor, ForeColor and Font at this moment, so later changes to them do not reach
            // the list.
            InitializeSuggestionBox();

            EnableSuggestion = true;
            EnableHoverDescription = false;

            tip = new ToolTip();

        }
        #endregion

        #region Properties
        [DefaultValue(true)]
        [Category("Suggestion")]
        public bool EnableSuggestion
        {
            get
            {
                return bEnableSuggestion;
            }
            set
            {
                bEnableSuggestion = value;
            }
        }
        [DefaultValue(false)]
        [Category("Suggestion")]
        public bool EnableHoverDescription
        {
            get
            {
                return bEnableHoverDescription;
            }
            set
            {
                bEnableHoverDescription = value;
            }
        }
        /// <summary>
        /// True while the drop-down is shown; HideSuggestion clears Visible before detaching the
        /// list, so this turns false even if removal from the form does not complete.
        /// </summary>
        public bool IsSuggesting
        {
            get
            {
                return SuggestionListBox.Visible;
            }
        }
        [Category("Suggestion")]
        [EditorAttribute("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
typeof(System.Drawing.Design.UITypeEditor))]
        public List<object> SuggestionList
        {
            get
            {
                return sSuggestionList;
            }
            set
            {
                sSuggestionList = value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the ListBox and wires its handlers: selection forwards to
        /// SuggestionListBox_SelectedIndexChanged, Format chooses the shown text, and MouseMove
        /// drives the hover tooltip.
        /// </summary>
        private void InitializeSuggestionBox()
        {
            SuggestionListBox = new ListBox();
            SuggestionListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SuggestionListBox.DrawMode = DrawMode.Normal;
            SuggestionListBox.FormattingEnabled = true;
            // With IntegralHeight off, the height set in UpdateSuggestionBoxBounds is used as is
            // rather than rounded to whole rows.
            SuggestionListBox.IntegralHeight = false;
            SuggestionListBox.Name = StringResources.GetString( 1690490717 );
            SuggestionListBox.Visible = false;
            SuggestionListBox.BackColor = this.BackColor;
            SuggestionListBox.ForeColor = this.ForeColor;
            SuggestionListBox.SelectionMode = SelectionMode.One;
            SuggestionListBox.Margin = new Padding( 0 );
            SuggestionListBox.SelectedIndexChanged += ( object sender, EventArgs e ) => {
                SuggestionListBox_SelectedIndexChanged();
            };
			// Items are SuggestionItem wrappers, so without this handler the list would show the
			// wrapper's ToString; ITextFormat entries get GetDisplayText and others ToString, the
			// same text a pick writes into the box.
			SuggestionListBox.Format += ( object sender, ListControlConvertEventArgs e ) => {
				if ( e.ListItem is SuggestionItem ) {
				    object sMember = ( e.ListItem as SuggestionItem ).Item;
				    if ( sMember is ITextFormat ) {
				        e.Value = ( sMember as ITextFormat ).GetDisplayText();
				    } else {
				        e.Value = sMember.ToString();
				    }
				}
			};

            SuggestionListBox.Font = this.Font;
            SuggestionListBox.PerformLayout();

            // Stops without touching the tooltip when hovering is off, the pointer is below the
            // last row (IndexFromPoint gives -1), the entry is not ITextFormat, or the description
            // is null or empty; the previous tooltip text then stays.
            SuggestionListBox.MouseMove += ( object sender, MouseEventArgs e ) => {
                if ( !bEnableHoverDescription ) {
                    return;
                }

                int hoverListItemIndex = SuggestionListBox.IndexFromPoint( new Point( e.X, e.Y ) );
                if ( hoverListItemIndex < 0 ) {
                    return;
                }
                // The list holds SuggestionItem wrappers, so the wrapped object is tested.
                if ( !( ( SuggestionListBox.Items[hoverListItemIndex] as SuggestionItem ).Item is ITextFormat ) ) {
                    return;
                }

                ITextFormat item = ( SuggestionListBox.Items[hoverListItemIndex] as SuggestionItem ).Item as ITextFormat;
                string description = item.GetDescription();
                if ( string.IsNullOrEmpty( description ) ) {
                    return;
                }

                tip.SetToolTip( SuggestionListBox, description );
            };
        }

        /// <summary>
        /// Accepts the selected entry by writing its display text into the box and hiding the list;
        /// OnKeyDown also calls it directly for Return.
        /// </summary>
        private void SuggestionListBox_SelectedIndexChanged()
        {
            if ( allowSuggestionSelectCallBack == false) 
                return;
                
            SuggestionItem item = SuggestionListBox.SelectedItem as SuggestionItem;

            if ( item != null ) {
                if ( item.Item is ITextFormat ) {
                    // Setting Text re-enters OnTextChanged, which refilters and may open the list
                    // again; the HideSuggestion call after it closes the list in either case.
                    this.Text = ( item.Item as ITextFormat ).GetDisplayText();
                } else {
                    this.Text = item.Item.ToString();
                }
                HideSuggestion();
            }
        }

        private void ShowSuggestion()
        {
            try {
                // Without a parent there is no form to host the list.
                if ( Parent == null ) {
                    return;
                }
                
                Form parent = Parent.FindForm();
                // Refilters even though OnTextChanged has just done so, which also resets the
                // highlight to the first match.
                UpdateSuggestionList();
                
                // Nothing is shown when there is no match, or when the single match already equals
                // the text ignoring case. For example, text "abc" with only "ABC" matching closes
                // the list, since it would offer nothing new.
                if ( SuggestionListBox.Items.Count == 0 || 
                    ( SuggestionListBox.Items.Count == 1 && 
                          ( ( SuggestionListBox.Items[0] as SuggestionItem ).Item is ITextFormat ?
                            ( ( SuggestionListBox.Items[0] as SuggestionItem ).Item as ITextFormat ).GetDisplayText().ToLower() == Text.ToLower() :  
                            ( SuggestionListBox.Items[0] as SuggestionItem ).Item.ToString().ToLower() == Text.ToLower() ) ) ) {

                    HideSuggestion();
                    return;
                }

                // The list is hosted by the form rather than by this control's parent, so it can
                // extend beyond the bounds of the box's container.
                parent.Controls.Add( SuggestionListBox );
                // Bounds are set after adding, so PointToClient maps into the form that now hosts
                // the list.
                UpdateSuggestionBoxBounds();

                SuggestionListBox.Visible = true;
                // Without this, the form's other children could cover the list.
                SuggestionListBox.BringToFront();
            } catch ( Exception ex ) {
                ProcessException.DoProcess( ex );
            }
        }

        private void HideSuggestion()
        {
            try {
                // Hidden before the form lookup, so the list disappears whatever happens in the
                // lines after it.
                SuggestionListBox.Visible = false;
                Form parent = Parent.FindForm();

                if ( parent.Controls.Contains( SuggestionListBox ) ) {
                    parent.Controls.Remove( SuggestionListBox );
                }
            } catch ( Exception ex ) {
                ProcessException.DoProcess( ex );
            }
        }

        /// <summary>
        /// Keeps entries whose display text contains the box text ignoring case; an empty box
        /// matches every entry. Each kept item records its position in sSuggestionList.
        /// </summary>
        private void UpdateSuggestionList()
        {
            try {
                SuggestionListBox.Items.Clear();

                for ( int i = 0; i < sSuggestionList.Count; i++ ) {
                    if ( sSuggestionList[i] is ITextFormat ) {
                        ITextFormat text = sSuggestionList[i] as ITextFormat;
                        string textStr = text.GetDisplayText();

                        if ( textStr.ToLower().Contains( Text.ToLower() ) ) {
                            SuggestionListBox.Items.Add( new SuggestionItem { Item = text, Index = i } );
                        }
                    } else if ( sSuggestionList[i].ToString().ToLower().Contains( Text.ToLower() ) ) {
                        SuggestionListBox.Items.Add( new SuggestionItem { Item = sSuggestionList[i], Index = i } );
                    }
                }

                // Highlights the first match so Return and the arrow keys have a starting point.
                // The flag is cleared around it so this change is not treated as a pick that would
                // overwrite the text being typed.
                if ( SuggestionListBox.Items.Count > 0 ) {
                    allowSuggestionSelectCallBack = false;
                    SuggestionListBox.SelectedIndex = 0;
                    allowSuggestionSelectCallBack = true;
                }
            } catch ( Exception ex ) {
                ProcessException.DoProcess( ex );
            }
        }

        private void UpdateSuggestionBoxBounds()
        {
            try {
                Form parent = Parent.FindForm();
                // The height fits all rows plus 4 pixels, capped at 20 rows. For example, with
                // 16-pixel rows, 3 matches give 52, while 30 matches give 320 instead of 484.
                int iHeight = SuggestionListBox.Items.Count * SuggestionListBox.ItemHeight + 4;
                if ( iHeight > SuggestionListBox.ItemHeight * 20 ) {
                    iHeight = SuggestionListBox.ItemHeight * 20;
                }

                // Maps this box's lower-left corner into the form's client coordinates, so the
                // list starts right under the box and matches its width.
                SuggestionListBox.Location = parent.PointToClient( PointToScreen( new Point( 0, Height ) ) );
                SuggestionListBox.Size = new Size( Width, iHeight );
            } catch ( Exception ex ) {
                ProcessException.DoProcess( ex );
            }
        }
        #endregion

        #region Private Overrides
        /// <summary>
        /// Focus moving into the list keeps it open, so a mouse click can still pick an entry.
        /// </summary>
        protected override void OnLostFocus( System.EventArgs e )
        {
            if ( !SuggestionListBox.Focused ) {
                HideSuggestion();
            }
            base.OnLostFocus( e );
        }

        /// <summary>
        /// The list opens only for non-empty text with suggestions enabled, so clearing the box or
        /// turning EnableSuggestion off closes it.
        /// </summary>
        protected override void OnTextChanged( System.EventArgs e )
        {
            try {
                UpdateSuggestionList();

                if ( Text.Length > 0 && bEnableSuggestion ) {
                    ShowSuggestion();
                } else {
                    HideSuggestion();
                }
            } catch ( Exception ex ) {
                ProcessException.DoProcess( ex );
            }
            base.OnTextChanged( e );
        }

        /// <summary>
        /// While the list is visible, Return, Down and Up are consumed and never reach the base;
        /// Escape closes the list and still reaches the base.
        /// </summary>
        protected override void OnKeyDown( KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.Return && SuggestionListBox.Visible && SuggestionListBox.SelectedIndex >= 0 ) 
            {
                SuggestionListBox_SelectedIndexChanged();
                return;
            } 
            else if ( e.KeyCode == Keys.Down && SuggestionListBox.Visible && SuggestionListBox.Items.Count > 0 ) 
            {
                // Stops at the last row instead of wrapping.
                if ( SuggestionListBox.SelectedIndex < SuggestionListBox.Items.Count - 1 ) {
                    allowSuggestionSelectCallBack = false;
                    ++SuggestionListBox.SelectedIndex;
                    allowSuggestionSelectCallBack = true;
                }
                return;
            } 
            else if ( e.KeyCode == Keys.Escape && SuggestionListBox.Visible ) 
            {
                HideSuggestion();
            }
            // Escape also arrives here, but the list was just hidden, so the key falls through to
            // the base.
            if ( e.KeyCode == Keys.Up && SuggestionListBox.Visible && SuggestionListBox.Items.Count > 0 && SuggestionListBox.SelectedIndex > 0 ) {
                if ( SuggestionListBox.SelectedIndex > 0 ) {
                    allowSuggestionSelectCallBack = false;
                    --SuggestionListBox.SelectedIndex;
                    allowSuggestionSelectCallBack = true;
                }
                return;
            } 
            base.OnKeyDown( e );
        }
        #endregion

		#region Nested classes

		/// <summary>
		/// Pairs a source entry with its position in sSuggestionList at filtering time.
		/// </summary>
		private sealed class SuggestionItem
		{
			public object Item;
			public int Index;
		}

		#endregion
	}
}
