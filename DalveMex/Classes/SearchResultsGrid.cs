using System;
using System.Windows.Forms;

namespace DalveMex.Classes
{
    /// <summary>
    /// Results grid that reports when the user scrolls down to its last row, so the next batch of
    /// results can be added.
    /// </summary>
    internal class SearchResultsGrid : DataGridView
    {
        private EventHandler mScrolledToEnd;

        public void AddScrollToEndHandler(EventHandler aEvent)
        {
            mScrolledToEnd = (EventHandler)Delegate.Combine(mScrolledToEnd, aEvent);
        }

        /// <summary>
        /// Makes the first row current, which scrolls it into view. Setting
        /// FirstDisplayedScrollingRowIndex is not enough on Mono, which does not update that index
        /// when the user scrolls.
        /// </summary>
        public void ScrollToTop()
        {
            if (RowCount == 0)
                return;

            foreach (DataGridViewColumn dgvc in Columns)
            {
                if (dgvc.Visible)
                {
                    CurrentCell = Rows[0].Cells[dgvc.Index];
                    break;
                }
            }
        }

        /// <summary>
        /// The end is reached when the vertical scroll bar stands at its last position. The bar
        /// itself is asked, since Mono reports every grid scroll as horizontal.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);

            if (VerticalScrollBar.Visible && VerticalScrollBar.Value + VerticalScrollBar.LargeChange > VerticalScrollBar.Maximum
                && mScrolledToEnd != null)
                mScrolledToEnd(this, EventArgs.Empty);
        }
    }
}
