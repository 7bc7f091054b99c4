/*
 * Exercises the shared library through its public entry points: XML round trips of locations, drop
 * templates and settings, the message file name built from the filename template, the Options and
 * licence dialogs, zip archiving, date text, ellipsis compaction, suggestion hover tips and
 * painting of a disabled button cell. Where a test swaps shared state such as
 * Configuration.LocalInstance members or OutlookUtility.Application, it puts the old value back in
 * a finally block so later tests see it unchanged. Forms and controls are created inside Ui.Run,
 * and a test waits on them with Ui.PumpUntil. Private controls, fields and handlers are reached by
 * reflection through Find, Hover and direct GetField or GetMethod calls. Ui.BoxCount is read
 * before and after an action to tell whether a message box appeared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using Impact;
using ixvoTra.Common;
using ixvoTra.Common.Controls;
using ixvoTra.Common.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace ixvoTra.Tests
{
    // Common: locations and drop templates in their XML, the filename template, the Options and licence
    // dialogs, zip archiving.
    public class CommonTests
    {
        // the dialog's own control field (frmSerial's control names are hidden strings)
        static T Find<T>(Form frm, string sField) where T : Control
        {
            // GetField returns null for an unknown name, so a misspelt field ends in a
            // NullReferenceException on GetValue; a field of another control type ends in an
            // InvalidCastException from the cast.
            return (T)frm.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
        }

        [Fact]
        public void LocationsAndDropTemplatesRoundTripThroughTheirXml()
        {
            Ui.CloseMessageBoxes();
            string sDir = Path.Combine(Path.GetTempPath(), "roundtrip");
            Directory.CreateDirectory(sDir);
            // A fixed time with whole seconds lets GetLastFiled be compared exactly after the
            // round trip.
            DateTime dtFiled = new DateTime(2024, 5, 6, 7, 8, 9);

            // LocationCollection.Save/Load, as Configuration.SaveTo and RefreshLocal use them
            LocationCollection lc = new LocationCollection();
            LocationInfo liParent = new LocationInfo { sPath = sDir + "\\Work", Kind = LocationKind.CommonLocation };
            // The kind is set as ffShared, yet the saved XML holds SharedLocation and reloads as
            // LocationKind.SharedLocation, so saving writes that value under the SharedLocation
            // name.
            LocationInfo liChild = new LocationInfo { sPath = sDir + "\\Work\\Projects", Kind = LocationKind.ffShared, bSearchEnabeled = true };
            // Its path starts with the same characters as the parent's, "Work" followed by "shop",
            // so it checks that a parent is found by whole folder names and not by a text prefix.
            LocationInfo liSibling = new LocationInfo { sPath = sDir + "\\Workshop" };
            liChild.cslLocationTags.Add("projects");
            liChild.cslLocationTags.Add("2024");
            liChild.srcRatings.Add(new SuggestingRating("anna@example.org", 3, dtFiled));
            // The child goes in ahead of its parent; Parent is still set after loading.
            lc.Add(liChild);
            lc.Add(liParent);
            lc.Add(liSibling);
            string sLocFile = Path.Combine(sDir, "locations.xml");
            Assert.True(lc.Save(sLocFile));
            // Save must report success and must write the kind by its name.
            Assert.Contains("<Kind>SharedLocation</Kind>", File.ReadAllText(sLocFile));

            LocationCollection lcBack;
            Assert.True(LocationCollection.Load(sLocFile, out lcBack));
            LocationInfo liBack = lcBack.Get(liChild.sPath);
            Assert.Equal(LocationKind.SharedLocation, liBack.Kind);
            Assert.Equal(LocationKind.CommonLocation, lcBack.Get(liParent.sPath).Kind);
            Assert.Equal(new[] { "projects", "2024" }, liBack.cslLocationTags.ToArray());
            Assert.True(liBack.bSearchEnabeled);
            // The address is looked up in other capitals than it was stored with, so rating lookup
            // ignores case.
            Assert.Equal(3, liBack.srcRatings.Get("ANNA@example.org").iRating);
            // Same, not Equal: Parent must be the very object held in the loaded collection.
            Assert.Same(lcBack.Get(liParent.sPath), liBack.Parent);
            // a sibling whose name begins with another's is no child of it
            Assert.Null(lcBack.Get(liSibling.sPath).Parent);

            // the drop templates travel in the settings XML (SaveTo and LoadFromFiles, as the admin upload)
            Configuration cfg = Configuration.LocalInstance;
            // The shared list is kept here and put back in finally, so other tests are not left
            // with these templates.
            DropTemplateList dtlOld = cfg.dtcDropTemplates;
            DropTemplate dt = new DropTemplate { sLocation = liChild.sPath, sUserReference = "REF-9" };
            dt.slSuggestion.Add(new SuggestingRating("bob@example.org", 5, dtFiled));
            // Its reference holds ';', which is cleared on reading.
            DropTemplate dtBad = new DropTemplate { sLocation = liParent.sPath, sUserReference = "A;B" };
            string sCfgFile = Path.Combine(sDir, "settings.xml");
            try
            {
                // Both templates are placed in the shared configuration only while SaveTo writes
                // them.
                cfg.dtcDropTemplates = new DropTemplateList { dt, dtBad };
                Assert.True(cfg.SaveTo(sCfgFile, null, null));
            }
            finally
            {
                cfg.dtcDropTemplates = dtlOld;
            }
            Configuration cfgBack;
            // Settings and locations come from two separate files here; the Contains check below
            // shows the locations came from sLocFile.
            Assert.True(Configuration.LoadFromFiles(sCfgFile, sLocFile, out cfgBack));
            DropTemplate dtBack = cfgBack.dtcDropTemplates.Single(t => t.sLocation == liChild.sPath);
            Assert.Equal("REF-9", dtBack.sUserReference);
            Assert.Equal(5, dtBack.slSuggestion.Get("bob@example.org").iRating);
            Assert.Equal(dtFiled, dtBack.slSuggestion.GetLastFiled("bob@example.org"));
            // a reference holding ';' is cleared when the settings are read
            Assert.Equal(string.Empty, cfgBack.dtcDropTemplates.Single(t => t.sLocation == liParent.sPath).sUserReference);
            Assert.True(cfgBack.Locations.Contains(liChild.sPath));

            // the templates dialog hands its list back as a clone; a template may have no reference
            DropTemplateList dtlEdited = new DropTemplateList { dt, new DropTemplate { sLocation = liSibling.sPath } };
            // The dialog's result is a clone; the copy keeps the first template's reference and
            // the second's null.
            DropTemplateList dtlClone = (DropTemplateList)dtlEdited.Clone();
            Assert.Equal("REF-9", dtlClone[0].sUserReference);
            Assert.Null(dtlClone[1].sUserReference);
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
            // The current application is kept so it can be restored in finally.
            Outlook.Application oAppOld = OutlookUtility.Application;
            try
            {
                OutlookUtility.Application = oApp;
                cfg.bAddUserRef = true;
                // Only active items count, and they are taken in list order, whatever the order
                // they were switched on.
                cfg.ftFilename = new FilenameTemplate
                {
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcSubject },
                    new FilenameTemplateItem { bActive = false, tctType = TemplateConstantType.fntcDateSent },
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcUserRef },
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcSender },
                    new FilenameTemplateItem { bActive = true, tctType = TemplateConstantType.fntcDirShort },
                    new FilenameTemplateItem { bActive = false, tctType = TemplateConstantType.fntcDirLong },
                };
                // Traced: Subject gives "Q1_Q2 figures" with '/' replaced by '_', DateSent is
                // inactive, UserRef gives "REF-1", Sender is cut to 29 characters plus "*",
                // DirShort gives "{rcv}", and the parts are joined by spaces with ".msg" added.
                string sName = OutlookUtility.BuildMessageFilename("REF-1", oMail);
                Assert.Equal("Q1_Q2 figures REF-1 " + sSender.Substring(0, 29) + "* {rcv}.msg", sName);

                // DateSent (index 1) on and DirShort (index 4) off: the sent date appears right
                // after the subject as "yyyy-MM-dd HHmm", and the "{rcv}" part disappears.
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

        // Shows frmSettings as the add-in does (with no add-in side), lets aUse work it and close it,
        // and gives the value the settings file then holds under sField.
        static string SettingAfter(string sField, Action<frmSettings> aUse)
        {
            IInterprocessAddinSide iasOld = frmSettings.InterprocessComm;
            // With no add-in side the dialog runs on its own; the old value is restored in
            // finally.
            frmSettings.InterprocessComm = null;
            try
            {
                Ui.Run(delegate
                {
                    frmSettings frm = new frmSettings();
                    bool bShown = false;
                    // The handler is attached before Show so the first display is not missed.
                    frm.Shown += delegate { bShown = true; };
                    frm.Show();
                    Assert.True(Ui.PumpUntil(() => bShown, 30), "frmSettings was not shown");
                    aUse(frm);
                    // aUse must close the form, by OK or Cancel, or this assertion fails once the
                    // wait runs out.
                    Assert.True(Ui.PumpUntil(() => frm.IsDisposed || !frm.Visible, 10), "the form did not close");
                });
            }
            finally
            {
                frmSettings.InterprocessComm = iasOld;
            }
            XmlDocument xd = new XmlDocument();
            xd.Load(Configuration.__sConfigFullpath);
            // The file is read only after the form has closed, so it shows what the dialog wrote
            // or left alone; a missing node makes InnerText throw.
            return xd.SelectSingleNode("/Configuration/" + sField + "/Value").InnerText;
        }

        [Fact]
        public void SettingsDialogSavesTheChangedSetting()
        {
            bool bExpected = false;
            string sSaved = SettingAfter("_bFastDrop", frm =>
            {
                CheckBox cb = Find<CheckBox>(frm, "checkBoxFastDrop");
                // The box must open with the value currently in the configuration; the test then
                // flips it.
                Assert.Equal(Configuration.LocalInstance.bFastDrop, cb.Checked);
                bExpected = !cb.Checked;
                cb.Checked = bExpected;
                Find<Button>(frm, "btnOK").PerformClick();
            });
            // The file stores booleans in lower case, as XML booleans are written.
            Assert.Equal(bExpected ? "true" : "false", sSaved);
        }

        // An admin uploads the options after choosing a column layout: the user's own settings file
        // is not written with that layout before OK.
        [Fact]
        public void SettingsUploadLeavesTheUsersFileUntilOk()
        {
            string sColumns = null;
            string sSaved = SettingAfter("_sColumnsByOrder", frm =>
            {
                sColumns = Configuration.LocalInstance.sColumnsByOrder;
                // The private column field is set as if the admin had chosen a layout in the
                // dialog.
                typeof(frmSettings).GetField("sOutlookColumns", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, "Subject:true,Date:false");
                int iBoxes = Ui.BoxCount;
                // The upload handler is protected from outside callers, so it is invoked directly
                // with the form as sender.
                typeof(frmSettings).GetMethod("OnSaveHcppdSettingsClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { frm, EventArgs.Empty });
                // The upload's answer is a message box; waiting for one confirms the upload ran
                // before Cancel.
                Assert.True(Ui.PumpUntil(() => Ui.BoxCount > iBoxes, 30), "the upload gave no answer");
                // Cancel instead of OK, so the settings file must still hold the column order read
                // before the upload.
                Find<Button>(frm, "btnCancel").PerformClick();
            });
            Assert.Equal(sColumns, sSaved);
        }

        [Fact]
        public void LicenceDialogShowsTheRefusalOfSerialAndIpActivation()
        {
            Ui.Run(delegate
            {
                // Launch shows the singleton dialog; Instance then gives the same form for the
                // second launch below.
                frmSerial.Launch(null);
                frmSerial frm = frmSerial.Instance;
                Assert.True(Ui.PumpUntil(() => frm.Visible, 30), "frmSerial was not shown");

                int iBoxes = Ui.BoxCount;
                Find<TextBox>(frm, "txtSerial").Text = "ABCD-EFGH-IJKL";
                Find<Button>(frm, "btnEnter").PerformClick();
                // A refused serial shows a box, sets no licence and hides the dialog.
                Assert.True(Ui.BoxCount > iBoxes, "no refusal shown for the serial");
                Assert.Null(Licensing.CurrentLicense);
                Assert.False(frm.Visible);

                // The hidden instance is shown again rather than a new one, as frm is reused.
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
            // The static _Instance is cleared by reflection after Dispose, so no disposed form
            // stays held by the singleton.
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
            // This file does not exist and must be skipped without failing the archive.
            csl.Add(Path.Combine(sDir, "missing.xml"));
            csl.Add(Path.Combine(sDir, "b.csv"));

            // The archive comes back as bytes in memory, not written to disk.
            byte[] abZip = Archivation.ArchiveFiles(csl);

            Assert.NotNull(abZip);
            using (ZipFile zf = new ZipFile(new MemoryStream(abZip)))
            {
                // Entries are bare file names, without folders, in the order of the list and
                // without the missing file.
                Assert.Equal(new[] { "a.xml", "b.csv" }, zf.Cast<ZipEntry>().Select(e => e.Name).ToArray());
                using (StreamReader sr = new StreamReader(zf.GetInputStream(zf.GetEntry("b.csv"))))
                    Assert.Equal("1;2", sr.ReadToEnd());
            }
        }

        // A date kept in dtWrapper's XML comes back with its fractions and kind; text written before
        // in the current culture still reads.
        [Fact]
        public void DateWrapperKeepsTheDateThroughItsXml()
        {
            DateTime dt = new DateTime(2024, 5, 6, 7, 8, 9, 123, DateTimeKind.Utc);
            XmlSerializer xs = new XmlSerializer(typeof(dtWrapper));
            StringWriter sw = new StringWriter();
            // The "o" format keeps the milliseconds and the Utc kind; RoundtripKind on parsing
            // brings the kind back.
            xs.Serialize(sw, new dtWrapper { dtDate = dt.ToString("o") });
            DateTime dtBack = DateTime.Parse(((dtWrapper)xs.Deserialize(new StringReader(sw.ToString()))).dtDate, null, DateTimeStyles.RoundtripKind);
            Assert.Equal(dt, dtBack);
            Assert.Equal(DateTimeKind.Utc, dtBack.Kind);

            DateTime dtOld = new DateTime(2023, 2, 3, 14, 5, 0);
            // Text written with the current culture by ToString parses back with the same culture
            // to the same value.
            Assert.Equal(dtOld, DateTime.Parse(new dtWrapper { dtDate = dtOld.ToString() }.dtDate));
        }

        // Start puts the ellipsis before the kept tail, End after the kept head.
        [Fact]
        public void CompactPutsTheEllipsisWhereTheOptionSays()
        {
            Ui.Run(delegate
            {
                // At 150 pixels wide the label is far narrower than the text, so Compact must cut
                // it.
                using (Label lbl = new Label { Width = 150 })
                {
                    string sText = "Quarterly report of the north office, with the figures of all four branches";
                    string sEnd = Ellipsis.Compact(sText, lbl, Padding.Empty, EllipsisFormat.End);
                    // Dropping the last character assumes EllipsisChars is one character long; the
                    // rest must then be a head of the text.
                    Assert.True(sEnd.Length > 1 && sEnd.EndsWith(Ellipsis.EllipsisChars) && sText.StartsWith(sEnd.Substring(0, sEnd.Length - 1)), sEnd);
                    string sStart = Ellipsis.Compact(sText, lbl, Padding.Empty, EllipsisFormat.Start);
                    // With Start, the ellipsis leads and everything after it must be the tail of
                    // the text.
                    Assert.True(sStart.Length > 1 && sStart.StartsWith(Ellipsis.EllipsisChars) && sText.EndsWith(sStart.Substring(1)), sStart);
                }
            });
        }

        // With hover descriptions on, the mouse over a suggestion shows its entry's description
        // (a location's path), in the text box's list and in the combo box's.
        [Fact]
        public void SuggestionListsShowTheDescriptionOfTheHoveredEntry()
        {
            Ui.Run(delegate
            {
                using (Form frm = new Form())
                {
                    LocationInfo li = new LocationInfo { sPath = "C:\\Work\\Projects" };
                    SuggestionTextBox stb = new SuggestionTextBox { EnableHoverDescription = true, SuggestionList = new List<object> { li, "other" } };
                    // Top 40 keeps the combo box from overlapping the text box.
                    AutoCompleteComboBox accb = new AutoCompleteComboBox { EnableHoverDescription = true, Top = 40 };
                    accb.Items.Add(li);
                    accb.Items.Add("other");
                    frm.Controls.Add(stb);
                    frm.Controls.Add(accb);
                    frm.Show();
                    stb.Text = "proj";
                    accb.Text = "proj";
                    // Typing "proj" must open both suggestion lists before any hover is tried.
                    Assert.True(stb.IsSuggesting && accb.IsSuggesting);

                    // The list and tip fields have different names in the two controls, so each is
                    // passed in.
                    Assert.Equal(li.sPath, Hover(stb, "SuggestionListBox", "tip"));
                    Assert.Equal(li.sPath, Hover(accb, "suggestionBox", "description_tooltip"));
                }
            });
        }

        // Moves the mouse over the first entry of the control's suggestion list; returns the tip shown.
        static string Hover(Control c, string sList, string sTip)
        {
            ListBox lb = (ListBox)c.GetType().GetField(sList, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
            // The point two pixels inside the first item's rectangle falls on that item.
            Rectangle r = lb.GetItemRectangle(0);
            // OnMouseMove is protected, so it is invoked by reflection on the list box, standing
            // in for a real mouse move.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lb, new object[] { new MouseEventArgs(MouseButtons.None, 0, r.X + 2, r.Y + 2, 0) });
            ToolTip tip = (ToolTip)c.GetType().GetField(sTip, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
            // A control without a tip yet gives null, so the assertion shows a clear mismatch
            // instead of throwing.
            return tip == null ? null : tip.GetToolTip(lb);
        }

        // A disabled button cell paints its greyed text in a column that sets no font of its own.
        [Fact]
        public void DisabledButtonCellPaintsItsText()
        {
            Ui.Run(delegate
            {
                using (DataGridView dgv = new DataGridView { Width = 300, Height = 100 })
                using (Bitmap bmp = new Bitmap(300, 100))
                {
                    DataGridViewDisableButtonColumn col = new DataGridViewDisableButtonColumn();
                    ((DataGridViewDisableButtonCell)col.CellTemplate).Enabled = false;
                    dgv.Columns.Add(col);
                    dgv.Rows.Add("Go");
                    // Drawing to a bitmap forces the cell to paint; the test passes when painting
                    // throws nothing, with no check of pixels.
                    dgv.DrawToBitmap(bmp, new Rectangle(0, 0, 300, 100));
                }
            });
        }
    }
}
