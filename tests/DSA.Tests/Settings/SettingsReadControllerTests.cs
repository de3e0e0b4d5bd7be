/*
 * Checks how SettingsReadController turns stored text into typed settings. Each test writes values
 * with SettingsSourceController into a registry file of its own, then reads them back through a
 * new SettingsReadController. The constructor creates the empty file and points DSA_REGISTRY at
 * it, and Dispose clears the variable before deleting the file.
 */
using Intel.DSA.CommonCore;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Xunit;

namespace DSA.Tests.Settings
{
    /// <summary>
    /// The settings the service's jobs rest on, read by SettingsReadController from the registry
    /// (the stand-in, in a registry file of each test's own: DSA_REGISTRY), where the product's
    /// SettingsSourceController stored them as text. DSA_REGISTRY is the process's: the tests
    /// that set it are one collection, which runs one test at a time.
    /// </summary>
    [Collection("Registry")]
    public class SettingsReadControllerTests : IDisposable
    {
        /// <summary>
        /// A random name in the temp folder for each test case, so no two cases share stored
        /// settings.
        /// </summary>
        private readonly string _registryFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");

        public SettingsReadControllerTests()
        {
            // An empty JSON object, so each case starts with no stored settings.
            File.WriteAllText(_registryFile, "{}");
            Environment.SetEnvironmentVariable("DSA_REGISTRY", _registryFile);
            // Global.Logging is static and is set again for every case.
            Global.Logging = new NoLogging();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DSA_REGISTRY", null);
            File.Delete(_registryFile);
        }

        [Fact]
        public void MissingSettingsReadAsTheirDefaults()
        {
            var settings = new SettingsReadController();

            // With nothing stored, each getter returns its default. Note that the update count
            // defaults to -1, not 0, and the id list to an empty string.
            Assert.Equal(LanguageSetting.SystemDefault, settings.GetLanguageSetting());
            Assert.Equal(NotificationFrequencyEnum.Daily, settings.GetNotificationFrequency());
            Assert.Equal(-1, settings.GetNumberUpdatesAvailable());
            Assert.False(settings.GetAutoDownload());
            Assert.False(settings.GetBetaOptIn());
            Assert.Equal(string.Empty, settings.GetAvailableUpdateIds());
            Assert.Equal(SourceEnvironment.Production, settings.GetSourceEnvironment());
            Assert.Equal(GraphicsDriverType.NotApplicable, settings.GetGraphicsDriverType());
            Assert.Equal(0, settings.GetResultsRefreshCount());
            Assert.Equal(DateTime.MinValue.Ticks, settings.GetResultsRefreshTicks());
            // The downloads folder defaults to Downloads under the default DSA directory.
            Assert.Equal(Path.Combine(SettingsReadController.DefaultDsaDirectory, "Downloads"), settings.GetDownloadsDirectory());
        }

        [Theory]
        [InlineData("LanguageSetting", "3", LanguageSetting.Es)]
        [InlineData("LanguageSetting", "4", LanguageSetting.SystemDefault)]
        [InlineData("LanguageSetting", "16", LanguageSetting.SystemDefault)]
        [InlineData("LanguageSetting", "Es", LanguageSetting.SystemDefault)]
        [InlineData("NotificationFrequency", "3", NotificationFrequencyEnum.Weekly)]
        [InlineData("NotificationFrequency", "4", NotificationFrequencyEnum.Daily)]
        [InlineData("NotificationFrequency", "-1", NotificationFrequencyEnum.Daily)]
        [InlineData("NotificationFrequency", "Weekly", NotificationFrequencyEnum.Daily)]
        public void StoredNumbersCountOnlyWhenTheyNameAMember(string name, string stored, object expected)
        {
            // Values are stored as text and count only when they are the number of a defined
            // member. "3" reads as Es, but "4", "16" and the name "Es" fall back to SystemDefault.
            new SettingsSourceController().SaveStringSetting(name, stored);
            var settings = new SettingsReadController();

            // Only the two names in the cases are used, so the other branch reads
            // NotificationFrequency.
            object read = name == "LanguageSetting" ? settings.GetLanguageSetting() : settings.GetNotificationFrequency();

            Assert.Equal(expected, read);
        }

        [Theory]
        [InlineData("7", 7)]
        [InlineData("-1", -1)]
        [InlineData("-2", 0)]
        [InlineData("seven", -1)]
        public void NumberUpdatesAvailableBelowUnknownReadsAsNone(string stored, int expected)
        {
            // -1 stays -1, any other negative such as -2 reads as 0, and unparsable text such as
            // "seven" reads as -1.
            new SettingsSourceController().SaveStringSetting("NumberUpdatesAvailable", stored);

            Assert.Equal(expected, new SettingsReadController().GetNumberUpdatesAvailable());
        }

        [Theory]
        [InlineData("True", true)]
        [InlineData("false", false)]
        [InlineData("1", false)]
        [InlineData("yes", false)]
        public void BoolSettingsAcceptOnlyTrueOrFalseText(string stored, bool expected)
        {
            var source = new SettingsSourceController();
            // Both booleans get the same text. Only True or False, in any letter case, counts, so
            // "1" and "yes" read as false.
            source.SaveStringSetting("AutoDownload", stored);
            source.SaveStringSetting("BetaOptIn", stored);
            var settings = new SettingsReadController();

            Assert.Equal(expected, settings.GetAutoDownload());
            Assert.Equal(expected, settings.GetBetaOptIn());
        }

        [Theory]
        [InlineData(null, SourceEnvironment.Production)]
        [InlineData("True", SourceEnvironment.Dev)]
        [InlineData("False", SourceEnvironment.Dev)]
        public void SourceEnvironmentCountsOnlyWhileTheDataEnvironmentFlagExists(string? flag, SourceEnvironment expected)
        {
            var source = new SettingsSourceController();
            // Dev is stored in every case; whether it is returned depends only on DataEnvironment
            // being present.
            source.SaveIntSetting("SourceEnvironment", (int)SourceEnvironment.Dev);
            if (flag != null)
            {
                // Either value of the flag, True or False, lets the stored Dev through; without
                // the flag, Production is read.
                source.SaveStringSetting("DataEnvironment", flag);
            }

            Assert.Equal(expected, new SettingsReadController().GetSourceEnvironment());
        }
    }
}
