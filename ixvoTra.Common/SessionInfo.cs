/// <summary>
/// The session's licence key, the one the Impact service expects as sLicenseMD5.
/// </summary>
public static class SessionInfo
{
    public static string gu()
    {
        return Impact.Licensing.GetFullLicensedLocationId();
    }
}
