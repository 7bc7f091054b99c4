/*
 * Holds an entry ID and a store ID as public, writable fields.
 */
namespace ixvoTra.Common.Outlook
{
    public class SentItemData
    {
        public string EntryId;
        public string StoreId;

        /// <summary>
        /// Leaves both fields null.
        /// </summary>
        public SentItemData()
        {
        }

        public SentItemData(string sEID, string sSID)
        {
            EntryId = sEID;
            StoreId = sSID;
        }
    }
}
