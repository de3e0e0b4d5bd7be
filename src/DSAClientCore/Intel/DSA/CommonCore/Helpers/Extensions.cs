namespace Intel.DSA.CommonCore.Helpers
{
    /// <summary>
    /// Extension methods on strings and lists.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Removes the carriage returns and line feeds from <paramref name="value"/>.
        /// </summary>
        public static string RemoveNewLines(this string value)
        {
            return value.Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        /// <summary>
        /// Cuts <paramref name="value"/> to at most <paramref name="maxLength"/> characters.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            return value == null || value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// Writes version components as a dotted version, e.g. [31, 0, 101] as "31.0.101".
        /// </summary>
        public static string ToVersionString(this int[] versionComponents)
        {
            return string.Join(".", versionComponents);
        }

        /// <summary>
        /// Writes the items separated by commas, e.g. [3, 7] as "3, 7".
        /// </summary>
        public static string FlattenList<T>(this IEnumerable<T> list)
        {
            return string.Join(", ", list);
        }
    }
}
