/*
 * Lets a user edit an existing phase activity record, chosen by the "ID" request value. On first
 * load it fetches the record and checks two rules: the record must be audited, and the current
 * employee must be its recorder. If either check fails it writes a script that shows an alert and
 * closes the window. Otherwise it fills read-only context (applicant, phase type, position) and
 * the editable fields. On confirm it reloads the record, repeats both checks, validates the
 * conclusion and date, then calls UpdateActivity; the outcome reaches the browser as script text
 * in ltscript.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// 修改特殊人才阶段记录
    /// </summary>
    public partial class TRMPhaseActivityModify : KDBasePage 
	{
        protected KDErpButton imgBtnCancel;
        /// <summary>
        /// 申请人
        /// </summary>
        protected TextBox txtApplicantName;
        /// <summary>
        /// 申请职位
        /// </summary>
        protected TextBox txtPosition;
        /// <summary>
        /// 申请阶段
        /// </summary>
        protected TextBox txtPhase;
        /// <summary>
        /// 是否发布文本框
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltIsPub;
        /// <summary>
        /// 评价人职位
        /// </summary>
        protected TextBox txtActorPosition;
        /// <summary>
        /// 评价人姓名
        /// </summary>
        protected TextBox txtActorName;
        /// <summary>
        /// 记录人
        /// </summary>
	    protected TextBox txtRecorderName;
        /// <summary>
        /// 备注
        /// </summary>
        protected TextBox txtRemark;
        /// <summary>
        /// 结论
        /// </summary>
        protected DropDownList ddlConclusion;
        protected KDErpButton imgBtnSure;
       
        /// <summary>
        /// 评价日期
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdHappenDate;
        /// <summary>
        /// 得到 人才申请（申请人）姓名
        /// </summary>
        protected string ApplicantName
        {
            get
            {
                // Gives an empty string instead of null when nothing was stored, so callers need
                // no null check.
                if (ViewState["ApplicantName"] == null)
                    return "";
                return ViewState["ApplicantName"].ToString();
            }
            set { ViewState["ApplicantName"] = value; }
        }
        /// <summary>
        /// 得到 人才申请（申请人）ID
        /// </summary>
        protected string ApplicantID
        {
            get
            {
                // Same empty-string default as ApplicantName.
                if (ViewState["ApplicantID"] == null)
                    return "";
                return ViewState["ApplicantID"].ToString();
            }
            set { ViewState["ApplicantID"] = value; }
        }
        /// <summary>
        /// 评价人
        /// </summary>
        protected LinkButton lbSelectEmployee;
        /// <summary>
        /// 客户端脚本
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TRMPhaseActivityModify), true);
            // Runs on every request, postbacks included. The confirm handler reads "id", which
            // returns the same value because request collection lookups ignore case.
            if (Request["ID"] == null || Request["ID"] == string.Empty)
            {
                throw new Exception("ID is null");
            }
            // Literal text is kept in view state, so clearing it stops an alert or close script
            // from an earlier round trip being sent again.
            ltscript.Text = "";
            // Fields are filled only on first load; on postback the controls keep the user's
            // edits.
            if (!this.IsPostBack)
            {
                //阶段记录
                PhaseActivity item = PhaseActivity.GetPhaseActivity(new Guid(Request["ID"]));
                // When a check fails, the method returns before filling any field, and the written
                // script closes the window.
                if (item.Status != PhaseActiviyStatus.Audited)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 仅可以修改已经提交的阶段记录!", "009039047699") + "');window.close();";
                    return;
                }
                if (item.RecorderID != WebUtils.CurrentEmployee.ID)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 仅可以修改本人创建的阶段记录! ", "009039047700") + "');window.close();";
                    return;
                }
                else
                {
                    //人才计划
                    PositionPhase positionPhase = PositionPhase.GetPositionPhase(item.PositionPhaseID);
                    //阶段类型
                    PhaseType phaseTypeMode = PhaseType.GetPhaseType(positionPhase.PhaseTypeID);
                    //申请人
                    Applicant applicant = Applicant.GetApplicant(positionPhase.ApplicantID);
                    this.ApplicantID = applicant.ID.ToString();
                    this.ApplicantName = applicant.Name;
                    this.txtApplicantName.Text = applicant.Name;//申请人
                    this.txtPhase.Text = phaseTypeMode.Name; //阶段类型

                    // An empty position ID means no position is linked. The position box stays
                    // blank in that case, and also when the lookup returns null.
                    if (positionPhase.PositionID != Guid.Empty)
                    {
                        Position position = Position.GetPosition(positionPhase.PositionID);
                        if (position != null)
                        {
                            // For example, org unit "Head Office/Sales" and position "Manager"
                            // give "Head Office/Sales/Manager".
                            this.txtPosition.Text = position.OrgUnitFullName + "/" + position.Name;//职务
                        }
                    }

                    // Only the date part is kept. The confirm handler parses this text back with
                    // DateTime.Parse, so both directions follow the server's current culture.
                    this.hdHappenDate.Value = item.HappenDate.ToShortDateString();//记录原有的评价日期
                    this.txtRecorderName.Text = item.RecorderName;
                    this.txtActorName.Text = item.ActorName;
                    this.txtActorPosition.Text = item.ActorPosition;
                    this.txtRemark.Text = item.Remark;
                    // Called only on first load; the dropdown items then persist across postbacks.
                    this.Init_DDLConclusion(item);
                }
            }
        }
        /// <summary>
        /// 初始化结论
        /// </summary>
        /// <param name="activity">阶段记录</param>
        private void Init_DDLConclusion(PhaseActivity activity)
        {
            // Each conclusion becomes one option, with the name as text and the Id as value. The
            // option whose Id equals the activity's ConclusionID is preselected; if none matches,
            // the dropdown shows its first item.
            ArrayList conclusionList = TRMConclusion.GetTRMConclusionList();
            foreach (TRMConclusion c in conclusionList)
            {
                System.Web.UI.WebControls.ListItem item = new ListItem(c.Name, c.Id.ToString());
                if (c.Id == activity.ConclusionID)
                {
                    item.Selected = true;
                }
                ddlConclusion.Items.Add(item);
            }
        }

        /// <summary>
        /// Handlers are attached here so that Page_Load runs on Load and imgBtnSure_Click runs on
        /// the button's Click.
        /// </summary>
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
        }
        /// <summary>
        /// 修改阶段记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The record is fetched again, so the status and recorder checks use current stored
            // data, not the state seen at first load.
            Guid activityId = new Guid(this.Request["id"]);
            PhaseActivity activity = PhaseActivity.GetPhaseActivity(activityId);
            if (activity.Status != PhaseActiviyStatus.Audited)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 仅可以修改已经提交的阶段记录!", "009039047699") + "');window.close();";
                return;
            }
            if (activity.RecorderID != WebUtils.CurrentEmployee.ID)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 仅可以修改本人创建的阶段记录! ", "009039047700") + "');window.close();";
                return;
            }
            // SelectedIndex is -1 only when the list has no items.
            if (ddlConclusion.SelectedIndex < 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 没有选择结论 ", "009039047664") + "');";
                return;
            }
            if (hdHappenDate.Value == null || hdHappenDate.Value == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 请设置评价日期! ", "009039047701") + "');";
                return;
            }
            // Parse is outside the try block, so unparsable text throws here instead of leading to
            // the error page.
            DateTime happenDate = System.DateTime.Parse(this.hdHappenDate.Value);
            // The value is the conclusion Id string set in Init_DDLConclusion.
            int conclusionId = int.Parse(ddlConclusion.SelectedItem.Value);
            try
            {
                PhaseActivity.UpdateActivity(activityId, happenDate, txtRemark.Text, conclusionId);
            }
            catch (Exception ex)
            {
                // The failure message and the exception text are each URL-encoded, then joined
                // with "~" into the ErrMsg parameter.
                string arg1 = Server.UrlEncode(HRResource.GetResource("修改阶段记录失败!", "009039047702"));
                string arg2 = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + arg1 + "~" + arg2;
                // Response.Redirect with one argument ends the response, so the success script
                // below is not reached after a failure.
                Response.Redirect(url);
            }
            // On success, sets pageReturnValue to true for the page's script and closes the
            // window.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
	}
}
