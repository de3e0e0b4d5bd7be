/*
 * Adapts the object returned by PersistentSession.GetInstance() and fresh Download, Install and
 * SelfUpdate objects to the service contract operations. A scan parses language and country and
 * sets the thread culture. It then blocks on the session's results and flattens the categories
 * into a device list through PopulateDevices. Scan failures go back inside the reply instead of
 * being thrown. Download and install calls cast the ids to int and block on the task; on failure
 * they record telemetry and rethrow. The progress calls read a dictionary from the same session
 * object and turn each entry into a status model, and every operation blocks synchronously on its
 * task.
 */
using System.ServiceModel;
using System;
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
using static Intel.DSA.CommonCore.Global;
using Intel.DSA.CommonCore.Models.Telemetry;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.Common.Rules.Enums;
using DSAClientCore.Models;
using DSAExternalService.ClientModels;
using DSAClientCore.Controllers.Session;
using AvailableUpdate = DSAExternalService.ClientModels.AvailableUpdate;
using Device = DSAExternalService.ClientModels.Device;
using Intel.DSA.CommonCore.Rules.Enums;

namespace DSAExternalService
{
    /// <summary>
    /// The class has no fields, so calls share state only through the session object and the
    /// REST-layer objects they create.
    /// </summary>
    public class External : LoggingBaseClass, IExternal
    {
        /// <summary>
        /// This API would populate device array 
        /// </summary>
        private List<Device> PopulateDevices(ScanResults results)
        {
            // Builds one Device for each category device that has at least one update id, in the
            // enumeration order of the categories and their devices.
            var devices = new List<Device>();

            foreach (var kvp in results.DevicesAndDrivers.Categories)
            {
                var category = kvp.Value;

                foreach (var categoryDevice in category.Devices)
                {
                    // An empty UpdateIds list leaves the device out entirely; indexing [0] below
                    // needs at least one entry.
                    if (categoryDevice.UpdateIds.Count == 0)
                    {
                        continue;
                    }
                    // Only the first update id is used. Example: UpdateIds [42, 57] looks up the
                    // available update whose Id is 42 and ignores 57. FirstOrDefault gives null
                    // when nothing matches, which selects the else branch below.
                    var availableUpdate = results.AvailableUpdates.FirstOrDefault(u => u.Id == categoryDevice.UpdateIds[0]);
                    
                    // Both current-version fields get the same source string, and Device.Id and
                    // UpdatedDriver.Id both carry the first update id.
                    var device = new Device
                    {
                        CurrentDriverVersion = categoryDevice.CurrentDriverVersion,
                        UnmodifiedCurrentDriverVersion = categoryDevice.CurrentDriverVersion,
                        Category = category.Name,
                        Id = (uint)categoryDevice.UpdateIds[0],
                        Name = categoryDevice.Name,
                        UpdatedDriver = new ClientModels.AvailableUpdate
                        {
                            Id = (uint)categoryDevice.UpdateIds[0],
                        }
                    };
                    // On a match the update data is copied over; Version is also copied into
                    // UnmodifiedVersion, and LearnMoreRecordId ends up equal to the matched id.
                    if (availableUpdate != null)
                    {
                        device.UpdatedDriver.Name = availableUpdate.Name;
                        device.UpdatedDriver.Description = availableUpdate.Description;
                        device.UpdatedDriver.ExtendedDescription = availableUpdate.LongDescription;
                        device.UpdatedDriver.Version = availableUpdate.Version;
                        device.UpdatedDriver.FileSize = availableUpdate.FileSize;
                        device.UpdatedDriver.IsUpdate = true;
                        // Example: not blocked with message type DisableUpdate gives UpdateAllowed
                        // false, Is4Id true and RequirePreInstallOptIn true. Not blocked with type
                        // None gives UpdateAllowed true and both of those flags false.
                        device.UpdatedDriver.UpdateAllowed = (!availableUpdate.IsBlockedByDependency && availableUpdate.ShowMessagePreExpand != Intel.DSA.CommonCore.Rules.Enums.PreExpandMessageType.DisableUpdate);
                        device.UpdatedDriver.ReleaseDate = availableUpdate.ReleaseDate;
                        device.UpdatedDriver.Is4Id = availableUpdate.ShowMessagePreExpand == Intel.DSA.CommonCore.Rules.Enums.PreExpandMessageType.DisableUpdate;
                        device.UpdatedDriver.IsBlockedByDependency = availableUpdate.IsBlockedByDependency;
                        device.UpdatedDriver.PreviouslyDownloaded = availableUpdate.PreviouslyDownloaded;
                        device.UpdatedDriver.LearnMoreRecordId = (uint)availableUpdate.Id;
                        device.UpdatedDriver.DownloadUrl = availableUpdate.DownloadUrl;
                        device.UpdatedDriver.DcRecordUrl = availableUpdate.DcRecordUrl;
                        device.UpdatedDriver.UnmodifiedVersion = availableUpdate.Version;
                        // Any pre-expand message type but None, not just DisableUpdate, makes the
                        // client show PreInstallMessage.
                        device.UpdatedDriver.ShowMessagePreInstall = availableUpdate.ShowMessagePreExpand != Intel.DSA.CommonCore.Rules.Enums.PreExpandMessageType.None;
                        device.UpdatedDriver.PreInstallMessage = availableUpdate.PreExpandMessageContent;
                        device.UpdatedDriver.RequirePreInstallOptIn = availableUpdate.ShowMessagePreExpand == Intel.DSA.CommonCore.Rules.Enums.PreExpandMessageType.DisableUpdate;
                    }
                    else
                    {
                        // With no matching update, the entry is marked as not an update and Is4Id
                        // is set. Name, version, size and URLs stay null or zero, and
                        // UpdateAllowed stays false.
                        device.UpdatedDriver.IsUpdate = false;
                        device.UpdatedDriver.Is4Id = true;
                    }

                    devices.Add(device);
                }
            }
            return devices;
        }

        /// <summary>
        /// This API calls GetProductsAndDownloads in the background to get the scan results, and then puts the results in a format expected by the caller
        /// </summary>
        public DetectionResult GetDownloads(string language, string country)
        {
            // Delegates unchanged, so both contract operations return the same reply for the same
            // arguments.
            return GetProductsAndDownloads(language, country);
        }

        public DetectionResult GetProductsAndDownloads(string language, string country)
        {
            try
            {
                // The thread culture is set from the parsed language before the session is queried
                // with that same language.
                UserLanguage userLanguage = Localization.GetUserLanguageFromUriPath(language, country);
                Localization.SetThreadCulture(userLanguage);
                // Result blocks until the session task completes. A faulted task raises
                // AggregateException, so its inner error reaches the general catch rather than the
                // HttpRequestException one.
                var results = PersistentSession.GetInstance().GetResults(userLanguage).Result;

                // A null result becomes a failed reply with telemetry recorded, not an exception.
                if (results == null)
                {
                    Telemetry.RecordException(new GetProductsAndDownloadsResultsNullException(), GetType());
                    return new DetectionResult
                    {
                        Success = false,
                        Exception = new ExceptionDetail(new Exception("GetProductsAndDownloads results null"))
                    };
                }

                // Every successful reply carries SessionId 1 and a null Inventory.
                var response = new DetectionResult()
                {
                    SessionId = 1,
                    Inventory = null
                };


                response.Devices = PopulateDevices(results);
                Logging.TraceInformation("Sending the following data to WCF client:", GetType());

                // Writes two trace lines per device, one for the installed driver and one for the
                // offered update; unmatched entries show empty values.
                foreach (var device in response.Devices)
                {
                    Logging.TraceInformation($"Record {device.UpdatedDriver.Id} device data: Device Name {device.Name}, Category: {device.Category}, Unmodified Current Driver Version: {device.UnmodifiedCurrentDriverVersion}, Current Driver Version: {device.CurrentDriverVersion}", GetType());
                    Logging.TraceInformation($"Record {device.UpdatedDriver.Id} update data: Version {device.UpdatedDriver.Version}, UnmodifiedVersion {device.UpdatedDriver.UnmodifiedVersion}, Release Date: {device.UpdatedDriver.ReleaseDate}, File Size: {device.UpdatedDriver.FileSize}, File Url: {device.UpdatedDriver.DownloadUrl} IsUpdate: {device.UpdatedDriver.IsUpdate}, UpdateAllowed: {device.UpdatedDriver.UpdateAllowed}, Description: {device.UpdatedDriver.Description}", GetType());
                }

                // Success is set only after the list is built and logged, so an exception in
                // either step yields a failure reply instead.
                response.Success = true;
                return response;
            }
            catch (HttpRequestException ex)
            {
                // An HttpRequestException thrown directly becomes a failure reply without
                // telemetry. Other exceptions are recorded first, and both go back inside the
                // reply.
                return new DetectionResult
                {
                    Success = false,
                    Exception = new ExceptionDetail(ex)
                };
            }
            catch (Exception ex)
            {
                Telemetry.RecordException(ex, GetType());
                return new DetectionResult
                {
                    Success = false,
                    Exception = new ExceptionDetail(ex)
                };
            }
        }

        /// <summary>
        /// This API starts downloading the files immediately for the selected records
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="recordIds"></param>
        public void StartDownload(ulong sessionId, List<uint> recordIds)
        {
            try
            {
                // A new Download object is made on each call, and each id is cast from uint to
                // int; an empty recordIds list passes an empty list.
                var download = new DSARestService.Download();
                var idsList = new List<int>();

                foreach (var id in recordIds)
                {
                    idsList.Add((int)id);
                }
                // Wait blocks until Start finishes. A faulted task raises AggregateException, so
                // that case lands in the general catch, not the ArgumentException one.
                download.Start(idsList).Wait();
            }
            catch (ArgumentException ex)
            {
                // Only an argument error named recordIds records the specific telemetry type.
                // Every ArgumentException is rethrown with its original stack.
                if (ex.ParamName == "recordIds")
                {
                    Telemetry.RecordException(new InvalidDownloadRecordIdException(), GetType());
                }

                throw;
            }
            catch (Exception ex)
            {
                Telemetry.RecordException(ex, GetType());
                throw;
            }
        }

        /// <summary>
        /// allows the client to get the download progress of their files that it is downloading
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public List<DSARestService.ClientModels.DownloadStatus> DownloadProgress(ulong sessionId)
        {
            try
            {
                var results = new List<DSARestService.ClientModels.DownloadStatus>();
                // A null progress dictionary from the session yields an empty list rather than an
                // error.
                var progress = PersistentSession.GetInstance().GetDownloadProgressExternalApi().Result;

                if (progress is not null)
                {
                    // Each key becomes one entry holding its size, bytes downloaded and the status
                    // enum cast to its integer value.
                    foreach (var id in progress.Keys)
                    {
                        var result = new DSARestService.ClientModels.DownloadStatus { Id = (uint)id };
                        var status = progress[id];

                        result.Size = status.Size;
                        result.BytesDownloaded = status.BytesDownloaded;
                        result.Status = (int)status.Status;

                        results.Add(result);
                    }
                }

                return results;
            }
            catch(Exception ex)
            {
                // Only an exception of exactly type ArgumentException, not a subclass, is wrapped
                // in a plain Exception and rethrown without telemetry. Everything else is recorded
                // and rethrown unchanged.
                if (ex.GetType() == typeof(ArgumentException))
                {
                    throw new Exception(ex.Message, ex);
                }

                Telemetry.RecordException(ex, GetType());
                throw;
            }
        }

        /// <summary>
        /// allows the client to cancel a download, or remove it from the queue
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="recordId"></param>
        public void CancelDownload(ulong sessionId, uint? recordId)
        {
            try
            {
                var download = new DSARestService.Download();
                // A null recordId is forwarded as null, otherwise it is cast to int. Wait blocks
                // until Cancel completes.
                download.Cancel(recordId == null ? null : (int)recordId).Wait();
                
            }
            catch (ArgumentException ex)
            {
                if (ex.ParamName == "recordId")
                {
                    Telemetry.RecordException(new InvalidDownloadRecordIdException(), GetType());
                }

                throw;
            }
            catch (Exception ex)
            {
                Telemetry.RecordException(ex, GetType());
                throw;
            }
        }
        /// <summary>
        /// This API starts installing the driver immediately for the selected records
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="updateIds"></param>
        public void StartInstall(ulong sessionId, List<uint> updateIds)
        {
            try
            {
                // Mirrors StartDownload, but installs always start in
                // InstallMode.AutoWithPreDownload.
                var install = new DSARestService.Install();
                var idsList = new List<int>();

                foreach (var id in updateIds)
                {
                    idsList.Add((int)id);
                }
                install.Start(idsList, InstallMode.AutoWithPreDownload).Wait();
            }
            catch (ArgumentException ex)
            {
                // Records the same record-id telemetry exception type as the download methods,
                // keyed on the name updateIds.
                if (ex.ParamName == "updateIds")
                {
                    Telemetry.RecordException(new InvalidDownloadRecordIdException(), GetType());
                }

                throw;
            }
            catch (Exception ex)
            {
                Telemetry.RecordException(ex, GetType());
                throw;
            }
        }

        /// <summary>
        /// allows the client to get the install progress of their files that it is installing
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public List<DSARestService.ClientModels.InstallStatus> InstallProgress(ulong sessionId)
        {
            try
            {
                var results = new List<DSARestService.ClientModels.InstallStatus>();
                // Same pattern as DownloadProgress, but each entry carries only its id and integer
                // status.
                var progress = PersistentSession.GetInstance().GetInstallProgressExternalApi().Result;

                if (progress is not null)
                {
                    foreach (var id in progress.Keys)
                    {
                        var result = new DSARestService.ClientModels.InstallStatus { Id = (uint)id };
                        var status = progress[id];

                        result.Status = (int)status.Status;

                        results.Add(result);
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                // Same exact-type ArgumentException check as in DownloadProgress.
                if (ex.GetType() == typeof(ArgumentException))
                {
                    throw new Exception(ex.Message, ex);
                }

                Telemetry.RecordException(ex, GetType());
                throw;
            }
        }

        /// <summary>
        /// allows the client to cancel an installition, or remove it from the queue
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="updateId"></param>
        public void CancelInstall(ulong sessionId, uint? updateId)
        {
            try
            {
                var install = new DSARestService.Install();
                // A null updateId is forwarded as null, otherwise it is cast to int.
                install.Cancel(updateId == null ? null : (int)updateId).Wait();

            }
            catch (ArgumentException ex)
            {
                if (ex.ParamName == "updateId")
                {
                    Telemetry.RecordException(new InvalidDownloadRecordIdException(), GetType());
                }

                throw;
            }
            catch (Exception ex)
            {
                Telemetry.RecordException(ex, GetType());
                throw;
            }
        }

        /// <summary>
        /// allows the client to check if there is a new version of DSA available
        /// </summary>
        /// <returns></returns>
        public DSARestService.ClientModels.IsLatestResult IsLatest()
        {
            // There is no try/catch here, so any failure reaches the caller without telemetry; a
            // faulted task arrives wrapped in AggregateException by Result.
            var selfUpdate = new DSARestService.SelfUpdate();
            return selfUpdate.IsLatest().Result;
        }
    }
}
