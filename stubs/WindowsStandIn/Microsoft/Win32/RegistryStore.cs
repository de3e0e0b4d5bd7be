// Stand-in (README, "Stand-ins"): the contents of the registry that the Microsoft.Win32.Registry
// stand-in reads and writes, kept in the JSON file that DSA_REGISTRY names.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Microsoft.Win32
{
    /// <summary>
    /// The registry's keys and values. The file DSA_REGISTRY names holds one JSON object per key,
    /// named by the key's full path, whose properties are the key's values:
    /// <c>{"HKEY_LOCAL_MACHINE\\SOFTWARE\\Vendor": {"Name": {"Kind": "String", "Value": "text"}}}</c>.
    /// Each read sees the file as it is on disk, so programs share it; each write saves it at once.
    /// Until the file exists, the registry holds the "Registry" section (same format) of the machine
    /// description that DSA_MACHINE names; the first write creates the file. Without DSA_REGISTRY,
    /// writes last as long as the process.
    /// </summary>
    internal static class RegistryStore
    {
        internal const string FileVariable = WindowsStandIn.RunFolder.RegistryFileVariable;
        internal const string MachineVariable = "DSA_MACHINE";
        private const string MachineSection = "Registry";

        private static readonly string[] _hiveNames =
        {
            "HKEY_CLASSES_ROOT", "HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE", "HKEY_USERS", "HKEY_CURRENT_CONFIG"
        };

        private static readonly object _lock = new object();
        private static Dictionary<string, OrderedDictionary<string, RegistryValue>> _keys;
        private static string _source;

        /// <summary>
        /// Runs <paramref name="read"/> on the current contents.
        /// </summary>
        internal static T Read<T>(Func<T> read)
        {
            lock (_lock)
            {
                Refresh();
                return read();
            }
        }

        /// <summary>
        /// Runs <paramref name="write"/> on the current contents and saves them when it reports a
        /// change.
        /// </summary>
        internal static void Write(Func<bool> write)
        {
            lock (_lock)
            {
                Refresh();
                if (write())
                {
                    Save();
                }
            }
        }

        internal static bool KeyExists(string path)
        {
            return _keys.ContainsKey(path);
        }

        /// <summary>
        /// Creates the key and its missing parents; false when it already existed.
        /// </summary>
        internal static bool CreateKey(string path)
        {
            if (_keys.ContainsKey(path))
            {
                return false;
            }
            string parent = Parent(path);
            if (parent != null)
            {
                CreateKey(parent);
            }
            _keys[path] = new OrderedDictionary<string, RegistryValue>(StringComparer.OrdinalIgnoreCase);
            return true;
        }

        /// <summary>
        /// Removes the key with its values, and with its subkeys when <paramref name="tree"/> is set.
        /// </summary>
        /// <exception cref="ArgumentException">The key does not exist.</exception>
        /// <exception cref="InvalidOperationException">The key has subkeys and <paramref name="tree"/> is not set.</exception>
        internal static bool DeleteKey(string path, bool tree)
        {
            if (!_keys.ContainsKey(path))
            {
                throw new ArgumentException("Cannot delete a subkey tree because the subkey does not exist.");
            }
            List<string> descendants = _keys.Keys.Where(k => k.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase)).ToList();
            if (descendants.Count > 0 && !tree)
            {
                throw new InvalidOperationException("Registry key has subkeys and recursive removes are not supported by this method.");
            }
            descendants.ForEach(k => _keys.Remove(k));
            _keys.Remove(path);
            return true;
        }

        internal static string[] SubKeyNames(string path)
        {
            return Values(path) == null ? throw DeletedKey() : _keys.Keys
                .Where(k => string.Equals(Parent(k), path, StringComparison.OrdinalIgnoreCase))
                .Select(k => k.Substring(path.Length + 1))
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }

        internal static string[] ValueNames(string path)
        {
            return (Values(path) ?? throw DeletedKey()).Keys.ToArray();
        }

        /// <summary>
        /// The value, or null when it or its key does not exist.
        /// </summary>
        internal static RegistryValue GetValue(string path, string name)
        {
            RegistryValue value = null;
            Values(path)?.TryGetValue(name, out value);
            return value;
        }

        internal static bool SetValue(string path, string name, RegistryValue value)
        {
            (Values(path) ?? throw DeletedKey())[name] = value;
            return true;
        }

        /// <summary>
        /// Removes the value; false when it does not exist.
        /// </summary>
        internal static bool DeleteValue(string path, string name)
        {
            return (Values(path) ?? throw DeletedKey()).Remove(name);
        }

        private static OrderedDictionary<string, RegistryValue> Values(string path)
        {
            _keys.TryGetValue(path, out OrderedDictionary<string, RegistryValue> values);
            return values;
        }

        private static IOException DeletedKey()
        {
            return new IOException("Illegal operation attempted on a registry key that has been marked for deletion.");
        }

        private static string Parent(string path)
        {
            int separator = path.LastIndexOf('\\');
            return separator < 0 ? null : path.Substring(0, separator);
        }

        /// <summary>
        /// Loads the file, or the machine description while there is no file, when it has changed
        /// since the last load.
        /// </summary>
        private static void Refresh()
        {
            string file = Environment.GetEnvironmentVariable(FileVariable);
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                string source = FileStamp(file);
                if (source != _source)
                {
                    Load(JsonNode.Parse(File.ReadAllText(file))?.AsObject());
                    _source = source;
                }
                return;
            }

            string machine = Environment.GetEnvironmentVariable(MachineVariable);
            string machineSource = file + "|" + machine;
            if (machineSource != _source)
            {
                JsonObject section = null;
                if (!string.IsNullOrEmpty(machine))
                {
                    section = JsonNode.Parse(File.ReadAllText(machine))?[MachineSection]?.AsObject();
                }
                Load(section);
                _source = machineSource;
            }
        }

        private static void Load(JsonObject contents)
        {
            _keys = new Dictionary<string, OrderedDictionary<string, RegistryValue>>(StringComparer.OrdinalIgnoreCase);
            foreach (string hive in _hiveNames)
            {
                CreateKey(hive);
            }
            foreach (KeyValuePair<string, JsonNode> key in contents ?? new JsonObject())
            {
                CreateKey(key.Key.TrimEnd('\\'));
                foreach (KeyValuePair<string, JsonNode> value in key.Value.AsObject())
                {
                    _keys[key.Key.TrimEnd('\\')][value.Key] = RegistryValue.FromJson(value.Value);
                }
            }
        }

        private static void Save()
        {
            string file = Environment.GetEnvironmentVariable(FileVariable);
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            // A key's parents exist through it, so only keys with values or without subkeys are
            // written; the hives always exist.
            JsonObject contents = new JsonObject();
            foreach (KeyValuePair<string, OrderedDictionary<string, RegistryValue>> key in _keys.OrderBy(k => k.Key, StringComparer.OrdinalIgnoreCase))
            {
                if (key.Value.Count == 0 && (_hiveNames.Contains(key.Key, StringComparer.OrdinalIgnoreCase)
                    || _keys.Keys.Any(k => k.StartsWith(key.Key + "\\", StringComparison.OrdinalIgnoreCase))))
                {
                    continue;
                }
                JsonObject values = new JsonObject();
                foreach (KeyValuePair<string, RegistryValue> value in key.Value)
                {
                    values[value.Key] = value.Value.ToJson();
                }
                contents[key.Key] = values;
            }

            string temporary = file + ".tmp";
            File.WriteAllText(temporary, contents.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temporary, file, true);
            _source = FileStamp(file);
        }

        private static string FileStamp(string file)
        {
            FileInfo info = new FileInfo(file);
            return $"{file}|{info.LastWriteTimeUtc.Ticks}|{info.Length}";
        }
    }
}
