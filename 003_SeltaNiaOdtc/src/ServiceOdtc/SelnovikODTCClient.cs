namespace SeltaNia.Odtc.ServiceOdtc {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class SelnovikODTCClient : System.ServiceModel.ClientBase<SelnovikODTC>, SelnovikODTC {
        
        private BeginOperationDelegate onBeginConfigurationDelegate;
        
        private EndOperationDelegate onEndConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onConfigurationCompletedDelegate;
        
        private BeginOperationDelegate onBeginFirmwareDelegate;
        
        private EndOperationDelegate onEndFirmwareDelegate;
        
        private System.Threading.SendOrPostCallback onFirmwareCompletedDelegate;
        
        private BeginOperationDelegate onBeginSilaDelegate;
        
        private EndOperationDelegate onEndSilaDelegate;
        
        private System.Threading.SendOrPostCallback onSilaCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateDelegate;
        
        private EndOperationDelegate onEndUpdateDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCompletedDelegate;
        
        private BeginOperationDelegate onBeginEnableDelegate;
        
        private EndOperationDelegate onEndEnableDelegate;
        
        private System.Threading.SendOrPostCallback onEnableCompletedDelegate;
        
        private BeginOperationDelegate onBeginDisableDelegate;
        
        private EndOperationDelegate onEndDisableDelegate;
        
        private System.Threading.SendOrPostCallback onDisableCompletedDelegate;
        
        private BeginOperationDelegate onBeginCommandDelegate;
        
        private EndOperationDelegate onEndCommandDelegate;
        
        private System.Threading.SendOrPostCallback onCommandCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetDateTimeDelegate;
        
        private EndOperationDelegate onEndSetDateTimeDelegate;
        
        private System.Threading.SendOrPostCallback onSetDateTimeCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeviceInfoDelegate;
        
        private EndOperationDelegate onEndDeviceInfoDelegate;
        
        private System.Threading.SendOrPostCallback onDeviceInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginErrorCatalogDelegate;
        
        private EndOperationDelegate onEndErrorCatalogDelegate;
        
        private System.Threading.SendOrPostCallback onErrorCatalogCompletedDelegate;
        
        private BeginOperationDelegate onBeginStatusEnableDelegate;
        
        private EndOperationDelegate onEndStatusEnableDelegate;
        
        private System.Threading.SendOrPostCallback onStatusEnableCompletedDelegate;

        public SelnovikODTCClient() {
        }
        
        public SelnovikODTCClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SelnovikODTCClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SelnovikODTCClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SelnovikODTCClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        public event System.EventHandler<ConfigurationCompletedEventArgs> ConfigurationCompleted;

        public event System.EventHandler<FirmwareCompletedEventArgs> FirmwareCompleted;

        public event System.EventHandler<SilaCompletedEventArgs> SilaCompleted;

        public event System.EventHandler<UpdateCompletedEventArgs> UpdateCompleted;

        public event System.EventHandler<EnableCompletedEventArgs> EnableCompleted;

        public event System.EventHandler<DisableCompletedEventArgs> DisableCompleted;

        public event System.EventHandler<CommandCompletedEventArgs> CommandCompleted;

        public event System.EventHandler<SetDateTimeCompletedEventArgs> SetDateTimeCompleted;

        public event System.EventHandler<DeviceInfoCompletedEventArgs> DeviceInfoCompleted;

        public event System.EventHandler<ErrorCatalogCompletedEventArgs> ErrorCatalogCompleted;

        public event System.EventHandler<StatusEnableCompletedEventArgs> StatusEnableCompleted;

        public ConfigurationResponse Configuration(ConfigurationRequest request) {
            return base.Channel.Configuration(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginConfiguration(ConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ConfigurationResponse EndConfiguration(System.IAsyncResult result) {
            return base.Channel.EndConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ConfigurationRequest request = ((ConfigurationRequest)(inValues[0]));
            return this.BeginConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndConfiguration(System.IAsyncResult result) {
            ConfigurationResponse retVal = this.EndConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnConfigurationCompleted(object state) {
            if ((this.ConfigurationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ConfigurationCompleted(this, new ConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ConfigurationAsync(ConfigurationRequest request) {
            this.ConfigurationAsync(request, null);
        }

        public void ConfigurationAsync(ConfigurationRequest request, object userState) {
            if ((this.onBeginConfigurationDelegate == null)) {
                this.onBeginConfigurationDelegate = new BeginOperationDelegate(this.OnBeginConfiguration);
            }
            if ((this.onEndConfigurationDelegate == null)) {
                this.onEndConfigurationDelegate = new EndOperationDelegate(this.OnEndConfiguration);
            }
            if ((this.onConfigurationCompletedDelegate == null)) {
                this.onConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginConfigurationDelegate, new object[] {
                        request}, this.onEndConfigurationDelegate, this.onConfigurationCompletedDelegate, userState);
        }

        public FirmwareResponse Firmware(FirmwareRequest request) {
            return base.Channel.Firmware(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFirmware(FirmwareRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginFirmware(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public FirmwareResponse EndFirmware(System.IAsyncResult result) {
            return base.Channel.EndFirmware(result);
        }
        
        private System.IAsyncResult OnBeginFirmware(object[] inValues, System.AsyncCallback callback, object asyncState) {
            FirmwareRequest request = ((FirmwareRequest)(inValues[0]));
            return this.BeginFirmware(request, callback, asyncState);
        }
        
        private object[] OnEndFirmware(System.IAsyncResult result) {
            FirmwareResponse retVal = this.EndFirmware(result);
            return new object[] {
                    retVal};
        }
        
        private void OnFirmwareCompleted(object state) {
            if ((this.FirmwareCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.FirmwareCompleted(this, new FirmwareCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void FirmwareAsync(FirmwareRequest request) {
            this.FirmwareAsync(request, null);
        }

        public void FirmwareAsync(FirmwareRequest request, object userState) {
            if ((this.onBeginFirmwareDelegate == null)) {
                this.onBeginFirmwareDelegate = new BeginOperationDelegate(this.OnBeginFirmware);
            }
            if ((this.onEndFirmwareDelegate == null)) {
                this.onEndFirmwareDelegate = new EndOperationDelegate(this.OnEndFirmware);
            }
            if ((this.onFirmwareCompletedDelegate == null)) {
                this.onFirmwareCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnFirmwareCompleted);
            }
            base.InvokeAsync(this.onBeginFirmwareDelegate, new object[] {
                        request}, this.onEndFirmwareDelegate, this.onFirmwareCompletedDelegate, userState);
        }

        public SilaResponse Sila(SilaRequest request) {
            return base.Channel.Sila(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSila(SilaRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSila(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SilaResponse EndSila(System.IAsyncResult result) {
            return base.Channel.EndSila(result);
        }
        
        private System.IAsyncResult OnBeginSila(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SilaRequest request = ((SilaRequest)(inValues[0]));
            return this.BeginSila(request, callback, asyncState);
        }
        
        private object[] OnEndSila(System.IAsyncResult result) {
            SilaResponse retVal = this.EndSila(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSilaCompleted(object state) {
            if ((this.SilaCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SilaCompleted(this, new SilaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SilaAsync(SilaRequest request) {
            this.SilaAsync(request, null);
        }

        public void SilaAsync(SilaRequest request, object userState) {
            if ((this.onBeginSilaDelegate == null)) {
                this.onBeginSilaDelegate = new BeginOperationDelegate(this.OnBeginSila);
            }
            if ((this.onEndSilaDelegate == null)) {
                this.onEndSilaDelegate = new EndOperationDelegate(this.OnEndSila);
            }
            if ((this.onSilaCompletedDelegate == null)) {
                this.onSilaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSilaCompleted);
            }
            base.InvokeAsync(this.onBeginSilaDelegate, new object[] {
                        request}, this.onEndSilaDelegate, this.onSilaCompletedDelegate, userState);
        }

        public UpdateResponse Update(UpdateRequest request) {
            return base.Channel.Update(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdate(UpdateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UpdateResponse EndUpdate(System.IAsyncResult result) {
            return base.Channel.EndUpdate(result);
        }
        
        private System.IAsyncResult OnBeginUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UpdateRequest request = ((UpdateRequest)(inValues[0]));
            return this.BeginUpdate(request, callback, asyncState);
        }
        
        private object[] OnEndUpdate(System.IAsyncResult result) {
            UpdateResponse retVal = this.EndUpdate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateCompleted(object state) {
            if ((this.UpdateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCompleted(this, new UpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateAsync(UpdateRequest request) {
            this.UpdateAsync(request, null);
        }

        public void UpdateAsync(UpdateRequest request, object userState) {
            if ((this.onBeginUpdateDelegate == null)) {
                this.onBeginUpdateDelegate = new BeginOperationDelegate(this.OnBeginUpdate);
            }
            if ((this.onEndUpdateDelegate == null)) {
                this.onEndUpdateDelegate = new EndOperationDelegate(this.OnEndUpdate);
            }
            if ((this.onUpdateCompletedDelegate == null)) {
                this.onUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateDelegate, new object[] {
                        request}, this.onEndUpdateDelegate, this.onUpdateCompletedDelegate, userState);
        }

        public EnableResponse Enable(EnableRequest request) {
            return base.Channel.Enable(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEnable(EnableRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEnable(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public EnableResponse EndEnable(System.IAsyncResult result) {
            return base.Channel.EndEnable(result);
        }
        
        private System.IAsyncResult OnBeginEnable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            EnableRequest request = ((EnableRequest)(inValues[0]));
            return this.BeginEnable(request, callback, asyncState);
        }
        
        private object[] OnEndEnable(System.IAsyncResult result) {
            EnableResponse retVal = this.EndEnable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEnableCompleted(object state) {
            if ((this.EnableCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EnableCompleted(this, new EnableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void EnableAsync(EnableRequest request) {
            this.EnableAsync(request, null);
        }

        public void EnableAsync(EnableRequest request, object userState) {
            if ((this.onBeginEnableDelegate == null)) {
                this.onBeginEnableDelegate = new BeginOperationDelegate(this.OnBeginEnable);
            }
            if ((this.onEndEnableDelegate == null)) {
                this.onEndEnableDelegate = new EndOperationDelegate(this.OnEndEnable);
            }
            if ((this.onEnableCompletedDelegate == null)) {
                this.onEnableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableCompleted);
            }
            base.InvokeAsync(this.onBeginEnableDelegate, new object[] {
                        request}, this.onEndEnableDelegate, this.onEnableCompletedDelegate, userState);
        }

        public DisableResponse Disable(DisableRequest request) {
            return base.Channel.Disable(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDisable(DisableRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDisable(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DisableResponse EndDisable(System.IAsyncResult result) {
            return base.Channel.EndDisable(result);
        }
        
        private System.IAsyncResult OnBeginDisable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DisableRequest request = ((DisableRequest)(inValues[0]));
            return this.BeginDisable(request, callback, asyncState);
        }
        
        private object[] OnEndDisable(System.IAsyncResult result) {
            DisableResponse retVal = this.EndDisable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDisableCompleted(object state) {
            if ((this.DisableCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DisableCompleted(this, new DisableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DisableAsync(DisableRequest request) {
            this.DisableAsync(request, null);
        }

        public void DisableAsync(DisableRequest request, object userState) {
            if ((this.onBeginDisableDelegate == null)) {
                this.onBeginDisableDelegate = new BeginOperationDelegate(this.OnBeginDisable);
            }
            if ((this.onEndDisableDelegate == null)) {
                this.onEndDisableDelegate = new EndOperationDelegate(this.OnEndDisable);
            }
            if ((this.onDisableCompletedDelegate == null)) {
                this.onDisableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDisableCompleted);
            }
            base.InvokeAsync(this.onBeginDisableDelegate, new object[] {
                        request}, this.onEndDisableDelegate, this.onDisableCompletedDelegate, userState);
        }

        public CommandResponse Command(CommandRequest request) {
            return base.Channel.Command(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCommand(CommandRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCommand(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CommandResponse EndCommand(System.IAsyncResult result) {
            return base.Channel.EndCommand(result);
        }
        
        private System.IAsyncResult OnBeginCommand(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CommandRequest request = ((CommandRequest)(inValues[0]));
            return this.BeginCommand(request, callback, asyncState);
        }
        
        private object[] OnEndCommand(System.IAsyncResult result) {
            CommandResponse retVal = this.EndCommand(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCommandCompleted(object state) {
            if ((this.CommandCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CommandCompleted(this, new CommandCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CommandAsync(CommandRequest request) {
            this.CommandAsync(request, null);
        }
        
        public void CommandAsync(CommandRequest request, object userState) {
            if ((this.onBeginCommandDelegate == null)) {
                this.onBeginCommandDelegate = new BeginOperationDelegate(this.OnBeginCommand);
            }
            if ((this.onEndCommandDelegate == null)) {
                this.onEndCommandDelegate = new EndOperationDelegate(this.OnEndCommand);
            }
            if ((this.onCommandCompletedDelegate == null)) {
                this.onCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCommandCompleted);
            }
            base.InvokeAsync(this.onBeginCommandDelegate, new object[] {
                        request}, this.onEndCommandDelegate, this.onCommandCompletedDelegate, userState);
        }
        
        public SetDateTimeResponse SetDateTime(SetDateTimeRequest request) {
            return base.Channel.SetDateTime(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDateTime(SetDateTimeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDateTime(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetDateTimeResponse EndSetDateTime(System.IAsyncResult result) {
            return base.Channel.EndSetDateTime(result);
        }
        
        private System.IAsyncResult OnBeginSetDateTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetDateTimeRequest request = ((SetDateTimeRequest)(inValues[0]));
            return this.BeginSetDateTime(request, callback, asyncState);
        }
        
        private object[] OnEndSetDateTime(System.IAsyncResult result) {
            SetDateTimeResponse retVal = this.EndSetDateTime(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetDateTimeCompleted(object state) {
            if ((this.SetDateTimeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetDateTimeCompleted(this, new SetDateTimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetDateTimeAsync(SetDateTimeRequest request) {
            this.SetDateTimeAsync(request, null);
        }

        public void SetDateTimeAsync(SetDateTimeRequest request, object userState) {
            if ((this.onBeginSetDateTimeDelegate == null)) {
                this.onBeginSetDateTimeDelegate = new BeginOperationDelegate(this.OnBeginSetDateTime);
            }
            if ((this.onEndSetDateTimeDelegate == null)) {
                this.onEndSetDateTimeDelegate = new EndOperationDelegate(this.OnEndSetDateTime);
            }
            if ((this.onSetDateTimeCompletedDelegate == null)) {
                this.onSetDateTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDateTimeCompleted);
            }
            base.InvokeAsync(this.onBeginSetDateTimeDelegate, new object[] {
                        request}, this.onEndSetDateTimeDelegate, this.onSetDateTimeCompletedDelegate, userState);
        }
        
        public DeviceInfoResponse DeviceInfo(DeviceInfoRequest request) {
            return base.Channel.DeviceInfo(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeviceInfo(DeviceInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeviceInfo(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DeviceInfoResponse EndDeviceInfo(System.IAsyncResult result) {
            return base.Channel.EndDeviceInfo(result);
        }
        
        private System.IAsyncResult OnBeginDeviceInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DeviceInfoRequest request = ((DeviceInfoRequest)(inValues[0]));
            return this.BeginDeviceInfo(request, callback, asyncState);
        }
        
        private object[] OnEndDeviceInfo(System.IAsyncResult result) {
            DeviceInfoResponse retVal = this.EndDeviceInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeviceInfoCompleted(object state) {
            if ((this.DeviceInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeviceInfoCompleted(this, new DeviceInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeviceInfoAsync(DeviceInfoRequest request) {
            this.DeviceInfoAsync(request, null);
        }
        
        public void DeviceInfoAsync(DeviceInfoRequest request, object userState) {
            if ((this.onBeginDeviceInfoDelegate == null)) {
                this.onBeginDeviceInfoDelegate = new BeginOperationDelegate(this.OnBeginDeviceInfo);
            }
            if ((this.onEndDeviceInfoDelegate == null)) {
                this.onEndDeviceInfoDelegate = new EndOperationDelegate(this.OnEndDeviceInfo);
            }
            if ((this.onDeviceInfoCompletedDelegate == null)) {
                this.onDeviceInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeviceInfoCompleted);
            }
            base.InvokeAsync(this.onBeginDeviceInfoDelegate, new object[] {
                        request}, this.onEndDeviceInfoDelegate, this.onDeviceInfoCompletedDelegate, userState);
        }
        
        public ErrorCatalogResponse ErrorCatalog(ErrorCatalogRequest request) {
            return base.Channel.ErrorCatalog(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginErrorCatalog(ErrorCatalogRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginErrorCatalog(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ErrorCatalogResponse EndErrorCatalog(System.IAsyncResult result) {
            return base.Channel.EndErrorCatalog(result);
        }
        
        private System.IAsyncResult OnBeginErrorCatalog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ErrorCatalogRequest request = ((ErrorCatalogRequest)(inValues[0]));
            return this.BeginErrorCatalog(request, callback, asyncState);
        }
        
        private object[] OnEndErrorCatalog(System.IAsyncResult result) {
            ErrorCatalogResponse retVal = this.EndErrorCatalog(result);
            return new object[] {
                    retVal};
        }
        
        private void OnErrorCatalogCompleted(object state) {
            if ((this.ErrorCatalogCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ErrorCatalogCompleted(this, new ErrorCatalogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ErrorCatalogAsync(ErrorCatalogRequest request) {
            this.ErrorCatalogAsync(request, null);
        }
        
        public void ErrorCatalogAsync(ErrorCatalogRequest request, object userState) {
            if ((this.onBeginErrorCatalogDelegate == null)) {
                this.onBeginErrorCatalogDelegate = new BeginOperationDelegate(this.OnBeginErrorCatalog);
            }
            if ((this.onEndErrorCatalogDelegate == null)) {
                this.onEndErrorCatalogDelegate = new EndOperationDelegate(this.OnEndErrorCatalog);
            }
            if ((this.onErrorCatalogCompletedDelegate == null)) {
                this.onErrorCatalogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnErrorCatalogCompleted);
            }
            base.InvokeAsync(this.onBeginErrorCatalogDelegate, new object[] {
                        request}, this.onEndErrorCatalogDelegate, this.onErrorCatalogCompletedDelegate, userState);
        }

        public StatusEnableResponse StatusEnable(StatusEnableRequest request) {
            return base.Channel.StatusEnable(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStatusEnable(StatusEnableRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStatusEnable(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StatusEnableResponse EndStatusEnable(System.IAsyncResult result) {
            return base.Channel.EndStatusEnable(result);
        }
        
        private System.IAsyncResult OnBeginStatusEnable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            StatusEnableRequest request = ((StatusEnableRequest)(inValues[0]));
            return this.BeginStatusEnable(request, callback, asyncState);
        }
        
        private object[] OnEndStatusEnable(System.IAsyncResult result) {
            StatusEnableResponse retVal = this.EndStatusEnable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStatusEnableCompleted(object state) {
            if ((this.StatusEnableCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StatusEnableCompleted(this, new StatusEnableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void StatusEnableAsync(StatusEnableRequest request) {
            this.StatusEnableAsync(request, null);
        }
        
        public void StatusEnableAsync(StatusEnableRequest request, object userState) {
            if ((this.onBeginStatusEnableDelegate == null)) {
                this.onBeginStatusEnableDelegate = new BeginOperationDelegate(this.OnBeginStatusEnable);
            }
            if ((this.onEndStatusEnableDelegate == null)) {
                this.onEndStatusEnableDelegate = new EndOperationDelegate(this.OnEndStatusEnable);
            }
            if ((this.onStatusEnableCompletedDelegate == null)) {
                this.onStatusEnableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStatusEnableCompleted);
            }
            base.InvokeAsync(this.onBeginStatusEnableDelegate, new object[] {
                        request}, this.onEndStatusEnableDelegate, this.onStatusEnableCompletedDelegate, userState);
        }
    }
}
