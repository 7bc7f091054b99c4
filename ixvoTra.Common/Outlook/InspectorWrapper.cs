/*
 * Wraps an Outlook inspector window for the add-in: the constructor keeps the inspector, adds
 * toolbar buttons for saved mail items on pre-2007 Outlook, and records whether closing must reset
 * shared explorer state. Button handlers hand work to OutlookUtility and route exceptions to
 * ProcessException.DoProcess. When the window closes, releaseInspectorResources frees the bars,
 * raises OnClosed and, if flagged, clears OutlookUtility's shared link item and file list.
 * ReleaseInspector drops the stored inspector, so handlers read Inspector into a local and check
 * it for null.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace ixvoTra.Common.Outlook {
    public partial class InspectorWrapper : WrapperClass {
        ///===============================================
        private bool needClearTrashStoreEmail;
        private CommandBars olCmdBars;
        private CommandBar olCmdBar;
        private CommandBarButton btnSettings;
        private CommandBarButton btnMakeSearch;
        private CommandBar olCmdBar2;
        private CommandBarButton btnReportFiling;
        private CommandBarButton btnMakeSearch2;
        private Inspector _Inspector;
        ///================================================
        public Inspector Inspector {
            get { return _Inspector; }
        }

        ///================================================
        
        public InspectorWrapper(Inspector Inspector) {
            Tracer.LogInfo("InspectorWrapper is loading...");
            SetInspector(Inspector);
            // The command bar collection is fetched for every item type, even those that get no
            // buttons.
            olCmdBars = Inspector.CommandBars;

            // Any other item type (a contact, an appointment) makes Item null: it gets no buttons,
            // only the Close hook.
            var Item = Inspector.CurrentItem as MailItem;
            // An empty EntryID means an unsaved item; toolbar buttons are added only for saved
            // items, and only before Outlook 2007.
            if (Item != null && !string.IsNullOrEmpty(Item.EntryID)) {
                if (OutlookAddin.Instance.OfficeKind == OfficeSelection.Before2007) {
                    loadStandardInspectorCommandBar();
                    loadStandardInspectorCommandButtons();
                }
            } else {
                // Because of the EntryID check, a saved "TRASH" item never sets the flag.
                needClearTrashStoreEmail = Item != null && Item.Subject == "TRASH";
            }

            // This runs on both branches, so the Close hook exists even when no toolbar was built.
            initializeEvents();
        }

        ///================================================
        private void SetInspector(Inspector e) {
            _Inspector = e;
        }

        public void ReleaseInspector() {
            SetInspector(null);
            // Forces a collection right after the reference is dropped, rather than waiting for
            // one.
            GC.Collect();
        }

        /// <summary>
        /// The license and trial check sets visibility for the bar and two buttons only. Each may
        /// be null because they are built only for saved mail on pre-2007 Outlook.
        /// </summary>
        private void updateCommandBarButtons(object oParam) {
            var VisIndiated = AddinStartup.CheckLicenseAndTrial();
            if (olCmdBar != null) {
                olCmdBar.Visible = VisIndiated;
            }

            if (btnSettings != null) {
                btnSettings.Visible = VisIndiated;
            }

            if (btnMakeSearch != null) {
                btnMakeSearch.Visible = VisIndiated;
            }
        }

        private void releaseInspectorResources() {
            releaseCommandBars();
            // Collection and finalizers are drained before OnClosed, so objects dropped by
            // releaseCommandBars are finalized by the time close listeners run.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            OnClosed();

            if (needClearTrashStoreEmail) {
                OutlookUtility.olExplorerLinkItem = null;
                OutlookUtility.lssExplorerFiles.Clear();
            }
        }

        ///==============================================
        private void btnReportFiling_Click(CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                // Once the memory-out flag is set, clicks do nothing instead of starting more
                // work.
                if (ProcessException.bMemoryOut) {
                    return;
                }

                // Copied to a local because ReleaseInspector can null the property between the
                // check and the call.
                var Inspector = this.Inspector;
                if (Inspector != null) {
                    OutlookUtility.DoFiling(Inspector);
                }
            } catch (System.Exception X) {
                ProcessException.DoProcess(X);
            }
        }

        private void btnMakeSearch_Click(CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                if (ProcessException.bMemoryOut) {
                    return;
                }

                OutlookUtility.MakeSearch();
            } catch (System.Exception X) {
                ProcessException.DoProcess(X);
            }
        }

        private void btnAbout_Click(CommandBarButton Ctrl, ref bool CancelDefault) {
            // HwndWrapper wraps the Outlook window handle so that window owns the About form.
            new frmAbout( OutlookAddin.OutlookWindowPtr).Show(new HwndWrapper(OutlookAddin.OutlookWindowPtr));
        }

        private void btnSettings_Click(CommandBarButton Ctrl, ref bool CancelDefault) {
            // Captured before the dialog so a change in the rules setting can be found afterwards.
            // If it is unchanged, neither DisableRules nor EnableRules is called.
            var OldValue = Configuration.LocalInstance.bUseRules;
            var Frm = new frmSettings();
            if (Frm.ShowDialog() == DialogResult.OK) {
                if (OldValue && !Configuration.LocalInstance.bUseRules) {
                    //not has, but had
                    OutlookAddin.Instance.AddinInterface.DisableRules(Frm.ShouldBackupRules);
                } else if (!OldValue && Configuration.LocalInstance.bUseRules) {
                    //not has, but can has
                    OutlookAddin.Instance.AddinInterface.EnableRules();
                }

                // Refresh and the folder check run only when the dialog returns OK.
                OutlookAddin.Instance.RefreshRnT();
                OutlookUtility.StartCheckFolders();
            }
            Frm.Dispose();
        }
    }
}
