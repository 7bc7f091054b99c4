using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    public class HoverEventArgs : EventArgs
    {
        /// <summary>
        /// Index in Items of the drop-down entry under the mouse.
        /// </summary>
        public int itemIndex;
        /// <summary>
        /// Where to show a tip, in the combo box's client coordinates (right of the entry).
        /// </summary>
        public Point ptWhere;

        public HoverEventArgs(int iItemIndex, Point Where)
        {
            itemIndex = iItemIndex;
            ptWhere = Where;
        }
    }

    public delegate void HoverEventHandler(object sender, HoverEventArgs e);

    /// <summary>
    /// Combo box that raises Hover when the mouse moves onto another entry of its open drop-down
    /// list. The entry under the mouse is the one drawn as selected, so this needs an owner-drawn
    /// combo (DrawMode OwnerDrawFixed/Variable); no window subclassing is used.
    /// </summary>
    public class HoverComboBox : ComboBox
    {
        private int _iHoverIndex = -1;

        public event HoverEventHandler Hover;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            // The edit part is drawn with ComboBoxEdit; only the list entries count.
            if (DroppedDown && e.Index >= 0 && (e.State & DrawItemState.Selected) != 0 && (e.State & DrawItemState.ComboBoxEdit) == 0 && e.Index != _iHoverIndex)
            {
                _iHoverIndex = e.Index;
                OnHover(new HoverEventArgs(e.Index, new Point(Width, Height + e.Bounds.Top)));
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            _iHoverIndex = -1;
            base.OnDropDownClosed(e);
        }

        protected virtual void OnHover(HoverEventArgs e)
        {
            if (Hover != null)
            {
                Hover(this, e);
            }
        }
    }
}
