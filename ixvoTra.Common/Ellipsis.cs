using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace ixvoTra.Common
{
    /// <summary>
    /// Formatting options for the compact method.
    /// Bitflags
    /// </summary>
    [Flags]
    public enum EllipsisFormat
    {
        /// <summary>
        /// Absolutely no formatting
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Places ellipsis at the start of the string
        /// </summary>
        Start = 0x01,

        /// <summary>
        /// Places ellipsis at the end of the string
        /// </summary>
        End = 0x02,

        /// <summary>
        /// Places ellipsis in the center of the string
        /// </summary>
        Center = 0x03,

        /// <summary>
        /// Treats the string as a path, keeping its root and file name
        /// </summary>
        PreserveStart = 0x04,

        /// <summary>
        /// Keeps bracketed groups at the cut from being broken,
        /// like so { } or [ ] or ( )
        /// </summary>
        PreserveEnd = 0x08
    }
    /// <summary>
    /// Provides methods for shortening text and replacing characters with an ellipsis. 
    /// </summary>
    public class Ellipsis
    {
        /// <summary>
        /// The default ellipsis character.
        /// </summary>
        public static readonly string EllipsisChars = "…";

        /// <summary>
        /// Finds a bracketed group at the start of a string, so a cut does not split it.
        /// </summary>
        private static Regex _rxBalancedBracesPfx = new Regex(@"^\s*[({\[](?:[^({\[\]})]+|\(\)|\[\]|\{\})[\]})](?![^\s})\]])");
        /// <summary>
        /// Same for a bracketed group at the end.
        /// </summary>
        private static Regex _rxBalancedBracesSfx = new Regex(@"[\s({\[](?<![\s({\[][^\s({\[])(?:[^({\[\]})]+|\(\)|\[\]|\{\})[\]})]\s*$");

        /// <summary>
        /// Compacts text so that when drawn onto the control the text will not overlap the boundary of 
        /// the control. Characters are replaced with an ellipsis
        /// </summary>
        /// <param name="text">Text to Compact</param>
        /// <param name="ctrl">Control that Text will be drawn onto</param>
        /// <param name="Padding">Any padding that should be taken into account</param>
        /// <param name="options">Formating options</param>
        /// <returns>Compacted text</returns>
        public static string Compact(string text, Control ctrl, Padding Padding, EllipsisFormat options)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            // The position flags are Start, End or Center (both bits); with neither set there is
            // no cut to make.
            if ((options & (EllipsisFormat.Start | EllipsisFormat.End)) == EllipsisFormat.None)
                return text;
            if (ctrl == null)
                throw new ArgumentNullException(StringResources.GetString(1690490358));

            using (Graphics g = ctrl.CreateGraphics())
            {
                Size size = TextRenderer.MeasureText(g, text, ctrl.Font);
                if (size.Width <= ctrl.Width - Padding.Left - Padding.Right)
                    return text;

                string root = string.Empty;
                string mid = text;
                string file = string.Empty;
                bool withPath = (options & EllipsisFormat.PreserveStart) != EllipsisFormat.None;
                if (withPath)
                {
                    root = Path.GetPathRoot(text);
                    // With PreserveStart only the folders between the root and the file name get
                    // shortened.
                    mid = Path.GetDirectoryName(text).Substring(root.Length);
                    file = Path.GetFileName(text);
                }

                int len = 0;
                int delta = mid.Length;
                string cpy = string.Empty;
                // Binary search for the most characters removed that still fits, halving the step:
                // for a 40-char mid, steps of 20, 10, 5, 3, 2, 1.
                while (delta > 1)
                {
                    delta -= delta / 2;

                    int start = len + delta;
                    if (start <= mid.Length)
                    {
                        int end = mid.Length;
                        if ((options & EllipsisFormat.Center) == EllipsisFormat.Center)
                        {
                            // Center removes half the cut from each side, e.g. start 10 keeps 5
                            // chars at the front and drops 5 from the end.
                            end -= start / 2;
                            start -= start / 2; // smart round
                        }
                        else if ((options & (EllipsisFormat.Start | EllipsisFormat.End)) == EllipsisFormat.Start)
                        {
                            end -= start;
                            start = 0;
                        }

                        if ((options & EllipsisFormat.PreserveEnd) != EllipsisFormat.None)
                        {
                            if ((options & EllipsisFormat.End) != EllipsisFormat.None)
                                start -= _rxBalancedBracesPfx.Match(mid, 0, start).Length;

                            if ((options & EllipsisFormat.Start) != EllipsisFormat.None)
                                end += _rxBalancedBracesSfx.Match(mid, end).Length;
                        }
                        
                        string s = mid.Substring(0, start);
                        string e = mid.Substring(end);
                        
                        string test = s + EllipsisChars + e;

                        if (withPath)
                            test = Path.Combine(Path.Combine(root, test), file);

                        size = TextRenderer.MeasureText(g, test, ctrl.Font);

                        // This check ignores Padding, unlike the first check.
                        if (size.Width <= ctrl.Width)
                        {
                            len += delta;
                            cpy = test;
                        }
                    }
                }

                // No candidate fit: fall back to the ellipsis alone, or root plus ellipsis plus
                // file, then ellipsis plus file.
                if (len == 0)
                {
                    if (!withPath)
                        return EllipsisChars;

                    if (root.Length == 0 && mid.Length == 0)
                        return file;

                    cpy = Path.Combine(Path.Combine(root, EllipsisChars), file);

                    size = TextRenderer.MeasureText(g, cpy, ctrl.Font);
                    if (size.Width > ctrl.Width)
                        cpy = Path.Combine(EllipsisChars, file);
                }

                return cpy;
            }
        }

        /// <summary>
        /// Lets the system shorten the path with a mid-path ellipsis to fit the padded client area.
        /// </summary>
        public static string Compact( string Text, Control Ctrl, Padding Padding )
        {
            byte[] inBytes = System.Text.Encoding.UTF8.GetBytes(Text).Clone() as byte[];
            // The appended NUL marks where the shortened text ends once ModifyString rewrites the
            // buffer.
            string toUseText = System.Text.Encoding.UTF8.GetString(inBytes, 0, inBytes.Length).Clone() as string + '\0';

            System.GC.Collect();
            TextRenderer.MeasureText( toUseText, Ctrl.Font, new Size(Ctrl.Width - Padding.Left - Padding.Right, Ctrl.Height - Padding.Top - Padding.Bottom), TextFormatFlags.PathEllipsis | TextFormatFlags.ModifyString | TextFormatFlags.SingleLine );
            System.GC.Collect();

            // Everything after the NUL is leftover from the longer original.
            int pos = toUseText.IndexOf( '\0' );

            if ( pos >= 0 ) {
                toUseText = toUseText.Substring( 0, pos ).Clone() as string ;
            }

            return toUseText;
        }
    }
}
