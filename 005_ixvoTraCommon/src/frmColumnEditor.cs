using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// Edits the order and visibility of the search result columns. The arrays given to the
    /// constructor are changed in place on OK, so the caller packs them afterwards.
    /// </summary>
    public class frmColumnEditor : Form
    {
        private string[] _asNames;
        private bool[] _abVisible;

        private Label lblHint;
        private CheckedListBox clbColumns;
        private Button btnUp;
        private Button btnDown;
        private Button btnOK;
        private Button btnCancel;

        public frmColumnEditor(string[] asNames, bool[] abVisible)
        {
            _asNames = asNames;
            _abVisible = abVisible;
            InitializeComponent();
            for (int i = 0; i < _asNames.Length && i < _abVisible.Length; i++)
            {
                clbColumns.Items.Add(new ColumnEntry(_asNames[i], i), _abVisible[i]);
            }
            if (clbColumns.Items.Count > 0)
            {
                clbColumns.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Comma-separated entries in display order, each "name:true|false", or the bare flag
        /// when the name is unknown (as in the default "true,true,true,true,true,true,false").
        /// </summary>
        public static string PackColumnsInfo(string[] asNames, bool[] abVisible)
        {
            List<string> lsEntries = new List<string>();
            for (int i = 0; i < asNames.Length && i < abVisible.Length; i++)
            {
                string sFlag = abVisible[i] ? "true" : "false";
                lsEntries.Add(string.IsNullOrEmpty(asNames[i]) ? sFlag : asNames[i] + ":" + sFlag);
            }
            return string.Join(",", lsEntries.ToArray());
        }

        /// <summary>
        /// Reverse of PackColumnsInfo. An entry without a name gives a null name; an empty text
        /// gives empty arrays.
        /// </summary>
        public static void UnpackColumnsInfo(string sColumnsInfo, out string[] asNames, out bool[] abVisible)
        {
            string[] asEntries = string.IsNullOrEmpty(sColumnsInfo) ? new string[0] : sColumnsInfo.Split(',');
            asNames = new string[asEntries.Length];
            abVisible = new bool[asEntries.Length];
            for (int i = 0; i < asEntries.Length; i++)
            {
                string sFlag = asEntries[i];
                int iColon = sFlag.LastIndexOf(':');
                if (iColon >= 0)
                {
                    asNames[i] = sFlag.Substring(0, iColon);
                    sFlag = sFlag.Substring(iColon + 1);
                }
                abVisible[i] = !string.Equals(sFlag.Trim(), "false", StringComparison.OrdinalIgnoreCase);
            }
        }

        private void MoveSelected(int iStep)
        {
            int i = clbColumns.SelectedIndex;
            if (i < 0 || i + iStep < 0 || i + iStep >= clbColumns.Items.Count)
            {
                return;
            }
            object oItem = clbColumns.Items[i];
            bool bChecked = clbColumns.GetItemChecked(i);
            clbColumns.Items.RemoveAt(i);
            clbColumns.Items.Insert(i + iStep, oItem);
            clbColumns.SetItemChecked(i + iStep, bChecked);
            clbColumns.SelectedIndex = i + iStep;
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            for (int i = 0; i < clbColumns.Items.Count; i++)
            {
                _asNames[i] = (clbColumns.Items[i] as ColumnEntry).sName;
                _abVisible[i] = clbColumns.GetItemChecked(i);
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblHint = new Label();
            clbColumns = new CheckedListBox();
            btnUp = new Button();
            btnDown = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblHint.Location = new Point(12, 9);
            lblHint.Size = new Size(296, 30);
            lblHint.Text = "Check the columns to show and put them in order.";

            clbColumns.Location = new Point(12, 42);
            clbColumns.Size = new Size(210, 130);
            clbColumns.CheckOnClick = true;
            clbColumns.IntegralHeight = false;
            clbColumns.Name = "clbColumns";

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

            btnOK.Location = new Point(152, 184);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.Click += new EventHandler(OnOKClick);

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(233, 184);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(320, 219);
            Controls.Add(lblHint);
            Controls.Add(clbColumns);
            Controls.Add(btnUp);
            Controls.Add(btnDown);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmColumnEditor";
            Text = "Search result columns";
            ResumeLayout(false);
        }

        private sealed class ColumnEntry
        {
            public string sName;
            public int iPosition;

            public ColumnEntry(string Name, int Position)
            {
                sName = Name;
                iPosition = Position;
            }

            public override string ToString()
            {
                return string.IsNullOrEmpty(sName) ? "Column " + (iPosition + 1) : sName;
            }
        }
    }
}
