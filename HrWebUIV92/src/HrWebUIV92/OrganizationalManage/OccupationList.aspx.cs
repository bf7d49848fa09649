/*
 * Shows a read-only list of standard occupations in a grid. Page_Load sets the banner title and
 * binds the grid on the first request. The grid then raises GetDataSource, whose handler rebuilds
 * the three columns and supplies StandardOccupation.List() as the data, keyed by Code.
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

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for OccupationList.
    /// </summary>
    public class OccupationList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(OccupationList));

            MyBanner1.text = HRResource.GetResource("职级体系", "009019030203");

            if (!IsPostBack)
            {
                // Binding happens only on the first request; the grid obtains its rows through the
                // GetDataSource event rather than from a data source set here.
                this.dgItemList.DataBind();
            }

        }

        protected System.Collections.ArrayList GetDatasource()
        {
            return StandardOccupation.List();
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // Columns are cleared before being defined, so repeated data requests do not add the
            // three columns a second time.
            this.dgItemList.Columns.Clear();
            defineColumn1();

            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = GetDatasource();
            // Each row is keyed by its item's Code value.
            grid.DataKeyField = "Code";
        }

        /// <summary>
        /// Builds three bound columns, Name, CategoryName and Description, in that order. Each has
        /// a 100px header width and no wrapping in either header or cells, and all are added to
        /// dgItemList. The data items must expose those three properties for the columns to bind.
        /// </summary>
        private void defineColumn1()
        {
            System.Web.UI.WebControls.BoundColumn bcol = new System.Web.UI.WebControls.BoundColumn();
            bcol.HeaderText = HRResource.GetResource("名称", "009019027872");
            bcol.DataField = "Name";
            bcol.HeaderStyle.Width = new System.Web.UI.WebControls.Unit("100px");
            bcol.ItemStyle.Wrap = false;
            bcol.HeaderStyle.Wrap = false;


            System.Web.UI.WebControls.BoundColumn ncol = new System.Web.UI.WebControls.BoundColumn();
            ncol.HeaderText = HRResource.GetResource("类别名称", "009019028292");
            ncol.DataField = "CategoryName";
            ncol.HeaderStyle.Width = new System.Web.UI.WebControls.Unit("100px");
            ncol.ItemStyle.Wrap = false;
            ncol.HeaderStyle.Wrap = false;

            System.Web.UI.WebControls.BoundColumn dcol = new System.Web.UI.WebControls.BoundColumn();
            dcol.HeaderText = HRResource.GetResource("描述", "009019030143");
            dcol.DataField = "Description";
            dcol.HeaderStyle.Width = new System.Web.UI.WebControls.Unit("100px");
            dcol.ItemStyle.Wrap = false;
            dcol.HeaderStyle.Wrap = false;


            this.dgItemList.Columns.Add(bcol);
            this.dgItemList.Columns.Add(ncol);
            this.dgItemList.Columns.Add(dcol);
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
