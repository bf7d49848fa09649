/*
 * Shows a grid of job applicants whose rows are limited to the data ranges the current user holds
 * for one of three permission functions. The function is chosen from the "status" query value.
 * Page_Load reads that value before it binds the grid. Binding raises KDGrid1_GetDataSource, which
 * sets the localized column headers and pulls the rows through GetDatasource.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
    public class ApplicantNameList : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        /// <summary>
        /// ListView状态
        /// </summary>
        private string status = "0";
   
        /// <summary>
        /// The grid raises this handler whenever it binds. Because the headers are reassigned here,
        /// they are localized on each bind. Rows are keyed by the ApplicantID column of the table
        /// that GetDatasource returns.
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("应聘人", "009039047182");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("应聘职位", "009039046242");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("应聘组织单元", "009039046424");
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("应聘组织单元(全名称)", "009039050571");
            KDGrid1.DataSource = GetDatasource();
            KDGrid1.DataKeyField = "ApplicantID";
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ApplicantNameList));
            MyBanner1.text = HRResource.GetResource("应聘人员列表", "009039050572");
            // This must run before the DataBind below, because GetDatasource reads the status
            // field to pick the permission function.
            if (Request["status"] != null)
            {
                status = Request["status"];
            }

            if (!IsPostBack)
            {
                // The grid is bound only on the first request, so a postback does not query the
                // applicants again from here.
                KDGrid1.DataBind();
            }
        }
        /// <summary>
        /// 取得相应得应聘者信息
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDatasource()
        {
            // This default function applies to every status not listed below. For example, "0",
            // "1" and "3" all use it, while "9" takes the first branch and "6" takes the second.
            string functionID = "ea99f40c-a3d0-4442-ac4c-4abf67d4e039";
            if (status == "9" || status == "10" || status == "11")  //如果从未简历初筛，不合格和已搁置跳转过来的风险相应得权限
            {
                functionID = "8AEDF25A-F9B2-4F3C-9D21-80CD5881D8F8";
            }
            else if (status == "2" || status == "4" || status == "5" || status == "6" || status == "7" || status == "8")  //从废除职位之类跳转过来的风险相应的权限
            {
                functionID = "a6cb5b0a-6d08-47ea-88fb-a2c9724ce32d";
            }
            // The user's ranges for the chosen function are passed to the query together with the
            // raw status, so both of them filter the list.
            string[] dataRange = WebUtils.GetUserPermissionRanges(new Guid(functionID));
            return Applicant.GetApplicantList(dataRange, status);      
        }

        override protected void OnInit(EventArgs e)
        {
            // Wiring the handlers before base.OnInit ensures Page_Load and the grid's
            // GetDataSource handler are attached before those events can fire.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
