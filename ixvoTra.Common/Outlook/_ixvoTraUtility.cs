namespace ixvoTra.Common.Outlook
{
    public static class _ixvoTraUtility
    {
        /// <summary>
        /// Separates the user reference from the location path in a filing reference
        /// ("reference|path"). A path cannot contain it.
        /// </summary>
        public const string __seFilerDelimiter = "|";
    }
}
