/*
 * Opens a recruitment notice message for a department. If the message is unhandled and its task is
 * no longer valid today, the page marks it handled, alerts and closes. Otherwise, when req is
 * "yes", it makes sure a ReqApplication keyed by the message ID exists and redirects to
 * ReqPositionList with the application, notice and department; any other req value just closes the
 * window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	///		ReqNoticeInfo 的摘要说明。
	/// </summary>
	public class ReqNoticeInfo : Kingdee.HR.Base.KDBasePage
	{
		#region Web 窗体设计器生成的代码
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden noticeid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(ReqNoticeInfo), true);
			noticeid.Value=Request["noticeid"];
			this.ViewState["MsgID"]=Request["MsgID"];
	  
			// The expiry check runs only when both noticeid and MsgID are non-empty.
			if(noticeid.Value.Length>0 && Request["MsgID"]!=null && Request["MsgID"].Length>0)
			{
				Message msg=new Message(new Guid(Request["MsgID"]));
				// Only an unhandled message whose task fails IsValidTask for today is treated as
				// expired; handled messages go on to the request step.
				if(!msg.IsDeal && !ReqRecruit.IsValidTask(new Guid(noticeid.Value),DateTime.Today))
				{
					Message.UpdateDealStatus(new Guid(Request["MsgID"]));
					string cmd1="alert('{0}');window.close();";
					cmd1=string.Format(cmd1,HRResource.GetResource("该任务已经过期不能再处理了，点击确定系统将把这条任务转移成为“已处理”任务！", "009039047539"));
					this.ltscript.Text=cmd1;
					return;
				} 
			}
			User user=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
			// From here on, noticeid, DeptID and MsgID must all be valid GUIDs; a missing MsgID
			// makes the ViewState lookup below throw.
			Guid noticeIDpara=new Guid(noticeid.Value);
			Guid deptIDpara=new Guid(Request["DeptID"]);
			Department dept=new Department(deptIDpara);
			string unitCode=((OrganizationalUnit)dept.Company).Code;
			string name=((OrganizationalUnit)dept).Name+HRResource.GetResource("用工申请【", "009039047538")+DateTime.Now.ToString()+HRResource.GetResource("】", "009039044756");//用工申请人名称
			DateTime fromDatepara=DateTime.Parse("1900-1-1");
			DateTime toDatepara=DateTime.Parse("1900-1-1");
			// The application reuses the message's ID, so the IsExist check makes repeated
			// openings of one message reuse a single application.
			Guid id=new Guid(this.ViewState["MsgID"].ToString());
			if(Request["req"]=="yes")
			{
				if(!ReqApplication.IsExist(this.ViewState["MsgID"].ToString()))
				{
					ReqApplication request=new ReqApplication();
					request.ID=id;
					request.NoticeID=noticeIDpara;
					request.Name=name;
					request.UnitID=deptIDpara;
					request.AppType=ReqAppType.Plan; 
					request.Status=ReqAppStatus.Submitting; 
					request.CreateDate=DateTime.Now;
					request.ApproveDate=DateTime.Now;
					request.Save(); 
				}
				string targetURL="ReqPositionList.aspx?appid="+id.ToString()+"&flag=message&noticeid="+noticeid.Value+"&deptid=KD01&uid="+deptIDpara.ToString();
				this.ltscript.Text="location.href = '"+targetURL+"';";
			}
			else
				this.ltscript.Text="window.close();";
		}

		#region 代码生成
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#endregion


	}
}
