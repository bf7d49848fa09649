/*
 * Lists every employee in the permitted units with the per-type vacation quota and remaining days
 * for one vacation period, and shows the result in a print grid. GetSqlString builds the query
 * from several parts: the schema chosen by the Type parameter, a pivot subquery from
 * GetVocationManagement, the permission filter from MakeRangeCode and an optional unit range. It
 * then caches the query in ViewState. Page_Load runs the query on the first request and stores the
 * listed employee IDs in session. The refresh button reruns the cached query on postback, so the
 * set of columns stays the same.
 */
#region Using

using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.WorkflowMonitoring.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

using Kingdee.ERP.HRMS.Base.Workflow;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HR;

#endregion

namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// VocationManagement 的摘要说明。
    /// </summary>
    public class VocationManagement : KDBasePage
    {
       
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.HtmlControls.HtmlInputHidden PageRtnValue;
        protected System.Web.UI.WebControls.Label period;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>查询语句
        /// </summary>
        protected string SqlString
        {
            get
            {
                // ViewState keeps the built query across postbacks; the value is null until
                // GetSqlString first runs.
                return (string)ViewState["SqlString"];
            }
            set
            {
                ViewState["SqlString"] = value;
            }
        }

        /// <summary>员工ids
        /// </summary>
        protected string EmpIds
        {
            get
            {
                // Holds a comma-separated EM_ID list. It is null on the first request, and string
                // concatenation treats that null as empty.
                return (string)ViewState["EmpIds"];
            }
            set
            {
                ViewState["EmpIds"] = value;
            }
        }

        /// <summary>开始日期
        /// </summary>
        protected string BeginTime
        {
            get
            {
                return (string)ViewState["BeginTime"];
            }
            set
            {
                ViewState["BeginTime"] = value;
            }
        }

        /// <summary>结束日期
        /// </summary>
        protected string EndTime
        {
            get
            {
                return (string)ViewState["EndTime"];
            }
            set
            {
                ViewState["EndTime"] = value;
            }
        }

        /// <summary>假期周期Id
        /// </summary>
        protected string PeriodIdString
        {
            get
            {
                // The period id text from the advanced condition, kept across postbacks together
                // with the period's begin and end dates.
                return (string)ViewState["PeriodIdString"];
            }
            set
            {
                ViewState["PeriodIdString"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(VocationManagement));
            // Cleared on every request so that an alert from an earlier request is not sent again
            // with the kept Literal text.
            ltscript.Text = "";
            MyBanner1.text = HRResource.GetResource("假期周期额度列表", "009019033162");
            if (!IsPostBack)	
            {

                HRPrint printControl = myLedger;
                // On the first request SqlString is null, so GetSqlString builds and caches the
                // query here.
                DataTable tb = GetDataSource();
                printControl.DataSource = tb;
                //..返回错误										
                if (tb == null || tb.Rows.Count == 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 没有查询到假期期间记录，请重新查询！", "009019033164") + "');";                   
                }
                else
                {
                    // Builds the ID list: rows with IDs a, b and c give "a,b,c". The list is also
                    // stored in Session under VocationQuotaSetEmpIDs.
                    for (int i = 0; i < tb.Rows.Count; i++)
                    {
                        if (i != 0)
                            EmpIds += "," + tb.Rows[i]["EM_ID"].ToString();
                        else
                            EmpIds += tb.Rows[i]["EM_ID"].ToString();
                    }
                    Session["VocationQuotaSetEmpIDs"] = EmpIds;
                }
                string fieldText = "";
                string itemWidth = "";
                for (int i = 0; i < tb.Columns.Count; i++)
                {
                    fieldText += tb.Columns[i].ColumnName;
                    fieldText += "|";
                    // The width is the name length times 60 for the position, duty and title
                    // columns and times 20 otherwise, capped at 130. A four-character name gives
                    // 80; a three-character position name gives 180 and is cut to 130.
                    int colWidth = 0;
                    if (tb.Columns[i].ColumnName == HRResource.GetResource("职位", "009019027989") || tb.Columns[i].ColumnName == HRResource.GetResource("职务", "009019028129") || tb.Columns[i].ColumnName == HRResource.GetResource("职称", "009019030813"))
                    {
                        colWidth = tb.Columns[i].ColumnName.Length * 60;
                    }
                    else
                    {
                        colWidth = tb.Columns[i].ColumnName.Length * 20;
                    }

                    if (colWidth > 130)
                    {
                        colWidth = 130;
                    }
                    itemWidth += colWidth.ToString() + "|";
                }
                // One column is declared hidden; the query always places EM_ID as the first
                // column.
                printControl.HideColsCount = 1;
                printControl.ShowOrder = true;
                printControl.Tag = HRResource.GetResource("假期周期额度列表", "009019033162");//加入打印灵活性
                printControl.HeaderText = fieldText;
                // Trims the trailing separators, which assumes at least one column; the query's
                // leading EM_ID provides that column.
                printControl.FieldText = fieldText.Substring(0, fieldText.Length - 1);
                printControl.ItemWidthText = itemWidth.Substring(0, itemWidth.Length - 1);
            }

        }

       
        //刷新数据
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {

            // Resets the VocationSetSaved session flag when it reads true (in any letter case)
            // before reloading.
            if (Session["VocationSetSaved"] != null && Session["VocationSetSaved"].ToString().ToLower() == "true")
            {
                Session["VocationSetSaved"] = null;
            }
            HRPrint printControl = myLedger;
            // GetSqlString returns the query cached in ViewState, so the same filters and columns
            // are reloaded with current data.
            DataTable tb = GetDataSource();
            printControl.DataSource = tb;
            //..处理列表头与列宽					

            string fieldText = "";
            string itemWidth = "";
            for (int i = 0; i < tb.Columns.Count; i++)
            {
                fieldText += tb.Columns[i].ColumnName;
                fieldText += "|";
                // Widths here are just the name length times 20, with no special columns and no
                // cap: a ten-character name gives 200, unlike on the first load.
                itemWidth += (tb.Columns[i].ColumnName.Length * 20).ToString();
                itemWidth += "|";
            }
            printControl.ShowOrder = true;
            printControl.Tag = HRResource.GetResource("假期周期额度列表", "009019033162");
            printControl.HeaderText = fieldText;
            printControl.FieldText = fieldText.Substring(0, fieldText.Length - 1);
            printControl.ItemWidthText = itemWidth.Substring(0, itemWidth.Length - 1);
        }

        /// <summary>生成权限申明语句,在这里目的是取得与当前登陆人有关的权限
          /// </summary>
          private string MakeRangeCode()
        {
            //获取0套所设置的该人力权限可查到部门编码
            string strPermissionCodeID = "94F5ACA4-3496-4633-B606-37AAA7210BFC";
            // Each returned code is a unit-code prefix the current user may see; the fixed
            // permission id selects which right is checked.
            string[] UnitsCode = WebUtils.GetPermissionCode(new Guid(strPermissionCodeID));
  
            string RangeCode = "";
            // Joins one LIKE prefix test per code with OR and doubles single quotes. Codes 01 and
            // 02 give " AND ( ( ...UnitCode Like '01%') OR ( ...UnitCode Like '02%') )". With no
            // codes the result is " AND (1=2)", which matches no rows, so a user without permitted
            // units sees nothing.
            for (int i = 0; i < UnitsCode.Length; i++)
            {
                if (i == 0)
                    RangeCode = " AND (";
                else
                    RangeCode += " OR ";
                RangeCode += " ( v_Report_WorkInfo.UnitCode Like '" + (UnitsCode[i] == null ? null : UnitsCode[i].Replace("'", "''")) + "%') ";

            }
            if (RangeCode != "")
                RangeCode += ")";
            else
                RangeCode = " AND (1=2)";
  
            return RangeCode;
        }

        /// <summary>
        /// 返回要显示数据的SQL查询语句SqlString属性
        /// </summary>
        /// <returns></returns>
        private string GetSqlString()
        {
            // Once built, the query is reused from ViewState on postbacks, so a schema changed in
            // the meantime does not alter the columns shown.
            if (SqlString != null)// 表明第二次回发时要重新从ViewState中获得SqlString，避免在显示列定义前改变了表结构
                return SqlString;
            #region  取得与当前人力权限有关的过滤语句
            string RangeCode = MakeRangeCode();
            #endregion
            #region 获取显示的字段和SQL过滤条件
            string sqlSelect, sqlWhere, sqlOrder, sqlWhereAdvance;
            string AdvanceCondition = "";

            // The schema session is looked up by the Type query value. Empty parts fall back to
            // all columns, an always-true condition and no ordering.
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            sqlSelect = (schemaSession.SqlSelect == "") ? "*" : schemaSession.SqlSelect;
            sqlWhere = (schemaSession.SqlWhere == "") ? "1 <> 2" : "(" + schemaSession.SqlWhere + ")";
            sqlOrder = (schemaSession.SqlOrder == "") ? " " : " Order By " + schemaSession.SqlOrder;
            sqlWhereAdvance = schemaSession.SqlWhereAdvance;
            #endregion


            #region 考虑高级条件对start、end和部门范围的影响
            //高级条件1~假期组id ! 部门范围

            string[] info;
            // The advanced condition is expected as "periodId~text!unitCodes", with
            // comma-separated unit codes. Without a "~", info[1] does not exist; without a "!" in
            // the second part, drange[1] does not exist. Either case throws
            // IndexOutOfRangeException.
            info = sqlWhereAdvance.Split('~');
            //考虑根据假期组选出起始日期
            if (info[0] != string.Empty)
            {
                string strPeriodId = info[0];
                PeriodIdString = strPeriodId;
                VocationPeriod vp = VocationPeriod.GetVocationPeriod(new Guid(strPeriodId));
                string strBegin = vp.BeginDate;
                BeginTime = strBegin;
                string strEnd = vp.EndDate;
                EndTime = strEnd;
                if (strBegin != "" && strEnd != "")
                {
                    // These tests go into the JOIN's ON clause, not into WHERE. With the RIGHT
                    // JOIN every employee row is kept, and only quota rows outside the period drop
                    // out, which leaves those quota columns null.
                    AdvanceCondition = AdvanceCondition + " AND (vocationManagement.BeginDate = '" + strBegin + "') AND (vocationManagement.EndDate = '" + strEnd + "')";
                }
                else if (strBegin != "" && strEnd == "")
                {
                    AdvanceCondition = AdvanceCondition + " AND vocationManagement.BeginDate = '" + strBegin + "'";
                }
                else if (strBegin == "" && strEnd != "")
                {
                    AdvanceCondition = AdvanceCondition + " AND vocationManagement.EndDate = '" + strEnd + "'";
                }
                period.Text = strBegin + "--" + strEnd;
            }
            else
            {
                // Without a period the query is still built and run with no period filter; the
                // script only shows the alert and closes the window afterwards.
                ltscript.Text = "alert('" + HRResource.GetResource(" 假期周期不能为空，请重新查询！", "009019033149") + "');window.close();";
            }

            //部门范围
            string UnitRange = "";
            if (info[1] != string.Empty)
            {
                string[] drange;
                string strUnitRange = info[1];
                drange = strUnitRange.Split('!');
                if (drange[1] != string.Empty)
                {
                    // Each listed unit code becomes a LIKE prefix test, and the tests are ORed
                    // together and ANDed with the schema condition. Codes 01,03 limit the rows to
                    // units whose code starts with 01 or 03.
                    strUnitRange = drange[1];
                    string[] Srange = strUnitRange.Split(',');
                    for (int i = 0; i < Srange.Length; i++)
                    {
                        if (i == 0)
                            UnitRange = " AND (";
                        else
                            UnitRange += " OR ";
                        UnitRange += " ( v_Report_WorkInfo.UnitCode Like '" + Srange[i].Replace("'", "''") + "%') ";
                    }
                    if (UnitRange != "")
                        UnitRange += ")";
                    else
                        UnitRange = " AND (1=2)";
                }
            }
            #endregion
            #region 生成 查询语句
            // The GROUP BY lists these v_Report_WorkInfo columns, so the schema's select list may
            // name them directly but must wrap the per-type quota columns from the subquery in
            // aggregates. The permission filter is ANDed outside the parenthesized schema and unit
            // conditions.
            string FullSql = @"SELECT  v_Report_WorkInfo.EM_ID, " + sqlSelect + @" FROM " + GetVocationManagement() + @" RIGHT JOIN v_Report_WorkInfo     ON v_Report_WorkInfo.EM_ID = vocationManagement.EM_ID " + AdvanceCondition + @"
                                WHERE (" + sqlWhere + UnitRange + @") " + RangeCode + @" group by v_Report_WorkInfo.em_id,
	                                    v_Report_WorkInfo.EmployeeName,
			                            v_Report_WorkInfo.JobID,
                                        v_Report_WorkInfo.JobName,
			                            v_Report_WorkInfo.JobCategoryID,
                                        v_Report_WorkInfo.JobCategoryName,
			                            v_Report_WorkInfo.JobGrade,
			                            v_Report_WorkInfo.Speciality,
			                            v_Report_WorkInfo.SpecialityCatergory,
			                            v_Report_WorkInfo.SpecialityLevel,
                                        v_Report_WorkInfo.PositionName,
                                        v_Report_WorkInfo.UnitName,
                                        v_Report_WorkInfo.SpecialityCode,
                                        v_Report_WorkInfo.EnterDate,
                                        v_Report_WorkInfo.IndueDate, 
                                        v_Report_WorkInfo.UnitCode,	
                                        v_Report_WorkInfo.PositionCode
                                     " + sqlOrder;
            #endregion
            // Caching the query here lets the refresh postback skip all of the building above.
            SqlString = FullSql;
            return FullSql;
        }

        #region 根据查询得到的数据源，动态创建数据网tbScreenApply列
        private void CreateGridColumn(System.Data.DataColumn column)
        {
            if (column.DataType != typeof(System.Guid))
            {
                BoundColumn buiColumn = new BoundColumn();
                buiColumn.HeaderText = column.ColumnName;
                buiColumn.DataField = column.ColumnName;
                buiColumn.ItemStyle.Wrap = false;
            }
        }
        #endregion

        //获得假期周期额度SQL代码
        private string GetVocationManagement()
        {
            //定义变量
            DataTable vocationTable;
            string SQLText = "";


            // 查询所有记录
            vocationTable = VocationTypeFactory.List();

            // Builds a pivot subquery with two columns per vacation type, quota and remaining
            // days. Each column holds a value only on rows of that type and is null otherwise.
            // Column names are the lower-cased, trimmed type name followed by a localized label,
            // so type "Annual" gives "annual" plus the quota label.
            SQLText = " (SELECT EM_ID,BeginDate, EndDate  ";
            string cultureName = HRResource.GetCultureInfo().Name.ToLower();
            string space = "";
            // The culture name must be exactly "en"; other English cultures such as en-US get no
            // space.
            if (cultureName == "en") //英文版时，给字段列名后加空格
            {
                space = " ";
            }
            foreach (DataRow vocationRow in vocationTable.Rows)
            {
                SQLText += ",[" + vocationRow["Name"].ToString().ToLower().Trim() + space + HRResource.GetResource("额定长度", "009019033165") + @"] =  
                		                    CASE WHEN VocationTypeID = '" + vocationRow["VocationTypeID"].ToString().ToLower().Trim() + @"'      
                                                    THEN VocationTypeQuota  END";
                SQLText += ",[" + vocationRow["Name"].ToString().ToLower().Trim() + space + HRResource.GetResource("剩余假期", "009019033166") + @"] =  
                		                    CASE WHEN VocationTypeID = '" + vocationRow["VocationTypeID"].ToString().ToLower().Trim() + @"'      
                                                    THEN VocationTypeRemainDays  END";
            }
            SQLText += @" from HRMS_VocationTypeQuota
                                                    GROUP BY EM_ID, BeginDate, EndDate";
            // The CASE expressions read VocationTypeID and the quota columns, so these columns are
            // added to GROUP BY whenever any type produced columns. Because ID is included, each
            // quota record stays its own row. With no types, only EM_ID, BeginDate and EndDate
            // remain.
            if (vocationTable.Rows.Count > 0)
            {
                SQLText += @",ID,VocationTypeID,VocationTypeRemainDays,VocationTypeQuota";
            }
            SQLText += ") vocationManagement";
            return SQLText;
        }

        private DataTable GetDataSource()
        {
            DataTable dataSource;
       
                // An empty parameter array is passed because every value is already written into
                // the SQL text.
                DbUtils.RunSelectCommand(GetSqlString(), out dataSource, new IDbDataParameter[0]);

            for (int i = 0; i < dataSource.Columns.Count; i++)
            {
                CreateGridColumn(dataSource.Columns[i]);
            }
            return dataSource;
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Attaches the Load handler and the refresh Click handler before the base
            // initialization runs.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
        }
        #endregion
    }
}
