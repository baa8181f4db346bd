/*
 * Declares the asynchronous data-access contract the app uses for activities, logistics orders and
 * lines, handling units, tags, inspections, labels and tasks. Most operations return a Task of a
 * DTO or table model. The Execute*, MarkInboundGPS, addHandlingUnit and similar calls take a
 * request already serialized as a JSON string, while lookups take record ids or string ids.
 * Implementations expose two settable members: AuthResponse holds an authentication result, and
 * SyncProgressUpdate is a callback for reporting sync progress. Two operations appear twice, once
 * returning void and once as a Task-returning ...Thread variant, and only the latter lets the
 * caller await completion and read a result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;

namespace CalroRa.Interfaces
{
    /// <summary>
    /// Progress callback type that takes one int count and returns nothing; it is the type of the
    /// SyncProgressUpdate property below.
    /// </summary>
    public delegate void SyncProgressUpdate(int numberProcessing);

    public interface IAXLEService
    {
        /// <summary>
        /// Settable, so callers can attach or swap the handler that receives progress counts.
        /// </summary>
        SyncProgressUpdate SyncProgressUpdate { get; set; }

        // Data Access
        AuthenticationResultRespDTO AuthResponse { get; set; }

        /// <summary>
        /// Each Execute* method takes the request as a JSON string built by the caller and returns
        /// an ExecuteActionDTO; the Start, End, Depart, Arrive and AddTag variants share this shape
        /// with the generic one.
        /// </summary>
        Task<ExecuteActionDTO> ExecuteInboundTransactionGeneric(string _requestJSON);

        Task<ExecuteActionDTO> ExecuteInboundTransactionStart(string _requestJSON);

        Task<ExecuteActionDTO> ExecuteInboundTransactionEnd(string _requestJSON);

        Task<ExecuteActionDTO> ExecuteInboundTransactionDepart(string _requestJSON);

        Task<ExecuteActionDTO> ExecuteInboundTransactionArrive(string _requestJSON);

        Task<ExecuteActionDTO> ExecuteInboundTransactionAddTag(string _requestJSON);

        Task<SYTATIAActivity> GetSYTATIAActivity(long activityRecId, bool setAsActive = false);

        /// <summary>
        /// The filters default to false, false and 0, so calling it with no arguments passes
        /// exactly those values.
        /// </summary>
        Task<List<SYTATIAActivity>> GetSYTATIAActivities(bool hideUnavailableActivites = false, bool showAllDriverActivities = false, long activeWorkerId = 0);

        Task<List<SYTATIAActivity>> GetSYTATIADockModeActivities(long activeWorkerFacility = 0);

        Task<SYTATIAActivity> GetSYTATIADockModeActivity(long activityRecId);

        Task<List<SYTATIAActivityLineLogisticsLine>> GetSYTATIAActivityLineLogisticsLines(long activityRecId);

        /// <summary>
        /// Fetches a single line by activity record id plus an int sequence, whereas the method
        /// above returns the list for the whole activity.
        /// </summary>
        Task<SYTATIAActivityLineLogisticsLine> GetSYTATIAActivityLineLogisticsLinesBySequence(long activityRecId, int sequence);

        Task<ValidActionsForActivityDTO> GetNextActionIdsForActivity(string _requestJSON);

        Task<List<SYTATIAActivityAction>> GetActivityActions();

        /// <summary>
        /// Takes one action string but returns a List, so callers must handle zero or several
        /// matches.
        /// </summary>
        Task<List<SYTATIAActivityAction>> GetSingleAction(string action);

        /// <summary>
        /// showLoadingUI is an Action supplied by the caller, letting the implementation trigger
        /// the caller's loading display without knowing about it.
        /// </summary>
        Task<GetWorkerByUserDTO> GetWorkerByAuthenticatedAzureADUser(Action showLoadingUI);

        Task<List<SYTATIATagStackDTO>> GetTagStackData(long refRecId);

        Task<List<SYTATIATagDTO>> GetTagData();

        Task<List<SYTATIAObjectTypeDTO>> GetObjectTypeData();
        
        Task<List<SYTATIAObjectTypeDTO>> GetHandlingUnitObjectTypeData();

        Task<InboundGPSTransactionDTO> MarkInboundGPS(string _requestJSON);

        Task<ExecuteActionDTO> ExecuteDocumentRefAction(string _requestJSON);

        Task<SYTATIAParameter> GetSYTATIAParameter();

        Task<SYTATIAOperationParametersDTO> GetSYTATIAOperationParameters(long operation);

        Task<SYTATIALogisticsTable> GetSYTATIALogisticsTable(string logisticsOrderId);

        Task<SYTATIALogisticsLine> GetSYTATIALogisticsLine(long logisticsLineRecId);

        Task<List<SYTATIAHandlingUnit>> GetSYTATIAHandlingUnits(string logisticsOrderId);

        /// <summary>
        /// Like GetSingleAction, a single-id lookup that still returns a List.
        /// </summary>
        Task<List<SYTATIAHandlingUnit>> GetSingleHandlingUnit(long handlingUnitRecId);

        Task<List<SYTATIAHandlingUnit>> GetHandlingUnitLogisticsOrderLicensePlate(string logisticsOrderId, string licensePlateId);

        Task<List<SYTATIAActivityHandlingUnit>> GetSYTATIAActivityHandlingUnits(long activityRecId, int activitySequence = 0, bool parentOnly = false);

        Task<SYTATIAMobilePermissionsDTO> getMobilePermissions(long workerRecId);

        Task<RequestSuggestedPositionDTO> requestSuggestedPosition(string demandId);

        Task<RetrieveActiveAssetDTO> retrieveActiveAsset(string activityId);

        /// <summary>
        /// Returns void, so the caller cannot await it or see its result;
        /// transferHandlingUnitToPositionAsyncThread is the awaitable form and adds a
        /// _showNotification flag.
        /// </summary>
        void transferHandlingUnitToPositionAsync(string _requestJSON);

        Task<TransferHandlingUnitToPositionDTO> transferHandlingUnitToPositionAsyncThread(string _requestJSON, bool _showNotification);

        /// <summary>
        /// Also void and not awaitable; executeBlindUnloadAsyncThread returns an
        /// ExecuteBlindUnloadDTO for the same BlindUnloadResultDTO input.
        /// </summary>
        void executeBlindUnloadAsync(BlindUnloadResultDTO blindUnload);

        Task<ExecuteBlindUnloadDTO> executeBlindUnloadAsyncThread(BlindUnloadResultDTO blindUnload);

        /// <summary>
        /// Every parameter is optional: dbType defaults to DBType.All, activityRecId to 0,
        /// forceSync to false, and cancellationToken to a default token that can never be
        /// cancelled.
        /// </summary>
        Task<List<GenericObjectCacheDB>> SyncCache(CalroRa.Enums.Enum.DBType dbType = CalroRa.Enums.Enum.DBType.All, long activityRecId = 0, bool forceSync = false, System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken());

        Task<PrintHandlingUnitLabelDTO> printHandlingUnitLabel(long handlingUnitRecId);

        Task<PrintLogisticsOrderHandlingUnitLabelsDTO> printLogisticsOrderHandlingUnitLabel(long logisticsOrderRecId);

        Task<AddHandlingUnitDTO> addHandlingUnit(string _requestJSON);

        Task<HandlingUnitChangeParentDTO> handlingUnitChangeParent(string _requestJSON);

        Task<SYTATIAActivityCollectionOutboundDTO> updateActivityHeaderCollectionData(string collectionDataJson);

        Task<SYTATIAStopCollectionOutboundDTO> updateActivityStopCollectionData(string collectionDataJson);

        /// <summary>
        /// GetLabelsJS takes a language and returns a string-to-string dictionary, while GetLabels
        /// takes a JSON request and returns a LoadMobileLabelsDTO.
        /// </summary>
        Task<Dictionary<string, string>> GetLabelsJS(string language);

        Task<LoadMobileLabelsDTO> GetLabels(string _requestJSON);

        Task<List<SYTATIAInspectionType>> GetInspectionTypes();

        Task<List<SYTATIAInspectionTypeCode>> GetInspectionTypeCodes(string inspectionType = "");

        Task<List<SYTATIAInspectionCodes>> GetInspectionCodes(string inspectionCode = "");

        Task<List<SYTATIAInspectionCodeOptions>> GetInspectionCodeOptions(string inspectionCode = "");

        Task<SYTATIARetrieveDemandNextActivityDTO> retrieveDemandNextActivity(string licensePlateId, long logisticsTableRecId, long facilityRecId);

        Task<TasksDTO> completeTask(string completeTaskJson);

        Task<List<SYTATIATask>> GetSYTATIAActivityTasks(string activityId);

        /// <summary>
        /// Identifies one task by three string ids, whereas GetSYTATIAActivityTasks takes only the
        /// activity id.
        /// </summary>
        Task<SYTATIATask> GetSYTATIAActivityTask(string activityId, string logisticsId, string taskId);
    }
}
