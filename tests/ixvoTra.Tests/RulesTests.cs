/*
 * Connects the 2010 add-in to an Outlook Application object on a dedicated STA UI thread, the way
 * the host program does, and tests the rules module through it. RulesHost is created once for the
 * test class, so the connection, the temp folder and the locations added by the tests are shared.
 * Each RulesTests constructor clears the add-in's own rules from the store. A test creates a
 * location folder, builds a RuleInfo and calls RulesModule.SetRules, then checks the store rule,
 * the timer's filing out of the track folder, export and backup through disable/enable, or the
 * ribbon button. Dispose follows the host's shutdown order and ends the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Extensibility;
using ixvoTra.COM.Outlook2010;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using ixvoTra.Rules;
using Microsoft.Office.Core;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ixvoTra.Tests
{
    // The Outlook stand-in with the 2010 add-in connected as the host program connects it
    // (VELDANIAOutlookServer AddinHost): OnConnection starts OutlookAddin, which starts the rules
    // module (track folder, rules timer). The add-in's windows live on a UI thread of the fixture.
    public class RulesHost : IDisposable
    {
        /// <summary>
        /// A unique folder per fixture. It is also set as the installation path, and the location
        /// folders and test messages go inside it.
        /// </summary>
        public readonly string sFolder = Path.Combine(Path.GetTempPath(), "rules_" + Guid.NewGuid().ToString("N"));
        public Outlook.Application App;
        public Addin2010 Addin;
        readonly Thread thUi;
        /// <summary>
        /// Created on thUi and given a handle there, so Invoke on it runs delegates on that thread.
        /// It is assigned before evReady is set, so Do never finds it null.
        /// </summary>
        Control cUi;

        public RulesHost()
        {
            Ui.CloseMessageBoxes();
            Directory.CreateDirectory(sFolder);
            ManualResetEvent evReady = new ManualResetEvent(false);
            thUi = new Thread(delegate () { cUi = new Control(); cUi.CreateControl(); evReady.Set(); Application.Run(); });
            // Windows Forms and the COM objects need a single-threaded apartment.
            thUi.SetApartmentState(ApartmentState.STA);
            // As a background thread, a message loop that never exits cannot keep the test process
            // alive.
            thUi.IsBackground = true;
            thUi.Start();
            evReady.WaitOne();
            Do(delegate
            {
                // No DalveMex in this installation folder: the add-in's attempt to start it fails.
                Configuration.LocalInstance.sInstallationPath = sFolder;
                Configuration.LocalInstance.bUseRules = true;
                // An instance started earlier in the process is shut down, so OnConnection starts
                // a fresh one with this configuration.
                if (OutlookAddin.CheckAddinStarted())
                    OutlookAddin.Instance.Shutdown();
                App = new Outlook.Application("14.0.0.0", null);
                Addin = new Addin2010();
                // IDTExtensibility2 passes its custom array by reference; an empty one is enough
                // here.
                Array aCustom = new object[0];
                Addin.OnConnection(App, ext_ConnectMode.ext_cm_Startup, Addin, ref aCustom);
                // The host calls OnStartupComplete after OnConnection, and the add-in's startup
                // work follows that order.
                Addin.OnStartupComplete(ref aCustom);
            });
        }

        // Runs a on the UI thread and rethrows what it threw.
        public void Do(MethodInvoker a)
        {
            Exception exThrown = null;
            // The exception is caught on the UI thread and carried back through the closure,
            // because the delegate's exception would otherwise surface from Invoke without the
            // wrapper used here.
            cUi.Invoke(new MethodInvoker(delegate { try { a(); } catch (Exception ex) { exThrown = ex; } }));
            if (exThrown != null)
                throw new Exception("UI code failed", exThrown);
        }

        public void Dispose()
        {
            // As the host closes: OnBeginShutdown, the Explorer's Close (OutlookAddin shuts down), OnDisconnection.
            Do(delegate
            {
                // The rules timer restarts itself after each pass and nothing stops it in Outlook but the process
                // end; it is stopped on the thread its passes run on, so that none is under way.
                ((System.Timers.Timer)typeof(RulesModule).GetField("ApplyFastRulesTimer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Dispose();
                // OnBeginShutdown comes first, then closing the explorers, then OnDisconnection,
                // in the host's order.
                Array aCustom = new object[0];
                Addin.OnBeginShutdown(ref aCustom);
                foreach (Outlook.Explorer oExplorer in App.Explorers)
                    oExplorer.Close();
                Addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref aCustom);
                // The open forms are copied to an array because closing a form changes
                // Application.OpenForms. Forms that belong to another thread are left alone, and
                // so is frmInterprocessAddin.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (!f.InvokeRequired && !(f is frmInterprocessAddin))
                        f.Close();
                // Ends Application.Run on thUi, so the Join below can return.
                Application.ExitThread();
            });
            // Waits at most ten seconds, so a stuck thread cannot hold the run.
            thUi.Join(10000);
        }
    }

    /// <summary>
    /// xunit builds one RulesHost for this class and passes it to each test's constructor.
    /// </summary>
    public class RulesTests : IClassFixture<RulesHost>
    {
        /// <summary>
        /// The name that the assertions expect for the folder the module creates beside the inbox.
        /// </summary>
        const string sTrackFolder = "ixvoTra's rules track folder";
        readonly RulesHost host;

        public RulesTests(RulesHost Host)
        {
            host = Host;
            Configuration.LocalInstance.bUseRules = true;
            // The module's Outlook calls go to the host's application.
            OutlookUtility.Application = host.App;
            // Every test starts with none of the add-in's rules in the store. Other rules stay, as
            // the export test shows with "My own rule".
            RulesModule.RemoveOurRules();
        }

        /// <summary>
        /// Its Id matches the button looked up in the ribbon XML, and Context carries the explorer
        /// that the ribbon callbacks inspect.
        /// </summary>
        class RibbonControl : IRibbonControl
        {
            public string Id { get { return "NewRule2k7"; } }
            public object Context { get; set; }
            public string Tag { get { return ""; } }
        }

        /// <summary>
        /// Each location is a real folder inside the host folder. It is added to the shared
        /// configuration and is not removed, so later tests see it too.
        /// </summary>
        string NewLocation(string sName)
        {
            string sPath = Path.Combine(host.sFolder, sName);
            Directory.CreateDirectory(sPath);
            LocationInfo li = new LocationInfo();
            li.sPath = sPath;
            Configuration.LocalInstance.Locations.Add(li);
            return sPath;
        }

        // A rule as the manager's Save builds it.
        static RuleInfo NewRule(string sName, string sLocation, bool bLeaveACopy, bool bOutgoing)
        {
            RuleInfo ri = new RuleInfo();
            ri.Name = sName;
            ri.RuleEnabled = true;
            ri.FilingDestination = sLocation;
            ri.LeaveACopy = bLeaveACopy;
            ri.IsOutgoing = bOutgoing;
            ri.lsFilterBody.AddRange(new[] { "invoice", "bill" });
            ri.lsFilterSubject.Add("Invoice");
            // Outgoing rules get no sender filter, as the assertions on SenderAddress expect for
            // incoming ones only.
            if (!bOutgoing)
                ri.lsFilterFrom.Add("acme.example");
            ri.lsFilterTo.Add("accounts@example.com");
            return ri;
        }

        Outlook.Rules StoreRules()
        {
            return host.App.Session.DefaultStore.GetRules();
        }

        // The rules list as XML, ordered by name.
        static string Xml(IEnumerable<RuleInfo> rules)
        {
            StringWriter sw = new StringWriter();
            // Sorting by name makes the comparison independent of the order in which the store or
            // the file lists the rules.
            new XmlSerializer(typeof(List<RuleInfo>)).Serialize(sw, rules.OrderBy(ri => ri.Name).ToList());
            return sw.ToString();
        }

        static string Xml(string sFile)
        {
            // A saved file is deserialized and serialized again, so it compares equal to
            // Xml(rules) regardless of its own formatting.
            return Xml((List<RuleInfo>)new XmlSerializer(typeof(List<RuleInfo>)).Deserialize(new StringReader(File.ReadAllText(sFile))));
        }

        [Fact]
        public void RuleAppliedIsAStoreRuleTaggingAndMovingMailToTheTrackFolder()
        {
            string sLocation = NewLocation("invoices");
            RuleInfo ri = NewRule("Invoices", sLocation, true, false);

            Assert.True(RulesModule.SetRules(new List<RuleInfo> { ri }, false, false));

            Outlook.Rule rule = StoreRules()["Invoices"];
            Assert.Equal(Outlook.OlRuleType.olRuleReceive, rule.RuleType);
            Assert.True(rule.Enabled);
            // The destination travels as a "{path}" category on the mail. The incoming rule that
            // leaves a copy gets "{STOP}" after it.
            Assert.Equal(new[] { "{path}" + sLocation, "{STOP}" }, (string[])rule.Actions.AssignToCategory.Categories);
            Assert.True(rule.Actions.AssignToCategory.Enabled && rule.Actions.MoveToFolder.Enabled && rule.Actions.Stop.Enabled);
            Assert.Equal(sTrackFolder, rule.Actions.MoveToFolder.Folder.Name);
            // The track folder is a sibling of the inbox under the same parent.
            Assert.Same(host.App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Parent, rule.Actions.MoveToFolder.Folder.Parent);
            Assert.Equal(new[] { "invoice", "bill" }, (string[])rule.Conditions.Body.Text);
            Assert.Equal(new[] { "acme.example" }, (string[])rule.Conditions.SenderAddress.Address);
            // Read back as one of ours, with the destination from its {path} category.
            Assert.Equal(Xml(new[] { ri }), Xml(RulesModule.GetOurRules()));
        }

        [Fact]
        public void MailRoutedToTheTrackFolderIsFiledToTheRuleLocationByTheTimer()
        {
            string sLocation = NewLocation("projects");
            Assert.True(RulesModule.SetRules(new List<RuleInfo> { NewRule("Projects", sLocation, false, false) }, false, false));
            Outlook.Rule rule = StoreRules()["Projects"];
            string sMsg = Path.Combine(host.sFolder, "received.msg");
            LorririaTests.WriteMsg(sMsg, "Acme", "billing@acme.example", "Invoice 42 for Project Alpha", DateTime.Now);

            Outlook.MailItem mail = host.App.ReceiveMail(sMsg);
            // What Outlook's rule engine (not rebuilt in the stand-in) does with a matching mail.
            mail.Categories = string.Join("; ", (string[])rule.Actions.AssignToCategory.Categories);
            mail.Save();
            mail.Move(rule.Actions.MoveToFolder.Folder);

            // WaitFor does not pump, because the filing is done by the rules timer, not on this
            // thread.
            Assert.True(Ui.WaitFor(() => Directory.GetFiles(sLocation, "*.msg").Any(s => s.Contains("Invoice 42 for Project Alpha")), 60),
                        "nothing filed to " + sLocation);
            // The batch ends (it holds the filing gate) and, without "leave a copy", the mail has left Outlook.
            Assert.True(OutlookUtility.CanFile.WaitOne(30000));
            OutlookUtility.CanFile.Set();
            Assert.Equal(0, rule.Actions.MoveToFolder.Folder.Items.Count);
        }

        [Fact]
        public void MailRoutedToNoLocationGoesBackToTheInboxOnOutlooksThread()
        {
            Thread thOutlook = null, thMoved = null;
            // Records the UI thread that owns the Outlook objects, to compare with the thread of
            // the inbox move.
            host.Do(delegate { thOutlook = Thread.CurrentThread; });
            string sMsg = Path.Combine(host.sFolder, "unlisted.msg");
            LorririaTests.WriteMsg(sMsg, "Acme", "billing@acme.example", "Invoice 43 for a removed location", DateTime.Now);
            Outlook.MailItem mail = host.App.ReceiveMail(sMsg);
            Outlook.Items oInboxItems = host.App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items;
            // Only the move of this mail counts; other items added to the inbox are ignored.
            Outlook.ItemsEvents_ItemAddEventHandler hMoved = delegate (object oItem) { if (oItem == mail) thMoved = Thread.CurrentThread; };
            oInboxItems.ItemAdd += hMoved;
            try
            {
                // Tagged by a rule whose location is no longer in the list.
                mail.Categories = "{path}" + Path.Combine(host.sFolder, "removed");
                mail.Save();
                // The path in the category names no configured location, so the module has no
                // folder to file the mail to.
                mail.Move(RulesModule.GetRulesFolder());

                Assert.True(Ui.WaitFor(() => thMoved != null, 30), "the mail stays in the track folder");
                Assert.Same(thOutlook, thMoved);
            }
            finally
            {
                // The handler is removed because the host, and with it the inbox, outlives this
                // test.
                oInboxItems.ItemAdd -= hMoved;
            }
        }

        [Fact]
        public void ExportImportAndDisableEnableKeepTheRules()
        {
            string sLocation = NewLocation("archive");
            List<RuleInfo> rules = new List<RuleInfo> { NewRule("Archive", sLocation, true, false), NewRule("Sent archive", sLocation, false, true) };
            // A disabled rule has to survive the export, backup and import as well.
            rules[1].RuleEnabled = false;
            Assert.True(RulesModule.SetRules(new List<RuleInfo>(rules), false, false));
            // A rule that is not the add-in's, used to show that disabling leaves it in place.
            StoreRules().Create("My own rule", Outlook.OlRuleType.olRuleReceive);
            // The outgoing rule without "leave a copy" gets "{WAIT}" instead of "{STOP}".
            Assert.Equal(new[] { "{path}" + sLocation, "{WAIT}" }, (string[])StoreRules()["Sent archive"].Actions.AssignToCategory.Categories);

            string sExport = Path.Combine(host.sFolder, "export.xml");
            Assert.True(host.Addin.ExportRulesToFile(sExport));
            Assert.Equal(Xml(rules), Xml(sExport));

            // Disabling with a backup removes our rules only; enabling imports the backup.
            Assert.True(host.Addin.DisableRules(true));
            Assert.Empty(RulesModule.GetOurRules());
            Assert.Equal(new[] { "My own rule" }, StoreRules().Cast<Outlook.Rule>().Select(r => r.Name));
            // The backup holds both rules, including the disabled one.
            Assert.Equal(Xml(rules), Xml(RulesModule.RulesBackupPath));

            Assert.True(host.Addin.EnableRules());
            string sExport2 = Path.Combine(host.sFolder, "export2.xml");
            Assert.True(host.Addin.ExportRulesToFile(sExport2));
            Assert.Equal(Xml(rules), Xml(sExport2));
            // The user's rule is removed again so the store is left as the fixture made it.
            StoreRules().Remove("My own rule");
        }

        [Fact]
        public void RulesButtonOpensTheManagerListingOurRules()
        {
            string sLocation = NewLocation("letters");
            Assert.True(RulesModule.SetRules(new List<RuleInfo> { NewRule("Letters", sLocation, true, false) }, false, false));

            host.Do(delegate
            {
                XmlDocument xd = new XmlDocument();
                // The explorer's ribbon XML is used to find the rules button and the name of its
                // onAction callback.
                xd.LoadXml(host.Addin.GetCustomUI("Microsoft.Outlook.Explorer"));
                XmlElement xeButton = (XmlElement)xd.SelectSingleNode("//*[@id='NewRule2k7']");
                RibbonControl ctl = new RibbonControl { Context = host.App.ActiveExplorer() };
                Assert.True(host.Addin.GetVisible(ctl) && host.Addin.GetEnable(ctl));

                // Calls the callback by its name from the XML, as the ribbon would when the button
                // is clicked.
                typeof(Addin2010).GetMethod(xeButton.GetAttribute("onAction")).Invoke(host.Addin, new object[] { ctl });

                frmRulesManager frm = frmRulesManager.Instance;
                try
                {
                    Assert.True(frm.Visible);
                    Assert.Equal(new[] { "Letters" }, frm.Controls.OfType<ListBox>().Single().Items.Cast<object>().Select(o => o.ToString()));
                }
                finally
                {
                    // Closed in finally, so a failed assertion does not leave the manager open in
                    // the shared host.
                    frm.Close();
                }
            });
        }
    }
}
