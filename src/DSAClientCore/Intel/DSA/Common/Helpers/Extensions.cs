using System.ComponentModel;
using System.Reflection;

namespace Intel.DSA.Common.Helpers
{
    /// <summary>
    /// Extension methods on enums.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The text of the member's [Description] attribute, or the member's name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}
