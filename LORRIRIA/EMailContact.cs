/*
 * Holds one mail participant's display name and address.
 */
namespace LORRIRIA
{
    public class EMailContact
    {
        public string sName;
        public string sAddress;
    }
}
