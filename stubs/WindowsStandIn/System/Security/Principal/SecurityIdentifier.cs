// Stand-in for System.Security.Principal.SecurityIdentifier off Windows (README, "Stand-ins").
using System.Text.RegularExpressions;

namespace System.Security.Principal
{
    /// <summary>
    /// A security identifier (SID) in its string form, such as S-1-5-18 (LocalSystem).
    /// </summary>
    public sealed class SecurityIdentifier : IdentityReference
    {
        private static readonly Regex _sidForm = new Regex(@"^S-1-\d+(-\d+)*$", RegexOptions.IgnoreCase);
        private readonly string _value;

        /// <summary>
        /// Creates the SID written as <paramref name="sddlForm"/> ("S-1-…").
        /// </summary>
        /// <exception cref="ArgumentException">The text is not a SID.</exception>
        public SecurityIdentifier(string sddlForm)
        {
            ArgumentNullException.ThrowIfNull(sddlForm);
            if (!_sidForm.IsMatch(sddlForm))
            {
                throw new ArgumentException("Value was invalid.", nameof(sddlForm));
            }
            _value = sddlForm.ToUpperInvariant();
        }

        /// <summary>
        /// The SID's string form.
        /// </summary>
        public override string Value => _value;

        /// <summary>
        /// Whether this is the SID of <paramref name="type"/>.
        /// </summary>
        public bool IsWellKnown(WellKnownSidType type)
        {
            return _value == (type == WellKnownSidType.LocalSystemSid ? "S-1-5-18" : "S-1-5-32-544");
        }

        /// <inheritdoc />
        public override bool Equals(object o)
        {
            return o is SecurityIdentifier other && other._value == _value;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }
}
