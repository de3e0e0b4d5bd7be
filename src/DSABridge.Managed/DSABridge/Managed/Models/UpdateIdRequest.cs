/*
 * Wraps one update id so ToJson emits an object with a single id property, used for cancelling a
 * download.
 */
using System.Text.Json;

namespace DSABridge.Managed.Models
{
    public class UpdateIdRequest
    {
        public uint id { get; set; } = 0;

        public UpdateIdRequest(uint updateId)
        {
            id = updateId;
        }

        public string ToJson()
        {
            return JsonSerializer.Serialize(this);
        }
    }
}
