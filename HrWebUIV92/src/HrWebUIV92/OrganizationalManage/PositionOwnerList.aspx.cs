/*
 * Lists the employees who hold one position. Page_Load titles the banner and the three grid
 * columns on every request and copies positionID and unitid from the query string. On the first
 * request it calls CheckDog with "rs"; if that throws, it passes the exception to
 * RedirectErrorPage and stops before binding. Binding raises GetDataSource, whose handler loads
 * the position by id and returns its Owners, keyed by ID.
 */
using System;
using System.Collections;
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
    /// Summary description for PositionOwnerList.
    /// </summary>
    public class PositionOwnerList : KDBasePage
    {
        protected System.Web.UI.WebControls.HyperLink positionname;
        protected System.Web.UI.WebControls.HyperLink excuter;
        protected System.Web.UI.WebControls.HyperLink belongto;
        protected System.Web.UI.WebControls.HyperLink workout;
        protected System.Web.UI.WebControls.HyperLink currentcount;
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.WebControls.DropDownList drppositionlevel;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Raw query value; when it is absent the value is null, and building the Guid in
        /// GetDataSource then throws.
        /// </summary>
        protected String positionID;
        protected String unitID;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PositionOwnerList));

            MyBanner1.text = HRResource.GetResource("职员列表", "009019027985");
            // Headers for columns 1 to 3 are set by index on every request, so the grid must
            // define at least four columns.
            IniGrid();
            this.positionID = Request.QueryString["positionID"];
            this.unitID = Request.QueryString["unitid"];
            if (!this.IsPostBack)
            {
                try
                {
                    // This check must succeed before any data is loaded; the return after
                    // RedirectErrorPage keeps the grid from binding when it fails.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception exc)
                {
                    RedirectErrorPage(Page, exc);
                    return;
                }
                this.KDGrid1.DataBind();
            }

        }

        private void IniGrid()
        {
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("姓名", "009019027988");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("组织单元名称", "009019030573");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("任职职位", "009019030574");
        }

        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = GetDataSource();
            grid.DataKeyField = "ID";
        }

        /// <summary>
        /// Parses positionID into a Guid, loads that position, and returns its Owners collection as
        /// the grid rows.
        /// </summary>
        private ICollection GetDataSource()
        {
            Guid id = new Guid(this.positionID);
            Position pos = new Position(id);
            EmployeeCollection employees = pos.Owners;
            return employees;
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
