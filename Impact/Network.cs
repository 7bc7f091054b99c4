using System;
using System.Management;
using System.Net.NetworkInformation;

namespace Impact
{
    /// <summary>
    /// Domain or workgroup of this machine, sent to the licence service in the MachineId.
    /// </summary>
    internal static class Network
    {
        /// <summary>
        /// Get the DNS domain the machine belongs to.
        /// </summary>
        /// <returns>Domain name or null if the machine is not in a domain.</returns>
        internal static string GetDomain()
        {
            string sDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            return string.IsNullOrEmpty(sDomain) ? null : sDomain;
        }

        /// <summary>
        /// Get the workgroup of the machine from WMI.
        /// </summary>
        /// <returns>Workgroup name or null if it cannot be read.</returns>
        internal static string GetWorkgroup()
        {
            try
            {
                using (ManagementObjectSearcher search = new ManagementObjectSearcher("SELECT Workgroup FROM Win32_ComputerSystem"))
                {
                    foreach (ManagementObject mo in search.Get())
                        return mo["Workgroup"] as string;
                }
            }
            catch (Exception)
            {
                // WMI missing or refused: no workgroup.
            }
            return null;
        }
    }
}
