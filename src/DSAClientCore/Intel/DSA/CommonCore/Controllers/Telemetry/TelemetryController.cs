using System.Runtime.CompilerServices;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Interfaces;
using Microsoft.Win32;

namespace Intel.DSA.CommonCore.Controllers.Telemetry
{
    /// <summary>
    /// Records exceptions and snapshots as telemetry events through <see cref="DcaTelemetry"/>,
    /// and traces each event to the main log.
    /// </summary>
    public partial class TelemetryController : ITelemetry
    {
        /// <summary>
        /// The collector's key; its Consent value is 1 when the user opted in (written by the
        /// client settings' IcipOptIn).
        /// </summary>
        private const string CONSENT_KEY = @"SOFTWARE\Intel\SUR\ICIP";
        private const string CONSENT_VALUE_NAME = "Consent";

        private readonly DcaTelemetry _dcaTelemetry;
        private readonly string _version;
        private string _osId;

        /// <summary>
        /// Creates a controller whose events go to <paramref name="dcaTelemetry"/> and carry the
        /// program's <paramref name="version"/>.
        /// </summary>
        public TelemetryController(DcaTelemetry dcaTelemetry, string version)
        {
            _dcaTelemetry = dcaTelemetry;
            _version = version;
        }

        /// <summary>
        /// Records an exception as an event: its type names the event, with its message, where it
        /// was raised (<paramref name="type"/> and <paramref name="memberName"/>, which callers may
        /// set to a location of their own), the version, the OS id and whether the request came
        /// from the integration bridge.
        /// </summary>
        public void RecordException(Exception exception, Type type, bool fromIntegrationBridge = false, [CallerMemberName] string memberName = "")
        {
            string message = $"{exception.GetType().Name}: {exception.Message} | Location: {type?.FullName}.{memberName} | Version: {_version} | OS: {_osId} | FromIntegrationBridge: {fromIntegrationBridge}";
            Global.Logging?.TraceInformation($"Telemetry event {TelemetryEventIds.Exception}: {message}", GetType());
            _dcaTelemetry.WriteEvent(message, TelemetryEventIds.Exception);
        }

        /// <summary>
        /// The method that threw <paramref name="exception"/> and its type, from its target site;
        /// for an async method, the method and type the compiler's state machine stands for. An
        /// exception that was never thrown gives <paramref name="type"/> and
        /// <paramref name="defaultMethodName"/>.
        /// </summary>
        public void GetExceptionLocation(Exception exception, Type type, out string methodName, out Type typeOfExceptionSource, string defaultMethodName)
        {
            var site = exception?.TargetSite;
            methodName = site?.Name ?? defaultMethodName;
            typeOfExceptionSource = site?.DeclaringType ?? type;

            // An async method's state machine is named <Method>d__N and nested in the method's type.
            if (typeOfExceptionSource?.DeclaringType != null && typeof(IAsyncStateMachine).IsAssignableFrom(typeOfExceptionSource))
            {
                methodName = typeOfExceptionSource.Name.Substring(1, typeOfExceptionSource.Name.IndexOf('>') - 1);
                typeOfExceptionSource = typeOfExceptionSource.DeclaringType;
            }
        }

        /// <summary>
        /// True when the collector's Consent value is 1.
        /// </summary>
        public bool GetOptIn()
        {
            using (RegistryKey key = Global.Registry.GetRegistryKey(RegistryHive.LocalMachine, CONSENT_KEY))
            {
                return key != null && Global.Registry.GetIntValue(key, CONSENT_VALUE_NAME) == 1;
            }
        }

        /// <inheritdoc />
        public void SetOsId(string osId)
        {
            _osId = osId;
        }
    }
}
