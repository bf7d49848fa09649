/*
 * Read-only page listing one employee's critical incident records for a date range. The employee
 * comes from the employeeID query value. When a periodId is given, the period's ValidFrom and
 * ValidTo bound the list and are shown as text; otherwise two hidden inputs hold a range that
 * starts one year ago and ends today. The grid pulls its rows through GetDataSource, which makes
 * this choice again on every bind and also passes whether the incident check system parameter is
 * on. A change to either hidden input raises ServerChange on postback, which rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// 查看员工关键事件
    /// </summary>
    public class ReadEmpCriticalIncident : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid kdg_table;
        protected Label lb_name;
        protected Label lb_period;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected HtmlInputHidden ip_startTime;
        protected HtmlInputHidden ip_stopTime;

        #region OnLoad

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ReadEmpCriticalIncident));//获取多语言
            MyBanner1.text = HRResource.GetResource("员工关键事件记录","009036040151");//员工关键事件记录
           
            if (!this.Page.IsPostBack)
            {
                string employeeID = Request.QueryString["employeeID"];
               // The query value must be a valid Guid string or the Guid constructor throws; only
               // the employee's name is used.
               Employee emp = Employee.GetEmployee(new Guid(employeeID));
               lb_name.Text = emp.Name;
               kdg_table.AutoSort = true;
               DateTime dtNow = DateTime.Now;
               // Dates are written as yyyy/MM/dd and parsed back with DateTime.Parse in
               // kdg_table_GetDataSource; the default window runs from one year before the current
               // date up to the current date.
               ip_startTime.Value = dtNow.AddYears(-1).ToString("yyyy/MM/dd");
               ip_stopTime.Value = dtNow.ToString("yyyy/MM/dd");

               //获得关键事件记录的起止时间
               string periodId = "";
               // A periodId that is present but empty is treated like a missing one, which leaves
               // the hidden-input range in effect.
               if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"].ToLower() != "")
               {
                   periodId = Request.QueryString["periodId"];
                   Period period = Period.GetPeriod(new Guid(periodId));
                   // ToShortDateString follows the current culture, so the format of this label
                   // can differ from the yyyy/MM/dd values in the hidden inputs.
                   lb_period.Text = string.Format(HRResource.GetResource("时间从{0}至{1}", "009036054059"), period.ValidFrom.ToShortDateString(), period.ValidTo.ToShortDateString());//时间从 {0} 至 {1}
                  
               }


                // Headers are set by index 1 to 9 and must follow the grid's column order; column
                // 0 keeps the header it was declared with.
                kdg_table.Columns[1].HeaderText = HRResource.GetResource("类型", "009036039637");//类型
                kdg_table.Columns[2].HeaderText = HRResource.GetResource("事件发生时间", "009036039750");//事件发生时间
                kdg_table.Columns[3].HeaderText = HRResource.GetResource("记录内容", "009036039751");//记录内容
                kdg_table.Columns[4].HeaderText = HRResource.GetResource("分数", "009036040696");//分数
                kdg_table.Columns[5].HeaderText = HRResource.GetResource("记录人姓名", "009036039752");//记录人姓名
                kdg_table.Columns[6].HeaderText = HRResource.GetResource("事件记录时间", "009036039753");//事件记录时间
                kdg_table.Columns[7].HeaderText = HRResource.GetResource("审核/反审核人", "009036053827");//审核/反审核人
                kdg_table.Columns[8].HeaderText = HRResource.GetResource("审核/反审核时间", "009036053826");//审核/反审核时间
                kdg_table.Columns[9].HeaderText = HRResource.GetResource("是否审核", "009036053828");//是否审核
                kdg_table.DataBind();
            }
        }
        #endregion
        #region 列表绑定数据源
        /// <summary>
        /// 列表绑定数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kdg_table_GetDataSource(object sender, EventArgs e)
        {
            // Everything is worked out again from the request on each bind instead of reusing
            // values from Page_Load, so the handler behaves the same on the first load and on
            // postbacks.
            Guid employeeID = new Guid(Request.QueryString["employeeID"]);

            string periodId = "";
            DataTable list;
            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"].ToLower() != "")
            {
                periodId = Request.QueryString["periodId"];
                Period period = Period.GetPeriod(new Guid(periodId));
                
                // The period bounds take priority over the hidden inputs; the last argument passes
                // whether the incident check mechanism is enabled.
                list = CriticalIncidentCollection.GetCriticalIncidentTable(employeeID, period.ValidFrom, period.ValidTo,this.IsUseCreate());
            }
            else
            {
                // On postbacks the hidden inputs hold whatever the client posted, so the range
                // follows the user's edits.
                list = CriticalIncidentCollection.GetCriticalIncidentTable(employeeID, DateTime.Parse(ip_startTime.Value), DateTime.Parse(ip_stopTime.Value),this.IsUseCreate());
            }
            kdg_table.DataSource = list;
            // Rows are keyed by CriticalIncidentID.
            kdg_table.DataKeyField = "CriticalIncidentID";
        }
        #endregion
        #region 获得审核状态
        /// <summary>
        /// 获得审核状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        protected string GetCheckStatus(int status)
        {
            // Status 1 maps to the localized yes text; every other value, including 0, maps to no.
            string checkStatus = HRResource.GetResource("否", "009036039564");//否
            if (status == 1)
            {
                checkStatus = HRResource.GetResource("是", "009036039565");//是
            }
            return checkStatus;
        }
        #endregion
        #region 获得参数设置是否启用审核机制
        /// <summary>
        /// 获得参数设置是否启用审核机制
        /// </summary>
        /// <returns></returns>
        private bool IsUseCreate()
        {
            // The check counts as enabled only when the HRMS parameter IsUseCriticalIncidentCheck
            // returns rows and the first row's FValue is exactly "1". A null table, no rows or any
            // other value gives false. The parameter is read again on every bind.
            bool isUse = false;
            DataTable dt= BaseInfo.GetSystemParamValue("HRMS", "IsUseCriticalIncidentCheck");
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["FValue"].ToString() == "1")
                {
                    isUse = true;
                }
            }
            return isUse;
        }
        #endregion
        #region 事件记录开始日期发生改变事件
        /// <summary>
        /// 事件记录开始日期发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartTimeChanged(object sender, System.EventArgs e)
        {
            // Rebinds so the grid's data source handler runs again with the changed start date.
            kdg_table.DataBind();
        }
        #endregion

        #region 事件记录结束日期发生改变事件
        /// <summary>
        /// 事件记录结束日期发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopTimeChanged(object sender, System.EventArgs e)
        {
            // Same rebind as for the start date; when both inputs change in one postback, the grid
            // is bound twice.
            kdg_table.DataBind();
        }
        #endregion

        #region OnInit

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// ServerChange is raised on postback only when a hidden input's posted value differs from
        /// the value it held before.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.kdg_table.GetDataSource += new System.EventHandler(this.kdg_table_GetDataSource);
            this.ip_startTime.ServerChange+=new EventHandler(StartTimeChanged);
            this.ip_stopTime.ServerChange+=new EventHandler(StopTimeChanged);
        }

        #endregion

        #region MemBer
        protected DataTable _incidentCollection;
        #endregion
    }
}
