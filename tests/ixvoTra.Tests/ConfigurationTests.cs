using System;
using System.IO;
using System.Reflection;
using ixvoTra.Common;
using Xunit;

namespace ixvoTra.Tests
{
    // test.sh runs the tests with HOME in a temporary folder, so these files are the tests' own.
    public class ConfigurationTests
    {
        [Fact]
        public void SettingsAndLocationsSavedAreReadBack()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "cfg_location");
            Directory.CreateDirectory(sFolder);
            Configuration cfg = Configuration.LocalInstance;
            cfg.bShowDropPanel = !cfg.bShowDropPanel;
            bool bExpected = cfg.bShowDropPanel;
            LocationInfo li = new LocationInfo();
            li.sPath = sFolder;
            li.cslLocationTags.Add("projects");
            cfg.Locations.Add(li);
            DropTemplate dt = new DropTemplate();
            dt.sLocation = sFolder;
            dt.sUserReference = "REF-7";
            cfg.dtcDropTemplates.Add(dt);
            cfg.Save();

            Configuration.RefreshLocal();
            Configuration back = Configuration.LocalInstance;
            Assert.Equal(bExpected, back.bShowDropPanel);
            Assert.True(back.Locations.Contains(sFolder));
            Assert.Contains("projects", back.Locations.Get(sFolder).cslLocationTags);
            Assert.Contains(back.dtcDropTemplates, t => t.sLocation == sFolder && t.sUserReference == "REF-7");
        }

        // A settings file cut in half, read at a program's start: default settings, no error box, and
        // the locations file is still listed and not written over by the next save.
        [Fact]
        public void DamagedSettingsFileGivesDefaultsAndKeepsTheLocations()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "cfg_damaged");
            Configuration.LocalInstance.Locations.Add(new LocationInfo() { sPath = sFolder });
            Configuration.LocalInstance.bShowDropPanel = true;
            Configuration.LocalInstance.Save();
            string sSettings = File.ReadAllText(Configuration.__sConfigFullpath);
            File.WriteAllText(Configuration.__sConfigFullpath, sSettings.Substring(0, sSettings.Length / 2));
            typeof(Configuration).GetField("_LocalInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            Ui.Run(delegate
            {
                int iBoxes = Ui.BoxCount;
                Configuration cfg = Configuration.LocalInstance;
                Assert.DoesNotContain(Ui.BoxesSince(iBoxes), s => s.Contains("InvalidOperationException") || s.Contains("NullReferenceException"));
                Assert.False(cfg.bShowDropPanel);
                Assert.True(cfg.Locations.Contains(sFolder));
                cfg.Save();
                Assert.Contains(sFolder, File.ReadAllText(Configuration.__sLocationsFullpath));
            });
        }

        // The organisation's settings file is missing when the common configuration is read: its
        // defaults go to the common file, and the user's own files keep their locations.
        [Fact]
        public void MissingCommonSettingsLeaveTheUsersFiles()
        {
            Ui.CloseMessageBoxes();
            string sFolder = Path.Combine(Path.GetTempPath(), "cfg_own");
            Configuration.LocalInstance.Locations.Add(new LocationInfo() { sPath = sFolder });
            Configuration.LocalInstance.Save();
            FieldInfo fiCommon = typeof(Configuration).GetField("_CommonInstance", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                Configuration.RefreshCommon();
                Assert.True(File.Exists(Configuration.__sCommonConfigFullpath));
                Configuration.RefreshLocal();
                Assert.True(Configuration.LocalInstance.Locations.Contains(sFolder));
            }
            finally
            {
                fiCommon.SetValue(null, null);
                File.Delete(Configuration.__sCommonConfigFullpath);
            }
        }

        // The program in a folder whose name has a space, as under "Program Files": the first load of
        // a settings file without an installation path stores that folder.
        [Fact]
        public void InstallationPathOfAFolderWithASpace()
        {
            Ui.CloseMessageBoxes();
            string sBin = Path.Combine(Path.GetTempPath(), "cfg install");
            Directory.CreateDirectory(sBin);
            foreach (string s in Directory.GetFiles(Path.GetDirectoryName(typeof(ConfigurationTests).Assembly.Location), "*.dll"))
            {
                File.Copy(s, Path.Combine(sBin, Path.GetFileName(s)), true);
            }
            string sOld = Configuration.LocalInstance.sInstallationPath;
            Configuration.LocalInstance.sInstallationPath = null;
            Configuration.LocalInstance.Save();
            try
            {
                AppDomain ad = AppDomain.CreateDomain("install", null, new AppDomainSetup() { ApplicationBase = sBin });
                try
                {
                    ad.DoCallBack(LoadLocal);
                }
                finally
                {
                    AppDomain.Unload(ad);
                }
                Configuration.RefreshLocal();
                Assert.Equal(sBin, Configuration.LocalInstance.sInstallationPath);
            }
            finally
            {
                Configuration.LocalInstance.sInstallationPath = sOld;
                Configuration.LocalInstance.Save();
            }
        }

        static void LoadLocal()
        {
            GC.KeepAlive(Configuration.LocalInstance);
        }

        // The earlier settings class: the organisation's file read without an installation path is
        // written back to itself, not over the user's file; a file read has its locations list; a
        // damaged user file gives the defaults.
        [Fact]
        public void OldSettingsFilesKeepToTheirOwnFiles()
        {
            Ui.CloseMessageBoxes();
            string sDefaultOld = OldConfiguration._sDefaultInstallationPath;
            try
            {
                OldConfiguration.RefreshLocal();
                OldConfiguration.LocalInstance.bShowDropPanel = true;
                OldConfiguration.LocalInstance.Save();
                OldConfiguration.RefreshCommon();
                OldConfiguration.CommonInstance.Save();
                OldConfiguration._sDefaultInstallationPath = Path.GetTempPath();
                OldConfiguration.RefreshCommon();
                OldConfiguration.RefreshLocal();
                Assert.True(OldConfiguration.LocalInstance.bShowDropPanel);

                OldConfiguration.RefreshCommon();
                Assert.NotNull(OldConfiguration.CommonInstance.lcLocations);

                File.WriteAllText(OldConfiguration._sConfigFullpath, "<OldConfiguration><_bFastDrop>");
                OldConfiguration.RefreshLocal();
                Assert.Equal(6, OldConfiguration.LocalInstance.ftFilename.Count);
            }
            finally
            {
                OldConfiguration._sDefaultInstallationPath = sDefaultOld;
            }
        }
    }
}
