/*
 * Builds a tracking report for custom 360-degree appraisal surveys and binds it to an HRPrint
 * control. On first load Page_Load calls HRPrintDataBind, which gets a table from GetDataSource.
 * GetDataSource reads the saved query from the schema session named by the "Type" request value
 * and turns its filter segments into SQL fragments. It runs one query for evaluator rows and one
 * for evaluated employees, then merges them so each employee's evaluator rows are followed by a
 * subtotal row. Each subtotal also adds a colour clause to _color through SetColor, keyed on the
 * running _currentRow count. The cancel link groups the "key~value" pairs posted in hdID,
 * withdraws rights for each survey employee and binds again.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.KDHRWebControls;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// A new page instance serves each request, so _color, _currentRow and _colorScript start empty
    /// on every request, including the postback from the cancel link.
    /// </summary>
    public class EmpCustomSurveyReport : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected HRPrint myLedger;
        protected HtmlInputHidden hdID;
        protected LinkButton lkbCancelRight;
        protected int _lastRow = 0;
        /// <summary>
        /// Collects one colour branch per subtotal row, appended by SetColor while GetDataSource
        /// builds the table.
        /// </summary>
        protected System.Text.StringBuilder _color = new System.Text.StringBuilder();
        /// <summary>
        /// Stays null until HRPrintDataBind copies _color into it once the table has been built.
        /// </summary>
        protected string _colorScript = null;
        /// <summary>
        /// Counts rows added to the result table. It must be incremented after each Rows.Add and
        /// before SetColor, because SetColor targets _currentRow + 1.
        /// </summary>
        protected int _currentRow = 0;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpCustomSurveyReport));
            // The banner title is set on every request. The report is bound only on the first
            // load; the cancel handler binds again on postback itself.
            this.MyBanner1.text = HRResource.GetResource("360度自选评估进度跟踪表", "009036042022");
            if (!IsPostBack)
            {
                this.HRPrintDataBind();
            }
        }
        /// <summary>
        /// Loads the merged table and stops the response with a notice when it is empty. Otherwise
        /// it gives the print control its header, field list and column widths, all derived from
        /// the table's column names.
        /// </summary>
        private void HRPrintDataBind()
        {
            HRPrint myPrint = this.myLedger;
            DataTable dt = GetDataSource();

            //先展示客户端脚本
            string script = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
            // GetDataSource returns null after sending the user to the error page, so null is
            // handled like an empty result. Response.End stops page processing, so nothing below
            // runs for an empty report.
            if (dt == null || dt.Rows.Count == 0)
            {
                string str = script + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("没有符合要求的结果，请重新查询！", "009036041145"), "");
                Response.Write(str);
                Response.End();
            }
            myPrint.DataSource = dt;

            string headerText = "";
            string itemWidthText = "";

            // Builds pipe-separated header and width lists with one entry per column. A column is
            // 12 units wide per character of its name for the "en" culture and 30 otherwise. For
            // example, "EMPNAME" (7 characters) gives 84 or 210.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                headerText += dt.Columns[i].ColumnName;
                headerText += "|";
                if (CultureName.ToLower() == "en")
                {
                    itemWidthText += (dt.Columns[i].ColumnName.Length * 12).ToString();
                }
                else
                {
                    itemWidthText += (dt.Columns[i].ColumnName.Length * 30).ToString();
                }
                itemWidthText += "|";
            }
            // The first query in GetDataSource always selects nine fixed columns (EMPID through
            // EMPNAME) ahead of the user's fields, and this count equals that number.
            myPrint.HideColsCount = 9;
            myPrint.ShowOrder = true;
            myPrint.Tag = HRResource.GetResource("360度自选评估进度跟踪表", "009036042022");
            myPrint.HeaderText = headerText;
            // HeaderText keeps its trailing pipe, while FieldText and ItemWidthText drop it. The
            // Substring calls need at least one column, which a non-empty table always has.
            myPrint.FieldText = headerText.Substring(0, headerText.Length - 1);
            myPrint.ItemWidthText = itemWidthText.Substring(0, itemWidthText.Length - 1);
            // This copy must come after GetDataSource, because only GetDataSource calls SetColor.
            this._colorScript = this._color.ToString();
        }

        /// <summary>
        /// Reads the user's saved query, turns the filter segments into SQL, runs the evaluator and
        /// employee queries, and interleaves their rows with subtotal rows. Filter parsing runs
        /// outside the try block; only query building and merging go to the error page on failure.
        /// </summary>
        private DataTable GetDataSource()
        {
            // The schema session chosen by Request["Type"] supplies the select list, where clause,
            // extra order, advanced filters and statistic filters for this report.
            SchemaSession schSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);

            string fieldsKeyValue;
            string whereKeyValue;
            string orderByKeyValue;
            string whereAdvanceKeyValue;
            string statisticKeyValue;

            // Empty parts get defaults: "*" for the fields and the always-true "(1<>2)" for the
            // where clause.
            fieldsKeyValue = (schSession.SqlSelect == "") ? "*" : schSession.SqlSelect;
            whereKeyValue = (schSession.SqlWhere == "") ? "(1<>2)" : schSession.SqlWhere;
            // The fixed ordering by period, unit order code, position code and employee name
            // always comes first, and any user order is appended after it. The merge compares each
            // row with the previous one, so it depends on this ordering to keep a period's rows,
            // and each employee's rows, next to each other.
            orderByKeyValue = (schSession.SqlOrder == "") ? "  ORDER BY V.PERIODID ASC,V.UNITORDERCODE ASC,V.PositionCode ASC,V.EMPNAME ASC" : " ORDER BY V.PERIODID ASC,V.UNITORDERCODE ASC,V.PositionCode ASC,V.EMPNAME ASC," + schSession.SqlOrder;
            // "~~~~~" splits into six empty segments and "~~~" into four. This lets the reads
            // below at indexes 0 to 5 and 1 and 3 succeed even when nothing was chosen.
            whereAdvanceKeyValue = (schSession.SqlWhereAdvance == "") ? "~~~~~" : schSession.SqlWhereAdvance;
            statisticKeyValue = (schSession.SqlStatistic == "") ? "~~~" : schSession.SqlStatistic;

            #region 获取查询条件
            // Each non-empty segment has the form "label,value1;value2;...": the text after the
            // first comma is split on ';'. Advanced segments used here: 0 solution, 1 period, 2
            // unit, 4 gather period, 5 employee. Statistic segments used: 1 evaluator, 3
            // evaluator-active flag.
            string[] strArr = whereAdvanceKeyValue.Split('~');
            string[] strArrWhereField = statisticKeyValue.Split('~');

            //考核周期的值
            string valuePeriod = "";
            // For example, "x,A;B" becomes " AND V.PeriodID In ('A','B') ". Single quotes inside a
            // value are doubled, and a non-empty segment must contain a comma before its values.
            if (strArr[1] != "")
            {
                string[] strArrSelect = strArr[1].Split(',');
                //判断表单元素值是否存在
                if (strArrSelect[1] != "")
                {
                    //获取表单值
                    string[] strArrValue = strArrSelect[1].Split(';');
                    for (int i = 0; i < strArrValue.Length; i++)
                    {
                        if (valuePeriod == "")
                            valuePeriod = " AND V.PeriodID In ('" + strArrValue[i].Replace("'", "''") + "'";
                        else
                            valuePeriod += ",'" + strArrValue[i].Replace("'", "''") + "'";
                    }
                    if (valuePeriod != "")
                        valuePeriod += ") ";
                }
            }
            //行政组织的值
            string valueUnit = "";
            string tempAdUnit = "";
            if (strArr[2] != "")
            {
                tempAdUnit = strArr[2];
            }
            // Each unit value must parse as a Guid. The unit is looked up and matched by code
            // prefix, so sub-units are included: code "01.02" matches "01.02%", which covers
            // "01.02.07".
            if (tempAdUnit != "")
            {
                string[] strArrSelect = tempAdUnit.Split(',');
                //判断表单元素值是否存在
                if (strArrSelect[1] != "")
                {
                    //获取表单值
                    string[] strArrValue = strArrSelect[1].Split(';');
                    foreach (string strItem in strArrValue)
                    {
                        OrganizationalUnit organization = OrganizationalUnit.GetOrganizationalUnit(new Guid(strItem));
                        if (valueUnit == "")
                            valueUnit = " AND (";
                        else
                            valueUnit += " OR ";
                        valueUnit = valueUnit + " ( V.UnitCode Like '" + organization.Code + "%') ";
                    }
                    if (valueUnit != "")
                        valueUnit += ") ";
                    else
                        valueUnit = " AND (1=2) ";
                }
            }
            //方案
            string valueSolution = "";
            // The solution filter is built the same way as the period filter, on V.SolutionID.
            if (strArr[0] != "")
            {
                string[] strArrSelect = strArr[0].Split(',');
                //判断表单元素值是否存在
                if (strArrSelect[1] != "")
                {
                    //获取表单值
                    string[] strArrValue = strArrSelect[1].Split(';');
                    for (int i = 0; i < strArrValue.Length; i++)
                    {
                        if (valueSolution == "")
                            valueSolution = " AND V.SolutionID In ('" + strArrValue[i].Replace("'", "''") + "'";
                        else
                            valueSolution += ",'" + strArrValue[i].Replace("'", "''") + "'";
                    }
                    if (valueSolution != "")
                        valueSolution += ") ";
                }
            }

            //人员
            string valueEmp = "";
            // The employee filter uses segment 5 and V.EmpID.
            if (strArr[5] != "")
            {
                string[] strArrSelect = strArr[5].Split(',');
                //判断表单元素值是否存在
                if (strArrSelect[1] != "")
                {
                    //获取表单值
                    string[] strArrValue = strArrSelect[1].Split(';');
                    for (int i = 0; i < strArrValue.Length; i++)
                    {
                        if (valueEmp == "")
                            valueEmp = " AND V.EmpID In ('" + strArrValue[i].Replace("'", "''") + "'";
                        else
                            valueEmp += ",'" + strArrValue[i].Replace("'", "''") + "'";
                    }
                    if (valueEmp != "")
                        valueEmp += ") ";
                }
            }
            //采集周期
            string valueSchemeperiod = "";
            // The gather-period filter uses segment 4 and V.FGatherPeriodId.
            if (strArr[4] != "")
            {
                string[] strArrSelect = strArr[4].Split(',');
                //判断表单元素值是否存在
                if (strArrSelect[1] != "")
                {
                    //获取表单值
                    string[] strArrValue = strArrSelect[1].Split(';');
                    for (int i = 0; i < strArrValue.Length; i++)
                    {
                        if (valueSchemeperiod == "")
                            valueSchemeperiod = " AND V.FGatherPeriodId In ('" + strArrValue[i].Replace("'", "''") + "'";
                        else
                            valueSchemeperiod += ",'" + strArrValue[i].Replace("'", "''") + "'";
                    }
                    if (valueSchemeperiod != "")
                        valueSchemeperiod += ") ";
                }
            }
            //评价人
            string valueChecker = "";
            // The evaluator filter comes from the statistic segments. It is added only to the
            // first query, and it also decides below whether the second query is narrowed.
            if (strArrWhereField[1] != "")
            {
                string[] strArrSelect = strArrWhereField[1].Split(',');
                //判断表单元素值是否存在
                if (strArrSelect[1] != "")
                {
                    //获取表单值
                    string[] strArrValue = strArrSelect[1].Split(';');
                    for (int i = 0; i < strArrValue.Length; i++)
                    {
                        if (valueChecker == "")
                            valueChecker = " AND V.CheckerID IN ('" + strArrValue[i].Replace("'", "''") + "'";
                        else
                            valueChecker += ",'" + strArrValue[i].Replace("'", "''") + "'";
                    }
                    if (valueChecker != "")
                        valueChecker += ") ";
                }
            }
            //评估人是否在职
            string valueIsActive = "";
            // Only the text "false" (trimmed, any case) limits evaluators to employees with STATUS
            // 1. Any other value, including an empty segment, adds no condition.
            if (strArrWhereField[3].ToLower().Trim() == "false")
                valueIsActive = " AND V.CHECKERID IN (SELECT EM_ID FROM HM_EMPLOYEES WHERE STATUS = 1)";
            #endregion

            try
            {
                #region 组织SQL语句
                // The session language picks the survey-type description column: "zh-cht" gives
                // DESCRIPTION_Cht, "en" gives DESCRIPTION_EN, and anything else gives DESCRIPTION.
                string LanguageCode = this.Session["CurrentLanguage"].ToString().ToLower();

                string descriptionName = "A4.DESCRIPTION";
                if (LanguageCode == "zh-cht")
                {
                    descriptionName = "A4.DESCRIPTION_Cht";
                }
                else if (LanguageCode == "en")
                {
                    descriptionName = "A4.DESCRIPTION_EN";
                }

                //考核关系人资料
                string CheckerSql = @"
					(
						SELECT DISTINCT 
						C.EMPID AS EMPID,
						C.PERIODID AS PERIODID,
						D.GROUPID AS GroupID,
						B.MAINID AS MAINID,
						A.EMPDETAILID AS EMPDETAILID,						
						A.ID AS CHECKMAINID,
						A.CHECKERID AS CHECKERID,
						D.Sequence AS Sequence,
						H.CODE AS UNITCODE,
						H.ORDERCODE AS UNITORDERCODE,
						H.NAME AS UNITNAME,
						E.NAME AS EMPNAME,
						E.CODE AS EMPCODE,
						G.CODE AS PositionCode,
						G.NAME AS EmpPositionName,
						A2.ID AS SOLUTIONID,
						A2.NAME AS SOLUTIONNAME,
						A1.FGATHERPERIODID,
						A1.NAME AS PeriodName,
						('" + HRResource.GetResource("从", "009036039748") + @"['+CONVERT (nvarchar(10),A3.FSTARTDATE,21)+ '] " + HRResource.GetResource("至", "009036041219") + @" [' +CONVERT (nvarchar(10),A3.FENDDATE,21) + '] ') AS PERIODTIMENAME,"
                                + descriptionName +
                                @"  AS CheckSequence,E1.NAME AS  CheckerName,
						H1.NAME AS CheckerUnitName,
						G1.NAME AS CheckerPositionName,
						E1.CODE AS CheckerCode,
						A.STATUS,
						(CASE WHEN A.STATUS=0 THEN '" + HRResource.GetResource("未处理", "009036042023") + @"' " +
						@" WHEN A.STATUS=2 THEN '" + HRResource.GetResource("进行中", "009036042024") + @"' " +
						@" WHEN A.STATUS=1 THEN '" + HRResource.GetResource("已完成", "009036042025") + @"' ELSE '' END) AS CheckStatus,
						A.SCORE AS CheckTotalScore
						FROM AP_SURVEY_EMPCHECKMAIN A
						INNER JOIN AP_SURVEY_EMPDETAIL B ON B.ID=A.EMPDETAILID
						LEFT JOIN AP_SURVEY D ON B.SURVEYID = D.ID
						LEFT JOIN AP_SURVEYTYPE A4 ON A4.FSEQUENCE=D.SEQUENCE AND A4.FPERIODID = 'D76EBBFF-6411-4ED4-8196-122B425E7D91' 
						INNER JOIN AP_SURVEY_EMPMAIN C ON C.ID=B.MAINID	
						INNER JOIN AP_PERIODS A1 ON C.PERIODID=A1.ID AND A1.STATUS <> 3
						INNER JOIN AP_SOLUTIONS A2 ON A2.ID=A1.SOLUTION_ID AND A2.FCustomSequence = 1
						INNER JOIN AP_GATHERPERIODS A3 ON A3.FID=A1.FGATHERPERIODID				
						INNER JOIN HM_EMPLOYEES E ON C.EMPID=E.EM_ID AND E.STATUS = 1
						INNER JOIN ORG_Position_Employee F ON F.EMID=E.EM_ID AND F.ISPRIMARY=1
						INNER JOIN ORG_POSITION G ON G.ID = F.POSITIONID
						INNER JOIN ORG_UNIT H ON H.ID=G.UNITID						
						INNER JOIN HM_EMPLOYEES E1 ON A.CHECKERID=E1.EM_ID
						INNER JOIN ORG_Position_Employee F1 ON F1.EMID=E1.EM_ID AND F1.ISPRIMARY=1
						INNER JOIN ORG_POSITION G1 ON G1.ID = F1.POSITIONID
						INNER JOIN ORG_UNIT H1 ON H1.ID=G1.UNITID
					) V
					";

                //被考核人资料
                string EmpDetailSql = @"
					(
						SELECT DISTINCT 
						B.EMPID,
						B.PERIODID,
						D.GROUPID,
						B.ID AS MAINID,
						E.CODE AS EMPCODE,
						E.NAME AS EMPNAME,
						A1.NAME AS PERIODNAME,
						('" + HRResource.GetResource("从", "009036039748") + @"['+CONVERT (nvarchar(10),A3.FSTARTDATE,21)+ '] " + HRResource.GetResource("至", "009036041219") + @" [' +CONVERT (nvarchar(10),A3.FENDDATE,21) + '] ') AS PERIODTIMENAME,
						A2.NAME AS SOLUTIONNAME,			
						H.CODE AS UNITCODE,
						H.NAME AS UNITNAME,
						G.NAME AS EmpPositionName,
						A1.FGATHERPERIODID,
						A2.ID AS SOLUTIONID,
						B.TOTALSCORE AS CheckTotalScore
						FROM AP_SURVEY_EMPDETAIL A
						LEFT JOIN AP_SURVEY D ON A.SURVEYID = D.ID 
						INNER JOIN AP_SURVEY_EMPMAIN B ON B.ID = A.MAINID		
						INNER JOIN AP_PERIODS A1 ON B.PERIODID=A1.ID AND A1.STATUS <> 3 
						INNER JOIN AP_SOLUTIONS A2 ON A2.ID=A1.SOLUTION_ID AND A2.FCustomSequence = 1
						INNER JOIN AP_GATHERPERIODS A3 ON A3.FID=A1.FGATHERPERIODID				
						INNER JOIN HM_EMPLOYEES E ON B.EMPID=E.EM_ID AND E.STATUS = 1
						INNER JOIN ORG_Position_Employee F ON F.EMID=E.EM_ID AND F.ISPRIMARY=1
						INNER JOIN ORG_POSITION G ON G.ID = F.POSITIONID
						INNER JOIN ORG_UNIT H ON H.ID=G.UNITID

					) V
					";

                // CheckerSql yields one row per evaluator record, with the evaluated employee's
                // and the evaluator's primary position and unit, a localized status label and the
                // evaluator's score. EmpDetailSql yields one row per employee main record with its
                // TOTALSCORE. Both keep only periods whose STATUS is not 3, solutions with
                // FCustomSequence 1, and employees with STATUS 1, and both build the period label
                // from the start and end dates cut to yyyy-mm-dd.
                StringBuilder strSql = new StringBuilder();

                //评估人记录
                strSql.Append("SELECT V.EMPID,V.PERIODID,V.GROUPID,V.MAINID,V.EMPDETAILID,V.CHECKMAINID,V.CHECKERID,V.Sequence,V.EMPNAME,");
                // Nine fixed key columns come first, followed by the user's field list after a
                // comma. The default "*" therefore yields "V.EMPNAME,*".
                strSql.Append(fieldsKeyValue);
                strSql.Append(" FROM ");
                strSql.Append(CheckerSql);
                strSql.Append(" WHERE ");
                // whereKeyValue comes first, so every later fragment can start with AND.
                // GetRangeCode restricts rows to units covered by the user's permission codes.
                strSql.Append(whereKeyValue + valuePeriod + valueUnit + GetRangeCode() + valueSolution + valueEmp + valueSchemeperiod + valueChecker + valueIsActive);
                strSql.Append(orderByKeyValue);

                DataTable dtTempFilter;
                DbUtils.RunSelectCommand(strSql.ToString(), out dtTempFilter);

                //被评估人记录
                StringBuilder strSqlWhereItems = new StringBuilder();

                // When an evaluator filter is set, the employee query is narrowed to main records
                // that appeared in the evaluator result. Duplicates are skipped by comparing each
                // MAINID with the previous row, which relies on the ordering above. For example,
                // MAINIDs a,a,b give " AND V.MAINID IN ('a','b')". No evaluator rows gives "AND
                // (1=2)", so no employees come back either.
                if (valueChecker.Length != 0)
                {
                    if (dtTempFilter.Rows.Count == 0)
                    {
                        strSqlWhereItems.Append(" AND (1=2)");
                    }
                    else
                    {
                        for (int i = 0; i < dtTempFilter.Rows.Count; i++)
                        {
                            if (i == 0)
                            {
                                strSqlWhereItems.Append("'" + dtTempFilter.Rows[i]["MAINID"].ToString() + "',");
                            }
                            else if (dtTempFilter.Rows[i]["MAINID"].ToString() != dtTempFilter.Rows[i - 1]["MAINID"].ToString())
                            {
                                strSqlWhereItems.Append("'" + dtTempFilter.Rows[i]["MAINID"].ToString() + "',");
                            }
                        }
                        // Drops the trailing comma left after the last quoted MAINID.
                        strSqlWhereItems.Remove(strSqlWhereItems.Length - 1, 1);
                        strSqlWhereItems.Insert(0, " AND V.MAINID IN (");
                        strSqlWhereItems.Insert(strSqlWhereItems.Length, ")");
                    }
                }

                // The builder is emptied and reused. The employee query gets the shared filters
                // but not the evaluator or evaluator-active conditions.
                strSql.Remove(0, strSql.Length);
                strSql.Append("SELECT V.EMPID,V.PERIODID,V.GROUPID,V.MAINID,V.EMPNAME,V.PERIODNAME,V.SOLUTIONNAME,V.CheckTotalScore ");
                strSql.Append(" FROM ");
                strSql.Append(EmpDetailSql);
                strSql.Append(" WHERE ");
                strSql.Append(whereKeyValue + valuePeriod + valueUnit + GetRangeCode() + valueSolution + valueEmp + valueSchemeperiod + strSqlWhereItems.ToString());

                DataTable dtTempReceiver;
                DbUtils.RunSelectCommand(strSql.ToString(), out dtTempReceiver);

                // The result table takes the evaluator query's columns and no rows, so subtotal
                // rows must fit those columns. The user's fields must include the localized
                // employee-name, period-name, solution-name, evaluator-name and total-score
                // columns, or the name indexers below throw.
                DataTable dt = dtTempFilter.Clone();
                // dvReceiver views a separate copy of the employees and tracks which ones have not
                // yet been reached through a period. Its sort must match the order of pkNames for
                // Find to work. Deleted rows drop out of the view because of the CurrentRows
                // filter.
                DataTable dtReceiver = dtTempReceiver.Copy();
                DataView dvReceiver = dtReceiver.DefaultView;
                dvReceiver.AllowDelete = true;
                dvReceiver.Sort = "PERIODID ASC,EMPNAME ASC,EMPID ASC";
                dvReceiver.RowStateFilter = DataViewRowState.CurrentRows;
                // dvTemp is later set to dtTempReceiver.DefaultView and filtered to one period.
                // Deleting through it removes rows from dtTempReceiver itself, not from the copy
                // behind dvReceiver.
                DataView dvTemp = new DataView();
                string[] pkNames = new string[3] { "PERIODID", "EMPNAME", "EMPID" };

                int dtRow = dtTempFilter.Rows.Count;
                int dtCol = dtTempFilter.Columns.Count;
                // The merge copies each evaluator row in order. When MAINID changes it adds the
                // previous employee's subtotal. When the period also changes, it adds subtotals
                // for that period's employees who had no evaluator rows. For example, evaluator
                // rows P1/Ann, P1/Ann, P1/Bob, with employees P1 Ann, Bob, Cy and P2 Dan, give:
                // Ann, Ann, Ann subtotal, Bob, Bob subtotal, Cy subtotal, Dan subtotal.
                if (dtRow > 0)
                {
                    for (int i = 0; i < dtRow; i++)//第1级For i
                    {
                        // The first row opens the first period. Its employees are removed from
                        // dvReceiver so the final pass does not emit them a second time.
                        if (i == 0)
                        {
                            DataRow newRow = dt.NewRow();
                            for (int j = 0; j < dtCol; j++)//第1级 For j
                            {
                                newRow[j] = dtTempFilter.Rows[0][j];
                            }
                            dt.Rows.Add(newRow);
                            this._currentRow++;

                            string strPeriodID = dtTempFilter.Rows[0]["PERIODID"].ToString();

                            dvTemp = dtTempReceiver.DefaultView;
                            dvTemp.RowFilter = "PERIODID = '" + strPeriodID + "'";
                            dvTemp.AllowDelete = true;
                            dvTemp.Sort = "PERIODID ASC,EMPNAME ASC,EMPID ASC";
                            dvTemp.RowStateFilter = DataViewRowState.CurrentRows;

                            for (int j = 0; j < dvTemp.Count; j++)//第1级 For j1
                            {
                                pkNames[0] = dvTemp[j].Row["PERIODID"].ToString();
                                pkNames[1] = dvTemp[j].Row["EMPNAME"].ToString();
                                pkNames[2] = dvTemp[j].Row["EMPID"].ToString();

                                // Find always succeeds here, because dtReceiver is a copy of the
                                // same table that dvTemp views.
                                dvReceiver.Delete(dvReceiver.Find(pkNames));
                            }//第1级 For j1
                        }
                        else
                        {
                            // Same main record as the previous row: the evaluator row is copied
                            // without a subtotal.
                            if (dtTempFilter.Rows[i]["MAINID"].ToString() == dtTempFilter.Rows[i - 1]["MAINID"].ToString())
                            {
                                DataRow newRow = dt.NewRow();
                                for (int j = 0; j < dtCol; j++)//第21级 For j
                                {
                                    newRow[j] = dtTempFilter.Rows[i][j];
                                }
                                dt.Rows.Add(newRow);
                                this._currentRow++;
                            }
                            else
                            {
                                DataRow newRow = dt.NewRow();
                                for (int j = 0; j < dtCol; j++)//第21级 For j
                                {
                                    newRow[j] = DBNull.Value;
                                }

                                pkNames[0] = dtTempFilter.Rows[i - 1]["PERIODID"].ToString();
                                pkNames[1] = dtTempFilter.Rows[i - 1]["EMPNAME"].ToString();
                                pkNames[2] = dtTempFilter.Rows[i - 1]["EMPID"].ToString();

                                // The previous employee must still be in the current period's
                                // view. A -1 from Find would make the indexer throw, and the catch
                                // below turns that into the error page.
                                int index = dvTemp.Find(pkNames);

                                #region 组织小计数据
                                // A subtotal row is all nulls except the keys, names, the subtotal
                                // label in the evaluator-name column, and the employee's stored
                                // total score. It shows that stored total, not a sum of the rows
                                // above it.
                                newRow["EMPID"] = dvTemp[index].Row["EMPID"];
                                newRow["PERIODID"] = dvTemp[index].Row["PERIODID"];
                                newRow["GROUPID"] = dvTemp[index].Row["GROUPID"];
                                newRow["MAINID"] = dvTemp[index].Row["MAINID"];
                                newRow[HRResource.GetResource("职员姓名", "009036042031") + ""] = dvTemp[index].Row["EMPNAME"];
                                newRow[HRResource.GetResource("考核周期名称", "009036042032") + ""] = dvTemp[index].Row["PERIODNAME"];
                                newRow[HRResource.GetResource("考核方案名称", "009036042034") + ""] = dvTemp[index].Row["SOLUTIONNAME"];
                                newRow[HRResource.GetResource("评价人姓名", "009036042026") + ""] = HRResource.GetResource("小计", "009036041672");
                                newRow[HRResource.GetResource("评价总分", "009036042027") + ""] = dvTemp[index].Row["CheckTotalScore"].ToString();
                                #endregion

                                dt.Rows.Add(newRow);
                                this._currentRow++;

                                // _currentRow already counts this subtotal row, so its colour
                                // clause is keyed to _currentRow + 1. For example, a subtotal that
                                // is the 3rd row added gives "lRow = 4".
                                SetColor(223, 234, 225);

                                // Removing the subtotalled employee leaves in dvTemp only the
                                // employees of this period who have not yet been shown.
                                dvTemp.Delete(index);

                                // stringNext holds the previous row's period and stringPrevious
                                // the current row's. They differ exactly when a period ends.
                                string stringNext = dtTempFilter.Rows[i - 1]["PERIODID"].ToString();
                                string stringPrevious = dtTempFilter.Rows[i]["PERIODID"].ToString();
                                if (stringPrevious != stringNext)
                                {
                                    // The employees left in the finished period had no evaluator
                                    // rows, so each gets a subtotal-only row.
                                    foreach (DataRowView dv in dvTemp)
                                    {
                                        newRow = dt.NewRow();
                                        for (int j = 0; j < dtCol; j++)//第21级 For j
                                        {
                                            newRow[j] = DBNull.Value;
                                        }

                                        #region 组织小计数据
                                        newRow["EMPID"] = dv.Row["EMPID"];
                                        newRow["PERIODID"] = dv.Row["PERIODID"];
                                        newRow["GROUPID"] = dv.Row["GROUPID"];
                                        newRow["MAINID"] = dv.Row["MAINID"];
                                        newRow[HRResource.GetResource("职员姓名", "009036042031") + ""] = dv.Row["EMPNAME"];
                                        newRow[HRResource.GetResource("考核周期名称", "009036042032") + ""] = dv.Row["PERIODNAME"];
                                        newRow[HRResource.GetResource("考核方案名称", "009036042034") + ""] = dv.Row["SOLUTIONNAME"];
                                        newRow[HRResource.GetResource("评价人姓名", "009036042026") + ""] = HRResource.GetResource("小计", "009036041672");
                                        newRow[HRResource.GetResource("评价总分", "009036042027") + ""] = dv.Row["CheckTotalScore"];
                                        #endregion

                                        dt.Rows.Add(newRow);
                                        this._currentRow++;

                                        SetColor(223, 234, 225);
                                    }

                                    // Resetting RowFilter on the same default view switches dvTemp
                                    // to the new period. The deletions above remain in
                                    // dtTempReceiver.
                                    dvTemp = dtTempReceiver.DefaultView;
                                    dvTemp.RowFilter = "PERIODID = '" + stringPrevious + "'";
                                    dvTemp.AllowDelete = true;
                                    dvTemp.Sort = "PERIODID ASC,EMPNAME ASC,EMPID ASC";
                                    dvTemp.RowStateFilter = DataViewRowState.CurrentRows;

                                    // Removes the new period's employees from dvReceiver so they
                                    // are not emitted again at the end.
                                    for (int j = 0; j < dvTemp.Count; j++)//第1级 For j1
                                    {
                                        pkNames[0] = dvTemp[j].Row["PERIODID"].ToString();
                                        pkNames[1] = dvTemp[j].Row["EMPNAME"].ToString();
                                        pkNames[2] = dvTemp[j].Row["EMPID"].ToString();

                                        dvReceiver.Delete(dvReceiver.Find(pkNames));
                                    }//第1级 For j1
                                }

                                // The current evaluator row is added only after the previous
                                // employee's subtotal and any leftover rows, which keeps each
                                // employee's block in order.
                                newRow = dt.NewRow();
                                for (int j = 0; j < dtCol; j++)//第21级 For j
                                {
                                    newRow[j] = dtTempFilter.Rows[i][j];
                                }
                                dt.Rows.Add(newRow);
                                this._currentRow++;
                            }
                        }
                        // Runs after the last row's own handling, including when there is only one
                        // row. It closes the last employee, then the last period's leftovers, then
                        // every remaining employee in dvReceiver.
                        if (i == dtRow - 1)
                        {
                            DataRow newRow = dt.NewRow();
                            for (int j = 0; j < dtCol; j++)//第21级 For j
                            {
                                newRow[j] = DBNull.Value;
                            }

                            pkNames[0] = dtTempFilter.Rows[i]["PERIODID"].ToString();
                            pkNames[1] = dtTempFilter.Rows[i]["EMPNAME"].ToString();
                            pkNames[2] = dtTempFilter.Rows[i]["EMPID"].ToString();

                            int index = dvTemp.Find(pkNames);

                            #region 组织小计数据
                            newRow["EMPID"] = dvTemp[index].Row["EMPID"];
                            newRow["PERIODID"] = dvTemp[index].Row["PERIODID"];
                            newRow["GROUPID"] = dvTemp[index].Row["GROUPID"];
                            newRow["MAINID"] = dvTemp[index].Row["MAINID"];
                            newRow[HRResource.GetResource("职员姓名", "009036042031") + ""] = dvTemp[index].Row["EMPNAME"];
                            newRow[HRResource.GetResource("考核周期名称", "009036042032") + ""] = dvTemp[index].Row["PERIODNAME"];
                            newRow[HRResource.GetResource("考核方案名称", "009036042034") + ""] = dvTemp[index].Row["SOLUTIONNAME"];
                            newRow[HRResource.GetResource("评价人姓名", "009036042026") + ""] = HRResource.GetResource("小计", "009036041672");
                            newRow[HRResource.GetResource("评价总分", "009036042027") + ""] = dvTemp[index].Row["CheckTotalScore"].ToString();
                            #endregion

                            dt.Rows.Add(newRow);
                            this._currentRow++;

                            SetColor(223, 234, 225);

                            dvTemp.Delete(index);

                            foreach (DataRowView dv in dvTemp)
                            {
                                newRow = dt.NewRow();
                                for (int j = 0; j < dtCol; j++)//第21级 For j
                                {
                                    newRow[j] = DBNull.Value;
                                }

                                #region 组织小计数据
                                newRow["EMPID"] = dv.Row["EMPID"];
                                newRow["PERIODID"] = dv.Row["PERIODID"];
                                newRow["GROUPID"] = dv.Row["GROUPID"];
                                newRow["MAINID"] = dv.Row["MAINID"];
                                newRow[HRResource.GetResource("职员姓名", "009036042031") + ""] = dv.Row["EMPNAME"];
                                newRow[HRResource.GetResource("考核周期名称", "009036042032") + ""] = dv.Row["PERIODNAME"];
                                newRow[HRResource.GetResource("考核方案名称", "009036042034") + ""] = dv.Row["SOLUTIONNAME"];
                                newRow[HRResource.GetResource("评价人姓名", "009036042026") + ""] = HRResource.GetResource("小计", "009036041672");
                                newRow[HRResource.GetResource("评价总分", "009036042027") + ""] = dv.Row["CheckTotalScore"];
                                #endregion

                                dt.Rows.Add(newRow);
                                this._currentRow++;

                                SetColor(223, 234, 225);
                            }

                            // dvReceiver now holds only employees of periods that had no evaluator
                            // rows at all, and each gets a subtotal-only row.
                            foreach (DataRowView dv in dvReceiver)
                            {
                                newRow = dt.NewRow();
                                for (int j = 0; j < dtCol; j++)//第21级 For j
                                {
                                    newRow[j] = DBNull.Value;
                                }

                                #region 组织小计数据
                                newRow["EMPID"] = dv.Row["EMPID"];
                                newRow["PERIODID"] = dv.Row["PERIODID"];
                                newRow["GROUPID"] = dv.Row["GROUPID"];
                                newRow["MAINID"] = dv.Row["MAINID"];
                                newRow[HRResource.GetResource("职员姓名", "009036042031") + ""] = dv.Row["EMPNAME"];
                                newRow[HRResource.GetResource("考核周期名称", "009036042032") + ""] = dv.Row["PERIODNAME"];
                                newRow[HRResource.GetResource("考核方案名称", "009036042034") + ""] = dv.Row["SOLUTIONNAME"];
                                newRow[HRResource.GetResource("评价人姓名", "009036042026") + ""] = HRResource.GetResource("小计", "009036041672");
                                newRow[HRResource.GetResource("评价总分", "009036042027") + ""] = dv.Row["CheckTotalScore"];
                                #endregion

                                dt.Rows.Add(newRow);
                                this._currentRow++;

                                SetColor(223, 234, 225);
                            }
                        }
                    }//第1级For i
                }
                else
                {
                    // With no evaluator rows, the table contains only subtotal rows, one per
                    // employee returned by the second query.
                    foreach (DataRowView dv in dvReceiver)
                    {
                        DataRow newRow = dt.NewRow();
                        for (int j = 0; j < dtCol; j++)//第21级 For j
                        {
                            newRow[j] = DBNull.Value;
                        }

                        #region 组织小计数据
                        newRow["EMPID"] = dv.Row["EMPID"];
                        newRow["PERIODID"] = dv.Row["PERIODID"];
                        newRow["GROUPID"] = dv.Row["GROUPID"];
                        newRow["MAINID"] = dv.Row["MAINID"];
                        newRow[HRResource.GetResource("职员姓名", "009036042031") + ""] = dv.Row["EMPNAME"];
                        newRow[HRResource.GetResource("考核周期名称", "009036042032") + ""] = dv.Row["PERIODNAME"];
                        newRow[HRResource.GetResource("考核方案名称", "009036042034") + ""] = dv.Row["SOLUTIONNAME"];
                        newRow[HRResource.GetResource("评价人姓名", "009036042026") + ""] = HRResource.GetResource("小计", "009036041672");
                        newRow[HRResource.GetResource("评价总分", "009036042027") + ""] = dv.Row["CheckTotalScore"];
                        #endregion

                        dt.Rows.Add(newRow);
                        this._currentRow++;

                        SetColor(223, 234, 225);
                    }
                }

                return dt;
                #endregion
            }
            catch (System.Exception e)
            {

                // Any failure while querying or merging sends the user to the error page. The
                // returned null makes HRPrintDataBind take its empty-result path.
                Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, e);
                return null;
            }
        }

        /// <summary>
        /// Confirm条件设置小计使用的方法
        /// </summary>
        private void SetColor(int red, int green, int blue)
        {
            // Appends three newline-separated lines, an elseif test on lRow, a GetRowData(lRow -1)
            // call and an RGB background. For example, with _currentRow 5 and (223,234,225) it
            // writes "elseif (lRow = 6) then", "strMsg = GetRowData(lRow -1)" and "clrBack =
            // RGB(223,234,225)".
            _color.Append("elseif (lRow = " + (this._currentRow + 1).ToString() + ") then");
            _color.Append("\n");
            _color.Append("strMsg = GetRowData(lRow -1)");
            _color.Append("\n");
            _color.Append("clrBack = RGB(" + red + "," + green + "," + blue + ")");
            _color.Append("\n");
        }

        private string GetRangeCode()
        {
            // Fetches the user's permission codes for a fixed permission id. It is called once per
            // query, so the codes are fetched twice per build.
            string permissionGuidString = "697cf6d7-e83a-4010-91f0-87c17001fd69";
            string[] permissionCode = WebUtils.GetPermissionCode(new Guid(permissionGuidString));

            string codes = "";

            // Each code becomes a unit-code prefix test, joined with OR. For example, codes "01"
            // and "03" give " AND ( ( V.UNITCODE Like '01%')  OR  ( V.UNITCODE Like '03%') )".
            for (int i = 0; i < permissionCode.Length; i++)
            {
                if (i == 0)
                {
                    codes = " AND (";
                }
                else
                {
                    codes += " OR ";
                }
                codes = codes + " ( V.UNITCODE Like '" + permissionCode[i] + "%') ";
            }

            if (codes != "")
            {
                codes += ")";
            }
            else
            {
                // With no permission codes the condition is always false, so both queries return
                // nothing and the empty-report notice is shown.
                codes = " AND (1=2)";
            }

            return codes;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Event handlers are wired before base.OnInit runs, so Load reaches Page_Load and the
        /// cancel link reaches its handler.
        /// </summary>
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
            this.lkbCancelRight.Click += new System.EventHandler(this.lkbCancelRight_Click);
        }
        private void lkbCancelRight_Click(object sender, EventArgs e)
        {
            // hdID carries comma-separated "key~value" items. Each key must parse as a Guid for
            // GetSurveyEmployee.
            string ids = hdID.Value;
            string[] idArray = ids.Split(',');
            Hashtable ht = HTCancelList(idArray);
            IDictionaryEnumerator ide = ht.GetEnumerator();
            while (ide.MoveNext())
            {
                string key = ide.Key.ToString();
                string value = ide.Value.ToString();
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee SE = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee.GetSurveyEmployee(new Guid(key));
                string[] values = value.Split('~');
                // Passes every value collected for one survey employee in a single call.
                SE.CancelRight(4, values);//撤销跟踪权限
            }
            // Binding again shows the updated state. Page_Load does not bind on postback, so this
            // is the only place the report is rebuilt after a cancel.
            this.HRPrintDataBind();
        }
        /// <summary>
        /// Groups values by key and joins them with "~". For example, ["a~1","a~2","b~"] gives
        /// a→"1~2", and b is left out because its value is empty. Every item must contain "~",
        /// since index 1 is read directly.
        /// </summary>
        private Hashtable HTCancelList(string[] ids)
        {
            Hashtable htCancelList = new Hashtable();
            for (int i = 0; i < ids.Length; i++)
            {
                string[] value = ids[i].Split('~');
                if (!htCancelList.ContainsKey(value[0]))
                {
                    // An empty value is never stored, so a key whose first item is empty is still
                    // added by a later non-empty item.
                    if (value[1].Length != 0)
                    {
                        htCancelList.Add(value[0], value[1]);
                    }
                }
                else
                {
                    if (value[1].Length != 0)
                    {
                        string strValue = htCancelList[value[0]].ToString();
                        htCancelList[value[0]] = strValue + "~" + value[1];
                    }
                }
            }
            return htCancelList;
        }

        #endregion
    }
}
