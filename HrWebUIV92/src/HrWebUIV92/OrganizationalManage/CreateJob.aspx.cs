/*
 * Creates a job under a job category passed in the query string. Page_Load parses "jobidunitid" on
 * every request into m_JobCategoryid and m_unitid, and the save handler uses the category ID. The
 * constructor hooks Page_Init so InitializeComponent wires the button and Load events. On save the
 * name is checked for duplicates, the optional order index is checked, and Job.Create is called.
 * The window then either closes or stays open for the next entry, depending on the repeat
 * checkbox; failures go to the shared error page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseInput;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 新建职务页面
    /// </summary>
    public class CreateJob : Kingdee.HR.Base.KDBasePage
    {
        public CreateJob()
        {
            // Page_Init is attached here instead of through an OnInit override, so
            // InitializeComponent runs during the page's Init event.
            Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CreateJob));

            if (!Page.IsPostBack)
            {
                inputRepeat.Text = HRResource.GetResource("连续添加", "009019027590");
                RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("名称不能为空！", "009019029577");
            }

            inputRepeat.Text = HRResource.GetResource("连续添加", "009019027590");
            String jobidunitid = Request.QueryString["jobidunitid"];
            // The value is read as two comma-separated GUIDs, category first and unit second; a
            // missing value, fewer than two parts or a non-GUID part throws here.
            String[] ids = jobidunitid.Split(',');
            m_JobCategoryid = new Guid(ids[0]);
            m_unitid = new Guid(ids[1]);
           
            // Both messages are cleared on each request, so text from an earlier save does not
            // carry over into the next postback.
            lberrmsg.Text = "";
            SuccessMsg.Text = "";
        }

        #region Web 窗体设计器生成的代码
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected System.Web.UI.WebControls.TextBox txtJobname;
        protected System.Web.UI.WebControls.TextBox txtIndex;
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.Literal lberrmsg;
        protected Guid m_JobCategoryid;
        protected Guid m_unitid;
        protected KDErpButton imgBtnSure;
        protected Label SuccessMsg;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.CheckBox inputRepeat;

        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string jobname = this.txtJobname.Text.Trim();
            string Description = this.txtDesc.Text.Trim();
            //检查该职务名是否已经存在
            JobCategory ptc = new JobCategory(m_JobCategoryid);
            // The duplicate check is scoped by the category's PositionSystemKey, so a name already
            // used anywhere in that position system is refused.
            if (JobCategory.IsExistJob(ptc.PositionSystemKey, jobname))
            {
                this.lberrmsg.Text = HRResource.GetResource("该职务已存在， 不能添加！", "009019029583");
                return;
            }
            int jobindex;
            // An empty box passes -1 to Job.Create. The raw text is compared, so a box holding
            // only spaces goes to the parse branch, where the trimmed empty string fails to parse.
            if (this.txtIndex.Text == "")
            {
                jobindex = -1;
            }
            else
            {
                try
                {
                    jobindex = int.Parse(this.txtIndex.Text.Trim());
                    // Negative numbers and text that does not parse both just reveal the
                    // client-side indexerrorMsg element through script in lbscript, and nothing is
                    // saved.
                    if (jobindex < 0)
                    {
                        this.lbscript.Text = "indexerrorMsg.style.display = '';";
                        return;
                    }
                }
                catch 
                {
                    this.lbscript.Text = "indexerrorMsg.style.display = '';";
                    return;
                }
            }
            try
            {
                Job.Create(m_JobCategoryid, jobname.Trim(), Description, jobindex);
                this.txtJobname.Text = "";
                this.txtDesc.Text = "";
                // Without repeat mode the emitted script sets m_dictReturn and closes the window.
                // In repeat mode the form stays open and the index moves on for the next entry,
                // e.g. 3 becomes 4, and -1 from an empty box becomes 0. ViewState also records
                // that this window has saved at least one job.
                if (!this.inputRepeat.Checked)
                {
                    this.lbscript.Text = "m_dictReturn=true;window.close()";
                }
                else
                {
                    this.SuccessMsg.Text = HRResource.GetResource("保存成功！", "009019028271");
                    this.SuccessMsg.ForeColor = Color.FromArgb(9999);
                    this.txtIndex.Text = (jobindex + 1).ToString();
                    lbscript.Text = "m_dictReturn=true;";
                    ViewState["m_dictReturn"] =  "true";
                }
            }
            catch (Exception ee)
            {

                // The error page gets the localized message and the exception text joined by "~"
                // in its ErrMsg query value.
                string errMsg = Server.UrlEncode(HRResource.GetResource("新建职务有误！", "009019029584"));
                string errMsg2 = ee.Message;
                string path = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + errMsg2;
                Response.Redirect(path);
                if(ViewState["m_dictReturn"].ToString() == "true")
                {
                    lbscript.Text = "m_dictReturn=true;";
                }
            }
        }
    }
}
