// Stand-in for System.Security.AccessControl.AuthorizationRule off Windows (README, "Stand-ins").
using System.Security.Principal;

namespace System.Security.AccessControl
{
    /// <summary>
    /// An entry of an access control list: whom it names and how it is inherited.
    /// </summary>
    public abstract class AuthorizationRule
    {
        internal AuthorizationRule(IdentityReference identity, bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags)
        {
            ArgumentNullException.ThrowIfNull(identity);
            IdentityReference = identity;
            IsInherited = isInherited;
            InheritanceFlags = inheritanceFlags;
            PropagationFlags = propagationFlags;
        }

        /// <summary>
        /// The identity the rule applies to.
        /// </summary>
        public IdentityReference IdentityReference { get; }

        /// <summary>
        /// True when the rule comes from a parent rather than being set on the object itself.
        /// </summary>
        public bool IsInherited { get; }

        /// <summary>
        /// Which children inherit the rule.
        /// </summary>
        public InheritanceFlags InheritanceFlags { get; }

        /// <summary>
        /// How the rule propagates to the children's children.
        /// </summary>
        public PropagationFlags PropagationFlags { get; }
    }
}
