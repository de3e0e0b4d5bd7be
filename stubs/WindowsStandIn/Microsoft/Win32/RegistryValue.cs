// Stand-in (README, "Stand-ins"): one value of the Microsoft.Win32.Registry stand-in, with its
// kind, as the registry stores it and as the registry file writes it.
using System.Globalization;
using System.Text.Json.Nodes;

namespace Microsoft.Win32
{
    /// <summary>
    /// A registry value: its kind and its data, held as the type GetValue returns for that kind
    /// (string, int, long, string[] or byte[]). In the registry file it is
    /// <c>{"Kind": "&lt;RegistryValueKind&gt;", "Value": ...}</c>, the value being a JSON string
    /// (String, ExpandString; Binary and None as base64), a number (DWord, QWord) or an array of
    /// strings (MultiString).
    /// </summary>
    internal sealed class RegistryValue
    {
        private RegistryValue(RegistryValueKind kind, object data)
        {
            Kind = kind;
            Data = data;
        }

        internal RegistryValueKind Kind { get; }

        internal object Data { get; }

        /// <summary>
        /// Converts <paramref name="value"/> to the data of <paramref name="kind"/>, as SetValue does.
        /// </summary>
        /// <exception cref="ArgumentException">The value does not convert to that kind.</exception>
        internal static RegistryValue Create(object value, RegistryValueKind kind)
        {
            try
            {
                switch (kind)
                {
                    case RegistryValueKind.String:
                    case RegistryValueKind.ExpandString:
                        return new RegistryValue(kind, value.ToString());
                    case RegistryValueKind.DWord:
                        return new RegistryValue(kind, value is uint u ? unchecked((int)u) : Convert.ToInt32(value, CultureInfo.InvariantCulture));
                    case RegistryValueKind.QWord:
                        return new RegistryValue(kind, value is ulong ul ? unchecked((long)ul) : Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    case RegistryValueKind.MultiString:
                        return new RegistryValue(kind, ((string[])value).ToArray());
                    case RegistryValueKind.Binary:
                    case RegistryValueKind.None:
                        return new RegistryValue(kind, ((byte[])value).ToArray());
                }
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                throw new ArgumentException($"The type of the value object did not match the specified RegistryValueKind or the object could not be properly converted.", e);
            }
            throw new ArgumentException("The specified RegistryValueKind is an invalid value.", nameof(kind));
        }

        /// <summary>
        /// The kind SetValue without a kind gives: DWord for an int, MultiString for a string[],
        /// Binary for a byte[], otherwise String.
        /// </summary>
        internal static RegistryValueKind KindOf(object value)
        {
            return value switch
            {
                int => RegistryValueKind.DWord,
                string[] => RegistryValueKind.MultiString,
                byte[] => RegistryValueKind.Binary,
                _ => RegistryValueKind.String
            };
        }

        internal static RegistryValue FromJson(JsonNode node)
        {
            RegistryValueKind kind = Enum.Parse<RegistryValueKind>(node["Kind"].GetValue<string>(), true);
            JsonNode value = node["Value"];
            return kind switch
            {
                RegistryValueKind.DWord => new RegistryValue(kind, unchecked((int)value.GetValue<long>())),
                RegistryValueKind.QWord => new RegistryValue(kind, value.GetValue<long>()),
                RegistryValueKind.MultiString => new RegistryValue(kind, value.AsArray().Select(s => s.GetValue<string>()).ToArray()),
                RegistryValueKind.Binary or RegistryValueKind.None => new RegistryValue(kind, Convert.FromBase64String(value.GetValue<string>())),
                _ => new RegistryValue(kind, value.GetValue<string>())
            };
        }

        internal JsonNode ToJson()
        {
            JsonNode value = Data switch
            {
                int i => JsonValue.Create(i),
                long l => JsonValue.Create(l),
                string[] strings => new JsonArray(strings.Select(s => (JsonNode)JsonValue.Create(s)).ToArray()),
                byte[] bytes => JsonValue.Create(Convert.ToBase64String(bytes)),
                _ => JsonValue.Create((string)Data)
            };
            return new JsonObject { ["Kind"] = Kind.ToString(), ["Value"] = value };
        }
    }
}
