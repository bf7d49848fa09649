/*
 * Builds and prints the report of employees and their appraisal solutions from the filter stored
 * in a schema session. GetDataSource takes the "|"-separated filter string, builds a WHERE clause
 * over the view v_HM_EM_Solution for one of two report types, and runs it. Page_Load binds the
 * result to the print control and derives header names and column widths from the returned
 * columns. An empty result or a failed query shows an alert and closes the window.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.SecuritySystem;

namespace HrWebUIV92.Report
{
	/// <summary>
	/// 绩效考核职员所属方案的定制查询报表 
	/// </summary>
	public class EmployeeSolutions : Kingdee.HR.Base.KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected int LastRow;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.Report.EmployeeSolutions));

            MyBanner1.text =HRResource.GetResource("职员所属绩效评估方案","009036042074");
            if (!IsPostBack)
            {
                DataTable dt = GetDataSource();
                string strScript = null;
                // GetDataSource returns null when the query throws, so a failure gets the same
                // alert as an empty result. Response.End stops the page, so the binding below
                // never runs without rows.
                if (dt == null || dt.Rows.Count <= 0)
                {
                    strScript = "<script>alert('"+HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！","009036040066")+"'); window.close();</script>";
                    Response.Write(strScript);
                    Response.End();
                }
                myLedger.DataSource = dt;     
                //定制报表
                //动态生成表头
                string headerText = "";
                string itemText = "";
                // Width is the column name length times 15 for the "en" culture and times 45
                // otherwise. For example, a four-character column name gives 60 in "en" and 180
                // otherwise.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    headerText += dt.Columns[i].ColumnName;
                    headerText += "|";
                    //控制列宽
                    if (CultureName.ToLower() == "en")
                    {
                        itemText += (dt.Columns[i].ColumnName.Length * 15).ToString();
                    }
                    else
                    {
                        itemText += (dt.Columns[i].ColumnName.Length * 45).ToString();
                    }
                    itemText += "|";
                }

                this.myLedger.HideColsCount=2;
                this.myLedger.ShowOrder=true;
                this.myLedger.Tag =HRResource.GetResource("职员所属绩效评估方案","009036042074");
                this.myLedger.HeaderText = headerText;
                // Substring drops the final "|" from the field and width lists; HeaderText keeps
                // it.
                this.myLedger.FieldText =headerText.Substring(0, headerText.Length - 1);
                this.myLedger.ItemWidthText = itemText.Substring(0, itemText.Length - 1);

            }

        }

        /// <summary>
        /// 根据URL传回的参数取得数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
			string myStr, rangeStr;
			// The localized aliases become the DataTable column names, and therefore the report
			// headers. The string ends with "where", so every branch below must append a
			// condition.
			myStr = "select EmpName as "+HRResource.GetResource("姓名","009036040054")+",unitname as ["+HRResource.GetResource("部门","009036040129")+"],positionname as ["+HRResource.GetResource("职位","009036039658")+"],SolutionName as ["+HRResource.GetResource("考核方案","009036042076")+"],Period as ["+HRResource.GetResource("考核周期","009036041010")+"] from v_HM_EM_Solution where ";
            // The Type request value selects the schema session. Its SqlWhereAdvance is the
            // "|"-separated filter whose field order matches the custom-query page.
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            rangeStr =schemaSession.SqlWhereAdvance;
            string[] arr = rangeStr.Split('|');
            StringBuilder sb = new StringBuilder();
            string sqlIn = string.Empty;
            string sqlExists = string.Empty;
            string tem = string.Empty;
            //报表类型0:方案适用的职员,1:职员的参评方案 
            if (arr[0] == "solutionToEmployee")
            {
                // 考核组织

                string[] swap = arr[2].Split(',');
                // Builds an OR group of code-prefix matches. For example, "01,02" gives " ( (
                // UnitCode Like '01%')  OR  ( UnitCode Like '02%') )".
                for (int i = 0; i < swap.Length; i++)
                {
                    if (i == 0)
                    {
                        sqlIn = " (";
                    }
                    else
                    {
                        sqlIn += " OR ";
                    }
                    sqlIn = sqlIn + " ( UnitCode Like '" + EscapeSql(swap[i]) + "%') ";
                }
                if (sqlIn != "")
                {
                    sqlIn = sqlIn + ")";
                }
                else
                {
                    sqlIn = " AND (1=2)";
                }
                // The org condition is kept so it can be reused below with its column renamed.
                sqlExists = sqlIn;
                swap = arr[4].Split(',');
                for (int i = 0; i < swap.Length; i++)
                {
                    if (i == 0)
                    {
                        sqlIn = " (";
                    }
                    else
                    {
                        sqlIn += " OR ";
                    }
                    // Solution ids pass through FilterId, so only hex digits, hyphens and braces
                    // reach the SQL text.
                    sqlIn = sqlIn + " ( SolutionId = '" + FilterId(swap[i]) + "') ";
                }
                if (sqlIn != "")
                {
                    sqlIn = sqlIn + ")";
                }
                else
                {
                    sqlIn = " AND (1=2)";
                }
                sb.Append(sqlExists);
                sb.Append(" and ");
                sb.Append(sqlIn);
                // The same org prefixes are reused against Org_Unit.Code to require that the
                // solution's unit lies in the chosen orgs.
                sb.Append(" And SolutionUnitID IN (Select id From Org_Unit Where ");
                sqlExists = sqlExists.Replace("UnitCode", "Code");
                sb.Append(sqlExists);
                // The same solution id group, renamed to Solution_Id, excludes employees listed as
                // not included in those solutions.
                sb.Append(" ) And EM_ID Not IN ( Select employee_id From AP_Solution_NotIncludeEmpList Where ");
                sqlIn = sqlIn.Replace("SolutionId", "Solution_Id");
                sb.Append(sqlIn);
                sb.Append(")");

                // 考核周期
                if (arr[6] != "all" && (arr[6] == "status=1" || arr[6] == "status=2" || arr[6] == "status=3"))
                {
                    sb.Append(" and ");
                    sb.Append(arr[6]);
                }
                sb.Append(" order by UnitName,PositionName,EmpName");
                myStr += sb;
            }
            else
            {
                // With no position ids and no employee ids, (1 = 1) keeps every row in the view.
                if (arr[8] == "" && arr[10] == "")
                {
                    sb.Append(" (1 = 1) ");
                }
                else
                {
                    // Field 7 equal to "position" filters by position ids; any other value filters
                    // by employee ids, each escaped with EscapeSql.
                    if (arr[7] == "position")
                    {
                        string[] swap = arr[8].Split(',');
                        for (int i = 0; i < swap.Length; i++)
                        {
                            if (i == 0)
                            {
                                tem = " (";
                            }
                            else
                            {
                                tem += " OR ";
                            }
                            tem = tem + " ( PositionId = '" + EscapeSql(swap[i]) + "') ";
                        }
                        if (tem != "")
                        {
                            tem = tem + ")";
                        }
                        else
                        {
                            tem = " AND (1=2)";
                        }
                    }
                    else
                    {
                        string[] swap = arr[10].Split(',');
                        for (int i = 0; i < swap.Length; i++)
                        {
                            if (i == 0)
                            {
                                tem = " (";
                            }
                            else
                            {
                                tem += " OR ";
                            }
                            tem = tem + " ( Em_Id = '" + EscapeSql(swap[i]) + "') ";
                        }
                        if (tem != "")
                        {
                            tem = tem + ")";
                        }
                        else
                        {
                            tem = " AND (1=2)";
                        }
                    }
                    sb.Append(tem);
                }
                sb.Append(" order by UnitName,PositionName,EmpName");
                myStr += sb;
            }
            DataTable dt;

            try
            {
                // Runs the query at read-committed isolation; any exception becomes a null result
                // for Page_Load to report.
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(myStr, Kingdee.ERP.HRMS.Data.Isolation.ReadCommited, out dt);

                return dt;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so a value stays inside its SQL string literal; for
            // example, O'Neil becomes O''Neil.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 只保留标识值中允许的字符
        /// </summary>
        private static string FilterId(string value)
        {
            // Keeps only hex digits, '-', '{' and '}' and drops every other character; for
            // example, "{ab-12}x'" becomes "{ab-12}".
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (Uri.IsHexDigit(c) || c == '-' || c == '{' || c == '}')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
