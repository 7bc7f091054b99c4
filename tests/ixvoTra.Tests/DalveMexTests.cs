using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalveMex;
using ixvoTra.Common;
using LORRIRIA;
using WinApi;
using Xunit;

namespace ixvoTra.Tests
{
    // DalveMex: the search window driven as the program drives it; and the window
    // messages between processes: a running DalveMex takes "/NEW <folder>" from another one.
    [Collection("Index")]
    public class DalveMexTests
    {
        // DalveMex's hidden-name strings, as frmIndex reads them.
        static string Mid(string sKey)
        {
            return (string)typeof(frmIndex).Assembly.GetType("DalveMex.Resources").GetProperty(sKey, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        static void SaveLocations(params string[] arPaths)
        {
            Configuration.LocalInstance.Locations.Clear();
            foreach (string sPath in arPaths)
                Configuration.LocalInstance.Locations.Add(new LocationInfo() { sPath = sPath, bSearchEnabeled = true });
            Configuration.LocalInstance.Save();
        }

        // As Launcher.Main: the hidden window the add-in talks to, then the search window (which reloads
        // the saved configuration); shown as Application.Run shows it.
        static frmIndex OpenSearchWindow()
        {
            new frmInterprocessDalveMex().Show();
            frmIndex frm = new frmIndex();
            frm.Show();
            return frm;
        }

        // Closed as the user closes it: FormClosed disposes frmIndex, and its Dispose destroys the
        // process-wide index master. The master has no way back from Destroy, so its singleton is
        // dropped and later tests of the collection get a fresh one. frmIndex leaves its status timer
        // running (its tick restarts it) and in DalveMex only the process end stops it; here its
        // timers are disposed first and a tick under way is let finish.
        static void CloseSearchWindow(frmIndex frm)
        {
            FilingTests.Field<System.Timers.Timer>(frm, "_tmrStatus").Dispose();
            FilingTests.Field<System.Timers.Timer>(frm, "_tmrSearch").Dispose();
            Ui.PumpUntil(() => false, 1);
            frm.Close();
            frmInterprocessDalveMex.Instance.Close();
            Assert.True(frm.IsDisposed);
            Assert.Null(frmIndex.Instance);
            typeof(EMailIndexMaster).GetField("emim", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        // The add-in's search button (1026) shows the window with the saved locations; the user picks
        // the location and types into the search box. The debounced search finds the location not
        // indexed yet, the rescan it starts indexes it, and the search that follows reports its hits.
        [Fact]
        public void SearchBoxFindsMailsOfTheChosenLocation()
        {
            string sMails = FilingTests.NewFolder("dalvemex_search");
            LorririaTests.WriteMsg(Path.Combine(sMails, "alpha.msg"), "Anna Berg", "anna@example.org", "Quarterly budget review", new DateTime(2019, 3, 10));
            LorririaTests.WriteMsg(Path.Combine(sMails, "beta.msg"), "Bruno Diaz", "bruno@example.org", "Budget for the holidays", new DateTime(2020, 6, 15));
            LorririaTests.WriteMsg(Path.Combine(sMails, "gamma.msg"), "Cecile Ott", "cecile@example.org", "Server migration", new DateTime(2021, 11, 20));
            SaveLocations(sMails);

            Ui.Run(delegate
            {
                frmIndex frm = OpenSearchWindow();
                try
                {
                    WinApiProvider.SendMessage(frmInterprocessDalveMex.Instance.Handle, 1026, 0, 0);
                    AutoCompleteComboBox ccbo = FilingTests.Field<AutoCompleteComboBox>(frm, "ccboLocations");
                    Assert.Equal(2, ccbo.Items.Count);
                    Assert.Equal(sMails, ((LocationInfo)ccbo.Items[1]).sPath);
                    ccbo.SelectedIndex = 1;
                    FilingTests.Field<RichTextBox>(frm, "rtbSearch").Text = "budget";

                    ToolStripStatusLabel tsslCount = FilingTests.Field<ToolStripStatusLabel>(frm, "tsslMessageCount");
                    string sTwoHits = Mid("mid000538") + 2 + Mid("mid000543");
                    Assert.True(Ui.PumpUntil(() => tsslCount.Text == sTwoHits, 90), "result count: " + tsslCount.Text);
                    Assert.True(EMailIndexMaster.IndexExists(sMails));
                    // The location's Sync stage may reach the window after the count shows.
                    string sId = EMailIndexMaster.Instance.GetLocationId(sMails);
                    Assert.True(Ui.PumpUntil(() => FilingTests.Field<List<string>>(frm, "_lsCommittedIndexIds").Contains(sId), 60), "index " + sId + " not committed");
                }
                finally
                {
                    CloseSearchWindow(frm);
                }
            });
        }

        // Closing the window while the chosen location is still being indexed: the indexing thread
        // reports to the window through Invoke, and the close waits for that thread, so it pumps.
        [Fact]
        public void ClosingTheSearchWindowWhileALocationIsIndexedReturns()
        {
            string sMails = FilingTests.NewFolder("dalvemex_closing");
            LorririaTests.WriteMsg(Path.Combine(sMails, "m0.msg"), "Anna Berg", "anna@example.org", "Quarterly budget review", new DateTime(2019, 3, 10));
            for (int i = 1; i < 1000; i++)
                File.Copy(Path.Combine(sMails, "m0.msg"), Path.Combine(sMails, "m" + i + ".msg"));
            SaveLocations(sMails);

            Ui.Run(delegate
            {
                frmIndex frm = OpenSearchWindow();
                WinApiProvider.SendMessage(frmInterprocessDalveMex.Instance.Handle, 1026, 0, 0);
                FilingTests.Field<AutoCompleteComboBox>(frm, "ccboLocations").SelectedIndex = 1;
                FilingTests.Field<RichTextBox>(frm, "rtbSearch").Text = "budget";
                Assert.True(Ui.PumpUntil(() => FilingTests.Field<bool>(frm, "_bSyncing"), 30), "no indexing");
                CloseSearchWindow(frm);
            }, 60);
        }

        // The From button's prompt (answered as the user would) adds a sender tag; the search filter
        // built from the tags holds that sender. Its key is a hidden name (mid000527), which
        // DocumentSearcher does not know, so the searcher itself ignores it: accepted (hidden strings).
        [Fact]
        public void FromTagBecomesTheSenderFilter()
        {
            SaveLocations();
            Ui.Run(delegate
            {
                frmIndex frm = OpenSearchWindow();
                try
                {
                    FilingTests.WhenShown<frmInputText>(dlg =>
                    {
                        dlg.Controls["txtInput"].Text = "anna";
                        ((Button)dlg.Controls["btnOK"]).PerformClick();
                    });
                    FilingTests.Field<Button>(frm, "btnFromFilter").PerformClick();

                    ctlLabelTag ctl = FilingTests.Field<List<ctlLabelTag>>(frm, "_lsFilterTags").Single();
                    Assert.Same(FilingTests.Field<FlowLayoutPanel>(frm, "ccbFilters"), ctl.Parent);
                    StrStrDic ssdFilter = (StrStrDic)typeof(frmIndex).GetMethod("BuildFilter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, null);
                    Assert.Equal(new[] { Mid("mid000527") + "=anna" }, ssdFilter.Select(kv => kv.Key + "=" + kv.Value).ToArray());
                }
                finally
                {
                    CloseSearchWindow(frm);
                }
            });
        }

        // Typing schedules the search (debounced); it runs on the window's thread, so while that thread
        // is busy the search waits instead of resetting the results and the table under it.
        [Fact]
        public void TypedSearchWaitsForTheWindowsThread()
        {
            string sMails = FilingTests.NewFolder("dalvemex_typed");
            LorririaTests.WriteMsg(Path.Combine(sMails, "alpha.msg"), "Anna Berg", "anna@example.org", "Quarterly budget review", new DateTime(2019, 3, 10));
            SaveLocations(sMails);
            Ui.Run(delegate
            {
                frmIndex frm = OpenSearchWindow();
                try
                {
                    WinApiProvider.SendMessage(frmInterprocessDalveMex.Instance.Handle, 1026, 0, 0);
                    FilingTests.Field<AutoCompleteComboBox>(frm, "ccboLocations").SelectedIndex = 1;
                    ToolStripStatusLabel tsslCount = FilingTests.Field<ToolStripStatusLabel>(frm, "tsslMessageCount");
                    Func<bool> fnTableCleared = () => FilingTests.Field<bool>(frm, "_bClearTable");
                    // The listing of the chosen location is shown and its table built.
                    Assert.True(Ui.PumpUntil(() => tsslCount.Text == Mid("mid000538") + 1 + Mid("mid000543") && !FilingTests.Field<bool>(frm, "_bResultsPending") && !fnTableCleared(), 90), "listing: " + tsslCount.Text);

                    FilingTests.Field<RichTextBox>(frm, "rtbSearch").Text = "zebra";
                    Thread.Sleep(2000);
                    Assert.False(fnTableCleared(), "the search ran beside the busy window");
                    Assert.True(Ui.PumpUntil(() => tsslCount.Text == Mid("mid000330"), 30), "search: " + tsslCount.Text);
                }
                finally
                {
                    CloseSearchWindow(frm);
                }
            });
        }

        // With the "all locations" entry chosen, Open opens the selected results; a file that is gone
        // is reported.
        [Fact]
        public void OpenWithAllLocationsReportsAMissingFile()
        {
            string sMails = FilingTests.NewFolder("dalvemex_open");
            SaveLocations(sMails);
            Ui.Run(delegate
            {
                frmIndex frm = OpenSearchWindow();
                try
                {
                    WinApiProvider.SendMessage(frmInterprocessDalveMex.Instance.Handle, 1026, 0, 0);
                    Assert.Equal(0, FilingTests.Field<AutoCompleteComboBox>(frm, "ccboLocations").SelectedIndex);
                    DataTable tblLetters = FilingTests.Field<DataSet>(frm, "dsEmailIndex").Tables["Letters"];
                    tblLetters.Rows.Add("Quarterly budget review", new DateTime(2019, 3, 10), "Anna Berg", "", sMails, 0, Path.Combine(sMails, "gone.msg"), sMails, 0, "");
                    DataGridView dgv = FilingTests.Field<DataGridView>(frm, "dgvLetters");
                    Assert.True(Ui.PumpUntil(() => dgv.Rows.Count == 1, 10));
                    dgv.Rows[0].Selected = true;

                    int iBoxes = Ui.BoxCount;
                    FilingTests.Field<ToolStripMenuItem>(frm, "tsmiOpen").PerformClick();
                    Assert.Contains(Mid("mid000329"), Ui.BoxesSince(iBoxes));
                }
                finally
                {
                    CloseSearchWindow(frm);
                }
            });
        }

        // The date range dialog with one open end takes any date at the other end: an open To end
        // with a From date after the hidden To calendar's, an open From end with a To date before the
        // disabled From calendar's. With both ends closed To must not precede From.
        [Fact]
        public void DateRangeWithOneOpenEndTakesAnyDateAtTheOther()
        {
            Ui.Run(delegate
            {
                using (frmDateRanger dlg = new frmDateRanger())
                {
                    dlg.Show();
                    Button btnOk = FilingTests.Field<Button>(dlg, "btnOk");
                    DateTime dtToday = dlg.calTo.SelectionStart;
                    dlg.cbToInfinite.Checked = true;
                    dlg.calFrom.SelectionStart = dtToday.AddDays(3);
                    Assert.True(btnOk.Enabled, "open To end");

                    dlg.cbToInfinite.Checked = false;
                    Assert.False(btnOk.Enabled, "To before From");

                    dlg.cbFromInfinite.Checked = true;
                    dlg.calTo.SelectionStart = dtToday.AddDays(-1);
                    Assert.True(btnOk.Enabled, "open From end");
                }
            });
        }

        // A file given as DalveMex's only argument goes to the add-in once (74/3 to DalveMex's own
        // window, which sends it on as 74/2 to the add-in's window).
        [Fact]
        public void SingleFileArgumentReachesTheAddinOnce()
        {
            string sFile = Path.Combine(FilingTests.NewFolder("dalvemex_arg"), "alpha.msg");
            LorririaTests.WriteMsg(sFile, "Anna Berg", "anna@example.org", "Quarterly budget review", new DateTime(2019, 3, 10));
            Ui.Run(delegate
            {
                using (FilingTests.DalveMexStandIn frmAddin = new FilingTests.DalveMexStandIn() { Text = "Interprocess_DalveMex_Server_2468246B03884E2D88535A439F53AA88", ShowInTaskbar = false })
                {
                    frmAddin.Handle.ToString();
                    new frmInterprocessDalveMex().Show();
                    try
                    {
                        typeof(Launcher).GetMethod("DoMutualExclusion", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { sFile } });
                        Assert.Equal(1, frmAddin.lsMessages.Count(i => i == 74));
                    }
                    finally
                    {
                        frmInterprocessDalveMex.Instance.Close();
                    }
                }
            });
        }

        // "/NEW <folder>" at DalveMex's first start: Launcher.Main handles the arguments when only its
        // hidden window exists, before the search window; the folder is saved as a location, with no error.
        [Fact]
        public void NewFolderArgumentAtTheFirstStartIsSaved()
        {
            string sFolder = FilingTests.NewFolder("dalvemex_first");
            SaveLocations();
            Ui.Run(delegate
            {
                new frmInterprocessDalveMex().Show();
                // What the window's message handler throws goes to its thread's handler.
                Exception exThrown = null;
                System.Threading.ThreadExceptionEventHandler teh = (o, e) => exThrown = e.Exception;
                Application.ThreadException += teh;
                try
                {
                    typeof(Launcher).GetMethod("ParameterCheck", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "/NEW", sFolder } });
                    Assert.Null(exThrown);
                    Configuration.RefreshLocal();
                    Assert.True(Configuration.LocalInstance.Locations.Contains(sFolder));
                }
                finally
                {
                    Application.ThreadException -= teh;
                    frmInterprocessDalveMex.Instance.Close();
                }
            });
        }

        // bin/ of the repository, where the build puts DalveMex.exe and the Outlook stand-in.
        static string BinFolder()
        {
            DirectoryInfo di = new FileInfo(typeof(DalveMexTests).Assembly.Location).Directory;
            while (di != null && !File.Exists(Path.Combine(Path.Combine(di.FullName, "bin"), "DalveMex.exe")))
                di = di.Parent;
            Assert.NotNull(di);
            return Path.Combine(di.FullName, "bin");
        }

        // The process and all its descendants (parent ids read from /proc), children first.
        static List<int> ProcessTree(int iPid)
        {
            List<int> lsTree = new List<int>();
            foreach (string sDir in Directory.GetDirectories("/proc"))
            {
                int iChild;
                if (!int.TryParse(Path.GetFileName(sDir), out iChild)) continue;
                string sStat;
                try { sStat = File.ReadAllText(Path.Combine(sDir, "stat")); }
                catch (IOException) { continue; }
                string[] arFields = sStat.Substring(sStat.LastIndexOf(')') + 2).Split(' ');
                if (arFields[1] == iPid.ToString())
                    lsTree.AddRange(ProcessTree(iChild));
            }
            lsTree.Add(iPid);
            return lsTree;
        }

        // DalveMex.exe started without arguments, the folder of bin/ on the path (as start.sh runs it).
        static Process StartDalveMex(string sBin)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(sBin, "DalveMex.exe") + "\"");
            psi.UseShellExecute = false;
            psi.WorkingDirectory = sBin;
            psi.EnvironmentVariables["PATH"] = sBin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            return Process.Start(psi);
        }

        static void Kill(IEnumerable<int> lsPids)
        {
            foreach (int iPid in lsPids)
            {
                try { Process.GetProcessById(iPid).Kill(); }
                catch (ArgumentException) { }
                catch (InvalidOperationException) { }
            }
        }

        // A DalveMex process (started without arguments, it starts the Outlook stand-in as its Launcher
        // does) takes the "/NEW <folder>" message of a second instance: the Launcher's OutlookNewMail
        // sends WM_COPYDATA 74/7 from this process, DalveMex's window adds the folder as a location and
        // saves the shared locations file.
        [Fact]
        public void NewFolderArgumentReachesTheRunningDalveMex()
        {
            string sBin = BinFolder();
            string sFolder = FilingTests.NewFolder("dalvemex_new");
            SaveLocations();
            Assert.Equal(IntPtr.Zero, WinApiProvider.FindWindow(null, frmInterprocessDalveMex.ClassCaption));

            Process pDalveMex = StartDalveMex(sBin);
            try
            {
                Assert.True(Ui.WaitFor(() => WinApiProvider.FindWindow(null, frmInterprocessDalveMex.ClassCaption) != IntPtr.Zero, 60), "DalveMex's window");
                Thread thSecond = new Thread(() => typeof(Launcher).GetMethod("OutlookNewMail", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { sFolder }));
                thSecond.IsBackground = true;
                thSecond.Start();
                Assert.True(Ui.WaitFor(() => File.Exists(Configuration.__sLocationsFullpath) && File.ReadAllText(Configuration.__sLocationsFullpath).Contains(sFolder), 90), "location saved");
                Assert.True(thSecond.Join(30000), "message handled");
            }
            finally
            {
                Kill(ProcessTree(pDalveMex.Id));
            }
        }

        // Closing DalveMex's search window while the Outlook program it started still runs ends
        // DalveMex; Outlook goes on.
        [Fact]
        public void ClosingTheSearchWindowEndsDalveMex()
        {
            string sBin = BinFolder();
            SaveLocations();
            Assert.Equal(IntPtr.Zero, WinApiProvider.FindWindow(null, frmInterprocessDalveMex.ClassCaption));

            Process pDalveMex = StartDalveMex(sBin);
            List<int> lsTree = new List<int>();
            try
            {
                Assert.True(Ui.WaitFor(() => WinApiProvider.FindWindow(null, frmInterprocessDalveMex.ClassCaption) != IntPtr.Zero
                    && WinApiProvider.FindWindow(null, "Search") != IntPtr.Zero, 60), "DalveMex's windows");
                Assert.True(Ui.WaitFor(() => Process.GetProcessesByName("VELDANIAOutlookServer").Length > 0, 60), "the Outlook program");
                lsTree = ProcessTree(pDalveMex.Id);
                WinApiProvider.SendMessage(WinApiProvider.FindWindow(null, "Search"), 0x0010 /* WM_CLOSE */, 0, 0);
                Assert.True(pDalveMex.WaitForExit(60000), "DalveMex still runs");
                Assert.NotEmpty(Process.GetProcessesByName("VELDANIAOutlookServer"));
            }
            finally
            {
                Kill(ProcessTree(pDalveMex.Id).Union(lsTree));
            }
        }
    }
}
