namespace SYTATIAServices {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SYTATIAExternalDeviceDataServiceClient : System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>, SYTATIAExternalDeviceDataService {
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteInboundGPSTransactionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteInboundGPSTransactionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteInboundGPSTransactionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteInboundGPSTransactionByRouteIdDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteInboundGPSTransactionByRouteIdDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteInboundGPSTransactionByRouteIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteInboundTransactionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteInboundTransactionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteInboundTransactionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteInboundTransactionByRouteIdDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteInboundTransactionByRouteIdDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteInboundTransactionByRouteIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBegingetWorkerForActivityDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndgetWorkerForActivityDelegate;
        
        private System.Threading.SendOrPostCallback ongetWorkerForActivityCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBegingetWorkerByUserDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndgetWorkerByUserDelegate;
        
        private System.Threading.SendOrPostCallback ongetWorkerByUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteStartActionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteStartActionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteStartActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteArriveActionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteArriveActionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteArriveActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteDepartActionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteDepartActionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteDepartActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteEndActionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteEndActionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteEndActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteGenericActionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteGenericActionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteGenericActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBegingetValidActionsForActivityDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndgetValidActionsForActivityDelegate;
        
        private System.Threading.SendOrPostCallback ongetValidActionsForActivityCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteDocuRefActionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteDocuRefActionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteDocuRefActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginretrieveSuggestedPositionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndretrieveSuggestedPositionDelegate;
        
        private System.Threading.SendOrPostCallback onretrieveSuggestedPositionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBegintransferHandlingUnitToPositionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndtransferHandlingUnitToPositionDelegate;
        
        private System.Threading.SendOrPostCallback ontransferHandlingUnitToPositionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteAddTagActionDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteAddTagActionDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteAddTagActionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginexecuteBlindUnloadDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndexecuteBlindUnloadDelegate;
        
        private System.Threading.SendOrPostCallback onexecuteBlindUnloadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginprintHandlingUnitLabelDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndprintHandlingUnitLabelDelegate;
        
        private System.Threading.SendOrPostCallback onprintHandlingUnitLabelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginprintLogisticsOrderHandlingUnitLabelsDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndprintLogisticsOrderHandlingUnitLabelsDelegate;
        
        private System.Threading.SendOrPostCallback onprintLogisticsOrderHandlingUnitLabelsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginaddHandlingUnitDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndaddHandlingUnitDelegate;
        
        private System.Threading.SendOrPostCallback onaddHandlingUnitCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginupdateActivityHeaderCollectionDataDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndupdateActivityHeaderCollectionDataDelegate;
        
        private System.Threading.SendOrPostCallback onupdateActivityHeaderCollectionDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginupdateActivityStopCollectionDataDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndupdateActivityStopCollectionDataDelegate;
        
        private System.Threading.SendOrPostCallback onupdateActivityStopCollectionDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginretrieveActiveAssetDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndretrieveActiveAssetDelegate;
        
        private System.Threading.SendOrPostCallback onretrieveActiveAssetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBegingetMobilePermissionsDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndgetMobilePermissionsDelegate;
        
        private System.Threading.SendOrPostCallback ongetMobilePermissionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginhandlingUnitChangeParentDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndhandlingUnitChangeParentDelegate;
        
        private System.Threading.SendOrPostCallback onhandlingUnitChangeParentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBegincreateInspectionLogDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndcreateInspectionLogDelegate;
        
        private System.Threading.SendOrPostCallback oncreateInspectionLogCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginretrieveDemandNextActivityDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndretrieveDemandNextActivityDelegate;
        
        private System.Threading.SendOrPostCallback onretrieveDemandNextActivityCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBegincompleteTaskDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndcompleteTaskDelegate;
        
        private System.Threading.SendOrPostCallback oncompleteTaskCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginloadMobileLabelsDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndloadMobileLabelsDelegate;
        
        private System.Threading.SendOrPostCallback onloadMobileLabelsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <remarks/>
        public event System.EventHandler<executeInboundGPSTransactionCompletedEventArgs> executeInboundGPSTransactionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeInboundGPSTransactionByRouteIdCompletedEventArgs> executeInboundGPSTransactionByRouteIdCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeInboundTransactionCompletedEventArgs> executeInboundTransactionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeInboundTransactionByRouteIdCompletedEventArgs> executeInboundTransactionByRouteIdCompleted;
        
        /// <remarks/>
        public event System.EventHandler<getWorkerForActivityCompletedEventArgs> getWorkerForActivityCompleted;
        
        /// <remarks/>
        public event System.EventHandler<getWorkerByUserCompletedEventArgs> getWorkerByUserCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeStartActionCompletedEventArgs> executeStartActionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeArriveActionCompletedEventArgs> executeArriveActionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeDepartActionCompletedEventArgs> executeDepartActionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeEndActionCompletedEventArgs> executeEndActionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeGenericActionCompletedEventArgs> executeGenericActionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<getValidActionsForActivityCompletedEventArgs> getValidActionsForActivityCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeDocuRefActionCompletedEventArgs> executeDocuRefActionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<retrieveSuggestedPositionCompletedEventArgs> retrieveSuggestedPositionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<transferHandlingUnitToPositionCompletedEventArgs> transferHandlingUnitToPositionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeAddTagActionCompletedEventArgs> executeAddTagActionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<executeBlindUnloadCompletedEventArgs> executeBlindUnloadCompleted;
        
        /// <remarks/>
        public event System.EventHandler<printHandlingUnitLabelCompletedEventArgs> printHandlingUnitLabelCompleted;
        
        /// <remarks/>
        public event System.EventHandler<printLogisticsOrderHandlingUnitLabelsCompletedEventArgs> printLogisticsOrderHandlingUnitLabelsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<addHandlingUnitCompletedEventArgs> addHandlingUnitCompleted;
        
        /// <remarks/>
        public event System.EventHandler<updateActivityHeaderCollectionDataCompletedEventArgs> updateActivityHeaderCollectionDataCompleted;
        
        /// <remarks/>
        public event System.EventHandler<updateActivityStopCollectionDataCompletedEventArgs> updateActivityStopCollectionDataCompleted;
        
        /// <remarks/>
        public event System.EventHandler<retrieveActiveAssetCompletedEventArgs> retrieveActiveAssetCompleted;
        
        /// <remarks/>
        public event System.EventHandler<getMobilePermissionsCompletedEventArgs> getMobilePermissionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<handlingUnitChangeParentCompletedEventArgs> handlingUnitChangeParentCompleted;
        
        /// <remarks/>
        public event System.EventHandler<createInspectionLogCompletedEventArgs> createInspectionLogCompleted;
        
        /// <remarks/>
        public event System.EventHandler<retrieveDemandNextActivityCompletedEventArgs> retrieveDemandNextActivityCompleted;
        
        /// <remarks/>
        public event System.EventHandler<completeTaskCompletedEventArgs> completeTaskCompleted;
        
        /// <remarks/>
        public event System.EventHandler<loadMobileLabelsCompletedEventArgs> loadMobileLabelsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        /// <remarks/>
        public SYTATIAExternalDeviceDataServiceClient() {
        }
        
        /// <remarks/>
        public SYTATIAExternalDeviceDataServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public SYTATIAExternalDeviceDataServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public SYTATIAExternalDeviceDataServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public SYTATIAExternalDeviceDataServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager cookieManager = ((System.ServiceModel.Channels.IChannel)(base.InnerChannel)).GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((cookieManager != null)) {
                    return cookieManager.CookieContainer;
                }
                return null;
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager cookieManager = ((System.ServiceModel.Channels.IChannel)(base.InnerChannel)).GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((cookieManager != null)) {
                    cookieManager.CookieContainer = value;
                    return;
                }
                throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteInboundGPSTransaction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteInboundGPSTransaction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteInboundGPSTransaction(System.IAsyncResult result) {
            return base.Channel.EndexecuteInboundGPSTransaction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteInboundGPSTransaction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteInboundGPSTransaction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteInboundGPSTransaction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteInboundGPSTransaction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteInboundGPSTransactionCompleted(object state) {
            if ((this.executeInboundGPSTransactionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeInboundGPSTransactionCompleted(this, new executeInboundGPSTransactionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeInboundGPSTransactionAsync(string _requestJSON) {
            this.executeInboundGPSTransactionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeInboundGPSTransactionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteInboundGPSTransactionDelegate == null)) {
                this.onBeginexecuteInboundGPSTransactionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteInboundGPSTransaction);
            }
            if ((this.onEndexecuteInboundGPSTransactionDelegate == null)) {
                this.onEndexecuteInboundGPSTransactionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteInboundGPSTransaction);
            }
            if ((this.onexecuteInboundGPSTransactionCompletedDelegate == null)) {
                this.onexecuteInboundGPSTransactionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteInboundGPSTransactionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteInboundGPSTransactionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteInboundGPSTransactionDelegate, this.onexecuteInboundGPSTransactionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteInboundGPSTransactionByRouteId(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteInboundGPSTransactionByRouteId(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteInboundGPSTransactionByRouteId(System.IAsyncResult result) {
            return base.Channel.EndexecuteInboundGPSTransactionByRouteId(result);
        }
        
        private System.IAsyncResult OnBeginexecuteInboundGPSTransactionByRouteId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteInboundGPSTransactionByRouteId(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteInboundGPSTransactionByRouteId(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteInboundGPSTransactionByRouteId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteInboundGPSTransactionByRouteIdCompleted(object state) {
            if ((this.executeInboundGPSTransactionByRouteIdCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeInboundGPSTransactionByRouteIdCompleted(this, new executeInboundGPSTransactionByRouteIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeInboundGPSTransactionByRouteIdAsync(string _requestJSON) {
            this.executeInboundGPSTransactionByRouteIdAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeInboundGPSTransactionByRouteIdAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteInboundGPSTransactionByRouteIdDelegate == null)) {
                this.onBeginexecuteInboundGPSTransactionByRouteIdDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteInboundGPSTransactionByRouteId);
            }
            if ((this.onEndexecuteInboundGPSTransactionByRouteIdDelegate == null)) {
                this.onEndexecuteInboundGPSTransactionByRouteIdDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteInboundGPSTransactionByRouteId);
            }
            if ((this.onexecuteInboundGPSTransactionByRouteIdCompletedDelegate == null)) {
                this.onexecuteInboundGPSTransactionByRouteIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteInboundGPSTransactionByRouteIdCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteInboundGPSTransactionByRouteIdDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteInboundGPSTransactionByRouteIdDelegate, this.onexecuteInboundGPSTransactionByRouteIdCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteInboundTransaction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteInboundTransaction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteInboundTransaction(System.IAsyncResult result) {
            return base.Channel.EndexecuteInboundTransaction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteInboundTransaction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteInboundTransaction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteInboundTransaction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteInboundTransaction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteInboundTransactionCompleted(object state) {
            if ((this.executeInboundTransactionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeInboundTransactionCompleted(this, new executeInboundTransactionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeInboundTransactionAsync(string _requestJSON) {
            this.executeInboundTransactionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeInboundTransactionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteInboundTransactionDelegate == null)) {
                this.onBeginexecuteInboundTransactionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteInboundTransaction);
            }
            if ((this.onEndexecuteInboundTransactionDelegate == null)) {
                this.onEndexecuteInboundTransactionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteInboundTransaction);
            }
            if ((this.onexecuteInboundTransactionCompletedDelegate == null)) {
                this.onexecuteInboundTransactionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteInboundTransactionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteInboundTransactionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteInboundTransactionDelegate, this.onexecuteInboundTransactionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteInboundTransactionByRouteId(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteInboundTransactionByRouteId(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteInboundTransactionByRouteId(System.IAsyncResult result) {
            return base.Channel.EndexecuteInboundTransactionByRouteId(result);
        }
        
        private System.IAsyncResult OnBeginexecuteInboundTransactionByRouteId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteInboundTransactionByRouteId(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteInboundTransactionByRouteId(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteInboundTransactionByRouteId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteInboundTransactionByRouteIdCompleted(object state) {
            if ((this.executeInboundTransactionByRouteIdCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeInboundTransactionByRouteIdCompleted(this, new executeInboundTransactionByRouteIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeInboundTransactionByRouteIdAsync(string _requestJSON) {
            this.executeInboundTransactionByRouteIdAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeInboundTransactionByRouteIdAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteInboundTransactionByRouteIdDelegate == null)) {
                this.onBeginexecuteInboundTransactionByRouteIdDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteInboundTransactionByRouteId);
            }
            if ((this.onEndexecuteInboundTransactionByRouteIdDelegate == null)) {
                this.onEndexecuteInboundTransactionByRouteIdDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteInboundTransactionByRouteId);
            }
            if ((this.onexecuteInboundTransactionByRouteIdCompletedDelegate == null)) {
                this.onexecuteInboundTransactionByRouteIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteInboundTransactionByRouteIdCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteInboundTransactionByRouteIdDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteInboundTransactionByRouteIdDelegate, this.onexecuteInboundTransactionByRouteIdCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BegingetWorkerForActivity(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BegingetWorkerForActivity(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndgetWorkerForActivity(System.IAsyncResult result) {
            return base.Channel.EndgetWorkerForActivity(result);
        }
        
        private System.IAsyncResult OnBegingetWorkerForActivity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BegingetWorkerForActivity(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndgetWorkerForActivity(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndgetWorkerForActivity(result);
            return new object[] {
                    retVal};
        }
        
        private void OngetWorkerForActivityCompleted(object state) {
            if ((this.getWorkerForActivityCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.getWorkerForActivityCompleted(this, new getWorkerForActivityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void getWorkerForActivityAsync(string _requestJSON) {
            this.getWorkerForActivityAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void getWorkerForActivityAsync(string _requestJSON, object userState) {
            if ((this.onBegingetWorkerForActivityDelegate == null)) {
                this.onBegingetWorkerForActivityDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBegingetWorkerForActivity);
            }
            if ((this.onEndgetWorkerForActivityDelegate == null)) {
                this.onEndgetWorkerForActivityDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndgetWorkerForActivity);
            }
            if ((this.ongetWorkerForActivityCompletedDelegate == null)) {
                this.ongetWorkerForActivityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OngetWorkerForActivityCompleted);
            }
            base.InvokeAsync(this.onBegingetWorkerForActivityDelegate, new object[] {
                        _requestJSON}, this.onEndgetWorkerForActivityDelegate, this.ongetWorkerForActivityCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BegingetWorkerByUser(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BegingetWorkerByUser(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndgetWorkerByUser(System.IAsyncResult result) {
            return base.Channel.EndgetWorkerByUser(result);
        }
        
        private System.IAsyncResult OnBegingetWorkerByUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BegingetWorkerByUser(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndgetWorkerByUser(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndgetWorkerByUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OngetWorkerByUserCompleted(object state) {
            if ((this.getWorkerByUserCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.getWorkerByUserCompleted(this, new getWorkerByUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void getWorkerByUserAsync(string _requestJSON) {
            this.getWorkerByUserAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void getWorkerByUserAsync(string _requestJSON, object userState) {
            if ((this.onBegingetWorkerByUserDelegate == null)) {
                this.onBegingetWorkerByUserDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBegingetWorkerByUser);
            }
            if ((this.onEndgetWorkerByUserDelegate == null)) {
                this.onEndgetWorkerByUserDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndgetWorkerByUser);
            }
            if ((this.ongetWorkerByUserCompletedDelegate == null)) {
                this.ongetWorkerByUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OngetWorkerByUserCompleted);
            }
            base.InvokeAsync(this.onBegingetWorkerByUserDelegate, new object[] {
                        _requestJSON}, this.onEndgetWorkerByUserDelegate, this.ongetWorkerByUserCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteStartAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteStartAction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteStartAction(System.IAsyncResult result) {
            return base.Channel.EndexecuteStartAction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteStartAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteStartAction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteStartAction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteStartAction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteStartActionCompleted(object state) {
            if ((this.executeStartActionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeStartActionCompleted(this, new executeStartActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeStartActionAsync(string _requestJSON) {
            this.executeStartActionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeStartActionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteStartActionDelegate == null)) {
                this.onBeginexecuteStartActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteStartAction);
            }
            if ((this.onEndexecuteStartActionDelegate == null)) {
                this.onEndexecuteStartActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteStartAction);
            }
            if ((this.onexecuteStartActionCompletedDelegate == null)) {
                this.onexecuteStartActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteStartActionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteStartActionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteStartActionDelegate, this.onexecuteStartActionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteArriveAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteArriveAction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteArriveAction(System.IAsyncResult result) {
            return base.Channel.EndexecuteArriveAction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteArriveAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteArriveAction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteArriveAction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteArriveAction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteArriveActionCompleted(object state) {
            if ((this.executeArriveActionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeArriveActionCompleted(this, new executeArriveActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeArriveActionAsync(string _requestJSON) {
            this.executeArriveActionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeArriveActionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteArriveActionDelegate == null)) {
                this.onBeginexecuteArriveActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteArriveAction);
            }
            if ((this.onEndexecuteArriveActionDelegate == null)) {
                this.onEndexecuteArriveActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteArriveAction);
            }
            if ((this.onexecuteArriveActionCompletedDelegate == null)) {
                this.onexecuteArriveActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteArriveActionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteArriveActionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteArriveActionDelegate, this.onexecuteArriveActionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteDepartAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteDepartAction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteDepartAction(System.IAsyncResult result) {
            return base.Channel.EndexecuteDepartAction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteDepartAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteDepartAction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteDepartAction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteDepartAction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteDepartActionCompleted(object state) {
            if ((this.executeDepartActionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeDepartActionCompleted(this, new executeDepartActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeDepartActionAsync(string _requestJSON) {
            this.executeDepartActionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeDepartActionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteDepartActionDelegate == null)) {
                this.onBeginexecuteDepartActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteDepartAction);
            }
            if ((this.onEndexecuteDepartActionDelegate == null)) {
                this.onEndexecuteDepartActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteDepartAction);
            }
            if ((this.onexecuteDepartActionCompletedDelegate == null)) {
                this.onexecuteDepartActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteDepartActionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteDepartActionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteDepartActionDelegate, this.onexecuteDepartActionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteEndAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteEndAction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteEndAction(System.IAsyncResult result) {
            return base.Channel.EndexecuteEndAction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteEndAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteEndAction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteEndAction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteEndAction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteEndActionCompleted(object state) {
            if ((this.executeEndActionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeEndActionCompleted(this, new executeEndActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeEndActionAsync(string _requestJSON) {
            this.executeEndActionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeEndActionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteEndActionDelegate == null)) {
                this.onBeginexecuteEndActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteEndAction);
            }
            if ((this.onEndexecuteEndActionDelegate == null)) {
                this.onEndexecuteEndActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteEndAction);
            }
            if ((this.onexecuteEndActionCompletedDelegate == null)) {
                this.onexecuteEndActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteEndActionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteEndActionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteEndActionDelegate, this.onexecuteEndActionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteGenericAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteGenericAction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteGenericAction(System.IAsyncResult result) {
            return base.Channel.EndexecuteGenericAction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteGenericAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteGenericAction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteGenericAction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteGenericAction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteGenericActionCompleted(object state) {
            if ((this.executeGenericActionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeGenericActionCompleted(this, new executeGenericActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeGenericActionAsync(string _requestJSON) {
            this.executeGenericActionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeGenericActionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteGenericActionDelegate == null)) {
                this.onBeginexecuteGenericActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteGenericAction);
            }
            if ((this.onEndexecuteGenericActionDelegate == null)) {
                this.onEndexecuteGenericActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteGenericAction);
            }
            if ((this.onexecuteGenericActionCompletedDelegate == null)) {
                this.onexecuteGenericActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteGenericActionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteGenericActionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteGenericActionDelegate, this.onexecuteGenericActionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BegingetValidActionsForActivity(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BegingetValidActionsForActivity(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndgetValidActionsForActivity(System.IAsyncResult result) {
            return base.Channel.EndgetValidActionsForActivity(result);
        }
        
        private System.IAsyncResult OnBegingetValidActionsForActivity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BegingetValidActionsForActivity(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndgetValidActionsForActivity(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndgetValidActionsForActivity(result);
            return new object[] {
                    retVal};
        }
        
        private void OngetValidActionsForActivityCompleted(object state) {
            if ((this.getValidActionsForActivityCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.getValidActionsForActivityCompleted(this, new getValidActionsForActivityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void getValidActionsForActivityAsync(string _requestJSON) {
            this.getValidActionsForActivityAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void getValidActionsForActivityAsync(string _requestJSON, object userState) {
            if ((this.onBegingetValidActionsForActivityDelegate == null)) {
                this.onBegingetValidActionsForActivityDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBegingetValidActionsForActivity);
            }
            if ((this.onEndgetValidActionsForActivityDelegate == null)) {
                this.onEndgetValidActionsForActivityDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndgetValidActionsForActivity);
            }
            if ((this.ongetValidActionsForActivityCompletedDelegate == null)) {
                this.ongetValidActionsForActivityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OngetValidActionsForActivityCompleted);
            }
            base.InvokeAsync(this.onBegingetValidActionsForActivityDelegate, new object[] {
                        _requestJSON}, this.onEndgetValidActionsForActivityDelegate, this.ongetValidActionsForActivityCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteDocuRefAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteDocuRefAction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteDocuRefAction(System.IAsyncResult result) {
            return base.Channel.EndexecuteDocuRefAction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteDocuRefAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteDocuRefAction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteDocuRefAction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteDocuRefAction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteDocuRefActionCompleted(object state) {
            if ((this.executeDocuRefActionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeDocuRefActionCompleted(this, new executeDocuRefActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeDocuRefActionAsync(string _requestJSON) {
            this.executeDocuRefActionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeDocuRefActionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteDocuRefActionDelegate == null)) {
                this.onBeginexecuteDocuRefActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteDocuRefAction);
            }
            if ((this.onEndexecuteDocuRefActionDelegate == null)) {
                this.onEndexecuteDocuRefActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteDocuRefAction);
            }
            if ((this.onexecuteDocuRefActionCompletedDelegate == null)) {
                this.onexecuteDocuRefActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteDocuRefActionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteDocuRefActionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteDocuRefActionDelegate, this.onexecuteDocuRefActionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginretrieveSuggestedPosition(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginretrieveSuggestedPosition(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndretrieveSuggestedPosition(System.IAsyncResult result) {
            return base.Channel.EndretrieveSuggestedPosition(result);
        }
        
        private System.IAsyncResult OnBeginretrieveSuggestedPosition(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginretrieveSuggestedPosition(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndretrieveSuggestedPosition(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndretrieveSuggestedPosition(result);
            return new object[] {
                    retVal};
        }
        
        private void OnretrieveSuggestedPositionCompleted(object state) {
            if ((this.retrieveSuggestedPositionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.retrieveSuggestedPositionCompleted(this, new retrieveSuggestedPositionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void retrieveSuggestedPositionAsync(string _requestJSON) {
            this.retrieveSuggestedPositionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void retrieveSuggestedPositionAsync(string _requestJSON, object userState) {
            if ((this.onBeginretrieveSuggestedPositionDelegate == null)) {
                this.onBeginretrieveSuggestedPositionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginretrieveSuggestedPosition);
            }
            if ((this.onEndretrieveSuggestedPositionDelegate == null)) {
                this.onEndretrieveSuggestedPositionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndretrieveSuggestedPosition);
            }
            if ((this.onretrieveSuggestedPositionCompletedDelegate == null)) {
                this.onretrieveSuggestedPositionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnretrieveSuggestedPositionCompleted);
            }
            base.InvokeAsync(this.onBeginretrieveSuggestedPositionDelegate, new object[] {
                        _requestJSON}, this.onEndretrieveSuggestedPositionDelegate, this.onretrieveSuggestedPositionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BegintransferHandlingUnitToPosition(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BegintransferHandlingUnitToPosition(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndtransferHandlingUnitToPosition(System.IAsyncResult result) {
            return base.Channel.EndtransferHandlingUnitToPosition(result);
        }
        
        private System.IAsyncResult OnBegintransferHandlingUnitToPosition(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BegintransferHandlingUnitToPosition(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndtransferHandlingUnitToPosition(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndtransferHandlingUnitToPosition(result);
            return new object[] {
                    retVal};
        }
        
        private void OntransferHandlingUnitToPositionCompleted(object state) {
            if ((this.transferHandlingUnitToPositionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.transferHandlingUnitToPositionCompleted(this, new transferHandlingUnitToPositionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void transferHandlingUnitToPositionAsync(string _requestJSON) {
            this.transferHandlingUnitToPositionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void transferHandlingUnitToPositionAsync(string _requestJSON, object userState) {
            if ((this.onBegintransferHandlingUnitToPositionDelegate == null)) {
                this.onBegintransferHandlingUnitToPositionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBegintransferHandlingUnitToPosition);
            }
            if ((this.onEndtransferHandlingUnitToPositionDelegate == null)) {
                this.onEndtransferHandlingUnitToPositionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndtransferHandlingUnitToPosition);
            }
            if ((this.ontransferHandlingUnitToPositionCompletedDelegate == null)) {
                this.ontransferHandlingUnitToPositionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OntransferHandlingUnitToPositionCompleted);
            }
            base.InvokeAsync(this.onBegintransferHandlingUnitToPositionDelegate, new object[] {
                        _requestJSON}, this.onEndtransferHandlingUnitToPositionDelegate, this.ontransferHandlingUnitToPositionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteAddTagAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteAddTagAction(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteAddTagAction(System.IAsyncResult result) {
            return base.Channel.EndexecuteAddTagAction(result);
        }
        
        private System.IAsyncResult OnBeginexecuteAddTagAction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteAddTagAction(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteAddTagAction(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteAddTagAction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteAddTagActionCompleted(object state) {
            if ((this.executeAddTagActionCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeAddTagActionCompleted(this, new executeAddTagActionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeAddTagActionAsync(string _requestJSON) {
            this.executeAddTagActionAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeAddTagActionAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteAddTagActionDelegate == null)) {
                this.onBeginexecuteAddTagActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteAddTagAction);
            }
            if ((this.onEndexecuteAddTagActionDelegate == null)) {
                this.onEndexecuteAddTagActionDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteAddTagAction);
            }
            if ((this.onexecuteAddTagActionCompletedDelegate == null)) {
                this.onexecuteAddTagActionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteAddTagActionCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteAddTagActionDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteAddTagActionDelegate, this.onexecuteAddTagActionCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginexecuteBlindUnload(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginexecuteBlindUnload(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndexecuteBlindUnload(System.IAsyncResult result) {
            return base.Channel.EndexecuteBlindUnload(result);
        }
        
        private System.IAsyncResult OnBeginexecuteBlindUnload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginexecuteBlindUnload(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndexecuteBlindUnload(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndexecuteBlindUnload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnexecuteBlindUnloadCompleted(object state) {
            if ((this.executeBlindUnloadCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.executeBlindUnloadCompleted(this, new executeBlindUnloadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void executeBlindUnloadAsync(string _requestJSON) {
            this.executeBlindUnloadAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void executeBlindUnloadAsync(string _requestJSON, object userState) {
            if ((this.onBeginexecuteBlindUnloadDelegate == null)) {
                this.onBeginexecuteBlindUnloadDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginexecuteBlindUnload);
            }
            if ((this.onEndexecuteBlindUnloadDelegate == null)) {
                this.onEndexecuteBlindUnloadDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndexecuteBlindUnload);
            }
            if ((this.onexecuteBlindUnloadCompletedDelegate == null)) {
                this.onexecuteBlindUnloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnexecuteBlindUnloadCompleted);
            }
            base.InvokeAsync(this.onBeginexecuteBlindUnloadDelegate, new object[] {
                        _requestJSON}, this.onEndexecuteBlindUnloadDelegate, this.onexecuteBlindUnloadCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginprintHandlingUnitLabel(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginprintHandlingUnitLabel(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndprintHandlingUnitLabel(System.IAsyncResult result) {
            return base.Channel.EndprintHandlingUnitLabel(result);
        }
        
        private System.IAsyncResult OnBeginprintHandlingUnitLabel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginprintHandlingUnitLabel(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndprintHandlingUnitLabel(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndprintHandlingUnitLabel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnprintHandlingUnitLabelCompleted(object state) {
            if ((this.printHandlingUnitLabelCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.printHandlingUnitLabelCompleted(this, new printHandlingUnitLabelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void printHandlingUnitLabelAsync(string _requestJSON) {
            this.printHandlingUnitLabelAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void printHandlingUnitLabelAsync(string _requestJSON, object userState) {
            if ((this.onBeginprintHandlingUnitLabelDelegate == null)) {
                this.onBeginprintHandlingUnitLabelDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginprintHandlingUnitLabel);
            }
            if ((this.onEndprintHandlingUnitLabelDelegate == null)) {
                this.onEndprintHandlingUnitLabelDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndprintHandlingUnitLabel);
            }
            if ((this.onprintHandlingUnitLabelCompletedDelegate == null)) {
                this.onprintHandlingUnitLabelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnprintHandlingUnitLabelCompleted);
            }
            base.InvokeAsync(this.onBeginprintHandlingUnitLabelDelegate, new object[] {
                        _requestJSON}, this.onEndprintHandlingUnitLabelDelegate, this.onprintHandlingUnitLabelCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginprintLogisticsOrderHandlingUnitLabels(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginprintLogisticsOrderHandlingUnitLabels(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndprintLogisticsOrderHandlingUnitLabels(System.IAsyncResult result) {
            return base.Channel.EndprintLogisticsOrderHandlingUnitLabels(result);
        }
        
        private System.IAsyncResult OnBeginprintLogisticsOrderHandlingUnitLabels(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginprintLogisticsOrderHandlingUnitLabels(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndprintLogisticsOrderHandlingUnitLabels(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndprintLogisticsOrderHandlingUnitLabels(result);
            return new object[] {
                    retVal};
        }
        
        private void OnprintLogisticsOrderHandlingUnitLabelsCompleted(object state) {
            if ((this.printLogisticsOrderHandlingUnitLabelsCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.printLogisticsOrderHandlingUnitLabelsCompleted(this, new printLogisticsOrderHandlingUnitLabelsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void printLogisticsOrderHandlingUnitLabelsAsync(string _requestJSON) {
            this.printLogisticsOrderHandlingUnitLabelsAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void printLogisticsOrderHandlingUnitLabelsAsync(string _requestJSON, object userState) {
            if ((this.onBeginprintLogisticsOrderHandlingUnitLabelsDelegate == null)) {
                this.onBeginprintLogisticsOrderHandlingUnitLabelsDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginprintLogisticsOrderHandlingUnitLabels);
            }
            if ((this.onEndprintLogisticsOrderHandlingUnitLabelsDelegate == null)) {
                this.onEndprintLogisticsOrderHandlingUnitLabelsDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndprintLogisticsOrderHandlingUnitLabels);
            }
            if ((this.onprintLogisticsOrderHandlingUnitLabelsCompletedDelegate == null)) {
                this.onprintLogisticsOrderHandlingUnitLabelsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnprintLogisticsOrderHandlingUnitLabelsCompleted);
            }
            base.InvokeAsync(this.onBeginprintLogisticsOrderHandlingUnitLabelsDelegate, new object[] {
                        _requestJSON}, this.onEndprintLogisticsOrderHandlingUnitLabelsDelegate, this.onprintLogisticsOrderHandlingUnitLabelsCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginaddHandlingUnit(string _requestJSON, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginaddHandlingUnit(_requestJSON, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndaddHandlingUnit(System.IAsyncResult result)
        {
            return base.Channel.EndaddHandlingUnit(result);
        }

        private System.IAsyncResult OnBeginaddHandlingUnit(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginaddHandlingUnit(_requestJSON, callback, asyncState);
        }

        private object[] OnEndaddHandlingUnit(System.IAsyncResult result)
        {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndaddHandlingUnit(result);
            return new object[] {
                    retVal};
        }

        private void OnaddHandlingUnitCompleted(object state)
        {
            if ((this.addHandlingUnitCompleted != null))
            {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.addHandlingUnitCompleted(this, new addHandlingUnitCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void addHandlingUnitAsync(string _requestJSON)
        {
            this.addHandlingUnitAsync(_requestJSON, null);
        }

        /// <remarks/>
        public void addHandlingUnitAsync(string _requestJSON, object userState)
        {
            if ((this.onBeginaddHandlingUnitDelegate == null))
            {
                this.onBeginaddHandlingUnitDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginaddHandlingUnit);
            }
            if ((this.onEndaddHandlingUnitDelegate == null))
            {
                this.onEndaddHandlingUnitDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndaddHandlingUnit);
            }
            if ((this.onaddHandlingUnitCompletedDelegate == null))
            {
                this.onaddHandlingUnitCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnaddHandlingUnitCompleted);
            }
            base.InvokeAsync(this.onBeginaddHandlingUnitDelegate, new object[] {
                        _requestJSON}, this.onEndaddHandlingUnitDelegate, this.onaddHandlingUnitCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginupdateActivityHeaderCollectionData(string _inboundCollectionDataJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginupdateActivityHeaderCollectionData(_inboundCollectionDataJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndupdateActivityHeaderCollectionData(System.IAsyncResult result) {
            return base.Channel.EndupdateActivityHeaderCollectionData(result);
        }
        
        private System.IAsyncResult OnBeginupdateActivityHeaderCollectionData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _inboundCollectionDataJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginupdateActivityHeaderCollectionData(_inboundCollectionDataJSON, callback, asyncState);
        }
        
        private object[] OnEndupdateActivityHeaderCollectionData(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndupdateActivityHeaderCollectionData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnupdateActivityHeaderCollectionDataCompleted(object state) {
            if ((this.updateActivityHeaderCollectionDataCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.updateActivityHeaderCollectionDataCompleted(this, new updateActivityHeaderCollectionDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void updateActivityHeaderCollectionDataAsync(string _inboundCollectionDataJSON) {
            this.updateActivityHeaderCollectionDataAsync(_inboundCollectionDataJSON, null);
        }
        
        /// <remarks/>
        public void updateActivityHeaderCollectionDataAsync(string _inboundCollectionDataJSON, object userState) {
            if ((this.onBeginupdateActivityHeaderCollectionDataDelegate == null)) {
                this.onBeginupdateActivityHeaderCollectionDataDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginupdateActivityHeaderCollectionData);
            }
            if ((this.onEndupdateActivityHeaderCollectionDataDelegate == null)) {
                this.onEndupdateActivityHeaderCollectionDataDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndupdateActivityHeaderCollectionData);
            }
            if ((this.onupdateActivityHeaderCollectionDataCompletedDelegate == null)) {
                this.onupdateActivityHeaderCollectionDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnupdateActivityHeaderCollectionDataCompleted);
            }
            base.InvokeAsync(this.onBeginupdateActivityHeaderCollectionDataDelegate, new object[] {
                        _inboundCollectionDataJSON}, this.onEndupdateActivityHeaderCollectionDataDelegate, this.onupdateActivityHeaderCollectionDataCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginupdateActivityStopCollectionData(string _inboundCollectionDataJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginupdateActivityStopCollectionData(_inboundCollectionDataJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndupdateActivityStopCollectionData(System.IAsyncResult result) {
            return base.Channel.EndupdateActivityStopCollectionData(result);
        }
        
        private System.IAsyncResult OnBeginupdateActivityStopCollectionData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _inboundCollectionDataJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginupdateActivityStopCollectionData(_inboundCollectionDataJSON, callback, asyncState);
        }
        
        private object[] OnEndupdateActivityStopCollectionData(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndupdateActivityStopCollectionData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnupdateActivityStopCollectionDataCompleted(object state) {
            if ((this.updateActivityStopCollectionDataCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.updateActivityStopCollectionDataCompleted(this, new updateActivityStopCollectionDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void updateActivityStopCollectionDataAsync(string _inboundCollectionDataJSON) {
            this.updateActivityStopCollectionDataAsync(_inboundCollectionDataJSON, null);
        }
        
        /// <remarks/>
        public void updateActivityStopCollectionDataAsync(string _inboundCollectionDataJSON, object userState) {
            if ((this.onBeginupdateActivityStopCollectionDataDelegate == null)) {
                this.onBeginupdateActivityStopCollectionDataDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginupdateActivityStopCollectionData);
            }
            if ((this.onEndupdateActivityStopCollectionDataDelegate == null)) {
                this.onEndupdateActivityStopCollectionDataDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndupdateActivityStopCollectionData);
            }
            if ((this.onupdateActivityStopCollectionDataCompletedDelegate == null)) {
                this.onupdateActivityStopCollectionDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnupdateActivityStopCollectionDataCompleted);
            }
            base.InvokeAsync(this.onBeginupdateActivityStopCollectionDataDelegate, new object[] {
                        _inboundCollectionDataJSON}, this.onEndupdateActivityStopCollectionDataDelegate, this.onupdateActivityStopCollectionDataCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginretrieveActiveAsset(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginretrieveActiveAsset(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndretrieveActiveAsset(System.IAsyncResult result) {
            return base.Channel.EndretrieveActiveAsset(result);
        }
        
        private System.IAsyncResult OnBeginretrieveActiveAsset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginretrieveActiveAsset(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndretrieveActiveAsset(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndretrieveActiveAsset(result);
            return new object[] {
                    retVal};
        }
        
        private void OnretrieveActiveAssetCompleted(object state) {
            if ((this.retrieveActiveAssetCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.retrieveActiveAssetCompleted(this, new retrieveActiveAssetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void retrieveActiveAssetAsync(string _requestJSON) {
            this.retrieveActiveAssetAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void retrieveActiveAssetAsync(string _requestJSON, object userState) {
            if ((this.onBeginretrieveActiveAssetDelegate == null)) {
                this.onBeginretrieveActiveAssetDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginretrieveActiveAsset);
            }
            if ((this.onEndretrieveActiveAssetDelegate == null)) {
                this.onEndretrieveActiveAssetDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndretrieveActiveAsset);
            }
            if ((this.onretrieveActiveAssetCompletedDelegate == null)) {
                this.onretrieveActiveAssetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnretrieveActiveAssetCompleted);
            }
            base.InvokeAsync(this.onBeginretrieveActiveAssetDelegate, new object[] {
                        _requestJSON}, this.onEndretrieveActiveAssetDelegate, this.onretrieveActiveAssetCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BegingetMobilePermissions(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BegingetMobilePermissions(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndgetMobilePermissions(System.IAsyncResult result) {
            return base.Channel.EndgetMobilePermissions(result);
        }
        
        private System.IAsyncResult OnBegingetMobilePermissions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BegingetMobilePermissions(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndgetMobilePermissions(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndgetMobilePermissions(result);
            return new object[] {
                    retVal};
        }
        
        private void OngetMobilePermissionsCompleted(object state) {
            if ((this.getMobilePermissionsCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.getMobilePermissionsCompleted(this, new getMobilePermissionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void getMobilePermissionsAsync(string _requestJSON) {
            this.getMobilePermissionsAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void getMobilePermissionsAsync(string _requestJSON, object userState) {
            if ((this.onBegingetMobilePermissionsDelegate == null)) {
                this.onBegingetMobilePermissionsDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBegingetMobilePermissions);
            }
            if ((this.onEndgetMobilePermissionsDelegate == null)) {
                this.onEndgetMobilePermissionsDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndgetMobilePermissions);
            }
            if ((this.ongetMobilePermissionsCompletedDelegate == null)) {
                this.ongetMobilePermissionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OngetMobilePermissionsCompleted);
            }
            base.InvokeAsync(this.onBegingetMobilePermissionsDelegate, new object[] {
                        _requestJSON}, this.onEndgetMobilePermissionsDelegate, this.ongetMobilePermissionsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginhandlingUnitChangeParent(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginhandlingUnitChangeParent(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndhandlingUnitChangeParent(System.IAsyncResult result) {
            return base.Channel.EndhandlingUnitChangeParent(result);
        }
        
        private System.IAsyncResult OnBeginhandlingUnitChangeParent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginhandlingUnitChangeParent(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndhandlingUnitChangeParent(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndhandlingUnitChangeParent(result);
            return new object[] {
                    retVal};
        }
        
        private void OnhandlingUnitChangeParentCompleted(object state) {
            if ((this.handlingUnitChangeParentCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.handlingUnitChangeParentCompleted(this, new handlingUnitChangeParentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void handlingUnitChangeParentAsync(string _requestJSON) {
            this.handlingUnitChangeParentAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void handlingUnitChangeParentAsync(string _requestJSON, object userState) {
            if ((this.onBeginhandlingUnitChangeParentDelegate == null)) {
                this.onBeginhandlingUnitChangeParentDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginhandlingUnitChangeParent);
            }
            if ((this.onEndhandlingUnitChangeParentDelegate == null)) {
                this.onEndhandlingUnitChangeParentDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndhandlingUnitChangeParent);
            }
            if ((this.onhandlingUnitChangeParentCompletedDelegate == null)) {
                this.onhandlingUnitChangeParentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnhandlingUnitChangeParentCompleted);
            }
            base.InvokeAsync(this.onBeginhandlingUnitChangeParentDelegate, new object[] {
                        _requestJSON}, this.onEndhandlingUnitChangeParentDelegate, this.onhandlingUnitChangeParentCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BegincreateInspectionLog(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BegincreateInspectionLog(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndcreateInspectionLog(System.IAsyncResult result) {
            return base.Channel.EndcreateInspectionLog(result);
        }
        
        private System.IAsyncResult OnBegincreateInspectionLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BegincreateInspectionLog(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndcreateInspectionLog(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndcreateInspectionLog(result);
            return new object[] {
                    retVal};
        }
        
        private void OncreateInspectionLogCompleted(object state) {
            if ((this.createInspectionLogCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.createInspectionLogCompleted(this, new createInspectionLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void createInspectionLogAsync(string _requestJSON) {
            this.createInspectionLogAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void createInspectionLogAsync(string _requestJSON, object userState) {
            if ((this.onBegincreateInspectionLogDelegate == null)) {
                this.onBegincreateInspectionLogDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBegincreateInspectionLog);
            }
            if ((this.onEndcreateInspectionLogDelegate == null)) {
                this.onEndcreateInspectionLogDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndcreateInspectionLog);
            }
            if ((this.oncreateInspectionLogCompletedDelegate == null)) {
                this.oncreateInspectionLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OncreateInspectionLogCompleted);
            }
            base.InvokeAsync(this.onBegincreateInspectionLogDelegate, new object[] {
                        _requestJSON}, this.onEndcreateInspectionLogDelegate, this.oncreateInspectionLogCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginretrieveDemandNextActivity(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginretrieveDemandNextActivity(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndretrieveDemandNextActivity(System.IAsyncResult result) {
            return base.Channel.EndretrieveDemandNextActivity(result);
        }
        
        private System.IAsyncResult OnBeginretrieveDemandNextActivity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginretrieveDemandNextActivity(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndretrieveDemandNextActivity(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndretrieveDemandNextActivity(result);
            return new object[] {
                    retVal};
        }
        
        private void OnretrieveDemandNextActivityCompleted(object state) {
            if ((this.retrieveDemandNextActivityCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.retrieveDemandNextActivityCompleted(this, new retrieveDemandNextActivityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void retrieveDemandNextActivityAsync(string _requestJSON) {
            this.retrieveDemandNextActivityAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void retrieveDemandNextActivityAsync(string _requestJSON, object userState) {
            if ((this.onBeginretrieveDemandNextActivityDelegate == null)) {
                this.onBeginretrieveDemandNextActivityDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginretrieveDemandNextActivity);
            }
            if ((this.onEndretrieveDemandNextActivityDelegate == null)) {
                this.onEndretrieveDemandNextActivityDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndretrieveDemandNextActivity);
            }
            if ((this.onretrieveDemandNextActivityCompletedDelegate == null)) {
                this.onretrieveDemandNextActivityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnretrieveDemandNextActivityCompleted);
            }
            base.InvokeAsync(this.onBeginretrieveDemandNextActivityDelegate, new object[] {
                        _requestJSON}, this.onEndretrieveDemandNextActivityDelegate, this.onretrieveDemandNextActivityCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BegincompleteTask(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BegincompleteTask(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndcompleteTask(System.IAsyncResult result) {
            return base.Channel.EndcompleteTask(result);
        }
        
        private System.IAsyncResult OnBegincompleteTask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BegincompleteTask(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndcompleteTask(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndcompleteTask(result);
            return new object[] {
                    retVal};
        }
        
        private void OncompleteTaskCompleted(object state) {
            if ((this.completeTaskCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.completeTaskCompleted(this, new completeTaskCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void completeTaskAsync(string _requestJSON) {
            this.completeTaskAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void completeTaskAsync(string _requestJSON, object userState) {
            if ((this.onBegincompleteTaskDelegate == null)) {
                this.onBegincompleteTaskDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBegincompleteTask);
            }
            if ((this.onEndcompleteTaskDelegate == null)) {
                this.onEndcompleteTaskDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndcompleteTask);
            }
            if ((this.oncompleteTaskCompletedDelegate == null)) {
                this.oncompleteTaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OncompleteTaskCompleted);
            }
            base.InvokeAsync(this.onBegincompleteTaskDelegate, new object[] {
                        _requestJSON}, this.onEndcompleteTaskDelegate, this.oncompleteTaskCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult SYTATIAExternalDeviceDataService.BeginloadMobileLabels(string _requestJSON, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginloadMobileLabels(_requestJSON, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string SYTATIAExternalDeviceDataService.EndloadMobileLabels(System.IAsyncResult result) {
            return base.Channel.EndloadMobileLabels(result);
        }
        
        private System.IAsyncResult OnBeginloadMobileLabels(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string _requestJSON = ((string)(inValues[0]));
            return ((SYTATIAExternalDeviceDataService)(this)).BeginloadMobileLabels(_requestJSON, callback, asyncState);
        }
        
        private object[] OnEndloadMobileLabels(System.IAsyncResult result) {
            string retVal = ((SYTATIAExternalDeviceDataService)(this)).EndloadMobileLabels(result);
            return new object[] {
                    retVal};
        }
        
        private void OnloadMobileLabelsCompleted(object state) {
            if ((this.loadMobileLabelsCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.loadMobileLabelsCompleted(this, new loadMobileLabelsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void loadMobileLabelsAsync(string _requestJSON) {
            this.loadMobileLabelsAsync(_requestJSON, null);
        }
        
        /// <remarks/>
        public void loadMobileLabelsAsync(string _requestJSON, object userState) {
            if ((this.onBeginloadMobileLabelsDelegate == null)) {
                this.onBeginloadMobileLabelsDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginloadMobileLabels);
            }
            if ((this.onEndloadMobileLabelsDelegate == null)) {
                this.onEndloadMobileLabelsDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndloadMobileLabels);
            }
            if ((this.onloadMobileLabelsCompletedDelegate == null)) {
                this.onloadMobileLabelsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnloadMobileLabelsCompleted);
            }
            base.InvokeAsync(this.onBeginloadMobileLabelsDelegate, new object[] {
                        _requestJSON}, this.onEndloadMobileLabelsDelegate, this.onloadMobileLabelsCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override SYTATIAExternalDeviceDataService CreateChannel() {
            return new SYTATIAExternalDeviceDataServiceClientChannel(this);
        }
        
        private class SYTATIAExternalDeviceDataServiceClientChannel : System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService>.ChannelBase<SYTATIAExternalDeviceDataService>, SYTATIAExternalDeviceDataService {
            
            public SYTATIAExternalDeviceDataServiceClientChannel(System.ServiceModel.ClientBase<SYTATIAExternalDeviceDataService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginexecuteInboundGPSTransaction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeInboundGPSTransaction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteInboundGPSTransaction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeInboundGPSTransaction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteInboundGPSTransactionByRouteId(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeInboundGPSTransactionByRouteId", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteInboundGPSTransactionByRouteId(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeInboundGPSTransactionByRouteId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteInboundTransaction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeInboundTransaction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteInboundTransaction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeInboundTransaction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteInboundTransactionByRouteId(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeInboundTransactionByRouteId", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteInboundTransactionByRouteId(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeInboundTransactionByRouteId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BegingetWorkerForActivity(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("getWorkerForActivity", _args, callback, asyncState);
                return _result;
            }
            
            public string EndgetWorkerForActivity(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("getWorkerForActivity", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BegingetWorkerByUser(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("getWorkerByUser", _args, callback, asyncState);
                return _result;
            }
            
            public string EndgetWorkerByUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("getWorkerByUser", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteStartAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeStartAction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteStartAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeStartAction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteArriveAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeArriveAction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteArriveAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeArriveAction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteDepartAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeDepartAction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteDepartAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeDepartAction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteEndAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeEndAction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteEndAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeEndAction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteGenericAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeGenericAction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteGenericAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeGenericAction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BegingetValidActionsForActivity(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("getValidActionsForActivity", _args, callback, asyncState);
                return _result;
            }
            
            public string EndgetValidActionsForActivity(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("getValidActionsForActivity", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteDocuRefAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeDocuRefAction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteDocuRefAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeDocuRefAction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginretrieveSuggestedPosition(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("retrieveSuggestedPosition", _args, callback, asyncState);
                return _result;
            }
            
            public string EndretrieveSuggestedPosition(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("retrieveSuggestedPosition", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BegintransferHandlingUnitToPosition(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("transferHandlingUnitToPosition", _args, callback, asyncState);
                return _result;
            }
            
            public string EndtransferHandlingUnitToPosition(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("transferHandlingUnitToPosition", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteAddTagAction(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeAddTagAction", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteAddTagAction(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeAddTagAction", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginexecuteBlindUnload(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("executeBlindUnload", _args, callback, asyncState);
                return _result;
            }
            
            public string EndexecuteBlindUnload(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("executeBlindUnload", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginprintHandlingUnitLabel(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("printHandlingUnitLabel", _args, callback, asyncState);
                return _result;
            }
            
            public string EndprintHandlingUnitLabel(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("printHandlingUnitLabel", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginprintLogisticsOrderHandlingUnitLabels(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("printLogisticsOrderHandlingUnitLabels", _args, callback, asyncState);
                return _result;
            }
            
            public string EndprintLogisticsOrderHandlingUnitLabels(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("printLogisticsOrderHandlingUnitLabels", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginaddHandlingUnit(string _requestJSON, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("addHandlingUnit", _args, callback, asyncState);
                return _result;
            }

            public string EndaddHandlingUnit(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("addHandlingUnit", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginupdateActivityHeaderCollectionData(string _inboundCollectionDataJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _inboundCollectionDataJSON;
                System.IAsyncResult _result = base.BeginInvoke("updateActivityHeaderCollectionData", _args, callback, asyncState);
                return _result;
            }
            
            public string EndupdateActivityHeaderCollectionData(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("updateActivityHeaderCollectionData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginupdateActivityStopCollectionData(string _inboundCollectionDataJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _inboundCollectionDataJSON;
                System.IAsyncResult _result = base.BeginInvoke("updateActivityStopCollectionData", _args, callback, asyncState);
                return _result;
            }
            
            public string EndupdateActivityStopCollectionData(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("updateActivityStopCollectionData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginretrieveActiveAsset(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("retrieveActiveAsset", _args, callback, asyncState);
                return _result;
            }
            
            public string EndretrieveActiveAsset(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("retrieveActiveAsset", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BegingetMobilePermissions(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("getMobilePermissions", _args, callback, asyncState);
                return _result;
            }
            
            public string EndgetMobilePermissions(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("getMobilePermissions", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginhandlingUnitChangeParent(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("handlingUnitChangeParent", _args, callback, asyncState);
                return _result;
            }
            
            public string EndhandlingUnitChangeParent(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("handlingUnitChangeParent", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BegincreateInspectionLog(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("createInspectionLog", _args, callback, asyncState);
                return _result;
            }
            
            public string EndcreateInspectionLog(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("createInspectionLog", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginretrieveDemandNextActivity(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("retrieveDemandNextActivity", _args, callback, asyncState);
                return _result;
            }
            
            public string EndretrieveDemandNextActivity(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("retrieveDemandNextActivity", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BegincompleteTask(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("completeTask", _args, callback, asyncState);
                return _result;
            }
            
            public string EndcompleteTask(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("completeTask", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginloadMobileLabels(string _requestJSON, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = _requestJSON;
                System.IAsyncResult _result = base.BeginInvoke("loadMobileLabels", _args, callback, asyncState);
                return _result;
            }
            
            public string EndloadMobileLabels(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("loadMobileLabels", _args, result)));
                return _result;
            }
        }
    }
}
