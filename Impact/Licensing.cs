using System;
using System.Security.Cryptography;
using System.Text;
using Impact.ImpactWS;
using ixvoTra.Common;

namespace Impact
{
    /// <summary>
    /// Licence of this machine. Every decision is the licence service's: a licence is applied
    /// only from its answer, asked through ImpactClient, and without an answer every check
    /// refuses.
    /// </summary>
    public static class Licensing
    {
        /// <summary>
        /// Why the service refused a serial or an IP licence.
        /// </summary>
        public enum BrokenLicenseCase
        {
            BlockedSerial,
            OverUsage,
            Expired,
            BlockedMachine,
            NoReaccess
        }

        /// <summary>
        /// Licence applied from the last service answer, or null if none was applied.
        /// </summary>
        public static License CurrentLicense { get; private set; }

        /// <summary>
        /// Ask the service for this machine's licence again and apply its answer: by the key of the
        /// current licence if there is one, otherwise by IP.
        /// </summary>
        /// <param name="dtTrialOrigin">Trial start sent with the request.</param>
        /// <returns>Condition of the licence now applied.</returns>
        public static LaunchCondition UpdateLicense(DateTime dtTrialOrigin)
        {
            string sMD5 = GetFullLicensedLocationId();
            if (string.IsNullOrEmpty(sMD5))
                ApplyLicenseByIP(dtTrialOrigin);
            else
                ApplyLicense(dtTrialOrigin, sMD5);
            return GetCondition(CurrentLicense);
        }

        /// <summary>
        /// Check the current licence. Without one it is asked from the service first.
        /// </summary>
        public static LaunchCondition CheckCurrentLicense()
        {
            if (CurrentLicense == null)
                return UpdateLicense(TrialMaster.GetTrialOrigin());
            return GetCondition(CurrentLicense);
        }

        /// <summary>
        /// Ask the service whether a serial is valid for this machine, without applying it.
        /// </summary>
        /// <returns>True if the service grants a licence or a trial.</returns>
        public static bool TrySerial(DateTime dtTrialOrigin, string sSerial, out LaunchCondition Reason, out BrokenLicenseCase BrokenReason)
        {
            LicenseInfo Info;
            if (!RequestBySerial(dtTrialOrigin, GetSerialMD5(sSerial), out Info))
            {
                // Not confirmed by the service: refused like a blocked serial.
                Reason = LaunchCondition.SerialNumberNG;
                BrokenReason = BrokenLicenseCase.BlockedSerial;
                return false;
            }
            Reason = GetCondition(Info.lsStatus, out BrokenReason);
            return IsGranted(Reason);
        }

        /// <summary>
        /// Ask the service whether this machine holds a licence by its IP, without applying it.
        /// </summary>
        /// <returns>True if the service grants a licence or a trial.</returns>
        public static bool TryIp(DateTime dtTrialOrigin, out LaunchCondition Reason, out BrokenLicenseCase BrokenReason)
        {
            LicenseInfo Info;
            if (!RequestByIP(dtTrialOrigin, out Info))
            {
                Reason = LaunchCondition.SerialNumberNG;
                BrokenReason = BrokenLicenseCase.BlockedSerial;
                return false;
            }
            Reason = GetCondition(Info.lsStatus, out BrokenReason);
            return IsGranted(Reason);
        }

        /// <summary>
        /// Ask the service for the licence of a serial and apply its answer.
        /// </summary>
        /// <returns>True if the service answered; the current licence is left as it was otherwise.</returns>
        public static bool ApplyLicenseBySerial(DateTime dtTrialOrigin, string sSerial)
        {
            return ApplyLicense(dtTrialOrigin, GetSerialMD5(sSerial));
        }

        /// <summary>
        /// Ask the service for the licence of this machine by its IP and apply its answer.
        /// </summary>
        /// <returns>True if the service answered; the current licence is left as it was otherwise.</returns>
        public static bool ApplyLicenseByIP(DateTime dtTrialOrigin)
        {
            LicenseInfo Info;
            if (!RequestByIP(dtTrialOrigin, out Info))
                return false;
            CurrentLicense = new License(Info, Info.lId == null ? null : Info.lId.sCurrentMD5);
            // The hardware id the licence was given for keeps its network interface from now on.
            ImpactClient.SetupIfaceId();
            return true;
        }

        /// <summary>
        /// Apply an activation text received offline. Such a text cannot be verified against the
        /// service, so none is applied.
        /// </summary>
        /// <returns>Always false, with the message and caption to show.</returns>
        public static bool TryToApplyOfflineLicense(string sActivation, out string sMessage, out string sTitle)
        {
            sMessage = "The activation text cannot be verified. Please activate by serial number or by IP address while connected.";
            sTitle = "Offline activation";
            return false;
        }

        /// <summary>
        /// Key the service keeps the applied licence under (the MD5 of its serial, as
        /// ImpactClient.LicenseUsageBySerial sends it).
        /// </summary>
        /// <returns>The key, or an empty string if no licence is applied.</returns>
        public static string GetFullLicensedLocationId()
        {
            License l = CurrentLicense;
            if (l == null || l.sLicenseMD5 == null)
                return string.Empty;
            return l.sLicenseMD5;
        }

        static bool ApplyLicense(DateTime dtTrialOrigin, string sMD5)
        {
            LicenseInfo Info;
            if (!RequestBySerial(dtTrialOrigin, sMD5, out Info))
                return false;
            CurrentLicense = new License(Info, sMD5);
            ImpactClient.SetupIfaceId();
            return true;
        }

        static string GetSerialMD5(string sSerial)
        {
            // Same form as ImpactClient.LicenseUsageBySerial.
            return BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(sSerial))).Replace(EncodedStrings.Get(-344691967), string.Empty);
        }

        static bool RequestBySerial(DateTime dtTrialOrigin, string sMD5, out LicenseInfo Info)
        {
            Info = null;
            try
            {
                MachineId mId = ImpactClient.CreateMachineId();
                mId.dtTrialStarted = dtTrialOrigin;
                return ImpactClient.Instance.GetLicenseInfoBySerial(mId, (LicenseId)ImpactClient.GetLicId(sMD5), out Info) && Info != null;
            }
            catch (Exception err)
            {
                // Whatever else the request throws is no answer either.
                ImpactClient.LastErr = err;
                return false;
            }
        }

        static bool RequestByIP(DateTime dtTrialOrigin, out LicenseInfo Info)
        {
            Info = null;
            try
            {
                MachineId mId = ImpactClient.CreateMachineId();
                mId.dtTrialStarted = dtTrialOrigin;
                return ImpactClient.Instance.GetLicenseInfoByIP(mId, out Info) && Info != null;
            }
            catch (Exception err)
            {
                ImpactClient.LastErr = err;
                return false;
            }
        }

        static LaunchCondition GetCondition(License l)
        {
            if (l == null || l.bBlocked)
                return LaunchCondition.Intrusion;
            BrokenLicenseCase BrokenReason;
            return GetCondition(l.lsStatus, out BrokenReason);
        }

        /// <summary>
        /// Condition of a status the service answered.
        /// </summary>
        static LaunchCondition GetCondition(LicenseStatus lsStatus, out BrokenLicenseCase BrokenReason)
        {
            BrokenReason = BrokenLicenseCase.BlockedSerial;
            switch (lsStatus)
            {
                case LicenseStatus.STATUS_OK:
                case LicenseStatus.STATUS_FREE:
                    return LaunchCondition.Passed;
                case LicenseStatus.STATUS_TRIAL:
                    return LaunchCondition.PassedTrial;
                case LicenseStatus.STATUS_OVERUSAGE:
                    BrokenReason = BrokenLicenseCase.OverUsage;
                    break;
                case LicenseStatus.STATUS_EXPIRED:
                    BrokenReason = BrokenLicenseCase.Expired;
                    break;
                case LicenseStatus.STATUS_BLOCKED_MACHINE:
                    BrokenReason = BrokenLicenseCase.BlockedMachine;
                    break;
                case LicenseStatus.STATUS_NO_REACCESS:
                    BrokenReason = BrokenLicenseCase.NoReaccess;
                    break;
            }
            // STATUS_BLOCKED, lsUninitialized and lsEulaPending grant nothing either.
            return LaunchCondition.SerialNumberNG;
        }

        static bool IsGranted(LaunchCondition Condition)
        {
            return Condition == LaunchCondition.Passed || Condition == LaunchCondition.PassedTrial;
        }
    }
}
