/*
 * Service contract that passes a folder-dialog outcome with its chosen path, and a system culture
 * name for the default language, to Dsa.
 */
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Interfaces;
using System.ServiceModel;

namespace DSACommunicationService
{
    [ServiceContract]
    public interface ISettings
    {
        [OperationContract]
        void OpenFolderDialogResult(SelectFolderResult selectFolderResult, string selectedFolder);

        [OperationContract]
        void SetSystemDefaultLanguage(string currentCultureName);
    }
}
