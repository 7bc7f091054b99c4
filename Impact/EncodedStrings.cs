// Stand-in for the client's hidden-string table: the encoded texts it held are not in this
// source and are not decoded. Each id is returned as its decimal text, the same fallback
// StringResources.GetString uses.
using System.Globalization;

namespace Impact
{
    internal static class EncodedStrings
    {
        internal static string Get(int iId)
        {
            return iId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
