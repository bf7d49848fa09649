/*
 * Shows the objective categories available to the signed-in employee in a grid. OnInit wires the
 * Load and grid GetDataSource handlers before the base init runs. On the first request only,
 * Page_Load sets the localized column headers, registers the name attribute and binds the grid.
 * The GetDataSource handler supplies the list fetched for the current employee's ID and keys rows
 * by ID.
 */
#region using
using System;
using System.Collections;

using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
#endregion
namespace HrWebUIV92.Appraisal
{
    public class SelectObjectiveCategory : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid dgItemList;

        #region 事件

        /// <summary>
        /// 选择目标类型初始化Grid
        /// </summary>
        private void InitialGrid()
        {
            // Only columns 1 and 2 get localized headers and column 0 is left as the markup
            // defines it, so the grid must declare at least three columns in this order.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("目标类型名称", "009036042495");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属公司", "009036041313");
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SelectObjectiveCategory));
            MyBanner1.text = HRResource.GetResource("目标类型", "009036041021");
            if (!this.IsPostBack)
            {
                InitialGrid();
                // This runs before DataBind, so the Name-to-name attribute registration is in
                // place when the rows are bound.
                this.dgItemList.RegisteRequireGenerateAttribute("name", "Name");
                this.dgItemList.DataBind();
            }
        }
        #endregion
        #region 
        /// <summary>
        /// 查询需要显示目标类型,得到ArryList
        /// </summary>
        protected ArrayList GetDatasource()
        {
            // The list is scoped by the signed-in employee's ID, so different users can see
            // different categories.
            return ObjectiveCategory.GetObjectiveCategoryList(WebUtils.CurrentEmployee.ID);
        }
        #endregion
        #region KDGrid事件
        /// <summary>
        /// 目标类型DataGrid数据源绑定事件
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid sendgrid = (KDGrid)sender;
            sendgrid.DataSource = GetDatasource();
            // Each row's key is taken from the ID field of its list item.
            sendgrid.DataKeyField = "ID";
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // The handlers are attached before base.OnInit, so the Load subscription exists before
            // the Load event is raised.
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// 设置事件
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
