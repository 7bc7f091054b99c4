namespace LORRIRIA
{
    /// <summary>
    /// Placeholder for the hidden-string decoder: its data is not here, so it returns the id as
    /// decimal text.
    /// </summary>
    internal static class ResourceStringDecoder
    {
        public static string ResolveString(int iId)
        {
            return iId.ToString();
        }
    }
}
