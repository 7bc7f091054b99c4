using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using Microsoft.Office.Interop.Outlook;
using Xunit;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace ixvoTra.Tests
{
    // Filing on the Outlook stand-in's in-memory store, through OutlookUtility and MailFilingBatch.
    public class FilingTests
    {
        const string __sFiled = "IPM.Note.ixvoTraAddin.Filed";

        // A new Outlook with an empty store as OutlookAddin.Startup hands it to OutlookUtility, and the
        // settings the filing reads: the reference goes into the name, no results box, no rules.
        static Application NewOutlook()
        {
            Application app = new Application("14.0.0.0", null);
            OutlookUtility.Application = app;
            Configuration cfg = Configuration.LocalInstance;
            cfg.bAddUserRef = true;
            cfg.bAddUserRefRequired = false;
            cfg.bShowFilingConfirmation = false;
            cfg.bPromptToSendLinks = false;
            cfg.bUseRules = false;
            return app;
        }

        internal static string NewFolder(string sName, bool bCreate = true)
        {
            string sPath = Path.Combine(Path.GetTempPath(), sName + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            if (bCreate) Directory.CreateDirectory(sPath);
            return sPath;
        }

        static LocationInfo AddLocation(string sPath)
        {
            LocationInfo li = new LocationInfo() { sPath = sPath, dtLastUsed = DateTime.Now };
            Configuration.LocalInstance.Locations.Add(li);
            return li;
        }

        internal static MailItem Receive(Application app, string sFromName, string sSubject, DateTime dtSent)
        {
            string sMsg = Path.Combine(NewFolder("incoming"), "mail.msg");
            LorririaTests.WriteMsg(sMsg, sFromName, sFromName.ToLowerInvariant() + "@example.org", sSubject, dtSent);
            return app.ReceiveMail(sMsg);
        }

        internal static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Acts on the first form of type T once the calling thread's message loop (a modal dialog's
        // included) shows it and it takes input (Mono disables every form while any thread shows a
        // modal box, e.g. an error box of a background check), as the user would.
        internal static void WhenShown<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer() { Interval = 100 };
            tmr.Tick += delegate
            {
                T frm = Ui.OpenForms().OfType<T>().FirstOrDefault(f => f.Visible && f.Enabled);
                if (frm == null) return;
                tmr.Stop();
                act(frm);
            };
            tmr.Start();
        }

        // Stands in for DalveMex's window (found by its title) on the test's thread, so the filing's
        // messages to DalveMex are taken at once instead of after the add-in's 5 s search for it.
        // It keeps the numbers of the messages it is sent.
        internal static DalveMexStandIn DalveMexWindow()
        {
            DalveMexStandIn frm = new DalveMexStandIn() { Text = frmInterprocessAddin.ADDIN_WINDOW_NAME, ShowInTaskbar = false };
            frm.Handle.ToString();
            return frm;
        }

        internal class DalveMexStandIn : Form
        {
            public readonly List<int> lsMessages = new List<int>();

            protected override void WndProc(ref Message m)
            {
                lsMessages.Add(m.Msg);
                base.WndProc(ref m);
            }
        }

        static void PickLocation(frmLocations frm, string sLocation, string sReference)
        {
            Field<ListBox>(frm, "lbLocations").SelectedIndex = Field<LocationCollection>(frm, "m_tailoredLocations").IndexOf(sLocation);
            if (sReference != null) Field<Control>(frm, "txtAddUserRef").Text = sReference;
            Field<Button>(frm, "btnSelect").PerformClick();
        }

        // The file button's path: the Explorer selection, frmLocations, then filing in the background.
        [Fact]
        public void SelectedMailsAreFiledToTheChosenLocation()
        {
            Ui.Run(delegate
            {
                using (DalveMexWindow())
                {
                    Application app = NewOutlook();
                    string sLocation = NewFolder("filing_to");
                    AddLocation(sLocation);
                    MailItem m1 = Receive(app, "Frank", "Quarterly figures", new DateTime(2024, 3, 7, 12, 0, 0));
                    MailItem m2 = Receive(app, "Gina", "Site visit", new DateTime(2024, 3, 8, 12, 0, 0));
                    Explorer oExplorer = app.ActiveExplorer();
                    oExplorer.Select(new[] { m1, m2 });

                    WhenShown<frmLocations>(f => PickLocation(f, sLocation, "CASE-8"));
                    OutlookUtility.DoFiling(oExplorer);
                    Assert.True(Ui.PumpUntil(() => m2.MessageClass == __sFiled, 90), "the second mail was not marked filed");
                    // The batch holds the filing gate until it is done.
                    Assert.True(Ui.PumpUntil(() => OutlookUtility.CanFile.WaitOne(0)));
                    OutlookUtility.CanFile.Set();

                    string[] asFiles = Directory.GetFiles(sLocation, "*.msg").Select(Path.GetFileName).OrderBy(s => s).ToArray();
                    Assert.Equal(2, asFiles.Length);
                    Assert.StartsWith("CASE-8 2024-03-07", asFiles[0]);
                    Assert.Contains("Frank Quarterly figures", asFiles[0]);
                    Assert.StartsWith("CASE-8 2024-03-08", asFiles[1]);
                    Assert.Contains("Gina Site visit", asFiles[1]);
                    using (LantaRix.OutlookStorage.Message msg = new LantaRix.OutlookStorage.Message(Path.Combine(sLocation, asFiles[1])))
                        Assert.Equal("Site visit", msg.Subject);
                    Assert.Equal(__sFiled, m1.MessageClass);
                }
            });
        }

        [Fact]
        public void FilingTheSameMailAgainKeepsTheFiledCopy()
        {
            Application app = NewOutlook();
            string sLocation = NewFolder("filing_dup") + @"\";
            MailItem m = Receive(app, "Hank", "Contract draft", new DateTime(2024, 4, 1, 12, 0, 0));

            MailFilingBatch first = new MailFilingBatch();
            first.FileMessages(new List<MailItem>() { m }, sLocation, "DUP");
            Assert.Equal(1, first.filedNames.Count);
            string sFiled = Path.Combine(sLocation, first.filedNames[0]);
            File.WriteAllText(sFiled, "kept");

            MailFilingBatch second = new MailFilingBatch();
            second.FileMessages(new List<MailItem>() { m }, sLocation, "DUP");
            Assert.Equal(0, second.filedNames.Count);
            Assert.Equal(new[] { first.filedNames[0] }, second.duplicateNames.ToArray());
            Assert.Equal("kept", File.ReadAllText(sFiled));
            Assert.Single(Directory.GetFiles(sLocation, "*.msg"));
            Assert.Equal(__sFiled, m.MessageClass);
        }

        // frmLocations refuses a location whose folder is gone (message box, dialog stays open);
        // the engine stops on it.
        [Fact]
        public void LocationThatDoesNotExistFilesNothing()
        {
            Ui.Run(delegate
            {
                Application app = NewOutlook();
                string sMissing = NewFolder("filing_missing", false);
                LocationInfo li = AddLocation(sMissing);
                MailItem m = Receive(app, "Ivan", "Lost mail", new DateTime(2024, 5, 1, 12, 0, 0));
                app.ActiveExplorer().Select(new[] { m });

                int iBoxes = Ui.BoxCount;
                bool bStayedOpen = false;
                WhenShown<frmLocations>(f =>
                {
                    PickLocation(f, sMissing, "LOST");
                    bStayedOpen = f.Visible && f.DialogResult == DialogResult.None;
                    f.Close();
                });
                OutlookUtility.DoFiling(app.ActiveExplorer());
                Assert.True(bStayedOpen);
                Assert.True(Ui.BoxCount > iBoxes, "no message about the location");
                Assert.True(li.bNotAvailable);

                MailFilingBatch batch = new MailFilingBatch();
                batch.FileMessages(new List<MailItem>() { m }, sMissing + @"\", "LOST");
                Assert.True(batch.IsStopped());
                Assert.Equal(0, batch.filedNames.Count + batch.duplicateNames.Count);
                Assert.False(Directory.Exists(sMissing));
                Assert.Equal("IPM.Note", m.MessageClass);
            });
        }

        // Folder replication (the whole Outlook folder tree) from frmLocations: with no row left by the
        // filter it does nothing, and after it was refused on a missing location a plain select files
        // no folder tree.
        [Fact]
        public void FolderReplicationTakesOnlyAnAvailableSelection()
        {
            Ui.Run(delegate
            {
                NewOutlook();
                string sLocation = NewFolder("repl_to");
                AddLocation(sLocation);
                string sMissing = NewFolder("repl_missing", false);
                AddLocation(sMissing);
                Configuration.LocalInstance.bEnableFoldersReplication = true;
                Ui.BoxAnswer = DialogResult.Yes;
                try
                {
                    using (frmLocations frm = new frmLocations(LocationManagerMode.Filing, true))
                    {
                        frm.Show();
                        Button btnReplicate = Field<Button>(frm, "btnPromptFoldersReplSend");
                        Field<TextBox>(frm, "txtKeyword").Text = "no such location";
                        btnReplicate.PerformClick();
                        Assert.False(frm.FileFolder);

                        Field<TextBox>(frm, "txtKeyword").Text = "";
                        Field<ListBox>(frm, "lbLocations").SelectedIndex = Field<LocationCollection>(frm, "m_tailoredLocations").IndexOf(sMissing);
                        btnReplicate.PerformClick();
                        Assert.Equal(DialogResult.None, frm.DialogResult);
                        PickLocation(frm, sLocation, null);
                        Assert.Equal(DialogResult.OK, frm.DialogResult);
                        Assert.False(frm.FileFolder);
                    }
                }
                finally
                {
                    Ui.BoxAnswer = DialogResult.OK;
                    Configuration.LocalInstance.bEnableFoldersReplication = false;
                }
            });
        }

        // "Cancel send" in the dialog on send answers Ignore (the send is cancelled), also after the
        // chosen location was found missing, as OutlookAddin's ItemSend handler shows it.
        [Fact]
        public void CancelSendAfterAMissingLocationCancelsTheSend()
        {
            Ui.Run(delegate
            {
                NewOutlook();
                string sMissing = NewFolder("send_missing", false);
                AddLocation(sMissing);
                DialogResult eResult = DialogResult.None;
                WhenShown<frmLocations>(f =>
                {
                    PickLocation(f, sMissing, null);
                    Field<Button>(f, "btnCancelSend").PerformClick();
                    eResult = f.DialogResult;
                    f.Close();
                });
                frmLocations frm = new frmLocations(LocationManagerMode.FilingOnSend, false);
                frm.SetSentEmailFiling();
                frm.ShowDialog();
                frm.Dispose();
                Assert.Equal(DialogResult.Ignore, eResult);
            });
        }

        // Filing on send: the location chosen on send travels as "reference|location" and the mail is
        // filed when it reaches Sent Items.
        [Fact]
        public void SentMailIsFiledFromSentItems()
        {
            Ui.Run(delegate
            {
                using (DalveMexWindow())
                {
                    Application app = NewOutlook();
                    string sLocation = NewFolder("filing_sent");
                    AddLocation(sLocation);
                    MailItem mNew = (MailItem)app.CreateItem(OlItemType.olMailItem);
                    mNew.Subject = "Offer sent";
                    mNew.To = "client@example.org";
                    mNew.BillingInformation = "SENT-REF" + _ixvoTraUtility.__seFilerDelimiter + sLocation;
                    mNew.Send();
                    MailItem mSent = app.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Cast<MailItem>().Single(x => x.Subject == "Offer sent");

                    OutlookUtility.SentFolder_ItemAdd(mSent);

                    string[] asFiles = Directory.GetFiles(sLocation, "*.msg").Select(Path.GetFileName).ToArray();
                    Assert.Single(asFiles);
                    Assert.StartsWith("SENT-REF ", asFiles[0]);
                    Assert.Contains("Offer sent", asFiles[0]);
                    Assert.Equal(__sFiled, mSent.MessageClass);

                    // A location chosen with the reference left empty keeps its place: no reference, nothing filed.
                    int iBoxes = Ui.BoxCount;
                    mNew = (MailItem)app.CreateItem(OlItemType.olMailItem);
                    mNew.Subject = "Reply sent";
                    mNew.To = "client@example.org";
                    mNew.BillingInformation = _ixvoTraUtility.__seFilerDelimiter + sLocation;
                    mNew.Send();
                    OutlookUtility.SentFolder_ItemAdd(app.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Cast<MailItem>().Single(x => x.Subject == "Reply sent"));
                    Ui.PumpUntil(() => false, 1);
                    Assert.Single(Directory.GetFiles(sLocation, "*.msg"));
                    Assert.DoesNotContain(Ui.BoxesSince(iBoxes), s => s.Contains("NullReferenceException"));
                }
            });
        }
    }
}
