namespace SYTATIAServices {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org", ConfigurationName="SYTATIAServices.SYTATIAExternalDeviceDataService")]
    public interface SYTATIAExternalDeviceDataService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundGPSTransaction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundGPSTransactionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteInboundGPSTransaction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteInboundGPSTransaction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundGPSTransactionByRouteId", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundGPSTransactionByRouteIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteInboundGPSTransactionByRouteId(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteInboundGPSTransactionByRouteId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundTransaction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundTransactionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteInboundTransaction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteInboundTransaction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundTransactionByRouteId", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeInboundTransactionByRouteIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteInboundTransactionByRouteId(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteInboundTransactionByRouteId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/getWorkerForActivity", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/getWorkerForActivityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BegingetWorkerForActivity(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndgetWorkerForActivity(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/getWorkerByUser", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/getWorkerByUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BegingetWorkerByUser(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndgetWorkerByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeStartAction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeStartActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteStartAction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteStartAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeArriveAction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeArriveActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteArriveAction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteArriveAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeDepartAction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeDepartActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteDepartAction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteDepartAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeEndAction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeEndActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteEndAction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteEndAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeGenericAction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeGenericActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteGenericAction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteGenericAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/getValidActionsForActivity", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/getValidActionsForActivityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BegingetValidActionsForActivity(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndgetValidActionsForActivity(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeDocuRefAction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeDocuRefActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteDocuRefAction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteDocuRefAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/retrieveSuggestedPosition", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/retrieveSuggestedPositionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginretrieveSuggestedPosition(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndretrieveSuggestedPosition(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/transferHandlingUnitToPosition", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/transferHandlingUnitToPositionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BegintransferHandlingUnitToPosition(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndtransferHandlingUnitToPosition(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeAddTagAction", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeAddTagActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteAddTagAction(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteAddTagAction(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/executeBlindUnload", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/executeBlindUnloadResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginexecuteBlindUnload(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndexecuteBlindUnload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/printHandlingUnitLabel", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/printHandlingUnitLabelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginprintHandlingUnitLabel(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndprintHandlingUnitLabel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/printLogisticsOrderHandlingUnitLabels", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/printLogisticsOrderHandlingUnitLabelsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginprintLogisticsOrderHandlingUnitLabels(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndprintLogisticsOrderHandlingUnitLabels(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/addHandlingUnit", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/addHandlingUnitResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginaddHandlingUnit(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndaddHandlingUnit(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/updateActivityHeaderCollectionData", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/updateActivityHeaderCollectionDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginupdateActivityHeaderCollectionData(string _inboundCollectionDataJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndupdateActivityHeaderCollectionData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/updateActivityStopCollectionData", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/updateActivityStopCollectionDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginupdateActivityStopCollectionData(string _inboundCollectionDataJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndupdateActivityStopCollectionData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/retrieveActiveAsset", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/retrieveActiveAssetResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginretrieveActiveAsset(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndretrieveActiveAsset(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/getMobilePermissions", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/getMobilePermissionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BegingetMobilePermissions(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndgetMobilePermissions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/handlingUnitChangeParent", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/handlingUnitChangeParentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginhandlingUnitChangeParent(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndhandlingUnitChangeParent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/createInspectionLog", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/createInspectionLogResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BegincreateInspectionLog(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndcreateInspectionLog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/retrieveDemandNextActivity", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/retrieveDemandNextActivityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginretrieveDemandNextActivity(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndretrieveDemandNextActivity(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/completeTask", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/completeTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BegincompleteTask(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndcompleteTask(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SYTATIAExternalDeviceDataService/loadMobileLabels", ReplyAction="http://tempuri.org/SYTATIAExternalDeviceDataService/loadMobileLabelsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SYTATIAServices.Fault), Action="http://tempuri.org/SYTATIAExternalDeviceDataService/Fault", Name="Fault", Namespace="http://schemas.microsoft.com/dynamics/2013/01/datacontracts")]
        System.IAsyncResult BeginloadMobileLabels(string _requestJSON, System.AsyncCallback callback, object asyncState);
        
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        string EndloadMobileLabels(System.IAsyncResult result);
    }
}
