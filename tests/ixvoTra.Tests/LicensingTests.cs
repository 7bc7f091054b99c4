using System;
using Impact;
using ixvoTra.Common;
using Xunit;

namespace ixvoTra.Tests
{
    // Impact: the licence gate refuses, as no licence service answers (the proxy's method names are
    // hidden strings, so each SOAP call fails inside Invoke).
    public class LicensingTests
    {
        [Fact]
        public void StartupCheckRefusesWithoutEulaAndWithoutLicence()
        {
            Configuration cfg = Configuration.LocalInstance;
            bool bOldEula = cfg.bUserAgreeWithEula;
            try
            {
                Ui.Run(delegate
                {
                    cfg.bUserAgreeWithEula = false;
                    int iBoxes = Ui.BoxCount;
                    Assert.False(AddinStartup.CheckLicenseAndTrial());
                    Assert.Equal(iBoxes, Ui.BoxCount);

                    // accepted EULA: the licence is asked for and refused, then the remote
                    // configuration fetch fails; that error goes to the check's own catch (error
                    // box) and the check still says no
                    cfg.bUserAgreeWithEula = true;
                    Assert.False(AddinStartup.CheckLicenseAndTrial());
                    Assert.True(Ui.BoxCount > iBoxes, "the failed fetch was not reported");
                    Assert.Null(Licensing.CurrentLicense);
                });
            }
            finally
            {
                cfg.bUserAgreeWithEula = bOldEula;
            }
            // the server-backed call itself: the proxy's Invoke throws ArgumentException, which
            // GetCommonConfigXML (catching only SOAP and web errors) hands on to its caller
            string sXml;
            Assert.Throws<ArgumentException>(() => ImpactClient.Instance.GetCommonConfigXML(out sXml));
        }

        [Fact]
        public void LicensingNeverGrantsWithoutTheService()
        {
            Ui.CloseMessageBoxes();
            DateTime dtOrigin = TrialMaster.GetTrialOrigin();
            Assert.Equal(DateTimeKind.Utc, dtOrigin.Kind);
            Assert.Equal(dtOrigin, TrialMaster.GetTrialOrigin());

            LaunchCondition lc;
            Licensing.BrokenLicenseCase blc;
            Assert.False(Licensing.TrySerial(dtOrigin, "ABCD-EFGH-IJKL", out lc, out blc));
            Assert.Equal(LaunchCondition.SerialNumberNG, lc);
            Assert.False(Licensing.TryIp(dtOrigin, out lc, out blc));
            Assert.Equal(LaunchCondition.SerialNumberNG, lc);
            Assert.False(Licensing.ApplyLicenseBySerial(dtOrigin, "ABCD-EFGH-IJKL"));
            Assert.False(Licensing.ApplyLicenseByIP(dtOrigin));
            Assert.Equal(LaunchCondition.Intrusion, Licensing.UpdateLicense(dtOrigin));
            Assert.Equal(LaunchCondition.Intrusion, Licensing.CheckCurrentLicense());

            Assert.Null(Licensing.CurrentLicense);
            Assert.Equal(string.Empty, Licensing.GetFullLicensedLocationId());
            Assert.False(TrialMaster.SilentTrialCheck());
            Assert.Equal(dtOrigin, TrialMaster.GetTrialOrigin());
        }

        [Fact]
        public void EncodedHardwareIdOfTheActivationRequestDecodes()
        {
            // frmSerial sends GetHwId(true) with the activation request
            string sEncoded = ImpactClient.GetHwId(true);
            string sRaw = ImpactClient.GetHwId(false);
            Assert.NotEqual(sRaw, sEncoded);
            Assert.Equal(sEncoded, ImpactClient.TransCode(sRaw));
            Assert.Equal(sRaw, ImpactClient.DeTransCode(sEncoded));
        }
    }
}
