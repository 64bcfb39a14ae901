using System;
using System.IO;
using ERS_Mobile.Shared;
using Xunit;

namespace ObdeVel.Tests
{
    /// <summary>
    /// The licence rules behind the check. No test here writes a valid licence.
    /// </summary>
    public class LicenceTests
    {
        static readonly string Home = Path.Combine(Path.GetTempPath(), "obdevel-licence-" + Guid.NewGuid().ToString("N"));

        static LicenceTests()
        {
            // LicFilePath is computed once from the documents folder: give it a fresh HOME first.
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Home);
            if (!Path.GetFullPath(GlobalVariables.LicFilePath).StartsWith(Home))   // computed earlier in this process
                GlobalVariables.LicFilePath = Path.Combine(Home, "License.dat");
        }

        static bool NoLicenceFile() =>
            !File.Exists(GlobalVariables.LicFilePath) && Directory.GetFiles(Home, "License.dat", SearchOption.AllDirectories).Length == 0;

        [Fact]
        public void ValidateLicenseRefusesNullDevice()
        {
            Assert.False(new LicenseValidationClass().ValidateLicense(null));
        }

        [Fact]
        public void ValidateLicenseRefusesExpiredDevice()
        {
            // Installed licenseDays ago: no day is left.
            var expired = new ERS_Mobile.Model.Device { deviceId = "test", installedDate = DateTime.Now.AddDays(-365), licenseDays = 365 };
            Assert.False(new LicenseValidationClass().ValidateLicense(expired));
            Assert.True(NoLicenceFile());
        }

        [Fact]
        public void ReadLicenseFileIsNullWithoutFile()
        {
            Assert.Null(CommonFunctions.ReadLicenseFile());
        }
    }
}
