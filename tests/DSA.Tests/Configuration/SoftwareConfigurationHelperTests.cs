using DSAClientCore.Models;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Rules.Controllers.Configuration;
using Intel.DSA.CommonCore.Rules.Enums;
using Xunit;

namespace DSA.Tests.Configuration
{
    /// <summary>
    /// The scan's rules for the update packages of the configuration data: which packages apply
    /// to the computer at all, and which devices a package's hardware id (literal, or a pattern
    /// with <c>*</c> and <c>?</c>) names. A device's ids are compared in the form the device
    /// controller keeps them: without the bus prefix, the most specific first.
    /// </summary>
    public class SoftwareConfigurationHelperTests
    {
        private static readonly string[] _graphicsDeviceIds =
        {
            "VEN_8086&DEV_46A6&SUBSYS_30508086&REV_0C",
            "VEN_8086&DEV_46A6&SUBSYS_30508086",
            "VEN_8086&DEV_46A6"
        };

        [Theory]
        [InlineData(false, "", null, ComponentCategory.Wireless, false, true)]
        // Packages for Intel systems only: not on another computer, and only on the boards named.
        [InlineData(true, "NUC11TNHi5", null, ComponentCategory.Wireless, false, false)]
        [InlineData(true, "NUC11TNHi5,NUC11TNKi5", "nuc11tnki5", ComponentCategory.Wireless, false, true)]
        [InlineData(true, "NUC11TNHi5", "NUC12WSHi5", ComponentCategory.Wireless, false, false)]
        // No graphics drivers on a long-term servicing edition; no package without components.
        [InlineData(false, "", null, ComponentCategory.Graphics, true, false)]
        [InlineData(false, "", null, ComponentCategory.Graphics, false, true)]
        [InlineData(false, "", null, ComponentCategory.Wireless, true, true)]
        [InlineData(false, "", null, null, false, false)]
        public void PackagesApplyByBoardOperatingSystemEditionAndComponents(bool intelSystemOnly, string boardNumbers, string? board, ComponentCategory? category, bool isLtsc, bool expected)
        {
            var configuration = new SoftwareConfiguration { Id = 101, Name = "Package", IntelSystemOnly = intelSystemOnly };
            configuration.BoardNumbers.AddRange(boardNumbers.Split(',', StringSplitOptions.RemoveEmptyEntries));
            if (category != null)
            {
                configuration.Components.Add(new SoftwareConfigurationComponent { Category = category.Value });
            }

            Assert.Equal(expected, SoftwareConfigurationHelper.IncludeConfiguration(configuration, isLtsc, new NoLogging(), board));
        }

        [Theory]
        [InlineData("VEN_8086&DEV_46A6", false, null)]
        [InlineData("VEN_8086&DEV_46A?", true, "VEN_8086&DEV_46A6")]
        [InlineData("ven_8086&dev_46a*", true, "VEN_8086&DEV_46A6&SUBSYS_30508086&REV_0C")]
        [InlineData("VEN_8086&DEV_46A6&SUBSYS_????8086", true, "VEN_8086&DEV_46A6&SUBSYS_30508086")]
        [InlineData("VEN_8086&DEV_46A6&SUBSYS_????1028", true, null)]
        [InlineData("VEN_8086&DEV_46B?", true, null)]
        [InlineData("VEN_10DE&DEV_*", true, null)]
        public void HardwareIdPatternsMatchDeviceIdsIgnoringCase(string componentHardwareId, bool isPattern, string? expectedMatch)
        {
            Assert.Equal(isPattern, SoftwareConfigurationHelper.IsComponentHardwareIdRegex(componentHardwareId));
            if (isPattern)
            {
                Assert.Equal(expectedMatch, SoftwareConfigurationHelper.GetHardwareIdRegexMatch(_graphicsDeviceIds, componentHardwareId));
            }
        }
    }
}
