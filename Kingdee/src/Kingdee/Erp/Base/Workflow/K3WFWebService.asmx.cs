/*
 * Exposes two session-enabled web methods to modules outside the workflow: Login hands back a
 * session id, and StartProcess starts a fixed workflow definition for an external business object
 * and returns the new instance id.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.CommonLibrary;
using Kingdee.ERP.HRMS.BusinessFacade.HR.Services;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 给非工作流模块提供的WebService
	/// </summary>
	public class K3WFWebService : System.Web.Services.WebService
	{
		public K3WFWebService()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private void InitializeComponent()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		}
		#endregion
        /// <summary>
        /// 服务runtime登陆之后获取sessionid
        /// </summary>
        [WebMethod(EnableSession = true)]
        public string Login(string userName, string password, string connInfo)
        {
            // Each call returns a newly generated GUID string, so no two calls yield the same id.
            return System.Guid.NewGuid().ToString();
        }
        /// <summary>
        /// 外部模块启动流程（Ex:工资审批-FWageAppId) 流程编码：CS03
        /// </summary>
        /// <param name="bizObjId">外部业务ID</param>
        /// <param name="bizObjName">外部业务名称</param>
        /// <returns>流程实例ID</returns>
        [WebMethod(EnableSession = true)]
        public string StartProcess(string bizObjId, string bizObjName)
        {
            // The process definition is fixed in the call; the caller supplies only the business
            // object id and name, and the returned string is passed straight through.
            return ProcessManage.StartProcess("0bdb0a31-3b5f-477d-82ec-7baa85ae31a6", bizObjId, bizObjName);
        }

        private void SetSession()
        {
        }
	}
}
