namespace LORRIRIA
{
    /// <summary>
    /// Contains the details of a search result
    /// </summary>
    public class SearchResultItem
    {
        /// <summary>
        /// The weight of the result (how close to the search terms)
        /// </summary>
        public float fWeight;

        /// <summary>
        /// The search result fields 
        /// </summary>
        public StrStrDic ssdDocumentFields;
    }
}
