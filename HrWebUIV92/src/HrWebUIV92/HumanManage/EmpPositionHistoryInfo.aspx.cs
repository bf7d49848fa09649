/*
 * Shows an employee's position history and job-level history in two grids. On first load the page
 * reads EmployeeID from the query string and keeps it in ViewState. It then calls DataBind on each
 * grid, which raises that grid's GetDataSource event; the handlers here fetch a DataTable for that
 * employee. The employee's name and primary position name are looked up once, cached in ViewState
 * and copied back into m_empName and m_empPosition on every request, so postbacks don't load the
 * employee again. Event handlers are attached in OnInit, before Load fires.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    ///功能描述：员工岗位历史记录
    /// </summary>
    public class EmpPositionHistoryInfo : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// dgItemList holds position history and dgJobLevelItemList holds job-level history; column
        /// 0 of each gets no header text here.
        /// </summary>
        protected KDGrid dgItemList;
        protected KDGrid dgJobLevelItemList;

        /// <summary>
        /// 编辑对象主键
        /// </summary>
        protected Guid EmployeeID
        {
            // Kept in ViewState so the ID survives postbacks, when the grid handlers read it again
            // to refetch data.
            set
            {
                this.ViewState["EmployeeID"] = value;
            }
            get
            {
                // Returns Guid.Empty until Page_Load has stored an ID, for example when the query
                // string had none.
                if (this.ViewState["EmployeeID"] != null)
                {
                    return (Guid)this.ViewState["EmployeeID"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// 初始化列表
        /// </summary>
        private void InitialGrid()
        {
            // Headers are set by column index, and the data source handlers use the same indexes
            // for sort expressions, so reordering the grid columns means changing both places.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009019031798");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位名称", "009019029003");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("开始时间", "009019031410");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("结束时间", "009019031411");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("类型", "009019031799");

            dgJobLevelItemList.Columns[1].HeaderText = HRResource.GetResource("职务名称", "009019031797");
            dgJobLevelItemList.Columns[2].HeaderText = HRResource.GetResource("职级", "009019029175");
            dgJobLevelItemList.Columns[3].HeaderText = HRResource.GetResource("开始时间", "009019031410");
            dgJobLevelItemList.Columns[4].HeaderText = HRResource.GetResource("结束时间", "009019031411");
            dgJobLevelItemList.Columns[5].HeaderText = HRResource.GetResource("职务类型", "009019029700");
            dgJobLevelItemList.Columns[6].HeaderText = HRResource.GetResource("职务体系", "009019029840");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpPositionHistoryInfo));
            // Restores the cached name and position on every request, including postbacks, where
            // the block below is skipped.
            if (this.ViewState["EmployeeName"] != null)
            {
                m_empName = this.ViewState["EmployeeName"].ToString();
            }
            if (this.ViewState["PositionName"] != null)
            {
                m_empPosition = this.ViewState["PositionName"].ToString();
            }

            if (!this.IsPostBack)
            {
                InitialGrid();

                //将数据绑定到控件列表中
                if (Request.QueryString["EmployeeID"] != null && Request.QueryString["EmployeeID"] != "")
                {
                    this.EmployeeID = new Guid(Request.QueryString["EmployeeID"]);
                }
                else
                {
                    Response.Write(HRResource.GetResource("参数EmployeeID 不能为空!", "009019031614"));
                    return;
                }
                // DataBind makes each grid raise GetDataSource, so EmployeeID must already be set
                // at this point.
                dgItemList.AutoSort = true;
                dgItemList.DataBind();

                dgJobLevelItemList.AutoSort = true;
                dgJobLevelItemList.DataBind();

                //取得员工信息
                Guid empID = new Guid(Request.QueryString["EmployeeID"]);
                Employee emp = new Employee(empID);
                m_empName = emp.Name;

                // An employee with no primary position gets a placeholder text instead of a
                // position name.
                if (emp.PrimaryPosition != null)
                {
                    m_empPosition = emp.PrimaryPosition.Name;
                }
                else
                {
                    m_empPosition = HRResource.GetResource("暂无职位", "009019029151");
                }

                // Caches both display values so later postbacks can restore them without building
                // an Employee again.
                this.ViewState["EmployeeName"] = m_empName;
                this.ViewState["PositionName"] = m_empPosition;
            }
        }

        private DataTable CreateData()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("id", typeof(string)));
            dt.Columns.Add(new DataColumn("name", typeof(string)));
            dt.Columns.Add(new DataColumn("startdatetime", typeof(DateTime)));
            dt.Columns.Add(new DataColumn("stopdatetime", typeof(DateTime)));

            for (int i = 1; i <= 7; i++)
            {
                DataRow row;
                row = dt.NewRow();
                row[0] = i.ToString();
                row[1] = HRResource.GetResource("职位名称", "009019029003") + i.ToString();
                DateTime d = DateTime.Now;
                row[2] = d.ToShortDateString();
                row[3] = d.ToShortDateString();
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// 格式化时间为日期格式（没有时间的部分）。
        /// </summary>
        /// <param name="time">要格式化的时间结构</param>
        /// <returns>已经格式化的时间字符: '-'或者yyyy-MM-dd格式的日期</returns>
        protected string transDate(DateTime time)
        {
            // Both DateTime.MinValue and a short date string equal to "0001-1-1" render as "-".
            // Any other value is written as a zero-padded year-month-day string, so month 3, day 5
            // gives "03" and "05".
            if (time == System.DateTime.MinValue || time.ToShortDateString() == "0001-1-1")
                return "-";
            else
                return time.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 转换调配信息为用户能看到的格式。
        /// 操作类型[transfer-out]转换为[借调调出]，
        /// 操作类型[transfer-in]转换为[借调调入],       
        /// 操作类型[part-time]转换为[兼职]
        /// </summary>
        /// <param name="inputString">输入的字符串</param>
        /// <returns>转换后的字符串</returns>
        protected string ConvertTransferInfo(object inputString)
        {
            // Null or empty input returns "". Otherwise each bracketed tag is replaced by its
            // localized label, so "Sales[part-time]" becomes "Sales" followed by the part-time
            // label. "[main-unit]" does not occur inside "[not-main-unit]", so the order of these
            // replacements does not matter.
            if (inputString == null || inputString.ToString() == String.Empty)
                return "";
            string strReturn = inputString.ToString();
            strReturn = strReturn.Replace("[transfer-out]", HRResource.GetResource("[借调调出]", "009019030355"));
            strReturn = strReturn.Replace("[transfer-in]", HRResource.GetResource("[借调调入]", "009019030356"));
            strReturn = strReturn.Replace("[part-time]", HRResource.GetResource("[兼职]", "009019028388"));
            strReturn = strReturn.Replace("[main-unit]", HRResource.GetResource("[所属组织单元]", "009019030357"));
            strReturn = strReturn.Replace("[not-main-unit]", HRResource.GetResource("[非所属组织单元]", "009019030358"));
            return strReturn.ToString();
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            HrLanguageEnum lanID = HrLanguageEnum.ZH_CN;
            // Reads Session["CurrentLanguage"] with no null check, so the session value must be
            // present. Any value other than zh-chs, zh-cht or en falls back to ZH_CN.
            switch (Session["CurrentLanguage"].ToString().ToLower())
            {
                case "zh-chs":
                    lanID = HrLanguageEnum.ZH_CN;
                    break;
                case "zh-cht":
                    lanID = HrLanguageEnum.ZH_TW;
                    break;
                case "en":
                    lanID = HrLanguageEnum.EN_US;
                    break;
                default:
                    lanID = HrLanguageEnum.ZH_CN;
                    break;
            }

            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo.GetPositionHistoryInfo(EmployeeID, lanID);

            // Sort expressions for the start and end columns are set only when rows exist; they
            // sort by ApproveDate and DimissionDate.
            if (dt != null && dt.Rows.Count > 0)
            {
                dgItemList.Columns[3].SortExpression = "ApproveDate";
                dgItemList.Columns[4].SortExpression = "DimissionDate";
            }

            dg.DataSource = dt;
            // The returned table must contain an ID column, because it serves as the row key.
            dg.DataKeyField = "ID";
        }

        private void dgJobLevelItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            // Job-level history is fetched by employee ID only, with no language argument.
            DataTable dt = JobLevelRecorder.GetJobLevelHistory(this.EmployeeID);
            if (dt != null && dt.Rows.Count > 0)
            {
                // As with the position grid, the start and end columns sort by StartDate and
                // StopDate only when the table has rows.
                dgJobLevelItemList.Columns[3].SortExpression = "StartDate";
                dgJobLevelItemList.Columns[4].SortExpression = "StopDate";
            }
            dg.DataSource = dt;
            dg.DataKeyField = "ID";
        }

        override protected void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit, so Page_Load is registered before the Load
            // event fires.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgJobLevelItemList.GetDataSource += new System.EventHandler(this.dgJobLevelItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Set in Page_Load from ViewState or from the Employee lookup; not read anywhere else in
        /// this class.
        /// </summary>
        protected string m_empName;
        protected string m_empPosition;
    }
}
