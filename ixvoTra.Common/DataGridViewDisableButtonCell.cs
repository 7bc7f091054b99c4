/*
 * Makes a grid button cell that can be switched off per cell. While Enabled is false, the cell
 * draws its own background, border, disabled push button and grey caption instead of the normal
 * button. DataGridViewDisableButtonColumn uses it as its cell template, and Clone carries the flag
 * over to the copies the grid makes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ixvoTra.Common
{
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        /// <summary>
        /// In this class the flag only changes painting; click handling is left to the base cell.
        /// </summary>
        private bool enabledValue;

        public DataGridViewDisableButtonCell()
        {
            this.enabledValue = true;
        }

        [
        Category("Behaviour"),
        Description("Is button enabled"),
        DefaultValue(true)
        ]
        public bool Enabled
        {
            get
            {
                return this.enabledValue;
            }
            set
            {
                this.enabledValue = value;
            }
        }

        /// <summary>
        /// The base Clone builds a new instance, whose constructor sets Enabled to true, and copies
        /// only base settings; without this line every copy would be enabled again.
        /// </summary>
        public override object Clone()
        {
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = this.Enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, 
             Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, 
             object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
             DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Disabled cells skip the base painter entirely, so selection colours, focus rectangle
            // and error icon are not drawn for them.
            if (!enabledValue)
            {
                // Paint the Button
                if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                {
                    SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
                    graphics.FillRectangle(cellBackground, cellBounds);
                    cellBackground.Dispose();
                }
                if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                {
                    PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
                }

                // The button fills the cell minus its border widths. For example, a 100×22 cell
                // with 1-pixel borders only on the right and bottom keeps its X and Y and becomes
                // 99×21.
                Rectangle buttonArea = cellBounds;
                Rectangle buttonAdjustment = this.BorderWidths(advancedBorderStyle);
                buttonArea.X += buttonAdjustment.X;
                buttonArea.Y += buttonAdjustment.Y;
                buttonArea.Height -= buttonAdjustment.Y + buttonAdjustment.Height;
                buttonArea.Width -= buttonAdjustment.X + buttonAdjustment.Width;
                ButtonRenderer.DrawButton(graphics, buttonArea, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

                // Only string values get a caption; any other formatted value leaves the disabled
                // button blank.
                if (formattedValue is String)
                {
                    // Uses the column's default font instead of cellStyle, so per-cell font
                    // overrides are ignored here; cellStyle's font when the column sets none.
                    TextRenderer.DrawText(graphics, (string)formattedValue, this.DataGridView.Columns[this.ColumnIndex].DefaultCellStyle.Font ?? cellStyle.Font, 
                        buttonArea, SystemColors.GrayText, Color.Transparent, TextFormatFlags.HorizontalCenter|TextFormatFlags.VerticalCenter);
                }
            }
            else
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState,
                  value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            }
        }
    }
}
