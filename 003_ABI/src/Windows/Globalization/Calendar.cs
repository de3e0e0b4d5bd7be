/*
 * Wraps a native Windows.Globalization.Calendar runtime object so managed code can create, query
 * and change it. Each constructor gets an activation factory from a static cache, has it produce
 * the native object, and keeps that object as an ICalendar reference in _inner. Every calendar
 * method and property passes _inner to a matching static helper on ICalendarMethods, so all date
 * and time state lives in the native object. The time-zone members instead use an
 * ITimeZoneOnCalendar reference that is requested from the native object the first time one of
 * them runs. Equality, hashing and the ICustomQueryInterface handling all work from the native
 * object's pointer.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 0169
#pragma warning disable 0414
#pragma warning disable 0649
namespace Windows.Globalization
{
    [global::WinRT.WindowsRuntimeType("Windows.Foundation.UniversalApiContract")]
    [global::WinRT.WindowsRuntimeHelperType(typeof(global::ABI.Windows.Globalization.Calendar))]
    [global::ABI.Windows.Globalization.CalendarRcwFactory]
    [global::WinRT.ProjectedRuntimeClass(typeof(global::Windows.Globalization.ICalendar))]
    [global::System.Runtime.Versioning.SupportedOSPlatform("Windows10.0.10240.0")]
    [global::Windows.Foundation.Metadata.ContractVersion(typeof(global::Windows.Foundation.UniversalApiContract), 0x10000u)]
    internal sealed partial class Calendar : global::System.Runtime.InteropServices.ICustomQueryInterface, global::WinRT.IWinRTObject, global::System.Runtime.InteropServices.IDynamicInterfaceCastable, global::System.Runtime.InteropServices.Marshalling.IUnmanagedVirtualMethodTableProvider, IEquatable<Calendar>
    {
        /// <summary>
        /// Per-instance ITimeZoneOnCalendar reference, null until the first time-zone call. It is
        /// volatile so that once one thread stores it, other threads reading it through the
        /// property below see the stored reference.
        /// </summary>
        private volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_ITimeZoneOnCalendar;

        /// <summary>
        /// Activation factory for the parameterless constructor, shared by all instances. The
        /// getter below reuses it only while it is valid in the calling context and fetches a new
        /// one otherwise.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_Calendar;
        /// <summary>
        /// Cached ICalendarFactory, used by the constructors that take a language list. It is
        /// refreshed under the same context rule as the default factory.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_ICalendarFactory;
        /// <summary>
        /// Cached ICalendarFactory2, used only by the constructor that also takes a time-zone id.
        /// </summary>
        private static volatile global::WinRT.IObjectReference ___objRef_global__Windows_Globalization_ICalendarFactory2;
        /// <summary>
        /// Lazily created backing store for IWinRTObject.QueryInterfaceCache. It stays null until
        /// MakeQueryInterfaceCache runs.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> _queryInterfaceCache;
        /// <summary>
        /// Lazily created backing store for IWinRTObject.AdditionalTypeData. It is created the same
        /// way as the query-interface cache.
        /// </summary>
        private volatile global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> _additionalTypeData;
        /// <summary>
        /// The ICalendar reference that every calendar member forwards to. The public constructors
        /// fill it from a factory result, and the internal one fills it by querying a given
        /// reference. Nothing else ever writes it.
        /// </summary>
        private readonly global::WinRT.IObjectReference _inner = null;

        /// <summary>
        /// Raw native pointer, used for equality, hashing and ComWrappers registration. Because
        /// NativeObject also returns _inner, both branches read the same reference, so each
        /// constructor must assign _inner before anything reads this property.
        /// </summary>
        private IntPtr ThisPtr => _inner is not null ? _inner.ThisPtr : ((global::WinRT.IWinRTObject)this).NativeObject.ThisPtr;
        /// <summary>
        /// Name used by every ICalendar forwarding member. It is only another name for _inner; no
        /// separate query is made.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_ICalendar => _inner;
        /// <summary>
        /// Asks the native object for ITimeZoneOnCalendar and publishes the result with
        /// CompareExchange against null. If two threads race, only the first stored reference is
        /// kept, and both callers return that same stored field instead of their own query result.
        /// </summary>
        private global::WinRT.IObjectReference Make___objRef_global__Windows_Globalization_ITimeZoneOnCalendar()
        {
            _ = global::System.Threading.Interlocked.CompareExchange(ref ___objRef_global__Windows_Globalization_ITimeZoneOnCalendar, ((global::WinRT.IWinRTObject)this).NativeObject.As<global::WinRT.Interop.IUnknownVftbl>(global::ABI.Windows.Globalization.ITimeZoneOnCalendarMethods.IID), null);
            return ___objRef_global__Windows_Globalization_ITimeZoneOnCalendar!;
        }
        /// <summary>
        /// Fast path: a volatile read of the cached reference, which falls back to creating it only
        /// while the field is still null.
        /// </summary>
        private global::WinRT.IObjectReference _objRef_global__Windows_Globalization_ITimeZoneOnCalendar => ___objRef_global__Windows_Globalization_ITimeZoneOnCalendar ?? Make___objRef_global__Windows_Globalization_ITimeZoneOnCalendar();

        /// <summary>
        /// Default factory getter. A factory cached in one COM context is not reused from another;
        /// the caller's context gets its own factory instead.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_global__Windows_Globalization_Calendar
        {
            get
            {
                // Copies the field into a local so that the null check, the context check and the
                // returned value all refer to the same reference even if another thread replaces
                // the field in between.
                var objRef = ___objRef_global__Windows_Globalization_Calendar;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                // A plain store, not a compare-exchange. Concurrent callers may each fetch a
                // factory, and the last assignment stays in the field.
                return ___objRef_global__Windows_Globalization_Calendar = global::WinRT.ActivationFactory.Get("Windows.Globalization.Calendar");
            }
        }
        /// <summary>
        /// Activates a calendar with the platform defaults through the default factory, asking for
        /// the ICalendar interface. Registering this wrapper for ThisPtr lets the same native
        /// pointer map back to this managed object, so the registration must follow the assignment
        /// of _inner.
        /// </summary>
        public Calendar()
        {
            _inner = global::ABI.WinRT.Interop.IActivationFactoryMethods.ActivateInstanceUnsafe(_objRef_global__Windows_Globalization_Calendar, global::ABI.Windows.Globalization.ICalendarMethods.IID);
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner);
        }

        /// <summary>
        /// Factory getter for ICalendarFactory, requested from the same runtime class name with
        /// that interface's IID. It uses the same cache-and-context check as the default factory.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_global__Windows_Globalization_ICalendarFactory
        {
            get
            {
                var objRef = ___objRef_global__Windows_Globalization_ICalendarFactory;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                return ___objRef_global__Windows_Globalization_ICalendarFactory = global::WinRT.ActivationFactory.Get("Windows.Globalization.Calendar", global::ABI.Windows.Globalization.ICalendarFactoryMethods.IID);
            }
        }
        /// <summary>
        /// Builds a calendar for the given language list through ICalendarFactory. The factory
        /// hands back a raw pointer that this constructor must release.
        /// </summary>
        public Calendar(global::System.Collections.Generic.IEnumerable<string> languages)
        {
            // __retval is an owned native pointer; from here on the code has to release it.
            IntPtr __retval = _ICalendarFactoryMethods.CreateCalendarDefaultCalendarAndClock(_objRef_global__Windows_Globalization_ICalendarFactory, languages);
            try
            {
                // Builds a separate managed reference to the ICalendar interface of the returned
                // object; _inner does not rely on __retval staying alive.
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(__retval, global::ABI.Windows.Globalization.ICalendarMethods.IID);
            }
            finally
            {
                // Runs even if building the reference throws, so the factory's returned pointer is
                // always released and never leaks.
                global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
            }
            // Registration and Init happen only after _inner is set, because ThisPtr reads _inner.
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner);
        }

        /// <summary>
        /// Same flow as the language-only constructor, but also passes calendar-system and clock
        /// identifiers to ICalendarFactory.CreateCalendar.
        /// </summary>
        public Calendar(global::System.Collections.Generic.IEnumerable<string> languages, string calendar, string clock)
        {
            // The strings are passed through unchanged; the native factory decides what
            // identifiers it accepts.
            IntPtr __retval = _ICalendarFactoryMethods.CreateCalendar(_objRef_global__Windows_Globalization_ICalendarFactory, languages, calendar, clock);
            try
            {
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(__retval, global::ABI.Windows.Globalization.ICalendarMethods.IID);
            }
            finally
            {
                global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
            }
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner);
        }

        /// <summary>
        /// Factory getter for ICalendarFactory2. It has its own static cache and the same context
        /// check.
        /// </summary>
        private static global::WinRT.IObjectReference _objRef_global__Windows_Globalization_ICalendarFactory2
        {
            get
            {
                var objRef = ___objRef_global__Windows_Globalization_ICalendarFactory2;
                if (objRef is not null && objRef.IsInCurrentContext)
                {
                    return objRef;
                }
                return ___objRef_global__Windows_Globalization_ICalendarFactory2 = global::WinRT.ActivationFactory.Get("Windows.Globalization.Calendar", global::ABI.Windows.Globalization.ICalendarFactory2Methods.IID);
            }
        }
        /// <summary>
        /// Creates a calendar that also has a time-zone id, going through ICalendarFactory2 instead
        /// of ICalendarFactory. Apart from that, the steps match the three-string constructor.
        /// </summary>
        public Calendar(global::System.Collections.Generic.IEnumerable<string> languages, string calendar, string clock, string timeZoneId)
        {
            IntPtr __retval = _ICalendarFactory2Methods.CreateCalendarWithTimeZone(_objRef_global__Windows_Globalization_ICalendarFactory2, languages, calendar, clock, timeZoneId);
            try
            {
                _inner = global::WinRT.ComWrappersSupport.GetObjectReferenceForInterface(__retval, global::ABI.Windows.Globalization.ICalendarMethods.IID);
            }
            finally
            {
                global::WinRT.MarshalInspectable<object>.DisposeAbi(__retval);
            }
            global::WinRT.ComWrappersSupport.RegisterObjectForInterface(this, ThisPtr);
            global::WinRT.ComWrappersHelper.Init(_inner);
        }

        /// <summary>
        /// A zero pointer gives null (the default for a class). Any other pointer goes through
        /// MarshalInspectable, which resolves it to a Calendar wrapper.
        /// </summary>
        public static Calendar FromAbi(IntPtr thisPtr) => thisPtr == IntPtr.Zero ? default : global::WinRT.MarshalInspectable<Calendar>.FromAbi(thisPtr);

        /// <summary>
        /// Wraps an existing object reference by querying it for ICalendar. Unlike the public
        /// constructors, it does not register with ComWrappersSupport and does not call
        /// ComWrappersHelper.Init.
        /// </summary>
        internal Calendar(global::WinRT.IObjectReference objRef)
        {
            this._inner = objRef.As(global::ABI.Windows.Globalization.ICalendarMethods.IID);
        }

        /// <summary>
        /// Compares native pointers, not managed identity, with null counted as pointer zero. Two
        /// distinct wrappers over the same ICalendar pointer are equal, two nulls are equal, and a
        /// null is unequal to any wrapper whose pointer is non-zero.
        /// </summary>
        public static bool operator ==(Calendar x, Calendar y) => (x is not null ? x.ThisPtr : IntPtr.Zero) == (y is not null ? y.ThisPtr : IntPtr.Zero);
        public static bool operator !=(Calendar x, Calendar y) => !(x == y);
        /// <summary>
        /// Both Equals overloads go through ==, so they also compare native pointers. The object
        /// overload returns false for anything that is not a Calendar.
        /// </summary>
        public bool Equals(Calendar other) => this == other;
        public override bool Equals(object obj) => obj is Calendar that && (this == that);
        /// <summary>
        /// Hashes the same pointer that == compares, so wrappers that are equal get equal hash
        /// codes.
        /// </summary>
        public override int GetHashCode() => ThisPtr.GetHashCode();
        /// <summary>
        /// Tells IWinRTObject users that this wrapper's native object can always be reached through
        /// NativeObject.
        /// </summary>
        bool global::WinRT.IWinRTObject.HasUnwrappableNativeObject => true;
        /// <summary>
        /// NativeObject is _inner itself, so the ICalendar reference also serves as the identity
        /// reference for the runtime helpers.
        /// </summary>
        global::WinRT.IObjectReference global::WinRT.IWinRTObject.NativeObject => _inner;
        /// <summary>
        /// Creates the dictionary only if the field is still null. If two threads race, both return
        /// the dictionary that won the CompareExchange.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> MakeQueryInterfaceCache()
        {
            _ = global::System.Threading.Interlocked.CompareExchange(ref _queryInterfaceCache, new(), null);
            return this._queryInterfaceCache;
        }
        /// <summary>
        /// Fast path reads the volatile field and falls back to the lazy creator only while the
        /// field is null.
        /// </summary>
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, global::WinRT.IObjectReference> global::WinRT.IWinRTObject.QueryInterfaceCache => this._queryInterfaceCache ?? this.MakeQueryInterfaceCache();
        /// <summary>
        /// Same lazy, race-tolerant creation as the query-interface cache, for the additional type
        /// data dictionary.
        /// </summary>
        private global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> MakeAdditionalTypeData()
        {
            _ = global::System.Threading.Interlocked.CompareExchange(ref _additionalTypeData, new(), null);
            return this._additionalTypeData;
        }
        global::System.Collections.Concurrent.ConcurrentDictionary<global::System.RuntimeTypeHandle, object> global::WinRT.IWinRTObject.AdditionalTypeData => this._additionalTypeData ?? this.MakeAdditionalTypeData();
        /// <summary>
        /// Native clone, returned as a Calendar wrapper. After that, changes made through one
        /// calendar do not go through the other's _inner.
        /// </summary>
        public Calendar Clone() => ABI.Windows.Globalization.ICalendarMethods.Clone(_objRef_global__Windows_Globalization_ICalendar);
        /// <summary>
        /// SetToMin, SetToMax and the other void members change state inside the native object.
        /// Every wrapper that shares this native pointer sees the change.
        /// </summary>
        public void SetToMin() => ABI.Windows.Globalization.ICalendarMethods.SetToMin(_objRef_global__Windows_Globalization_ICalendar);
        public void SetToMax() => ABI.Windows.Globalization.ICalendarMethods.SetToMax(_objRef_global__Windows_Globalization_ICalendar);
        public string GetCalendarSystem() => ABI.Windows.Globalization.ICalendarMethods.GetCalendarSystem(_objRef_global__Windows_Globalization_ICalendar);
        /// <summary>
        /// Changes the calendar system on the native object; the string is passed through without
        /// checks here.
        /// </summary>
        public void ChangeCalendarSystem(string value) => ABI.Windows.Globalization.ICalendarMethods.ChangeCalendarSystem(_objRef_global__Windows_Globalization_ICalendar, value);
        public string GetClock() => ABI.Windows.Globalization.ICalendarMethods.GetClock(_objRef_global__Windows_Globalization_ICalendar);
        public void ChangeClock(string value) => ABI.Windows.Globalization.ICalendarMethods.ChangeClock(_objRef_global__Windows_Globalization_ICalendar, value);
        /// <summary>
        /// Moves the calendar's current moment to and from DateTimeOffset by way of the ICalendar
        /// helpers.
        /// </summary>
        public DateTimeOffset GetDateTime() => ABI.Windows.Globalization.ICalendarMethods.GetDateTime(_objRef_global__Windows_Globalization_ICalendar);
        public void SetDateTime(DateTimeOffset value) => ABI.Windows.Globalization.ICalendarMethods.SetDateTime(_objRef_global__Windows_Globalization_ICalendar, value);
        public void SetToNow() => ABI.Windows.Globalization.ICalendarMethods.SetToNow(_objRef_global__Windows_Globalization_ICalendar);
        /// <summary>
        /// The Add methods move the current moment by a signed count, so negative values go
        /// backwards. Range handling and rollover are left to the native calendar.
        /// </summary>
        public void AddEras(int eras) => ABI.Windows.Globalization.ICalendarMethods.AddEras(_objRef_global__Windows_Globalization_ICalendar, eras);
        public string EraAsString() => ABI.Windows.Globalization.ICalendarMethods.EraAsString(_objRef_global__Windows_Globalization_ICalendar);
        /// <summary>
        /// Overloads that take idealLength or minDigits pass the number straight to the native
        /// formatter; this class does no validation.
        /// </summary>
        public string EraAsString(int idealLength) => ABI.Windows.Globalization.ICalendarMethods.EraAsString(_objRef_global__Windows_Globalization_ICalendar, idealLength);
        public void AddYears(int years) => ABI.Windows.Globalization.ICalendarMethods.AddYears(_objRef_global__Windows_Globalization_ICalendar, years);
        public string YearAsString() => ABI.Windows.Globalization.ICalendarMethods.YearAsString(_objRef_global__Windows_Globalization_ICalendar);
        /// <summary>
        /// remainingDigits is forwarded as given; how the year is shortened is left to the native
        /// method.
        /// </summary>
        public string YearAsTruncatedString(int remainingDigits) => ABI.Windows.Globalization.ICalendarMethods.YearAsTruncatedString(_objRef_global__Windows_Globalization_ICalendar, remainingDigits);
        public string YearAsPaddedString(int minDigits) => ABI.Windows.Globalization.ICalendarMethods.YearAsPaddedString(_objRef_global__Windows_Globalization_ICalendar, minDigits);
        public void AddMonths(int months) => ABI.Windows.Globalization.ICalendarMethods.AddMonths(_objRef_global__Windows_Globalization_ICalendar, months);
        public string MonthAsString() => ABI.Windows.Globalization.ICalendarMethods.MonthAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string MonthAsString(int idealLength) => ABI.Windows.Globalization.ICalendarMethods.MonthAsString(_objRef_global__Windows_Globalization_ICalendar, idealLength);
        /// <summary>
        /// The Solo variants call their own native methods and are not derived from the non-Solo
        /// strings.
        /// </summary>
        public string MonthAsSoloString() => ABI.Windows.Globalization.ICalendarMethods.MonthAsSoloString(_objRef_global__Windows_Globalization_ICalendar);
        public string MonthAsSoloString(int idealLength) => ABI.Windows.Globalization.ICalendarMethods.MonthAsSoloString(_objRef_global__Windows_Globalization_ICalendar, idealLength);
        public string MonthAsNumericString() => ABI.Windows.Globalization.ICalendarMethods.MonthAsNumericString(_objRef_global__Windows_Globalization_ICalendar);
        public string MonthAsPaddedNumericString(int minDigits) => ABI.Windows.Globalization.ICalendarMethods.MonthAsPaddedNumericString(_objRef_global__Windows_Globalization_ICalendar, minDigits);
        public void AddWeeks(int weeks) => ABI.Windows.Globalization.ICalendarMethods.AddWeeks(_objRef_global__Windows_Globalization_ICalendar, weeks);
        public void AddDays(int days) => ABI.Windows.Globalization.ICalendarMethods.AddDays(_objRef_global__Windows_Globalization_ICalendar, days);
        public string DayAsString() => ABI.Windows.Globalization.ICalendarMethods.DayAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string DayAsPaddedString(int minDigits) => ABI.Windows.Globalization.ICalendarMethods.DayAsPaddedString(_objRef_global__Windows_Globalization_ICalendar, minDigits);
        public string DayOfWeekAsString() => ABI.Windows.Globalization.ICalendarMethods.DayOfWeekAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string DayOfWeekAsString(int idealLength) => ABI.Windows.Globalization.ICalendarMethods.DayOfWeekAsString(_objRef_global__Windows_Globalization_ICalendar, idealLength);
        public string DayOfWeekAsSoloString() => ABI.Windows.Globalization.ICalendarMethods.DayOfWeekAsSoloString(_objRef_global__Windows_Globalization_ICalendar);
        public string DayOfWeekAsSoloString(int idealLength) => ABI.Windows.Globalization.ICalendarMethods.DayOfWeekAsSoloString(_objRef_global__Windows_Globalization_ICalendar, idealLength);
        /// <summary>
        /// Periods are handled like the other units, by a signed add and a string form read from
        /// the native calendar.
        /// </summary>
        public void AddPeriods(int periods) => ABI.Windows.Globalization.ICalendarMethods.AddPeriods(_objRef_global__Windows_Globalization_ICalendar, periods);
        public string PeriodAsString() => ABI.Windows.Globalization.ICalendarMethods.PeriodAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string PeriodAsString(int idealLength) => ABI.Windows.Globalization.ICalendarMethods.PeriodAsString(_objRef_global__Windows_Globalization_ICalendar, idealLength);
        public void AddHours(int hours) => ABI.Windows.Globalization.ICalendarMethods.AddHours(_objRef_global__Windows_Globalization_ICalendar, hours);
        public string HourAsString() => ABI.Windows.Globalization.ICalendarMethods.HourAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string HourAsPaddedString(int minDigits) => ABI.Windows.Globalization.ICalendarMethods.HourAsPaddedString(_objRef_global__Windows_Globalization_ICalendar, minDigits);
        public void AddMinutes(int minutes) => ABI.Windows.Globalization.ICalendarMethods.AddMinutes(_objRef_global__Windows_Globalization_ICalendar, minutes);
        public string MinuteAsString() => ABI.Windows.Globalization.ICalendarMethods.MinuteAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string MinuteAsPaddedString(int minDigits) => ABI.Windows.Globalization.ICalendarMethods.MinuteAsPaddedString(_objRef_global__Windows_Globalization_ICalendar, minDigits);
        public void AddSeconds(int seconds) => ABI.Windows.Globalization.ICalendarMethods.AddSeconds(_objRef_global__Windows_Globalization_ICalendar, seconds);
        public string SecondAsString() => ABI.Windows.Globalization.ICalendarMethods.SecondAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string SecondAsPaddedString(int minDigits) => ABI.Windows.Globalization.ICalendarMethods.SecondAsPaddedString(_objRef_global__Windows_Globalization_ICalendar, minDigits);
        /// <summary>
        /// Nanoseconds take an int, like the other Add methods.
        /// </summary>
        public void AddNanoseconds(int nanoseconds) => ABI.Windows.Globalization.ICalendarMethods.AddNanoseconds(_objRef_global__Windows_Globalization_ICalendar, nanoseconds);
        public string NanosecondAsString() => ABI.Windows.Globalization.ICalendarMethods.NanosecondAsString(_objRef_global__Windows_Globalization_ICalendar);
        public string NanosecondAsPaddedString(int minDigits) => ABI.Windows.Globalization.ICalendarMethods.NanosecondAsPaddedString(_objRef_global__Windows_Globalization_ICalendar, minDigits);
        /// <summary>
        /// Passes the other Calendar wrapper to the native comparison, and the int result comes
        /// back from the native method unchanged.
        /// </summary>
        public int Compare(Calendar other) => ABI.Windows.Globalization.ICalendarMethods.Compare(_objRef_global__Windows_Globalization_ICalendar, other);
        /// <summary>
        /// Compares against a DateTimeOffset without building a second calendar.
        /// </summary>
        public int CompareDateTime(DateTimeOffset other) => ABI.Windows.Globalization.ICalendarMethods.CompareDateTime(_objRef_global__Windows_Globalization_ICalendar, other);
        /// <summary>
        /// Copies this calendar's native state into other. Other must already be a constructed
        /// wrapper.
        /// </summary>
        public void CopyTo(Calendar other) => ABI.Windows.Globalization.ICalendarMethods.CopyTo(_objRef_global__Windows_Globalization_ICalendar, other);
        public string GetTimeZone() => ABI.Windows.Globalization.ITimeZoneOnCalendarMethods.GetTimeZone(_objRef_global__Windows_Globalization_ITimeZoneOnCalendar);
        /// <summary>
        /// Changes the native calendar's time zone. Later reads such as Hour and
        /// IsDaylightSavingTime come from the same native object after the change.
        /// </summary>
        public void ChangeTimeZone(string timeZoneId) => ABI.Windows.Globalization.ITimeZoneOnCalendarMethods.ChangeTimeZone(_objRef_global__Windows_Globalization_ITimeZoneOnCalendar, timeZoneId);
        public string TimeZoneAsString() => ABI.Windows.Globalization.ITimeZoneOnCalendarMethods.TimeZoneAsString(_objRef_global__Windows_Globalization_ITimeZoneOnCalendar);
        public string TimeZoneAsString(int idealLength) => ABI.Windows.Globalization.ITimeZoneOnCalendarMethods.TimeZoneAsString(_objRef_global__Windows_Globalization_ITimeZoneOnCalendar, idealLength);
        /// <summary>
        /// Each get and set of a settable field such as Day forwards to the native object, so a
        /// read right after a write reflects whatever value the native calendar stored.
        /// </summary>
        public int Day
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Day(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Day(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        /// <summary>
        /// DayOfWeek is read-only here and comes back as the projected
        /// Windows.Globalization.DayOfWeek, not System.DayOfWeek.
        /// </summary>
        public global::Windows.Globalization.DayOfWeek DayOfWeek => ABI.Windows.Globalization.ICalendarMethods.get_DayOfWeek(_objRef_global__Windows_Globalization_ICalendar);
        public int Era
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Era(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Era(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        /// <summary>
        /// The First and Last properties report the native calendar's bounds for the current
        /// moment, so they can change after any Add or set call.
        /// </summary>
        public int FirstDayInThisMonth => ABI.Windows.Globalization.ICalendarMethods.get_FirstDayInThisMonth(_objRef_global__Windows_Globalization_ICalendar);
        public int FirstEra => ABI.Windows.Globalization.ICalendarMethods.get_FirstEra(_objRef_global__Windows_Globalization_ICalendar);
        public int FirstHourInThisPeriod => ABI.Windows.Globalization.ICalendarMethods.get_FirstHourInThisPeriod(_objRef_global__Windows_Globalization_ICalendar);
        public int FirstMinuteInThisHour => ABI.Windows.Globalization.ICalendarMethods.get_FirstMinuteInThisHour(_objRef_global__Windows_Globalization_ICalendar);
        public int FirstMonthInThisYear => ABI.Windows.Globalization.ICalendarMethods.get_FirstMonthInThisYear(_objRef_global__Windows_Globalization_ICalendar);
        public int FirstPeriodInThisDay => ABI.Windows.Globalization.ICalendarMethods.get_FirstPeriodInThisDay(_objRef_global__Windows_Globalization_ICalendar);
        public int FirstSecondInThisMinute => ABI.Windows.Globalization.ICalendarMethods.get_FirstSecondInThisMinute(_objRef_global__Windows_Globalization_ICalendar);

        public int FirstYearInThisEra => ABI.Windows.Globalization.ICalendarMethods.get_FirstYearInThisEra(_objRef_global__Windows_Globalization_ICalendar);
        public int Hour
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Hour(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Hour(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        /// <summary>
        /// Read from the native calendar, so it depends on the current moment and on the time zone
        /// that ChangeTimeZone may have set.
        /// </summary>
        public bool IsDaylightSavingTime => ABI.Windows.Globalization.ICalendarMethods.get_IsDaylightSavingTime(_objRef_global__Windows_Globalization_ICalendar);

        /// <summary>
        /// Returns the language list as an IReadOnlyList produced by the ICalendarMethods helper;
        /// this class keeps no copy of it.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<string> Languages => ABI.Windows.Globalization.ICalendarMethods.get_Languages(_objRef_global__Windows_Globalization_ICalendar);
        public int LastDayInThisMonth => ABI.Windows.Globalization.ICalendarMethods.get_LastDayInThisMonth(_objRef_global__Windows_Globalization_ICalendar);
        public int LastEra => ABI.Windows.Globalization.ICalendarMethods.get_LastEra(_objRef_global__Windows_Globalization_ICalendar);
        public int LastHourInThisPeriod => ABI.Windows.Globalization.ICalendarMethods.get_LastHourInThisPeriod(_objRef_global__Windows_Globalization_ICalendar);
        public int LastMinuteInThisHour => ABI.Windows.Globalization.ICalendarMethods.get_LastMinuteInThisHour(_objRef_global__Windows_Globalization_ICalendar);
        public int LastMonthInThisYear => ABI.Windows.Globalization.ICalendarMethods.get_LastMonthInThisYear(_objRef_global__Windows_Globalization_ICalendar);
        public int LastPeriodInThisDay => ABI.Windows.Globalization.ICalendarMethods.get_LastPeriodInThisDay(_objRef_global__Windows_Globalization_ICalendar);
        public int LastSecondInThisMinute => ABI.Windows.Globalization.ICalendarMethods.get_LastSecondInThisMinute(_objRef_global__Windows_Globalization_ICalendar);
        public int LastYearInThisEra => ABI.Windows.Globalization.ICalendarMethods.get_LastYearInThisEra(_objRef_global__Windows_Globalization_ICalendar);
        public int Minute
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Minute(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Minute(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        public int Month
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Month(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Month(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        public int Nanosecond
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Nanosecond(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Nanosecond(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        /// <summary>
        /// NumberOf properties are queried from the native calendar for the current moment, as the
        /// First and Last ones are.
        /// </summary>
        public int NumberOfDaysInThisMonth => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfDaysInThisMonth(_objRef_global__Windows_Globalization_ICalendar);
        public int NumberOfEras => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfEras(_objRef_global__Windows_Globalization_ICalendar);
        public int NumberOfHoursInThisPeriod => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfHoursInThisPeriod(_objRef_global__Windows_Globalization_ICalendar);
        public int NumberOfMinutesInThisHour => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfMinutesInThisHour(_objRef_global__Windows_Globalization_ICalendar);
        public int NumberOfMonthsInThisYear => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfMonthsInThisYear(_objRef_global__Windows_Globalization_ICalendar);
        public int NumberOfPeriodsInThisDay => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfPeriodsInThisDay(_objRef_global__Windows_Globalization_ICalendar);
        public int NumberOfSecondsInThisMinute => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfSecondsInThisMinute(_objRef_global__Windows_Globalization_ICalendar);
        public int NumberOfYearsInThisEra => ABI.Windows.Globalization.ICalendarMethods.get_NumberOfYearsInThisEra(_objRef_global__Windows_Globalization_ICalendar);
        /// <summary>
        /// The numeral system setting is stored and read on the native object; the string is
        /// forwarded without checks.
        /// </summary>
        public string NumeralSystem
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_NumeralSystem(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_NumeralSystem(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        public int Period
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Period(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Period(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        /// <summary>
        /// The resolved language comes from the native calendar, which may differ from the
        /// languages passed to the constructor.
        /// </summary>
        public string ResolvedLanguage => ABI.Windows.Globalization.ICalendarMethods.get_ResolvedLanguage(_objRef_global__Windows_Globalization_ICalendar);

        public int Second
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Second(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Second(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        /// <summary>
        /// Year has the same forwarding get and set as the other settable fields.
        /// </summary>
        public int Year
        {
            get => ABI.Windows.Globalization.ICalendarMethods.get_Year(_objRef_global__Windows_Globalization_ICalendar);
            set => ABI.Windows.Globalization.ICalendarMethods.set_Year(_objRef_global__Windows_Globalization_ICalendar, value);
        }

        /// <summary>
        /// Always false, so no interface apart from IInspectable is excluded from the forwarding in
        /// GetInterface.
        /// </summary>
        private bool IsOverridableInterface(in Guid iid)
        {
            return false;
        }

        /// <summary>
        /// Answers interface queries made through this wrapper by asking the wrapped native object.
        /// </summary>
        CustomQueryInterfaceResult ICustomQueryInterface.GetInterface(ref Guid iid, out IntPtr ppv)
        {
            // Cleared first so that every NotHandled return leaves ppv at zero.
            ppv = IntPtr.Zero;
            // IInspectable queries are left NotHandled so that the runtime's default handling
            // answers them.
            if (IsOverridableInterface(iid) || global::WinRT.Interop.IID.IID_IInspectable == iid)
            {
                return CustomQueryInterfaceResult.NotHandled;
            }

            // TryAs returns an HRESULT, and by COM convention any value of zero or more means
            // success; ppv then holds the native interface pointer that the caller receives.
            if (((global::WinRT.IWinRTObject)this).NativeObject.TryAs(iid, out ppv) >= 0)
            {
                return CustomQueryInterfaceResult.Handled;
            }
            // A failed query reports NotHandled with ppv still zero, so the runtime falls back to
            // its own lookup.
            return CustomQueryInterfaceResult.NotHandled;
        }
    }
}
#pragma warning restore 0169
#pragma warning restore 0414
#pragma warning restore 0649
