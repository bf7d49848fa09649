/*
 * Lists the recruitment positions of one recruitment activity in a grid, with delete and query
 * buttons. On the first request the plan and activity ids come from the query string and go into
 * hidden fields, so later postbacks reuse them. Each grid bind raises GetDataSource, which fetches
 * the activity's positions, filtered by hdCondition when it holds text. Delete removes the
 * position whose id is in hdPositionId and then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// Summary description for RecruitPositionList.
	/// </summary>
	public class RecruitPositionList : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbnQuery;
		protected System.Web.UI.WebControls.LinkButton lbnDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanApproveStatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		
		/// <summary>
		/// Runs on every KDGrid1.DataBind, so headers 1–5 are re-localized each time; column 0
		/// keeps its markup header.
		/// </summary>
		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid grid=(KDGrid)sender;
			grid.Columns[1].HeaderText=HRResource.GetResource("招聘职位","009039047326");
			grid.Columns[2].HeaderText=HRResource.GetResource("招聘部门","009039047327");
			grid.Columns[3].HeaderText=HRResource.GetResource("招聘在编人数","009039047373");
			grid.Columns[4].HeaderText=HRResource.GetResource("招聘非在编人数","009039047374");
			grid.Columns[5].HeaderText=HRResource.GetResource("发布类型","009039047332");
			grid.DataSource=dgItemList_GetDatasource(hdCondition.Value); //KDGrid1绑定数据源.
			// Rows are keyed by the ID column of the table returned by GetItemList.
			grid.DataKeyField="ID";
		}

		private void Page_Load(object sender, System.EventArgs e)
		{// 护具文件生成多语言资源.
			this.PrepareResources(typeof(RecruitPositionList));
			
			this.MyBanner1.text= HRResource.GetResource("招聘职位管理", "009039047395");//"招聘职位管理";
			// Only the first request reads the query string; on postbacks the hidden fields
			// already hold the ids.
			if(!this.Page.IsPostBack)
			{
				hdPlanId.Value=Request.QueryString["PlanID"];
				hdActivityId.Value    = Request.QueryString["ActivityID"];
				
				// The Guid constructor throws here if PlanID is missing or malformed, so the page
				// needs a valid PlanID.
				Guid planId= new Guid(hdPlanId.Value);
				Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPlan plan= new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPlan(planId);
				// The plan's approval status goes into a hidden field; nothing in this class reads
				// it back.
				hdPlanApproveStatus.Value=plan.ApproveStatus.ToString();
				
				KDGrid1.RequireGenerateAttributes.Add("itemName", "PositionName");
                
				KDGrid1.DataBind();
			}
		}
		/// <summary>
		/// A null or empty condition calls the unfiltered overload; any other text goes to
		/// GetItemList unchanged. Both calls are scoped to hdActivityId.
		/// </summary>
		protected System.Data.DataTable  dgItemList_GetDatasource(string conditions)
		{
			if(conditions==null || conditions==string.Empty)
                return Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.GetItemList(new Guid(hdActivityId.Value));
			else
                return Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition.GetItemList(new Guid(hdActivityId.Value),conditions);

		}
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

		private void lbnQuery_Click(object sender, System.EventArgs e)
		{
			KDGrid1.DataBind();
		}
		private void lbnDelete_Click(object sender, System.EventArgs e)
		{
			// hdPositionId must hold a Guid string; an empty value makes the constructor throw
			// before anything is deleted.
			Guid id= new Guid(hdPositionId.Value);
			Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition position= new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.RecruitPosition(id);
			position.Delete();
			// Rebinding after the delete drops the removed row from the grid.
			KDGrid1.DataBind();
		}
		/// <summary>
		/// Hands the conversion of a publish-type value to CodeConvert, for display.
		/// </summary>
		protected string GetAnnouceType(object ty)
		{
			return Kingdee.ERP.HRMS.BusinessFacade.RCSystem.CodeConvert.GetAnnouceType(ty);
		}
	}
}
