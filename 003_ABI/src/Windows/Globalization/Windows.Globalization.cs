/*
 * Exposes Windows Runtime calendar and clock identifier strings as static C# properties. Each
 * property reads its string through an ABI method on a cached activation factory reference for one
 * statics interface. Those references sit in volatile static fields. A getter reuses the cached
 * reference only while it is non-null and usable in the current context; otherwise it fetches a
 * new factory for that interface IID and stores it. No call order is required, because the first
 * read of any property performs its own lookup.
 */
using ABI.System;

// Duplicate of the source generated code cswinrt and unsafe attilebuild had
// The tray app has a net8.0 target, but then uses these export classes that cswinrt doesn't 
// seem to think should have source code generated for them. Without these mapped classes manual casting is required.
// So they are actually on dowlevel source generated for them too.

#pragma warning disable 

namespace Windows.Globalization
{
    /// <summary>
    /// Splits its properties across three statics interfaces, each with its own cache. The first
    /// read from a given group looks up only that group's factory.
    /// </summary>
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal static class CalendarIdentifiers
    {
        /// <summary>
        /// Stays null until the first property served by this interface is read. It is volatile so
        /// a reference written by one thread is seen by reads on other threads.
        /// </summary>
        private static volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics;
        private static volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics2;
        private static volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3;
        /// <summary>
        /// Bypasses the three caches: each call fetches the factory by class name alone and casts
        /// it to the requested interface.
        /// </summary>
        public static I As<I>() => global::WinRT.ActivationFactory.Get("Windows.Globalization.CalendarIdentifiers").AsInterface<I>();

        private static WinRT.IObjectReference _objRef_global__Windows_Globalization_ICalendarIdentifiersStatics
        {
            get
            {
                // Copied to a local so the null check, the context check and the return all use
                // the same reference, even if another thread replaces the field in between.
                var __localActivationFactoryReference = ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics;
                // A reference obtained in a different context is not reused here; it is replaced,
                // so code that moves between contexts can trigger repeated lookups.
                if (__localActivationFactoryReference is not null && __localActivationFactoryReference.IsInCurrentContext)
                {
                    return __localActivationFactoryReference;
                }

                // The assignment's value is both stored and returned. If two threads miss at once,
                // both fetch a reference and the field keeps whichever write lands last.
                return ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics = global::WinRT.ActivationFactory.Get("Windows.Globalization.CalendarIdentifiers", global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.IID);
            }
        }

        /// <summary>
        /// Works the same way as the first getter, but only the Persian property goes through this
        /// interface.
        /// </summary>
        private static WinRT.IObjectReference _objRef_global__Windows_Globalization_ICalendarIdentifiersStatics2
        {
            get
            {
                var __localActivationFactoryReference = ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics2;
                if (__localActivationFactoryReference is not null && __localActivationFactoryReference.IsInCurrentContext)
                {
                    return __localActivationFactoryReference;
                }

                return ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics2 = global::WinRT.ActivationFactory.Get("Windows.Globalization.CalendarIdentifiers", global::ABI.Windows.Globalization.ICalendarIdentifiersStatics2Methods.IID);
            }
        }

        /// <summary>
        /// Works the same way and serves every property marked with the 14393 platform attribute.
        /// </summary>
        private static WinRT.IObjectReference _objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3
        {
            get
            {
                var __localActivationFactoryReference = ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3;
                if (__localActivationFactoryReference is not null && __localActivationFactoryReference.IsInCurrentContext)
                {
                    return __localActivationFactoryReference;
                }

                return ___objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3 = global::WinRT.ActivationFactory.Get("Windows.Globalization.CalendarIdentifiers", global::ABI.Windows.Globalization.ICalendarIdentifiersStatics3Methods.IID);
            }
        }

        /// <summary>
        /// The properties carrying this newer platform attribute are exactly those read through the
        /// third statics interface, so the first of them to be read causes its factory lookup.
        /// </summary>
        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
        public static unsafe string ChineseLunar => global::ABI.Windows.Globalization.ICalendarIdentifiersStatics3Methods.get_ChineseLunar(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3);

        /// <summary>
        /// The string is not cached: each read makes a new call across the ABI through the shared
        /// factory reference.
        /// </summary>
        public static unsafe string Gregorian => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Gregorian(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        public static unsafe string Hebrew => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Hebrew(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        public static unsafe string Hijri => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Hijri(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        public static unsafe string Japanese => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Japanese(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
        public static unsafe string JapaneseLunar => global::ABI.Windows.Globalization.ICalendarIdentifiersStatics3Methods.get_JapaneseLunar(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3);

        public static unsafe string Julian => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Julian(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        public static unsafe string Korean => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Korean(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
        public static unsafe string KoreanLunar => global::ABI.Windows.Globalization.ICalendarIdentifiersStatics3Methods.get_KoreanLunar(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3);

        /// <summary>
        /// This is the only property backed by the second statics interface, so reading it is the
        /// one path that fills that cache.
        /// </summary>
        public static unsafe string Persian => global::ABI.Windows.Globalization.ICalendarIdentifiersStatics2Methods.get_Persian(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics2);

        public static unsafe string Taiwan => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Taiwan(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
        public static unsafe string TaiwanLunar => global::ABI.Windows.Globalization.ICalendarIdentifiersStatics3Methods.get_TaiwanLunar(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3);

        public static unsafe string Thai => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_Thai(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        public static unsafe string UmAlQura => global::ABI.Windows.Globalization.ICalendarIdentifiersStaticsMethods.get_UmAlQura(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics);

        [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.14393.0")]
        public static unsafe string VietnameseLunar => global::ABI.Windows.Globalization.ICalendarIdentifiersStatics3Methods.get_VietnameseLunar(_objRef_global__Windows_Globalization_ICalendarIdentifiersStatics3);
    }
    /// <summary>
    /// Follows the same caching pattern as CalendarIdentifiers, with a single statics interface
    /// serving both properties.
    /// </summary>
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal static class ClockIdentifiers
    {
        /// <summary>
        /// Null until TwelveHour or TwentyFourHour is first read.
        /// </summary>
        private static volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_IClockIdentifiersStatics;
        /// <summary>
        /// Like the As method above, this looks up the factory again on every call and does not
        /// touch the cached field.
        /// </summary>
        public static I As<I>() => global::WinRT.ActivationFactory.Get("Windows.Globalization.ClockIdentifiers").AsInterface<I>();

        private static WinRT.IObjectReference _objRef_global__Windows_Globalization_IClockIdentifiersStatics
        {
            get
            {
                // Read once into a local so the checks and the return cannot see two different
                // values.
                var __localActivationFactoryReference = ___objRef_global__Windows_Globalization_IClockIdentifiersStatics;
                if (__localActivationFactoryReference is not null && __localActivationFactoryReference.IsInCurrentContext)
                {
                    return __localActivationFactoryReference;
                }

                // Stores the new reference for later reads; a context mismatch causes another
                // lookup the next time.
                return ___objRef_global__Windows_Globalization_IClockIdentifiersStatics = global::WinRT.ActivationFactory.Get("Windows.Globalization.ClockIdentifiers", global::ABI.Windows.Globalization.IClockIdentifiersStaticsMethods.IID);
            }
        }
        /// <summary>
        /// Each read goes through the cached reference and returns the identifier string from the
        /// runtime.
        /// </summary>
        public static unsafe string TwelveHour => global::ABI.Windows.Globalization.IClockIdentifiersStaticsMethods.get_TwelveHour(_objRef_global__Windows_Globalization_IClockIdentifiersStatics);

        public static unsafe string TwentyFourHour => global::ABI.Windows.Globalization.IClockIdentifiersStaticsMethods.get_TwentyFourHour(_objRef_global__Windows_Globalization_IClockIdentifiersStatics);
    }
}
