/*
 * Lists positions that already belong to a performer in some appraisal solution, each with its
 * solution's name. The list is restricted to the position ids kept in the session under
 * "ExistPositionIds". The grid calls GetDatasource when it binds, which happens once, on the first
 * request.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
namespace HrWebUIV92.Appraisal
{
	public class SolutionInvalidationPosition : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        private void InitialGrid()
        {
            ((DataGrid)(dgItemList)).Columns[1].HeaderText = HRResource.GetResource("职位", "009036039567"); ;
            ((DataGrid)(dgItemList)).Columns[2].HeaderText = HRResource.GetResource("所属方案", "009036043700");
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SolutionInvalidationPosition));
			if (!IsPostBack)
			{
                

                InitialGrid();
                dgItemList.DataBind();
			}
		}
		#region 获取职位信息
		/// <summary>
		/// The session value must exist or ToString throws. Each comma-separated item is trimmed of
		/// spaces and single quotes, parsed as a Guid and written back quoted, e.g. " 'a', 'b' "
		/// becomes "'a','b'". One unparsable item returns an empty table for the whole call. An
		/// empty session value adds no WHERE clause, so every performer position is listed.
		/// </summary>
		protected DataTable GetDatasource()
		{
			string strExistPositionIds = this.Session["ExistPositionIds"].ToString();

			string strPositionIdList = "";
			if(strExistPositionIds !="")
			{
				foreach (string strItem in strExistPositionIds.Split(','))
				{
					Guid positionId;
					try
					{
						positionId = new Guid(strItem.Trim().Trim('\'').Trim());
					}
					catch (FormatException)
					{
						return new DataTable();
					}
					if (strPositionIdList != "")
					{
						strPositionIdList += ",";
					}
					strPositionIdList += "'" + positionId.ToString() + "'";
				}
			}

			string strWhere = "";
			if(strPositionIdList !="")
			{
				strWhere = "Where A.position_id In (" + strPositionIdList +")";
			}

			DataTable dt;

			string strSql = @"Select C.Name AS PositionName,B.Name AS SolutionName
					From AP_Solution_Performers A Inner Join AP_Solutions B On A.solution_id = B.Id 
					Inner Join ORG_Position C On C.ID = A.position_id " + strWhere;
			
			DbUtils.RunSelectCommand(strSql, out dt);
			// An empty table replaces a null result, so the grid always receives a data source.
			if (dt == null)
			{
				return new DataTable();
			}
			else
			{
				return dt;
			}
		}
		#endregion
		#region Grid事件处理事件
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = GetDatasource();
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
	}
}
