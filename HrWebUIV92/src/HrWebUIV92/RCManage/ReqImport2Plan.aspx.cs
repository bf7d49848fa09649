/*
 * Lets a user import selected position requests into an HR plan that has not yet been submitted,
 * chosen from a dropdown. Page_Load fills the dropdown and lists the selected requests' position
 * names on the first load. btnOK_Click then walks the same comma-separated ItemsID request
 * parameter and adds one HRPlanPosition for each request not already in the plan. It also marks
 * each imported request as submitted. When at least one row is added, a script closes the window;
 * otherwise a notice naming the plan is shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ReqImport2Plan 的摘要说明。
	/// </summary>
	public class ReqImport2Plan : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.DropDownList hrplandrp;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
		protected System.Web.UI.WebControls.DropDownList AAPP_DDL;
		protected System.Web.UI.WebControls.Literal ltscript;
		/// <summary>
		/// Plan list bound to hrplandrp; it is filled only on the first load, so it is null on
		/// postbacks.
		/// </summary>
		protected DataTable dt;
		/// <summary>
		/// Set to "false" only when there are no unsubmitted plans; otherwise it stays null.
		/// </summary>
		protected string flag;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(ReqImport2Plan), true);
			if (!IsPostBack)
			{
				// 在此处放置用户代码以初始化页面
				string[] codes=WebUtils.GetPermissionCode(new Guid("73a6f418-1121-4756-a04f-fbae8d854c4a"));
				// Offers only plans not yet submitted, limited by the permission codes for the
				// fixed permission GUID.
				dt=HRPlan.GetNotSubmitList(codes);
				this.hrplandrp.DataSource=dt;
				this.hrplandrp.DataTextField="Name";
				this.hrplandrp.DataValueField="ID";
				this.hrplandrp.DataBind();
				// With no plan to import into, the OK button is hidden, so btnOK_Click, which
				// reads hrplandrp.SelectedItem, cannot run against an empty list.
				if(dt.Rows.Count==0)
				{
					btnOK.Visible=false;
					flag="false";
				}
				string strItems="";
				string ItemsIDs=Request.Params["ItemsID"];
				// ItemsID must be present and every comma-separated entry must be a GUID,
				// otherwise Split or the Guid constructor throws. Names are joined with "<br>", so
				// two requests give "A<br>B<br>".
				foreach(string strItem in ItemsIDs.Split(','))
				{ReqPosition item=new ReqPosition(new Guid(strItem));
				if(item!=null)
				{
					strItems=strItems+item.PositionName+"<br>";
				}
				else
				{
					throw new Exception(strItem);
				}
				}
				ltDeleteItemInfo.Text=strItems;
				this.ViewState["SelectedIDs"]=ItemsIDs;
			}
		}

		#region Web Form 设计器生成的代码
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
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgHightLevel.Text=HRResource.GetResource("高级>>", "009039044325");
			this.btnOK.Text=HRResource.GetResource("确定", "009039044261");

		}


		#endregion
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string backMsg="";
			string warnMsg=HRResource.GetResource("操作成功！", "009039047523");
			bool isExists;
			int count=0;
			try
			{
				foreach(string strItem in Request.Params["ItemsID"].Split(','))
				{
					ReqPosition reqPosition;
					reqPosition=new ReqPosition(new Guid(strItem));
					if(reqPosition!=null)
					{
						Guid HRPlanID=new Guid(hrplandrp.SelectedItem.Value);
						// New-position requests have no existing position, so a duplicate is found
						// by name within the chosen plan; other requests compare PositionID. Both
						// checks also receive the request's own ID.
						if(reqPosition.ReqType==ReqPosType.NewPosition)
						{//导入新增的职位
							isExists=HRPlanPosition.IsExistPosName(reqPosition.PositionName,HRPlanID,reqPosition.ID);
						}
						else
						{
							isExists=HRPlanPosition.IsExistPosID(reqPosition.PositionID,HRPlanID,reqPosition.ID);
						}
						string positionName="";
						positionName=reqPosition.PositionName;
						// Requests that modify an existing position may carry no name, so the name
						// is taken from the Position record.
						if(positionName==null||positionName==string.Empty)
						{//修改的职位
							Position posi=new Position(reqPosition.PositionID);
							positionName=posi.Name;
						}
						if(!isExists)
						{
							count++;
							Guid newID=Guid.NewGuid();
							HRPlanPosition hp=new HRPlanPosition();
							hp.ID=newID;
							hp.UnitID=reqPosition.UnitID;//部门
							hp.PositionName=positionName;//职位名称
							hp.PositionID=reqPosition.PositionID;//职位ID
							hp.PlanEmpNumber=reqPosition.ReqEmpNumber;//编制人数
							hp.PlanNumber=reqPosition.ReqNumber;//正式员工数
							hp.PlanTempEmpNumber=reqPosition.ReqTempEmpNumber;//临时员工数
							hp.PlanType=reqPosition.ReqType;//类型
							hp.PositionDesc=reqPosition.PositionDesc;
							hp.Reason=reqPosition.Reason;
							// Imported rows always start as Draft for both update and approval
							// status, with Traditional origin and ReqID linking back to the
							// request.
							hp.PlanOrigin=PlanOrigin.Traditional;
							hp.HRPlanID=HRPlanID;
							hp.UpdateStatus=UpdateStatus.Draft;
							hp.ApproveStatus=ApproveStatus.Draft;
							hp.EnableDate=reqPosition.EnableDate;
							hp.CreateDate=reqPosition.CreateDate;
							hp.ReqID=reqPosition.ID;
							hp.IsPricipalPos=reqPosition.IsPricipalPos;
							hp.Save();
							//对选择导入到人力规划的职位缺编进行申请状态修改以便不会对该职位重复申请;
							reqPosition.UpdateStatus=(int)PositionUpdateStatus.Submit;
							reqPosition.Save();
							if(backMsg!="")
								backMsg=backMsg+",";
							backMsg=backMsg+positionName;
						}
					}
				}
				// count stays 0 when every selected request was already in the plan, so nothing
				// was saved and the window stays open with a notice.
				if(count==0)
				{
					warnMsg=string.Format(HRResource.GetResource("人力规划[{0}]中已存在对所选职位的申请!", "009039050352"),this.hrplandrp.SelectedItem.Text);
					this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
						ShowMessage.ShowMsg("notice","",warnMsg,warnMsg));
				}
				else
				{
					WindowClose();
				}
			}
			catch(Exception ex)
			{
				// Any failure lands here, including a bad GUID or no selected plan; rows saved
				// before the failure stay saved.
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",HRResource.GetResource("操作失败!", "009039044445"),ex.StackTrace));
			}
		}
		private void WindowClose()
		{
			// Called only after at least one row was added; the script sets m_dictReturn to true
			// before window.close().
			this.ltscript.Text="m_dictReturn = true;window.close();";
		}
	}
}
