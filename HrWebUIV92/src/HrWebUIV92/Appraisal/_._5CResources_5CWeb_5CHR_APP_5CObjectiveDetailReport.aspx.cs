/*
 * Shows objective appraisal results as a printable report, with a total row for each employee and
 * period. GetDataSource turns the saved query scheme chosen by Request["Type"] into SQL, adds the
 * user's permission ranges, organization units and period filters, and returns null if the query
 * fails. On the first request, Page_Load stops with an alert when the result is null or has no
 * rows. Otherwise it records the employee and period IDs in Session through SetSession, copies the
 * rows into a new table with a total row after each group, and hands that table to myLedger.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	///		ObjectiveDetailReport 的摘要说明。
	/// </summary>
	public class ObjectiveDetailReport : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;


		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ObjectiveDetailReport));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("业务目标考核结果查询", "009036042675");
			if (!IsPostBack) 
			{

                Kingdee.ERP.HRMS.KDHRWebControls.HRPrint ledger1 = myLedger;
                DataTable dt = GetDataSource();
                // Response.End ends the request here, so the code below never sees a null table. A
                // failed query is reported to the user as a query scheme that has to be rebuilt.
                if (null == dt)
                {
                    string s = "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009036041147") + "'); window.close();</script>";
                    Response.Write(s);
                    Response.End();
                }

                if (dt.Rows.Count <= 0)
                {
                    string s = "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009036042059") + "'); window.close();</script>";
                    Response.Write(s);
                    Response.End();
                }
                else
                {
                    SetSession(dt);
                }

                // Clone copies the columns only, so dtnew starts empty with the same schema as dt.
                DataTable dtnew = dt.Clone();

                // employeeid and periodid hold the key of the current group, and objectivetotal
                // holds its completion percentage. An empty periodid marks the first row.
                string employeeid = "";
                string periodid = "";
                decimal objectivetotal = 0m;
                // Groups are runs of adjacent rows with the same EM_ID and PeriodID, so the rows
                // must arrive sorted by these two columns, as the default order in GetDataSource
                // does. A scheme order that splits a run produces separate totals.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    
                    if (periodid == "")
                    {
                        employeeid = dr["EM_ID"].ToString();
                        periodid = dr["PeriodID"].ToString();
                        // The percentage is taken from the group's first row only, and later rows
                        // of the same group are copied without changing it. With ObjectiveTotal 45
                        // and SolutionScore 60, it is 45 / 60 * 100 = 75.00, shown as "75.00%".
                        objectivetotal = decimal.Parse(dr["ObjectiveTotal"].ToString());
                        if (decimal.Parse(dr["SolutionScore"].ToString()) == 0)
                        {
                           //除数为 0 跳过
                            objectivetotal = 0;
                        }
                        else
                        {
                            objectivetotal = Math.Round(objectivetotal / decimal.Parse(dr["SolutionScore"].ToString()) * 100, 2);
                        }

                        DataRow drnew = dtnew.NewRow();
                        
						foreach(DataColumn dc in dt.Columns)
						{
							drnew[dc.ColumnName] = dr[dc.ColumnName];
						}
                        dtnew.Rows.Add(drnew);
                    }
                    else if (periodid == dr["PeriodID"].ToString() && employeeid == dr["EM_ID"].ToString())
                    {
                        DataRow drnew = dtnew.NewRow();
						foreach(DataColumn dc in dt.Columns)
						{
							drnew[dc.ColumnName] = dr[dc.ColumnName];
						}
                        dtnew.Rows.Add(drnew);
                    }
                    else
                    {
                        // A new key closes the previous group. Its total row goes in first, then
                        // the current row starts the next group.
                        DataRow drtotal = dtnew.NewRow();
                        try
                        {
                            // The total row writes into columns named by localized resource texts.
                            // If the scheme did not select such a column, the assignment throws
                            // and the empty catch leaves that cell unset.
                            drtotal[Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元", "009036042053")] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计：", "009036042057");
                        }
                        catch { }

                        try
                        {
                            drtotal[Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标完成度", "009036042676")] = objectivetotal.ToString() + "%";
                        }
                        catch { }
                        dtnew.Rows.Add(drtotal);

                        periodid = dr["PeriodID"].ToString();
                        employeeid = dr["EM_ID"].ToString();
                        objectivetotal = decimal.Parse(dr["ObjectiveTotal"].ToString());
                        if (decimal.Parse(dr["SolutionScore"].ToString()) == 0)
                        {
                            //除数为 0 跳过
                            objectivetotal = 0;
                        }
                        else
                        {
                            objectivetotal = Math.Round(objectivetotal / decimal.Parse(dr["SolutionScore"].ToString()) * 100, 2);
                        }

                        DataRow drnew = dtnew.NewRow();
						foreach(DataColumn dc in dt.Columns)
						{
							drnew[dc.ColumnName] = dr[dc.ColumnName];
						}
						dtnew.Rows.Add(drnew);
                    }

                    // After the last row, the open group gets its total, so every group, including
                    // one with a single row, ends with a total row.
                    if( i == dt.Rows.Count - 1)
                    {
                        DataRow drtotal = dtnew.NewRow();
                        try
                        {
                            drtotal[Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元", "009036042053")] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计：", "009036042057");
                        }
                        catch { }
                        try
                        {
                            drtotal[Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标完成度", "009036042676")] = objectivetotal.ToString() + "%";
                        }
                        catch { }

                        dtnew.Rows.Add(drtotal);
                        objectivetotal = 0;
                    }
                }
            
                ledger1.DataSource = dtnew;
                string fldName = "";

                // Joins the column names with "|", for example "EM_ID|PeriodID|". HeaderText keeps
                // the trailing bar and FieldText drops it.
                for (int m = 0; m < dtnew.Columns.Count; m++)
                {                    
                    fldName += dtnew.Columns[m].ColumnName;
                    fldName += "|";
                }

                // The value 4 matches the fixed EM_ID, PeriodID, SolutionScore and ObjectiveTotal
                // columns that GetDataSource puts first when the scheme has its own select list.
                ledger1.HideColsCount = 4;
                ledger1.ShowOrder = true;
                ledger1.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("业务目标考核结果查询", "009036042675");
                ledger1.HeaderText = fldName;
                ledger1.FieldText = fldName.Substring(0, fldName.Length - 1);
            }

        }

        /// <summary>
        /// 将待显示的DataTable 用Session保存
        /// </summary>
        private void SetSession(DataTable dt)
        {
            // Builds two comma lists in row order and keeps duplicates, so the n-th employee ID
            // and the n-th period ID come from the same row.
            string ids = "";
            string periodids = "";
			for (int i = 0; i < dt.Rows.Count; i ++ )
            {
                if (ids != "")
                {
                    ids += ",";
                }
				ids += dt.Rows[i]["EM_ID"].ToString();
                if (periodids != "")
                {
                    periodids += ",";
                }
                periodids += dt.Rows[i]["PeriodID"].ToString();
            }
            // Both keys are reset first, so a list that comes out empty leaves an empty string
            // rather than an older value.
            Session["ResultEmployeeLists"] = "";
            Session["ResultPeriodLists"] = "";
            if (ids != "")
            {
                Session["ResultEmployeeLists"] = ids;
            }
            if (periodids != "")
            {
                Session["ResultPeriodLists"] = periodids;
            }
           
        }


        /// <summary>
        /// 查询员工的主职员工
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {

            #region 根据用户权限过滤员工
            //根据用户权限过滤员工
            string[] userPermissionRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("3D183818-B506-4B70-B468-344B07E0A730"));
            string strUserPermisionRangeFilter = "";
            int i = 0;
            // Each permission range becomes a UCode prefix match, and the matches are joined with
            // OR. Ranges "01" and "0203" give " AND ( ( UCode Like '01%')  OR  ( UCode Like
            // '0203%') )".
            for (i = 0; i < userPermissionRanges.Length; i++)
            {
                if (i == 0)
                {
                    strUserPermisionRangeFilter = " AND (";
                }
                else
                {
                    strUserPermisionRangeFilter += " OR ";
                }
                strUserPermisionRangeFilter = strUserPermisionRangeFilter + " ( UCode Like '" + EscapeSqlText(userPermissionRanges[i]) + "%') ";
            }
            if (strUserPermisionRangeFilter != "")
            {
                strUserPermisionRangeFilter += ")";
            }
            else
            {
                // With no ranges, the condition is always false, so the user gets no rows and sees
                // the no-result alert.
                strUserPermisionRangeFilter = " AND (1=2)";
            }
            #endregion

            string select, where, order;

            Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession schemaSession = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);

            // An empty scheme select list means every column. Otherwise four fixed columns come
            // first, because Page_Load reads EM_ID, PeriodID, SolutionScore and ObjectiveTotal
            // from every row.
            select = (schemaSession.SqlSelect == "") ? "*" : " EM_ID , PeriodID , SolutionScore ,ObjectiveTotal, " + schemaSession.SqlSelect;

            // Weight and finish-degree columns are turned into text with two decimals and a
            // percent sign, so 12.5 is shown as "12.50%".
            if(select.ToLower().IndexOf("v_report_objectivedetail.objectiveweightvalue") >= 0)
            {
                string strTemp = "CAST(CAST(V_Report_ObjectiveDetail.ObjectiveWeightValue AS numeric(28, 2)) AS nvarchar(28)) + '%'";
                select = select.Replace("V_Report_ObjectiveDetail.ObjectiveWeightValue",strTemp);
            }

            if(select.ToLower().IndexOf("v_report_objectivedetail.objectivefinishdegree") >= 0)
            {
                string strTemp = "CAST(CAST(V_Report_ObjectiveDetail.ObjectiveFinishDegree AS numeric(28, 2)) AS nvarchar(28)) + '%'";
                select = select.Replace("V_Report_ObjectiveDetail.ObjectiveFinishDegree",strTemp);
            }

            where = (schemaSession.SqlWhere == "") ? "1 <> 2" : schemaSession.SqlWhere;
            // The default order is what keeps each employee and period together for the totals in
            // Page_Load.
            order = (schemaSession.SqlOrder == "") ? " EM_ID,PeriodID " : " " + schemaSession.SqlOrder;

            //组织单元、统计范围
            string sqlJobWhere = schemaSession.SqlWhereAdvance;
            string advancewhere = sqlJobWhere;
            // SqlWhereAdvance holds parts separated by '~'. Part 2 is a comma list whose second
            // item is a ';' list of organization unit Guids, part 4 is a ';' list of period IDs,
            // and part 5 names the kind of period those IDs are. At least three parts are always
            // read, and more than three means part 5 must exist as well.
            string[] arrayJob = advancewhere.Split('~');
            string strJobArray = "";

            if (arrayJob[2].Length > 1)
            {

                string[] sAllJob = arrayJob[2].Split(',');
                strJobArray = sAllJob[1];

            }

            string filterobjectiveperiod = "";
            string filterperiod = "";
            string filterjob = "";
            string filterothertablejob ="";
            string filterothertablegather = "";
            if (arrayJob.Length > 3)
            {
                string fieldname = arrayJob[5];

                // "gatherperiod" sends the IDs to the AP_Periods.FGatherPeriodID filter; any other
                // name sends them to the PeriodID filter.
                if (fieldname == "gatherperiod")
                {
                    filterobjectiveperiod = arrayJob[4];
                }
                else
                {
                    filterperiod = arrayJob[4];
                }

                if (strJobArray != "")
                {
                    string[] jobs = strJobArray.Split(';');
                    string strcode = "";
                                
                    // Each unit is loaded by its Guid and its code becomes a UCode prefix match.
                    // The leading "or" is then cut and the whole set is wrapped in " and (...)".
                    for (int k = 0; k < jobs.Length; k++)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit ou =Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(jobs[k]));
                        strcode = ou.Code;
                        filterjob += "or UCode like '" + EscapeSqlText(strcode) + "%' ";
                    }

                    if(filterjob.StartsWith("or"))
                    {
                        filterjob = filterjob.Remove(0,2);
                    }
                    
                    //验证filterjob是否出现只有and and的过滤条件
                    if(filterjob.Length > 3)
                    {
                        filterjob = " and (" + filterjob + ") ";
                    }
                }


                 string strFilterObjectivePeriodId = GetFilterIdSQL(filterobjectiveperiod);
                 string strFilterPeriodId = GetFilterIdSQL(filterperiod);
                 // GetFilterIdSQL returns "''" for an empty list, which is only two characters, so
                 // the length check adds no period filter in that case.
                 if(strFilterObjectivePeriodId.Length > 3)
                 {
                     filterothertablegather = " and AP_Periods.FGatherPeriodID in ("+strFilterObjectivePeriodId+")";
                 }
                 if(strFilterPeriodId.Length > 3)
                 {
                     filterothertablejob = " and PeriodID in ("+strFilterPeriodId+") ";
                 }


            }

            string strSql = "";
            if (order != "")
            {
                // Filters are appended in a fixed order after the scheme WHERE, and each begins
                // with its own AND, so the scheme condition must be a complete expression. The
                // left join brings in ap_periods for the gather period filter.
                strSql = "SELECT " + select + " FROM V_Report_ObjectiveDetail left join ap_periods on V_Report_ObjectiveDetail.PeriodID = ap_periods.Id WHERE " + where + filterothertablegather + strUserPermisionRangeFilter + filterjob + filterothertablejob + " ORDER BY " + order;
            }
            else
            {
                strSql = "SELECT " + select + " FROM V_Report_ObjectiveDetail left join ap_periods on V_Report_ObjectiveDetail.PeriodID = ap_periods.Id WHERE " + where + filterothertablegather + strUserPermisionRangeFilter + filterjob + filterothertablejob;
            }

            try
            {
				DataTable dt =	Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Objective.GetObjectiveDataTable(strSql);
                return  dt ;
            }
            catch
            {
                // Any query error comes back as null, which Page_Load reports before ending the
                // response.
                return null;
            }
        }
        /// <summary>
        /// Turns "a;b" into "'a','b'" and escapes quotes in each ID. Blanks are trimmed only from
        /// the ends of the whole string.
        /// </summary>
        private string GetFilterIdSQL(string ids)
        {
            string strFilter = "";
            string strID = ids.Trim();
            string[] ids1 = strID.Split(';');
            for (int i = 0; i < ids1.Length; i++)
            {
                strFilter = strFilter + ",'" + EscapeSqlText(ids1[i]) + "'";
            }
            
            if(strFilter.StartsWith(","))
            {
                strFilter = strFilter.Remove(0,1);
            }
            return strFilter;
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so that a value stays inside its SQL string literal; null
            // becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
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
        }
        #endregion

    }
}
