/*
 * Shows one job's job classes in a grid, with each class's grade index and grade name. Page_Load
 * takes the job id from the "selectedid" query string on every request and binds the grid only on
 * the first request. The grid gets its rows through its GetDataSource event, whose handler queries
 * the job's non-deleted classes by that id. Loading the data also stores the job's name in view
 * state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.OrganizationalManage
{
    public class JobLevel : KDBasePage
    {
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdRetValue;
        protected global::System.Guid m_jobID;
        protected string Name
        {
            get
            {
                // Before GetDatasource has run, this returns an empty string.
                if (this.ViewState["Name"] != null)
                {
                    return this.ViewState["Name"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.ViewState["Name"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(JobLevel));
            IniGrid();
            // Set on every request, postbacks included, before any binding reads it; new Guid
            // throws if the parameter is missing or is not a GUID.
            m_jobID = new Guid(Request.QueryString["selectedid"]);
            if (!IsPostBack)
            {             
               this.dgItemList.DataBind();               
            }

        }

        private void IniGrid()
        {
            this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职级", "009019029686");
            this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等顺序", "009019029826");
            this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等名称", "009019029827");
        }

        protected DataTable GetDatasource()
        {
            Job job = new Job(m_jobID);
            // Kept in view state so the name survives postbacks, which skip binding.
            Name = job.Name;

            DataTable dt;
            // The left join keeps classes that have no grade, leaving GradeIndex and GradeName
            // null.
            string sqlCmd = @"SELECT A.ID,A.Name,B.Index_ AS GradeIndex, B.Name AS GradeName
								FROM dbo.Org_JobClass A Left outer join ORG_JobGrade B
								on A.GradeID = B.ID
								Where A.isdeleted = 0 AND A.JobID = ?
								Order by B.Index_";

            DbUtils.RunSelectCommand(sqlCmd, out dt, DbUtils.MakeGuidInParam("jobID", job.ID));
            return dt;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;

            grid.DataSource = GetDatasource();
            // Row keys are job class IDs.
            grid.DataKeyField = "ID";
        }

        override protected void OnInit(EventArgs e)
        {
            // Handlers are attached before base initialization so Page_Load is registered before
            // the Load event fires.
            InitializeComponent();
            base.OnInit(e);

        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new EventHandler(Page_Load);
        }

    }
}
