namespace Kingdee.K3.HR.BusinessFacade.AccountWebService
{
    using System;
    using System.Data;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    /// <summary>
    /// Client proxy of the account web service (accountlib.asmx): companies, accounts and the licensed employee count, written from its callers in AccountLib.
    /// The web service's address is handed in by the caller (setting k3hrwebservice).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AccountLibSoap", Namespace="http://www.kingdee.com/k3/hr/ats/")]
    public class AccountLib : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public AccountLib(string url) {
            this.Url = url;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/GetCompanyList", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetCompanyList(string language) {
            object[] results = this.Invoke("GetCompanyList", new object[] {language});
            return ((System.Data.DataSet)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/GetAccountList", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetAccountList(string language, string companyNumber, string password) {
            object[] results = this.Invoke("GetAccountList", new object[] {language, companyNumber, password});
            return ((System.Data.DataSet)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/GetHRSerciveAcctList", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetHRSerciveAcctList(string language) {
            object[] results = this.Invoke("GetHRSerciveAcctList", new object[] {language});
            return ((System.Data.DataSet)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/GetPortServerAddress", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPortServerAddress(string language) {
            object[] results = this.Invoke("GetPortServerAddress", new object[] {language});
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/GetGrantEmployeeSum", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetGrantEmployeeSum(string language) {
            object[] results = this.Invoke("GetGrantEmployeeSum", new object[] {language});
            return ((int)(results[0]));
        }
    }

    /// <remarks/>
    public class GetCompanyListCompletedEventArgs : WebServiceCompletedEventArgs<System.Data.DataSet> {

        internal GetCompanyListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetAccountListCompletedEventArgs : WebServiceCompletedEventArgs<System.Data.DataSet> {

        internal GetAccountListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetHRSerciveAcctListCompletedEventArgs : WebServiceCompletedEventArgs<System.Data.DataSet> {

        internal GetHRSerciveAcctListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetPortServerAddressCompletedEventArgs : WebServiceCompletedEventArgs<string> {

        internal GetPortServerAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public class GetGrantEmployeeSumCompletedEventArgs : WebServiceCompletedEventArgs<int> {

        internal GetGrantEmployeeSumCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(results, exception, cancelled, userState) {
        }
    }
}
