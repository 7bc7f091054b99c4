using System.IO;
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
    }
}
