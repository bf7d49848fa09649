/*
 * Builds the appraisal progress report. On first load it turns the saved query scheme into one SQL
 * statement over v_Report_Appraisal_Process: selected columns, where clause, sort order, advanced
 * options and statistic options. It adds the user's data permission ranges, runs the query and
 * binds the result to the HRPrint ledger. Header, field and column-width strings are derived from
 * the result's columns. The EmpID and PeriodID of every row are saved in session. If the query
 * fails, a script that shows the error and closes the window is written and the response ends.
 * When the page is not opened from the menu, ReportApplyLevelRight may replace the view with a
 * derived table of the same name that blanks AppraiseLevel.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.IBusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// ProcessControlReport 的摘要说明。
    /// </summary>
    public class ProcessControlReport : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdType;
        /// <summary>
        /// Exam type taken from the ExamType request value on every load. "0" builds employee-based
        /// subqueries and any other value builds org-unit-based ones. ReportApplyLevelRight parses
        /// it as an int.
        /// </summary>
        private string _examType; //考核类型

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所必需的
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so Page_Load is already attached when
            // the Load event fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ProcessControlReport));
            // Set on every request, postbacks included, so the banner keeps its localized title.
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效考核进度跟踪表", "009036043373");
            // Read before GetDataSource, which depends on it; the field is not kept across
            // requests.
            this._examType = Request["ExamType"];
            if (!IsPostBack)
            {
                Kingdee.ERP.HRMS.KDHRWebControls.HRPrint ledger = this.myLedger;
                string expMsg;
                // On success expMsg is "" and dt holds the rows; on a failed query dt is null and
                // expMsg holds the exception message.
                DataTable dt = this.GetDataSource(out expMsg);
                string script = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                // Response.End stops the page here, so a null dt never reaches the binding code
                // below.
                if (expMsg != "")
                {
                    script = script + ShowMessage.ShowMsgCloseWindow(
                        "notice",
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案" +
                                                                                          "需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。"
                                                                                          , "009036041147"),
                        expMsg);
                    Response.Write(script);
                    Response.End();
                }
                ledger.DataSource = dt;

                // English headings get 10 width units per character and others 20, since the
                // column names are used as the visible headings.
                bool IsEn = false;
                if (CultureName.ToLower() == "en")
                {
                    IsEn = true;
                }
                string ShowNames = ""; //GridView的栏位显示名
                string ShowIds = "";
                string ShowCols = "";
                // Example: non-English columns "Id" and "EmpID" give ShowNames "Id|EmpID|" and
                // ShowCols "40|100|".
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    ShowNames += dt.Columns[i].ColumnName;
                    ShowNames += "|";
                    if (IsEn)
                    {
                        ShowCols += (dt.Columns[i].ColumnName.Length * 10).ToString();
                    }
                    else
                    {
                        ShowCols += (dt.Columns[i].ColumnName.Length * 20).ToString();
                    }
                    ShowCols += "|";
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (ShowIds != "")
                        ShowIds += ",";
                    ShowIds += dt.Rows[i]["EmpID"].ToString();
                }
                // Must run after the query; it reads EmpID and PeriodID from every row.
                this.SetSession(dt);
                // The 3 matches the three key columns Id, EmpID and PeriodID that GetDataSource
                // puts first when the scheme lists its own columns.
                ledger.HideColsCount = 3;
                ledger.ShowOrder = true;
                ledger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效考核进度跟踪表", "009036043373");
                ledger.HeaderText = ShowNames;
                // The trailing "|" is cut here. HeaderText keeps it. With no columns, Length - 1
                // is -1 and Substring throws.
                ledger.FieldText = ShowNames.Substring(0, ShowNames.Length - 1);
                ledger.ItemWidthText = ShowCols.Substring(0, ShowCols.Length - 1);
            }
        }

        /// <summary>
        /// Pairs each row's EmpID and PeriodID by position in two comma lists, so the i-th entries
        /// of both lists belong to the same row. Duplicates are kept.
        /// </summary>
        private void SetSession(DataTable dt)
        {
            string empLists = "";
            string periodLists = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (empLists != "")
                    empLists += ",";
                empLists += dt.Rows[i]["EmpID"].ToString();

                if (periodLists != "")
                    periodLists += ",";
                periodLists += dt.Rows[i]["PeriodID"].ToString();

            }
            // Reset first so an empty result leaves "" rather than the lists from an earlier
            // report.
            Session["ResultEmployeeLists"] = "";
            Session["ResultPeriodLists"] = "";
            if (empLists != "")
                Session["ResultEmployeeLists"] = empLists;

            if (periodLists != "")
                Session["ResultPeriodLists"] = periodLists;
        }

        /// <summary>
        /// 获取指定时间范围类的期间Id列表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        private string GetPeriodListByDate(string start, string stop)
        {
            // Finds periods whose valid_from..valid_to range contains start, stop, or either one
            // when both are given. When both are "", no query runs and "" is returned.
            string sqlPeriod = "";
            if (start != "" && stop != "")
            {
                sqlPeriod = @"Select Id 
				From AP_Periods 
				Where (valid_from <= '" + start + @"' AND valid_to >= '" + start + @"') OR (valid_from <= '" + stop + @"' AND valid_to >= '" + stop + @"')";
            }
            else if (start != "" && stop == "")
            {
                sqlPeriod = @"Select Id 
				From AP_Periods 
				Where (valid_from <= '" + start + @"' AND valid_to >= '" + start + @"') ";
            }
            else if (start == "" && stop != "")
            {
                sqlPeriod = @"Select Id 
				From AP_Periods 
				Where (valid_from <= '" + stop + @"' AND valid_to >= '" + stop + @"')";
            }
            else
            {
                return "";
            }
            DataTable dtPeriod = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand(sqlPeriod);

            // Produces a quoted, comma-separated list ready for an IN clause, e.g. 'p1','p2'; no
            // rows gives "".
            string result = "";
            for (int i = 0; i < dtPeriod.Rows.Count; i++)
            {
                if (result == "")
                {
                    result = "'" + dtPeriod.Rows[i]["Id"].ToString() + "'";
                }
                else
                {
                    result = result + ",'" + dtPeriod.Rows[i]["Id"].ToString() + "'";
                }
            }
            return result;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned as null.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 绩效考核设置报表取数据
        /// </summary>
        /// <param name="expMsg"></param>
        /// <returns></returns>
        private DataTable GetDataSource(out string expMsg)
        {
            expMsg = "";
            //取系统功能ListID
            Guid ListID;
            // The list id decides which permission ranges apply. A menu call uses one of two ids
            // depending on whether ExamType is "0"; any other call uses a third.
            if (Request["status"] == "menu")
            {
                if (this._examType == "0")
                {
                    ListID = new Guid("5dc8ad71-4a43-42d6-8e94-228960d937ef");
                }
                else
                {
                    ListID = new Guid("8b1503d0-268a-4b52-813d-714fb2694e94");
                }
            }
            else
            {
                ListID = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
            }

            //取登录用户数据权限范围
            string[] dataPermissions = WebUtils.GetUserPermissionRanges(ListID);
            //数据权限范围
            string sqlWherePermission = "";
            // Each permission range is a code prefix, ORed into one group. Example: ["01","02"]
            // gives " AND ( ( D.Code Like '01%')  OR  ( D.Code Like '02%') )". With no ranges, "
            // AND (1=2)" makes the employee subquery match nothing, so no rows are returned.
            for (int i = 0; i < dataPermissions.Length; i++)
            {
                if (i == 0)
                {
                    sqlWherePermission = " AND (";
                }
                else
                {
                    sqlWherePermission += " OR ";
                }
                sqlWherePermission += " ( D.Code Like '" + dataPermissions[i] + "%') ";
            }
            if (sqlWherePermission != "")
            {
                sqlWherePermission += ")";
            }
            else
            {
                sqlWherePermission = " AND (1=2)";
            }

            //根据查询类型,得到相关的查询列,选择条件和排序列         
            string selectFields, whereClause, sortOrder, whereClauseAdvance, recordStatistic;
            // The scheme is chosen by the Type request value and supplies the select, where,
            // order, advanced and statistic fragments.
            Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession schemaSession = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            // A custom column list always gets Id, EmpID and PeriodID put first, because
            // Page_Load, SetSession and the ledger's column count rely on them.
            selectFields = schemaSession.SqlSelect == "" ? "*" : " v_Report_Appraisal_Process.Id, v_Report_Appraisal_Process.EmpID,v_Report_Appraisal_Process.PeriodID, " + schemaSession.SqlSelect;
            // "1 <> 2" is always true, so every later fragment can start with AND.
            whereClause = schemaSession.SqlWhere == "" ? "1 <> 2" : "(" + schemaSession.SqlWhere + ")";
            sortOrder = schemaSession.SqlOrder == "" ? " Order By v_Report_Appraisal_Process.PCode " : " Order By " + schemaSession.SqlOrder;
            // "~~~~~" splits into six empty strings, so tem[0] to tem[5] always exist. temCols has
            // no such default: SqlStatistic must split into at least three parts.
            whereClauseAdvance = schemaSession.SqlWhereAdvance == "" ? "~~~~~" : schemaSession.SqlWhereAdvance;
            recordStatistic = schemaSession.SqlStatistic;
            string sql;
            string[] tem = whereClauseAdvance.Split('~');
            string[] temCols = recordStatistic.Split('~');

            // tem holds, by index, solutions, periods, org units, an unused slot at 3, gather
            // periods and employees. temCols holds job, performers and a second org-unit entry.
            // When all are empty, the plain query is used.
            if (tem[0] == "" && tem[1] == "" && tem[2] == ""
                && tem[3] == "" && tem[4] == "" && tem[5] == ""
                && temCols[0] == "" && temCols[1] == "" && temCols[2] == "")
            {
                //未设定高级选项
                this.hdType.Value = "NoSetAdvance";
                // Both branches leave {0} for the table name, which is filled in after the if.
                // ExamType "0" matches EmpID against active employees in non-deleted positions of
                // active units. Other types compare EmpID with org unit IDs.
                if (this._examType == "0")
                {
                    sql = @"Select " + selectFields +
                         @" From {0}  Where " + whereClause +
                         @" And ExamType ='" + SqlQuote(this._examType) + @"'" +
                         " AND EmpID In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 AND D.ID = v_Report_Appraisal_Process.OrgUnitID AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + sqlWherePermission + ")" +
                         sortOrder;
                }
                else
                {
                    sql = @"Select " + selectFields +
                         @" From {0}  Where " + whereClause +
                         @" And ExamType ='" + SqlQuote(this._examType) + @"'" +
                         " AND EmpID In (Select D.ID From ORG_Unit D Where D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + sqlWherePermission + ")" +
                         sortOrder;
                }
            }
            else
            {
                #region SqlWhereAdvance语句转换成SQL产生(以主线为参照的)

                //反范式结构的报表
                string PeriodClause = "";
                string PeriodClause_PL = "";
                // Each advanced entry has the form "type,values", with values separated by ';'.
                // Example: "x,p1;p2" gives PeriodClause " ('p1','p2') " and " AND PeriodID In
                // ('p1','p2') ". An entry with no comma makes pTypeAndValue[1] throw.
                if (tem[1] != "")
                {
                    string[] pTypeAndValue = tem[1].Split(',');
                    if (pTypeAndValue[1] != "")
                    {
                        string[] PeriodIds = pTypeAndValue[1].Split(';');
                        for (int i = 0; i < PeriodIds.Length; i++)
                        {
                            if (PeriodClause == "")
                                PeriodClause = " ('" + PeriodIds[i] + "'";
                            else
                                PeriodClause = PeriodClause + ",'" + PeriodIds[i] + "'";
                        }
                        if (PeriodClause != "")
                            PeriodClause += ") ";
                        PeriodClause_PL = " AND PeriodID In" + PeriodClause;
                    }
                }

                string orgUnitlists = "";
                string orgUnitlists_DB = "";
                // The advanced org-unit entry takes priority over the one in the statistic
                // options.
                if (tem[2] != "")
                {
                    orgUnitlists_DB = tem[2];
                }
                else if (temCols[2] != "")
                {
                    orgUnitlists_DB = temCols[2];
                }
                if (orgUnitlists_DB != "")
                {
                    string[] pTypeAndValue = orgUnitlists_DB.Split(',');
                    if (pTypeAndValue[1] != "")
                    {
                        string[] orgUnits = pTypeAndValue[1].Split(';');
                        foreach (string sOrgUnit in orgUnits)
                        {
                            // Each value must be a Guid. It is turned into the unit's Code and
                            // matched as a prefix, so units whose codes begin with it are included
                            // too.
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit nUnit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(sOrgUnit));
                            if (orgUnitlists == "")
                                orgUnitlists = " AND (";
                            else
                                orgUnitlists += " OR ";
                            orgUnitlists = orgUnitlists + " ( D.Code Like '" + nUnit.Code + "%') ";
                        }
                        if (orgUnitlists != "")
                            orgUnitlists += ") ";
                        else
                            orgUnitlists = " AND (1=2) ";
                    }
                }

                //方案Id
                string solutionlists = "";
                string solutionlists_PL = "";
                // Solution ids are kept both as a bare list, which the performer subquery reuses,
                // and as an AND SolutionID filter.
                if (tem[0] != "")
                {
                    string[] pTypeAndValue = tem[0].Split(',');
                    if (pTypeAndValue[1] != "")
                    {
                        string[] solutions = pTypeAndValue[1].Split(';');
                        for (int i = 0; i < solutions.Length; i++)
                        {
                            if (solutionlists == "")
                                solutionlists = " ('" + solutions[i] + "'";
                            else
                                solutionlists = solutionlists + ",'" + solutions[i] + "'";
                        }
                        if (solutionlists != "")
                            solutionlists += ") ";
                        solutionlists_PL = " AND SolutionID In" + solutionlists;
                    }
                }

                //员工ID
                string empLists = "";
                // Employee ids go straight into an EmpID IN filter.
                if (tem[5] != "")
                {
                    string[] pTypeAndValue = tem[5].Split(',');
                    if (pTypeAndValue[1] != "")
                    {
                        string[] employee = pTypeAndValue[1].Split(';');
                        for (int i = 0; i < employee.Length; i++)
                        {
                            if (empLists == "")
                                empLists = " AND EmpID In ('" + employee[i] + "'";
                            else
                                empLists = empLists + ",'" + employee[i] + "'";
                        }
                        if (empLists != "")
                            empLists += ") ";
                    }
                }

                string fgPeriodLists = "";
                string fgPeriodLists_PL = "";

                // Gather-period ids are kept both as a bare list, which the performer subquery
                // reuses, and as an AND FGatherPeriodId filter.
                if (tem[4] != "")
                {
                    string[] pTypeAndValue = tem[4].Split(',');
                    if (pTypeAndValue[1] != "")
                    {
                        string[] fgPeriods = pTypeAndValue[1].Split(';');
                        for (int i = 0; i < fgPeriods.Length; i++)
                        {
                            if (fgPeriodLists == "")
                                fgPeriodLists = " ('" + fgPeriods[i] + "'";
                            else
                                fgPeriodLists = fgPeriodLists + ",'" + fgPeriods[i] + "'";
                        }
                        if (fgPeriodLists != "")
                            fgPeriodLists += ") ";
                        fgPeriodLists_PL = " AND FGatherPeriodId In" + fgPeriodLists;
                    }
                }

                //职位及审批人
                string jobId = "";
                // Only the text after the comma is used. It filters position B, which exists only
                // in the ExamType "0" subquery below.
                if (temCols[0] != "")
                {
                    string[] pTypeAndValue = temCols[0].Split(',');
                    jobId = " AND B.JobID = '" + pTypeAndValue[1] + "' ";
                }
                string PerformerFiel = "";
                // Only the first performer chooses how the subquery is scoped: by the selected
                // solutions, otherwise the selected periods, otherwise the selected gather
                // periods, otherwise the row's own period. Later performers are added to the
                // ActorID IN list.
                if (temCols[1] != "")
                {
                    string[] pTypeAndValue = temCols[1].Split(',');
                    if (pTypeAndValue[1] != "")
                    {
                        string[] perforIds = pTypeAndValue[1].Split(';');
                        for (int i = 0; i < perforIds.Length; i++)
                        {
                            if (PerformerFiel == "")
                            {
                                if (solutionlists.Length != 0)
                                    PerformerFiel = " AND EmpID In (SELECT B.EmpID from AP_Objective_Activities A " +
                                                                    "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                                                                    "INNER JOIN AP_Objective_ProcInsts B ON B.ID = A.ProcInstID\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                                                                    "INNER JOIN AP_Periods C ON B.periodId = C.id and C.status=2\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                                                                    "INNER JOIN AP_Solutions D on C.solution_id = D.id and D.id IN " +
                                                                    solutionlists + "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\tWHERE A.ActorID IN('" + perforIds[i] + "'";
                                else if (PeriodClause.Length != 0)
                                    PerformerFiel = " AND EmpID In (SELECT B.EmpID from AP_Objective_Activities A \r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                                                    "INNER JOIN AP_Objective_ProcInsts B ON B.ID = A.ProcInstID AND B.periodId IN " + PeriodClause +
                                                    " WHERE A.ActorID IN('" + perforIds[i] + "'";
                                else if (fgPeriodLists.Length != 0)
                                    PerformerFiel = " AND EmpID In (SELECT B.EmpID from AP_Objective_Activities A " +
                                                    "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + "INNER JOIN AP_Objective_ProcInsts B ON B.ID = A.ProcInstID\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + "INNER JOIN AP_Periods C ON B.periodId = C.id and C.status=2 AND C.FGatherPeriodId IN " +
                                                    fgPeriodLists + " WHERE A.ActorID IN('" + perforIds[i] + "'";
                                else
                                    PerformerFiel = " AND EmpID In (SELECT B.EmpID from AP_Objective_Activities A " +
                                                    "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                                                    "INNER JOIN AP_Objective_ProcInsts B ON B.ID = A.ProcInstID " +
                                                    "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                                                    "AND B.periodId = v_Report_Appraisal_Process.PeriodId" +
                                                    "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t" +
                                                    "WHERE A.ActorID IN('" + perforIds[i] + "'";
                            }
                            else
                                PerformerFiel = PerformerFiel + ",'" + perforIds[i] + "'";
                        }
                        // "))" closes the ActorID IN list and the EmpID subquery opened with the
                        // first performer.
                        if (PerformerFiel != "")
                            PerformerFiel += ")) ";
                    }
                }

                // Fragments are added in a fixed order after whereClause. Each begins with AND, so
                // any of them may be "".
                if (this._examType == "0")
                {
                    sql = @"Select " + selectFields + @" From {0}  Where " + whereClause + fgPeriodLists_PL + PeriodClause_PL + solutionlists_PL + empLists +
                         @" AND EmpID In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID " + jobId +
                         " AND D.StatusID = 1 " + orgUnitlists + "AND D.ID = v_Report_Appraisal_Process.OrgUnitID " + "AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + sqlWherePermission + ")" +
                         PerformerFiel + sortOrder;
                }
                else
                {
                    sql = @"Select " + selectFields + @" From {0}   Where " + whereClause + fgPeriodLists_PL + PeriodClause_PL + solutionlists_PL + empLists +
                         @" AND EmpID In (Select D.ID From ORG_Unit D Where (1=1) " + orgUnitlists + "AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + sqlWherePermission + ")" +
                         PerformerFiel + sortOrder;
                }

                #endregion
            }
        // Menu calls always read the plain view.
        if (Request["status"] == "menu")
        {
            sql = string.Format(sql, "v_Report_Appraisal_Process");
        }
        else
        {
            //绩效考核报表等级权限
            string reportApplyLevelRight = ReportApplyLevelRight(this._examType);
            if (reportApplyLevelRight == "")
            {
                sql = string.Format(sql, "v_Report_Appraisal_Process");
            }
            else
            {
                // The derived table takes the view's name as its alias, so the column references
                // already in sql still resolve.
                sql = string.Format(sql, string.Format("({0}) as v_Report_Appraisal_Process", reportApplyLevelRight));
            }
        }
            // Failures are not rethrown: the message goes to expMsg and null is returned, which
            // Page_Load reports to the user.
            try
            {
                DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand(sql);
                return dt;
            }
            catch (Exception e)
            {
                expMsg = e.Message;
                return null;
            }
        }

        /// <summary>
        /// 报表权限
        /// </summary>
        /// <param name="examType"></param>
        /// <returns></returns>
        private string ReportApplyLevelRight(string examType)
        {
            // examType must parse as an int; null or non-numeric text throws before any query
            // runs.
            StringBuilder filter = new StringBuilder();
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolutionLevelRight(int.Parse(examType));
            // No level-right rows means no restriction, and the caller then uses the plain view.
            if (dt.Rows.Count == 0)
            {
                return "";
            }

            // Each row adds one condition and all are ORed. A row without a performer covers its
            // whole solution; a row with one covers only that employee in that solution.
            foreach (DataRow dr in dt.Rows)
            {
                if (filter.ToString() != "")
                {
                    filter.Append(" or ");
                }
                if (dr["performerID"] == DBNull.Value)
                {
                    filter.Append(string.Format("(A.SolutionID='{0}')",
                        dr["solutionID"].ToString())); //当前用户可查报表的权限库
                }
                else
                {
                    filter.Append(string.Format("(A.SolutionID='{0}' and A.EmpID='{1}')",
                        dr["solutionID"].ToString(), dr["performerID"].ToString())); //当前用户可查报表的权限库
                }
            }
            // Rows matching any condition get a null AppraiseLevel; others keep theirs. Example:
            // "(A.SolutionID='s1') or (A.SolutionID='s2' and A.EmpID='e1')" blanks every s1 row
            // and e1's s2 rows.
            string sql = string.Format(@"
			select ID,OrgName,OrgFullName,OrgUnitID,PosName,Name,PrincipalName,
			IsAppraised,CurrentPeriod,ObjectiveWeightSum,ObjectiveStatus,
			SurveyStatus,SolutionName,TargetScore,SurveyScore,
			TotalScore,EmpID,
			AppraiseLevel=case when {0} then null else A.AppraiseLevel end,
			PeriodID,FGatherPeriodID,
			PeriodName,SolutionID,ExamType,PCode
			from v_Report_Appraisal_Process A", filter.ToString());
            return sql;
        }
        #endregion
    }
}
