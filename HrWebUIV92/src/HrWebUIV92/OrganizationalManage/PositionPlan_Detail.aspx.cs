/*
 * Shows a position's details read-only, for the position given by the id query parameter. The page
 * shows its name, headcount, superior position and purpose, the dates from its description, and
 * its job category and job. Page_Load rebuilds the position on every request. On the first load it
 * fills the fields and calls init_jobcategory before init_jobs. That order matters because
 * init_jobs lists jobs for whatever ddljc has selected. Changing the category raises
 * ddljc_SelectedIndexChanged, which reruns init_jobs for the new choice.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionPlan_Detail 的摘要说明。
    /// </summary>
    public class PositionPlan_Detail : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.TextBox lbUpPosition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.ImageButton imgBtnSure;
        protected System.Web.UI.WebControls.DropDownList ddljc;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.ListBox lbJobs;
        protected System.Web.UI.WebControls.TextBox txtNumber;
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;
        protected System.Web.UI.WebControls.TextBox txtPurpose;

        //页面初始化代码开始

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionPlan_Detail));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("查看职位详细信息", "009019030615");
            PassByEndDate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("暂无截止日期", "009019029500");

            // 在此处放置用户代码以初始化页面
            m_positionid = new Guid(Request.QueryString["id"]);
            Position pos = new Position(m_positionid);
            // This is assigned on every request, postbacks included, because the position is
            // reloaded each time.
            m_IsRootPosition = pos.IsOrgUnitPrincipal;

            if (!IsPostBack)
            {
                txtPositionName.Text = pos.Name;
                txtNumber.Text = pos.Number.ToString();
                init_jobcategory();
                init_jobs();
                //职位编制人数不可编辑
                txtNumber.Enabled = false;
                // A position without a superior leaves the superior box empty.
                if (pos.HigherUp != null)
                {
                    lbUpPosition.Text = pos.HigherUp.Name;
                }

                PositionDescription posdesc = pos.Description;
                txtPurpose.Text = posdesc.Purpose;

                // Both dates are kept in hidden fields as short date strings for the page's client
                // side.
                hdBeginDate.Value = posdesc.CreateTime.ToShortDateString();
                hdEndDate.Value = posdesc.EndTime.ToShortDateString();
                // An EndTime of DateTime.MinValue means there is no end date. In that case the box
                // is ticked and the hidden end date is blanked instead of holding the minimum
                // date's text.
                if (posdesc.EndTime == DateTime.MinValue)
                {
                    PassByEndDate.Checked = true;
                    hdEndDate.Value = "";
                }
            }
            // Cleared on every request, so the literal renders nothing unless later code in the
            // same request sets it.
            lbscript.Text = "";

        }
        /// <summary>
        /// 初始化职类
        /// </summary>
        private void init_jobcategory()
        {
            JobCategoryCollection jcc;
            OrganizationalUnit ou;
            Position pos = new Position(m_positionid);
            // Categories are read from the unit returned by GetBusinessGroup, not from the
            // position's own unit.
            ou = OrganizationalUnit.GetBusinessGroup();
            Guid selectid;

            Job ownj = pos.Job;
            // A position without a job gives Guid.Empty as the value to match when preselecting a
            // category.
            if (ownj == null)
                selectid = Guid.Empty;
            else
                selectid = ownj.Category.ID;

            // The unit's category decides where its category collection lives. A department uses
            // its company's collection, and any other category gets an empty collection, which
            // leaves only the blank item.
            switch (ou.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    jcc = ((BusinessGroup)ou).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Company:
                    jcc = ((Company)ou).JobCategorys;
                    break;
                case OrganizationalUnitCategory.Department:
                    jcc = ((Department)ou).Company.JobCategorys;
                    break;
                default:
                    jcc = new JobCategoryCollection();
                    break;
            }

            // The leading blank item makes index 0 mean "no category"; init_jobs lists jobs only
            // when SelectedIndex is above 0.
            ListItem li = new ListItem(string.Empty, string.Empty);
            ddljc.Items.Add(li);

            foreach (JobCategory jc in jcc)
            {
                li = new ListItem(jc.Name, jc.ID.ToString());

                if (selectid == jc.ID)
                    li.Selected = true;

                ddljc.Items.Add(li);
            }
        }
        /// <summary>
        /// 职类职种关联
        /// </summary>
        private void init_jobs()
        {
            // The list is cleared first so that switching categories replaces the jobs instead of
            // appending to them.
            lbJobs.Items.Clear();

            if (ddljc.SelectedIndex > 0)
            {
                Position pos = new Position(m_positionid);
                Guid jobcatoeoryid;

                // jobcatoeoryid holds the position's own job ID, not a category ID. That job is
                // preselected only if it belongs to the chosen category.
                Job selected = pos.Job;
                if (selected == null)
                    jobcatoeoryid = Guid.Empty;
                else
                    jobcatoeoryid = selected.ID;

                // Each category item's value is the category ID string written by
                // init_jobcategory.
                Guid selectid = new Guid(ddljc.SelectedItem.Value);
                JobCategory category = new JobCategory(selectid);
                JobCollection jobs = category.Jobs;

                foreach (Job j in jobs)
                {
                    ListItem li = new ListItem(j.Name, j.ID.ToString());
                    if (j.ID == jobcatoeoryid)
                        li.Selected = true;
                    lbJobs.Items.Add(li);
                }

            }
        }
        /// <summary>
        /// 职类改变
        /// </summary>
        private void ddljc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            init_jobs();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.ddljc.SelectedIndexChanged += new System.EventHandler(this.ddljc_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// This is set from the id query parameter on every request and read by both init methods,
        /// which each rebuild the Position from it.
        /// </summary>
        protected Guid m_positionid;
        protected bool m_IsRootPosition;
        protected System.Web.UI.WebControls.Literal lbscript;

    }
}
