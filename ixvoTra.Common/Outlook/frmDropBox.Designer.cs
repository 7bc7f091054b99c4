using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Представляет окно для драг н дроп писем.
    /// </summary>
    public class frmDropBox : Form
    {
        private double dOpacity = 0.5;
        private bool _bDragging;
        private bool _bHinder;
        private bool _bClean=false;
        private bool _bWantingStop = false;
        private bool _bFadering;
        private bool _bOverState;
        private Point _poInitial;
        private frmDropMenu _dropMenu;

        private IContainer components;
        private Button btnTemplates;
        private Button btnEdit;
        private Panel pbxIxvoTra;
        private System.Windows.Forms.Timer tmrDragMonitor;
        private ToolTip ttpHints;
                
        /// <summary>
        /// Конструктор без параматеров.
        /// </summary>
        public frmDropBox()
        {
            InitializeComponent();
        }

        private void frmDropBox_Load(object sender, EventArgs e)
        {
            _bClean = true;
            
            this.Opacity = dOpacity;
            
            this.btnEdit.Enabled =
                !Configuration.LocalInstance._bShowDropPanel.bForced;
            
            this._dropMenu = new frmDropMenu(this);
            Location = new Point(Configuration.LocalInstance.iDropFormLeft, Configuration.LocalInstance.iDropFormTop);
            
            this.tmrDragMonitor.Enabled = true;

            _bClean = false;
        }

        private void frmDropBox_Shown(object sender, EventArgs e)
        {
            TrySnap();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();

            Configuration.LocalInstance.bShowDropPanel = false;
            Configuration.LocalInstance.Save();
        }

        private void frmDropBox_MouseDown(object sender, MouseEventArgs e)
        {
            _bDragging = true;
            _poInitial = e.Location;
        }

        private void frmDropBox_MouseUp(object sender, MouseEventArgs e)
        {
            _bDragging = false;
            
            TrySnap();
            
            Configuration.LocalInstance.iDropFormLeft = this.Left;
            Configuration.LocalInstance.iDropFormTop = this.Top;
            Configuration.LocalInstance.Save();
        }
        
        private void frmDropBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_bClean)
                return;
            
            if (this._bHinder)
            {
                this._bHinder = false;
                return;
            }
            
            if (_bDragging)
            {
                int iX;
                int iY;
                
                iX = e.X - this._poInitial.X;
                iY = e.Y - this._poInitial.Y;
                
                this.Left += iX;
                this.Top += iY;
                
                this._bHinder = true;
            }
        }

        private void frmDropBox_DragEnter(object sender, DragEventArgs e)
        {
            Point ptCursor = new Point();
            try
            {
                if ((IsMailItem(e.Data)
                    && OutlookUtility.Application.ActiveExplorer().Selection.Count > 0)
                    && GetHasMailMessageForDrop()
                    && !(_dropMenu.Visible))
                {
                    if (!(Configuration.LocalInstance.bFastDrop))
                    {
                        e.Effect = DragDropEffects.Copy;
                        SelectionWorkaround(e);
                    }
                    else
                    {
                        WinApi.WinApiProvider.GetCursorPos(ref ptCursor);
                        
                        Selection selSelection = OutlookUtility.Application.ActiveExplorer().Selection;
                        frmDropMenu.sSuggestingAddress = selSelection.Count > 0
                                                       ? OutlookUtility.SuggestAddress(selSelection[1] as MailItem)
                                                       : string.Empty;
                    
                        _dropMenu.Place(ptCursor);
                        _dropMenu.Show();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SelectionWorkaround(DragEventArgs e)
        {
            object obRes = e.Data.GetData("RenPrivateSourceFolder");
        }

        private void frmDropBox_DragLeave(object sender, EventArgs e)
        {
        }
        
        private void pbxIxvoTra_DragDrop(object sender, DragEventArgs e)
        {
            Point ptCursor = new Point();
            try
            {
                if (IsMailItem(e.Data))
                {
                    if (!(Configuration.LocalInstance.bFastDrop))
                    {
                        if (OutlookUtility.Application.ActiveExplorer().Selection.Count > 0)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                
                    WinApi.WinApiProvider.GetCursorPos(ref ptCursor);
                    Selection selSelection = OutlookUtility.Application.ActiveExplorer().Selection;
                    frmDropMenu.sSuggestingAddress = selSelection.Count > 0
                                                   ? OutlookUtility.SuggestAddress(selSelection[1] as MailItem)
                                                   : string.Empty;
                
                    _dropMenu.Place(ptCursor);
                    _dropMenu.Show();
                }
            }
            catch (Exception exp)
            {
                ProcessException.DoProcess(exp);
            }
        }

        public static bool IsMailItem(IDataObject data)
        {
            if (data.GetDataPresent("FileName")
                && data.GetDataPresent("RenPrivateSourceFolder")
                && data.GetDataPresent(DataFormats.Text))
            {
                object obData = data.GetData(DataFormats.Text);
                if (obData is string)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch((string)obData, ResourceStrings.ResolveString(-1413866364))
                        || System.Text.RegularExpressions.Regex.IsMatch((string)obData, ResourceStrings.ResolveString(-1413866332)))
                    {
                        if (!IsAppointmentItem(data))
                        {
                            return true;
                        }
                    }
                }
            }
            
            return false;
        }

        public static bool IsAppointmentItem(IDataObject data)
        {
            if (data.GetDataPresent("Extended-RenPrivateItem"))
                return true;
            
            if (data.GetDataPresent("FileName")
                && data.GetDataPresent("RenPrivateSourceFolder")
                && data.GetDataPresent(DataFormats.Text))
            {
                object obData = data.GetData(DataFormats.Text);
                if (obData is string)
                {
                    if (Regex.IsMatch((string)obData, ResourceStrings.ResolveString(-1413865703))
                        || Regex.IsMatch((string)obData, ResourceStrings.ResolveString(-1413865675)))
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }
        
        private bool GetHasMailMessageForDrop()
        {
            bool ret = true;

            foreach (object item in OutlookUtility.Application.ActiveExplorer().Selection)
                ret = ret && item is MailItem;

            return ret;
        }

        public static void IncreaseRating(DropTemplate Template, string sSuggestingAddress)
        {
            try
            {
                Tracer.LogInfo("Начинаем обработку сохранения" + sSuggestingAddress + " hz" + Template + " рейтинга");
                foreach(DropTemplate t in Configuration.LocalInstance.dtcDropTemplates)
                {
                    if (t.Equals(Template))
                    {
                        if (t.slSuggestion == null)
                            t.slSuggestion = new SuggestionList();

                        if (!t.slSuggestion.Contains(sSuggestingAddress))
                            t.slSuggestion.Add(new SuggestingRating(sSuggestingAddress,0,DateTime.Now));

                        t.slSuggestion.Get(sSuggestingAddress).dtLastFiled = DateTime.Now;
                        t.slSuggestion.Get(sSuggestingAddress).iRating++;
                        Configuration.LocalInstance.Save();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        public void FileDropped(int iTemplateIndex)
        {
            if (iTemplateIndex < 0 || iTemplateIndex >= Configuration.LocalInstance.dtcDropTemplates.Count)
                return;

            Selection selActive = OutlookUtility.Application.ActiveExplorer().Selection;

            if (selActive.Count > 0)
            {
                DropTemplate dtTemplate = Configuration.LocalInstance.dtcDropTemplates[iTemplateIndex];
                if (!PermissionsChecker.CheckDirectory(dtTemplate.sLocation))
                {
                    Tracer.LogInfo("Путь недоступен. " + dtTemplate.sLocation + " Пользователь " + System.Environment.UserName + ResourceStrings.ResolveString(-1413865500));
                    Configuration.LocalInstance.Locations.SetNotAvailable(dtTemplate.sLocation);
                    OutlookUtility.ShowLocationInnaccessibleMessage(dtTemplate.sLocation, this);
                    return;
                }

                List<MailItem> lstMail = new List<MailItem>();
                string sAddress = selActive.Count > 0 ? OutlookUtility.SuggestAddress(selActive[1] as MailItem) : string.Empty;
                int iCount = selActive.Count;
                for (int i = 0; i < iCount; i++)
                {
                    object obItem = selActive[i + 1];
                    if (obItem is MailItem)
                    {
                        MailItem miItem =(MailItem)obItem;

                        lstMail.Add(miItem);
                    }
                }
                
                IncreaseRating(dtTemplate, sAddress);

                Thread thFilingThread = new Thread(
                        new ThreadStart(
                            delegate
                            {
                                
                                OutlookUtility.StartMessagesFiling(lstMail, dtTemplate.sLocation, dtTemplate.sUserReference, false,
                                                            false, false, false, false, null);
                               
                            }
                        )
                    );
                thFilingThread.Start();
            }
        }

        private void frmDropBox_DragOver(object sender, DragEventArgs e)
        {
            Point ptCursor = new Point();

            if (_dropMenu.Visible)
            {
                WinApi.WinApiProvider.GetCursorPos(ref ptCursor);
                _dropMenu.Place(ptCursor);
            }
        }

        private bool IsNear(int iFirst, int iSecond)
        {
            int d = iFirst - iSecond;
            int d2 = iSecond - iFirst;

            return d > 0 && d <= 40 || d2 > 0 && d2 <= 20;
        }

        protected void TrySnap()
        {
            if (_bClean)
                return;
            
            Screen sScreen = Screen.FromPoint(Location);

            if (IsNear(Left, sScreen.WorkingArea.Left))
                this.Left = sScreen.WorkingArea.Left;

            if (IsNear(Top, sScreen.WorkingArea.Top))
                this.Top = sScreen.WorkingArea.Top;

            if (IsNear(sScreen.WorkingArea.Right, Right))
                this.Left = sScreen.WorkingArea.Right - Width;

            if (IsNear(sScreen.WorkingArea.Bottom, Bottom))
                this.Top = sScreen.WorkingArea.Bottom - Height;
        }

        private void TrySettings(object sender, EventArgs e)
        {
            frmDropTemplates frmEdit = new frmDropTemplates(DropTemplatesFormMode.Edit
                                                        ,null);
            frmEdit.ShowDialog(this);
            Configuration.LocalInstance.dtcDropTemplates = frmEdit.dtcEditing.Clone() as DropTemplateList;
            frmEdit.Dispose();

            Configuration.LocalInstance.Save();
        }

        protected void FadeOut()
        {
            bool bRe = false;

            if (_bFadering)
            {
                bRe = true;
                _bWantingStop = true;
            }

            _bFadering = true;

            while (this.Opacity > dOpacity)
            {
                if (_bWantingStop)
                {
                    if (!bRe)
                    {
                        _bWantingStop = false;
                        break;
                    }
                }

                this.Opacity -= 0.02;

                Thread.Sleep(5);

                System.Windows.Forms.Application.DoEvents();
            }

            _bFadering = false;
        }

        protected void FadeIn()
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

                this.Opacity += 0.02;

                Thread.Sleep(5);

                System.Windows.Forms.Application.DoEvents();
            }

            _bFadering = false;
        }

        void tmrDragMonitor_Tick(object sender, EventArgs e)
        {
            Point ptCursor = new Point();
            WinApi.WinApiProvider.GetCursorPos(ref ptCursor);


            bool bIn = (ptCursor.X > this.Bounds.Left)
                       && (ptCursor.X < this.Bounds.Right)
                       && (ptCursor.Y > this.Bounds.Top)
                       && (ptCursor.Y < this.Bounds.Bottom);

            if (!bIn || this._dropMenu.Visible)
            {
                if ((this._bOverState == true)
                    && (Configuration.LocalInstance.bFastDrop))
                {
                    this._bOverState = false;

                    this.FadeOut();
                }
            }
            else
            {
                if ((this._bOverState == false)
                    && (Configuration.LocalInstance.bFastDrop))
                {
                    this._bOverState = true;

                    this.FadeIn();
                }
            }
        }

        private void frmDropBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.tmrDragMonitor.Enabled = false;
        }

        private void frmDropBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (this._dropMenu.Visible)
                this._dropMenu.Hide();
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
            this.btnTemplates = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.pbxIxvoTra = new System.Windows.Forms.Panel();
            this.tmrDragMonitor = new System.Windows.Forms.Timer(this.components);
            this.ttpHints = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnTemplates
            // 
            this.btnTemplates.FlatAppearance.BorderColor = System.Drawing.Color.PaleGoldenrod;
            this.btnTemplates.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnTemplates.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTemplates.Image = global::ixvoTra.Common.Properties.Resources.Templates_x16;
            this.btnTemplates.Location = new System.Drawing.Point(65, 32);
            this.btnTemplates.Name = ResourceStrings.ResolveString(-1413865931);
            this.btnTemplates.Size = new System.Drawing.Size(21, 23);
            this.btnTemplates.TabIndex = 3;
            this.ttpHints.SetToolTip(this.btnTemplates, ResourceStrings.ResolveString(-1413865946));
            this.btnTemplates.UseVisualStyleBackColor = true;
            this.btnTemplates.Click += new System.EventHandler(this.TrySettings);
            // 
            // btnEdit
            // 
            this.btnEdit.FlatAppearance.BorderColor = System.Drawing.Color.PaleGoldenrod;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnEdit.Font = new System.Drawing.Font(ResourceStrings.ResolveString(-1413865915), 8.25F);
            this.btnEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnEdit.Image = global::ixvoTra.Common.Properties.Resources.Delete_x16;
            this.btnEdit.Location = new System.Drawing.Point(65, 5);
            this.btnEdit.Name = ResourceStrings.ResolveString(-1413865874);
            this.btnEdit.Size = new System.Drawing.Size(21, 21);
            this.btnEdit.TabIndex = 3;
            this.ttpHints.SetToolTip(this.btnEdit, ResourceStrings.ResolveString(-1413865832));
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pbxIxvoTra
            // 
            this.pbxIxvoTra.AllowDrop = true;
            this.pbxIxvoTra.BackgroundImage = global::ixvoTra.Common.Properties.Resources.ixvoTra_x64;
            this.pbxIxvoTra.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbxIxvoTra.Location = new System.Drawing.Point(6, 5);
            this.pbxIxvoTra.Name = ResourceStrings.ResolveString(-1413865851);
            this.pbxIxvoTra.Size = new System.Drawing.Size(53, 50);
            this.pbxIxvoTra.TabIndex = 5;
            this.ttpHints.SetToolTip(this.pbxIxvoTra, ResourceStrings.ResolveString(-1413865797));
            this.pbxIxvoTra.DragDrop += new System.Windows.Forms.DragEventHandler(this.pbxIxvoTra_DragDrop);
            this.pbxIxvoTra.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmDropBox_DragEnter);
            this.pbxIxvoTra.DragOver += new System.Windows.Forms.DragEventHandler(this.frmDropBox_DragOver);
            this.pbxIxvoTra.DragLeave += new System.EventHandler(this.frmDropBox_DragLeave);
            this.pbxIxvoTra.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseClick);
            this.pbxIxvoTra.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseDown);
            this.pbxIxvoTra.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseMove);
            this.pbxIxvoTra.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseUp);
            // 
            // tmrDragMonitor
            // 
            this.tmrDragMonitor.Tick += new System.EventHandler(this.tmrDragMonitor_Tick);
            // 
            // frmDropBox
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(92, 60);
            this.ControlBox = false;
            this.Controls.Add(this.pbxIxvoTra);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnTemplates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Location = new System.Drawing.Point(200, 50);
            this.Name = ResourceStrings.ResolveString(-1413865781);
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDropBox_FormClosed);
            this.Load += new System.EventHandler(this.frmDropBox_Load);
            this.Shown += new System.EventHandler(this.frmDropBox_Shown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmDropBox_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
