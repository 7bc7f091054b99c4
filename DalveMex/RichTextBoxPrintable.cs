using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// RichTextBox that prints its text page by page.
    /// </summary>
    public class RichTextBoxPrintable : RichTextBox
    {
        /// <summary>
        /// Prints as much of the text from charFrom up to charTo as fits within the page margins
        /// and returns the index of the first character not printed, like EM_FORMATRANGE.
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            if (charFrom >= charTo)
                return charTo;

            string sText = Text.Substring(charFrom, charTo - charFrom);
            RectangleF rcPage = e.MarginBounds;
            StringFormat sf = new StringFormat(StringFormat.GenericDefault);
            sf.FormatFlags |= StringFormatFlags.LineLimit;

            int iCharsFitted, iLinesFilled;
            e.Graphics.MeasureString(sText, Font, rcPage.Size, sf, out iCharsFitted, out iLinesFilled);
            e.Graphics.DrawString(sText.Substring(0, iCharsFitted), Font, new SolidBrush(ForeColor), rcPage, sf);

            return charFrom + iCharsFitted;
        }
    }
}
