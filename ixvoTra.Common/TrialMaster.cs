using System;
using System.Globalization;
using System.IO;
using Impact;
using Impact.ImpactWS;

namespace ixvoTra.Common
{
    /// <summary>
    /// Trial side of the licence check. The trial start is recorded here and sent with each
    /// licence request; whether a trial runs is the licence service's answer, never a local date.
    /// </summary>
    public static class TrialMaster
    {
        static readonly string sTrialOriginPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Impact", "ixvoTra", "ixvoTraTrial.dat");

        /// <summary>
        /// Get the start of the trial, recording it (UTC) at the first call.
        /// </summary>
        public static DateTime GetTrialOrigin()
        {
            DateTime dtOrigin;
            if (File.Exists(sTrialOriginPath)
                && DateTime.TryParse(File.ReadAllText(sTrialOriginPath).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dtOrigin)
                && dtOrigin.Kind == DateTimeKind.Utc)
                return dtOrigin;

            // No record yet, or one that cannot be read: the trial starts now.
            dtOrigin = DateTime.UtcNow;
            Directory.CreateDirectory(Path.GetDirectoryName(sTrialOriginPath));
            File.WriteAllText(sTrialOriginPath, dtOrigin.ToString("o", CultureInfo.InvariantCulture));
            return dtOrigin;
        }

        /// <summary>
        /// Mark the current licence blocked, so that no later check passes it.
        /// </summary>
        public static void BlockLicense()
        {
            License l = Licensing.CurrentLicense;
            if (l != null)
                l.bBlocked = true;
        }

        /// <summary>
        /// Check without any window whether the trial runs: true only while the service's answer
        /// applied last grants a trial and has not been blocked.
        /// </summary>
        public static bool SilentTrialCheck()
        {
            License l = Licensing.CurrentLicense;
            return l != null && !l.bBlocked && l.lsStatus == LicenseStatus.STATUS_TRIAL;
        }
    }
}
