namespace Impact
{
    /// <summary>
    /// Outcome of a licence check. The start-up check, the 2007 and 2010 ribbons and the serial
    /// dialog name the same outcomes differently; the names of one outcome share its value.
    /// </summary>
    public enum LaunchCondition
    {
        /// <summary>
        /// No licence: the service refused it or did not answer, or it was blocked. The value a
        /// check starts from.
        /// </summary>
        Intrusion = 0,
        ILLEGAL = Intrusion,
        ExpiredLicense = Intrusion,
        SerialNumberNG = Intrusion,

        /// <summary>
        /// A trial the service grants.
        /// </summary>
        PassedTrial = 1,
        TRIAL = PassedTrial,
        Trial = PassedTrial,

        /// <summary>
        /// A licence the service grants.
        /// </summary>
        Passed = 2,
        BASIC = Passed,
        Limits = Passed,

        /// <summary>
        /// The ribbons' second licensed kind. No status of the service's answers maps to it.
        /// </summary>
        OVERFLOW = 3,
        Perpetual = OVERFLOW,

        /// <summary>
        /// An offline activation is already imported. Offline activations are never applied, so
        /// no check returns it.
        /// </summary>
        ProtectedSecurity = 4
    }
}
