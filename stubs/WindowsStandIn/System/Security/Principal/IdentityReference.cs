// Stand-in for System.Security.Principal.IdentityReference off Windows (README, "Stand-ins").
namespace System.Security.Principal
{
    /// <summary>
    /// An identity that an access rule names.
    /// </summary>
    public abstract class IdentityReference
    {
        internal IdentityReference()
        {
        }

        /// <summary>
        /// The identity's text form.
        /// </summary>
        public abstract string Value { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            return Value;
        }
    }
}
