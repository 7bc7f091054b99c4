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
    }
}
