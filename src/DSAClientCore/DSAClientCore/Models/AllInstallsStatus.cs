using System.Collections.Generic;
using Newtonsoft.Json;

namespace DSAClientCore.Models
{
    /// <summary>
    /// The progress of every install of the current batch, as the REST API returns it.
    /// </summary>
    public class AllInstallsStatus
    {
        /// <summary>
        /// Gets or sets one entry per install.
        /// </summary>
        public List<InstallStatus> Installs { get; set; }

        /// <summary>
        /// Reads the JSON the REST API writes. Whitespace or empty input returns null.
        /// </summary>
        public static AllInstallsStatus FromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<AllInstallsStatus>(json);
        }
    }
}
