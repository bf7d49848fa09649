/*
 * Builds a recruitment applicant report from a saved query scheme, chosen by the Type request
 * value, and shows it in a print grid. On the first request Page_Load asks GetDataSource for a
 * table. It ends the response with a notice if the query failed or returned nothing, and otherwise
 * sets the grid's column layout from the column names. GetDataSource takes the scheme's SQL,
 * expands job-grade filters through HandleSql and adds filters parsed from a pipe-separated
 * criteria string. It also adds the user's permitted-unit clause, which is built once and cached
 * in ViewState. It then runs the query and appends a subtotal row that counts distinct applicants.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;
using Kingdee.ERP.HRMS.WebUI;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    public class RecruitReport : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// This is the grid that renders the report; Page_Load sets its data source, headers,
        /// widths and fixed and hidden columns.
        /// </summary>
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// This is the 1-based position of the appended subtotal row, set only when the query
        /// returned rows.
        /// </summary>
        protected int LastRow;

        /// <summary>
        /// 已授权的单位列表
        /// </summary>
        private string _unitCodeConditon
        {
            get
            {
                // The clause is built once per page and kept in ViewState, so later reads and
                // postbacks skip the permission lookup.
                if (this.ViewState["code"] != null)
                    return (string)this.ViewState["code"];
                else
                {
                    // The fixed function id selects which of the user's permission ranges are
                    // read.
                    Guid functionId = new Guid("ef919f24-ba62-4c8b-a0d6-1bc4c6c26216");
                    string[] unitCodes = WebUtils.GetUserPermissionRanges(functionId);
                        // The clause starts with the always-false 1=2 so that each permitted unit
                        // can be OR-ed on, and having no permissions gives a clause that matches
                        // nothing. For units "01" and "0203" the result is ( 1=2 or ...UnitCode
                        // like '01%' or ...UnitCode like '0203%' ).
                        string _unitCodeConditon = " (1=2";
                        foreach (string unit in unitCodes)
                        {
                            // Each code is used as a prefix, so a permitted unit also covers every
                            // code that starts with it.
                            _unitCodeConditon += " or V_RECReport_Type.UnitCode like '" + unit + "%' ";
                        }
                        _unitCodeConditon += ")";

                    this.ViewState["code"] = _unitCodeConditon;
                    return _unitCodeConditon;
                }
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RecruitReport), true);

            MyBanner1.text = HRResource.GetResource("应聘人员综合报表", "009039047427");
            // The report is built only on the first request; postbacks rely on the grid's
            // preserved state.
            if (!IsPostBack)
            {
                string expMsg;
                // expMsg is "" on success; on a query failure it holds the exception text and dt
                // is null.
                DataTable dt = GetDataSource(out expMsg);
                
                string script = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                // Response.End stops the request here, so a null dt from a failed query never
                // reaches the row count below.
                if (expMsg != "")
                {
                    script += ShowMessage.ShowMsgCloseWindow("notice",HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009039047432"),expMsg);
                    Response.Write(script);
                    Response.End();
                }
                // When the query finds data, a subtotal row is also added, so any real result has
                // at least two rows.
                if (dt.Rows.Count < 1)
                {
                    script += ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009039047428"), "");
                    Response.Write(script);
                    Response.End();
                }
                myLedger.DataSource = dt;

                // Column names become pipe-separated header and width lists, one entry per column
                // in table order.
                string header = "";
                string width = "";
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    header += dt.Columns[i].ColumnName;
                    header += "|";

                    // Names of up to 11 characters get 20 width units per character and longer
                    // names get 9. For example, a 4-character name gives 80 and a 12-character
                    // name gives 108.
                    if (dt.Columns[i].ColumnName.Length <= 11)
                        width += (dt.Columns[i].ColumnName.Length * 20).ToString();
                    else
                        width += (dt.Columns[i].ColumnName.Length * 9).ToString();
                    width += "|";
                }


                // The value 3 matches the three applicant columns that GetDataSource inserts at
                // the front of the select list.
                myLedger.HideColsCount = 3;
                myLedger.FixedCols = 5;
                myLedger.ShowOrder = true;
                myLedger.Tag = HRResource.GetResource("应聘人员综合报表", "009039047427");
                myLedger.HeaderText = header;
                // The trailing pipe is cut for the field and width lists, while HeaderText keeps
                // it.
                myLedger.FieldText = header.Substring(0, header.Length - 1);
                myLedger.ItemWidthText = width.Substring(0, width.Length - 1);
            }
        }

        /// <summary>
        /// Returns the report table, or null with expMsg set when the query fails. Errors raised
        /// before the try block, such as while parsing the scheme or the dates, are not caught
        /// here.
        /// </summary>
        private DataTable GetDataSource(out string expMsg)
        {                
            string sql;
            string whereStr;
            // The Type request value picks which saved query scheme supplies the base SQL and the
            // advanced criteria.
            SchemaSession  session = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            XmlDocument xd = session.SchemaContent;
            SchemaContentParser sc = new SchemaContentParser(xd,true);
            sql = sc.Sql;
            sql = HandleSql(sql);
            // The Advance node's text is the pipe-separated criteria string that is indexed as whe
            // below.
            whereStr = sc.Advance.InnerText;
            
            // These case-sensitive searches for the upper-case keywords decide whether the filters
            // are joined with " and " or start a new WHERE, and where they are inserted.
            bool exitWhere = sql.IndexOf("WHERE") == -1 ? false : true;
            bool exitOrder = sql.IndexOf("ORDER") == -1 ? false : true;
            string content = " V_RECReport_Type.ApplicantID,V_RECReport_Type.IdentityTypeCode,V_RECReport_Type.ApplicantName,";
            // The value 7 is the length of "SELECT ", so the three applicant columns become the
            // first columns of the result.
            sql = sql.Insert(sql.IndexOf("SELECT") + 7, content);

            //处理whereStr
            string[] whe = whereStr.Split('|');
            // Every criteria field has its quotes doubled so it can sit inside SQL string
            // literals.
            for (int j = 0; j < whe.Length; j++)
                whe[j] = whe[j].Replace("'", "''");
            StringBuilder whereStrContent = new StringBuilder();
            // The end day is moved one day forward so that the < comparisons below include the
            // whole end day; an end of day 10 becomes day 11. ToShortDateString formats it in the
            // current culture.
            whe[2] = DateTime.Parse(whe[2]).AddDays(1).ToShortDateString();
            
            bool isOneCondition;
            // whe[0] picks the date filter: "0" filters on ApplyDate, "1" on InPositionDate, and
            // any other value on positions whose recruitment needs were approved in the range.
            switch(whe[0])
            {
                case "0":
                    whereStrContent.Append(" V_RECReport_Type.ApplyDate>='" + whe[1] + "' and V_RECReport_Type.ApplyDate<'" + whe[2] + "' and ");
                    break;
                case "1":
                    whereStrContent.Append(" V_RECReport_Type.InPositionDate>='" + whe[1] + "' and V_RECReport_Type.InPositionDate<'" + whe[2] + "' and ");
                    break;
                default:
                    whereStrContent.Append(GetPosRequireCondition(whe[1],whe[2]));
                    break;
            }
            // whe[3] picks the scope. "0" uses the position list in whe[5]. "1" uses the unit, job
            // and job-category lists in whe[8], whe[11] and whe[14], each enabled by a "1" flag in
            // whe[6], whe[9] and whe[12]. A multi-value list such as "p1,p2,p3" becomes
            // (PositionID='p1' or PositionID='p2' or PositionID='p3') and.
            switch(whe[3])
            {
                case "0":
                    if (whe[5] != "")
                    {
                        string[] ps = whe[5].Split(',');
                        if (ps.Length == 1)
                            whereStrContent.Append(" V_RECReport_Type.PositionID='" + ps[0] + "' and ");
                        else
                        {
                            for (int i = 0; i < ps.Length; i++)
                            {
                                if (i == 0)
                                    whereStrContent.Append(" (V_RECReport_Type.PositionID='" + ps[i] + "' or ");
                                else if (i == ps.Length - 1)
                                    whereStrContent.Append(" V_RECReport_Type.PositionID='" + ps[i] + "') and ");
                                else
                                    whereStrContent.Append(" V_RECReport_Type.PositionID='" + ps[i] + "' or ");
                            }
                        }
                    }
                    break;
                case "1":
                    if (whe[6] == "1" && whe[8] != "")//单位
                    {
                        string[] ps = whe[8].Split(',');
                        // Unit codes are matched as prefixes with like, unlike the id lists, which
                        // use equality.
                        if (ps.Length == 1)
                            whereStrContent.Append(" V_RECReport_Type.UnitCode like'" + ps[0] + "%' and ");
                        else
                        {
                            for (int i = 0; i < ps.Length; i++)
                            {
                                if (i == 0)
                                    whereStrContent.Append(" (V_RECReport_Type.UnitCode like'" + ps[i] + "%' or ");
                                else if (i == ps.Length - 1)
                                    whereStrContent.Append(" V_RECReport_Type.UnitCode like'" + ps[i] + "%') and ");
                                else
                                    whereStrContent.Append(" V_RECReport_Type.UnitCode like'" + ps[i] + "%' or ");
                            }
                        }
                    }
                    if (whe[9] == "1" && whe[11] != "")//职位
                    {
                        string[] ps = whe[11].Split(',');
                        if (ps.Length == 1)
                            whereStrContent.Append(" V_RECReport_Type.JobID='" + ps[0] + "' and ");
                        else
                        {
                            for (int i = 0; i < ps.Length; i++)
                            {
                                if (i == 0)
                                    whereStrContent.Append(" (V_RECReport_Type.JobID='" + ps[i] + "' or ");
                                else if (i == ps.Length - 1)
                                    whereStrContent.Append(" V_RECReport_Type.JobID='" + ps[i] + "') and ");
                                else
                                    whereStrContent.Append(" V_RECReport_Type.JobID='" + ps[i] + "' or ");
                            }
                        }
                    }
                    if (whe[12] == "1" && whe[14] != "")//职位系列
                    {
                        string[] ps = whe[14].Split(',');
                        if (ps.Length == 1)
                            whereStrContent.Append(" V_RECReport_Type.JobCategoryID='" + ps[0] + "' and ");
                        else
                        {
                            for (int i = 0; i < ps.Length; i++)
                            {
                                if (i == 0)
                                    whereStrContent.Append(" (V_RECReport_Type.JobCategoryID='" + ps[i] + "' or ");
                                else if (i == ps.Length - 1)
                                    whereStrContent.Append(" V_RECReport_Type.JobCategoryID='" + ps[i] + "') and ");
                                else
                                    whereStrContent.Append(" V_RECReport_Type.JobCategoryID='" + ps[i] + "' or ");
                            }
                        }
                    }
                    break;
            }
            // whe[15] is also the suffix of the view that is queried. For "0", the twelve flags
            // whe[16]..whe[27] each add a Status value; flags set at 16 and 18 give (Status=0 or
            // Status=2) and. For "1", the filter is a single phase type.
            switch (whe[15])
            {
                case "0":
                    isOneCondition = true;
                    for (int k=0;k<12;k++)
                    {
                        if (whe[16 + k] == "1")
                        {
                            if (isOneCondition)
                            {
                                whereStrContent.Append("(V_RECReport_Type.Status=" + k);
                                isOneCondition = false;
                            }
                            else
                                whereStrContent.Append(" or V_RECReport_Type.Status=" + k);
                        }
                    }
                    if (!isOneCondition)
                        whereStrContent.Append(") and ");
                    break;
                case "1":
                    if (whe[28] != "")
                        whereStrContent.Append(" V_RECReport_Type.PhaseTypeID='" + whe[28] + "' and ");
                    break;
            }

            // The plan and activity lists, in whe[31] and whe[34] with flags in whe[29] and
            // whe[32], apply only to the "0" view.
            if (whe[15] == "0")
            {
                if (whe[29] == "1" && whe[31] != "")
                {
                    string[] ps = whe[31].Split(',');
                    if (ps.Length == 1)
                        whereStrContent.Append(" V_RECReport_Type.PlanID='" + ps[0] + "' and ");
                    else
                    {
                        for (int i = 0; i < ps.Length; i++)
                        {
                            if (i == 0)
                                whereStrContent.Append(" (V_RECReport_Type.PlanID='" + ps[i] + "' or ");
                            else if (i == ps.Length - 1)
                                whereStrContent.Append(" V_RECReport_Type.PlanID='" + ps[i] + "') and ");
                            else
                                whereStrContent.Append(" V_RECReport_Type.PlanID='" + ps[i] + "' or ");
                        }
                    }
                }
                if (whe[32] == "1" && whe[34] != "")
                {
                    string[] ps = whe[34].Split(',');
                    if (ps.Length == 1)
                        whereStrContent.Append(" V_RECReport_Type.ActivityID='" + ps[0] + "' and ");
                    else
                    {
                        for (int i = 0; i < ps.Length; i++)
                        {
                            if (i == 0)
                                whereStrContent.Append(" (V_RECReport_Type.ActivityID='" + ps[i] + "' or ");
                            else if (i == ps.Length - 1)
                                whereStrContent.Append(" V_RECReport_Type.ActivityID='" + ps[i] + "') and ");
                            else
                                whereStrContent.Append(" V_RECReport_Type.ActivityID='" + ps[i] + "' or ");
                        }
                    }                   
                }
            }
            string tmpWhere = whereStrContent.ToString();
            // Every fragment above ends in "and ", so the permission clause closes that chain. The
            // clause is appended in every case.
            if (tmpWhere.EndsWith("and "))
                tmpWhere = tmpWhere + _unitCodeConditon;
            else
            {
                if (exitWhere)
                    tmpWhere = tmpWhere + " and " + this._unitCodeConditon;
                else
                    tmpWhere = tmpWhere + _unitCodeConditon;
            }
            // The filters either start a new WHERE or, when the scheme SQL already has one, are
            // joined to it with " and ".
            if (!exitWhere)
            {
                if (tmpWhere.Length > 0)
                    tmpWhere = " WHERE " + tmpWhere;
            }
            else
                tmpWhere = " and " + tmpWhere;

            //处理Order By问题
            if (!exitOrder)
            {
                // Without an ORDER clause the filters go at the end, followed by a default sort on
                // unit code and then position code. Otherwise they are inserted just before ORDER.
                sql = sql.Insert(sql.Length, tmpWhere);
                string order = " ORDER by V_RECReport_Type.UnitCode,V_RECReport_Type.PositionCode";
                sql = sql.Insert(sql.Length, order);
            }
            else
                sql = sql.Insert(sql.IndexOf("ORDER"), tmpWhere);

            // The placeholder view name gets the whe[15] suffix, including the name inside the
            // permission clause; "0" gives V_RECReport_Type0.
            sql = sql.Replace("V_RECReport_Type", "V_RECReport_Type" + whe[15]);
            
            expMsg = "";
            try
            {
                DataTable dt;
                int fromIndex = sql.IndexOf("FROM");
                // The extra column is inserted before FROM, so it becomes the last select-list
                // column. Its alias is localized header text.
                if (whe[15] == "0")//岗位应聘人员
                    sql = sql.Insert(fromIndex, ",V_RECReport_Type0.AppStatus as ["+HRResource.GetResource("应聘状态 ", "009039047429")+"] ");
                else if (whe[15] == "1")
                    sql = sql.Insert(fromIndex, ",V_RECReport_Type1.PhaseTypeName as [" + HRResource.GetResource("招聘阶段 ", "009039047233") + "] ");

                // The main query runs with read-uncommitted isolation.
                DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadUncommitted, out dt);
                if (dt.Rows.Count > 0)
                {
                    // At this point ORDER is always present, because it came from the scheme or
                    // was appended above. The count query reuses the FROM-to-ORDER part, so it
                    // applies the same filters without sorting.
                    fromIndex = sql.IndexOf("FROM");
                    int orderIndex = sql.IndexOf("ORDER");
                    sql = "select distinct V_RECReport_Type" + whe[15] + ".applicantid " + sql.Substring(fromIndex, orderIndex - fromIndex);
                    DataTable RTable;
                    DbUtils.RunSelectCommand(sql, out RTable);
                    // The subtotal row fills the three hidden columns with an empty Guid, 0 and
                    // "", puts the subtotal label in column 3 and the applicant count in column 4.
                    // For 37 distinct applicants the {0} in the text becomes 37. A table with
                    // fewer than five columns throws here, and the catch below handles it.
                    object[] row = new object[dt.Columns.Count];
                    row[0] = new Guid();
                    row[1] = 0;
                    row[2] = "";
                    row[3] = HRResource.GetResource("小计", "009039045598");
                    string rstr = HRResource.GetResource("应聘人数: {0} 人","009039047431");
                    rstr = string.Format(rstr, RTable.Rows.Count.ToString());
                    row[4] = rstr;
                    if (dt.Columns.Count > 5)
                    {                        
                        for (int i = 5; i < dt.Columns.Count; i++)
                        {
                            row[i] = null;
                        }
                    }
                    // This is the row count before the Add plus one, which is the 1-based index of
                    // the subtotal row.
                    LastRow = dt.Rows.Count + 1;
                    dt.Rows.Add(row);
                    return dt;
                }
                else
                    return dt;
            }
            catch (Exception ex)
            {
                // Any failure in building or running the queries is reported through expMsg, and
                // the method returns null.
                expMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 去除sql中V_RECReport_Type.JobGradeID关键字
        /// </summary>
        private string HandleSql(string sql)
        {
            // The method expects the grade filter as the column name, then operator text starting
            // 28 characters past the name up to the next quote, then a 36-character id. It removes
            // that filter and puts job conditions in its place.
            int index = sql.IndexOf("V_RECReport_Type.JobGradeID");
            if (index > -1)
            {
                int lastIndex = sql.IndexOf("'", index);
                string cri = sql.Substring(index + 28, lastIndex - index - 28);
                string JobGradeID = sql.Substring(lastIndex + 1, 36); //Guid占有36个字符

                sql = sql.Remove(index, cri.Length + 67);
                // This query finds the jobs linked to the grade through org_jobclass.
                string gradeSql = @"select distinct a.id
									from org_job a inner join org_jobclass b on a.id=b.jobid
										inner join org_jobgrade c on b.gradeid=c.id
									where c.id='{0}'";
                gradeSql = string.Format(gradeSql, JobGradeID.Replace("'", "''"));
                DataTable gradeTable;
                DbUtils.RunSelectCommand(gradeSql, out gradeTable);
                if (gradeTable != null && gradeTable.Rows.Count>0)
                {
                    if (gradeTable.Rows.Count == 1)
                        sql = sql.Insert(index, "(V_RECReport_Type.JobID" + cri + "'" + gradeTable.Rows[0][0].ToString() + "')");
                    else
                    {
                        // Several jobs become an OR group that reuses the operator: ( JobID='a' or
                        // JobID='b').
                        string tmpStr = "(";
                        for (int i = 0; i < gradeTable.Rows.Count; i++)
                        {
                            string id = gradeTable.Rows[i][0].ToString();
                            if (i == gradeTable.Rows.Count - 1)
                                tmpStr = tmpStr + " V_RECReport_Type.JobID" + cri + "'" + id + "')";
                            else
                                tmpStr = tmpStr + " V_RECReport_Type.JobID" + cri + "'" + id + "' or";
                        }
                        sql = sql.Insert(index, tmpStr);
                    }
                }
                else
                    sql = sql.Insert(index, "(1" + cri + "2)");
                // The method recurses until no grade filter is left. The inserted text never
                // contains the searched name, so each pass removes one occurrence.
                return HandleSql(sql);
            }
            else
                return sql;
        }

        /// <summary>
        /// Runs the query and keeps, in ht, the earliest Approvedate for each non-empty PositionID.
        /// Approvals on day 5 and day 3 for the same position leave day 3.
        /// </summary>
        private void HandlePosRequireDate(string sql, ref Hashtable ht)
        {
            DataTable positiondt;
            DbUtils.RunSelectCommand(sql, out positiondt);
            if (positiondt != null && positiondt.Rows.Count > 0)
            {
                foreach (DataRow dr in positiondt.Rows)
                {
                    string posid = dr["PositionID"].ToString();
                    if (posid != "")
                    {
                        DateTime approveDate = DateTime.Parse(dr["Approvedate"].ToString());
                        if (!ht.ContainsKey(posid))
                        {
                            ht.Add(posid, approveDate);
                        }
                        else
                        {
                            DateTime tDate = (DateTime)ht[posid];
                            if (tDate > approveDate)
                                ht[posid] = approveDate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 在fromDate和toDate之间(时间范围)相关招聘需求已通过审核职位
        /// </summary>
        private string GetPosRequireCondition(string fromDate, string toDate)
        {
            // The table maps a position id to its earliest approval date across all three sources.
            Hashtable ht = new Hashtable();
            
            //已通过审核招聘需求申请
            string sql = @"select a.PositionID,b.Approvedate from rec_reqposition a inner join rec_reqapplication b on a.reqappid=b.id
							where b.status=1 and b.Approvedate >='"+ fromDate +"' and b.Approvedate <'"+ toDate +"'";
            HandlePosRequireDate(sql,ref ht);
            //已通过审核人力资源计划
            sql = @"select a.PositionID,b.Approvedate from REC_HRPlanPosition a inner join REC_HRPlan b on a.HRPlanID=b.id
					where b.ApproveStatus=2 and b.Approvedate >='"+ fromDate +"' and b.Approvedate <'"+ toDate +"'";
            HandlePosRequireDate(sql,ref ht);
            //已通过审核招聘活动
            sql = @"select a.PositionID,c.Approvedate from REC_RecruitPosition a inner join REC_RecruitActivity b on a.ActivityID=b.ID
						inner join REC_RecruitPlan c on b.RecruitPlanID=c.id
						where c.ApproveStatus=2 and c.Approvedate >='"+ fromDate +"' and c.Approvedate <'"+ toDate +"'";
            HandlePosRequireDate(sql,ref ht);

            // With no approved positions in the range, the fragment matches nothing.
            if (ht.Count == 0)
                return " 1=2 and ";
            else
            {
                // Each position needs ApplyDate on or after its earliest approval. The trailing
                // (1=2) absorbs the final " or ". One position gives ((( PositionID='p' and
                // ApplyDate>='d') or (1=2)) and ApplyDate<='toDate') and.
                string conditions = "((";
                foreach (DictionaryEntry item in ht)
                {
                    string posid = (string)item.Key;
                    DateTime ddconditions = (DateTime)item.Value;
                    conditions += "(V_RECReport_Type.PositionID='" + posid + "' and V_RECReport_Type.ApplyDate>='" + ddconditions.ToShortDateString() + "') or ";
                }
                // toDate arrives already moved forward one day by GetDataSource, and here it is
                // compared with <=.
                conditions += "(1=2)) and V_RECReport_Type.ApplyDate<='" + toDate + "') and ";
                return conditions;
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent attaches Page_Load before the base initialization runs.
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
