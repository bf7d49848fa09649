/*
 * Shows a read-only grid of every binding schema granted to one employee. The first request needs
 * EM_ID; it stores it in ViewState, sets the headers and binds the grid. Each bind raises
 * GetDataSource, which builds rows from UserGrantManager.GetUserAllGrantedSchema. Each row gets
 * the organizational unit name and a label for In_Position_Type.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls ;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.WebSalary
{
	/// <summary>
	/// 该人员参数表视图
	/// </summary>
	public class HrTargetAuthorizationSchema : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		
		/// <summary>
		/// 人员编号
		/// </summary>
		public Guid EM_ID
		{
			get
			{
				// Returns Guid.Empty if no ID was stored, since the value exists only after a
				// first request that supplied EM_ID.
				if (this.ViewState["EM_ID"] != null)
				{
					return new Guid(this.ViewState["EM_ID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				this.ViewState["EM_ID"] = value;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources( typeof( HrTargetAuthorizationSchema ) );
			if ( !IsPostBack )
			{
				// Without EM_ID, no headers are set and the grid is never bound.
				if (Request["EM_ID"] != null && Request["EM_ID"] != string.Empty)
				{
					EM_ID = new Guid(Request["EM_ID"]);
					
					InitialGrid();					
					this.dgItemList.RegisteRequireGenerateAttribute("SchemaID", "SchemaID");
					this.dgItemList.DataBind();
				}
			}
		}
		
		#region Init
		/// <summary>
		/// 初始dgItemList
		/// </summary>
		private void InitialGrid()
		{
			((System.Web.UI.WebControls.DataGrid)this.dgItemList).Columns[1].HeaderText = HRResource.GetResource("参数方案名称", "009019028124");
			((System.Web.UI.WebControls.DataGrid)this.dgItemList).Columns[2].HeaderText = HRResource.GetResource("组织单元", "009019028107");
			((System.Web.UI.WebControls.DataGrid)this.dgItemList).Columns[3].HeaderText = HRResource.GetResource("在编与否", "009019028108");
		}
		
		/// <summary>
		/// Rebuilds the table on each bind and always sets SchemaID as the key field.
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
		/// dgItemList数据源
		/// </summary>
		protected DataTable GetDatasource()
		{
			System.Data.DataTable target = new System.Data.DataTable("Schema");
			
			target.Columns.Add("SchemaID", typeof(string));
			target.Columns.Add("SchemaName", typeof(string));
			target.Columns.Add("Org_Unit", typeof(string));
			target.Columns.Add("InPositionType", typeof(string));
			
			//获取该人可以用的所有被授权的指标参数方案
			ArrayList alSchemaList = UserGrantManager.GetUserAllGrantedSchema(EM_ID);
			// A null list yields an empty table with the four columns.
			if (alSchemaList != null)
			{
				for (int i = 0; i < alSchemaList.Count; i++)
				{
					ParameterBindSchema schema = (ParameterBindSchema) alSchemaList[i];
					ParameterValue param = schema.GetParameter("ORG_UNIT");
					ParameterValue paramInPosition = schema.GetParameter("In_Position_Type");
					
					// The ORG_UNIT parameter value is looked up together with the fixed Guid.
					OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), param.Value);
					DataRow dr = target.NewRow();					
					dr["SchemaID"] = schema.Schema_ID.ToString();
					dr["SchemaName"] = schema.SchemaName;
					if (unit != null)
					{
						dr["Org_Unit"] = unit.Name;
					}
					else
					{
						// When no unit is found, the cell holds an empty string rather than
						// DBNull.
						dr["Org_Unit"] = string.Empty;
					}

					if(paramInPosition == null || paramInPosition.Value.ToString() == "" || paramInPosition.Value.ToString() == string.Empty)
					{
						dr["InPositionType"] = "---";
					}
					else
					{
						// 1 and 2 get their own labels, while 0 and other integers get "all"; for
						// example "5" shows "all". A non-numeric value throws FormatException.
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
		#endregion

		#region Web 窗体设计器生成的代码
		
		protected override void OnInit(EventArgs e)
		{
			// The GetDataSource handler is attached here, before Page_Load calls DataBind.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);

		}
		#endregion
	}
}
