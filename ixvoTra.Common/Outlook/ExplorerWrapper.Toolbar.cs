/*
 * Builds and tears down the add-in's command-bar interface in one Outlook explorer: a named
 * toolbar, About and Settings entries under the Help menu, and File, Search and Rules toolbar
 * buttons. The constructor creates the toolbar before the manual-filing buttons that go on it.
 * When the explorer closes, RemoveToolbars deletes the controls and nulls every control field, and
 * RefreshToolbar queues a licence-based visibility update on a pool thread.
 */
using System;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using ixvoTra.Common.Office;

namespace ixvoTra.Common.Outlook
{
    public partial class ExplorerWrapper
    {
        private const string __sToolbarName = "ixvoTra";

        #region Toolbar building

        /// <summary>
        /// Hooks the explorer's Close and creates the add-in's toolbar, which stays hidden until the
        /// licence check shows it.
        /// </summary>
        private void AddTelreBexToolBox()
        {
            try
            {
                ((ExplorerEvents_10_Event)oExplorer).Close += ReleaseExplorerAndOutlookInstance;
                // Close is hooked before the toolbar is created, so teardown still runs on close
                // even if creating the toolbar throws.
                oToolbar = ToolbarManager.Instance.CreateToolbar(__sToolbarName);
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// Adds About and Settings to the Help menu of the explorer's menu bar.
        /// </summary>
        private void AddTelreBexAboutMenu()
        {
            try
            {
                // If the "Help" lookup or the cast to a popup fails, the exception goes to
                // ProcessException and neither button is added.
                AboutMenu = ((CommandBarPopup)GetMainMenu().ActiveMenuBar.Controls["Help"]).CommandBar;
                // EnsureButton takes the field by ref, so the button it sets there is the one
                // RemoveToolbars later deletes.
                AddinStartup.EnsureButton(AboutMenu, ref btnAbout,
                    new ButtonInfo("About ixvoTra", "About ixvoTra", global::ixvoTra.Common.Properties.Resources.Help_x16, btnAboutAero_Click), false);
                AddinStartup.EnsureButton(AboutMenu, ref btnSettings,
                    new ButtonInfo("ixvoTra Settings", "ixvoTra Settings", global::ixvoTra.Common.Properties.Resources.Edit_x16, btnSettings_Click), false);
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
        }

        /// <summary>
        /// This builder has no try/catch of its own, so a failure here reaches the constructor.
        /// </summary>
        private void AddToolbarIconsForManualFiling()
        {
            AddinStartup.EnsureButton(oToolbar, ref batchFiler,
                new ButtonInfo("File", "File the selected messages", global::ixvoTra.Common.Properties.Resources.FiledIcon_x16, btnFileManually_Click), false);
            AddinStartup.EnsureButton(oToolbar, ref btnSearch,
                new ButtonInfo("Search", "Search the filed messages", global::ixvoTra.Common.Properties.Resources.FilterVert_x16, btnFindMessages_Click), false);
            AddinStartup.EnsureButton(oToolbar, ref btnRules,
                new ButtonInfo("Rules", "Manage the filing rules", global::ixvoTra.Common.Properties.Resources.Templates_x16, btnManageRules_Click), false);
        }

        /// <summary>
        /// Unhooks Close and deletes the toolbar and the Help menu entries.
        /// </summary>
        private void RemoveToolbars()
        {
            try
            {
                if (oExplorer != null)
                    ((ExplorerEvents_10_Event)oExplorer).Close -= ReleaseExplorerAndOutlookInstance;
                // Only the Help menu entries are deleted one by one; the toolbar's own buttons go
                // with the toolbar when it is deleted.
                if (btnAbout != null)
                    btnAbout.Delete(Type.Missing);
                if (btnSettings != null)
                    btnSettings.Delete(Type.Missing);
                if (oToolbar != null)
                    oToolbar.Delete();
            }
            catch (System.Exception ex)
            {
                ProcessException.DoProcess(ex);
            }
            finally
            {
                // Fields are cleared even after a failed delete, so a later visibility refresh
                // finds null and skips them.
                oToolbar = null;
                batchFiler = null;
                btnSearch = null;
                btnRules = null;
                AboutMenu = null;
                btnAbout = null;
                btnSettings = null;
            }
        }

        /// <summary>
        /// Rechecks the licence off the UI thread (it may ask the server) and shows or hides the
        /// toolbar buttons accordingly.
        /// </summary>
        internal void RefreshToolbar()
        {
            if (oToolbar != null)
                ThreadPool.QueueUserWorkItem(RefreshToolbarVisibility);
        }

        #endregion
    }
}
