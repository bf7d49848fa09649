/*
 * Lists the parameter binding schemas that a target category cites and lets the user remove those
 * citations. The category ID arrives in the request on first load and is kept in ViewState. The
 * grid asks for rows through its GetDataSource event, which builds a DataTable by reading each
 * cited schema's organizational unit and staffing-type parameters. Removing citations reads a
 * comma-separated ID list from a hidden field, saves the category and rebinds the grid.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Info;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.HR.Base;

namespace HrWebUIV92.WebSalary
{
	public class HrTargetInfo:KDBasePage
	{

		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnCitedParameterSchemaIDs;
		protected KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbUnCiteSchema;

		#region "Private  Property"

		/// <summary>
		/// 指标分类主键。
		/// </summary>
		public Guid Category_ID
		{
			get
			{
				if(ViewState["Category_ID"] != null)
				{
					// Stored as a Guid but read back through its string form; with nothing stored,
					// Guid.Empty signals that there is no category.
					return new Guid(ViewState["Category_ID"].ToString());
				}
				else
					return Guid.Empty;
			}
			set
			{
				ViewState["Category_ID"] = value;
			}
		}

		#endregion
		
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.lbUnCiteSchema.Click += new System.EventHandler(this.UnCiteParameterSchema);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(HrTargetInfo));
			if(!IsPostBack)
			{
				if(Request["Category_ID"] != null && Request["Category_ID"] != string.Empty)
				{
					Category_ID = new Guid(Request["Category_ID"]);
				}
				//更新之后，再从数据库里绑定数据。
				InitialGrid();
				// Registers SchemaID before the first bind, matching the key field set in the data
				// source handler.
				dgItemList.RegisteRequireGenerateAttribute("SchemaID","SchemaID");
				dgItemList.DataBind();
				
			}
		}

		#region "初始化数据绑定控件（DataGrid）"
		/// <summary>
		/// 初始化数据绑定控件（DataGrid），确定每列数据绑定的原字段名。（通过列的格式）
		/// </summary>
		private void InitialGrid()
		{
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("指标参数方案名","009019028106");
			dgItemList.Columns[2].HeaderText =  HRResource.GetResource("组织单元","009019028107");
			dgItemList.Columns[3].HeaderText =  HRResource.GetResource("在编与否","009019028108"); 
		}

		#endregion

		#region "设置数据绑定控件（DataGrid）所需的数据集"
		/// <summary>
		/// 设置数据绑定控件（DataGrid）所需的数据集。
		/// </summary>
		/// 
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dgd = (KDGrid)sender;
			// A null table leaves the grid's data source unchanged, but the key field is still
			// set.
			DataTable datasource = GetDatasource();
			if(datasource != null)
			{
				try
				{
					dgd.DataSource = datasource;
				}
				catch (Exception)
				{
					throw new Exception("dgItemList_GetDataSource is error!");
				}
			}
			dgd.DataKeyField = "SchemaID";
		}

		#endregion

		/// <summary>
		/// 获取一个数据集，用于输出到Grid中。
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			DataTable retTable = new DataTable("Schema");

			retTable.Columns.Add("SchemaID",typeof(string));
			retTable.Columns.Add("SchemaName",typeof(string));
			retTable.Columns.Add("Org_Unit",typeof(string));
			retTable.Columns.Add("InPositionType",typeof(string));
			
			// With no category the method returns the four empty columns rather than null, so the
			// grid binds with no rows.
			if(Category_ID.Equals(Guid.Empty))
			{
				return retTable;
			}

			TargetCategory category = new TargetCategory(Category_ID);
			ArrayList citedBindSchemaList = category.GetAllCitedBindSchema();
			if(citedBindSchemaList!= null)
			{
				for(int i=0; i<citedBindSchemaList.Count; i++) 
				{
					ParameterBindSchema bindSchema = (ParameterBindSchema)citedBindSchemaList[i]; 
					ParameterValue pv;
					ParameterValue pvPositionType;
					pv = bindSchema.GetParameter("ORG_UNIT");					
					pvPositionType = bindSchema.GetParameter("In_Position_Type");

					// The ORG_UNIT value is looked up in one fixed framework; when no unit is
					// found, the Org_Unit cell stays empty.
					OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid("efd9de08-df92-48c9-9ad4-adfdbf66af2b"),pv.Value);
					
					DataRow newRow = retTable.NewRow();

					newRow["SchemaID"]   = bindSchema.Schema_ID.ToString();
					newRow["SchemaName"] = bindSchema.SchemaName;

					//组织单元
					if(unit != null)
					{
						newRow["Org_Unit"]   = unit.Name;
					}
					//在编状态
					if(pvPositionType ==null || pvPositionType.Value.ToString()=="" || pvPositionType.Value.ToString()==string.Empty)
					{
						newRow["InPositionType"]="---";
					}
					else
					{
						switch (int.Parse(pvPositionType.Value))
						{
							case 0: 
								//全部
								newRow["InPositionType"]=HRResource.GetResource("全部","009019028109"); 
								break; 
							case 1: 
								//在编
								newRow["InPositionType"]=HRResource.GetResource("在编","009019028110"); 
								break; 
							case 2: 
								//不在编
								newRow["InPositionType"]=HRResource.GetResource("不在编","009019028111"); 
								break; 
							default:
								//全部
								newRow["InPositionType"]=HRResource.GetResource("全部","009019028109");;
								break;
						}
 
					}				

					retTable.Rows.Add(newRow);
				}
			}
			
			return retTable;
		}
		
		/// <summary>
		/// 取消引用所选的参数方案，保存后重新绑定列表。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UnCiteParameterSchema(object sender, System.EventArgs e)
		{
			string unciteParameters = txtUnCitedParameterSchemaIDs.Value;
			// Every comma-separated item must be a GUID; an empty field splits into one empty
			// item, which the Guid constructor rejects.
			string[] arrGuid = unciteParameters.Split(',');
			TargetCategory category = new TargetCategory(Category_ID);
		
			if(category == null)
				return;
			
			for(int i= 0; i<arrGuid.Length; i++)
			{
				category.UnCiteBindSchema(new Guid(arrGuid[i]));
			}
			
			// All removals are saved together by one call after the loop, then DataBind rebuilds
			// the rows from the saved category.
			category.SaveWithTrans();
			dgItemList.DataBind();
		}
	}
}
