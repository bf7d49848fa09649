/*
 * Shows one employee's leave detail rows in a grid. The employee comes from the EM_ID query
 * string, and an optional date range comes from the hidden condition field. The grid's
 * GetDataSource event calls dgItemList_DataSource, which runs the SQL built by GetSqlString. That
 * SQL text is cached in view state through SqlString, so later binds on postback reuse it until
 * lbRefresh_Click clears the cache. Column headers are localized and the first bind happens only
 * on the initial request.
 */
namespace HSWebUI.ATSManage
{
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Web.UI;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using HRMSUIV92.UserControls;

    public class HolidayDetailRecord : KDBasePage
    {
        protected LinkButton lbRefresh;
        protected HtmlInputHidden condition;
        /// <summary>
        /// Filled only on the first request. GetSqlString reads EM_ID from the query string again
        /// rather than from this field.
        /// </summary>
        protected string EM_ID = "";
        /// <summary>
        /// Hidden input that carries the EM_ID value into the rendered page.
        /// </summary>
        protected HtmlInputHidden emp_id;
        protected framebase MyBanner1;
        protected string sqlWhere;
        protected KDGrid dgItemList;
        protected Literal ltscript;

        /// <summary>
        /// 列表SQL
        /// </summary>
        protected string SqlString
        {
            // Null means the SQL must be rebuilt. GetSqlString fills it on its first call and
            // returns it unchanged on later calls. Because the value lives in view state, it
            // survives postbacks.
            get
            {
                return (string)this.ViewState["SqlString"];
            }
            set { this.ViewState["SqlString"] = value; }
        }

        /// <summary>
        /// Indexes 1 to 16 must match the column order declared for the grid, and column 0 is left
        /// as it is. Each lookup passes the Chinese label together with a resource key.
        /// </summary>
        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员代码", "009019028741");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009019027988");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("单号", "009019054124");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("假期类型", "009019033366");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("开始日期", "009019032718");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("结束日期", "009019032874");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("开始时间", "009019031410");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("结束时间", "009019031411");
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("时间长度", "009019054125");
            this.dgItemList.Columns[10].HeaderText = HRResource.GetResource("时间单位", "009019054126");
            this.dgItemList.Columns[11].HeaderText = HRResource.GetResource("整天记录", "009019033318");
            this.dgItemList.Columns[12].HeaderText = HRResource.GetResource("申请日期", "009019033320");
            this.dgItemList.Columns[13].HeaderText = HRResource.GetResource("请假原因", "009019033321");
            this.dgItemList.Columns[14].HeaderText = HRResource.GetResource("剩余假期额度", "009019033322");
            this.dgItemList.Columns[15].HeaderText = HRResource.GetResource("状态", "009019031893");
            this.dgItemList.Columns[16].HeaderText = HRResource.GetResource("部门", "009019033324");
        }
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(HolidayDetailRecord));
            this.MyBanner1.text = HRResource.GetResource("我的假期明细记录", "009019033314");
            // Literal text is kept in view state, so clearing it on every request stops a script
            // written earlier from being emitted again.
            this.ltscript.Text = "";
            // Header setup and the first bind happen only on the initial request; later binds come
            // from lbRefresh_Click.
            if (!IsPostBack)
            {
                this.EM_ID = Request.QueryString["EM_ID"];
                emp_id.Value = EM_ID;
                if (!IsPostBack)
                {
                    this.InitialGrid();
                    this.dgItemList.DataBind();
                }
            }
        }

        /// <summary>
        /// 按测试条件查询时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            // Clearing the cache makes GetSqlString read the current condition value, so a changed
            // date range takes effect on this bind.
            SqlString = null; //重新生成SQL
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Doubles each single quote, so a'b becomes a''b and the value stays inside the quoted SQL
        /// literal it is pasted into. A null value passes through as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private string GetSqlString()
        {
            // When SQL is already cached, the condition field is ignored until the cache is
            // cleared.
            if (SqlString != null) return SqlString;
            #region 查询条件
            //初始化查询条件
            string sqlWhere = "";
            // The value is expected as a start date and an end date separated by a comma.
            if (condition.Value != null && condition.Value != string.Empty)
            {
                string[] conditionValue = condition.Value.Split(',');
                // The start becomes midnight of that day. If it does not parse, it is set to empty
                // and that bound is left out.
                string condition1 = conditionValue[0].ToString() + "  00:00:00";
                string condition2 = conditionValue[1].ToString();
                DateTime testDate;
                if (!DateTime.TryParse(condition1, out testDate))
                    condition1 = string.Empty;
                // The end date is moved one day later and later compared with <, so the whole end
                // day is included. For example, an end of day D becomes D+1 in yyyy-MM-dd, and
                // rows starting before D+1 match.
                if (DateTime.TryParse(condition2, out testDate))
                {
                    testDate = testDate.AddDays(1);
                    condition2 = testDate.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                }
                else
                    condition2 = string.Empty;
                sqlWhere = "";
                // With both bounds, a row matches when it overlaps the range: it starts before the
                // day after the end and ends on or after the start. Both header (hm) and detail
                // (hmd) times are checked. With only one bound, just that side is applied; with
                // neither, no date filter is added.
                if (condition1 != "" && condition2 != "")
                    sqlWhere += " AND (hm.FStartTime < '" + condition2 + "' and hmd.FStartTime < '" + condition2 + "') AND (hm.FEndTime >= '" + condition1 + "' and hmd.FEndTime >= '" + condition1 + "')";
                else if (condition1 != "" && condition2 == "")
                    sqlWhere += " AND hm.FEndTime >= '" + condition1 + @"' and hmd.FStartTime >= '" + condition1 + @"' ";
                else if (condition1 == "" && condition2 != "")
                    sqlWhere += " AND hm.FStartTime < '" + condition2 + @"' and hmd.FStartTime < '" + condition2 + @"' ";
                // The employee filter is put in front, so the AND fragments built above follow it.
                // With no condition at all, the else branch instead limits header rows to those
                // starting from 12 months ago up to the end of today.
                sqlWhere = " hm.FEmpID = '" + EscapeSqlValue(Request.QueryString["EM_ID"]) + @"'" + sqlWhere;
            }
            else
                sqlWhere = " hm.FEmpID = '" + EscapeSqlValue(Request.QueryString["EM_ID"]) + @"' and hm.FStartTime >= '" +
                           ((DateTime)DateTime.Now.AddMonths(-12)).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo) + @"' and hm.FStartTime <'" + ((DateTime)DateTime.Now.AddDays(1)).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo) + @"' ";

            #region 其他变量赋值
            StringBuilder sqlStringBuilder = new StringBuilder();
            string cultureName = HRResource.GetCultureInfo().Name.ToLower();
            string name;
            // The culture picks which name column is read from the type, unit, reason and status
            // lookups. Any culture other than en and zh-cht uses FName.
            switch (cultureName)
            {
                case "en":
                    name = "FName_EN";
                    break;
                case "zh-cht":
                    name = "FName_CHT";
                    break;
                default: name = "FName"; break;
            }
            // These localized yes/no labels are spliced into the CASE for FIsFullDay, so 0 shows
            // as no and any other value shows as yes.
            string shi = HRResource.GetResource("是", "009019028241");
            string fou = HRResource.GetResource("否", "009019028242");
            #endregion
            #endregion

            #region Sql
            // Dates and times are built in SQL as zero-padded yyyy-MM-dd and HH:mm:ss strings, so
            // ordering by StartDate then StartTime as text is chronological. The hl subquery
            // unions two limit tables and computes the remaining quota as granted plus added minus
            // used, counting nulls as 0. It is matched on holiday type, employee, and a period
            // that contains the leave date.
            sqlStringBuilder.Append(@" Select distinct he.Code as EmpCode,he.Name as EmpName,hm.FSheetNO,ht." + name + @"  as FHolidayType,hbp." + name + @"  as FTypeUnit,
										cast(year(hmd.FStartTime) as nvarchar(4))+'-'+right('0'+cast(month(hmd.FStartTime) as nvarchar(2)),2)+'-'+right('0'+cast(day(hmd.FStartTime) as nvarchar(2)),2)  as StartDate, 
        cast(year(hmd.FEndTime) as nvarchar(4))+'-'+right('0'+cast(month(hmd.FEndTime) as nvarchar(2)),2)+'-'+right('0'+cast(day(hmd.FEndTime) as nvarchar(2)),2)  as EndDate,
       Right('0' + datename(hh,hmd.FStartTime), 2) + ':' +Right('0' + datename(mi,hmd.FStartTime), 2)+ ':' +Right('0' + datename(ss,hmd.FStartTime), 2) as StartTime, 
       Right('0' + datename(hh,hmd.FEndTime), 2) + ':' +Right('0' + datename(mi,hmd.FEndTime), 2)+ ':' +Right('0' + datename(ss,hmd.FEndTime), 2) as EndTime,  
										hmd.FLength as FLeaveLength,hmd.FIsFullDay,case when hmd.FIsFullDay=0 then '" + fou + "' else '" + shi + @"' end  as FullDay,
										cast(year(FSubmitDate) as nvarchar(4))+'-'+right('0'+cast(month(FSubmitDate) as nvarchar(2)),2)+'-'+right('0'+cast(day(FSubmitDate) as nvarchar(2)),2) as FSubmitDate,
										hbp1." + name + @" as FReason,Limit as Limit,
										he1.Name as AuditingUser,--审核人
                            hm.FagreeUser as FAgreeUser,--审批人
                            hbp2." + name + @"  as FStatus,ORG_Unit.Name as Dept,ORG_Unit.FullName 
										From hr_ats_holidaydetail hmd 
										Inner join hr_ats_holiday hm on  hm.fholidayid=hmd.fholidayid
										Left Join hr_ats_holidayType ht on hm.FHolidayTypeID=ht.FID
										Left Join hm_employees he on he.em_id = hm.FEmpID
										Left Join hm_employees he1 on he1.em_id = hm.FCheckUser
										Left Join ORG_Position_Employee ope ON ope.EmID = hm.FEmpID AND ope.IsPrimary = 1
										Left Join ORG_Position ON ORG_Position.ID = ope.PositionID
										Left Join ORG_Unit ON ORG_Position.UnitID = ORG_Unit.ID
										Left Join hr_base_publiccode hbp on '5C799808-00B8-4588-978F-A484C8F0F7A6'= hbp.FID and hbp.Fcategorytypeid='6406163C-B64B-4C7C-A53D-1D988C08CA84'
										Left Join hr_base_publiccode hbp1 on hm.FLeaveReason = hbp1.FID and hbp1.Fcategorytypeid='D4E2BE79-B13C-418E-BE29-30DF28510E83'
										Left Join hr_base_publiccode hbp2 on hm.FStatus = hbp2.FEnum and  hbp2.fcategorytypeid='41A9BB01-3CDA-488A-9A5E-F9021A8C5B73'
										Left Join 
										(select FHolidayTypeID,fempid,fstartdate,fenddate,
										isnull(FCanCount,0) + isnull(FAddCount,0) -isnull( FUsedCount,0) as limit
										from  hr_ats_holidaylimit
										union select FHolidayType,fempid,FStartTime as fstartdate,FEndTime as fenddate,
										isnull(FCount,0)+isnull(fbegincount,0) + isnull(FAddCount,0) -isnull( FUsedCount,0) as limit
										from  hr_ats_periodholidaylimit) hl on hl.FHolidayTypeID=ht.FId and hl.fempid=hm.fempid and hm.fleavedate between hl.fstartdate and hl.fenddate
										Where  " + sqlWhere + " order by StartDate ASC, StartTime ASC ");
            #endregion
            // Caching before returning lets the next call return at the top without rebuilding.
            SqlString = sqlStringBuilder.ToString();
            return sqlStringBuilder.ToString();

        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // The sender is the grid raising the event; this local shadows the field of the same
            // name.
            KDGrid dgItemList = (KDGrid)sender;
            //数据集
            DataTable dt = dgItemList_DataSource();
            //绑定数据
            if (dt != null)
            {
                try
                {
                    dgItemList.DataSource = dt;
                }
                catch (Exception)
                {
                    // Any failure while assigning the data source is rethrown as a new exception
                    // whose message names this handler.
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            // Rows are keyed by the formatted start date string.
            dgItemList.DataKeyField = "StartDate";
        }

        private DataTable dgItemList_DataSource()
        {
            DataTable dtObject;
            // Runs the cached or freshly built SQL. The out table is returned as it is, and the
            // caller skips the assignment when it is null.
            DbUtils.RunSelectCommand(GetSqlString(), out dtObject);
            return dtObject;

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached before base.OnInit, so Load, grid and button events are wired
            // for this request.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
        }
        #endregion
    }
}
