using System.Collections.Generic;

namespace DSAClientCore.Controllers.Execution.RulesEngines
{
    /// <summary>
    /// A rules engine without rule sets: no event is handled, so the scan's own logic decides
    /// everything.
    /// </summary>
    public class EmptyRulesEngine : BaseRulesEngine
    {
        public EmptyRulesEngine() : base(new Dictionary<string, byte[]>())
        {
        }
    }
}
