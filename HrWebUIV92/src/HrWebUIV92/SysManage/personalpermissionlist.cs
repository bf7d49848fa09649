/*
 * Shows the current user's permissions for one of their positions as an indented grid. On first
 * load the dropdown is filled with the primary position, then with every other position the user's
 * employee holds, and the grid is bound. The grid gets its rows through its GetDataSource event,
 * which calls GetDatasource for the selected position. Changing the dropdown rebinds the grid, so
 * the rows always follow the current selection. GetDatasource flattens the permission tree
 * depth-first, so each parent row is directly followed by its descendants.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;


namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// PersonalPermissionList 的摘要说明。
	/// </summary>
	public class PersonalPermissionList : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.DropDownList ddlSelectedPosition;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		
	    public PersonalPermissionList()
		{
			// Init is hooked in the constructor so that InitializeComponent attaches the grid,
			// dropdown and Load handlers before Load runs.
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void InitialGrid()
		{
            // Column index 1 is taken to be the name column; only its header is localized here.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("名称", "009019027872");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(PersonalPermissionList));
            
            MyBanner1.text = HRResource.GetResource("个人权限查看","009019028385");
			if(!this.IsPostBack)
			{
				User myUser=WebUtils.CurrentUser;
				Employee myEmployee=myUser.Owner;
				PositionCollection coll = myEmployee.Positions;
				ListItem primaryItem = new ListItem();
				// The primary position is added first, so it is the first item in the dropdown and
				// is used the first time the grid is bound.
				Position pos = myEmployee.PrimaryPosition;
				primaryItem.Text = pos.Name + HRResource.GetResource("[任职]", "009019028387");
				primaryItem.Value = pos.ID.ToString();
				this.ddlSelectedPosition.Items.Add(primaryItem);
				ListItem partTimeItem;
				foreach(Position position in coll)
				{
					// Skipping the primary ID keeps it from being listed twice if the collection
					// also includes it.
					if (position.ID != pos.ID)
					{
						partTimeItem = new ListItem();
						partTimeItem.Text = position.Name + HRResource.GetResource("[兼职]", "009019028388");
						partTimeItem.Value = position.ID.ToString();
						this.ddlSelectedPosition.Items.Add(partTimeItem);
					}
				}
				this.InitialGrid();
				// The table itself comes from dgItemList_GetDataSource, which reads the dropdown
				// filled just above.
				this.dgItemList.DataBind();
			}
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
	
		/// <summary>
		/// Returns an empty table when nothing is selected or the value is the empty GUID.
		/// Otherwise it builds a table with the same schema, holding the position's permissions in
		/// parent-first order. The name column is overwritten with the culture-specific name:
		/// zh-cht uses name_cht, en uses name_en, and anything else uses name. Example: a level-1
		/// row A with children B and C yields A, B, B's subtree, C, C's subtree.
		/// </summary>
		protected DataTable GetDatasource()
		{
			if(this.ddlSelectedPosition.SelectedIndex >= 0)
			{
				Guid posid = new Guid(this.ddlSelectedPosition.SelectedItem.Value);
				if(posid != Guid.Empty)
				{
					Position pos = new Position(posid);
					DataTable perTable = pos.GetPermissions();
					// Clone copies only the schema, so rows appear in the order the traversal adds
					// them.
					DataTable newTable = perTable.Clone();
					string rightNameField = null;
					switch(base.Resources.Culture.Name.ToLower())
					{
						case "zh-cht":
							rightNameField = "name_cht";
							break;
						case "en":
							rightNameField = "name_en";
							break;
						default:
							rightNameField = "name";
							break;
					}
					// Only top-level rows start the traversal; a row is reached only through a
					// chain of parentID links back to a level-1 row.
					DataRow[] rows = perTable.Select("treeLevel = 1");
					foreach(DataRow row in rows)
					{
						row["name"] = row[rightNameField].ToString();
						// ItemArray copies the values, so the row can be added to a different
						// table while the source row stays in perTable.
						newTable.Rows.Add(row.ItemArray);
						this.AddChildren(perTable,row["ID"].ToString(),rightNameField,newTable);
					}
					return newTable;
				}
			}
			return new DataTable();
		}

		/// <summary>
		/// Recursively appends every row whose parentID equals the given ID, each one followed by
		/// its own subtree. Levels 2 and 3 get four and six non-breaking spaces before the name to
		/// show depth in HTML. Rows at any other level are appended with their name column
		/// unchanged.
		/// </summary>
		private void AddChildren(DataTable srcTable,string parentID,string rightNameField,DataTable destTable)
		{
			DataRow[] rows = srcTable.Select("parentID = '" + parentID + "'");
			foreach(DataRow row in rows)
			{
				// treelevel is cast straight to int, so the column must hold Int32 values; a null
				// or any other numeric type throws.
				switch((int)row["treelevel"])
				{
					case 2:
						row["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + row[rightNameField].ToString();
						break;
					case 3:
						row["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + row[rightNameField].ToString();
						break;
				}
				destTable.Rows.Add(row.ItemArray);
				this.AddChildren(srcTable,row["ID"].ToString(),rightNameField,destTable);
			}
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid from = (KDGrid)sender;
			from.DataSource = this.GetDatasource();
			// ID is the key field; it is the same column that links child rows to their parents.
			from.DataKeyField = "ID";
		}
		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.ddlSelectedPosition.SelectedIndexChanged += new System.EventHandler(this.ddlSelectedPosition_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ddlSelectedPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding runs GetDatasource again with the new selection.
			this.dgItemList.DataBind();
		}
	}
}
