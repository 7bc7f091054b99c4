using System.Resources;

namespace ixvoTra.Common.Outlook
{
    public static class Localization
    {
        /// <summary>
        /// Messages shared by the forms of this library (Common.resx).
        /// </summary>
        public static readonly ResourceManager sResxCommon = new ResourceManager("ixvoTra.Common.Outlook.Common", typeof(Localization).Assembly);
    }
}
