/*
 * Handles a postback that deletes a workflow item picked on the client. The hidden fields
 * txtTableType and txtItemId choose what to remove, and the outcome is left in protected strings
 * such as sMessage and sDelState for the page markup to read. ProcDef deletes an XPDL document,
 * ProcIns deletes a process instance, and EventLog clears the event audit. All three go through
 * the Client of a new WfClientManager.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	public class WfTableEdit : KDBasePage
	{
		protected HtmlInputHidden txtTableType;
		protected HtmlInputHidden txtItemId;
		protected string ActivityInstanceDeleteSuccess;
		protected string sDelOk="";
		protected string sClearOk="";
		protected string sMessage="";
		protected string sDelState="";
		protected string sItemId="";
		protected string sMsgTitle="";
		protected string sType="";
		protected string errorMsg="";


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Nothing runs on the first GET; resources are loaded first inside this branch so the
			// localized strings exist before the switch copies them.
			if(IsPostBack){
				InitializeMultiLanguageResource();
				Base.Workflow.Client.WfClientManager wfClientMgr = new Base.Workflow.Client.WfClientManager();
				sType = txtTableType.Value;
				sItemId = txtItemId.Value;
				try{
					bool  bDel ;
					switch(sType){
						case "ProcDef":
							// If the delete returns false with a null errorMsg, the inner break is
							// skipped and the item is reported as deleted with state Ok.
							bDel = wfClientMgr.Client.DeleteXpdlDocument(sItemId, out errorMsg);
							if (!bDel)
							{
								if (errorMsg!=null)
								{
									sMessage=errorMsg;
									break;
								}
							}
							sMessage=sDelOk;
							sDelState="Ok";
							break;
						case "ProcIns":
							wfClientMgr.Client.DeleteProcessInstance(sItemId);
							sDelState="Ok";
							sMessage=ActivityInstanceDeleteSuccess;
							break;
						case "EventLog":
							wfClientMgr.Client.ClearEventAudit();
							sMessage=sClearOk;
							sDelState="Ok";
							break;
					}
				}catch (Exception err){
					// On exception sDelState becomes failed while sMessage keeps whatever it held
					// before.
					sDelState="failed";
					base.ShowException(err);
				}
			}
		}
		protected void InitializeMultiLanguageResource()
		{
			this.PrepareResources(typeof(WfTableEdit),true);
			sMsgTitle=Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除", "009001024894");
			sDelOk=Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除成功！", "009001024962");
			sClearOk=Kingdee.ERP.HRMS.Common.HRResource.GetResource("所有日志清除成功！", "009001025214");
			// sMessage starts as the log-cleared text, so an unrecognised sType leaves that
			// message with sDelState still empty.
			sMessage=Kingdee.ERP.HRMS.Common.HRResource.GetResource("所有日志清除成功！", "009001025214").ToString();
			ActivityInstanceDeleteSuccess=Kingdee.ERP.HRMS.Common.HRResource.GetResource("活动实例删除成功！", "009001025215");
		}
		
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
