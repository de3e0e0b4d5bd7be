/*
 * Drives one update's install through the local service and judges its outcome.
 * StartInstallingUpdate posts the request. Session then polls CheckInstallProgress and, once it
 * reports completion, rescans and hands the results to GetUpdateResult. That method decides
 * success by whether the devices or software carrying the update id now report up to date. Every
 * exception is caught and turned into Result.Error.
 */
using System;
using System.Linq;
using DSABridge.Managed.Models;
using DSAClientCore.Models;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Rules.Enums;
using Result = DSABridge.Managed.Models.Result;

namespace DSABridge.Managed
{
    public class Install
    {
        /// <summary>
        /// The reply body is ignored; a non-success HTTP status and a null RequestBuilder, when no
        /// port was found, both end in the catch.
        /// </summary>
        public Result StartInstallingUpdate(RestClient restClient, uint updateId, InstallMode installMode)
        {
            try
            {
                Uri uri = restClient.RequestBuilder.GetInstallRequest(updateId, installMode, out string requestBody);
                restClient.PostResponseFromService(uri, requestBody);

                return Result.Success;
            }
            catch
            {
                return Result.Error;
            }
        }

        public Result CheckInstallProgress(RestClient restClient, uint updateId, out bool isComplete)
        {
            isComplete = false;

            try
            {
                // Any exception from here on ends polling through the catch with isComplete true
                // and Error.
                Uri uri = restClient.RequestBuilder.GetInstallProgressRequest();
                string responseBody = restClient.GetResponseFromService(uri);
                AllInstallsStatus allInstallsStatus = AllInstallsStatus.FromJson(responseBody);
                InstallStatus installStatus = allInstallsStatus.Installs.FirstOrDefault(o => o.Id == updateId);

                // Unstarted and Installing keep isComplete false; Success and PendingResult finish
                // with Success; the two reboot statuses and SystemCanceled finish with
                // RebootRequired; anything else, such as Failed, Canceled or Processing, finishes
                // with Error.
                switch (installStatus.Status)
                {
                    case InstallationStatus.Unstarted:
                    case InstallationStatus.Installing:
                        return Result.Success;
                    case InstallationStatus.Success:
                    case InstallationStatus.PendingResult:
                        isComplete = true;
                        return Result.Success;
                    case InstallationStatus.AwaitingReboot:
                    case InstallationStatus.ImmediateReboot:
                    case InstallationStatus.SystemCanceled:
                        isComplete = true;
                        return Result.RebootRequired;
                    default:
                        isComplete = true;
                        return Result.Error;
                }
            }
            catch
            {
                isComplete = true;
                return Result.Error;
            }
        }

        public Result GetUpdateResult(ScanResults scanResults, uint updateId)
        {
             Result result;

             // Graphics
             if ((scanResults != null) && (scanResults.DevicesAndDrivers != null) && (scanResults.DevicesAndDrivers.Categories.ContainsKey(ComponentCategory.Graphics.ToString())))
             {
                 // NotImplemented means no graphics device with the id has been seen yet; if none
                 // turns up, the software list below decides instead.
                 result = Result.NotImplemented;
                 Category category = scanResults.DevicesAndDrivers.Categories[ComponentCategory.Graphics.ToString()];
                 foreach (DeviceDetails deviceDetails in category.Devices.Where(d => d.UpdateIds.Any(id => id == updateId)))
                 {
                     // Example: with two matching devices where the second is not up to date, the
                     // method returns Error at the second; if both are up to date it ends with
                     // Success.
                     result = deviceDetails.UpToDate ? Result.Success : Result.Error;
                     if (result == Result.Error)
                     {
                         return Result.Error;
                     }
                 }

                 if (result != Result.NotImplemented)
                 {
                     return Result.Success;
                 }
             }

             // Software
             if ((scanResults == null) || (scanResults.IntelSoftware == null))
             {
                 return Result.Error;
             }

             // Only the first software entry carrying the id counts; if none carries it, the
             // result is Error.
             IntelSoftware updatedSoftware = scanResults.IntelSoftware.FirstOrDefault(s => s.UpdateIds.Any(id => id == updateId));
             if (updatedSoftware == null)
             {
                 return Result.Error;
             }

             return updatedSoftware.UpToDate ? Result.Success : Result.Error;
         }
    }
}
