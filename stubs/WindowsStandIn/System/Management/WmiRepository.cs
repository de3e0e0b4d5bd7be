// Stand-in (README, "Stand-ins"): the WMI repository of root\CIMV2, answering from the "Wmi"
// section of the machine description that DSA_MACHINE names.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// The classes and instances of the machine description's "Wmi" section:
    /// <c>{"Win32_BaseBoard": [{"Tag": "Base Board", "Manufacturer": "…"}], …}</c>. An
    /// association class (e.g. Win32_DiskDriveToDiskPartition) lists its instances with the
    /// object paths of both ends (Antecedent, Dependent). Each query reads the file anew.
    /// </summary>
    internal static class WmiRepository
    {
        private const string MACHINE_VARIABLE = "DSA_MACHINE";
        private const string MACHINE_SECTION = "Wmi";

        /// <summary>
        /// Only a single WHERE property = value is accepted here; real WQL also allows AND, OR,
        /// LIKE, other comparison operators and more, which this stub rejects as an invalid query.
        /// </summary>
        private static readonly Regex _select = new Regex(
            @"^\s*SELECT\s+(?<properties>\*|\w+(\s*,\s*\w+)*)\s+FROM\s+(?<class>\w+)(\s+WHERE\s+(?<property>\w+)\s*=\s*(?<value>'(\\.|[^'\\])*'|""(\\.|[^""\\])*""|[^\s'""]+))?\s*$",
            RegexOptions.IgnoreCase);

        private static readonly Regex _associators = new Regex(
            @"^\s*ASSOCIATORS\s+OF\s+\{(?<path>.+)\}\s+WHERE\s+AssocClass\s*=\s*(?<class>\w+)\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Runs a query: SELECT * (or a list of properties) FROM a class, with at most one WHERE
        /// property = value ('text', "text" or a number), or ASSOCIATORS OF {path} WHERE
        /// AssocClass = an association class.
        /// </summary>
        internal static List<ManagementBaseObject> Query(string scope, string query)
        {
            Dictionary<string, List<WmiInstanceData>> classes = ReadClasses(scope);

            Match select = _select.Match(query);
            if (select.Success)
            {
                string[] selected = select.Groups["properties"].Value == "*"
                    ? null
                    : select.Groups["properties"].Value.Split(',').Select(name => name.Trim()).ToArray();
                IEnumerable<WmiInstanceData> instances = Instances(classes, select.Groups["class"].Value);
                if (select.Groups["property"].Success)
                {
                    string property = select.Groups["property"].Value;
                    string value = Unquote(select.Groups["value"].Value);
                    instances = instances.Where(instance => string.Equals(Text(instance.GetValue(property)), value, StringComparison.OrdinalIgnoreCase));
                }
                return instances.Select(instance => (ManagementBaseObject)new ManagementObject(instance, selected)).ToList();
            }

            Match associators = _associators.Match(query);
            if (associators.Success)
            {
                ObjectPath source = ObjectPath.Parse(associators.Groups["path"].Value);
                var results = new List<ManagementBaseObject>();
                foreach (WmiInstanceData association in Instances(classes, associators.Groups["class"].Value))
                {
                    List<ObjectPath> ends = association.GetProperties(null)
                        .Where(property => property.Value is string)
                        .Select(property => ObjectPath.Parse((string)property.Value))
                        .ToList();
                    if (ends.Any(end => end.Matches(source)))
                    {
                        results.AddRange(ends.Where(end => !end.Matches(source))
                            .Select(end => new ManagementObject(Find(classes, end), null)));
                    }
                }
                return results;
            }

            throw new ManagementException("Invalid query: " + query);
        }

        /// <summary>
        /// The instance at <paramref name="path"/>.
        /// </summary>
        internal static WmiInstanceData GetInstance(string scope, string path)
        {
            return Find(ReadClasses(scope), ObjectPath.Parse(path));
        }

        private static WmiInstanceData Find(Dictionary<string, List<WmiInstanceData>> classes, ObjectPath path)
        {
            WmiInstanceData instance = Instances(classes, path.ClassName)
                .FirstOrDefault(candidate => candidate.RelativePath != null && ObjectPath.Parse(candidate.RelativePath).Matches(path));
            return instance ?? throw new ManagementException("Not found: " + path.ClassName);
        }

        private static IEnumerable<WmiInstanceData> Instances(Dictionary<string, List<WmiInstanceData>> classes, string className)
        {
            // A class absent from the description gives no instances here, so an unknown class
            // name yields an empty result, whereas WMI throws an invalid-class error.
            return classes.TryGetValue(className, out List<WmiInstanceData> instances) ? instances : Enumerable.Empty<WmiInstanceData>();
        }

        private static Dictionary<string, List<WmiInstanceData>> ReadClasses(string scope)
        {
            // The server part of a \\server\ scope is dropped, so any machine named answers from
            // the local description file, where WMI would connect to that machine; any namespace
            // other than root\CIMV2 is refused.
            string wmiNamespace = Regex.Replace(scope ?? string.Empty, @"^\\\\[^\\]+\\", string.Empty);
            if (!string.Equals(wmiNamespace, @"root\CIMV2", StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException("Invalid namespace: " + scope);
            }

            string machine = Environment.GetEnvironmentVariable(MACHINE_VARIABLE);
            if (string.IsNullOrEmpty(machine))
            {
                throw new ManagementException(MACHINE_VARIABLE + " does not name a machine description file.");
            }

            var classes = new Dictionary<string, List<WmiInstanceData>>(StringComparer.OrdinalIgnoreCase);
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(machine)))
            {
                if (document.RootElement.TryGetProperty(MACHINE_SECTION, out JsonElement section) && section.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty wmiClass in section.EnumerateObject())
                    {
                        classes[wmiClass.Name] = wmiClass.Value.EnumerateArray()
                            .Select(instance => new WmiInstanceData(wmiClass.Name, instance.Clone()))
                            .ToList();
                    }
                }
            }
            return classes;
        }

        /// <summary>
        /// The text of a WQL literal: a quoted string without its quotes and escapes, or a number.
        /// </summary>
        private static string Unquote(string literal)
        {
            return literal.Length >= 2 && (literal[0] == '\'' || literal[0] == '"')
                ? Regex.Replace(literal.Substring(1, literal.Length - 2), @"\\(.)", "$1")
                : literal;
        }

        private static string Text(object value)
        {
            return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
