/*
 * List page for attendance records. It builds one SQL query from the saved report filter named by
 * the Type request value, caches it in view state, runs it and binds the result to a printable
 * ledger control. The ledger's headers and widths are derived from the returned column names.
 * While binding, it gathers record IDs, and employee IDs for rows without a record, into
 * comma-separated lists kept in view state and in session for batch operations. The refresh link
 * repeats this with the cached query and resets those lists. When the hidden PageRtnValue holds
 * anything other than 'true', it also opens an error dialog with that text. Rows are narrowed by
 * organization-code prefixes taken from a permission group and from the filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.DataControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Data.DbUtil;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.EmployeeRegisterSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;


namespace HrWebUIV92.Attendance
{
	/// <summary>
	/// Summary description for AttendanceRecordMain.
	/// </summary>
	public partial class AttendanceRecordMain : Kingdee.HR.Base.KDBasePage
	{
	
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		/// <summary>
		/// 获取或设置 数据库查询语句
		/// </summary>
		protected string SqlString 
		{
			// Null until GetSqlString first runs. After that the same query text is reused on
			// every postback, so a changed filter only takes effect on a new page request with
			// fresh view state.
			get
			{
				return (string)ViewState["SqlString"];
			}
			set
			{
                ViewState["SqlString"] = value;
			}
		}

		/// <summary>
		/// 获取或设置 考勤记录ID，供批量调整班次用
		/// </summary>
		protected string ids 
		{
			get
			{
                // Returns an empty string rather than null when unset, which lets the loops append
                // to it without a null check.
                if (ViewState["ids"] != null)
                {
                    return (string)ViewState["ids"];
                }
                else
                {
                    return string.Empty;
                }
			}
			set
			{
				ViewState["ids"] = value;
			}
		}

		/// <summary>
		/// 获取或设置 员工ID，供批量增加计划班次用
		/// </summary>
		protected string empids 
		{
			get
			{
                // Like ids, this falls back to an empty string so appending works on the first
                // pass.
                if (ViewState["empids"] != null)
                {
                    return (string)ViewState["empids"];
                }
                else
                {
                    return string.Empty;
                }
			}
			set
			{
                ViewState["empids"] = value;
			}
		}

		/// <summary>
		/// 获取或设置 考勤周期ID
		/// </summary>
		protected string periodid
		{
			get
			{
				// Unlike ids and empids, this returns null until GetSqlString assigns it.
				return (string)ViewState["periodid"];
			}
			set
			{
                ViewState["periodid"] = value;
			}
		}

		#region WebControls

		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected System.Web.UI.HtmlControls.HtmlInputHidden PageRtnValue;
		protected System.Web.UI.WebControls.Label period;
		protected System.Web.UI.WebControls.Literal ltscript;

		#endregion

		/// <summary>
		/// 当前用户
		/// </summary>
		private User CurrentUser;

		/// <summary>
		/// 页面加载事件
		/// </summary>
		/// <param name="sender">事件发起者</param>
		/// <param name="e">参数</param>
		private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AttendanceRecordMain));
            MyBanner1.text = HRResource.GetResource("考勤记录管理列表", "009019032940");
            ltscript.Text = "";
            // Looked up on every request. GetSqlString needs its Owner ID whenever it has to build
            // the period-based query.
            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(this.User.Identity.Name);
            if (!this.IsPostBack)
            {
                // LogStart returns a handle that must be passed to the LogEnd call at the end of
                // this block.
                int ptrPerformance = SystemManager.K3Log.LogStart(this);

                System.Data.DataTable recordTable = GetDataSource();
                myLedger.DataSource = recordTable;
                if (recordTable == null || recordTable.Rows.Count == 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 没有查询到考勤记录，请重新查询！", "009019032942") + "');";
                    Session["AttendanceRecordAllModifayIDS"] = null;
                }
                else
                {
                    // A row with a non-empty ID is an existing attendance record; a row without
                    // one contributes its EM_ID to empids instead. Each value is prefixed with a
                    // comma and the leading comma is removed after the loop. For example, IDs a
                    // and b build ',a,b', which becomes 'a,b'.
                    for (int i = 0; i < recordTable.Rows.Count; i++)
                    {
                        if (recordTable.Rows[i]["ID"] != null && recordTable.Rows[i]["ID"].ToString() != string.Empty)
                        {
                            ids = ids + "," + recordTable.Rows[i]["ID"].ToString();
                        }
                        else
                        {
                            empids = empids + "," + recordTable.Rows[i]["EM_ID"].ToString();
                        }
                    }
                    if (ids != string.Empty)
                    {
                        if (ids[0].ToString() == ",")
                        {
                            ids = ids.Substring(1);
                        }
                    }
                    if (empids != string.Empty)
                    {
                        if (empids[0].ToString() == ",")
                        {
                            empids = empids.Substring(1);
                        }
                    }
                    // Publishing both lists in session lets pages opened from this one act on
                    // every listed row, not only on selected ones.
                    Session["AttendanceRecordAllModifayIDS"] = ids;
                    Session["AttendanceRecordAllModifayEmpIDS"] = empids;
                }
                string strHeader = "";
                string strWidth = "";
                // Header and field texts are the returned column names, each followed by '|'. The
                // position column, matched by its localized name, gets width 120 and every other
                // column 100. For columns A, B and C the header is 'A|B|C|' and the widths are
                // '100|100|100|'.
                for (int i = 0; i < recordTable.Columns.Count; i++)
                {
                    strHeader += recordTable.Columns[i].ColumnName;
                    strHeader += "|";
                    if (recordTable.Columns[i].ColumnName == HRResource.GetResource("职位", "009019027989"))
                    {
                        strWidth += "120";
                    }
                    else
                    {
                        strWidth += "100";
                    }
                    strWidth += "|";
                }
                myLedger.HideColsCount = 4;
                myLedger.ShowOrder = true;
                myLedger.Tag = HRResource.GetResource("考勤记录管理列表", "009019032940");
                myLedger.HeaderText = strHeader;
                // The trailing '|' is cut from the field and width lists but kept in HeaderText.
                myLedger.FieldText = strHeader.Substring(0, strHeader.Length - 1);
                myLedger.ItemWidthText = strWidth.Substring(0, strWidth.Length - 1);

                SystemManager.K3Log.LogEnd(ptrPerformance);
            }
        }

		private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            // GetDataSource reuses the cached SqlString, so a refresh picks up changed data but
            // never a changed filter. ids and empids are then cleared so the lists are rebuilt
            // rather than appended to.
            System.Data.DataTable recordTable = GetDataSource();
            myLedger.DataSource = recordTable;
            ids = "";
            empids = "";

            if (recordTable != null && recordTable.Rows.Count > 0)
            {
                for (int i = 0; i < recordTable.Rows.Count; i++)
                {
                    if (recordTable.Rows[i]["ID"] != null && recordTable.Rows[i]["ID"].ToString() != string.Empty)
                    {
                        ids = ids + "," + recordTable.Rows[i]["ID"].ToString();
                    }
                    else
                    {
                        empids = empids + "," + recordTable.Rows[i]["EM_ID"].ToString();
                    }
                }
                if (ids != string.Empty)
                {
                    if (ids[0].ToString() == ",")
                    {
                        ids = ids.Substring(1);
                    }
                }
                if (empids != string.Empty)
                {
                    if (empids[0].ToString() == ",")
                    {
                        empids = empids.Substring(1);
                    }
                }
                Session["AttendanceRecordAllModifayIDS"] = ids;
                Session["AttendanceRecordAllModifayEmpIDS"] = empids;
            }
            else
            {
                // With no rows, both session lists are cleared so later batch actions see nothing
                // to act on.
                Session["AttendanceRecordAllModifayIDS"] = null;
                Session["AttendanceRecordAllModifayEmpIDS"] = null;
            }
            string strHeader = "";
            string strWidth = "";
            // Here widths scale with the column name length instead of being fixed: 40 per
            // character for the position column and 20 for others. A four-character name gives 80,
            // or 160 for the position column.
            for (int i = 0; i < recordTable.Columns.Count; i++)
            {
                strHeader += recordTable.Columns[i].ColumnName;
                strHeader += "|";
                if (recordTable.Columns[i].ColumnName == HRResource.GetResource("职位", "009019027989"))
                {
                    strWidth += (recordTable.Columns[i].ColumnName.Length * 40).ToString();
                }
                else
                {
                    strWidth += (recordTable.Columns[i].ColumnName.Length * 20).ToString();
                }
                strWidth += "|";
            }
            myLedger.HideColsCount = 4;
            myLedger.ShowOrder = true;
            myLedger.Tag = HRResource.GetResource("考勤记录管理列表", "009019032940");
            myLedger.HeaderText = strHeader;
            myLedger.FieldText = strHeader.Substring(0, strHeader.Length - 1);
            myLedger.ItemWidthText = strWidth.Substring(0, strWidth.Length - 1);
            //弹出反审核失败的原因
            if ((PageRtnValue.Value != null) && (PageRtnValue.Value != string.Empty) && (PageRtnValue.Value.ToLower().Trim() != "true"))
            {
                //设置提示框标题说明信息
                string title = Server.UrlEncode(HRResource.GetResource("下列考勤结果反审核失败！", "009019032943"));
                // Any non-empty value other than 'true', ignoring case and surrounding spaces, is
                // treated as failure text. Title and text are URL-encoded because they travel in
                // the error page's query string, joined with '~'. The field is cleared afterwards
                // so the dialog does not reappear on the next postback.
                string content = Server.UrlEncode(PageRtnValue.Value);
                string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + title + "~" + content;
                ltscript.Text = "MsgWindow(\"" + url + "\",'" + HRResource.GetResource("操作失败", "009019027666") + "');";
                PageRtnValue.Value = "";
            }
        }

		/// <summary>
		/// 生成权限约束串
		/// </summary>
		/// <returns>返回字符串</returns>
		private string MakeRangeCode()
		{
			// Builds an AND clause matching units whose code starts with any permission code of a
			// fixed permission group. For example, codes 01 and 02 give ' AND ( ( ORG_Unit.Code
			// Like '01%')  OR  ( ORG_Unit.Code Like '02%') )'. With no codes it returns ' AND
			// (1=2)', which makes the whole query return no rows.
			string strgroup="F8957A2D-5645-4DFA-96F3-DD16B94125D9";
			string temp="";
			string[] permissioncodes=WebUtils.GetPermissionCode(new Guid(strgroup));
			for(int i=0;i<permissioncodes.Length;i++)
			{
				if (i==0)
				{
					temp=" AND (";
				}
				else
				{
					temp+=" OR ";
				}
				temp+=" ( ORG_Unit.Code Like '"+permissioncodes[i]+"%') ";
			}
			if (temp!="")
			{
				temp+=")";
			}
			else
			{
				temp=" AND (1=2)";
			}
			return temp;
		}
		/// <summary>
		/// 获取SQL
		/// </summary>
		/// <returns>返回字符串</returns>
		private string GetSqlString()
		{
            // Returning the cached text means the filter is read and the permission clause built
            // only once per page instance.
            if (SqlString != null)
            {
                return SqlString;
            }
            int ptrPerformance = SystemManager.K3Log.LogStart(this);
            //generate range sql
            string stringPermissioncode = MakeRangeCode();
            // The filter chosen by the Type request value supplies the select list, the where and
            // order clauses and a '~'-separated advanced condition string. Empty parts fall back
            // to '*', the always-true '1 <> 2' and no ordering.
            SchemaSession s = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            string select, where, order, wherea;
            select = s.SqlSelect == "" ? "*" : s.SqlSelect;
            where = s.SqlWhere == "" ? "1 <> 2" : "(" + s.SqlWhere + ")";
            order = s.SqlOrder == "" ? " " : " Order By " + s.SqlOrder;
            wherea = s.SqlWhereAdvance;
            #region 跨IE框架WebUI实现
            string strSql = "";
            string[] conditions = wherea.Split('~');
            // With more than three parts, part 0 is the audit status, part 3 the period id and
            // part 4, if present, an organization filter; parts 1 and 2 are not read in this
            // branch. With three or fewer, parts 0 to 2 are status, date range and department.
            if (conditions.Length > 3)
            {
                // Empty or -1 means any status. Otherwise the value goes through int.Parse, which
                // throws on non-numeric text, before being appended.
                if (conditions[0] != string.Empty && conditions[0] != "-1")
                {
                    where = where + " and AuditStatus = " + int.Parse(conditions[0]).ToString();
                }
                string prid = conditions[3];
                string wherer = "";
                // A period id restricts the period join and fills the label with the period type
                // name and its date range; new Guid throws on a malformed id. Without a period id,
                // an alert is emitted and the browser is sent back to the report filter page.
                if (prid != null && prid != "")
                {
                    periodid = prid;
                    wherer = wherer + " and (HM_EM_Attendance_Records.PeriodID = '" + new Guid(prid).ToString() + "') ";

                    AttBizPeriod ap = new AttBizPeriod(new Guid(periodid));
                    AttBizPeriodType apt = new AttBizPeriodType(ap.BizPeriodTypeID);
                    period.Text = apt.Name + "  [" + ap.FromDate.ToShortDateString() + "--" + ap.ToDate.ToShortDateString() + "]";
                }
                else
                {
                    periodid = "";
                    ltscript.Text = "alert('" + HRResource.GetResource(" 考勤周期不能为空，请重新查询！", "009019032944") + "');location.href('../Public/ReportFilter.aspx?usedfor=Attendance&Type=YGKQ&path=../Attendance/AttendanceRecordMain.aspx&URL=../Report/WebReport_Main.aspx?ReportType=2');";
                }
                string strOrg = "";
                if (conditions.Length > 4 && (conditions[4] != string.Empty))
                {
                    // Only the second '!'-separated segment of part 4 is used, as a
                    // comma-separated list of unit-code prefixes. Single quotes are doubled before
                    // each prefix is embedded in a Like pattern.
                    string[] permissioncodes = conditions[4].Split('!');
                    if (permissioncodes[1] != string.Empty)
                    {
                        string[] rangeCodes = permissioncodes[1].Split(',');
                        for (int i = 0; i < rangeCodes.Length; i++)
                        {
                            if (i == 0)
                            {
                                strOrg = " AND (";
                            }
                            else
                            {
                                strOrg += " OR ";
                            }
                            strOrg = strOrg + " ( ORG_Unit.Code Like '" + rangeCodes[i].Replace("'", "''") + "%') ";
                        }
                        if (strOrg != "")
                        {
                            strOrg += ")";
                        }
                        else
                        {
                            strOrg = " AND (1=2)";
                        }
                    }
                }

                // A null IsReference is cast to a bit of 0, so that column always comes back as a
                // boolean.
                if (select.IndexOf("HM_EM_Attendance_Records.IsReference AS") != -1)
                {
                    select = select.Replace("HM_EM_Attendance_Records.IsReference AS",
                        "CAST(CASE WHEN HM_EM_Attendance_Records.IsReference is null then 0 ELSE HM_EM_Attendance_Records.IsReference END AS BIT) AS");
                }
                // The first four columns are record ID, employee ID, position code and unit code,
                // ahead of the filter's select list. Only active employees in their primary
                // position, non-deleted positions and active units of one fixed framework ID are
                // included. The recorder join only matches records the current user recorded. Both
                // the filter's organization clause and the permission clause narrow the result.
                strSql = "Select  HM_EM_Attendance_Records.ID,HM_Employees.EM_ID,ORG_Position.Code,ORG_Unit.Code, " + select + @" 
                                From HM_EM_Attendance_Records
                                inner join HM_EM_Attendance_BizPeriod on HM_EM_Attendance_BizPeriod.ID = HM_EM_Attendance_Records.PeriodID " + wherer + @"   
                                inner join HM_Employees on HM_Employees.EM_ID = HM_EM_Attendance_Records.EM_ID 	and HM_Employees.Status = 1 
                                join ORG_Position_Employee on HM_Employees.EM_ID = ORG_Position_Employee.EmID and ORG_Position_Employee.IsPrimary=1
                                join ORG_Position on ORG_Position_Employee.PositionID = ORG_Position.ID 
	                                and IsDelete=0
                                join ORG_Unit on ORG_Position.unitid = ORG_Unit.id 
	                                and ORG_Unit.StatusID =1 
	                                and ORG_Unit.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
                                left  join HM_Employees  A on HM_EM_Attendance_Records.AuditOperator=A.EM_ID   
                                left  join HM_Employees  B on  (HM_EM_Attendance_Records.RecorderID=B.EM_ID  
                                and   HM_EM_Attendance_Records.RecorderID='" + CurrentUser.Owner.ID + @"' )
                                Where  ( " + where + " ) " + strOrg + stringPermissioncode;
            }
            else
            {
                string tableName = "HM_EM_Attendance_Records";
                // With no status, date or department set, employees are limited only by the
                // permission clause inside the subquery.
                if (conditions[0] == "" && conditions[1] == "" && conditions[2] == "")
                {
                    strSql = @"Select  " + tableName + ".ID," + tableName + ".EM_ID, " + select + @" From HM_Employees  INNER JOIN ORG_Position_Employee ON HM_Employees.EM_ID = ORG_Position_Employee.EMID AND ORG_Position_Employee.IsPrimary=1
										INNER JOIN ORG_Position ON ORG_Position.ID = ORG_Position_Employee.PositionID
										INNER JOIN ORG_Unit ON ORG_Position.UnitID = ORG_Unit.ID
										INNER JOIN  " + @tableName + " ON " + @tableName + ".EM_ID=HM_Employees.EM_ID LEFT JOIN HM_Employees A ON A.EM_ID=" + @tableName + @".AuditOperator
										Where (" + where + ")AND ORG_Position.UnitID = ORG_Unit.ID and " + tableName + @".EM_ID  In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + stringPermissioncode + ")";
                }
                else
                {
                    if (conditions[0] != string.Empty && conditions[0] != "-1")
                    {
                        where = where + " and AuditStatus = " + int.Parse(conditions[0]).ToString();
                    }
                    if ((conditions[1] != string.Empty))
                    {
                        // The date part is 'from,to'. Records overlapping the range are kept, so a
                        // record from day 1 to day 10 matches a range from day 5 to day 20 because
                        // BeginDate <= to and EndDate >= from. An empty bound drops its condition,
                        // and when both are empty no date condition is added.
                        string[] date = conditions[1].Split(',');
                        string frdate = date[0].Replace("'", "''");
                        string todate = date[1].Replace("'", "''");

                        if (frdate != "" && todate != "")
                        {
                            where = where + " and (BeginDate <= '" + todate + "') and (EndDate >= '" + frdate + "')";
                        }
                        else if (frdate != "" && todate == "")
                        {
                            where = where + " and EndDate >= '" + frdate + "'";
                        }
                        else if (frdate == "" && todate != "")
                        {
                            where = where + " and BeginDate <= '" + todate + "'";
                        }
                    }

                    string dept1 = "";
                    if ((conditions[2] != string.Empty))
                    {
                        // The second comma-separated item of the department part is a unit GUID.
                        // That unit's code becomes a Like prefix, so every unit whose code starts
                        // with it is included.
                        string[] permissioncodes = conditions[2].Split(',');
                        Guid orgid = new Guid(permissioncodes[1]);
                        OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(orgid);
                        dept1 = " AND D.Code Like '" + org.Code + "%' ";
                    }

                    strSql = "Select  " + tableName + ".ID," + tableName + ""
                        + ".EM_ID,  " + select + @" From HM_Employees 
		                                   INNER JOIN ORG_Position_Employee ON HM_Employees.EM_ID = ORG_Position_Employee.EMID AND ORG_Position_Employee.IsPrimary=1
                                  INNER JOIN ORG_Position ON ORG_Position.ID = ORG_Position_Employee.PositionID
                                  INNER JOIN ORG_Unit ON ORG_Position.UnitID = ORG_Unit.ID
                                  INNER JOIN  " + @tableName
                                  + @" ON " + @tableName + @".EM_ID=HM_Employees.EM_ID 
                                  LEFT JOIN HM_Employees A ON " + @tableName + @".AuditOperator=A.EM_ID
                                  Where (" + where + ") and ORG_Position.UnitID = ORG_Unit.ID and " + tableName + @".EM_ID  In 
                                      (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D 
                                          Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 " + dept1 + "AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + stringPermissioncode + ") ";
                }
            }
            #endregion
            // The order clause is appended last, and the full text is cached in SqlString before
            // being returned.
            strSql = strSql + order;
            SqlString = strSql;
            SystemManager.K3Log.LogEnd(ptrPerformance);
            return strSql;
        }

		/// <summary>
		/// 创建表格
		/// </summary>
		/// <param name="column">数据行集</param>
		private void CreateGridColumn(DataColumn column)
        {
            if (column.DataType != typeof(System.Guid))
            {
                BoundColumn bcol = new BoundColumn();
                bcol.HeaderText = column.ColumnName;
                bcol.DataField = column.ColumnName;
                bcol.ItemStyle.Wrap = false;
            }
        }

		/// <summary>
		/// 获取数据
		/// </summary>
		/// <returns>返回DataTable</returns>
		private DataTable GetDataSource()
        {
            DataTable table;

            // RunSelectCommand fills table through the out parameter using the query text from
            // GetSqlString, which may be the cached one.
            DbUtils.RunSelectCommand(GetSqlString(), out table);
            for (int i = 0; i < table.Columns.Count; i++)
            {
                CreateGridColumn(table.Columns[i]);
            }
            return table;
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
		}
		#endregion
	}
}
