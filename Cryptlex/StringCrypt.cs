// Stand-in for the string decryptor the proxy's method names pass through: nothing is decoded,
// the argument is returned unchanged. The proxy therefore finds no web method by these names,
// and every call fails inside Invoke.
namespace Cryptlex
{
    internal static class StringCrypt
    {
        internal static string Decrypt(string sEncoded)
        {
            return sEncoded;
        }
    }
}
