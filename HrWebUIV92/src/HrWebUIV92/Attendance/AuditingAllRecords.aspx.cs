/*
 * Confirmation dialog that audits every attendance record matched by the current list query.
 * GetSqlString turns the saved filter for the request's "Type" into a SQL statement that selects
 * record IDs. It limits the results to org units whose codes match the user's permission codes,
 * and caches the SQL and the chosen period in ViewState. lbSure_Click builds or reuses that SQL
 * and hands it to AttendanceRecord.AuditingRecords together with the current user. It then writes
 * a script that sets a return value and closes the window. CurrentUser is filled in Page_Load and
 * read while the SQL is built, so Page_Load must run before the click handler.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Attendance
{
	/// <summary>
	/// AuditingAllRecords 的摘要说明。
	/// </summary>
	public class AuditingAllRecords : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Literal title;
		protected System.Web.UI.WebControls.LinkButton lbSure;
		protected System.Web.UI.WebControls.Label message;
		private User CurrentUser;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        /// <summary>
        /// Once set, this cached SQL is returned on every later postback, so changes made to the
        /// session filter afterwards are not picked up.
        /// </summary>
        protected string SqlString
        {
            get
            {
                return (string)this.ViewState["SqlString"];
            }
            set
            {
                this.ViewState["SqlString"] = (string)value;
            }
        }

        /// <summary>
        /// Holds the period id taken from the filter: an empty string means no period was given. It
        /// stays null when the advanced branch builds the SQL, because that branch never assigns
        /// it.
        /// </summary>
        protected string periodid
        {
            get
            {
                return (string)this.ViewState["periodid"];
            }
            set
            {
                this.ViewState["periodid"] = (string)value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            // The value returned by LogStart is passed to LogEnd when the method finishes, pairing
            // the two log calls.
            int __exptime = SystemManager.K3Log.LogStart(this);
			
			base.PrepareResources(typeof(AuditingAllRecords));
			ltscript.Text = "";
			message.Text = HRResource.GetResource("点击确定后，将会审核当前考勤记录列表中显示的全部考勤信息！", "009019033020");
			title.Text = HRResource.GetResource("确定要审核全部的考勤信息吗？", "009019033019");

			// GetSqlString reads CurrentUser.Owner.ID, so this lookup must happen before any click
			// handler builds the SQL.
			CurrentUser=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name);
            SystemManager.K3Log.LogEnd(__exptime);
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
			this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);

            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019028956");
        
        }
		#endregion
		/// <summary>
		/// Builds an OR of code-prefix matches from the permission codes. For the codes "01" and
		/// "0203" it yields " AND ( ( ORG_Unit.Code Like '01%')  OR  ( ORG_Unit.Code Like '0203%')
		/// )". With no codes it yields " AND (1=2)", which matches no rows.
		/// </summary>
		private string MakeRangeCode()
		{
            string id = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
            string[] permissionCodes = WebUtils.GetPermissionCode(new Guid(id));        
            string PermissionSQLWhere = "";

            for (int i = 0; i < permissionCodes.Length; i++)
            {
                if (i == 0)
                {
                    PermissionSQLWhere = " AND (";
                }
                else
                {
                    PermissionSQLWhere += " OR ";
                }
                PermissionSQLWhere += " ( ORG_Unit.Code Like '" + permissionCodes[i] + "%') ";
            }

            if (PermissionSQLWhere != "")
            {
                PermissionSQLWhere += ")";
            }
            else
            {
                PermissionSQLWhere = " AND (1=2)";
            }
            return PermissionSQLWhere;
		
		}

		private static string QuoteSqlText(string value)
		{
			// Doubles single quotes so the value can sit inside a SQL string literal; null is
			// returned unchanged.
			return value == null ? null : value.Replace("'", "''");
		}

		private string GetSqlString()
		{
            if (this.SqlString != null)
            {
                return this.SqlString;
            }

            int __exptime = SystemManager.K3Log.LogStart(this);

			string PermissionSQLWhere = MakeRangeCode();

			// The schema session for the request's "Type" holds the filter entered on the list
			// page.
			SchemaSession session=SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
  
			string selectSQLString="";

			if(session.SqlSelect!="")
			{
				selectSQLString=session.SqlSelect;
			}

			// An empty filter becomes "1 <> 2", which is always true, so the parenthesised WHERE
			// clause is never empty.
			string SqlWhere = session.SqlWhere == "" ? "1 <> 2" : session.SqlWhere;
			
			if(session.SqlOrder!="")
			{
				string strOrder=" Order By "+session.SqlOrder;
			}

            string SchemaSqlString;
            String strSqlAdvance = session.SqlWhereAdvance;
			// The advanced filter is '~'-separated. More than three parts selects the period-based
			// query below, which also reads part 3 and the optional part 4. Otherwise the other
			// branch reads parts 0 to 2, so it needs at least three parts.
			string [] txtWhere=strSqlAdvance.Split('~');

            if (txtWhere.Length > 3)
            {
                int auditStatus;
                // An empty value or "-1" means any audit status, and a non-numeric value is
                // ignored through TryParse.
                if (txtWhere[0] != string.Empty && txtWhere[0] != "-1" && int.TryParse(txtWhere[0], out auditStatus))
                {
                    SqlWhere = SqlWhere + " and HM_EM_Attendance_Records.AuditStatus = " + auditStatus;
                }

                string strit = txtWhere[3];
                string perSql = "";
                if (strit != null && strit != "")
                {
                   
                    periodid = strit;

                    // The period condition is appended to the ON clause of the inner join on the
                    // period table, so it filters rows just as a WHERE clause would.
                    perSql = perSql + " and (HM_EM_Attendance_Records.PeriodID = '" + QuoteSqlText(strit) + "') ";
                }
                else
                {
                    periodid = "";

                    // The SQL is still built and cached after this alert; lbSure_Click sees the
                    // empty periodid and skips the audit.
                    ltscript.Text = "alert('" + HRResource.GetResource(" 考勤周期不能为空，请重新查询！", "009019033021") + "');location.href('../Public/ReportFilter.aspx?usedfor=Attendance&Type=YGKQ&path=../Attendance/AttendanceRecordMain.aspx&URL=../Report/WebReport_Main.aspx?ReportType=2');";         

                }

                string strDept = "";

                //得到部门代码如果不为空就查询相应的部门
                if (txtWhere.Length > 4 && txtWhere[4] != string.Empty)
                {
                    // Part 4 looks like "x!code1,code2". Only the text after '!' is used, and each
                    // code becomes a prefix match on ORG_Unit.Code, combined with OR.
                    string[] instemp = txtWhere[4].Split('!');

                    if (instemp[1] != string.Empty)
                    {

                        string[] unitCodes = instemp[1].Split(',');
                        for (int i = 0; i < unitCodes.Length; i++)
                        {
                            if (i == 0)
                            {
                                strDept = " AND (";
                            }
                            else
                            {
                                strDept += " OR ";
                            }
                            strDept += " ( ORG_Unit.Code Like '" + QuoteSqlText(unitCodes[i]) + "%') ";
                        }

                        if (strDept != "")
                        {
                            strDept += ")";
                        }
                        else
                        {
                            strDept = " AND (1=2)";
                        }
                    }
                }


                // Selects records in the period for active employees whose primary position is in
                // an active unit of the fixed framework, narrowed by the department and permission
                // clauses. The left joins to A and B add no filtering.
                SchemaSqlString =
                    @"Select  HM_EM_Attendance_Records.ID
                                From HM_EM_Attendance_Records
                                inner join HM_EM_Attendance_BizPeriod on HM_EM_Attendance_BizPeriod.ID = HM_EM_Attendance_Records.PeriodID "
                    + perSql
                    + @"   
                                inner join HM_Employees on HM_Employees.EM_ID = HM_EM_Attendance_Records.EM_ID 	and HM_Employees.Status = 1 
                                join ORG_Position_Employee on HM_Employees.EM_ID = ORG_Position_Employee.EmID and ORG_Position_Employee.IsPrimary=1
                                join ORG_Position on ORG_Position_Employee.PositionID = ORG_Position.ID 
	                                and IsDelete=0
                                join ORG_Unit on ORG_Position.unitid = ORG_Unit.id 
	                                and ORG_Unit.StatusID =1 
	                                and ORG_Unit.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
                                left  join HM_Employees  A on HM_EM_Attendance_Records.AuditOperator=A.EM_ID   
                                left  join HM_Employees  B on  (HM_EM_Attendance_Records.RecorderID=B.EM_ID  
                                and   HM_EM_Attendance_Records.RecorderID='" + this.CurrentUser.Owner.ID + @"' )
                                Where  ( " + SqlWhere + @" ) " + strDept + PermissionSQLWhere;
            }
            else
            {
                string viewName = "HM_EM_Attendance_Records";

                //如果是执行高级查询，筛选条件为空，那么相应的sql为
                if (txtWhere[0] == "" && txtWhere[1] == "" && txtWhere[2] == "")
                {
                    SchemaSqlString =
                        @"Select  "+viewName+@".ID  From HM_Employees 
						       INNER JOIN ORG_Position_Employee ON HM_Employees.EM_ID = ORG_Position_Employee.EMID AND ORG_Position_Employee.IsPrimary=1
                              INNER JOIN ORG_Position ON ORG_Position.ID = ORG_Position_Employee.PositionID
                              INNER JOIN ORG_Unit ON ORG_Position.UnitID = ORG_Unit.ID
                              INNER JOIN  " + viewName + @" ON " + viewName + @".EM_ID=HM_Employees.EM_ID  LEFT JOIN HM_Employees A ON " + viewName +@".AuditOperator=A.EM_ID Where  (" + SqlWhere + @") and ORG_Position.UnitID = ORG_Unit.ID and "+viewName+@".EM_ID  In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'"+PermissionSQLWhere+")";
                }
                else
                {
                    //txtWhere[0]考勤状态
                    //txtWhere[1]开始日期,中间用逗号分隔
                    //txtWhere[2]考勤对应部门

                    int auditStatus;
                    if (txtWhere[0] != string.Empty && txtWhere[0] != "-1" && int.TryParse(txtWhere[0], out auditStatus))
                    {
                        // The column name is unqualified here, unlike in the period branch.
                        SqlWhere = SqlWhere + " and " + "AuditStatus" + " = " + auditStatus;
                    }

                    if (txtWhere[1] != string.Empty)
                    {
                        // Part 1 must contain a comma. With both dates it keeps records whose
                        // BeginDate–EndDate span overlaps the range; with only one date it applies
                        // just the matching bound.
                        string[] dateRange = txtWhere[1].Split(',');
                        string instFormer = dateRange[0];
                        string instLatter = dateRange[1];

                        if (instFormer != "" && instLatter != "")
                        {
                            SqlWhere = SqlWhere + " and (BeginDate <= '" + QuoteSqlText(instLatter) + "') and (EndDate >= '" + QuoteSqlText(instFormer) + "')";
                        }
                        else if (instFormer != "" && instLatter == "")
                        {
                            SqlWhere = SqlWhere + " and EndDate >= '" + QuoteSqlText(instFormer) + "'";
                        }
                        else if (instFormer == "" && instLatter != "")
                        {
                            SqlWhere = SqlWhere + " and BeginDate <= '" + QuoteSqlText(instLatter) + "'";
                        }
                    }

                    //员工直接处理完成SqlWhere,需要加入部门条件
                    //得到部门Unit对象的代码
                    string strPerSql = "";
                    if (txtWhere[2] != string.Empty)
                    {
                        string[] unitParts = txtWhere[2].Split(',');
                        // Part 2 looks like "x,unitGuid". The unit's code becomes a prefix match
                        // on D inside the subquery, and that subquery has no IsPrimary filter, so
                        // any position of the employee can satisfy it.
                        Guid InstUnitID = new Guid(unitParts[1]);
                        OrganizationalUnit InstUnit = OrganizationalUnit.GetOrganizationalUnit(InstUnitID);
                        strPerSql = " AND D.Code Like '" + QuoteSqlText(InstUnit.Code) + "%' ";

                    }

                    //执行高级查询，查询的结果是得到的员工对应的考勤记录，这样查询就需要注意，不需要员工对应的部门相同，而考勤对应的部门相同了，对其中进行了处理
                    SchemaSqlString =
                        @"Select  "+viewName+@".ID  From HM_Employees 
									INNER JOIN ORG_Position_Employee ON HM_Employees.EM_ID = ORG_Position_Employee.EMID AND ORG_Position_Employee.IsPrimary=1
									INNER JOIN ORG_Position ON ORG_Position.ID = ORG_Position_Employee.PositionID
									INNER JOIN ORG_Unit ON ORG_Position.UnitID = ORG_Unit.ID
									INNER JOIN  " + viewName + @" ON " + viewName + @".EM_ID=HM_Employees.EM_ID  LEFT JOIN HM_Employees A ON " + viewName + @".AuditOperator=A.EM_ID Where  (" + SqlWhere + @") and ORG_Position.UnitID = ORG_Unit.ID and "+viewName+@".EM_ID  In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 " + strPerSql + "AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'"+PermissionSQLWhere+") ";
                }
            }

            // Both the SQL and periodid are now in ViewState, so a repeated click reuses them.
            this.SqlString = SchemaSqlString;

            SystemManager.K3Log.LogEnd(__exptime);
            
            return SchemaSqlString;
		}
		
		private void lbSure_Click(object sender, System.EventArgs e)
		{
			// This call must come first, because it is what assigns periodid.
			string auditSql = GetSqlString();
			// Only an empty string stops the audit; a null periodid, left by the advanced branch,
			// lets it proceed.
			if (periodid == "")
			{
				return;
			}
			AttendanceRecord InstStu = new AttendanceRecord();
			InstStu.AuditingRecords(auditSql,Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser);
			
			// The script sets pageReturnValue to true before closing the window.
			ltscript.Text= "pageReturnValue=true;window.close();";
		}
	}
}
