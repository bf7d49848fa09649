/*
 * Lists position description editors within the current user's permission ranges and grants editor
 * rights to selected people. On first load, the ranges for a fixed function id are joined into
 * RangesCode, which is kept in ViewState, and the grid is bound. The grid's GetDataSource handler
 * fetches editors for that code, keyed by EditorID. lbCreate_Click creates an editor for each
 * selected id that does not exist yet, then rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// PositionDescAccreditEdit 的摘要说明。
	/// </summary>
	public class PositionDescAccreditEdit : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		protected HtmlInputHidden hdEditorId, hdSelectedEditorIDs;
		protected LinkButton lbCreate;
		protected LinkButton lbBack;
		protected HtmlInputHidden hdEditor;
		protected LinkButton lbRefresh;
		/// <summary>
		/// Held in ViewState so the code survives post-backs. When it has never been set, the
		/// getter returns an empty string.
		/// </summary>
		protected string RangesCode
		{
			get
			{
				if (ViewState["RangesCode"] == null)
				{
					return string.Empty;
				}
				return ViewState["RangesCode"].ToString();
			}
			set
			{
				ViewState["RangesCode"] = value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PositionDescAccreditEdit));
			// 在此处放置用户代码以初始化页面
			IniDataGrid();
			if (!Page.IsPostBack)
			{
				string rangeFunctionId = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
				string[] codes = WebUtils.GetUserPermissionRanges(new Guid(rangeFunctionId));
				// Codes are joined with commas placed only between entries: {"A","B"} gives "A,B".
				if (codes.Length > 0)
				{
					string newCodes = string.Empty;
					foreach (string code in codes)
					{
						if (newCodes != string.Empty)
						{
							newCodes += ",";
						}
						newCodes += code;
					}
					RangesCode = newCodes;
				}
				else
				{
					RangesCode = "";
				}

				// The data itself comes from the GetDataSource handler wired in
				// InitializeComponent, not from this method.
				dgItemList.DataBind();
			}
		}

		#region DataGrid
		private void IniDataGrid()
		{
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("编写人", "009019030391");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所在部门", "009019030392");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("担任职位", "009019030393");
		}

		/// <summary>
		/// 获取授权人数据
		/// </summary>
		/// <returns></returns>	
		private DataTable dgItemList_GetDatasource()
		{
			DataTable dt = PositionDescEditor.GetEditorsByRangeCode(this.RangesCode);
			return dt;
		}

		private void GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dg = (KDGrid)sender;
			dg.DataSource = dgItemList_GetDatasource();
			// The table returned for RangesCode must contain an EditorID column to serve as the
			// key.
			dg.DataKeyField = "EditorID";
		}		
		#endregion

		#region 授权
		private void lbCreate_Click(object sender, System.EventArgs e)
		{
			string selectedIDs = this.hdEditorId.Value;
			// An empty hidden field splits into one empty string, which is skipped; an id that is
			// not a GUID makes the Guid constructor throw, outside the try block.
			string[] selectIdArray = selectedIDs.Split(',');

			// A single instance is reused to create every selected editor.
			PositionDescEditor editor = new PositionDescEditor();

			for (int i = 0; i < selectIdArray.Length; i++)
			{
				if (selectIdArray[i].Trim() == string.Empty)
				{
					continue;
				}
				Guid empId = new Guid(selectIdArray[i]);
				try
				{
					// Ids already reported as editors are skipped, so selecting an existing editor
					// again creates nothing.
					bool existed = PositionDescEditor.ExistsEditor(empId); 
					if (!existed)
					{
						editor.Create(empId);//授权
					}
				}
				catch
				{
					// The original error detail is dropped. Editors created earlier in the loop
					// remain, later ids are not processed, and the grid is not rebound.
					throw new Exception("Create positionDescEditor failed");
				}
			}
			// Rebinding reloads the list through GetDataSource so newly granted editors appear.
			dgItemList.DataBind();//刷新
		}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
            base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		///  修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{	
			this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
			this.lbCreate.Click += new System.EventHandler(this.lbCreate_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
