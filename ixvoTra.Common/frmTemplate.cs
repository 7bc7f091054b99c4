/*
 * Shows each part of a FilenameTemplate as a checked entry, in the template's order, checked where
 * the part is active. Reordering and checking change only the list. On OK a new template is built
 * from the list's order and check marks and replaces ftFT, and the two direction-mark parts set
 * the static flags. A null template starts from a new FilenameTemplate.
 */
using System;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// Edits a filename template: the order of its parts and which of them are used. The result
    /// is ftFT after OK.
    /// </summary>
    public class frmTemplate : frmOrderedChecks
    {
        /// <summary>
        /// Whether the short / long direction mark is in the file name; kept across openings and
        /// updated on OK.
        /// </summary>
        public static bool bDirectionMark = false;
        public static bool bDirectionMarkLong = false;

        /// <summary>
        /// Until OK this is the template passed in, or a new one for null. After OK it is the
        /// template built from the list.
        /// </summary>
        public FilenameTemplate ftFT;

        public frmTemplate(FilenameTemplate Template)
            : base("frmTemplate", "Filename template", "Check the parts of the file name and put them in order.", 110)
        {
            ftFT = Template ?? new FilenameTemplate();
            foreach (FilenameTemplateItem ftiItem in ftFT)
            {
                // An entry's check comes from the item's bActive, and its text from GetItemName
                // through TemplateEntry.ToString.
                clbItems.Items.Add(new TemplateEntry(ftiItem.Clone() as FilenameTemplateItem), ftiItem.bActive);
            }
            SelectFirst();
        }

        public static string GetItemName(TemplateConstantType tctType)
        {
            switch (tctType)
            {
                case TemplateConstantType.fntcUserRef: return "User reference";
                case TemplateConstantType.fntcDateSent: return "Date sent";
                case TemplateConstantType.fntcSender: return "Sender";
                case TemplateConstantType.fntcSubject: return "Subject";
                case TemplateConstantType.fntcDirShort: return "Direction mark (short)";
                case TemplateConstantType.fntcDirLong: return "Direction mark (long)";
                // A type without a name here shows its enum member name.
                default: return tctType.ToString();
            }
        }

        private FilenameTemplate BuildTemplate()
        {
            FilenameTemplate ftOut = new FilenameTemplate();
            for (int i = 0; i < clbItems.Items.Count; i++)
            {
                // Only the type is taken from the stored item; position comes from the list order
                // and bActive from the check mark. For example, moving Sender above Date sent and
                // unchecking it gives a template with Sender first and inactive.
                FilenameTemplateItem ftiItem = (clbItems.Items[i] as TemplateEntry).ftiItem;
                ftOut.Add(new FilenameTemplateItem { bActive = clbItems.GetItemChecked(i), tctType = ftiItem.tctType });
            }
            return ftOut;
        }

        protected override void OnOKClick(object sender, EventArgs e)
        {
            ftFT = BuildTemplate();
            // A direction-mark part that is not in the template leaves its flag at the earlier
            // value.
            foreach (FilenameTemplateItem ftiItem in ftFT)
            {
                if (ftiItem.tctType == TemplateConstantType.fntcDirShort)
                {
                    bDirectionMark = ftiItem.bActive;
                }
                if (ftiItem.tctType == TemplateConstantType.fntcDirLong)
                {
                    bDirectionMarkLong = ftiItem.bActive;
                }
            }
            // Setting DialogResult closes the modal dialog and reports OK to ShowDialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Wraps an item so the checked list shows its readable name.
        /// </summary>
        private sealed class TemplateEntry
        {
            public FilenameTemplateItem ftiItem;

            public TemplateEntry(FilenameTemplateItem Item)
            {
                ftiItem = Item;
            }

            public override string ToString()
            {
                return GetItemName(ftiItem.tctType);
            }
        }
    }
}
