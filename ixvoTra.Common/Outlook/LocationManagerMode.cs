/*
 * Names the modes a location manager can run in.
 */
namespace ixvoTra.Common.Outlook
{
    public enum LocationManagerMode
    {
        Filing,
        /// <summary>
        /// Normal aliases Filing; both equal 0, so DisabledFiling is 1.
        /// </summary>
        Normal = Filing,
        DisabledFiling,
        FilingOnSend,
        RulesSelection,
        SearchSelection
    }
}
