/*
 * Buckets an Office version into three ranges.
 */
using Office = ixvoTra.Common.Office;

namespace ixvoTra.Common.Outlook
{
    public enum OfficeSelection
    {
        Before2007,
        Before2010,
        EqualOrMoreThen2010,
        /// <summary>
        /// Unknown aliases Before2007; both equal 0.
        /// </summary>
        Unknown = Before2007
    }
}
