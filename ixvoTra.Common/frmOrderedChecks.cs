/*
 * Builds a fixed-size dialog whose list height comes from the derived class, with Up, Down, OK and
 * Cancel laid out around the list. The constructor creates the controls before the derived
 * constructor runs, so a derived class fills clbItems and then calls SelectFirst. OK only calls
 * the abstract OnOKClick, which must set DialogResult to close the dialog; Cancel closes through
 * its own DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixvoTra.Common
{
    /// <summary>
    /// The dialog frmColumnEditor and frmTemplate share: a checked list whose entries are put in
    /// order with Up and Down, and OK / Cancel. OK runs the derived dialog's OnOKClick.
    /// </summary>
    public abstract class frmOrderedChecks : Form
    {
        protected Label lblHint;
        protected CheckedListBox clbItems;
        private Button btnUp;
        private Button btnDown;
        private Button btnOK;
        private Button btnCancel;

        protected frmOrderedChecks(string sName, string sText, string sHint, int iListHeight)
        {
            InitializeComponent(sName, sText, sHint, iListHeight);
        }

        protected abstract void OnOKClick(object sender, EventArgs e);

        protected void SelectFirst()
        {
            if (clbItems.Items.Count > 0)
            {
                clbItems.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// An entry moves by removal and reinsertion, so its check state is read first and put back
        /// at the new index. Nothing happens with no selection or when the move would leave the
        /// list, such as Up on index 0.
        /// </summary>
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

        /// <summary>
        /// The buttons sit 12 px below the list. For example, a height of 110 puts them at top 164
        /// and makes the client area 199 high.
        /// </summary>
        private void InitializeComponent(string sName, string sText, string sHint, int iListHeight)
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
            lblHint.Text = sHint;

            clbItems.Location = new Point(12, 42);
            clbItems.Size = new Size(210, iListHeight);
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

            int iButtonsTop = 42 + iListHeight + 12;
            btnOK.Location = new Point(152, iButtonsTop);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.Click += new EventHandler(OnOKClick);

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(233, iButtonsTop);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(320, iButtonsTop + 35);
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
            Name = sName;
            Text = sText;
            ResumeLayout(false);
        }
    }
}
