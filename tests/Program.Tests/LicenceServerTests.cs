using System;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// With no licence server reachable, renewal, key activation and the trial are refused and the
    /// licence on the machine is left as it was.
    /// </summary>
    public class LicenceServerTests
    {
        [Fact]
        public void AnUnreachableServerRefusesRenewalActivationAndTrial()
        {
            AppInfo.LicenseInfo = new NewLicenseInfo { ClientID = "1001", ClientName = "Kept" };
            Assert.False(LicenseKeyActivation.CheckRenewal("1001"));
            Assert.Equal("Kept", AppInfo.LicenseInfo.ClientName);

            var server = new WebClientManager();
            Assert.False(server.ValidateUser("1001", "secret", "9876543210"));
            var movement = server.Movement("1001", KeyGen.Get(), string.Empty);
            Assert.False(movement.IsValid);
            Assert.Contains("internet connection", movement.Message);

            var otp = Assert.Throws<InvalidOperationException>(() => server.SendOTPSms("Test", "9876543210", "1234"));
            Assert.Contains("OTP", otp.Message);
        }
    }
}
