// Stand-in for Microsoft.Win32.RegistryKey off Windows (README, "Stand-ins"): keys of the registry
// kept in the file that DSA_REGISTRY names (RegistryStore).
namespace Microsoft.Win32
{
    /// <summary>
    /// An open registry key: its full name and whether it was opened for writing. Names compare
    /// case-insensitively, as on Windows.
    /// </summary>
    public sealed class RegistryKey : IDisposable
    {
        private readonly bool _writable;

        private RegistryKey(string name, bool writable)
        {
            Name = name;
            _writable = writable;
        }

        /// <summary>
        /// The full name of the key, from its hive, e.g. HKEY_LOCAL_MACHINE\SOFTWARE.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Opens the root key of a hive, writable. Both views open the same keys (see
        /// <see cref="RegistryView"/>).
        /// </summary>
        public static RegistryKey OpenBaseKey(RegistryHive hKey, RegistryView view)
        {
            string name = hKey switch
            {
                RegistryHive.ClassesRoot => "HKEY_CLASSES_ROOT",
                RegistryHive.CurrentUser => "HKEY_CURRENT_USER",
                RegistryHive.LocalMachine => "HKEY_LOCAL_MACHINE",
                RegistryHive.Users => "HKEY_USERS",
                RegistryHive.CurrentConfig => "HKEY_CURRENT_CONFIG",
                _ => throw new ArgumentException("Registry HKEY was out of the legal range.", nameof(hKey))
            };
            return new RegistryKey(name, true);
        }

        /// <summary>
        /// Opens a subkey read-only; null when it does not exist.
        /// </summary>
        public RegistryKey OpenSubKey(string name)
        {
            return OpenSubKey(name, false);
        }

        /// <summary>
        /// Opens a subkey, writable when <paramref name="writable"/> is set; null when it does not
        /// exist.
        /// </summary>
        public RegistryKey OpenSubKey(string name, bool writable)
        {
            string path = SubKeyPath(name);
            return RegistryStore.Read(() => RegistryStore.KeyExists(path)) ? new RegistryKey(path, writable) : null;
        }

        /// <summary>
        /// Creates a subkey with its missing parents, or opens it when it exists, writable.
        /// </summary>
        public RegistryKey CreateSubKey(string subkey)
        {
            return CreateSubKey(subkey, true);
        }

        /// <summary>
        /// Creates a subkey with its missing parents, or opens it when it exists.
        /// </summary>
        /// <exception cref="UnauthorizedAccessException">This key is read-only.</exception>
        public RegistryKey CreateSubKey(string subkey, bool writable)
        {
            EnsureWritable();
            string path = SubKeyPath(subkey);
            RegistryStore.Write(() => RegistryStore.CreateKey(path));
            return new RegistryKey(path, writable);
        }

        /// <summary>
        /// Reads a value; null when it does not exist.
        /// </summary>
        public object GetValue(string name)
        {
            return GetValue(name, null, RegistryValueOptions.None);
        }

        /// <summary>
        /// Reads a value; <paramref name="defaultValue"/> when it does not exist.
        /// </summary>
        public object GetValue(string name, object defaultValue)
        {
            return GetValue(name, defaultValue, RegistryValueOptions.None);
        }

        /// <summary>
        /// Reads a value as string, int, long, string[] or byte[] by its kind;
        /// <paramref name="defaultValue"/> when it does not exist. %variables% in an ExpandString
        /// value are expanded unless <paramref name="options"/> says not to.
        /// </summary>
        public object GetValue(string name, object defaultValue, RegistryValueOptions options)
        {
            RegistryValue value = RegistryStore.Read(() => RegistryStore.GetValue(Name, name ?? string.Empty));
            if (value == null)
            {
                return defaultValue;
            }
            if (value.Kind == RegistryValueKind.ExpandString && !options.HasFlag(RegistryValueOptions.DoNotExpandEnvironmentNames))
            {
                return Environment.ExpandEnvironmentVariables((string)value.Data);
            }
            return value.Data is Array array ? array.Clone() : value.Data;
        }

        /// <summary>
        /// Returns the kind of a value.
        /// </summary>
        /// <exception cref="IOException">The value does not exist.</exception>
        public RegistryValueKind GetValueKind(string name)
        {
            RegistryValue value = RegistryStore.Read(() => RegistryStore.GetValue(Name, name ?? string.Empty));
            return value?.Kind ?? throw new IOException("The specified registry key does not exist.");
        }

        /// <summary>
        /// Writes a value, of the kind its type gives: DWord for an int, MultiString for a
        /// string[], Binary for a byte[], otherwise String.
        /// </summary>
        public void SetValue(string name, object value)
        {
            SetValue(name, value, RegistryValue.KindOf(value));
        }

        /// <summary>
        /// Writes a value of the given kind; a null name writes the key's default value.
        /// </summary>
        /// <exception cref="UnauthorizedAccessException">This key is read-only.</exception>
        /// <exception cref="ArgumentException">The value does not convert to <paramref name="valueKind"/>.</exception>
        public void SetValue(string name, object value, RegistryValueKind valueKind)
        {
            ArgumentNullException.ThrowIfNull(value);
            EnsureWritable();
            RegistryValue registryValue = RegistryValue.Create(value, valueKind);
            RegistryStore.Write(() => RegistryStore.SetValue(Name, name ?? string.Empty, registryValue));
        }

        /// <summary>
        /// The names of the key's values, in the order they were written.
        /// </summary>
        public string[] GetValueNames()
        {
            return RegistryStore.Read(() => RegistryStore.ValueNames(Name));
        }

        /// <summary>
        /// The names of the key's subkeys, in alphabetical order.
        /// </summary>
        public string[] GetSubKeyNames()
        {
            return RegistryStore.Read(() => RegistryStore.SubKeyNames(Name));
        }

        /// <summary>
        /// Deletes a value.
        /// </summary>
        /// <exception cref="ArgumentException">The value does not exist and <paramref name="throwOnMissingValue"/> is set.</exception>
        public void DeleteValue(string name, bool throwOnMissingValue)
        {
            EnsureWritable();
            bool deleted = false;
            RegistryStore.Write(() => deleted = RegistryStore.DeleteValue(Name, name ?? string.Empty));
            if (!deleted && throwOnMissingValue)
            {
                throw new ArgumentException("No value exists with that name.", nameof(name));
            }
        }

        /// <summary>
        /// Deletes a subkey that has no subkeys of its own.
        /// </summary>
        /// <exception cref="ArgumentException">The subkey does not exist.</exception>
        /// <exception cref="InvalidOperationException">The subkey has subkeys.</exception>
        public void DeleteSubKey(string subkey)
        {
            EnsureWritable();
            string path = SubKeyPath(subkey);
            RegistryStore.Write(() => RegistryStore.DeleteKey(path, false));
        }

        /// <summary>
        /// Deletes a subkey and all its subkeys.
        /// </summary>
        /// <exception cref="ArgumentException">The subkey does not exist.</exception>
        public void DeleteSubKeyTree(string subkey)
        {
            EnsureWritable();
            string path = SubKeyPath(subkey);
            RegistryStore.Write(() => RegistryStore.DeleteKey(path, true));
        }

        /// <summary>
        /// Holds no handle here: nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        private string SubKeyPath(string name)
        {
            ArgumentNullException.ThrowIfNull(name);
            string[] parts = name.Split('\\', StringSplitOptions.RemoveEmptyEntries);
            return parts.Length == 0 ? Name : Name + "\\" + string.Join("\\", parts);
        }

        private void EnsureWritable()
        {
            if (!_writable)
            {
                throw new UnauthorizedAccessException("Cannot write to the registry key.");
            }
        }
    }
}
