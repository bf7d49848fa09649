/*
 * Lists configured item schemes in a paged KDGrid so one can be chosen, with OK and Cancel buttons
 * labelled through HRResource. The grid gets its rows from the GetDataSource handler wired in
 * InitializeComponent rather than from Page_Load itself. On the first request, Page_Load sets the
 * column headers and a page size of 12, then binds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.Web.UI.WebControls;
namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 选择方案
    /// </summary>
    public class ObjectiveFormSchemeTree : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

         #region  private method

        /// <summary>
        /// 窗口加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveFormSchemeTree));
            if (!IsPostBack)
            {
                //设置grid属性
                InitialGrid();
                //每页显示数量
                dgItemList.PageSize = 12;
                // Passes "name" and the FName column to RegisteRequireGenerateAttribute before
                // binding, so FName must be a column of the scheme list.
                dgItemList.RegisteRequireGenerateAttribute("name", "FName");
                dgItemList.DataBind();
            }

        }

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
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);

            this.btnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.btnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }


        /// <summary>
        /// 初始化grid标题语言
        /// </summary>
        private void InitialGrid()
        {
            // Column 0 keeps its markup header. Columns 1 to 3 must exist in the markup or these
            // indexers throw.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("编号", "009036042696");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("方案名称", "009036042697");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("备注", "009036042698");
        }

        /// <summary>
        /// Loads the full scheme list from a new APConfigureItemScheme on each call.
        /// </summary>
        private DataTable GetDatasource()
        {
            APConfigureItemScheme scheme = new APConfigureItemScheme();
            return scheme.GetSchemeList();
        }
        #endregion

        #region  event response
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // FID becomes the grid's key field, so it must be a column of the table returned by
            // GetSchemeList.
            dgItemList.DataKeyField = "FID";
        }
        #endregion
    }
}
