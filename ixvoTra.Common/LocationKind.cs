using System.Xml.Serialization;

namespace ixvoTra.Common
{
    /// <summary>
    /// Where a location comes from. The Outlook code uses the ff* names for the same values; they
    /// are left out of the XML, so the locations files always hold the first names.
    /// </summary>
    public enum LocationKind
    {
        UserLocation = 0,
        CommonLocation = 1,
        SharedLocation = 2,
        [XmlIgnore]
        ffGeneral = UserLocation,
        [XmlIgnore]
        ffEnterprise = CommonLocation,
        [XmlIgnore]
        ffShared = SharedLocation
    }
}
