/*
 * Lists the appraisal solutions that take part in ranking for one appraisal period and participant
 * type, both taken from the query string. Page_Load parses periodid and ExamType on every request.
 * On the first request it sets the headers, registers the name attribute and binds the grid, which
 * raises GetDataSource to fetch rows from SortAttendSolution.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 参加排序方案列表
    /// </summary>
    public class SortAttendSolutionList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;

        //绩效考核周期id
        protected Guid periodid;
        //参评人员类型
        protected int examtype;

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SortAttendSolutionList));
            // When periodid is absent or empty the field stays Guid.Empty, and examtype stays 0
            // without ExamType; both are still passed to the query.
            if (Request["periodid"] != null && Request["periodid"] != string.Empty)
            {
                periodid = new Guid(Request["periodid"]);
            }
            if (Request["ExamType"] != null && Request["ExamType"] != string.Empty)
            {
                // Convert.ToInt32 throws on text that is not a whole number.
                examtype = Convert.ToInt32(Request["ExamType"]);
            }
            // Literal keeps its text in view state, so clearing it stops script from an earlier
            // response being written again.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                InitialGrid();
                MyBanner1.text = HRResource.GetResource("参加排序方案列表","009036044085");
                // Maps the name attribute to the SolutionName column before binding.
                dgItemList.RegisteRequireGenerateAttribute("name", "SolutionName");
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// 网格初始化
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("所属考核周期","009036043525");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("方案名称","009036042179");
        }

        /// <summary>
        /// 获得数据源
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            return SortAttendSolution.GetAllSolutionsByPeriodId(periodid,examtype);
        }

        /// <summary>
        /// 数据源获取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {           
            this.dgItemList.DataSource = this.GetDatasource();
            // Rows are keyed by SolutionID.
            this.dgItemList.DataKeyField = "SolutionID";
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
        {//委托注册
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
