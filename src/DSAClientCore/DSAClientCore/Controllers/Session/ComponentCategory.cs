using DSAClientCore.Models;

namespace DSAClientCore.Controllers.Session
{
    /// <summary>
    /// The categories of the system inventory's top-level nodes, as the strings
    /// <see cref="Intel.DSA.CommonCore.Rules.Models.SystemInventoryNode.Category"/> holds: the
    /// names of the report's <see cref="SystemReportCategory"/>. The populate code switches on
    /// them; in this namespace the name stands before the package categories of
    /// <see cref="Intel.DSA.CommonCore.Rules.Enums.ComponentCategory"/>, which that code names in
    /// full.
    /// </summary>
    internal static class ComponentCategory
    {
        public const string Audio = nameof(SystemReportCategory.Audio);
        public const string Computer = nameof(SystemReportCategory.Computer);
        public const string Graphics = nameof(SystemReportCategory.Graphics);
        public const string Memory = nameof(SystemReportCategory.Memory);
        public const string NetworkingAndIo = nameof(SystemReportCategory.NetworkingAndIo);
        public const string OperatingSystem = nameof(SystemReportCategory.OperatingSystem);
        public const string Other = nameof(SystemReportCategory.Other);
    }
}
