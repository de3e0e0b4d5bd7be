using System.Collections.ObjectModel;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.Common.Models;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Controllers.Configuration;

namespace Intel.DSA.CommonCore.Controllers.Configuration
{
    /// <summary>
    /// Chooses, by <see cref="SoftwareConfigurationHelper"/>'s rules, the update packages of the
    /// configuration data that apply to this computer, and sorts them by kind.
    /// </summary>
    public class SoftwareConfigurationController : ISoftwareConfiguration
    {
        private readonly OsDetails _operatingSystem;
        private readonly bool _isLtsc;
        private readonly SourceEnvironment _sourceEnvironment;
        private readonly ILogging _logging;
        private List<SoftwareConfiguration> _configurations = new List<SoftwareConfiguration>();

        /// <param name="operatingSystem">The configuration data's operating system this computer runs.</param>
        /// <param name="isLtsc">Whether that system is a long-term servicing edition, which gets no graphics drivers.</param>
        /// <param name="sourceEnvironment">The environment the package files must be downloaded from.</param>
        /// <param name="logging">Where the packages left out are told.</param>
        public SoftwareConfigurationController(OsDetails operatingSystem, bool isLtsc, SourceEnvironment sourceEnvironment, ILogging logging)
        {
            _operatingSystem = operatingSystem;
            _isLtsc = isLtsc;
            _sourceEnvironment = sourceEnvironment;
            _logging = logging;
        }

        /// <summary>
        /// Keeps the packages that apply to a computer that is not an Intel system: none made for
        /// Intel systems only.
        /// </summary>
        public void FilterConfigurations(List<SoftwareConfiguration> softwareConfigurations)
        {
            Filter(softwareConfigurations, configuration => SoftwareConfigurationHelper.IncludeConfiguration(configuration, _isLtsc, _logging));
        }

        /// <summary>
        /// Keeps the packages that apply to an Intel system with the board
        /// <paramref name="boardNumber"/>: those made for Intel systems only must name the board.
        /// </summary>
        public void FilterIntelSystemConfigurations(List<SoftwareConfiguration> softwareConfigurations, string boardNumber)
        {
            Filter(softwareConfigurations, configuration => SoftwareConfigurationHelper.IncludeConfiguration(configuration, _isLtsc, _logging, configuration.IntelSystemOnly ? boardNumber : null));
        }

        /// <summary>
        /// The packages kept that are detected by hardware id.
        /// </summary>
        public ReadOnlyCollection<SoftwareConfiguration> GetDriverConfigurations()
        {
            return SoftwareConfigurationHelper.SelectDrivers(_configurations).AsReadOnly();
        }

        /// <summary>
        /// The packages kept that are detected by installer GUID.
        /// </summary>
        public ReadOnlyCollection<SoftwareConfiguration> GetProgramConfigurations()
        {
            return SoftwareConfigurationHelper.SelectPrograms(_configurations).AsReadOnly();
        }

        /// <summary>
        /// The packages kept that the rules detect.
        /// </summary>
        public ReadOnlyCollection<SoftwareConfiguration> GetCustomConfigurations()
        {
            return SoftwareConfigurationHelper.SelectCustom(_configurations).AsReadOnly();
        }

        /// <summary>
        /// The packages kept that change the registry.
        /// </summary>
        public ReadOnlyCollection<SoftwareConfiguration> GetRegistryConfigurations()
        {
            return SoftwareConfigurationHelper.SelectRegistry(_configurations).AsReadOnly();
        }

        /// <summary>
        /// The first package kept that is a BIOS, or null.
        /// </summary>
        public SoftwareConfiguration GetBiosConfiguration()
        {
            return SoftwareConfigurationHelper.SelectBios(_configurations);
        }

        /// <summary>
        /// Whether the board is an Intel board that a package of the configuration data names.
        /// </summary>
        public bool IsIntelSystem(string boardManufacturer, string boardModel, List<SoftwareConfiguration> softwareConfigurations)
        {
            if (boardManufacturer == null || boardModel == null || softwareConfigurations == null)
            {
                return false;
            }

            bool isIntelBoard = boardManufacturer.StartsWith("Intel ", StringComparison.OrdinalIgnoreCase) || boardManufacturer.StartsWith("Intel® ", StringComparison.OrdinalIgnoreCase);
            return isIntelBoard && softwareConfigurations.Any(configuration => configuration.BoardNumbers.Any(boardNumber => boardNumber.Equals(boardModel, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Keeps the packages that <paramref name="include"/> lets through and that have
        /// components and a file for this computer's operating system; each keeps only those
        /// components and gets its file picked.
        /// </summary>
        private void Filter(List<SoftwareConfiguration> softwareConfigurations, Func<SoftwareConfiguration, bool> include)
        {
            _configurations = new List<SoftwareConfiguration>();
            foreach (SoftwareConfiguration configuration in softwareConfigurations.Where(include))
            {
                List<SoftwareConfigurationComponent> components = SoftwareConfigurationHelper.OperatingSystemOverridesFilter(configuration, _operatingSystem);
                if (components.Count == 0)
                {
                    _logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because none of its components is for {_operatingSystem.DsaId}", GetType());
                    continue;
                }

                List<SoftwareConfigurationFile> files = SoftwareConfigurationHelper.PickFilesByOs(configuration, _operatingSystem, _sourceEnvironment, _logging);
                if (files == null)
                {
                    _logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because it has no file for {_operatingSystem.DsaId}", GetType());
                    continue;
                }

                configuration.Components = components;
                configuration.PickedFile = SoftwareConfigurationHelper.PickFile(files);
                _configurations.Add(configuration);
            }
        }
    }
}
