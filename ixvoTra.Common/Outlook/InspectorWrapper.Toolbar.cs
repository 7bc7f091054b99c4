/*
 * Builds, refreshes and tears down the command bars of one Outlook inspector window.
 * loadStandardInspectorCommandBar creates the add-in's bar through ToolbarManager and takes the
 * inspector's Standard bar; the button loader adds file, search and settings buttons to the
 * add-in's bar. initializeEvents hooks Close and queues a visibility update, which
 * OutlookAddin.RefreshRnT triggers again through RefreshToolbar. releaseCommandBars unhooks Close,
 * removes the add-in's bar and clears every command-bar reference.
 */
using System;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using ixvoTra.Common.Office;

namespace ixvoTra.Common.Outlook {
    public partial class InspectorWrapper {
        private const string __sToolbarName = "ixvoTra";

        ///================================================
        /// <summary>
        /// The add-in's own bar (hidden until the licence check shows it) and the inspector's
        /// Standard bar.
        /// </summary>
        private void loadStandardInspectorCommandBar() {
            try {
                // The manager is initialised with this inspector's CommandBars before its Instance
                // creates the bar.
                ToolbarManager.InitToolbarManager(olCmdBars);
                olCmdBar = ToolbarManager.Instance.CreateToolbar(__sToolbarName);
                olCmdBar2 = olCmdBars["Standard"];
            } catch (System.Exception X) {
                // If this fails before olCmdBar is assigned, olCmdBar stays null, and
                // RefreshToolbar then queues nothing.
                ProcessException.DoProcess(X);
            }
        }

        /// <summary>
        /// File, search and settings on the add-in's bar, which the licence check shows.
        /// </summary>
        private void loadStandardInspectorCommandButtons() {
            AddinStartup.EnsureButton(olCmdBar, ref btnReportFiling,
                new ButtonInfo("File", "File this message", global::ixvoTra.Common.Properties.Resources.FiledIcon_x16, btnReportFiling_Click), false);
            AddinStartup.EnsureButton(olCmdBar, ref btnMakeSearch2,
                new ButtonInfo("Search", "Search the filed messages", global::ixvoTra.Common.Properties.Resources.FilterVert_x16, btnMakeSearch_Click), false);
            AddinStartup.EnsureButton(olCmdBar, ref btnMakeSearch,
                new ButtonInfo("Search", "Search the filed messages", global::ixvoTra.Common.Properties.Resources.FilterVert_x16, btnMakeSearch_Click), false);
            AddinStartup.EnsureButton(olCmdBar, ref btnSettings,
                new ButtonInfo("ixvoTra Settings", "ixvoTra Settings", global::ixvoTra.Common.Properties.Resources.Edit_x16, btnSettings_Click), false);
        }

        /// <summary>
        /// Hooks the inspector's Close and sets the buttons' visibility by the licence check, which
        /// runs off the UI thread because it may ask the server.
        /// </summary>
        private void initializeEvents() {
            ((InspectorEvents_10_Event)_Inspector).Close += releaseInspectorResources;
            // This runs after Close is hooked; if olCmdBar is still null here, no update is
            // queued.
            RefreshToolbar();
        }

        private void releaseCommandBars() {
            try {
                // Unhooking Close stops releaseInspectorResources from being called again for this
                // inspector.
                if (_Inspector != null) {
                    ((InspectorEvents_10_Event)_Inspector).Close -= releaseInspectorResources;
                }

                if (btnReportFiling != null) {
                    btnReportFiling.Delete(Type.Missing);
                }

                if (btnMakeSearch2 != null) {
                    btnMakeSearch2.Delete(Type.Missing);
                }

                if (olCmdBar != null) {
                    olCmdBar.Delete();
                }
            } catch (System.Exception X) {
                ProcessException.DoProcess(X);
            } finally {
                // The references are cleared even when a Delete throws, so a later RefreshToolbar
                // finds olCmdBar null and does nothing.
                btnReportFiling = null;
                btnMakeSearch2 = null;
                btnMakeSearch = null;
                btnSettings = null;
                olCmdBar = null;
                olCmdBar2 = null;
                olCmdBars = null;
            }
        }

        internal void RefreshToolbar() {
            // The button update runs on a pool thread, so neither startup nor the UI thread waits
            // for the licence check.
            if (olCmdBar != null) {
                ThreadPool.QueueUserWorkItem(updateCommandBarButtons);
            }
        }
    }
}
