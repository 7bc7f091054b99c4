using System;
using System.Security.Cryptography;
using System.Text;

namespace Impact
{
    /// <summary>
    /// 3DES (CBC, PKCS7) of a string to Base64 and back, with this client's own key. The same
    /// text always gives the same result, so an encoded hardware id stays comparable.
    /// </summary>
    internal static class TripleDESCrypt
    {
        static readonly byte[] abKey;
        static readonly byte[] abIV;

        static TripleDESCrypt()
        {
            // Key (24 bytes) and IV (8 bytes) are taken from the SHA-256 of the client's name.
            byte[] abHash;
            using (SHA256 sha = SHA256.Create())
                abHash = sha.ComputeHash(Encoding.UTF8.GetBytes("Impact.ImpactClient.TripleDESCrypt"));
            abKey = new byte[24];
            abIV = new byte[8];
            Array.Copy(abHash, 0, abKey, 0, 24);
            Array.Copy(abHash, 24, abIV, 0, 8);
        }

        /// <summary>
        /// Encrypt a string.
        /// </summary>
        /// <param name="sRaw">Plain text.</param>
        /// <returns>Base64 of the encrypted UTF-8 bytes.</returns>
        internal static string EncryptString(string sRaw)
        {
            using (TripleDES des = TripleDES.Create())
            using (ICryptoTransform ct = des.CreateEncryptor(abKey, abIV))
            {
                byte[] abData = Encoding.UTF8.GetBytes(sRaw);
                return Convert.ToBase64String(ct.TransformFinalBlock(abData, 0, abData.Length));
            }
        }

        /// <summary>
        /// Decrypt a string made by EncryptString.
        /// </summary>
        /// <param name="sEncoded">Base64 text.</param>
        /// <returns>Plain text.</returns>
        internal static string DecryptString(string sEncoded)
        {
            using (TripleDES des = TripleDES.Create())
            using (ICryptoTransform ct = des.CreateDecryptor(abKey, abIV))
            {
                byte[] abData = Convert.FromBase64String(sEncoded);
                return Encoding.UTF8.GetString(ct.TransformFinalBlock(abData, 0, abData.Length));
            }
        }
    }
}
