/*
 * Builds a printable report of how far each position has completed its duties. GetDataSource
 * builds one SQL query and runs it. The query combines the saved query scheme chosen by the
 * request, the user's permission code ranges, and the period and unit packed into the scheme's
 * advanced condition. Page_Load then copies the rows into a cloned table and adds a subtotal row
 * after each run of equal PositionID values, then hands the result to the HRPrint ledger control.
 * The subtotals depend on the query ordering by PositionID first, so that each position's rows
 * arrive together. All of this runs on the first request only; postbacks leave the ledger as it
 * was.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// PositionFinishDetailReport 和以前的职位工作任务完成度报表功能一样
    /// </summary>
    public class PositionFinishDetailReport : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
      
        private void Page_Load(object sender, System.EventArgs e)
        {
            
            base.PrepareResources(typeof(PositionFinishDetailReport));

            MyBanner1.text = HRResource.GetResource("职位工作职责完成度报表", "009036043253");

            if (!IsPostBack)
            {
                Kingdee.ERP.HRMS.KDHRWebControls.HRPrint kdLedger = myLedger;

                DataTable table = GetDataSource();
               
                // A null table means the query failed inside GetDataSource. Response.End stops the
                // page here by raising ThreadAbortException, so the Rows.Count check below is
                // never reached with a null table.
                if (table == null)
                {
                    string script = "<script>alert('" + HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。", "009036041147") + "'); window.close();</script>";
                    Response.Write(script);
                    Response.End();
                }
                // The same alert-and-close path is taken when the query ran but matched no rows.
                if (table.Rows.Count <= 0)
                {
                    string script = "<script>alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009036042059") + "'); window.close();</script>";
                    Response.Write(script);
                    Response.End();
                }
                // Clone copies only the column schema, so subtotal rows can be mixed in among the
                // copies of the source rows.
                DataTable newTable = table.Clone();
                // strPositionID holds the position of the group being built, and fs holds the sum
                // of that group's DutyFinishRate values; an empty strPositionID means no group has
                // started yet.
                string strPositionID = "";
                decimal fs = 0;
                int length = 0;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    if (strPositionID == "")
                    {
                        strPositionID = row["PositionID"].ToString();

                        // A blank rate adds nothing to the sum, while a non-blank rate must parse
                        // as a decimal or decimal.Parse throws.
                        if (row["DutyFinishRate"].ToString() != "")
                        {
                            fs = fs + decimal.Parse(row["DutyFinishRate"].ToString());
                        }
                        length = 1;
                        DataRow newrow = newTable.NewRow();
                        for (int j = 0; j < row.ItemArray.Length; j++)
                        {
                            newrow[j] = row[j];
                        }
                        newTable.Rows.Add(newrow);
                    }
                    else if (strPositionID == row["PositionID"].ToString())
                    {
                        if (row["DutyFinishRate"].ToString() != "")
                        {
                            fs = fs + decimal.Parse(row["DutyFinishRate"].ToString());
                        }
                        length++;
                        DataRow newrow1 = newTable.NewRow();
                        for (int j = 0; j < row.ItemArray.Length; j++)
                        {
                            newrow1[j] = row[j];
                        }
                        newTable.Rows.Add(newrow1);
                    }
                    else
                    {
                        // A new PositionID closes the previous group: its subtotal row is written
                        // before the first row of the new group, and fs restarts from this row's
                        // rate. Example: rates P1 40.5, P1 20, P2 15 produce rows P1, P1, a
                        // subtotal of 60.50%, P2, and finally a subtotal of 15.00%.
                        DataRow newrow0 = newTable.NewRow();
                        // When the scheme names its own columns, GetDataSource puts PeriodID,
                        // PositionID, DutyFinishRate and status first, and the ledger hides those
                        // four (HideColsCount = 4). Index 4 is therefore the first shown column
                        // and takes the label, while the last column takes the total, rounded to
                        // two places with a percent sign.
                        newrow0[4] = HRResource.GetResource("小计：", "009036042461");
                        newrow0[row.ItemArray.Length - 1] = Math.Round(fs, 2).ToString("0.00") + "%";
                        newTable.Rows.Add(newrow0);

                        strPositionID = row["PositionID"].ToString();
                        fs = 0;
                        if (row["DutyFinishRate"].ToString() != "")
                        {
                            fs = decimal.Parse(row["DutyFinishRate"].ToString());
                        }
                        length = 1;
                        DataRow newrow2 = newTable.NewRow();
                        for (int j = 0; j < row.ItemArray.Length; j++)
                        {
                            newrow2[j] = row[j];
                        }
                        newTable.Rows.Add(newrow2);
                    }
                    // After the last source row the open group still needs its subtotal, so every
                    // group, even a lone one, ends with exactly one.
                    if (i == table.Rows.Count - 1)
                    {
                        DataRow newrow3 = newTable.NewRow();
                        newrow3[4] = HRResource.GetResource("小计：", "009036042461");
                        newrow3[row.ItemArray.Length - 1] = Math.Round(fs, 2).ToString("0.00") + "%";
                        newTable.Rows.Add(newrow3);
                    }
                }

                kdLedger.DataSource = newTable;
                string title = "";
                // Every column name is followed by "|", giving for example "A|B|"; HeaderText
                // keeps the trailing bar, while FieldText drops it to give "A|B".
                for (int i = 0; i < newTable.Columns.Count; i++)
                {
                    title += newTable.Columns[i].ColumnName;
                    title += "|";
                }
                kdLedger.HideColsCount = 4;
                kdLedger.ShowOrder = true;
                kdLedger.Tag = HRResource.GetResource("职位工作职责完成度报表", "009036043253");
                kdLedger.HeaderText = title;
                kdLedger.FieldText = title.Substring(0, title.Length - 1);
            }
        }

        /// <summary>
        /// 得到数据源
        /// </summary>
        /// <returns>DataTable</returns>
        private DataTable GetDataSource()
        {
            // Each permitted code prefix becomes a LIKE test on the unit code, and the tests are
            // joined with OR. Ranges r1 and r2 give " AND ( ( D.Code Like 'r1%')  OR  ( D.Code
            // Like 'r2%') )". With no ranges the clause becomes " AND (1=2)", so the position
            // subquery matches nothing. Single quotes in a prefix are doubled so the prefix stays
            // inside the quoted pattern.
            string[] ranges = WebUtils.GetUserPermissionRanges(new Guid("3d183818-b506-4b70-b468-344b07e0a730"));
            string strRanges = "";
            for (int i = 0; i < ranges.Length; i++)
            {
                if (i == 0)
                {
                    strRanges = " AND (";
                }
                else
                {
                    strRanges += " OR ";
                }
                strRanges += " ( D.Code Like '" + (ranges[i] ?? "").Replace("'", "''") + "%') ";
            }
            if (strRanges != "")
                strRanges += ")";
            else
                strRanges = " AND (1=2)";

            // The Type request value picks the query scheme. An empty select, where or order part
            // falls back to all columns, an always-true condition, or ordering by PositionID
            // alone. PositionID always leads the ORDER BY because the subtotals in Page_Load
            // depend on it.
            SchemaSession session = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            string sqlSelect = session.SqlSelect == "" ? "*" : "v_Report_APD_PositionFinishDetail.PeriodID,v_Report_APD_PositionFinishDetail.PositionID,v_Report_APD_PositionFinishDetail.DutyFinishRate,v_Report_APD_PositionFinishDetail.status," + session.SqlSelect;
            string sqlWhere = session.SqlWhere == "" ? "1 <> 2" : session.SqlWhere;
            string sqlOrder = session.SqlOrder == "" ? " Order By v_Report_APD_PositionFinishDetail.PositionID " : " Order By v_Report_APD_PositionFinishDetail.PositionID, " + session.SqlOrder;
            string soql = session.SqlWhereAdvance;

            // SqlWhereAdvance must have the form "solutionId~periodId~units" with at least three
            // parts, or the indexing throws. A non-empty units part is comma-separated, and its
            // second entry must be a unit GUID.
            string[] soqlSolution = soql.Split('~');
            string strSolutionId = soqlSolution[0];
            string strPeriodId = soqlSolution[1];
            string OtherCondition = "";
            string OtherJonStr = "";
            if (soqlSolution[2] != "")
            {
                string[] unitIds = soqlSolution[2].Split(',');
                Guid guUnitId = new Guid(unitIds[1]);
                // The chosen unit's code becomes an extra prefix filter, so only units whose code
                // starts with it are kept.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit unit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(guUnitId);
                OtherJonStr = " AND D.Code Like '" + (unit.Code ?? "").Replace("'", "''") + "%' ";
            }
            string ResultSoql = "";
            // This exception is thrown outside the try block below, so it is not turned into a
            // null result and escapes from Page_Load.
            if (strPeriodId == "" || strSolutionId == "")
                throw new Exception("PeriodId Or SolutionId is null");
            string safePeriodId = strPeriodId.Replace("'", "''");
            // Without a unit filter, positions marked IsDelete = 1 are included whatever the
            // permission ranges allow. With a unit filter, only undeleted positions in active
            // units (StatusID = 1) of the framework ID given in the query are included, and they
            // must pass both prefix filters.
            if (OtherJonStr == "")
            {
                ResultSoql = "Select " + sqlSelect + " From v_Report_APD_PositionFinishDetail Where " + sqlWhere + " AND PeriodID = '" + safePeriodId +
                    "' AND( PositionID In (Select B.ID From ORG_Position B,ORG_Unit D Where B.IsDelete = 0 AND B.UnitID = D.ID " + OtherJonStr + "AND D.StatusID = 1 AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + strRanges + ")" +
                    "  OR PositionID In (Select id From ORG_Position Where IsDelete = 1 )) " + sqlOrder;
            }
            else
            {
                ResultSoql = "Select " + sqlSelect + " From v_Report_APD_PositionFinishDetail Where " + sqlWhere + " AND PeriodID = '" + safePeriodId +
                    "' AND PositionID In (Select B.ID From ORG_Position B,ORG_Unit D Where B.IsDelete = 0 AND B.UnitID = D.ID " + OtherJonStr + "AND D.StatusID = 1 AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + strRanges + ")" + sqlOrder;
            }

            // Any failure of the query comes back as null, which Page_Load turns into the alert
            // asking the user to rebuild the scheme.
            try
            {
                DataTable dtbl = Objective.GetObjectiveDataTable(ResultSoql);
                return dtbl;
            }
            catch
            {
                return null;
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
        /// event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
