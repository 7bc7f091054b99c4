/// <summary>
/// The hidden-string look-up of 001. Its data is not in the first commit, so each id comes back as
/// its decimal text, as StringResources.GetString does without its data.
/// </summary>
internal static class a
{
    internal static string ag(int iId)
    {
        return iId.ToString();
    }
}
