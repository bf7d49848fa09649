/*
 * Lists the competency requirements of the position named by the "PositionID" query string in a
 * KDGrid and lets selected rows be deleted. Page_Load sets the column headers, requires the
 * position ID, and copies the AbleEdit flag into a hidden field. On the first load it stores the
 * position's description ID and organizational unit ID in hidden fields and binds the grid. The
 * grid fetches its rows through its GetDataSource event. The delete link removes the selected
 * records and rebinds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// PositionDescriptionSkillsList 的摘要说明。
	/// </summary>
	public class PositionDescriptionSkillsList : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemListSkills;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionDescID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompanyID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden AbleEdit;
		protected System.Web.UI.WebControls.LinkButton lbDrop;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;

		#region 需要的变量
		/// <summary>
		/// Kept in view state. Reading it before anything was stored throws, because null cannot be
		/// unboxed to a Guid. Page_Load sets it on every request before any handler reads it.
		/// </summary>
		protected Guid m_PositionID
		{
			get
			{
				return (Guid)ViewState["PositionID"];
			}
			set
			{
				ViewState["PositionID"] = value;
			}
		}
		#endregion

		#region 页面事件
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(PositionDescriptionSkillsList));
			// 在此处放置用户代码以初始化页面
			//绑定表格
			IniDataGrid();
			//解析URL参数
			if(Request.QueryString["PositionID"]!=null&&Request.QueryString["PositionID"] != String.Empty)
			{
				m_PositionID = new Guid(Request.QueryString["PositionID"]);
			}
			else
			{
				// A missing or empty position ID fails the request instead of showing an empty
				// list.
				throw new ArgumentNullException("PositionID 参数不应该为空!");
			}

			// Copied only when present. Otherwise the hidden field keeps its posted or markup
			// value.
			if(Request.QueryString["AbleEdit"]!=null&&Request.QueryString["AbleEdit"] != String.Empty)
			{
				AbleEdit.Value = Request.QueryString["AbleEdit"];
			}
             
			if(!IsPostBack)//初始化参数
			{
				Position position = new Position(m_PositionID);
	
				// These hidden values are written once and then round-trip with the form on
				// postbacks.
				hdPositionDescID.Value = position.Description.ID.ToString();
				hdCompanyID.Value = position.OrganizationalUnit.ID.ToString();
				dgItemListSkills.RegisteRequireGenerateAttribute("Content","Content");
				dgItemListSkills.DataBind();
			}

		}
		#endregion

		#region 初始化表格
		private void IniDataGrid()
		{
			dgItemListSkills.Columns[1].HeaderText=HRResource.GetResource("素质指标类型","009019030518");
			dgItemListSkills.Columns[2].HeaderText=HRResource.GetResource("素质指标编号","009019030519");
			dgItemListSkills.Columns[3].HeaderText=HRResource.GetResource("素质指标内容","009019030509");
			dgItemListSkills.Columns[4].HeaderText=HRResource.GetResource("要求级别","009019030108");
			dgItemListSkills.Columns[5].HeaderText=HRResource.GetResource("级别说明","009019030520");
			dgItemListSkills.Columns[6].HeaderText=HRResource.GetResource("级别备注","009019030511");
			dgItemListSkills.Columns[7].HeaderText=HRResource.GetResource("重要性","009019030104");
		}
		#endregion

		#region 取得表格数据源
		/// <summary>
		/// Returns the competency rows of the current position as a DataTable.
		/// </summary>
		protected DataTable GetDatasource()
		{
			return PositionCompetency.List(m_PositionID);
		}
		#endregion
		#region 绑数据源的地方
		private void dgItemListSkills_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid =(Kingdee.Web.UI.WebControls.KDGrid)sender;
			grid.DataSource=GetDatasource();
			// Row keys come from the ID column, so selected rows carry competency record IDs.
			grid.DataKeyField="ID";
		}
		#endregion

		private void lbDrop_Click(object sender, System.EventArgs e)
		{
			// IDs are separated by commas. For example, "a,b" deletes two records. An empty field
			// splits into one empty string, and parsing that throws.
			string[] ids = hdSelectedIds.Value.Split(',');

			foreach(string id in ids) 
			{
				PositionCompetency pc = new PositionCompetency(new Guid(id));
				pc.Delete();
			}
			// Rebinds so the grid no longer shows the deleted rows.
			dgItemListSkills.DataBind();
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
			this.lbDrop.Click+=new EventHandler(lbDrop_Click);
			this.dgItemListSkills.GetDataSource += new System.EventHandler(this.dgItemListSkills_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
