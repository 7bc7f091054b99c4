using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Exception = System.Exception;

namespace ixvoTra.Common.Outlook
{
    #region frmDropMenu

    /// <summary>
    /// Всплывающее меню шаблонов для окна перетаскивания.
    /// </summary>
    public class frmDropMenu : Form
    {
        private frmDropBox _parent;

        private DropTemplateList _dtcTemplates;

        private bool _bFadering = false;
        private bool _bWantingStop = false;
        
        public static string sSuggestingAddress;

        /// <summary>
        /// Только состояние над окном
        /// </summary>
        public bool bOverState = false;

        private IContainer components;
        private System.Windows.Forms.Timer tmrProximity;
        private ListBox lbxTemplates;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="Parent">Окно-владелец.</param>
        public frmDropMenu(frmDropBox Parent)
        {
            InitializeComponent();

            // Инициализируем переменные
            this.Height = 0;
            _parent = Parent;
            Opacity = 0.5;

            Refresh();
            this.tmrProximity.Enabled = true;
        }
        
        void Refresh()
        {
            try
            {
                // Заполнение 
                _dtcTemplates = Configuration.LocalInstance.dtcDropTemplates;

                FillControls();

                // Вычисляем предпочтительные размеры
                // - проверяем не выходит ли высота за рамки экрана
                if (Bottom > SystemInformation.PrimaryMonitorSize.Height)
                    Height = Height - (Bottom - SystemInformation.PrimaryMonitorSize.Height);

                // - вычисляем ширину
                int iMaxWidth;

                Graphics gph = Graphics.FromHwnd(this.lbxTemplates.Handle);

                iMaxWidth = (int)gph.MeasureString(ResourceStrings.ResolveString(-1413865734), this.lbxTemplates.Font).Width
                             + 6;
                
                int i;
                DropTemplate dtTemplate;

                for (i = 1; i < lbxTemplates.Items.Count; i++)
                {
                    dtTemplate = lbxTemplates.Items[i] as DropTemplate;

                    if (gph.MeasureString(dtTemplate + string.Empty, this.lbxTemplates.Font).Width + 6 > iMaxWidth)
                        iMaxWidth = (int)gph.MeasureString(dtTemplate + string.Empty, this.lbxTemplates.Font).Width
                                    + 6;
                }
                gph.Dispose();

                // - установка размера формы согласно предпочтительному размеру
                this.Width = iMaxWidth;
                this.Height = lbxTemplates.ItemHeight * lbxTemplates.Items.Count;
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        public void Place(Point ptOrigin)
        {
            this.Refresh();

            bool blRight;
            bool blBottom;

            blRight = SystemInformation.PrimaryMonitorSize.Width
                      < ptOrigin.X + this.Width;

            blBottom = SystemInformation.PrimaryMonitorSize.Height
                       < ptOrigin.Y + this.Height;

            this.Left = blRight ? SystemInformation.PrimaryMonitorSize.Width - this.Width
                         : ptOrigin.X - this.Width / 2;
            this.Top = blBottom ? SystemInformation.PrimaryMonitorSize.Height - this.Height
                        : ptOrigin.Y - lbxTemplates.ItemHeight / 2;

            if (this.Left < 0)
                this.Left = 0;

            if (this.Top < 0)
                this.Top = 0;

            if (this.Left > 0)
            {
                if (this.Right > SystemInformation.PrimaryMonitorSize.Width)
                {
                    if (this.Width < SystemInformation.PrimaryMonitorSize.Width)
                        this.Left = SystemInformation.PrimaryMonitorSize.Width - this.Width;
                }
            }

            if (this.Top > 0)
            {
                if (this.Bottom > SystemInformation.PrimaryMonitorSize.Height)
                {
                    if (this.Height < SystemInformation.PrimaryMonitorSize.Height)
                        this.Top = SystemInformation.PrimaryMonitorSize.Height - this.Height;
                }
            }
        }

        private void FillControls()
        {
            _dtcTemplates.Sort(new DropTemplatesSuggestionSorter(sSuggestingAddress));
            
            lbxTemplates.Items.Clear();

            this.lbxTemplates.Items.Add(ResourceStrings.ResolveString(-1413865734));

            for (int i = 0; i < _dtcTemplates.Count && i < 15; i++)
            {
                this.lbxTemplates.Items.Add(_dtcTemplates[i].Clone());
            }
        }

        private void lbxTemplates_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics gph = e.Graphics;

            try
            {
                if (e.Index < 0 || e.Index >= this.lbxTemplates.Items.Count)
                    return;

                bool blIsSelected = (e.State & DrawItemState.Selected) > 0;

                if (e.Index == 0)
                {
                    gph.FillRectangle(blIsSelected ? SystemBrushes.Highlight : SystemBrushes.ControlDark, e.Bounds);

                    SizeF szText = gph.MeasureString(lbxTemplates.Items[e.Index] + string.Empty,
                                                     this.lbxTemplates.Font);

                    gph.DrawString(lbxTemplates.Items[e.Index] + string.Empty,
                            this.lbxTemplates.Font,
                            blIsSelected ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
                            new PointF(e.Bounds.Width / 2
                                       - szText.Width / 2,
                                       e.Bounds.Y + e.Bounds.Height / 2
                                       - this.lbxTemplates.Font.Height / 2));
                }
                else
                {
                    gph.FillRectangle(blIsSelected? SystemBrushes.Highlight : SystemBrushes.Control, e.Bounds);

                    DropTemplate dtTemplate;
                    dtTemplate = ((DropTemplate)lbxTemplates.Items[e.Index]).Clone() as DropTemplate;

                    gph.DrawString(dtTemplate + string.Empty,
                             this.lbxTemplates.Font,
                            blIsSelected ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
                             new PointF(2,
                                 e.Bounds.Y + e.Bounds.Height / 2
                                 - this.lbxTemplates.Font.Height / 2));
                }

                if (!blIsSelected)
                    gph.DrawLine(SystemPens.ButtonShadow, new Point(0, e.Bounds.Y + e.Bounds.Height - 1),
                                 new Point(e.Bounds.Width - 1, e.Bounds.Y + e.Bounds.Height - 1));
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void this_Shown(object sender, EventArgs e)
        {
            Opacity = 0.5;
            bOverState = true;
        }

        protected void FadeIn()
        {
            try
            {
                bool bRe = false;

                if (_bFadering)
                {
                    bRe = true;
                    _bWantingStop = true;
                }

                _bFadering = true;

                while (this.Opacity < 1)
                {

                    if (_bWantingStop)
                    {
                        if (!bRe)
                        {
                            _bWantingStop = false;
                            break;
                        }
                    }

                    Opacity += 0.04;

                    System.Threading.Thread.Sleep(5);

                    Application.DoEvents();
                    this.Update();
                }

                _bFadering = false;
                _bWantingStop = false;
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        protected void FadeOut()
        {
            try
            {
                bool bRe = false;

                if (_bFadering)
                {
                    bRe = true;
                    _bWantingStop = true;
                }

                _bFadering = true;

                while (this.Opacity > 0.5)
                {

                    if (_bWantingStop)
                    {
                        if (!bRe)
                        {
                            _bWantingStop = false;
                            break;
                        }
                    }

                    Opacity -= 0.04;

                    System.Threading.Thread.Sleep(5);

                    Application.DoEvents();
                    this.Update();
                }

                _bFadering = false;
                _bWantingStop = false;
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void this_MouseEnter(object sender, EventArgs e)
        {
        }

        private void this_MouseLeave(object sender, EventArgs e)
        {
            if (Configuration.LocalInstance.bFastDrop)
                bOverState = false;
        }

        private void tmrProximity_Tick(object sender, EventArgs e)
        {
            try
            {
                Point phPoint = new Point(0, 0);
                WinApi.WinApiProvider.GetCursorPos(ref phPoint);

                bool bIn = (phPoint.X > this.Bounds.Left)
                           && (phPoint.X < this.Bounds.Right)
                           && (phPoint.Y > this.Bounds.Top)
                           && (phPoint.Y < this.Bounds.Bottom);

                if (!bIn)
                {
                    if (this.Opacity == 1)
                        FadeOut();

                    if (Configuration.LocalInstance.bFastDrop)
                        this.Hide();
                }
                else if (this.Opacity < 1)
                {
                    FadeIn();
                }
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void lbxTemplates_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                int iItemIndex = this.lbxTemplates.IndexFromPoint(new Point(e.X - this.Left, e.Y - this.Top));

                if (!(iItemIndex < 0 || iItemIndex >= this.lbxTemplates.Items.Count))
                {
                    e.Effect = DragDropEffects.Copy;

                    frmDropBox.SelectionWorkaround(e);
                }
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void lbxTemplates_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                Point phPoint = new Point(0, 0);
                WinApi.WinApiProvider.GetCursorPos(ref phPoint);
                phPoint.X -= this.Left;
                phPoint.Y -= this.Top;

                lbxTemplates.SelectedIndex = lbxTemplates.IndexFromPoint(phPoint);
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void this_MouseHover(object sender, EventArgs e)
        {
            try
            {
                Point phPoint = new Point(0, 0);
                WinApi.WinApiProvider.GetCursorPos(ref phPoint);
                phPoint.X -= this.Left;
                phPoint.Y -= this.Top;


                lbxTemplates.SelectedIndex = lbxTemplates.IndexFromPoint(phPoint);
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void lbxTemplates_MouseMove(object sender, MouseEventArgs e)
        {
            lbxTemplates.SelectedIndex = lbxTemplates.IndexFromPoint(e.X, e.Y);
        }

        private void BlankEndDrag(object sender, DragEventArgs e)
        {
            try
            {
                if (Configuration.LocalInstance.bFastDrop)
                    this.TryFilingMessage();
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void BlankEndDrag(object sender, MouseEventArgs e)
        {
            try
            {
                if (!(Configuration.LocalInstance.bFastDrop))
                    this.TryFilingMessage();
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }
        
        private void TryFilingMessage()
        {
            Point ptCursorPos = new Point(0,0);

            try
            {
                WinApi.WinApiProvider.GetCursorPos(ref ptCursorPos);

                ptCursorPos.X -= this.Left;
                ptCursorPos.Y -= this.Top;

                int iFilingIndex = lbxTemplates.IndexFromPoint(ptCursorPos) - 1;

                if (iFilingIndex >= 0)
                {
                    this._parent.FileDropped(iFilingIndex);
                }
                else
                {
                    frmDropTemplates frmEdit = new frmDropTemplates(DropTemplatesFormMode.Filing
                                                                , null);
                    DialogResult drRes = frmEdit.ShowDialog(this._parent);

                    Configuration.LocalInstance.dtcDropTemplates = frmEdit.dtcEditing.Clone() as DropTemplateList;

                    Configuration.LocalInstance.Save();

                    if (drRes == DialogResult.OK)
                        if (frmEdit.SelectedTemplate != null)
                            this._parent.FileDropped(_dtcTemplates.IndexOf(frmEdit.SelectedTemplate));
                    frmEdit.Dispose();
                }

                bOverState = false;

                this.Hide();
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        private void this_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Refresh();
                bOverState = true;
                this.Focus();
            }
        }

        private void this_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbxTemplates = new System.Windows.Forms.ListBox();
            this.tmrProximity = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lbxTemplates
            // 
            this.lbxTemplates.AllowDrop = true;
            this.lbxTemplates.BackColor = System.Drawing.SystemColors.Control;
            this.lbxTemplates.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbxTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbxTemplates.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbxTemplates.FormattingEnabled = true;
            this.lbxTemplates.IntegralHeight = false;
            this.lbxTemplates.ItemHeight = 24;
            this.lbxTemplates.Location = new System.Drawing.Point(0, 0);
            this.lbxTemplates.Name = ResourceStrings.ResolveString(-1413865751);
            this.lbxTemplates.Size = new System.Drawing.Size(280, 400);
            this.lbxTemplates.TabIndex = 0;
            this.lbxTemplates.MouseHover += new System.EventHandler(this.this_MouseHover);
            this.lbxTemplates.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbxTemplates_DrawItem);
            this.lbxTemplates.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BlankEndDrag);
            this.lbxTemplates.DragOver += new System.Windows.Forms.DragEventHandler(this.lbxTemplates_DragOver);
            this.lbxTemplates.DragDrop += new System.Windows.Forms.DragEventHandler(this.BlankEndDrag);
            this.lbxTemplates.MouseEnter += new System.EventHandler(this.this_MouseEnter);
            this.lbxTemplates.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbxTemplates_MouseMove);
            this.lbxTemplates.DragEnter += new System.Windows.Forms.DragEventHandler(this.lbxTemplates_DragEnter);
            this.lbxTemplates.MouseLeave += new System.EventHandler(this.this_MouseLeave);
            this.lbxTemplates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.this_KeyDown);
            // 
            // tmrProximity
            // 
            this.tmrProximity.Tick += new System.EventHandler(this.tmrProximity_Tick);
            // 
            // frmDropMenu
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 400);
            this.ControlBox = false;
            this.Controls.Add(this.lbxTemplates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.ResolveString(-1413869288);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.this_Shown);
            this.VisibleChanged += new System.EventHandler(this.this_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.this_KeyDown);
            this.ResumeLayout(false);
        }
    }
	#endregion
}
