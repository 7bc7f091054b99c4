using System;

namespace Impact
{
    /// <summary>
    /// Result of the admin authentication started by ImpactClient.StartTryAuthAdmin.
    /// </summary>
    public class TryAuthResult : EventArgs
    {
        /// <summary>
        /// True when the service accepted the password.
        /// </summary>
        public bool AuthPassed;

        /// <summary>
        /// Owner of the licence, as the service names it.
        /// </summary>
        public string LicenseOwner;

        /// <summary>
        /// Licence description, fetched only after a passed check. A field, because it is filled
        /// as an out argument.
        /// </summary>
        public string LicenseDescription;
    }
}
