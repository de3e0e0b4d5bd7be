/*
 * Describes a configuration data payload as deserialized from meta.json, and lets callers reject
 * incomplete metadata before using it.
 */
using System;
using System.Collections.Generic;

namespace DSAClientCore.Models
{
    public class ConfigurationMetadata
    {
        public string DataVersion { get; set; } = null!;
        public DateTime Created { get; set; }
        public string SourceEnvironment { get; set; } = null!;
        public string AppName { get; set; } = null!;
        public string Location { get; set; } = null!;
        public string DataBuilderVersion { get; set; } = null!;
        public string PayloadId { get; set; } = null!;
        public string PayloadFromId { get; set; } = null!;
        public List<string> PayloadFiles { get; set; } = null!;
        public string PayloadHash { get; set; } = null!;

        /// <summary>
        /// Valid only when seven fields are present: DataVersion, SourceEnvironment, AppName,
        /// Location, DataBuilderVersion and PayloadId non-null, and Created not DateTime.MinValue,
        /// which is what an absent date leaves behind; PayloadFromId, PayloadFiles and PayloadHash
        /// may be missing.
        /// </summary>
        public bool IsValid()
        {
            return DataVersion is not null
                    && Created != DateTime.MinValue
                    && SourceEnvironment is not null
                    && AppName is not null
                    && Location is not null
                    && DataBuilderVersion is not null
                    && PayloadId is not null;
        }
    }
}
