using DSAClientCore.Controllers.Computer;
using Intel.DSA.CommonCore.Controllers.Computer;
using Xunit;

namespace DSA.Tests.Configuration
{
    /// <summary>
    /// A registry package's <c>.drg</c> changes against the registry (the stand-in, in a registry
    /// file of the test's own: DSA_REGISTRY), as the scan checks them: applied (nothing to offer),
    /// not applied (offered; applying them makes them applied), or refused (the scan skips the
    /// package). The key HKEY_LOCAL_MACHINE\SOFTWARE\Contoso\App holds the DWord Level 0x10 and
    /// the QWord Size 0x1f.
    /// </summary>
    [Collection("Registry")]
    public class RegistryUpdatesControllerTests : IDisposable
    {
        private const string AddApp = @"addKey(HKEY_LOCAL_MACHINE\SOFTWARE\Contoso\App)" + "\n";

        private readonly string _registryFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");

        public RegistryUpdatesControllerTests()
        {
            File.WriteAllText(_registryFile, """
                {"HKEY_LOCAL_MACHINE\\SOFTWARE\\Contoso\\App": {
                    "Level": {"Kind": "DWord", "Value": 16},
                    "Size": {"Kind": "QWord", "Value": 31}}}
                """);
            Environment.SetEnvironmentVariable("DSA_REGISTRY", _registryFile);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DSA_REGISTRY", null);
            File.Delete(_registryFile);
        }

        [Theory]
        // Keys: only the full hive names.
        [InlineData(@"addKey(HKEY_LOCAL_MACHINE\SOFTWARE\Contoso\App)", true)]
        [InlineData(@"addKey(HKEY_LOCAL_MACHINE\SOFTWARE\Contoso\Other)", false)]
        [InlineData(@"addKey(HKEY_CURRENT_USER\SOFTWARE\Contoso\App)", false)]
        [InlineData(@"addKey(HKLM\SOFTWARE\Contoso\App)", null)]
        // setVal (in the last key named): DWord (4) and QWord (11) digits are hex.
        [InlineData(AddApp + @"setVal(4,""Level"",10)", true)]
        [InlineData(AddApp + @"setVal(4,""Level"",16)", false)]
        [InlineData(AddApp + @"setVal(11,""Size"",1f)", true)]
        [InlineData(AddApp + @"setVal(11,""Level"",10)", false)]
        [InlineData(AddApp + @"setVal(4,""Level"",1g)", null)]
        // Deletions are applied but not checked; other commands are bad lines.
        [InlineData(AddApp + "delVal(Level)", null)]
        [InlineData(@"delKey(HKEY_LOCAL_MACHINE\SOFTWARE\Contoso\App)", null)]
        [InlineData(AddApp + @"setValue(4,""Level"",10)", null)]
        public void DrgChangesReadAsAppliedOrNot(string drg, bool? applied)
        {
            var registry = new RegistryController();
            var updates = new RegistryUpdatesController(registry);

            if (applied == null)
            {
                Assert.ThrowsAny<Exception>(() => updates.AreChangesApplied(updates.GetChanges(drg), registry));
                return;
            }
            var changes = updates.GetChanges(drg);
            Assert.Equal(applied, updates.AreChangesApplied(changes, registry));

            updates.ApplyChanges(changes);
            Assert.True(updates.AreChangesApplied(changes, registry));
        }
    }
}
