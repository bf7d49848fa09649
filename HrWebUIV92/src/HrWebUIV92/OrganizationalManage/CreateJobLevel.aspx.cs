/*
 * Handles a form that adds a job level under one job and ties it to a grade picked from a
 * drop-down list. Page_Load reads the job and unit ids from the query string on every request, so
 * both fields hold them on postbacks too, and it fills the grade list only on the first request.
 * The confirm click checks that a grade is chosen and not already used for this job. It then
 * creates the level and either closes the window or clears the name for the next entry. Script
 * written to ltscript tells the opening window, through m_dictReturn, whether anything was saved.
 */
using System;
using System.Data;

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
    /// Summary description for CreateJobLevel.
    /// </summary>
    public class CreateJobLevel : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.DropDownList ddlJobGrade;
        protected System.Web.UI.WebControls.TextBox txtJobLevel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvJobLevel;
        protected System.Web.UI.WebControls.CheckBox inputRepeat;
        protected System.Web.UI.WebControls.Label SuccessMsg;
        /// <summary>
        /// Job id from the jobid query value; stays Guid.Empty when the value is missing or empty,
        /// and the Guid constructor throws on a malformed value.
        /// </summary>
        protected System.Guid m_jobID;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// Company id from the unitid query value; Init_Grade uses it to choose where grades are
        /// listed from.
        /// </summary>
        protected System.Guid m_companyID;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(CreateJobLevel));

            // Cleared on each request so that only script set later in this same request is
            // emitted.
            ltscript.Text = "";
            this.SuccessMsg.Text = "";
            this.rfvJobLevel.ErrorMessage = HRResource.GetResource("职级不可以为空！", "009019029590");
            this.inputRepeat.Text = HRResource.GetResource("连续添加", "009019027590");
            if (Request.QueryString["jobid"] != null && Request.QueryString["jobid"] != string.Empty)
                m_jobID = new Guid(Request.QueryString["jobid"]);
            if (Request.QueryString["unitid"] != null && Request.QueryString["unitid"] != string.Empty)
                m_companyID = new Guid(Request.QueryString["unitid"]);
            // Grade items are loaded only on the first request; on postbacks the list keeps the
            // items restored from its view state.
            if (!IsPostBack)
            {
                Init_Grade();
            }
        }
        /// <summary>
        /// Fills ddlJobGrade with one item per grade, with the text as index, then "--|--", then
        /// name, and the value as the grade id; for example, index 3 and name Senior give
        /// "3--|--Senior". When the company has its own grade control, grades come from the
        /// company, limited by the user's permission ranges. Otherwise they come from the grades
        /// linked to the job.
        /// </summary>
        private void Init_Grade()
        {
            //在职务体系里对职务不进行授权，所以是单体授权，以前是多体的会导致操作者看到其它账套的职等
            if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.IsExistsGradeControl(m_companyID))
            {
                // Permission ranges of the current user for this fixed id, passed on to narrow the
                // company grade list.
                string[] range = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
                DataTable dtGrade = Grade.GetListByCompanyID(false, m_companyID, range);
                ddlJobGrade.Items.Clear();
                // A null or empty table leaves the list empty, which the confirm click then
                // reports as no grade chosen.
                if (dtGrade != null && dtGrade.Rows.Count > 0)
                {
                    for (int i = 0; i < dtGrade.Rows.Count; i++)
                    {
                        ddlJobGrade.Items.Add(new System.Web.UI.WebControls.ListItem(dtGrade.Rows[i]["index_"].ToString() + "--|--" + dtGrade.Rows[i]["name"].ToString(), dtGrade.Rows[i]["ID"].ToString()));
                    }
                }
            }
            else
            {
                System.Collections.ArrayList grades = Grade.GetListByJobID(false, m_jobID);
                foreach (Grade grade in grades)
                {
                    string indexformat = grade.Index.ToString();
                    this.ddlJobGrade.Items.Add
                        (new System.Web.UI.WebControls.ListItem(indexformat + "--|--" + grade.Name, grade.ID.ToString()));
                }
            }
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        /// <summary>
        /// Validates the grade choice and saves the new level. Each failure path writes a red
        /// message. If an earlier continuous-add save set the view state flag, it also re-emits
        /// m_dictReturn=true so the opener still learns that a level was saved.
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string strJobLevel = this.txtJobLevel.Text;
            // SelectedIndex is -1 only when the list has no items, because a drop-down list
            // otherwise selects its first item.
            if (ddlJobGrade.SelectedIndex < 0)
            {
                this.SuccessMsg.Text = HRResource.GetResource("请指定职级对应的职等！", "009019029591");
                this.SuccessMsg.ForeColor = System.Drawing.Color.Red;
                if (this.ViewState["m_dictReturn"] != null && this.ViewState["m_dictReturn"].ToString() == "true")
                {
                    ltscript.Text = "m_dictReturn=true;";
                }
                return;
            }
            Guid gradeid = new Guid(ddlJobGrade.SelectedItem.Value);

            // Guid.Empty is passed as the third argument; a true result means this job already has
            // a level with the chosen grade.
            if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel.ExistGrade(m_jobID, gradeid, System.Guid.Empty))
            {
                this.SuccessMsg.Text = HRResource.GetResource("该职等已经在职务中存在，请选择另一个职等！", "009019029592");
                this.SuccessMsg.ForeColor = System.Drawing.Color.Red;
                if (this.ViewState["m_dictReturn"] != null && this.ViewState["m_dictReturn"].ToString() == "true")
                {
                    ltscript.Text = "m_dictReturn=true;";
                }
                return;
            }

            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel.Create(strJobLevel, string.Empty, m_jobID, gradeid);
                // Without continuous add, the window closes after saving. With it, the name box is
                // cleared, a success message is shown, and the flag is stored in view state so
                // later requests from this window keep reporting a save.
                if (!inputRepeat.Checked)
                {
                    this.Window_Close();
                }
                else
                {
                    txtJobLevel.Text = "";
                    this.SuccessMsg.Text = HRResource.GetResource("保存成功！", "009019028271");
                    this.SuccessMsg.ForeColor = System.Drawing.Color.FromArgb(9999);
                    ltscript.Text = "m_dictReturn=true;";
                    this.ViewState["m_dictReturn"] = "true";
                }
            }
            catch (Exception exc)
            {
                // The localized message is URL-encoded and joined to the exception message with
                // "~" to form the ErrMsg value of the error page address.
                string errormsg = Server.UrlEncode(HRResource.GetResource("创建职级失败！", "009019029593"));
                string details = exc.Message;
                string strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errormsg + "~" + details;
                Response.Redirect(strURL);
                if (this.ViewState["m_dictReturn"].ToString() == "true")
                {
                    ltscript.Text = "m_dictReturn=true;";
                }

            }
        }

        /// <summary>
        /// Emits script that sets m_dictReturn to true and then closes the browser window.
        /// </summary>
        private void Window_Close()
        {
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
