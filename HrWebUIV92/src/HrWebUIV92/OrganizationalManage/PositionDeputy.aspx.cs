/*
 * Lists the position agents recorded for the current employee in a grid. Page_Load titles the
 * banner and five columns by index on every request. On the first request it also registers a
 * positionName/PositionName pair with the grid and binds it. The GetDataSource handler then
 * supplies PositionAgent.GetAgents for the current employee, keyed by ID, with the grid's own
 * index column turned off.
 */
using System;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlowSystem;
using Kingdee.ERP.HRMS.Web.UI.CusWebControl;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.UI.WorkflowSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 职位管理——代理职位（设定）
    /// </summary>
    public class PositionDeputy : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PositionDeputy));

            MyBanner1.text = HRResource.GetResource("代理职位列表", "009019030361");
            // Headers are set by position from index 1 to 5, so the grid must define at least six
            // columns in this order.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("序号", "009019027994");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("被代理职位", "009019030362");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("代理人姓名", "009019030363");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("代理开始时间", "009019030364");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("代理结束时间", "009019030365");

            if (!IsPostBack)
            {
                // Registered before DataBind so the registration is in place when binding runs.
                dgItemList.RegisteRequireGenerateAttribute("positionName", "PositionName");

                this.dgItemList.DataBind();
            }

        }

        private System.Collections.ArrayList CreateData()
        {
            // Only agents for the signed-in employee's ID are listed.
            return PositionAgent.GetAgents(WebUtils.CurrentEmployee.ID);
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            // The grid's built-in index column is switched off on every data request.
            grid.DisplayIndexColumn = false;
            grid.DataSource = CreateData();
            grid.DataKeyField = "ID";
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }
}
