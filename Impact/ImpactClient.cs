using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using System.Management;
using System.Text.RegularExpressions;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Impact
{
    /// <summary>
    /// High-level Impact Server client.
    /// </summary>
    public class ImpactClient
    {
        #region Instance
        #region Paths
        static readonly string sHWIDFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + EncodedStrings.Get(-344691821);
        static readonly string sBackupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + EncodedStrings.Get(-344691791);
        readonly static string sNetflowNicIdFext = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + EncodedStrings.Get(-344691746);
        static readonly string sNicIdFext = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + EncodedStrings.Get(-344691719);
        static NetworkInterface _nic = null;
        #endregion
        /// <summary>
        /// Impact Server web-service client.
        /// </summary>
        ImpactWS.ImpactService _client;

        /// <summary>
        /// Cached hardware ID.
        /// </summary>
        static string lastHWId;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        static ImpactClient _inst;

        /// <summary>
        /// Password of the pending admin authentication.
        /// </summary>
        string _lastTryAuthPassword;

        /// <summary>
        /// Last call exception.
        /// </summary>
        internal static Exception LastErr;
        /// <summary>
        /// Admintool authentication result called.
        /// </summary>
        EventHandler<TryAuthResult> _TryAuthCallback; //called when authentication will be done

        /// <summary>
        /// Client constructor.
        /// </summary>
        private ImpactClient()
        {
            _client = new Impact.ImpactWS.ImpactService();
            // Milliseconds, so 15 seconds. The per-call proxies below use the same value.
            _client.Timeout = 15000;

            // A blocking call made during construction, so the first Instance access can wait up
            // to the 15-second timeout. On failure GetExternalIP returns its fallback instead of
            // throwing.
            SetExternalIP(GetExternalIP());

            // Runs when the call started by StartTryAuthAdmin completes. If no callback is set the
            // result is dropped. Both paths clear the pending password, so it is held only while a
            // check is in flight.
            _client.TryAuthCompleted += new ImpactWS.TryAuthCompletedEventHandler((_, e) =>
                {
                    if (_TryAuthCallback == null) return;

                    if (e.Error != null)
                    {
                        LastErr = e.Error;
                        _lastTryAuthPassword = null;

                        // The result properties of a failed call rethrow its error, so none is read.
                        _TryAuthCallback(this, new TryAuthResult { AuthPassed = false });
                        return;
                    }

                    var res = new TryAuthResult { AuthPassed = e.Result, LicenseOwner = e.LicensedTo };

                    // Only a passed check fetches the description. This is a blocking call that
                    // uses the pending password, so the password must be cleared after it, not
                    // before.
                    if (e.Result)
                        _client.GetDescription(Licensing.GetFullLicensedLocationId(), _lastTryAuthPassword, out res.LicenseDescription);

                    _lastTryAuthPassword = null;
                    _TryAuthCallback(this, res);
                });
        }

        #region Properties
        /// <summary>
        /// Get last license check information.
        /// </summary>
        public Impact.ImpactWS.LicenseInfo CurrentInfo { get; private set; }
        void SetLicenseInfo(Impact.ImpactWS.LicenseInfo Info)
        {
            this.CurrentInfo = Info;
        }

        public static string ClientVersion { get; set; }

        /// <summary>
        /// Get host external IP as string. Can be empty.
        /// </summary>
        public string ExternalIP { get; private set; }
        void SetExternalIP(string IP)
        {
            this.ExternalIP = IP;
        }

        /// <summary>
        /// Get instance of the Impact Client.
        /// </summary>
        public static ImpactClient Instance
        {
            get
            {
                if (_inst == null)
                    _inst = new ImpactClient();
                return _inst;
            }
        }
        #endregion

        #region Network
        /// <summary>
        /// Get MAC from the saved NIC or from the first interface that has a physical address.
        /// </summary>
        /// <param name="bRemoveDelimeters">'true' to remove delimeters from MAC string representation.</param>
        /// <returns>String representation of MAC address or null if NIC not found.</returns>
        public static string GetMACAddress(bool bRemoveDelimeters)
        {
            // A saved interface id takes priority. Otherwise the first interface with a non-empty
            // physical address is used. Either way _nic is set as a side effect, so SetupIfaceId
            // can persist the choice.
            NetworkInterface[] ifaces = NetworkInterface.GetAllNetworkInterfaces();

            var macs = new List<string>();
            var nics = new List<NetworkInterface>();

            string id = GetIfaceIdFromFile();
            if (!string.IsNullOrEmpty(id))
            {
                foreach (var iface in ifaces)
                {
                    if (iface.Id == GetIfaceIdFromFile())
                    {
                        _nic = iface;
                        return BitConverter.ToString(iface.GetPhysicalAddress().GetAddressBytes()).Replace(EncodedStrings.Get(-344691967), bRemoveDelimeters ? string.Empty : EncodedStrings.Get(-344691959));
                    }
                }
            }

            foreach (var iface in ifaces)
            {
                if (!String.IsNullOrEmpty(iface.GetPhysicalAddress().ToString()) && iface.GetPhysicalAddress().ToString() != String.Empty)
                {
                    macs.Add(BitConverter.ToString(iface.GetPhysicalAddress().GetAddressBytes()).Replace('-', ':'));
                    nics.Add(iface);
                }
            }

            // Cleared when nothing is found, so SetupIfaceId then writes nothing.
            _nic = nics.Count > 0 ? nics[0] : null;

            // Null means no interface had an address. GetHwId concatenates null as an empty part.
            return macs.Count > 0 ? bRemoveDelimeters ? macs[0].Replace(EncodedStrings.Get(-344691959), string.Empty) : macs[0] : null;
        }

        /// <summary>
        /// Get host external IP as string.
        /// </summary>
        /// <returns>String - IP or emist string in case of exception.</returns>
        public string GetExternalIP()
        {
            try
            {
                return _client.GetIP();
            }
            catch (Exception)
            {
                // Any exception is swallowed here, so ExternalIP is always set, even when offline.
                return EncodedStrings.Get(-344691919);
            }
        }

        /// <summary>
        /// Persists the interface chosen by the last GetMACAddress call, and does nothing if none
        /// was chosen. Later calls then prefer this interface over enumeration order, which keeps
        /// the MAC part of the hardware ID stable.
        /// </summary>
        internal static void SetupIfaceId()
        {
            if (_nic == null)
                return;
            if (File.Exists(sNetflowNicIdFext))
                File.Delete(sNetflowNicIdFext);
            File.WriteAllText(sNetflowNicIdFext, _nic.Id);
        }

        private static string GetIfaceIdFromFile()
        {
            var fi = new FileInfo(sNetflowNicIdFext);
            // An empty file counts as no saved id.
            if (fi.Exists && fi.Length > 0)
                return File.ReadAllText(sNetflowNicIdFext);

            return null;
        } 
        #endregion

        #region Misc
        /// <summary>
        /// Generate unique hardware ID related string.
        /// </summary>
        /// <returns>HWID string.</returns>
        public static string GetHwId(bool Encoded)
        {
            // Each part falls back to a fixed value if its lookup throws, so one failing query
            // does not abort the ID. The part order, the separator and the machine name all feed
            // the result. Changing any of them, or renaming the machine, yields a different ID.
            string strBaseboardYMFR = string.Empty; //Manufacturer
            try
            {
                strBaseboardYMFR = GetBaseBoardManufacturer(strBaseboardYMFR);
            }
            catch
            {
                strBaseboardYMFR = EncodedStrings.Get(-344691929);
            }

            string strBaseboardYSERIAL = string.Empty;
            try
            {
                strBaseboardYSERIAL = GetBaseBoardSerialNumber();
            }
            catch
            {
                strBaseboardYSERIAL = EncodedStrings.Get(-344691884);
            }

            string strMACIDX = string.Empty;
            try
            {
                strMACIDX = GetMACAddress(true);
            }
            catch
            {
                strMACIDX = EncodedStrings.Get(-344691903);
            }

            string res = strBaseboardYMFR + EncodedStrings.Get(-344691959).ToString()
                + strBaseboardYSERIAL + EncodedStrings.Get(-344691959).ToString()
                + strMACIDX + EncodedStrings.Get(-344691959).ToString()
                + Environment.MachineName;

            // With Encoded set, the joined string is 3DES-encrypted before it is returned.
            return Encoded ? TransCode(res) : res;
        }

        /// <summary>
        /// Getting serial number of PhysicalMedia (that OS loaded from).
        /// THis can be wrong for cloned machines!
        /// </summary>
        /// <returns>String representation of PhysicalMedia serial number.</returns>
        static string GetBaseBoardSerialNumber()
        {
            // Three chained WMI lookups, keyed on the root of the system folder. The first finds
            // an entry whose property contains that root. The second finds the entry tied to it. A
            // regex group taken from that entry builds the third query. If an earlier match fails,
            // later steps run with empty strings and the method returns an empty string. A null
            // property makes Contains throw, and GetHwId catches that and uses its fallback.
            string rootdrive = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System)).TrimEnd(EncodedStrings.Get(-344691842).ToCharArray());
            ManagementObjectSearcher search = new ManagementObjectSearcher(EncodedStrings.Get(-344691866));
            ManagementObjectCollection collection = search.Get();

            string strDevice = string.Empty;
            foreach (ManagementObject obj in collection)
            {
                if ((obj[EncodedStrings.Get(-344692043)] as string).Contains(rootdrive))
                {
                    strDevice = obj[EncodedStrings.Get(-344692059)] as string;
                    break;
                }
            }

            string strDiskSN = string.Empty, strDiskID = string.Empty;
            search = new ManagementObjectSearcher(EncodedStrings.Get(-344692012));
            foreach (ManagementObject obj in search.Get())
            {
                if (obj[EncodedStrings.Get(-344692043)] as string == strDevice)
                {
                    strDiskID = obj[EncodedStrings.Get(-344692059)] as string;
                    break;
                }
            }

            Match m = Regex.Match(strDiskID, EncodedStrings.Get(-344691999));
            string strDiskX = m.Groups[1].Value;

            string strSN = string.Empty;
            search = new ManagementObjectSearcher(EncodedStrings.Get(-344692180) + strDiskX + EncodedStrings.Get(-344692101));
            foreach (ManagementObject obj in search.Get())
            {
                strSN = obj[EncodedStrings.Get(-344692125)] as string;
                // Only the first result is used.
                break;
            }

            return strSN;
        }

        /// <summary>
        /// THis can be wrong for cloned machines!
        /// </summary>
        /// <param name="strBaseboardYMFR">Value returned when no board is found.</param>
        /// <returns>Baseboard manufacturer.</returns>
        private static string GetBaseBoardManufacturer(string strBaseboardYMFR)
        {
            string WmiQuery = EncodedStrings.Get(-344692336);
            ManagementObjectSearcher search = new ManagementObjectSearcher(WmiQuery);
            ManagementObjectCollection collection = search.Get();

            // If there are several results, the last one wins. If there are none, the value passed
            // in is returned unchanged.
            foreach (ManagementObject mo in collection)
            {
                strBaseboardYMFR = (string)mo[EncodedStrings.Get(-344692318)];
            }
            return strBaseboardYMFR;
        }

        internal static object GetLicId(string HashMD5)
        {
            var l = new ImpactWS.LicenseId();
            l.sCurrentMD5 = HashMD5;
            // Takes the first two and the last two characters of the hash. For "A1B2C3D4" these
            // are "A1" and "D4". A null hash, or one shorter than two characters, throws.
            l.sFirstMiniKey = l.sCurrentMD5.Substring(0, 2);
            l.sSecondMiniKey = l.sCurrentMD5.Substring(l.sCurrentMD5.Length - 2, 2);
            return l;
        }

        /// <summary>
        /// Generate filled machine info.
        /// </summary>
        /// <returns>MachineId - filled or null.</returns>
        internal static Impact.ImpactWS.MachineId CreateMachineId()
        {
            // Computed once per process and cached. Hardware changes after the first call are not
            // picked up until restart.
            if (string.IsNullOrEmpty(lastHWId))
                lastHWId = GetHwId(true);

            var m = new ImpactWS.MachineId();
            m.sHWId = lastHWId;
            // Reading Instance may create the singleton, and its constructor makes a network call
            // to get the IP.
            m.sIP = Instance.ExternalIP;
            m.sComputerName = Environment.MachineName;
            // Falls back to the workgroup when no domain is returned.
            m.sDomainOrNetworkGroupName = Network.GetDomain() ?? Network.GetWorkgroup();
            m.sVersion = ImpactClient.ClientVersion;
            return m;
        }
        #endregion

        #region WA
        /// <summary>
        /// Query last license information by IP. If data is incomplete or invalid status code is other than COMPLETE you must get/update license information by serial number.
        /// This method may be used on uninitialized client and app startup.
        /// </summary>
        /// <returns>True if successed, false if error occurred (see LastErr).</returns>
        internal bool GetLicenseInfoByIP(Impact.ImpactWS.MachineId Info, out Impact.ImpactWS.LicenseInfo LicInfo)
        {
            LicInfo = null;
            try
            {
                // The trial start is sent as UTC. A Local or Unspecified value is treated as local
                // time and converted. The caller's MachineId is modified in place.
                if (Info.dtTrialStarted.Kind != DateTimeKind.Utc)
                    Info.dtTrialStarted = Info.dtTrialStarted.ToUniversalTime();
                LicInfo = _client.GetLicenseInfoByIP(Info);
                // The renewal date is returned to callers as local time. Values not marked UTC are
                // left as received.
                if (LicInfo.dtRenewalDate.Kind == DateTimeKind.Utc)
                    LicInfo.dtRenewalDate = LicInfo.dtRenewalDate.ToLocalTime();
                return true;
            }
            catch (SoapException err)
            {
                // Only SOAP and web errors are caught and recorded. Other exceptions propagate.
                // LastErr is never cleared on success, so it may hold an older error.
                LastErr = err;

                return false;
            }
            catch (WebException err)
            {
                LastErr = err;

                return false;
            }
        }

        /// <summary>
        /// Query license information by serial number. Call this to update license information including baseId and using rules.
        /// This method is mandatory on initialized client.
        /// </summary>
        /// <param name="Info">MachineId of a caller.</param>
        /// <returns>True if successed, false if error occurred (see LastErr).</returns>
        internal bool GetLicenseInfoBySerial(Impact.ImpactWS.MachineId Info, ImpactWS.LicenseId licenseId, out Impact.ImpactWS.LicenseInfo LicInfo)
        {
            LicInfo = null;
            try
            {
                if (Info.dtTrialStarted.Kind != DateTimeKind.Utc)
                    Info.dtTrialStarted = Info.dtTrialStarted.ToUniversalTime();
                LicInfo = _client.GetLicenseInfoBySerial(licenseId, Info);
                if (LicInfo.dtRenewalDate.Kind == DateTimeKind.Utc)
                    LicInfo.dtRenewalDate = LicInfo.dtRenewalDate.ToLocalTime();
                return true;
            }
            catch (SoapException err)
            {
                LastErr = err;

                return false;
            }
            catch (WebException err)
            {
                LastErr = err;

                return false;
            }
        }

        /// <summary>
        /// None of the three usage queries catch exceptions.
        /// </summary>
        public int[] LicenseUsageBySerial(string sSerial)
        {
            // The serial's MD5 hash is sent instead of the serial itself. The hash is built from
            // the UTF-8 bytes, and a null serial throws.
            string sMD5 = BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(sSerial))).Replace(EncodedStrings.Get(-344691967), string.Empty);
            return _client.LicenseUsageBySerial(sMD5);
        }

        public int[] LicenseUsageBySerial()
        {
            return _client.LicenseUsageBySerial(Licensing.GetFullLicensedLocationId());
        }

        public int[] LicenseUsageByIp()
        {
            return _client.LicenseUsageByIP(CreateMachineId());
        }

        /// <summary>
        /// Get common configuration XML stored on server.
        /// </summary>
        /// <param name="Result">Out, returned XML.</param>
        /// <returns>True if successed, false if error occurred.</returns>
        public bool GetCommonConfigXML(out string Result)
        {
            Result = null;
            try
            {
                // A fresh proxy with its own timeout shadows the shared field for this one call.
                var _client = new ImpactWS.ImpactService();
                _client.Timeout = 15000;
                Result = _client.GetConfigXML(Licensing.GetFullLicensedLocationId());
                return true;
            }
            catch (SoapException)
            {
                return false;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Set common configuration XML stored on server.
        /// </summary>
        /// <param name="XML">New XML.</param>
        /// <param name="Password">Update password.</param>
        /// <returns>True if successed, false if error occurred.</returns>
        public bool SetCommonConfigXML(string XML, string Password)
        {
            try
            {
                // Empty XML or an empty password is rejected locally, without a server call.
                if (string.IsNullOrEmpty(XML) || string.IsNullOrEmpty(Password))
                    return false;
                var _client = new ImpactWS.ImpactService();
                _client.Timeout = 15000;
                return _client.SetConfigXML(Licensing.GetFullLicensedLocationId(), Password, XML);
            }
            catch (SoapException)
            {
                return false;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Get common locations XML stored on server.
        /// </summary>
        /// <param name="Result">Out, returned XML.</param>
        /// <returns>True if successed, false if error occurred.</returns>
        public bool GetCommonLocationsXML(out string Result)
        {
            Result = null;
            try
            {
                var _client = new ImpactWS.ImpactService();
                _client.Timeout = 15000;
                Result = _client.GetLocationsXML(Licensing.GetFullLicensedLocationId());
                return true;
            }
            catch (SoapException)
            {
                return false;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Set common locations XML stored on server.
        /// </summary>
        /// <param name="XML">New XML.</param>
        /// <param name="Password">Update password.</param>
        /// <returns>True if successed, false if error occurred.</returns>
        public bool SetCommonLocationsXML(string XML, string Password)
        {
            try
            {
                if (string.IsNullOrEmpty(XML) || string.IsNullOrEmpty(Password))
                    return false;
                var _client = new ImpactWS.ImpactService();
                _client.Timeout = 15000;
                return _client.SetLocationsXML(Licensing.GetFullLicensedLocationId(), Password, XML);
            }
            catch (SoapException)
            {
                return false;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Set shared locations machine part XML stored on server.
        /// </summary>
        /// <param name="XML">New XML.</param>
        /// <returns>True if successed, false if error occurred.</returns>
        public bool SetSharedLocationsXML(string XML)
        {
            try
            {
                if (string.IsNullOrEmpty(XML))
                    return false;
                var _client = new ImpactWS.ImpactService();
                _client.Timeout = 15000;
                return _client.SetSharedLocationsXML(Licensing.GetFullLicensedLocationId(), XML);
            }
            catch (SoapException)
            {
                return false;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Get shared locations - machine part XML stored on server
        /// </summary>
        /// <param name="Result">Out, returned XML.</param>
        /// <returns>True if successed, false if error occurred.</returns>
        public bool GetSharedLocations(out string Result)
        {
            Result = null;
            try
            {
                var _client = new ImpactWS.ImpactService();
                _client.Timeout = 15000;
                Result = _client.GetSharedLocationsXML(Licensing.GetFullLicensedLocationId());
                return true;
            }
            catch (SoapException)
            {
                return false;
            }
            catch (WebException)
            {
                return false;
            }
        }

        public void WriteBackup(byte[] abData)
        {
            DateTime dt = DateTime.Now;
            // The description is built from the user, the machine, the location id and the local
            // time. Time parts are not zero-padded, so 09:05:03 becomes 9, 5 and 3. Exceptions
            // propagate.
            _client.WriteBackup(Licensing.GetFullLicensedLocationId(), abData, EncodedStrings.Get(-344692272) + Environment.UserName + EncodedStrings.Get(-344692278) + Environment.MachineName + EncodedStrings.Get(-344692228) + Licensing.GetFullLicensedLocationId() + EncodedStrings.Get(-344692458) + dt.Hour + EncodedStrings.Get(-344691967) + dt.Minute + EncodedStrings.Get(-344691967) + dt.Second + EncodedStrings.Get(-344692465) + dt.Day + EncodedStrings.Get(-344692425) + dt.Month + EncodedStrings.Get(-344692425) + dt.Year + EncodedStrings.Get(-344692417));
        }

        /// <summary>
        /// Decode string with 3DES.
        /// </summary>
        /// <param name="Encoded">Encoded string.</param>
        /// <returns>Decoded string.</returns>
        public static string DeTransCode(string Encoded)
        {
            return TripleDESCrypt.DecryptString(Encoded);
        }

        /// <summary>
        /// Encode string with 3DES.
        /// </summary>
        /// <param name="Raw">Raw string.</param>
        /// <returns>Encoded string.</returns>
        public static string TransCode(string Raw)
        {
            string t = TripleDESCrypt.EncryptString(Raw);
            return t;
        }

        /// <summary>
        /// Getting WCF redirecting rules from Impact server.
        /// </summary>
        public bool GetRulesXml(ref string Result)
        {
            Result = null;
            try
            {
                var _client = new Impact.ImpactWS.ImpactService();
                _client.Timeout = 15000;
                // The server's return value is passed through, and Result is whatever the server
                // put in the out parameter.
                return _client.GetRulesXML(Licensing.GetFullLicensedLocationId(), out Result);
            }
            catch (SoapException)
            {
                return false;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Check admin password asynchroniously.
        /// </summary>
        /// <param name="AdminPassword">Admin password.</param>
        /// <param name="AuthResultCallback">Callback to process authorization result.</param>
        /// <returns>True if process started, false if not.</returns>
        public bool StartTryAuthAdmin(string AdminPassword, EventHandler<TryAuthResult> AuthResultCallback)
        {
            string sSerial = Licensing.GetFullLicensedLocationId();
            // No call is started without a location id or a callback. The previous callback then
            // stays in place.
            if (string.IsNullOrEmpty(sSerial))
                return false;
            if (AuthResultCallback == null)
                return false;

            // Only one callback is held; a later StartTryAuthAdmin replaces the earlier one.
            _TryAuthCallback = AuthResultCallback;

            // The completion handler reads this value to fetch the license description, then
            // clears it; it is set before the call starts, which may complete at once.
            _lastTryAuthPassword = AdminPassword;
            _client.TryAuthAsync(sSerial, AdminPassword);

            return true;
        }

        public void Ping(out bool DataCorrupted)
        {
            // The server is expected to echo the token reversed. Any other reply, including null,
            // sets DataCorrupted. For example, sending "QWERTYUIOPAS" expects "SAPOIUYTREWQ". Call
            // exceptions are not caught.
            string Token = GenerateToken(12);
            char[] arr = Token.ToCharArray();
            Array.Reverse(arr);
            string reversedToken = new string(arr);
            string test = _client.Ping(Token);
            DataCorrupted = (test != reversedToken);
        }

        /// <summary>
        /// One generator shared by all instances, seeded from the low bits of the current tick
        /// count.
        /// </summary>
        static Random _rnd = new Random((int)DateTime.Now.Ticks);
        string GenerateToken(int len)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                // NextDouble is in [0, 1), so the code is 65..90, the uppercase letters A to Z.
                // For example, 0.5 gives floor(78.0) = 78, which is 'N'.
                char newchar = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * _rnd.NextDouble() + 65)));
                sb.Append(newchar);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A false return means either "not required" or a failed call. Check LastErr to tell them
        /// apart.
        /// </summary>
        public bool CheckRulesMergeRequired()
        {
            try
            {
                var info = CreateMachineId();
                return _client.CheckMachineRulesMergeRequired(Licensing.GetFullLicensedLocationId(), info, true);
            }
            catch (SoapException err)
            {
                LastErr = err;
                return false;
            }
            catch (WebException err)
            {
                LastErr = err;
                return false;
            }
        }

        public bool CheckCommonRulesRemoveOnMergeRequired()
        {
            try
            {
                var info = CreateMachineId();
                return _client.CheckMachineRemoveRulesOnMerge(Licensing.GetFullLicensedLocationId(), info, true);
            }
            catch (SoapException err)
            {
                LastErr = err;
                return false;
            }
            catch (WebException err)
            {
                LastErr = err;
                return false;
            }
        }

        public bool CheckRulesClearRequired()
        {
            try
            {
                var info = CreateMachineId();
                return _client.CheckMachineRulesClearRequired(Licensing.GetFullLicensedLocationId(), info, true);
            }
            catch (SoapException err)
            {
                LastErr = err;
                return false;
            }
            catch (WebException err)
            {
                LastErr = err;
                return false;
            }
        }
        #endregion
        #endregion
    }
}
