/// <summary>
/// The same getters under the names DalveMex (frmIndex) and 002 (ChangePasswordForm) call them by.
/// </summary>
internal sealed partial class ImageResources
{
    internal static global::System.Drawing.Bitmap GetBitmapFirst() { return GetBitmap01(); }
    internal static global::System.Drawing.Bitmap GetBitmapSecond() { return GetBitmap02(); }
    internal static global::System.Drawing.Bitmap GetBitmapThird() { return GetBitmap03(); }
    internal static global::System.Drawing.Bitmap GetBitmapFourth() { return GetBitmap04(); }
    internal static global::System.Drawing.Bitmap GetBitmapFifth() { return GetBitmap05(); }
    internal static global::System.Drawing.Bitmap kc() { return GetBitmap06(); }
}
