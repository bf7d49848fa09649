/*
 * Lists questionnaire instances in a grid, filtered by the user's permission ranges for a fixed
 * permission item. On first load Page_Load runs a check through the login library, sets column
 * headers, stores the first permission range in a hidden field and binds the grid. The grid's
 * GetDataSource handler splits the hidden Condition value into a filter and a sort and passes
 * them, with the ranges, to QuestionnaireInstance.GetQuestionnaireInstanceList. The query link
 * rebinds the grid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 问卷工作管理
	/// </summary>
	/// 
	public class QuestionnaireCollect : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected KDGrid KDGrid1;
  
		#region 查询方法
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected HtmlInputHidden Condition;
		protected HtmlInputHidden selectedids;
		protected HtmlInputHidden companycode;
		protected HtmlInputHidden selectcompanyids;
		
		
		private void KDGrid1_GetDataSource(object sender, EventArgs e) 
		{
            		
			string condition = this.Condition.Value;
			// An empty Condition becomes "|" so the split gives two empty strings; "name|date"
			// yields filter "name" and sort "date". A non-empty value needs a '|' or index 1 is
			// out of range.
			if(condition=="")
			{
				condition = "|";
			}
			string[] sCondition = condition.Split('|');
			this.KDGrid1.DataSource = dgItemList_GetDatasource(sCondition[0],sCondition[1]);
			this.KDGrid1.DataKeyField = "ID";
		}
		#endregion
		#region 表头
		private void InitialGrid()
		{
			this.KDGrid1.Columns[1].HeaderText = HRResource.GetResource("问卷名称","009039044769");
			this.KDGrid1.Columns[2].HeaderText = HRResource.GetResource("开始日期","009039044770");
			this.KDGrid1.Columns[3].HeaderText = HRResource.GetResource("截至日期","009039044771");
			
		}
		#endregion
		#region 查询
		/// <summary>
		/// A plain field, so it holds Request["condition"] only during the first-load request; on
		/// postbacks a fresh page instance leaves it null.
		/// </summary>
		protected string con;
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(QuestionnaireCollect));
			this.MyBanner1.text = HRResource.GetResource("问卷调查汇总管理","009039044768");	
			if (!IsPostBack)
			{
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");
				}
				catch(Exception ex)
				{
					// Any failure of the check redirects to the error page and skips the grid
					// setup.
					RedirectErrorPage(this, ex);
					return;
				}
				InitialGrid();
				con = Request["condition"];
				Guid PermissionItem = new Guid("5599f241-c523-451a-8775-a17330cae84c");
				string[] RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(PermissionItem);
				// Only the first range is copied to the browser; dgItemList_GetDatasource fetches
				// the ranges again on each bind.
				this.companycode.Value = RangesCode[0].ToString();
				this.KDGrid1.RegisteRequireGenerateAttribute("itemName","Name");
				this.KDGrid1.RegisteRequireGenerateAttribute("IsActivity","IsActivity");
				this.KDGrid1.DataBind();
			}
		}
		protected System.Collections.ICollection dgItemList_GetDatasource(string condition,string sort)
		{
            // When the page is opened with condition=init, a bind during the first load gets an
            // empty list; binds on later postbacks see con as null and run the real query.
            if (con=="init")
            {
                return new ArrayList();
            }   
			Guid PermissionItem = new Guid("5599f241-c523-451a-8775-a17330cae84c");
             string[] RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(PermissionItem);
            return QuestionnaireInstance.GetQuestionnaireInstanceList(RangesCode,condition, sort);
		}
		protected string GetStartDate(QuestionnaireInstance qni)
		{
			string strStartDate = "";
			// Short date text in the server's current culture.
			strStartDate = qni.StartDate.ToShortDateString( );
			return strStartDate;
		}
		protected string GetEndDate(QuestionnaireInstance qni)
		{
			string strEndDate = "";
			strEndDate = qni.EndDate.ToShortDateString( );
			return strEndDate;
		}
		#endregion
		#region 组织Web窗口的代码
		private void LbQuery_Click(object sender, System.EventArgs e)
		{
			this.KDGrid1.DataBind();
		}
        
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
			this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);
		}
		#endregion
		#endregion
	}
}
