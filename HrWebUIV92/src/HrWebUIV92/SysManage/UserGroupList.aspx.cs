/*
 * Lists right groups in a grid, optionally filtered by the position id held in hdPositionID. The
 * constructor attaches Page_Init to Init. Page_Init wires the grid's data source, the filter link
 * and Load. Each load sets the column headers and IsAdmin. The first load clears the filter and
 * binds. GetDatasource returns RightGroup.List for the position when hdPositionID has a value, and
 * all groups otherwise.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using System.Web.UI.Design;
using Kingdee.ERP.HRMS.Common;
using HrWebUIV92.CommonPages;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.HR.Base;
namespace HrWebUIV92.SysManage
{
    public class UserGroupList : KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lb_Filter;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// Set on every load to the text "true" or "false", not a bool.
        /// </summary>
        protected string IsAdmin;
        /// <summary>
        /// Page_Init is attached here, so InitializeComponent runs during Init and its Load handler
        /// is in place before Load is raised.
        /// </summary>
        public UserGroupList()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }
        #region 事件处理
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(UserGroupList));
            IniGrid();

            string adminUserName = HttpContext.Current.User.Identity.Name;
            // The current user counts as an admin only when their admin type is Manager or
            // SuperManager.
            if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdminType(adminUserName) == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType.Manager
                || Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdminType(adminUserName) == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType.SuperManager
                )
            {
                this.IsAdmin = "true";
            }
            else
            {
                this.IsAdmin = "false";
            }
            if (!IsPostBack)
            {
                // Cleared on the first load so the first list is unfiltered.
                hdPositionID.Value = "";
                dgItemList.DataBind();
            }
        }

        #endregion

        #region 方法处理
        #region Grid处理

        public void IniGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("权限组名", "009019028994");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("类型", "009019028068");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("说明", "009019028995");
        }
        #endregion

        #region 数据源
        protected ArrayList GetDatasource()
        {
            // A non-empty value must be Guid text, or the Guid constructor throws. An empty value
            // lists all groups.
            if (hdPositionID.Value != "")
            {
                return RightGroup.List(new Guid(hdPositionID.Value));
            }
            return RightGroup.List();
        }
        #endregion


        #endregion


        #region Web 窗体设计器生成的代码
        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }
        #endregion Web 窗体设计器生成的代码

        /// <summary>
        /// Supplies the grid's rows and sets "ID" as the key field for each row.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dgList = (KDGrid)sender;
            dgList.DataSource = this.GetDatasource();
            dgList.DataKeyField = "ID";
        }

        #region 代码隐藏生成的代码
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lb_Filter.Click += new System.EventHandler(this.lb_Filter_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Rebinds using whatever position id was posted back in hdPositionID.
        /// </summary>
        private void lb_Filter_Click(object sender, System.EventArgs e)
        {
            this.dgItemList.DataBind();
        }
    }
}
