/// <summary>
/// The hidden-string look-up. Its data is missing, so each id comes back as its decimal text,
/// as StringResources.GetString does without its data.
/// </summary>
internal static class StringTable
{
    internal static string GetString(int iId)
    {
        return iId.ToString();
    }
}
