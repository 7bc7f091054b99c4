/*
 * A hidden singleton window that passes messages between this add-in and a peer window in another
 * process, which it finds by its title. Outgoing calls first resolve the peer handle hAddin
 * through Initialize, then either post a private message id or send one and wait;
 * SendFilingSetLocation instead sends a WM_COPYDATA string. Incoming messages land in WndProc.
 * There, WM_COPYDATA is sorted by a sender tag in WParam and parsed into file lists, XML lists,
 * license fields or a location. The other ids open dialogs, reload configuration or switch rules
 * on or off.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Impact;
using WinApi;
using Office = Microsoft.Office.Interop.Outlook;

#endregion

namespace ixvoTra.Common.Outlook
{
    [ComVisible( true ), ClassInterface( ClassInterfaceType.AutoDispatch )]
    public partial class frmInterprocessAddin : Form, IInterprocessAddinSide
    {
        /// <summary>
        /// Caps the FindWindow attempts in Initialize. With a 100 ms sleep after each miss, a peer
        /// that never appears costs about 50 × 100 ms = 5 seconds of blocking before the lookup
        /// gives up.
        /// </summary>
        private const int MAX_ADDIN_INIT_TRY = 50;

        /// <summary>
        /// 74 is the Win32 WM_COPYDATA id. The ids from 1025 up are WM_USER (1024) plus an offset,
        /// and both processes must use the same number for each one.
        /// </summary>
        private const int WM_COPYDATA = 74;
        private const int WM_SHUTDOWN_SERVER = 1025;
        private const int WM_SHOW_SEARCH_FORM = 1026;
        private const int WM_MENU_ABOUT = 1027;
        private const int WM_MENU_ATTACH = 1028;
        private const int WM_OLREADY = 1029;
        private const int WM_REBUILD_RNT = 1030;
        private const int WM_REFRESH_SYNC = 1031;
        private const int WM_MENU_SELECTLOCATION = 1032;
        private const int WM_NEW_SEARCH_GROUP = 1033;
        private const int WM_LAUNCH_FORM = 1034;
        private const int WM_UPDATETABLEFORM = 1035;
        private const int WM_CREATEDOCFORM = 1036;
        private const int WM_CLOSEDOCFORM = 1037;
        private const int WM_SETPROGRESS = 1038;
        private const int WM_BREAK_FILING = 1039;
        private const int WM_UPDATE_COLUMNS = 1040;
        private const int WM_MENU_SETTINGS = 1041;
        private const int WM_SAVE_COL = 1042;
        private const int WM_SUPPORT_EMAIL = 1043;
        private const int WM_REFRESH_RULES = 1044;

        /// <summary>
        /// Sender tags carried in WParam of WM_COPYDATA. WndProc picks the payload format from this
        /// value, and a tag it does not list, such as FROM_FILING_LOCATION, is received and
        /// ignored.
        /// </summary>
        private const int FROM_INSPECTORWRAPPER = 0;
        private const int FROM_DROP_PANEL = 1;
        private const int FROM_EXPLORERWRAPPER = 2;
        private const int FROM_DOC_ATTACH = 4;
        private const int FROM_FILING_LOCATION = 5;
        private const int FROM_ACTIVATEDLG = 6;
        private const int FROM_FORM_PROCESS = 8;

        /// <summary>
        /// Backing field for Instance. The constructor sets it as well as the getter.
        /// </summary>
        private static frmInterprocessAddin cInstance;
        private Form mDropPanel;
        /// <summary>
        /// Handle of the peer window, zero until Initialize finds it. Once non-zero it is kept and
        /// Initialize performs no new lookup, so only SendShutdownToSearchServer checks with
        /// IsWindow that it still names a window.
        /// </summary>
        private IntPtr hAddin = IntPtr.Zero;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private IContainer components;

        /// <summary>
        /// Reads OutlookAddin.Instance.frmDrop, so the add-in object must already exist. It also
        /// registers this form with frmSettings so the settings dialog can reach the peer.
        /// </summary>
        private frmInterprocessAddin( )
        {
            InitializeComponent( );

            // Setting the field before the following lines means any call back into Instance from
            // them returns this form rather than building a second one.
            cInstance = this;

            frmDropPanel = OutlookAddin.Instance.frmDrop;

            frmSettings.InterprocessComm = this;
        }

        /// <summary>
        /// The single instance of this class.
        /// </summary>
        public static frmInterprocessAddin Instance
        {
            get
            {
                // Lazy creation with no lock, so only one form is guaranteed when the first access
                // does not happen on two threads at once.
                if ( cInstance == null )
                {
                    cInstance = new frmInterprocessAddin( );
                }

                return cInstance;
            }
        }

        #region IInterprocessAddinSide Members

        /// <summary>
        /// Polls FindWindow by window title, sleeping 100 ms after each miss and blocking the
        /// calling thread. If the handle is already set, the loop does not run at all. If the peer
        /// shows up on the third try, the call returns after two sleeps, about 200 ms. If all 50
        /// tries fail, hAddin stays zero.
        /// </summary>
        public void Initialize( )
        {
            int iTryCount = 0;

            while ( iTryCount < MAX_ADDIN_INIT_TRY && hAddin == IntPtr.Zero )
            {
                hAddin = WinApiProvider.FindWindow( null, ADDIN_WINDOW_NAME );

                if ( hAddin == IntPtr.Zero )
                {
                    Thread.Sleep( 100 );
                }

                iTryCount++;
            }
        }

        /// <summary>
        /// Uses SendMessage, which waits until the peer has handled the shutdown. The IsWindow
        /// check skips the call when the cached handle no longer names a live window.
        /// </summary>
        public void SendShutdownToSearchServer( )
        {
            if ( hAddin == IntPtr.Zero )
            {
                Initialize( );
            }

            //Check if search client window exists
            if ( hAddin != IntPtr.Zero && WinApiProvider.IsWindow( hAddin ) )
            {
                WinApiProvider.SendMessage( hAddin, WM_SHUTDOWN_SERVER, 0, 0 );
            }
        }

        public void SendShowSearchForm( bool bOnInspectorClosed )
        {
            if ( hAddin == IntPtr.Zero )
            {
                Initialize( );
            }

            // PostMessage queues the message and returns at once. WParam is 1 when the search form
            // is requested on inspector close, otherwise 0.
            WinApiProvider.PostMessage( hAddin, WM_SHOW_SEARCH_FORM, bOnInspectorClosed ? 1 : 0, 0 );
        }

        public void SendReadyStatus( )
        {
            // Called every time. It costs nothing once hAddin is known, because the loop condition
            // fails at once.
            Initialize( );

            WinApiProvider.PostMessage( hAddin, WM_OLREADY, 0, 0 );
        }

        public void SendSaveCurrentColumns( )
        {
            // Posted, so the caller does not wait for the peer to store the columns.
            Initialize( );

            WinApiProvider.PostMessage( hAddin, WM_SAVE_COL, 0, 0 );
        }

        #endregion

        /// <summary>
        /// Setting the current holder of dock-window.
        /// Called only by explorerwrapper
        /// </summary>
        public Form frmDropPanel
        {
            // Read by the WM_REBUILD_RNT handler to show or hide the panel. It may be null until a
            // holder sets it.
            set { mDropPanel = value; }
            get { return mDropPanel; }
        }

        #region Nasty Junk

        /// <summary>
        /// Keeps the message loop hook off the dispatch interface that the class-level ComVisible
        /// and AutoDispatch attributes expose to COM.
        /// </summary>
        [ ComVisible( false )]
        protected override void WndProc( ref Message m )
        {
            switch ( m.Msg )
            {
                case WM_COPYDATA:

                    #region WM_COPYDATA

                    // WParam is the sender tag. A WM_COPYDATA message with an unlisted tag is
                    // swallowed here and is not passed to base.WndProc.
                    switch ( m.WParam.ToInt64( ) )
                    {
                        case FROM_DROP_PANEL:

                            #region Mail Info

                            // GetLParam marshals the sender's COPYDATASTRUCT into a managed copy,
                            // with lpData read as a string. That string must be used while this
                            // message is handled.
                            WinApiProvider.COPYDATASTRUCT cdStruct = (WinApiProvider.COPYDATASTRUCT)m.GetLParam( typeof(WinApiProvider.COPYDATASTRUCT) );

                            string lpData = cdStruct.lpData;

                            // Empty pieces are dropped. With separator S, a payload "A S B S S A"
                            // yields A, B, A, and the merge below then adds A only once.
                            string[] lstr_mailInfos = lpData.Split( new[ ] {
                                                                               ARCHIVE_SEPERATOR
                                                                           },
                                                                    StringSplitOptions.RemoveEmptyEntries );
                            var lslst_MailCollection = new List<string>( );

                            // Only a payload that splits into one or more entries is merged; an
                            // empty payload leaves the explorer selection and link untouched.
                            if ( lstr_mailInfos.Length > 0 )
                            {
                                for ( int iCount = 0; iCount < lstr_mailInfos.Length; iCount++ )
                                {
                                    lslst_MailCollection.Add( lstr_mailInfos[ iCount ] );
                                }

                                for ( int liLoop = 0; liLoop < lslst_MailCollection.Count; liLoop++ )
                                {
                                    // Merge without duplicates: entries already held stay in
                                    // place, and only unseen paths are appended.
                                    if ( ! OutlookUtility.lssExplorerFiles.Contains( lslst_MailCollection[ liLoop ] ) )
                                    {
                                        OutlookUtility.lssExplorerFiles.Add( lslst_MailCollection[ liLoop ] );
                                    }
                                }

                                // Rebuilt only after the whole batch is merged, so the link
                                // reflects all new entries at once.
                                OutlookUtility.MakeExplorerLink( );
                            }

                            #endregion

                            break;

                        case FROM_EXPLORERWRAPPER:

                            #region Mail Info

                            // The payload is one path, taken whole with no splitting, and added
                            // only when it is not already listed.
                            cdStruct = (WinApiProvider.COPYDATASTRUCT)m.GetLParam( typeof(WinApiProvider.COPYDATASTRUCT) );

                            if ( ! OutlookUtility.lssExplorerFiles.Contains( cdStruct.lpData ) )
                            {
                                OutlookUtility.lssExplorerFiles.Add( cdStruct.lpData );
                            }

                            OutlookUtility.MakeExplorerLink( );

                            #endregion

                            break;

                        case FROM_INSPECTORWRAPPER:

                            #region Mail Info

                            cdStruct = (WinApiProvider.COPYDATASTRUCT)m.GetLParam( typeof(WinApiProvider.COPYDATASTRUCT) );

                            // The payload is old files, then FILE_SET_SEPARATOR, then new files.
                            // StringSplitOptions.None keeps an empty first part, so "S x" gives
                            // ["", "x"] and the new set stays at index 1. The separator must be
                            // present for lssData[1] to exist.
                            string[] lssData = cdStruct.lpData.Split( new[ ] {
                                                                                 FILE_SET_SEPARATOR
                                                                             },
                                                                      StringSplitOptions.None );
                            string[] lssOldFiles = lssData[ 0 ].Split( new[ ] {
                                                                                  ARCHIVE_SEPERATOR
                                                                              },
                                                                       StringSplitOptions.RemoveEmptyEntries );
                            string[] lssNewFiles = lssData[ 1 ].Split( new[ ] {
                                                                                  ARCHIVE_SEPERATOR
                                                                              },
                                                                       StringSplitOptions.RemoveEmptyEntries );

                            var lssFiles = new List<string>( );

                            foreach ( string sFile in lssNewFiles )
                            {
                                lssFiles.Add( sFile );
                            }

                            var lssOld = new List<string>( );

                            foreach ( string sFile in lssOldFiles )
                            {
                                lssOld.Add( sFile );
                            }

                            // Unlike the two cases above, this replaces the explorer list with the
                            // new set instead of merging into it.
                            OutlookUtility.lssExplorerFiles = lssFiles;

                            OutlookUtility.MakeExplorerLink( );

                            #endregion

                            break;

                        case FROM_DOC_ATTACH:

                            #region Email To Attach

                            // Any parse or deserialize failure is routed to
                            // ProcessException.DoProcess, so a bad payload does not escape
                            // WndProc.
                            try
                            {
                                Tracer.LogInfo( "frmInterprocessAddin::WndProc: FROM_DOC_ATTACH." );

                                cdStruct = (WinApiProvider.COPYDATASTRUCT)m.GetLParam( typeof(WinApiProvider.COPYDATASTRUCT) );

                                // The payload holds two XML documents, each a serialized
                                // ClonableStringList, joined by ATTACH_TO_ARCHIVE_SEPERATOR. The
                                // attachments come first and the e-mails second, and a missing
                                // second part throws and is caught below.
                                string[] lstr_AttachInfos = cdStruct.lpData.Split( new[ ] {
                                                                                              ATTACH_TO_ARCHIVE_SEPERATOR
                                                                                          },
                                                                                   StringSplitOptions.RemoveEmptyEntries );

                                string lstr_Attach = lstr_AttachInfos[ 0 ];
                                string lstr_Emails = lstr_AttachInfos[ 1 ];

                                var lsr_Attach = new StringReader( lstr_Attach );
                                var lsr_Emails = new StringReader( lstr_Emails );

                                var ls_Serializer = new XmlSerializer( typeof(ClonableStringList) );

                                // One serializer reads both readers. "as" yields null if the XML
                                // does not produce a ClonableStringList, and that null is passed
                                // on as is.
                                var lsl_Attaches = ls_Serializer.Deserialize( lsr_Attach ) as ClonableStringList;
                                var lsl_Emails = ls_Serializer.Deserialize( lsr_Emails ) as ClonableStringList;

                                Tracer.LogInfo( "frmInterprocessAddin::WndProc: Begin necessary email attachment manipulation." );

                                OutlookUtility.MakeEmailsAttachedEmail( lsl_Attaches, lsl_Emails );
                            }
                            catch ( Exception ex )
                            {
                                ProcessException.DoProcess( ex );
                            }

                            #endregion

                            break;

                        case FROM_ACTIVATEDLG:

                            #region Activation E-mail

                            try
                            {
                                Tracer.LogInfo( "frmInterprocessAddin::WndProc: Start FROM_ACTIVATEDLG." );

                                cdStruct = (WinApiProvider.COPYDATASTRUCT)m.GetLParam( typeof(WinApiProvider.COPYDATASTRUCT) );

                                //Build the email.

                                string[] lstr_LicenseInfos = cdStruct.lpData.Split( LICENSE_NUMBER_SEPERATOR.ToCharArray( ),
                                                                                    StringSplitOptions.RemoveEmptyEntries );

                                var lhWindowOfDropPanel = new IntPtr( long.Parse( lstr_LicenseInfos[ 0 ] ) );

                                string lstrNum = lstr_LicenseInfos[ 1 ];

                                // Loads a license from the trial origin when none is held, before
                                // the request e-mail reads license state.
                                if ( Licensing.CurrentLicense == null )
                                {
                                    Licensing.UpdateLicense( TrialMaster.GetTrialOrigin( ) );
                                }

                                OutlookUtility.MakeActivationRequestEmail( ImpactClient.Instance.ExternalIP,
                                                                           ImpactClient.GetMACAddress( false ),
                                                                           Environment.MachineName,
                                                                           new HwndWrapper( m.WParam ),
                                                                           lstrNum );
                            }
                            catch ( Exception lexcError )
                            {
                                ProcessException.DoProcess( lexcError );
                            }

                            #endregion

                            break;

                        case FROM_FORM_PROCESS:

                            #region Open Location

                            try
                            {
                                cdStruct = (WinApiProvider.COPYDATASTRUCT)m.GetLParam( typeof(WinApiProvider.COPYDATASTRUCT) );

                                Tracer.LogInfo( "frmInterprocessAddin::WndProc: FROM_FORM_PROCESS: Launching form with location '" + cdStruct.lpData +
                                                "'." );

                                // lpData is the location text itself, handed to frmLocations to
                                // preselect.
                                frmLocations.PreselectLocation( cdStruct.lpData );
                            }
                            catch ( Exception lexcError )
                            {
                                ProcessException.DoProcess( lexcError );
                            }

                            #endregion

                            break;
                    }

                    #endregion

                    break;

                case WM_MENU_SETTINGS:

                    #region WM_MENU_SETTINGS

                    // Captured before the dialog so the state after OK can be compared. A change
                    // from on to off disables rules and passes the dialog's backup choice, a
                    // change from off to on enables them, and no change or Cancel does neither.
                    bool bPreviousUseRules = Configuration.LocalInstance.bUseRules;

                    var lfrmSettings = new frmSettings( );
                    // FormClosed fires on every close, Cancel included, so the refresh in
                    // OnSettingsFormClosed runs whatever the dialog result.
                    lfrmSettings.FormClosed += OnSettingsFormClosed;

                    // Modal, owned by the window handle that arrived in WParam. This message is
                    // not finished until the dialog closes.
                    if ( lfrmSettings.ShowDialog( new HwndWrapper( m.WParam ) ) == DialogResult.OK )
                    {
                        if ( bPreviousUseRules && ! Configuration.LocalInstance.bUseRules )
                        {
                            OutlookAddin.Instance.AddinInterface.DisableRules( lfrmSettings.ShouldBackupRules );
                        }
                        else if ( ! bPreviousUseRules && Configuration.LocalInstance.bUseRules )
                        {
                            OutlookAddin.Instance.AddinInterface.EnableRules( );
                        }
                    }

                    break;

                #endregion

                case WM_MENU_ATTACH:


                    #region WM_MENU_ATTACH

                    string lstrAttachMsg = "\n";

                    // Builds one line per explorer file for the message box text.
                    foreach ( string lstr_Temp in OutlookUtility.lssExplorerFiles )
                    {
                        lstrAttachMsg = lstrAttachMsg + lstr_Temp + "\n";
                    }

                    MessageBox.Show( "called from inside dockpanel : Mail attach selected from Outlook Menu" + m.WParam + lstrAttachMsg,
                                     "Interprocess" );

                    // Called after the message box, which blocks until it is dismissed.
                    OutlookUtility.ShowMailLink( );

                    break;

                #endregion

                case WM_MENU_ABOUT:

                    #region WM_MENU_ABOUT

                    // Modeless, owned by the WParam window. BringToFront and Focus pull it above
                    // other windows after Show.
                    var lfrmAbb = new frmAbout( m.WParam );
                    lfrmAbb.Show( new HwndWrapper( m.WParam ) );
                    lfrmAbb.BringToFront( );
                    lfrmAbb.Focus( );

                    break;

                #endregion

                case WM_MENU_SELECTLOCATION:

                    #region WM_MENU_SELECTLOCATION

                    // Modeless location picker in search-selection mode, owned by the WParam
                    // window.
                    new frmLocations( LocationManagerMode.SearchSelection, false ).Show( new HwndWrapper( m.WParam ) );

                    break;

                #endregion

                case WM_LAUNCH_FORM:

                    #region WM_LAUNCH_FORM

                    OutlookUtility.bShowDalvemexOnInspectorClosed = true; //Launch the DalveMex Search form on the currently open inspector form.

                    // ActiveInspector returns null when no inspector is open. In that case only
                    // the flag above changes.
                    Office::Inspector iSpector = OutlookUtility.Application.ActiveInspector( );

                    if ( iSpector != null )
                    {
                        try
                        {
                            // A failure in wrapping is reported and does not escape WndProc.
                            OutlookAddin.Instance.WrapInspector( iSpector );
                        }
                        catch ( Exception lexcError )
                        {
                            ProcessException.DoProcess( lexcError );
                        }
                    }

                    break;

                #endregion

                case WM_UPDATETABLEFORM:

                    #region WM_UPDATETABLEFORM

                    // Stores the peer's window handle from WParam for later use by OutlookUtility.
                    OutlookUtility.pWindowOfDalveMex = m.WParam;

                    break;

                #endregion

                case WM_BREAK_FILING:

                    #region WM_BREAK_FILING

                    // Only sets the flag. Nothing in this file clears it.
                    OutlookUtility.BreakFiling = true;

                    break;

                #endregion

                case WM_REBUILD_RNT:

                    #region WM_REBUILD_RNT

                    // Configuration is reloaded first, so folder checks, location lists and drop
                    // panel visibility all read the new values.
                    Configuration.RefreshLocal( );

                    OutlookUtility.StartCheckFolders( );

                    frmLocations.UpdateAllInstances( );

                    // The drop panel is only touched when a holder has been set.
                    if ( Instance.frmDropPanel != null )
                    {
                        Instance.frmDropPanel.Visible = Configuration.LocalInstance.bShowDropPanel;
                    }

                    OutlookAddin.Instance.RefreshRnT( );

                    break;

                #endregion

                case WM_REFRESH_RULES:

                    #region WM_REFRESH_RULES

                    // Only WParam exactly 1 means back up rules; any other value means false.
                    bool bDisableRulesOnExit = m.WParam == (IntPtr)1;

                    // Follows the current setting rather than a change, so it enables or disables
                    // even when the state is the same as before.
                    if ( Configuration.LocalInstance.bUseRules )
                    {
                        OutlookAddin.Instance.AddinInterface.EnableRules( );
                    }
                    else
                    {
                        OutlookAddin.Instance.AddinInterface.DisableRules( bDisableRulesOnExit );
                    }

                    OutlookAddin.Instance.RefreshRnT( );

                    break;

                #endregion

                case WM_REFRESH_SYNC:

                    #region WM_REFRESH_SYNC

                    OutlookAddin.Instance.RefreshRnT( );

                    break;

                #endregion

                case WM_SUPPORT_EMAIL:

                    #region WM_SUPPORT_EMAIL

                    if ( Licensing.CurrentLicense == null )
                    {
                        Licensing.UpdateLicense( TrialMaster.GetTrialOrigin( ) );
                    }

                    OutlookUtility.MakeSupportEmail( ImpactClient.Instance.ExternalIP,
                                                     ImpactClient.GetMACAddress( false ),
                                                     Environment.MachineName,
                                                     new HwndWrapper( m.WParam ) );

                    break;

                #endregion

                default:

                    #region Base Property

                    // Every id not matched above, including system messages, goes to the default
                    // form handling.
                    base.WndProc( ref m );

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Runs after the settings dialog closes by any means, refreshing and restarting folder
        /// checks with whatever was saved.
        /// </summary>
        private void OnSettingsFormClosed( object sender, FormClosedEventArgs e )
        {
            OutlookAddin.Instance.RefreshRnT( );
            OutlookUtility.StartCheckFolders( );
        }

        #endregion

        public void SendPushNewSearchGroup( )
        {
            Initialize( );

            // SendMessage blocks until the peer has processed the new search group.
            WinApiProvider.SendMessage( hAddin, WM_NEW_SEARCH_GROUP, 0, 0 );
        }

        public void SendSyncConfig( )
        {
            Initialize( );

            // Synchronous, so the caller resumes only after the peer has rebuilt.
            WinApiProvider.SendMessage( hAddin, WM_REBUILD_RNT, 0, 0 );
        }

        public void SendUpdateColumns( )
        {
            Initialize( );

            // Posted, so the caller does not wait.
            WinApiProvider.PostMessage( hAddin, WM_UPDATE_COLUMNS, 0, 0 );
        }

        #region IInterprocessAddinSide Members

        public void SendFilingSetLocation( string sLocation )
        {
            Initialize( );

            // The bytes are only used for their count in the system ANSI code page. The marshaler
            // writes lpData itself. For example, "C:\A" is 4 bytes, so cbData is 5.
            byte[ ] lbyBuf = Encoding.Default.GetBytes( sLocation );
            int liLength = lbyBuf.Length;

            var lcdStruct = new WinApiProvider.COPYDATASTRUCT( );
            lcdStruct.dwData = (IntPtr)100;
            lcdStruct.lpData = sLocation;
            // The extra byte covers the terminating zero that the marshaled string carries, so the
            // peer reads the full text.
            lcdStruct.cbData = liLength + 1; //for the null terminator
            // The FROM_FILING_LOCATION tag lets the peer pick this payload format. SendMessage
            // keeps lcdStruct valid until the peer returns.
            WinApiProvider.SendMessage( hAddin, WM_COPYDATA, FROM_FILING_LOCATION, ref lcdStruct );
        }

        public void SendFilingMakeForm( bool bVisible )
        {
            Initialize( );

            // WParam carries the Outlook window handle as an int, and LParam is 1 to show the
            // form, 0 to keep it hidden.
            WinApiProvider.SendMessage( hAddin, WM_CREATEDOCFORM, (int)OutlookAddin.OutlookWindowPtr, bVisible ? 1 : 0 );
        }

        public void SendFilingCloseFormAndSync( )
        {
            Initialize( );

            // Posted, so the peer closes the form and syncs after this call returns.
            WinApiProvider.PostMessage( hAddin, WM_CLOSEDOCFORM, 0, 0 );
        }

        public void SendFilingSetProgress( int iCurrent, int iCount )
        {
            // Does not call Initialize, so it relies on hAddin having been found by an earlier
            // call such as SendFilingMakeForm. WParam is the current item and LParam the total.
            WinApiProvider.PostMessage( hAddin, WM_SETPROGRESS, iCurrent, iCount );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only designer components are disposed here. The base call then releases the window
            // handle.
            if ( disposing && components != null )
            {
                components.Dispose( );
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent( )
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof(frmInterprocessAddin) );
            SuspendLayout( );
            //
            // frmInterprocessAddin
            //
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size( 116, 26 );
            ControlBox = false;
            Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            Name = "frmInterprocessAddin";
            Opacity = 0D;
            ShowInTaskbar = false;
            Text = "Interprocess_DalveMex_Server_2468246B03884E2D88535A439F53AA88";
            WindowState = System.Windows.Forms.FormWindowState.Minimized;
            Shown += ( sender, e ) => Hide( );
            ResumeLayout( false );
        }

        #endregion
    }
}
