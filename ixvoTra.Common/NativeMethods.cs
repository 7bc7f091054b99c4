using System.Runtime.InteropServices;

/// <summary>
/// ole32 structured storage check: S_OK (0) when the file is a compound file, S_FALSE (1) when it
/// is not.
/// </summary>
internal static class NativeMethods
{
    [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
    public static extern int StgIsStorageFile(string pwcsName);
}
