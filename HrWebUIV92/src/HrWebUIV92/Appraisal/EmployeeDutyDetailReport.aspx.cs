/*
 * Builds a report of duty weights and completion rates for each employee and period, and hands it
 * to an HRPrint ledger. GetDataSource assembles a SQL query on V_Report_EmployeeDutyDetail from
 * the saved query scheme named by the Type request value. It adds the user's permitted
 * organisation-code prefixes and optional organisation, gather-period and period filters, and
 * orders by EM_ID then PeriodID. Page_Load walks the ordered rows, copies each one and adds a
 * subtotal row after every employee-period group, holding the sum of weight times completion.
 * Query errors and empty results are written out as a closing message script, and the response is
 * ended.
 */
#region Using Directives

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.LABORSYSTEM;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.HR.Base;
#endregion

namespace HrWebUIV92.Appraisal
{
    public class EmployeeDutyDetailReport : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected HRPrint myLedger;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmployeeDutyDetailReport));
            this.MyBanner1.text = HRResource.GetResource("员工工作职责完成度报表","009036042054");//"员工工作职责完成度报表"
            if (!IsPostBack)
            {
                HRPrint myLedger = this.myLedger;
                string expMsg;
                System.Data.DataTable resultDataTable = GetDataSource(out expMsg);
                string Script = @"<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                string ret0;
                // A non-empty expMsg means the query threw. Response.End stops the request here,
                // so the null table returned in that case is never read.
                if (expMsg != "")
                {
                    ret0 =Script + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009036041147"), expMsg);//"系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。"
                    Response.Write(ret0);
                    Response.End();
                }

                // An empty result also writes its message and ends the request.
                if (resultDataTable.Rows.Count < 1)
                {
                    ret0 = Script + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009036042059"), "");//"没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！"
                    Response.Write(ret0);
                    Response.End();
                }

                // Clone copies only the schema, so the output table has the same columns and
                // starts empty.
                System.Data.DataTable objRetDataTable = resultDataTable.Clone();

                // empID and periodID hold the key of the current group; totalWeight accumulates
                // that group's sum of weight times completion as fractions.
                string empID = "";string periodID = "";
                float preWeight = 0;float workWeight = 0;float totalWeight = 0;
                for (int i = 0; i < resultDataTable.Rows.Count; i++)
                {
                    DataRow row = resultDataTable.Rows[i];
                    // An empty periodID marks the first row, which opens the first group.
                    if (periodID == "")
                    {
                        empID = row["EM_ID"].ToString();
                        periodID = row["PeriodID"].ToString();
                        float rowPre = 0;
                        float rowWork = 0;
                        try
                        {
                            string pre = row[HRResource.GetResource("工作职责的权重","009036042056")].ToString();//"工作职责的权重", "009036042056"
                            // Text such as "40%" is cut at '%' and parsed to 40. A missing column
                            // or text that does not parse leaves 0 through the empty catch.
                            rowPre = float.Parse(pre.Split('%')[0]);
                        }
                        catch { }
                        try
                        {
                            string work = row[HRResource.GetResource("工作职责完成度", "009036042055")].ToString();//"工作职责完成度"
                            rowWork = float.Parse(work.Split('%')[0]);
                        }
                        catch { }

                        preWeight = rowPre / 100;
                        workWeight = rowWork / 100;
                        // Example: weight 40% and completion 80% give 0.4 × 0.8 = 0.32.
                        totalWeight = preWeight * workWeight;

                        DataRow newRow = objRetDataTable.NewRow();
                        foreach (DataColumn c in resultDataTable.Columns)
                        {
                            newRow[c.ColumnName] = row[c.ColumnName];
                        }
                        objRetDataTable.Rows.Add(newRow);
                    }
                    else
                    {
                        // Rows with the same employee and period add their product to the running
                        // total. This needs the rows of a group to be adjacent, which the EM_ID,
                        // PeriodID ordering of the query gives.
                        if (periodID == row["PeriodID"].ToString() && empID == row["EM_ID"].ToString())
                        {
                            float rowPre = 0;
                            float rowWork = 0;
                            try
                            {
                                string pre = row[HRResource.GetResource("工作职责的权重", "009036042056")].ToString();//"工作职责的权重"
                                rowPre = float.Parse(pre.Split('%')[0]);
                            }
                            catch { }
                            try
                            {
                                string work = row[HRResource.GetResource("工作职责完成度", "009036042055")].ToString();//"工作职责完成度"
                                rowWork = float.Parse(work.Split('%')[0]);
                            }
                            catch { }

                            preWeight = rowPre / 100;
                            workWeight = rowWork / 100;
                            totalWeight = totalWeight + preWeight * workWeight;

                            DataRow newRow = objRetDataTable.NewRow();
                            foreach (DataColumn c in resultDataTable.Columns)
                            {
                                newRow[c.ColumnName] = row[c.ColumnName];
                            }
                            objRetDataTable.Rows.Add(newRow);
                        }
                        else
                        {
                            // A change of employee or period first closes the previous group with
                            // a subtotal row, then starts the new group with the current row.
                            DataRow newRow5 = objRetDataTable.NewRow();
                            try
                            {
                                // The label goes in the third column; errors while filling the row
                                // are swallowed, and the row is still added.
                                newRow5[2] = HRResource.GetResource("合计：", "009036042057");//"合计："
                                // The fractional total becomes a percentage rounded to two
                                // decimals. For example, products 0.32 and 0.3 give 0.62, shown as
                                // "62%".
                                totalWeight = (float)Math.Round(totalWeight * 100, 2);
                                newRow5[HRResource.GetResource("工作职责完成度", "009036042055")] = totalWeight.ToString() + "%";//"工作职责完成度"
                            }
                            catch { }
                            objRetDataTable.Rows.Add(newRow5);
                            totalWeight = 0;
                            periodID = row["PeriodID"].ToString();
                            empID = row["EM_ID"].ToString();
                            float rowPre = 0;
                            float rowWork = 0;
                            try
                            {
                                string pre = row[HRResource.GetResource("工作职责的权重", "009036042056")].ToString();//"工作职责的权重"
                                rowPre = float.Parse(pre.Split('%')[0]);
                            }
                            catch { }
                            try
                            {
                                string work = row[HRResource.GetResource("工作职责完成度", "009036042055")].ToString();//"工作职责完成度"
                                rowWork = float.Parse(work.Split('%')[0]);
                            }
                            catch { }

                            preWeight = rowPre / 100;
                            workWeight = rowWork / 100;
                            totalWeight = totalWeight + preWeight * workWeight;

                            DataRow newRow = objRetDataTable.NewRow();
                            foreach (DataColumn c in resultDataTable.Columns)
                            {
                                newRow[c.ColumnName] = row[c.ColumnName];
                            }
                            objRetDataTable.Rows.Add(newRow);
                        }
                    }
                    // After the last row the open group is closed with its own subtotal row, so
                    // every group, a single one included, ends with a total.
                    if (i == resultDataTable.Rows.Count - 1)
                    {
                        DataRow newRow1 = objRetDataTable.NewRow();
                        try
                        {
                            newRow1[2] = HRResource.GetResource("合计：", "009036042057");//"合计："
                            totalWeight = (float)Math.Round(totalWeight * 100, 2);
                            newRow1[HRResource.GetResource("工作职责完成度", "009036042055")] = totalWeight.ToString() + "%";//"工作职责完成度"
                        }
                        catch { }
                        objRetDataTable.Rows.Add(newRow1);
                        totalWeight = 0;
                    }
                }
                myLedger.DataSource = objRetDataTable;
                {
                    // Header and field lists are the column names joined with '|', and FieldText
                    // drops the trailing '|'. For example, columns EM_ID, PeriodID and Name give
                    // "EM_ID|PeriodID|Name|" and "EM_ID|PeriodID|Name".
                    string colString = "";
                    for (int i = 0; i < objRetDataTable.Columns.Count; i++)
                    {
                        colString += objRetDataTable.Columns[i].ColumnName;
                        colString += "|";
                    }
                    myLedger.HideColsCount = 2;
                    myLedger.ShowOrder = true;
                    myLedger.Tag = HRResource.GetResource("员工工作职责完成度报表", "009036042054");//"员工工作职责完成度报表"
                    myLedger.HeaderText = colString;
                    myLedger.FieldText = colString.Substring(0, colString.Length - 1);
                }
            }
        }
        #region GetDataSource
        /// <summary>
        /// Returns the query result, or null with expMsg set to the exception message when the
        /// query throws; expMsg is empty on success.
        /// </summary>
        private System.Data.DataTable GetDataSource(out string expMsg)
        {
            string StrCode = "";
            // Each permitted range becomes a UCode prefix test, and the tests are OR-ed inside one
            // AND group. For example, ranges 01 and 02 give AND (( UCode Like '01%') OR ( UCode
            // Like '02%')). With no ranges the clause is AND (1=2), so no rows come back.
            string[] strCollect = WebUtils.GetUserPermissionRanges(new Guid("3d183818-b506-4b70-b468-344b07e0a730"));

            for (int i = 0; i < strCollect.Length; i++)
            {
                if (i == 0)
                    StrCode = " AND (";
                else
                {
                    StrCode = StrCode + " OR ";
                }
                StrCode = StrCode + " ( UCode Like '" + strCollect[i] + "%') ";
            }
            if (StrCode != "")
            {
                StrCode = StrCode + ")";
            }
            else
            {
                StrCode = " AND (1=2)";
            }


            SchemaSession SchemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            // When the scheme selects columns, EM_ID and PeriodID are put first because the
            // grouping in Page_Load reads them. An empty where becomes the always-true 1 <> 2, and
            // the ordering always starts with EM_ID, PeriodID so that each group's rows are
            // contiguous.
            string sqlSelect = SchemaSession.SqlSelect == "" ? "*" : " EM_ID , PeriodID," + SchemaSession.SqlSelect;
            string sqlWhere = SchemaSession.SqlWhere == "" ? "1 <> 2" : SchemaSession.SqlWhere;
            string sqlOrder = SchemaSession.SqlOrder == "" ? " EM_ID,PeriodID " : " EM_ID,PeriodID, " + SchemaSession.SqlOrder;
            string sqlAudvance = SchemaSession.SqlWhereAdvance;
            

            // The advanced condition is a '~'-separated list. Part 2 holds a comma pair whose
            // second item is a ';'-separated list of organisation GUIDs. Part 4 holds ids, and
            // part 5 says whether they are gather-period ids ("gatherperiod") or period ids.
            string[] sqlAudvances = sqlAudvance.Split('~');
            string orgIds = "";
            if (sqlAudvances[2].Length > 1)
            {
                string[] aa = sqlAudvances[2].Split(',');
                orgIds = aa[1];
            }
            string events = "";
            string min = "";
            string endOrgStr = "";
            string gatherIdsByGatPeriod = "";
            string periodidsEventsByGatPeriod = "";

            if (sqlAudvances.Length > 3)
            {
                if (sqlAudvances[5] == "gatherperiod")
                    events = sqlAudvances[4];
                else
                    min = sqlAudvances[4];
                //权限过滤
                if (orgIds != "")
                {
                    string[] orgs = orgIds.Split(';');
                    for (int i = 0; i < orgs.Length; i++)
                    {
                        // Each selected organisation's Code becomes another UCode prefix test;
                        // this group is AND-ed with the permission clause, so only rows matching
                        // both remain.
                        OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(orgs[i]));
                        if (endOrgStr == "")
                            endOrgStr = " AND (";
                        else
                        {
                            endOrgStr = endOrgStr + " OR ";
                        }
                        endOrgStr = endOrgStr + " ( UCode Like '" + orgUnit.Code + "%') ";
                    }
                    if (endOrgStr != "")
                    {
                        endOrgStr = endOrgStr + ") ";
                    }
                    else
                    {
                        endOrgStr = " AND (1=2) ";
                    }
                }
                string gatherIdRule = GetFilterIdSQL(events);//汇总周期规则Ids
                string periodIdsRule = GetFilterIdSQL(min);//统计结果Ids
                // Length > 3 skips an empty list, which GetFilterIdSQL returns as '' (two quote
                // characters). Gather-period ids are mapped to periods through
                // AP_Periods.FGatherPeriodID, while period ids filter PeriodID directly.
                if (gatherIdRule.Length > 3)
                {
                    gatherIdsByGatPeriod = " AND PeriodID in (Select ID from AP_Periods where FGatherPeriodID in (" + gatherIdRule + ")) ";
                }
                if (periodIdsRule.Length > 3)
                {
                    periodidsEventsByGatPeriod = " and PeriodID in (" + periodIdsRule + ") ";
                }
            }

            string strSQL = "";
            if (sqlOrder != "")
            {
                strSQL = "SELECT " + sqlSelect + " FROM V_Report_EmployeeDutyDetail WHERE "
                    + sqlWhere + gatherIdsByGatPeriod + periodidsEventsByGatPeriod
                    + StrCode + endOrgStr
                    + " ORDER BY " + sqlOrder;
            }
            else
            {
                strSQL = "SELECT " + sqlSelect + " FROM V_Report_EmployeeDutyDetail WHERE "
                    + sqlWhere + gatherIdsByGatPeriod + periodidsEventsByGatPeriod
                    + StrCode + endOrgStr;
            }
            expMsg = "";
            try
            {
                System.Data.DataTable dbTable = Objective.GetObjectiveDataTable(strSQL);
                return dbTable;
            }
            catch(Exception ex)
            {
                expMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Turns a ';'-separated id list into a quoted, comma-separated SQL list, doubling any
        /// embedded quotes. For example "a;b" gives 'a','b', and an empty string gives ''.
        /// </summary>
        private string GetFilterIdSQL(string ids)
        {
            string strSQL = "";
            string[] GatherIdsArray = ids.Trim().Split(';');

            for (int i = 0; i < GatherIdsArray.Length; i++)
            {
                strSQL = strSQL + "," + "\'" + GatherIdsArray[i].Replace("'", "''") + "\'";
            }
            if (strSQL.StartsWith(","))
            {
                strSQL = strSQL.Remove(0, 1);//去掉第一个","
            }
            return strSQL;
        }
        #endregion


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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
