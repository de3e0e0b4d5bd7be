/*
 * Connects WinRT events on a native object to managed handlers, with one sealed event-source class
 * for each concrete delegate type, all built on the shared ABI.WinRT.Interop.EventSource base.
 * Each constructor passes the object reference, two unmanaged add/remove function pointers and an
 * index to the base unchanged. Each constructor also reads a static flag first, so the matching
 * GenericTypeInstantiations entry is initialized before any instance exists. Each class overrides
 * CreateMarshaler, which turns a handler into an ObjectReferenceValue through the ABI delegate
 * type's CreateMarshaler2, and CreateEventSourceState, which builds a nested EventState from the
 * object's ThisPtr and Index. That state's GetEventInvoke returns a forwarding delegate that looks
 * up the current TargetDelegate on every call.
 */
using System;

namespace WinRT
{
    /// <summary>
    /// Event source for TypedEventHandler&lt;PackageCatalog, PackageUninstallingEventArgs&gt;. The
    /// overrides below supply only the marshaling and state creation specific to this delegate
    /// type; the add and remove function pointers are simply passed to the generic base.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_ApplicationModel_PackageCatalog__global__Windows_ApplicationModel_PackageUninstallingEventArgs_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageUninstallingEventArgs>>
    {
         /// <summary>
         /// The static initializer calls EnsureInitialized on the matching
         /// GenericTypeInstantiations entry. Being a static field initializer, it runs at most once
         /// per type, and its side effect is what the constructor relies on.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_ApplicationModel_PackageCatalog__Windows_ApplicationModel_PackageUninstallingEventArgs.EnsureInitialized();

        /// <summary>
        /// The add pointer receives the native object, the marshaled handler and a pointer where an
        /// EventRegistrationToken is written. The remove pointer takes the native object and that
        /// token by value. Both return an int result.
        /// </summary>
        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_ApplicationModel_PackageCatalog__global__Windows_ApplicationModel_PackageUninstallingEventArgs_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // The class has no static constructor, so the runtime may postpone the field
            // initializer until a static field is accessed. Reading the field here guarantees
            // EnsureInitialized has completed before the first instance is built; the discard
            // keeps the read without using the value.
            _ = initialized;
        }

        /// <summary>
        /// Performs no conversion itself. The handler is handed straight to CreateMarshaler2 of the
        /// ABI TypedEventHandler with the same two type arguments, and its ObjectReferenceValue is
        /// returned as is.
        /// </summary>
        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageUninstallingEventArgs> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageUninstallingEventArgs>.CreateMarshaler2(handler);

        /// <summary>
        /// Creates new state from the native pointer ObjectReference.ThisPtr and the base's Index,
        /// so each state is tied to one native object and one index value.
        /// </summary>
        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageUninstallingEventArgs>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageUninstallingEventArgs>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            /// <summary>
            /// Returns a forwarding delegate rather than a handler directly. The lambda captures
            /// this state object, so a TargetDelegate assigned later is still reached through a
            /// delegate that was handed out earlier.
            /// </summary>
            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageUninstallingEventArgs> GetEventInvoke()
            {
                return (global::Windows.ApplicationModel.PackageCatalog sender, global::Windows.ApplicationModel.PackageUninstallingEventArgs args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageUninstallingEventArgs> handler = this.TargetDelegate;
                    // TargetDelegate is copied into a local first, so the null test and the call
                    // see the same delegate even if the property changes in between. For example,
                    // if no handler is set yet, handler is null and the raised event is dropped
                    // with no effect.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for TypedEventHandler&lt;PackageCatalog, PackageInstallingEventArgs&gt;. It has
    /// the same layout as the uninstalling source above; only the type arguments and the
    /// GenericTypeInstantiations entry differ.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_ApplicationModel_PackageCatalog__global__Windows_ApplicationModel_PackageInstallingEventArgs_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageInstallingEventArgs>>
    {
         /// <summary>
         /// Initializes the installing-args instantiation once per type. The constructor's read of
         /// this field is what forces that to happen no later than the first construction.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_ApplicationModel_PackageCatalog__Windows_ApplicationModel_PackageInstallingEventArgs.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_ApplicationModel_PackageCatalog__global__Windows_ApplicationModel_PackageInstallingEventArgs_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // Touching the static field here ensures its initializer has run before the base sees
            // this instance.
            _ = initialized;
        }

        /// <summary>
        /// The handler is forwarded unchanged to the matching ABI CreateMarshaler2, which does all
        /// of the marshaling.
        /// </summary>
        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageInstallingEventArgs> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageInstallingEventArgs>.CreateMarshaler2(handler);

        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageInstallingEventArgs>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        /// <summary>
        /// Nested state type that passes the native pointer and index to its base and supplies the
        /// forwarding invoke delegate for installing events.
        /// </summary>
        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageInstallingEventArgs>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageInstallingEventArgs> GetEventInvoke()
            {
                // The lambda's parameter types match the delegate's sender and args exactly, so it
                // converts to the TypedEventHandler return type without casts.
                return (global::Windows.ApplicationModel.PackageCatalog sender, global::Windows.ApplicationModel.PackageInstallingEventArgs args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.ApplicationModel.PackageCatalog, global::Windows.ApplicationModel.PackageInstallingEventArgs> handler = this.TargetDelegate;
                    // Reads the target once, then calls it only if it is not null. With no target,
                    // the sender and args are discarded.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for FileSavePickerUI events whose args are typed only as object, so subscribed
    /// handlers receive the payload untyped.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_Storage_Pickers_Provider_FileSavePickerUI__object_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, object>>
    {
         /// <summary>
         /// Initializes the FileSavePickerUI/object instantiation of TypedEventHandler once for
         /// this type.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_Storage_Pickers_Provider_FileSavePickerUI__object.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_Storage_Pickers_Provider_FileSavePickerUI__object_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // Reading the field forces the static initializer to finish before construction
            // continues.
            _ = initialized;
        }

        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, object> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, object>.CreateMarshaler2(handler);

        /// <summary>
        /// Pairs the native ThisPtr with Index in a new EventState; nothing else is captured from
        /// this source.
        /// </summary>
        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, object>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, object>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, object> GetEventInvoke()
            {
                // Because args is object, any value that arrives, including null, goes to the
                // handler without a cast or a check.
                return (global::Windows.Storage.Pickers.Provider.FileSavePickerUI sender, object args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, object> handler = this.TargetDelegate;
                    // The snapshot protects the call from a TargetDelegate that becomes null after
                    // the check; a null target means the event is ignored.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for GeofenceMonitor events that carry untyped object args.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_Devices_Geolocation_Geofencing_GeofenceMonitor__object_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor, object>>
    {
         /// <summary>
         /// Runs EnsureInitialized for the GeofenceMonitor/object handler instantiation once, when
         /// the static field is first initialized.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_Devices_Geolocation_Geofencing_GeofenceMonitor__object.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_Devices_Geolocation_Geofencing_GeofenceMonitor__object_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // The read guarantees that initialization has completed before any instance of this
            // source exists.
            _ = initialized;
        }

        /// <summary>
        /// Builds the ObjectReferenceValue for the handler entirely through the ABI
        /// TypedEventHandler's CreateMarshaler2.
        /// </summary>
        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor, object> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor, object>.CreateMarshaler2(handler);

        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor, object>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor, object>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor, object> GetEventInvoke()
            {
                // The lambda captures this EventState rather than the current handler, so each
                // invocation uses whatever TargetDelegate holds at that moment.
                return (global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor sender, object args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.Devices.Geolocation.Geofencing.GeofenceMonitor, object> handler = this.TargetDelegate;
                    // Skips the call when no target is set; otherwise it passes the monitor and
                    // the args object through unchanged.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Unlike the other sources, this one wraps MapChangedEventHandler&lt;string, string&gt;. Its
    /// marshaler comes from the ABI.Windows.Foundation.Collections namespace rather than from
    /// ABI.Windows.Foundation.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_Collections_MapChangedEventHandler_string__string_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.Collections.MapChangedEventHandler<string, string>>
    {
         /// <summary>
         /// Ensures the MapChangedEventHandler string/string instantiation is initialized once per
         /// type.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_Collections_MapChangedEventHandler_2_String__String.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_Collections_MapChangedEventHandler_string__string_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // Forces the static initializer to run before the base constructor's work is relied
            // on.
            _ = initialized;
        }

        /// <summary>
        /// The same pass-through pattern applies: the map-changed handler goes straight to
        /// CreateMarshaler2 of its ABI counterpart.
        /// </summary>
        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.Collections.MapChangedEventHandler<string, string> handler)
            => ABI.Windows.Foundation.Collections.MapChangedEventHandler<string, string>.CreateMarshaler2(handler);

        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.Collections.MapChangedEventHandler<string, string>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.Collections.MapChangedEventHandler<string, string>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            protected override global::Windows.Foundation.Collections.MapChangedEventHandler<string, string> GetEventInvoke()
            {
                // The sender is typed as the observable map and the change args carry only the key
                // type, string. The @ prefix lets the C# keyword event serve as the parameter
                // name.
                return (global::Windows.Foundation.Collections.IObservableMap<string, string> sender, global::Windows.Foundation.Collections.IMapChangedEventArgs<string> @event) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.Collections.MapChangedEventHandler<string, string> handler = this.TargetDelegate;
                    // The target is read once, then the same sender and change args are passed on
                    // only if a handler is present.
                    if (handler is not null) handler(sender, @event);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for ToastNotification events with ToastDismissedEventArgs.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_UI_Notifications_ToastNotification__global__Windows_UI_Notifications_ToastDismissedEventArgs_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastDismissedEventArgs>>
    {
         /// <summary>
         /// Calls EnsureInitialized for the ToastNotification/ToastDismissedEventArgs handler type
         /// once, during static field initialization.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_UI_Notifications_ToastNotification__Windows_UI_Notifications_ToastDismissedEventArgs.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_UI_Notifications_ToastNotification__global__Windows_UI_Notifications_ToastDismissedEventArgs_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // Reading the flag ensures that initialization is done before the first
            // dismissed-event source is constructed.
            _ = initialized;
        }

        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastDismissedEventArgs> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastDismissedEventArgs>.CreateMarshaler2(handler);

        /// <summary>
        /// Each call yields a new EventState bound to this source's native pointer and Index.
        /// </summary>
        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastDismissedEventArgs>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastDismissedEventArgs>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            /// <summary>
            /// Supplies the forwarding delegate; the dismissed args object is passed along
            /// unchanged, without inspection.
            /// </summary>
            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastDismissedEventArgs> GetEventInvoke()
            {
                return (global::Windows.UI.Notifications.ToastNotification sender, global::Windows.UI.Notifications.ToastDismissedEventArgs args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastDismissedEventArgs> handler = this.TargetDelegate;
                    // A null TargetDelegate at the moment the event fires means nothing is called.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for FileSavePickerUI events carrying TargetFileRequestedEventArgs, the typed
    /// counterpart of the object-args FileSavePickerUI source above.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_Storage_Pickers_Provider_FileSavePickerUI__global__Windows_Storage_Pickers_Provider_TargetFileRequestedEventArgs_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs>>
    {
         /// <summary>
         /// Performs the one-time EnsureInitialized for this
         /// FileSavePickerUI/TargetFileRequestedEventArgs instantiation.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_Storage_Pickers_Provider_FileSavePickerUI__Windows_Storage_Pickers_Provider_TargetFileRequestedEventArgs.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_Storage_Pickers_Provider_FileSavePickerUI__global__Windows_Storage_Pickers_Provider_TargetFileRequestedEventArgs_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // The static read makes the constructor wait for that initializer to complete.
            _ = initialized;
        }

        /// <summary>
        /// Marshaling for this handler type is entirely the job of CreateMarshaler2 on the ABI
        /// TypedEventHandler.
        /// </summary>
        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs>.CreateMarshaler2(handler);

        /// <summary>
        /// State is keyed by ThisPtr and Index, taken from this source at the time of the call.
        /// </summary>
        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs> GetEventInvoke()
            {
                // The typed args reach the target exactly as received, since the lambda does no
                // conversion.
                return (global::Windows.Storage.Pickers.Provider.FileSavePickerUI sender, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.Storage.Pickers.Provider.FileSavePickerUI, global::Windows.Storage.Pickers.Provider.TargetFileRequestedEventArgs> handler = this.TargetDelegate;
                    // Copying first means a target removed mid-call cannot cause a call through
                    // null.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for UserWatcher events with UserChangedEventArgs.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_System_UserWatcher__global__Windows_System_UserChangedEventArgs_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, global::Windows.System.UserChangedEventArgs>>
    {
         /// <summary>
         /// Triggers the one-time EnsureInitialized for the UserWatcher/UserChangedEventArgs
         /// handler type.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_System_UserWatcher__Windows_System_UserChangedEventArgs.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_System_UserWatcher__global__Windows_System_UserChangedEventArgs_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // The field is read only so that its static initializer has run before construction
            // proceeds.
            _ = initialized;
        }

        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, global::Windows.System.UserChangedEventArgs> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, global::Windows.System.UserChangedEventArgs>.CreateMarshaler2(handler);

        /// <summary>
        /// Returns state built from the native pointer and the base Index, as every source here
        /// does.
        /// </summary>
        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, global::Windows.System.UserChangedEventArgs>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, global::Windows.System.UserChangedEventArgs>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, global::Windows.System.UserChangedEventArgs> GetEventInvoke()
            {
                // The lambda forwards the watcher and the change args to the current target and
                // returns nothing.
                return (global::Windows.System.UserWatcher sender, global::Windows.System.UserChangedEventArgs args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, global::Windows.System.UserChangedEventArgs> handler = this.TargetDelegate;
                    // A null target silently drops the notification; otherwise the handler runs on
                    // the thread that invoked this delegate.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for ToastNotification events with ToastFailedEventArgs.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_UI_Notifications_ToastNotification__global__Windows_UI_Notifications_ToastFailedEventArgs_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastFailedEventArgs>>
    {
         /// <summary>
         /// One-time EnsureInitialized for the ToastNotification/ToastFailedEventArgs
         /// instantiation.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_UI_Notifications_ToastNotification__Windows_UI_Notifications_ToastFailedEventArgs.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_UI_Notifications_ToastNotification__global__Windows_UI_Notifications_ToastFailedEventArgs_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // This read guarantees the failure-args instantiation is initialized before any
            // instance is used.
            _ = initialized;
        }

        /// <summary>
        /// The handler goes straight to CreateMarshaler2 for the ToastFailedEventArgs handler type.
        /// </summary>
        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastFailedEventArgs> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastFailedEventArgs>.CreateMarshaler2(handler);

        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastFailedEventArgs>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastFailedEventArgs>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            /// <summary>
            /// The returned delegate stays valid across target changes because it reads
            /// TargetDelegate on every invocation.
            /// </summary>
            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastFailedEventArgs> GetEventInvoke()
            {
                return (global::Windows.UI.Notifications.ToastNotification sender, global::Windows.UI.Notifications.ToastFailedEventArgs args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, global::Windows.UI.Notifications.ToastFailedEventArgs> handler = this.TargetDelegate;
                    // Calls the target only when one is set, passing the toast and its failure
                    // args through.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for UserWatcher events whose args are typed as object.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_System_UserWatcher__object_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, object>>
    {
         /// <summary>
         /// Initializes the UserWatcher/object handler instantiation once per type.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_System_UserWatcher__object.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_System_UserWatcher__object_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // Forces that static initialization to complete by the time the first instance is
            // created.
            _ = initialized;
        }

        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, object> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, object>.CreateMarshaler2(handler);

        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, object>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, object>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, object> GetEventInvoke()
            {
                // Any args value, null included, is handed to the target without a cast because
                // the parameter is object.
                return (global::Windows.System.UserWatcher sender, object args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.System.UserWatcher, object> handler = this.TargetDelegate;
                    // A missing target means the event is dropped; the local copy keeps the check
                    // and the call consistent.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}

namespace WinRT
{
    /// <summary>
    /// Event source for ToastNotification events with untyped object args.
    /// </summary>
    internal sealed class _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_UI_Notifications_ToastNotification__object_ : ABI.WinRT.Interop.EventSource<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, object>>
    {
         /// <summary>
         /// Runs EnsureInitialized for the ToastNotification/object handler type once, when the
         /// static field is initialized.
         /// </summary>
         private static readonly bool initialized = WinRT.GenericTypeInstantiations.Windows_Foundation_TypedEventHandler_2_Windows_UI_Notifications_ToastNotification__object.EnsureInitialized();

        internal unsafe _EventSource_global__Windows_Foundation_TypedEventHandler_global__Windows_UI_Notifications_ToastNotification__object_(
                IObjectReference obj,
                delegate* unmanaged[Stdcall]<IntPtr, IntPtr, EventRegistrationToken*, int> addHandler,
                delegate* unmanaged[Stdcall]<IntPtr, EventRegistrationToken, int> removeHandler, int index) : base(obj, addHandler, removeHandler, index)
        {
            // Reading the flag orders static initialization before this instance's construction
            // completes.
            _ = initialized;
        }

        /// <summary>
        /// Conversion of the object-args toast handler is done entirely by the ABI
        /// CreateMarshaler2.
        /// </summary>
        protected override ObjectReferenceValue CreateMarshaler(global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, object> handler)
            => ABI.Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, object>.CreateMarshaler2(handler);

        /// <summary>
        /// Builds the per-event state from ThisPtr and Index for the toast object-args event.
        /// </summary>
        protected override ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, object>> CreateEventSourceState() =>
            new EventState(ObjectReference.ThisPtr, Index);

        [global::WinRT.WinRTExposedType]
        sealed class EventState : ABI.WinRT.Interop.EventSourceState<global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, object>>
        {
            public EventState(IntPtr obj, int index) : base(obj, index)
            {
            }

            /// <summary>
            /// The forwarding delegate is created once per call, and each one resolves
            /// TargetDelegate afresh whenever it is invoked.
            /// </summary>
            protected override global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, object> GetEventInvoke()
            {
                return (global::Windows.UI.Notifications.ToastNotification sender, object args) =>
                {
                    // Just-In-Time resolution TargetDelegate may change between delegate creation and delegate invocation.
                    global::Windows.Foundation.TypedEventHandler<global::Windows.UI.Notifications.ToastNotification, object> handler = this.TargetDelegate;
                    // If no target is set, the toast and args are discarded; otherwise both are
                    // forwarded as received.
                    if (handler is not null) handler(sender, args);
                };
            }
        }
    }
}
