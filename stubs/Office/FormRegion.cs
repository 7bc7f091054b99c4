// Stands in for Outlook's object model: the form-region interface an add-in implements (FormRegionStartup)
// and the region object Outlook hands it. The host program shows a region's title and icon, not its layout.
namespace Microsoft.Office.Interop.Outlook
{
    public interface FormRegionStartup
    {
        object GetFormRegionStorage(string FormRegionName, object Item, int LCID, OlFormRegionMode FormRegionMode, OlFormRegionSize FormRegionSize);
        void BeforeFormRegionShow(FormRegion FormRegion);
        object GetFormRegionManifest(string FormRegionName, int LCID);
        object GetFormRegionIcon(string FormRegionName, int LCID, OlFormRegionIcon Icon);
    }

    public class FormRegion
    {
        public FormRegion()
        {
        }
    }
}
