/*
 * Shows one position's permissions in a grid ordered as a tree and lets the user assign member
 * ranges to selected permissions for that position. The position comes from PositionID in the
 * query string, or from the employee behind userid or emid. In the employee case a drop-down lists
 * the primary, part-time and seconded-in and seconded-out positions, and choosing one rebinds the
 * grid. The position, employee and permission code are kept in view state so postbacks keep them.
 * The grid's data handler flattens the tree depth-first with indentation, or returns a flat
 * filtered list when a search keyword is given.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.SysManage
{
	public class PositionFunctionList : Kingdee.HR.Base.KDBasePage
	{
        /// <summary>
        /// 定义前台定制项目
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected string m_username;
        protected LinkButton lbAddMember;
        protected HtmlInputHidden hdMemberList;
        protected HtmlInputHidden hdRightID;
        protected HtmlInputHidden hdShowEmpInputButton;
        protected Literal ltscript;
        protected TextBox txtEmName;
        protected DropDownList ddlPosition;
        protected TextBox txtUnitName;


        /// <summary>
        /// Stored in view state. It is Guid.Empty until a position is known, and in that case the
        /// grid shows an alert and an empty table.
        /// </summary>
        protected Guid m_positionID
        {
            get
            {
                if (ViewState["PositionID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(ViewState["PositionID"].ToString());
                }
            }
            set
            {
                ViewState["PositionID"] = value;
            }
        }

        protected Guid m_employeeID
        {
            get
            {
                if (ViewState["EmployeeID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(ViewState["EmployeeID"].ToString());
                }
            }
            set
            {
                ViewState["EmployeeID"] = value;
            }
        }

        /// <summary>
        /// Filled from GetPermissionCode on the first load and kept in view state; empty before
        /// that.
        /// </summary>
        protected string m_RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return String.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        
        #region InitialGrid

        /// <summary>
        /// 初始化GRID（自定义项目数据绑定和特定的列控制）
        /// </summary>
        private void InitialGrid()
        {
            DataGrid kwgrdMatchItemList = (DataGrid)this.dgItemList;
            kwgrdMatchItemList.Columns[1].HeaderText = HRResource.GetResource("权限名称", "009019028412");//权限名称
        }
        #endregion

        /// <summary>
        /// Copies each child of parentID into destTable right after its parent, then recurses on
        /// the child's ID, so a whole subtree comes before the next sibling. Rows are copied
        /// through ItemArray because a DataRow cannot belong to two tables. Level 2 names get four
        /// non-breaking spaces and level 3 names get six; other levels are unchanged. For example,
        /// A(1) with child B(2) with child C(3) gives A, then four spaces before B, then six before
        /// C. The treelevel column must hold Int32 values for the cast to work.
        /// </summary>
        private void AddChildren(DataTable srcTable, string parentID, string rightNameField, DataTable destTable)
        {
            DataRow[] rows = srcTable.Select("parentID = '" + parentID + "'");
            foreach (DataRow row in rows)
            {
                switch ((int)row["treelevel"])
                {
                    case 2:
                        row["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + row[rightNameField].ToString();
                        break;
                    case 3:
                        row["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + row[rightNameField].ToString(); ;
                        break;
                }
                destTable.Rows.Add(row.ItemArray);
                AddChildren(srcTable, row["ID"].ToString(), rightNameField, destTable);
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HrWebUIV92.SysManage.PositionFunctionList));
            // Runs on postbacks as well, so the column header is localized on every request.
            InitialGrid();
            ltscript.Text = "";
			if (!IsPostBack)
            {
                // Order of precedence is PositionID, then userid, then emid. When userid's owner
                // is null, no position is set and the grid shows the alert.
                if(Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != String.Empty)
                {
                    m_positionID = new Guid((Request.QueryString["PositionID"]));
                }
                else if (Request.QueryString["userid"] != null && Request.QueryString["userid"] != String.Empty)
                {

                    Guid userid = new Guid((Request.QueryString["userid"]));
                    User user = UserFactory.Instance.GetUser(userid);
                    emp = user.Owner;
                    if (emp != null)
                    {
                        m_employeeID = emp.ID;
                        Init_Position(emp);
                    }
                }
                else if (Request.QueryString["emid"] != null && Request.QueryString["emid"] != String.Empty)
                {

                    Guid emid = new Guid((Request.QueryString["emid"]));
                    m_employeeID = emid;
                    emp = new Employee(emid);
                    if (emp != null)
                    {
                        Init_Position(emp);
                    }
                }

                // The search box is turned on before binding so that SearchKeyword is available to
                // the data handler.
                dgItemList.ShowSearchTextBox = true;
                dgItemList.DataBind();

                m_RangesCode = WebUtils.GetPermissionCode();
			}
		}
        private Employee emp;

        /// <summary>
        /// Adds the primary position first, with m_positionID as its value, followed by part-time,
        /// seconded-in and seconded-out positions. Each item value is a position Guid string that
        /// ddlPosition_SelectedIndexChanged parses back.
        /// </summary>
        private void Init_Position(Employee emp)
        {
            txtEmName.Text = emp.Name;
            Position posn = emp.PrimaryPosition;
            m_positionID = posn.ID;
            txtUnitName.Text = posn.OrgUnitFullName;
            ddlPosition.Items.Clear();
            ddlPosition.Items.Add(new ListItem(posn.Name +HRResource.GetResource(" (任职)", "009019028413"), m_positionID.ToString()));

            //得到兼职
            PositionCollection positions = emp.PartTimePositions;
            foreach (Position pos in positions)
            {
                ddlPosition.Items.Add(new ListItem(pos.Name + HRResource.GetResource(" (兼职)", "009019028414"), pos.ID.ToString()));
            }

            //借调入
            PositionCollection tempInPositions = emp.TempTransferInPositions;
            foreach (Position pos in tempInPositions)
            {
                ddlPosition.Items.Add(new ListItem(pos.Name + HRResource.GetResource(" (借调调入)", "009019028419"), pos.ID.ToString()));
            }

            //借调出
            PositionCollection tempOutPositions = emp.TempTransferOutPositions;
            foreach (Position pos in tempOutPositions)
            {
                ddlPosition.Items.Add(new ListItem(pos.Name + HRResource.GetResource(" (借调调出)", "009019028418"), pos.ID.ToString()));
            }
        }

        private DataTable GetDataSourceFromPositionID()
        {
            if (m_positionID != Guid.Empty)
            {
                Position position = new Position(m_positionID);
                DataTable dSource = position.GetPermissions();
                DataTable returnTable = dSource.Clone();
                DataTable searchTable = dSource.Clone();
                hdShowEmpInputButton.Value = "yes";

                string searchName = "";
                // Both branches return the keyword, so searchName ends up equal to SearchKeyword.
                searchName = dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword;
                // Single quotes are doubled, and [, ], * and % are wrapped in brackets so they
                // match literally in the DataTable LIKE expression. For example, O'Neil 50%
                // becomes O''Neil 50[%].
                searchName = searchName.Replace("'", "''");
                searchName = System.Text.RegularExpressions.Regex.Replace(searchName, @"[\[\]*%]", "[$0]");

                DataRow[] rows;
                string fieldName = "name";

                // 语言版本

                if (base.Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    fieldName = "name_cht";
                }
                else if (base.Resources.Culture.Name.ToLower() == "en")
                {
                    fieldName = "name_en";
                }

                // Roots are rows at tree level 1. Each root's display name is copied from the
                // localized column before AddChildren appends its descendants.
                rows = dSource.Select("treeLevel = 1");
                foreach (DataRow row in rows)
                {
                    row["name"] = row[fieldName].ToString();
                    returnTable.Rows.Add(row.ItemArray);
                    AddChildren(dSource, row["ID"].ToString(), fieldName, returnTable);
                }
                // With a keyword, the hierarchy is dropped and the matching rows are returned in
                // source order. returnTable is built either way but is used only when there is no
                // search.
                if (searchName != "")
                {
                    rows = dSource.Select(fieldName + " like '%" + searchName + "%' ");
                    foreach (DataRow row in rows)
                    {
                        searchTable.Rows.Add(row.ItemArray);
                    }
                    return searchTable;
                }
                return returnTable;
            }
            // Reached only when no position is set; the alert goes out with this response and the
            // grid stays empty.
            ltscript.Text = "alert('"+ HRResource.GetResource(" 对不起，您不能进行此项操作！（原因可能是没有此项权限或范围） ", "009019028415") +"');";
            return new DataTable();
        }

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            ddlPosition.SelectedIndexChanged += new System.EventHandler(ddlPosition_SelectedIndexChanged);
            this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
			this.lbAddMember.Click += new System.EventHandler(this.lbAddMember_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lbAddMember_Click(object sender, System.EventArgs e)
		{
			string rightID = hdRightID.Value;
			string memberList = hdMemberList.Value;
            // Both hidden fields hold comma-separated lists filled on the client. An empty value
            // still splits into an array with one empty string.
            string[] rights = rightID.Split(',');
            string[] members = memberList.Split(',');
            // Uses the position kept in view state, which is Guid.Empty when none was chosen.
            Right.SetBatchRange(this.m_positionID.ToString(), rights, members);
		}

       
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grd = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grd.DataSource = GetDataSourceFromPositionID();
            // Rows are keyed by permission ID, which the tree code also uses as the parent link.
            grd.DataKeyField = "ID";
        }

        private void ddlPosition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The check guards against an empty list. The grid is rebound only after m_positionID
            // changes, because the data handler reads it.
            if (ddlPosition.SelectedIndex >= 0)
            {
                m_positionID = new Guid(ddlPosition.SelectedItem.Value);
                txtUnitName.Text = Position.GetPosition(m_positionID).OrgUnitFullName;
                dgItemList.DataBind();
            }
        }
	}
}
