/*
 * Prepares a page that shows a scheme's configured page-summary structure. On first load the
 * schemeId query value selects that structure, which is stored as a string in a hidden field, and
 * a placeholder grid is set up. Postbacks do nothing beyond loading resources.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HR_APPWeb.AppraisalBase
{
    // {32B3F1A9-2E3E-46db-81E7-8328892363C1}
    public class ObjectiveViewConfirmPrament : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdViewConfirmXML;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(ObjectiveViewConfirmPrament));

            if (!IsPostBack)
            {
                SetViewConfirmXML();
                //为了让界面只显示拆分栏和放弃按钮
                Init_Spread();
            }
        }

        /// <summary>
        /// 初始Spread数据源
        /// </summary>
        private void Init_Spread()
        {
            //构建一个虚拟的DataTable用于初始化评估模板
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("test", typeof(string)));
            DataRow dr = dt.NewRow();
            dr[0] = "test";
            dt.Rows.Add(dr);
            //区域偏移
            KDSpread1.ExtentX = 0;
            KDSpread1.ExtentY = 0;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.AllowSort = false;
            // Column headers are off here, and the one placeholder row has a zero-width column;
            // with zero extent offsets the grid fills the page.
            KDSpread1.ShowColHeaders = false;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            KDSpread1.HeaderText = "test";
            KDSpread1.FieldText = "test";
            KDSpread1.CellTypes = "test";
            KDSpread1.ColsWidth = "0";
            KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// 绑定确认确认权限的XML
        /// </summary>
        private void SetViewConfirmXML()
        {
            // schemeId is required: when it is absent, ToString on the null value throws
            // NullReferenceException, and text that is not a GUID throws FormatException; neither
            // is caught here.
            Guid schemeId = new Guid(Request.QueryString["schemeId"].ToString());
            // Asks for the PageSummary configuration type, not PeriodSummary, for this scheme.
            APConfigurePeriodSummary confPeriodSum = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeId, ConfigInfoType.PageSummary);
            hdViewConfirmXML.Value = confPeriodSum.PeriodSummaryStruct;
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
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #endregion
    }
}
