/*
 * Wraps two Windows Runtime classes as managed objects: a decimal number formatter and parser, and
 * a rounder that rounds to multiples of an increment. Each wrapper keeps one primary interface
 * reference in _inner, which it gets when constructed. That reference comes either from a class
 * activation factory held in a static field or from an existing object reference. The first use of
 * a member on any other interface queries _inner for that interface and stores the result in a
 * volatile field, using a compare-exchange so racing threads end up sharing one reference.
 * Equality and hashing go through the native pointer in ThisPtr, so separate wrappers around the
 * same pointer compare equal. Custom QueryInterface requests other than IInspectable are answered
 * by asking the native object.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.Concurrent;
using WinRT;
using WinRT.Interop;

namespace Windows.Globalization.NumberFormatting
{
    /// <summary>
    /// Formatter, parser and option-holder in one object. Every public member is a one-line call
    /// into the ABI method table for the interface that declares it, passing the matching cached
    /// interface reference. Members of INumberFormatter use _inner directly, and every other
    /// interface is resolved on demand.
    /// </summary>
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Globalization.NumberFormatting.DecimalFormatter))]
    [global::ABI.Windows.Globalization.NumberFormatting.DecimalFormatterRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Globalization.NumberFormatting.INumberFormatter))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed unsafe class DecimalFormatter : global::Windows.Globalization.NumberFormatting.INumberFormatterOptions, global::Windows.Globalization.NumberFormatting.INumberFormatter, global::Windows.Globalization.NumberFormatting.INumberFormatter2, global::Windows.Globalization.NumberFormatting.INumberParser, global::Windows.Globalization.NumberFormatting.ISignificantDigitsOption, global::Windows.Globalization.NumberFormatting.INumberRounderOption, global::Windows.Globalization.NumberFormatting.ISignedZeroOption, global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<DecimalFormatter>
    {
        /// <summary>
        /// One cache slot for each secondary interface. Each stays null until a member of that
        /// interface is first used, and is then filled once by its Make method.
        /// </summary>
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions;
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2;
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_INumberParser;
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption;
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption;
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption;
        /// <summary>
        /// Shared by all instances and cached for the whole process. The getter below checks that
        /// it belongs to the calling context before it is used again.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_DecimalFormatter;
        /// <summary>
        /// Factory cache used only by the constructor that takes languages and a region. It is kept
        /// apart from the default factory because it is fetched for a specific factory interface
        /// IID.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_IDecimalFormatterFactory;
        /// <summary>
        /// Both dictionaries start null and are created on first access through IWinRTObject, so a
        /// wrapper that is never cast dynamically never allocates them.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Native pointer of the primary interface reference. It serves as the identity for ==,
        /// GetHashCode and the registration done in the constructors.
        /// </summary>
        private nint ThisPtr => _inner == null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;

        /// <summary>
        /// Queries the native object for the options interface and publishes the result only if the
        /// slot is still null. If two threads race, both query, but CompareExchange keeps the first
        /// stored reference. Reading the field afterwards, rather than returning the local result,
        /// makes every caller get that same winner.
        /// </summary>
        private WinRT.IObjectReference Make___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions()
        {
            System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions, ((WinRT.IWinRTObject)this).NativeObject.As<WinRT.Interop.IUnknownVftbl>(ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.IID), null);
            return ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions;
        }
        /// <summary>
        /// Fast path: once the slot is filled, no further query is made. Every options getter and
        /// setter below goes through here.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions => ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions ?? Make___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions();

        /// <summary>
        /// No query or cache is needed here, because every constructor obtains _inner for the
        /// INumberFormatter IID.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter => _inner;

        /// <summary>
        /// Same publish-once pattern as the options interface, applied to the interface that
        /// supplies FormatInt, FormatUInt and FormatDouble.
        /// </summary>
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2()
        {
            System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Globalization.NumberFormatting.INumberFormatter2Methods.IID), null);
            return ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2;
        }
        /// <summary>
        /// Fast path for the second formatter interface: the cached slot is used when set,
        /// otherwise the Make method fills it.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2 => ___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2 ?? Make___objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2();

        /// <summary>
        /// Same publish-once pattern for the parser interface, which ParseInt, ParseUInt and
        /// ParseDouble use.
        /// </summary>
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Globalization_NumberFormatting_INumberParser()
        {
            System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_NumberFormatting_INumberParser, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Globalization.NumberFormatting.INumberParserMethods.IID), null);
            return ___objRef_global__Windows_Globalization_NumberFormatting_INumberParser;
        }
        /// <summary>
        /// ParseInt, ParseUInt and ParseDouble all resolve the parser interface through this
        /// property.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_INumberParser => ___objRef_global__Windows_Globalization_NumberFormatting_INumberParser ?? Make___objRef_global__Windows_Globalization_NumberFormatting_INumberParser();

        /// <summary>
        /// Same publish-once pattern for the interface that holds SignificantDigits.
        /// </summary>
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption()
        {
            System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Globalization.NumberFormatting.ISignificantDigitsOptionMethods.IID), null);
            return ___objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption;
        }
        /// <summary>
        /// SignificantDigits reads and writes the interface through this property.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption => ___objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption ?? Make___objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption();

        /// <summary>
        /// Same publish-once pattern for the interface that holds the NumberRounder property.
        /// </summary>
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption()
        {
            System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Globalization.NumberFormatting.INumberRounderOptionMethods.IID), null);
            return ___objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption;
        }
        /// <summary>
        /// The NumberRounder getter and setter resolve the interface through this property.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption => ___objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption ?? Make___objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption();

        /// <summary>
        /// Same publish-once pattern for the interface that holds IsZeroSigned.
        /// </summary>
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption()
        {
            System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Globalization.NumberFormatting.ISignedZeroOptionMethods.IID), null);
            return ___objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption;
        }
        /// <summary>
        /// IsZeroSigned reads and writes the interface through this property.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption => ___objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption ?? Make___objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption();

        /// <summary>
        /// Returns the cached default activation factory only when it is non-null and belongs to
        /// the current context. Otherwise it fetches a new one by runtime class name and overwrites
        /// the static field. The write is a plain assignment, so concurrent callers may each fetch
        /// a factory, and the last write stays.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_DecimalFormatter
        {
            get
            {
                var factory = ___objRef_global__Windows_Globalization_NumberFormatting_DecimalFormatter;
                if (factory is not null && factory.IsInCurrentContext)
                {
                    return factory;
                }
                return ___objRef_global__Windows_Globalization_NumberFormatting_DecimalFormatter = global::WinRT.ActivationFactory.Get("Windows.Globalization.NumberFormatting.DecimalFormatter");
            }
        }

        /// <summary>
        /// Set by each constructor and never changed afterwards. NativeObject, ThisPtr and the
        /// INumberFormatter members all read it.
        /// </summary>
        private readonly WinRT.IObjectReference _inner = null;

        /// <summary>Creates a new instance of the <see cref="global::Windows.Globalization.NumberFormatting.DecimalFormatter"/> runtime class.</summary>
        public DecimalFormatter()
        {
            // Activates a default instance through the cached factory and asks for the
            // INumberFormatter IID. This assignment must come before the next line, because
            // ThisPtr reads _inner.
            _inner = ABI.WinRT.Interop.IActivationFactoryMethods.ActivateInstanceUnsafe(_objRef_global__Windows_Globalization_NumberFormatting_DecimalFormatter, ABI.Windows.Globalization.NumberFormatting.INumberFormatterMethods.IID);
            // Registers this wrapper against its native pointer. This happens after _inner is set,
            // so the pointer passed is the primary interface's pointer.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, this.ThisPtr);
            // The last step of construction, done only after _inner is set and the wrapper is
            // registered.
            WinRT.ComWrappersHelper.Init(_inner, false);
        }

        /// <summary>
        /// Same context-checked caching as the default factory. Here the factory is requested for
        /// the factory interface IID, because the two-argument constructor needs a factory method
        /// rather than plain activation.
        /// </summary>
        private static WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_IDecimalFormatterFactory
        {
            get
            {
                var factory = ___objRef_global__Windows_Globalization_NumberFormatting_IDecimalFormatterFactory;
                if (factory is not null && factory.IsInCurrentContext)
                {
                    return factory;
                }
                return ___objRef_global__Windows_Globalization_NumberFormatting_IDecimalFormatterFactory = global::WinRT.ActivationFactory.Get("Windows.Globalization.NumberFormatting.DecimalFormatter", ABI.Windows.Globalization.NumberFormatting.IDecimalFormatterFactoryMethods.IID);
            }
        }

        /// <summary>Creates a new instance of the <see cref="global::Windows.Globalization.NumberFormatting.DecimalFormatter"/> runtime class.</summary>
        /// <param name="languages">An <see cref="global::System.Collections.Generic.IEnumerable{T}">IEnumerable</see> of <see cref="string">string</see> object that represents language identifiers that specify the preferred language for internationalization.</param>
        /// <param name="geographicRegion">A <see cref="string">string</see> object that represents a geographic identifier that identifies the preferred regional formatting for currency (either the default geographic region if this parameter is null, or a custom geographic region).</param>
        public DecimalFormatter(global::System.Collections.Generic.IEnumerable<string> languages, string geographicRegion)
        {
            // The factory call returns a raw native pointer. It is wrapped next and then handed
            // back through DisposeAbi.
            nint __retval = global::ABI.Windows.Globalization.NumberFormatting.DecimalFormatter._IDecimalFormatterFactoryMethods.CreateDecimalFormatter(_objRef_global__Windows_Globalization_NumberFormatting_IDecimalFormatterFactory, languages, geographicRegion);
            try
            {
                // Wraps the raw pointer as an object reference for the INumberFormatter IID, so
                // _inner has the same interface as in the default constructor.
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(__retval, ABI.Windows.Globalization.NumberFormatting.INumberFormatterMethods.IID, false);
            }
            finally
            {
                // Runs whether or not the wrapping call throws, so the raw pointer from the
                // factory call always goes to DisposeAbi, including on that failure path.
                global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
            }
            // Same order as the default constructor: register against the native pointer, then run
            // Init, both only once _inner is set.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, this.ThisPtr);
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// A zero pointer maps to null without any marshaling call. Any other pointer goes through
        /// MarshalInspectable for this class.
        /// </summary>
        public static global::Windows.Globalization.NumberFormatting.DecimalFormatter FromAbi(nint thisPtr) => thisPtr == default ? null : global::WinRT.MarshalInspectable<global::Windows.Globalization.NumberFormatting.DecimalFormatter>.FromAbi(thisPtr);
        /// <summary>
        /// Wraps an existing reference by converting it to the INumberFormatter IID. Unlike the
        /// public constructors, it neither registers the wrapper nor calls Init.
        /// </summary>
        internal DecimalFormatter(WinRT.IObjectReference objRef) => _inner = objRef.As(ABI.Windows.Globalization.NumberFormatting.INumberFormatterMethods.IID);
        /// <summary>
        /// Compares native pointers, and a null operand counts as IntPtr.Zero. So null == null is
        /// true, and two distinct wrappers are equal when both wrap pointer 0x1000. A null and a
        /// wrapper compare unequal unless the wrapper's pointer is zero.
        /// </summary>
        public static bool operator ==(DecimalFormatter x, DecimalFormatter y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(DecimalFormatter x, DecimalFormatter y) => !(x == y);
        /// <summary>
        /// Both Equals overloads defer to ==. The object overload returns false for anything that
        /// is not a DecimalFormatter, null included.
        /// </summary>
        public bool Equals(DecimalFormatter other) => this == other;
        public override bool Equals(object obj) => obj is DecimalFormatter that && this == that;
        /// <summary>
        /// The hash is derived from the same pointer that == compares, so wrappers that compare
        /// equal also hash equal.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// Creates the QueryInterface cache once. If two threads race, the dictionary built by the
        /// loser is dropped, and both return the one stored first.
        /// </summary>
        private ConcurrentDictionary<RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return _queryInterfaceCache;
        }
        /// <summary>
        /// Returns the existing dictionary without locking once it exists, and falls back to the
        /// creating method only while it is null.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        /// <summary>
        /// The runtime's view of the native object is the primary reference, so the
        /// secondary-interface queries above all start from _inner.
        /// </summary>
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Same create-once pattern as the QueryInterface cache, here for per-type data kept on
        /// this wrapper.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return _additionalTypeData;
        }
        /// <summary>
        /// The dictionary is built lazily on first access and shared after that.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();

        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatter.Format(long)"/>
        public string Format(long value) => ABI.Windows.Globalization.NumberFormatting.INumberFormatterMethods.Format(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatter.Format(ulong)"/>
        public string Format(ulong value) => ABI.Windows.Globalization.NumberFormatting.INumberFormatterMethods.Format(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatter.Format(double)"/>
        public string Format(double value) => ABI.Windows.Globalization.NumberFormatting.INumberFormatterMethods.Format(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatter2.FormatInt(long)"/>
        public string FormatInt(long value) => ABI.Windows.Globalization.NumberFormatting.INumberFormatter2Methods.FormatInt(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatter2.FormatUInt(ulong)"/>
        public string FormatUInt(ulong value) => ABI.Windows.Globalization.NumberFormatting.INumberFormatter2Methods.FormatUInt(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatter2.FormatDouble(double)"/>
        public string FormatDouble(double value) => ABI.Windows.Globalization.NumberFormatting.INumberFormatter2Methods.FormatDouble(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatter2, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberParser.ParseInt(string)"/>
        public long? ParseInt(string text) => ABI.Windows.Globalization.NumberFormatting.INumberParserMethods.ParseInt(_objRef_global__Windows_Globalization_NumberFormatting_INumberParser, text);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberParser.ParseUInt(string)"/>
        public ulong? ParseUInt(string text) => ABI.Windows.Globalization.NumberFormatting.INumberParserMethods.ParseUInt(_objRef_global__Windows_Globalization_NumberFormatting_INumberParser, text);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberParser.ParseDouble(string)"/>
        public double? ParseDouble(string text) => ABI.Windows.Globalization.NumberFormatting.INumberParserMethods.ParseDouble(_objRef_global__Windows_Globalization_NumberFormatting_INumberParser, text);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.FractionDigits"/>
        public int FractionDigits
        {
            // The first getter or setter call on any options property triggers the
            // options-interface query. Later calls reuse the cached reference.
            get => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_FractionDigits(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
            set => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.set_FractionDigits(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.GeographicRegion"/>
        public string GeographicRegion => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_GeographicRegion(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.IntegerDigits"/>
        public int IntegerDigits
        {
            // Goes through the same cached options reference as FractionDigits, so no new query is
            // made once that is resolved.
            get => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_IntegerDigits(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
            set => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.set_IntegerDigits(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.IsDecimalPointAlwaysDisplayed"/>
        public bool IsDecimalPointAlwaysDisplayed
        {
            // Forwards to the options interface. The getter and the setter share one cached
            // reference.
            get => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_IsDecimalPointAlwaysDisplayed(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
            set => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.set_IsDecimalPointAlwaysDisplayed(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.IsGrouped"/>
        public bool IsGrouped
        {
            // Forwards to the options interface, using the same cached reference.
            get => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_IsGrouped(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
            set => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.set_IsGrouped(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.ISignedZeroOption.IsZeroSigned"/>
        public bool IsZeroSigned
        {
            // This is the only member that uses the signed-zero interface, so reading or writing
            // IsZeroSigned is what first triggers that query.
            get => ABI.Windows.Globalization.NumberFormatting.ISignedZeroOptionMethods.get_IsZeroSigned(_objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption);
            set => ABI.Windows.Globalization.NumberFormatting.ISignedZeroOptionMethods.set_IsZeroSigned(_objRef_global__Windows_Globalization_NumberFormatting_ISignedZeroOption, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.Languages"/>
        public global::System.Collections.Generic.IReadOnlyList<string> Languages => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_Languages(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberRounderOption.NumberRounder"/>
        public global::Windows.Globalization.NumberFormatting.INumberRounder NumberRounder
        {
            // The value type is INumberRounder, so an IncrementNumberRounder from later in this
            // file, which implements that interface, can be assigned here.
            get => ABI.Windows.Globalization.NumberFormatting.INumberRounderOptionMethods.get_NumberRounder(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption);
            set => ABI.Windows.Globalization.NumberFormatting.INumberRounderOptionMethods.set_NumberRounder(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounderOption, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.NumeralSystem"/>
        public string NumeralSystem
        {
            // Forwards to the options interface in both directions, unlike GeographicRegion and
            // Languages, which are read-only here.
            get => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_NumeralSystem(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
            set => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.set_NumeralSystem(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.ResolvedGeographicRegion"/>
        public string ResolvedGeographicRegion => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_ResolvedGeographicRegion(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberFormatterOptions.ResolvedLanguage"/>
        public string ResolvedLanguage => ABI.Windows.Globalization.NumberFormatting.INumberFormatterOptionsMethods.get_ResolvedLanguage(_objRef_global__Windows_Globalization_NumberFormatting_INumberFormatterOptions);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.ISignificantDigitsOption.SignificantDigits"/>
        public int SignificantDigits
        {
            // Goes through the significant-digits interface, which is resolved separately from the
            // options interface.
            get => ABI.Windows.Globalization.NumberFormatting.ISignificantDigitsOptionMethods.get_SignificantDigits(_objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption);
            set => ABI.Windows.Globalization.NumberFormatting.ISignificantDigitsOptionMethods.set_SignificantDigits(_objRef_global__Windows_Globalization_NumberFormatting_ISignificantDigitsOption, value);
        }
        /// <summary>
        /// Always false, so the first test in GetInterface below depends only on the IInspectable
        /// comparison.
        /// </summary>
        private bool IsOverridableInterface(global::System.Guid iid) => false;
        /// <summary>
        /// Clears ppv first so the out value is defined on every NotHandled return. IInspectable is
        /// answered NotHandled, which leaves it to default QueryInterface handling.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = default;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // A non-negative result from TryAs counts as success, and ppv then holds the interface
            // pointer obtained from the native object.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }

            // Any IID the native object rejects also falls back to default QueryInterface
            // handling, with ppv left as the value TryAs set.
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}

namespace Windows.Globalization.NumberFormatting
{
    /// <summary>
    /// Rounder whose six Round methods forward to INumberRounder on _inner. The Increment and
    /// RoundingAlgorithm properties use a separately queried increment interface, and construction
    /// and equality match the formatter above.
    /// </summary>
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Globalization.NumberFormatting.IncrementNumberRounder))]
    [global::ABI.Windows.Globalization.NumberFormatting.IncrementNumberRounderRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Globalization.NumberFormatting.INumberRounder))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 65536u)]
    internal sealed unsafe class IncrementNumberRounder : global::Windows.Globalization.NumberFormatting.INumberRounder, global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, global::System.IEquatable<IncrementNumberRounder>
    {
        /// <summary>
        /// Starts null and is filled on the first read or write of Increment or RoundingAlgorithm.
        /// </summary>
        private volatile WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder;
        /// <summary>
        /// Default activation factory for this class, shared across instances and checked against
        /// the current context before reuse.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_NumberFormatting_IncrementNumberRounder;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// Native pointer of the primary INumberRounder reference. It serves as the identity for
        /// equality, hashing and registration.
        /// </summary>
        private nint ThisPtr => _inner == null ? ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr : _inner.ThisPtr;

        /// <summary>
        /// Each constructor asks for the INumberRounder IID, so the Round methods can use _inner
        /// without a further query.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_INumberRounder => _inner;

        /// <summary>
        /// Queries the native object for the increment interface and keeps the first published
        /// result if threads race. It then returns the field, not the local query result.
        /// </summary>
        private WinRT.IObjectReference Make___objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder()
        {
            System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder, ((WinRT.IWinRTObject)this).NativeObject.As<WinRT.Interop.IUnknownVftbl>(ABI.Windows.Globalization.NumberFormatting.IIncrementNumberRounderMethods.IID), null);
            return ___objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder;
        }
        /// <summary>
        /// Returns the cached increment reference when set, otherwise fills it through the Make
        /// method.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder => ___objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder ?? Make___objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder();

        /// <summary>
        /// Reuses the cached factory only when it is non-null and in the current context. Otherwise
        /// it fetches one by class name and stores it with a plain assignment, so the last
        /// concurrent writer wins.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_global__Windows_Globalization_NumberFormatting_IncrementNumberRounder
        {
            get
            {
                var factory = ___objRef_global__Windows_Globalization_NumberFormatting_IncrementNumberRounder;
                if (factory is not null && factory.IsInCurrentContext)
                {
                    return factory;
                }
                return ___objRef_global__Windows_Globalization_NumberFormatting_IncrementNumberRounder = global::WinRT.ActivationFactory.Get("Windows.Globalization.NumberFormatting.IncrementNumberRounder");
            }
        }

        /// <summary>
        /// Set once in each constructor. NativeObject and ThisPtr both read it.
        /// </summary>
        private readonly WinRT.IObjectReference _inner = null;

        /// <summary>Creates a new instance of the <see cref="global::Windows.Globalization.NumberFormatting.IncrementNumberRounder"/> runtime class.</summary>
        public IncrementNumberRounder()
        {
            // Activates a default rounder and requests the INumberRounder IID. This must come
            // before registration, because ThisPtr reads _inner.
            _inner = ABI.WinRT.Interop.IActivationFactoryMethods.ActivateInstanceUnsafe(_objRef_global__Windows_Globalization_NumberFormatting_IncrementNumberRounder, ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.IID);
            // Registers this wrapper against the primary pointer, then runs Init, in the same
            // order as the formatter's constructors.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, this.ThisPtr);
            WinRT.ComWrappersHelper.Init(_inner, false);
        }
        /// <summary>
        /// A zero pointer yields null directly. Any other pointer is marshaled as this class.
        /// </summary>
        public static global::Windows.Globalization.NumberFormatting.IncrementNumberRounder FromAbi(nint thisPtr) => thisPtr == default ? null : global::WinRT.MarshalInspectable<global::Windows.Globalization.NumberFormatting.IncrementNumberRounder>.FromAbi(thisPtr);
        /// <summary>
        /// Wraps an existing reference as INumberRounder without registering the wrapper or calling
        /// Init.
        /// </summary>
        internal IncrementNumberRounder(WinRT.IObjectReference objRef) => _inner = objRef.As(ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.IID);
        /// <summary>
        /// Null operands become IntPtr.Zero, so two nulls are equal. Two wrappers over the same
        /// native pointer are equal even if they are different managed objects.
        /// </summary>
        public static bool operator ==(IncrementNumberRounder x, IncrementNumberRounder y) => (x?.ThisPtr ?? global::System.IntPtr.Zero) == (y?.ThisPtr ?? global::System.IntPtr.Zero);
        public static bool operator !=(IncrementNumberRounder x, IncrementNumberRounder y) => !(x == y);
        public bool Equals(IncrementNumberRounder other) => this == other;
        public override bool Equals(object obj) => obj is IncrementNumberRounder that && this == that;
        /// <summary>
        /// Uses the same pointer as ==, so equal rounders hash alike.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// Builds the QueryInterface cache once. A dictionary created by a thread that loses the
        /// race is discarded.
        /// </summary>
        private ConcurrentDictionary<RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return _queryInterfaceCache;
        }
        /// <summary>
        /// Lock-free read of the cache after it is first created.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => _queryInterfaceCache ?? MakeQueryInterfaceCache();
        /// <summary>
        /// Dynamic casts and interface queries start from the primary INumberRounder reference.
        /// </summary>
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Same create-once pattern, here for the per-type data dictionary.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return _additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => _additionalTypeData ?? MakeAdditionalTypeData();

        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberRounder.RoundInt32(int)"/>
        public int RoundInt32(int value) => ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.RoundInt32(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounder, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberRounder.RoundUInt32(uint)"/>
        public uint RoundUInt32(uint value) => ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.RoundUInt32(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounder, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberRounder.RoundInt64(long)"/>
        public long RoundInt64(long value) => ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.RoundInt64(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounder, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberRounder.RoundUInt64(ulong)"/>
        public ulong RoundUInt64(ulong value) => ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.RoundUInt64(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounder, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberRounder.RoundSingle(float)"/>
        public float RoundSingle(float value) => ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.RoundSingle(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounder, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.INumberRounder.RoundDouble(double)"/>
        public double RoundDouble(double value) => ABI.Windows.Globalization.NumberFormatting.INumberRounderMethods.RoundDouble(_objRef_global__Windows_Globalization_NumberFormatting_INumberRounder, value);
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.IIncrementNumberRounder.Increment"/>
        public double Increment
        {
            // The first read or write of Increment triggers the increment-interface query, which
            // RoundingAlgorithm then shares.
            get => ABI.Windows.Globalization.NumberFormatting.IIncrementNumberRounderMethods.get_Increment(_objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder);
            set => ABI.Windows.Globalization.NumberFormatting.IIncrementNumberRounderMethods.set_Increment(_objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder, value);
        }
        /// <inheritdoc cref="global::Windows.Globalization.NumberFormatting.IIncrementNumberRounder.RoundingAlgorithm"/>
        public global::Windows.Globalization.NumberFormatting.RoundingAlgorithm RoundingAlgorithm
        {
            // Uses the same cached increment-interface reference as Increment.
            get => ABI.Windows.Globalization.NumberFormatting.IIncrementNumberRounderMethods.get_RoundingAlgorithm(_objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder);
            set => ABI.Windows.Globalization.NumberFormatting.IIncrementNumberRounderMethods.set_RoundingAlgorithm(_objRef_global__Windows_Globalization_NumberFormatting_IIncrementNumberRounder, value);
        }
        /// <summary>
        /// Always false, so only the IInspectable comparison can short-circuit GetInterface.
        /// </summary>
        private bool IsOverridableInterface(global::System.Guid iid) => false;
        /// <summary>
        /// Mirrors the formatter's QueryInterface hook: ppv is cleared, IInspectable is left to
        /// default handling, and any other IID is tried on the native object.
        /// </summary>
        global::System.Runtime.InteropServices.CustomQueryInterfaceResult global::System.Runtime.InteropServices.ICustomQueryInterface.GetInterface(ref global::System.Guid iid, out nint ppv)
        {
            ppv = default;
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
            }
            // A non-negative TryAs result means the native object supplied the interface, and it
            // is returned as Handled.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.Handled;
            }

            // An IID the native object does not support goes back to default QueryInterface
            // handling.
            return global::System.Runtime.InteropServices.CustomQueryInterfaceResult.NotHandled;
        }
    }
}
