using Kingdee.ERP.HRMS.Common;
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessFacade.CommonSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.KDSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OperateSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SalarySystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.Entities;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Organization;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.KDHRUserControl;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ReqPositionList 的摘要说明。
	/// </summary>
	public class ReqPositionList : KDBasePage
	{
        protected string AppId = "";//主键
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton LbApprove;
		protected System.Web.UI.WebControls.LinkButton LbNoNeed;
		protected string Status = "";//状态

        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected LinkButton LbDelete;
        protected HtmlInputHidden Selects;
        protected HtmlInputHidden Condition;
        protected LinkButton LbQuery;
        protected HtmlInputHidden hidpids;
        protected HtmlInputHidden UseWorkFlow;
        protected HtmlInputHidden mflag;
        protected HtmlInputHidden noticeid;
        protected HtmlInputHidden deptid;
        protected HtmlInputHidden uid;
        protected HtmlInputHidden messageid;
        protected HtmlInputHidden dealflag;

        protected string AppDeptCode = "";
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        protected string AppType
        {
            get { return (string)ViewState["AppType"]; }
            set { ViewState["AppType"] = value; }
        }

		#region Web 窗体设计器生成的代码

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			string cond = Condition.Value;
			if (cond == "")
			{
				cond = "|";
			}
			string[] arrcondition = cond.Split('|');
			KDGrid1.Columns[1].HeaderText = HRResource.GetResource("申请职位", "009039047478");
			KDGrid1.Columns[2].HeaderText = HRResource.GetResource("职位所在组织", "009039047479");
			KDGrid1.Columns[3].HeaderText = HRResource.GetResource("人数", "009039046915");
			KDGrid1.Columns[4].HeaderText = HRResource.GetResource("生效时间", "009039047480");
			KDGrid1.Columns[5].HeaderText = HRResource.GetResource("规划性质", "009039046917");
			KDGrid1.DataSource = this.GetDatasource(arrcondition[0], arrcondition[1]);
			KDGrid1.DataKeyField = "ID";
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ReqPositionList));
			AppId = Request["appid"];

            MyBanner1.text = HRResource.GetResource("申请职位", "009039047478");
            if (AppId != null)
            {
                ReqApplication app = new ReqApplication(new Guid(AppId));
                AppDeptCode = app.UnitCode;

                Status = app.Status.ToString();
            }
			if (!IsPostBack)
			{
                mflag.Value = Request["flag"];
                if (Request["apptype"] != null)
                {
                    AppType = Request["apptype"];
                }
                else
                {
                    AppType = "1";
                }
                Kingdee.ERP.HRMS.Human.Service service = ServiceFactory.Instance.GetService(new Guid("2260C7D0-9A6B-4905-A277-31DCAC29E4E1"));
               
                if (service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2)
                {
                    UseWorkFlow.Value = "1";
                }
                else
                {
                    UseWorkFlow.Value = "0";
                }
                noticeid.Value = Request["noticeid"];
                deptid.Value = Request["deptid"];
                uid.Value = Request["uid"];
                messageid.Value = AppId;
                if (AppId != null && mflag.Value == "message")
                {
                    Message msg = new Message(new Guid(messageid.Value));
                    if (msg.IsDeal)
                    {
                        dealflag.Value = "true";
                    }
                }
                
				KDGrid1.DataBind();
			}
		}

		protected ICollection GetDatasource(string condition, string sort)
		{
			return ReqPosition.GetRelatedList(AppId, condition, sort);
		}

		override protected void OnInit(EventArgs e)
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
			this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
			this.LbDelete.Click += new EventHandler(this.LbDelete_Click);
			this.LbQuery.Click += new EventHandler(this.LbQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.LbApprove.Click += new System.EventHandler(this.LbApprove_Click);
			this.LbNoNeed.Click += new System.EventHandler(this.LbNoNeed_Click);
		}
		#endregion


		protected string GetDeptName(ReqPosition unit)
		{
			return unit.ApplyOrg;
		}

		protected string GetOwnDeptName(ReqPosition unit)
		{
			if (unit.UnitID == System.Guid.Empty)//没有选择机构
			{
				return "--";
			}
			return unit.OwnOrg.FullName;
		}

		public string GetPosName(ReqPosition unit)
		{
			if(unit.PositionID == Guid.Empty)
			{
				return unit.PositionName;
			}
			else
			{
				return unit.ApplyPosition.Name;
			}         
		}

		protected string GetEnableDate(ReqPosition unit)
		{
			return CodeConvert.GetFormatDateTime(unit.EnableDate, 0);
		}

		protected string GetRequirementType(ReqPosition unit)
		{
            return CodeConvert.GetRequirementType(unit.ReqType);
		}

        private void LbNoNeed_Click(object sender, System.EventArgs e)
        {
            if (new Message(new Guid(AppId)).RecieverID != WebUtils.CurrentUser.ID) return;//申请ID即发给部门负责人的任务消息ID（ReqNoticeInfo），只处理当前用户的任务
            Message.UpdateDealStatus(new Guid(AppId));
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            ReqApplication app = new ReqApplication(new Guid(AppId));
            Guid userid = app.UnitID;
            ReqRecruitNotice.SetReplyStatus(app.NoticeID, userid, 2);
            app.Delete();
            closewindow();
        }

		private void LbApprove_Click(object sender, System.EventArgs e)
		{
            if (new Message(new Guid(AppId)).RecieverID != WebUtils.CurrentUser.ID) return;//同 LbNoNeed_Click：只处理当前用户的任务
            Message.UpdateDealStatus(new Guid(AppId));
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            ReqApplication app = new ReqApplication(new Guid(AppId));
            Guid userid = app.UnitID;
            ReqRecruitNotice.SetReplyStatus(app.NoticeID, userid, 1);
            System.Collections.ArrayList list = ReqPosition.GetRelatedList(AppId, "", "");
            foreach (ReqPosition pos in list)
            {
                pos.ApproveStatus = 1;
                pos.Save();
            }

            app.Status = 1;
            app.Save();
            closewindow();
		}

        private void closewindow()
        {
            //脚本返回 
            ltscript.Text = "pagereturnvalue=true;window.close();";
        }
		protected string GetNumber(ReqPosition unit)
		{
			int type = unit.ReqType;
			string ss = unit.ReqNumber.ToString();

			string ret = "";
			switch (type)
			{
                case 0:
                case 2:
                    ret = ss;
                    break;
                case 1:
				ret = "-" + ss;
					break;
				case 3:
					ret = "--";
					break;
                case 4:
				ret = unit.ReqNumber.ToString() + "/" + unit.ReqEmpNumber.ToString() + "/" + unit.ReqTempEmpNumber.ToString();
					break;
                case 5:
				ret = "-" + unit.ReqNumber.ToString() + "/-" + unit.ReqEmpNumber.ToString() + "/-" + unit.ReqTempEmpNumber.ToString();
					break;
			}
            ret = ret.Replace("-0","0");
			return ret;
		}
		
		private void LbQuery_Click(object sender, System.EventArgs e)
		{
			KDGrid1.DataBind();
		}


		private void LbDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				ReqPosition.Deletes(Selects.Value);
			}
			catch (Exception ex)
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ex.StackTrace));
			}
			KDGrid1.DataBind();
		}
	}
}
