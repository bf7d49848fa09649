/*
 * Hosts a single-record viewer for the table whose ID arrives in the TableID query string. Two
 * link buttons switch a view-state flag between the main part and the attached part. Page_Load
 * resets that state, marks whether attached info applies, and subscribes DoDataSourceChange to the
 * viewer's event. When that event is raised, the handler redirects two specific table IDs to other
 * table IDs and sets the three tag labels; any other table gets Guid.Empty.
 */
namespace HrWebUIV92.SysSetting
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.WebControls;
    using Kingdee.ERP.HRMS.Common;

    /// <summary>
    ///	EmployeeTableSingletonInfo 的摘要说明。
    /// </summary>
    public class EmployeeTableSingletonInfo : KDBasePage
    {
        protected OrganizationalSingletonInfoControl singletonview;
        protected OrganizationalSingletonInfoControl Employeesingletoninfoviewercontrol1;
        protected LinkButton lbMain;
        protected LinkButton lbSubjoin;
        /// <summary>当前选中的页签的ID</summary>
        protected Guid tableid;
        /// <summary>
        /// The three tag labels stay empty unless DoDataSourceChange matches one of its two table
        /// IDs.
        /// </summary>
        public string tagName = "";
        public string tagName1 = "";
        public string tagName2 = "";

        /// <summary>
        /// 员工基本信息表/任职信息分别为两个带有附表的特殊表,这两个表通过修改各自的DataEntityControl属性,达到即显示这两个表的本身信息,又可以添加他的附表信息
        /// </summary>
        public EmployeeTableSingletonInfo()
        {
            Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void DoDataSourceChange(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(EmployeeTableSingletonInfo));

            // The sender is the viewer control raising the event, and its TableID is overwritten
            // below according to the page's tableid.
            OrganizationalSingletonInfoControl ctr = (OrganizationalSingletonInfoControl)sender;
            //如果页签的ID为员工基本信息表,通过修改显示控件的TableID,实现显示本表和它的附表.
            //员工
            if (tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))
            {
                //员工基本信息
                ctr.TableID = new Guid("66BB2DD9-05EA-4E0D-9592-11FC78D99F77");
                tagName = HRResource.GetResource("员工基本信息", "009019027647");
                tagName1 = HRResource.GetResource("基本信息", "009019027648");
                tagName2 = HRResource.GetResource("信息附表", "009019027649");
            }
            //员工任职
            else if (tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
            {
                //职位任职信息
                ctr.TableID = new Guid("88D5C1CD-43AE-430E-B3A8-720F97D559E4");
                tagName = HRResource.GetResource("员工任职信息", "009019027650");
                tagName1 = HRResource.GetResource("任职信息", "009019027651");
                tagName2 = HRResource.GetResource("任职附表", "009019027652");
            }
            else
            {
                ctr.TableID = Guid.Empty;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(EmployeeTableSingletonInfo));

            // DisplayAddInfo is reset to False on every load and set to True only for the same two
            // table IDs handled in DoDataSourceChange.
            this.ViewState["DisplayAddInfo"] = "False";
            // main defaults to yes on the first request; after that, only the two link buttons
            // change it.
            if (!this.IsPostBack)
                this.ViewState["main"] = "yes";
            //get current tableid
            this.tableid = new Guid(Request.QueryString["TableID"]);
            // The subscription is repeated on every load because the page object and its handlers
            // are rebuilt for each request.
            this.Employeesingletoninfoviewercontrol1.DoDataSourceChange += new System.EventHandler(this.DoDataSourceChange);
            if (tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F") ||
                tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
            {
                this.ViewState["DisplayAddInfo"] = "True";
            }
        }

        private void lbMain_Click(object sender, System.EventArgs e)
        {
            this.ViewState["main"] = "yes";

        }

        private void lbSubjoin_Click(object sender, System.EventArgs e)
        {
            this.ViewState["main"] = "no";
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbMain.Click += new System.EventHandler(this.lbMain_Click);
            this.lbSubjoin.Click += new System.EventHandler(this.lbSubjoin_Click);
        }
        #endregion
    }
}
