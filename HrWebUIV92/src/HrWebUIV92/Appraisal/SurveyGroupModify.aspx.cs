/*
 * Edits one survey group of an appraisal solution. On first load it reads the solution id, group
 * id and several flags from the query string, fills seventeen survey slots from the stored group,
 * then disables or hides controls according to the flags. When the OK button is clicked, it writes
 * every slot back to the group. Each slot is one row of controls spread over parallel arrays built
 * in OnInit, and the array index is the slot number passed to GetSurvey, SetSurvey and
 * RemoveSurvey. The group id and original name persist in ViewState, while solution and
 * surveyGroup are refetched on each request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Kingdee.HR.Base;
using Kingdee.HR.Base.User;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Page for one survey group; outcome messages reach the browser as script text placed in
    /// ltscript, shown as an alert before the window closes or stays open.
    /// </summary>
    public class SurveyGroupModify : KDBasePage
    {
        /// <summary>
        /// Per-slot "include this survey" checkboxes; their position in _checkboxies, not their
        /// suffix, decides the slot they control.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_a;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_b;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_c;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_d;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_e;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_f;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_1;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_2;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_3;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_4;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_5;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_g;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_6;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_7;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_8;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_9;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_10;

        /// <summary>
        /// Per-slot checkboxes for viewing the personal performance summary; collected into
        /// _checkboxs in an order unlike their numeric suffixes.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox checkbox_1;
        protected System.Web.UI.WebControls.CheckBox checkbox_2;
        protected System.Web.UI.WebControls.CheckBox checkbox_3;
        protected System.Web.UI.WebControls.CheckBox checkbox_4;
        protected System.Web.UI.WebControls.CheckBox checkbox_5;
        protected System.Web.UI.WebControls.CheckBox checkbox_6;
        protected System.Web.UI.WebControls.CheckBox checkbox_7;
        protected System.Web.UI.WebControls.CheckBox checkbox_8;
        protected System.Web.UI.WebControls.CheckBox checkbox_9;
        protected System.Web.UI.WebControls.CheckBox checkbox_10;
        protected System.Web.UI.WebControls.CheckBox checkbox_11;
        protected System.Web.UI.WebControls.CheckBox checkbox_12;
        protected System.Web.UI.WebControls.CheckBox checkbox_13;
        protected System.Web.UI.WebControls.CheckBox checkbox_14;
        protected System.Web.UI.WebControls.CheckBox checkbox_15;
        protected System.Web.UI.WebControls.CheckBox checkbox_16;
        protected System.Web.UI.WebControls.CheckBox checkbox_17;

        /// <summary>
        /// Per-slot checkboxes for viewing plan and process management, collected into
        /// _checkboxViewPlan in the same shuffled order as _checkboxs.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_1;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_2;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_3;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_4;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_5;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_6;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_7;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_8;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_9;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_10;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_11;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_12;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_13;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_14;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_15;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_16;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_17;

        /// <summary>
        /// Per-slot weight boxes, holding a percentage with two decimals that is divided by 100 on
        /// save.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txt_survey_a_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_b_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_c_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_d_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_e_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_f_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_1_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_2_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_3_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_4_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_5_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_g_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_6_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_7_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_8_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_9_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_10_weight;

        /// <summary>
        /// Per-slot questionnaire name boxes, filled from the stored questionnaire on first load
        /// and not read back on save.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txt_survey_a_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_b_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_c_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_d_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_e_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_f_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_1_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_2_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_3_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_4_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_5_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_g_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_6_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_7_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_8_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_9_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_10_name;

        /// <summary>
        /// Per-slot hidden fields holding the questionnaire Guid as text; on save each checked slot
        /// parses this value, so it must hold a valid Guid.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_a;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_b;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_c;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_d;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_e;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_f;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_g;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_10;
        /// <summary>
        /// Hidden fields holding a serialized performer list ("id~name" entries joined by '|');
        /// only ten of the seventeen slots have one.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_10;
        /// <summary>
        /// Labels whose text comes from the survey type rows under parent id 4, in id order.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbAssigner1;
        protected System.Web.UI.WebControls.Label lbAssigner2;
        protected System.Web.UI.WebControls.Label lbAssigner3;
        protected System.Web.UI.WebControls.Label lbAssigner4;
        protected System.Web.UI.WebControls.Label lbAssigner5;
        protected System.Web.UI.WebControls.Label lbAssigner6;
        protected System.Web.UI.WebControls.Label lbAssigner7;
        protected System.Web.UI.WebControls.Label lbAssigner8;
        protected System.Web.UI.WebControls.Label lbAssigner9;
        protected System.Web.UI.WebControls.Label lbAssigner10;
        /// <summary>
        /// The ten assigner labels in order; row i of the survey type query fills entry i.
        /// </summary>
        private System.Web.UI.WebControls.Label[] _lbAssigners;

        /// <summary>
        /// Panels shown for every exam type except "1", where they are hidden.
        /// </summary>
        protected System.Web.UI.WebControls.Panel panel_b;
        protected System.Web.UI.WebControls.Panel panel_c;

        /// <summary>
        /// Parsed from the query string on first load only; this field is not kept across
        /// postbacks, so the save handler reads Request["solutionId"] again.
        /// </summary>
        protected Guid solutionId;
        protected Guid groupId;
        protected string companyCode;
        protected System.Web.UI.WebControls.TextBox txt_survey_name;
        /// <summary>
        /// Query string value compared case-insensitively with "true"; when it matches, the group's
        /// surveys, name, weights and default flag are locked for editing.
        /// </summary>
        protected string existAppraisalPeriod;

        /// <summary>
        /// Kept in ViewState so the save handler still knows the group after the postback; reading
        /// it before it is set fails on unboxing null to Guid.
        /// </summary>
        protected Guid SurveyGroupId
        {
            get { return (Guid)ViewState["SurveyGroupId"]; }
            set { ViewState["SurveyGroupId"] = value; }
        }
        /// <summary>
        /// Group name as loaded, kept in ViewState so saving can skip the duplicate-name check when
        /// the name is unchanged.
        /// </summary>
        protected string SurveyGroupName
        {
            get { return (string)ViewState["SurveyGroupName"]; }
            set { ViewState["SurveyGroupName"] = value; }
        }

        /// <summary>
        /// Slot selector checkboxes in slot order: a, b, c, 1–5, d, e, f, g, 6–10. Its length (17)
        /// bounds every per-slot loop, so every parallel array must have the same length.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox[] _checkboxies;
        /// <summary>
        /// Summary-view checkboxes in slot order; index i pairs with _checkboxies[i], not with
        /// checkbox_(i+1).
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox[] _checkboxs;
        /// <summary>
        /// Plan-view checkboxes, aligned index by index with _checkboxs.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox[] _checkboxViewPlan;//查看计划过程权限复选框数组

        /// <summary>
        /// Weight boxes in the same slot order as _checkboxies.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox[] _textboxies;
        /// <summary>
        /// Questionnaire name boxes in slot order.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox[] _survey_name_textboxies;
        /// <summary>
        /// Questionnaire id hidden fields in slot order.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden[] _hiddens;
        /// <summary>
        /// Performer list fields in slot order. Entries 0–2 and 8–11 are null, so code touching
        /// them must stay limited to indexes 3–7 and 12–16.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden[] _survey_performer_list_hiddens;
        /// <summary>
        /// Set by InitPage on first load, but null again on a postback. lknSave_Click reloads it
        /// when it is null.
        /// </summary>
        protected Solution solution;
        /// <summary>
        /// Loaded in Page_Load for display, then replaced in the save handler by the group returned
        /// from ModifySurveyGroup.
        /// </summary>
        protected SurveyGroup surveyGroup;
        /// <summary>
        /// Default flag checkbox. InitPage checks and locks it when the stored group is already the
        /// default, so a default group cannot be unset here.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkDefaultFlag;

        /// <summary>
        /// Receives the script for the alert. It is emptied at the start of every request so a
        /// previous message is not shown again after a postback.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected KDErpButton btnOk;
        protected KDErpButton btnCancel;

        private void IniViewPlanCheckbox()
        {
            //可查询计划过程管理
            _isViewPlanText = HRResource.GetResource("计划及过程管理", "009036044210");
            // Every plan-view checkbox gets the localized caption on each request, including
            // postbacks, before Page_Load decides whether to show it.
            checkboxViewPlan_1.Text = _isViewPlanText;
            checkboxViewPlan_2.Text = _isViewPlanText;
            checkboxViewPlan_3.Text = _isViewPlanText;
            checkboxViewPlan_4.Text = _isViewPlanText;
            checkboxViewPlan_5.Text = _isViewPlanText;
            checkboxViewPlan_6.Text = _isViewPlanText;
            checkboxViewPlan_7.Text = _isViewPlanText;
            checkboxViewPlan_8.Text = _isViewPlanText;
            checkboxViewPlan_9.Text = _isViewPlanText;
            checkboxViewPlan_10.Text = _isViewPlanText;
            checkboxViewPlan_11.Text = _isViewPlanText;
            checkboxViewPlan_12.Text = _isViewPlanText;
            checkboxViewPlan_13.Text = _isViewPlanText;
            checkboxViewPlan_14.Text = _isViewPlanText;
            checkboxViewPlan_15.Text = _isViewPlanText;
            checkboxViewPlan_16.Text = _isViewPlanText;
            checkboxViewPlan_17.Text = _isViewPlanText;
        }

        /// <summary>
        /// Runs on each request; everything after the IsPostBack test runs only on first load. It
        /// needs the arrays built in OnInit and the query values ExamType, groupId, solutionId and
        /// existAppraisalPeriod, because Trim, new Guid and ToLower are called on them directly.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SurveyGroupModify));
            btnOk.Text = HRResource.GetResource("确定", "009036039732");
            btnCancel.Text = HRResource.GetResource("取消", "009036039579");
            IniViewPlanCheckbox();

            // Cleared before anything else so a message set on an earlier request is not shown
            // again.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Stored in ViewState for later requests; a missing ExamType makes Trim fail on
                // null.
                this.ViewState["ExamType"] = Request["ExamType"].Trim();
                if (Request["solutionId"] != null && Request["solutionId"] != string.Empty)
                    solutionId = new Guid(Request["solutionId"]);
                if (Request["groupId"] != null && Request["groupId"] != string.Empty)
                    SurveyGroupId = new Guid(Request["groupId"]);

                // ExamType "1" hides the summary and plan-view checkboxes for all seventeen slots
                // and both panels. Any other value shows them and sets their captions.
                if (this.ViewState["ExamType"].ToString() == "1")
                {
                    //平级评估
                    //平级层面考评不配置个人绩效总结，所以把“个人绩效总结”和“查看计划过程管理”权限隐藏掉
                    _setViewText = "";
                    this.panel_b.Visible = false;
                    this.panel_c.Visible = false;
                    for (int i = 0; i < _checkboxies.Length; i++)
                    {
                        _checkboxs[i].Visible = false;
                        _checkboxViewPlan[i].Visible = false;
                    }
                }
                else
                {
                    _setViewText = HRResource.GetResource("可查看：", "009036044211");
                    this.panel_b.Visible = true;
                    this.panel_c.Visible = true;
                    for (int i = 0; i < _checkboxies.Length; i++)
                    {
                        _checkboxs[i].Visible = true;
                        _checkboxs[i].Text = HRResource.GetResource("个人绩效总结", "009036044209");
                        _checkboxViewPlan[i].Text = HRResource.GetResource("计划及过程管理", "009036044210");
                        _checkboxViewPlan[i].Visible = true;
                    }
                }
                // Reads groupId from the query string directly, not through SurveyGroupId, but it
                // is the same value set a few lines above.
                surveyGroup = SurveyGroup.GetSurveyGroup(new Guid(Request["groupId"]));
                SurveyGroupName = surveyGroup.Name;
                companyCode = Request["companyCode"];
                existAppraisalPeriod = Request["existAppraisalPeriod"];
                // For example "True" or "TRUE" also match, because the value is lowercased before
                // the comparison; an absent value fails here on null.
                if (existAppraisalPeriod.ToLower() == "true")
                {
                    for (int i = 0; i < _checkboxies.Length; i++)
                    {
                        _checkboxies[i].Enabled = false;
                    }
                    for (int i = 0; i < _checkboxies.Length; i++)
                    {
                        _checkboxies[i].Enabled = false;
                    }
                    // With an appraisal period present, only the survey rows, name, weights and
                    // default flag are locked. InitPage also locks the plan-view checkboxes.
                    txt_survey_name.Enabled = false;
                    chkDefaultFlag.Enabled = false;//启用、默认不可选
                    for (int i = 0; i < _textboxies.Length; i++)
                    {
                        _textboxies[i].Enabled = false;
                    }
                }
                // 取指定编号问卷类型设置的下级调查类型。
                System.Data.DataTable dt = SurveyType.GetCurrentSurveyType();
                // Child survey types of parent 4, sorted ascending by id. Each row names one
                // assigner label, so row order decides which label gets which text.
                System.Data.DataRow[] drs = dt.Select("fparentid=4", "id asc");
                // Session language picks the description column: "zh-cht" uses DESCRIPTION_CHT,
                // "en" uses DESCRIPTION_EN, and anything else uses DESCRIPTION. A missing
                // CurrentLanguage session value fails on ToString.
                string lang = Session["CurrentLanguage"].ToString().ToLower();
                for (int i = 0; i < drs.Length; i++)
                {
                    if (lang == "zh-cht")
                    {
                        _lbAssigners[i].Text = drs[i]["DESCRIPTION_CHT"].ToString();
                    }
                    else if (lang == "en")
                    {
                        _lbAssigners[i].Text = drs[i]["DESCRIPTION_EN"].ToString();
                    }
                    else
                    {
                        _lbAssigners[i].Text = drs[i]["DESCRIPTION"].ToString();
                    }
                }

                // InitPage must run first, because it loads surveyGroup data into the controls.
                // initCheckBox then overrides the summary checkboxes for unsent solutions.
                InitPage();
                initCheckBox();
            }
        }

        /// <summary>
        /// When the solution's send mode is UnSend, it disables and unchecks the summary checkbox
        /// of every slot, including empty slots that InitPage did not touch. Other modes leave
        /// InitPage's state as is.
        /// </summary>
        private void initCheckBox()
        {
            solution = Solution.GetSolution(new Guid(Request["solutionId"]));
            SendSurveyModeEnum sendSurveyType = solution.FSendSurveyMode;
            for (int i = 0; i < _checkboxies.Length; i++)
            {
                if (sendSurveyType == SendSurveyModeEnum.UnSend)
                {
                    _checkboxs[i].Enabled = false;
                    _checkboxs[i].Checked = false;
                }
            }
        }

        /// <summary>
        /// Save handler wired to btnOk. It checks the name and default-flag rules, then rewrites
        /// the group name and flag and each of the seventeen slots. An exception raised inside the
        /// try block is reported as a failed change and closes the window; success also sets
        /// pageReturnValue to 'true' before closing.
        /// </summary>
        private void lknSave_Click(object sender, System.EventArgs e)
        {
            // solution is only set on first load, so on this postback it is normally null and is
            // fetched again.
            if (solution == null)
            {
                solution = Solution.GetSolution(new Guid(Request["solutionId"]));
            }

            // The duplicate-name check only runs when the name differs from the loaded one, so
            // saving an unchanged name never reports a conflict with itself.
            if (SurveyGroupName != this.txt_survey_name.Text.ToString() && solution.IsExistSurveyGroupName(this.txt_survey_name.Text.ToString()))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 该评价方案已经存在！ ", "009036044198") + "');";
                return;
            }


            int defaultflag;
            // Turning on the default flag is refused when the group was not already the default
            // and the solution already has a default group; a group that is already default passes
            // straight through.
            if (chkDefaultFlag.Checked)
            {
                SurveyGroup lastdefaultsg = SurveyGroup.GetSurveyGroup(this.SurveyGroupId);
                if (lastdefaultsg.DefaultFlag != 1)
                {
                    if (solution.IsExistDefaultSurveyGroup())
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 已经存在默认的评价方案！ ", "009036044199") + "');";
                        return;
                    }
                }
                defaultflag = 1;
            }
            else
            {
                defaultflag = 0;
            }

            // Both early returns above happen before any write. Once inside this block, a failure
            // part way leaves earlier slots already written.
            try
            {
                // The group is read again before modifying, so its DefaultFlag still shows the
                // stored state, not the new one.
                SurveyGroup lastdefaultsg = SurveyGroup.GetSurveyGroup(this.SurveyGroupId);
                if (chkDefaultFlag.Checked && lastdefaultsg.DefaultFlag == 0)
                {
                    // Only when the group becomes the default, and was flagged 0 before, are its
                    // group employees deleted.
                    lastdefaultsg.DeleteGroupEmployee();
                }

                surveyGroup = solution.ModifySurveyGroup(SurveyGroupId, this.txt_survey_name.Text.ToString(), defaultflag);

                // Each slot index i is also the slot number in the stored group. An unchecked row
                // removes that slot, and a checked row replaces it with the current questionnaire,
                // weight and view flags.
                for (int i = 0; i < _checkboxies.Length; i++)
                {
                    if (!_checkboxies[i].Checked)
                    {
                        surveyGroup.RemoveSurvey(i);
                    }
                    else
                    {
                        //先取得问卷对象	            
                        Guid id = new Guid(_hiddens[i].Value);
                        Questionary questionary = Questionary.GetQuestionary(id);
                        //给个人绩效总结赋值
                        int isViewSummarize = 0;
                        // The summary and plan flags are stored as 1 or 0, taken from the row's
                        // checkboxes.
                        if (_checkboxies[i].Checked && _checkboxs[i].Checked)
                        {
                            isViewSummarize = 1;
                        }
                        else
                        {
                            isViewSummarize = 0;
                        }
                        //处理查看计划过程复选框值
                        int iIsViewPlanProcess = 0;
                        if (_checkboxies[i].Checked && _checkboxViewPlan[i].Checked)
                        {
                            iIsViewPlanProcess = 1;
                        }
                        else
                        {
                            iIsViewPlanProcess = 0;
                        }
                        // Converts the percentage back to a fraction, for example "25.00" becomes
                        // 0.25. Text that is not a number throws and lands in the catch.
                        decimal weight = decimal.Parse(_textboxies[i].Text) / 100;
                        Survey survey = surveyGroup.SetSurvey(i, questionary, weight, isViewSummarize, iIsViewPlanProcess);
                        // True exactly for indexes 3–7 and 12–16, the slots with a performer list
                        // field, so the null entries in _survey_performer_list_hiddens are never
                        // read.
                        if (i > 2 && i < 8 || i > 11 && i < 17)
                        {
                            // Performers are cleared first, so the saved list replaces the old
                            // one; an empty field leaves the survey with no performers.
                            survey.ClearPerformer();
                            string performerListXml = _survey_performer_list_hiddens[i].Value;
                            if (performerListXml != null && performerListXml.Length != 0)
                            {
                                System.Collections.ArrayList performerList = EmployeeListDeserialize(performerListXml);
                                foreach (Employee employee in performerList)
                                {
                                    survey.AddPerformer(employee);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception in the block gives the same failure alert and closes the window
                // without setting pageReturnValue.
                ltscript.Text = "alert('" + HRResource.GetResource(" 修改失败！", "009036044223") + "');window.close();";
                return;

            }

            // Success alert; pageReturnValue is set to 'true' before the window closes.
            ltscript.Text = "alert('" + HRResource.GetResource(" 修改成功！", "009036044224") + "');pageReturnValue='true';window.close();";

        }


        /// <summary>
        /// Reverses EmployeeListSerialize. The value is split on '|', and for each entry only the
        /// part before the first '~' is used as the employee Guid. For example
        /// "id1~nameA|id2~nameB" triggers two lookups. Lookups returning null are skipped, so the
        /// result can be shorter than the entry count.
        /// </summary>
        private System.Collections.ArrayList EmployeeListDeserialize(string pram_value)
        {
            string[] strList = pram_value.Split('|');
            System.Collections.ArrayList al = new System.Collections.ArrayList(strList.Length);
            for (int i = 0; i < strList.Length; i++)
            {
                string empInfo = strList[i];
                string empId = empInfo.Split('~')[0];

                Employee employee = Employee.GetEmployee(new Guid(empId));
                if (employee != null)
                    al.Add(employee);
            }
            return al;
        }

        /// <summary>
        /// Localized caption for the plan-view checkboxes, set on every request by
        /// IniViewPlanCheckbox.
        /// </summary>
        protected string _isViewPlanText;
        /// <summary>
        /// Caption prefix: empty for exam type "1", otherwise the localized "can view" text. It is
        /// set only on first load.
        /// </summary>
        protected string _setViewText;




        /// <summary>
        /// InitializeComponent wires btnOk to lknSave_Click and Load to Page_Load. The slot arrays
        /// are built here, after base.OnInit and before Load, so Page_Load and the click handler
        /// can use them on every request.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            // Slot order a, b, c, 1–5, d, e, f, g, 6–10. Every following array must list its
            // controls in this same slot order, or rows get mixed when loading and saving.
            this._checkboxies = new System.Web.UI.WebControls.CheckBox[] {
            this.survey_checkbox_a,
            this.survey_checkbox_b,
            this.survey_checkbox_c,
            this.survey_checkbox_1,
            this.survey_checkbox_2,
            this.survey_checkbox_3,
            this.survey_checkbox_4,
            this.survey_checkbox_5,
            this.survey_checkbox_d,
            this.survey_checkbox_e,
            this.survey_checkbox_f,
            this.survey_checkbox_g,
            this.survey_checkbox_6,
            this.survey_checkbox_7,
            this.survey_checkbox_8,
            this.survey_checkbox_9,
            this.survey_checkbox_10};

            // The numeric suffixes are shuffled here on purpose relative to the slot order; for
            // example slot 0 uses checkbox_2 and slot 8 uses checkbox_1.
            this._checkboxs = new System.Web.UI.WebControls.CheckBox[] {
            this.checkbox_2,
            this.checkbox_4,
            this.checkbox_5,
            this.checkbox_7,
            this.checkbox_8,
            this.checkbox_9,
            this.checkbox_10,
            this.checkbox_11,
            this.checkbox_1,
            this.checkbox_6,
            this.checkbox_3,
            this.checkbox_12,
            this.checkbox_13,
            this.checkbox_14,
            this.checkbox_15,
            this.checkbox_16,
            this.checkbox_17};

            // Uses the same suffix sequence as _checkboxs, so the summary and plan checkboxes of a
            // slot share a suffix.
            this._checkboxViewPlan = new System.Web.UI.WebControls.CheckBox[] {
            this.checkboxViewPlan_2,
            this.checkboxViewPlan_4,
            this.checkboxViewPlan_5,
            this.checkboxViewPlan_7,
            this.checkboxViewPlan_8,
            this.checkboxViewPlan_9,
            this.checkboxViewPlan_10,
            this.checkboxViewPlan_11,
            this.checkboxViewPlan_1,
            this.checkboxViewPlan_6,
            this.checkboxViewPlan_3,
            this.checkboxViewPlan_12,
            this.checkboxViewPlan_13,
            this.checkboxViewPlan_14,
            this.checkboxViewPlan_15,
            this.checkboxViewPlan_16,
            this.checkboxViewPlan_17};

            this._textboxies = new System.Web.UI.WebControls.TextBox[] {
            this.txt_survey_a_weight,
            this.txt_survey_b_weight,
            this.txt_survey_c_weight,
            this.txt_survey_1_weight,
            this.txt_survey_2_weight,
            this.txt_survey_3_weight,
            this.txt_survey_4_weight,
            this.txt_survey_5_weight,
            this.txt_survey_d_weight,
            this.txt_survey_e_weight,
            this.txt_survey_f_weight,
            this.txt_survey_g_weight,
            this.txt_survey_6_weight,
            this.txt_survey_7_weight,
            this.txt_survey_8_weight,
            this.txt_survey_9_weight,
            this.txt_survey_10_weight};

            this._survey_name_textboxies = new System.Web.UI.WebControls.TextBox[] {
            this.txt_survey_a_name,
            this.txt_survey_b_name,
            this.txt_survey_c_name,
            this.txt_survey_1_name,
            this.txt_survey_2_name,
            this.txt_survey_3_name,
            this.txt_survey_4_name,
            this.txt_survey_5_name,
            this.txt_survey_d_name,
            this.txt_survey_e_name,
            this.txt_survey_f_name,
            this.txt_survey_g_name,
            this.txt_survey_6_name,
            this.txt_survey_7_name,
            this.txt_survey_8_name,
            this.txt_survey_9_name,
            this.txt_survey_10_name};

            this._hiddens = new System.Web.UI.HtmlControls.HtmlInputHidden[] {
            this.survey_questionary_a,
            this.survey_questionary_b,
            this.survey_questionary_c,
            this.survey_questionary_1,
            this.survey_questionary_2,
            this.survey_questionary_3,
            this.survey_questionary_4,
            this.survey_questionary_5,
            this.survey_questionary_d,
            this.survey_questionary_e,
            this.survey_questionary_f,
            this.survey_questionary_g,
            this.survey_questionary_6,
            this.survey_questionary_7,
            this.survey_questionary_8,
            this.survey_questionary_9,
            this.survey_questionary_10};

            // Only slots 3–7 (1–5) and 12–16 (6–10) have performer lists; the null entries keep
            // the array aligned with the other slot arrays.
            this._survey_performer_list_hiddens = new System.Web.UI.HtmlControls.HtmlInputHidden[] {
            null,
            null,
            null,
            this.survey_performer_list_1,
            this.survey_performer_list_2,
            this.survey_performer_list_3,
            this.survey_performer_list_4,
            this.survey_performer_list_5,
            null,
            null,
            null,
            null,
            this.survey_performer_list_6,
            this.survey_performer_list_7,
            this.survey_performer_list_8,
            this.survey_performer_list_9,
            this.survey_performer_list_10};

            // Ten labels in order, filled by the survey type rows in Page_Load.
            this._lbAssigners = new System.Web.UI.WebControls.Label[] {
            this.lbAssigner1,
            this.lbAssigner2,
            this.lbAssigner3,
            this.lbAssigner4,
            this.lbAssigner5,
            this.lbAssigner6,
            this.lbAssigner7,
            this.lbAssigner8,
            this.lbAssigner9,
            this.lbAssigner10};

        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk.Click += new System.EventHandler(this.lknSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Fills the form from surveyGroup, so it needs surveyGroup and existAppraisalPeriod set
        /// first by Page_Load. It also loads solution and stores its CustomSequence in ViewState.
        /// Empty slots are cleared. Filled slots show the questionnaire, weight, view flags and,
        /// for slots 3–7 and 12–16, the serialized performers.
        /// </summary>
        private void InitPage()
        {
            this.txt_survey_name.Text = surveyGroup.Name;
            solution = Solution.GetSolution(new Guid(Request["solutionId"]));
            this.ViewState["CustomSequence"] = solution.CustomSequence;

            SendSurveyModeEnum sendSurveyType = solution.FSendSurveyMode;
            for (int i = 0; i < _checkboxies.Length; i++)
            {
                // A null survey means the slot is empty, and all its controls are reset.
                Survey _survey = surveyGroup.GetSurvey(i);
                // This check does not depend on i, so it has the same effect on every pass through
                // the loop.
                if (surveyGroup.DefaultFlag == 1)
                {
                    this.chkDefaultFlag.Checked = true;
                    this.chkDefaultFlag.Enabled = false;
                }
                if (existAppraisalPeriod.ToLower() == "true")
                {
                    this._checkboxViewPlan[i].Enabled = false;
                }

                if (_survey == null)
                {
                    _checkboxies[i].Checked = false;
                    _checkboxs[i].Checked = false;
                    _checkboxViewPlan[i].Checked = false;
                    _textboxies[i].Text = "";
                    _hiddens[i].Value = "";
                    _survey_name_textboxies[i].Text = "";
                }
                else
                {
                    Questionary _q = _survey.Questionary;
                    _checkboxies[i].Checked = true;
                    // The summary checkbox is enabled only for filled slots when the solution is
                    // not UnSend. initCheckBox runs afterwards and still disables and unchecks
                    // every slot when the mode is UnSend.
                    if (sendSurveyType == SendSurveyModeEnum.UnSend)
                    {
                        _checkboxs[i].Enabled = false;
                    }
                    else
                    {
                        _checkboxs[i].Enabled = true;
                    }
                    _checkboxs[i].Checked = _survey.IsViewSummarize;
                    // Any nonzero stored value counts as checked. Saving writes back only 1 or 0.
                    if (_survey.IsViewPlanProcess != 0)
                    {
                        _checkboxViewPlan[i].Checked = true;
                    }
                    else
                    {
                        _checkboxViewPlan[i].Checked = false;
                    }
                    // The stored fraction is shown as a percentage with two decimals; for example
                    // 0.25 displays as "25.00", which the save handler divides by 100 again.
                    _textboxies[i].Text = (_survey.Weight * 100).ToString("0.00");
                    // The questionnaire id is written here so the save handler can reload the
                    // questionnaire from the hidden field.
                    _hiddens[i].Value = _q.Id.ToString();
                    _survey_name_textboxies[i].Text = _q.Name;
                    // Same index test as in the save handler; only these slots have a performer
                    // field to fill.
                    if (i > 2 && i < 8 || i > 11 && i < 17)
                    {
                        _survey_performer_list_hiddens[i].Value = EmployeeListSerialize(_survey.Performers);
                    }
                }
            }
        }


        /// <summary>
        /// 处理上级、下级、平级考评者
        /// </summary>
        /// <param name="employees"></param>
        /// <returns></returns>
        public string EmployeeListSerialize(System.Collections.ICollection employees)
        {
            // Builds "id~name" for each employee, joined by '|'; for example two employees give
            // "id1~nameA|id2~nameB", and an empty collection gives "". Only the id part is read
            // back by EmployeeListDeserialize.
            string serialized = "";
            foreach (Employee employee in employees)
            {
                if (serialized != "")
                    serialized += "|";

                serialized += employee.ID.ToString() + "~" + employee.Name;
            }
            return serialized;
        }

    }
}
