using System.Drawing;

namespace ixvoTra.Common.Office
{
    /// <summary>
    /// Turns an image into the picture object Office puts on command bar buttons and form regions.
    /// </summary>
    public static class OfficeImageConverter
    {
        public static stdole.IPictureDisp Convert(Image imgImage)
        {
            if (imgImage == null)
                return null;
            return new stdole.StdPicture(imgImage);
        }
    }
}
