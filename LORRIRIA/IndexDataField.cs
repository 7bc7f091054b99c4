/*
 * Pairs a stored field name with its untyped value; EMailData builds and reads lists of these.
 */
namespace LORRIRIA
{
    public class IndexDataField
    {
        public string sName;
        public object oValue;

        public IndexDataField(string Name, object Value)
        {
            sName = Name;
            oValue = Value;
        }
    }
}
