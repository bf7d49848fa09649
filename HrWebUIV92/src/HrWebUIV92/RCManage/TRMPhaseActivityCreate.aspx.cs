/*
 * Records a completed evaluation for one applicant's position phase, named by the PositionPhaseId
 * query value. The first request loads the phase, its type, the applicant and the position for
 * display. It fills in the logged-in employee as both recorder and evaluator and loads the
 * conclusion list. lbSelectEmployee_Click refreshes the evaluator's details from the ID in
 * hdActorID. imgBtnSure_Click validates the inputs, reloads the phase and creates a completed
 * PhaseActivity, then sets a return value and closes the window.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks.DataManager;
using Kingdee.ERP.HRMS.SystemFrameworks.PersonSource;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUIControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlow;

namespace HrWebUIV92.RCManage
{
    public class TRMPhaseActivityCreate : KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected TextBox txtApplicantName;
        protected TextBox txtPosition;
        protected TextBox txtPhase;
        protected Literal ltIsPub;
        protected TextBox txtActorPosition;
        protected TextBox txtActorName;
        protected TextBox txtRecorderName;
        protected TextBox txtRemark;
        protected DropDownList ddlConclusion;
        protected KDErpButton imgBtnSure;
        protected HtmlInputHidden hdActorID;
        protected HtmlInputHidden hdHappenDate;
        protected HtmlInputHidden hdActorOrgFullName;
        protected HtmlInputHidden hdRecorderID;
        protected LinkButton lbSelectEmployee;
        protected Literal ltscript;
        protected Literal ltResumeAccessory;
        protected HtmlInputHidden hdConnectionString;

        #region 属性

        /// <summary>
        /// Kept in view state so the name loaded on the first request is still there on postbacks;
        /// an unset value reads as an empty string, not null.
        /// </summary>
        protected string ApplicantName
        {
            get
            {
                if (ViewState["ApplicantName"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["ApplicantName"].ToString();
                }
            }
            set
            {
                ViewState["ApplicantName"] = value;
            }
        }

        /// <summary>
        /// Same pattern as ApplicantName, holding the applicant ID as a string.
        /// </summary>
        protected string ApplicantID
        {
            get
            {
                if (ViewState["ApplicantID"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["ApplicantID"].ToString();
                }
            }
            set
            {
                ViewState["ApplicantID"] = value;
            }
        }
        #endregion

        # region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TRMPhaseActivityCreate), true);
            // Checked on every request, postbacks included, so the page cannot run at all without
            // this value.
            if (Request["PositionPhaseId"] == null || Request["PositionPhaseId"] == string.Empty)
            {
                throw new Exception("PositionPhaseId is null");
            }
            // Cleared on each request so that a script written by an earlier postback, such as an
            // alert, does not run again.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Session["ConnectionString"] must be set, or ToString throws on the null value.
                this.hdConnectionString.Value = Session["ConnectionString"].ToString();
                PositionPhase positionPhase = PositionPhase.GetPositionPhase(new Guid(Request["PositionPhaseId"]));
                PhaseType phaseType = PhaseType.GetPhaseType(positionPhase.PhaseTypeID);
                Applicant applicant = Applicant.GetApplicant(positionPhase.ApplicantID);
                this.ApplicantID = applicant.ID.ToString();
                this.ApplicantName = applicant.Name;
                //  姓名、应聘职位、阶段
                this.txtApplicantName.Text = applicant.Name;
                this.txtPhase.Text = phaseType.Name;
                // The position is optional; with an empty PositionID or no position found, the
                // position box stays blank.
                if (positionPhase.PositionID != Guid.Empty)
                {
                    Position pos = Position.GetPosition(positionPhase.PositionID);
                    if (pos != null)
                    {
                        // Shown as "org unit full name/position name"; the same text goes into the
                        // tooltip so a long value can be read in full.
                        this.txtPosition.Text = pos.OrgUnitFullName + "/" + pos.Name;
                        this.txtPosition.ToolTip = pos.OrgUnitFullName + "/" + pos.Name;
                    }
                }
                this.ltResumeAccessory.Text = Applicant.LoadResumeAccessory(applicant.ID, "h", 2);
                //  评价日期
                this.hdHappenDate.Value = DateTime.Now.ToShortDateString();
                //  记录人：登陆人员
                Employee recordEmp = WebUtils.CurrentEmployee;
                this.txtRecorderName.Text = recordEmp.Name;
                this.hdRecorderID.Value = recordEmp.ID.ToString();
                //  评估人：登录人员
                Position pos2 = recordEmp.PrimaryPosition;
                // The evaluator starts as the recorder; hdActorID is the value both button
                // handlers read.
                this.hdActorID.Value = recordEmp.ID.ToString();
                this.hdActorOrgFullName.Value = pos2.OrgUnitFullName;
                this.txtActorName.Text = recordEmp.Name;
                this.txtActorPosition.Text = pos2.Name;
                //  初始化结论
                Init_DDLConclusion();
            }
        }
        /// <summary>
        /// 初始化结论列表
        /// </summary>
        private void Init_DDLConclusion()
        {
            ArrayList alist = TRMConclusion.GetTRMConclusionList();
            // Selects the first conclusion; with an empty list nothing is selected, and
            // imgBtnSure_Click then reports that no conclusion was chosen.
            bool firstItem = false;
            foreach (TRMConclusion cl in alist)
            {
                ListItem li = new ListItem(cl.Name, cl.Id.ToString());
                if (!firstItem)
                {
                    firstItem = true;
                    li.Selected = true;
                }
                this.ddlConclusion.Items.Add(li);
            }
        }
        #endregion

        #region 事件代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            lbSelectEmployee.Click += new System.EventHandler(this.lbSelectEmployee_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
        }


        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            // Checks run in the order evaluator, conclusion, date; the first failure writes an
            // alert script and returns before anything is saved.
            if (this.hdActorID.Value == null || this.hdActorID.Value == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 请选择评价人 ", "009039047663") + "');";
                return;
            }
            if (this.ddlConclusion.SelectedIndex < 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 没有选择结论 ", "009039047664") + "');";
                return;
            }
            if (this.hdHappenDate.Value == null || this.hdHappenDate.Value == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 请设置评价日期！ ", "009039047665") + "');";
                return;
            }
            // The phase is loaded again from the query string rather than kept from the first
            // request.
            PositionPhase positionPhase = PositionPhase.GetPositionPhase(new Guid(Request["PositionPhaseId"]));
            PhaseType phaseType = PhaseType.GetPhaseType(positionPhase.PhaseTypeID);
            Guid actorID = new Guid(this.hdActorID.Value);
            string actorName = this.txtActorName.Text;
            string actorPosition = this.txtActorPosition.Text;
            string actorOrgFullName = this.hdActorOrgFullName.Value;
            Guid recordID = new Guid(this.hdRecorderID.Value);
            string recoderName = this.txtRecorderName.Text;
            // The date was written with ToShortDateString and is read back with DateTime.Parse,
            // both under the current culture. An unparsable date, like a bad GUID in the hidden
            // fields above, throws here, outside the try block.
            DateTime happenDate = DateTime.Parse(this.hdHappenDate.Value);
            // The conclusion value is the TRMConclusion Id, parsed as an int.
            int conclsuion = int.Parse(this.ddlConclusion.SelectedItem.Value);
            try
            {
                PhaseActivity.CreateActivity(System.Guid.NewGuid(), positionPhase.Id, phaseType, PhaseActiviyStatus.Completed, actorID, actorName, actorPosition, actorOrgFullName, recordID, recoderName, happenDate, this.txtRemark.Text, conclsuion);
            }
            catch (Exception ex)
            {
                string errMsg = Server.UrlEncode(HRResource.GetResource("填写阶段记录失败！", "009039047666"));
                string errInfo = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + errInfo;
                // Response.Redirect ends the response by default, so the closing script below is
                // written only when CreateActivity succeeds.
                Response.Redirect(url);
            }
            // Sets pageReturnValue to true before closing the window.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }

        private void lbSelectEmployee_Click(object sender, EventArgs e)
        {
            // Does nothing when hdActorID is empty.
            if (this.hdActorID.Value == null || this.hdActorID.Value == string.Empty)
            {
                return;
            }
            // The variable is named positionID but holds the employee ID from hdActorID.
            // GetEmployee looks that employee up, and the evaluator's name, position and org unit
            // name are refreshed from their primary position.
            Guid positionID = new Guid(this.hdActorID.Value);
            Employee emp = Employee.GetEmployee(positionID);
            this.txtActorName.Text = emp.Name;
            Position pos = emp.PrimaryPosition;
            this.txtActorPosition.Text = pos.Name;
            this.hdActorOrgFullName.Value = pos.OrgUnitFullName;
        }
        #endregion
    }
}
