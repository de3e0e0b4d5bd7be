using DSAClientCore.Controllers.Configuration;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Controllers.Computer;
using Intel.DSA.CommonCore.Enums;
using Xunit;

namespace DSA.Tests.Configuration
{
    /// <summary>
    /// The data host of an environment: its setting beside the settings when it is set, else the
    /// vendor's host of that environment.
    /// </summary>
    [Collection("Registry")]
    public class DataHostTests : IDisposable
    {
        private readonly DsaDataDirectory _dsaDirectory = new DsaDataDirectory();

        public void Dispose()
        {
            _dsaDirectory.Dispose();
        }

        [Theory]
        [InlineData(SourceEnvironment.Production, "https://localhost:28443/data/en-us")]
        [InlineData(SourceEnvironment.Dev, "https://dsadata-dev.vendor.example/data/en-us")]
        public void TheDataAddressNamesTheHostOfItsEnvironmentsSetting(SourceEnvironment environment, string dataAddress)
        {
            new SettingsSourceController().SaveStringSetting("ProductionCloudHostname", "localhost:28443");

            Assert.Equal(new Uri(dataAddress), ConfigurationDataSourceController.GetConfigurationDataUri(environment, UserLanguage.En));
        }
    }
}
