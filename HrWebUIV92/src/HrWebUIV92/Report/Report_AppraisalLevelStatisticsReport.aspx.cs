/*
 * Builds a personal appraisal-level distribution report. On the first load it reads a saved query
 * scheme and splits its select, where, advanced and statistic strings into fragments stored on
 * LevelStatInfo. It then assembles one long T-SQL batch, runs it and binds the returned table to
 * the print ledger control. The batch is built in fixed stages: a detail temp table, per-group
 * headcounts, a pivot of appraisal levels into columns and zero-filling. Optional job-class
 * grouping and scheme merging follow, then subtotals, a formatted result table and a final EXEC
 * that runs every deferred dynamic string. Subtotal and total rows get colour-script branches
 * collected in Color and exposed as ColorScript. The GetWhere/GetShowProjects setters must run
 * before GetSqlProcedure, because every SQL builder reads LevelStatInfo and periodsSelected.
 */
namespace HrWebUIV92.Report
{
	using System;
	using System.Web.UI;
	using System.Text;
	using System.Data;
	using System.Xml;
	using System.Collections.Generic;
	using Kingdee.Web.UI.WebControls;
	using Kingdee.ERP.HRMS;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Common.Utils;
	using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
	using Kingdee.ERP.HRMS.SystemFrameworks;
	using Kingdee.HR.Base;

    /// <summary>
    /// 绩效考核结果统计--个人绩效等级分布表
    /// 置于集团级按职级分布统计时，无法取到个人无工作信息的人员职级信息。
    /// 汇总控件由gatherwebcontrols改为原hr的HRWebControls,原因是无法获得汇总控件的字体颜色属性，
    /// 不便实现条件颜色设置；hr汇总控件不处理红色字体，所以小计合计改由颜色设置
    /// </summary>
    public class AppraisalLevelStatisticsReport : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Banner whose text is set to the localized report title on every request, postbacks
        /// included.
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Receives the result DataTable plus the pipe-separated header, field, width and alignment
        /// strings built in Init_Print.
        /// </summary>
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        /// <summary>
        /// Holds the query fragments parsed from the scheme. Each GetWhere/GetShow method replaces
        /// one of its StringBuilders, and the SQL builder methods read them afterwards.
        /// </summary>
        protected AppraisalLevelStatisticsInfo LevelStatInfo;
        protected int LastRow;
        /// <summary>
        /// Collects one script branch per coloured row through SetColor. It is read once, at the
        /// end of Page_Load.
        /// </summary>
        protected System.Text.StringBuilder Color = new System.Text.StringBuilder();
        /// <summary>
        /// Copy of Color taken at the end of Page_Load. Because Init_Print runs only on the first
        /// load, this holds branches only then; on postback it is empty.
        /// </summary>
        protected string ColorScript;
        /// <summary>
        /// Count of data rows already visited in Init_Print. SetColor writes CurrentRow + 1, so the
        /// first data row is tested as lRow 2.
        /// </summary>
        protected int CurrentRow;
        /// <summary>
        /// Set in GetWhereSelect when the scheme names specific periods. GetDetailTempTable uses it
        /// to tell "no period filter" (query everything) apart from "chosen periods are neither in
        /// progress nor completed" (build no SQL).
        /// </summary>
        private bool periodsSelected;

        /// <summary>
        /// Runs on every request. The report data, grid layout and colour branches are produced
        /// only on the first load; the title and ColorScript are refreshed each time.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalLevelStatisticsReport));
            //绩效等级统计表的标题
            MyBanner1.text = HRResource.GetResource("个人绩效等级分布表", "009036041146");
            if (!IsPostBack)
            {
                Init_Print();
            }

            // Read after Init_Print so the branches appended during its row loop are included.
            ColorScript = Color.ToString();
        }

        /// <summary>
        /// 创建表头
        /// </summary>
        private void Init_Print()
        {
            //得到报表数据
            string expMsg;
            // Returns null both when no SQL could be built and when execution threw; only the
            // throwing case fills expMsg.
            DataTable dt = this.GetDataSource(out expMsg);
            string strHead = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";

            //弹出查询错误提示框
            string errors;
            // An execution error shows a localized notice about rebuilding older query schemes,
            // together with the exception text. Response.End stops the page, so nothing below
            // runs.
            if (!string.IsNullOrEmpty(expMsg))
            {
                errors = strHead + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009036041147"), expMsg);
                Response.Write(errors);
                Response.End();
            }

            //直接退出
            if (dt == null || dt.Rows.Count == 0)
            {
                // A null table (no SQL or a failed run) and an empty table both end the response
                // with the "no matching results" notice.
                errors = strHead + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("没有符合要求的结果，请重新查询！", "009036041145"), "");
                Response.Write(errors);
                Response.End();
            }

            //绘制报表
            for (int i = 0; i < dt.Rows.Count; i++)        //逐行输出
            {
                // Incremented before SetColor reads it, so row index i gives CurrentRow i + 1 and
                // a branch for lRow i + 2. For example, the third row (i = 2) is coloured as lRow
                // 4.
                CurrentRow++;
                //判断该行是否需要着色
                if (dt.Rows[i]["ISTOTAL"].ToString() == "1") //小计
                {
                    // ISTOTAL 1 marks per-scheme subtotal rows and 2 marks the grand total, as set
                    // by the SQL in GetTotalInfo and GetResult. Detail rows (0) get no branch.
                    SetColor(223, 234, 225); //小计行背景色
                }
                if (dt.Rows[i]["ISTOTAL"].ToString() == "2") //合计
                {
                    SetColor(208, 247, 215); //合计行背景色
                }
            }
            //***********************************源数据表赋值(BEGIN)*************************************// 

            myLedger.DataSource = dt;
            //**********************************绘制报表表头(BEGIN)**************************************//
            string strHeaderText = "";
            string strWidthText = "";
            string strFieldText = "";     //字段字符列表
            string strItemAlignText = "";

            // Widths use a flat 10 per character for English. Other cultures use a per-character
            // width depending on column kind, capped at 300.
            bool isEn = false;
            if (this.CultureName.ToLower() == "en")
            {
                isEn = true;
            }
            // Each result column adds one pipe-terminated entry to the header, width and alignment
            // strings, so all three stay in column order. Trailing pipes are cut after the loop.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Holds only the current column name, not a list.
                strFieldText = dt.Columns[i].ColumnName;
                strHeaderText += dt.Columns[i].ColumnName;
                strHeaderText += "|";

                // Columns whose name contains the localized period, scheme, org unit or job class
                // text count as text columns: they are wider and left-aligned. The status column
                // counts as text for alignment only; appraisal-level count columns stay narrow and
                // right-aligned.
                int yearPeriod = strFieldText.IndexOf(HRResource.GetResource("考核周期", "009036041155"));
                int sol = strFieldText.IndexOf(HRResource.GetResource("考核方案", "009036041156"));
                int unitResource = strFieldText.IndexOf(HRResource.GetResource("所属组织单元", "009036041157"));
                int job = strFieldText.IndexOf(HRResource.GetResource("职级", "009036041158"));
                int state = strFieldText.IndexOf(HRResource.GetResource("考核状态", "009036041154"));
                if (isEn)
                {
                    // For example, a 12-character English name gives width 120.
                    strWidthText += (strFieldText.Length * 10).ToString();
                }
                else
                {
                    int width = 0;
                    if (yearPeriod != -1 || sol != -1 || unitResource != -1 || job != -1)
                    {
                        // For example, a 4-character text column gets 120 and a 4-character level
                        // column gets 60. An 11-character text column (330) is clamped to 300
                        // below.
                        width = strFieldText.Length * 30;
                    }
                    else
                    {
                        width = strFieldText.Length * 15;
                    }

                    if (width >= 300)
                    {
                        strWidthText += "300";
                    }
                    else
                    {
                        strWidthText += width;
                    }
                }

                strWidthText += "|";
                // Text-like columns, status included, align left ("L"); level counts align right
                // ("R").
                if (yearPeriod != -1 || sol != -1 || unitResource != -1 || job != -1 || state != -1)
                {
                    strItemAlignText += "L";
                }
                else
                {
                    strItemAlignText += "R";
                }
                strItemAlignText += "|";
            }
            // The dynamic SELECT in GetShowData always starts with FID and ISTOTAL, so those two
            // are the first columns of every result.
            myLedger.HideColsCount = 2;
            myLedger.ShowOrder = true;

            myLedger.Tag = HRResource.GetResource("个人绩效等级分布表", "009036041146");
            // Only HeaderText keeps its trailing pipe and doubles backslashes. FieldText is the
            // same column list with the trailing pipe cut and no escaping.
            myLedger.HeaderText = strHeaderText.Replace(@"\", @"\\");
            myLedger.FieldText = strHeaderText.Substring(0, strHeaderText.Length - 1);
            myLedger.ItemWidthText = strWidthText.Substring(0, strWidthText.Length - 1);
            myLedger.ItemAlignText = strItemAlignText.Substring(0, strItemAlignText.Length - 1);
        }
        /// <summary>
        /// 获取数据存储过程
        /// </summary>
        private DataTable GetDataSource(out string expMsg)
        {
            expMsg = "";
            // The Type request value selects which saved scheme session supplies the query
            // settings.
            string type = Request["Type"];
            SchemaSession mySchemaSession = SchemaSessionFactory.Instance.GetSchemaSession(type);
            //取得方案参数
            string sqlSelect = (mySchemaSession.SqlSelect == "") ? "*" : mySchemaSession.SqlSelect;
            // An empty select list falls back to "*".
            GetShowProjects(sqlSelect);
            // An empty where clause becomes " 1 = 1"; otherwise it is parenthesised.
            // GetWhereCondition then prefixes "AND " so it can follow the unit filter.
            string sqlWhere = (mySchemaSession.SqlWhere == "") ? " 1 = 1" : "(" + mySchemaSession.SqlWhere + ")";
            GetWhereCondition(sqlWhere);
            // An empty advanced string becomes "~" so the split in GetWhereSelect yields two empty
            // parts, read as no period filter and no unit filter.
            string sqlWhereSelect = (mySchemaSession.SqlWhereAdvance == "") ? "~" : mySchemaSession.SqlWhereAdvance;
            GetWhereSelect(sqlWhereSelect);
            // Passed with no fallback. GetWhereAdvance reads two "~"-separated parts from it.
            string sqlWhereAdvance = mySchemaSession.SqlStatistic;
            GetWhereAdvance(sqlWhereAdvance);

            StringBuilder sql = new StringBuilder();
            sql = GetSqlProcedure();


            //执行SQL，获取统计结果
            DataTable dtResult;
            // A null builder means GetDetailTempTable found chosen periods of neither status, so
            // no query is sent.
            if (sql != null)
            {
                string sqlResult = sql.ToString();
                try
                {
                    // Runs the whole batch as one read-uncommitted command. The only row-returning
                    // statements are the empty-detail check in GetDetailTempTable, which returns
                    // zero rows, and the final dynamic SELECT from #result.
                    DbUtils.RunSelectCommand(sqlResult, Kingdee.ERP.HRMS.Data.Isolation.ReadUncommitted, out dtResult);
                    return dtResult;
                }
                catch (Exception ex)
                {
                    // The message is handed back for Init_Print to show; the null return
                    // suppresses the grid.
                    expMsg = ex.Message;
                    return null;
                }
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// 获得考核周期、组织单元的Where条件
        /// </summary>
        /// <param name="sqlWhereSelect"></param>
        private void GetWhereSelect(string sqlWhereSelect)
        {
            // Expected shape is "<a>;<periodIDs>~<b>;<unitIDs>" with comma-separated IDs, and only
            // the text after the first ";" in each half is used. For example, "x;p1,p2~y;u1" gives
            // periods p1,p2 and unit u1.
            string[] firstDegree = sqlWhereSelect.Split('~');
            string[] secondDegree;
            //获得考核周期，正在进行中的考核方案考核周期，已完成考核方案考核周期
            LevelStatInfo.ProcessPeriodIDs = new StringBuilder();
            LevelStatInfo.ProcessPeriodIDs.Append("");
            LevelStatInfo.HistoryPeriodIDs = new StringBuilder();
            LevelStatInfo.HistoryPeriodIDs.Append("");
            if (firstDegree[0].Length > 0)
            {
                secondDegree = firstDegree[0].Split(';');
                if (secondDegree[1].Length > 0)
                {
                    periodsSelected = true;
                    string periodIDs = secondDegree[1];
                    // Quotes are doubled and commas become quoted separators, so p1,p2 turns into
                    // 'p1','p2' for the IN list.
                    periodIDs = periodIDs.Replace("'", "''");
                    periodIDs = periodIDs.Replace(",", "','");
                    periodIDs = "'" + periodIDs + "'";
                    //获取考核状态，分开两部分数据的处理
                    string PeriodStatusSql = @"select ID,Status from AP_Periods 
						WHERE ID IN(" + periodIDs + ")";
                    // Looks up each chosen period's status, because in-progress and completed
                    // periods are read from different tables.
                    DbUtils.RunSelectCommand(PeriodStatusSql, out DataTable dtStatusTable);
                    if (dtStatusTable != null)
                    {
                        int dtRowsCount = dtStatusTable.Rows.Count;
                        for (int i = 0; i < dtRowsCount; i++)
                        {
                            // Status 2 goes to the in-progress list and 3 to the history list; the
                            // length check decides whether a leading comma is needed. Periods with
                            // any other status are dropped, so choosing only such periods leaves
                            // both lists empty while periodsSelected is true.
                            if ((dtStatusTable.Rows[i]["Status"].ToString() == "2") && (LevelStatInfo.ProcessPeriodIDs.ToString().Length == 0)) //正在进行中
                            {
                                LevelStatInfo.ProcessPeriodIDs.Append("'" + dtStatusTable.Rows[i]["ID"].ToString() + "'");
                                continue;
                            }
                            if ((dtStatusTable.Rows[i]["Status"].ToString() == "2") && (LevelStatInfo.ProcessPeriodIDs.ToString().Length != 0)) //正在进行中
                            {
                                LevelStatInfo.ProcessPeriodIDs.Append(",'" + dtStatusTable.Rows[i]["ID"].ToString() + "'");
                                continue;
                            }
                            if ((dtStatusTable.Rows[i]["Status"].ToString() == "3") && (LevelStatInfo.HistoryPeriodIDs.ToString().Length == 0)) //已完成
                            {
                                LevelStatInfo.HistoryPeriodIDs.Append("'" + dtStatusTable.Rows[i]["ID"].ToString() + "'");
                                continue;
                            }
                            if ((dtStatusTable.Rows[i]["Status"].ToString() == "3") && (LevelStatInfo.HistoryPeriodIDs.ToString().Length != 0)) //已完成
                            {
                                LevelStatInfo.HistoryPeriodIDs.Append(",'" + dtStatusTable.Rows[i]["ID"].ToString() + "'");
                                continue;
                            }
                        }
                    }
                }
            }   //获得考核周期，正在进行中的考核方案考核周期，已完成考核方案考核周期
            // Unit IDs are quoted the same way as periods. An empty ID part leaves UnitIDs empty,
            // which GetUnitWhere treats as "use the user's permitted ranges".
            LevelStatInfo.UnitIDs = new StringBuilder();   //组织单元字段串
            LevelStatInfo.UnitIDs.Append("");
            if (firstDegree[1].Length > 0)
            {
                secondDegree = firstDegree[1].Split(';');
                string unitIDs = secondDegree[1];
                if (unitIDs.Length > 0)
                {
                    unitIDs = unitIDs.Replace("'", "''");
                    unitIDs = unitIDs.Replace(",", "','");
                    unitIDs = "'" + unitIDs + "'";
                }
                LevelStatInfo.UnitIDs.Append(unitIDs);
            }
        }
        /// <summary>
        /// 获得方案合并、职级分布设置
        /// </summary>
        /// <param name="sqlWhereAdvance"></param>
        private void GetWhereAdvance(string sqlWhereAdvance)
        {
            //是否合并
            string[] sqlWhereArr = sqlWhereAdvance.Split('~');
            //考核方案合并设置
            if (sqlWhereArr[0] == "true")
            {
                // Only the exact lower-case text "true" in the first part enables scheme merging.
                LevelStatInfo.IsCombinePeriod = true;
            }
            else
            {
                LevelStatInfo.IsCombinePeriod = false;
            }

            //职级分布设置
            LevelStatInfo.JobGradeDist = new StringBuilder();

            // The second part is the job-grade grouping XML read by GetJobClassCombine. An empty
            // value makes GetSqlProcedure skip job grouping.
            LevelStatInfo.JobGradeDist.Append(sqlWhereArr[1]);

        }

        /// <summary>
        /// Stores the scheme where clause with an "AND " prefix. GetDetailTempTable appends it
        /// straight after the parenthesised unit filter, so it filters columns of the Result
        /// derived table.
        /// </summary>
        private void GetWhereCondition(string sqlWhere)
        {
            LevelStatInfo.FilterConditions = new StringBuilder();
            LevelStatInfo.FilterConditions.Append("AND " + sqlWhere);
        }

        /// <summary>
        /// Stores the select list verbatim. GetShowData splices it into the dynamic SELECT over
        /// #result and may move the status column.
        /// </summary>
        private void GetShowProjects(string sqlSelect)
        {
            LevelStatInfo.ShowProjects = new StringBuilder();
            LevelStatInfo.ShowProjects.Append(sqlSelect);
        }
        /// <summary>
        /// 设定背景色，传入（red,green,blue）红绿蓝的值
        /// </summary>  
        /// <param name="red">red颜色的值</param>
        /// <param name="green">green颜色的值</param>
        /// <param name="blue">blue颜色的值</param>
        private void SetColor(int red, int green, int blue)
        {
            // Appends one branch of the form "elseif (lRow = n) then / strMsg = GetRowData(lRow
            // -1) / clrBack = RGB(r,g,b)". For example, CurrentRow 5 with (223,234,225) yields a
            // branch for lRow 6.
            Color.Append("elseif (lRow = "); //着色的行的lRow行为：指定--小计行，合计行
            Color.Append(CurrentRow + 1);
            Color.Append(") then");
            Color.Append("\n");
            Color.Append("strMsg = GetRowData(lRow -1)");
            Color.Append("\n");
            Color.Append("clrBack = RGB(");
            Color.Append(red);
            Color.Append(",");
            Color.Append(green);
            Color.Append(",");
            Color.Append(blue);
            Color.Append(")");
            Color.Append("\n");
        }
        /// <summary>
        /// 绩效等级分布存储过程文本
        /// </summary>
        /// <returns></returns>
        private StringBuilder GetSqlProcedure()
        {
            // Appends the SQL stages in the order their temp tables and variables are created.
            // Execution order of the dynamic parts is fixed separately by the EXEC concatenation
            // in GetShowData.
            StringBuilder sql = new StringBuilder();
            #region 创建详细数据临时表SQL
            string DetailTempTableSql = GetDetailTempTable();
            // No detail SQL means chosen periods matched no usable status. Returning null makes
            // GetDataSource skip the query.
            if (DetailTempTableSql.Length == 0)
            {
                return null;
            }
            else
            {
                sql.Append(DetailTempTableSql);
            }
            #endregion

            #region 获取详细数据并写入详细数据临时表SQL以及为行转列准备数据准备工作
            sql.Append(GetBeforeRowToCol());
            #endregion

            #region 行转列SQL
            sql.Append(GetRowToCol());
            #endregion

            #region 为单元格显示格式作准备SQL
            sql.Append(GetPrepareDisplayFormat());
            #endregion

            #region 不实际考核的职级统计SQL
            // The job-grouping stage is appended only when grouping XML is present. Otherwise
            // @jobClassCreate and the related variables stay empty from GetPrepareDisplayFormat
            // and add nothing to the EXEC.
            if (LevelStatInfo.JobGradeDist.ToString().Length > 0)
            {
                sql.Append(GetJobClassCombine());//到场景设计，职级统计改为按实际考核职级，在查询筛选条件设置处设置职级分布表。
            }
            #endregion

            #region 方案合并汇总SQL
            // Merging is optional. When it is off, @SolutionCombine stays empty, no row gets an
            // empty SolutionName, and GetTotalInfo then produces only ISTOTAL 1 subtotals.
            if (LevelStatInfo.IsCombinePeriod == true)
            {
                sql.Append(GetSolutionCombine());
            }
            #endregion

            #region 添加小计和合计
            // Always appended. Inside the final EXEC it runs after job grouping and merging, so
            // subtotals sum whatever rows those steps left in #tempresult.
            sql.Append(GetTotalInfo());
            #endregion

            #region 产出结果集
            sql.Append(GetResult());
            #endregion

            #region 显示数据
            sql.Append(GetShowData());
            #endregion

            return sql;
        }

        /// <summary>
        /// 创建详细数据临时表SQL
        /// </summary>
        /// <returns>结果临时表SQL文本</returns>
        private string GetDetailTempTable()
        {

            StringBuilder CreateTempTableForDetail = new StringBuilder();
            // The detail table holds one row per appraised person. PeriodID is the gather-period
            // ID that all later grouping is keyed on.
            CreateTempTableForDetail.Append(@"
							--考核周期与职级名称允许重复，故取出ID，以供分组
							--考核方案名称不允许重复，故获取考核名称即可
							SET NOCOUNT ON 
							Create Table #DetailTemp
							(
								PeriodID uniqueidentifier NOT NULL,		--大考核周期ID，关键点！！
								JOBCLASSID uniqueidentifier NULL,
								PeriodName NVARCHAR(50) NULL,
								SolutionName NVARCHAR(50) NULL,
								OrgCode NVARCHAR(200) NULL,
								OrgName NVARCHAR(50) NULL,
								JOBCLASSNAME NVARCHAR(50) NULL,
								AppraiseLevel NVARCHAR(50) NULL,
								ObjectiveStatus NVARCHAR(50) NULL
							)");
            // NULL job class IDs get a fixed GUID and NULL names get the localized "no job class"
            // label, so people without a grade fall into one group, and the equality join in
            // GetBeforeRowToCol can match them. Blank levels become the "unscored" label.
            CreateTempTableForDetail.Append(@"Insert Into #DetailTemp 
								SELECT PeriodID,CASE WHEN JOBCLASSID IS NULL 
								THEN '00000000-0000-0000-0000-000000000000' ELSE JOBCLASSID END AS JOBCLASSID,
								PeriodName,SolutionName,
								SORGCODE,SORGNAME,
								CASE WHEN JOBCLASSNAME IS NULL THEN '" + HRResource.GetResource("无职级", "009036041150") + @"' ELSE JOBCLASSNAME END AS JOBCLASSNAME,
								case when (AppraiseLevel IS NULL OR AppraiseLevel = '') 
								then '" + HRResource.GetResource("未评分等级", "009036041151") + @"' else AppraiseLevel end as AppraiseLevel,
								ObjectiveStatus
								FROM
								( ");

            int processRecorderCount = LevelStatInfo.ProcessPeriodIDs.ToString().Length;
            int historyRecorderCount = LevelStatInfo.HistoryPeriodIDs.ToString().Length;
            // Periods were chosen but none is in progress or completed. Returning "" makes
            // GetSqlProcedure return null, so no query runs.
            if (periodsSelected && processRecorderCount == 0 && historyRecorderCount == 0)
            {
                return "";
            }
            // With no period filter, both sources are queried unfiltered and combined with Union
            // All.
            if (processRecorderCount == 0 && historyRecorderCount == 0)
            {
                CreateTempTableForDetail.Append(GetProcessData());
                CreateTempTableForDetail.Append(" Union All ");
                CreateTempTableForDetail.Append(GetHistoryData());
            }
            else
            {
                if (processRecorderCount > 0)
                {
                    CreateTempTableForDetail.Append(GetProcessData());
                }
                if (historyRecorderCount > 0)
                {
                    // The Union ALL separator is needed only when in-progress data precedes the
                    // history query.
                    if (processRecorderCount > 0)
                        CreateTempTableForDetail.Append("Union ALL ");
                    CreateTempTableForDetail.Append(GetHistoryData());
                }
            }
            CreateTempTableForDetail.Append(" ) AS Result ");
            //按组织单元取数
            string[] unitWhere = GetUnitWhere();
            CreateTempTableForDetail.Append(" WHERE (");
            int unitLength = unitWhere.Length;
            // No codes gives " 1=1 ". Otherwise each code adds a prefix match, so units whose
            // codes extend a chosen code are included. For example, codes 01 and 02 give (OrgCode
            // LIKE '01%' OR OrgCode LIKE '02%').
            if (unitLength == 0)
            {
                CreateTempTableForDetail.Append(" 1=1 ");
            }
            else
            {
                for (int i = 0; i < unitLength; i++)
                {
                    if (i > 0)
                    {
                        CreateTempTableForDetail.Append(" OR ");
                    }
                    CreateTempTableForDetail.Append(" RESULT.OrgCode LIKE '" + unitWhere[i] + "%' ");
                }
            }
            CreateTempTableForDetail.Append(") ");
            CreateTempTableForDetail.Append(LevelStatInfo.FilterConditions.ToString());
            // If nothing qualified, the batch returns an empty SELECT, drops the table and
            // RETURNs, so no later stage runs and Init_Print shows "no results".
            CreateTempTableForDetail.Append(@"--如果查询数据为空，就结束存储过程
								IF (SELECT COUNT(1) FROM #DetailTemp) = 0
								BEGIN
									SELECT 1 FROM #DetailTemp
										DROP TABLE #DetailTemp
										RETURN
								END");

            return CreateTempTableForDetail.ToString();
        }
        /// <summary>
        /// 行转列之前，求出每一组行转列前的人员统计数据
        /// </summary>
        /// <returns>行转列之前结果临时表SQL</returns>
        private string GetBeforeRowToCol()
        {

            StringBuilder BeforeRowToCol = new StringBuilder();
            // Subquery a counts people per period, job class, scheme, unit, level and status.
            // Subquery b counts the same keys without level, giving PERJOBCLASSNUM. For example, 5
            // people in one group, 3 rated A and 2 rated B, give two rows with APLEVELNUM 3 and 2,
            // each with PERJOBCLASSNUM 5.
            BeforeRowToCol.Append(@"--过程临时表，用于行转列前的人数统计
					CREATE TABLE #INITTEMP
					(
						PeriodID uniqueidentifier NOT NULL,
						JOBCLASSID uniqueidentifier NULL,
						OrgCode NVARCHAR(200) NULL,
						PeriodName NVARCHAR(50) NULL,
						SolutionName NVARCHAR(50) NULL,
						OrgName NVARCHAR(50) NULL,
						JOBCLASSNAME NVARCHAR(50) NULL,
						PERJOBCLASSNUM INT NULL,
						AppraiseLevel NVARCHAR(50) NULL,
						APLEVELNUM INT NULL,
						ObjectiveStatus NVARCHAR(50) NULL
					)
					
					INSERT INTO #INITTEMP
					select A.PeriodID,A.JOBCLASSID,a.OrgCode,A.PeriodName,
					a.SolutionName,a.OrgName,A.JOBCLASSNAME,
					b.pnum,--每方案参与考核的，各职级的人员数目
					a.AppraiseLevel,
					a.anum --每方案参与考核的，各职级各绩效等级的人员数目
					,A.ObjectiveStatus
					from
					(select PeriodID,JOBCLASSID,PeriodName,SolutionName,OrgCode,OrgName,JOBCLASSNAME
					,AppraiseLevel,ObjectiveStatus,count(1) as anum from #DetailTemp 
					group by PeriodID,JOBCLASSID,PeriodName,SolutionName,OrgCode,OrgName,JOBCLASSNAME
					,AppraiseLevel,ObjectiveStatus
					) a
					left join (select PeriodID,JOBCLASSID,SolutionName,OrgCode,
					ObjectiveStatus,count(1) as pnum 
					from #DetailTemp 
					group by PeriodID,JOBCLASSID,SolutionName,OrgCode,ObjectiveStatus) b 
					on a.PeriodID=b.PeriodID and A.JOBCLASSID=B.JOBCLASSID AND 
					a.SolutionName = b.SolutionName and a.OrgCode=b.OrgCode 
					AND A.ObjectiveStatus=B.ObjectiveStatus
					order by a.PeriodName,a.SolutionName,a.JOBCLASSNAME,A.ObjectiveStatus
					
					DROP TABLE #DetailTemp");

            return BeforeRowToCol.ToString();
        }
        /// <summary>
        /// 行转列
        /// </summary>
        /// <returns>行转列之后结果临时表创建SQL</returns>
        private string GetRowToCol()
        {
            StringBuilder RowToCol = new StringBuilder();
            // Each distinct level, with CR/LF removed and cut to 120 characters, becomes a row of
            // #AppLevel numbered by FID. @fieldstring collects ",[A],[B]" in that order for later
            // column lists. The create and fill statements stay as strings because a temp table
            // made in dynamic SQL exists only in that EXEC, so everything using #tempresult must
            // run in the same final EXEC. A level missing from a group sums to NULL.
            RowToCol.Append(@"---------------------------------行转列处理-----------------------------------------------------------------
					--获得绩效等级行转列依据临时表
					Create Table #AppLevel(FID INT IDENTITY,ALEVEL NVARCHAR(100) NOT NULL)
					INSERT INTO #AppLevel 
					select distinct Replace(Replace(SUBSTRING(AppraiseLevel,1,120),char(13),''),char(10),'') from #INITTEMP 
					
					--获得绩效等级行转列字段字符串
					declare @fieldstring nvarchar(1024)
					set @fieldstring = ''
					select @fieldstring = @fieldstring + ',[' + ALEVEL + ']'  from #AppLevel
					
					--创建行转列过程临时表字符串
					DECLARE @TempTableString NVARCHAR(1024)
					SET @TempTableString = 'create table #tempresult(PeriodID uniqueidentifier NOT NULL,
					JOBCLASSID uniqueidentifier NULL,OrgCode NVARCHAR(200) NULL,PeriodName NVARCHAR(50) NULL,
					SolutionName NVARCHAR(50) NULL,OrgName NVARCHAR(50) NULL,JOBCLASSNAME NVARCHAR(50) NULL,
					PERJOBCLASSNUM INT NULL,ObjectiveStatus NVARCHAR(50) NULL,
					ISJOBDIST INT DEFAULT(0),ISTOTAL INT DEFAULT(0),JOBSEQUENCE INT DEFAULT(0)'
					SELECT @TempTableString = @TempTableString + ',' 
					+ '[' + ALEVEL + '] int'  FROM #AppLevel
					SET @TempTableString = @TempTableString + ') '
					
					--行转列，并向结果临时表写入数据，关键点!!
					DECLARE @sql NVARCHAR(4000)
					SET @sql = 'INSERT INTO #tempresult SELECT PeriodID,JOBCLASSID,OrgCode,PeriodName,SolutionName,
					OrgName,JOBCLASSNAME,PERJOBCLASSNUM,ObjectiveStatus,0,0,0'
					SELECT @sql = @sql + ',SUM(CASE WHEN AppraiseLevel=''' + REPLACE(ALEVEL,'''','''''') 
					+ ''' THEN APLEVELNUM END) AS [' + ALEVEL + ']' 
					FROM #AppLevel
					SET @sql = @sql + ' FROM #INITTEMP GROUP BY PeriodID,JOBCLASSID,OrgCode,PeriodName,
					SolutionName,OrgName,JOBCLASSNAME,PERJOBCLASSNUM,ObjectiveStatus   
					ORDER BY ObjectiveStatus,PeriodName,SolutionName,OrgCode,JOBCLASSNAME '
					
					set  @sql = @sql + 'CREATE INDEX #idx_tempresult ON #tempresult
					(JOBCLASSID,OrgCode,SolutionName,JOBCLASSNAME,PERJOBCLASSNUM)'");

            return RowToCol.ToString();
        }
        /// <summary>
        /// 为单元格显示格式作准备
        /// </summary>
        /// <returns>显示格式作准备SQL</returns>
        private string GetPrepareDisplayFormat()
        {
            // @sql2 gets one UPDATE per level: a NULL cell becomes 0 only if some #INITTEMP row of
            // the same scheme has that level. Remaining NULLs later show as "--". For example, if
            // scheme S1 uses A and B and S2 uses C, an empty B cell in S1 becomes 0 while its C
            // cell stays NULL. Later-stage variables are initialised to '' because the final EXEC
            // concatenates them, and a NULL part would null the whole string.
            string result = @"---------------------------------为单元格显示格式作准备----------------------------------------------------
					--将属于考核方案对应的绩效等级列，无统计数据的单元格显示“0”;
					--不属于考核方案对应的绩效等级列，保留NULL值，为单元格显示“--”符号做准备
					--关键点！！
					DECLARE @sql2 NVARCHAR(4000)
					SET @sql2 = ''
					DECLARE @I INT
					SELECT @I = 1
					WHILE @I <= (SELECT MAX(FID) FROM #AppLevel)
					BEGIN
						DECLARE @templevel NVARCHAR(50)
						SELECT @templevel = ALEVEL FROM #AppLevel WHERE FID=@I
						set @sql2 = @sql2 + 'UPDATE #tempresult SET [' + @templevel +']=0 
					FROM #tempresult INNER JOIN #INITTEMP ON #tempresult.SolutionName=#INITTEMP.SolutionName 
					AND #INITTEMP.AppraiseLevel=''' + REPLACE(@templevel,'''','''''')  
					+ ''' WHERE #tempresult.[' + @templevel + '] IS NULL '
						SET @I = @I + 1
					END
					
					--将未评分等级列的NULL置为0
					SELECT @I = COUNT(1) FROM #AppLevel WHERE ALEVEL='" + HRResource.GetResource("未评分等级", "009036041151") + @"' 
					IF @I > 0
					BEGIN
						set @sql2 = @sql2 + 'UPDATE #tempresult SET [" + HRResource.GetResource("未评分等级", "009036041151") + "]=0 WHERE [" + HRResource.GetResource("未评分等级", "009036041151") + @"] IS NULL '
					END
					--声明职级分布所需变量
					declare @jobClassCreate nvarchar(2000)
					SET @jobClassCreate = ''
					declare @jobClassData NVARCHAR(4000)
					SET @jobClassData = ''
					DECLARE @jobClassData2 NVARCHAR(4000)
					SET @jobClassData2 = ''
					declare @jobClassProcess NVARCHAR(4000)
					SET @jobClassProcess = '' 

					--声明方案合并所需变量
					DECLARE @SolutionCombine NVARCHAR(2000)
					SET @SolutionCombine = ''";

            return result;

        }
        /// <summary>
        /// 混合职级处理SQL
        /// </summary>
        /// <returns>混合职级处理SQL</returns>
        private string GetJobClassCombine()
        {
            string jobGradeDist = LevelStatInfo.JobGradeDist.ToString();

            //获得混合职级数目
            XmlDocument xmlDoc = new XmlDocument();
            // The XML has /Root/Item entries. GroupName, JobLevels and Sequence are fetched by
            // position across the whole document, so the i-th of each tag is taken as belonging to
            // the i-th item.
            xmlDoc.LoadXml(jobGradeDist);
            int nodeCount = xmlDoc.SelectNodes("/Root/Item").Count;
            // Items absent: no grouping SQL, and #tempresult is left as pivoted.
            if (nodeCount == 0)
            {
                return "";
            }

            StringBuilder jobClassSql = new StringBuilder();
            // #tempjobresult gets the same columns as #tempresult, including one int column per
            // level.
            jobClassSql.Append(@"---------------------------------职级分布处理---------------------------------------------------------------
			--创建职级分布临时表
			DECLARE @jobClassLength INT 
			SET @jobClassCreate = 'create table #tempjobresult(PeriodID uniqueidentifier NOT NULL,
			JOBCLASSID uniqueidentifier NULL,OrgCode NVARCHAR(200) NULL,PeriodName NVARCHAR(50) NULL,
			SolutionName NVARCHAR(50) NULL,OrgName NVARCHAR(50) NULL,JOBCLASSNAME NVARCHAR(50) NULL,
			PERJOBCLASSNUM INT NULL,ObjectiveStatus NVARCHAR(50) NULL,
			ISJOBDIST INT DEFAULT(0),ISTOTAL INT DEFAULT(0),JOBSEQUENCE INT DEFAULT(0) '
			SELECT @jobClassCreate = @jobClassCreate + ',' 
			+ '[' + ALEVEL + '] int'  FROM #AppLevel
			SET @jobClassCreate = @jobClassCreate + ') ' ");

            //创建职级分布临时表SQL
            jobClassSql.Append("set @jobClassData = '' ");
            string groupName = "";
            string jobLevels = "";
            //混合职级的名字、对应职级拼接成SQL语句的形式
            string jobLevelsString = "";
            // Declared outside the loop and never reset, so an item with a missing or non-numeric
            // Sequence reuses the previous item's value, starting from 0.
            string sequence = "0";
            for (int i = 0; i < nodeCount; i++)//混合职级数量
            {
                groupName = xmlDoc.GetElementsByTagName("GroupName")[i].FirstChild.Value;//混合职级的名字
                // Quotes become four because the name passes through two string literals: this
                // batch's literal, then the dynamic SQL literal.
                groupName = groupName.Replace("'", @"''''"); //转义单引号
                jobLevels = xmlDoc.GetElementsByTagName("JobLevels")[i].FirstChild.Value;//混合职级对应的职级
                if (xmlDoc.GetElementsByTagName("Sequence")[i].FirstChild != null)
                {
                    int sequenceValue;
                    if (int.TryParse(xmlDoc.GetElementsByTagName("Sequence")[i].FirstChild.Value,
                        System.Globalization.NumberStyles.Integer,
                        System.Globalization.CultureInfo.InvariantCulture, out sequenceValue))
                    {
                        sequence = sequenceValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                jobLevels = jobLevels.Replace("'", @"''''");
                // For example, "M1;M2" becomes ''M1'',''M2'' in the batch text, which the dynamic
                // SQL reads as 'M1','M2'.
                jobLevels = jobLevels.Replace(";", "'',''");
                jobLevels = "''" + jobLevels + "''";
                // Each item adds an INSERT that sums its member job classes into one row with the
                // fixed GUID, ISJOBDIST 1 and the item's sequence. Text goes to @jobClassData
                // until that variable reaches 3500 characters, then to @jobClassData2, spreading
                // the text across two 4000-character variables.
                jobClassSql.Append(@" SELECT @jobClassLength = LEN(@jobClassData)
										IF(@jobClassLength < 3500)
										BEGIN
											set @jobClassData = @jobClassData + ' INSERT INTO #tempjobresult '
											set @jobClassData = @jobClassData + 'select PeriodID,
											''00000000-0000-0000-0000-000000000000'' AS JOBCLASSID,OrgCode,PeriodName,SolutionName,
											OrgName,''" + groupName + @"'' as JOBCLASSNAME,sum(PERJOBCLASSNUM) AS PERJOBCLASSNUM,ObjectiveStatus,1,0," + sequence + @"' select @jobClassData = @jobClassData + ',sum([' + ALEVEL + ']) as [' + ALEVEL +']' from #AppLevel
											set @jobClassData = @jobClassData + ' FROM #tempresult 
											where JOBCLASSNAME IN (" + jobLevels + @") 
											GROUP BY PeriodID,OrgCode,PeriodName,
											SolutionName,OrgName,ObjectiveStatus  '
										END 
										ELSE 
										BEGIN
											set @jobClassData2 = @jobClassData2 + ' INSERT INTO #tempjobresult '
											set @jobClassData2 = @jobClassData2 + 'select PeriodID,
											''00000000-0000-0000-0000-000000000000'' AS JOBCLASSID,OrgCode,PeriodName,SolutionName,
											OrgName,''" + groupName + @"'' as JOBCLASSNAME,sum(PERJOBCLASSNUM) AS PERJOBCLASSNUM,ObjectiveStatus,1,0," + sequence + @"' select @jobClassData2 = @jobClassData2 + ',sum([' + ALEVEL + ']) as [' + ALEVEL +']' from #AppLevel
											set @jobClassData2 = @jobClassData2 + ' FROM #tempresult 
											where JOBCLASSNAME IN (" + jobLevels + @") 
											GROUP BY PeriodID,OrgCode,PeriodName,
											SolutionName,OrgName,ObjectiveStatus  '
										END 
										");
                //混合职级的职级拼成一个字符串
                if (i != 0)

                    jobLevelsString += "," + jobLevels;
                else
                    jobLevelsString += jobLevels;
            }//for

            // Rows whose job class belongs to no group are copied unchanged with ISJOBDIST 0.
            // #tempresult is then emptied and refilled from #tempjobresult, so it ends up holding
            // the group rows plus ungrouped rows, and member job classes no longer appear alone.
            jobClassSql.Append(@" set @jobClassProcess = ' INSERT INTO #tempjobresult '
										set @jobClassProcess =@jobClassProcess 
										+ 'select PeriodID,JOBCLASSID,OrgCode,PeriodName,SolutionName,
										OrgName,JOBCLASSNAME,PERJOBCLASSNUM,ObjectiveStatus,0,0,0' 
										select @jobClassProcess = @jobClassProcess  + @fieldstring
										set @jobClassProcess = @jobClassProcess + ' FROM #tempresult 
										where JOBCLASSNAME NOT IN (" + jobLevelsString + ") ' ");
            jobClassSql.Append(@" set @jobClassProcess =@jobClassProcess + ' DELETE #tempresult '
			SET @jobClassProcess = @jobClassProcess + '  INSERT INTO #tempresult '
			SET @jobClassProcess = @jobClassProcess + ' select PeriodID,JOBCLASSID,OrgCode,PeriodName,SolutionName,
			OrgName,JOBCLASSNAME,PERJOBCLASSNUM,ObjectiveStatus,ISJOBDIST,ISTOTAL,JOBSEQUENCE'
			select @jobClassProcess = @jobClassProcess  + @fieldstring
			set @jobClassProcess = @jobClassProcess 
			+ ' FROM #tempjobresult 
			ORDER BY ObjectiveStatus,PeriodName,SolutionName,OrgCode,JOBCLASSNAME'
			set @jobClassProcess = @jobClassProcess + ' Drop Table #tempjobresult ' ");

            return jobClassSql.ToString();

        }
        /// <summary>
        /// 方案合并
        /// </summary>
        /// <returns>方案合并之后结果临时表SQL</returns>
        private string GetSolutionCombine()
        {

            // Adds one row per period and job class, summed over all schemes, units and statuses,
            // with SolutionName, OrgCode, OrgName and ObjectiveStatus set to ''. The per-scheme
            // rows remain. The empty SolutionName is what GetTotalInfo uses to mark the grand
            // total.
            string Combine = @"---------------------------------方案合并处理---------------------------------------------------------------
				SET @SolutionCombine = ' INSERT INTO #tempresult ' 
				SET @SolutionCombine = @SolutionCombine + ' SELECT PeriodID,JOBCLASSID,'''' AS OrgCode,PeriodName,
				'''' AS SolutionName,'''' AS OrgName,JOBCLASSNAME,SUM(PERJOBCLASSNUM) as PERJOBCLASSNUM,
				'''' AS ObjectiveStatus,ISJOBDIST,ISTOTAL,JOBSEQUENCE'
				SELECT @SolutionCombine = @SolutionCombine + ',sum([' + ALEVEL + ']) as [' + ALEVEL +']' from #AppLevel
				set @SolutionCombine = @SolutionCombine + ' FROM #tempresult 
				GROUP BY PeriodID,JOBCLASSID,PeriodName,
				JOBCLASSNAME,ISJOBDIST,ISTOTAL,JOBSEQUENCE  '";

            return Combine;
        }
        /// <summary>
        /// 小计处理
        /// </summary>
        /// <returns>小计处理SQL</returns>
        private string GetTotalInfo()
        {
            // Adds one row per period, scheme and status, summing every row present, labelled with
            // the localized subtotal text. Groups with an empty SolutionName, the merged rows, get
            // ISTOTAL 2; others get 1. For example, with merging on, schemes S1 and S2 each get an
            // ISTOTAL 1 subtotal, and the merged rows get one ISTOTAL 2 row.
            string Label = @"---------------------------------小计处理---------------------------------------------------------------
					DECLARE @Total NVARCHAR(2000)
					SET @Total = ' INSERT INTO #tempresult '
					SET @Total = @Total + 'SELECT PeriodID,
										''00000000-0000-0000-0000-000000000000'' AS JOBCLASSID
										,'''' AS OrgCode,
										'''' AS PeriodName,
										SolutionName,
										'''' AS OrgName,
										''" + HRResource.GetResource("小计", "009036041152") + @"'' AS JOBCLASSNAME,
										sum(PERJOBCLASSNUM) as PERJOBCLASSNUM,
										'''' AS ObjectiveStatus,0,
										CASE WHEN SolutionName='''' THEN 2 ELSE 1 END AS ISTOTAL,0 ' 
					select @Total = @Total + ',sum([' + ALEVEL + ']) as [' + ALEVEL +']' from #AppLevel
					set @Total = @Total + ' FROM #tempresult GROUP BY PeriodID,PeriodName,SolutionName,ObjectiveStatus '";

            return Label;
        }
        /// <summary>
        /// 创建临时表存放结果SQL文本
        /// </summary>
        /// <returns>结果存储SQL文本</returns>
        private string GetResult()
        {

            // #result stores level cells as NVARCHAR(10) so NULL can become "--". Rows are
            // inserted in display order, and the FID identity records it. "No job class" rows get
            // ISJOBDIST 1 and JOBSEQUENCE 10000000 so they sort after other job rows in their
            // group. SOLUTIONNAME DESC puts the merged '' block after named schemes, and ISTOTAL
            // puts subtotals after details. Finally, total rows lose their scheme name and ISTOTAL
            // 2 rows are relabelled with the total text.
            string result = @"---------------------------------产出结果表---------------------------------------------------------------
					--创建结果表
					declare @ResultCreate nvarchar(2000)
					declare @ResultData NVARCHAR(4000)
					declare @ResultProcess NVARCHAR(1000)
					SET @ResultCreate = 'create table #result(
										FID INT IDENTITY,
										PeriodID uniqueidentifier NOT NULL,
										PeriodName NVARCHAR(50) NULL,
										SolutionName NVARCHAR(50) NULL,
										OrgName NVARCHAR(50) NULL,
										JOBCLASSNAME NVARCHAR(50) NULL,
										PERJOBCLASSNUM INT NULL,
										ObjectiveStatus NVARCHAR(50) NULL,
										ISJOBDIST INT DEFAULT(0),ISTOTAL INT DEFAULT(0),
										JOBSEQUENCE INT DEFAULT(0)'
					SELECT @ResultCreate = @ResultCreate + ',' + '[' + ALEVEL + '] NVARCHAR(10)'  FROM #AppLevel
					SET @ResultCreate = @ResultCreate + ') '

					set @ResultData = ' INSERT INTO #result(PeriodID,PeriodName,SolutionName,
					OrgName,JOBCLASSNAME,PERJOBCLASSNUM,ObjectiveStatus,
					ISJOBDIST,ISTOTAL,JOBSEQUENCE '
					SET @ResultData = @ResultData + @fieldstring + ') '
					set @ResultData = @ResultData + 'select PeriodID,PeriodName,SolutionName,
					OrgName,JOBCLASSNAME,PERJOBCLASSNUM,ObjectiveStatus,CASE WHEN JOBCLASSNAME=''" + HRResource.GetResource("无职级", "009036041150") + @"'' THEN 1 ELSE ISJOBDIST END AS ISJOBDIST,ISTOTAL,CASE WHEN JOBCLASSNAME=''" + HRResource.GetResource("无职级", "009036041150") + @"'' THEN 10000000 ELSE JOBSEQUENCE END AS JOBSEQUENCE '
					select @ResultData = @ResultData + ',' 
					+ 'CASE WHEN CONVERT(NVARCHAR(10),[' + ALEVEL + ']) IS NULL THEN ''--'' ELSE CONVERT(NVARCHAR(10),[' + ALEVEL 
					+ ']) END AS [' + ALEVEL + ']' FROM #AppLevel
					set @ResultData = @ResultData + ' FROM #tempresult 
					ORDER BY PeriodID,SOLUTIONNAME DESC,ISTOTAL,ObjectiveStatus,ISJOBDIST,JOBSEQUENCE,
					JOBCLASSNAME,PERJOBCLASSNUM,ORGCODE'

					set @ResultProcess = ' DROP TABLE #tempresult '
					SET @ResultProcess = @ResultProcess + ' UPDATE #result SET SolutionName ='''' WHERE ISTOTAL>0 '
					SET @ResultProcess = @ResultProcess + ' UPDATE #result SET JOBCLASSNAME =''" + HRResource.GetResource("合计", "009036041153") + @"'' WHERE ISTOTAL=2 '
					";
            return result;
        }
        /// <summary>
        /// 显示数据SQL文本
        /// </summary>
        /// <returns>结果显示SQL文本</returns>
        private String GetShowData()
        {

            StringBuilder Show = new StringBuilder();

            // @resultfield is @fieldstring with the unscored column, when present, moved to the
            // end. For example, ",[A],[unscored],[B]" becomes ",[A],[B],[unscored]". It supplies
            // the level columns of the final SELECT.
            Show.Append(@"---------------------------------显示数据---------------------------------------------------------------
					----将未评分等级放置到最后一列
					DECLARE @resultfield NVARCHAR(1000)
					SET @resultfield = @fieldstring 
					if(CHARINDEX('" + HRResource.GetResource("未评分等级", "009036041151") + @"',@fieldstring) > 0)
					begin
					set @resultfield = REPLACE(@fieldstring,',[" + HRResource.GetResource("未评分等级", "009036041151") + @"]','')
					set @resultfield = @resultfield + ',[" + HRResource.GetResource("未评分等级", "009036041151") + @"]'
					end 

					DECLARE @Show NVARCHAR(1000)
					SET @Show = ' SELECT  FID,ISTOTAL,");

            string showProjects = LevelStatInfo.ShowProjects.ToString();
            string statusField = "#result.ObjectiveStatus AS [" + HRResource.GetResource("考核状态", "009036041154") + "]";
            // When the status expression is a whole comma-separated item of the select list, it is
            // removed and re-added after the level columns. If it is the only item, the comma
            // after ISTOTAL is removed first, because @resultfield starts with its own comma.
            string[] showFields = showProjects.Split(',');
            //考核状态列放置到绩效等级列之后
            if (showProjects.IndexOf(statusField) != -1
                && (showProjects.IndexOf(statusField + ",") != -1 || showProjects.IndexOf("," + statusField) != -1 || showFields.Length == 1))
            {
                if (showFields.Length == 1)
                {
                    Show.Remove(Show.Length - 1, 1);
                }
                Show.Append(showProjects.Replace("," + statusField, "").Replace(statusField + ",", "").Replace(statusField, ""));
                Show.Append("' SET @SHOW = @SHOW + @resultfield ");
                Show.Append(" + '," + statusField + "' ");
            }
            else
            {
                Show.Append(showProjects);
                Show.Append("' SET @SHOW = @SHOW + @resultfield ");
            }

            // The single EXEC runs the deferred strings in this fixed order, so #tempresult,
            // #tempjobresult and #result created inside it stay visible to the later statements
            // and vanish when it ends. #INITTEMP and #AppLevel come from the outer batch, are
            // visible inside the EXEC and are dropped afterwards.
            Show.Append(@"SET @SHOW = @SHOW + ' FROM #result  '

					EXEC (@TempTableString + @sql + @sql2 + @jobClassCreate + @jobClassData 
					+ @jobClassData2 + @jobClassProcess + @SolutionCombine + @Total 
					+ @ResultCreate + @ResultData + @ResultProcess + @Show)

					DROP TABLE #INITTEMP
					DROP TABLE #AppLevel
					SET NOCOUNT OFF 
					");
            return Show.ToString();
        }
        /// <summary>
        /// 过程考核数据
        /// </summary>
        /// <returns>详细数据SQL</returns>
        private string GetProcessData()
        {
            StringBuilder result = new StringBuilder();
            // In-progress data comes from gather rows of status-2 periods, limited to active
            // employees' primary positions in undeleted positions and active units. Levels are
            // upper-cased and stripped of brackets. The job class comes from the employee's
            // work-info grade, so people without work info get NULL and fall into the "no job
            // class" group.
            result.Append(@"--获取过程考核数据
								--个人考核过程数据
								Select
								G.ID AS 'SolutionID',
								G.Name As SolutionName,
								F.FGatherPeriodID AS 'PeriodID',	--大考核周期ID，关键点！！
								N.FName As PeriodName,
								E.EmpID AS 'EmpID',
								A.Name As Name,
								C.Name As PositionName,
								D.ID As OrgUnitID,
								D.Code As OrgCode,
								D.Name As OrgName,
								GO.CODE AS SORGCODE,
								GO.NAME AS SORGNAME,
								UPPER(REPLACE(REPLACE(E.AppraiseLevel,'[',''),']','')) AS AppraiseLevel,
								ObjectiveStatus = '" + HRResource.GetResource("进行中", "009036041148") + @"', 
								BP.FID AS POSITIONTYPEID,BP.FNAME AS POSITIONTYPENAME,
								HBI.Fname as POSITIONTYPECLASS,
								OJ.ID AS JOBID,OJ.NAME AS JOBNAME,
								OJC.ID AS JobCategoryID,OJC.NAME AS JobCategoryName,
								JC.ID AS JOBCLASSID,JC.NAME AS JOBCLASSNAME 
								From AP_Gather E
								Inner Join AP_Periods F On F.ID = E.PeriodID AND F.status = 2 
								Left Join AP_GatherPeriods N On F.FGatherPeriodID = N.FID
								Inner Join AP_Solutions G On G.ID = F.solution_id
								LEFT JOIN ORG_UNIT GO ON G.company_id=GO.ID 
								Inner Join HM_Employees A On E.EmpID = A.EM_ID AND A.status=1 
								Inner Join ORG_Position_Employee B On B.EmID = A.EM_ID AND B.IsPrimary=1
								Inner Join ORG_Position C On C.ID = B.PositionID AND C.IsDelete = 0
								Inner Join ORG_Unit D On D.ID = C.UnitID AND D.StatusID = 1 
								LEFT JOIN HR_Base_PublicCode BP ON BP.FID=C.TYPE 
								LEFT join HR_Base_ItemRef HBIR 
									on convert(Nvarchar(200),BP.FID)=HBIR.FrefID 
								LEFT join HR_Base_Item HBI on HBIR.FItemID=HBI.FItemid  
								LEFT JOIN ORG_Job OJ ON C.JOBID=OJ.ID 
								LEFT JOIN ORG_JobCategory OJC ON OJ.JobCategoryID=OJC.ID 
								LEFT JOIN HM_EM_WorkInfo W ON W.EM_ID = A.EM_ID
								LEFT JOIN Org_JobClass JC ON JC.ID=W.GradeID ");
            string processPeriodsIDString = LevelStatInfo.ProcessPeriodIDs.ToString();
            // Without an in-progress list no WHERE is added, and every status-2 period is included
            // through the join condition.
            if (processPeriodsIDString.Length > 0)
            {
                result.Append(" Where F.ID IN (" + processPeriodsIDString + ") ");
            }
            return result.ToString();
        }
        /// <summary>
        /// 历史考核数据
        /// </summary>
        /// <returns>详细数据SQL</returns>
        private string GetHistoryData()
        {
            StringBuilder result = new StringBuilder();
            // Completed data joins archived gather rows to a union of solution periods and collect
            // solutions, using ExamType 0 only. Person, unit and job details come through a LEFT
            // JOIN on the performer history snapshot, so a missing snapshot yields NULL unit code
            // and job class. DISTINCT removes duplicated rows.
            result.Append(@"--获取历史考核数据SQL
								--个人的考核历史数据
								Select DISTINCT
								F.SolutionID,
								F.SolutionName,
								F.FGatherPeriodId AS 'PeriodID',	--大考核周期ID，关键点！！
								F.PeriodName,  
								E.EM_ID AS 'EmpID',
								A.FPerformerName As Name,
								A.FPerformerPositionName AS PositionName,
								A.FPerformerUnitID As OrgUnitID,
								A.FPerformerUnitCode As OrgCode,
								A.FPerformerUnitName As OrgName,
								F.CODE AS SOrgCode,
								F.Name AS SOrgName,
								UPPER(REPLACE(REPLACE(E.ConvertResult,'[',''),']','')) AS AppraiseLevel,
								ObjectiveStatus = '" + HRResource.GetResource("已完成", "009036041149") + @"',
								A.FPerformerPositionTypeID AS POSITIONTYPEID,
								A.FPerformerPositionTypeName AS POSITIONTYPENAME,
								A.FPerformerPositionCategoryTypeName AS POSITIONTYPECLASS,
								A.FPerformerJobID AS JOBID,
								A.FPerformerJobName AS JOBNAME,
								A.FPerformerJobCategoryID AS JobCategoryID,
								A.FPerformerJobCategoryName AS JobCategoryName,
								A.FPerformerJobClassID AS JOBCLASSID,
								A.FPerformerJobClassName AS JOBCLASSNAME  
								From APD_Gather E 
								inner Join 
								(select O.PeriodId,N.FName As PeriodName,O.SolutionName,
								O.SolutionID,O.FGatherPeriodId,
								O.PeriodFrom,O.PeriodTo,O.ExamType
								,NO.CODE,NO.NAME  
								from APD_SolutionPeriod O 
								INNER JOIN AP_GatherPeriods N ON O.FGatherPeriodId=N.FID
								INNER JOIN ORG_UNIT NO ON O.COMPANY_ID=NO.ID 
								union 
								select O.ID AS PeriodId,N.FName AS PeriodName,O.Name as SolutionName,
								O.ID as SolutionID,O.FGatherPeriodId,
								N.FStartDate as PeriodFrom,N.FEndDate as PeriodTo,O.ExamType,
								NNO.CODE,NNO.NAME  
								from AP_CollectSolution O
								INNER JOIN AP_GatherPeriods N ON O.FGatherPeriodId=N.FID
								INNER JOIN ORG_UNIT NNO ON O.UNITID=NNO.ID ) AS F 
								On E.PeriodId = F.PeriodId AND F.ExamType=0
								LEFT JOIN HR_AP_PerformerHistoryInfo A ON A.FPeriodID = E.PeriodID  
								AND A.FPerformerEM_ID=E.EM_ID ");
            string processPeriodsIDString = LevelStatInfo.HistoryPeriodIDs.ToString();
            // Without a history list, every completed period from the union is included.
            if (processPeriodsIDString.Length > 0)
            {
                result.Append(" Where F.PeriodId IN (" + processPeriodsIDString + ") ");
            }
            return result.ToString();
        }
        /// <summary>
        /// 获取组织单元编码
        /// </summary>
        /// <returns></returns>
        private string[] GetUnitWhere()
        {
            // With no units chosen, asks WebUtils for the user's permitted ranges under a fixed
            // unit GUID; otherwise it looks up the codes of the chosen IDs. The initial
            // one-element array holds null and is returned as is if the lookup gives no table. Its
            // null entry is then concatenated into LIKE '%', which matches any non-null code.
            string unitIDs = LevelStatInfo.UnitIDs.ToString();
            string[] codeArray = new string[1];
            if (unitIDs.Length == 0)
            {
                Guid unitID = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
                codeArray = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(unitID);
            }
            else
            {
                string codeSql = @"select Code FROM ORG_UNIT
						WHERE ID IN(" + unitIDs + ")";

                //执行SQL，获取组织单元编码
                DataTable orgCodeTable;
                // The IDs arrive already quoted from GetWhereSelect, so the IN list is complete
                // text and no parameters are passed.
                DbUtils.RunSelectCommand(codeSql, out orgCodeTable, new IDbDataParameter[] { });
                if (orgCodeTable != null)
                {
                    int codeTableCount = orgCodeTable.Rows.Count;
                    codeArray = new string[codeTableCount];
                    for (int i = 0; i < codeTableCount; i++)
                    {
                        codeArray[i] = orgCodeTable.Rows[i]["Code"].ToString();
                    }
                }
            }

            return codeArray;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent hooks Page_Load before base.OnInit raises Init, so the handler is in
        /// place for the Load event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Sets the page ID and attaches Page_Load to the Load event; this is the only place the
        /// handler is wired.
        /// </summary>
        private void InitializeComponent()
        {
            this.ID = "AppraisalLevelStatisticsReport";
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
