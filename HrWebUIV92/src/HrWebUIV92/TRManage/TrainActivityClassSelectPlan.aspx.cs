/*
 * Shows a grid of training plans for the user to pick from, limited to the user's permission
 * ranges and to rows whose ApproveStatus is 2, with OK and Cancel buttons. OnInit wires the grid's
 * GetDataSource event and Page_Load. On the first request Page_Load sets the column headers and
 * binds the grid, which relies on KDGrid1_GetDataSource to supply the table from GetDatasource and
 * to key rows by ID. Button captions are set again on every request, but the grid setup runs only
 * once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.CompilerServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 类名称： TrainActivityClassSelectPlan
    /// 功能说明：显示已审核通过的培训规划的列表信息，以供选择的一个页面
    /// </summary>
    public class TrainActivityClassSelectPlan : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// DataGrid
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;

        /// <summary>
        /// 确定按钮
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;

        /// <summary>
        /// 取消按钮
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        #region 初始化 DataGrid格式
        /// <summary>
        /// 初始化DataGrid
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 is left as it is and headers 1 to 6 get localized text, so the grid's
            // columns must stay in this order.
            this.KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("规划名称", "009039045147");
            this.KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元", "009039044391");
            this.KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("预算费用", "009039045148");
            this.KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间", "009039044398");
            this.KDGrid1.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间", "009039044399");
            this.KDGrid1.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审核状态", "009039045149");
        }
        #endregion

        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainActivityClassSelectPlan));
            btnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039045151");
            btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
            // Grid setup runs only on the first request; postbacks do not rebind the grid here.
            if (!IsPostBack)
            {
                InitialGrid();
                this.ViewState["StrPlanId"] = Request.QueryString["classId"];
                // The name/Name pair is registered with the grid's generated attributes before
                // binding, so it is in place when rows are rendered.
                KDGrid1.RequireGenerateAttributes.Add("name", "Name");
                // The grid gets its data through the GetDataSource handler wired in
                // InitializeComponent, not from this method.
                this.KDGrid1.DataBind();
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load and the grid's data
            // handler are attached before the later lifecycle stages fire.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 响应KDGrid从数据库取数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = this.GetDatasource();
            // Rows are keyed by the ID column, so the table returned by GetDatasource must contain
            // it.
            grid.DataKeyField = "ID";
        }

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <returns>返回一个数据表</returns>
        protected DataTable GetDatasource()
        {
            Guid func = new Guid("b6cf1804-7d55-4139-835b-2e8142e062a0");
            // The ranges granted to the user for this function identifier limit which plans are
            // returned.
            string[] rangs = WebUtils.GetUserPermissionRanges(func);
            // The filter string keeps only rows with hr_tr_trainplan.ApproveStatus equal to 2, and
            // it is applied together with the permission ranges.
            return TrainPlan.GetItemList(rangs," hr_tr_trainplan.ApproveStatus = 2 |");
        }
    }
}
