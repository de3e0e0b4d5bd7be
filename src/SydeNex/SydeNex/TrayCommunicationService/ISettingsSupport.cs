using System.ServiceModel;

namespace SydeNex.TrayCommunicationService;

/// <summary>
/// What the settings need of the user's session (the service helper's "openfolderdialog",
/// "updatetraylanguage" and "restarttraylogging").
/// </summary>
[ServiceContract]
public interface ISettingsSupport
{
    /// <summary>
    /// Shows the folder picker; the outcome goes to the service's Dsa.OpenFolderDialogResult.
    /// </summary>
    [OperationContract]
    void OpenFolderDialog();

    /// <summary>
    /// Applies the stored language to the tray and returns its UserLanguage.
    /// </summary>
    [OperationContract]
    int UpdateLanguage();

    /// <summary>
    /// Reopens the tray's log.
    /// </summary>
    [OperationContract]
    void RestartLogging();
}
