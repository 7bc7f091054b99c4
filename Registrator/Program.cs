/*
 * Registers or unregisters the add-in according to command-line switches. It works only when
 * elevated. /u removes the add-in's COM registrations with regasm, then removes its FullTrust code
 * groups from the machine security policy. /i adds those code groups, then installs any bundled
 * interop MSI packages on a worker thread while an optional progress form is pumped. After that it
 * registers the COM DLLs and prepares the configuration. The install directory, regasm path and
 * progress form are static state shared by all methods, and Main must set the regasm path before
 * either COM method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
#region using
using System.IO;
using System.Diagnostics;
using System.Security.Policy;
using System.Security;
using System.Threading;
using ixvoTra.Common;
using System.Security.Principal;
using System.ComponentModel;
using System.Collections;
#endregion

namespace Registrator
{
    class Program
    {
        #region Fields
        private static readonly string sExecutible = System.Windows.Forms.Application.ExecutablePath;
        private static readonly FileInfo fiExe = new FileInfo(sExecutible);
        /// <summary>
        /// Every DLL, EXE and MSI the installer looks for is resolved relative to the folder
        /// holding the running executable.
        /// </summary>
        private static readonly string sInstallDirectory = fiExe.DirectoryName;
        private static readonly string sProductName = "ixvoTra Outlook Addin";

        /// <summary>
        /// Stays null until Main picks the 32-bit or 64-bit regasm location.
        /// </summary>
        private static string sRegAsmPath = null;
        private static string sLogPath = null;
        /// <summary>
        /// Created only when not silent; the worker thread touches it only under the same silent
        /// check.
        /// </summary>
        private static frmInstalling fInstallationProgress = null;
        #endregion

        #region Main method
        /// <summary>
        /// If the process is not already elevated, CheckPermissions starts an elevated copy and
        /// this instance returns. Switches are matched case-insensitively against /i, /u, /q and
        /// /x64, and anything else is ignored, so with no recognised switch nothing is installed or
        /// removed.
        /// </summary>
        [STAThread]
        static void Main(string[] asParams)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            if (!CheckPermissions()) return;

            bool bInstall = false;
            bool bUninstall = false;
            bool bSilent = false;
            bool bIs64bit = false;
            foreach (string sParam in asParams)
            {
                if (sParam.ToLower() == "/i") bInstall = true;
                if (sParam.ToLower() == "/u") bUninstall = true;
                if (sParam.ToLower() == "/q") bSilent = true;
                if (sParam.ToLower() == "/x64") bIs64bit = true;
            }
            try
            {
                // Any failure in this block falls back to the fixed C:\Windows paths below. For
                // example, a missing WINDIR variable makes Path.Combine throw on null.
                sLogPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ixvoTra outlook addin\\ixvoTraInstallation.log";
                Tracer.MakeInstallLog(sLogPath);
                // /x64 selects the Framework64 copy of regasm; both choices point at the .NET 2.0
                // runtime folder.
                sRegAsmPath = System.IO.Path.Combine(Environment.GetEnvironmentVariable(@"WINDIR"), bIs64bit ? @"Microsoft.NET\Framework64\v2.0.50727\regasm.exe" : @"Microsoft.NET\Framework\v2.0.50727\regasm.exe");
            }
            catch (Exception)
            {
                sRegAsmPath = bIs64bit ? @"C:\Windows\Microsoft.NET\Framework64\v2.0.50727\regasm.exe" : @"C:\Windows\Microsoft.NET\Framework\v2.0.50727\regasm.exe";
            }

            if (bInstall && bUninstall)
            {
                // user is playing games with us
                // force no-go action
                return;
            }

            if (bUninstall)
            {
                // COM registrations are removed before the code groups that granted the DLLs their
                // trust.
                UnregisterCOM();
                UninstallPolicies();
            }

            if (bInstall)
            {
                // Policies are added before anything from the install folder is run. Without /q
                // the form is created and shown on this thread before the worker starts, because
                // the worker calls into it.
                InstallPolicies();
                if (!bSilent)
                {
                    System.Windows.Forms.Application.DoEvents();
                    fInstallationProgress = new frmInstalling();
                    fInstallationProgress.Show();
                }
                // The worker receives the silent flag as its object argument. This thread spins on
                // DoEvents until the worker ends, so the form keeps painting and the worker's
                // SetProgress calls, which Invoke onto this thread, can be processed; a plain Join
                // would block them.
                Thread thrInstallPrereqisites = new Thread(new ParameterizedThreadStart(InstallPrerequisites));
                thrInstallPrereqisites.Start(bSilent);
                while(thrInstallPrereqisites.IsAlive)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                if (!bSilent)
                {
                    fInstallationProgress.Close();
                    fInstallationProgress = null;
                }
                // COM registration waits until every prerequisite package has finished installing.
                RegisterCOM();
                Tracer.LogInfo("Starting to make a default config...");
                // The installation path is stored before the default configuration is made, and
                // the outdated-location check reads the configuration afterwards.
                SetInstallationPath();
                Configuration.MakeDefault();
                CheckForOutdatedLocations();
            }
        }
        #endregion

        /// <summary>
        /// Runs its body once per configuration. While bLocationsPrepared is false, it recursively
        /// deletes every subfolder of the add-in's local data folder, keeping files that sit
        /// directly in it, such as the installation log. It then sets the flag and saves, so later
        /// installs skip the cleanup. Exceptions here, including a missing folder, are not caught
        /// and propagate out of Main.
        /// </summary>
        private static void CheckForOutdatedLocations()
        {
            if (!Configuration.LocalInstance.bLocationsPrepared)
            {
                string sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixvoTra outlook addin");
                string[] sSubFolders = Directory.GetDirectories(sPath);
                foreach (string s in sSubFolders)
                {
                    Directory.Delete(s, true);
                }
                Configuration.LocalInstance.bLocationsPrepared = true;
                Configuration.LocalInstance.Save();
            }
        }


        #region Private utilities
        /// <summary>
        /// Stores this executable's folder as the default installation path, saves, then reloads
        /// the local configuration; any failure is handed to ProcessException.DoProcess.
        /// </summary>
        private static void SetInstallationPath()
        {
            try
            {
                Configuration.__DefaultInstallationPath = sInstallDirectory;
                Configuration.LocalInstance.Save();
                Configuration.RefreshLocal();
            }
            catch (Exception e)
            {
                ProcessException.DoProcess(e);
            }
        }
        /// <summary>
        /// Returns true only for members of the local Administrators role. Otherwise it tries an
        /// elevated restart, ignores whether that started, and returns false so Main exits.
        /// </summary>
        private static bool CheckPermissions()
        {
            WindowsPrincipal pricipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            bool hasAdministrativeRight = pricipal.IsInRole(WindowsBuiltInRole.Administrator);

            if (!hasAdministrativeRight)
            {
                RunElevated(System.Windows.Forms.Application.ExecutablePath);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Starts the file with the runas verb, which raises the UAC prompt, and passes on this
        /// process's arguments. Index 0 of GetCommandLineArgs is the program itself and is skipped,
        /// so arguments /i and /q become "/i /q". Returns true when the process starts and false
        /// when Process.Start throws Win32Exception.
        /// </summary>
        private static bool RunElevated(string sFilename)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.Verb = "runas";
            processInfo.FileName = sFilename;
            processInfo.Arguments = "";
            for (int iParam = 1; iParam < Environment.GetCommandLineArgs().Length; ++iParam)
            {
                processInfo.Arguments += (iParam == 1 ? "" : " ") + Environment.GetCommandLineArgs()[iParam];
            }
            try
            {
                Process.Start(processInfo);
                return true;
            }

            catch (Win32Exception)
            {
                //Do nothing. Probably the user canceled the UAC window
            }
            return false;

        }
        /// <summary>
        /// Invokes RegAsm utility to register managed component in Windows Registry.
        /// </summary>
        private static void RegisterCOM()
        {
            // Regasm must exist at sRegAsmPath. Each of the three add-in DLLs is registered only
            // if it is present in the install folder, so absent versions are skipped. /codebase
            // records the DLL's file location and /tlb also exports a type library. Each run is
            // awaited before the next starts, and any exception skips the remaining registrations
            // and is only logged.
            try
            {
                if (File.Exists(sRegAsmPath))
                {
                    Tracer.LogInfo("Starting COM registrations...");

                    string sDLL2003 = Path.Combine(sInstallDirectory, "ixvoTra.Outlook2003.dll");
                    string sDLL2007 = Path.Combine(sInstallDirectory, "ixvoTra.Outlook2007.dll");
                    string sDLL2010 = Path.Combine(sInstallDirectory, "ixvoTra.Outlook2010.dll");

                    if (File.Exists(sDLL2003))
                    {
                        Tracer.LogInfo("Registering COM for 2003, next is RegAsm output...");
                        Process process = new Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(sRegAsmPath, "\"" + sDLL2003 + "\" /register /codebase /tlb");
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                        process.WaitForExit();
                        // Output is read after regasm exits, turned into bytes with the default
                        // ANSI code page, and decoded again as code page 866 before logging.
                        string sRegAsmOutput = Encoding.GetEncoding(866).GetString(Encoding.Default.GetBytes(process.StandardOutput.ReadToEnd()));
                        Tracer.LogInfo(sRegAsmOutput);
                        Tracer.LogInfo("Registering COM for 2003 is finished");
                    }
                    if (File.Exists(sDLL2007))
                    {
                        Tracer.LogInfo("Registering COM for 2007, next is RegAsm output...");
                        Process process = new Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(sRegAsmPath, "\"" + sDLL2007 + "\" /register /codebase /tlb");
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                        process.WaitForExit();
                        string sRegAsmOutput = Encoding.GetEncoding(866).GetString(Encoding.Default.GetBytes(process.StandardOutput.ReadToEnd()));
                        Tracer.LogInfo(sRegAsmOutput);
                        Tracer.LogInfo("Registering COM for 2007 is finished");
                    }
                    if (File.Exists(sDLL2010))
                    {
                        Tracer.LogInfo("Registering COM for 2010, next is RegAsm output...");
                        Process process = new Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(sRegAsmPath, "\"" + sDLL2010 + "\" /register /codebase /tlb");
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                        process.WaitForExit();
                        string sRegAsmOutput = Encoding.GetEncoding(866).GetString(Encoding.Default.GetBytes(process.StandardOutput.ReadToEnd()));
                        Tracer.LogInfo(sRegAsmOutput);
                        Tracer.LogInfo("Registering COM for 2010 is finished");
                    }
                }
                else
                {
                    Tracer.LogInfo(string.Format("COM registration failed, registrator '{0}' is not accessible. Seems .NET is not installed!", sRegAsmPath));
                }
            }
            catch (Exception e)
            {
                Tracer.LogInfo("ERROR: " + e);
            }
        }
        /// <summary>
        /// Invokes RegAsm utility to unregister managed component in Windows Registry.
        /// </summary>
        private static void UnregisterCOM()
        {
            // Mirrors RegisterCOM with /unregister: the same DLLs, presence checks and logging,
            // and an exception likewise ends the remaining steps.
            try
            {
                if (File.Exists(sRegAsmPath))
                {
                    Tracer.LogInfo("Starting COM deregistrations...");

                    string sDLL2003 = Path.Combine(sInstallDirectory, "ixvoTra.Outlook2003.dll");
                    string sDLL2007 = Path.Combine(sInstallDirectory, "ixvoTra.Outlook2007.dll");
                    string sDLL2010 = Path.Combine(sInstallDirectory, "ixvoTra.Outlook2010.dll");

                    if (File.Exists(sDLL2003))
                    {
                        Tracer.LogInfo("Unregistering COM for 2003, next is RegAsm output...");
                        Process process = new Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(sRegAsmPath, "\"" + sDLL2003 + "\" /unregister");
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                        process.WaitForExit();
                        string sRegAsmOutput = Encoding.GetEncoding(866).GetString(Encoding.Default.GetBytes(process.StandardOutput.ReadToEnd()));
                        Tracer.LogInfo(sRegAsmOutput);
                        Tracer.LogInfo("Unegistering COM for 2003 is finished");
                    }
                    if (File.Exists(sDLL2007))
                    {
                        Tracer.LogInfo("Unregistering COM for 2007, next is RegAsm output...");
                        Process process = new Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(sRegAsmPath, "\"" + sDLL2007 + "\" /unregister");
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                        process.WaitForExit();
                        string sRegAsmOutput = Encoding.GetEncoding(866).GetString(Encoding.Default.GetBytes(process.StandardOutput.ReadToEnd()));
                        Tracer.LogInfo(sRegAsmOutput);
                        Tracer.LogInfo("Unregistering COM for 2007 is finished");
                    }
                    if (File.Exists(sDLL2010))
                    {
                        Tracer.LogInfo("Unregistering COM for 2010, next is RegAsm output...");
                        Process process = new Process();
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(sRegAsmPath, "\"" + sDLL2010 + "\" /unregister");
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                        process.WaitForExit();
                        string sRegAsmOutput = Encoding.GetEncoding(866).GetString(Encoding.Default.GetBytes(process.StandardOutput.ReadToEnd()));
                        Tracer.LogInfo(sRegAsmOutput);
                        Tracer.LogInfo("Unregistering COM for 2010 is finished");
                    }
                }
                else
                {
                    Tracer.LogInfo(string.Format("COM deregistration failed, registrator '{0}' is not accessible. Seems .NET is not installed!", sRegAsmPath));
                }
            }
            catch (Exception e)
            {
                Tracer.LogInfo("ERROR: " + e);
            }
        }
        /// <summary>
        /// Easy way to get Machine policy level.
        /// </summary>
        private static PolicyLevel MachinePolicyLevel
        {
            // PolicyHierarchy enumerates the Enterprise, Machine and User levels in that order, so
            // after the second MoveNext, Current is the Machine level.
            get
            {
                IEnumerator policyEnumerator = SecurityManager.PolicyHierarchy();
                policyEnumerator.MoveNext();
                policyEnumerator.MoveNext();
                return (PolicyLevel)policyEnumerator.Current;
            }
        }
        /// <summary>
        /// Runs on the worker thread started by Main, with the silent flag boxed as its argument.
        /// Each interop MSI found in the Prerequisites subfolder is installed by msiexec, one after
        /// another, and progress is reported as completed over found. With only the 2003 and 2010
        /// packages present, the calls are 0/2, 1/2 and 2/2. A missing folder does nothing, and
        /// exceptions are logged and end the thread, which lets Main continue.
        /// </summary>
        private static void InstallPrerequisites(object obSilent)
        {
            try
            {

                bool bSilent = (bool)obSilent;
                DirectoryInfo diPrerequisites = new DirectoryInfo(Path.Combine(sInstallDirectory, @"Prerequisites\"));

                if (diPrerequisites.Exists)
                {
                    string sPathOutlook2003PIA = Path.Combine(diPrerequisites.FullName, "o2003pia.msi");
                    string sPathOutlook2007PIA = Path.Combine(diPrerequisites.FullName, "o2007pia.msi");
                    string sPathOutlook2010PIA = Path.Combine(diPrerequisites.FullName, "o2010pia.msi");
                    // /qn runs msiexec without any user interface; {0} takes the package path
                    // inside quotes.
                    string sSetupParamsFormat = @"/i ""{0}"" /qn";
                    string sMsiexecExePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msiexec.exe");

                    bool bCan2003 = File.Exists(sPathOutlook2003PIA), bCan2007 = File.Exists(sPathOutlook2007PIA), bCan2010 = File.Exists(sPathOutlook2010PIA);
                    int iPendingFiles = 0, iCompletedFiles = 0;
                    if (bCan2003) iPendingFiles++;
                    if (bCan2007) iPendingFiles++;
                    if (bCan2010) iPendingFiles++;
                    // Matches Main, which creates the form only when not silent; with no packages
                    // found the bar is set to 0 of 0.
                    if (!bSilent) fInstallationProgress.SetProgress(iCompletedFiles, iPendingFiles);

                    if (bCan2003)
                    {
                        // ExecProcess waits for msiexec and only logs its exit code, so a failed
                        // package neither stops the next one nor changes the count.
                        ExecProcess(sMsiexecExePath, string.Format(sSetupParamsFormat, sPathOutlook2003PIA));
                        iCompletedFiles++;
                        if (!bSilent) fInstallationProgress.SetProgress(iCompletedFiles, iPendingFiles);
                    }
                    if (bCan2007)
                    {
                        ExecProcess(sMsiexecExePath, string.Format(sSetupParamsFormat, sPathOutlook2007PIA));
                        iCompletedFiles++;
                        if (!bSilent) fInstallationProgress.SetProgress(iCompletedFiles, iPendingFiles);
                    }
                    if (bCan2010)
                    {
                        ExecProcess(sMsiexecExePath, string.Format(sSetupParamsFormat, sPathOutlook2010PIA));
                        iCompletedFiles++;
                        if (!bSilent) fInstallationProgress.SetProgress(iCompletedFiles, iPendingFiles);
                    }
                    // Keeps the thread alive briefly after the last update, so the form can show
                    // the final value before Main sees the thread end and closes it.
                    Thread.Sleep(200);
                }
            }
            catch (Exception e)
            {
                Tracer.LogInfo("ERROR: " + e);
            }
        }

        /// <summary>
        /// Starts the program, waits for it to exit, and logs its exit code. When sWaitForExit
        /// names a process without ".exe", it then waits for the first running process of that
        /// name, if there is one, and logs that code too. Every exception, including a program that
        /// cannot be started, is logged and swallowed.
        /// </summary>
        private static void ExecProcess(string sProcessName, string sArguments, string sWaitForExit = null)
        {
            try
            {
                Tracer.LogInfo("Launching <\"" + sProcessName + "\" " + sArguments + ">" + (string.IsNullOrEmpty(sWaitForExit) ? "..." : " and waiting process \"" + sWaitForExit + ".exe\" for exit..."));
                ProcessStartInfo processStartInformer = new ProcessStartInfo(sProcessName, sArguments);
                processStartInformer.CreateNoWindow = true;
                Process processAccessor = new Process();
                processAccessor.StartInfo = processStartInformer;
                processAccessor.Start();
                processAccessor.WaitForExit();
                Tracer.LogInfo("Process \"" + Path.GetFileName(sProcessName) + "\" has exited with code " + processAccessor.ExitCode);
                if (!string.IsNullOrEmpty(sWaitForExit))
                {
                    Process[] processes = Process.GetProcessesByName(sWaitForExit);
                    if (processes.Length > 0)
                    {
                        processes[0].WaitForExit();
                        Tracer.LogInfo("Awaited process \"" + processes[0].ProcessName + ".exe\" was exit with code " + processes[0].ExitCode);
                    }
                }
            }
            catch (Exception e)
            {
                Tracer.LogInfo("ERROR: " + e);
            }
        }

        /// <summary>
        /// Prefix of the code group names inserted for this installation.
        /// </summary>
        private static string sCodeGroupPrefix
        {
            // Including the folder keeps groups from different install folders apart. For
            // "C:\Addin", a file "a.dll" gets the group name "[ixvoTra Outlook
            // Addin]C:\Addina.dll", with no separator.
            get { return "[" + sProductName + "]" + sInstallDirectory; }
        }
        /// <summary>
        /// Installs policies.
        /// </summary>
        private static void InstallPolicies()
        {
            // Adds one FullTrust union code group per DLL and EXE directly in the install folder
            // to the root of the machine policy, each matched by its file URL, skipping this
            // executable. If C:\Addin holds a.dll, b.exe and this program, two groups are added,
            // named with the prefix plus "a.dll" and "b.exe". An exception skips SavePolicy and is
            // only logged.
            try
            {
                PolicyLevel pl = MachinePolicyLevel;
                System.Security.PermissionSet ps = pl.GetNamedPermissionSet("FullTrust");
                // With the Nothing attribute the statement is neither exclusive nor level-final,
                // so these grants are unioned with those of other matching groups.
                PolicyStatement policyStatement = new PolicyStatement(ps, PolicyStatementAttribute.Nothing);

                string sPolicyName = sCodeGroupPrefix;
                string[] sFiles = Directory.GetFiles(sInstallDirectory, "*.dll");
                string[] sExes = Directory.GetFiles(sInstallDirectory, "*.exe");

                string[] sAssemblies = new string[sFiles.Length + sExes.Length];

                sFiles.CopyTo(sAssemblies, 0);
                sExes.CopyTo(sAssemblies, sFiles.Length);

                foreach (string sAssembly in sAssemblies)
                {
                    // An exact, case-sensitive comparison of full paths is all that keeps this
                    // executable out.
                    if (sAssembly != fiExe.FullName)
                    {
                        UrlMembershipCondition fileCondition = new UrlMembershipCondition(sAssembly);
                        CodeGroup group = new UnionCodeGroup(fileCondition, policyStatement);
                        group.Name = sPolicyName + Path.GetFileName(sAssembly);

                        pl.RootCodeGroup.AddChild(group);
                    }
                }

                // Save policy
                SecurityManager.SavePolicy();
            }
            catch (Exception e)
            {
                Tracer.LogInfo("ERROR: " + e);
            }
        }
        /// <summary>
        /// Uninstalls previously inserted policies.
        /// </summary>
        private static void UninstallPolicies()
        {
            // Removes from the machine policy root every group that GetPolicyCodeGroups returns
            // and whose name starts with the prefix, then saves. A null result from
            // GetPolicyCodeGroups makes the loop throw, which is logged, and the policy is then
            // not saved.
            try
            {
                PolicyLevel pl = MachinePolicyLevel;
                string sPolicyName = sCodeGroupPrefix;
                CodeGroup[] groups = GetPolicyCodeGroups(pl.RootCodeGroup);

                foreach (CodeGroup group in groups)
                {
                    if (group.Name.StartsWith(sPolicyName))
                    {
                        pl.RootCodeGroup.RemoveChild(group);
                    }
                }

                // Save policy
                SecurityManager.SavePolicy();
            }
            catch (Exception e)
            {
                Tracer.LogInfo("ERROR: " + e);
            }
        }
        /// <summary>
        /// Gets all child code groups of a specified code group.
        /// </summary>
        /// <param name="root">Root code group.</param>
        /// <returns>All child code groups.</returns>
        private static CodeGroup[] GetPolicyCodeGroups(CodeGroup root)
        {
            // Walks the tree depth first and collects every descendant, at any depth, whose name
            // begins with the prefix and is longer than it, so a group named exactly the prefix is
            // left out. A group's children are searched whether or not the group itself matched.
            // On any exception it hands the error to ProcessException and returns null.
            try
            {
                string strPrefix = sCodeGroupPrefix;
                List<CodeGroup> groups = new List<CodeGroup>();
                foreach (CodeGroup group in root.Children)
                {
                    if (group.Name.Length > strPrefix.Length && group.Name.Substring(0, strPrefix.Length) == strPrefix)
                    {
                        groups.Add(group);
                    }
                    if (group.Children.Count > 0)
                    {
                        groups.AddRange(GetPolicyCodeGroups(group));
                    }
                }
                return groups.ToArray();
            }
            catch (Exception e)
            {
                ProcessException.DoProcess(e);
                return null;
            }
        }
        #endregion

    }
}
