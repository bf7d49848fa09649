/*
 * Lists HR user accounts in a grid and lets an operator reset the passwords of the selected users.
 * On the first request the page reads the menu type from the DataRightSet query value, sets the
 * column headers, and may load the caller's saved filter scheme into hidden fields and ViewState.
 * It also stores the caller's account and range code, then binds the grid. The grid gets its data
 * by asking GetSqlDataTable for a SELECT over v_HR_HRUsersList; that query joins the keyword or
 * SearchOption search, the range code, the scheme and advanced filters, and rules that depend on
 * the menu type. The auto-password button sets and optionally mails a new password for each
 * selected ID, logs each change, shows a summary through a client script, and rebinds the grid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;

using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.Web.UI.WebControls;
using System.Data;
using System.Xml;
using Pair = System.Web.UI.Pair;

namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// Page class behind the user list; all state that must survive postbacks (menu type, admin
    /// flag, account, range code, scheme where and sort) is kept in ViewState.
    /// </summary>
    public class NormalUserList : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Grid of user rows; its GetDataSource handler hands it SQL text through DataSourceExeSql,
        /// not a ready table.
        /// </summary>
        protected KDGrid dgItemList;

        /// <summary>
        /// Holds "true" when the caller is a MainManager and "false" otherwise, as set on the first
        /// load; it reads as empty until then.
        /// </summary>
        protected string IsAdmin
        {
            get
            {
                if (ViewState["IsAdmin"] != null)
                {
                    return ViewState["IsAdmin"].ToString();
                }
                return string.Empty;
            }
            set
            {
                ViewState["IsAdmin"] = value;
            }
        }
        /// <summary>
        /// 来自于哪一个菜单的责任，DataRightSet 用户管理 ； ManageUser 用户管理；
        /// </summary>
        protected string FromMenuType
        {
            // Returns empty when unset; every check lowercases it and compares with "usermanage",
            // so any other value, including empty, selects the restricted listing mode.
            get
            {
                if (ViewState["FromMenuType"] != null)
                {
                    return ViewState["FromMenuType"].ToString();
                }
                return string.Empty;
            }
            set
            {
                ViewState["FromMenuType"] = value;
            }
        }
        /// <summary>
        /// Falls back to "commanAccount", spelled as it stands, whenever ViewState holds no value.
        /// </summary>
        protected string AccountType
        {
            get
            {
                if (ViewState["AccountType"] != null)
                {
                    return ViewState["AccountType"].ToString();
                }
                return "commanAccount";
            }
            set
            {
                ViewState["AccountType"] = value;
            }
        }

        /// <summary>
        /// Hooks Page_Init so that InitializeComponent runs during Init; that is where Page_Load
        /// and the grid and button handlers get attached, so without this hook none of them would
        /// fire.
        /// </summary>
        public NormalUserList()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }

        /// <summary>
        /// The order here matters: FromMenuType must be set before IniGrid, which hides columns
        /// based on it, and the scheme must reach ViewState before DataBind, so that the first
        /// query already includes it.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(NormalUserList));
            if (!this.IsPostBack)
            {
                // The query parameter is named DataRightSet, but its value is stored as the menu
                // type that the rest of the page tests.
                FromMenuType = Request["DataRightSet"];
                IniGrid();
                if (FromMenuType.ToLower() == "usermanage")
                {
                    // Fetches the caller's saved advanced scheme named UserManageFilter; only the
                    // first row's Content XML is used, and with no rows nothing is set.
                    DataTable _tb = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema.GetPersonalSchemeByType(WebUtils.CurrentUser.ID, "UserManageFilter", FilterSchemeType.Advance);
                    if (_tb.Rows.Count > 0)
                    {
                        XmlDocument _xmlDoc = new XmlDocument();
                        _xmlDoc.LoadXml(_tb.Rows[0]["Content"].ToString());
                        // hdWhereAdvance receives the tilde-separated advanced filter that
                        // GetSqlDataTable splits later; hdWhere and hdSort receive plain where and
                        // order clauses.
                        hdWhereAdvance.Value = SchemaConvert.GetSqlAdvance(_xmlDoc);
                        hdWhere.Value = SchemaConvert.GetSqlWhere(_xmlDoc);
                        hdSort.Value = SchemaConvert.GetSqlOrder(_xmlDoc);
                        //方案的条件与排序留在 ViewState 中，列表读这里的，不读回发的隐藏字段
                        ViewState["SchemeWhere"] = hdWhere.Value;
                        ViewState["SchemeSort"] = hdSort.Value;
                    }
                }

                // The signed-in account and its range code are kept for later queries;
                // GetSqlDataTable uses UnitCode as a prefix filter on Code.
                ViewState["Account"] = HttpContext.Current.User.Identity.Name;
                ViewState["UnitCode"] = SysManager.GetRangeCode(ViewState["Account"].ToString());
                // Only the MainManager admin type counts as admin; every other type gives "false".
                if (SysManager.GetAdminType(HttpContext.Current.User.Identity.Name) == SysManagerType.MainManager)
                {
                    IsAdmin = "true";
                }
                else
                {
                    IsAdmin = "false";
                }

                // The grid's SQL comes from dgItemList_GetDataSource, which InitializeComponent
                // attaches to its GetDataSource event.
                this.dgItemList.AutoSort = true;
                this.dgItemList.ShowSearchTextBox = true;
                this.dgItemList.DataBind();
            }
        }
        /// <summary>
        /// Localizes the headers of columns 1 to 7 and leaves column 0 untouched. Outside
        /// user-manage mode it hides the description and status columns and gives columns 6 and 7 a
        /// width of 35% each to fill the space.
        /// </summary>
        private void IniGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("用户名", "009019027987");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("用户说明", "009019028258");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("用户状态", "009019028255");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("职员代码", "009019028259");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("职员姓名", "009019028238");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("组织单元全称", "009019028239");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("所任职位", "009019027897");

            if (FromMenuType.ToLower() != "usermanage")
            {
                this.dgItemList.Columns[2].Visible = false;//用户说明
                this.dgItemList.Columns[3].Visible = false;//用户状态
                this.dgItemList.Columns[6].ItemStyle.Width = Unit.Percentage(35);
                this.dgItemList.Columns[7].ItemStyle.Width = Unit.Percentage(35);
            }

        }
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Runs during Page.Init, as wired in the constructor.
        /// </summary>
        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获得数据源
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            // 搜索关键字
            Pair dgSortExpress = (Pair)ViewState["dgSortExpress"];
            // Row limit comes from the grid's MaxReturn; if reading it throws, 500 is used
            // instead.
            int intMaxReturn;
            try
            {
                intMaxReturn = dgItemList.MaxReturn;
            }
            catch
            {
                intMaxReturn = 500;
            }
            DataTable _tb;
            // Two search modes: without a SearchOption request value the grid's search box keyword
            // is used, otherwise the semicolon-separated option string decides the fields and the
            // match type.
            if (Request.Params["SearchOption"] == null)
            {
                string strWhere = "";
                string sqlSort = "";
                string strKeyword = (dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword);
                // Doubles single quotes so that a keyword such as O'Neil stays inside the quoted
                // literal as O''Neil.
                strKeyword = strKeyword.Replace("'", "''");
                // With no range code, the keyword clause is added even when the keyword is empty;
                // LIKE '%%' then matches every non-null value.
                if (ViewState["UnitCode"] == null)
                {
                    strWhere = " Account like '%" + strKeyword + "%'  OR Name like '%" + strKeyword + "%' OR FullPositionName like '%" + strKeyword + "%' ";// 条件--用户名，职员姓名
                }
                else
                {
                    if (strKeyword != "")
                    {
                        strWhere = "(Account like '%" + strKeyword + "%'  OR Name like '%" + strKeyword + "%' OR FullPositionName like '%" + strKeyword + "%')";
                    }

                    // The range code KD01 adds no code filter. Any other code limits rows to a
                    // Code starting with it, or to users with no employee (EM_ID null); for
                    // example, code 01.02 gives Code LIKE '01.02%'.
                    if (ViewState["UnitCode"].ToString().ToUpper() != "KD01")
                    {
                        if (strWhere == "")
                        {
                            strWhere += " (Code LIKE '" + ViewState["UnitCode"].ToString() + "%' OR EM_ID IS NULL) ";
                        }
                        else
                        {
                            strWhere += " AND (Code LIKE '" + ViewState["UnitCode"].ToString() + "%' OR EM_ID IS NULL) ";
                        }
                    }

                }

                // 排序
                sqlSort = "";
                if (dgSortExpress != null)
                {
                    // The grid sort is stored as a Pair whose two parts are joined with a space,
                    // such as a column name and a direction.
                    sqlSort = dgSortExpress.First.ToString() + " " + dgSortExpress.Second.ToString();
                }
                // The factory gets the where clause, the sort and the row limit and returns the
                // table directly.
                _tb = UserFactory.Instance.SelectByDataTable(strWhere, sqlSort, intMaxReturn);

            }
            else
            {
                string whereValue = "";
                string[] searchOption;
                // The expected layout is keyword;accountFlag;descriptionFlag;fuzzyFlag, and at
                // least four parts are needed. If neither field flag is "true" the where clause
                // stays empty.
                searchOption = Request.Params["SearchOption"].Split(';');
                string SearchKeyWord = searchOption[0].Replace("'", "''");
                // A "true" fourth part uses LIKE with wildcards on both sides; any other value
                // uses exact equality.
                if (searchOption[3] == "true")// 模糊匹配
                {
                    if (searchOption[1] == "true" && searchOption[2] == "true")
                    {
                        whereValue += " (Account like '%" + SearchKeyWord + "%')";
                        whereValue += " OR (Description like '%" + SearchKeyWord + "%')";
                    }
                    else if (searchOption[1] == "true")
                    {
                        whereValue += " (Account like '%" + SearchKeyWord + "%')";
                    }
                    else if (searchOption[2] == "true")
                    {
                        whereValue += " (Description like '%" + SearchKeyWord + "%')";
                    }
                }
                else//精确匹配
                {
                    if (searchOption[1] == "true" && searchOption[2] == "true")
                    {
                        whereValue += " (Account = '" + SearchKeyWord + "')";
                        whereValue += " OR (Description = '" + SearchKeyWord + "')";
                    }
                    else if (searchOption[1] == "true")
                    {
                        whereValue += " (Account = '" + SearchKeyWord + "')";
                    }
                    else if (searchOption[2] == "true")
                    {
                        whereValue += " (Description = '" + SearchKeyWord + "')";
                    }
                }
                // 排序
                string sqlSort = "";
                if (dgSortExpress != null)
                {
                    sqlSort = dgSortExpress.First.ToString() + " " + dgSortExpress.Second.ToString();
                }
                _tb = UserFactory.Instance.SelectByDataTable(whereValue, sqlSort, intMaxReturn);
            }

            return _tb;
        }

        /// <summary>
        /// 判断用户名称是否与K3登录用户名相同
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        private bool ExistK3User(DataTable dt, string userName)
        {
            // Builds a DataTable.Select filter for rows whose FName equals userName and whose
            // FHRUser is '1'; one matching row is enough to return true.
            string filter = "FName = '" + userName + "'";
            filter += " AND FHRUser = '1'";
            DataRow[] rows = dt.Select(filter);
            if (rows.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives the grid the full SQL text and sets ID as the key field, so grid rows are
        /// identified by the user ID column.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid datagrid = (KDGrid)sender;
            datagrid.DataSourceExeSql = GetSqlDataTable();
            datagrid.DataKeyField = "ID";
        }

        /// <summary>
        /// Builds the complete SELECT for the grid in stages: search clause, scheme where, advanced
        /// filter, menu-type restriction, then removal of a leading " And ", the Where wrapper and
        /// ORDER BY. Most later clauses begin with " And " so that they can be appended to any
        /// earlier text.
        /// </summary>
        private string GetSqlDataTable()
        {
            // 搜索关键字
            Pair dgSortExpress = (Pair)ViewState["dgSortExpress"];
            string strWhere = "";
            string sqlSort = "";
            // Convert.ToString turns a missing ViewState entry into an empty string, so with no
            // scheme loaded both values are empty and add nothing.
            string wherevalue = Convert.ToString(ViewState["SchemeWhere"]);
            // Read from the posted hidden field, unlike the scheme where and sort, which come from
            // ViewState.
            string wherevalue_advance = hdWhereAdvance.Value;
            string sortvalue=Convert.ToString(ViewState["SchemeSort"]);
            int intMaxReturn;
            try
            {
                intMaxReturn = dgItemList.MaxReturn;
            }
            catch
            {

            }
            if (Request.Params["SearchOption"] == null)
            {
                string strKeyword = (dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword);
                strKeyword = strKeyword.Replace("'", "''");
                if (ViewState["UnitCode"] == null)
                {
                    // Unlike GetDatasource, this search also covers EmpCode and wraps the keyword
                    // clause in parentheses, so AND clauses added later apply to the whole OR
                    // group.
                    strWhere = " (Account like '%" + strKeyword + "%'  OR Name like '%" + strKeyword + "%' OR EmpCode like '%" + strKeyword + "%' OR FullPositionName like '%" + strKeyword + "%') ";// 条件--用户名，职员姓名
                }
                else
                {
                    if (strKeyword != "")
                    {
                        strWhere = "(Account like '%" + strKeyword + "%'  OR Name like '%" + strKeyword + "%' OR EmpCode like '%" + strKeyword + "%' OR FullPositionName like '%" + strKeyword + "%')";
                    }

                    // Same range rule as in GetDatasource: KD01 means no code limit, and other
                    // codes keep their own code prefix plus users with no employee.
                    if (ViewState["UnitCode"].ToString().ToUpper() != "KD01")
                    {
                        if (strWhere == "")
                        {
                            strWhere += " (Code LIKE '" + ViewState["UnitCode"].ToString() + "%'  OR EM_ID IS NULL) ";
                        }
                        else
                        {
                            strWhere += " AND (Code LIKE '" + ViewState["UnitCode"].ToString() + "%'  OR EM_ID IS NULL) ";
                        }
                    }

                }

                //初始排序
                if (sortvalue != string.Empty)
                {
                    // The scheme sort goes first with a trailing comma and the grid sort follows;
                    // for example, "Account ASC" and "Name DESC" give "Account ASC,Name DESC". If
                    // no grid sort follows, the comma is removed before ORDER BY is written.
                    sqlSort = sqlSort + sortvalue + ",";
                }

                // 排序
                if (dgSortExpress != null)
                {
                    sqlSort = sqlSort + dgSortExpress.First.ToString() + " " + dgSortExpress.Second.ToString();
                }
            }
            else
            {
                string[] searchOption;
                searchOption = Request.Params["SearchOption"].Split(';');
                string searchKeyWord = searchOption[0].Replace("'", "''");
                // When both fields are searched, an outer pair of parentheses keeps the OR
                // together under the AND clauses added later.
                if (searchOption[3] == "true")// 模糊匹配
                {
                    if (searchOption[1] == "true" && searchOption[2] == "true")
                    {
                        strWhere += " ((Account like '%" + searchKeyWord + "%')";
                        strWhere += " OR (Description like '%" + searchKeyWord + "%'))";
                    }
                    else if (searchOption[1] == "true")
                    {
                        strWhere += " (Account like '%" + searchKeyWord + "%')";
                    }
                    else if (searchOption[2] == "true")
                    {
                        strWhere += " (Description like '%" + searchKeyWord + "%')";
                    }
                }
                else//精确匹配
                {
                    if (searchOption[1] == "true" && searchOption[2] == "true")
                    {
                        strWhere += " ((Account = '" + searchKeyWord + "')";
                        strWhere += " OR (Description = '" + searchKeyWord + "'))";
                    }
                    else if (searchOption[1] == "true")
                    {
                        strWhere += " (Account = '" + searchKeyWord + "')";
                    }
                    else if (searchOption[2] == "true")
                    {
                        strWhere += " (Description = '" + searchKeyWord + "')";
                    }
                }
                //初始排序
                if (sortvalue != string.Empty)
                {
                    sqlSort = sqlSort + sortvalue + ",";
                }

                // 排序
                if (dgSortExpress != null)
                {
                    // In this branch a grid sort replaces the scheme sort instead of following it.
                    sqlSort = dgSortExpress.First.ToString() + " " + dgSortExpress.Second.ToString();
                }

            }
            //过滤条件
            if (wherevalue != string.Empty)
            {
                // If nothing came before, the text now starts with " And ", which is removed when
                // the final statement is built.
                strWhere += string.Format(" And ({0})", wherevalue);
            }

            if ((wherevalue_advance != null) && (wherevalue_advance.Length > 0))
            {
                // The advanced value is split on '~'. In user-manage mode part 0 chooses the stop
                // state and part 1 chooses employee binding; the other mode reads four parts, each
                // as "left;right".
                string[] sTemp = wherevalue_advance.Split(Convert.ToChar("~"));
                if (FromMenuType.ToLower() == "usermanage")
                {
                    // Stop state: "1" keeps stopped users (IsStop not 0), "2" keeps active users,
                    // and "0" adds 1 = 2, which matches no rows; any other value adds nothing.
                    if (sTemp[0] == "1")
                    {
                        strWhere += " And (IsStop <> 0)";
                    }
                    else if (sTemp[0] == "2")
                    {
                        strWhere += " And (IsStop = 0)";
                    }
                    else if (sTemp[0] == "0")
                    {
                        strWhere += " And (1 = 2)";
                    }

                    // Employee binding: "1" keeps users linked to an employee, "2" keeps unlinked
                    // ones, and "0" matches nothing.
                    if (sTemp[1] == "1")
                    {
                        strWhere += " And (EM_ID IS NOT NULL)";
                    }
                    else if (sTemp[1] == "2")
                    {
                        strWhere += " And (EM_ID IS NULL)";
                    }
                    else if (sTemp[1] == "0")
                    {
                        strWhere += " And (1 = 2)";
                    }
                }
                else
                {
                    //过滤条件V1.5
                    if (sTemp[0] != ";")
                    {
                        //字段1的比较符
                        int s1 = sTemp[0].IndexOf(';');
                        // In this mode a part equal to ";" means the field is empty. For part 0,
                        // the text after the first ';' is a comma list of employee IDs, and each
                        // is quoted separately; "x;a,b" gives EM_ID in ('a','b').
                        int l1 = sTemp[0].Length;
                        //---------------------------
                        strWhere += string.Format(" And ( EM_ID in ({0}))",
                                                           "'" + sTemp[0].Substring(s1 + 1).Replace("'", "''").Replace(",", "','") + "'");
                    }
                    // Part 1 works the same way for position IDs and filters on PositionID.
                    if (sTemp[1] != ";")
                    {
                        int s1 = sTemp[1].IndexOf(';');
                        int l1 = sTemp[1].Length;
                        strWhere += string.Format(" And ( PositionID in ({0}))",
                                                           "'" + sTemp[1].Substring(s1 + 1).Replace("'", "''").Replace(",", "','") + "'");
                    }
                    if (sTemp[2] != ";")
                    {
                        int s2 = sTemp[2].IndexOf(';');
                        int l2 = sTemp[2].Length;
                        // Part 2 holds organization unit GUIDs after the ';'; each must parse as a
                        // Guid, or the Guid constructor throws.
                        string OrgSettingValue = sTemp[2].Substring(s2 + 1);
                        string[] arrayOrgSettingValue = OrgSettingValue.Split(Convert.ToChar(","));
                        for (int i = 0; i < arrayOrgSettingValue.Length; i++)
                        {
                            // Each GUID is turned into its unit code so the match can work on the
                            // code hierarchy.
                            string orgCode = OrganizationalUnit.GetCode(new Guid(arrayOrgSettingValue[i]));
                            if (i == 0)
                                strWhere += " And ( ";
                            // Each unit matches its own code or any descendant code beginning with
                            // "code."; two units give " And ( (A) Or (B) )", where the first pass
                            // opens the group and the last one closes it.
                            strWhere += string.Format("( Code Like '{0}.%' Or Code = '{0}' )", orgCode);
                            if (i == (arrayOrgSettingValue.Length - 1))
                            {
                                strWhere += " )";
                            }
                            else
                            {
                                strWhere += " Or ";
                            }
                        }
                    }
                    if (sTemp[3] != ";")
                    {
                        int s4 = sTemp[3].IndexOf(';');
                        int l4 = sTemp[3].Length;
                        // Part 3 is "from;to", and both ends are inclusive limits on EnterDate;
                        // for example, "2020-01-01;2020-12-31" keeps entry dates within that
                        // range.
                        strWhere += string.Format(" And ( (EnterDate >= Convert(datetime,'{0}')) And (EnterDate <= Convert(datetime,'{1}')) )",
                                                           sTemp[3].Substring(0, s4).Replace("'", "''"),
                                                           sTemp[3].Substring(s4 + 1, l4 - (s4 + 1)).Replace("'", "''"));
                    }
                }
            }

            // Outside user-manage mode, only active users that are linked to an employee and hold
            // a position are listed.
            if (FromMenuType.ToLower() != "usermanage")
            {
                strWhere += " And EM_ID IS NOT NULL And IsStop = 0 And PositionID IS NOT NULL ";
            }

            string sql = "Select * From v_HR_HRUsersList";
            if (strWhere.Trim() != "")
            {
                // Removes a leading " And " of exactly five characters; for example, " And IsStop
                // = 0" becomes "IsStop = 0" before it is wrapped in Where (...).
                if (strWhere.StartsWith(" And "))
                {
                    strWhere = strWhere.Substring(5, strWhere.Length - 5);
                }
                sql = sql + " Where (" + strWhere + ") ";
            }

            if (sqlSort.Trim() != "")
            {
                // Removes the trailing comma left when only a scheme sort exists.
                if (sqlSort.EndsWith(","))
                {
                    sqlSort = sqlSort.Substring(0, sqlSort.Length - 1);
                }
                sql = sql + " ORDER BY " + sqlSort;
            }
            else
            {
                // With no sort at all, user-manage mode orders by Account and the other mode
                // orders by PositionCode.
                if (FromMenuType.ToLower() == "usermanage")
                {
                    sql += " ORDER BY Account ";
                }
                else
                {
                    sql += " ORDER BY PositionCode ";
                }
            }

            return sql;
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgItemList.ItemDataBound += new DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbtnAutoGenPWD.Click += new System.EventHandler(this.lbtnAutoGenPWD_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 前台显示

        /// <summary>
        /// 获得是否K3用户
        /// </summary>
        /// <returns></returns>
        protected string GetIsK3User(object isK3User)
        {
            // A value that converts to 1 gives the localized yes text; any other result gives the
            // no text.
            if (DbUtils.GetInt32Value(isK3User, 0) == 1)
            {
                return (HRResource.GetResource("是", "009019028241"));
            }
            else
            {
                return (HRResource.GetResource("否", "009019028242"));
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// The query button only rebinds, so the grid's query is rebuilt from the current keyword,
        /// hidden fields and sort.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }

        /// <summary>
        /// Hidden fields posted back by the client; hdWhereAdvance is read by GetSqlDataTable on
        /// each rebind.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelect;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdWhere;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdWhereAdvance;
        protected HtmlInputHidden hdSort;

        /// <summary>
        /// Comma-separated user GUIDs chosen in the grid; each one must parse as a Guid.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;
        protected System.Web.UI.WebControls.LinkButton lbtnAutoGenPWD;
        /// <summary>
        /// 自动生成密码
        /// </summary>
        private void lbtnAutoGenPWD_Click(object sender, System.EventArgs e)
        {
            // With nothing selected the handler returns at once, without a message or a rebind.
            if (hdSelectedIds.Value == string.Empty)
            {
                return;
            }
            StringBuilder sendSucceedUser = new StringBuilder(); //成功发送密码邮件用户
            StringBuilder sendNullUserFailedMsg = new StringBuilder(); //系统管理员Email为空导致发送失败
            StringBuilder sendEmployeeFailedUser = new StringBuilder(); //职员内没有邮箱
            StringBuilder updateSucceedUser = new StringBuilder(); //密码修改成功
            StringBuilder modifyPWDMessage = new StringBuilder();
            StringBuilder stopUserMailForUserNotEmployee = new StringBuilder();//因为用户类型问题，停用的邮箱
            StringBuilder userNotBindEmployee = new StringBuilder(); //用户未绑定职员

            // Counts only users whose linked employee has no e-mail; it feeds the numbered line of
            // the report.
            int sendEmployeeFailedUserCount = 0;

            //从系统参数，获取生成密码的方式：1随机生成密码；2统一密码
            BaseInfo.GenPWDMethod genPWDMethod = (BaseInfo.GenPWDMethod)(Convert.ToInt32(BaseInfo.GetSysParamValue("GenPWDMethod").Rows[0]["FValue"].ToString()));
            //是否使用安全密码设置
            bool useSafePassowrd = BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword");
            //安全密码最少位数
            int safePwdLen = 0;
            // The minimum length is read only when safe passwords are on; otherwise 0 is passed to
            // GetRandomPassword.
            if (useSafePassowrd)
            {
                safePwdLen = Convert.ToInt32(BaseInfo.GetSysParamValue("UseSafePasswordMinLength").Rows[0]["FValue"].ToString());
            }
            //是否通过邮箱发送新密码
            bool mailPWD = (BaseInfo.GetSysParamValue("MailPWD").Rows[0]["FValue"].ToString() == "1") ? true : false;
            // Requires the CurrentLanguage session value; the mail template language is chosen
            // from it once for all users.
            MailPWDTemplate.CurrentLanguage currentLanguage = MailPWDTemplate.GetCurrentLanguage(Session["CurrentLanguage"].ToString());
            string[] arrSelected = hdSelectedIds.Value.Split(',');
            foreach (string id in arrSelected)
            {
                User modifyUser = null;
                // IDs with no matching user are skipped without any entry in the report.
                if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(new Guid(id)))
                {
                    modifyUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(id));

                    if (modifyUser == null)
                        continue;

                    Employee empEmployee = modifyUser.Owner;
                    // GeneralManager entry-type users get no password change and no log entry;
                    // they are only listed under the message saying this operation ignores them.
                    if (modifyUser.EntryType == EntryTypeEnum.GeneralManager)
                    {
                        if (empEmployee != null)
                        {
                            stopUserMailForUserNotEmployee.Append(modifyUser.Account + "  " + empEmployee.Name + "\n");
                        }
                        else
                        {
                            stopUserMailForUserNotEmployee.Append(modifyUser.Account + "\n");
                        }
                        continue;
                    }

                    string pwd = string.Empty;
                    //随机生成
                    if (genPWDMethod == BaseInfo.GenPWDMethod.RandomGenPWD)
                    {
                        pwd = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetRandomPassword(useSafePassowrd, safePwdLen);
                    }
                    //统一密码
                    else if (genPWDMethod == BaseInfo.GenPWDMethod.AppointedPWD)
                    {
                        pwd = BaseInfo.GetSysParamValue("AppointedPWD").Rows[0]["FValue"].ToString();
                    }

                    #region 修改密码
                    // The new password is set, and the user must change it at the next login and
                    // is allowed to edit it.
                    modifyUser.SetPassword(pwd);
                    modifyUser.setLoginMustEditPWD(true);
                    modifyUser.setPasswordUneditable(false);

                    //改密码时，如果为停用状态，则转化为使用状态
                    if (modifyUser.IsStop == 2)
                    {
                        modifyUser.setAccountStop(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.UserState.Normal);
                        if (empEmployee != null)
                        {
                            updateSucceedUser.Append(modifyUser.Account + "  " + empEmployee.Name + "\n");
                        }
                        else
                        {
                            updateSucceedUser.Append(modifyUser.Account + "\n");
                        }
                    }

                    // The checks run in this order: no linked employee, then empty admin e-mail,
                    // then empty employee e-mail, and otherwise the mail is sent. An empty admin
                    // e-mail clears mailPWD, so the message is recorded once and later users are
                    // not mailed.
                    if (mailPWD)
                    {
                        if (empEmployee == null)
                        {
                            userNotBindEmployee.Append(modifyUser.Account + "\n");
                        }
                        else if (NoticeSettings.AdminEmail == string.Empty
                            || NoticeSettings.AdminEmail == null)
                        {
                            sendNullUserFailedMsg.Append(HRResource.GetResource("系统管理员邮箱为空，无法将密码发送到用户邮箱。", "009019028246").ToString());
                            mailPWD = false;
                        }
                        else if (empEmployee.EMail == string.Empty
                            || empEmployee.EMail == null)
                        {
                            sendEmployeeFailedUserCount++;
                            sendEmployeeFailedUser.Append(modifyUser.Account + "  " + empEmployee.Name + "\n");
                        }
                        else
                        {

                            sendSucceedUser.Append(modifyUser.Account + "  " + empEmployee.Name + "\n");
                            // The mail goes to the linked employee's address and carries the plain
                            // new password and the language chosen earlier.
                            MailPWDTemplate.SendPWDMail(modifyUser.ID, modifyUser.Name, pwd, empEmployee.EMail, MailPWDTemplate.PWDMailType.NewPWD, currentLanguage);
                        }

                    }


                    // One UserModify log entry is written for each changed user under the caller's
                    // account, whether or not a mail was sent; an unlinked user is logged with an
                    // empty employee name.
                    LogApp logApp = new LogApp(LogType.UserModify);
                    logApp.UserAccount = HttpContext.Current.User.Identity.Name;
                    logApp.Source = HRResource.GetResource("用户管理-自动生成密码", "009019028252").ToString();
                    logApp.Message = string.Format(HRResource.GetResource("自动生成密码。用户名：{0}；职员姓名：{1}", "009019028253"), modifyUser.Account, empEmployee != null ? empEmployee.Name : "");
                    logApp.MessageType = EventLogEntryType.UserModify;
                    logApp.WriteEventLog();

                    #endregion

                }
            }

            // The detailed report is built only when some list has content; otherwise, for example
            // when mailing is off and no user was reactivated or skipped, just the plain success
            // text is shown.
            if (sendSucceedUser.ToString().Length != 0
                || sendNullUserFailedMsg.ToString().Length != 0
                || sendEmployeeFailedUser.ToString().Length != 0
                || updateSucceedUser.ToString().Length != 0
                || stopUserMailForUserNotEmployee.ToString().Length != 0
                || userNotBindEmployee.ToString().Length != 0)
            {
                modifyPWDMessage.AppendFormat("{0}\n", HRResource.GetResource("提示", "009019028248").ToString());
                // The count line comes first and uses the counter, not the number of text lines in
                // the list.
                if (sendEmployeeFailedUser.ToString().Trim() != string.Empty)
                {
                    modifyPWDMessage.AppendFormat(HRResource.GetResource("共有{0}人因Email地址为空，导致发送密码邮件失败！", "009019028256") + "\n\n", sendEmployeeFailedUserCount);
                }
                if (sendNullUserFailedMsg.ToString() != string.Empty)
                {
                    modifyPWDMessage.AppendFormat("{0}\n", sendNullUserFailedMsg.ToString());
                }
                if (sendSucceedUser.ToString() != string.Empty)
                {
                    modifyPWDMessage.AppendFormat("{0}\n{1}\n", HRResource.GetResource("成功将密码发送到以下用户邮箱：", "009019028251"), sendSucceedUser.ToString());
                }
                if (sendEmployeeFailedUser.ToString() != string.Empty)
                {
                    modifyPWDMessage.AppendFormat("{0}\n{1}\n", HRResource.GetResource("以下用户关联的职员未设置E_Mail，无法将密码发送到职员邮箱：", "009019028249"), sendEmployeeFailedUser.ToString());
                }
                if (updateSucceedUser.ToString() != string.Empty)
                {
                    modifyPWDMessage.AppendFormat("{0}\n{1}\n", HRResource.GetResource("以下用户密码修改成功并且“导入停用”状态自动变更为“正常使用”状态：", "009019028250"), updateSucceedUser.ToString());
                }
                if (userNotBindEmployee.ToString().Length != 0)
                {
                    modifyPWDMessage.AppendFormat("{0}\n{1}\n", HRResource.GetResource("以下用户因未与职员关联，未能将密码发送到职员邮箱：", "009019028260"), userNotBindEmployee.ToString());
                }
                if (stopUserMailForUserNotEmployee.ToString().Length != 0)
                {
                    modifyPWDMessage.AppendFormat("{0}\n{1}\n", HRResource.GetResource("以下用户为手机密码验证方式，此操作忽略：", "009019028261"), stopUserMailForUserNotEmployee.ToString());
                }
            }
            else
            {
                modifyPWDMessage.AppendFormat("{0}\n\n", HRResource.GetResource("修改密码成功！", "009019028257"));
            }

            // The whole report is shown through a notice script block registered under the key
            // OprationLog, with the summary text and the details.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "OprationLog", ShowMessage.ShowMsg("notice", HRResource.GetResource("自动生成密码操作完成，详细请查看高级信息！", "009019028247").ToString(), modifyPWDMessage.ToString()));

            //刷新选项卡中的Grid
            dgItemList.DataBind();
            // The rebind just before this ensures reactivated statuses show up at once.
            return;
        }

        private void FreshGrid()
        {

            StringBuilder strb = new StringBuilder();
            strb.Append("<script language='javascript' type=text/javascript'>\n");
            strb.Append("f_refresh();\n");
            strb.Append("</scipt>\n");
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "FreshGrid", strb.ToString());
        }
        #endregion
        /// <summary>
        /// Only data rows are handled, so the header and footer are skipped; each must contain a
        /// Label named lblIsStop.
        /// </summary>
        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label lblIsStop = (Label)e.Item.FindControl("lblIsStop");
                // IsStop codes 0 to 3 map to normal, manually stopped, import-stopped and
                // automatically stopped; any other number shows the fixed normal text without a
                // resource lookup.
                switch (Convert.ToInt32(((DataRowView)e.Item.DataItem).Row["IsStop"]))
                {
                    case 0:
                        lblIsStop.Text = HRResource.GetResource("正常使用", "009019049962");
                        break;
                    case 1:
                        lblIsStop.Text = HRResource.GetResource("手工停用", "009019049963");
                        break;
                    case 2:
                        lblIsStop.Text = HRResource.GetResource("导入停用", "009019049964");
                        break;
                    case 3:
                        lblIsStop.Text = HRResource.GetResource("自动停用", "009019049965");
                        break;
                    default:
                        lblIsStop.Text = "正常使用";
                        break;
                }
            }
        }
    }
}
