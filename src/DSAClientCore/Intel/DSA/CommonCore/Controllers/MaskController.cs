using System.Text.RegularExpressions;
using Intel.DSA.CommonCore.Interfaces;

namespace Intel.DSA.CommonCore.Controllers
{
    /// <summary>
    /// Applies a package component's version masks: the display mask picks the parts of a version
    /// that are shown, the comparison mask the parts that are compared.
    /// </summary>
    /// <remarks>
    /// A version's fields are its dot-separated parts ("31.0.101.4502" has four). A mask has one
    /// dot-separated field per version field: "#" keeps the version field in that place, any
    /// other text ("x" by convention) leaves it out, and version fields past the end of the mask
    /// are left out too. "x.x.#.#" turns "31.0.101.4502" into "101.4502"; "#.#" keeps the first
    /// two fields. A null or empty mask keeps every field.
    /// For comparison a field counts as the number of its first run of digits ("R00" is 0,
    /// "4502b" is 4502); a kept field with no digits, or one too large for an int, makes the
    /// version incomparable, given as an empty array.
    /// </remarks>
    public static class MaskController
    {
        private const char FIELD_SEPARATOR = '.';
        private const string KEEP_FIELD = "#";
        private static readonly Regex _digits = new Regex(@"\d+");

        /// <summary>
        /// The fields of <paramref name="version"/> that <paramref name="mask"/> keeps, joined
        /// with dots; the version itself when the mask is empty, null when the version is null.
        /// </summary>
        public static string ApplyDisplayMask(string version, string mask, ILogging logging)
        {
            if (version == null || string.IsNullOrEmpty(mask))
            {
                return version;
            }

            return string.Join(FIELD_SEPARATOR, GetKeptFields(version, mask));
        }

        /// <summary>
        /// The numbers of the fields of <paramref name="version"/> that <paramref name="mask"/>
        /// keeps, for <c>Common.CompareVersions</c>; empty when the version is null or a kept
        /// field is not a number.
        /// </summary>
        public static int[] ApplyComparisonMask(string version, string mask, ILogging logging)
        {
            if (version == null)
            {
                logging?.TraceWarning("No version to compare", typeof(MaskController));
                return Array.Empty<int>();
            }

            string[] fields = string.IsNullOrEmpty(mask) ? version.Split(FIELD_SEPARATOR) : GetKeptFields(version, mask);
            int[] numbers = new int[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                Match digits = _digits.Match(fields[i]);
                if (!digits.Success || !int.TryParse(digits.Value, out numbers[i]))
                {
                    logging?.TraceWarning($"Version {version} can't be compared: field \"{fields[i]}\" is not a number", typeof(MaskController));
                    return Array.Empty<int>();
                }
            }

            return numbers;
        }

        /// <inheritdoc cref="ApplyComparisonMask(string, string, ILogging)"/>
        public static int[] ApplyComparisonMask(Version version, string mask, ILogging logging)
        {
            return ApplyComparisonMask(version?.ToString(), mask, logging);
        }

        private static string[] GetKeptFields(string version, string mask)
        {
            string[] versionFields = version.Split(FIELD_SEPARATOR);
            string[] maskFields = mask.Split(FIELD_SEPARATOR);
            return versionFields
                .Where((field, index) => index < maskFields.Length && maskFields[index].Trim() == KEEP_FIELD)
                .ToArray();
        }
    }
}
