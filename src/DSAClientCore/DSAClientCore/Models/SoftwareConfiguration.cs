/*
 * Data contracts for a downloadable software package: the package itself, the components whose
 * presence reveals an installed version, and the files offered for download. DataMember Order sets
 * the serialized element sequence, which differs from the declaration order here. Constructors
 * start every list empty. Many setters are private or internal, so code outside this assembly can
 * read those values but cannot assign them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Intel.DSA.Common.Enums;
using Intel.DSA.Common.Helpers;
using Intel.DSA.Common.Rules.Enums;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAClientCore.Models {
    [Serializable]
    [DataContract]
    public class SoftwareConfiguration {
        /// <summary>
        /// Lists start empty, so objects created in code can be added to or enumerated without null
        /// checks.
        /// </summary>
        public SoftwareConfiguration() {
            Files = new List<SoftwareConfigurationFile>();
            BoardNumbers = new List<string>();
            Components = new List<SoftwareConfigurationComponent>();
            ModelNumbers = new List<string>();
        }

        /// <summary>
        /// Id names the package in ProgramDetectionController's trace messages.
        /// </summary>
        [DataMember(Order = 9)]
        public int Id { get; set; }

        [DataMember(Order = 11)]
        public string Version { get; set; }

        [DataMember(Order = 10)]
        public DateTime DisplayReleaseDate { get; set; }

        [DataMember(Order = 3)]
        public string Details { get; set; }

        [DataMember(Order = 4)]
        public string ExtendedDetails { get; set; }

        [DataMember(Order = 6)]
        public string Name { get; set; }

        [DataMember(Order = 5)]
        public List<SoftwareConfigurationFile> Files { get; set; }

        [DataMember(Order = 1)]
        public string InstallOptions { get; private set; }

        [DataMember(Order = 8)]
        public bool ForceReboot { get; private set; }

        [DataMember(Order = 7)]
        public bool IntelSystemOnly { get; internal set; }

        [DataMember(Order = 12)]
        public bool IsCritical { get; private set; }

        [DataMember(Order = 13)]
        public bool AllowSilentInstallation { get; private set; }

        [DataMember(Order = 14)]
        public bool AllowAutomaticInstallation { get; private set; }

        [DataMember(Order = 15)]
        public string Url { get; private set; }

        [DataMember(Order = 16)]
        public string GroupId { get; private set; }

        [DataMember(Order = 17)]
        public List<string> BoardNumbers { get; private set; }

        [DataMember(Order = 18)]
        public bool IsBeta { get; internal set; }

        [DataMember(Order = 19)]
        public List<string> ModelNumbers { get; private set; }

        /// <summary>
        /// ProgramDetectionController scans Components in list order, so the first GUID component
        /// that reports a version decides detection.
        /// </summary>
        [DataMember(Order = 2)]
        public List<SoftwareConfigurationComponent> Components { get; set; }

        /// <summary>
        /// Language and PickedFile are excluded from serialization, so neither survives a round
        /// trip.
        /// </summary>
        [IgnoreDataMember]
        public UserLanguage Language { get; set; }

        [IgnoreDataMember]
        public SoftwareConfigurationFile PickedFile { get; set; }
    }

    [DataContract]
    public class SoftwareConfigurationComponent {
        public SoftwareConfigurationComponent() {
            DetectionValues = new List<string>();
            OperatingSystemOverrides = new List<string>();
        }

        [DataMember(Order = 4)]
        public ComponentCategory Category { get; set; }

        [DataMember(Order = 5)]
        public string Version { get; internal set; }

        [DataMember(Order = 1)]
        public DateTime? RevisionDate { get; set; }

        [DataMember(Order = 7)]
        public DetectionType DetectionType { get; set; }

        [DataMember(Order = 8)]
        public string VersionDisplayMask { get; internal set; }

        [DataMember(Order = 6)]
        public string VersionComparisonMask { get; private set; }

        [DataMember(Order = 9)]
        public bool DchDriver { get; private set; }

        /// <summary>
        /// ProgramDetectionController uses only the first value here, and an empty list makes it
        /// skip the component.
        /// </summary>
        [DataMember(Order = 2)]
        public List<string> DetectionValues { get; private set; }

        [DataMember(Order = 3)]
        public List<string> OperatingSystemOverrides { get; private set; }

        [DataMember(Order = 10)]
        public int ManifestId { get; private set; }
    }

    [DataContract]
    public class SoftwareConfigurationFile {
        public SoftwareConfigurationFile() {
            OperatingSystems = new List<string>();
        }

        /// <summary>
        /// Derived from Url rather than stored: it is the last path segment, so a URL whose path
        /// ends in /dl/setup.exe gives setup.exe. A relative or malformed Url makes the Uri
        /// constructor throw, and that exception is swallowed into null. Query strings are not part
        /// of Segments.
        /// </summary>
        public string Name {
            get {
                if (Url == null) return null;
                try {
                    Uri uri = new Uri(Url);
                    return uri.Segments.Last();
                } catch {
                    return null;
                }
            }
        }
        /// <summary>
        /// Url is the only serialized source for both Name and FileExtension.
        /// </summary>
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public string Hash { get; set; }
        [DataMember]
        public long Size { get; set; }

        [DataMember]
        public List<string> OperatingSystems { get; private set; }

        /// <summary>
        /// Checks the end of the name against the description text of Exe, Msi, Zip and Reg, in
        /// that order and ignoring case. The first match wins, and a null name or no match gives
        /// Unsupported. Name, and so the Uri, is parsed again on every access.
        /// </summary>
        public FileExtensionType FileExtension {
            get {
                if (Name == null) return FileExtensionType.Unsupported;

                if (Name.EndsWith(FileExtensionType.Exe.GetDescription(), StringComparison.OrdinalIgnoreCase)) return FileExtensionType.Exe;
                if (Name.EndsWith(FileExtensionType.Msi.GetDescription(), StringComparison.OrdinalIgnoreCase)) return FileExtensionType.Msi;
                if (Name.EndsWith(FileExtensionType.Zip.GetDescription(), StringComparison.OrdinalIgnoreCase)) return FileExtensionType.Zip;
                if (Name.EndsWith(FileExtensionType.Reg.GetDescription(), StringComparison.OrdinalIgnoreCase)) return FileExtensionType.Reg;
                return FileExtensionType.Unsupported;
            }
        }
    }
}
