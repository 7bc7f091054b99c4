using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Impact;
using ixvoTra.Common;
using ixvoTra.Common.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace ixvoTra.Tests
{
    // 005: locations and drop templates in their XML, the filename template, the Options and licence
    // dialogs, zip archiving.
    public class CommonTests
    {
        // the dialog's own control field (frmSerial's control names are hidden strings)
        static T Find<T>(Form frm, string sField) where T : Control
        {
            return (T)frm.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
        }

        [Fact]
        public void LocationsAndDropTemplatesRoundTripThroughTheirXml()
        {
            Ui.CloseMessageBoxes();
            string sDir = Path.Combine(Path.GetTempPath(), "roundtrip");
            Directory.CreateDirectory(sDir);
            DateTime dtFiled = new DateTime(2024, 5, 6, 7, 8, 9);

            // LocationCollection.Save/Load, as Configuration.SaveTo and RefreshLocal use them
            LocationCollection lc = new LocationCollection();
            LocationInfo liParent = new LocationInfo { sPath = sDir + "\\Work", Kind = LocationKind.CommonLocation };
            LocationInfo liChild = new LocationInfo { sPath = sDir + "\\Work\\Projects", Kind = LocationKind.ffShared, bSearchEnabeled = true };
            liChild.cslLocationTags.Add("projects");
            liChild.cslLocationTags.Add("2024");
            liChild.srcRatings.Add(new SuggestingRating("anna@example.org", 3, dtFiled));
            lc.Add(liChild);
            lc.Add(liParent);
            string sLocFile = Path.Combine(sDir, "locations.xml");
            Assert.True(lc.Save(sLocFile));
            Assert.Contains("<Kind>SharedLocation</Kind>", File.ReadAllText(sLocFile));

            LocationCollection lcBack;
            Assert.True(LocationCollection.Load(sLocFile, out lcBack));
            LocationInfo liBack = lcBack.Get(liChild.sPath);
            Assert.Equal(LocationKind.SharedLocation, liBack.Kind);
            Assert.Equal(LocationKind.CommonLocation, lcBack.Get(liParent.sPath).Kind);
            Assert.Equal(new[] { "projects", "2024" }, liBack.cslLocationTags.ToArray());
            Assert.True(liBack.bSearchEnabeled);
            Assert.Equal(3, liBack.srcRatings.Get("ANNA@example.org").iRating);
            Assert.Same(lcBack.Get(liParent.sPath), liBack.Parent);

            // the drop templates travel in the settings XML (SaveTo and LoadFromFiles, as the admin upload)
            Configuration cfg = Configuration.LocalInstance;
            DropTemplateList dtlOld = cfg.dtcDropTemplates;
            DropTemplate dt = new DropTemplate { sLocation = liChild.sPath, sUserReference = "REF-9" };
            dt.slSuggestion.Add(new SuggestingRating("bob@example.org", 5, dtFiled));
            DropTemplate dtBad = new DropTemplate { sLocation = liParent.sPath, sUserReference = "A;B" };
            string sCfgFile = Path.Combine(sDir, "settings.xml");
            try
            {
                cfg.dtcDropTemplates = new DropTemplateList { dt, dtBad };
                Assert.True(cfg.SaveTo(sCfgFile, null, null));
            }
            finally
            {
                cfg.dtcDropTemplates = dtlOld;
            }
            Configuration cfgBack;
            Assert.True(Configuration.LoadFromFiles(sCfgFile, sLocFile, out cfgBack));
            DropTemplate dtBack = cfgBack.dtcDropTemplates.Single(t => t.sLocation == liChild.sPath);
            Assert.Equal("REF-9", dtBack.sUserReference);
            Assert.Equal(5, dtBack.slSuggestion.Get("bob@example.org").iRating);
            Assert.Equal(dtFiled, dtBack.slSuggestion.GetLastFiled("bob@example.org"));
            // a reference holding ';' is cleared when the settings are read
            Assert.Equal(string.Empty, cfgBack.dtcDropTemplates.Single(t => t.sLocation == liParent.sPath).sUserReference);
            Assert.True(cfgBack.Locations.Contains(liChild.sPath));
        }

        [Fact]
        public void MessageFileNameFollowsTheTemplateWithActiveItemsOnly()
        {
            Ui.CloseMessageBoxes();
            string sMsg = Path.Combine(Path.GetTempPath(), "template_in.msg");
            string sSender = "Bartholomew Featherstonehaugh-Smythe"; // longer than 30: cut to 29 + "*"
            LorririaTests.WriteMsg(sMsg, sSender, "bart@example.org", "Q1/Q2 figures", new DateTime(2023, 2, 3, 14, 5, 0));
            Outlook.Application oApp = new Outlook.Application("12.0.0.0", null);
            Outlook.MailItem oMail = oApp.ReceiveMail(sMsg);

            Configuration cfg = Configuration.LocalInstance;
            FilenameTemplate ftOld = cfg.ftFilename;
            bool bOldAddRef = cfg.bAddUserRef;
            Outlook.Application oAppOld = OutlookUtility.Application;
            try
            {
                OutlookUtility.Application = oApp;
                cfg.bAddUserRef = true;
                cfg.ftFilename = new FilenameTemplate
                {
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcSubject },
                    new FilenameTemplateItem { bActive = false, tctType = TemplateConstantType.fntcDateSent },
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcUserRef },
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcSender },
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcDirShort },
                    new FilenameTemplateItem { bActive = false, tctType = TemplateConstantType.fntcDirLong },
                };
                string sName = OutlookUtility.BuildMessageFilename("REF-1", oMail);
                Assert.Equal("Q1_Q2 figures REF-1 " + sSender.Substring(0, 29) + "* {rcv}.msg", sName);

                cfg.ftFilename[1].bActive = true;
                cfg.ftFilename[4].bActive = false;
                Assert.Equal("Q1_Q2 figures " + oMail.SentOn.ToString("yyyy-MM-dd HHmm") + " REF-1 " + sSender.Substring(0, 29) + "*.msg",
                    OutlookUtility.BuildMessageFilename("REF-1", oMail));
            }
            finally
            {
                cfg.ftFilename = ftOld;
                cfg.bAddUserRef = bOldAddRef;
                OutlookUtility.Application = oAppOld;
            }
        }

        [Fact]
        public void SettingsDialogSavesTheChangedSetting()
        {
            IInterprocessAddinSide iasOld = frmSettings.InterprocessComm;
            frmSettings.InterprocessComm = null;
            bool bExpected = false;
            try
            {
                Ui.Run(delegate
                {
                    frmSettings frm = new frmSettings();
                    bool bShown = false;
                    frm.Shown += delegate { bShown = true; };
                    frm.Show();
                    Assert.True(Ui.PumpUntil(() => bShown, 30), "frmSettings was not shown");
                    CheckBox cb = Find<CheckBox>(frm, "checkBoxFastDrop");
                    Assert.Equal(Configuration.LocalInstance.bFastDrop, cb.Checked);
                    bExpected = !cb.Checked;
                    cb.Checked = bExpected;
                    Find<Button>(frm, "btnOK").PerformClick();
                    Assert.True(Ui.PumpUntil(() => frm.IsDisposed || !frm.Visible, 10), "OK did not close the form");
                });
            }
            finally
            {
                frmSettings.InterprocessComm = iasOld;
            }
            XmlDocument xd = new XmlDocument();
            xd.Load(Configuration.__sConfigFullpath);
            Assert.Equal(bExpected ? "true" : "false", xd.SelectSingleNode("/Configuration/_bFastDrop/Value").InnerText);
        }

        // An admin uploads the options after choosing a column layout: the user's own settings file
        // is not written with that layout before OK.
        [Fact]
        public void SettingsUploadLeavesTheUsersFileUntilOk()
        {
            IInterprocessAddinSide iasOld = frmSettings.InterprocessComm;
            frmSettings.InterprocessComm = null;
            string sColumns = null;
            try
            {
                Ui.Run(delegate
                {
                    frmSettings frm = new frmSettings();
                    bool bShown = false;
                    frm.Shown += delegate { bShown = true; };
                    frm.Show();
                    Assert.True(Ui.PumpUntil(() => bShown, 30), "frmSettings was not shown");
                    sColumns = Configuration.LocalInstance.sColumnsByOrder;
                    typeof(frmSettings).GetField("sOutlookColumns", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, "Subject:true,Date:false");
                    int iBoxes = Ui.BoxCount;
                    typeof(frmSettings).GetMethod("OnSaveHcppdSettingsClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { frm, EventArgs.Empty });
                    Assert.True(Ui.PumpUntil(() => Ui.BoxCount > iBoxes, 30), "the upload gave no answer");
                    Find<Button>(frm, "btnCancel").PerformClick();
                    Assert.True(Ui.PumpUntil(() => frm.IsDisposed || !frm.Visible, 10), "Cancel did not close the form");
                });
            }
            finally
            {
                frmSettings.InterprocessComm = iasOld;
            }
            XmlDocument xd = new XmlDocument();
            xd.Load(Configuration.__sConfigFullpath);
            Assert.Equal(sColumns, xd.SelectSingleNode("/Configuration/_sColumnsByOrder/Value").InnerText);
        }

        [Fact]
        public void LicenceDialogShowsTheRefusalOfSerialAndIpActivation()
        {
            Ui.Run(delegate
            {
                frmSerial.Launch(null);
                frmSerial frm = frmSerial.Instance;
                Assert.True(Ui.PumpUntil(() => frm.Visible, 30), "frmSerial was not shown");

                int iBoxes = Ui.BoxCount;
                Find<TextBox>(frm, "txtSerial").Text = "ABCD-EFGH-IJKL";
                Find<Button>(frm, "btnEnter").PerformClick();
                Assert.True(Ui.BoxCount > iBoxes, "no refusal shown for the serial");
                Assert.Null(Licensing.CurrentLicense);
                Assert.False(frm.Visible);

                frmSerial.Launch(null);
                Assert.True(Ui.PumpUntil(() => frm.Visible, 30));
                iBoxes = Ui.BoxCount;
                Find<Button>(frm, "btnRegisterByIP").PerformClick();
                Assert.True(Ui.BoxCount > iBoxes, "no refusal shown for the IP");
                Assert.Null(Licensing.CurrentLicense);
                Assert.False(frm.Visible);

                // The dialog only hides; left to its finalizer at the end of the run, Mono's
                // Form.Dispose lays out with GDI+ already shut down and the runner exits with an
                // error. It is disposed on its own thread here and the singleton forgotten, as
                // ~frmSerial does.
                DisposeSerial();
            });
        }

        internal static void DisposeSerial()
        {
            frmSerial.Instance.Dispose();
            typeof(frmSerial).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void ArchiveFilesReturnsAZipOfTheExistingFiles()
        {
            Ui.CloseMessageBoxes();
            string sDir = Path.Combine(Path.GetTempPath(), "archive_in");
            Directory.CreateDirectory(sDir);
            File.WriteAllText(Path.Combine(sDir, "a.xml"), "<a/>");
            File.WriteAllText(Path.Combine(sDir, "b.csv"), "1;2");
            ClonableStringList csl = new ClonableStringList();
            csl.Add(Path.Combine(sDir, "a.xml"));
            csl.Add(Path.Combine(sDir, "missing.xml"));
            csl.Add(Path.Combine(sDir, "b.csv"));

            byte[] abZip = Archivation.ArchiveFiles(csl);

            Assert.NotNull(abZip);
            using (ZipFile zf = new ZipFile(new MemoryStream(abZip)))
            {
                Assert.Equal(new[] { "a.xml", "b.csv" }, zf.Cast<ZipEntry>().Select(e => e.Name).ToArray());
                using (StreamReader sr = new StreamReader(zf.GetInputStream(zf.GetEntry("b.csv"))))
                    Assert.Equal("1;2", sr.ReadToEnd());
            }
        }
    }
}
