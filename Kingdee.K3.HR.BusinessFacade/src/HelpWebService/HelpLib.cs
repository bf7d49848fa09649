namespace Kingdee.K3.HR.BusinessFacade.HelpWebService
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Threading;
    using System.Net;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="HelpLibSoap", Namespace="http://www.kingdee.com/k3/hr/ats/")]
    public class HelpLib : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ShowHELPOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
        {
            System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)base.GetWebRequest(uri);
            webRequest.Timeout = 15*60*1000;

            return webRequest;
        }

        public HelpLib(string url)
        {
            this.Url = url;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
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
        
        /// <remarks/>
        public event ShowHELPCompletedEventHandler ShowHELPCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/ShowHELP", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ShowHELP(string language, string projectid, int curHwnd, string key, int lngMode, string strSub, int lngType) {
            object[] results = this.Invoke("ShowHELP", new object[] {
                        language,
                        projectid,
                        curHwnd,
                        key,
                        lngMode,
                        strSub,
                        lngType});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ShowHELPAsync(string language, string projectid, int curHwnd, string key, int lngMode, string strSub, int lngType) {
            this.ShowHELPAsync(language, projectid, curHwnd, key, lngMode, strSub, lngType, null);
        }
        
        /// <remarks/>
        public void ShowHELPAsync(string language, string projectid, int curHwnd, string key, int lngMode, string strSub, int lngType, object userState) {
            if ((this.ShowHELPOperationCompleted == null)) {
                this.ShowHELPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnShowHELPOperationCompleted);
            }
            this.InvokeAsync("ShowHELP", new object[] {
                        language,
                        projectid,
                        curHwnd,
                        key,
                        lngMode,
                        strSub,
                        lngType}, this.ShowHELPOperationCompleted, userState);
        }
        
        private void OnShowHELPOperationCompleted(object arg) {
            if ((this.ShowHELPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ShowHELPCompleted(this, new ShowHELPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ShowHELPCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal ShowHELPCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(results[0]));
            }
        }
    }
}
