// Stand-in for System.Security.AccessControl.AuthorizationRuleCollection off Windows (README,
// "Stand-ins").
using System.Collections;

namespace System.Security.AccessControl
{
    /// <summary>
    /// The access rules of an object, as GetAccessRules returns them.
    /// </summary>
    public sealed class AuthorizationRuleCollection : ReadOnlyCollectionBase
    {
        internal AuthorizationRuleCollection(IEnumerable<AuthorizationRule> rules)
        {
            InnerList.AddRange(rules.ToList());
        }
    }
}
