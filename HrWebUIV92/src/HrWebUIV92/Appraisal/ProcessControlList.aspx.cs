/*
 * Shows the appraisal solutions for the appraisal process management page as a grid. The grid
 * binds once on first load, and its GetDataSource handler fetches the solution list filtered by
 * the user's permission codes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    public class ProcessControlList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid dgItemList;

        #region 初始化列表
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("方案名称", "009036041312");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属公司", "009036041313");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("起始时间", "009036041314");
        }

        #endregion

        #region 事件定义
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControlList));
            // 显示标题
            MyBanner1.text = HRResource.GetResource("考核过程管理", "009036043364");
            if (!IsPostBack)
            {
                dgItemList.DataBind();
            }
        }

        protected DataTable dgItemList_DataSource()
        {
            //--permissionCode--d0e064cf-7fa7-4c72-8af0-cc9f38b8a71f
            string[] pmList = WebUtils.GetPermissionCode(new Guid("d0e064cf-7fa7-4c72-8af0-cc9f38b8a71f"));
            // The permission codes returned for the fixed permission id are passed to
            // Solution.SolutionList to filter the solutions listed.
            return Solution.SolutionList(pmList);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid kgt = (KDGrid)sender;
            kgt.DataSource = dgItemList_DataSource();
            // Rows are keyed by the ID column.
            kgt.DataKeyField = "ID";
        }
        
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and GetDataSource handlers
            // are attached before the page raises those events.
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        }
        #endregion
    }
}
