using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// Edits a filename template: the order of its parts and which of them are used. The result
    /// is ftFT after OK.
    /// </summary>
    public class frmTemplate : Form
    {
        /// <summary>
        /// Whether the short / long direction mark is in the file name; kept across openings and
        /// updated on OK.
        /// </summary>
        public static bool bDirectionMark = false;
        public static bool bDirectionMarkLong = false;

        public FilenameTemplate ftFT;

        private Label lblHint;
        private CheckedListBox clbItems;
        private Button btnUp;
        private Button btnDown;
        private Button btnOK;
        private Button btnCancel;

        public frmTemplate(FilenameTemplate Template)
        {
            ftFT = Template ?? new FilenameTemplate();
            InitializeComponent();
            foreach (FilenameTemplateItem ftiItem in ftFT)
            {
                clbItems.Items.Add(new TemplateEntry(ftiItem.Clone() as FilenameTemplateItem), ftiItem.bActive);
            }
            if (clbItems.Items.Count > 0)
            {
                clbItems.SelectedIndex = 0;
            }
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
                default: return tctType.ToString();
            }
        }

        private FilenameTemplate BuildTemplate()
        {
            FilenameTemplate ftOut = new FilenameTemplate();
            for (int i = 0; i < clbItems.Items.Count; i++)
            {
                FilenameTemplateItem ftiItem = (clbItems.Items[i] as TemplateEntry).ftiItem;
                ftOut.Add(new FilenameTemplateItem { bActive = clbItems.GetItemChecked(i), tctType = ftiItem.tctType });
            }
            return ftOut;
        }

        private void MoveSelected(int iStep)
        {
            int i = clbItems.SelectedIndex;
            if (i < 0 || i + iStep < 0 || i + iStep >= clbItems.Items.Count)
            {
                return;
            }
            object oItem = clbItems.Items[i];
            bool bChecked = clbItems.GetItemChecked(i);
            clbItems.Items.RemoveAt(i);
            clbItems.Items.Insert(i + iStep, oItem);
            clbItems.SetItemChecked(i + iStep, bChecked);
            clbItems.SelectedIndex = i + iStep;
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            ftFT = BuildTemplate();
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
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblHint = new Label();
            clbItems = new CheckedListBox();
            btnUp = new Button();
            btnDown = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblHint.Location = new Point(12, 9);
            lblHint.Size = new Size(296, 30);
            lblHint.Text = "Check the parts of the file name and put them in order.";

            clbItems.Location = new Point(12, 42);
            clbItems.Size = new Size(210, 110);
            clbItems.CheckOnClick = true;
            clbItems.IntegralHeight = false;
            clbItems.Name = "clbItems";

            btnUp.Location = new Point(232, 42);
            btnUp.Size = new Size(75, 23);
            btnUp.Text = "Up";
            btnUp.Name = "btnUp";
            btnUp.Click += (object sender, EventArgs e) => { MoveSelected(-1); };

            btnDown.Location = new Point(232, 71);
            btnDown.Size = new Size(75, 23);
            btnDown.Text = "Down";
            btnDown.Name = "btnDown";
            btnDown.Click += (object sender, EventArgs e) => { MoveSelected(1); };

            btnOK.Location = new Point(152, 164);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.Click += new EventHandler(OnOKClick);

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(233, 164);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(320, 199);
            Controls.Add(lblHint);
            Controls.Add(clbItems);
            Controls.Add(btnUp);
            Controls.Add(btnDown);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmTemplate";
            Text = "Filename template";
            ResumeLayout(false);
        }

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
