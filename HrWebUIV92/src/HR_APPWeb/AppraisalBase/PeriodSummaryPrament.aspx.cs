/*
 * Shows the period summary setup for one appraisal scheme. On the first request, Page_Load reads
 * the scheme GUID from the query string and loads that scheme's period summary configuration. It
 * puts the PeriodSummaryStruct text into the hidden input hdSummaryXML and then sets up the
 * KDSpread1 grid. Both steps run only when the page is not a postback, so later requests keep
 * whatever value the browser posts back in the hidden input.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HR_APPWeb.AppraisalBase
{
    /// <summary>
    /// 绩效各阶段总结界面
    /// </summary>
    public class PeriodSummaryPrament : Kingdee.HR.Base.KDBasePage
    {    
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSummaryXML;

		/// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PeriodSummaryPrament));
            if (!IsPostBack)
            {
                // SetSummaryXML runs first and throws if the schemeId query value is missing or is
                // not a GUID, so in that case Init_Spread is never reached.
                SetSummaryXML();
                Init_Spread();
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            //  
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //  
            InitializeComponent();
            base.OnInit(e);
        }
        #region
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ID = "PeriodSummaryPrament";
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 初始化表格框
        /// </summary>
        private void Init_Spread()
        {
            // The bound data has one column and one row. With ColsWidth set to "0" and column
            // headers hidden, the grid shows that single column at zero width.
            DataTable dataSource = new DataTable();
            dataSource.Columns.Add(new DataColumn("test", typeof(string)));
            DataRow newRow = dataSource.NewRow();
            newRow[0] = "test";
            dataSource.Rows.Add(newRow);

            this.KDSpread1.ExtentX = 0;
            this.KDSpread1.ExtentY = 0;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = false;
            this.KDSpread1.AllowRowMove = false;
            this.KDSpread1.CtrlID = "KDSpread1";
            this.KDSpread1.HeaderText = "test";
            this.KDSpread1.FieldText = "test";
            this.KDSpread1.CellTypes = "test";
            this.KDSpread1.ColsWidth = "0";
            this.KDSpread1.DataSource = dataSource;
        }

        /// <summary>
        /// 得到各阶段总结时间类型
        /// </summary>
        private void SetSummaryXML()
        {
            //方案ID
            Guid schemeId = new Guid(Request.QueryString["schemeId"].ToString());
            //得到方案对应的总结类型
            APConfigurePeriodSummary schemeSummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeId, 0);
           
            // A missing schemeId key makes the ToString call throw, and a value not in GUID form
            // makes the Guid constructor throw FormatException. The loaded structure text is
            // stored unchanged, so it goes to the client with the rendered page.
            this.hdSummaryXML.Value = schemeSummary.PeriodSummaryStruct;
        }
    }
}
