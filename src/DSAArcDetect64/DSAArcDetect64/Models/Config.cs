/*
 * Holds the detection settings read from JSON: known Arc device ids, Intel chipset series with
 * their device ids, and per-OEM resizable BAR support by chipset series. Property names match
 * case-insensitively. The async deserializer is blocked on, so callers get the result, or the
 * original exception, synchronously.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAArcDetect64.Models
{
    public class Config
    {
        public List<string> ArcDevices { get; set; }

        public List<ChipsetConfig> IntelChipsets { get; set; }

        public List<OemCompatibilityConfig> OemCompatibility { get; set; }

        public static Config LoadFromJsonStream(Stream utf8Stream)
        {
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
            return JsonSerializer.DeserializeAsync<Config>(utf8Stream, options).GetAwaiter().GetResult();
        }

        public class OemCompatibilityConfig
        {
            public string Name { get; set; }

            public List<OemChipsetCompatibilityConfig> ChipsetCompatibility { get; set; }
        }

        public class OemChipsetCompatibilityConfig
        {
            public string Series { get; set; }
            public ReBarSupported ReBarSupported { get; set; }
        }

        /// <summary>
        /// No enum converter is set, so these values are read from JSON as the numbers 0 to 3.
        /// </summary>
        public enum ReBarSupported
        {
            Never = 0,
            No = 1,
            Partial = 2,
            Yes = 3
        }
    }
}
