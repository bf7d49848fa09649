/*
 * Dialog that lists issued reports for the user to pick from. The grid asks for its rows through
 * its GetDataSource event, which is answered with the issued reports of the my-reports filter type
 * for the current language and the reportType query value, keyed by ID. Captions are set on every
 * request, while headers are set and the grid is bound only on the first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;

namespace SylaTro.CydaLix
{
    public class SelectReport : Kingdee.HR.Base.KDBasePage
    {
        protected KDGrid dgItemList;
        protected KDErpButton btnOk;
        protected KDErpButton btnCancel;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(SelectReport));
            btnOk.Text = HRResource.GetResource("确定", "009039044261");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");
            if (!Page.IsPostBack)
            {
                InitialGrid();
                dgItemList.DataBind();
            }
        }

        #region Web 窗体设计器生成的代码
        private void InitialGrid()
        {
            // Only columns 1 and 2 get translated headers; column 0 keeps the text it has in the
            // markup.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("报表名称", "009039047843");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("创建时间", "009039047923");
        }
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        }
        #endregion

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {

            DataTable dtReport = new DataTable();
            // reportType must be an integer string; int.Parse throws when it is missing or not a
            // number.
            dtReport = WebReport.GetIssuedReportList((int)FilterReportTypeEnum.MyReportsType
                                   , GetLanguageType(), int.Parse(Request["reportType"]));
            dgItemList.DataSource = dtReport;
            dgItemList.DataKeyField = "ID";
        }

        /// <summary>
        /// Matches CultureName case-insensitively: zh-cht maps to traditional Chinese and en to
        /// English. Anything else, including a regional name such as en-us, maps to the default.
        /// </summary>
        private int GetLanguageType()
        {
            switch (CultureName.ToLower())
            {
                case "zh-cht":
                    return (int)LanguageEnum.ChineseTraditional;
                case "en":
                    return (int)LanguageEnum.English;
                default:
                    return (int)LanguageEnum.Default;
            }
        }
    }
}
