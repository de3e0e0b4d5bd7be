// Stand-in for System.Security.AccessControl.DirectorySecurity off Windows (README, "Stand-ins"):
// the access rules of a directory, kept with the directory (DirectoryAcl).
using System.Security.Principal;

namespace System.Security.AccessControl
{
    /// <summary>
    /// The access control list of a directory: a new one to create a directory with, or the one a
    /// directory has (<see cref="System.IO.FileSystemAclExtensions.GetAccessControl"/>).
    /// </summary>
    public sealed class DirectorySecurity
    {
        private readonly List<FileSystemAccessRule> _rules = new List<FileSystemAccessRule>();

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public DirectorySecurity()
        {
        }

        internal DirectorySecurity(IEnumerable<FileSystemAccessRule> rules)
        {
            _rules.AddRange(rules);
        }

        internal IReadOnlyList<FileSystemAccessRule> Rules => _rules;

        /// <summary>
        /// Whether the parent's inheritable rules are kept out of this list.
        /// </summary>
        public bool AreAccessRulesProtected { get; private set; }

        /// <summary>
        /// Keeps the parent's inheritable rules out of (or lets them into) this list; protecting it
        /// turns the inherited rules it holds into explicit ones or drops them.
        /// </summary>
        public void SetAccessRuleProtection(bool isProtected, bool preserveInheritance)
        {
            AreAccessRulesProtected = isProtected;
            if (isProtected)
            {
                List<FileSystemAccessRule> inherited = _rules.Where(r => r.IsInherited).ToList();
                _rules.RemoveAll(r => r.IsInherited);
                if (preserveInheritance)
                {
                    inherited.ForEach(r => AddAccessRule(new FileSystemAccessRule(r.IdentityReference, r.FileSystemRights,
                        r.InheritanceFlags, r.PropagationFlags, r.AccessControlType)));
                }
            }
        }

        /// <summary>
        /// Adds an explicit rule. As on Windows, a rule with the same identity, type and flags as
        /// one already there is merged into it.
        /// </summary>
        public void AddAccessRule(FileSystemAccessRule rule)
        {
            ArgumentNullException.ThrowIfNull(rule);
            int index = _rules.FindIndex(r => !r.IsInherited && r.IdentityReference.Equals(rule.IdentityReference)
                && r.AccessControlType == rule.AccessControlType && r.InheritanceFlags == rule.InheritanceFlags
                && r.PropagationFlags == rule.PropagationFlags);
            if (index < 0)
            {
                _rules.Add(rule);
                return;
            }
            FileSystemAccessRule merged = _rules[index];
            _rules[index] = new FileSystemAccessRule(merged.IdentityReference, merged.FileSystemRights | rule.FileSystemRights,
                false, merged.InheritanceFlags, merged.PropagationFlags, merged.AccessControlType);
        }

        /// <summary>
        /// Returns the explicit and/or inherited rules, naming identities by SID.
        /// </summary>
        /// <exception cref="ArgumentException"><paramref name="targetType"/> is not SecurityIdentifier.</exception>
        public AuthorizationRuleCollection GetAccessRules(bool includeExplicit, bool includeInherited, Type targetType)
        {
            if (targetType != typeof(SecurityIdentifier))
            {
                throw new ArgumentException("Only SecurityIdentifier is supported here.", nameof(targetType));
            }
            return new AuthorizationRuleCollection(_rules.Where(r => r.IsInherited ? includeInherited : includeExplicit));
        }
    }
}
