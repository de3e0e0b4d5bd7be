/*
 * Decides whether a configured program is installed by asking the version detection service about
 * each of its GUID-detected components in order. The first component that yields a version wins:
 * that version is returned and the component is passed out. Otherwise the result is null and the
 * out value stays null. Each outcome is traced.
 */
using System.Linq;
using DSAClientCore.Interfaces;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Interfaces;

namespace DSAClientCore.Controllers.Programs {
    public class ProgramDetectionController {
        private readonly IVersionDetection _versionDetection;
        private readonly ILogging _logging;

        // ReSharper disable once SuggestBaseTypeForParameter
        public ProgramDetectionController(IVersionDetection versionDetection, ILogging logging) {
            _versionDetection = versionDetection;
            _logging = logging;
        }

        public string DetectProgram(SoftwareConfiguration programConfiguration, out SoftwareConfigurationComponent matchedComponent) {
            matchedComponent = null;
            // Components with any other detection type are ignored, so a configuration with no
            // GUID components returns null.
            foreach (SoftwareConfigurationComponent programComponent in programConfiguration.Components.Where(c => c.DetectionType == DetectionType.Guid)) {
                if (!programComponent.DetectionValues.Any()) {
                    _logging.TraceInformation(
                        $"Skipping {programConfiguration.Id}, no detection values supplied",
                        this.GetType(), "DetectProgram");
                    continue;
                }

                // Only the first detection value is tried; any further values are never consulted.
                string determinedVersion = _versionDetection.GetVersion(programComponent.DetectionType, programComponent.DetectionValues.First());
                if (determinedVersion == null) continue;
                matchedComponent = programComponent;
                _logging.TraceInformation(
                    $"Found {programConfiguration.Id} with version {determinedVersion}",
                    this.GetType(), "DetectProgram");
                return determinedVersion;
            }

            _logging.TraceInformation($"{programConfiguration.Id} not installed", this.GetType(), "DetectProgram");
            return null;
        }
    }
}
