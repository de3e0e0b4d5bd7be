/*
 * Lazily reads this assembly's version once, caching it and its string form in static fields
 * reused by later calls.
 */
using System;
using System.Reflection;

namespace DSAUpdateService
{
    public class SelfVersion
    {
        private static Version _dsaUpdateServiceVersion;
        private static string _dsaUpdateServiceVersionString;

        public static string DsaUpdateServiceVersionString => _dsaUpdateServiceVersionString ?? (_dsaUpdateServiceVersionString = DsaUpdateServiceVersion.ToString());

        /// <summary>
        /// Version of the assembly containing SelfVersion.
        /// </summary>
        public static Version DsaUpdateServiceVersion => _dsaUpdateServiceVersion ?? (_dsaUpdateServiceVersion = Assembly.GetExecutingAssembly().GetName().Version);
    }
}
