/*
 * Carries the detection result to its consumers as JSON. SerializeToJson writes indented UTF-8
 * JSON with the property names as declared. LoadFromJsonStream reads it back, matching names
 * case-insensitively.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Intel.DSA.CommonCore.Rules.Enums;

namespace Intel.DSA.CommonCore.Rules.Models
{
    public class ArcOutput
    {
        public bool ShowMessage { get; set; }
        public MessageIds MessageId { get; set; }
        public bool ArcPresent { get; set; }
        public List<string> FoundDeviceIds { get; set; }
        public bool IsMobileFormFactor { get; set; }
        public uint PcieSlots { get; set; }
        public string ProcessorVendor { get; set; }
        public List<string> ChipsetDevices { get; set; }

        public ArcOutput()
        {
            // Only FoundDeviceIds is created here; ChipsetDevices and ProcessorVendor stay null
            // unless a check sets them, and then serialize as null.
            this.FoundDeviceIds = new List<string>();
        }

        public string SerializeToJson()
        {
            var options = new JsonSerializerOptions
            {
                WriteIndented = true
            };
            var bytes = JsonSerializer.SerializeToUtf8Bytes(this, options);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        public static ArcOutput LoadFromJsonStream(Stream utf8Stream)
        {
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
            // Blocking on .Result wraps any parse failure in an AggregateException.
            return JsonSerializer.DeserializeAsync<ArcOutput>(utf8Stream, options).Result;
        }
    }
}
