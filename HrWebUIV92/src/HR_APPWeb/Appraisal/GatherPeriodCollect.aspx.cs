/*
 * Shows, in a read-only grid, the summary solutions linked to one appraisal period, whose ID comes
 * from the PeriodID request value. OnInit wires the grid's GetDataSource event and the page's Load
 * event. On the first load Page_Load sets localized column headers and binds the grid. The
 * GetDataSource handler then fetches the rows from CollectSolution.GetPeriodCollect and keys them
 * by CollectSolutionId.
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
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 功能描述: 考核周期关联的方案
    /// 创建时间:2006-6-16
    /// 最后修改时间:2006-6-16
    /// </summary>
    public class GatherPeriodCollect : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region 页面的初始化
        private void Page_Load(object sender, EventArgs e)
        {
            // Called before the banner text is fetched, on postbacks as well as on the first load.
            this.PrepareResources(typeof(GatherPeriodCollect));
            //多语言
            this.MyBanner1.text = HRResource.GetResource("关联的汇总方案", "009036042142");

            if (!IsPostBack)
            {
                InitialGrid();
                this.dgItemList.DataBind();
            }
        }
        #endregion

        #region 初始化Grid
        /// <summary>
        /// 初始化Grid列名
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 keeps the header from the markup; only columns 1 to 4 get localized text,
            // so reordering the grid's columns in the markup shifts these labels.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("考核周期名称", "009036041589");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("生效日期", "009036042143");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("汇总方案名称", "009036041952");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("方案所属组织单元", "009036041690");

        }
        #endregion

        #region 填充GRID
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid senderGrid = (KDGrid)sender;
            senderGrid.DataSource = dgItemList_DataSource();
            // Rows are keyed by CollectSolutionId, so each row of the table returned by
            // GetPeriodCollect is identified by that column.
            senderGrid.DataKeyField = "CollectSolutionId";
        }

        private DataTable dgItemList_DataSource()
        {
            string strPeriodID = Request["PeriodID"];
            // A missing or blank PeriodID returns null without calling the facade, so the grid
            // gets no table.
            if (strPeriodID == null || strPeriodID == "")
            { return null; }
            else
            { return CollectSolution.GetPeriodCollect(strPeriodID); }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
