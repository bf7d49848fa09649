/*
 * Shows one employee's roster entries in a grid, taking the employee id from the EM_ID query value
 * and an optional date range from the condition hidden field. The grid asks for rows through its
 * GetDataSource event, which runs the SQL text built by GetSqlString through DbUtils. That text is
 * cached in ViewState through SqlString, so later postbacks reuse the first query until the
 * refresh link clears it and the next bind rebuilds it from the current condition. Handlers are
 * attached in OnInit, before base.OnInit raises the page events.
 */
namespace HSWebUI.ATSManage
{
    using System;    
    using System.Data;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Common;
    using HRMSUIV92.UserControls;
    using Kingdee.Web.UI.WebControls;

    public class RosterDetailRecord : KDBasePage
    {
        // Fields
        protected LinkButton lbRefresh;
        /// <summary>
        /// Holds a start and an end date separated by a comma, and either side may be empty.
        /// GetSqlString reads parts 0 and 1, so any non-empty value needs at least one comma.
        /// </summary>
        protected HtmlInputHidden condition;
        protected HtmlInputHidden emp_id;
        protected framebase MyBanner1;
        protected string sqlWhere;
        protected KDGrid dgItemList;
        protected Literal ltscript;

        /// <summary>
        /// Sets localized headers on grid columns 1 to 11 by position and leaves column 0 alone.
        /// The order matches the eleven columns the SELECT in GetSqlString returns, EmpCode through
        /// FOperatorHost, so reordering either side shifts the labels.
        /// </summary>
        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员代码", "009019028741");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027988");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("日期", "009019028065");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("班次代码", "009019033260");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("班次名称", "009019033261");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("上下班时间段", "009019033342");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("标准工时", "009019033343");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("操作人", "009019033345");
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("操作时间", "009019033346");
            this.dgItemList.Columns[10].HeaderText = HRResource.GetResource("IP地址", "009019033347");
            this.dgItemList.Columns[11].HeaderText = HRResource.GetResource("机器名", "009019033348");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(RosterDetailRecord));
            this.MyBanner1.text = HRResource.GetResource("我的排班明细记录","009019033341");
            this.ltscript.Text = "";
            if (!this.IsPostBack)
            {
                // The field starts as an empty string and is filled only here, so on postbacks
                // EM_ID is empty again. GetSqlString reads the query string itself instead.
                this.EM_ID = base.Request.QueryString["EM_ID"];
                this.emp_id.Value = this.EM_ID;
                if (!this.IsPostBack)
                {
                    this.InitialGrid();
                    this.dgItemList.DataBind();                    
                }
            }
        }

        /// <summary>
        /// Clearing the cached SQL makes the bind below rebuild it, so an edited condition value
        /// takes effect; otherwise the query built on the first request keeps being reused.
        /// </summary>
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            this.SqlString = null;
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Returns the cached text from ViewState, or else builds the roster query. With a
        /// condition value, an empty part drops its bound: "A," yields only FDate &gt;= 'A
        /// 00:00:00', ",B" yields only FDate &lt;= 'B 23:59:59', and "," keeps the employee filter
        /// with no date limit. With no condition value, the range runs from twelve months before
        /// today to today, both in the current culture's short date text.
        /// </summary>
        private string GetSqlString()
        {
            if (this.SqlString != null)
            {
                return this.SqlString;
            }
            // Quotes are doubled because the id is placed inside a quoted SQL literal. A missing
            // EM_ID becomes an empty string rather than null.
            string empId = (base.Request.QueryString["EM_ID"] ?? string.Empty).Replace("'", "''");
            string whereClause = "";
            if ((this.condition.Value != null) && (this.condition.Value != string.Empty))
            {
                string[] conditionParts = this.condition.Value.Split(new char[] { ',' });
                string startTime = (conditionParts[0] == "") ? "" : conditionParts[0].Replace("'", "''") + "  00:00:00";
                string endTime = (conditionParts[1] == "") ? "" : conditionParts[1].Replace("'", "''") + " 23:59:59";
                string dateFilter = "";
                if ((startTime != "") && (endTime != ""))
                {
                    dateFilter = dateFilter + " AND (hae.FDate <= '" + endTime + "') AND (hae.FDate >= '" + startTime + "')";
                }
                else if ((startTime != "") && (endTime == ""))
                {
                    dateFilter = dateFilter + " AND hae.FDate >= '" + startTime + "'";
                }
                else if ((startTime == "") && (endTime != ""))
                {
                    dateFilter = dateFilter + " AND hae.FDate <= '" + endTime + "'";
                }
                whereClause = " hae.FEmpID = '" + empId + "'" + dateFilter;
            }
            else
            {
                whereClause = " hae.FEmpID = '" + empId + "' and hae.FDate >= '" + DateTime.Now.AddMonths(-12).ToShortDateString() + "' and hae.FDate <='" + DateTime.Now.ToShortDateString() + "' ";
            }
            StringBuilder sqlBuilder = new StringBuilder();
            // The lowercased culture name must match exactly. "en" selects FName_EN and "zh-cht"
            // selects FName_CHT, while names such as "en-us" fall through to FName.
            string name = HRResource.GetCultureInfo().Name.ToLower();
            string shiftNameColumn;
            switch (name)
            {
                case "en":
                    shiftNameColumn = "FName_EN";
                    break;
                case "zh-cht":
                    shiftNameColumn = "FName_CHT";
                    break;
                default:
                    shiftNameColumn = "FName";
                    break;
            }
            // The inner query formats FDate as zero-padded year-month-day text, so the final ORDER
            // BY on that text sorts by date. Each iuN is the check-in and check-out times (style
            // 108) joined by '--', or NULL when that check-in is null. The outer query turns NULLs
            // into empty text and joins the five pairs with two spaces into InOutTime.
            sqlBuilder.Append(" Select EmpCode,EmpName,FDate,ShiftCode,ShiftName,isnull(iu1,'')+'  '+isnull(iu2,'')+'  '+isnull(iu3,'')+'  '+isnull(iu4,'')+'  '+isnull(iu5,'') as InOutTime,\r\n\t\t\t\t\t\t\tFLaborHour,FOperator,FOPerateTime,FOperatorIP,FOperatorHost \r\n\t\t\t\t\t\tFrom (\r\n\t\t\t\t\t\t\tSelect hm.Code as EmpCode,hm.Name as EmpName,\r\n\t\t\t\t\t\t\t\tcast(year(FDate) as nvarchar(4))+'-'+right('0'+cast(month(FDate) as nvarchar(2)),2)+'-'+right('0'+cast(day(FDate) as nvarchar(2)),2)  as FDate,\r\n\t\t\t\t\t\t\t\ths.FCode as ShiftCode,hs.");
            sqlBuilder.Append(shiftNameColumn);
            sqlBuilder.Append("   as ShiftName,\r\n\t\t\t\t\t\t\t\tcase when fcheckin1 is not null then \r\n\t\t\t\t\t\t\t\tisnull(convert(nvarchar(30), fcheckin1 , 108), '')+'--'+isnull(convert(nvarchar(30), fcheckout1 , 108), '') end as iu1, \r\n\t\t\t\t\t\t\t\tcase when fcheckin2 is not null then \r\n\t\t\t\t\t\t\t\tisnull(convert(nvarchar(30), fcheckin2 , 108), '')+'--'+isnull(convert(nvarchar(30), fcheckout2 , 108), '') end as iu2 ,\r\n\t\t\t\t\t\t\t\tcase when fcheckin3 is not null then \r\n\t\t\t\t\t\t\t\tisnull(convert(nvarchar(30), fcheckin3 , 108), '')+'--'+isnull(convert(nvarchar(30), fcheckout3 , 108), '') end as iu3,\r\n\t\t\t\t\t\t\t\tcase when fcheckin4 is not null then \r\n\t\t\t\t\t\t\t\tisnull(convert(nvarchar(30), fcheckin4 , 108), '')+'--'+isnull(convert(nvarchar(30), fcheckout4 , 108), '')  end as iu4 ,\r\n\t\t\t\t\t\t\t\tcase when fcheckin5 is not null then \r\n\t\t\t\t\t\t\t\tisnull(convert(nvarchar(30), fcheckin5 , 108), '')+'--'+isnull(convert(nvarchar(30), fcheckout5 , 108), '') end  as iu5,\r\n\t\t\t\t\t\t\t\ths.FLaborHour,");
            sqlBuilder.Append("    hm1.Name as FOperator,hae.FOPerateTime,hae.FOperatorIP,hae.FOperatorHost\r\n\t\t\t\t\t\t  From HR_ATS_EmpRoster hae\r\n\t\t\t\t\t\t  left join hm_employees hm on hae.FEmpID=hm.EM_ID\r\n\t\t\t\t\t\t  left join hm_employees hm1 on hae.FEmpID = hm1.EM_ID\r\n\t\t\t\t\t\t  left join HR_ATS_ShiftInfo hs on hs.FShiftID=hae.FShiftID\r\n\t\t\t\t\t\t  left join hr_ats_capacityshift hac on hae.FEmpID = hac.FEmpID and hae.FDate >= FApplicationStartDate and (hae.FDate <=FApplicationEndDate or FApplicationEndDate is null)\r\n\t\t\t\t\t\t  Where  ");
            sqlBuilder.Append(whereClause);
            sqlBuilder.Append("  ) as result order by FDate ASC ");
            this.SqlString = sqlBuilder.ToString();
            return sqlBuilder.ToString();
        }

        /// <summary>
        /// A null table leaves the grid's DataSource unchanged, and a failure while assigning it is
        /// rethrown as a new generic exception. DataKeyField is set to FDate in every case, so rows
        /// are keyed by the formatted date text.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid) sender;
            DataTable dataSource = this.dgItemList_DataSource();
            if (dataSource != null)
            {
                try
                {
                    grid.DataSource = dataSource;
                }
                catch (Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            grid.DataKeyField = "FDate";
        }

        private DataTable dgItemList_DataSource()
        {
            DataTable dataTableResult;
            DbUtils.RunSelectCommand(this.GetSqlString(),out dataTableResult, new IDbDataParameter[0]);
            return dataTableResult;
        }

        /// <summary>
        /// Keeps the query text in ViewState so it survives postbacks of this page; null means it
        /// is not built yet.
        /// </summary>
        protected string SqlString
        {
            get
            {
                return (string) this.ViewState["SqlString"];
            }
            set
            {
                this.ViewState["SqlString"] = value;
            }
        }

        // Fields
        protected string EM_ID = "";

        /// <summary>
        /// Handlers are attached before base.OnInit so they are in place when the page raises Load.
        /// </summary>
        protected override  void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.lbRefresh.Click += new EventHandler(this.lbRefresh_Click);
        }
    }
}
