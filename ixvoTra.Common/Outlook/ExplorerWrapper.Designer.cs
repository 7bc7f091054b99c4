using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace ixvoTra.Common.Outlook
{

    partial class ExplorerWrapper
    {
        #region private variables

        private CommandBar oToolbar;
        private CommandBarButton batchFiler;
        private CommandBarButton btnSearch;
        private CommandBarButton btnRules;
        private CommandBar AboutMenu;
        private CommandBarButton btnAbout;
        private CommandBarButton btnSettings;
        private Explorer oExplorer;
        private CommandBars mainMenu;

        #endregion

    }
}
