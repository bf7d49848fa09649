/*
 * Lets a user revise the period total score of one appraisal result and its converted level. It
 * then notifies the appraised employee, or the unit manager for an organisation appraisal, and
 * that person's superior. On first load, Page_Load reads the query string, loads the result
 * through AppraisalResultManage and fills the read-only fields. It also sets up the two range
 * validators for the revision mode, or closes the window with an alert when revision is not
 * allowed or the result is already audited. The exam type, the collect flag and the revision mode
 * are kept in ViewState so the later postback can use them. On save, lbSave_click reloads the same
 * result by id, repeats the checks, writes the revision and sends messages, and every outcome
 * reaches the browser only as script placed in ltscript.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 考核结果修订
    /// </summary>
    public class AppraisalReport_PatchInput : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close;
        protected string PerformerName;
        protected string PositionFullName;
        protected Label lbError;
        protected LinkButton lbSure;
        protected Literal ltscript;
        protected TextBox txtEmployeeName;
        protected TextBox txtPosition;
        protected TextBox txtSolution;
        protected TextBox txtPeriod;
        protected TextBox txtMaxScore;
        protected TextBox txtRange;
        protected TextBox txtFrom;
        protected TextBox txtTo;
        protected TextBox txtTotalScore;
        protected TextBox txtTotalEditScore;
        protected TextBox txtContent;
        protected TextBox txtConvertResult;
        protected TextBox txtEditor;
        protected HtmlInputHidden hdEditDate;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RangeValidator valueRangeValidator1;
        protected RangeValidator valueRangeValidator2;
        protected DropDownList ddlConvertResult;

        /// <summary>
        /// Set on every request in Page_Load from the logged-in user name, because lbSave_click
        /// runs after Load and uses it as the message sender and for the editor's employee record.
        /// </summary>
        User CurrentUser;
        /// <summary>
        /// Upper and lower ends of the band allowed around the original total score; computed on
        /// first load and used only to configure valueRangeValidator2 in the ALL mode.
        /// </summary>
        protected decimal maxScore;
        protected decimal minScore;
        /// <summary>
        /// 考核周期分数修订方式
        /// </summary>
        protected int EditTotalScoreType
        {
            // Stored as an int and read back by parsing its string form; Page_Load casts it to
            // EditPeriodScoreType to choose how the validators are set up.
            get { return Convert.ToInt32(this.ViewState["EditTotalScoreType"].ToString()); }
            set { this.ViewState["EditTotalScoreType"] = value; }
        }

        protected ExamTypeEnum ExamType
        {
            get
            {
                // When the query string gave no examType, the page treats the result as an
                // individual appraisee's.
                if (ViewState["ExamType"] == null)
                    return ExamTypeEnum.EXAMTYPEAPPRASIEE;
                return (ExamTypeEnum)ViewState["ExamType"];
            }
            set
            {
                ViewState["ExamType"] = value;
            }
        }

        protected string IscellectSolution
        {
            // Holds the lower-cased query value, so a comparison with "true" matches it in any
            // casing; it is assigned only on first load and only when the parameter is present.
            get { return this.ViewState["IscellectSolution"].ToString(); }
            set { this.ViewState["IscellectSolution"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalReport_PatchInput));
            // Runs before the IsPostBack test so the user is also available to the save handler on
            // postback.
            this.CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
            // Cleared on every request so the page emits only the script set during this request.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                this.RequiredFieldValidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修订原因不能为空", "009036041273");
                this.RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修订分数不能为空", "009036041269");
                this.valueRangeValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("超出考核方案分制范围", "009036041270");
                this.valueRangeValidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修订分数范围超出考核方案规定的范围", "009036041271");
                this.RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修订分数不能为空", "009036041269");
                this.RequiredFieldValidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修订原因不能为空", "009036041273");
                if (Request["examType"] != null && Request["examType"] != string.Empty)
                {
                    // The numeric query value is cast directly to ExamTypeEnum.
                    this.ExamType = (ExamTypeEnum)int.Parse(Request["examType"]);
                }

                if (Request["iscellectSolution"] != null && Request["iscellectSolution"] != string.Empty)
                {
                    this.IscellectSolution = Request["iscellectSolution"].ToLower();
                }
                // 编辑总分
                if (Request["id"] != null && Request["id"] != string.Empty)
                {
                    AppraisalResultManage appraisalManage = new AppraisalResultManage(new Guid(Request["id"]));
                    // Saved to ViewState before the permission test so the mode travels with the
                    // page.
                    EditTotalScoreType = (int)appraisalManage.EditTotalScoreType;
                    if (appraisalManage.IsEditTotalScore)
                    {
                        if (appraisalManage.IsAuditing == 1)
                        {
                            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该考核结果已审核，不可再修改！", "009036041274") + "');pageReturnValue=null;window.close();";
                            // Returning here leaves every field empty; the emitted script alerts
                            // and closes the window without a return value.
                            return;
                        }
                        this.txtEmployeeName.Text = appraisalManage.EmployeeName;
                        // For an organisation appraisal the position box shows the unit manager's
                        // name instead, and stays empty when no manager is set.
                        if (this.ExamType != ExamTypeEnum.EXAMTYPEORG)
                            this.txtPosition.Text = appraisalManage.PositionName;
                        else
                        {
                            txtPosition.Text = "";
                            if (System.Guid.Empty != appraisalManage.UnitManagerId)
                                txtPosition.Text = Employee.GetEmployee(appraisalManage.UnitManagerId).Name;
                        }
                        this.txtPosition.ToolTip = this.txtPosition.Text;
                        this.txtSolution.Text = appraisalManage.SolutionName;
                        this.txtPeriod.Text = appraisalManage.PeriodName;
                        this.txtMaxScore.Text = appraisalManage.MaxScore.ToString("0.00");
                        // EditRange is a fraction shown as a percentage, e.g. 0.1 is displayed as
                        // 10.
                        decimal range = appraisalManage.EditRange * 100;
                        this.txtRange.Text = range.ToString();
                        this.txtTotalScore.Text = appraisalManage.TotalScore.ToString();
                        this.txtTotalEditScore.Text = appraisalManage.TotalEditScore.ToString();
                        this.txtContent.Text = appraisalManage.EditReason;
                        this.txtFrom.Text = appraisalManage.EditMin.ToString();
                        this.txtTo.Text = appraisalManage.EditMax.ToString();
                        // With the collect flag set, the level is always free text, whatever input
                        // mode the result has.
                        if (this.IscellectSolution == "true")
                        {
                            this.txtConvertResult.Visible = true;
                            this.ddlConvertResult.Visible = false;
                            this.txtConvertResult.Text = appraisalManage.ConvertResult;
                        }
                        else
                        {
                            AppraiseLevelInputModeEnum inputModel = appraisalManage.AppraiseLevelInputMode;
                            DataTable dt = null;
                            if (inputModel == AppraiseLevelInputModeEnum.Input)
                            {
                                this.txtConvertResult.Visible = true;
                                this.ddlConvertResult.Visible = false;
                                this.txtConvertResult.Text = appraisalManage.ConvertResult;
                            }
                            else
                            {
                                this.txtConvertResult.Visible = false;
                                this.ddlConvertResult.Visible = true;
                                dt = LevelScore.List(appraisalManage.AppraiseLevelGroupId);
                                // A blank first item means "no level"; lbSave_click reads a level
                                // only when SelectedIndex is above 0, so this item must stay
                                // first.
                                this.ddlConvertResult.Items.Add(new ListItem("", ""));
                                foreach (DataRow dr in dt.Rows)
                                {
                                    this.ddlConvertResult.Items.Add(new ListItem(dr["Name"].ToString(), dr["ID"].ToString()));
                                }

                                // Preselects the level saved by an earlier revision; an empty
                                // levelSourceID leaves the blank item selected.
                                if (appraisalManage.levelSourceID != "")
                                {
                                    this.ddlConvertResult.SelectedValue = appraisalManage.levelSourceID;
                                }

                            }
                        }

                        // With no earlier revision, the editor defaults to the current user's
                        // employee name and the date to today.
                        if ("" == appraisalManage.Editor)
                        {
                            this.txtEditor.Text = this.CurrentUser.Owner.Name;
                        }
                        else
                        {
                            this.txtEditor.Text = appraisalManage.Editor;
                        }
                        if ("" == appraisalManage.EditDate)
                        {
                            // The short-date string is parsed back with DateTime.Parse on save, so
                            // it is written and read in the same server culture.
                            this.hdEditDate.Value = System.DateTime.Now.ToShortDateString();
                        }
                        else
                        {
                            this.hdEditDate.Value = appraisalManage.EditDate;
                        }

                        // The band is the original total plus or minus MaxScore times EditRange;
                        // e.g. TotalScore 80, MaxScore 100 and EditRange 0.1 give 70 to 90.
                        maxScore = appraisalManage.TotalScore + appraisalManage.MaxScore * appraisalManage.EditRange;
                        minScore = appraisalManage.TotalScore - appraisalManage.MaxScore * appraisalManage.EditRange;
                        switch ((EditPeriodScoreType)EditTotalScoreType)
                        {
                            // Both checks apply: the score must stay within 0 to MaxScore and also
                            // within the band around the original total.
                            case EditPeriodScoreType.ALL: // 全部
                                this.valueRangeValidator1.MaximumValue = appraisalManage.MaxScore.ToString();
                                this.valueRangeValidator1.MinimumValue = "0";
                                this.valueRangeValidator1.Type = ValidationDataType.Double;

                                this.valueRangeValidator2.MaximumValue = maxScore.ToString();
                                this.valueRangeValidator2.MinimumValue = minScore.ToString();
                                this.valueRangeValidator2.Type = ValidationDataType.Double;
                                break;
                            // Only the explicit EditMin to EditMax range from the result limits
                            // the score.
                            case EditPeriodScoreType.VALIDRANGE: // 指定范围
                                this.valueRangeValidator1.Enabled = false;

                                this.valueRangeValidator2.MaximumValue = appraisalManage.EditMax.ToString();
                                this.valueRangeValidator2.MinimumValue = appraisalManage.EditMin.ToString();
                                this.valueRangeValidator2.Type = ValidationDataType.Double;
                                break;
                            // With both range validators disabled, the score is not range checked
                            // on the page at all.
                            case EditPeriodScoreType.DENY: // 禁止修订
                                this.valueRangeValidator1.Enabled = false;
                                this.valueRangeValidator2.Enabled = false;
                                break;
                        }
                    }
                    else
                    {
                        // The result does not permit revision; the alert wording differs between
                        // an organisation unit and an employee.
                        if (ExamType == ExamTypeEnum.EXAMTYPEORG)
                            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该组织单元所属的考核方案－考核周期规定不能修订考核结果！", "009036041288") + "');pageReturnValue=null;window.close();";
                        else
                            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该职员所属的考核方案－考核周期规定不能修订考核结果！", "009036041275") + "');pageReturnValue=null;window.close();";
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent wires the Click and Load handlers before base.OnInit, so both
            // are attached before the page's load stage.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSave_click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.btn_close.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }

        #endregion

        /// <summary>
        /// 保 存
        /// </summary>
        private void lbSave_click(object sender, System.EventArgs e)
        {
            Employee owner = CurrentUser.Owner;
            // Reloads the result on the server rather than trusting the page state, so revision
            // rights and audit status are checked again as they stand at save time.
            AppraisalResultManage appraisalManage = new AppraisalResultManage(new Guid(Request["id"]));
            if (!appraisalManage.IsEditTotalScore)
            {
                if (ExamType == ExamTypeEnum.EXAMTYPEORG)
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该组织单元所属的考核方案－考核周期规定不能修订考核结果！", "009036041288") + "');pageReturnValue=null;window.close();";
                else
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该职员所属的考核方案－考核周期规定不能修订考核结果！", "009036041275") + "');pageReturnValue=null;window.close();";
                return;
            }
            if (appraisalManage.IsAuditing == 1)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该考核结果已审核，不可再修改！", "009036041274") + "');pageReturnValue=null;window.close();";
                return;
            }
            // Validation is run explicitly; when it fails the handler stops and the validators
            // show their messages.
            this.Page.Validate();
            if (!this.Page.IsValid)
            {
                return;
            }
            decimal totalEditScore = 0;
            try
            {
                // This is reached with non-numeric text when the range validators are disabled;
                // the alert leaves the window open so the user can correct the value.
                totalEditScore = decimal.Parse(this.txtTotalEditScore.Text);
            }
            catch
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入数值类型的修订分数！", "009036041282") + "');";
                return;
            }

            try
            {
                // convert carries the level text, upper-cased when typed; convertID stays
                // Guid.Empty unless a dropdown level is picked.
                string convert = "";
                Guid convertID = Guid.Empty;
                AppraiseLevelInputModeEnum inputMode = appraisalManage.AppraiseLevelInputMode;
                if (this.IscellectSolution == "true")
                {
                    convert = this.txtConvertResult.Text.ToUpper();
                }
                else
                {
                    if (inputMode == AppraiseLevelInputModeEnum.Input)
                    {
                        convert = this.txtConvertResult.Text.ToUpper();
                    }
                    else
                    {
                        if (this.ddlConvertResult.SelectedIndex > 0)
                        {
                            convert = this.ddlConvertResult.SelectedItem.Text;
                            convertID = new Guid(this.ddlConvertResult.SelectedItem.Value);
                        }
                    }
                }

                // The overload is chosen by the result's input mode only, so with the collect flag
                // and a non-input mode the typed text is saved with Guid.Empty as its level id.
                if (inputMode == AppraiseLevelInputModeEnum.Input)
                {
                    appraisalManage.EditScore(totalEditScore, this.txtContent.Text, convert, owner.ID, owner.Name, owner.PrimaryPosition.Name, owner.OrganizationalUnit.FullName, DateTime.Parse(this.hdEditDate.Value));
                }
                else
                {
                    appraisalManage.EditScore(totalEditScore, this.txtContent.Text, convert, owner.ID, owner.Name, owner.PrimaryPosition.Name, owner.OrganizationalUnit.FullName, DateTime.Parse(this.hdEditDate.Value), convertID);

                }
            }
            catch
            {
                // Any failure while gathering the level or saving closes the window with a failure
                // alert and sends no messages.
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该考核结果修改失败！ ", "009036041276") + "');pageReturnValue=null;window.close();";
                return;
            }
            // The revised score is formatted with "#.#0", so 85.5 appears as 85.50.
            string messageContent = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("{0}在“{1}”【{2}】的考核周期总分已经修订为[{3}]分", "009036050278"),
                appraisalManage.EmployeeName, appraisalManage.SolutionName, appraisalManage.PeriodName, totalEditScore.ToString("#.#0"));

            string Subject = txtContent.Text;
            string messageTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("【我的工作台】－【我的档案】－【绩效考核】－【考核结果】", "009036041281");
            Employee employee;
            if (ExamType != ExamTypeEnum.EXAMTYPEORG)
            {
                // An individual appraisal notifies the appraised employee; an organisation
                // appraisal notifies the unit manager.
                employee = Employee.GetEmployee(appraisalManage.EM_ID);
            }
            else
            {
                // 取组织单元主管 
                if (System.Guid.Empty == appraisalManage.UnitManagerId)
                {
                    // An organisation with no manager still counts as success: the window closes
                    // returning true, and no message is sent.
                    ltscript.Text = "pageReturnValue=true;window.close();";
                    return;
                }
                employee = Employee.GetEmployee(appraisalManage.UnitManagerId);
            }
            // Sent before the superior lookup, so the main recipient is notified even when no
            // superior is found.
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessageForSingle(employee.userID, this.CurrentUser.ID, messageContent, Subject, messageTitle);
            Position position = employee.PrimaryPosition;
            if (position == null)
            {
                // Without a primary position no superior can be found, so the page closes as a
                // success.
                ltscript.Text = "pageReturnValue=true;window.close();";
                return;
            }
            Position position1 = employee.PrimaryPosition.HigherUp;
            if (position1 != null)
            {
                EmployeeCollection emp = position1.Owners;
                if (emp.Count > 0)
                {
                    // Only the first holder of the higher-up position is notified, through the
                    // overload without a title argument.
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessageForSingle(emp[0].userID, this.CurrentUser.ID, messageContent, Subject);

                }
            }
            // Reports success to the opener through pageReturnValue and closes the dialog.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }

    }
}
