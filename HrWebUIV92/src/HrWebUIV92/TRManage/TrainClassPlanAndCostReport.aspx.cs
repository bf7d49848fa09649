/*
 * Builds a per-head training hours and cost report: it reads the saved report schema named by the
 * request's Type, turns its filters into SQL over the HR_P_TR_TrainClassPlanAndCostReport view,
 * and writes client script that fills a grid row by row. GetDataSource fetches one row per
 * employee and unit. On the way it calls GetsqlWhere, which also sets avgMethod, displayMethod and
 * inUnitCodes, so those fields are valid only after it has run. GetUnitDataSource fetches per-unit
 * figures, and GetUnitSumAndAvg reduces them to own-unit and whole-subtree totals and averages.
 * One of two builders then turns these into rowdata entries plus VBScript that shades the summary
 * rows, and leaves the results in protected fields for the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Collections;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// All report output is computed in Page_Load on the first, non-postback request and handed to
    /// the markup through the protected m_ fields, OrgDt, strdateperiod and havedisplayemp.
    /// </summary>
    public class TrainClassPlanAndCostReport : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Banner control whose text is set to the localized report title on every load, postbacks
        /// included.
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Receives a script that alerts the no-results message and closes the window when nothing
        /// matches.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Denominator mode read from the advanced where text by GetsqlWhere; GetUnitDataSource and
        /// GetUnitSumAndAvg branch on the values attendEmpNum, attendEmpDistinctNum and
        /// attendUnitEmpNum.
        /// </summary>
        protected string avgMethod = "";
        /// <summary>
        /// Display flags from the same text, tested as substrings: EmployeeDisplay adds employee
        /// rows, UnitDisplay adds total rows, DisplayIncludAllSubUnit widens the rows to sub-units;
        /// an empty value selects the layout without statistics.
        /// </summary>
        protected string displayMethod = "";
        /// <summary>
        /// Comma-separated list of quoted unit codes such as '01','02', built by GetsqlWhere for a
        /// Code in (...) filter; empty means no unit was chosen.
        /// </summary>
        protected string inUnitCodes = "";

        /// <summary>
        /// Permission code text kept in ViewState so it survives postbacks; it reads as an empty
        /// string when nothing has been stored.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set { this.ViewState["RangesCode"] = value; }
        }
        /// <summary>
        /// Only the first request builds the report; postbacks just set the banner text again.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainClassPlanAndCostReport));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均培训学时和费用报表", "009039045611");

            if (!this.IsPostBack)
            {
                // Full unit list, used only to look up display names by Code in
                // GetUnitNameForDept.
                OrgDt = OrganizationalUnit.GetAllUnitInfo();
                // The ViewState text and the rangeCodes array both come from the same permission
                // id; rangeCodes is what the grouped builder combines with the chosen units.
                RangesCode = WebUtils.GetPermissionCode(new System.Guid[] { new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a") });
                rangeCodes = WebUtils.GetPermissionCode(new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a"));
                // Must run before displayMethod is tested: GetDataSource calls GetsqlWhere, which
                // fills displayMethod, avgMethod, inUnitCodes and strdateperiod.
                m_dtSource = GetDataSource();
                if (displayMethod.IndexOf("EmployeeDisplay") > -1)
                {
                    havedisplayemp = true;
                }
                SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                XmlDocument schemaContent = schemaSession.SchemaContent;
                SchemaContentParser schemaContentParser = new SchemaContentParser(schemaContent, false);
                int.TryParse(schemaContentParser.StatMode == null ? "" : schemaContentParser.StatMode.InnerText, out int statMode);
                
                
                if (m_dtSource.Rows.Count > 0)
                {
                    // Seven pipe-separated headings match the six selected columns plus a leading
                    // serial-number column, which is why m_cols is the column count plus one.
                    this.m_title = Kingdee.ERP.HRMS.Common.HRResource.GetResource("序号|组织单元编码|组织单元|职位|姓名|课时|费用|", "009039045609");
                    this.m_cols = m_dtSource.Columns.Count + 1;
                    this.m_alignSet = this.GetColAlignString(m_dtSource);
                    // With no display flag, only per-head rows for each chosen unit are shown; any
                    // flag switches to the grouped layout with totals and, optionally, employee
                    // rows.
                    if (displayMethod == "")
                    {
                        // GetJavascriptStringWithoutStat assigns m_rows again from the number of
                        // rows it actually writes, and that later value is the one the page keeps.
                        this.m_rows = m_dtSource.Rows.Count + 1;
                        this.m_javascript = this.GetJavascriptStringWithoutStat(m_dtSource); 
                    }
                    else
                    {
                        // The grouped builder sets m_rows and m_vbscript itself; on an empty
                        // filtered set it writes the no-results script into ltscript and returns
                        // an empty string.
                        this.m_javascript = this.GetJavascriptStringStatForDept(m_dtSource);
                    }
                }
                else
                {
                    // Nothing matched the filters, so the page shows a localized message and
                    // closes its own window instead of showing an empty grid.
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有符合要求的结果，请重新查询！", "009039045508") + "'); window.close();";
                }
            }
        }
        /// <summary>
        /// 获得表格所需的JavaScript脚本,部门统计
        /// </summary>
        /// <returns></returns>
        private string GetJavascriptStringStatForDept(DataTable dt)
        {
            // Walks the employee rows in Code order and inserts summary rows for the unit just
            // finished at each change of unit. jsBuilder collects the rowdata and rowid
            // assignments, and vbBuilder collects one elseif branch per summary row so the grid
            // can shade those rows. The rows counter is the next rowdata index and goes up after
            // every written row, employee or summary.
            System.Text.StringBuilder jsBuilder = new System.Text.StringBuilder();
            System.Text.StringBuilder vbBuilder = new System.Text.StringBuilder();
            //得到各单位的统计数据
            DataTable dtUnit = GetUnitDataSource();

            //按单位排序
            DataRow[] drArray = dt.Select("1=1", "Code ASC");
            // Exact-match filter on the chosen unit codes; with no chosen unit every row passes.
            string strSql = inUnitCodes == "" ? "1=1" : "Code in (" + inUnitCodes + ")";
            DataRow[] drArrayNOorgCode = dt.Select(strSql, "Code ASC");
            //将结构转换为sql语句where部分的过滤条件
            DataRow[] drArrayResult;
            // DisplayIncludAllSubUnit keeps every row the SQL returned, and those rows already
            // cover all units whose code starts with a permitted prefix and a chosen code;
            // otherwise only rows whose Code equals a chosen code remain.
            if (displayMethod.IndexOf("DisplayIncludAllSubUnit")>-1)
            {
                drArrayResult = drArray;
            }
            else
            {
                drArrayResult = drArrayNOorgCode;
            }
            
            // Next index into document.dict.rowdata; summary rows and employee rows share this one
            // sequence.
            int rows = 0;
            //存放在循环中已经统计过的组织单元的编码
            ArrayList listUseCode = new ArrayList();
            string orgCode = "";
            for (int i = 0; i < drArrayResult.Length; i++)
            {
                orgCode = drArrayResult[i]["Code"].ToString().Trim();
                if (i == 0)//如果为第一行,则直接加入
                {
                    if (displayMethod.IndexOf("EmployeeDisplay")>-1)
                    {
                        // Employee row: the serial number is the position in the sorted row array
                        // plus one, followed by GetRowData's pipe-joined cells, all inside a
                        // single-quoted JavaScript literal.
                        jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '");
                        jsBuilder.Append((i + 1).ToString() + "|");
                        jsBuilder.Append(GetRowData(drArrayResult[i]));
                        jsBuilder.Append("';");
                        jsBuilder.Append("\n");
                        // rowid maps each grid row to its own index.
                        jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                        jsBuilder.Append("\n");
                        rows = rows + 1;
                    }
                    continue;
                }

                //前一行的单元编码
                string strKMSUnitCode = drArrayResult[i - 1]["Code"].ToString().Trim();
                //当前行的单元编码
                string strActUnitCode = drArrayResult[i]["Code"].ToString().Trim();
                //单元未变时直接插入员工行
                if (strKMSUnitCode == strActUnitCode)
                {
                    if (displayMethod.IndexOf("EmployeeDisplay")>-1)
                    {
                        jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '");
                        jsBuilder.Append((i + 1).ToString() + "|");
                        jsBuilder.Append(GetRowData(drArrayResult[i]));
                        jsBuilder.Append("';");
                        jsBuilder.Append("\n");
                        jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                        jsBuilder.Append("\n");
                        rows = rows + 1;
                    }                    
                    continue;
                }
                //得到部门的统计和平均值
                ArrayList powerList = GetUnitSumAndAvg(dtUnit, strKMSUnitCode);
                decimal lSumEmpRealHours = 0;
                decimal lSumRealCost = 0;
                decimal lAvgEmpRealHours = 0;
                decimal lAvgEmpRealCosts = 0;
                
                // GetUnitSumAndAvg always returns eight values, so this branch always runs;
                // indexes 0 to 3 are the unit's own figures and 4 to 7 its subtree figures, and
                // only the first four are shown here.
                if (powerList.Count > 0)
                {
                    lSumEmpRealHours = Convert.ToDecimal(powerList[0].ToString().ToString());
                    lSumRealCost = Convert.ToDecimal(powerList[1].ToString());
                    lAvgEmpRealHours = Convert.ToDecimal(powerList[2].ToString());
                    lAvgEmpRealCosts = Convert.ToDecimal(powerList[3].ToString());
                    decimal lPreSumEmpRealHours = Convert.ToDecimal(powerList[4].ToString());
                    decimal lPreSumRealCost = Convert.ToDecimal(powerList[5].ToString());
                    decimal lPreAvgEmpRealHours = Convert.ToDecimal(powerList[6].ToString());
                    decimal lPreAvgEmpRealCosts = Convert.ToDecimal(powerList[7].ToString());
                }
                //统计保存
                listUseCode.Add(strKMSUnitCode);
                if (displayMethod.IndexOf("UnitDisplay") > -1)
                {
                    // Summary row layout: two empty cells for serial and code, the indented unit
                    // name plus a label in the third cell, two empty cells for position and name,
                    // then hours and cost, e.g. '||  * <name><label>|||12.00|300.00|'.
                    jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                    // The asterisk marks figures for the unit alone; rows written later without it
                    // carry figures for the unit and all its sub-units.
                    jsBuilder.Append(GetCodeSpaceString(strKMSUnitCode) + "* " + GetUnitNameForDept(OrgDt, strKMSUnitCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计", "009039045594") + "|||");
                    jsBuilder.Append(lSumEmpRealHours.ToString("0.00") + "|" + lSumRealCost.ToString("0.00") + "|");
                    jsBuilder.Append("';");
                    jsBuilder.Append("\n");
                    jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                    jsBuilder.Append("\n");
                    // The VBScript row number is the rowdata index plus two, so rowdata[0] is
                    // matched by lRow = 2; each branch fetches the row text and sets the light
                    // green shade used for own-unit rows.
                    vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() +") then");
                    vbBuilder.Append("\n");
                    vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                    vbBuilder.Append("\n");
                    vbBuilder.Append("clrBack = RGB(223,234,225)");
                    vbBuilder.Append("\n");
                    rows = rows + 1;
                }
                //运行统计行

                    jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                    jsBuilder.Append(GetCodeSpaceString(strKMSUnitCode) + "* " + GetUnitNameForDept(OrgDt, strKMSUnitCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                    jsBuilder.Append(lAvgEmpRealHours.ToString("0.00") + "|" + lAvgEmpRealCosts.ToString("0.00") + "|");
                    jsBuilder.Append("';");
                    jsBuilder.Append("\n");
                    jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                    jsBuilder.Append("\n");
                    vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() +") then");
                    vbBuilder.Append("\n");
                    vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                    vbBuilder.Append("\n");
                    vbBuilder.Append("clrBack = RGB(223,234,225)");
                    vbBuilder.Append("\n");
                    rows = rows + 1;

                // When the next unit is outside the branch just finished and sub-units are shown,
                // recorded units are closed from the most recent backwards. Each one that is not
                // an ancestor of the next unit gets its subtree rows: with 01, 01.02 and 01.02.03
                // recorded, moving to 01.04 closes 01.02.03 and 01.02 but keeps 01 open.
                if (IsSubUnit(strKMSUnitCode, strActUnitCode) == false && displayMethod.IndexOf("DisplayIncludAllSubUnit") > -1)
                {
                    if (listUseCode != null)
                    {
                        for (int j = listUseCode.Count - 1; j >= 0; j-- )
                        {
                            // Closed codes carry the !hasUsed suffix, so none is written twice.
                            if (listUseCode[j].ToString().IndexOf("hasUsed") == -1)
                            {
                                string code = listUseCode[j].ToString();
                                if (IsSubUnit(code, strActUnitCode) == false)
                                {
                                    ArrayList sumAndAvg = GetUnitSumAndAvg(dtUnit, code);
                                    decimal sumEmp = 0;
                                    decimal sumCost = 0;
                                    decimal avgEmp = 0;
                                    decimal avgCost = 0;
                                    if (sumAndAvg.Count > 0)
                                    {
                                        // Only indexes 4 to 7, the whole-subtree figures, are
                                        // shown for closed units.
                                        decimal lPreSumEmpRealHours = Convert.ToDecimal(sumAndAvg[0].ToString().ToString());
                                        decimal lPreSumRealCost = Convert.ToDecimal(sumAndAvg[1].ToString());
                                        decimal lPreAvgEmpRealHours = Convert.ToDecimal(sumAndAvg[2].ToString());
                                        decimal lPreAvgEmpRealCosts = Convert.ToDecimal(sumAndAvg[3].ToString());
                                        sumEmp = Convert.ToDecimal(sumAndAvg[4].ToString());
                                        sumCost = Convert.ToDecimal(sumAndAvg[5].ToString());
                                        avgEmp = Convert.ToDecimal(sumAndAvg[6].ToString());
                                        avgCost = Convert.ToDecimal(sumAndAvg[7].ToString());
                                    }
                                    if (displayMethod.IndexOf("UnitDisplay") > -1)
                                    {
                                        jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                                        jsBuilder.Append(GetCodeSpaceString(code) + GetUnitNameForDept(OrgDt, code) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计", "009039045594") + "|||");
                                        jsBuilder.Append(sumEmp.ToString("0.00") + "|" + sumCost.ToString("0.00") + "|");
                                        jsBuilder.Append("';");
                                        jsBuilder.Append("\n");
                                        jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                                        jsBuilder.Append("\n");
                                        vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                                        vbBuilder.Append("\n");
                                        vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                                        vbBuilder.Append("\n");
                                        // Subtree rows use a different shade from own-unit rows.
                                        vbBuilder.Append("clrBack = RGB(196,230,227)");
                                        vbBuilder.Append("\n");
                                        rows = rows + 1;
                                    }
                                    jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                                    jsBuilder.Append(GetCodeSpaceString(code) + GetUnitNameForDept(OrgDt, code) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                                    jsBuilder.Append(avgEmp.ToString("0.00") + "|" + avgCost.ToString("0.00") + "|");
                                    jsBuilder.Append("';");
                                    jsBuilder.Append("\n");
                                    jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                                    jsBuilder.Append("\n");
                                    vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                                    vbBuilder.Append("\n");
                                    vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                                    vbBuilder.Append("\n");
                                    vbBuilder.Append("clrBack = RGB(196,230,227)");
                                    vbBuilder.Append("\n");
                                    rows = rows + 1;

                                    // Marks the entry instead of removing it, so the backward
                                    // index j stays valid.
                                    listUseCode[j] = listUseCode[j].ToString() + "!hasUsed";
                                }
                            }
                        }
                    }
                }
                // The current row's employee line follows any summaries, so each unit's rows come
                // right after the previous unit's totals.
                if (displayMethod.IndexOf("EmployeeDisplay") > -1)
                {
                    jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '");
                    jsBuilder.Append((i + 1).ToString() + "|");
                    jsBuilder.Append(GetRowData(drArrayResult[i]));
                    jsBuilder.Append("';");
                    jsBuilder.Append("\n");
                    jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                    jsBuilder.Append("\n");
                    rows = rows + 1;
                }                
            }
            
            // Reached with an empty array only because the loop above does nothing then; m_rows
            // and m_vbscript stay unset in this case.
            if (drArrayResult.Length == 0)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有符合要求的结果，请重新查询！", "009039045508") + "'); window.close();";
                return "";
            }

            //将统计一下结果插入rowdata
            //得到上级之前的统计和平均值
            string newOrgCode = drArrayResult[drArrayResult.Length - 1]["Code"].ToString().Trim();
            ArrayList preList = GetUnitSumAndAvg(dtUnit, newOrgCode); 
            decimal lSumP = 0;
            decimal lSumRealCostP = 0;
            decimal lAvgEmpRealHoursP = 0;
            decimal lAvgEmpRealCostsP = 0;
            decimal lSumP1 = 0;
            decimal lSumRealCostP1 = 0;
            decimal lAvgEmpRealHoursP1 = 0;
            decimal lAvgEmpRealCostsP1 = 0;
            // Always true; the P values are the last unit's own figures and the P1 values its
            // subtree figures.
            if (preList.Count > 0)
            {
                lSumP = Convert.ToDecimal(preList[0].ToString().ToString());
                lSumRealCostP = Convert.ToDecimal(preList[1].ToString());
                lAvgEmpRealHoursP = Convert.ToDecimal(preList[2].ToString());
                lAvgEmpRealCostsP = Convert.ToDecimal(preList[3].ToString());
                lSumP1 = Convert.ToDecimal(preList[4].ToString());
                lSumRealCostP1 = Convert.ToDecimal(preList[5].ToString());
                lAvgEmpRealHoursP1 = Convert.ToDecimal(preList[6].ToString());
                lAvgEmpRealCostsP1 = Convert.ToDecimal(preList[7].ToString());
            }

            if (displayMethod.IndexOf("UnitDisplay") > -1)
            {
                jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                jsBuilder.Append(GetCodeSpaceString(newOrgCode) + "* " + GetUnitNameForDept(OrgDt, newOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计", "009039045594") + "|||");
                jsBuilder.Append(lSumP.ToString("0.00") + "|" + lSumRealCostP.ToString("0.00") + "|");
                jsBuilder.Append("';");
                jsBuilder.Append("\n");
                jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                jsBuilder.Append("\n");
                vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                vbBuilder.Append("\n");
                vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                vbBuilder.Append("\n");
                vbBuilder.Append("clrBack = RGB(223,234,225)");
                vbBuilder.Append("\n");
                rows = rows + 1;
            }

                jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                jsBuilder.Append(GetCodeSpaceString(newOrgCode) + "* " + GetUnitNameForDept(OrgDt, newOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                jsBuilder.Append(lAvgEmpRealHoursP.ToString("0.00") + "|" + lAvgEmpRealCostsP.ToString("0.00") + "|");
                jsBuilder.Append("';");
                jsBuilder.Append("\n");
                jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                jsBuilder.Append("\n");
                vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                vbBuilder.Append("\n");
                vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                vbBuilder.Append("\n");
                vbBuilder.Append("clrBack = RGB(223,234,225)");
                vbBuilder.Append("\n");
                rows = rows + 1;
 
 
            // Subtree total for the last unit, written with default decimal formatting rather than
            // 0.00; when the code is empty, the own-unit sum is shown instead, marked with a
            // double asterisk.
            if (displayMethod.IndexOf("UnitDisplay") > -1)
            {
                
                jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                if (newOrgCode != "" && newOrgCode != null)
                {
                    jsBuilder.Append(GetCodeSpaceString(newOrgCode) + GetUnitNameForDept(OrgDt, newOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计", "009039045594") + "|||");
                    jsBuilder.Append(lSumP1+"|"+lSumRealCostP1+"|");
                }
                else
                {
                    jsBuilder.Append(GetCodeSpaceString(newOrgCode) + GetUnitNameForDept(OrgDt, newOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计", "009039045594") + "|||");
                    jsBuilder.Append("** " + lSumP + "|" + lSumRealCostP + "|");
                }

                jsBuilder.Append("';");
                jsBuilder.Append("\n");
                jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                jsBuilder.Append("\n");
                vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                vbBuilder.Append("\n");
                vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                vbBuilder.Append("\n");
                vbBuilder.Append("clrBack = RGB(196,230,227)");
                vbBuilder.Append("\n");
                rows = rows + 1;
            }
            // Subtree per-head row for the last unit, or the own-unit average marked with a double
            // asterisk when the code is empty.
            jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
            if (newOrgCode != "" && newOrgCode != null)
            {
                jsBuilder.Append(GetCodeSpaceString(newOrgCode) + GetUnitNameForDept(OrgDt, newOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                jsBuilder.Append(lAvgEmpRealHoursP1.ToString("0.00") + "|" + lAvgEmpRealCostsP1.ToString("0.00") + "|");
            }
            else
            {
                jsBuilder.Append(GetCodeSpaceString(newOrgCode) + GetUnitNameForDept(OrgDt, newOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                jsBuilder.Append("** " + lAvgEmpRealHoursP.ToString("0.00") + "|" + lAvgEmpRealCostsP.ToString("0.00") + "|");
            }
            jsBuilder.Append("';");
            jsBuilder.Append("\n");
            jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
            jsBuilder.Append("\n");
            vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
            vbBuilder.Append("\n");
            vbBuilder.Append("strMsg = GetRowData(lRow -1)");
            vbBuilder.Append("\n");
            vbBuilder.Append("clrBack = RGB(196,230,227)");
            vbBuilder.Append("\n");
            rows = rows + 1;
            //与父单元一样，为不重复的单元添加统计信息
            if (listUseCode != null)
            {
                ArrayList codeArray = new ArrayList();
                // Builds every proper prefix of the last code, e.g. 01.02.03 gives 01 and 01.02;
                // the full code is left out because its rows were just written.
                string[] codes = newOrgCode.Split('.');
                string currerntCode = "";
                //获取rangeCodes交(单位编码)的结果
                for (int j = 0; j < codes.Length-1; j++)
                {
                    if (currerntCode != "")
                    {
                        currerntCode += ".";
                    }
                    currerntCode += codes[j];
                    string resultString="";
                    bool addFlag=false;
                    // The chosen codes are unquoted and passed with the permission codes to
                    // FunctionUtils.getRangesIntesection, and its comma-separated result is
                    // matched against each prefix.
                    resultString = FunctionUtils.getRangesIntesection(inUnitCodes.Replace("'", ""), rangeCodes);
                    string[] resultCodes = resultString.Split(',');
                    for (int i = 0; i < resultCodes.Length; i++)
                    {
                        // A prefix qualifies when any result code occurs inside it as a substring.
                        if (currerntCode.IndexOf(resultCodes[i])>-1)
                        {
                            addFlag = true;
                            break;
                        }
                    }
                    if (addFlag == true)
                    {
                        codeArray.Add(currerntCode);
                    }
                }

                // Walks from the deepest ancestor outwards, so 01.02 is written before 01.
                for (int j = codeArray.Count - 1; j >= 0; j--)
                {
                    string code = codeArray[j].ToString();
                    // codeArray is built fresh above, so every entry is still unmarked when it is
                    // reached.
                    if (code.IndexOf("hasUsed") == -1)
                    {
                        ArrayList sumAndAvg = GetUnitSumAndAvg(dtUnit, code);
                        decimal sumEmp = 0;
                        decimal sumCost = 0;
                        decimal avgEmp = 0;
                        decimal avgCost = 0;
                        // Tests preList rather than sumAndAvg; both always hold eight values, so
                        // the subtree figures at 4 to 7 are always read.
                        if (preList.Count > 0)
                        {
                            decimal sum = Convert.ToDecimal(sumAndAvg[0].ToString().ToString());
                            decimal sumCost1 = Convert.ToDecimal(sumAndAvg[1].ToString());
                            decimal avg = Convert.ToDecimal(sumAndAvg[2].ToString());
                            decimal avgCost1 = Convert.ToDecimal(sumAndAvg[3].ToString());
                            sumEmp = Convert.ToDecimal(sumAndAvg[4].ToString());
                            sumCost = Convert.ToDecimal(sumAndAvg[5].ToString());
                            avgEmp = Convert.ToDecimal(sumAndAvg[6].ToString());
                            avgCost = Convert.ToDecimal(sumAndAvg[7].ToString());
                        }
                        if (displayMethod.IndexOf("UnitDisplay") > -1)
                        {
                            jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                            jsBuilder.Append(GetCodeSpaceString(code) + GetUnitNameForDept(OrgDt, code) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计", "009039045594") + "|||");
                            // Totals here use default decimal formatting, unlike the 0.00 format
                            // of the per-head row below.
                            jsBuilder.Append(sumEmp + "|" + sumCost + "|");
                            jsBuilder.Append("';");
                            jsBuilder.Append("\n");
                            jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                            jsBuilder.Append("\n");
                            vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                            vbBuilder.Append("\n");
                            vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                            vbBuilder.Append("\n");
                            vbBuilder.Append("clrBack = RGB(196,230,227)");
                            vbBuilder.Append("\n");
                            rows = rows + 1;
                        }
                        jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                        jsBuilder.Append(GetCodeSpaceString(code) + GetUnitNameForDept(OrgDt, code) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                        jsBuilder.Append(avgEmp.ToString("0.00") + "|" + avgCost.ToString("0.00") + "|");
                        jsBuilder.Append("';");
                        jsBuilder.Append("\n");
                        jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                        jsBuilder.Append("\n");
                        vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                        vbBuilder.Append("\n");
                        vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                        vbBuilder.Append("\n");
                        vbBuilder.Append("clrBack = RGB(196,230,227)");
                        vbBuilder.Append("\n");
                        rows = rows + 1;

                        codeArray[j] = codeArray[j].ToString() + "!hasUsed";
                    }
                }
            }
            // Count of written rows plus one, the same plus-one the plain layout uses.
            this.m_rows = rows + 1;
            this.m_vbscript = vbBuilder.ToString();
            return jsBuilder.ToString();
        }
        private int GetCodeLevel(string code)
        {
            // Number of dot-separated segments, e.g. 01.02.03 gives 3; an empty code gives 1.
            string[] parts = code.Split('.');
            return parts.Length;
        }
        private string GetCodeSpaceString(string code)
        {
            // Two spaces per level below the top, e.g. 01.02.03 gives four spaces and 01 none;
            // used to indent unit names in the grid.
            string[] parts = code.Split('.');
            string result = "";
            for (int i = 0; i < parts.Length-1; i++)
            {
                result += "  ";
            }
            return result;
        }
        /// <summary>
        ///  返回所有统计的选课人数
        /// </summary>
        /// <returns></returns>
        private int GetAllStatEmpCount(DataTable dt)
        {
            // Counts rows whose Code is not an empty string.
            string strSql = "Code <> ''";
            DataRow[] rows = dt.Select(strSql);

            return rows.Length;
        }
        private ArrayList GetUnitSumAndAvg(DataTable dt, string code)
        {
            // Returns eight decimals in a fixed order: own-unit hours sum, cost sum, hours per
            // head and cost per head, then the same four for the unit together with every code
            // that starts with it. Every value stays zero when no row matches.
            ArrayList statList = new ArrayList();
            decimal lSumEmpRealHours = 0;
            decimal lSumRealCost = 0;
            decimal lAvgEmpRealHours = 0;
            decimal lAvgEmpRealCosts = 0;

            decimal lSumEmpRealHours1 = 0;
            decimal lSumRealCost1 = 0;
            decimal lAvgEmpRealHours1 = 0;
            decimal lAvgEmpRealCosts1 = 0;

            decimal DIMCountEmp = 0;
            decimal DIMCountEmp1 = 0;

            string strSql = "Code <> ''";
            string strSql1 = "Code <> ''";
            // The exact match gives the unit's own rows; the LIKE pattern adds every code
            // beginning with it, sub-units included.
            strSql = "Code = '" + code + "'";
            strSql1 = "Code LIKE '" + code + "%'";
            DataRow[] rows = dt.Select(strSql);
            string strTemp = "";
            if (rows.Length > 0)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    lSumEmpRealHours = lSumEmpRealHours + (rows[i]["SumEmpRealHours"] is System.DBNull ? 0 : Convert.ToDecimal(rows[i]["SumEmpRealHours"].ToString()));
                    lSumRealCost = lSumRealCost + (rows[i]["SumRealCost"] is System.DBNull ? 0 : Convert.ToDecimal(rows[i]["SumRealCost"].ToString()));
                    // The averages added up here are replaced after the loop by the sum divided by
                    // the head count.
                    lAvgEmpRealHours = lAvgEmpRealHours + (rows[i]["AvgEmpRealHours"] is System.DBNull ? 0 : Convert.ToDecimal(rows[i]["AvgEmpRealHours"].ToString()));
                    lAvgEmpRealCosts = lAvgEmpRealCosts + (rows[i]["AvgEmpRealCosts"] is System.DBNull ? 0 : Convert.ToDecimal(rows[i]["AvgEmpRealCosts"].ToString()));
                    // attendEmpNum rows are per-employee groups that each carry their own row
                    // count, so the counts are added; in the other modes every row of a unit
                    // carries the same unit-wide head count, so the last one is kept.
                    if (avgMethod == "attendEmpNum")
                    {
                        DIMCountEmp = DIMCountEmp + (rows[i]["SumEmpNums"] is System.DBNull ? 0 : Convert.ToDecimal(rows[i]["SumEmpNums"].ToString()));
                    }
                    else
                        DIMCountEmp = rows[i]["SumEmpNums"] is System.DBNull ? 0 : Convert.ToDecimal(rows[i]["SumEmpNums"].ToString());
                }
                // Example in attendEmpNum mode: rows of 10 and 6 hours with costs 100 and 50 and
                // counts 1 and 1 give sums 16 and 150, a head count of 2, and per-head values 8
                // and 75.
                lAvgEmpRealHours = lSumEmpRealHours / DIMCountEmp;
                lAvgEmpRealCosts = lSumRealCost / DIMCountEmp;
            }
            DataRow[] rows1 = dt.Select(strSql1);
            if (rows1.Length > 0)
            {
                for (int i1 = 0; i1 < rows1.Length; i1++)
                {
                    lSumEmpRealHours1 = lSumEmpRealHours1 + (rows1[i1]["SumEmpRealHours"] is System.DBNull ? 0 : Convert.ToDecimal(rows1[i1]["SumEmpRealHours"].ToString()));
                    lSumRealCost1 = lSumRealCost1 + (rows1[i1]["SumRealCost"] is System.DBNull ? 0 : Convert.ToDecimal(rows1[i1]["SumRealCost"].ToString()));
                    lAvgEmpRealHours1 = lAvgEmpRealHours1 + (rows1[i1]["AvgEmpRealHours"] is System.DBNull ? 0 : Convert.ToDecimal(rows1[i1]["AvgEmpRealHours"].ToString()));
                    lAvgEmpRealCosts1 = lAvgEmpRealCosts1 + (rows1[i1]["AvgEmpRealCosts"] is System.DBNull ? 0 : Convert.ToDecimal(rows1[i1]["AvgEmpRealCosts"].ToString()));
                    if (avgMethod == "attendEmpNum")
                    {
                        DIMCountEmp1 = DIMCountEmp1 + (rows1[i1]["SumEmpNums"] is System.DBNull ? 0 : Convert.ToDecimal(rows1[i1]["SumEmpNums"].ToString()));
                    }
                    else
                    {
                        // Outside attendEmpNum the head count is added once per run of equal
                        // codes, so a unit's rows must be adjacent in dt for it to count once;
                        // e.g. codes 01, 01.02, 01.02 with counts 5, 3, 3 give 8.
                        if (rows1[i1]["Code"].ToString() != strTemp)
                        {
                            strTemp = rows1[i1]["Code"].ToString();
                            DIMCountEmp1 = DIMCountEmp1 + (rows1[i1]["SumEmpNums"] is System.DBNull ? 0 : Convert.ToDecimal(rows1[i1]["SumEmpNums"].ToString()));
                        }
                    }
                }
                lAvgEmpRealHours1 = lSumEmpRealHours1 / DIMCountEmp1;
                lAvgEmpRealCosts1 = lSumRealCost1 / DIMCountEmp1;
            }
            statList.Add(lSumEmpRealHours);
            statList.Add(lSumRealCost);
            statList.Add(lAvgEmpRealHours);
            statList.Add(lAvgEmpRealCosts);
            statList.Add(lSumEmpRealHours1);
            statList.Add(lSumRealCost1);
            statList.Add(lAvgEmpRealHours1);
            statList.Add(lAvgEmpRealCosts1);
            return statList;
        }
        //考虑员工
        private int GetUnitEmpAmountForDept(DataTable dt, string code)
        {
            // Counts distinct Name values among rows whose code starts with the given code, so
            // equal names count once.
            string strSql = "Code LIKE '" + code + "%'";
            DataRow[] rows = dt.Select(strSql);
            ArrayList names = new ArrayList();
            for (int i = 0; i < rows.Length; i++)
            {
                string value = rows[i]["Name"].ToString();
                if (!names.Contains(value))
                {
                    names.Add(value);
                }
            }
            return names.Count;
        }
        //不考虑员工
        private int GetUnitEmpCountForDept(DataTable dt, string code)
        {

            // Counts rows of exactly this unit without removing duplicates.
            string strSql = "Code = '" + code + "'";
            DataRow[] rows = dt.Select(strSql);
            return rows.Length;
        }
        //独立单元的员工数
        private int GetUnitEmpCountForCompanySelf(DataTable dt, string code)
        {
           
                // Distinct Name values among rows of exactly this unit.
                string strSql = "Code = '" + code + "'";
                DataRow[] rows = dt.Select(strSql);
                ArrayList names = new ArrayList();
                for (int i = 0; i < rows.Length; i++)
                {
                   
                        string value = rows[i]["Name"].ToString();
                        if (!names.Contains(value))
                        {
                            names.Add(value);
                        }
                   
                }
                return names.Count;
        }
        //独立单元，插入之前得到组织单元名称
        private string GetUnitNameForDept(DataTable dt, string code)
        {
            // Looks the code up in the given table (OrgDt at every call here) and
            // JavaScript-encodes the name because it is placed inside a single-quoted script
            // literal; an unknown code yields an empty name.
            string strSql = "Code = '" + code + "'";
            DataRow[] rows = dt.Select(strSql);
            if (rows.Length > 0)
            {
                return HttpUtility.JavaScriptStringEncode(rows[0]["Name"].ToString());
            }
            return "";
        }
        /// <summary>
        /// 统计表头传入部门的空格
        /// </summary>
        /// <returns></returns>
        private string GetSpaceStringForCompany(DataTable dt)
        {
            string sp = "";
            // One pipe per column except two, e.g. a six-column table gives four.
            for (int i = 0; i < dt.Columns.Count - 2; i++)
            {
                sp += "|";
            }
            return sp;
        }
        /// <summary>
        /// 两个组织编码之间的包含关系
        /// </summary>
        /// <param name="code"></param>
        /// <param name="nextCode"></param>
        /// <returns></returns>
        private bool IsSubUnit(string code, string nextCode)
        {
            // True when nextCode contains code followed by a dot, e.g. 01 with 01.02 gives true,
            // while 01 with 01 or 01 with 012 gives false; the test looks anywhere in nextCode,
            // not only at its start.
            string subCode = code + ".";
            return !(nextCode.IndexOf(subCode) == -1);
        }
        private bool IsEqualLevelUnit(string code, string nextCode)
        {
            // Compares both codes with their last five characters removed; each code must be at
            // least five characters long or String.Remove throws.
            return code.Remove(code.Length - 5, 5) == nextCode.Remove(nextCode.Length - 5, 5);
        }
        /// <summary>
        /// 获得表格所需的JavaScript脚本,不统计
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string GetJavascriptStringWithoutStat(DataTable dt)
        {
            // For each distinct chosen unit present in the data, writes two per-head rows: the
            // unit's own figures with an asterisk and its subtree figures without one; employee
            // rows and totals are never written.
            System.Text.StringBuilder jsBuilder = new System.Text.StringBuilder();
            System.Text.StringBuilder vbBuilder = new System.Text.StringBuilder();
            int rows = 0;

            DataTable dtUnit = GetUnitDataSource();

            // Same exact-code filter as the grouped layout; with no chosen unit every row is used.
            string strSql = inUnitCodes == "" ? "1=1" : "Code in (" + inUnitCodes + ")";
            DataRow[] drArray = dt.Select(strSql, "Code ASC");
            for (int i = 0; i < drArray.Length; i++)
            {
                string specialOrgCode = drArray[i]["Code"].ToString().Trim();
                string lastSpecialOrgCode = "";
                if (i > 0)
                {
                    lastSpecialOrgCode = drArray[i-1]["Code"].ToString().Trim();
                    // Rows are sorted by Code, so skipping a code equal to the previous one gives
                    // one pass per unit.
                    if (specialOrgCode == lastSpecialOrgCode)
                    {
                        continue;
                    }
                }

                ArrayList powerList = GetUnitSumAndAvg(dtUnit, specialOrgCode);
                decimal lavgEmpRealHours = 0;
                decimal lavgEmpRealCostss = 0;
                decimal lavgEmpRealHours1 = 0;
                decimal lavgEmpRealCosts1 = 0;
                if (powerList.Count > 0)
                {
                    // Only the averages are read: indexes 2 and 3 for the unit alone, 6 and 7 for
                    // the subtree.
                    lavgEmpRealHours = Convert.ToDecimal(powerList[2].ToString());
                    lavgEmpRealCostss = Convert.ToDecimal(powerList[3].ToString());
                    lavgEmpRealHours1 = Convert.ToDecimal(powerList[6].ToString());
                    lavgEmpRealCosts1 = Convert.ToDecimal(powerList[7].ToString());
                }
                jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                jsBuilder.Append(GetCodeSpaceString(specialOrgCode) + "* " + GetUnitNameForDept(OrgDt, specialOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                jsBuilder.Append(lavgEmpRealHours.ToString("0.00") + "|" + lavgEmpRealCostss.ToString("0.00") + "|");
                jsBuilder.Append("';");
                jsBuilder.Append("\n");
                jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                jsBuilder.Append("\n");
                vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                vbBuilder.Append("\n");
                vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                vbBuilder.Append("\n");
                vbBuilder.Append("clrBack = RGB(223,234,225)");
                vbBuilder.Append("\n");
                rows = rows + 1;

                jsBuilder.Append("document.dict.rowdata[" + rows.ToString() + "] = '||");
                jsBuilder.Append(GetCodeSpaceString(specialOrgCode) + GetUnitNameForDept(OrgDt, specialOrgCode) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("人均", "009039045595") + "|||");
                jsBuilder.Append(lavgEmpRealHours1.ToString("0.00") + "|" + lavgEmpRealCosts1.ToString("0.00") + "|");
                jsBuilder.Append("';");
                jsBuilder.Append("\n");
                jsBuilder.Append("document.dict.rowid[" + rows.ToString() + "] = " + rows.ToString() + ";");
                jsBuilder.Append("\n");
                vbBuilder.Append("elseif (lRow = " + (rows + 2).ToString() + ") then");
                vbBuilder.Append("\n");
                vbBuilder.Append("strMsg = GetRowData(lRow -1)");
                vbBuilder.Append("\n");
                vbBuilder.Append("clrBack = RGB(223,234,225)");
                vbBuilder.Append("\n");
                rows = rows + 1;
            }
            // Two rows are written per unit, e.g. three units give six rows and m_rows of 7.
            this.m_rows = rows + 1;
            this.m_vbscript = vbBuilder.ToString();
            return jsBuilder.ToString();
        }
        /// <summary>
        /// 获得页面的列对齐方式
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string GetColAlignString(DataTable dt)
        {
            // One statement per grid column, counting the data columns plus the leading serial
            // column; column 3, which holds the unit name, is left-aligned and all others are
            // centred, so six data columns give seven lines.
            System.Text.StringBuilder alignScript = new System.Text.StringBuilder();
            for (int i = 1; i <= dt.Columns.Count + 1; i++)
            {
                if (i == 3)
                {
                    alignScript.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignLeft");
                }
                else
                {
                    alignScript.Append(".col(" + i.ToString() + ").Align = E_LDG_AlignCenter");
                }
                alignScript.Append("\n");
            }
            return alignScript.ToString();
        }
        /// <summary>
        /// 用table的记录得到汇报需要的字符串，通常可直接作为msg参数传入showmessage
        /// 把换行符和回车符去掉
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string GetRowData(DataRow row)
        {
            string strCode = "";

            // Joins every cell with a trailing pipe: dates use the current culture's short date
            // format, and other values are trimmed, stripped of line breaks and JavaScript-encoded
            // because the result goes inside a single-quoted script literal.
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                object cellValue = row[i];
                if (cellValue.GetType().ToString() == "System.DateTime")
                {
                    strCode = strCode + ((DateTime)cellValue).ToShortDateString();
                }
                else
                {
                    string strColCode = cellValue.ToString().Trim();
                    // Column 1 is indented by the depth of the code in column 0, matching the
                    // summary rows, e.g. code 01.02 adds two spaces.
                    if (i == 1)
                    {
                        strColCode = this.GetCodeSpaceString(row[0].ToString()) + strColCode;
                    }
                    if (strColCode.IndexOf("\n") != -1)
                    {
                        strColCode = strColCode.Replace("\n", "");
                    }
                    if (strColCode.IndexOf("\r") != -1)
                    {
                        strColCode = strColCode.Replace("\r", "");
                    }
                    strCode = strCode + HttpUtility.JavaScriptStringEncode(strColCode);
                }
                strCode = strCode + "|";
            }
            return strCode;

        }
        /// <summary>
        /// 用table的记录得到汇报需要的字符串，通常可直接作为msg参数传入showmessage
        /// 把换行符和回车符去掉
        /// </summary>
        /// <param name="nRow"></param>
        /// <returns></returns>
        private string GetRowData(int nRow)
        {
            // Same joining as the DataRow overload, applied to row nRow of m_dtSource but without
            // indentation or JavaScript encoding; nRow must be a valid row index.
            string strMsg = "";

            for (int i = 0; i < m_dtSource.Columns.Count; i++)
            {
                object cellValue = m_dtSource.Rows[nRow][i];
                if (cellValue.GetType().ToString() == "System.DateTime")
                {
                    strMsg = strMsg + ((DateTime)cellValue).ToShortDateString();
                }
                else
                {
                    string strCol = cellValue.ToString().Trim();
                    if (strCol.IndexOf("\n") != -1)
                    {
                        strCol = strCol.Replace("\n", "");
                    }
                    if (strCol.IndexOf("\r") != -1)
                    {
                        strCol = strCol.Replace("\r", "");
                    }
                    strMsg = strMsg + strCol;
                }
                strMsg = strMsg + "|";
            }
            return strMsg;
        }
        /// <summary>
        ///  获得表格数据的列头
        /// </summary>
        /// <returns></returns>
        private string GetTitleRow(DataTable dt)
        {
            // Localized serial heading followed by each raw column name, each ending with a pipe.
            string strMsg = "";
            strMsg = strMsg + Kingdee.ERP.HRMS.Common.HRResource.GetResource("序号", "009039045601") + "|";
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                strMsg += dt.Columns[i].ColumnName;
                strMsg += "|";
            }
            return strMsg;
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            // Permission prefix filter, appended after the schema's where text.
            string sqlCode = GetsqlCode();
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            string strSelect = schemaSession.SqlSelect;
            // Besides building the where text, this call sets avgMethod, displayMethod,
            // inUnitCodes and strdateperiod.
            string strWhere = GetsqlWhere(schemaSession);
            string strOrder = schemaSession.SqlOrder;

            // The schema's select list is replaced by a fixed one, so the data always has these
            // six columns in this order, which GetRowData, GetColAlignString and the headings in
            // Page_Load rely on.
            strSelect = "Code,UnitName,PositionName,Name,Sum(EmpRealHours) AS EmpRealHours,Sum(RealCost) AS RealCost";
            strOrder = (strOrder == "" ? "" : " Order By " + strOrder);


            // Holds a HAVING clause, which is non-empty only when the schema filters on hours or
            // cost.
            string strGroupBy = GetsqlHaving(schemaSession);

            // Grouping by EM_ID as well as the shown columns yields one row per employee and unit
            // with summed hours and cost, e.g. two classes of 3 and 4 hours become one row of 7.
            string strSql = "Select " + strSelect + " From HR_P_TR_TrainClassPlanAndCostReport  Where " + strWhere + sqlCode + " Group By Code,UnitName,PositionName,Name,EM_ID " + strGroupBy + strOrder;

            return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Report.GetReportDataSource(strSql);
        }
        private DataTable GetUnitDataSource()
        {
            string sqlCode = GetsqlCode();
            // References are qualified with alias A because some queries below join derived tables
            // that also expose Code and UnitID.
            sqlCode = sqlCode.Replace("Code Like", "A.Code Like");
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            string strSelect = schemaSession.SqlSelect;
            // Calls GetsqlWhere again, which appends the chosen codes to inUnitCodes a second
            // time; the repeated entries leave a Code in (...) filter matching the same rows.
            string strWhere = GetsqlWhere(schemaSession);
            string strOrder = schemaSession.SqlOrder;

            strWhere = strWhere.Replace("HR_P_TR_TrainClassPlanAndCostReport.", "A.");
            strWhere = strWhere.Replace(" Code ", " A.Code ");
            strOrder = (strOrder == "" ? "" : " Order By " + strOrder);
            string strGroupBy = GetsqlHaving(schemaSession).Replace("HR_P_TR_TrainClassPlanAndCostReport.", "A.");
            string strSql = "";
            switch (avgMethod)
            {
                // Per-employee groups whose SumEmpNums is the group's row count; GetUnitSumAndAvg
                // adds these up.
                case "attendEmpNum":
                    strSql = @"SELECT A.UnitName,A.Code,Sum(EmpRealHours) AS SumEmpRealHours,Sum(RealCost) AS SumRealCost,
								Avg(EmpRealHours) As AvgEmpRealHours,Avg(RealCost) As AvgEmpRealCosts,Count(*) AS SumEmpNums
								from HR_P_TR_TrainClassPlanAndCostReport A
								Where " + strWhere + sqlCode + " Group by A.UnitID,A.Code,A.UnitName,A.PositionName,A.Name,A.EM_ID " + strGroupBy;
                    break;
                // SumEmpNums is the number of distinct employees per UnitID in the filtered data,
                // joined onto every row of that unit, and the averages divide by it.
                case "attendEmpDistinctNum":
                    strSql = @"SELECT A.UnitName,A.Code,Sum(EmpRealHours) AS SumEmpRealHours,Sum(RealCost) AS SumRealCost,
								AvgEmpRealHours = (Sum(EmpRealHours) / SumEmpTable.SumEmp ),
								AvgEmpRealCosts = (Sum(RealCost) / SumEmpTable.SumEmp ),SumEmpTable.SumEmp AS SumEmpNums
								from HR_P_TR_TrainClassPlanAndCostReport A
								Left Join (Select UnitID,count(*) As SumEmp
								From (Select distinct UnitID,EM_ID From HR_P_TR_TrainClassPlanAndCostReport A Where " + strWhere + " group by UnitID,EM_ID,A.UnitName,A.PositionName,A.Name,A.EM_ID " + strGroupBy + @") B
								Group By B.UnitID) As SumEmpTable On SumEmpTable.UnitID = A.UnitID
								Where " + strWhere + sqlCode + " Group by A.UnitID,A.Code,A.UnitName,SumEmpTable.SumEmp,A.PositionName,A.Name,A.EM_ID " + strGroupBy;
                    break;
                // The denominator is the unit headcount for the period from GetUnitSumOfEmpSQL,
                // and report rows are left-joined onto it, so units with staff but no training
                // still appear with empty sums; this query is ordered by Code.
                case "attendUnitEmpNum":
                    strSql = @"SELECT A.UnitName,SumEmpTable.Code,Sum(EmpRealHours) AS SumEmpRealHours,Sum(RealCost) AS SumRealCost,
								AvgEmpRealHours = (Sum(EmpRealHours) / SumEmpTable.SumUnitEmp ),
								AvgEmpRealCosts = (Sum(RealCost) / SumEmpTable.SumUnitEmp ),SumEmpTable.SumUnitEmp AS SumEmpNums
								from (Select UnitID,Code,Count(Code) AS SumUnitEmp
								From (" + GetUnitSumOfEmpSQL() + @" Group BY D.ID,D.Code,A.Em_ID) F 
								Group BY UnitID,Code) As SumEmpTable
								Left Join HR_P_TR_TrainClassPlanAndCostReport A On SumEmpTable.Code = A.Code and " + strWhere.Replace(" Code Like ", " A.Code Like") + @"
								Group by SumEmpTable.Code,A.UnitName,SumEmpTable.SumUnitEmp,A.PositionName,A.Name,A.EM_ID " + strGroupBy + " Order by SumEmpTable.Code";
                    break;
            }
            // Any other avgMethod leaves strSql empty and yields a new empty DataTable.
            if (strSql != "")
            {
                return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Report.GetReportDataSource(strSql);
            }
            return new DataTable();
        }
        /// <summary>
        /// 计算员工人数
        /// </summary>
        /// <returns></returns>
        private string GetUnitSumOfEmpSQL()
        {
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            string strBeginDate = "1900/01/01";
            string strEndDate = "3000/12/31";

            string sql;
            // The advanced where text is split on ~: slot 2 holds the begin and end dates
            // separated by a comma, and slot 6 holds the inclusion flags.
            string strTimeCondition = schemaSession.SqlWhereAdvance;
            string[] arrayTemp = strTimeCondition.Split('~');
            string[] arrayTime = arrayTemp[2].Trim().Split(',');
            string strTemp = arrayTemp[6].Trim();

            // Open ends fall back to 1900/01/01 and 3000/12/31; a given end date gets 23:59:59
            // appended so that whole day counts.
            if (arrayTime[0].Trim() != "" && arrayTime[1].Trim() != "")
            {
                strBeginDate = arrayTime[0].Trim();
                strEndDate = arrayTime[1].Trim() + " 23:59:59";
            }
            else if (arrayTime[0].Trim() == "" && arrayTime[1].Trim() != "")
            {
                strEndDate = arrayTime[1].Trim() + " 23:59:59";
            }
            else if (arrayTime[0].Trim() != "" && arrayTime[1].Trim() == "")
            {
                strBeginDate = arrayTime[0].Trim();
            }

            // Base set: employees whose primary position places them in a unit, who entered their
            // position before the end date and had not left by it.
            sql = @"select distinct  D.ID AS UnitID,D.Code,A.Em_ID 
						from  wf_biz_inpositionInfo A 
						INNER Join ORG_Position_Employee B ON (B.EmID = A.EM_ID AND B.IsPrimary = 1)
						INNER Join ORG_Position C ON C.ID = B.PositionID
						INNER Join ORG_Unit D ON D.ID = C.UnitID 
						where inpositiondate < '" + strEndDate + @"' and (dimissiondate>'" + strEndDate + @"' or dimissiondate is null) ";
            // Employees who resigned or were dismissed within the period, counted in their primary
            // position's unit.
            string sqlAdd1 = @"select distinct  D.ID AS UnitID,D.Code,A.Em_ID   
									from  Wf_biz_DimissionInfo A 
									INNER Join ORG_Position_Employee B ON (B.EmID = A.EM_ID AND B.IsPrimary = 1)
									INNER Join ORG_Position C ON C.ID = B.PositionID
									INNER Join ORG_Unit D ON D.ID = C.UnitID 
									where dimissiondate>'" + strBeginDate + "' and dimissiondate < '" + strEndDate + @"' and IsValidStatus = 1 
									union 
									select distinct  D.ID AS UnitID,D.Code,A.Em_ID   
									from  Wf_biz_FireInfo A 
									INNER Join ORG_Position_Employee B ON (B.EmID = A.EM_ID AND B.IsPrimary = 1)
									INNER Join ORG_Position C ON C.ID = B.PositionID
									INNER Join ORG_Unit D ON D.ID = C.UnitID 
									where Firedate>'" + strBeginDate + "' and Firedate < '" + strEndDate + @"' and IsValidStatus = 1 ";
            string sqlAdd2 = @"select distinct  D.ID AS UnitID,D.Code,A.Em_ID   
									from  Wf_biz_InUnActivatedServiceInfo A 
									INNER Join ORG_Position_Employee B ON (B.EmID = A.EM_ID AND B.IsPrimary = 1)
									INNER Join ORG_Position C ON C.ID = B.PositionID
									INNER Join ORG_Unit D ON D.ID = C.UnitID 
									where InUnActivatedServicedate>'" + strBeginDate + "' and InUnActivatedServicedate < '" + strEndDate + @"' and IsValidStatus = 1 ";
            string sqlAdd3 = @"select distinct  D.ID AS UnitID,D.Code,A.Em_ID   
									from  Wf_biz_RetireInfo A 
									INNER Join ORG_Position_Employee B ON (B.EmID = A.EM_ID AND B.IsPrimary = 1)
									INNER Join ORG_Position C ON C.ID = B.PositionID
									INNER Join ORG_Unit D ON D.ID = C.UnitID 
									where Retiredate>'" + strBeginDate + "' and Retiredate < '" + strEndDate + @"' and IsValidStatus = 1 ";

            // Flags are matched as substrings of slot 6; each adds its set with UNION, which also
            // drops duplicate rows.
            if (strTemp.IndexOf("IncludeDimission") != -1)
            {
                sql += @"
						union " + sqlAdd1;
            }
            if (strTemp.IndexOf("IncludeNotInPosition") != -1)
            {
                sql += @"
						union " + sqlAdd2;
            }
            if (strTemp.IndexOf("IncludeRetire") != -1)
            {
                sql += @"
						union " + sqlAdd3;
            }
            return sql;
        }
        /// <summary>
        /// 得到查询权限字符串
        /// </summary>
        /// <returns></returns>
        private string GetsqlCode()
        {
            // Builds an OR of LIKE prefix tests over the permitted codes, e.g. 01 and 02 give AND
            // ( (Code Like '01%') OR (Code Like '02%') ).
            string[] codes = WebUtils.GetPermissionCode(new System.Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a"));

            string strCodes = "";
            for (int i = 0; i < codes.Length; i++)
            {
                if (i == 0)
                {
                    strCodes = " AND (";
                }
                else
                {
                    strCodes += " OR ";
                }
                strCodes = strCodes + " (Code Like '" + codes[i] + "%') ";
            }
            if (strCodes != "")
            {
                strCodes += ")";
            }
            else
            {
                // With no permitted code the condition is always false, so the report returns no
                // rows.
                strCodes = " AND (1=2)";
            }
            return strCodes;
        }
        /// <summary>
        /// 2007.7.18 加入开课日期的所有限制
        /// 2007.11.2 自定义条件中有时间后出问题    
        /// </summary>
        /// <param name="schemaSession"></param>
        /// <returns></returns>
        private string GetsqlWhere(Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession schemaSession)
        {
            string strWhere = "";
            string advancedWhere = "";
            string codeCondition = "";

            strWhere = schemaSession.SqlWhere;
            // A schema condition on hours or cost refers to summed values, so it is dropped here
            // and applied as HAVING by GetsqlHaving instead.
            if (strWhere.IndexOf("EmpRealHours") != -1 || strWhere.IndexOf("RealCost") != -1)
            {
                strWhere = "";
            }
            advancedWhere = schemaSession.SqlWhereAdvance;
            // Slots read from the ~-separated text: 2 date range, 3 avgMethod, 4 displayMethod, 5
            // chosen unit codes; fewer than six slots make the indexing throw.
            string[] sqlWhereArray = advancedWhere.Split('~');

            strWhere = strWhere == "" ? "(1=1)" : "(" + strWhere + ")";

            // Each chosen code becomes a prefix LIKE test and an exact entry in inUnitCodes, with
            // single quotes doubled; codes 01,02 give AND ( Code Like '01%' OR Code Like '02%')
            // and inUnitCodes '01','02'.
            if (sqlWhereArray[5].Trim() != "")
            {
                string[] codes = sqlWhereArray[5].Trim().Split(',');
                for (int i = 0; i < codes.Length; i++)
                {
                    if (i == 0)
                    {
                        codeCondition = " AND ( Code Like '" + codes[i].Replace("'", "''") + "%'";
                    }
                    else
                    {
                        codeCondition = codeCondition + " OR Code Like '" + codes[i].Replace("'", "''") + "%'";
                    }
                    if (inUnitCodes !="")
                    {
                        inUnitCodes += ",";
                    }
                    inUnitCodes = inUnitCodes + "'" + codes[i].Replace("'", "''") + "'";
                }
                codeCondition += ")";
                strWhere += codeCondition;
            }

            string[] BeginEndDate = sqlWhereArray[2].Trim().Split(',');
            // Caption for the page: an empty start shows 1900-01-01 and an empty end shows today;
            // non-empty values must parse as dates.
            strdateperiod = Kingdee.ERP.HRMS.Common.HRResource.GetResource("起止日期：", "009039045619") +
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("从", "009039044894") + (BeginEndDate[0] == "" ? "1900-01-01" : DateTime.Parse(BeginEndDate[0].Trim()).ToShortDateString()) + " " +
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("至", "009039044895") + (BeginEndDate[1] == "" ? DateTime.Now.ToShortDateString() : DateTime.Parse(BeginEndDate[1].Trim()).ToShortDateString());
            // Filters on the class's real end date; an end bound gets 23:59:59 so classes ending
            // on that day are kept.
            if (BeginEndDate[0].Trim() != "" && BeginEndDate[1].Trim() != "")
            {
                strWhere = strWhere + " and RealEndDate BETWEEN  '" + BeginEndDate[0].Trim() + "' and '" + BeginEndDate[1].Trim() + " 23:59:59'";
            }
            else if (BeginEndDate[0].Trim() == "" && BeginEndDate[1].Trim() != "")
            {
                strWhere = strWhere + " and RealEndDate <= '" + BeginEndDate[1].Trim() + " 23:59:59'";
            }
            else if (BeginEndDate[0].Trim() != "" && BeginEndDate[1].Trim() == "")
            {
                strWhere = strWhere + " and RealEndDate >= '" + BeginEndDate[0].Trim() + "'";
            }

            // Set here as a side effect; callers read these fields only after GetsqlWhere has run.
            avgMethod = sqlWhereArray[3].Trim();
            displayMethod = sqlWhereArray[4].Trim();

            return strWhere;
        }
        /// <summary>
        /// 2007.07.13 使用Sum函数，实现统计
        /// </summary>
        /// <param name="schemaSession"></param>
        /// <returns></returns>
        private string GetsqlHaving(Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession schemaSession)
        {
            string strGroupBy = "";
            // Wraps the fully qualified hours and cost columns in sum(...), so a condition like
            // HR_P_TR_TrainClassPlanAndCostReport.EmpRealHours > 10 becomes
            // sum(HR_P_TR_TrainClassPlanAndCostReport.EmpRealHours) > 10 and is tested per
            // employee group.
            string strWhere = schemaSession.SqlWhere;
            bool isHaving = false;
            if (strWhere.IndexOf("EmpRealHours") != -1)
            {
                strWhere = strWhere.Replace("HR_P_TR_TrainClassPlanAndCostReport.EmpRealHours", "sum(HR_P_TR_TrainClassPlanAndCostReport.EmpRealHours)");
                isHaving = true;
            }
            if (strWhere.IndexOf("RealCost") != -1)
            {
                strWhere = strWhere.Replace("HR_P_TR_TrainClassPlanAndCostReport.RealCost", "sum(HR_P_TR_TrainClassPlanAndCostReport.RealCost)");
                isHaving = true;
            }
            if (isHaving)
            {
                // The whole schema condition goes into HAVING, including any other parts; an empty
                // string is returned when neither column is referenced.
                strGroupBy = "having " + strWhere;
            }

            return strGroupBy;
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Registers Page_Load before the base class initialises the page.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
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

        /// <summary>
        /// Grid row count, including the extra row each builder adds.
        /// </summary>
        protected int m_rows;
        /// <summary>
        /// Grid column count: data columns plus the serial column.
        /// </summary>
        protected int m_cols;
        /// <summary>
        /// Pipe-separated localized column headings.
        /// </summary>
        protected string m_title;
        /// <summary>
        /// Script that fills document.dict.rowdata and rowid.
        /// </summary>
        protected string m_javascript;
        /// <summary>
        /// Chain of elseif branches that shades summary rows by grid row number.
        /// </summary>
        protected string m_vbscript;
        /// <summary>
        /// Per-employee rows from GetDataSource; private and not kept across postbacks.
        /// </summary>
        private DataTable m_dtSource;
        /// <summary>
        /// Per-column alignment statements from GetColAlignString.
        /// </summary>
        protected string m_alignSet;
        /// <summary>
        /// True when the display flags include EmployeeDisplay.
        /// </summary>
        public bool havedisplayemp = false;

        /// <summary>
        /// Localized date range caption built in GetsqlWhere.
        /// </summary>
        protected string strdateperiod;
        /// <summary>
        /// Permission codes the grouped layout uses to limit which ancestor units get subtree rows.
        /// </summary>
        protected string[] rangeCodes;
        /// <summary>
        /// All organisational units, used for name lookups by Code.
        /// </summary>
        protected DataTable OrgDt;
    }
}
