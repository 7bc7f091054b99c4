/*
 * Builds a removable tag chip from a text label, two grey side labels that appear only when they
 * are given text, and a close image. The id and filter are fixed at construction, and GetInfo
 * copies them, the Tag and the label text into a ctlLabelTagInfo. Closing the chip, either by
 * clicking the image or by calling Release, hides and disposes the control and raises
 * ClosedCallback with the id. The click path disposes first and then raises the callback, while
 * Release raises the callback first.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ixvoTra.Common.Properties;

namespace ixvoTra.Common
{
    /// <summary>
    /// Removable tag chip: text with optional grey comments on either side and a close image.
    /// </summary>
    public class ctlLabelTag : UserControl
    {

        private int _iLabelId;
        
        private string _sLabelFilter;
        /// <summary>
        /// Backing delegate for ClosedCallback; it is invoked without a null check both by Release
        /// and by the close-image click, so a subscriber is needed whenever the chip can be closed.
        /// </summary>
        private LabelClosedCallback ClosedCallbackEvent;
                
        private System.ComponentModel.IContainer _oComponents;

        private Label lblText;
                
        private PictureBox btnClose;
        private Label LeftSeparator;
        private Label RightSeparator;

        public ctlLabelTag()
        {            
            InitializeComponent();
        }
        public ctlLabelTag( int iLabelId, string Filter, string Text, string LeftComment = null, string RightComment = null )
        {
            InitializeComponent();

            this._iLabelId = iLabelId;
            this._sLabelFilter = Filter;
            this.lblText.Text = Text;

            SetLeftComment( LeftComment );
            SetRightComment( RightComment );
        }

        public int LabelId
        {
            get { return this._iLabelId; }
            // The setter has no effect; the id is only set through the constructor.
            set { }
        }

        public string LabelFilter
        {
            get { return this._sLabelFilter; }
            // Assignments are dropped, as with LabelId.
            set { }
        }

        public event LabelClosedCallback ClosedCallback
        {
            add    { ClosedCallbackEvent += value;    }
            remove { ClosedCallbackEvent -= value; }
        }

        /// <summary>
        /// A null or empty comment hides the side label, so it takes no room next to the text.
        /// </summary>
        public void SetLeftComment( string Comment )
        {
            LeftSeparator.Text = Comment;
            LeftSeparator.Visible = !string.IsNullOrEmpty( Comment );
        }

        public void SetRightComment( string Comment )
        {
            RightSeparator.Text = Comment;
            RightSeparator.Visible = !string.IsNullOrEmpty( Comment );
        }

        /// <summary>
        /// Listeners are raised before disposal, so they still get the id; it throws if no handler
        /// is attached.
        /// </summary>
        public void Release()
        {
            ClosedCallbackEvent( this._iLabelId );
            this.Hide();
            base.Dispose();
        }

        /// <summary>
        /// Tag must hold a boxed int, or the cast throws.
        /// </summary>
        public ctlLabelTagInfo GetInfo()
        {
            return new ctlLabelTagInfo
            {
                Id          = this._iLabelId,
                sFilter  = this._sLabelFilter,
                iType    = (int)Tag,
                sText = lblText.Text
            };
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( _oComponents != null ) )
                _oComponents.Dispose();
                
            base.Dispose( disposing );
        }

        /// <summary>
        /// The Fill-docked lblText gets whatever width the left-docked comment, the right-docked
        /// comment and the close image leave.
        /// </summary>
        private void InitializeComponent()
        {
            lblText = new Label();
            btnClose = new PictureBox();
            LeftSeparator = new Label();
            RightSeparator = new Label();
            ( (ISupportInitialize)( btnClose ) ).BeginInit();
            this.SuspendLayout();
            
            lblText.AutoSize = true;
            lblText.Dock = DockStyle.Fill;
            lblText.Location = new Point( 2, 0 );
            lblText.MinimumSize = new Size( 0, 16 );
            lblText.Name = StringResources.GetString( 1690490745 );
            lblText.Size = new Size( 52, 16 );
            lblText.TabIndex = 0;
            lblText.Text = StringResources.GetString( 1690490728 );
            lblText.TextAlign = ContentAlignment.MiddleLeft;
             
            btnClose.Dock = DockStyle.Right;
            btnClose.Image = Common.Properties.Resources.Delete_x16;
            btnClose.Location = new Point( 54, 0 );
            btnClose.MinimumSize = new Size( 16, 16 );
            btnClose.Name = StringResources.GetString( 1690490521 );
            btnClose.Size = new Size( 16, 16 );
            btnClose.SizeMode = PictureBoxSizeMode.AutoSize;
            btnClose.TabIndex = 1;
            btnClose.TabStop = false;
            btnClose.Click += ( object sender, EventArgs e ) => {
                this.Hide();
                base.Dispose();
                ClosedCallbackEvent( this._iLabelId );
            };
            
            LeftSeparator.AutoSize = true;
            LeftSeparator.BackColor = SystemColors.Control;
            LeftSeparator.Dock = DockStyle.Left;
            LeftSeparator.ForeColor = SystemColors.GrayText;
            LeftSeparator.Location = new Point( 0, 0 );
            LeftSeparator.Margin = new Padding( 0 );
            LeftSeparator.MinimumSize = new Size( 0, 16 );
            LeftSeparator.Name = StringResources.GetString( 1690490507 );
            LeftSeparator.Padding = new Padding( 0, 0, 2, 0 );
            LeftSeparator.Size = new Size( 2, 16 );
            LeftSeparator.TabIndex = 2;
            LeftSeparator.TextAlign = ContentAlignment.MiddleRight;
            LeftSeparator.Visible = false;
            
            RightSeparator.AutoSize = true;
            RightSeparator.BackColor = SystemColors.Control;
            RightSeparator.Dock = DockStyle.Right;
            RightSeparator.ForeColor = SystemColors.GrayText;
            RightSeparator.Location = new Point( 70, 0 );
            RightSeparator.Margin = new Padding( 0 );
            RightSeparator.MinimumSize = new Size( 0, 16 );
            RightSeparator.Name = StringResources.GetString( 1690490534 );
            RightSeparator.Padding = new Padding( 2, 0, 0, 0 );
            RightSeparator.Size = new Size( 2, 16 );
            RightSeparator.TabIndex = 3;
            RightSeparator.TextAlign = ContentAlignment.MiddleRight;
            RightSeparator.Visible = false;
            
            AutoScaleDimensions = new SizeF( 6, 13 );
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add( lblText );
            Controls.Add( btnClose );
            Controls.Add( LeftSeparator );
            Controls.Add( RightSeparator );
            Name = StringResources.GetString( 1690490576 );
            Size = new Size( 72, 16 );
            Paint += ( object sender, PaintEventArgs e ) => {
            };

            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Plain data copy of a tag chip, as returned by GetInfo.
    /// </summary>
    public class ctlLabelTagInfo
    {
        /// <summary>
        /// Receives the chip's Tag, which GetInfo casts to int.
        /// </summary>
        public int iType;
        public int Id;
        public string sFilter;
        public string sText;
    }
}
