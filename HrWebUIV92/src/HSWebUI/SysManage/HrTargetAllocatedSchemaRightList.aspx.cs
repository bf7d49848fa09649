/*
 * Lists the parameter binding schemas of a target category that a given target does not cite yet,
 * and lets the user cite some of them. The first request stores Target_ID and Category_ID from the
 * request in ViewState, sets the grid headers and binds the grid. Each bind raises GetDataSource,
 * which builds the table through GetDatasource. The cite link reads schema IDs from a hidden
 * field, cites each one on the category, saves once and rebinds, so the cited schemas drop out of
 * the list.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HSWebUI.SysManage
{
	public class HrTargetAllocatedSchemaRightList : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		/// <summary>
		/// CiteParameterSchema reads this as comma-separated schema Guids.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAddedParameterSchemaIDs;
		protected System.Web.UI.HtmlControls.HtmlInputHidden blnAddedParameterFlag;
		protected System.Web.UI.WebControls.LinkButton lbCiteSchema;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources( typeof( HrTargetAllocatedSchemaRightList ) );
			if ( !IsPostBack )
			{
				//获取基本信息
				if (Request["Target_ID"] != null && Request["Target_ID"] != string.Empty && Request["Category_ID"] != null && Request["Category_ID"] != string.Empty)
				{
					// Both IDs must be present and non-empty; otherwise the grid is never bound on
					// the first request.
					Target_ID = new Guid(Request["Target_ID"]);
					Category_ID = new Guid(Request["Category_ID"]);
					
					//初始化grid
					InitialGrid();
					dgItemList.RegisteRequireGenerateAttribute("SchemaID", "SchemaID");
					dgItemList.DataBind();
				}	
			}
		}
		
		#region 全局变量
		/// <summary>
		/// 指标编码
		/// </summary>
		public Guid Target_ID
		{
			get
			{
				// Returns Guid.Empty if the value was never stored; otherwise it re-parses the
				// Guid stored by the setter.
				if (this.ViewState["Target_ID"] != null)
				{
					return new Guid(this.ViewState["Target_ID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				this.ViewState["Target_ID"] = value;
			}
		}
		
		/// <summary>
		/// 指标类别编码
		/// </summary>
		public Guid Category_ID
		{
			get
			{
				if (this.ViewState["Category_ID"] != null)
				{
					return new Guid(this.ViewState["Category_ID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				this.ViewState["Category_ID"] = value;
			}
		}
		#endregion
		
		/// <summary>
		/// 初始化grid
		/// </summary>
		private void InitialGrid()
		{
			((System.Web.UI.WebControls.DataGrid)this.dgItemList).Columns[1].HeaderText = HRResource.GetResource("指标参数方案名", "009019028106");
			((System.Web.UI.WebControls.DataGrid)this.dgItemList).Columns[2].HeaderText = HRResource.GetResource("组织单元", "009019028107");
			((System.Web.UI.WebControls.DataGrid)this.dgItemList).Columns[3].HeaderText = HRResource.GetResource("在编与否", "009019028108");
		}
		
		/// <summary>
		/// Grid数据源
		/// </summary>
		protected DataTable GetDatasource()
		{
			System.Data.DataTable target = new System.Data.DataTable("Schema");
			
			target.Columns.Add("SchemaID", typeof(string));
			target.Columns.Add("SchemaName", typeof(string));
			target.Columns.Add("Org_Unit", typeof(string));
			target.Columns.Add("InPositionType", typeof(string));
			
			//获取模式未引用的所有参数方案
			TargetCategory category = new TargetCategory(Category_ID);
			// The list depends on both IDs from ViewState; a null result yields an empty table.
			ArrayList alParamSchemaList = category.GetAllUnCitedBindSchema(Target_ID);
			if (alParamSchemaList != null)
			{
				for (int i = 0; i < alParamSchemaList.Count; i++)
				{
					ParameterBindSchema schema = (ParameterBindSchema) alParamSchemaList[i];
					ParameterValue param = schema.GetParameter("ORG_UNIT");
					ParameterValue paramInPosition = schema.GetParameter("In_Position_Type");
					
					// The ORG_UNIT parameter value is looked up together with the fixed Guid; when
					// no unit is found, Org_Unit stays DBNull.
					OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), param.Value);
					DataRow dr = target.NewRow();					
					dr["SchemaID"] = schema.Schema_ID.ToString();
					dr["SchemaName"] = schema.SchemaName;
					if (unit != null)
					{
						dr["Org_Unit"] = unit.Name;
					}
					
					// A missing or empty In_Position_Type shows "---".
					if(paramInPosition == null || paramInPosition.Value.ToString() == "" || paramInPosition.Value.ToString() == string.Empty)
					{
						dr["InPositionType"] = "---";
					}
					else
					{
						// 1 and 2 map to their own labels, while 0 and any other integer map to
						// the "all" label; for example "3" gives "all". A non-numeric value throws
						// FormatException.
						switch (int.Parse(paramInPosition.Value))
						{
							case 0:
								dr["InPositionType"] = HRResource.GetResource("全部", "009019028109");
								break;
							case 1:
								dr["InPositionType"] = HRResource.GetResource("在编", "009019028110");
								break;
							case 2:
								dr["InPositionType"] = HRResource.GetResource("不在编", "009019028111");
								break;
							default:
								dr["InPositionType"] = HRResource.GetResource("全部", "009019028109");
								break;
						}
					}
					target.Rows.Add(dr);
				}
			}

			return target;						
		}
		
		/// <summary>
		/// Rebuilds the table on every bind and always sets SchemaID as the key field, even if the
		/// table is null.
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dgGrid;
			DataTable dtbGrid = GetDatasource();
			dgGrid = (KDGrid) sender;

			if (dtbGrid != null)
			{
				try
				{					
					((BaseDataList) dgGrid).DataSource = dtbGrid;
				}
				catch (Exception)
				{
					// Any failure while assigning the source is replaced by a generic exception
					// with a fixed message.
					throw new Exception("dgItemList_GetDataSource is error!");
				}
			}
			((BaseDataList) dgGrid).DataKeyField = "SchemaID";
		}
		
		/// <summary>
		/// 引用参数方案
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CiteParameterSchema(object sender, System.EventArgs e)
		{
			//1、获取被引用的参数方案SchemaID
			string[] alAddedParamSchemaIDs = this.txtAddedParameterSchemaIDs.Value.Split(',');
			// Splitting an empty string yields one empty element, so it is the trimmed-length test
			// that stops an empty field.
			if (alAddedParamSchemaIDs.Length <= 0 || this.txtAddedParameterSchemaIDs.Value.Trim().Length == 0)
			{
				return;
			}
			
			TargetCategory category = new TargetCategory(Category_ID);
			
			//2、进行引用
			for (int i = 0; i < alAddedParamSchemaIDs.Length; i++)
			{
				// Blank entries, such as one from "a,,b" or a trailing comma, are skipped.
				if (alAddedParamSchemaIDs[i].Trim().Length == 0)
				{
					continue;
				}
				category.CiteBindSchema(new Guid(alAddedParamSchemaIDs[i]));
			}
			
			// Cites build up on the category object and are saved together in one transaction; the
			// rebind that follows raises GetDataSource again.
			category.SaveWithTrans();
			
			//3、重新绑定grid
			this.dgItemList.DataBind();
		}
		
		#region Web 窗体设计器生成的代码
		
		protected override void OnInit(EventArgs e)
		{
			// The grid's GetDataSource handler is attached here, before the first DataBind in
			// Page_Load.
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.lbCiteSchema.Click += new System.EventHandler(this.CiteParameterSchema);

		}
		#endregion
	}
}
