/*
 * Lists the position descriptions recorded as edited for one employee and adds new
 * employee–position pairs. The employee id is parsed from the query string on every request into a
 * plain field; it is shown by name and copied into a hidden input. The first request collects the
 * user's permission ranges for a fixed node id into RangesCode and binds the grid. The grid's
 * GetDataSource handler asks PositionDescEditor for the employee's edited position descriptions.
 * lbCreate_Click reads comma-separated position ids from a hidden input, creates the pairs that do
 * not yet exist and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// SetAccreditEditPosition 的摘要说明。
	/// </summary>
	public class SetAccreditEditPosition : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedPositionIDs;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
		protected System.Web.UI.WebControls.LinkButton lbCreate;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.WebControls.Label Emp;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Guid EmpID;

		//	取得 URL 中的查询条件彩虹级 ID 字符串
		protected string RangesCode
		{
			get
			{
				if(this.ViewState["RangesCode"] == null)
				{
					return String.Empty;
				}
				return this.ViewState["RangesCode"].ToString();
			}
			set{ this.ViewState["RangesCode"] = value;}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			base.PrepareResources(typeof(SetAccreditEditPosition));
			IniDataGrid();
			
			// A missing EmpID makes the Guid constructor throw, and a malformed one throws
			// FormatException.
			EmpID = new Guid(Request.QueryString["EmpID"]);
			// For Guid.Empty, or when no employee is found, the label keeps its existing text.
			if(EmpID != System.Guid.Empty)
			{
				Employee emp = Employee.GetEmployee(EmpID);
				if(emp != null)
				{
					Emp.Text = emp.Name;
				}
			}
			hdEmpId.Value = EmpID.ToString();

			if(!IsPostBack)
			{
				string StrNodeID = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
				string[] uprs = WebUtils.GetUserPermissionRanges(new Guid(StrNodeID));
				if (uprs.Length > 0)
				{
					string NodeIDStr=string.Empty;
					// Joins the ranges with commas, so ranges A and B give "A,B".
					foreach (string ID in uprs)
					{
						if(NodeIDStr!=string.Empty)
							NodeIDStr+=",";
						NodeIDStr+=ID;
					}
					RangesCode=NodeIDStr;
				}
				else
					RangesCode="";

				dgItemList.DataBind();
			}
		}

		/// <summary>
		/// 初始化数据网格
		/// </summary>
		private void IniDataGrid()
		{
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("部门", "009019029659");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009019027989");
		}

		/// <summary>
		/// 检索出职务列表
		/// </summary>
		/// <returns></returns>
		private DataTable dgItemList_GetDatasource()
		{
			return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionDescEditor.GetEditedPositionDescs(EmpID);
		}

		/// <summary>
		/// 用职务列表填充DataGrid
		/// </summary>
		private void GetDataSource(object sender , EventArgs e)
		{
			KDGrid dgItemList = (KDGrid)sender;
			dgItemList.DataSource = dgItemList_GetDatasource();
            // Rows are keyed by the PositionID column of the returned table.
            dgItemList.DataKeyField = "PositionID";
		}

		private void lbCreate_Click(object sender, System.EventArgs e)
		{
			// An empty hidden value splits into one empty string, and parsing it throws
			// FormatException outside the try block.
			string[] PositionIds = this.hdPositionId.Value.Split(',');
			PositionDescEditor editor = new PositionDescEditor();
			for(int i=0;i<PositionIds.Length;i++)
			{
				Guid PositionID = new Guid(PositionIds[i]);
				try
				{
					// Pairs that already exist are skipped, so a position id repeated in the list
					// creates at most one pair.
					bool result = PositionDescEditor.ExistsEditPosition(EmpID,PositionID);
					if(!result)
					{
						editor.Create(EmpID,PositionID);
					}
				}
				catch
				{
					// Any failure in the check or the create is rethrown as a generic exception
					// with a fixed message; pairs created for earlier ids stay in place.
					throw new Exception("Create Position failed");
				}
			}
			// Rebinding makes the newly created pairs appear in the grid.
			this.dgItemList.DataBind();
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
			this.lbCreate.Click += new System.EventHandler(this.lbCreate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
