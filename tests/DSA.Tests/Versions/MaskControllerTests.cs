using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Helpers;
using Xunit;

namespace DSA.Tests.Versions
{
    /// <summary>
    /// A component's version masks: "#" keeps the version field in its place, "x" leaves it out.
    /// </summary>
    public class MaskControllerTests
    {
        [Theory]
        [InlineData("31.0.101.4502", "x.x.#.#", "101.4502", new[] { 101, 4502 })]
        [InlineData("31.0.101.4502", "#.#", "31.0", new[] { 31, 0 })]
        [InlineData("31.0.101.4502", null, "31.0.101.4502", new[] { 31, 0, 101, 4502 })]
        [InlineData("RPADLCPI.0032.2022.0316.1120", "x.#.#.#.#", "0032.2022.0316.1120", new[] { 32, 2022, 316, 1120 })]
        [InlineData("ADLPFWI1.R00.3225.A00.2205301632", "#.#.#.#.x", "ADLPFWI1.R00.3225.A00", new[] { 1, 0, 3225, 0 })]
        [InlineData("ADLPFWI1.R00.3225.A00.2205301632", null, "ADLPFWI1.R00.3225.A00.2205301632", new int[0])]
        [InlineData("1.2.beta", "#.#.#", "1.2.beta", new int[0])]
        public void MasksPickTheFieldsShownAndCompared(string version, string? mask, string display, int[] comparison)
        {
            Assert.Equal(display, MaskController.ApplyDisplayMask(version, mask, null));
            Assert.Equal(comparison, MaskController.ApplyComparisonMask(version, mask, null));
        }

        [Theory]
        // The masked fields alone decide; the shorter version counts as padded with zeros.
        [InlineData("31.0.101.4502", "30.0.101.5000", "x.x.#.#", -1)]
        [InlineData("31.0.101.4502", "30.0.101.5000", null, 1)]
        [InlineData("31.0.101.4502", "27.20.101.4502", "x.x.#.#", 0)]
        [InlineData("1.2", "1.2.0.0", null, 0)]
        // An installed version with no comparable field is older than any update; an update with
        // none is never offered.
        [InlineData("beta", "1.0", "#", -1)]
        [InlineData("1.0", "beta", "#", 1)]
        public void MaskedVersionsCompare(string installed, string update, string? mask, int expected)
        {
            int[] installedFields = MaskController.ApplyComparisonMask(installed, mask, null);
            int[] updateFields = MaskController.ApplyComparisonMask(update, mask, null);

            Assert.Equal(expected, Math.Sign(Common.CompareVersions(installedFields, updateFields, null)));
        }
    }
}
