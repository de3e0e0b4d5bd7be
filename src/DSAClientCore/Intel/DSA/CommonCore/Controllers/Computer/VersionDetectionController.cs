using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    /// <summary>
    /// Finds the installed version of a program from the Windows Installer registrations.
    /// </summary>
    public class VersionDetectionController : IVersionDetection
    {
        private readonly ILogging _logging;
        private readonly IRegistry _registry;

        public VersionDetectionController(ILogging logging, IRegistry registry)
        {
            _logging = logging;
            _registry = registry;
        }

        /// <summary>
        /// For an installer GUID: the version of the product with that product code, else the
        /// highest version of the products with that upgrade code. Null when the program is not
        /// installed, the value is not a GUID, the detection type is not <see cref="DetectionType.Guid"/>
        /// or the registrations can't be read.
        /// </summary>
        public string GetVersion(DetectionType detectionType, string detectionValue)
        {
            if (detectionType != DetectionType.Guid)
            {
                _logging.TraceWarning($"Can't detect a program's version by {detectionType}", GetType());
                return null;
            }

            if (!Guid.TryParse(detectionValue, out Guid installerGuid))
            {
                _logging.TraceWarning($"{detectionValue} is not a GUID", GetType());
                return null;
            }

            try
            {
                var msiController = new MsiController(_logging);
                return msiController.GetVersionFromProductCode(installerGuid, _registry) ?? msiController.GetVersionFromUpgradeCode(installerGuid, _registry);
            }
            catch (Exception ex)
            {
                _logging.TraceError($"Failed to read the installed version of {detectionValue}", ex, GetType());
                return null;
            }
        }
    }
}
