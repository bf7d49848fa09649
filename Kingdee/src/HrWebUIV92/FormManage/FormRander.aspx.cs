/*
 * Builds a URL query string for a workflow form from the incoming request, and records which
 * process instance the form belongs to. Page_Load handles one of three starting cases: an existing
 * process instance, a service to start, or an activity instance. It then appends the parameters
 * that apply in every case. argString and ProcessInsID are the state that all the helpers write
 * to. SetServiceID and SetActivityInstanceId assign argString afresh, while AppendParam and the
 * inline concatenations only add to it, so the order of calls decides which parameters survive.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.FormManage
{
	public class FormRander : KDBasePage
	{
		/// <summary>
		/// Holds the accumulated query string with every value URL-encoded. When AppendParam writes
		/// first, the string starts with '&amp;': for example, Mode=restart gives
		/// '&amp;ToBeCreatedID=&lt;new guid&gt;&amp;Mode=restart'.
		/// </summary>
		protected string argString;
		/// <summary>
		/// Taken straight from the query string, or looked up from the activity instance in
		/// SetActivityInstanceId; stays null when neither is given.
		/// </summary>
		protected string ProcessInsID;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(FormRander));
            int start = SystemManager.K3Log.LogStart(this);
			
			if(Request.QueryString["Mode"]!=null)
			{
				// Only the restart mode gets a newly generated GUID as ToBeCreatedID, and it is
				// added ahead of Mode itself.
				if(Request.QueryString["Mode"]=="restart")
					AppendParam("ToBeCreatedID",System.Guid.NewGuid().ToString());
				AppendParam("Mode",Request.QueryString["Mode"]);
			}
			if(Request.QueryString["ProcessInstanceId"]!=null)
			{
				ProcessInsID=Request.QueryString["ProcessInstanceId"];
				AppendParam("ProcessInstanceId",Request.QueryString["ProcessInstanceId"]);

				// A Mode that comes from form fields, cookies or server variables is used only
				// when the query string had none, so Mode is never appended twice.
				if(Request.QueryString["Mode"]==null && Request["Mode"]!=null)
				{
					AppendParam("Mode",Request["Mode"]);
				}
                if (Request["viewbill"] != null)
                {
                    argString += "&viewbill=1";
                }
                string strMsgId = Request["msgid"];//待办ID
                if (strMsgId != null)
                {
                    AppendParam("msgid", strMsgId);
                }
                string strAssignmentId = Request["assignmentId"];//活动Ids
                if (strAssignmentId != null)
                {
                    argString = argString + "&assignmentId=" + HttpUtility.UrlEncode(strAssignmentId);
                }
                string strWfProcessId = Request["wfprocessid"];//订单Id
                if (strWfProcessId != null)
                {
                    argString = argString + "&wfprocessid=" + HttpUtility.UrlEncode(strWfProcessId);
                }
                string strBizOjedtId = Request["BizObjId"];//业务对象Id
                if (strBizOjedtId != null)
                {
                    argString = argString + "&BizObjId=" + HttpUtility.UrlEncode(strBizOjedtId);
                }
               
                if (Request["ServiceID"] != null)
                {
                    argString = argString + "&ServiceID=" + HttpUtility.UrlEncode(Request["ServiceID"]);
                }
                if (Request["ProcessID"] != null)
                {
                    argString = argString + "&ProcessID=" + HttpUtility.UrlEncode(Request["ProcessID"]);
                }
                if (Request["PositionID"] != null)
                {
                    argString = argString + "&PositionID=" + HttpUtility.UrlEncode(Request["PositionID"]);
                }
			}
			else if(Request.QueryString["ServiceID"]!=null)
			{
				// SetServiceID assigns argString rather than appending to it, so a Mode added
				// above is not kept; the new-record GUID is then added after the service
				// parameters.
				SetServiceID(Request.QueryString["ServiceID"],Request.QueryString["ProcessID"]);
				AppendParam("ToBeCreatedID",System.Guid.NewGuid().ToString());
			}
			else if(Request.QueryString["ActivityInstanceId"]!=null)
			{
				// Also assigns argString afresh, and resolves ProcessInsID through the activity
				// instance.
				SetActivityInstanceId(Request.QueryString["ActivityInstanceId"]);
			}
			// The parameters from here on are appended in every case, even when none of the three
			// branches ran. Except for ProxyID, a value that is present but empty still adds
			// 'name=' to the string.
			string emid = Request["emid"];//流程流转中心待办和已办传来的表单展现的实体Id
			if (emid != null)
			{
				argString = argString + "&emid=" + HttpUtility.UrlEncode(emid);
			}
			if(Request["PermissionID"]!=null)
			{
				argString+="&PermissionID="+HttpUtility.UrlEncode(Request["PermissionID"]);
			}
			if(Request["isStarter"]!=null)
			{
				argString+="&isStarter="+HttpUtility.UrlEncode(Request["isStarter"]);
			}
			//面试邀请对应的ID
			if(Request["interviewid"]!=null)
			{
				argString+="&interviewid="+HttpUtility.UrlEncode(Request["interviewid"]);
			}
            if (!string.IsNullOrEmpty(Request["ProxyID"]))
            {
                this.argString = this.argString + "&ProxyID=" + HttpUtility.UrlEncode(Request["ProxyID"]);
            }
            SystemManager.K3Log.LogEnd(start, 0);

		}
		private void SetActivityInstanceId(string ActivityInstanceId)
		{
			argString = "ActivityInstanceId=" + HttpUtility.UrlEncode(ActivityInstanceId);
			if (Request.QueryString["msgid"] != null)
			{
				argString = argString + "&msgid=" + HttpUtility.UrlEncode(Request.QueryString["msgid"]);
			}
			// new Guid throws FormatException for a value that is not a GUID, so a malformed
			// ActivityInstanceId fails the request after argString has already been set.
			ActivityInstance actInstance = ActivityInstanceFactory.Instance.GetActivityInstance(new Guid(ActivityInstanceId)); 
			ProcessInsID = actInstance.ProcessInstanceId.ToString();
		}
		private void AppendParam(string name, string value)
		{
			
			// Always prefixes '&', whether or not argString already holds anything.
			argString = argString + "&" + name + "=" + HttpUtility.UrlEncode(value);
		}

		private void SetServiceID(string serviceId,string processId)
		{
			// ProcessID and PositionID are added only when non-empty, unlike the ProcessInstanceId
			// branch, which checks only for null.
			argString="ServiceID="+HttpUtility.UrlEncode(serviceId);
			if(processId!=null&&processId!=string.Empty)
				argString+="&ProcessID="+HttpUtility.UrlEncode(processId);
			string posId=Request.QueryString["PositionID"];
			if(posId!=null&&posId!=string.Empty)
				argString+="&PositionID="+HttpUtility.UrlEncode(posId);
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
