/*
 * Builds a web page that collects employees for a position change and submits one workflow request
 * for each of them. Two tabs share the page, and hdTabIndex selects between them. Tab "0" lists
 * the employees whose ids are in hdNormalEmpId in dgItemList, through GetDataSource; the text
 * boxes and hidden fields on this tab supply the target position, level, title, pay and dates. Tab
 * "1" shows an editable KDSpread1 sheet built from hdAdvancedEmpId by GetSpreadList and
 * AdjustDataTable. Page_Load must set hdIsSalaryDate before Init_Spread runs, because both the
 * sheet layout and the added columns depend on it. lbSave_Click then reads the tab "0" selection
 * and submits through the workflow Service.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.Web.UI;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// Page for employee position changes. It derives from ServiceOperationPage, which supplies
    /// ProcessId, CheckProcess and the SetProcessData helpers used by lbSave_Click.
    /// </summary>
    public class HumanRedeploy : ServiceOperationPage
    {
        /// <summary>
        /// Lazily resolves the workflow service on first access and caches it in the protected
        /// service field, so later reads in the same request reuse one instance.
        /// </summary>
        protected override Kingdee.ERP.HRMS.Human.Service Service
        {
            get
            {
                if (this.service == null)
                {
                    this.service = ServiceFactory.Instance.GetService(new Guid("B313C077-9F2E-4229-A385-88F26E8A8383"));
                }
                return this.service;
            }
        }

        /// <summary>
        /// Permission range string kept in ViewState so it survives postbacks. Page_Load fills it
        /// once on the first request, and it reads as an empty string until then.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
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

        /// <summary>
        /// Flag text kept in ViewState. When nothing has been stored, it reads as "true".
        /// </summary>
        protected string CanSubmit
        {
            get
            {
                if (ViewState["CanSubmit"] == null)
                {
                    return "true";
                }
                else
                {
                    return ViewState["CanSubmit"].ToString();
                }

            }
            set
            {
                ViewState["CanSubmit"] = value;
            }
        }

        /// <summary>
        /// 初始化Grid的表头
        /// </summary>
        private void InitialGrid()
        {
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动职员代码", "009019032172");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动职员姓名", "009019032128");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动前组织单元全名称", "009019032129");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动前职位", "009019032130");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动前职务", "009019032131");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动前职级", "009019032132");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[7].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动前职位分类属性", "009019032170");
            ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).Columns[8].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动前职称", "009019032133");
        }

        /// <summary>
        /// Sets the display options of KDSpread1 and its pipe-separated column layout, then binds
        /// it to an empty table. Page_Load calls this on every request, so the sheet starts empty
        /// each time until a click handler assigns rows later in the same request.
        /// </summary>
        private void Init_Spread()
        {
            KDSpread1.ExtentX = 21;
            KDSpread1.ExtentY = 70;
            KDSpread1.RowHeight = 12;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;
            KDSpread1.CtrlID = "KDSpread1";

            string headerText = "";
            string fieldText = "";
            string headerType = "";
            string colsWidth = "";

            // Passing true skips the id query, so the table has only the columns that
            // AdjustDataTable creates and no rows.
            System.Data.DataTable dt = GetSpreadList(true);
            // The two branches differ only by the SalaryDate column ("同步工资生效日期" in the header). It
            // must appear here exactly when AdjustDataTable adds it, which it does under the same
            // "Y" test.
            if (hdIsSalaryDate.Value == "Y")
            {
                // HeaderText, FieldText, CellTypes and ColsWidth are matched by position, so the
                // nth header, field, type and width all describe the same column. Inserting a
                // column means editing all four strings at the same spot.
                headerText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动职员代码|异动职员姓名|异动前组织单元全称|异动后组织单元全称|异动类型(*)|异动前职位|异动后职位(*)|异动前职位分类属性|异动后职位分类属性|异动前职务|异动后职务|开始担任当前职务日期|异动前职级|异动后职级|担任异动后职级日期|异动前职称|异动后职称|异动前薪资|异动后薪资|申请日期|生效日期|同步工资生效日期|加入公司日期|加入部门日期|入集团日期|备注|职员id|异动后组织单元id|异动类型id|异动后职位id|异动后职务id|异动后职级id|异动后职称id|异动后职位分类属性id|异动前的职级id|异动前的职称id|异动前的职位id|旧入公司日期|新入部门日期|异动前职务id", "009019052460");
                fieldText = "Ecode|Ename|Uname|D_Uname|D_Type|Pname|D_Pname|PosPropertyName|D_PosPropertyName|JobName|D_JobName|InJobDate|JobLevelName|D_JobLevelName|InJobLevelDate|SpecialityName|D_SpecialityName|Salary|D_Salary|ApplyDate|EffectDate|SalaryDate|D_EnterComDate|D_EnterDepDate|EnterGroupDate|Note|EM_ID|D_UnitID|D_TypeID|D_PID|D_JobID|D_JobLevelID|D_SpecialityID|D_PosPropertyID|JobLevelID|SpecialityID|PID|EnterComDate|EnterDepDate|InPositionDate|JobID|A_InJobLevelDate";
                // CellTypes reuses the field names; a "=Date" or "=Number" suffix gives a column a
                // date or numeric cell type, and names without a suffix keep the default.
                headerType = "Ecode|Ename|Uname|D_Uname|D_Type|Pname|D_Pname|PosPropertyName|D_PosPropertyName|JobName|D_JobName|InJobDate=Date|JobLevelName|D_JobLevelName|InJobLevelDate=Date|SpecialityName|D_SpecialityName|Salary=Number|D_Salary=Number|ApplyDate=Date|EffectDate=Date|SalaryDate=Date|D_EnterComDate=Date|D_EnterDepDate=Date|EnterGroupDate=Date|Note|EM_ID|D_UnitID|D_TypeID|D_PID|D_JobID|D_JobLevelID|D_SpecialityID|D_PosPropertyID|JobLevelID|SpecialityID|PID|EnterComDate|EnterDepDate|InPositionDate|JobID|A_InJobLevelDate";
                colsWidth = "10|10|15|15|10|10|15|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10";
            }
            else
            {
                headerText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动职员代码|异动职员姓名|异动前组织单元全称|异动后组织单元全称|异动类型(*)|异动前职位|异动后职位(*)|异动前职位分类属性|异动后职位分类属性|异动前职务|异动后职务|开始担任当前职务日期|异动前职级|异动后职级|担任异动后职级日期|异动前职称|异动后职称|异动前薪资|异动后薪资|申请日期|生效日期|加入公司日期|加入部门日期|入集团日期|备注|职员id|异动后组织单元id|异动类型id|异动后职位id|异动后职务id|异动后职级id|异动后职称id|异动后职位分类属性id|异动前的职级id|异动前的职称id|异动前的职位id|旧入公司日期|新入部门日期|异动前职务id", "009019032179");
                fieldText = "Ecode|Ename|Uname|D_Uname|D_Type|Pname|D_Pname|PosPropertyName|D_PosPropertyName|JobName|D_JobName|InJobDate|JobLevelName|D_JobLevelName|InJobLevelDate|SpecialityName|D_SpecialityName|Salary|D_Salary|ApplyDate|EffectDate|D_EnterComDate|D_EnterDepDate|EnterGroupDate|Note|EM_ID|D_UnitID|D_TypeID|D_PID|D_JobID|D_JobLevelID|D_SpecialityID|D_PosPropertyID|JobLevelID|SpecialityID|PID|EnterComDate|EnterDepDate|InPositionDate|JobID|A_InJobLevelDate";
                headerType = "Ecode|Ename|Uname|D_Uname|D_Type|Pname|D_Pname|PosPropertyName|D_PosPropertyName|JobName|D_JobName|InJobDate=Date|JobLevelName|D_JobLevelName|InJobLevelDate=Date|SpecialityName|D_SpecialityName|Salary=Number|D_Salary=Number|ApplyDate=Date|EffectDate=Date|D_EnterComDate=Date|D_EnterDepDate=Date|EnterGroupDate=Date|Note|EM_ID|D_UnitID|D_TypeID|D_PID|D_JobID|D_JobLevelID|D_SpecialityID|D_PosPropertyID|JobLevelID|SpecialityID|PID|EnterComDate|EnterDepDate|InPositionDate|JobID|A_InJobLevelDate";
                colsWidth = "10|10|15|15|10|10|15|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10|10";
            }

            KDSpread1.HeaderText = headerText;
            KDSpread1.FieldText = fieldText;
            KDSpread1.CellTypes = headerType;
            KDSpread1.ColsWidth = colsWidth;

            // The table is bound before it is disposed, so the sheet takes its data at assignment
            // time.
            KDSpread1.DataSource = dt;
            dt.Dispose();
            dt = null;
        }

        /// <summary>
        /// Applies a caller-supplied layout and table to KDSpread1 in the same way as the end of
        /// Init_Spread, without rebuilding the layout strings.
        /// </summary>
        private void SpreadDataBing(System.Data.DataTable dt, string headerText, string FieldText, string headerType, string colsWidth)
        {
            KDSpread1.HeaderText = headerText;
            KDSpread1.FieldText = FieldText;
            KDSpread1.CellTypes = headerType;
            KDSpread1.ColsWidth = colsWidth;

            KDSpread1.DataSource = dt;
            dt.Dispose();
            dt = null;
        }

        /// <summary>
        /// Turns a comma list of ids from a hidden field into a SQL IN list. Each part is trimmed
        /// of spaces and single quotes, and only parts that parse as a Guid are kept, then
        /// re-quoted. For example, "'g1', junk,g2" with g1 and g2 valid Guid texts becomes
        /// "'g1','g2'", written in Guid.ToString's lowercase hyphenated form.
        /// </summary>
        private string GetSafeIdList(string ids)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string part in ids.Split(','))
            {
                Guid id;
                if (Guid.TryParse(part.Trim().Trim('\''), out id))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append("'" + id.ToString() + "'");
                }
            }
            // When no part parses (including an empty hidden field, which splits into one empty
            // part), it returns "NULL". "IN (NULL)" then matches no rows, so the query yields an
            // empty table instead of a syntax error.
            return sb.Length > 0 ? sb.ToString() : "NULL";
        }

        /// <summary>
        /// Loads the tab "1" rows for the ids in hdAdvancedEmpId, then always passes the result
        /// through AdjustDataTable. The returned table therefore has the full sheet layout even
        /// when no query ran.
        /// </summary>
        private System.Data.DataTable GetSpreadList(bool IsFirstLoad)
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            if (hdAdvancedEmpId.Value != string.Empty && !IsFirstLoad)//这个if是控制编辑区域中是否默认显示数据，在内容一起初页面加载执行getspreadlist方法时会跳过这个逻辑。仅在点击右边删除按钮时才执行这里的逻辑
            {
                // Unlike GetDataSource, this query also selects the entry, department, position
                // and group dates, because the sheet shows them and AdjustDataTable copies the
                // entry dates into the D_ columns.
                string str_Id = GetSafeIdList(hdAdvancedEmpId.Value);
                //辅助部门不能变更
                string sqlCommandText = @"Select A.EM_ID, A.Code as ECode,A.Name As EName, E.FullName As UName, E.ID As UID, D.Name As PName, D.ID As PID, 
									F.Name As JobName, F.ID As JobID, G.Name As JobLevelName, G.ID As JobLevelID, I.Title As SpecialityName,
									I.Code As SpecialityID,@@ As PosPropertyName,B.EnterDeptDate as EnterDepDate,B.EnterDate as EnterComDate,B.InPositionDate AS InPositionDate,
                                    B.EnterGroupDate
									From HM_Employees A
									Inner Join HM_EM_WorkInfo B On A.EM_ID = B.EM_ID
									Inner Join ORG_Position_Employee C On A.EM_ID = C.EmID
									Inner Join Org_Position D On C.PositionID = D.ID
									Inner Join Org_Unit E On D.UnitID= E.ID                                    
									Left Outer Join ORG_Job F ON D.JobID= F.ID And F.IsDelete = 0
									Left Outer Join ORG_JobClass G ON B.GradeID = G.ID And G.IsDeleted = 0
									Left Outer Join HM_EM_Speciality_Employee H ON H.EM_ID = A.EM_ID
									Left Outer Join v_HM_EM_TitleCode I ON I.Code = H.SpecialityID
									Left Join HR_Base_PublicCode J ON J.FID = D.Type
									Where A.Status = 1
									And C.IsPrimary = 1 
									And D.IsDelete = 0
									And E.StatusID = 1
									";
                // "@@" stands for the localized name column of the position type code J. "zh-cht"
                // selects FName_CHT, "en" selects FName_EN, and any other culture falls back to
                // FName. Lowercasing first lets "EN" or "zh-CHT" match as well.
                switch (base.CultureName.ToLower())
                {
                    case "zh-cht":
                        sqlCommandText = sqlCommandText.Replace("@@", "J.FName_CHT");
                        break;
                    case "en":
                        sqlCommandText = sqlCommandText.Replace("@@", "J.FName_EN");
                        break;
                    default:
                        sqlCommandText = sqlCommandText.Replace("@@", "J.FName");
                        break;
                }
                // The id list is appended to the WHERE clause, so only the employees chosen on the
                // client are returned, and only if they are active, hold a primary position that
                // is not deleted, and belong to a unit with StatusID 1.
                sqlCommandText = sqlCommandText + " And A.EM_ID IN (" + str_Id + ")";

                // Drops employees that already have a Wf_biz_RedployInfo row with IsValidStatus =
                // 0. Such an employee is silently missing from the result rather than reported.
                sqlCommandText = sqlCommandText + " And A.EM_ID not in (select em_id from Wf_biz_RedployInfo where IsValidStatus = 0 and EM_ID IN (" + str_Id + "))";
                sqlCommandText = sqlCommandText + " And A.em_id not in (select em_id from wf_biz_transferoutinfo where istransferin=0 and em_id in (" + str_Id + "))"; //过滤调入状态未确定的离职调入记录

                // The dt created above is replaced by the table the query fills through the out
                // parameter.
                DbUtils.RunSelectCommand(sqlCommandText, out dt);
            }
            // Runs on both paths, so callers always get the added D_ and date columns, with or
            // without rows.
            AdjustDataTable(dt);
            return dt;
        }
        /// <summary>
        /// Gives a table the full set of columns the sheet expects and fills defaults in each row.
        /// It is called once per table, because adding a column name that already exists would
        /// throw DuplicateNameException.
        /// </summary>
        private void AdjustDataTable(System.Data.DataTable dt)
        {
            // A table with no columns means the query did not run, so the base columns the query
            // would have returned are created here, as untyped string columns.
            if (dt.Columns.Count == 0)
            {
                dt.Columns.Add("ECode");
                dt.Columns.Add("EName");
                dt.Columns.Add("UName");
                dt.Columns.Add("PName");
                dt.Columns.Add("JobName");
                dt.Columns.Add("JobLevelName");
                dt.Columns.Add("SpecialityName");
                dt.Columns.Add("PosPropertyName");
                dt.Columns.Add("EM_ID");
                dt.Columns.Add("JobLevelID");
                dt.Columns.Add("SpecialityID");
                dt.Columns.Add("PID");
                dt.Columns.Add("EnterComDate");
                dt.Columns.Add("EnterDepDate");
                dt.Columns.Add("InPositionDate");
                dt.Columns.Add("EnterGroupDate");
            }
            // These are the editable "after change" and request columns. The query must not return
            // any of these names, or the Add calls below fail.
            dt.Columns.Add("D_Uname");
            dt.Columns.Add("D_Type");
            dt.Columns.Add("D_Pname");
            dt.Columns.Add("D_JobName");
            dt.Columns.Add("InJobDate");
            dt.Columns.Add("D_JobLevelName");
            dt.Columns.Add("InJobLevelDate");
            dt.Columns.Add("D_SpecialityName");
            dt.Columns.Add("Salary");
            dt.Columns.Add("D_Salary");
            dt.Columns.Add("ApplyDate");
            dt.Columns.Add("EffectDate");
            // SalaryDate exists only when the salary sync profile is on. Row code below tests the
            // same flag before writing to it, so it never touches a missing column.
            if (hdIsSalaryDate.Value == "Y")
            {
                dt.Columns.Add("SalaryDate");
            }
            dt.Columns.Add("D_EnterComDate");
            dt.Columns.Add("D_EnterDepDate");
            dt.Columns.Add("Note");
            dt.Columns.Add("D_UnitID");
            dt.Columns.Add("D_TypeID");
            dt.Columns.Add("D_PID");
            dt.Columns.Add("D_JobID");
            dt.Columns.Add("D_JobLevelID");
            dt.Columns.Add("D_SpecialityID");
            dt.Columns.Add("D_PosPropertyName");
            dt.Columns.Add("D_PosPropertyID");
            dt.Columns.Add("A_InJobLevelDate");
            // Only a queried table can have rows, so the defaults below are applied only to
            // employees loaded from hdAdvancedEmpId.
            if (dt.Rows.Count != 0)
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {

                    // Loads the employee's work record by EM_ID for each row; the dates below come
                    // from it rather than from the query.
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo wk = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(new System.Guid(row["EM_ID"].ToString()));
                    DateTime dtEnterCom = wk.EnterDate;
                    dtEnterCom.ToShortDateString();

                    DateTime dtEnterDep = wk.EnterDeptDate;
                    dtEnterDep.ToShortDateString();

                    DateTime dtIndate = wk.InJobDate;
                    // DateTime.MinValue is treated as "no date", so the cell is blank rather than
                    // showing the minimum date.
                    if (dtIndate == DateTime.MinValue)
                    {
                        row["InJobDate"] = "";
                    }
                    else
                    {
                        row["InJobDate"] = dtIndate.ToShortDateString();
                    }

                    DateTime dtEnterGroupDate = wk.EnterGroupDate;
                    // An unset group entry date becomes DBNull; otherwise the queried
                    // EnterGroupDate value is replaced with the work record's date as short date
                    // text.
                    if (dtEnterGroupDate == DateTime.MinValue)
                    {
                        row["EnterGroupDate"] = System.DBNull.Value;
                    }
                    else
                    {
                        row["EnterGroupDate"] = dtEnterGroupDate.ToShortDateString();
                    }
                    // A_InJobLevelDate keeps the current level start date in fixed yyyy-MM-dd
                    // form, while InJobLevelDate below is cleared so the user enters a new one.
                    DateTime dtInJobLevelDate = wk.InJobLevelDate;
                    if (dtInJobLevelDate == DateTime.MinValue)
                    {
                        row["A_InJobLevelDate"] = string.Empty;
                    }
                    else
                    {
                        row["A_InJobLevelDate"] = dtInJobLevelDate.ToString("yyyy-MM-dd");
                    }
                    row["InJobLevelDate"] = "";
                    // Application, effective and salary sync dates all default to today's date in
                    // the server's short date format.
                    row["ApplyDate"] = System.DateTime.Now.ToShortDateString();
                    row["EffectDate"] = System.DateTime.Now.ToShortDateString();
                    if (hdIsSalaryDate.Value == "Y")
                    {
                        row["SalaryDate"] = System.DateTime.Now.ToShortDateString();
                    }
                    // The after-change entry dates start equal to the current ones, so they differ
                    // only if the user edits them.
                    row["D_EnterComDate"] = row["EnterComDate"];
                    row["D_EnterDepDate"] = row["EnterDepDate"];
                }
            }
        }

        /// <summary>
        /// Builds the four pipe-separated layout strings from a table's columns. Header text comes
        /// from Caption, which is the column name unless a caption was set; fields and types come
        /// from ColumnName; and each width is 20. For example, columns ECode and EName give
        /// "ECode|EName" and "20|20".
        /// </summary>
        private void GetStringFromDataTable(System.Data.DataTable dt, out string headerText, out string fieldText, out string ColumnType, out string colsWidth)
        {
            headerText = "";
            fieldText = "";
            ColumnType = "";
            colsWidth = "";

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (i != 0)
                {
                    headerText += "|";
                    fieldText += "|";
                    ColumnType += "|";
                    colsWidth += "|";
                }
                headerText += dt.Columns[i].Caption;
                fieldText += dt.Columns[i].ColumnName;
                // The type list repeats the column names without "=Date" or "=Number" suffixes, so
                // every column keeps the default cell type.
                ColumnType += dt.Columns[i].ColumnName;
                colsWidth += "20";
            }
        }



        /// <summary>
        /// Tab "0" grid of selected employees; its rows come from GetDataSource through the
        /// GetDataSource event handler.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.TextBox txtA_PositionProperty;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.WebControls.TextBox txtJob;
        protected System.Web.UI.WebControls.TextBox txtNewCompensation;
        protected System.Web.UI.WebControls.TextBox txtOldCompensation;
        protected System.Web.UI.WebControls.TextBox txtSpeciality;
        protected System.Web.UI.WebControls.TextBox txtReason;
        protected System.Web.UI.WebControls.DropDownList ddlJobLevel;
        /// <summary>
        /// Comma list of quoted employee ids for tab "0", read by GetDataSource and rewritten by
        /// lbSave_Click.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdNormalEmpId;
        /// <summary>
        /// Comma list of employee ids for tab "1", read by GetSpreadList.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAdvancedEmpId;
        /// <summary>
        /// Target position id for the change. lbSave_Click requires it, and lbSetPosition_Click
        /// fills the position text boxes from it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdApplyDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEffectDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdenterdepartmentDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdoldentercompanyDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdoldenterdepartmentDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdentercompanyDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSpecialityId;
        /// <summary>
        /// Hidden field holding a status value for the page.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbSetPosition;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.RangeValidator rvNewCompensation;
        protected System.Web.UI.WebControls.RangeValidator rvOldCompensation;
        protected System.Web.UI.WebControls.Literal ltScript;
        /// <summary>
        /// Backing field for the Service property; it stays null until the first read.
        /// </summary>
        protected Kingdee.ERP.HRMS.Human.Service service;
        /// <summary>
        /// Table loaded during the current request only. It is not kept between postbacks, although
        /// GetDataSource also stores a copy in Session under "redeploydatatable".
        /// </summary>
        protected System.Data.DataTable dataSource;
        protected System.Web.UI.WebControls.TextBox txtselecttype;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdselecttype;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInJobDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInJobLevelDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEnterGroupDate;
        protected Label lblInfo;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        /// <summary>
        /// "Y" or "N" set on the first request from the salary sync profile. It is read back on
        /// postbacks to choose the sheet layout and the source of the salary sync date.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSalaryDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalaryDate;
        protected Panel pnl_SalaryDate;



        /// <summary>
        /// Active tab: "0" for the grid and "1" for the sheet. The select and delete handlers
        /// branch on it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTabIndex;


        /// <summary>
        /// On the first request it checks access, sets the defaults and lays out both tabs. On
        /// postbacks it only rebuilds the empty sheet, and the click handlers run after this and
        /// assign any rows.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.HumanManage.HumanRedeploy));

            // The literal's text persists across postbacks, so it is cleared here; otherwise a
            // script set by an earlier click would be sent again.
            ltScript.Text = "";
            if (!this.IsPostBack)
            {
                //检查登录用户是否有权限打开
                if (Session.Contents["ConnectionString"] == null)
                {
                    // Without a connection string in the session, an alert is written and
                    // Response.End stops the request, so nothing below runs.
                    string alertScript;

                    alertScript = "<script>alert('" + base.Resources["501045"] + "');</script>";

                    Response.Write(alertScript);
                    Response.End();
                }
                else
                {
                    // A failed check sends the user to the error page and returns before any
                    // controls are initialized.
                    try
                    {
                        //验证加密，操作KIS以外的主体时需要调用
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception ex)
                    {
                        Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                }

                // 设置操作日志
                int opeIndex = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

                // The first request always starts on the grid tab.
                hdTabIndex.Value = "0";
                // Must run before Init_Spread, which reads hdIsSalaryDate to choose the layout
                // that includes or omits the SalaryDate column.
                if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("SynEmployeeChangingToPay"))
                {
                    pnl_SalaryDate.Visible = true;
                    hdIsSalaryDate.Value = "Y";
                }
                else
                {
                    pnl_SalaryDate.Visible = false;
                    hdIsSalaryDate.Value = "N";
                }
                InitialGrid();
                Init_Spread();

                rvNewCompensation.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入数值(0-999999999)！", "009019032142");
                rvOldCompensation.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入数值(0-999999999)！", "009019032142");

                string permcode = "354DE878-FA2E-4B7B-9F17-0B6D61241C8E";  //职员异动权限编码
                // Resolves the permission range for the fixed permission id once and keeps it in
                // ViewState through RangesCode.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new Guid(permcode));
                dgItemList.ShowKDGridFooter = false;
                // Both the row limit and the page size are 1000, so up to that many selected
                // employees fit on one grid page.
                this.dgItemList.MaxReturn = 1000;
                ((System.Web.UI.WebControls.DataGrid)(this.dgItemList)).PageSize = 1000;
                this.dgItemList.RegisteRequireGenerateAttribute("EName", "EName");
                dgItemList.DataBind();
                // Date fields start at today's date and the group date starts blank.
                // lbSelect_Click overwrites several of them from the first selected employee.
                hdApplyDate.Value = System.DateTime.Now.ToShortDateString();
                hdSalaryDate.Value = System.DateTime.Now.ToShortDateString();
                hdEffectDate.Value = System.DateTime.Now.ToShortDateString();
                hdInJobDate.Value = System.DateTime.Now.ToShortDateString();
                hdentercompanyDate.Value = System.DateTime.Now.ToShortDateString();
                hdenterdepartmentDate.Value = System.DateTime.Now.ToShortDateString();
                hdEnterGroupDate.Value = string.Empty;

                lblInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员异动时，如果职员是属于公司间的调动，则更新职员的入司日期和入部门日期；如果职员是属于公司内调动，且属于部门间调动，则不更新职员的入司日期，只更新职员的入部门日期；如果职员是属于部门内调动，则不更新职员的入司日期和入部门日期。", "009019032200");

                // The level start date stays blank unless the user enters one, and it is sent
                // as-is in "担任当前职级日期".
                hdInJobLevelDate.Value = "";

                // Closes the log entry opened by LogStart, which is reached only when neither
                // check above ended the request.
                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(opeIndex, 0);
            }
            else
            {
                // Rebuilt on every postback because the sheet's layout and data are set in code on
                // each request.
                Init_Spread();
            }
        }

        /// <summary>
        /// Handler for the grid's GetDataSource event. It supplies the table and keys the rows by
        /// EM_ID.
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDataSource();
            grid.DataKeyField = "EM_ID";
        }


        /// <summary>
        /// Loads the tab "0" rows for the ids in hdNormalEmpId. The query applies the same filters
        /// as GetSpreadList but omits the date columns. An empty hidden field gives an empty table
        /// with no columns.
        /// </summary>
        private System.Data.DataTable GetDataSource()
        {

            System.Data.DataTable dt = new System.Data.DataTable();

            if (hdNormalEmpId.Value != string.Empty)
            {
                // Only ids that parse as a Guid reach the SQL text, and an unusable list becomes
                // "IN (NULL)", which matches no rows.
                string str_Id = GetSafeIdList(hdNormalEmpId.Value);
                //辅助部门不能变更
                string sqlCommandText = @"Select A.EM_ID, A.Code as ECode,A.Name As EName, E.FullName As UName, E.ID As UID, D.Name As PName, D.ID As PID, 
									F.Name As JobName, F.ID As JobID, G.Name As JobLevelName, G.ID As JobLevelID, I.Title As SpecialityName,
									I.Code As SpecialityID,@@ As PosPropertyName 
									From HM_Employees A
									Inner Join HM_EM_WorkInfo B On A.EM_ID = B.EM_ID
									Inner Join ORG_Position_Employee C On A.EM_ID = C.EmID
									Inner Join Org_Position D On C.PositionID = D.ID
									Inner Join Org_Unit E On D.UnitID= E.ID                                    
									Left Outer Join ORG_Job F ON D.JobID= F.ID And F.IsDelete = 0
									Left Outer Join ORG_JobClass G ON B.GradeID = G.ID And G.IsDeleted = 0
									Left Outer Join HM_EM_Speciality_Employee H ON H.EM_ID = A.EM_ID
									Left Outer Join v_HM_EM_TitleCode I ON I.Code = H.SpecialityID
									Left Join HR_Base_PublicCode J ON J.FID = D.Type
									Where A.Status = 1
									And C.IsPrimary = 1 
									And D.IsDelete = 0
									And E.StatusID = 1
									";
                switch (base.CultureName.ToLower())
                {
                    case "zh-cht":
                        sqlCommandText = sqlCommandText.Replace("@@", "J.FName_CHT");
                        break;
                    case "en":
                        sqlCommandText = sqlCommandText.Replace("@@", "J.FName_EN");
                        break;
                    default:
                        sqlCommandText = sqlCommandText.Replace("@@", "J.FName");
                        break;
                }
                sqlCommandText = sqlCommandText + " And A.EM_ID IN (" + str_Id + ")";

                sqlCommandText = sqlCommandText + " And A.EM_ID not in (select em_id from Wf_biz_RedployInfo where IsValidStatus = 0 and EM_ID IN (" + str_Id + "))";
                sqlCommandText = sqlCommandText + " And A.em_id not in (select em_id from wf_biz_transferoutinfo where istransferin=0 and em_id in (" + str_Id + "))";//过滤调入状态未确定的离职调入记录

                DbUtils.RunSelectCommand(sqlCommandText, out dt);
            }
            // Caches the result in the field for the rest of the request, which lets
            // lbSelect_Click skip a second query, and copies it into the session.
            dataSource = dt;
            Session["redeploydatatable"] = dataSource;
            return dt;

        }

        /// <summary>
        /// Rebuilds the active tab from the ids the hidden fields hold at postback time. Tab "0"
        /// goes through the grid's data source event; tab "1" re-queries with IsFirstLoad false.
        /// </summary>
        private void lbDelete_Click(object sender, EventArgs e)
        {
            if (hdTabIndex.Value == "0")
            {
                dgItemList.DataBind();
            }
            else if (hdTabIndex.Value == "1")
            {
                // Reassigning the sheet here replaces the empty table that Page_Load bound earlier
                // in this request.
                dataSource = GetSpreadList(false);
                this.KDSpread1.DataSource = dataSource;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the click, data source and Load
            // handlers are attached before Load is raised.
            base.OnInit(e);
        }

        /// <summary>
        /// Connects the controls to their handlers. Page_Load is attached as a Load handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
            this.lbSetPosition.Click += new System.EventHandler(this.lbSetPosition_Click);
            this.lbDelete.Click += new EventHandler(this.lbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Loads the chosen employees into the active tab. On tab "0" it also pre-fills the hidden
        /// date fields from the first employee's work record.
        /// </summary>
        private void lbSelect_Click(object sender, EventArgs e)
        {
            #region 处理得到数据

            if (hdTabIndex.Value == "0")
            {
                // Rebinding the grid may set dataSource through GetDataSource. The null check
                // below loads it directly if that did not happen.
                dgItemList.DataBind();

                #region 添加提示
                if (dataSource == null)
                {
                    dataSource = GetDataSource();
                }
                // Only the first row is used, so with several employees selected, the date
                // defaults come from the first one alone.
                if (dataSource.Rows.Count > 0)
                {
                    DataRow dr = dataSource.Rows[0];
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo workInfo = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(new Guid(dr["em_id"].ToString()));
                    // The entry dates are formatted without the MinValue test used below for
                    // InJobDate and EnterGroupDate.
                    hdoldentercompanyDate.Value = workInfo.EnterDate.ToShortDateString();
                    hdoldenterdepartmentDate.Value = workInfo.EnterDeptDate.ToShortDateString();
                    DateTime inDate = workInfo.InJobDate;
                    if (inDate == DateTime.MinValue)
                    {
                        hdInJobDate.Value = "";
                    }
                    else
                    {
                        hdInJobDate.Value = inDate.ToShortDateString();
                    }

                    // The level start date is cleared for each new selection rather than taken
                    // from the record.
                    hdInJobLevelDate.Value = "";

                    DateTime enterGroup = workInfo.EnterGroupDate;
                    if (enterGroup == DateTime.MinValue)
                    {
                        hdEnterGroupDate.Value = "";
                    }
                    else
                    {
                        hdEnterGroupDate.Value = enterGroup.ToShortDateString();
                    }
                }

                #endregion
            }
            else if (hdTabIndex.Value == "1")
            {
                // Tab "1" is loaded from hdAdvancedEmpId, with the defaults from AdjustDataTable.
                dataSource = GetSpreadList(false);
                this.KDSpread1.DataSource = dataSource;
            }
            #endregion
        }

        /// <summary>
        /// Submits a position change for each tab "0" employee who is not already in the target
        /// position. Employees already in it are kept in the grid and reported. The form is reset
        /// when everyone is submitted or when any step throws.
        /// </summary>
        private void lbSave_Click(object sender, EventArgs e)
        {
            // Re-queries by hdNormalEmpId, so employees who have become inactive, or who are
            // excluded by the pending-record filters since selection, drop out here.
            System.Data.DataTable dt = GetDataSource();



            // No rows means nothing to submit; the alert is emitted through ltScript and the
            // handler stops.
            if (dt.Rows.Count <= 0)
            {
                ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetJSResource("没有选择职员或者选中的职员已经被删除，请重新选择职员！", "009019053980") + "');";
                return;
            }
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position = null;
            if (hdPositionId.Value != null && hdPositionId.Value != string.Empty)
            {
                Guid posiId = new Guid(hdPositionId.Value);
                position = new Position(posiId);
                // Quotes are stripped for IsEnableToAddEmp, so "'a','b'" is passed as "a,b".
                string emCode = hdNormalEmpId.Value;
                emCode = emCode.Replace("'", "");
                string check = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.IsEnableToAddEmp(posiId, emCode, "", "");
                // A non-empty result is the detail text for the "提交失败，职位超过编制。" warning, and no
                // employee is submitted.
                if (check.Length > 0)
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交失败，职位超过编制。", "009019032157"), check));

                    return;
                }
            }
            else
            {
                // Without a target position nothing is submitted, because every request needs the
                // after-change position.
                ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("异动后的职位不能为空！", "009019032147") + "');";
                return;
            }

            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jobLevel = null;
            // "nolevel" is the placeholder item added by lbSetPosition_Click, so choosing it means
            // no after-change level is sent.
            if (ddlJobLevel.SelectedValue != "nolevel" && ddlJobLevel.SelectedValue != "" && ddlJobLevel.SelectedValue != null)
            {
                jobLevel = new JobLevel(new Guid(ddlJobLevel.SelectedItem.Value));
            }

            // -1 marks pay as not entered, and the matching variable is then left out of the
            // request. Entered values are meant to fall in 0–999999999, as the range validators'
            // messages state.
            decimal oldpay = new decimal(-1);
            if (txtOldCompensation.Text != null && txtOldCompensation.Text != string.Empty)
            {
                oldpay = decimal.Parse(txtOldCompensation.Text);
            }

            decimal newpay = new decimal(-1);
            if (txtNewCompensation.Text != null && txtNewCompensation.Text != string.Empty)
            {
                newpay = decimal.Parse(txtNewCompensation.Text);
            }


            // jjj counts submitted employees and ddd collects their names. abc counts skipped
            // employees, bbb collects their quoted ids and strRuturn their names, and ccc builds
            // the final message.
            int jjj = 0;
            string bbb = string.Empty;
            int abc = 0;
            string ccc = string.Empty ;
            string newCcc ;
            System.Text.StringBuilder strRuturn = new System.Text.StringBuilder();
            //已经选择过的职务            
            System.Data.DataTable selctedChangePosition = new System.Data.DataTable();
            // Employees already assigned to the target position. Their rows are skipped rather
            // than submitted.
            selctedChangePosition = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetEmpByPositionId(new Guid(hdPositionId.Value));
            string ddd = string.Empty;
            try
            {
                // Runs inside the try, so if it throws, the form is reset and the error message is
                // shown before any request is made.
                CheckProcess();
                DataTable variants = ProcessFormKeyData.GetProcessVariants(ProcessId);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    bool fff = false;
                    if (selctedChangePosition != null)
                    {
                        // Matches the grid row to the position's employees by EMID. A match means
                        // the employee already holds the target position.
                        DataRow[] dr = selctedChangePosition.Select("EMID='" + dt.Rows[i]["EM_ID"].ToString() + "'");

                        if (dr != null && dr.Length > 0)
                        {
                            strRuturn.Append(dr[0]["Name"].ToString() + "\r\n");
                            if (bbb != string.Empty)
                            {
                                bbb += ",";
                            }
                            // The skipped ids are kept quoted and comma-separated, in the same
                            // format hdNormalEmpId uses, so they can be written back to it below.
                            bbb += "'" + dr[0]["EMID"].ToString().Trim() + "'";
                            abc = abc + 1;
                            fff = true;
                        }
                    }
                    if (!fff)
                    {

                        IProcessData data;
                        // A new process data object is created for each employee, so each
                        // submission becomes its own request.
                        data = ProcessDataFactory.CreateProcessData(ProcessId.ToString());

                        string aaa = dt.Rows[i]["EName"].ToString();
                        ddd += aaa + "\r\n";

                        // Paired calls write the display text and the id of the same process
                        // variable; the variable names must match those returned in variants for
                        // ProcessId.
                        SetProcessData(variants, "异动对象", aaa, data);
                        SetProcessDataID(variants, "异动对象", dt.Rows[i]["EM_ID"].ToString(), data);
                        SetProcessData(variants, "异动类型", txtselecttype.Text, data);
                        SetProcessDataID(variants, "异动类型", hdselecttype.Value, data);

                        SetProcessData(variants, "异动对象异动后的职位", position.Name, data);
                        SetProcessDataID(variants, "异动对象异动后的职位", position.ID.ToString(), data);

                        SetProcessData(variants, "异动对象异动前的职位", dt.Rows[i]["PName"].ToString(), data);
                        SetProcessDataID(variants, "异动对象异动前的职位", dt.Rows[i]["PID"].ToString(), data);
                        // The after-change level is sent only if one was chosen, and the
                        // before-change level only if the employee has one.
                        if (jobLevel != null)
                        {
                            SetProcessData(variants, "异动对象异动后的职级", jobLevel.Name, data);
                            SetProcessDataID(variants, "异动对象异动后的职级", jobLevel.ID.ToString(), data);
                        }

                        if (dt.Rows[i]["JobLevelID"] != System.DBNull.Value)
                        {
                            SetProcessData(variants, "异动对象异动前的职级", dt.Rows[i]["JobLevelName"].ToString(), data);
                            SetProcessDataID(variants, "异动对象异动前的职级", dt.Rows[i]["JobLevelID"].ToString(), data);
                        }
                        if (hdSpecialityId.Value != null && hdSpecialityId.Value != string.Empty)
                        {
                            Guid specialityptId = new Guid(hdSpecialityId.Value);
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality speciality = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality(specialityptId);
                            SetProcessData(variants, "异动对象异动后的职称", speciality.Name, data);
                            SetProcessDataID(variants, "异动对象异动后的职称", hdSpecialityId.Value, data);
                        }
                        if (dt.Rows[i]["SpecialityID"] != System.DBNull.Value)
                        {
                            SetProcessData(variants, "异动对象异动前的职称", dt.Rows[i]["SpecialityName"].ToString(), data);
                            SetProcessDataID(variants, "异动对象异动前的职称", dt.Rows[i]["SpecialityID"].ToString(), data);
                        }

                        // Pay values are sent only when entered, since the -1 marker stands for a
                        // blank box.
                        if (oldpay != new decimal(-1))
                        {
                            SetProcessData(variants, "异动对象异动前的薪资", oldpay.ToString(), data);
                        }

                        if (newpay != new decimal(-1))
                        {
                            SetProcessData(variants, "异动对象异动后的薪资", newpay.ToString(), data);
                        }

                        // The application date goes through SetTempValue, unlike the other fields,
                        // which go through SetProcessData.
                        data.SetTempValue("申请日期", hdApplyDate.Value);
                        if (hdEffectDate.Value != null && hdEffectDate.Value != string.Empty)
                        {
                            SetProcessData(variants, "拟生效日期", hdEffectDate.Value, data);
                        }
                        // The salary sync date uses hdSalaryDate only when the profile flag is "Y"
                        // and a date was given; otherwise it repeats the effective date. For
                        // example, with the flag "N", an effective date of today gives a sync date
                        // of today.
                        if (hdIsSalaryDate.Value == "Y" && hdSalaryDate.Value != "")
                        {
                            SetProcessData(variants, "同步工资生效日期", hdSalaryDate.Value, data);
                        }
                        else
                        {
                            SetProcessData(variants, "同步工资生效日期", hdEffectDate.Value, data);
                        }

                        SetProcessData(variants, "入司日期", hdentercompanyDate.Value, data);

                        SetProcessData(variants, "入部门日期", hdenterdepartmentDate.Value, data);

                        SetProcessData(variants, "开始担任当前职务日期", hdInJobDate.Value, data);

                        SetProcessData(variants, "担任当前职级日期", hdInJobLevelDate.Value, data);

                        // Line breaks are removed so the reason is stored as one line.
                        string aa = txtReason.Text.Replace("\n", "").Replace("\r", "");
                        SetProcessData(variants, "具体原因", aa, data);


                        Kingdee.ERP.HRMS.Base.Workflow.ServiceOperation so = new Kingdee.ERP.HRMS.Base.Workflow.ServiceOperation(data, Service);


                        // Each Submit is separate, and nothing in this handler reverses
                        // submissions already made if a later employee throws.
                        so.Submit();


                        jjj = jjj + 1;

                    }
                }

            }
            catch (Exception ex)
            {
                // On any failure the whole form is cleared and the selection emptied, and the
                // exception message is shown as detail under "提交失败".
                hdNormalEmpId.Value = "";
                dgItemList.DataBind();
                txtJob.Text = "";
                txtNewCompensation.Text = "";
                txtOldCompensation.Text = "";
                txtPosition.Text = "";
                txtReason.Text = "";
                txtSpeciality.Text = "";
                txtUnit.Text = "";
                txtselecttype.Text = "";
                hdselecttype.Value = "";
                hdApplyDate.Value = System.DateTime.Now.ToShortDateString();
                hdEffectDate.Value = System.DateTime.Now.ToShortDateString();
                hdPositionId.Value = "";
                hdSpecialityId.Value = "";
                ddlJobLevel.Items.Clear();

                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 提交失败！ ", "009019031946"), ex.Message));
                return;
            }



            // An empty bbb means no employee was skipped, so the form is reset for a new change.
            if (bbb == string.Empty)
            {

                hdNormalEmpId.Value = "";
                dgItemList.DataBind();

                txtJob.Text = "";
                txtNewCompensation.Text = "";
                txtOldCompensation.Text = "";
                txtPosition.Text = "";
                txtReason.Text = "";
                txtSpeciality.Text = "";
                txtUnit.Text = "";
                txtselecttype.Text = "";
                hdselecttype.Value = "";
                hdApplyDate.Value = System.DateTime.Now.ToShortDateString();
                hdEffectDate.Value = System.DateTime.Now.ToShortDateString();
                hdPositionId.Value = "";
                hdSpecialityId.Value = "";
                ddlJobLevel.Items.Clear();
            }
            else
            {
                // Only the skipped employees stay selected, so the grid then lists just the ones
                // that were not submitted.
                hdNormalEmpId.Value = bbb;
            }
            dgItemList.DataBind();

            // The summary joins the success part and the skip part. For example, 3 rows with 1
            // already in the position give "2" in the success line and "1" in the skip line, each
            // followed by the names.
            if (ddd != string.Empty)
            {
                newCcc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("{0}个职员提交成功,将在生效日期正式生效！情况如下：", "009019032193");
                newCcc = string.Format(newCcc, jjj.ToString());
                ccc += newCcc + "\r\n" + ddd;
            }

            if (strRuturn.ToString() != string.Empty)
            {
                newCcc = Kingdee.ERP.HRMS.Common.HRResource.GetResource("{0}个职员提交失败，因为这些人已经在异动的职位上了，不可以提交！情况如下：", "009019032191");
                newCcc = string.Format(newCcc, abc.ToString());
                ccc += newCcc + "\r\n" + strRuturn.ToString();
            }
            // The notice is shown only if at least one employee was submitted or skipped.
            if (ccc != string.Empty)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("notice", Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交已经结束，请点击“高级”！", "009019032192"), ccc));

            }

        }

        /// <summary>
        /// Left empty; this page fills process data in lbSave_Click instead of through this
        /// override.
        /// </summary>
        protected override void PutData(int index, Kingdee.ERP.HRMS.Base.Workflow.IProcessData data)
        {

        }

        /// <summary>
        /// Fills the target position fields from hdPositionId and rebuilds the level list from the
        /// position's job. Nothing changes if no position id is set.
        /// </summary>
        private void lbSetPosition_Click(object sender, EventArgs e)
        {
            if (hdPositionId.Value != null && hdPositionId.Value != string.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(new Guid(hdPositionId.Value));
                txtPosition.Text = pos.Name;
                txtUnit.Text = pos.OrganizationalUnit.FullName;
                txtA_PositionProperty.Text = pos.PositionTypeName;//职位分类属性※岗位分类※职位类别
                ddlJobLevel.Items.Clear();
                // "nolevel" is always the first item, so the list has a "not chosen" entry even
                // when the job has no levels, and lbSave_Click treats it as no level.
                System.Web.UI.WebControls.ListItem unselectedItem = new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("---未选---", "009019027601"), "nolevel");
                ddlJobLevel.Items.Add(unselectedItem);
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Job job = pos.Job;
                // Without a job, the job box is cleared and only the placeholder level remains.
                if (job != null)
                {
                    this.txtJob.Text = job.Name;
                    ArrayList jobLevels = job.JobLevels;
                    // Each level is listed under its name with its Guid as the value, which
                    // lbSave_Click parses back into a JobLevel.
                    foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jobLevel in jobLevels)
                    {
                        this.ddlJobLevel.Items.Add(new ListItem(jobLevel.Name, jobLevel.ID.ToString()));
                    }
                }
                else
                {
                    this.txtJob.Text = string.Empty;
                }
            }



        }
    }
}
