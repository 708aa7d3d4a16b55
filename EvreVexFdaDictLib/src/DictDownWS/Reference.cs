/*
 * SOAP client for a dictionary download service, offering five operations both as blocking calls
 * and as event-based asynchronous calls. A blocking method invokes the operation and casts the
 * first result; an Async method lazily builds a per-operation callback and hands it to
 * InvokeAsync, and that callback wraps the raw completion data in a typed event args object and
 * raises the matching Completed event. The result is read later through the args' Result property,
 * which rethrows the call's error first. The shadowing Url and UseDefaultCredentials properties
 * share one flag so that default credentials switched on for a local endpoint are dropped when the
 * endpoint moves elsewhere.
 */
namespace EvreVex.FdaDictLib.DictDownWS {
    using System.Data;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="DictDownWSSoap", Namespace="http://tempuri.org/")]
    public partial class DictDownWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Null until the first GetSysDateAsync call; after that it holds the delegate InvokeAsync
        /// calls back into, which routes to OnGetSysDateOperationCompleted.
        /// </summary>
        private System.Threading.SendOrPostCallback GetSysDateOperationCompleted;
        
        /// <summary>
        /// Same lazy pattern for DownLoadPub; each operation has its own field, so completions
        /// never reach another operation's handler.
        /// </summary>
        private System.Threading.SendOrPostCallback DownLoadPubOperationCompleted;
        
        /// <summary>
        /// Stays null until GetDownLoadListAsync first runs.
        /// </summary>
        private System.Threading.SendOrPostCallback GetDownLoadListOperationCompleted;
        
        /// <summary>
        /// Callback field for DownLoadDict, created by DownLoadDictAsync while it is still null.
        /// </summary>
        private System.Threading.SendOrPostCallback DownLoadDictOperationCompleted;
        
        /// <summary>
        /// Callback field for GetRegionDict, filled by GetRegionDictAsync on first use.
        /// </summary>
        private System.Threading.SendOrPostCallback GetRegionDictOperationCompleted;
        
        /// <summary>
        /// False only while credentials were set automatically for a local endpoint. Once it is
        /// true, the Url setter leaves credentials alone.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public DictDownWS() {
            // The endpoint comes from application settings at construction time, and credentials
            // are decided from that first value.
            this.Url = global::EvreVex.FdaDictLib.Properties.Settings.Default.FdaDictLib_DictDownWS_DictDownWS;
            // For a local endpoint, default credentials are switched on but the flag stays false.
            // A later change to a non-local Url then switches them off again.
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                // The shadowing setter runs here and marks the flag true, which is why the next
                // line has to put it back.
                this.UseDefaultCredentials = true;
                // Restoring false keeps this automatic choice undoable: a later Url pointing away
                // from local clears the credentials again.
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // For a non-local endpoint the flag is set, so later Url changes never alter the
                // credentials.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <summary>
        /// Hides the base Url so that moving from a local to a remote endpoint does not keep
        /// sending default credentials.
        /// </summary>
        public new string Url {
            // No storage of its own: the value always comes from the base class.
            get {
                return base.Url;
            }
            // When the constructor makes its first assignment, base.Url holds no endpoint yet;
            // IsLocalFileSystemWebService returns false for null or empty, so the credential check
            // is skipped. Example: a local start followed by a remote Url, with no caller choice,
            // leaves UseDefaultCredentials false; local to local keeps it true.
            set {
                // Test base.Url before the assignment below, because afterwards it already holds
                // the new value. Default credentials are dropped only when all three hold: the old
                // endpoint is local, the caller never chose credentials, and the new endpoint is
                // not local.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // Writes the base property directly so the explicit-choice flag stays false.
                    // Going through this.UseDefaultCredentials would mark it as chosen by the
                    // caller.
                    base.UseDefaultCredentials = false;
                }
                // A malformed value throws in the check above only when the first two conditions
                // already hold, because && stops early; otherwise it is stored here unchecked.
                base.Url = value;
            }
        }
        
        /// <summary>
        /// Any assignment through this property counts as the caller's choice and stops the Url
        /// setter from resetting credentials.
        /// </summary>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                // The base value is written before the flag; nothing in this class sets the flag
                // back to false except the constructor.
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GetSysDateCompletedEventHandler GetSysDateCompleted;
        
        /// <remarks/>
        public event DownLoadPubCompletedEventHandler DownLoadPubCompleted;
        
        /// <remarks/>
        public event GetDownLoadListCompletedEventHandler GetDownLoadListCompleted;
        
        /// <remarks/>
        public event DownLoadDictCompletedEventHandler DownLoadDictCompleted;
        
        /// <remarks/>
        public event GetRegionDictCompletedEventHandler GetRegionDictCompleted;
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSysDate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetSysDate() {
            // Blocks until the response arrives. A SOAP fault or transport failure is thrown here.
            // results[0] holds the single return value.
            object[] results = this.Invoke("GetSysDate", new object[0]);
            // results[0] is unboxed straight to DateTime; no time zone or Kind adjustment happens
            // on this side.
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        public void GetSysDateAsync() {
            // Sends a null user state, so the completion handler sees null in UserState.
            this.GetSysDateAsync(null);
        }
        
        /// <remarks/>
        public void GetSysDateAsync(object userState) {
            // The completion callback is created once and reused for every asynchronous call of
            // this operation.
            if ((this.GetSysDateOperationCompleted == null)) {
                this.GetSysDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSysDateOperationCompleted);
            }
            // Returns at once. The callback is posted through the synchronization context captured
            // when the call started, so in a Windows Forms app handlers run on the thread that
            // started the call.
            this.InvokeAsync("GetSysDate", new object[0], this.GetSysDateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised through the callback passed to InvokeAsync. With no subscriber, the result and
        /// any error of the call are discarded without notice.
        /// </summary>
        private void OnGetSysDateOperationCompleted(object arg) {
            // The event is raised only when someone has subscribed by completion time; handlers
            // added later do not see this call.
            if ((this.GetSysDateCompleted != null)) {
                // arg is the InvokeCompletedEventArgs that InvokeAsync hands to the callback; its
                // Results array is passed on without being read.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results, Error, Cancelled and UserState are copied into the typed args;
                // Result is only unpacked when a handler reads it.
                this.GetSysDateCompleted(this, new GetSysDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownLoadPub", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DownLoadPub(string userToken) {
            // userToken is the only argument, and it is sent without any check on this side.
            object[] results = this.Invoke("DownLoadPub", new object[] {
                        userToken});
            // The base64 element is decoded to bytes. A null element gives a null array.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void DownLoadPubAsync(string userToken) {
            // With no state, two overlapping DownLoadPub calls cannot be told apart in their
            // handlers.
            this.DownLoadPubAsync(userToken, null);
        }
        
        /// <remarks/>
        public void DownLoadPubAsync(string userToken, object userState) {
            // Checked for null on every call, but built only once per proxy instance.
            if ((this.DownLoadPubOperationCompleted == null)) {
                this.DownLoadPubOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDownLoadPubOperationCompleted);
            }
            // One-element argument array, in the same order the blocking DownLoadPub uses.
            this.InvokeAsync("DownLoadPub", new object[] {
                        userToken}, this.DownLoadPubOperationCompleted, userState);
        }
        
        private void OnDownLoadPubOperationCompleted(object arg) {
            if ((this.DownLoadPubCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Reading e.Result in a handler returns the decoded bytes, or rethrows the error
                // if the call failed.
                this.DownLoadPubCompleted(this, new DownLoadPubCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDownLoadList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DataSet GetDownLoadList(string userToken) {
            // Blocking call with the token only; on success the reply is deserialized into a new
            // DataSet instance.
            object[] results = this.Invoke("GetDownLoadList", new object[] {
                        userToken});
            // The response is read as a DataSet. Its tables are whatever the service sends.
            return ((DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetDownLoadListAsync(string userToken) {
            // Shorthand for the two-argument overload with a null state.
            this.GetDownLoadListAsync(userToken, null);
        }
        
        /// <remarks/>
        public void GetDownLoadListAsync(string userToken, object userState) {
            if ((this.GetDownLoadListOperationCompleted == null)) {
                this.GetDownLoadListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDownLoadListOperationCompleted);
            }
            // InvokeAsync is given the operation name, which must match the blocking
            // GetDownLoadList, since the call is described from that method's SOAP attributes.
            this.InvokeAsync("GetDownLoadList", new object[] {
                        userToken}, this.GetDownLoadListOperationCompleted, userState);
        }
        
        private void OnGetDownLoadListOperationCompleted(object arg) {
            if ((this.GetDownLoadListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Same forwarding as the other completion handlers; only the args type differs, so
                // Result comes out as a DataSet.
                this.GetDownLoadListCompleted(this, new GetDownLoadListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownLoadDict", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DownLoadDict(string userToken, string dictName, System.DateTime lastDate) {
            // Argument order must match the operation's parameters: userToken, dictName, lastDate.
            object[] results = this.Invoke("DownLoadDict", new object[] {
                        userToken,
                        dictName,
                        lastDate});
            // The decoded dictionary bytes come back unparsed; turning them into records is left
            // to the caller.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void DownLoadDictAsync(string userToken, string dictName, System.DateTime lastDate) {
            // lastDate is a DateTime value, never null, so every request carries a date.
            this.DownLoadDictAsync(userToken, dictName, lastDate, null);
        }
        
        /// <remarks/>
        public void DownLoadDictAsync(string userToken, string dictName, System.DateTime lastDate, object userState) {
            if ((this.DownLoadDictOperationCompleted == null)) {
                this.DownLoadDictOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDownLoadDictOperationCompleted);
            }
            // Same three arguments in the same order as the blocking DownLoadDict.
            this.InvokeAsync("DownLoadDict", new object[] {
                        userToken,
                        dictName,
                        lastDate}, this.DownLoadDictOperationCompleted, userState);
        }
        
        private void OnDownLoadDictOperationCompleted(object arg) {
            if ((this.DownLoadDictCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The userState given to DownLoadDictAsync comes back in e.UserState, which lets a
                // handler tell parallel dictionary downloads apart.
                this.DownLoadDictCompleted(this, new DownLoadDictCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetRegionDict", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetRegionDict(string userToken) {
            // Only the token is sent; the response is decoded from base64 into bytes.
            object[] results = this.Invoke("GetRegionDict", new object[] {
                        userToken});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void GetRegionDictAsync(string userToken) {
            // Null state, as in the other single-argument Async overloads.
            this.GetRegionDictAsync(userToken, null);
        }
        
        /// <remarks/>
        public void GetRegionDictAsync(string userToken, object userState) {
            if ((this.GetRegionDictOperationCompleted == null)) {
                this.GetRegionDictOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRegionDictOperationCompleted);
            }
            // Starts the call without blocking; failures of the exchange surface through e.Error
            // or e.Result, not here.
            this.InvokeAsync("GetRegionDict", new object[] {
                        userToken}, this.GetRegionDictOperationCompleted, userState);
        }
        
        private void OnGetRegionDictOperationCompleted(object arg) {
            if ((this.GetRegionDictCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // GetRegionDictCompleted receives the decoded bytes through e.Result once the
                // handler reads it.
                this.GetRegionDictCompleted(this, new GetRegionDictCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Passes the userState given to the matching Async call straight to the base class,
            // which finds the pending call by that state.
            base.CancelAsync(userState);
        }
        
        /// <summary>
        /// Counts an endpoint as local only when the host name is localhost, in any letter case,
        /// and the port is 1024 or higher. Example: localhost on port 8080 gives true; localhost
        /// with no port uses the scheme default 80 and gives false; a loopback IP address gives
        /// false because only the name is compared.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                // Returns before new Uri, which would throw on null or empty.
                return false;
            }
            // A relative or malformed string makes this constructor throw, so both the Url setter
            // and the class constructor can fail here.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSysDateCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Kept as given and read only through Result.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal, so only code in this assembly creates these args.
        /// </summary>
        internal GetSysDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.DateTime Result {
            get {
                // Throws the call's error, or an InvalidOperationException if it was cancelled. In
                // those cases results may be null, so this check has to come before the index.
                this.RaiseExceptionIfNecessary();
                // Unboxes on every read; no value is cached.
                return ((System.DateTime)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DownLoadPubCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DownLoadPubCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Each read returns the same array instance, so a handler that changes the bytes
                // changes them for every other handler of the event.
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDownLoadListCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDownLoadListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The same DataSet object goes to every handler of the event, so edits made by one
                // handler are visible to the next.
                return ((DataSet)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DownLoadDictCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DownLoadDictCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public byte[] Result {
            get {
                // RaiseExceptionIfNecessary runs on each read, so a failed call throws every time
                // Result is accessed.
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRegionDictCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetRegionDictCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetSysDateCompletedEventHandler(object sender, GetSysDateCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void DownLoadPubCompletedEventHandler(object sender, DownLoadPubCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetDownLoadListCompletedEventHandler(object sender, GetDownLoadListCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void DownLoadDictCompletedEventHandler(object sender, DownLoadDictCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetRegionDictCompletedEventHandler(object sender, GetRegionDictCompletedEventArgs e);
}
