// Stand-in (README, "Stand-ins"): the relative paths of WMI objects, for the System.Management
// stand-in.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace System.Management
{
    /// <summary>
    /// A WMI object path: its class and key values, e.g. Win32_DiskDrive.DeviceID="\\\\.\\PHYSICALDRIVE0"
    /// (a string key in quotes, with \\ and \" escaped) or Win32_BIOS.Name="…",SoftwareElementState=3.
    /// A path may start with \\server\namespace:, which is left aside.
    /// </summary>
    internal sealed class ObjectPath
    {
        private ObjectPath(string className, List<KeyValuePair<string, string>> keys)
        {
            ClassName = className;
            Keys = keys;
        }

        internal string ClassName { get; }

        /// <summary>
        /// The key values as text (unescaped, without quotes).
        /// </summary>
        internal List<KeyValuePair<string, string>> Keys { get; }

        internal static ObjectPath Parse(string path)
        {
            int classEnd = path.IndexOfAny(new[] { '.', '=' });
            int namespaceEnd = path.LastIndexOf(':', classEnd < 0 ? path.Length - 1 : classEnd);
            int classStart = namespaceEnd + 1;
            if (classEnd < 0)
            {
                return new ObjectPath(path.Substring(classStart), new List<KeyValuePair<string, string>>());
            }

            var keys = new List<KeyValuePair<string, string>>();
            int i = classEnd + 1;
            while (path[classEnd] == '.' && i < path.Length)
            {
                int nameEnd = path.IndexOf('=', i);
                if (nameEnd < 0)
                {
                    throw new ManagementException("Invalid object path: " + path);
                }
                string name = path.Substring(i, nameEnd - i).Trim();
                i = nameEnd + 1;
                var value = new StringBuilder();
                if (i < path.Length && path[i] == '"')
                {
                    for (i++; i < path.Length && path[i] != '"'; i++)
                    {
                        if (path[i] == '\\' && i + 1 < path.Length)
                        {
                            i++;
                        }
                        value.Append(path[i]);
                    }
                    i++;
                }
                else
                {
                    for (; i < path.Length && path[i] != ','; i++)
                    {
                        value.Append(path[i]);
                    }
                }
                keys.Add(new KeyValuePair<string, string>(name, value.ToString()));
                i++;
            }
            return new ObjectPath(path.Substring(classStart, classEnd - classStart), keys);
        }

        /// <summary>
        /// The relative path of an instance of <paramref name="className"/> with these key values
        /// (strings quoted, numbers and bools not).
        /// </summary>
        internal static string Format(string className, IEnumerable<KeyValuePair<string, object>> keys)
        {
            return className + "." + string.Join(",", keys.Select(key => key.Key + "=" + (key.Value is string text
                ? "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""
                : Convert.ToString(key.Value, CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Whether both paths name the same object: the same class and key values.
        /// </summary>
        internal bool Matches(ObjectPath other)
        {
            return string.Equals(ClassName, other.ClassName, StringComparison.OrdinalIgnoreCase) &&
                Keys.Count == other.Keys.Count &&
                Keys.All(key => other.Keys.Any(otherKey => string.Equals(key.Key, otherKey.Key, StringComparison.OrdinalIgnoreCase) && key.Value == otherKey.Value));
        }
    }
}
