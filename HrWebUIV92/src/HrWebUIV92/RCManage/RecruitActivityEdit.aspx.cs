/*
 * Creates a new recruit activity, or edits an existing one, under the recruit plan given by the
 * PlanID query value. Without an ActivityID the form starts empty, with today as both start and
 * end date; with one, the stored RecruitActivity is loaded. btnOK_Click checks that both dates are
 * present, that the start is not after the end, and that the remark length is allowed. It then
 * creates or reloads the activity, copies the form values into it, saves it, and registers a
 * script that sets m_dictReturn and closes the window. Errors go through ShowErrorInfo, which
 * registers each key only once per request.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using ERP = Kingdee.ERP.HRMS.BusinessFacade;

namespace HrWebUIV92.RCManage
{
    public partial class RecruitActivityEdit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_StartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden h_EndDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPlanId;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txtPlace;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.DropDownList ddlRecruitTarget;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Copied from the view query value on every request, postbacks included.
        /// </summary>
        protected string View;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RecruitActivityEdit), true);

            RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("必填", "009039045162");

            this.View = Request["view"];

            if (!this.Page.IsPostBack)
            {
                // Keeps PlanID across postbacks; btnOK_Click parses it as a Guid when saving.
                this.hdPlanId.Value = Request.QueryString["PlanID"];
                RecruitActivity activity = null;
                // A missing or empty ActivityID means a new activity. btnOK_Click uses the same
                // test to choose between insert and update.
                if ((Request.QueryString["ActivityID"] == null) || Request.QueryString["ActivityID"].ToString() == string.Empty)
                {
                    this.txtName.Text = string.Empty;
                    this.txtPlace.Text = string.Empty;
                    this.txtRemark.Text = string.Empty;
                    // Dates are written in the current culture's short date format; btnOK_Click
                    // reads them back with DateTime.Parse.
                    this.h_StartDate.Value = DateTime.Now.ToShortDateString();
                    this.h_EndDate.Value = DateTime.Now.ToShortDateString();
                }
                else
                {
                    Guid activityId = new Guid(Request.QueryString["ActivityID"].ToString());
                    activity = new RecruitActivity(activityId);
                    this.txtName.Text = activity.Name;
                    this.txtPlace.Text = activity.Place;
                    this.txtRemark.Text = activity.Remark;
                    this.h_StartDate.Value = activity.StartDate.ToShortDateString();
                    this.h_EndDate.Value = activity.EndDate.ToShortDateString();
                }

                // For a new activity, activity is null and no item is explicitly selected, so the
                // drop-down shows its first item.
                RecruitTargetDataBind(activity);
            }
        }

        /// <summary>
        /// Adds three fixed targets whose values are Guid strings. For an existing activity, it
        /// compares upper-cased text so that letter case does not matter, selects the first match
        /// and returns. If nothing matches, no item is selected. The items are added only on the
        /// first request.
        /// </summary>
        private void RecruitTargetDataBind(RecruitActivity activity)
        {
            ddlRecruitTarget.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("校园招聘" , "009039047192") , "CF9837A0-3658-4F15-9C6D-A7E90DCEF79E"));
            ddlRecruitTarget.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("社会招聘" , "009039047193"), "A8BDD85A-2852-4388-84E6-B8E90EED03BE"));
            ddlRecruitTarget.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("内部招聘", "009039047194"), "9724B873-85C6-4FB4-A59B-8F06119FD508"));

            if (activity != null)
            {
                for (int i = 0; i < this.ddlRecruitTarget.Items.Count; i++)
                {
                    if (activity.RecruitTargetID.ToString().ToUpper() == this.ddlRecruitTarget.Items[i].Value.ToString().ToUpper())
                    {
                        this.ddlRecruitTarget.Items[i].Selected = true;

                        return;
                    }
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
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {

            // These defaults are replaced only when both hidden date fields hold text.
            DateTime startDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            if (this.h_StartDate.Value != "" && this.h_EndDate.Value != "")
            {
                startDate = DateTime.Parse(this.h_StartDate.Value);
                endDate = DateTime.Parse(this.h_EndDate.Value);
            }
            else
            {
                string warning = Kingdee.ERP.HRMS.Common.HRResource.GetResource("时间不能为空，请先设置时间！", "009039047189");
                string i = string.Empty;
                if (this.h_StartDate.Value == "")
                {
                    i = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间", "009039044398");
                }
                else if (this.h_EndDate.Value == "")
                {
                    i = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间", "009039044399");
                }
                else
                {
                    i = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间，结束时间", "009039047190");
                }
                // A fresh Guid key means this warning is always registered.
                this.ShowErrorInfo(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", warning, i));
                return ;
            }

            // Compares full DateTime values, so a start date equal to the end date passes.
            if (startDate > endDate)
            {
                string warning = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间不能小于开始时间！", "009039047191");
                string detail = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间，结束时间", "009039047190");
                this.ShowErrorInfo(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", warning, detail));
                return;
            }

            // Checks the length before trimming, so surrounding spaces count toward the limit of
            // 2000.
            if (this.txtRemark.Text.Length > 2000)
            {
                string warning = Kingdee.ERP.HRMS.Common.HRResource.GetResource("注意事项内容过长！必须在2000个字以内！", "009039047195");
                this.ShowErrorInfo("RemarkTooLong", ShowMessage.ShowMsg("warn", warning, warning));
                return;
            }

            try
            {
                RecruitActivity activity;
                if ((Request.QueryString["ActivityID"] == null) || Request.QueryString["ActivityID"].ToString() == string.Empty)
                {
                    activity = new RecruitActivity();
                    // A new activity gets its id here, before Save.
                    activity.ID = Guid.NewGuid();
                }
                else
                {
                    Guid activityId = new Guid(Request.QueryString["ActivityID"]);
                    activity = new RecruitActivity(activityId);
                }
                activity.Name = this.txtName.Text.Trim();
                activity.Place = this.txtPlace.Text.Trim();
                activity.Remark = this.txtRemark.Text.Trim();
                // Both values must be Guid text; an empty plan id throws, and the catch below
                // reports it.
                activity.RecruitTargetID = new Guid(this.ddlRecruitTarget.SelectedItem.Value);
                activity.RecruitPlanID = new Guid(this.hdPlanId.Value);
                // RunStatus is reset to 0 and CreateDate set to now on every save, edits included.
                activity.RunStatus = 0;
                activity.StartDate = startDate;
                activity.EndDate = endDate;
                activity.CreateDate = DateTime.Now;
                activity.Save();
                // Registered at most once per request under this type and key.
                if (!this.ClientScript.IsStartupScriptRegistered(typeof(RecruitActivityEdit), "IsSuccess"))
                {
                    this.ClientScript.RegisterStartupScript(typeof(RecruitActivityEdit), "IsSuccess", "<script language='javascript'>m_dictReturn = true; window.close();</script>");
                }
            }
            catch (Exception ex)
            {
                // The fixed key means only the first exception message of a request is registered.
                this.ShowErrorInfo("ScriptShowException", ShowMessage.ShowMsg("warn", ex.Message, ex.Message));
            }

        }

        /// <summary>
        /// Registers the script block under this page type only if infoKey is not yet registered;
        /// later calls with the same key are ignored.
        /// </summary>
        private void ShowErrorInfo(string infoKey, string infoContent)
        {
            if (!this.ClientScript.IsClientScriptBlockRegistered(typeof(RecruitActivityEdit), infoKey))
            {
                this.ClientScript.RegisterClientScriptBlock(typeof(RecruitActivityEdit), infoKey, infoContent);
            }
        }
    }
}
