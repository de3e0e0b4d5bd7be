/*
 * Builds the JSON body for download and install posts: the id goes into a one-element ids list,
 * and mode stays Default unless the two-argument constructor sets it.
 */
using System.Collections.Generic;
using System.Text.Json;
using Intel.DSA.CommonCore.Enums;

namespace DSABridge.Managed.Models
{
    public class UpdateIdsRequest
    {
        public List<uint> ids { get; set; } = null;
        /// <summary>
        /// Serialized as an integer, since ToJson passes no serializer options.
        /// </summary>
        public InstallMode mode { get; set; } = InstallMode.Default;

        public UpdateIdsRequest(uint updateId)
        {
            ids = new List<uint> { updateId };
        }

        public UpdateIdsRequest(uint updateId, InstallMode installMode)
        {
            ids = new List<uint> { updateId };
            mode = installMode;
        }

        public string ToJson()
        {
            return JsonSerializer.Serialize(this);
        }
    }
}
