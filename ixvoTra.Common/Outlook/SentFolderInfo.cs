/*
 * Pairs an Outlook MAPIFolder with an Items collection. Both are set once by the constructor and
 * read through properties whose setters are private, so callers cannot replace them.
 */
using Microsoft.Office.Interop.Outlook;

namespace ixvoTra.Common.Outlook
{
    public class SentFolderInfo
    {
        private MAPIFolder _folder;
        private Items _folderItems;

        /// <summary>
        /// Stores both arguments as given, with no null check.
        /// </summary>
        public SentFolderInfo(MAPIFolder folder, Items folderItems)
        {
            Folder = folder;
            FolderItems = folderItems;
        }

        public MAPIFolder Folder
        {
            get
            {
                return _folder;
            }

            private set
            {
                _folder = value;
            }
        }

        public Items FolderItems
        {
            get
            {
                return _folderItems;
            }

            private set
            {
                _folderItems = value;
            }
        }
    }
}
