namespace LORRIRIA
{
    /// <summary>
    /// The knowledge base root's list of locations: one line per index folder, its name, the
    /// separator, then the location path.
    /// </summary>
    internal static class KB
    {
        public const string LOCATION_LIST = "locations.lst";
        public const string SEPARATOR = "|";
    }
}
