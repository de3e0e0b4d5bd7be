using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Intel.DSA.CommonCore.Enums;

namespace Intel.DSA.CommonCore.Models.Telemetry {
    /// <summary>
    /// Contains the information for InstallationTelemetry that can ONLY be filled in when the 
    /// DSA that is performing the follow ups for the installation runs.  This information
    /// is to be passed from the DSA that was invoked during installation to the DSA that is providing follow up 
    /// functionality in the way of command line parameters.  To pass this information the System.Object ObjectToPersist
    /// is used in the PersistAndInitializeTelemetryController call with a populated InitializedInstallationTelemetryResult instance.
    /// </summary>
    public class InitializedInstallationTelemetryResult {
        #region Public Members

        /// <summary>
        /// Gets or sets the Installation ID.
        /// </summary>
        public string InstallationId { get; set; }

        /// <summary>
        /// Gets or sets the Source Environment.
        /// </summary>
        public SourceEnvironment SourceEnvironment { get; set; }

        /// <summary>
        /// Gets or sets the Installation Telemetry Details - has a few enums and a list
        /// of integer values that are populated and need to be passed on to the DSA that is doing the follow ups.
        /// </summary>
        public InstallationTelemetryDetails InstallationTelemetryDetails { get; set; }
        #endregion
    }

    /// <summary>
    /// Contains the information for InstallationTelemetry that can ONLY be filled in when the 
    /// DSA performing follow ups runs.  This information is to be passed from the DSA that was Initially invoked
    /// to the DSA that is providing follow up functionality in the way of command line parameters.  This
    /// is simple conversion class to display the data nicely for passing along as a string and to populate
    /// this class when received back converting the command line string into member data.
    /// </summary>
    [DataContract]
    public class InstallationTelemetryDetails {
        #region Public Members

        /// <summary>
        /// Gets or sets the Source Environment.
        /// </summary>
        [DataMember]
        public SourceEnvironment? SourceEnvironment { get; set; }

        /// <summary>
        /// Gets or sets the Invoked Program Name that was in last DSA.
        /// </summary>
        [DataMember]
        public TelemetryInvokedProgramName? InvokedProgramName { get; set; }

        /// <summary>
        /// Gets or sets the Request Initiator.
        /// </summary>
        [DataMember]
        public TelemetryRequestInitiator? RequestInitiator { get; set; }

        /// <summary>
        /// Gets or sets the integer list of Calling ProcessID's.
        /// </summary>
        [DataMember]
        public List<int> CallingProcessIdFilters { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a string that represents the command line args and values that will be passed to the invoked program.
        /// </summary>
        public string CommandLineArgs {
            // The string is rebuilt on every read, so later edits to the properties show up in the
            // next read.
            get {
                System.Text.StringBuilder commandLineArgs = new System.Text.StringBuilder();

                if (SourceEnvironment.HasValue) {
                    // The nullable value is formatted directly; it gives the same text as .Value
                    // when HasValue is true.
                    commandLineArgs.Append($"{TelemetryCommandLineArg.DsaSourceEnvironment}={SourceEnvironment} ");
                }

                if (InvokedProgramName.HasValue) {
                    commandLineArgs.Append($"{TelemetryCommandLineArg.DsaInvokedProgramName}={InvokedProgramName.Value} ");
                }

                if (RequestInitiator.HasValue) {
                    commandLineArgs.Append($"{TelemetryCommandLineArg.DsaRequestInitiator}={RequestInitiator.Value} ");
                }

                // This throws if CallingProcessIdFilters was set to null after construction.
                foreach (var filter in CallingProcessIdFilters) {
                    // The leading space separates each entry. Several IDs give repeated
                    // "callingProcessId=" arguments, for example " callingProcessId=12
                    // callingProcessId=34".
                    commandLineArgs.Append($" callingProcessId={filter}");
                }

                // The final trim removes the trailing space left after the last "name=value " pair
                // and the leading space from the first process ID entry.
                return commandLineArgs.ToString().Trim(' ');
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Both constructors create the list so that CommandLineArgs can enumerate it without a
        /// null check.
        /// </summary>
        public InstallationTelemetryDetails() {
            this.CallingProcessIdFilters = new List<int>();
        }

        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <param name="sourceEnvironment"><see cref="SourceEnvironment" />.</param>
        /// <param name="invokedProgramName"><see cref="TelemetryInvokedProgramName" />.</param>
        /// <param name="requestInitiator"><see cref="TelemetryRequestInitiator" />.</param>
        public InstallationTelemetryDetails(SourceEnvironment? sourceEnvironment, TelemetryInvokedProgramName? invokedProgramName = default, TelemetryRequestInitiator? requestInitiator = default) {
            this.CallingProcessIdFilters = new List<int>();
            this.SourceEnvironment = sourceEnvironment;
            this.InvokedProgramName = invokedProgramName;
            this.RequestInitiator = requestInitiator;
        }
        #endregion
    }
}
