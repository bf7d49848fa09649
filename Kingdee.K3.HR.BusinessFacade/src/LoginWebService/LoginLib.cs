namespace Kingdee.K3.HR.BusinessFacade.LoginWebService
{
    using System;
    using System.Data;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    /// <summary>
    /// Client proxy of the login web service (loginlib.asmx): sign-in, sign-out and licence questions, written from its callers in LoginLib.
    /// The web service's address is handed in by the caller (setting k3hrwebservice).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LoginLibSoap", Namespace="http://www.kingdee.com/k3/hr/ats/")]
    public class LoginLib : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public LoginLib(string url) {
            this.Url = url;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/Login", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] Login(string language, string subID, string dbID, string workStation, string domainUser, string user, string password) {
            object[] results = this.Invoke("Login", new object[] {language, subID, dbID, workStation, domainUser, user, password});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/Logout", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Logout(string language, string subID, string dbID, string workStation) {
            object[] results = this.Invoke("Logout", new object[] {language, subID, dbID, workStation});
            return ((bool)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/LicenseInfo", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] LicenseInfo(string language) {
            object[] results = this.Invoke("LicenseInfo", new object[] {language});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/GetLicenseCompany", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLicenseCompany(string language) {
            object[] results = this.Invoke("GetLicenseCompany", new object[] {language});
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/GetComStringByWebServer", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetComStringByWebServer(string language, string comptmentName, string mothedName, object[] args) {
            object[] results = this.Invoke("GetComStringByWebServer", new object[] {language, comptmentName, mothedName, args});
            return ((string)(results[0]));
        }
    }

    /// <remarks/>
    public class LoginCompletedEventArgs : WebServiceCompletedEventArgs<string[]> {

        internal LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class LogoutCompletedEventArgs : WebServiceCompletedEventArgs<bool> {

        internal LogoutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class LicenseInfoCompletedEventArgs : WebServiceCompletedEventArgs<string[]> {

        internal LicenseInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetLicenseCompanyCompletedEventArgs : WebServiceCompletedEventArgs<string> {

        internal GetLicenseCompanyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetComStringByWebServerCompletedEventArgs : WebServiceCompletedEventArgs<string> {

        internal GetComStringByWebServerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }
}
