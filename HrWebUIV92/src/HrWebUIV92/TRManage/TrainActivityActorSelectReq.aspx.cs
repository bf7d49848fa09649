/*
 * Shows, in a grid, the applications that TrainNotice.GetAppByVerifiedClass returns for the class
 * named by the classId query parameter. On the first request, Page_Load relabels the grid, keeps
 * classId in ViewState and binds. Each bind raises GetDataSource, which reads that ViewState
 * value, so the id survives postbacks without the query string.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebControls;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// TrainActivityActorSelectReq 的摘要说明
    /// </summary>
    public class TrainActivityActorSelectReq : KDBasePage
    {
        protected KDGrid KDGrid1;
        protected KDErpButton CancleBtn;
        protected KDErpButton imgBtnSure;
        #region 方法
        /// <summary>
        /// 动态绑定标题
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 keeps whatever its markup defines; only columns 1 to 4 get localized
            // headers.
            KDGrid1.Columns[1].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请名称", "009039044983"); //申请名称
            KDGrid1.Columns[2].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请部门", "009039044984"); //申请部门
            KDGrid1.Columns[3].HeaderText =
               Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请日期", "009039044985"); //申请日期
            KDGrid1.Columns[4].HeaderText =
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("申请类型", "009039044986"); //申请类型
        }
        #endregion
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and GetDataSource handlers are
        /// attached before the page raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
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
            this.CancleBtn.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262"); //取消
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261"); //确定
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// Load(事件)
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置初始化页面的用户代码
            PrepareResources(typeof(TrainActivityActorSelectReq));

            if (!IsPostBack)
            {
                InitialGrid();
                // GetDatasource calls ToString on this stored value, so classId must be present on
                // the first request.
                this.ViewState["StrClassId"] = Request.QueryString["classId"];
                // Registers reqName and type as attributes the grid generates from each row's Name
                // and Type fields.
                KDGrid1.RequireGenerateAttributes.Add("reqName", "Name");
                KDGrid1.RequireGenerateAttributes.Add("type", "Type");
                KDGrid1.DataBind();
            }
        }
        #endregion
        #region 方法

        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid kdgrid = (KDGrid)sender;
            kdgrid.DataSource = GetDatasource();
            kdgrid.DataKeyField = "ID";
        }
        /// <summary>
        /// 获得DataTable
        /// </summary>
        protected DataTable GetDatasource()
        {

            // The id comes from ViewState rather than the query string, so the same class is
            // queried on every later bind.
            return TrainNotice.GetAppByVerifiedClass(this.ViewState["StrClassId"].ToString());
        }
        #endregion
    }
}
