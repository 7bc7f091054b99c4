/*
 * Decides whether the add-in's buttons get created and whether licensed features may run.
 * EnsureButton reuses or creates a command bar button and wires its click handler.
 * CheckLicenseAndTrial combines EULA acceptance, license state, a remote configuration refresh and
 * a silent trial check into one yes or no answer. Both send unexpected exceptions to
 * ProcessException.DoProcess.
 */
using System;
using Microsoft.Office.Core;
using ixvoTra.Common;
using ixvoTra.Common.Office;
using Impact;
using System.Web.Services.Protocols;
using System.Net;

internal sealed class AddinStartup
{
    internal static bool EnsureButton(CommandBar oToolbar, ref CommandBarButton oButton, ButtonInfo oToolBarBtnProperty, bool ShouldCheckButtonExistence)
    {
        try
        {
            // A lookup failure is swallowed and oButton keeps the caller's value. A non-null
            // reference passed in therefore counts as existing and returns true without adding a
            // click handler.
            if (ShouldCheckButtonExistence)
            {
                try
                {
                    oButton = (CommandBarButton)oToolbar.Controls[oToolBarBtnProperty.ButtonText];
                }
                catch { }
                if (oButton != null) return true;
            }
            // The fourth argument joins caption and tooltip with an underscore, e.g. "Search" and
            // "Find mail" give "Search_Find mail".
            oButton = (CommandBarButton)ToolbarManager.Instance.CreateToolbarControl(oToolbar, MsoControlType.msoControlButton, oToolBarBtnProperty.ButtonText,
                    oToolBarBtnProperty.ButtonText + "_" + oToolBarBtnProperty.ToolTipText, oToolBarBtnProperty.Icon, MsoButtonStyle.msoButtonIconAndCaption);
            oButton.Click += oToolBarBtnProperty.ClickHandler;
            return oButton != null;
        }
        catch (Exception ex)
        {
            ixvoTra.Common.ProcessException.DoProcess(ex);
            return false;
        }
    }

    internal static bool CheckLicenseAndTrial()
    {
        try
        {
            if (!Configuration.LocalInstance.bUserAgreeWithEula)
            {
                return false;
            }
            LaunchCondition oLaunchCondition = LaunchCondition.Intrusion;
            if (Licensing.CurrentLicense == null)
            {
                oLaunchCondition = Licensing.UpdateLicense(TrialMaster.GetTrialOrigin());
            }
            else
            {
                oLaunchCondition = Licensing.CheckCurrentLicense();
            }

            License oCurrentLicense = Licensing.CurrentLicense;

            // SOAP and network failures while fetching remote configuration are only logged, so an
            // offline start still reaches the launch decision below.
            try
            {
                Configuration.FetchRemoteConfiguration();
                Configuration.Merge();
            }
            catch (SoapException)
            {
                Tracer.LogError("Remote configuration could not be fetched (SOAP error).");
            }
            catch (WebException)
            {
                Tracer.LogError("Remote configuration could not be fetched (network error).");
            }
            if (oLaunchCondition == LaunchCondition.Intrusion)
            {
                TrialMaster.BlockLicense();
                return false;
            }
            // Intrusion blocks the license. Passed and PassedTrial succeed. Anything else falls
            // back to the silent trial check, as an unexpected exception below does.
            return (((oLaunchCondition == LaunchCondition.Passed) || (oLaunchCondition == LaunchCondition.PassedTrial)) || TrialMaster.SilentTrialCheck());
        }
        catch (Exception ex)
        {
            ixvoTra.Common.ProcessException.DoProcess(ex);
            return TrialMaster.SilentTrialCheck();
        }
    }
}
