/*
 * Decides which software configurations apply to a machine and which of their files to use. A gate
 * checks the board number, the components and LTSC graphics. Selectors split configurations by
 * detection type, category and registry tag. File pickers choose either by OS tag and verified URL
 * or by extension preference. Wildcard hardware ids are turned into anchored regexes for matching
 * device hardware ids. Every member is static, and only PickFiles writes to its input, setting
 * PickedFile on each configuration.
 */
using System.Text.RegularExpressions;

using DSAClientCore.Models;

using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Enums;
using Intel.DSA.Common.Enums;

using FileType = Intel.DSA.Common.Enums.FileExtensionType;
using OsDetails = Intel.DSA.Common.Models.OsDetails;
using Intel.DSA.CommonCore.Controllers.Network;

namespace Intel.DSA.CommonCore.Rules.Controllers.Configuration
{
    public class SoftwareConfigurationHelper
    {
        public static bool IncludeConfiguration(
            SoftwareConfiguration configuration,
            bool isOsLtsc,
            ILogging logging,
            string? boardNumber = null)
        {
            // When no board number is passed, IntelSystemOnly packages are rejected. When one is
            // passed, this check is skipped and the board list check below applies instead.
            if (boardNumber == null && configuration.IntelSystemOnly)
            {
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because it is IntelSystemOnly", typeof(SoftwareConfigurationHelper));
                return false;
            }

            // The match ignores case. An empty BoardNumbers list makes All true, so such a package
            // is skipped whenever a board number is given.
            if (boardNumber != null &&
                configuration.BoardNumbers.All(
                    bn => !bn.Equals(boardNumber, StringComparison.OrdinalIgnoreCase)))
            {
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because it is does not have board number {boardNumber}", typeof(SoftwareConfigurationHelper));
                return false;
            }

            if (configuration.Components == null ||
                configuration.Components.Count == 0)
            {
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because it does not have any components", typeof(SoftwareConfigurationHelper));
                return false;
            }

            // Only the first component's category is checked, so a graphics component later in the
            // list does not trigger the LTSC skip.
            if (configuration.Components.First().Category == ComponentCategory.Graphics &&
                isOsLtsc)
            {
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because graphics drivers are not supported on LTSC OSes", typeof(SoftwareConfigurationHelper));
                return false;
            }

            return true;
        }

        public static List<SoftwareConfigurationComponent> OperatingSystemOverridesFilter(
            SoftwareConfiguration softwareConfiguration,
            OsDetails detectedOperatingSystem)
        {
            var components = new List<SoftwareConfigurationComponent>();

            foreach (var component in softwareConfiguration.Components)
            {
                // Components without overrides are always kept. Those with overrides are kept only
                // when one override equals the detected OS's DsaId, and break stops a second match
                // from adding the same component twice. Input order is preserved.
                if (component.OperatingSystemOverrides.Count > 0)
                {
                    foreach (var os in component.OperatingSystemOverrides)
                    {
                        if (detectedOperatingSystem.DsaId == os)
                        {
                            components.Add(component);
                            break;
                        }
                    }
                }
                else
                {
                    components.Add(component);
                }
            }

            return components;
        }

        public static void PickFiles(List<SoftwareConfiguration> softwareConfigurations)
        {
            foreach (var config in softwareConfigurations)
            {
                // Overwrites PickedFile on every configuration. An empty Files list yields null.
                config.PickedFile = PickFile(config.Files);
            }
        }

        /// <summary>
        /// Selects all configurations that have driver detections
        /// </summary>
        /// <param name="configurations"></param>
        /// <returns>List of configurations</returns>
        public static List<SoftwareConfiguration> SelectDrivers(IList<SoftwareConfiguration> configurations)
        {
            // A configuration qualifies if any one component uses device detection, so a
            // configuration mixing device and file detection also appears in SelectPrograms.
            return configurations
                .Where(config => config.Components
                    .Any(c => c.DetectionType == DetectionType.Device))
                .ToList();
        }

        /// <summary>
        /// Selects all configurations that have file detections
        /// </summary>
        /// <param name="configurations"></param>
        /// <returns>List of configurations</returns>
        public static List<SoftwareConfiguration> SelectPrograms(IList<SoftwareConfiguration> configurations)
        {
            return configurations
                .Where(config => config.Components
                    .Any(c => c.DetectionType == DetectionType.File))
                .ToList();
        }

        /// <summary>
        /// Selects the first configuration used for BIOS updates
        /// </summary>
        /// <param name="configurations"></param>
        /// <returns>Single software configuration, or null</returns>
        public static SoftwareConfiguration? SelectBios(IList<SoftwareConfiguration> configurations)
        {
            // Returns the first configuration whose components are all BIOS. All is true on an
            // empty list, so a configuration with no components also qualifies.
            return configurations.FirstOrDefault(
                record => record.Components.All(c => c.Category == ComponentCategory.BIOS));
        }

        /// <summary>
        /// Selects all custom configurations
        /// </summary>
        /// <param name="configurations"></param>
        /// <returns>List of configurations</returns>
        public static List<SoftwareConfiguration> SelectCustom(IList<SoftwareConfiguration> configurations)
        {
            // A configuration qualifies only if every component is Custom with a first detection
            // value other than REG, compared without case. An empty DetectionValues gives null,
            // which counts as not REG. Configurations mixing REG and non-REG components land in
            // neither this list nor SelectRegistry, while one with no components lands in both.
            return configurations
                .Where(config => config.Components
                    .All(c => c.DetectionType == DetectionType.Custom &&
                              !string.Equals("REG", c.DetectionValues.FirstOrDefault(), StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>
        /// Selects all registry configurations
        /// </summary>
        /// <param name="configurations"></param>
        /// <returns></returns>
        public static List<SoftwareConfiguration> SelectRegistry(IList<SoftwareConfiguration> configurations)
        {
            // Mirror of SelectCustom: every component must be Custom and have REG as its first
            // detection value, compared without case.
            return configurations
                .Where(config => config.Components
                    .All(c => c.DetectionType == DetectionType.Custom &&
                              string.Equals("REG", c.DetectionValues.FirstOrDefault(), StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>
        /// Get the version of the software configuration given that it contains a matched component
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="matchedComponent"></param>
        /// <returns></returns>
        public static string GetVersion(SoftwareConfiguration configuration, SoftwareConfigurationComponent matchedComponent)
        {
            // The matched component's own version wins. The configuration's version is the
            // fallback when the component's version is null.
            return matchedComponent.Version ?? configuration.Version;
        }

        public static List<SoftwareConfigurationFile>? PickFilesByOs(
            SoftwareConfiguration softwareConfiguration,
            OsDetails detectedOperatingSystem,
            SourceEnvironment sourceEnvironment,
            ILogging logging)
        {
            // Returns null rather than an empty list, both here and when nothing is picked, so
            // callers test for null only.
            if (detectedOperatingSystem == null || softwareConfiguration.Files == null)
            {
                return null;
            }

            var pickedFiles = new List<SoftwareConfigurationFile>();

            foreach (var file in softwareConfiguration.Files.Where(fi => fi != null))
            {
                // A null OperatingSystems list counts as no match. A file must carry the detected
                // DsaId and also pass VerifyDownloadUrl for the given source environment.
                if (file.OperatingSystems?.Contains(detectedOperatingSystem.DsaId) ?? false)
                {
                    if (SecurityController.VerifyDownloadUrl(file.Url, sourceEnvironment))
                    {
                        logging.TraceInformation($"Picked {file.Name} for {softwareConfiguration.Id} ({softwareConfiguration.Name}) because OS tag matches local OS tag", typeof(SoftwareConfigurationHelper));
                        pickedFiles.Add(file);
                        continue;
                    }
                    // A matching file with a rejected URL is logged and skipped, and later files
                    // for the same configuration can still be picked.
                    logging.TraceWarning($"Skipped package {softwareConfiguration.Id} ({softwareConfiguration.Name}) because {file.Url} is not valid", typeof(SoftwareConfigurationHelper));
                    continue;
                }
            }

            return pickedFiles.Count == 0 ? null : pickedFiles;
        }

        public static SoftwareConfigurationFile? PickFile(IList<SoftwareConfigurationFile> files)
        {
            SoftwareConfigurationFile? lastFile = null;

            // Files are either all archives (ZIP or CAB), handled by the first loop, or mixed,
            // handled by the second. An empty list counts as all archives and returns null.
            var archives = files.Where(f => f.FileExtension is FileType.ZIP or FileType.CAB).ToList();

            if (archives.Count == files.Count)
            {
                foreach (var file in files)
                {
                    if (lastFile is null)
                    {
                        lastFile = file;
                        continue;
                    }

                    var thisType = lastFile.FileExtension;
                    var newType = file.FileExtension;

                    var pickFile = false;

                    // A ZIP pick is replaced by the next file, while a CAB pick yields only to
                    // another CAB. The result is the last CAB if one exists, else the last file.
                    // Example: ZIP, CAB, ZIP ends on the CAB.
                    if (thisType == FileType.ZIP)
                    {
                        pickFile = true;
                    }
                    else if (thisType == FileType.CAB && newType == FileType.CAB)
                    {
                        pickFile = true;
                    }

                    if (pickFile)
                    {
                        lastFile = file;
                    }
                }

                return lastFile;
            }

            foreach (var file in files)
            {
                if (lastFile is null)
                {
                    lastFile = file;
                    continue;
                }

                var thisType = lastFile.FileExtension;
                var newType = file.FileExtension;

                var pickFile = false;

                // An MSI pick yields to any next file, a ZIP pick to a ZIP or EXE, and an EXE pick
                // only to another EXE. Any other type is never replaced. Example: MSI, EXE, ZIP
                // gives the EXE, since the ZIP cannot displace it, and ZIP, MSI keeps the ZIP.
                if (thisType == FileType.MSI)
                {
                    pickFile = true;
                }
                else if (thisType == FileType.ZIP && newType is FileType.ZIP or FileType.EXE)
                {
                    pickFile = true;
                }
                else if (thisType == FileType.EXE && newType == FileType.EXE)
                {
                    pickFile = true;
                }

                if (pickFile)
                {
                    lastFile = file;
                }
            }

            return lastFile;
        }

        /// <summary>
        /// Determines whether the software configuration component is a hardware ID regex
        /// </summary>
        /// <param name="componentHardwareId"></param>
        /// <returns></returns>
        public static bool IsComponentHardwareIdRegex(string componentHardwareId)
        {
            if (componentHardwareId == null)
            {
                throw new ArgumentNullException(nameof(componentHardwareId));
            }

            // A single * or ? anywhere is enough. No other character counts as a wildcard.
            return componentHardwareId.Contains("*") ||
                   componentHardwareId.Contains("?");
        }

        /// <summary>
        /// Determines whether there are any matches in the hardware IDs
        /// </summary>
        /// <param name="hardwareIds"></param>
        /// <param name="hardwareIdRegex"></param>
        /// <returns></returns>
        public static bool IsHardwareIdRegexMatch(IEnumerable<string> hardwareIds, string hardwareIdRegex)
        {
            if (hardwareIds == null)
            {
                throw new ArgumentNullException(nameof(hardwareIds));
            }

            if (hardwareIdRegex == null)
            {
                throw new ArgumentNullException(nameof(hardwareIdRegex));
            }

            // A new case-insensitive Regex is built on every call from the wildcard text. Any
            // stops at the first hardware id that matches in full.
            var pattern = CreateRegexFromComponentHardwareId(hardwareIdRegex);
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            return hardwareIds.Any(hardwareId => regex.IsMatch(hardwareId));
        }

        /// <summary>
        /// Gets the first matching hardware ID for what is defined in hardware ID regex
        /// </summary>
        /// <param name="hardwareIds"></param>
        /// <param name="hardwareIdRegex"></param>
        /// <returns></returns>
        public static string? GetHardwareIdRegexMatch(IEnumerable<string> hardwareIds, string hardwareIdRegex)
        {
            if (hardwareIds == null)
            {
                throw new ArgumentNullException(nameof(hardwareIds));
            }

            if (hardwareIdRegex == null)
            {
                throw new ArgumentNullException(nameof(hardwareIdRegex));
            }

            var pattern = CreateRegexFromComponentHardwareId(hardwareIdRegex);
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            // Returns the first id in enumeration order that matches, or null when none does.
            return hardwareIds.FirstOrDefault(hardwareId => regex.IsMatch(hardwareId));
        }

        /// <summary>
        /// Coverts the software configuration component hardware ID regex to a Regex C# type
        /// </summary>
        /// <param name="componentHardwareId"></param>
        /// <returns></returns>
        public static string CreateRegexFromComponentHardwareId(string componentHardwareId)
        {
            if (componentHardwareId == null)
            {
                throw new ArgumentNullException(nameof(componentHardwareId));
            }

            // Regex.Escape turns * and ? into \* and \?, which are then swapped for .* and ., and
            // the anchors force a whole-string match. Example: USB\VID_12* becomes
            // ^USB\\VID_12.*$, which with IgnoreCase matches usb\vid_1234&pid_0001 but not
            // ACPI\USB\VID_12.
            return "^" + Regex.Escape(componentHardwareId).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        }
    }
}
