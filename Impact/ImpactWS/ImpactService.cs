namespace Impact.ImpactWS {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Cryptlex;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="ImpactServiceSoap", Namespace="http://tempuri.org/")]
    public class ImpactService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetLicenseInfoBySerialOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLicenseInfoByIPOperationCompleted;
        
        private System.Threading.SendOrPostCallback LicenseUsageBySerialOperationCompleted;
        
        private System.Threading.SendOrPostCallback LicenseUsageByIPOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConfigXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLocationsXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetConfigXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetLocationsXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback TryAuthOperationCompleted;
        
        private System.Threading.SendOrPostCallback WriteBackupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRulesXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetRulesXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback HasRulesXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearRulesXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetMachinesRulesMergeRequiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckMachineRulesMergeRequiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetMachinesRemoveRulesOnMergeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckMachineRemoveRulesOnMergeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetMachinesRulesClearRequiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckMachineRulesClearRequiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangePasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIPOperationCompleted;
        
        private System.Threading.SendOrPostCallback PingOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSharedLocationsXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSharedLocationsXMLOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
            
        public ImpactService() {
            this.Url = global::Impact.Properties.Settings.Default.Impact_ImpactWS_ImpactService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event GetLicenseInfoBySerialCompletedEventHandler GetLicenseInfoBySerialCompleted;
        
        public event GetLicenseInfoByIPCompletedEventHandler GetLicenseInfoByIPCompleted;
        
        public event LicenseUsageBySerialCompletedEventHandler LicenseUsageBySerialCompleted;
        
        public event LicenseUsageByIPCompletedEventHandler LicenseUsageByIPCompleted;
        
        public event GetConfigXMLCompletedEventHandler GetConfigXMLCompleted;
        
        public event GetLocationsXMLCompletedEventHandler GetLocationsXMLCompleted;
        
        public event SetConfigXMLCompletedEventHandler SetConfigXMLCompleted;
        
        public event SetLocationsXMLCompletedEventHandler SetLocationsXMLCompleted;
        
        public event TryAuthCompletedEventHandler TryAuthCompleted;
        
        public event WriteBackupCompletedEventHandler WriteBackupCompleted;
        
        public event GetRulesXMLCompletedEventHandler GetRulesXMLCompleted;
        
        public event SetRulesXMLCompletedEventHandler SetRulesXMLCompleted;
        
        public event HasRulesXMLCompletedEventHandler HasRulesXMLCompleted;
        
        public event ClearRulesXMLCompletedEventHandler ClearRulesXMLCompleted;
        
        public event SetMachinesRulesMergeRequiredCompletedEventHandler SetMachinesRulesMergeRequiredCompleted;
        
        public event CheckMachineRulesMergeRequiredCompletedEventHandler CheckMachineRulesMergeRequiredCompleted;
        
        public event SetMachinesRemoveRulesOnMergeCompletedEventHandler SetMachinesRemoveRulesOnMergeCompleted;
        
        public event CheckMachineRemoveRulesOnMergeCompletedEventHandler CheckMachineRemoveRulesOnMergeCompleted;
        
        public event SetMachinesRulesClearRequiredCompletedEventHandler SetMachinesRulesClearRequiredCompleted;
        
        public event CheckMachineRulesClearRequiredCompletedEventHandler CheckMachineRulesClearRequiredCompleted;
        
        public event GetDescriptionCompletedEventHandler GetDescriptionCompleted;
        
        public event SetDescriptionCompletedEventHandler SetDescriptionCompleted;
        
        public event ChangePasswordCompletedEventHandler ChangePasswordCompleted;
        
        public event GetIPCompletedEventHandler GetIPCompleted;
        
        public event PingCompletedEventHandler PingCompleted;
        
        public event SetSharedLocationsXMLCompletedEventHandler SetSharedLocationsXMLCompleted;
        
        public event GetSharedLocationsXMLCompletedEventHandler GetSharedLocationsXMLCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLicenseInfoBySerial", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LicenseInfo GetLicenseInfoBySerial(LicenseId lId, MachineId mId) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(184))+((char)(254))+((char)(243))+((char)(184))+((char)(214))+((char)(235))+((char)(247))+((char)(232))+((char)(226))+((char)(213))+((char)(162))+((char)(177))+((char)(236))+((char)(206))+((char)(228))+((char)(231))+((char)(238))+((char)(131))+((char)(145))+((char)(187))+((char)(219))+((char)(219))+((char)(177))+((char)(249))+((char)(163))+((char)(229))+((char)(215))+((char)(236))+((char)(142))+((char)(155))+((char)(177))+((char)(165))+((char)(168))+((char)(156))+((char)(154))+((char)(215))+((char)(202))+((char)(192))+((char)(155))+((char)(188))+((char)(188))+((char)(188))+((char)(181))+((char)(191))+((char)(178))+((char)(167))), new object[] {
                        lId,
                        mId});
            return ((LicenseInfo)(results[0]));
        }
        
        public void GetLicenseInfoBySerialAsync(LicenseId lId, MachineId mId) {
            this.GetLicenseInfoBySerialAsync(lId, mId, null);
        }
        
        public void GetLicenseInfoBySerialAsync(LicenseId lId, MachineId mId, object userState) {
            if ((this.GetLicenseInfoBySerialOperationCompleted == null)) {
                this.GetLicenseInfoBySerialOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseInfoBySerialOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(184))+((char)(254))+((char)(243))+((char)(184))+((char)(214))+((char)(235))+((char)(247))+((char)(232))+((char)(226))+((char)(213))+((char)(162))+((char)(177))+((char)(236))+((char)(206))+((char)(228))+((char)(231))+((char)(238))+((char)(131))+((char)(145))+((char)(187))+((char)(219))+((char)(219))+((char)(177))+((char)(249))+((char)(163))+((char)(229))+((char)(215))+((char)(236))+((char)(142))+((char)(155))+((char)(177))+((char)(165))+((char)(168))+((char)(156))+((char)(154))+((char)(215))+((char)(202))+((char)(192))+((char)(155))+((char)(188))+((char)(188))+((char)(188))+((char)(181))+((char)(191))+((char)(178))+((char)(167))), new object[] {
                        lId,
                        mId}, this.GetLicenseInfoBySerialOperationCompleted, userState);
        }
        
        private void OnGetLicenseInfoBySerialOperationCompleted(object arg) {
            if ((this.GetLicenseInfoBySerialCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenseInfoBySerialCompleted(this, new GetLicenseInfoBySerialCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLicenseInfoByIP", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LicenseInfo GetLicenseInfoByIP(MachineId mId) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(184))+((char)(254))+((char)(243))+((char)(170))+((char)(200))+((char)(228))+((char)(244))+((char)(236))+((char)(239))+((char)(226))+((char)(168))+((char)(173))+((char)(229))+((char)(209))+((char)(230))+((char)(225))+((char)(241))+((char)(189))+((char)(149))+((char)(189))+((char)(216))+((char)(221))+((char)(185))+((char)(253))+((char)(168))+((char)(237))+((char)(209))+((char)(242))+((char)(149))+((char)(155))+((char)(189))+((char)(169))+((char)(174))+((char)(160))+((char)(150))+((char)(209))+((char)(206))+((char)(196))+((char)(151))+((char)(178))+((char)(184))+((char)(250))), new object[] {
                        mId});
            return ((LicenseInfo)(results[0]));
        }
        
        public void GetLicenseInfoByIPAsync(MachineId mId) {
            this.GetLicenseInfoByIPAsync(mId, null);
        }
        
        public void GetLicenseInfoByIPAsync(MachineId mId, object userState) {
            if ((this.GetLicenseInfoByIPOperationCompleted == null)) {
                this.GetLicenseInfoByIPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseInfoByIPOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(184))+((char)(254))+((char)(243))+((char)(170))+((char)(200))+((char)(228))+((char)(244))+((char)(236))+((char)(239))+((char)(226))+((char)(168))+((char)(173))+((char)(229))+((char)(209))+((char)(230))+((char)(225))+((char)(241))+((char)(189))+((char)(149))+((char)(189))+((char)(216))+((char)(221))+((char)(185))+((char)(253))+((char)(168))+((char)(237))+((char)(209))+((char)(242))+((char)(149))+((char)(155))+((char)(189))+((char)(169))+((char)(174))+((char)(160))+((char)(150))+((char)(209))+((char)(206))+((char)(196))+((char)(151))+((char)(178))+((char)(184))+((char)(250))), new object[] {
                        mId}, this.GetLicenseInfoByIPOperationCompleted, userState);
        }
        
        private void OnGetLicenseInfoByIPOperationCompleted(object arg) {
            if ((this.GetLicenseInfoByIPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenseInfoByIPCompleted(this, new GetLicenseInfoByIPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LicenseUsageBySerial", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] LicenseUsageBySerial(string sLicenseMD5) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(227))+((char)(158))+((char)(178))+((char)(149))+((char)(192))+((char)(230))+((char)(254))+((char)(230))+((char)(227))+((char)(235))+((char)(211))+((char)(255))+((char)(252))+((char)(177))+((char)(202))+((char)(240))+((char)(247))+((char)(243))+((char)(249))+((char)(242))+((char)(150))+((char)(190))+((char)(177))+((char)(185))+((char)(176))+((char)(202))+((char)(211))+((char)(183))+((char)(211))+((char)(190))+((char)(196))+((char)(176))+((char)(214))+((char)(159))+((char)(158))+((char)(162))+((char)(189))+((char)(186))+((char)(189))+((char)(150))+((char)(213))+((char)(228))), new object[] {
                        sLicenseMD5});
            return ((int[])(results[0]));
        }
        
        public void LicenseUsageBySerialAsync(string sLicenseMD5) {
            this.LicenseUsageBySerialAsync(sLicenseMD5, null);
        }
        
        public void LicenseUsageBySerialAsync(string sLicenseMD5, object userState) {
            if ((this.LicenseUsageBySerialOperationCompleted == null)) {
                this.LicenseUsageBySerialOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLicenseUsageBySerialOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(227))+((char)(158))+((char)(178))+((char)(149))+((char)(192))+((char)(230))+((char)(254))+((char)(230))+((char)(227))+((char)(235))+((char)(211))+((char)(255))+((char)(252))+((char)(177))+((char)(202))+((char)(240))+((char)(247))+((char)(243))+((char)(249))+((char)(242))+((char)(150))+((char)(190))+((char)(177))+((char)(185))+((char)(176))+((char)(202))+((char)(211))+((char)(183))+((char)(211))+((char)(190))+((char)(196))+((char)(176))+((char)(214))+((char)(159))+((char)(158))+((char)(162))+((char)(189))+((char)(186))+((char)(189))+((char)(150))+((char)(213))+((char)(228))), new object[] {
                        sLicenseMD5}, this.LicenseUsageBySerialOperationCompleted, userState);
        }
        
        private void OnLicenseUsageBySerialOperationCompleted(object arg) {
            if ((this.LicenseUsageBySerialCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LicenseUsageBySerialCompleted(this, new LicenseUsageBySerialCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LicenseUsageByIP", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] LicenseUsageByIP(MachineId mId) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(227))+((char)(133))+((char)(187))+((char)(144))+((char)(198))+((char)(200))+((char)(242))+((char)(224))+((char)(224))+((char)(231))+((char)(211))+((char)(238))+((char)(245))+((char)(172))+((char)(225))+((char)(232))+((char)(250))+((char)(242))+((char)(235))+((char)(242))+((char)(229))+((char)(187))+((char)(201))+((char)(176))+((char)(172))+((char)(173))+((char)(198))+((char)(211))+((char)(196))+((char)(237))+((char)(189))+((char)(220))+((char)(176))+((char)(213))+((char)(163))+((char)(168))+((char)(189))+((char)(232))+((char)(230))+((char)(231))+((char)(165))+((char)(228))+((char)(255))), new object[] {
                        mId});
            return ((int[])(results[0]));
        }
        
        public void LicenseUsageByIPAsync(MachineId mId) {
            this.LicenseUsageByIPAsync(mId, null);
        }
        
        public void LicenseUsageByIPAsync(MachineId mId, object userState) {
            if ((this.LicenseUsageByIPOperationCompleted == null)) {
                this.LicenseUsageByIPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLicenseUsageByIPOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(227))+((char)(133))+((char)(187))+((char)(144))+((char)(198))+((char)(200))+((char)(242))+((char)(224))+((char)(224))+((char)(231))+((char)(211))+((char)(238))+((char)(245))+((char)(172))+((char)(225))+((char)(232))+((char)(250))+((char)(242))+((char)(235))+((char)(242))+((char)(229))+((char)(187))+((char)(201))+((char)(176))+((char)(172))+((char)(173))+((char)(198))+((char)(211))+((char)(196))+((char)(237))+((char)(189))+((char)(220))+((char)(176))+((char)(213))+((char)(163))+((char)(168))+((char)(189))+((char)(232))+((char)(230))+((char)(231))+((char)(165))+((char)(228))+((char)(255))), new object[] {
                        mId}, this.LicenseUsageByIPOperationCompleted, userState);
        }
        
        private void OnLicenseUsageByIPOperationCompleted(object arg) {
            if ((this.LicenseUsageByIPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LicenseUsageByIPCompleted(this, new LicenseUsageByIPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetConfigXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetConfigXML(string sLicenseMD5) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(235))+((char)(154))+((char)(166))+((char)(173))+((char)(196))+((char)(242))+((char)(253))+((char)(231))+((char)(203))+((char)(242))+((char)(244))+((char)(144))+((char)(151))+((char)(136))+((char)(155))+((char)(239))+((char)(160))+((char)(179))+((char)(196))+((char)(188))+((char)(182))+((char)(183))+((char)(194))+((char)(216))+((char)(196))+((char)(138))+((char)(214))+((char)(216))+((char)(247))+((char)(145))+((char)(149))+((char)(149))+((char)(178))+((char)(175))+((char)(199))+((char)(182))+((char)(249))+((char)(205))+((char)(200))+((char)(189))+((char)(180))+((char)(178))), new object[] {
                        sLicenseMD5});
            return ((string)(results[0]));
        }
        
        public void GetConfigXMLAsync(string sLicenseMD5) {
            this.GetConfigXMLAsync(sLicenseMD5, null);
        }
        
        public void GetConfigXMLAsync(string sLicenseMD5, object userState) {
            if ((this.GetConfigXMLOperationCompleted == null)) {
                this.GetConfigXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetConfigXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(235))+((char)(154))+((char)(166))+((char)(173))+((char)(196))+((char)(242))+((char)(253))+((char)(231))+((char)(203))+((char)(242))+((char)(244))+((char)(144))+((char)(151))+((char)(136))+((char)(155))+((char)(239))+((char)(160))+((char)(179))+((char)(196))+((char)(188))+((char)(182))+((char)(183))+((char)(194))+((char)(216))+((char)(196))+((char)(138))+((char)(214))+((char)(216))+((char)(247))+((char)(145))+((char)(149))+((char)(149))+((char)(178))+((char)(175))+((char)(199))+((char)(182))+((char)(249))+((char)(205))+((char)(200))+((char)(189))+((char)(180))+((char)(178))), new object[] {
                        sLicenseMD5}, this.GetConfigXMLOperationCompleted, userState);
        }
        
        private void OnGetConfigXMLOperationCompleted(object arg) {
            if ((this.GetConfigXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetConfigXMLCompleted(this, new GetConfigXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLocationsXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLocationsXML(string sLicenseMD5) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(235))+((char)(154))+((char)(166))+((char)(164))+((char)(176))+((char)(244))+((char)(253))+((char)(231))+((char)(203))+((char)(242))+((char)(244))+((char)(144))+((char)(151))+((char)(136))+((char)(155))+((char)(239))+((char)(160))+((char)(179))+((char)(196))+((char)(188))+((char)(182))+((char)(183))+((char)(194))+((char)(216))+((char)(198))+((char)(162))+((char)(218))+((char)(200))+((char)(189))+((char)(148))+((char)(187))+((char)(194))+((char)(151))+((char)(203))+((char)(183))+((char)(204))+((char)(202))+((char)(216))+((char)(202))+((char)(222))+((char)(177))+((char)(174))+((char)(186))+((char)(180))), new object[] {
                        sLicenseMD5});
            return ((string)(results[0]));
        }
        
        public void GetLocationsXMLAsync(string sLicenseMD5) {
            this.GetLocationsXMLAsync(sLicenseMD5, null);
        }
        
        public void GetLocationsXMLAsync(string sLicenseMD5, object userState) {
            if ((this.GetLocationsXMLOperationCompleted == null)) {
                this.GetLocationsXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLocationsXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(235))+((char)(154))+((char)(166))+((char)(164))+((char)(176))+((char)(244))+((char)(253))+((char)(231))+((char)(203))+((char)(242))+((char)(244))+((char)(144))+((char)(151))+((char)(136))+((char)(155))+((char)(239))+((char)(160))+((char)(179))+((char)(196))+((char)(188))+((char)(182))+((char)(183))+((char)(194))+((char)(216))+((char)(198))+((char)(162))+((char)(218))+((char)(200))+((char)(189))+((char)(148))+((char)(187))+((char)(194))+((char)(151))+((char)(203))+((char)(183))+((char)(204))+((char)(202))+((char)(216))+((char)(202))+((char)(222))+((char)(177))+((char)(174))+((char)(186))+((char)(180))), new object[] {
                        sLicenseMD5}, this.GetLocationsXMLOperationCompleted, userState);
        }
        
        private void OnGetLocationsXMLOperationCompleted(object arg) {
            if ((this.GetLocationsXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLocationsXMLCompleted(this, new GetLocationsXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetConfigXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetConfigXML(string sLicenseMD5, string Password, string ConfigXML) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(199))+((char)(159))+((char)(183))+((char)(156))+((char)(147))+((char)(220))+((char)(225))+((char)(231))+((char)(195))+((char)(204))+((char)(213))+((char)(211))+((char)(150))+((char)(161))+((char)(190))+((char)(231))+((char)(208))+((char)(227))+((char)(192))+((char)(188))+((char)(182))+((char)(175))+((char)(208))+((char)(234))+((char)(205))+((char)(182))+((char)(205))+((char)(238))+((char)(221))+((char)(171))+((char)(163))+((char)(186))+((char)(148))+((char)(210))+((char)(194))+((char)(197))+((char)(166))+((char)(197))+((char)(200))+((char)(171))+((char)(194))+((char)(184))), new object[] {
                        sLicenseMD5,
                        Password,
                        ConfigXML});
            return ((bool)(results[0]));
        }
        
        public void SetConfigXMLAsync(string sLicenseMD5, string Password, string ConfigXML) {
            this.SetConfigXMLAsync(sLicenseMD5, Password, ConfigXML, null);
        }
        
        public void SetConfigXMLAsync(string sLicenseMD5, string Password, string ConfigXML, object userState) {
            if ((this.SetConfigXMLOperationCompleted == null)) {
                this.SetConfigXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetConfigXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(199))+((char)(159))+((char)(183))+((char)(156))+((char)(147))+((char)(220))+((char)(225))+((char)(231))+((char)(195))+((char)(204))+((char)(213))+((char)(211))+((char)(150))+((char)(161))+((char)(190))+((char)(231))+((char)(208))+((char)(227))+((char)(192))+((char)(188))+((char)(182))+((char)(175))+((char)(208))+((char)(234))+((char)(205))+((char)(182))+((char)(205))+((char)(238))+((char)(221))+((char)(171))+((char)(163))+((char)(186))+((char)(148))+((char)(210))+((char)(194))+((char)(197))+((char)(166))+((char)(197))+((char)(200))+((char)(171))+((char)(194))+((char)(184))), new object[] {
                        sLicenseMD5,
                        Password,
                        ConfigXML}, this.SetConfigXMLOperationCompleted, userState);
        }
        
        private void OnSetConfigXMLOperationCompleted(object arg) {
            if ((this.SetConfigXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetConfigXMLCompleted(this, new SetConfigXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetLocationsXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetLocationsXML(string sLicenseMD5, string Password, string LocationsXML) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(199))+((char)(159))+((char)(183))+((char)(156))+((char)(147))+((char)(220))+((char)(225))+((char)(231))+((char)(195))+((char)(204))+((char)(213))+((char)(211))+((char)(150))+((char)(161))+((char)(190))+((char)(231))+((char)(208))+((char)(227))+((char)(192))+((char)(170))+((char)(178))+((char)(166))+((char)(156))+((char)(159))+((char)(154))+((char)(188))+((char)(240))+((char)(148))+((char)(166))+((char)(181))+((char)(214))+((char)(243))+((char)(205))+((char)(210))+((char)(214))+((char)(250))+((char)(254))+((char)(181))+((char)(210))+((char)(231))+((char)(195))+((char)(205))), new object[] {
                        sLicenseMD5,
                        Password,
                        LocationsXML});
            return ((bool)(results[0]));
        }
        
        public void SetLocationsXMLAsync(string sLicenseMD5, string Password, string LocationsXML) {
            this.SetLocationsXMLAsync(sLicenseMD5, Password, LocationsXML, null);
        }
        
        public void SetLocationsXMLAsync(string sLicenseMD5, string Password, string LocationsXML, object userState) {
            if ((this.SetLocationsXMLOperationCompleted == null)) {
                this.SetLocationsXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetLocationsXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(199))+((char)(159))+((char)(183))+((char)(156))+((char)(147))+((char)(220))+((char)(225))+((char)(231))+((char)(195))+((char)(204))+((char)(213))+((char)(211))+((char)(150))+((char)(161))+((char)(190))+((char)(231))+((char)(208))+((char)(227))+((char)(192))+((char)(170))+((char)(178))+((char)(166))+((char)(156))+((char)(159))+((char)(154))+((char)(188))+((char)(240))+((char)(148))+((char)(166))+((char)(181))+((char)(214))+((char)(243))+((char)(205))+((char)(210))+((char)(214))+((char)(250))+((char)(254))+((char)(181))+((char)(210))+((char)(231))+((char)(195))+((char)(205))), new object[] {
                        sLicenseMD5,
                        Password,
                        LocationsXML}, this.SetLocationsXMLOperationCompleted, userState);
        }
        
        private void OnSetLocationsXMLOperationCompleted(object arg) {
            if ((this.SetLocationsXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetLocationsXMLCompleted(this, new SetLocationsXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/TryAuth", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool TryAuth(string sLicenseMD5, string Password, out string LicensedTo) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(236))+((char)(175))+((char)(182))+((char)(183))+((char)(165))+((char)(241))+((char)(242))+((char)(216))+((char)(230))+((char)(243))+((char)(243))+((char)(145))+((char)(179))+((char)(129))+((char)(172))+((char)(252))+((char)(241))+((char)(202))+((char)(237))+((char)(237))+((char)(227))+((char)(178))+((char)(241))+((char)(206))+((char)(216))+((char)(139))+((char)(209))+((char)(211))+((char)(242))+((char)(157))+((char)(156))+((char)(210))+((char)(150))+((char)(182))+((char)(187))+((char)(181))+((char)(197))+((char)(224))+((char)(178))+((char)(197))+((char)(204))), new object[] {
                        sLicenseMD5,
                        Password});
            LicensedTo = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void TryAuthAsync(string sLicenseMD5, string Password) {
            this.TryAuthAsync(sLicenseMD5, Password, null);
        }
        
        public void TryAuthAsync(string sLicenseMD5, string Password, object userState) {
            if ((this.TryAuthOperationCompleted == null)) {
                this.TryAuthOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTryAuthOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(236))+((char)(175))+((char)(182))+((char)(183))+((char)(165))+((char)(241))+((char)(242))+((char)(216))+((char)(230))+((char)(243))+((char)(243))+((char)(145))+((char)(179))+((char)(129))+((char)(172))+((char)(252))+((char)(241))+((char)(202))+((char)(237))+((char)(237))+((char)(227))+((char)(178))+((char)(241))+((char)(206))+((char)(216))+((char)(139))+((char)(209))+((char)(211))+((char)(242))+((char)(157))+((char)(156))+((char)(210))+((char)(150))+((char)(182))+((char)(187))+((char)(181))+((char)(197))+((char)(224))+((char)(178))+((char)(197))+((char)(204))), new object[] {
                        sLicenseMD5,
                        Password}, this.TryAuthOperationCompleted, userState);
        }
        
        private void OnTryAuthOperationCompleted(object arg) {
            if ((this.TryAuthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TryAuthCompleted(this, new TryAuthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/WriteBackup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WriteBackup(string sLicenseMD5, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] abData, string sFilename) {
            this.Invoke(StringCrypt.Decrypt(@""+((char)(176))+((char)(248))+((char)(189))+((char)(171))+((char)(162))+((char)(205))+((char)(222))+((char)(212))+((char)(224))+((char)(235))+((char)(247))+((char)(235))+((char)(225))+((char)(199))+((char)(238))+((char)(215))+((char)(230))+((char)(227))+((char)(172))+((char)(230))+((char)(211))+((char)(211))+((char)(222))+((char)(155))+((char)(175))+((char)(216))+((char)(220))+((char)(226))+((char)(220))+((char)(180))+((char)(250))+((char)(236))+((char)(213))+((char)(134))+((char)(155))+((char)(168))+((char)(183))+((char)(186))+((char)(174))+((char)(170))+((char)(181))), new object[] {
                        sLicenseMD5,
                        abData,
                        sFilename});
        }
        
        public void WriteBackupAsync(string sLicenseMD5, byte[] abData, string sFilename) {
            this.WriteBackupAsync(sLicenseMD5, abData, sFilename, null);
        }
        
        public void WriteBackupAsync(string sLicenseMD5, byte[] abData, string sFilename, object userState) {
            if ((this.WriteBackupOperationCompleted == null)) {
                this.WriteBackupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWriteBackupOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(176))+((char)(248))+((char)(189))+((char)(171))+((char)(162))+((char)(205))+((char)(222))+((char)(212))+((char)(224))+((char)(235))+((char)(247))+((char)(235))+((char)(225))+((char)(199))+((char)(238))+((char)(215))+((char)(230))+((char)(227))+((char)(172))+((char)(230))+((char)(211))+((char)(211))+((char)(222))+((char)(155))+((char)(175))+((char)(216))+((char)(220))+((char)(226))+((char)(220))+((char)(180))+((char)(250))+((char)(236))+((char)(213))+((char)(134))+((char)(155))+((char)(168))+((char)(183))+((char)(186))+((char)(174))+((char)(170))+((char)(181))), new object[] {
                        sLicenseMD5,
                        abData,
                        sFilename}, this.WriteBackupOperationCompleted, userState);
        }
        
        private void OnWriteBackupOperationCompleted(object arg) {
            if ((this.WriteBackupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WriteBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetRulesXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetRulesXML(string LicenseMD5, out string RulesXmlContent) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(236))+((char)(161))+((char)(200))+((char)(162))+((char)(166))+((char)(198))+((char)(232))+((char)(252))+((char)(228))+((char)(225))+((char)(224))+((char)(143))+((char)(170))+((char)(132))+((char)(199))+((char)(252))+((char)(133))+((char)(174))+((char)(181))+((char)(175))+((char)(188))+((char)(144))+((char)(141))+((char)(206))+((char)(204))+((char)(200))+((char)(194))+((char)(175))+((char)(195))+((char)(153))+((char)(192))+((char)(185))+((char)(154))+((char)(175))+((char)(151))+((char)(215))+((char)(181))+((char)(229))+((char)(204))+((char)(189))+((char)(228))+((char)(176))+((char)(189))+((char)(185))), new object[] {
                        LicenseMD5});
            RulesXmlContent = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void GetRulesXMLAsync(string LicenseMD5) {
            this.GetRulesXMLAsync(LicenseMD5, null);
        }
        
        public void GetRulesXMLAsync(string LicenseMD5, object userState) {
            if ((this.GetRulesXMLOperationCompleted == null)) {
                this.GetRulesXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRulesXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(236))+((char)(161))+((char)(200))+((char)(162))+((char)(166))+((char)(198))+((char)(232))+((char)(252))+((char)(228))+((char)(225))+((char)(224))+((char)(143))+((char)(170))+((char)(132))+((char)(199))+((char)(252))+((char)(133))+((char)(174))+((char)(181))+((char)(175))+((char)(188))+((char)(144))+((char)(141))+((char)(206))+((char)(204))+((char)(200))+((char)(194))+((char)(175))+((char)(195))+((char)(153))+((char)(192))+((char)(185))+((char)(154))+((char)(175))+((char)(151))+((char)(215))+((char)(181))+((char)(229))+((char)(204))+((char)(189))+((char)(228))+((char)(176))+((char)(189))+((char)(185))), new object[] {
                        LicenseMD5}, this.GetRulesXMLOperationCompleted, userState);
        }
        
        private void OnGetRulesXMLOperationCompleted(object arg) {
            if ((this.GetRulesXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRulesXMLCompleted(this, new GetRulesXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetRulesXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetRulesXML(string LicenseMD5, string RulesXmlContent) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(243))+((char)(149))+((char)(182))+((char)(178))+((char)(203))+((char)(228))+((char)(222))+((char)(229))+((char)(241))+((char)(231))+((char)(255))+((char)(155))+((char)(192))+((char)(171))+((char)(184))+((char)(253))+((char)(184))+((char)(175))+((char)(203))+((char)(181))+((char)(232))+((char)(254))+((char)(185))+((char)(183))+((char)(223))+((char)(173))+((char)(163))+((char)(191))+((char)(210))+((char)(217))+((char)(235))+((char)(145))+((char)(192))+((char)(211))+((char)(225))+((char)(202))+((char)(188))+((char)(186))+((char)(201))+((char)(221))+((char)(210))), new object[] {
                        LicenseMD5,
                        RulesXmlContent});
            return ((bool)(results[0]));
        }
        
        public void SetRulesXMLAsync(string LicenseMD5, string RulesXmlContent) {
            this.SetRulesXMLAsync(LicenseMD5, RulesXmlContent, null);
        }
        
        public void SetRulesXMLAsync(string LicenseMD5, string RulesXmlContent, object userState) {
            if ((this.SetRulesXMLOperationCompleted == null)) {
                this.SetRulesXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetRulesXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(243))+((char)(149))+((char)(182))+((char)(178))+((char)(203))+((char)(228))+((char)(222))+((char)(229))+((char)(241))+((char)(231))+((char)(255))+((char)(155))+((char)(192))+((char)(171))+((char)(184))+((char)(253))+((char)(184))+((char)(175))+((char)(203))+((char)(181))+((char)(232))+((char)(254))+((char)(185))+((char)(183))+((char)(223))+((char)(173))+((char)(163))+((char)(191))+((char)(210))+((char)(217))+((char)(235))+((char)(145))+((char)(192))+((char)(211))+((char)(225))+((char)(202))+((char)(188))+((char)(186))+((char)(201))+((char)(221))+((char)(210))), new object[] {
                        LicenseMD5,
                        RulesXmlContent}, this.SetRulesXMLOperationCompleted, userState);
        }
        
        private void OnSetRulesXMLOperationCompleted(object arg) {
            if ((this.SetRulesXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetRulesXMLCompleted(this, new SetRulesXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HasRulesXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool HasRulesXML(string LicenseMD5) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(243))+((char)(149))+((char)(182))+((char)(178))+((char)(203))+((char)(228))+((char)(222))+((char)(229))+((char)(241))+((char)(231))+((char)(255))+((char)(155))+((char)(192))+((char)(171))+((char)(184))+((char)(253))+((char)(184))+((char)(175))+((char)(203))+((char)(181))+((char)(232))+((char)(254))+((char)(185))+((char)(183))+((char)(223))+((char)(173))+((char)(163))+((char)(191))+((char)(210))+((char)(217))+((char)(235))+((char)(193))+((char)(154))+((char)(212))+((char)(227))+((char)(231))+((char)(213))+((char)(225))+((char)(226))+((char)(194))), new object[] {
                        LicenseMD5});
            return ((bool)(results[0]));
        }
        
        public void HasRulesXMLAsync(string LicenseMD5) {
            this.HasRulesXMLAsync(LicenseMD5, null);
        }
        
        public void HasRulesXMLAsync(string LicenseMD5, object userState) {
            if ((this.HasRulesXMLOperationCompleted == null)) {
                this.HasRulesXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHasRulesXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(243))+((char)(149))+((char)(182))+((char)(178))+((char)(203))+((char)(228))+((char)(222))+((char)(229))+((char)(241))+((char)(231))+((char)(255))+((char)(155))+((char)(192))+((char)(171))+((char)(184))+((char)(253))+((char)(184))+((char)(175))+((char)(203))+((char)(181))+((char)(232))+((char)(254))+((char)(185))+((char)(183))+((char)(223))+((char)(173))+((char)(163))+((char)(191))+((char)(210))+((char)(217))+((char)(235))+((char)(193))+((char)(154))+((char)(212))+((char)(227))+((char)(231))+((char)(213))+((char)(225))+((char)(226))+((char)(194))), new object[] {
                        LicenseMD5}, this.HasRulesXMLOperationCompleted, userState);
        }
        
        private void OnHasRulesXMLOperationCompleted(object arg) {
            if ((this.HasRulesXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HasRulesXMLCompleted(this, new HasRulesXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearRulesXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ClearRulesXML(string LicenseMD5) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(243))+((char)(149))+((char)(182))+((char)(178))+((char)(203))+((char)(228))+((char)(222))+((char)(229))+((char)(241))+((char)(231))+((char)(255))+((char)(155))+((char)(192))+((char)(171))+((char)(184))+((char)(253))+((char)(184))+((char)(175))+((char)(203))+((char)(181))+((char)(232))+((char)(254))+((char)(185))+((char)(183))+((char)(223))+((char)(173))+((char)(163))+((char)(191))+((char)(210))+((char)(217))+((char)(235))+((char)(168))+((char)(181))+((char)(191))+((char)(210))+((char)(236))+((char)(228))+((char)(208))+((char)(213))+((char)(210))), new object[] {
                        LicenseMD5});
            return ((bool)(results[0]));
        }
        
        public void ClearRulesXMLAsync(string LicenseMD5) {
            this.ClearRulesXMLAsync(LicenseMD5, null);
        }
        
        public void ClearRulesXMLAsync(string LicenseMD5, object userState) {
            if ((this.ClearRulesXMLOperationCompleted == null)) {
                this.ClearRulesXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearRulesXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(243))+((char)(149))+((char)(182))+((char)(178))+((char)(203))+((char)(228))+((char)(222))+((char)(229))+((char)(241))+((char)(231))+((char)(255))+((char)(155))+((char)(192))+((char)(171))+((char)(184))+((char)(253))+((char)(184))+((char)(175))+((char)(203))+((char)(181))+((char)(232))+((char)(254))+((char)(185))+((char)(183))+((char)(223))+((char)(173))+((char)(163))+((char)(191))+((char)(210))+((char)(217))+((char)(235))+((char)(168))+((char)(181))+((char)(191))+((char)(210))+((char)(236))+((char)(228))+((char)(208))+((char)(213))+((char)(210))), new object[] {
                        LicenseMD5}, this.ClearRulesXMLOperationCompleted, userState);
        }
        
        private void OnClearRulesXMLOperationCompleted(object arg) {
            if ((this.ClearRulesXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearRulesXMLCompleted(this, new ClearRulesXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMachinesRulesMergeRequired", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetMachinesRulesMergeRequired(string LicenseMD5, string Password, bool MergeRequired) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(197))+((char)(149))+((char)(190))+((char)(180))+((char)(143))+((char)(209))+((char)(249))+((char)(226))+((char)(210))+((char)(239))+((char)(243))+((char)(133))+((char)(176))+((char)(128))+((char)(203))+((char)(251))+((char)(189))+((char)(167))+((char)(216))+((char)(200))+((char)(207))+((char)(210))+((char)(196))+((char)(201))+((char)(190))+((char)(170))+((char)(206))+((char)(222))+((char)(143))+((char)(189))+((char)(173))+((char)(169))+((char)(169))+((char)(191))+((char)(212))+((char)(227))+((char)(217))+((char)(216))+((char)(204))+((char)(224))+((char)(245))+((char)(215))+((char)(219))), new object[] {
                        LicenseMD5,
                        Password,
                        MergeRequired});
            return ((bool)(results[0]));
        }
        
        public void SetMachinesRulesMergeRequiredAsync(string LicenseMD5, string Password, bool MergeRequired) {
            this.SetMachinesRulesMergeRequiredAsync(LicenseMD5, Password, MergeRequired, null);
        }
        
        public void SetMachinesRulesMergeRequiredAsync(string LicenseMD5, string Password, bool MergeRequired, object userState) {
            if ((this.SetMachinesRulesMergeRequiredOperationCompleted == null)) {
                this.SetMachinesRulesMergeRequiredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetMachinesRulesMergeRequiredOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(197))+((char)(149))+((char)(190))+((char)(180))+((char)(143))+((char)(209))+((char)(249))+((char)(226))+((char)(210))+((char)(239))+((char)(243))+((char)(133))+((char)(176))+((char)(128))+((char)(203))+((char)(251))+((char)(189))+((char)(167))+((char)(216))+((char)(200))+((char)(207))+((char)(210))+((char)(196))+((char)(201))+((char)(190))+((char)(170))+((char)(206))+((char)(222))+((char)(143))+((char)(189))+((char)(173))+((char)(169))+((char)(169))+((char)(191))+((char)(212))+((char)(227))+((char)(217))+((char)(216))+((char)(204))+((char)(224))+((char)(245))+((char)(215))+((char)(219))), new object[] {
                        LicenseMD5,
                        Password,
                        MergeRequired}, this.SetMachinesRulesMergeRequiredOperationCompleted, userState);
        }
        
        private void OnSetMachinesRulesMergeRequiredOperationCompleted(object arg) {
            if ((this.SetMachinesRulesMergeRequiredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetMachinesRulesMergeRequiredCompleted(this, new SetMachinesRulesMergeRequiredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckMachineRulesMergeRequired", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckMachineRulesMergeRequired(string LicenseMD5, MachineId Id, bool ResetFlag) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(216))+((char)(172))+((char)(187))+((char)(178))+((char)(244))+((char)(211))+((char)(225))+((char)(253))+((char)(226))+((char)(249))+((char)(238))+((char)(132))+((char)(181))+((char)(151))+((char)(204))+((char)(246))+((char)(184))+((char)(162))+((char)(217))+((char)(205))+((char)(200))+((char)(195))+((char)(225))+((char)(226))+((char)(185))+((char)(175))+((char)(213))+((char)(219))+((char)(158))+((char)(168))+((char)(184))+((char)(160))+((char)(167))+((char)(186))+((char)(231))+((char)(244))+((char)(248))+((char)(216))+((char)(204))+((char)(208))+((char)(249))+((char)(250))+((char)(191))), new object[] {
                        LicenseMD5,
                        Id,
                        ResetFlag});
            return ((bool)(results[0]));
        }
        
        public void CheckMachineRulesMergeRequiredAsync(string LicenseMD5, MachineId Id, bool ResetFlag) {
            this.CheckMachineRulesMergeRequiredAsync(LicenseMD5, Id, ResetFlag, null);
        }
        
        public void CheckMachineRulesMergeRequiredAsync(string LicenseMD5, MachineId Id, bool ResetFlag, object userState) {
            if ((this.CheckMachineRulesMergeRequiredOperationCompleted == null)) {
                this.CheckMachineRulesMergeRequiredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckMachineRulesMergeRequiredOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(216))+((char)(172))+((char)(187))+((char)(178))+((char)(244))+((char)(211))+((char)(225))+((char)(253))+((char)(226))+((char)(249))+((char)(238))+((char)(132))+((char)(181))+((char)(151))+((char)(204))+((char)(246))+((char)(184))+((char)(162))+((char)(217))+((char)(205))+((char)(200))+((char)(195))+((char)(225))+((char)(226))+((char)(185))+((char)(175))+((char)(213))+((char)(219))+((char)(158))+((char)(168))+((char)(184))+((char)(160))+((char)(167))+((char)(186))+((char)(231))+((char)(244))+((char)(248))+((char)(216))+((char)(204))+((char)(208))+((char)(249))+((char)(250))+((char)(191))), new object[] {
                        LicenseMD5,
                        Id,
                        ResetFlag}, this.CheckMachineRulesMergeRequiredOperationCompleted, userState);
        }
        
        private void OnCheckMachineRulesMergeRequiredOperationCompleted(object arg) {
            if ((this.CheckMachineRulesMergeRequiredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckMachineRulesMergeRequiredCompleted(this, new CheckMachineRulesMergeRequiredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMachinesRemoveRulesOnMerge", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetMachinesRemoveRulesOnMerge(string LicenseMD5, string Password, bool RemoveRequired) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(197))+((char)(149))+((char)(190))+((char)(180))+((char)(143))+((char)(209))+((char)(249))+((char)(226))+((char)(210))+((char)(239))+((char)(243))+((char)(143))+((char)(170))+((char)(128))+((char)(203))+((char)(251))+((char)(189))+((char)(167))+((char)(216))+((char)(200))+((char)(207))+((char)(210))+((char)(196))+((char)(201))+((char)(190))+((char)(170))+((char)(195))+((char)(193))+((char)(133))+((char)(165))+((char)(134))+((char)(130))+((char)(160))+((char)(161))+((char)(188))+((char)(167))+((char)(230))+((char)(213))+((char)(221))+((char)(207))+((char)(193))+((char)(247))+((char)(237))), new object[] {
                        LicenseMD5,
                        Password,
                        RemoveRequired});
            return ((bool)(results[0]));
        }
        
        public void SetMachinesRemoveRulesOnMergeAsync(string LicenseMD5, string Password, bool RemoveRequired) {
            this.SetMachinesRemoveRulesOnMergeAsync(LicenseMD5, Password, RemoveRequired, null);
        }
        
        public void SetMachinesRemoveRulesOnMergeAsync(string LicenseMD5, string Password, bool RemoveRequired, object userState) {
            if ((this.SetMachinesRemoveRulesOnMergeOperationCompleted == null)) {
                this.SetMachinesRemoveRulesOnMergeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetMachinesRemoveRulesOnMergeOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(197))+((char)(149))+((char)(190))+((char)(180))+((char)(143))+((char)(209))+((char)(249))+((char)(226))+((char)(210))+((char)(239))+((char)(243))+((char)(143))+((char)(170))+((char)(128))+((char)(203))+((char)(251))+((char)(189))+((char)(167))+((char)(216))+((char)(200))+((char)(207))+((char)(210))+((char)(196))+((char)(201))+((char)(190))+((char)(170))+((char)(195))+((char)(193))+((char)(133))+((char)(165))+((char)(134))+((char)(130))+((char)(160))+((char)(161))+((char)(188))+((char)(167))+((char)(230))+((char)(213))+((char)(221))+((char)(207))+((char)(193))+((char)(247))+((char)(237))), new object[] {
                        LicenseMD5,
                        Password,
                        RemoveRequired}, this.SetMachinesRemoveRulesOnMergeOperationCompleted, userState);
        }
        
        private void OnSetMachinesRemoveRulesOnMergeOperationCompleted(object arg) {
            if ((this.SetMachinesRemoveRulesOnMergeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetMachinesRemoveRulesOnMergeCompleted(this, new SetMachinesRemoveRulesOnMergeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckMachineRemoveRulesOnMerge", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckMachineRemoveRulesOnMerge(string LicenseMD5, MachineId Id, bool ResetFlag) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(216))+((char)(172))+((char)(187))+((char)(178))+((char)(244))+((char)(211))+((char)(225))+((char)(253))+((char)(226))+((char)(249))+((char)(238))+((char)(150))+((char)(137))+((char)(151))+((char)(204))+((char)(246))+((char)(184))+((char)(162))+((char)(217))+((char)(205))+((char)(200))+((char)(195))+((char)(225))+((char)(226))+((char)(185))+((char)(175))+((char)(213))+((char)(219))+((char)(158))+((char)(161))+((char)(171))+((char)(165))+((char)(168))+((char)(170))+((char)(209))+((char)(179))+((char)(194))+((char)(183))+((char)(194))+((char)(169))+((char)(184))+((char)(233))+((char)(177))), new object[] {
                        LicenseMD5,
                        Id,
                        ResetFlag});
            return ((bool)(results[0]));
        }
        
        public void CheckMachineRemoveRulesOnMergeAsync(string LicenseMD5, MachineId Id, bool ResetFlag) {
            this.CheckMachineRemoveRulesOnMergeAsync(LicenseMD5, Id, ResetFlag, null);
        }
        
        public void CheckMachineRemoveRulesOnMergeAsync(string LicenseMD5, MachineId Id, bool ResetFlag, object userState) {
            if ((this.CheckMachineRemoveRulesOnMergeOperationCompleted == null)) {
                this.CheckMachineRemoveRulesOnMergeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckMachineRemoveRulesOnMergeOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(216))+((char)(172))+((char)(187))+((char)(178))+((char)(244))+((char)(211))+((char)(225))+((char)(253))+((char)(226))+((char)(249))+((char)(238))+((char)(150))+((char)(137))+((char)(151))+((char)(204))+((char)(246))+((char)(184))+((char)(162))+((char)(217))+((char)(205))+((char)(200))+((char)(195))+((char)(225))+((char)(226))+((char)(185))+((char)(175))+((char)(213))+((char)(219))+((char)(158))+((char)(161))+((char)(171))+((char)(165))+((char)(168))+((char)(170))+((char)(209))+((char)(179))+((char)(194))+((char)(183))+((char)(194))+((char)(169))+((char)(184))+((char)(233))+((char)(177))), new object[] {
                        LicenseMD5,
                        Id,
                        ResetFlag}, this.CheckMachineRemoveRulesOnMergeOperationCompleted, userState);
        }
        
        private void OnCheckMachineRemoveRulesOnMergeOperationCompleted(object arg) {
            if ((this.CheckMachineRemoveRulesOnMergeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckMachineRemoveRulesOnMergeCompleted(this, new CheckMachineRemoveRulesOnMergeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMachinesRulesClearRequired", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetMachinesRulesClearRequired(string LicenseMD5, string Password, bool ClearRequired) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(197))+((char)(149))+((char)(190))+((char)(180))+((char)(143))+((char)(209))+((char)(249))+((char)(226))+((char)(210))+((char)(239))+((char)(243))+((char)(143))+((char)(170))+((char)(128))+((char)(203))+((char)(251))+((char)(189))+((char)(167))+((char)(216))+((char)(200))+((char)(207))+((char)(210))+((char)(196))+((char)(201))+((char)(190))+((char)(170))+((char)(195))+((char)(193))+((char)(133))+((char)(181))+((char)(191))+((char)(190))+((char)(191))+((char)(167))+((char)(186))+((char)(218))+((char)(165))+((char)(216))+((char)(237))+((char)(215))+((char)(207))+((char)(205))+((char)(207))+((char)(203))), new object[] {
                        LicenseMD5,
                        Password,
                        ClearRequired});
            return ((bool)(results[0]));
        }
        
        public void SetMachinesRulesClearRequiredAsync(string LicenseMD5, string Password, bool ClearRequired) {
            this.SetMachinesRulesClearRequiredAsync(LicenseMD5, Password, ClearRequired, null);
        }
        
        public void SetMachinesRulesClearRequiredAsync(string LicenseMD5, string Password, bool ClearRequired, object userState) {
            if ((this.SetMachinesRulesClearRequiredOperationCompleted == null)) {
                this.SetMachinesRulesClearRequiredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetMachinesRulesClearRequiredOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(197))+((char)(149))+((char)(190))+((char)(180))+((char)(143))+((char)(209))+((char)(249))+((char)(226))+((char)(210))+((char)(239))+((char)(243))+((char)(143))+((char)(170))+((char)(128))+((char)(203))+((char)(251))+((char)(189))+((char)(167))+((char)(216))+((char)(200))+((char)(207))+((char)(210))+((char)(196))+((char)(201))+((char)(190))+((char)(170))+((char)(195))+((char)(193))+((char)(133))+((char)(181))+((char)(191))+((char)(190))+((char)(191))+((char)(167))+((char)(186))+((char)(218))+((char)(165))+((char)(216))+((char)(237))+((char)(215))+((char)(207))+((char)(205))+((char)(207))+((char)(203))), new object[] {
                        LicenseMD5,
                        Password,
                        ClearRequired}, this.SetMachinesRulesClearRequiredOperationCompleted, userState);
        }
        
        private void OnSetMachinesRulesClearRequiredOperationCompleted(object arg) {
            if ((this.SetMachinesRulesClearRequiredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetMachinesRulesClearRequiredCompleted(this, new SetMachinesRulesClearRequiredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckMachineRulesClearRequired", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckMachineRulesClearRequired(string LicenseMD5, MachineId Id, bool ResetFlag) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(216))+((char)(172))+((char)(187))+((char)(178))+((char)(244))+((char)(211))+((char)(225))+((char)(253))+((char)(226))+((char)(249))+((char)(238))+((char)(150))+((char)(137))+((char)(151))+((char)(204))+((char)(246))+((char)(184))+((char)(162))+((char)(217))+((char)(205))+((char)(200))+((char)(195))+((char)(225))+((char)(226))+((char)(185))+((char)(175))+((char)(213))+((char)(219))+((char)(174))+((char)(183))+((char)(165))+((char)(193))+((char)(190))+((char)(171))+((char)(189))+((char)(178))+((char)(166))+((char)(175))+((char)(173))+((char)(178))+((char)(189))+((char)(243))), new object[] {
                        LicenseMD5,
                        Id,
                        ResetFlag});
            return ((bool)(results[0]));
        }
        
        public void CheckMachineRulesClearRequiredAsync(string LicenseMD5, MachineId Id, bool ResetFlag) {
            this.CheckMachineRulesClearRequiredAsync(LicenseMD5, Id, ResetFlag, null);
        }
        
        public void CheckMachineRulesClearRequiredAsync(string LicenseMD5, MachineId Id, bool ResetFlag, object userState) {
            if ((this.CheckMachineRulesClearRequiredOperationCompleted == null)) {
                this.CheckMachineRulesClearRequiredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckMachineRulesClearRequiredOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(216))+((char)(172))+((char)(187))+((char)(178))+((char)(244))+((char)(211))+((char)(225))+((char)(253))+((char)(226))+((char)(249))+((char)(238))+((char)(150))+((char)(137))+((char)(151))+((char)(204))+((char)(246))+((char)(184))+((char)(162))+((char)(217))+((char)(205))+((char)(200))+((char)(195))+((char)(225))+((char)(226))+((char)(185))+((char)(175))+((char)(213))+((char)(219))+((char)(174))+((char)(183))+((char)(165))+((char)(193))+((char)(190))+((char)(171))+((char)(189))+((char)(178))+((char)(166))+((char)(175))+((char)(173))+((char)(178))+((char)(189))+((char)(243))), new object[] {
                        LicenseMD5,
                        Id,
                        ResetFlag}, this.CheckMachineRulesClearRequiredOperationCompleted, userState);
        }
        
        private void OnCheckMachineRulesClearRequiredOperationCompleted(object arg) {
            if ((this.CheckMachineRulesClearRequiredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckMachineRulesClearRequiredCompleted(this, new CheckMachineRulesClearRequiredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDescription", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetDescription(string sLicenseMD5, string Password, out string Description) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(217))+((char)(155))+((char)(188))+((char)(181))+((char)(190))+((char)(210))+((char)(226))+((char)(214))+((char)(217))+((char)(237))+((char)(228))+((char)(187))+((char)(191))+((char)(189))+((char)(182))+((char)(181))+((char)(191))+((char)(197))+((char)(197))+((char)(236))+((char)(201))+((char)(202))+((char)(217))+((char)(201))+((char)(209))+((char)(197))+((char)(246))+((char)(196))+((char)(195))+((char)(199))+((char)(179))+((char)(218))+((char)(214))+((char)(190))+((char)(178))+((char)(180))+((char)(183))+((char)(188))+((char)(168))+((char)(172))), new object[] {
                        sLicenseMD5,
                        Password});
            Description = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        public void GetDescriptionAsync(string sLicenseMD5, string Password) {
            this.GetDescriptionAsync(sLicenseMD5, Password, null);
        }
        
        public void GetDescriptionAsync(string sLicenseMD5, string Password, object userState) {
            if ((this.GetDescriptionOperationCompleted == null)) {
                this.GetDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDescriptionOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(217))+((char)(155))+((char)(188))+((char)(181))+((char)(190))+((char)(210))+((char)(226))+((char)(214))+((char)(217))+((char)(237))+((char)(228))+((char)(187))+((char)(191))+((char)(189))+((char)(182))+((char)(181))+((char)(191))+((char)(197))+((char)(197))+((char)(236))+((char)(201))+((char)(202))+((char)(217))+((char)(201))+((char)(209))+((char)(197))+((char)(246))+((char)(196))+((char)(195))+((char)(199))+((char)(179))+((char)(218))+((char)(214))+((char)(190))+((char)(178))+((char)(180))+((char)(183))+((char)(188))+((char)(168))+((char)(172))), new object[] {
                        sLicenseMD5,
                        Password}, this.GetDescriptionOperationCompleted, userState);
        }
        
        private void OnGetDescriptionOperationCompleted(object arg) {
            if ((this.GetDescriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDescriptionCompleted(this, new GetDescriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetDescription", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetDescription(string sLicenseMD5, string Password, string Description) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(217))+((char)(155))+((char)(188))+((char)(181))+((char)(190))+((char)(210))+((char)(226))+((char)(214))+((char)(217))+((char)(237))+((char)(228))+((char)(186))+((char)(238))+((char)(241))+((char)(252))+((char)(218))+((char)(196))+((char)(238))+((char)(201))+((char)(216))+((char)(220))+((char)(200))+((char)(203))+((char)(196))+((char)(198))+((char)(219))+((char)(216))+((char)(199))+((char)(212))+((char)(211))+((char)(213))+((char)(234))+((char)(198))+((char)(223))+((char)(196))+((char)(238))+((char)(210))+((char)(210))+((char)(213))+((char)(218))+((char)(220))), new object[] {
                        sLicenseMD5,
                        Password,
                        Description});
            return ((bool)(results[0]));
        }
        
        public void SetDescriptionAsync(string sLicenseMD5, string Password, string Description) {
            this.SetDescriptionAsync(sLicenseMD5, Password, Description, null);
        }
        
        public void SetDescriptionAsync(string sLicenseMD5, string Password, string Description, object userState) {
            if ((this.SetDescriptionOperationCompleted == null)) {
                this.SetDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDescriptionOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(217))+((char)(155))+((char)(188))+((char)(181))+((char)(190))+((char)(210))+((char)(226))+((char)(214))+((char)(217))+((char)(237))+((char)(228))+((char)(186))+((char)(238))+((char)(241))+((char)(252))+((char)(218))+((char)(196))+((char)(238))+((char)(201))+((char)(216))+((char)(220))+((char)(200))+((char)(203))+((char)(196))+((char)(198))+((char)(219))+((char)(216))+((char)(199))+((char)(212))+((char)(211))+((char)(213))+((char)(234))+((char)(198))+((char)(223))+((char)(196))+((char)(238))+((char)(210))+((char)(210))+((char)(213))+((char)(218))+((char)(220))), new object[] {
                        sLicenseMD5,
                        Password,
                        Description}, this.SetDescriptionOperationCompleted, userState);
        }
        
        private void OnSetDescriptionOperationCompleted(object arg) {
            if ((this.SetDescriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetDescriptionCompleted(this, new SetDescriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangePassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangePassword(string sLicenseMD5, string Password, string NewPassword) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(217))+((char)(155))+((char)(188))+((char)(181))+((char)(190))+((char)(210))+((char)(226))+((char)(214))+((char)(217))+((char)(237))+((char)(228))+((char)(159))+((char)(149))+((char)(127))+((char)(184))+((char)(166))+((char)(172))+((char)(180))+((char)(183))+((char)(185))+((char)(247))+((char)(160))+((char)(157))+((char)(128))+((char)(180))+((char)(158))+((char)(162))+((char)(184))+((char)(243))+((char)(173))+((char)(182))+((char)(221))+((char)(190))+((char)(167))+((char)(216))+((char)(223))+((char)(208))+((char)(218))+((char)(222))+((char)(198))+((char)(215))+((char)(249))), new object[] {
                        sLicenseMD5,
                        Password,
                        NewPassword});
            return ((bool)(results[0]));
        }
        
        public void ChangePasswordAsync(string sLicenseMD5, string Password, string NewPassword) {
            this.ChangePasswordAsync(sLicenseMD5, Password, NewPassword, null);
        }
        
        public void ChangePasswordAsync(string sLicenseMD5, string Password, string NewPassword, object userState) {
            if ((this.ChangePasswordOperationCompleted == null)) {
                this.ChangePasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangePasswordOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(217))+((char)(155))+((char)(188))+((char)(181))+((char)(190))+((char)(210))+((char)(226))+((char)(214))+((char)(217))+((char)(237))+((char)(228))+((char)(159))+((char)(149))+((char)(127))+((char)(184))+((char)(166))+((char)(172))+((char)(180))+((char)(183))+((char)(185))+((char)(247))+((char)(160))+((char)(157))+((char)(128))+((char)(180))+((char)(158))+((char)(162))+((char)(184))+((char)(243))+((char)(173))+((char)(182))+((char)(221))+((char)(190))+((char)(167))+((char)(216))+((char)(223))+((char)(208))+((char)(218))+((char)(222))+((char)(198))+((char)(215))+((char)(249))), new object[] {
                        sLicenseMD5,
                        Password,
                        NewPassword}, this.ChangePasswordOperationCompleted, userState);
        }
        
        private void OnChangePasswordOperationCompleted(object arg) {
            if ((this.ChangePasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangePasswordCompleted(this, new ChangePasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetIP", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetIP() {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(208))+((char)(134))+((char)(166))+((char)(167))+((char)(175))+((char)(198))+((char)(221))+((char)(208))+((char)(221))+((char)(212))+((char)(212))+((char)(155))+((char)(150))+((char)(139))+((char)(151))+((char)(202))+((char)(204))+((char)(211))+((char)(218))+((char)(212))+((char)(174))+((char)(253))), new object[0]);
            return ((string)(results[0]));
        }
        
        public void GetIPAsync() {
            this.GetIPAsync(null);
        }
        
        public void GetIPAsync(object userState) {
            if ((this.GetIPOperationCompleted == null)) {
                this.GetIPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIPOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(208))+((char)(134))+((char)(166))+((char)(167))+((char)(175))+((char)(198))+((char)(221))+((char)(208))+((char)(221))+((char)(212))+((char)(212))+((char)(155))+((char)(150))+((char)(139))+((char)(151))+((char)(202))+((char)(204))+((char)(211))+((char)(218))+((char)(212))+((char)(174))+((char)(253))), new object[0], this.GetIPOperationCompleted, userState);
        }
        
        private void OnGetIPOperationCompleted(object arg) {
            if ((this.GetIPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIPCompleted(this, new GetIPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Ping", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Ping(string Input) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(202))+((char)(140))+((char)(164))+((char)(139))+((char)(145))+((char)(213))+((char)(227))+((char)(179))+((char)(175))+((char)(192))+((char)(226))+((char)(255))+((char)(250))+((char)(132))+((char)(196))+((char)(159))+((char)(172))+((char)(148))+((char)(179))+((char)(169))+((char)(166))+((char)(211))+((char)(181))+((char)(138))), new object[] {
                        Input});
            return ((string)(results[0]));
        }
        
        public void PingAsync(string Input) {
            this.PingAsync(Input, null);
        }
        
        public void PingAsync(string Input, object userState) {
            if ((this.PingOperationCompleted == null)) {
                this.PingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPingOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(202))+((char)(140))+((char)(164))+((char)(139))+((char)(145))+((char)(213))+((char)(227))+((char)(179))+((char)(175))+((char)(192))+((char)(226))+((char)(255))+((char)(250))+((char)(132))+((char)(196))+((char)(159))+((char)(172))+((char)(148))+((char)(179))+((char)(169))+((char)(166))+((char)(211))+((char)(181))+((char)(138))), new object[] {
                        Input}, this.PingOperationCompleted, userState);
        }
        
        private void OnPingOperationCompleted(object arg) {
            if ((this.PingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PingCompleted(this, new PingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetSharedLocationsXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetSharedLocationsXML(string LicenseMD5, string XML) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(215))+((char)(147))+((char)(183))+((char)(158))+((char)(167))+((char)(203))+((char)(236))+((char)(229))+((char)(255))+((char)(220))+((char)(228))+((char)(132))+((char)(189))+((char)(177))+((char)(210))+((char)(204))+((char)(195))+((char)(217))+((char)(201))+((char)(206))+((char)(206))+((char)(195))+((char)(213))+((char)(222))+((char)(213))+((char)(176))+((char)(206))+((char)(210))+((char)(184))+((char)(182))+((char)(225))+((char)(217))+((char)(218))+((char)(213))+((char)(232))+((char)(224))+((char)(172))+((char)(191))+((char)(200))+((char)(210))+((char)(211))+((char)(196))+((char)(196))+((char)(214))+((char)(196))+((char)(244))+((char)(223))+((char)(160))+((char)(211))), new object[] {
                        LicenseMD5,
                        XML});
            return ((bool)(results[0]));
        }
        
        public void SetSharedLocationsXMLAsync(string LicenseMD5, string XML) {
            this.SetSharedLocationsXMLAsync(LicenseMD5, XML, null);
        }
        
        public void SetSharedLocationsXMLAsync(string LicenseMD5, string XML, object userState) {
            if ((this.SetSharedLocationsXMLOperationCompleted == null)) {
                this.SetSharedLocationsXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSharedLocationsXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(215))+((char)(147))+((char)(183))+((char)(158))+((char)(167))+((char)(203))+((char)(236))+((char)(229))+((char)(255))+((char)(220))+((char)(228))+((char)(132))+((char)(189))+((char)(177))+((char)(210))+((char)(204))+((char)(195))+((char)(217))+((char)(201))+((char)(206))+((char)(206))+((char)(195))+((char)(213))+((char)(222))+((char)(213))+((char)(176))+((char)(206))+((char)(210))+((char)(184))+((char)(182))+((char)(225))+((char)(217))+((char)(218))+((char)(213))+((char)(232))+((char)(224))+((char)(172))+((char)(191))+((char)(200))+((char)(210))+((char)(211))+((char)(196))+((char)(196))+((char)(214))+((char)(196))+((char)(244))+((char)(223))+((char)(160))+((char)(211))), new object[] {
                        LicenseMD5,
                        XML}, this.SetSharedLocationsXMLOperationCompleted, userState);
        }
        
        private void OnSetSharedLocationsXMLOperationCompleted(object arg) {
            if ((this.SetSharedLocationsXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSharedLocationsXMLCompleted(this, new SetSharedLocationsXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSharedLocationsXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSharedLocationsXML(string LicenseMD5) {
            object[] results = this.Invoke(StringCrypt.Decrypt(@""+((char)(215))+((char)(147))+((char)(183))+((char)(158))+((char)(167))+((char)(203))+((char)(236))+((char)(229))+((char)(255))+((char)(220))+((char)(228))+((char)(132))+((char)(189))+((char)(177))+((char)(210))+((char)(204))+((char)(195))+((char)(217))+((char)(201))+((char)(206))+((char)(206))+((char)(195))+((char)(213))+((char)(222))+((char)(213))+((char)(176))+((char)(206))+((char)(210))+((char)(184))+((char)(182))+((char)(225))+((char)(217))+((char)(218))+((char)(213))+((char)(232))+((char)(224))+((char)(167))+((char)(210))+((char)(213))+((char)(226))+((char)(218))+((char)(209))+((char)(213))+((char)(224))+((char)(211))+((char)(155))+((char)(208))), new object[] {
                        LicenseMD5});
            return ((string)(results[0]));
        }
        
        public void GetSharedLocationsXMLAsync(string LicenseMD5) {
            this.GetSharedLocationsXMLAsync(LicenseMD5, null);
        }
        
        public void GetSharedLocationsXMLAsync(string LicenseMD5, object userState) {
            if ((this.GetSharedLocationsXMLOperationCompleted == null)) {
                this.GetSharedLocationsXMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSharedLocationsXMLOperationCompleted);
            }
            this.InvokeAsync(StringCrypt.Decrypt(@""+((char)(215))+((char)(147))+((char)(183))+((char)(158))+((char)(167))+((char)(203))+((char)(236))+((char)(229))+((char)(255))+((char)(220))+((char)(228))+((char)(132))+((char)(189))+((char)(177))+((char)(210))+((char)(204))+((char)(195))+((char)(217))+((char)(201))+((char)(206))+((char)(206))+((char)(195))+((char)(213))+((char)(222))+((char)(213))+((char)(176))+((char)(206))+((char)(210))+((char)(184))+((char)(182))+((char)(225))+((char)(217))+((char)(218))+((char)(213))+((char)(232))+((char)(224))+((char)(167))+((char)(210))+((char)(213))+((char)(226))+((char)(218))+((char)(209))+((char)(213))+((char)(224))+((char)(211))+((char)(155))+((char)(208))), new object[] {
                        LicenseMD5}, this.GetSharedLocationsXMLOperationCompleted, userState);
        }
        
        private void OnGetSharedLocationsXMLOperationCompleted(object arg) {
            if ((this.GetSharedLocationsXMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSharedLocationsXMLCompleted(this, new GetSharedLocationsXMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, StringCrypt.Decrypt(@""+((char)(240))+((char)(244))+((char)(177))+((char)(160))+((char)(168))+((char)(250))+((char)(253))+((char)(229))+((char)(244))+((char)(244))), System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
