using System;
using System.Collections.Generic;

namespace DSAClientCore.Models
{
    public class ConfigurationMetadata
    {
        /// <summary>
        /// Version of the data in the document.
        /// </summary>
        public string DataVersion { get; set; }

        public DateTime Created { get; set; }

        public string SourceEnvironment { get; set; }

        public string AppName { get; set; }

        public string Location { get; set; }

        public string DataBuilderVersion { get; set; }

        /// <summary>
        /// Id of the payload to be downloaded
        /// </summary>
        public string PayloadId { get; set; }

        /// <summary>
        /// Id of the content to be downloaded
        /// </summary>
        public string PayloadFromId { get; set; }
        
        public List<string> PayloadFiles { get; set; }
        
        /// <summary>
        /// Datasets hash from redirect Uri
        /// </summary>
        public string PayloadHash { get; set; }

        /// <summary>
        /// Created equal to DateTime.MinValue means it was never set. PayloadFromId, PayloadFiles
        /// and PayloadHash are optional. Empty strings pass, since only null is rejected.
        /// </summary>
        public bool IsValid()
        {
            return 
                DataVersion != null && 
                Created != DateTime.MinValue &&
                SourceEnvironment != null && 
                AppName != null && 
                Location != null && 
                DataBuilderVersion != null &&
                PayloadId != null;
        }
    }
}
