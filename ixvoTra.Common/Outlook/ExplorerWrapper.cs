/*
 * Wraps one Outlook explorer window and hangs the add-in's command bar controls on it. The
 * constructor stores the explorer and its CommandBars and hands them to ToolbarManager. It adds
 * the toolbox, plus the About menu and manual filing icons on Office before 2010 or of unknown
 * kind. Click handlers return early when ProcessException.bMemoryOut is set and otherwise delegate
 * to OutlookUtility, the add-in interface or forms. RefreshToolbarVisibility ties button
 * visibility to the license check, and ReleaseExplorerAndOutlookInstance tears the toolbars and
 * references down.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using ixvoTra.Common.Office;

namespace ixvoTra.Common.Outlook
{
    public partial class ExplorerWrapper : WrapperClass
    {
        #region Public Methods
        public Explorer Explorer
        {
            get { return oExplorer; }
        }

        //if some one has refference of explorer then release it
        public void ReleaseExplorer()
        {
            // Only drops the explorer reference and forces a collection; unlike
            // ReleaseExplorerAndOutlookInstance, the main menu and toolbars stay.
            SetExplorer(null);
            GC.Collect();
        }
        
        #endregion

        #region private methods

        /// <summary>
        /// Gets called
        /// when the reference for explorer is being set
        /// </summary>
        /// <param name="val"></param>
        private void SetExplorer(Explorer val)
        {
            oExplorer = val;
        }

        private CommandBars GetMainMenu()
        {
            return mainMenu;
        }

        /// <summary>
        /// sets main menu object
        /// </summary>
        /// <param name="val"></param>
        private void SetMainMenu(CommandBars val)
        {
            this.mainMenu = val;
        }

        /// <summary>
        /// creates an wrapper object for outlook explorer
        /// </summary>
        /// <param name="Explorer"></param>
       public ExplorerWrapper(Explorer Explorer)
        {
            Tracer.LogInfo("In Constructor");
            
            SetExplorer(Explorer);
            // The CommandBars must be stored first, because ToolbarManager is initialized from
            // GetMainMenu, which reads that field.
            SetMainMenu(((_Explorer)Explorer).CommandBars);
            ToolbarManager.InitToolbarManager(this.GetMainMenu());
            AddTelreBexToolBox();
            // Office 2010 and later get only the toolbox here; the About menu and manual filing
            // icons are added for older or unrecognised kinds.
            if(OutlookAddin.Instance.OfficeKind == OfficeSelection.Before2010 || OutlookAddin.Instance.OfficeKind == OfficeSelection.Unknown)
            {
                AddTelreBexAboutMenu();
                AddToolbarIconsForManualFiling();
                
            }            
        }

        #region Toolbar & onEvents

        /// <summary>
        /// Shows or hides the toolbox buttons depending on the license state
        /// </summary>
        /// <param name="state"></param>
        private void RefreshToolbarVisibility(object state)
        {
            // Each call reruns the full license check, including the remote configuration fetch.
            // Every control may still be null, so it is checked before use. The rules button also
            // needs bUseRules.
            bool bIsValidLicense = AddinStartup.CheckLicenseAndTrial();
            if (oToolbar != null)
                oToolbar.Visible = bIsValidLicense;
            if (batchFiler != null)
                batchFiler.Visible = bIsValidLicense;
            if (btnSearch != null)
                btnSearch.Visible = bIsValidLicense;
            if (btnRules != null)
                btnRules.Visible = bIsValidLicense && Configuration.LocalInstance.bUseRules;
        }

        /// <summary>
        /// release explorer instance and 
        /// singleton outlook addin instance
        /// </summary>
        private void ReleaseExplorerAndOutlookInstance()
        {
            // Toolbars are removed while the explorer and menu references are still set. The
            // forced collection and finalizer wait then complete before OnClosed runs.
            RemoveToolbars();
            SetExplorer(null);
            SetMainMenu(null);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            OnClosed();
            // The add-in singleton is shut down only on Office 2010 or later, and only once no
            // explorer window remains.
            if (OutlookAddin.Instance.OfficeKind == OfficeSelection.EqualOrMoreThen2010 && OutlookUtility.Application.Explorers.Count == 0)
            {
                OutlookAddin.Instance.Shutdown();
            }
        }

        /// <summary>
        /// process clicked event
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void btnFileManually_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                if (ProcessException.bMemoryOut)
                {
                    return;
                }
                // Reads the current explorer through the property; after a release it is null and
                // filing is skipped.
                Explorer oExplorer = Explorer;
                if (oExplorer != null)
                {
                    OutlookUtility.DoFiling(oExplorer);
                }
            }
            catch (System.Exception oException)
            {
                ProcessException.DoProcess(oException);
            }
        }

        /// <summary>
        /// process clicked event
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void btnFindMessages_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                if (ProcessException.bMemoryOut)
                {
                    return;
                }
                OutlookUtility.MakeSearch();
            }
            catch (System.Exception oException)
            {
                ProcessException.DoProcess(oException);
            }
        }

        /// <summary>
        /// process clicked event
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void btnManageRules_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (ProcessException.bMemoryOut)
            {
                return;
            }
            // The rules manager opens only when the add-in interface reports rules as accessible;
            // no owner handle is passed.
            if (OutlookAddin.Instance.AddinInterface.IsRulesAccessible)
            {
                OutlookAddin.Instance.AddinInterface.ShowRulesManager(IntPtr.Zero, 0);
            }
        }

        /// <summary>
        /// process clicked event
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void btnAboutAero_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (ProcessException.bMemoryOut)
            {
                return;
            }
            frmAbout oAbout = new frmAbout(IntPtr.Zero);
            // The About form is shown modelessly, owned by the Outlook window wrapped from
            // OutlookAddin.OutlookWindowPtr.
            oAbout.Show(new HwndWrapper(OutlookAddin.OutlookWindowPtr));
        }

        private void btnSettings_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (ProcessException.bMemoryOut)
            {
                return;
            }
            // The rules setting is captured before the dialog so a change can be detected
            // afterwards. For example, true before and false after disables rules, backing them up
            // if the form asked to; false then true enables them.
            bool bPreviousUseRules = Configuration.LocalInstance.bUseRules;
            frmSettings oForm = new frmSettings();
            DialogResult oDialogResult = oForm.ShowDialog();
            if (oDialogResult == DialogResult.OK)
            {
                if (bPreviousUseRules && !Configuration.LocalInstance.bUseRules)
                {
                    OutlookAddin.Instance.AddinInterface.DisableRules(oForm.ShouldBackupRules);
                }
                else if (!bPreviousUseRules && Configuration.LocalInstance.bUseRules)
                {
                    OutlookAddin.Instance.AddinInterface.EnableRules();
                }
                // On OK, RefreshRnT and StartCheckFolders run whether or not the rules setting
                // changed; the form is disposed after any dialog result.
                OutlookAddin.Instance.RefreshRnT();
                OutlookUtility.StartCheckFolders();
            }
            oForm.Dispose();
        }

        #endregion

        #endregion
    }
}
