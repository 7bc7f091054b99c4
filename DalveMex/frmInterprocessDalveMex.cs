/*
 * Hidden form that is the client end of a window-message channel to a separate server window,
 * which it finds by title. Incoming messages arrive in WndProc: copy-data messages queue files to
 * link or locations to add, or pass a path to SearchProgressForm. Plain message ids refresh, show
 * or close the frmIndex window, or drive search progress. The outgoing Send and Link methods
 * either pack a string into a COPYDATASTRUCT or pass handles and flags as message parameters,
 * addressed to the server handle that Initialize caches. All senders except SendShowAbout and
 * SendSetShowDalvemex look the handle up again first, some always and some only when it is zero.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;


namespace DalveMex
{
	public class frmInterprocessDalveMex : Form
	{
		
		 private IContainer components = null;
		    /// <summary>
		    /// Guards qqFilesToLink: the enqueue in WndProc and the drain in
		    /// ProcessExplorerFileQueue both take it.
		    /// </summary>
		    private static object syncRoot = new object();
		    /// <summary>
		    /// Files received for linking. They wait here while no server window is known, and
		    /// ProcessExplorerFileQueue sends them once the handle is nonzero.
		    /// </summary>
		    public static Queue<string> qqFilesToLink = new Queue<string>();
		    /// <summary>
		    /// Location paths received from the server. ProcessLocationsQueue drains them as soon
		    /// as each one is added.
		    /// </summary>
		    public static Queue<string> qqLocationsToAdd = new Queue<string>();
		    /// <summary>
		    /// Set by the constructor, so Instance refers to the most recently constructed form.
		    /// </summary>
		    private static frmInterprocessDalveMex _Instance = null;
		    private Timer timer1;
		    /// <summary>
		    /// Exact title passed to FindWindow to locate the server window. It must match the
		    /// title that window actually carries.
		    /// </summary>
		    private readonly string _sServerWindowName = "Interprocess_DalveMex_Server_2468246B03884E2D88535A439F53AA88";
		    /// <summary>
		    /// This window's own title, by which other processes find it.
		    /// </summary>
		    public const string ClassCaption = "ZentaNor Smart Filer";
		    /// <summary>
		    /// Zero when FindWindow found no window. IsOutlookReady mirrors this after each
		    /// Initialize.
		    /// </summary>
		    IntPtr _hServerWindow;
		    public IntPtr OutlookServerHWnd { get { return _hServerWindow; } private set { _hServerWindow = value; } }
		    public bool IsOutlookReady { set; get; }
		    
		    
		   public static frmInterprocessDalveMex Instance
		    {
		        get { return _Instance; }
		    }
		
		    public frmInterprocessDalveMex()
		    {
		        // InitializeComponent must run first, because Initialize stops timer1 and timer1
		        // is only created there.
		        InitializeComponent();
		        _Instance = this;
		        Initialize();
		    }
		
		  #region IntializeClassWindow
		
		
		    /// <summary>
		    /// Looks the server window up by title on every call, so a handle left behind by a
		    /// closed and restarted server gets replaced. It also stops timer1.
		    /// </summary>
		    public void Initialize()
		    {
		        this.OutlookServerHWnd = WinApi.WinApiProvider.FindWindow(null, _sServerWindowName);
		        this.IsOutlookReady = OutlookServerHWnd != IntPtr.Zero;
		        timer1.Stop();
		    }
		    #endregion
		    #region WndProc
		
		
		
		    /// <summary>
		    /// Handled ids are consumed here and never reach base.WndProc; only ids matching no
		    /// branch get default processing. As a result, a copy-data message whose wParam is not
		    /// 3, 5 or 7 is simply dropped.
		    /// </summary>
		    protected override void WndProc(ref Message m)
		    {
		        //Receiving messages from server
		        //case the message related with completion event.
		
		
		        if (m.Msg == 74)
		        {
		            // 74 is 0x4A, WM_COPYDATA, the same id the senders below use. wParam selects
		            // the payload kind, and lParam points to a COPYDATASTRUCT whose lpData is read
		            // as a string.
		            if (m.WParam == (IntPtr)3) //LinkSingleExplorerFile
		            {
		                WinApi.WinApiProvider.COPYDATASTRUCT cdata = (WinApi.WinApiProvider.COPYDATASTRUCT)m.GetLParam(typeof(WinApi.WinApiProvider.COPYDATASTRUCT));
		                string sFile = cdata.lpData;
		                // The file is queued first and the queue drained afterwards. If no server
		                // handle is known, the file stays queued until message 1029 drains it.
		                lock (syncRoot)
		                {
		                    qqFilesToLink.Enqueue(sFile);
		                }
		                ProcessExplorerFileQueue();
		            }
		            else if (m.WParam == (IntPtr)5)
		            {
		                WinApi.WinApiProvider.COPYDATASTRUCT cdata = (WinApi.WinApiProvider.COPYDATASTRUCT)m.GetLParam(typeof(WinApi.WinApiProvider.COPYDATASTRUCT));
		                string sPath = cdata.lpData;
		                SearchProgressForm.SetPendingPath(sPath);
		            }
		            else if (m.WParam == (IntPtr)7)//Add location to queue
		            {
		                WinApi.WinApiProvider.COPYDATASTRUCT cdata = (WinApi.WinApiProvider.COPYDATASTRUCT)m.GetLParam(typeof(WinApi.WinApiProvider.COPYDATASTRUCT));
		                string stringFromExplorer = cdata.lpData;
		                // Unlike the file queue, this queue is drained immediately and without a
		                // handle check.
		                qqLocationsToAdd.Enqueue(stringFromExplorer);
		                ProcessLocationsQueue();
		            }
		        }
		        else if (m.Msg == 1040) //m_bScrollingRequired
		        {
		            frmIndex.Instance.UpdateColumns();
		        }
		        else if (m.Msg == 1042)// update current collumns widht and etc.
		        {
		            frmIndex.Instance.SaveCurrentColumns();
		        }
		        else if (m.Msg == 1025)  //Close Application
		        {
		            this.Close();
		        }
		        else if (m.Msg == 1026) // Message form tray to show Form
		        {
		            frmIndex f = frmIndex.Instance;
		            // wParam 1 sets the flag; any other value clears it.
		            f.bShowOnInspectorClosed = (m.WParam == (IntPtr)1);
		            ixvoTra.Common.Configuration.RefreshLocal();
		            frmIndex.Instance.RefreshLocations(Multiple: true);
		
		
		            // A minimized window is restored and put back on the taskbar. The Hide, Show,
		            // Activate and BringToFront sequence below runs in every case.
		            if (f.WindowState == FormWindowState.Minimized)
		            {
		                f.ShowInTaskbar = true;
		                f.WindowState = FormWindowState.Normal;
		            }
		            f.Hide();
		            f.Show();
		            f.Activate();
		            f.BringToFront();
		        }
		        else if (m.Msg == 1029)// Process filign file queue if Outlook Restart or do other  init actions
		        {
		            // Re-finds the server window before draining, so files queued while it was
		            // absent are sent now.
		            Initialize();
		            ProcessExplorerFileQueue();
		
		        }
		        else if (m.Msg == 1030) // Process Configuration from Outlook after it restarts
		        {
		            ixvoTra.Common.Tracer.LogInfo("From Outlook SendSyncConfig");
		            Initialize();
		            ixvoTra.Common.Configuration.RefreshLocal();
		            frmIndex.Instance.RefreshLocations(Multiple: true);
		        }
		        else if (m.Msg == 1033) // After filing or rights update reload data
		        {
		            ixvoTra.Common.Tracer.LogInfo("From Outlook SendRefreshRibbon");
		            Initialize();
		            frmIndex.Instance.RefreshLocations(Multiple: true);
		        }
		        else if (m.Msg == 1036)
		        {
		
		            // wParam is passed on as a window handle, and lParam 1 becomes true while any
		            // other value becomes false.
		            SearchProgressForm.ShowForWindow(m.WParam, (m.LParam == (IntPtr)1));
		        }
		        else if (m.Msg == 1037)
		        {
		            SearchProgressForm.StartSearch();
		        }
		        else if (m.Msg == 1038)
		        {
		            SearchProgressForm.SetProgress((int)m.WParam, (int)m.LParam);
		        }
		        else
		        {
		            base.WndProc(ref m);
		        }
		    }
		
		
		    #endregion
		    #region Messages
		    /// <summary>
		    /// Does nothing while the handle is zero. Otherwise it sends each queued file, oldest
		    /// first, as its own single-file message. The lock is held for the whole drain, so an
		    /// enqueue from another thread waits until the drain ends.
		    /// </summary>
		    public void ProcessExplorerFileQueue()
		    {
		        if (this.OutlookServerHWnd != System.IntPtr.Zero)
		        {
		            lock (syncRoot)
		            {
		                while (qqFilesToLink.Count > 0)
		                {
		                    string file = qqFilesToLink.Dequeue();
		                    LinkSingleExplorerFile(file);
		                }
		            }
		
		        }
		    }
		
		
		    /// <summary>
		    /// For each queued path not yet in the local Locations, it adds a LocationInfo, saves
		    /// the configuration and tells the server about the path. The index form is refreshed
		    /// for every path, whether or not it was new.
		    /// </summary>
		    private void ProcessLocationsQueue()
		    {
		        while (qqLocationsToAdd.Count > 0)
		        {
		
		            string sLocation = qqLocationsToAdd.Dequeue();
		            if (!ixvoTra.Common.Configuration.LocalInstance.Locations.Contains(sLocation))
		            {
		
		                // Tags are the names of the grandparent folder, the parent folder and the
		                // path itself. For example, C:\A\B\C gives A, B, C; C:\X gives null, an
		                // empty string and X, and the next line leaves only X.
		                ixvoTra.Common.ClonableStringList cslLocationTags = new ixvoTra.Common.ClonableStringList() { 
		            Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(sLocation))), //es
		            Path.GetFileName(Path.GetDirectoryName(sLocation)),   //caption
		            Path.GetFileName(sLocation) //instance name
		            };
		
		                cslLocationTags.RemoveAll(string.IsNullOrEmpty);
		                ixvoTra.Common.Configuration.LocalInstance.Locations.Add(new ixvoTra.Common.LocationInfo() { sPath = sLocation, bDefault = false, dtLastUsed = DateTime.Now, cslLocationTags = cslLocationTags });
		                // Initialize refreshes the handle so the two sends below reach a live
		                // server. The configuration is saved before SendSyncConfig asks the server
		                // to sync.
		                Initialize();
		                ixvoTra.Common.Configuration.LocalInstance.Save();
		                SendSelectFilingLocation(sLocation);
		                SendSyncConfig();
		
		            }
		
		            if (frmIndex.Instance != null)
		                frmIndex.Instance.RefreshLocations(Multiple: true);
		        }
		    }
		    #endregion
		    #region ClientCall to Explorer Plugin   Send messages to  server
		
		
		    /// <summary>
		    /// Open Options form
		    /// </summary>
		    public void SendShowSettings(IntPtr pWindow)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		        // SendMessage blocks until the server has handled the message. pWindow travels as
		        // wParam, narrowed to int.
		        WinApi.WinApiProvider.SendMessage(this.OutlookServerHWnd, 1041/*m_bShowOptions*/, (int)pWindow, 0);
		        frmIndex.Instance.Focus();
		        frmIndex.Instance.BringToFront();
		
		    }
		    /// <summary>
		    /// Sends the string as given, without splitting, in one message with wParam 1.
		    /// </summary>
		    public void LinkMultipleExplorerFiles(string sFilenames)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		
		        WinApi.WinApiProvider.COPYDATASTRUCT data;
		        // Every copy-data sender here puts 0x64 in dwData, so payload kinds are told apart
		        // only by the wParam given to SendMessage.
		        data.dwData = (IntPtr)0x64;
		        data.lpData = sFilenames;
		        data.cbData = System.Text.Encoding.Default.GetBytes(sFilenames).Length + 1;
		
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 0x4A, /*Signature: recieving clint files*/1, ref data);
		    }
		
		    public void LinkSingleExplorerFile(string sFilename)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		
		        WinApi.WinApiProvider.COPYDATASTRUCT data;
		        data.dwData = (IntPtr)0x64;
		        data.lpData = sFilename;
		        data.cbData = System.Text.Encoding.Default.GetBytes(sFilename).Length + 1;
		        // wParam 2 marks a single file. ProcessExplorerFileQueue uses this method for each
		        // queued file.
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 0x4A, /*Signature: recieving clint single file*/2, ref data);
		    }
		
		    public void SendMailsLink(string sFilenames)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		
		        WinApi.WinApiProvider.COPYDATASTRUCT data;
		        data.dwData = (IntPtr)0x64;
		        data.lpData = sFilenames;
		        data.cbData = System.Text.Encoding.Default.GetBytes(sFilenames).Length + 1;
		        // wParam 0 is shared with SendFiledLink.
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 0x4A, /*Signature: recieving clint mails*/0, ref data);
		
		    }
		
		    public void SendFiledLink(List<string> lssLocations, List<string> lssFiles)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		        string sCfilenames = string.Empty;
		        // Example: locations L1 and L2 with file f1 build "L1;L2; #//MAIL: This
		        // #//FILES:f1;", which the trim below turns into "L1;L2; #//MAIL: This
		        // #//FILES:f1".
		        foreach (string sLocation in lssLocations)
		        {
		            sCfilenames += sLocation + ";";
		        }
		        sCfilenames += " #//MAIL: This #//FILES:";//This string should match with the one in Explorer Plugin
		        foreach (string sFile in lssFiles)
		        {
		            sCfilenames += sFile + ";";
		        }
		
		        // Trim strips semicolons only at the two ends. With no files it removes the
		        // trailing one, and with no locations the string starts with the space before the
		        // marker.
		        sCfilenames = sCfilenames.Trim(';');
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		
		        WinApi.WinApiProvider.COPYDATASTRUCT data;
		        data.dwData = (IntPtr)0x64;
		        data.lpData = sCfilenames;
		        data.cbData = System.Text.Encoding.Default.GetBytes(sCfilenames).Length + 1;
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 0x4A, /*Signature: recieving clint files*/0, ref data);// sending files  and enable filing Active buttons
		
		
		    }
		
		    public void SendSelectFilingLocation(string LocationPath)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		        WinApi.WinApiProvider.COPYDATASTRUCT data;
		        data.dwData = (IntPtr)0x64;
		        data.lpData = LocationPath;
		        // As in the other senders, the size is the byte count in the Default encoding plus
		        // one for the terminating zero.
		        data.cbData = System.Text.Encoding.Default.GetBytes(LocationPath).Length + 1;
		        // wParam 8 carries one location path. ProcessLocationsQueue calls this for each
		        // newly added location.
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 0x4A, /* m_bSetFilingLocation*/8, ref data);
		    }
		
		    /// <summary>
		    /// Open About form
		    /// </summary>
		    public void SendShowAbout()
		    {
		        frmIndex f = frmIndex.Instance;
		        // Sends only when the index form exists, passing its handle as wParam. PostMessage
		        // queues the message and returns without waiting, and the cached server handle is
		        // used without a refresh.
		        if (f != null)
		        {
		            WinApi.WinApiProvider.PostMessage(OutlookServerHWnd, 1027/*m_bShowAbout*/, f.Handle.ToInt32(), 0);
		        }
		    }
		
		    public void SendAllFilesLinked()
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 1028, 0, 0);
		    }
		
		    public void SendShowLocationsForm(IntPtr pWindow, bool SearchMode)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, /*m_bShowLocations*/1032, (int)pWindow, 0);
		    }
		
		    public void SendSetShowDalvemex()
		    {
		        // Uses the cached handle as is, with no Initialize call.
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 1034, 0, 0);
		    }
		
		    public void SendAsAttachments(ixvoTra.Common.ClonableStringList cslFilenames, ixvoTra.Common.ClonableStringList cslLocations)
		    {
		        ixvoTra.Common.Tracer.LogInfo("SendAsAttachments");
		        Initialize();
		        // placeholder for list of filenames with location
		        string sFilenames = string.Empty;
		
		        StringWriter stringwriterFilenmames = new StringWriter();
		        StringWriter stringwriterLocations = new StringWriter();
		        XmlSerializer serializer = new XmlSerializer(typeof(ixvoTra.Common.ClonableStringList));
		
		
		
		        serializer.Serialize(stringwriterFilenmames, cslFilenames);
		        serializer.Serialize(stringwriterLocations, cslLocations);
		
		        stringwriterFilenmames.Close();
		        stringwriterLocations.Close();
		        // Each list is serialized to its own XML document, and the two are joined by a
		        // single "|", file names first.
		        sFilenames = stringwriterFilenmames.ToString() + "|" + stringwriterLocations.ToString();
		
		        WinApi.WinApiProvider.COPYDATASTRUCT data;
		        data.dwData = (IntPtr)0x64;
		        data.lpData = sFilenames;
		        data.cbData = System.Text.Encoding.Default.GetBytes(sFilenames).Length + 1;
		        ixvoTra.Common.Tracer.LogInfo("SendAttachment string:  " + sFilenames);
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 0x4A, /*Signature: Send as Attachment*/4, ref data); // send two lists of files
		
		
		    }
		
		    public void SetDalvemexHwnd(IntPtr pHWND)
		    {
		        Initialize();
		        // Always refreshes the server handle, then passes pHWND as wParam, narrowed to
		        // int.
		        WinApi.WinApiProvider.SendMessage(this.OutlookServerHWnd, 1035/*   m_bsetHwnd*/, (int)pHWND, 0);
		    }
		
		    private void timer1_Tick(object sender, EventArgs e)
		    {
		        // Stopping and restarting resets the countdown. The handler does nothing else.
		        timer1.Stop();
		        timer1.Start();
		    }
		
		    public void SendFilingBreaked()
		    {
		        Initialize();
		        WinApi.WinApiProvider.SendMessage(this.OutlookServerHWnd, 1039/*   m_bFilingBreaked */, 0, 0);
		    }
		
		    public void SendSyncConfig()
		    {
		        Initialize();
		
		        WinApi.WinApiProvider.SendMessage(this.OutlookServerHWnd, 1030/*   m_bSyncConfigutation */, 0, 0);
		    }
		
		    public void SendRefreshRibbon()
		    {
		        Initialize();
		
		        WinApi.WinApiProvider.SendMessage(this.OutlookServerHWnd, 1031, 0, 0);
		    }
		
		    public void SendRulesUsage(bool BackupOnDisable)
		    {
		        Initialize();
		
		        // BackupOnDisable is encoded as wParam 1 or 0.
		        WinApi.WinApiProvider.SendMessage(this.OutlookServerHWnd, 1044/*   m_bRulesUsage */, BackupOnDisable?1:0, 0);
		    }
		    /// <summary>
		    /// The form only owns a window handle for the message channel. It has zero opacity and
		    /// no taskbar entry, and it is hidden as soon as it is shown.
		    /// </summary>
		    private void frmInterprocessDalveMex_Shown(object sender, EventArgs e)
		    {
		        //Hide tray
		        this.Hide();
		    }
		
		   
		    public void SendMakeSupport(IntPtr pHwnd)
		    {
		        Initialize();
		        WinApi.WinApiProvider.SendMessage(this.OutlookServerHWnd, /*m_bSendMakeSupport*/1043, (int)pHwnd, 0);
		    }
		
		    public void SendMakeActivationRequest(IntPtr pHwnd,string sEncMachineUID)
		    {
		        if (OutlookServerHWnd == IntPtr.Zero)
		        {
		            Initialize();
		        }
		        string sCfilenames = pHwnd.ToString();
		
		        // The handle is written as decimal text and joined to the UID with a newline;
		        // handle 1234 and UID abc give "1234\nabc".
		        string sParam = sCfilenames + "\n" + sEncMachineUID ;//This string should match with the one in Explorer Plugin
		       
		        WinApi.WinApiProvider.COPYDATASTRUCT data;
		        data.dwData = (IntPtr)0x64;
		        data.lpData = sParam;
		        // Here cbData is the character count plus one, not the Default-encoded byte count
		        // used by the other senders.
		        data.cbData = sParam.Length + 1;
		
		        WinApi.WinApiProvider.SendMessage(OutlookServerHWnd, 0x4A, /*Signature: recieving clint mail nessage*/6, ref data);// Send encrypted Mchine UID
		        
		    }
		
		    #endregion
		    #region WindowsFormDesigner
		    /// <summary>
		    /// Clean up any resources being used.
		    /// </summary>
		    protected override void Dispose(bool disposing)
		    {
		        if (disposing && (components != null))
		        {
		            components.Dispose();
		        }
		        base.Dispose(disposing);
		    }
		
		    #endregion
		
		
		    #region Windows Form Designer generated code
		    /// <summary>
		    /// Text is set to the same string as ClassCaption, and the timer interval is 10,000 ms.
		    /// </summary>
		    private void InitializeComponent()
		    {
		        this.components = new System.ComponentModel.Container();
		        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInterprocessDalveMex));
		        this.timer1 = new System.Windows.Forms.Timer(this.components);
		        this.SuspendLayout();
		        // 
		        // timer1
		        // 
		        this.timer1.Interval = 10000;
		        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
		        // 
		        // frmInterprocessDalveMex
		        // 
		        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		        this.ClientSize = new System.Drawing.Size(144, 26);
		        this.ControlBox = false;
		        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		        this.Name = "frmInterprocessDalveMex";
		        this.Opacity = 0;
		        this.ShowInTaskbar = false;
		        this.Text = "ZentaNor Smart Filer";
		        this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
		        this.Shown += new System.EventHandler(this.frmInterprocessDalveMex_Shown);
		        this.ResumeLayout(false);
		
		    }
		    #endregion
	}
}
