using System;
using System.IO;

namespace ixvoTra.Common.Outlook
{
    public static class FileNamer
    {
        /// <summary>
        /// Drops every character that is not allowed in a file name.
        /// </summary>
        public static string RemoveInvalidNameChars(string sName)
        {
            if (sName == null)
                return null;
            foreach (char cInvalid in Path.GetInvalidFileNameChars())
                sName = sName.Replace(cInvalid.ToString(), String.Empty);
            return sName;
        }
    }
}
