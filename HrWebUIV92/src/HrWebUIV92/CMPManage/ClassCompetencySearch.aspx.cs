/*
 * Shows one competency and the active employees whose positions require it, limited to the
 * organization units the current user may see. On first load Page_Load alerts and closes the
 * window when competencyId is missing. Otherwise it sets localized column headers and binds both
 * KDGrids, and each grid then calls back into its GetDataSource handler for its rows. GetFullName
 * and GetStandard are helpers that resolve a category name and format the competency's levels for
 * display. The employee query uses the request's menuType to pick a permission function and turns
 * its permitted ranges into unit-code prefix filters.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Organization.BusinessFacade;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// Summary description for ClassCompetencySearch.
	/// </summary>

	public class ClassCompetencySearch : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemListEmployee;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ClassCompetencySearch));
			// Cleared on every request so script emitted on an earlier request is not written
			// again; later steps set it only when something must run on the client.
			ltscript.Text = "";
			if(!IsPostBack)
			{
				// Both data sources parse competencyId as a Guid, so without it the page alerts
				// and closes the window instead of binding.
				if(Request["competencyId"] == null || Request["competencyId"] == string.Empty)
				{                
					ltscript.Text = "alert('" + HRResource.GetResource("当前课程没有设置素质指标，无法通过素质指标添加职员！", "009039048001") + "');window.close();";
					return;
				}
				InitialGrid();
				// GetDatasource always returns exactly one item, so no footer and a page size of
				// 500 keep that single row on one page.
				dgItemList.ShowKDGridFooter = false;
				dgItemList.PageSize = 500;
				dgItemList.DataBind();

				InitialEmployeeGrid();
				dgItemListEmployee.RegisteRequireGenerateAttribute("name","EName");
				dgItemListEmployee.DataBind();
			}
		}

		/// <summary>
		/// 初始化KDGrid
		/// </summary>
		private void InitialGrid()
		{			
			// Columns are addressed by position from 1, so these indexes must match the column
			// order declared in the page markup; column 0 keeps its markup header.
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("指标类型", "009039047994");
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009039047995");
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("素质指标", "009039047996");
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("评价标准", "009039047997");
		}
		/// <summary>
		/// 初始化职员信息表
		/// </summary>
		private void InitialEmployeeGrid()
		{
			dgItemListEmployee.Columns[1].HeaderText = HRResource.GetResource("部门", "009039045600");
			dgItemListEmployee.Columns[2].HeaderText = HRResource.GetResource("职位", "009039044392");
			dgItemListEmployee.Columns[3].HeaderText = HRResource.GetResource("职员姓名", "009039044956");
			dgItemListEmployee.Columns[4].HeaderText = HRResource.GetResource("要求级别", "009039047998");
			dgItemListEmployee.Columns[5].HeaderText = HRResource.GetResource("个人实际等级", "009039047999");
			dgItemListEmployee.Columns[6].HeaderText = HRResource.GetResource("符合程度", "009039048000");
		}
		/// <summary>
		/// Wraps the one Competency named by competencyId in a list because the grid binds to a
		/// collection; an id that is not a valid Guid throws here.
		/// </summary>
		protected ArrayList GetDatasource()
		{
			Guid cmpId = new Guid(Request["competencyId"]);
			ArrayList datasource = new ArrayList();
			Competency cmp = new Competency(cmpId);
			datasource.Add(cmp);
			return datasource;
		}
		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			KDGrid grid=(KDGrid)sender;
			grid.DataSource = GetDatasource();
		}
		/// <summary>
		/// Called during grid binding with the row's category id; the cast needs a boxed Guid, so a
		/// DBNull or string value throws.
		/// </summary>
		protected string GetFullName(object competencyCategoryId)
		{
			Guid ccgId = (Guid)competencyCategoryId;
			CompetencyCategory ccg = new CompetencyCategory(ccgId);
			return ccg.FullName;
		}
		/// <summary>
		/// 获取指标对应的素质标准
		/// </summary>
		/// <param name="competencyObjectId"></param>
		/// <returns></returns>
		public string GetStandard(object competencyObjectId)
		{
			Guid cmpId = (Guid)competencyObjectId;
			ArrayList stanList = CompetencyStandard.List(cmpId);
			string stadard = string.Empty;
			foreach(CompetencyStandard stan in stanList)
			{
				stadard = stadard + stan.LevelName + "(" + stan.LevelDescription + ");";
			}

			return stadard;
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
			this.dgItemListEmployee.GetDataSource += new System.EventHandler(this.dgItemListEmployee_GetDataSource);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");
			imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");		
		}
		#endregion
		protected DataTable GetEmployeeDatasource()
		{
			Guid cmpId = new Guid(Request["competencyId"]);

			// menuType picks the permission function whose ranges limit the result; any other or
			// missing value leaves Guid.Empty, which is passed to WebUtils unchanged.
			Guid functionId = Guid.Empty;
			if(Request["menuType"] == "class")
				functionId = new Guid("3ae8a387-bf49-42b4-a6f2-70951cfb54ba");
			else if(Request["menuType"] == "plan")
				functionId = new Guid("b6cf1804-7d55-4139-835b-2e8142e062a0");
			else if(Request["menuType"] == "activity")
				functionId = new Guid("2abdbdb6-5188-45a4-868b-8420b215d0bb");

			// Each range value is used as a unit code prefix. For the values "01" and "02" the
			// loop builds " AND ( ( D.Code Like '01%')  OR  ( D.Code Like '02%') )". Single quotes
			// in a value are doubled, and a null value becomes an empty prefix that matches every
			// code.
			string[] rangeValues = WebUtils.GetUserPermissionRanges(functionId);
			string rangeStr = "";
			for(int i=0;i< rangeValues.Length;i++)
			{
				if(i==0)
					rangeStr = " AND (";
				else
					rangeStr = rangeStr + " OR ";

				string rangeValue = rangeValues[i] == null ? "" : rangeValues[i].Replace("'", "''");
				rangeStr = 	rangeStr + 	" ( D.Code Like '" + rangeValue + "%') ";	
			}

			// With no ranges the filter becomes 1=2, so the query returns no employees rather than
			// all of them.
			if(rangeStr != "")
				rangeStr = rangeStr + ")";
			else
				rangeStr = " AND (1=2)";

			// The three ? placeholders all receive the competency id, in order: the employee's own
			// assessed level, the position's required level, and the subquery that keeps only
			// positions requiring the competency. Left joins keep employees with no assessment,
			// and the rule join compares actual with required level to fetch the match name. An
			// employee holding several qualifying positions appears once per position.
			string sqlCmdText = @"Select A.Name As EName, C.Name As PName,D.Name As UName,F.Content,G.Name As RealLevelName,
									K.Name As RequireLevelName,M.Name As MatchName,N.Name As CategoryName,A.EM_ID
								From HM_Employees A 
								Inner Join ORG_Position_Employee B ON A.EM_ID = B.EmID 
								Inner Join ORG_Position C ON B.PositionID = C.ID And C.IsDelete = 0
								Inner Join ORG_Unit D ON C.UnitID = D.ID And D.StatusID = 1
								Left Join HR_CMP_EmployeeCompetency E ON A.EM_ID = E.EM_ID And E.CompetencyID = ?
								Left Join HR_CMP_Competency F ON E.CompetencyID = F.ID
								Left Join HR_CMP_CompetencyLevel G ON E.LevelID = G.ID
								Left Join HR_CMP_PositionCompetency H ON C.ID = H.PositionID And H.CompetencyID = ?
								Left Join HR_CMP_CompetencyRule I ON H.CompetencyID = I.CompetencyID 
								And E.LevelID = I.RealLevelID And H.LevelID = I.CompetencyLevelID
								Left Join HR_CMP_CompetencyLevel K ON H.LevelID = K.ID
								Left Join HR_CMP_CompetencyStandard L ON H.CompetencyID = L.CompetencyID And H.LevelID = L.LevelID
								Left Join HR_CMP_Match M ON I.MatchID = M.ID
								Left Join HR_CMP_CompetencyCategory N ON F.CategoryID = N.ID
								Where A.Status = 1
								And C.ID IN 
								(
								Select distinct PositionID From HR_CMP_PositionCompetency Where CompetencyID = ?
								)
								" + rangeStr;

			DataTable dt;
			DbUtils.RunSelectCommand(sqlCmdText,out dt,DbUtils.MakeGuidInParam("",cmpId),DbUtils.MakeGuidInParam("",cmpId),DbUtils.MakeGuidInParam("",cmpId));
			return dt;
		}
		private void dgItemListEmployee_GetDataSource(object sender, EventArgs e)
		{
			KDGrid grid=(KDGrid)sender;
			grid.DataSource = GetEmployeeDatasource();
			// EM_ID is selected by the query and becomes the row key, so grid rows can be
			// identified by employee.
			grid.DataKeyField = "EM_ID";
		}
	}
}
