/*
 * Shows an employee's information viewer and, for one recognised table ID, a grid of that
 * employee's job level history. The constructor subscribes Page_Init, which wires Load and the
 * grid's GetDataSource event. On first load Page_Load stores the EmployeeID query value in
 * ViewState through EM_ID. Binding the grid raises GetDataSource, which reads EM_ID back to fetch
 * the rows, so later rebinds on postback query the same employee without rereading the query
 * string.
 */
using System;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using System.Data;
namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 说明 : 查看人事信息
    /// </summary>
    public class ShowEmployeeViewer : Kingdee.HR.Base.KDPoxyPage
    {
        protected OrganizationalMultiViewerControl employeeinfoviewer;
        protected Kingdee.Web.UI.WebControls.KDGrid dgJobLevelItemList;
        #region Properities
        /// <summary>
        /// 当前编辑人员的ID
        /// </summary>
        protected System.Guid EM_ID
        {
            get
            {
                // A missing or empty entry yields Guid.Empty; a non-empty entry that is not a
                // valid GUID makes the Guid constructor throw.
                if ((this.ViewState["EM_ID"] != null) && (this.ViewState["EM_ID"].ToString() != string.Empty))
                {
                    return new Guid(this.ViewState["EM_ID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                this.ViewState["EM_ID"] = value;
            }
        }
        protected bool IsShowJobLevelHistory
        {
            get
            {
                // Absent or empty state reads as false; any other text must parse as a Boolean or
                // bool.Parse throws.
                if (this.ViewState["IsShowJobLevelHistory"] != null && this.ViewState["IsShowJobLevelHistory"].ToString() != string.Empty)
                {
                    return bool.Parse(this.ViewState["IsShowJobLevelHistory"].ToString());
                }
                return false;

            }
            set { this.ViewState["IsShowJobLevelHistory"] = value; }
        }
        #endregion
        public ShowEmployeeViewer()
        {
            Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HrWebUIV92.HumanManage.ShowEmployeeViewer));

            if (!IsPostBack)
            {
                if (Page.Request["EmployeeID"] != null && Page.Request["EmployeeID"].ToString() != string.Empty)
                {
                    EM_ID = new Guid(Page.Request["EmployeeID"].ToString());

                }
                if (Page.Request["TableID"] != null && Page.Request["TableID"].ToString() != string.Empty)
                {
                    string queryTableId = Page.Request["TableID"].ToString();

                    // Upper-casing and trimming let a lowercase or padded GUID string still match
                    // the case label; any other table ID falls through and the grid is never
                    // bound.
                    switch (queryTableId.ToUpper().Trim())
                    {
                        case "141409EB-92D7-43ED-A2B7-60DE79DAFE10":
                            // Headers are set and the history flag is stored before DataBind,
                            // which raises GetDataSource to load the rows.
                            InitialGrid();
                            this.IsShowJobLevelHistory = true;
                            this.dgJobLevelItemList.DataBind();
                            break;

                    }
                    // This check is nested inside the TableID test, so the viewer gets the proxy
                    // user name only when a TableID was supplied.
                    if (this.IsProxyMode)
                    {
                        this.employeeinfoviewer.UserName = this.UserName;
                    }

                }
            }

        }

        /// <summary>
        /// Column 0 keeps its markup header, and columns 1 to 6 get texts looked up by resource
        /// key, so the grid needs at least seven columns or the indexer throws.
        /// </summary>
        private void InitialGrid()
        {
            dgJobLevelItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务名称", "009019031797");
            dgJobLevelItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职级", "009019029175");
            dgJobLevelItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间", "009019031410");
            dgJobLevelItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间", "009019031411");
            dgJobLevelItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务类型", "009019029700");
            dgJobLevelItemList.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务体系", "009019029840");
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        private void dgJobLevelItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            DataTable dtaDataSource = JobLevelRecorder.GetJobLevelHistory(EM_ID);

            // Sort expressions on the start and stop date columns are set only when rows came
            // back, so a null or empty result leaves both columns without one.
            if (dtaDataSource != null && dtaDataSource.Rows.Count > 0)
            {
                dgJobLevelItemList.Columns[3].SortExpression = "StartDate";
                dgJobLevelItemList.Columns[4].SortExpression = "StopDate";
            }

            grid.DataSource = dtaDataSource;
            grid.DataKeyField = "ID";
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgJobLevelItemList.GetDataSource += new System.EventHandler(this.dgJobLevelItemList_GetDataSource);
        }

    }
}
