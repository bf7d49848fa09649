/*
 * Dialog page that creates a job category in the position system of the organizational unit named
 * by the unitid query parameter. LinkButton1 finds that unit's PositionSystemKey, rejects a name
 * already listed there, then calls JobCategory.Create. Results go back to the opener through the
 * m_dictReturn script written into lbscript. Without continuous add the window closes after a
 * save. With it the form stays open, and a ViewState flag remembers that a category was saved so
 * later rejected attempts still report it.
 */
namespace HrWebUIV92.OrganizationalManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using Kingdee.ERP.Web.UI.WebControls;
    using System.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.WebUI;

    public class CreateJobCategory : Kingdee.HR.Base.KDBasePage
    {
        #region 控件申明
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;

        protected System.Web.UI.WebControls.TextBox txtGradeName;

        protected System.Web.UI.WebControls.Literal lbscript;

        protected System.Web.UI.WebControls.LinkButton LinkButton1;

        protected System.Web.UI.WebControls.CheckBox inputRepeat;

        protected System.Web.UI.WebControls.Label SuccessMsg;

        protected System.Web.UI.WebControls.TextBox txtIndex;
        #endregion

        private Guid m_unitid;

        /// <summary>
        /// Subscribes Page_Init to the page's own Init event at construction. InitializeComponent
        /// then attaches the Load and click handlers before those events fire.
        /// </summary>
        public CreateJobCategory()
        {
            this.Page.Init += new EventHandler(this.Page_Init);
        }

        /// <summary>
        /// 增加一个"连续添加"的复选框
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(CreateJobCategory));
            this.inputRepeat.Text = HRResource.GetResource("连续添加", "009019027590");
            // Read again on every request because page fields do not survive postbacks. A missing
            // or malformed unitid makes the Guid constructor throw.
            this.m_unitid = new Guid(base.Request.QueryString["unitid"]);//获取单位ID的参数
            this.SuccessMsg.Text = "";
        }

        private void Page_Init(object sender, EventArgs e)
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.LinkButton1.Click += new EventHandler(this.LinkButton1_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.btn_sure_1.Text = HRResource.GetResource("确定", "009019027594");
        }

        private void LinkButton1_Click(object sender, EventArgs e)
        {
            Guid positionSystemKey;
            string name = this.txtGradeName.Text;
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(this.m_unitid);
            OrganizationalUnitCategory category = unit.Category;
            // Any category other than BusinessGroup is treated as a Company. The cast throws
            // InvalidCastException if the unit is neither.
            if (category == OrganizationalUnitCategory.BusinessGroup)
            {
                BusinessGroup group = (BusinessGroup)unit;
                positionSystemKey = group.PositionSystemKey;
            }
            else
            {
                Company company = (Company)unit;
                positionSystemKey = company.PositionSystemKey;
            }
            //获取公司或者业务组下的职务类型，做唯一性验证
            JobCategoryCollection jobCategorys = JobCategory.List(positionSystemKey);
            foreach (JobCategory jobCategory in jobCategorys)
            {
                // Exact, case-sensitive comparison, so names that differ only in case or
                // surrounding spaces are accepted.
                if (jobCategory.Name == name)
                {
                    this.SuccessMsg.Text = HRResource.GetResource("该职务类型已存在， 不能添加！", "009019029585");
                    this.SuccessMsg.ForeColor = Color.Red;
                    // If an earlier save in this dialog succeeded, m_dictReturn=true is still
                    // emitted so the opener learns of it despite this rejection.
                    if (this.ViewState["m_dictReturn"] != null)
                    {
                        if (this.ViewState["m_dictReturn"].ToString() == "true")
                        {
                            this.lbscript.Text = "m_dictReturn=true;";
                        }
                    }
                    return;
                }
            }
            try
            {
                string index = this.txtIndex.Text;
                JobCategory.Create(positionSystemKey, name, index);
                this.txtGradeName.Text = "";
                if (this.inputRepeat.Checked)
                {
                    this.SuccessMsg.Text = HRResource.GetResource("保存成功！", "009019028271");
                    this.SuccessMsg.ForeColor = Color.FromArgb(0x270f);
                    int indexValue;
                    // A numeric sort index is advanced for the next entry, so "5" becomes "6". A
                    // non-numeric index is left unchanged.
                    if (int.TryParse(index, out indexValue))
                    {
                        this.txtIndex.Text = (indexValue + 1).ToString();
                    }
                    this.lbscript.Text = "m_dictReturn=true;";
                    // Kept across postbacks so rejected or failed later attempts still return true
                    // to the opener.
                    this.ViewState["m_dictReturn"] = "true";
                }
                else
                {
                    this.lbscript.Text = "m_dictReturn=true;window.close()";
                }
            }
            catch (Exception exception)
            {
                string urlEncode = Server.UrlEncode(HRResource.GetResource("新建职务类型有误！", "009019029586"));
                string errorMessage = exception.Message;
                // The error page receives the URL-encoded heading and the exception message joined
                // by '~'.
                string path = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + urlEncode + '~' + errorMessage;
                base.Response.Redirect(path);
                if (this.ViewState["m_dictReturn"] != null)
                {
                    if (this.ViewState["m_dictReturn"].ToString() == "true")
                    {
                        this.lbscript.Text = "m_dictReturn=true;";
                    }
                }
            }
        }

    }
}
