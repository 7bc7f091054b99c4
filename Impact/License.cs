using System;
using Impact.ImpactWS;

namespace Impact
{
    /// <summary>
    /// A licence as the Impact licence service answered it.
    /// </summary>
    public class License
    {
        public string sEnterprise;
        public LicenseStatus lsStatus;
        /// <summary>
        /// EULA accepted, as the service records it.
        /// </summary>
        public bool bWCLA;
        public int[] aiLicenseUsage;
        public DateTime dtRenewalDate;

        /// <summary>
        /// Key the service keeps the licence under: the MD5 of its serial.
        /// </summary>
        internal string sLicenseMD5;

        /// <summary>
        /// Set by TrialMaster.BlockLicense; a blocked licence passes no check.
        /// </summary>
        internal bool bBlocked;

        internal License(LicenseInfo Info, string sMD5)
        {
            sEnterprise = Info.sEnterprise;
            lsStatus = Info.lsStatus;
            bWCLA = Info.bWCLA;
            aiLicenseUsage = Info.aiLicenseUsage;
            dtRenewalDate = Info.dtRenewalDate;
            sLicenseMD5 = sMD5;
        }
    }
}
