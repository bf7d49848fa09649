/*
 * Lists the training classes of one plan in a grid, with query and delete buttons. The plan id and
 * status come from the query string on the first request and are kept in hidden fields, so every
 * later bind and postback reads the plan id from hdPlanId. The grid pulls its rows through the
 * GetDataSource event, which calls GetDatasource with the filter in hdCondition. Each request also
 * builds Code from the user's permission ranges, sets MsgStatus from an optional message id, and
 * sets display from the plan's attachments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Utils;
using Kingdee.ERP.HRMS.Attendence.WebControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;


namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainPlanClassList 的摘要说明。
	/// </summary>
	public class TrainPlanClassList : Kingdee.HR.Base.KDBasePage
	{
		//页面控件声明
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbnQuery;
		protected System.Web.UI.WebControls.LinkButton lbnDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanStatus;
		protected int display;

		//公用变量
		protected string Code="";		
		protected string MsgStatus="";		
		
		#region 页面控制

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid1.DataSource = GetDatasource(hdCondition.Value);
			KDGrid1.DataKeyField = "ID";
		}		
		
		//初始化表格		
		private void InitialGrid()
		{
			KDGrid1.Columns[1].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程名称","009039044396");
			KDGrid1.Columns[2].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程类别","009039044404");
			KDGrid1.Columns[3].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("计划课时","009039045968");
			KDGrid1.Columns[4].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程总费用","009039045959");
			KDGrid1.Columns[5].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("计划开始日期","009039045118");
			KDGrid1.Columns[6].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("计划结束日期","009039045119");
			KDGrid1.Columns[7].HeaderText	= Kingdee.ERP.HRMS.Common.HRResource.GetResource("实施状态","009039045960");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(TrainPlanClassList));			
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训课程管理", "009039045054"); 
			
			if (!this.Page.IsPostBack)
			{
				InitialGrid();
			
				// These are read only on the first request. On postbacks the hidden fields carry
				// the values back, so GetDatasource and the delete still see the same plan.
				hdPlanId.Value = Request["PlanID"];
				hdPlanStatus.Value = Request["PlanStatus"];				
				
				KDGrid1.RequireGenerateAttributes.Add("itemClassID", "ClassID");
                KDGrid1.RequireGenerateAttributes.Add("itemName", "ClassName");
				KDGrid1.RequireGenerateAttributes.Add("itemExecuteStatus", "ExecuteStatus");

				KDGrid1.AutoSort = true;
				KDGrid1.DataBind();
			}

			Guid mainPage = new Guid("b6cf1804-7d55-4139-835b-2e8142e062a0");
			string[] rge = WebUtils.GetUserPermissionRanges(mainPage);                   
			// Joins the permission ranges with commas, so {A, B, C} becomes "A,B,C". An empty
			// array leaves Code as the empty string.
			int ecode=0;
			for(ecode =0 ;ecode<rge.Length ; ecode++)
			{
				if( ecode == rge.Length-1 )
				{
					Code += rge[ecode];
				}
				else
				{
					Code = Code + rge[ecode] + "," ;
				}
			}
			#region 消息中心处理未完成的单据  单据审核页面打开必走代码
			if (Request["msgid"] != null)
			{
				// A msgid that is not a valid GUID makes the Guid constructor throw here.
				Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message msg =new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message(new Guid(Request["msgid"]));
				if (msg!=null && msg.IsDeal != true)
				{
					// MsgStatus stays empty unless the message is not yet dealt with.
					this.MsgStatus = "0";
				}
			}
			#endregion

			// Only in view mode without viewbill, display becomes 1 when the plan has at least one
			// attachment of source type TrainPlan, and 0 otherwise. In every other case it keeps
			// its default of 0.
			if(Request["view"] =="1" && Request["viewbill"] == null)
			{
				string sourceType = "TrainPlan";
				DataTable table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile.GetListBySourceId(sourceType,hdPlanId.Value);
				if (table.Rows.Count!=0)
				{
					this.display = 1;
				}
				else
				{
					this.display = 0;
				
				}
			}
			
		}

		protected DataTable GetDatasource(string conditions)
		{		
			// A missing filter is passed on as an empty string.
			if (conditions == null)
			{
				conditions = string.Empty;
			}
			
			return Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainPlanClass.GetItemList(hdPlanId.Value, conditions);
		}

		#endregion 
	
		#region Web 窗体设计器生成的代码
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
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.lbnQuery.Click += new System.EventHandler(this.lbnQuery_Click);
			this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 控件事件

		private void lbnQuery_Click(object sender, System.EventArgs e)
		{
			 // Sorting is switched off only for this bind and restored afterwards, so later binds
			 // sort again.
			 KDGrid1.AutoSort = false;
			KDGrid1.DataBind();
			KDGrid1.AutoSort = true;
		}

		private void lbnDelete_Click(object sender, System.EventArgs e)
		{
			// hdClassId must hold a GUID. An empty or malformed value makes the constructor throw
			// before anything is deleted. The grid is rebound afterwards so the deleted class
			// drops out of the list.
			Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainPlanClass bll = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainPlanClass(new Guid(hdClassId.Value));
			bll.Delete();

			 
			KDGrid1.DataBind();
		}

		#endregion 
	}	
}
