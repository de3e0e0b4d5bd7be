/*
 * Turns text holding one registry command per line into a list of RegistryChange records, applies
 * that list through an injected IRegistry, and checks whether it took effect. GetChanges passes
 * each line to GetAction, then hands the text inside the parentheses to a parser chosen by the
 * command. An addKey or delKey line sets the hive and key that the value commands after it reuse.
 * ApplyChanges and AreChangesApplied walk the list in order, so the order of the lines decides the
 * order of the registry writes.
 */
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using DSAClientCore.Models;
using DSAClientCore.Interfaces;
namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Provides methods for creating, break apart, and applying a set of registry updates.
    /// </summary>
    internal class RegistryUpdatesController : IRegistryUpdates
    {
        /// <summary>
        /// Maps the full hive names accepted by GetKeyActionParameters to RegistryHive values. The
        /// lookup is case-sensitive, and only these five names are accepted.
        /// </summary>
        private static readonly Dictionary<string, RegistryHive> _registryHives = new Dictionary<string, RegistryHive>
        {
            { "HKEY_CLASSES_ROOT", RegistryHive.ClassesRoot },
            { "HKEY_CURRENT_USER", RegistryHive.CurrentUser },
            { "HKEY_LOCAL_MACHINE", RegistryHive.LocalMachine },
            { "HKEY_USERS", RegistryHive.Users },
            { "HKEY_CURRENT_CONFIG", RegistryHive.CurrentConfig }
        };
        /// <summary>
        /// Every read and write in ApplyChange and IsChangeApplied goes through this instance.
        /// GetChanges and the static parsers never touch it.
        /// </summary>
        private readonly IRegistry _registry;
        internal RegistryUpdatesController(IRegistry registry)
        {
            _registry = registry;
        }
        public List<RegistryChange> GetChanges(string drgFileContents)
        {
            // Blank lines are dropped. Each remaining line must hold exactly one command,
            // otherwise GetAction throws and no list is returned.
            string[] drgLines = drgFileContents.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            List<RegistryChange> changes = new List<RegistryChange>();
            // Value commands take their hive and key from the most recent addKey or delKey line.
            // Before any such line, the key is null and the hive is the enum's default.
            RegistryHive lastHive = default;
            string lastKey = null;
            foreach (string drgLine in drgLines)
            {
                RegistryChange registryChange = new RegistryChange();
                string parameters;

                registryChange.Action = GetAction(drgLine, out parameters);
                switch (registryChange.Action)
                {
                    case RegistryChangeAction.AddKey:
                        {
                            (RegistryHive hive, string key) = GetKeyActionParameters(parameters);
                            registryChange.Hive = hive;
                            registryChange.Key = key;
                            lastHive = hive;
                            lastKey = key;
                            break;
                        }
                    case RegistryChangeAction.DeleteKey:
                        {
                            (RegistryHive hive, string key) = GetKeyActionParameters(parameters);
                            registryChange.Hive = hive;
                            registryChange.Key = key;
                            lastHive = hive;
                            lastKey = key;
                            break;
                        }
                    case RegistryChangeAction.SetValue:
                        {
                            (RegistryValueKind kind, string name, object value) = GetSetValueParameters(parameters);
                            registryChange.Hive = lastHive;
                            registryChange.Key = lastKey;
                            registryChange.ValueKind = kind;
                            registryChange.Name = name;
                            registryChange.Value = value;
                            break;
                        }
                    // Only DeleteValue reaches here, since GetAction throws for any other command.
                    default:
                        {
                            registryChange.Hive = lastHive;
                            registryChange.Key = lastKey;
                            registryChange.Name = GetDeleteValueParameter(parameters);
                            break;
                        }
                }
                changes.Add(registryChange);
            }
            return changes;
        }
        /// <summary>
        /// Changes run in list order with no rollback. If one throws, earlier ones stay applied and
        /// later ones are skipped.
        /// </summary>
        public void ApplyChanges(List<RegistryChange> registryChanges)
        {
            foreach (RegistryChange change in registryChanges)
            {
                ApplyChange(change);
            }
        }
        internal void ApplyChange(RegistryChange change)
        {
            switch (change.Action)
            {
                case RegistryChangeAction.AddKey:
                    _registry.CreateKeyIfNotExist(change.Hive, change.Key);
                    break;
                case RegistryChangeAction.DeleteKey:
                    _registry.DeleteKey(change.Hive, change.Key);
                    break;
                case RegistryChangeAction.SetValue:
                    _registry.SetValue(change.Hive, change.Key, change.Name, change.ValueKind, change.Value);
                    break;
                case RegistryChangeAction.DeleteValue:
                    _registry.DeleteValue(change.Hive, change.Key, change.Name);
                    break;
                default:
                    throw new InvalidRegistryChangeAction(change.Action.ToString());
            }
        }
        /// <summary>
        /// Returns true for an empty list and stops at the first change that is not yet applied. A
        /// delete change reached before that point makes IsChangeApplied throw.
        /// </summary>
        public bool AreChangesApplied(List<RegistryChange> registryChanges, IRegistry registry)
        {
            bool changesApplied = true;
            foreach (RegistryChange change in registryChanges)
            {
                if (!IsChangeApplied(change))
                {
                    changesApplied = false;
                    break;
                }
            }
            return changesApplied;
        }
        /// <summary>
        /// Only additive changes can be checked: an added key must exist, and a set value must
        /// match in kind and data. Delete actions throw NotSupportedException.
        /// </summary>
        internal bool IsChangeApplied(RegistryChange change)
        {
            switch (change.Action)
            {
                case RegistryChangeAction.AddKey:
                    return _registry.DoesKeyExist(change.Hive, change.Key);
                case RegistryChangeAction.DeleteKey:
                    throw new NotSupportedException(change.Action.ToString());
                case RegistryChangeAction.SetValue:
                    return _registry.DoesValueMatch(change.Hive, change.Key, change.Name, change.ValueKind, change.Value);
                case RegistryChangeAction.DeleteValue:
                    throw new NotSupportedException(change.Action.ToString());
                default:
                    throw new InvalidRegistryChangeAction(change.Action.ToString());
            }
        }
        internal static RegistryChangeAction GetAction(string command, out string parameters)
        {
            // The whole line must be one command word followed by parentheses. The greedy group
            // takes everything up to the last closing parenthesis, so setVal(4,"A",1) yields the
            // parameters 4,"A",1. A line that does not match leaves both groups empty, and
            // GetAction throws with an empty command word.
            Regex regexSplitAction = new Regex("^(?<command>addKey|delKey|setVal|delVal)\\((?<parameters>.*)\\)$");

            Match match = regexSplitAction.Match(command);

            parameters = match.Groups["parameters"].Value;
            string commandWord = match.Groups["command"].Value;

            switch (commandWord)
            {
                case "addKey":
                    return RegistryChangeAction.AddKey;
                case "delKey":
                    return RegistryChangeAction.DeleteKey;
                case "setVal":
                    return RegistryChangeAction.SetValue;
                case "delVal":
                    return RegistryChangeAction.DeleteValue;
                default:
                    throw new InvalidRegistryChangeAction(commandWord);
            }
        }
        internal static(RegistryHive hive, string key) GetKeyActionParameters(string parameters)
        {
            // Splits at the first backslash after the hive name, so HKEY_LOCAL_MACHINE\Software\X
            // gives LocalMachine and the key Software\X. An unknown hive or a missing backslash
            // finds no entry in the table and throws InvalidAddKeyParameter, for delKey lines too.
            Regex regexSplitKey = new Regex("^(?<hive>HKEY_[A-Z_]+)\\\\(?<key>.*)$");

            Match match = regexSplitKey.Match(parameters);

            string key = match.Groups["key"].Value;
            string hiveString = match.Groups["hive"].Value;

            if (_registryHives.TryGetValue(hiveString, out RegistryHive hive))
            {
                return (hive, key);
            }
            throw new InvalidAddKeyParameter(parameters);
        }
        internal static (RegistryValueKind kind, string name, object value) GetSetValueParameters(string parameters)
        {
            // The kind is a signed one- or two-digit number before the first comma, parsed as the
            // numeric RegistryValueKind, so 4 is DWord and 11 is QWord. Enum.TryParse also accepts
            // numbers outside the named members; only text that fails the pattern throws here.
            Regex regexSplitKind = new Regex("^(?<kind>-?\\d\\d?),(?<remainingParameters>.*)$");

            Match match = regexSplitKind.Match(parameters);

            string kindString = match.Groups["kind"].Value;

            if (!Enum.TryParse(kindString, out RegistryValueKind kind))
            {
                throw new InvalidSetValueParameters(parameters);
            }

            string remainingParameters = match.Groups["remainingParameters"].Value;

            string name = null;
            object value = null;

            switch (kind)
            {
                case RegistryValueKind.DWord:
                case RegistryValueKind.QWord:
                    // The value is hex digits, so "10" becomes 16.
                    Regex regexSplitNameValue = new Regex("\"(?<name>.*)\",(?<value>[0-9A-Fa-f]+)$");
                    // The name is everything between the first quote and the last quote-comma
                    // before the hex value, so "a,b",1f gives the name a,b and the value 31. A
                    // missing name or value leaves the value group empty, and the parse below
                    // throws.
                    match = regexSplitNameValue.Match(remainingParameters);
                    name = match.Groups["name"].Value;
                    if (kind == RegistryValueKind.DWord)
                    {
                        // Hex parsing accepts the full 32-bit pattern, so "ffffffff" maps to -1.
                        if (int.TryParse(match.Groups["value"].Value,
                            NumberStyles.HexNumber, null, out int dwordValue))
                        {
                            value = dwordValue;
                        }
                        else
                        {
                            throw new InvalidSetValueParameters(parameters);
                        }
                    }
                    else
                    {
                        // Values up to 64 bits fit, with ffffffffffffffff mapping to -1. A larger
                        // value overflows and throws, just as a DWord value beyond 32 bits does.
                        if (long.TryParse(match.Groups["value"].Value,
                            NumberStyles.HexNumber, null, out long qwordValue))
                        {
                            value = qwordValue;
                        }
                        else
                        {
                            throw new InvalidSetValueParameters(parameters);
                        }
                    }
                    break;
                case RegistryValueKind.String:
                case RegistryValueKind.ExpandString:
                case RegistryValueKind.MultiString:
                case RegistryValueKind.None:
                case RegistryValueKind.Binary:
                // For string, binary and any other kind, no name or value is read, so both stay
                // null in the returned tuple.
                default:
                    break;
            }
            return (kind, name, value);
        }
        /// <summary>
        /// The whole text inside the parentheses is the value name, used as written. Quotes are not
        /// stripped here as they are for setVal.
        /// </summary>
        internal static string GetDeleteValueParameter(string parameters)
        {
            return parameters;
        }
    }
}
