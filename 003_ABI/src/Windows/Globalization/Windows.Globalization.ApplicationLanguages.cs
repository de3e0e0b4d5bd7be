/*
 * Exposes a Windows Runtime class's static language settings as C# properties and one method. Each
 * member forwards to a static ABI helper along with a cached activation-factory reference. Two
 * references are kept, one per statics interface IID. Each is fetched by class name and IID on
 * first use, and fetched again whenever the cached one is not in the current context.
 */
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591
#pragma warning disable CS0108
#nullable enable
namespace Windows.Globalization
{

    // Windows.Globalization.ApplicationLanguages
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal static class ApplicationLanguages
    {
        /// <summary>
        /// Cached factory reference for the first statics interface. It is volatile but not locked,
        /// so concurrent first reads may each fetch a reference, and the last assignment is the one
        /// kept.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_IApplicationLanguagesStatics;
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_IApplicationLanguagesStatics2;
        public static global::System.Collections.Generic.IReadOnlyList<string> Languages => global::ABI.Windows.Globalization.IApplicationLanguagesStaticsMethods.get_Languages(_objRef_global__Windows_Globalization_IApplicationLanguagesStatics);
        public static global::System.Collections.Generic.IReadOnlyList<string> ManifestLanguages => global::ABI.Windows.Globalization.IApplicationLanguagesStaticsMethods.get_ManifestLanguages(_objRef_global__Windows_Globalization_IApplicationLanguagesStatics);
        /// <summary>
        /// The setter hands value to the ABI helper with no check made here, and the getter reads
        /// back through the same cached reference.
        /// </summary>
        public static string PrimaryLanguageOverride { get => global::ABI.Windows.Globalization.IApplicationLanguagesStaticsMethods.get_PrimaryLanguageOverride(_objRef_global__Windows_Globalization_IApplicationLanguagesStatics); set => global::ABI.Windows.Globalization.IApplicationLanguagesStaticsMethods.set_PrimaryLanguageOverride(_objRef_global__Windows_Globalization_IApplicationLanguagesStatics, value); }

        public static I As<I>() => global::WinRT.ActivationFactory.Get("Windows.Globalization.ApplicationLanguages").AsInterface<I>();
        private static global::WinRT.IObjectReference _objRef_global__Windows_Globalization_IApplicationLanguagesStatics
        {
            get
            {
                var objRef = ___objRef_global__Windows_Globalization_IApplicationLanguagesStatics;
                // Reuse needs both a non-null reference and IsInCurrentContext true. A reference
                // cached from another context is replaced rather than handed back.
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                // The assignment expression stores the new reference in the volatile field and
                // returns it in one step.
                return ___objRef_global__Windows_Globalization_IApplicationLanguagesStatics = global::WinRT.ActivationFactory.Get("Windows.Globalization.ApplicationLanguages", global::ABI.Windows.Globalization.IApplicationLanguagesStaticsMethods.IID);
            }
        }
        private static global::WinRT.IObjectReference _objRef_global__Windows_Globalization_IApplicationLanguagesStatics2
        {
            get
            {
                var objRef = ___objRef_global__Windows_Globalization_IApplicationLanguagesStatics2;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                // Same refresh rule as above, but keyed to the second statics interface IID, which
                // only GetLanguagesForUser uses.
                return ___objRef_global__Windows_Globalization_IApplicationLanguagesStatics2 = global::WinRT.ActivationFactory.Get("Windows.Globalization.ApplicationLanguages", global::ABI.Windows.Globalization.IApplicationLanguagesStatics2Methods.IID);
            }
        }
        /// <summary>
        /// Declared for a later OS platform version than the class, and routed through the second
        /// statics reference rather than the first.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.17134.0")]
        public static global::System.Collections.Generic.IReadOnlyList<string> GetLanguagesForUser(global::Windows.System.User user) => global::ABI.Windows.Globalization.IApplicationLanguagesStatics2Methods.GetLanguagesForUser(_objRef_global__Windows_Globalization_IApplicationLanguagesStatics2, user);
    }
}
