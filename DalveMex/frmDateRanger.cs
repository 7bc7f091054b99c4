/*
 * Every change to a checkbox or calendar recomputes whether OK is enabled, from the two checkboxes
 * and the two selected dates. OK starts disabled, so the user must change a date or checkbox
 * before confirming. OK and Cancel set DialogResult and close the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalveMex
{
    /// <summary>
    /// Date range dialog where either end may be open, but not both. The caller reads the public
    /// calendars and checkboxes.
    /// </summary>
    public class frmDateRanger : Form
    {
        private IContainer components;
        private Button btnCancel;
        private Panel pnlButtonSeparator;
        private Button btnOk;
        private Panel pnlDateButtons;
        private Panel pnlTo;
        private Label lblTo;
        public MonthCalendar calTo;
        public CheckBox cbToInfinite;
        private Panel pnlFrom;
        private Label lblFrom;
        public MonthCalendar calFrom;
        public CheckBox cbFromInfinite;

        public frmDateRanger()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With both ends open OK is disabled. With one end open any date at the other end is
        /// accepted; otherwise To must not precede From.
        /// </summary>
        private void cbFromInfinite_CheckedChanged(object sender, EventArgs e)
        {
            calFrom.Enabled = !cbFromInfinite.Checked;

            // Example: with From on the 5th, To on the 1st and neither box checked, OK is
            // disabled; checking From Infinite enables it.
            if (cbFromInfinite.Checked && cbToInfinite.Checked)
                btnOk.Enabled = false;
            else if (cbFromInfinite.Checked)
                btnOk.Enabled = true;
            else
                btnOk.Enabled = cbToInfinite.Checked || calTo.SelectionStart >= calFrom.SelectionStart;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// MaxSelectionCount is 1 on both calendars, so each SelectionStart is the single chosen
        /// day that the handlers compare.
        /// </summary>
        private void InitializeComponent()
        {
            btnCancel = new Button();
            pnlButtonSeparator = new Panel();
            btnOk = new Button();
            pnlDateButtons = new Panel();
            pnlTo = new Panel();
            lblTo = new Label();
            calTo = new MonthCalendar();
            cbToInfinite = new CheckBox();
            pnlFrom = new Panel();
            lblFrom = new Label();
            calFrom = new MonthCalendar();
            cbFromInfinite = new CheckBox();
            pnlDateButtons.SuspendLayout();
            pnlTo.SuspendLayout();
            pnlFrom.SuspendLayout();
            SuspendLayout();

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Right;
            btnCancel.FlatStyle = FlatStyle.Popup;
            btnCancel.Location = new Point(274, 0);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(72, 26);
            btnCancel.TabIndex = 10;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += (s,e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };

            pnlButtonSeparator.Dock = DockStyle.Right;
            pnlButtonSeparator.Location = new Point(266, 0);
            pnlButtonSeparator.Name = "pnlButtonSeparator";
            pnlButtonSeparator.Size = new Size(8, 26);
            pnlButtonSeparator.TabIndex = 12;

            btnOk.Dock = DockStyle.Right;
            btnOk.Enabled = false;
            btnOk.FlatStyle = FlatStyle.Popup;
            btnOk.Location = new Point(194, 0);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(72, 26);
            btnOk.TabIndex = 11;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += (s,e) =>
            {
                DialogResult = DialogResult.OK;
                Close();
            };

            pnlDateButtons.AutoSize = true;
            pnlDateButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pnlDateButtons.Controls.Add(btnOk);
            pnlDateButtons.Controls.Add(pnlButtonSeparator);
            pnlDateButtons.Controls.Add(btnCancel);
            pnlDateButtons.Dock = DockStyle.Bottom;
            pnlDateButtons.Location = new Point(0, 217);
            pnlDateButtons.MinimumSize = new Size(0, 34);
            pnlDateButtons.Name = "pnlDateButtons";
            pnlDateButtons.Padding = new Padding(0, 0, 8, 8);
            pnlDateButtons.Size = new Size(354, 34);
            pnlDateButtons.TabIndex = 14;

            pnlTo.AutoSize = true;
            pnlTo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pnlTo.Controls.Add(lblTo);
            pnlTo.Controls.Add(calTo);
            pnlTo.Controls.Add(cbToInfinite);
            pnlTo.Dock = DockStyle.Left;
            pnlTo.Location = new Point(181, 0);
            pnlTo.MinimumSize = new Size(0, 210);
            pnlTo.Name = "pnlTo";
            pnlTo.Size = new Size(173, 217);
            pnlTo.TabIndex = 22;

            lblTo.AutoSize = true;
            lblTo.Location = new Point(0, 8);
            lblTo.Name = "lblTo";
            lblTo.Size = new Size(20, 13);
            lblTo.TabIndex = 18;
            lblTo.Text = "To";

            calTo.Location = new Point(0, 24);
            calTo.MaxSelectionCount = 1;
            calTo.Name = "calTo";
            calTo.TabIndex = 16;
            calTo.DateChanged += (s,e) =>
            {
                btnOk.Enabled = cbFromInfinite.Checked || cbToInfinite.Checked || calTo.SelectionStart >= calFrom.SelectionStart;

                if (cbFromInfinite.Checked && cbToInfinite.Checked)
                    btnOk.Enabled = false;
            };

            cbToInfinite.AutoSize = true;
            cbToInfinite.Location = new Point(0, 192);
            cbToInfinite.Name = "cbToInfinite";
            cbToInfinite.Size = new Size(57, 17);
            cbToInfinite.TabIndex = 19;
            cbToInfinite.Text = "Infinite";
            cbToInfinite.UseVisualStyleBackColor = true;
            cbToInfinite.CheckedChanged += (s,e) =>
            {
                calTo.Enabled = !cbToInfinite.Checked;

                if (cbFromInfinite.Checked && cbToInfinite.Checked)
                    btnOk.Enabled = false;
                else
                {
                    if (cbToInfinite.Checked)
                        btnOk.Enabled = true;
                    else
                        btnOk.Enabled = cbFromInfinite.Checked || calTo.SelectionStart >= calFrom.SelectionStart;
                }
            };

            pnlFrom.AutoSize = true;
            pnlFrom.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pnlFrom.Controls.Add(lblFrom);
            pnlFrom.Controls.Add(calFrom);
            pnlFrom.Controls.Add(cbFromInfinite);
            pnlFrom.Dock = DockStyle.Left;
            pnlFrom.Location = new Point(0, 0);
            pnlFrom.MinimumSize = new Size(0, 210);
            pnlFrom.Name = "pnlFrom";
            pnlFrom.Size = new Size(181, 217);
            pnlFrom.TabIndex = 23;

            lblFrom.AutoSize = true;
            lblFrom.Location = new Point(5, 5);
            lblFrom.Name = "lblFrom";
            lblFrom.Size = new Size(30, 13);
            lblFrom.TabIndex = 17;
            lblFrom.Text = "From";

            calFrom.Location = new Point(8, 24);
            calFrom.MaxSelectionCount = 1;
            calFrom.Name = "calFrom";
            calFrom.TabIndex = 15;
            calFrom.DateChanged += (s,e) =>
            {
                btnOk.Enabled = cbFromInfinite.Checked || cbToInfinite.Checked || calTo.SelectionStart >= calFrom.SelectionStart;

                if (cbFromInfinite.Checked && cbToInfinite.Checked)
                    btnOk.Enabled = false;
            };

            cbFromInfinite.AutoSize = true;
            cbFromInfinite.Location = new Point(8, 192);
            cbFromInfinite.Name = "cbFromInfinite";
            cbFromInfinite.Size = new Size(57, 17);
            cbFromInfinite.TabIndex = 20;
            cbFromInfinite.Text = "Infinite";
            cbFromInfinite.UseVisualStyleBackColor = true;
            cbFromInfinite.CheckedChanged += cbFromInfinite_CheckedChanged;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(354, 251);
            Controls.Add(pnlTo);
            Controls.Add(pnlFrom);
            Controls.Add(pnlDateButtons);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MinimumSize = new Size(100, 275);
            Name = "frmDateRanger";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Date Ranger";
            pnlDateButtons.ResumeLayout(false);
            pnlTo.ResumeLayout(false);
            pnlTo.PerformLayout();
            pnlFrom.ResumeLayout(false);
            pnlFrom.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
