/*
 * Shows the extra requirements of one position's description in a grid. Page_Load requires a
 * PositionID query value on every request and throws ArgumentNullException without one. The id is
 * stored in view state, and the grid's GetDataSource handler reads it back to load the position
 * and return its Description.ExtraReqs, keyed by ID. An AbleEdit query value, when present, is
 * copied into a hidden field.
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
    /// Summary description for PositionDescriptionRequire.
    /// </summary>
    public class PositionDescriptionRequireList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemListRequire;
        protected System.Web.UI.HtmlControls.HtmlInputHidden AbleEdit;

        /// <summary>
        /// Backed by view state; reading it before it has been set throws, because a null entry
        /// cannot be unboxed to Guid.
        /// </summary>
        protected Guid m_PositionID
        {
            get { return (Guid)this.ViewState["PositionID"]; }
            set { this.ViewState["PositionID"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PositionDescriptionRequireList));

            // Column headers are set by index on every request, so columns 1 and 2 must exist in
            // the grid.
            IniDataGrid();
            if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != string.Empty)
                m_PositionID = new Guid(Request.QueryString["PositionID"]);
            else
                throw new ArgumentNullException(HRResource.GetResource("PositionID 参数不应该为空！", "009019030472"));

            // Without an AbleEdit value, the hidden field keeps whatever value it already has.
            if (Request.QueryString["AbleEdit"] != null && Request.QueryString["AbleEdit"] != string.Empty)
                this.AbleEdit.Value = Request.QueryString["AbleEdit"];

            // The grid pulls its data through GetDataSource, which reads m_PositionID, so the id
            // must be set before this bind.
            if (!IsPostBack)
                dgItemListRequire.DataBind();
        }

        private void IniDataGrid()
        {
            this.dgItemListRequire.Columns[1].HeaderText = HRResource.GetResource("任职要求", "009019030467");
            this.dgItemListRequire.Columns[2].HeaderText = HRResource.GetResource("任职要求说明", "009019030505");
        }

        /// <summary>
        /// Builds the position afresh from the stored id on each call and returns its description's
        /// extra requirements.
        /// </summary>
        protected ICollection InitRequireDatasource()
        {
            Position position = new Position(m_PositionID);
            return position.Description.ExtraReqs;
        }

        private void dgItemListRequire_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            grid.DataSource = InitRequireDatasource();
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
            this.dgItemListRequire.GetDataSource += new System.EventHandler(this.dgItemListRequire_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
