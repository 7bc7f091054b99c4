/*
 * Runs Registrator's Main in this process three times with different switches and checks the
 * install log and the saved settings after each run. Before the first run, KeepPolicyInTemp points
 * the security policy levels at files in the temp folder, so Main's policy save lands there. A
 * fixed baseline comes first: the old log is deleted and the Incoming location is removed and
 * saved. Then "/i /U" must leave no log and unchanged settings, "/u" must log a COM failure with
 * settings unchanged, and "/I /q" must write the install path and a Default-tagged Incoming
 * location. The finally block restores the default install path and the tracer's log.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Policy;
using System.Security.Principal;
using System.Xml;
using ixvoTra.Common;
using Xunit;

namespace ixvoTra.Tests
{
    // Registrator's Main, called in this process as Registrator.exe would run it. Its install
    // folder is the folder of Application.ExecutablePath: here the xunit console runner's.
    public class RegistratorTests
    {
        /// <summary>
        /// The log that Main writes. It is deleted before the runs, so its existence afterwards
        /// comes only from them.
        /// </summary>
        static readonly string sLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixvoTra outlook addin", "ixvoTraInstallation.log");

        // Main saves the code-access policy; Mono keeps its machine and enterprise levels beside
        // machine.config (/etc/mono). The levels are loaded here from files in the temp folder
        // before anything loads them, so that the save stays there.
        static void KeepPolicyInTemp()
        {
            // Mono keeps the loaded policy levels in this private static field. The assertion
            // stops the test if the runtime has no such field.
            FieldInfo fi = typeof(SecurityManager).GetField("_hierarchy", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.NotNull(fi);
            string sDir = Path.Combine(Path.GetTempPath(), "policy");
            // A null field means no level has been loaded yet. A hierarchy loaded earlier is kept,
            // and the check at the end fails if it points outside the temp folder.
            if (fi.GetValue(null) == null)
            {
                Directory.CreateDirectory(sDir);
                ArrayList al = new ArrayList();
                foreach (PolicyLevelType plt in new[] { PolicyLevelType.Enterprise, PolicyLevelType.Machine, PolicyLevelType.User })
                {
                    // PolicyLevel has no public constructor, so each level is built through its
                    // non-public one from a name and a level type.
                    PolicyLevel pl = (PolicyLevel)Activator.CreateInstance(typeof(PolicyLevel), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { plt.ToString(), plt }, null);
                    // Loading from a path in the temp folder sets the level's StoreLocation to
                    // that file, which is what the check below relies on.
                    typeof(PolicyLevel).GetMethod("LoadFromFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pl, new object[] { Path.Combine(sDir, plt + ".config") });
                    al.Add(pl);
                }
                fi.SetValue(null, ArrayList.Synchronized(al));
            }
            foreach (PolicyLevel pl in (IEnumerable)fi.GetValue(null))
                Assert.StartsWith(sDir, pl.StoreLocation);
        }

        static void RunMain(params string[] asArgs)
        {
            // Main is static and not public, so it is found with NonPublic and called through
            // reflection with the argument array.
            MethodInfo mi = Assembly.Load("Registrator").GetType("Registrator.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Ui.Run gives Main an STA thread, closes its message boxes and rethrows anything it
            // threw.
            Ui.Run(() => mi.Invoke(null, new object[] { asArgs }));
        }

        [Fact]
        public void ArgumentsSelectInstallOrUninstallAndInstallWritesTheDefaultConfiguration()
        {
            // as root Main runs on; otherwise it would start an elevated copy of the runner and return
            Assert.True(new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator));
            // Has to run before RunMain, because the first policy load would otherwise read the
            // levels from the machine location.
            KeepPolicyInTemp();
            string sInstallDir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            Assert.True(File.Exists(Path.Combine(sInstallDir, "xunit.console.exe")), sInstallDir);
            string sIncoming = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Incoming");
            // Kept so the finally block can put it back for the tests that follow.
            string sDefaultPathOld = Configuration.__DefaultInstallationPath;
            try
            {
                if (File.Exists(sLog)) File.Delete(sLog);
                // Removing Incoming first lets the install run show that it adds the location
                // itself.
                Configuration.LocalInstance.Locations.RemoveAll(li => li.sPath == sIncoming);
                Configuration.LocalInstance.Save();
                // The saved settings text is the baseline that the first two runs must leave
                // unchanged.
                string sSettings = File.ReadAllText(Configuration.__sConfigFullpath);

                // With both /i and /U given, Main writes no log and changes nothing.
                RunMain("/i", "/U");
                Assert.False(File.Exists(sLog));
                Assert.Equal(sSettings, File.ReadAllText(Configuration.__sConfigFullpath));

                RunMain("/u");
                Assert.Contains("COM deregistration failed", File.ReadAllText(sLog));
                Assert.Equal(sSettings, File.ReadAllText(Configuration.__sConfigFullpath));

                int iBoxes = Ui.BoxCount;
                RunMain("/I", "/q");
                string sLogText = File.ReadAllText(sLog);
                Assert.Contains("COM registration failed", sLogText);
                Assert.Contains("Saved", sLogText);
                // The /q switch still lets this failure reach a message box, which the box closer
                // counts.
                Assert.True(Ui.BoxCount > iBoxes, "the failed backup upload was not reported");

                XmlDocument xd = new XmlDocument();
                xd.Load(Configuration.__sConfigFullpath);
                // The install path written is the runner's folder, which Main takes as its install
                // folder.
                Assert.Equal(sInstallDir, xd.SelectSingleNode("/Configuration/sInstallationPath").InnerText);
                LocationCollection lc;
                Assert.True(LocationCollection.Load(Configuration.__sLocationsFullpath, out lc));
                Assert.Contains("Default", lc.Get(sIncoming).cslLocationTags);
            }
            finally
            {
                Configuration.__DefaultInstallationPath = sDefaultPathOld;
                // Sets the tracer back to the add-in's log for whatever runs next in this process.
                Tracer.MakeAddinLog();
            }
        }
    }
}
