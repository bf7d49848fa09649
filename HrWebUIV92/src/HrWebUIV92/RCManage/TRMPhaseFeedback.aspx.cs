/*
 * Shows one recruitment phase activity for feedback and records the current employee's conclusion
 * on it. The "id" query value names the PhaseActivity. On first load it is followed to its
 * PositionPhase, then to the PhaseType and the Applicant, and those fill the read-only fields, the
 * resume attachment links and the conclusion list. Save and save-and-submit both go through Save,
 * which validates the form, reloads the activity and calls SubmitActivity with Doing or Submited;
 * submitting also marks the "msgid" message as dealt with. Results reach the browser only as
 * script placed in ltscript, which every request clears first.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using Kingdee.ERP.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.Operate;
using Kingdee.Message;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.Security;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.RCManage
{
    public class TRMPhaseFeedback : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        protected TextBox txtDescription;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        protected HtmlInputHidden hdEndDate;

        protected TextBox txtApplicantName;

        protected TextBox txtPosition;

        protected HtmlInputHidden hdHappenDate;

        protected TextBox txtActorPosition;

        protected TextBox txtActorName;

        protected TextBox txtRecorderName;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSave;

        protected TextBox txtPhase;

        protected TextBox txtRemark;

        protected DropDownList ddlConclusion;

        protected Literal ltscript;

        protected Literal ltIsPub;

        protected Literal ltResumeAccessory;

        protected HtmlInputHidden hdConnectionString;

        /// <summary>
        /// Kept in ViewState so the applicant's name survives postbacks; it reads as an empty
        /// string until it is set.
        /// </summary>
        protected string ApplicantName
        {
            get
            {
                if (this.ViewState["ApplicantName"] == null)
                {
                    return "";
                }
                return this.ViewState["ApplicantName"].ToString();
            }
            set
            {
                this.ViewState["ApplicantName"] = value;
            }
        }

        protected string ApplicantID
        {
            get
            {
                if (this.ViewState["ApplicantID"] == null)
                {
                    return "";
                }
                return this.ViewState["ApplicantID"].ToString();
            }
            set
            {
                this.ViewState["ApplicantID"] = value;
            }
        }

        /// <summary>
        /// This initializer resets the value to "false" on every request, and it is set to "true"
        /// only during the first load, so it reflects the message state only on that first render.
        /// </summary>
        protected string IsDeal = "false";

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(TRMPhaseFeedback), true);
            // Every request, postbacks included, needs a non-empty "id"; without one the page
            // throws instead of rendering.
            if (Request["id"] == null || Request["id"] == string.Empty)
            {
                throw new System.Exception("id is null");
            }
            // Cleared first so that an alert or close script written by an earlier request is not
            // emitted again.
            this.ltscript.Text = "";
            if (!base.IsPostBack)
            {
                // The first load requires a ConnectionString entry in Session and a "msgid" value
                // that parses as a GUID; if either is missing, the page throws.
                this.hdConnectionString.Value = this.Session["ConnectionString"].ToString();
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message message = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message(new System.Guid(Request["msgid"]));
                if (message.IsDeal)
                {
                    this.IsDeal = "true";
                }
                PhaseActivity phaseActivity = PhaseActivity.GetPhaseActivity(new System.Guid(Request["id"]));
                PositionPhase positionPhase = PositionPhase.GetPositionPhase(phaseActivity.PositionPhaseID);
                PhaseType phaseType = PhaseType.GetPhaseType(positionPhase.PhaseTypeID);
                Applicant applicant = Applicant.GetApplicant(positionPhase.ApplicantID);
                this.ApplicantID = applicant.ID.ToString();
                this.txtDescription.Text = phaseActivity.Description;
                this.hdEndDate.Value = phaseActivity.EndDate.ToShortDateString();
                this.txtApplicantName.Text = applicant.Name;
                this.ApplicantName = applicant.Name;
                this.txtPhase.Text = phaseType.Name;
                // Guid.Empty means the phase has no position, and txtPosition then keeps its
                // markup value; otherwise it shows "organization full name/position name".
                if (positionPhase.PositionID != System.Guid.Empty)
                {
                    Position position = Position.GetPosition(positionPhase.PositionID);
                    this.txtPosition.Text = position.OrgUnitFullName + "/" + position.Name;
                }
                this.ltResumeAccessory.Text = Applicant.LoadResumeAccessory(applicant.ID, "h", 2);
                // Only published activities get a link, and it calls the client function
                // OpenOtherOpinion with the applicant id.
                if (phaseActivity.IsPub)
                {
                    this.ltIsPub.Text = string.Format("<A style=\"COLOR: #201B72; TEXT-DECORATION: underline\" href=\"javascript:OpenOtherOpinion('{0}');\" >", applicant.ID.ToString()) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("其他人的评价结果", "009039047732") + "</A>";
                }
                this.txtActorName.Text = phaseActivity.ActorName;
                this.txtActorPosition.Text = phaseActivity.ActorPosition;
                this.txtRecorderName.Text = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.Name;
                // Defaults the evaluation date to today in the current culture's short date
                // format, the same culture that DateTime.Parse uses later in Save.
                this.hdHappenDate.Value = System.DateTime.Now.ToShortDateString();
                this.txtRemark.Text = phaseActivity.Remark;
                this.Init_DDLConclusion(phaseActivity);
            }
        }

        /// <summary>
        /// Adds one item per conclusion, with Name as text and Id as value, and preselects the item
        /// matching the activity's stored ConclusionID; if none matches, the list falls back to its
        /// first item.
        /// </summary>
        private void Init_DDLConclusion(PhaseActivity activity)
        {
            System.Collections.ArrayList tRMConclusionList = TRMConclusion.GetTRMConclusionList();
            foreach (TRMConclusion tRMConclusion in tRMConclusionList)
            {
                ListItem listItem = new ListItem(tRMConclusion.Name, tRMConclusion.Id.ToString());
                if (tRMConclusion.Id == activity.ConclusionID)
                {
                    listItem.Selected = true;
                }
                this.ddlConclusion.Items.Add(listItem);
            }
        }

        override protected void OnInit(System.EventArgs e)
        {
            // Handlers are wired and button captions localized before base.OnInit, so they are in
            // place for Load and the click events.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.imgBtnSave.Click += new System.EventHandler(this.imgBtnSave_Click);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存并提交", "009039047733");
            this.imgBtnSave.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存", "009039044538");
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // On failure, Save has already put a validation alert in ltscript, so returning here
            // shows that alert and leaves the message untouched.
            if (!this.Save(PhaseActiviyStatus.Submited))
            {
                return;
            }
            // The message is marked as dealt with only after the submit succeeded, and only when a
            // "msgid" was passed.
            if (Request["msgid"] != "" && Request["msgid"] != null)
            {
                System.Guid messageid = new System.Guid(Request["msgid"]);
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(messageid);
            }
            this.ltscript.Text = "pageReturnValue = ''; alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 已经提交成功！", "009039047729") + "'); window.close();";
        }

        private void imgBtnSave_Click(object sender, System.EventArgs e)
        {
            // Saving keeps the activity at Doing, so unlike submit it leaves the message undealt.
            if (!this.Save(PhaseActiviyStatus.Doing))
            {
                return;
            }
            this.ltscript.Text = "pageReturnValue = ''; alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已经保存成功！", "009039047730") + "'); window.close();";
        }

        private bool Save(PhaseActiviyStatus status)
        {
            // A DropDownList reports -1 only when it has no items, so this fires only when no
            // conclusions exist.
            if (this.ddlConclusion.SelectedIndex < 0)
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 请选择结论！ ", "009039047731") + "');";
                return false;
            }
            if (this.hdHappenDate.Value == null || this.hdHappenDate.Value == string.Empty)
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 请设置评价日期！ ", "009039047665") + "');";
                return false;
            }
            // Item values come from Init_DDLConclusion's Id.ToString(), so they parse back as an
            // int here.
            int conclusionId = int.Parse(this.ddlConclusion.SelectedItem.Value);
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee currentEmployee = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee;
            System.DateTime dateTime = System.DateTime.Parse(this.hdHappenDate.Value);
            // The activity is reloaded from the "id" query value rather than kept from the first
            // load. SubmitActivity then records the status, the current employee as recorder, the
            // date, the remark and the conclusion.
            PhaseActivity phaseActivity = PhaseActivity.GetPhaseActivity(new System.Guid(Request["id"]));
            phaseActivity.SubmitActivity(status, currentEmployee.ID, currentEmployee.Name, dateTime, this.txtRemark.Text, conclusionId);
            return true;
        }
    }
}
