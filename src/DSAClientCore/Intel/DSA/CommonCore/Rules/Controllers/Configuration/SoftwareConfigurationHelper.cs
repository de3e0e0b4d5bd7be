using DSAClientCore.Models;

using Intel.DSA.Common.Enums;
using Intel.DSA.Common.Models;
using Intel.DSA.CommonCore.Controllers.Network;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Enums;

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Intel.DSA.CommonCore.Rules.Controllers.Configuration {
    /// <summary>
    /// Helper class to choose the correct software configuration file to download and apply
    /// from a list of possible configurations.
    /// </summary>
    public class SoftwareConfigurationHelper {
        #region Public Methods

        /// <summary>
        /// Checks if the configuration file is applicable to the system.
        /// </summary>
        /// <param name="configuration">The software configuration file.</param>
        /// <param name="isOsLtsc">Boolean noting if system has LTSC OS.</param>
        /// <param name="logging">The logging interface.</param>
        /// <param name="boardNumber">The board number - - optional arg to validate this software configuration is for the board.</param>
        /// <returns>Boolean value noting if software configuration should be processed further.</returns>
        public static bool IncludeConfiguration(SoftwareConfiguration configuration, bool isOsLtsc, ILogging logging, string boardNumber = null) {
            // filter out Intel System Only
            if (boardNumber == null && configuration.IntelSystemOnly) {
                // A null board number means no board was supplied, so packages restricted to Intel
                // systems are dropped here before any other check runs.
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because it is IntelSystemOnly", typeof(SoftwareConfigurationHelper), "IncludeConfiguration");
                return false;
            } else if (boardNumber != null && configuration.BoardNumbers.All(bn => !bn.Equals(boardNumber, System.StringComparison.OrdinalIgnoreCase))) {
                // filter out board does not match
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because it is does not have board number {boardNumber}", typeof(SoftwareConfigurationHelper), "IncludeConfiguration");
                // Board numbers are compared ignoring case; a configuration whose BoardNumbers
                // list is empty never matches a supplied board.
                return false;
            } else if (configuration.Components == null || configuration.Components.Count == 0) {
                // filter out no components
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because it does not have any components", typeof(SoftwareConfigurationHelper), "IncludeConfiguration");
                // Later checks read Components.First(), so an empty or null component list must be
                // rejected before them.
                return false;
            } else if (configuration.Components.First().Category == ComponentCategory.Graphics & isOsLtsc) {
                // filter out PackCat is graphics and OS is LTSC
                logging.TraceInformation($"Skipped package {configuration.Id} ({configuration.Name}) because graphics drivers are not supported on LTSC OSes", typeof(SoftwareConfigurationHelper), "IncludeConfiguration");
                // Only the first component's category decides the graphics rule, and the
                // non-short-circuit & evaluates both sides, which is harmless here because both
                // are plain values.
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method filters the Components in the passed in configuration based on the OS Overrides
        /// on every SoftwareConfigurationComponent object instance.
        /// </summary>
        /// <param name="softwareConfiguration">Populated SoftwareConfiguration instance.</param>
        /// <param name="detectedOperatingSystem">The detected operating system to filter on.</param>
        /// <returns>List of SoftwareConfigurationComponent instances without overrides or with an override matching the OS; empty if none match.</returns>
        public static List<SoftwareConfigurationComponent> OperatingSystemOverridesFilter(SoftwareConfiguration softwareConfiguration, OsDetails detectedOperatingSystem) {
            // Components keep their original order. A component with overrides is added at most
            // once, because the inner loop breaks on the first matching OS ID.
            List<SoftwareConfigurationComponent> softwareConfigurationComponents = new List<SoftwareConfigurationComponent>();
            foreach (SoftwareConfigurationComponent c in softwareConfiguration.Components) {
                // An empty override list means the component applies to every OS, so it is kept
                // without comparison.
                if (c.OperatingSystemOverrides.Count > 0) {
                    foreach (string os in c.OperatingSystemOverrides) {
                        // OS IDs are compared with ordinal, case-sensitive string equality.
                        if (detectedOperatingSystem.DsaId == os) {
                            softwareConfigurationComponents.Add(c);
                            break;
                        }
                    }
                } else {
                    softwareConfigurationComponents.Add(c);
                }
            }
            return softwareConfigurationComponents;
        }

        /// <summary>
        /// Picks the correct file to download from a list of configuration files.
        /// It is expected that all files will be specific to an operating system.
        /// </summary>
        /// <param name="softwareConfigurations">The list of software configurations to process.</param>
        public static void PickFiles(List<SoftwareConfiguration> softwareConfigurations) {
            foreach (SoftwareConfiguration config in softwareConfigurations) {
                // PickFile may return null, so PickedFile can end up null for a configuration with
                // no files.
                config.PickedFile = PickFile(config.Files);
            }
        }

        /// <summary>
        /// Checks a list of software configuration entries and returns all listed as driver entries with matching
        /// logic that should happen during driver detection and optional downloading and installation. These rules
        /// should be centralized in a single class to allow changes across the code in the future.
        /// </summary>
        /// <param name="configurations">The list of configurations to filter.</param>
        /// <returns>List of configuration files that should be processed as driver configurations.</returns>
        public static List<SoftwareConfiguration> SelectDrivers(IList<SoftwareConfiguration> configurations) {
            // A configuration counts as a driver if any one component uses Default detection, so
            // the same configuration can also appear in SelectPrograms or SelectCustom.
            return configurations
                .Where(config => config.Components.Any(c => c.DetectionType == DetectionType.Default))
                .ToList();
        }

        /// <summary>
        /// Checks a list of software configuration entries and returns all listed as program entries with matching
        /// logic that should happen during driver detection and optional downloading and installation. These rules
        /// should be centralized in a single class to allow changes across the code in the future.
        /// </summary>
        /// <param name="configurations">The list of configurations to filter.</param>
        /// <returns>List of configuration files that should be processed as program configurations.</returns>
        public static List<SoftwareConfiguration> SelectPrograms(IList<SoftwareConfiguration> configurations) {
            return configurations
                .Where(config => config.Components.Any(c => c.DetectionType == DetectionType.Guid))
                .ToList();
        }

        /// <summary>
        /// Checks a list of software configuration entries and returns the first listed as BIOS entry with matching
        /// logic that should happen during driver detection and optional downloading and installation. These rules
        /// should be centralized in a single class to allow changes across the code in the future.
        /// </summary>
        /// <param name="configurations">The list of configurations to filter.</param>
        /// <returns>The first configuration whose components are all BIOS, or NULL if none.</returns>
        public static SoftwareConfiguration SelectBios(IList<SoftwareConfiguration> configurations) {
            // All() is true for an empty component list, so a configuration with no components
            // would be returned as BIOS.
            return configurations.FirstOrDefault(record => record.Components.All(c => c.Category == ComponentCategory.BIOS));
        }

        /// <summary>
        /// Checks a list of software configuration entries and returns all listed as custom entries with matching
        /// logic that should happen during driver detection and optional downloading and installation. These rules
        /// should be centralized in a single class to allow changes across the code in the future.
        /// </summary>
        /// <param name="configurations">The list of configurations to filter.</param>
        /// <returns>List of configuration files that should be processed as custom packages.</returns>
        public static List<SoftwareConfiguration> SelectCustom(IList<SoftwareConfiguration> configurations) {
            // A component only counts as custom when its first detection value is not "REG"
            // (case-insensitive). A null or empty value list still counts as custom.
            return configurations
                .Where(config => config.Components.Any(c => c.DetectionType == DetectionType.Custom && !"REG".Equals(c.DetectionValues.FirstOrDefault(), System.StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>
        /// Checks a list of software configuration entries and returns all listed as registry entries with matching
        /// logic that should happen during driver detection and optional downloading and installation. These rules
        /// should be centralized in a single class to allow changes across the code in the future.
        /// </summary>
        /// <param name="configurations">The list of configurations to filter.</param>
        /// <returns>List of configuration files that should be processed as registry changes.</returns>
        public static List<SoftwareConfiguration> SelectRegistry(IList<SoftwareConfiguration> configurations) {
            // Every component must be a "REG" custom entry. As with SelectBios, an empty component
            // list qualifies.
            return configurations
                .Where(config => config.Components.All(c => c.DetectionType == DetectionType.Custom && "REG".Equals(c.DetectionValues.FirstOrDefault(), System.StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>
        /// Retrieves the software configuration component specific version if populated and otherwise the
        /// software configuration product version.
        /// </summary>
        /// <param name="configuration">Populated SoftwareConfiguration instance.</param>
        /// <param name="matchedComponent">Matching SoftwareConfigurationComponent instance.</param>
        /// <returns>Version string or NULL if not found.</returns>
        public static string GetVersion(SoftwareConfiguration configuration, SoftwareConfigurationComponent matchedComponent) {
            // A component version wins even when the configuration has its own. Null is returned
            // only when both are null.
            return matchedComponent.Version ?? configuration.Version;
        }

        /// <summary>
        /// This method picks the files that match the passed in system OS.
        /// </summary>
        /// <param name="softwareConfiguration">Populated SoftwareConfiguration instance.</param>
        /// <param name="detectedOperatingSystem">The detected operating system to filter on.</param>
        /// <param name="sourceEnvironment">The source environment.</param>
        /// <param name="logging">The logging interface.</param>
        /// <returns>List of files matching the passed in OS to process. Or NULL if no matches.</returns>
        public static List<SoftwareConfigurationFile> PickFilesByOs(SoftwareConfiguration softwareConfiguration, OsDetails detectedOperatingSystem, SourceEnvironment sourceEnvironment, ILogging logging) {
            if (detectedOperatingSystem == null || softwareConfiguration.Files == null) {
                // This returns null rather than an empty list, so callers must treat null as "no
                // files".
                return null;
            }
            List<SoftwareConfigurationFile> osMatches = new List<SoftwareConfigurationFile>();
            foreach (SoftwareConfigurationFile file in softwareConfiguration.Files.Where(fi => fi != null)) {
                // A file whose OperatingSystems list is null is skipped rather than causing an
                // exception.
                if (file.OperatingSystems?.Contains(detectedOperatingSystem.DsaId) == true) {
                    // A file that matches the OS but fails URL verification is logged and left
                    // out, while the remaining files are still considered.
                    if (SecurityController.VerifyDownloadUrl(file.Url, sourceEnvironment)) {
                        logging.TraceInformation($"Picked {file.Name} for {softwareConfiguration.Id} ({softwareConfiguration.Name}) because OS tag matches local OS tag", typeof(SoftwareConfigurationHelper), "PickFilesByOs");
                        osMatches.Add(file);
                    } else {
                        logging.TraceWarning($"Skipped package {softwareConfiguration.Id} ({softwareConfiguration.Name}) because {file.Url} is not valid", typeof(SoftwareConfigurationHelper), "PickFilesByOs");
                    }
                }
            }
            // Null is returned instead of an empty list, keeping the same "no match" signal as the
            // early return.
            return osMatches.Count == 0 ? null : osMatches;
        }

        /// <summary>
        /// Picks the file from a set of files that is the best match for download and installation.
        /// </summary>
        /// <param name="files">Collection of all SoftwareConfigurationFile items from a Software Configuration JSON file.</param>
        /// <returns>SoftwareConfigurationFile instance selected or NULL if not found.</returns>
        public static SoftwareConfigurationFile PickFile(IList<SoftwareConfigurationFile> files) {
            // Stays null for an empty list. A null list throws at files.Where.
            SoftwareConfigurationFile best = null;

            // Check for an exe/zip combo so we should pick the zip
            var zipRegFiles = files.Where(f => f.FileExtension == FileExtensionType.Zip || f.FileExtension == FileExtensionType.Reg).ToList();
            // True only when every file is a zip or reg. For example, [zip, reg] takes this
            // branch, while [zip, exe] goes to the else branch.
            if (zipRegFiles.Count == files.Count) {
                foreach (SoftwareConfigurationFile f in files) {
                    if (best == null) {
                        best = f;
                    } else {
                        FileExtensionType bestType = best.FileExtension;
                        FileExtensionType fType = f.FileExtension;
                        bool replacesBest = false;

                        // Once best is a zip, any later file replaces it. A reg only replaces a
                        // reg, so for [reg, zip] the reg stays and for [zip, reg] the reg wins.
                        if (bestType == FileExtensionType.Zip) {
                            replacesBest = true;
                        } else if (bestType == FileExtensionType.Reg && fType == FileExtensionType.Reg) {
                            replacesBest = true;
                        }

                        if (replacesBest) {
                            best = f;
                        }
                    }
                }
            } else {
                foreach (SoftwareConfigurationFile f in files) {
                    if (best == null) {
                        best = f;
                    } else {
                        FileExtensionType bestType = best.FileExtension;
                        FileExtensionType fType = f.FileExtension;
                        bool replacesBest = false;

                        // Once best is an msi, any later file replaces it. A zip yields to a later
                        // zip or exe, and an exe yields only to a later exe. For [exe, zip] the
                        // exe stays; for [zip, exe] the exe wins.
                        if (bestType == FileExtensionType.Msi) {
                            replacesBest = true;
                        } else if (bestType == FileExtensionType.Zip && (fType == FileExtensionType.Zip || fType == FileExtensionType.Exe)) {
                            replacesBest = true;
                        } else if (bestType == FileExtensionType.Exe && fType == FileExtensionType.Exe) {
                            replacesBest = true;
                        }

                        if (replacesBest) {
                            best = f;
                        }
                    }
                }
            }

            // When several files of one kind qualify, the last one in the list wins.
            return best;
        }

        /// <summary>
        /// Determines if the passed in component hardware ID should be treated as a <c>Regex</c>.
        /// </summary>
        /// <param name="componentHardwareId">The component hardware ID to evaluate.</param>
        /// <returns>True if the component hardware ID should be treated as a <c>Regex</c>, false otherwise.</returns>
        public static bool IsComponentHardwareIdRegex(string componentHardwareId) {
            if (componentHardwareId == null) {
                throw new System.ArgumentNullException(nameof(componentHardwareId));
            }
            // Only '*' and '?' mark a wildcard. Other regex metacharacters in an ID are not
            // considered.
            return componentHardwareId.Contains("*") || componentHardwareId.Contains("?");
        }

        /// <summary>
        /// Determines if the passed in hardware IDs contain a match for the passed in component hardware ID <c>Regex</c>.
        /// </summary>
        /// <param name="hardwareIds">The hardware IDs to check for a match.</param>
        /// <param name="hardwareIdRegex">The component hardware ID <c>Regex</c> to check for a match.</param>
        /// <returns>True if the passed in hardware IDs contain a match for the passed in component hardware ID <c>Regex</c>, false otherwise.</returns>
        public static bool IsHardwareIdRegexMatch(IEnumerable<string> hardwareIds, string hardwareIdRegex) {
            if (hardwareIds == null) {
                throw new System.ArgumentNullException(nameof(hardwareIds));
            }
            if (hardwareIdRegex == null) {
                throw new System.ArgumentNullException(nameof(hardwareIdRegex));
            }
            // The pattern is anchored, so it must match the whole hardware ID. A null
            // element in hardwareIds makes IsMatch throw.
            Regex regex = new Regex(CreateRegexFromComponentHardwareId(hardwareIdRegex), RegexOptions.IgnoreCase);
            return hardwareIds.Any(hardwareId => regex.IsMatch(hardwareId));
        }

        /// <summary>
        /// Gets the passed in hardware IDs match, if any, for the passed in component hardware ID <c>Regex</c>.
        /// </summary>
        /// <param name="hardwareIds">The hardware IDs to check for matches.</param>
        /// <param name="hardwareIdRegex">The component hardware ID <c>Regex</c> to check for a match.</param>
        /// <returns>The matching hardware ID from the passed in hardware IDs match for the passed in component hardware ID <c>Regex</c>, null otherwise.</returns>
        public static string GetHardwareIdRegexMatch(IEnumerable<string> hardwareIds, string hardwareIdRegex) {
            if (hardwareIds == null) {
                throw new System.ArgumentNullException(nameof(hardwareIds));
            }
            if (hardwareIdRegex == null) {
                throw new System.ArgumentNullException(nameof(hardwareIdRegex));
            }
            Regex regex = new Regex(CreateRegexFromComponentHardwareId(hardwareIdRegex), RegexOptions.IgnoreCase);
            // Returns the first hardware ID that matches, in enumeration order.
            return hardwareIds.FirstOrDefault(hardwareId => regex.IsMatch(hardwareId));
        }

        /// <summary>
        /// Converts the passed in component hardware ID to a <c>Regex</c> string.
        /// </summary>
        /// <param name="componentHardwareId">The component hardware ID to convert to a <c>Regex</c> string.</param>
        /// <returns>A <c>Regex</c> string converted from the passed in component hardware ID.</returns>
        public static string CreateRegexFromComponentHardwareId(string componentHardwareId) {
            if (componentHardwareId == null) {
                throw new System.ArgumentNullException(nameof(componentHardwareId));
            }
            // The ID is escaped first, then escaped "*" becomes ".*" and escaped "?" becomes ".",
            // so "PCI\VEN_8086*" becomes "^PCI\\VEN_8086.*$" and the backslash matches literally.
            return "^" + Regex.Escape(componentHardwareId).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        }
        #endregion
    }
}
