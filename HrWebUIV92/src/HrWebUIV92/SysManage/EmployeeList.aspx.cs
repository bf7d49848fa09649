/*
 * Lists the users who hold a given permission in a searchable grid page. Whenever the grid asks
 * for data, the handler reads the permission ID and the menu level from two hidden fields, the
 * keyword from the grid's search box and the current user's admin scope. It builds SQL text by
 * concatenation, runs it through DbUtils and assigns the table to the grid. Users come from
 * positions granted the permission directly and from positions in right groups that carry it. Two
 * fixed group IDs instead pull in employees by primary position or by principal position. The link
 * button clears the search and rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// EmployeeList 的摘要说明。
	/// </summary>
	public class EmployeeList : KDBasePage
	{
        /// <summary>
        /// Link button whose click clears the grid's keyword and rebinds, so the grid shows the
        /// unfiltered list again.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lb_emp;
        /// <summary>
        /// Hidden field that holds the permission ID whose users are listed. An empty value, a null
        /// value or the text "null" is replaced by Guid.Empty's string form.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden rightID;
        /// <summary>
        /// Hidden field that holds the menu level. It is compared with localized resource text, so
        /// it selects the first-level or second-level branch only when it holds that text in the
        /// current language. Any other value takes the default query.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden typeName;
        /// <summary>
        /// Grid keyed on the user ID column. Its rows are whatever dgItemList_GetDataSource last
        /// assigned to DataSource.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Sets localized headers on columns 1 to 4 and leaves column 0 untouched. Columns[4] needs
        /// at least five declared columns, or this throws.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("用户名", "009019027987");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027988");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位", "009019027989");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("组织单元", "009019027990");
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(EmployeeList));
			// Key, sort and search-box settings sit outside the IsPostBack check, so postbacks
			// that sort or search see the same grid configuration as the first load.
			dgItemList.DataKeyField = "ID";
            dgItemList.AutoSort = true;
            dgItemList.ShowSearchTextBox = true;
            // Headers and the first binding happen only on the initial request. Later rebinding
            // comes from lb_emp_Click or from the grid's own sort and search handling.
            if (!IsPostBack)
            {
                InitialGrid();
                dgItemList.RegisteRequireGenerateAttribute("posid", "posid");
                dgItemList.DataBind();
            }

        }
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load, Click and GetDataSource
        /// handlers are attached before any of those events can fire.
        /// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);
            lb_emp.Click += new System.EventHandler(this.lb_emp_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        }

        /// <summary>
        /// Clears the keyword before rebinding so the data handler takes its empty-search path.
        /// DataKeyField is set again here as well, to the same "ID" value Page_Load uses.
        /// </summary>
        private void lb_emp_Click(object sender, System.EventArgs e)
        {
            dgItemList.SearchKeyword = "";
            dgItemList.DataKeyField = "ID";
            dgItemList.DataBind();
        }

        /// <summary>
        /// Builds the grid's data table. It chooses one of three query shapes from typeName:
        /// second-level menu, first-level menu, or the default. Each shape combines the permission
        /// ID, the optional keyword conditions and the optional unit-code range. The second-level
        /// and first-level branches return early. Only the default shape falls through to the query
        /// at the end.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            //得到最大行数
            string maxrow;
            maxrow = dgItemList.MaxReturn.ToString();
            //得到查找条件
            string searchKey;
            searchKey = dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword;
            // Single quotes are doubled so that a quote typed in the keyword stays inside the SQL
            // string literals and the DataTable.Select expressions built below. A % in the keyword
            // still acts as a LIKE wildcard in SQL.
            searchKey = searchKey.Replace("'", "''");

            string maxCondition = "";
            string maxCondition2 = "";
            string range = "";
            string range1 = "";
            string range2 = "";
            // Only a Range-type administrator is limited. Every other admin type leaves range
            // empty, so no unit-code condition is added anywhere below.
            SysManagerType supermangertype = SysManager.GetAdminType(HttpContext.Current.User.Identity.Name);
            if (supermangertype == SysManagerType.Range)
            {
                range = SysManager.GetRangeCode(HttpContext.Current.User.Identity.Name);
                if (range != "")
                {
                    // The range is used as a unit-code prefix. For example, a range of "0102"
                    // gives "c.Code like '0102%'" and keeps units whose code starts with 0102.
                    // range1 and range2 carry the same condition for the two SQL halves, which
                    // alias the unit table as c and e.
                    range1 = " AND (c.Code like '" + range + "%') ";
                    range2 = " AND (e.Code like '" + range + "%') ";
                }
   
            }
            #region 处理管理员

            // Two copies of the keyword condition are needed because the direct-grant query and
            // the right-group query use different table aliases. The keyword matches the account,
            // the employee name, the position name or the unit's full name.
            if (searchKey != "")
            {
                maxCondition = " AND ((account like '%" + searchKey + "%') " +
                    " OR (e.Name like '%" + searchKey + "%') " +
                    " OR (b.name like '%" + searchKey + "%') " +
                    " OR (c.fullname like '%" + searchKey + "%'))";
                maxCondition2 = " AND ((account like '%" + searchKey + "%') " +
                    " OR (g.Name like '%" + searchKey + "%') " +
                    " OR (d.name like '%" + searchKey + "%') " +
                    " OR (e.fullname like '%" + searchKey + "%'))";
            }
            #endregion
            string rightid;
            // The fallback keeps a well-formed GUID text in rightID='...' when the hidden field
            // carries no usable value.
            if (rightID.Value == "" || rightID.Value == null || rightID.Value == "null")
            {
                rightid = System.Guid.Empty.ToString();
            }
            else
            {
                rightid = rightID.Value.Replace("'", "''");
            }

            string strCmd = "";
            // Second-level menu: list users from direct grants and group grants. The two fixed
            // group IDs below then replace or reorder that list.
            if (typeName.Value == HRResource.GetResource("二级菜单", "009019027991"))
            {
                // The first SELECT follows direct grants: permission, position, unit, position
                // holders, employees, user accounts. The second SELECT follows permission, right
                // group, group positions and the same chain. UNION drops duplicate rows, and ORDER
                // BY sorts the combined rows by unit order code.
                strCmd = "(SELECT f.ID,b.name AS PosName,b.id AS PosId,c.fullname,e.Name AS empName,f.account,c.ordercode " +
                    " FROM HRMS_PositionRight a " +
                    " LEFT JOIN org_position b ON a.positionid = b.id " +
                    " LEFT JOIN org_unit c ON b.UnitID = c.ID" +
                    " LEFT JOIN Org_position_employee d ON a.positionID = d.positionID " +
                    " LEFT JOIN HM_Employees e ON d.EmID= e.EM_ID " +
                    " LEFT JOIN HRMS_users f ON e.EM_ID = f.FEmpID" +
                    " WHERE rightID='{0}' {1} {2} AND e.status =1 AND b.IsDelete =0" +
                    " UNION " +
                    @"SELECT h.ID,d.name AS PosName,d.id AS PosId,e.fullname,g.Name AS empName,h.account,e.ordercode 
                        FROM HRMS_RightGroup a 
                            JOIN HRMS_RightGroup_Right b ON a.ID=b.GroupID 
		                    LEFT JOIN HRMS_RightGroup_Position c ON a.ID =c.GroupID 
                            LEFT JOIN org_position d ON c.Positionid = d.id
                            LEFT JOIN org_unit e ON d.UnitID = e.ID  
                            LEFT JOIN Org_position_employee f ON d.id = f.positionID 
                            LEFT JOIN HM_employees g ON f.EmID = g.EM_ID 
                            LEFT JOIN HRMS_users h ON g.EM_ID = h.FEmpID
		                    WHERE d.ID IS NOT NULL AND rightID='{0}' AND g.status =1 AND d.IsDelete =0 {3} {4}) 
                            ORDER BY OrderCode";
                // Placeholders map as follows: {0} is the permission ID, {1} and {2} are the
                // keyword and range conditions for the first SELECT, and {3} and {4} are the same
                // for the second. The conditions are passed as arguments, not as format text, so
                // braces in a keyword do not break Format.
                strCmd = string.Format(strCmd, rightid, maxCondition, range1, maxCondition2, range2);

                DataTable empList;
                IDbDataParameter[] parmList = new IDbDataParameter[0];
                //执行指令
                DbUtils.RunSelectCommand(strCmd, out empList, parmList);
                // The grid shows this table unless a fixed group ID below matches. A null group
                // lookup or any other group ID leaves it as the result.
                dgItemList.DataSource = empList;
                // Clone copies only the column layout of the query result, giving an empty table
                // with the same column names.
                DataTable newTable = empList.Clone();
                string stringCount = "select GroupID from HRMS_RightGroup_Right where rightID = '" + rightid + "'";
                // The scalar result is compared as upper-cased, trimmed text, so GUID case and
                // padding do not affect the match.
                object groupRight= DbUtils.RunScalarCommand(stringCount, parmList);
                if (groupRight != null)
                {
                    // For the first fixed group ID, the group-based result is discarded and
                    // replaced by all rows with status 1 and IsPrimary 1 on a non-deleted
                    // position, limited to the admin's range.
                    if (groupRight.ToString().ToUpper().Trim() == "FD700B48-F4D7-4807-9EF0-1F1F80688410")
                    {
                        stringCount = "SELECT f.ID,c.name AS PosName,c.id AS PosId,d.fullname,a.Name AS empName,f.account,d.ordercode " +
                                         " FROM HM_Employees a " +
                                             " LEFT JOIN Org_position_employee b ON a.EM_ID=b.EmID " +
                                             " LEFT JOIN org_position c ON b.PositionID = c.ID"+
                                             " LEFT JOIN org_unit d ON c.UnitID = d.ID " +
                                             " LEFT JOIN HRMS_Users f ON a.EM_ID = f.FEmpID " +
                                         " WHERE a.status =1 AND b.IsPrimary=1 AND c.IsDelete =0";
                        if (range != "")
                        {
                            stringCount += " AND (d.Code like '" + range + "%') ";
                        }
                        DataTable dataTable;
                        DbUtils.RunSelectCommand(stringCount, out dataTable, parmList);
                        // Rows are copied column by column into the cloned layout. Names such as
                        // "posName" still resolve to PosName because DataRow column lookup falls
                        // back to a case-insensitive match.
                        foreach (DataRow row in dataTable.Rows)
                        {
                            DataRow rowPosition = newTable.NewRow();
                            rowPosition["ID"] = row["ID"];
                            rowPosition["posName"] = row["posName"];
                            rowPosition["empName"] = row["empName"];
                            rowPosition["fullname"] = row["fullname"];
                            rowPosition["account"] = row["account"];
                            rowPosition["ordercode"] = row["ordercode"];
                            rowPosition["PosId"] = row["PosId"];
                            newTable.Rows.Add(rowPosition);
                        }
                        // The SQL for this list has no keyword condition, so the search is applied
                        // in memory. It matches only the account and employee name, not the
                        // position or unit name.
                        if (searchKey != "")
                        {
                            string likeExpression = "(account like '%" + searchKey + "%') OR (empName like '%" + searchKey + "%')";
                            DataRow[] findResult = newTable.Select(likeExpression);

                            // The matches are copied into a fresh clone so the grid receives a
                            // standalone table holding only the filtered rows.
                            DataTable maxDataTable = newTable.Clone();

                            foreach (DataRow row in findResult)
                            {
                                DataRow rowPosition = maxDataTable.NewRow();
                                rowPosition["ID"] = row["ID"];
                                rowPosition["posName"] = row["posName"];
                                rowPosition["empName"] = row["empName"];
                                rowPosition["fullname"] = row["fullname"];
                                rowPosition["account"] = row["account"];
                                rowPosition["ordercode"] = row["ordercode"];
                                rowPosition["PosId"] = row["PosId"];
                                maxDataTable.Rows.Add(rowPosition);
                            }
                            dgItemList.DataSource = maxDataTable;
                        }
                        else
                        {
                            dgItemList.DataSource = newTable;
                        }
                    }
                    else if (groupRight.ToString().ToUpper().Trim() == "FD700B48-F4D7-4807-9EF0-1F1F80688411")
                    {
                        stringCount = "SELECT f.ID,c.name AS PosName,c.id AS PosId,d.fullname,a.Name AS empName,f.account,d.ordercode " +
                                         " FROM HM_Employees a " +
                                             " LEFT JOIN Org_position_employee b ON a.EM_ID=b.EmID " +
                                             " LEFT JOIN org_position c ON b.PositionID = c.ID" +
                                             " LEFT JOIN org_unit d ON c.UnitID = d.ID " +
                                             " LEFT JOIN HRMS_Users f ON a.EM_ID = f.FEmpID " +
                                         " WHERE a.status =1 AND c.IsDelete =0 AND c.IsPrincipal = 1";
                        if (range != "")
                        {
                            stringCount += " AND (d.Code like '" + range + "%') ";
                        }
                        DataTable dataTable;
                        DbUtils.RunSelectCommand(stringCount, out dataTable, parmList);
                        //将管理员的职位放在前面
                        foreach (DataRow row in dataTable.Rows)
                        {
                            DataRow rowPosition = newTable.NewRow();
                            rowPosition["ID"] = row["ID"];
                            rowPosition["posName"] = row["posName"];
                            rowPosition["empName"] = row["empName"];
                            rowPosition["fullname"] = row["fullname"];
                            rowPosition["account"] = row["account"];
                            rowPosition["ordercode"] = row["ordercode"];
                            rowPosition["PosId"] = row["PosId"];
                            newTable.Rows.Add(rowPosition);
                        }
                        #region 将其他职位放在后面
                        // Rows from empList are appended in their OrderCode order after the
                        // principal rows, which keep the order the database returned them in.
                        foreach (DataRow row in empList.Rows)
                        {
                            bool addPosition = true;
                            // Duplicates are detected by the user ID column alone. An empList row
                            // whose ID is already in newTable is skipped, even if it has a
                            // different position.
                            foreach (DataRow addedRow in newTable.Rows)
                            {
                                if (addedRow["ID"].Equals(row["ID"]))
                                {
                                    addPosition = false;
                                    break;
                                }
                            }
                            if (addPosition)
                            {
                                DataRow rowPosition = newTable.NewRow();
                                rowPosition["ID"] = row["ID"];
                                rowPosition["posName"] = row["posName"];
                                rowPosition["empName"] = row["empName"];
                                rowPosition["fullname"] = row["fullname"];
                                rowPosition["account"] = row["account"];
                                rowPosition["ordercode"] = row["ordercode"];
                                rowPosition["PosId"] = row["PosId"];
                                newTable.Rows.Add(rowPosition);
                            }

                        }
                        #endregion
                        // The in-memory filter runs after the merge and checks only account and
                        // empName. An empList row that matched the SQL keyword condition only
                        // through its position or unit name is therefore dropped here.
                        if (searchKey != "")
                        {
                            string likeExpression = "(account like '%" + searchKey + "%') OR (empName like '%" + searchKey + "%')";
                            DataRow[] findResult = newTable.Select(likeExpression);

                            DataTable maxDataTable = newTable.Clone();

                            foreach (DataRow row in findResult)
                            {
                                DataRow rowPosition = maxDataTable.NewRow();
                                rowPosition["ID"] = row["ID"];
                                rowPosition["posName"] = row["posName"];
                                rowPosition["empName"] = row["empName"];
                                rowPosition["fullname"] = row["fullname"];
                                rowPosition["account"] = row["account"];
                                rowPosition["ordercode"] = row["ordercode"];
                                rowPosition["PosId"] = row["PosId"];
                                maxDataTable.Rows.Add(rowPosition);
                            }
                            dgItemList.DataSource = maxDataTable;
                        }
                        else
                        {
                            dgItemList.DataSource = newTable;
                        }
                    }

                }


                // This return keeps the second-level branch from falling through to the
                // first-level and default queries.
                return;
            }

            // First-level menu: the same direct and group grants. The first fixed group ID returns
            // its own query alone. The second fixed group ID puts its query in front, joined to
            // the others by UNION.
            if (typeName.Value == HRResource.GetResource("一级菜单", "009019027992"))
            {
                string stringCount = "select GroupID from HRMS_RightGroup_Right where rightID = '" + rightid + "'";
                object groupRight = DbUtils.RunScalarCommand(stringCount, new IDbDataParameter[0]);
                if (groupRight != null)
                {
                    if (groupRight.ToString().ToUpper().Trim() == "FD700B48-F4D7-4807-9EF0-1F1F80688410")
                    {
                        stringCount = "SELECT f.ID,c.name AS PosName,c.id AS PosId,d.fullname,a.Name AS empName,f.account,d.ordercode " +
                                         " FROM HM_Employees a " +
                                             " LEFT JOIN Org_position_employee b ON a.EM_ID=b.EmID " +
                                             " LEFT JOIN org_position c ON b.PositionID = c.ID" +
                                             " LEFT JOIN org_unit d ON c.UnitID = d.ID " +
                                             " LEFT JOIN HRMS_Users f ON a.EM_ID = f.FEmpID " +
                                         " WHERE a.status =1 AND b.IsPrimary=1 AND c.IsDelete =0";
                        if (range != "")
                        {
                            stringCount += " AND (d.Code like '" + range + "%') ";
                        }
                        // Here the keyword is applied in SQL to the account and the employee name
                        // only.
                        if (searchKey != "")
                        {
                            stringCount += " AND ((f.account like '%" + searchKey + "%') OR (a.Name like '%" + searchKey + "%'))";
                        }
                        DataTable dataTable;
                        DbUtils.RunSelectCommand(stringCount, out dataTable, new IDbDataParameter[0]);
                        dgItemList.DataSource = dataTable;
                        return;
                    }
                    else if (groupRight.ToString().ToUpper().Trim() == "FD700B48-F4D7-4807-9EF0-1F1F80688411")
                    {
                        // The opening parenthesis starts a group that the closing parenthesis at
                        // the end of unionCmd completes. The trailing ORDER BY then sorts
                        // principal holders together with the other rows, unlike the second-level
                        // merge.
                        strCmd = "(SELECT f.ID,c.name AS PosName,c.id AS PosId,d.fullname,a.Name AS empName,f.account,d.ordercode " +
                                         " FROM HM_Employees a " +
                                             " LEFT JOIN Org_position_employee b ON a.EM_ID=b.EmID " +
                                             " LEFT JOIN org_position c ON b.PositionID = c.ID" +
                                             " LEFT JOIN org_unit d ON c.UnitID = d.ID " +
                                             " LEFT JOIN HRMS_Users f ON a.EM_ID = f.FEmpID " +
                                         " WHERE a.status =1 AND c.IsDelete =0 AND c.IsPrincipal = 1";
                        if (range != "")
                        {
                            strCmd += " AND (d.Code like '" + range + "%') ";
                        }
                        if (searchKey != "")
                        {
                            strCmd += " AND ((f.account like '%" + searchKey + "%') OR (a.Name like '%" + searchKey + "%')) ";
                        }
                    }
                }
                // When no fixed group matched, strCmd is still empty. It becomes "(" so the
                // parentheses in the combined text stay balanced either way.
                if (strCmd != "")
                {
                    strCmd += " union ";
                }
                else
                {
                    strCmd = "(";
                }
                string unionCmd = " SELECT f.ID,b.name AS PosName,b.id AS PosId,c.fullname,e.Name AS empName,f.account,c.ordercode " +
                        @" FROM HRMS_PositionRight a 
							LEFT JOIN org_position b ON a.positionid = b.id 
							LEFT JOIN org_unit c ON b.UnitID = c.ID 
							LEFT JOIN Org_position_employee d ON a.positionID = d.positionID 
							LEFT JOIN HM_Employees e ON d.EmID= e.EM_ID 
							LEFT JOIN HRMS_users f ON e.EM_ID = f.FEmpID 
							LEFT JOIN HRMS_Permissions g ON a.rightID = g.ID 
							WHERE a.rightID='{0}' {1} {2} AND e.status =1 AND b.IsDelete =0 
					 UNION 
                        SELECT h.ID,d.name AS PosName,d.id AS PosId,e.fullname,g.Name AS empName,h.account,e.ordercode
							FROM HRMS_RightGroup a 
								JOIN HRMS_RightGroup_Right b ON a.ID=b.GroupID  
								LEFT JOIN HRMS_RightGroup_Position c ON a.ID =c.GroupID 
								LEFT JOIN org_position d ON c.Positionid = d.id
                                LEFT JOIN org_unit e ON d.UnitID = e.ID  
								LEFT JOIN Org_position_employee f ON d.id = f.positionID 
								LEFT JOIN HM_employees g ON f.EmID = g.EM_ID 
								LEFT JOIN HRMS_users h ON g.EM_ID = h.FEmpID 
								LEFT JOIN HRMS_Permissions i ON b.rightID=i.ID 
                                WHERE d.ID IS NOT NULL AND b.rightID='{0}' AND g.status =1 AND d.IsDelete =0 {3} {4}) 
                                ORDER BY OrderCode";
                // Placeholder order matches the second-level query: permission ID, then the
                // keyword and range for each of the two SELECTs.
                strCmd = strCmd + string.Format(unionCmd, rightid, maxCondition, range1, maxCondition2, range2);

                DataTable empList;
                IDbDataParameter[] parmList = new IDbDataParameter[0];
                //执行指令
                DbUtils.RunSelectCommand(strCmd, out empList, parmList);
                dgItemList.DataSource = empList;
                return;
            }

            // Default shape, used when typeName holds neither localized menu text. Its SQL is the
            // same as the second-level query, without the fixed-group handling.
            strCmd = "(SELECT f.ID,b.name AS PosName,b.id AS PosId,c.fullname,e.Name AS empName,f.account,c.ordercode " +
                " FROM HRMS_PositionRight a " +
                " LEFT JOIN org_position b ON a.positionid = b.id " +
                " LEFT JOIN org_unit c ON b.UnitID = c.ID" +
                " LEFT JOIN Org_position_employee d ON a.positionID = d.positionID " +
                " LEFT JOIN HM_Employees e ON d.EmID= e.EM_ID " +
                " LEFT JOIN HRMS_users f ON e.EM_ID = f.FEmpID" +
                " WHERE rightID='{0}' {1} {2} AND e.status =1 AND b.IsDelete =0" +
                " UNION " +
                @"SELECT h.ID,d.name AS PosName,d.id AS PosId,e.fullname,g.Name AS empName,h.account,e.ordercode 
                    FROM HRMS_RightGroup a 
                        JOIN HRMS_RightGroup_Right b ON a.ID=b.GroupID 
                        LEFT JOIN HRMS_RightGroup_Position c ON a.ID =c.GroupID 
                        LEFT JOIN org_position d ON c.Positionid = d.id
                        LEFT JOIN org_unit e ON d.UnitID = e.ID  
                        LEFT JOIN Org_position_employee f ON d.id = f.positionID 
                        LEFT JOIN HM_employees g ON f.EmID = g.EM_ID 
                        LEFT JOIN HRMS_users h ON g.EM_ID = h.FEmpID
                        WHERE d.ID IS NOT NULL AND rightID='{0}' AND g.status =1 AND d.IsDelete =0 {3} {4}) 
                        ORDER BY OrderCode";
            strCmd = string.Format(strCmd, rightid, maxCondition, range1, maxCondition2, range2);

            DataTable itemList;
            DbUtils.RunSelectCommand(strCmd, out itemList, new IDbDataParameter[0]);
            dgItemList.DataSource = itemList;
        }
    }
}
