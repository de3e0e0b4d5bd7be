// Stand-in for the product's DSACoreInterop assembly (README, "Stand-ins"): reads the machine
// description (stubs/machine/*.json) that the DSA_MACHINE environment variable names.
using System.Text.Json;

namespace DSACoreInterop
{
    /// <summary>
    /// The simulated PC: each call reads the file DSA_MACHINE names, so a run or a test can
    /// switch machines by switching the variable.
    /// </summary>
    internal static class Machine
    {
        internal const string PathVariable = "DSA_MACHINE";

        /// <summary>
        /// Returns a top-level section of the description, or null when the file has none.
        /// </summary>
        internal static JsonElement? Section(string name)
        {
            var path = Environment.GetEnvironmentVariable(PathVariable);
            if (string.IsNullOrEmpty(path))
            {
                throw new InvalidOperationException(PathVariable + " does not name a machine description file.");
            }
            using (var document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                if (document.RootElement.TryGetProperty(name, out var section) && section.ValueKind != JsonValueKind.Null)
                {
                    return section.Clone();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a string property of an element, or null when the element has none.
        /// </summary>
        internal static string OptionalString(JsonElement element, string name)
        {
            return element.TryGetProperty(name, out var value) ? value.GetString() : null;
        }
    }
}
