/*
 * Reads versions of installed Windows Installer products from HKEY_LOCAL_MACHINE. An upgrade code
 * is encoded into the key name used under Installer\UpgradeCodes. Each value name under that key
 * is decoded back into a product code. Each product code's Uninstall key then gives a
 * DisplayVersion, and GetVersionFromUpgradeCode keeps the highest according to
 * CompareVersionStrings.
 */
using System.Text;
using Intel.DSA.CommonCore.Helpers;
using Intel.DSA.CommonCore.Interfaces;
using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Controllers.Computer
{
    public class MsiController
    {
        private readonly ILogging _logging;

        public MsiController(ILogging logging)
        {
            _logging = logging;
        }

        public string? GetVersionFromProductCode(Guid productCode, IRegistry registry)
        {
            // The triple braces produce literal braces around the Guid's hyphenated text, so the
            // key is ...\Uninstall\{guid}.
            string path = $@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{{{productCode}}}";
            using (RegistryKey key = registry.GetRegistryKey(RegistryHive.LocalMachine,path,false,false))
            {
                // A missing Uninstall key gives null instead of throwing.
                if (key != null)
                {
                    return registry.GetStringValue(key, "DisplayVersion");
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when there are no product codes. The first version is always taken. A later
        /// one replaces it only when it compares higher, so ties keep the earlier value.
        /// </summary>
        public string GetVersionFromUpgradeCode(Guid upgradeCode, IRegistry registry)
        {
            var productCodes = GetProductCodesFromUpgradeCode(upgradeCode, registry);
            string result = null;
            foreach (var productCode in productCodes)
            {
                string version = GetVersionFromProductCode(productCode, registry);
                if (result == null || Helpers.Common.CompareVersionStrings(version, result, _logging) > 0)
                {
                    result = version;
                }
            }

            return result;
        }

        /// <summary>
        /// An absent upgrade-code key yields an empty list. A value name that is not 32 characters
        /// makes DecodeGuid throw, and that exception leaves this method.
        /// </summary>
        public List<Guid> GetProductCodesFromUpgradeCode(Guid upgradeCode, IBaseRegistry registry)
        {
            var result = new List<Guid>();
            string encodedCode = EncodeGuid(upgradeCode);
            var path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UpgradeCodes\" + encodedCode;
            using (RegistryKey key = registry.GetRegistryKey(RegistryHive.LocalMachine,path,false,false))
            {
                if (key != null)
                {
                    string[] valueNames = key.GetValueNames();
                    foreach (var value in valueNames)
                    {
                        result.Add(DecodeGuid(value));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Splits the Guid's hyphenated text into its 8-4-4-4-12 groups. The first three groups go
        /// through Reverse and the last two through PairwiseReverse, and the results are joined
        /// without hyphens.
        /// </summary>
        public static string EncodeGuid(Guid guid)
        {
            StringBuilder result = new StringBuilder();
            string[] atoms = guid.ToString().Split('-');
            result.Append(CrossSolutionCommon.Reverse(atoms[0]));
            result.Append(CrossSolutionCommon.Reverse(atoms[1]));
            result.Append(CrossSolutionCommon.Reverse(atoms[2]));
            result.Append(CrossSolutionCommon.PairwiseReverse(atoms[3]));
            result.Append(CrossSolutionCommon.PairwiseReverse(atoms[4]));
            return result.ToString();
        }

        /// <summary>
        /// Cuts the string at the same 8-4-4-4-12 boundaries and applies the same function to each
        /// group as EncodeGuid does. Any length other than 32 throws a plain Exception, and new
        /// Guid then parses the 32 hex digits.
        /// </summary>
        public static Guid DecodeGuid(string encodedGuid)
        {
            if (encodedGuid.Length != 32) throw new Exception();
            string atom1 = encodedGuid.Substring(0, 8);
            string atom2 = encodedGuid.Substring(8, 4);
            string atom3 = encodedGuid.Substring(12, 4);
            string atom4 = encodedGuid.Substring(16, 4);
            string atom5 = encodedGuid.Substring(20);
            StringBuilder result = new StringBuilder();
            result.Append(CrossSolutionCommon.Reverse(atom1));
            result.Append(CrossSolutionCommon.Reverse(atom2));
            result.Append(CrossSolutionCommon.Reverse(atom3));
            result.Append(CrossSolutionCommon.PairwiseReverse(atom4));
            result.Append(CrossSolutionCommon.PairwiseReverse(atom5));
            return new Guid(result.ToString());
        }
    }
}
