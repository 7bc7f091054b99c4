/*
 * Holds the scored documents that a text search returned for one index, each stored as a field
 * dictionary with a weight. Items are appended with Add and read back either grouped by one
 * field's value or as joined paths. GetFilePaths and ContainsFilename both build a path by joining
 * the same two decoded field names in the same order.
 */
using System;

namespace LORRIRIA
{
    /// <summary>
    /// Encapsulates the result of a text search.
    /// </summary>
    public class SearchResult
    {
        /// <summary>
        /// List of documents and their score
        /// </summary>
        public System.Collections.Generic.List<SearchResultItem> lsDocuments;
        /// <summary>
        /// Set once by the constructor and exposed read-only through IndexId; nothing here changes
        /// it afterwards.
        /// </summary>
        private string msIndexId;

        public SearchResult(string IndexId)
        {
            lsDocuments = new System.Collections.Generic.List<SearchResultItem>();
            Initialize(IndexId);
        }

        public string IndexId
        {
            get { return msIndexId; }
        }

        private void Initialize(string sIndexId)
        {
            msIndexId = sIndexId;
        }

        public void Clear()
        {
            lsDocuments.Clear();
        }
        public int Count
        {
            get { return lsDocuments.Count; }
        }

        /// <summary>
        /// The dictionary is stored by reference, so later changes to it also show in this result.
        /// </summary>
        public void Add(StrStrDic ssdSearchItem, float fWeight)
        {
            lsDocuments.Add(new SearchResultItem() 
            { 
                fWeight = fWeight, ssdDocumentFields = ssdSearchItem 
            });
        }

        /// <summary>
        /// Organizes the contents of the search results by the value of the specified field
        /// </summary>
        public void GroupByFieldValues(string sFieldName, out System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<SearchResultItem>> dicGroups)
        {
            dicGroups = new System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<SearchResultItem>>();

            for (int i = 0; i < lsDocuments.Count; i++)
            { 
                SearchResultItem sri = lsDocuments[i];
                // Documents lacking the field go into no group, so the group sizes can add up to
                // less than Count.
                if (sri.ssdDocumentFields.ContainsKey(sFieldName))
                {
                    string sFieldValue = sri.ssdDocumentFields[sFieldName];

                    // Keys are compared exactly, so values differing only in case, such as "A" and
                    // "a", form separate groups.
                    if(!dicGroups.ContainsKey(sFieldValue))
                    {
                        dicGroups.Add(sFieldValue, new System.Collections.Generic.List<SearchResultItem>());
                    }

                    dicGroups[sFieldValue].Add(sri);
                }
            }
        }

        public ixvoTra.Common.ClonableStringList GetFilePaths()
        {
            ixvoTra.Common.ClonableStringList cslFilepaths = new ixvoTra.Common.ClonableStringList();

            foreach (SearchResultItem sri in this.lsDocuments)
            {
                // Only documents holding both decoded fields contribute; the field decoded from
                // -1816336468 is given first to Path.Combine.
                if (sri.ssdDocumentFields.ContainsKey(ResourceStringDecoder.ResolveString(-1816338287)) && sri.ssdDocumentFields.ContainsKey(ResourceStringDecoder.ResolveString(-1816336468)))
                {
                    cslFilepaths.Add(System.IO.Path.Combine(sri.ssdDocumentFields[ResourceStringDecoder.ResolveString(-1816336468)],
                        sri.ssdDocumentFields[ResourceStringDecoder.ResolveString(-1816338287)]));
                }
            }

            return cslFilepaths;
        }

        public bool ContainsFilename(string sLocation, string sFilename)
        {
            foreach (SearchResultItem sri in this.lsDocuments)
            {
                // Both joined paths are lowered before comparing, so "C:\Docs\a.txt" equals
                // "c:\docs\A.TXT", and the first match ends the scan.
                if (sri.ssdDocumentFields.ContainsKey(ResourceStringDecoder.ResolveString(-1816338287)) && sri.ssdDocumentFields.ContainsKey(ResourceStringDecoder.ResolveString(-1816336468))
                    && System.IO.Path.Combine(sri.ssdDocumentFields[ResourceStringDecoder.ResolveString(-1816336468)],
                    sri.ssdDocumentFields[ResourceStringDecoder.ResolveString(-1816338287)]).ToLower() == System.IO.Path.Combine(sLocation, sFilename).ToLower())
                    return true;
            }
            // Reached when the list is empty, when no document has both fields, or when no joined
            // path matches.
            return false;
        }
    }
}
