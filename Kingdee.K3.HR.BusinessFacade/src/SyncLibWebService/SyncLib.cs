namespace Kingdee.K3.HR.BusinessFacade.SyncLibWebService
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client proxy of the salary-sync web service (synclib.asmx), written from its caller
    /// SyncLib. The web service's address is handed in by the caller (setting k3hrwebservice).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SyncLibSoap", Namespace="http://www.kingdee.com/k3/hr/ats/")]
    public class SyncLib : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public SyncLib(string url) {
            this.Url = url;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.kingdee.com/k3/hr/ats/UpdatePAEmpInfo", RequestNamespace="http://www.kingdee.com/k3/hr/ats/", ResponseNamespace="http://www.kingdee.com/k3/hr/ats/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdatePAEmpInfo(string sDsn, string language, UpdatePAEmpInfoReason reason, System.Guid empID, out string message) {
            object[] results = this.Invoke("UpdatePAEmpInfo", new object[] {sDsn, language, reason, empID});
            message = ((string)(results[1]));
            return ((bool)(results[0]));
        }
    }

    /// <summary>
    /// 更新人事信息的原因
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.kingdee.com/k3/hr/ats/")]
    public enum UpdatePAEmpInfoReason {
        /// <summary>新员工入职</summary>
        AddNew = 0,
        /// <summary>人员离职</summary>
        Delete = 1,
        /// <summary>个人信息修改</summary>
        CommonInfoModify = 5,
    }
}
