using DSAClientCore.Interfaces;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;

namespace Intel.DSA.CommonCore.Controllers.Configuration
{
    /// <summary>
    /// Finds, in the configuration data, where the maker of a computer that is not an Intel system
    /// offers support and software.
    /// </summary>
    public class OemSupportContactInfoController
    {
        private readonly IConfigurationDataSource _configurationDataSource;
        private readonly ILogging _logging;

        public OemSupportContactInfoController(IConfigurationDataSource configurationDataSource, ILogging logging)
        {
            _configurationDataSource = configurationDataSource;
            _logging = logging;
        }

        /// <summary>
        /// The maker whose name the system manufacturer starts with ("Contoso" for "Contoso Ltd."),
        /// ignoring case, else the one the motherboard manufacturer starts with; null when neither
        /// is known or the configuration data can't be read (the failure goes to telemetry).
        /// </summary>
        public async Task<OemSupportContactInfo> GetOemContactInfo(string systemManufacturer, string motherboardManufacturer, bool fromIntegrationBridge)
        {
            List<OemSupportContactInfo> oemSupportContactInfo;
            try
            {
                oemSupportContactInfo = await _configurationDataSource.GetOemSupportContactInfo();
            }
            catch (Exception ex)
            {
                _logging.TraceError("Failed to get the OEM support contact info", ex, GetType());
                Global.Telemetry?.RecordException(ex, GetType(), fromIntegrationBridge);
                return null;
            }

            return FindOem(oemSupportContactInfo, systemManufacturer) ?? FindOem(oemSupportContactInfo, motherboardManufacturer);
        }

        private static OemSupportContactInfo FindOem(List<OemSupportContactInfo> oemSupportContactInfo, string manufacturer)
        {
            if (string.IsNullOrWhiteSpace(manufacturer) || oemSupportContactInfo == null)
            {
                return null;
            }

            return oemSupportContactInfo.FirstOrDefault(oem => !string.IsNullOrEmpty(oem.Name) && manufacturer.Trim().StartsWith(oem.Name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
