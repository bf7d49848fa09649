/*
 * Exposes session-enabled web methods for workflow pages. They create a GUID string, look up
 * employees and return them as one delimited string, and copy a process definition through
 * ProcessManage using the connection info stored in the session.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Web.Security;
using Kingdee.BOS.SystemFramework;
using Kingdee.BF.Base.Security;
using Kingdee.ERP.HRMS.Common.Configuration;
using Kingdee.ERP.HRMS.BFDA.Workflow;
using Kingdee.BOS.DBCommon;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Common;
using Kingdee.BOS.Base;
namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// Summary description for Utility.
	/// </summary>
	public class Utility : System.Web.Services.WebService
	{
		#region IService Members
        public Utility()
		{
             //CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
           
        }
		#endregion
		
		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
		}

		protected override void Dispose(bool disposing)
		{
		}
		#endregion

		[WebMethod(EnableSession=true)]
		public string GetWorkflowTaskDefine(string sId)
		{   
			string connString = Session["ConnectionString"].ToString();
			return "";
		}
        /// <summary>
        /// 获取GUID，用于生成流程
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession=true)]
            public string NewGuid()
        {
            // The default ToString gives the 36-character hyphenated form, and each call yields a
            // new value.
            return Guid.NewGuid().ToString();
        }

        //得到员工的姓名、组织和职位
        [WebMethod(EnableSession=true)]
        public string GetEmployeeInfo(string empIds)
        {
           
            // Ids are comma-separated; empty pieces, as in "a,,b" or after a trailing comma, are
            // skipped below.
            string[]employeeArray=empIds.Split(new char[]{(char)','});
            string result="";

            foreach(string employeeId in employeeArray)
            {
                if(employeeId=="")continue;
                // A piece that is not a GUID makes the Guid constructor throw; an id with no
                // employee is left out of the result.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee=Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new Guid(employeeId));
                if(employee!=null)
                {
                    // Each employee becomes id*name*org unit*primary position followed by |, so
                    // two found employees give "id1*...|id2*...|" and no matches give an empty
                    // string.
                    result=result+employeeId+"*"+employee.Name+"*"+employee.OrgUnitName+"*"+employee.PrimaryPosition.Name+"|";
                }
            }

            return result;
		}

        /// <summary>
        /// 复制流程定义文件
        /// <param name="processId">流程定义的ID</param>
        /// </summary>
        [WebMethod(EnableSession=true)]
        public string CopyProcessDefineById(string processId)
        {
            string newProcId="";
            string msg="";

            ProcessManage pManage=new ProcessManage();
            // The session entry ConnectionInfo is cast to KDConnectionInfo and handed to the copy.
            KDConnectionInfo ci=(KDConnectionInfo)Session["ConnectionInfo"];

            bool isSuccess= pManage.CopyProcessDefineById(ci,processId,out newProcId,out msg);

            // On failure the text in msg is not passed back; callers get null instead of an id.
            if(!isSuccess)
            {
                return null;
            }

            return newProcId;
        }
	}
}
