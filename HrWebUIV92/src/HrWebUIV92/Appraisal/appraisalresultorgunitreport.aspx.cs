/*
 * Builds the organization appraisal-result report. It checks a permission chosen by status=menu,
 * then composes one SQL query from the saved query schema named by Type, the user's permission
 * ranges and the advanced period and unit conditions. It runs that query and hands the table to
 * the print control. GetDataSource returns null when ExamType is not an integer or the query
 * fails. Init_HRPrint turns the result into pipe-delimited field and width lists and stores the
 * listed employee IDs in Session for the detail view.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Data;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalResultOrgUnitReport : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// 标题栏
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// 账簿
        /// </summary>
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected Literal ltscript;

        /// <summary>
        /// 绩效考核类型
        /// </summary>
        protected string examType;

        /// <summary>
        /// 考核周期数
        /// </summary>
        protected int PeriodCount
        {
            // Returns -1 until a value is stored; otherwise it parses the stored value back to an
            // int.
            get
            {
                if (ViewState["PeriodCount"] == null)
                    return -1;
                else
                    return int.Parse(ViewState["PeriodCount"].ToString());
            }
            set
            {
                ViewState["PeriodCount"] = value;
            }
        }

        /// <summary>
        /// 排序
        /// </summary>
        protected string OrderSql
        {
            // Holds the ORDER BY clause built by GetDataSource, or an empty string before that.
            get
            {
                if (ViewState["OrderSql"] != null)
                    return ViewState["OrderSql"].ToString();
                return "";
            }
            set
            {
                ViewState["OrderSql"] = value;
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(AppraisalResultOrgUnitReport));

            MyBanner1.text = HRResource.GetResource("录入组织考核结果", "009036041397");
            ltscript.Text = "";

            if (!IsPostBack)
            {
                // status=menu selects which permission GUID is checked; GetDataSource makes the
                // same choice when fetching permission ranges. A failed check only queues the
                // alert and close script, and Init_HRPrint still runs in this request.
                if ((Request["status"]) == "menu")
                {
                    if (!Kingdee.ERP.HRMS.WebUI.WebUtils.ValidatePermission(new Guid("CBD97169-B16F-446D-B16B-DC711F9E8F53")))
                        ltscript.Text = "alert('" + HRResource.GetResource("对不起，您不能进行此项操作！<br>(原因可能是没有此项权限或范围)", "009036041405") + "');window.close();";
                }
                else
                {
                    if (!Kingdee.ERP.HRMS.WebUI.WebUtils.ValidatePermission(new Guid("BCCB4126-C827-4CEC-8EE2-A0751DB35874")))
                        ltscript.Text = "alert('" + HRResource.GetResource("对不起，您不能进行此项操作！<br>(原因可能是没有此项权限或范围)", "009036041405") + "');window.close();";
                }

                // Set only on the first load and not kept in ViewState; GetDataSource returns null
                // when it is not an integer.
                examType = Request["ExamType"];

                Init_HRPrint();
            }
        }

        /// <summary>
        /// 初始化打印控件
        /// </summary>
        private void Init_HRPrint()
        {
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint print = myLedger;

            DataTable dt = GetDataSource();

            // Null means a non-integer ExamType or a failed query, so nothing is bound. An empty
            // table also alerts but is still bound to the control below.
            if (dt == null)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009036040066") + "');window.close();";
                return;
            }
            if (dt.Rows.Count <= 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009036040066") + "');window.close();";
            }

            print.DataSource = dt;

            // English uses 10 pixels per header character, other cultures 20; for example "EmpID"
            // gives 50 or 100.
            bool IsEnVersion = false;
            if (CultureName.ToLower() == "en")
            {
                IsEnVersion = true;
            }

            string FieldText = "";  //字段
            string StrKey = "";     //明细用的键
            string ItemWidthText = "";

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                FieldText = FieldText + dt.Columns[i].ColumnName;
                FieldText = FieldText + "|";

                if (IsEnVersion)
                {
                    ItemWidthText = ItemWidthText + (dt.Columns[i].ColumnName.Length * 10).ToString();
                }
                else
                {
                    ItemWidthText = ItemWidthText + (dt.Columns[i].ColumnName.Length * 20).ToString();
                }

                ItemWidthText = ItemWidthText + "|";
            }

            // Joins every row's EmpID with a trailing comma, for example "a,b,". The Session entry
            // is reset first so a previous report's list does not remain when this one has no
            // rows.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                StrKey = StrKey + dt.Rows[i]["EmpID"].ToString();
                StrKey = StrKey + ",";
            }

            //增加了session信息用以明细
            this.Session["ResultEmployeeLists"] = "";
            if (StrKey != "")
                this.Session["ResultEmployeeLists"] = StrKey;

            // Hides the first three columns, which match the Id, EmpID, PeriodID prefix added to a
            // non-empty select list.
            print.HideColsCount = 3;//去掉[Id,EmpID,PeriodID]
            print.ShowOrder = true;

            print.Tag = HRResource.GetResource("录入组织考核结果", "009036041397");
            print.HeaderText = FieldText;
            print.FieldText = FieldText.Substring(0, FieldText.Length - 1);
            print.ItemWidthText = ItemWidthText.Substring(0, ItemWidthText.Length - 1);
        }

        /// <summary>
        ///  取报表数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            // The schema session chosen by the Type parameter supplies the XML that drives the
            // select, where, order and advanced conditions.
            Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSession session = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            XmlDocument doc = session.SchemaContent;
            Guid PerformResultStatusLog;
            if ((Request["status"]) == "menu")
            {
                PerformResultStatusLog = new Guid("CBD97169-B16F-446D-B16B-DC711F9E8F53");
            }
            else
            {
                PerformResultStatusLog = new Guid("BCCB4126-C827-4CEC-8EE2-A0751DB35874");
            }
            // Each permission range becomes a D.Code prefix match joined by OR. For example,
            // ranges "01" and "02" give " AND ( ( D.Code Like '01%')  OR ( D.Code Like '02%') )".
            // No ranges give " AND (1=2)", so no rows.
            string[] PerRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(PerformResultStatusLog);//权限范围

            string PerRangestr = "";
            for (int i = 0; i < PerRanges.Length; i++)
            {
                if (i == 0)
                    PerRangestr = " AND (";
                else
                    PerRangestr += " OR ";

                PerRangestr += " ( D.Code Like '" + PerRanges[i] + "%') ";
            }

            if (PerRangestr != "")
                PerRangestr += ")";
            else
                PerRangestr = " AND (1=2)";

            //仅显示共有字段
            string select_ex = SchemaConvert.GetSqlSelect(doc);
            // An empty schema select falls back to *; otherwise the three key columns are put in
            // front for Init_HRPrint.
            select_ex = select_ex == "" ? "*" : " v_Report_Appraisal.Id, v_Report_Appraisal.EmpID,v_Report_Appraisal.PeriodID, " + select_ex;
            string where_ex = SchemaConvert.GetSqlWhere(doc);
            where_ex = where_ex == "" ? "1 <> 2" : where_ex;

            string order_ex = SchemaConvert.GetSqlOrder(doc);
            order_ex = order_ex == "" ? " Order By v_Report_Appraisal.PCode " : " Order By " + order_ex;

            //高级条件
            string Adv_Mode_Str = SchemaConvert.GetSqlAdvance(doc) + "~" + SchemaConvert.GetSqlStatMode(doc);
            string[] Adv_Mode_exs = Adv_Mode_Str.Split('~');

            #region 取出周期过滤字符串

            //取出周期过滤字符串
            string PeriodCondition = "";

            if (Adv_Mode_exs[0] != "")
            {
                // Segment 0: the second comma field is a history period ID; when it is present,
                // rows are limited to that period's solution and gather period.
                string[] RemoteStartEnd = Adv_Mode_exs[0].Split(',');

                string strSubSystemSchemaIDs = RemoteStartEnd[1];//HistoryPeriodID
                if (strSubSystemSchemaIDs != "")
                {
                    HistoryPeriod his = HistoryPeriod.GetHistoryPeriod(new Guid(strSubSystemSchemaIDs));
                    PeriodCondition = " and SolutionID = '" + his.SolutionId.ToString() + "' and FGatherPeriodId = '" + his.GatherPeriodId.ToString() + "'";
                }
            }

            #endregion

            #region 取出机构过滤字符串

            //取出机构过滤字符串
            string OrganizationalUnitCondition = "";

            if (Adv_Mode_exs[1] != "")
            {
                // Segment 1: semicolon-separated unit IDs, each matched on its exact code and
                // joined by OR.
                string[] MainEntity = Adv_Mode_exs[1].Split(',');

                if (MainEntity[1] != "")
                {
                    foreach (string str in MainEntity[1].Split(';'))
                    {
                        OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(new Guid(str));
                        if (OrganizationalUnitCondition == "")
                            OrganizationalUnitCondition = " AND (";
                        else
                            OrganizationalUnitCondition += " OR ";

                        OrganizationalUnitCondition = OrganizationalUnitCondition + " ( D.Code = '" + ou.Code + "') ";
                    }

                    if (OrganizationalUnitCondition != "")
                        OrganizationalUnitCondition += ") ";
                    else
                        OrganizationalUnitCondition = " AND (1=2) ";
                }
            }

            #endregion

            #region 取出机构过滤字符2

            //取出机构过滤字符串
            string OrganizationalUnitCondition2 = "";
            if (Adv_Mode_exs[2] != "")
            {
                // Segment 2: the same as segment 1, but matched with LIKE so that any code
                // starting with the unit's code is included.
                string[] relatives = Adv_Mode_exs[2].Split(',');

                if (relatives[1] != "")
                {
                    foreach (string str in relatives[1].Split(';'))
                    {
                        OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(new Guid(str));
                        if (OrganizationalUnitCondition2 == "")
                            OrganizationalUnitCondition2 = " AND (";
                        else
                            OrganizationalUnitCondition2 += " OR ";

                        OrganizationalUnitCondition2 = OrganizationalUnitCondition2 + " ( D.Code Like '" + ou.Code + "%') ";
                    }
                    if (OrganizationalUnitCondition2 != "")
                        OrganizationalUnitCondition2 += ") ";
                    else
                        OrganizationalUnitCondition2 = " AND (1=2) ";
                }
            }

            #endregion

            // Stored before the ExamType check, so it is set even when no query runs.
            OrderSql = order_ex;

            int examTypeValue;
            if (!int.TryParse(examType, out examTypeValue))
                return null;

            // The final query filters the view by the schema condition, ExamType, IsUseKPICategory
            // = 4 and the period condition. It keeps employees whose ID appears in ORG_Unit D
            // under both unit conditions, the fixed FrameworkID and the permission ranges, and
            // then sorts the rows.
            string unitsql = @"Select " + select_ex + " From v_Report_Appraisal "
                + " Where (" + where_ex + ") And ExamType = " + examTypeValue.ToString() + @" And IsUseKPICategory = 4" + PeriodCondition
                + " AND EmpID In (" + @"
								Select D.ID From ORG_Unit D Where (1=1) " + OrganizationalUnitCondition + OrganizationalUnitCondition2 + @"AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + PerRangestr + @") "
                + order_ex;

            DataTable dt;
            // Any failure while running the query returns null, which the caller reports the same
            // way as an empty result.
            try
            {
                dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand(unitsql);
            }
            catch
            {
                return null;
            }

            return dt;
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }
        #endregion
    }
}
