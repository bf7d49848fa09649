/*
 * Lets a user create or edit one training activity. On the first request, InitStyle fills the
 * train-style and exam-style checkbox lists. If no ActivityID query value is given, the page seeds
 * defaults from the unit of the user's first permission code; otherwise it loads that activity
 * into the text boxes, hidden inputs and checkbox selections. The OK button runs save inside
 * RunInTransaction. save checks the dates, name and code uniqueness, and (when editing) that the
 * budget covers the class budgets, then stores the activity and rewrites its style rows through
 * SaveStyle. A failed check emits message-box script and returns; success emits script that closes
 * the window. The "flag" query value, kept in ViewState, switches workflow behaviour.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.KDHRWebControls;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.HR.Base.Portal;
    using System;
    using System.Data;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class TrainActivityEdit : KDBasePage
    {
        protected System.Web.UI.WebControls.RegularExpressionValidator revBeginTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator revEndTime;
        protected System.Web.UI.WebControls.TextBox txtBeginTime;
        protected System.Web.UI.WebControls.TextBox txtEndTime;
        protected System.Web.UI.WebControls.RequiredFieldValidator ActivityCode_RFV;
        protected System.Web.UI.WebControls.RequiredFieldValidator ActivityPricipal_RFV;
        protected KDErpButton imgCancel;
        protected HtmlInputHidden h_planstartdate;
        protected HtmlInputHidden h_planenddate;
        protected HtmlInputHidden hdUnitID;
        protected HtmlInputHidden hdApproverID;
        protected HtmlInputHidden hdPricipalID;
        protected TextBox txtActivityName;
        protected TextBox txtActivityCode;
        protected TextBox txtSpan;
        protected TextBox txtContent;
        protected TextBox txtPricipal;
        protected TextBox txtApprover;
        protected RequiredFieldValidator ActivityName_RFV;
        protected TextBox txtBelongToDept;
        protected RequiredFieldValidator belongToDept_RFV;
        protected TextBox txtBudget;
        protected RegularExpressionValidator Budget_REV;
        protected RegularExpressionValidator Weight_REV;
        protected KDErpButton btnOK;
        protected Panel pnSubmit;
        protected CheckBoxList chkblTrainStyle;
        protected CheckBoxList chkblExamStyle;
        protected Literal ltscript;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(TrainActivityEdit));
            // Validator messages are set only on the first request; validators keep these
            // properties in view state across postbacks.
            if (!IsPostBack)
            {
                this.revEndTime.ErrorMessage = HRResource.GetResource("请按24小时格式设置", "009039045165");
                this.revBeginTime.ErrorMessage = HRResource.GetResource("请按24小时格式设置", "009039045165");
                this.Budget_REV.ErrorMessage = HRResource.GetResource("费用输入不正确", "009039045167");
                this.ActivityCode_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
                this.ActivityPricipal_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
                this.belongToDept_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
                this.ActivityName_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045162");
            }

            if (!this.Page.IsPostBack)
            {
                // The lists must be bound before the edit branch below, because that branch
                // selects items by matching against the bound values.
                this.InitStyle();

                OrganizationalUnit org;

                Employee objEmp = null;
                Guid corpId = BaseFramework.ID;
                // The permission codes are joined with commas into RangesCode. For example,
                // {"01","0102"} becomes "01,0102".
                string[] codes = WebUtils.GetPermissionCode(new Guid("2abdbdb6-5188-45a4-868b-8420b215d0bb"));
                string Codes = String.Empty;
                foreach (string code in codes)
                {
                    if (Codes != String.Empty)
                        Codes += ",";
                    Codes += code;

                }
                // The flag is kept in ViewState so that save, which runs on a postback, can still
                // see it.
                ViewState["Flag"] = Request.QueryString["flag"];

                RangesCode = Codes;
                // For a new activity, start and end dates default to today with 00:00 times and
                // the budget to 0. The department is the unit of the first permission code, so at
                // least one code must exist, and the principal defaults to that unit's principal.
                if ((Request.QueryString["ActivityID"] == null) || (Request.QueryString["ActivityID"].ToString() == String.Empty))
                {
                    this.txtActivityName.Text = String.Empty;
                    this.h_planstartdate.Value = DateTime.Now.ToShortDateString();
                    this.h_planenddate.Value = DateTime.Now.ToShortDateString();
                    this.txtBudget.Text = "0";
                    org = OrganizationalUnit.GetOrganizationalUnit(corpId, codes[0]);
                    objEmp = org.Principal;
                    this.txtBeginTime.Text = "00:00";
                    this.txtEndTime.Text = "00:00";
                }
                else
                {
                    // The query value must be a GUID; any other text makes the Guid constructor
                    // throw.
                    Guid id = new Guid(Request.QueryString["ActivityID"]);

                    TrainActivity objReq = new TrainActivity(id);

                    // Principal and approver are looked up only when set, which leaves their boxes
                    // empty for an activity without them.
                    if (objReq.Principal != Guid.Empty)
                        objEmp = new Employee(objReq.Principal);

                    if (objReq.Approver != Guid.Empty)
                    {
                        Employee objSubEmp = new Employee(objReq.Approver);
                        this.txtApprover.Text = objSubEmp.Name;
                        hdApproverID.Value = objSubEmp.ID.ToString();
                    }
                    this.txtActivityCode.Text = objReq.Code;
                    this.txtActivityName.Text = objReq.Name;
                    this.txtSpan.Text = objReq.CustomSpan;
                    this.txtContent.Text = objReq.Content;
                    this.h_planstartdate.Value = objReq.StartDate.ToShortDateString();
                    this.h_planenddate.Value = objReq.EndDate.ToShortDateString();
                    // The budget is shown rounded to two places, so 1234.567 becomes 1234.57.
                    this.txtBudget.Text = Math.Round(objReq.Budget, 2).ToString();

                    // Dates go to hidden inputs and times to text boxes as HH:mm. save joins them
                    // back with a space between them before parsing.
                    this.txtBeginTime.Text = objReq.StartDate.ToString("HH:mm");
                    this.txtEndTime.Text = objReq.EndDate.ToString("HH:mm");

                    DataTable dt = objReq.GetTrainStyle();

                    if (dt != null)
                    {
                        //培训方式
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            for (int j = 0; j < chkblTrainStyle.Items.Count; j++)
                            {
                                // Values are compared trimmed. Every item that matches any stored
                                // row is checked, so a stored style with no matching item is
                                // simply ignored.
                                if (chkblTrainStyle.Items[j].Value.Trim() == dt.Rows[i]["FTrainStyle"].ToString().Trim())
                                    chkblTrainStyle.Items[j].Selected = true;
                            }
                        }
                    }

                    dt = objReq.GetExamStyle();

                    if (dt != null)
                    {
                        //考核方式
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            for (int j = 0; j < chkblExamStyle.Items.Count; j++)
                            {
                                if (chkblExamStyle.Items[j].Value.Trim() == dt.Rows[i]["FExamStyle"].ToString().Trim())
                                    chkblExamStyle.Items[j].Selected = true;
                            }
                        }
                    }

                    org = OrganizationalUnit.GetOrganizationalUnit(objReq.UnitID);

                    // In workflow mode the name and department are shown but cannot be changed.
                    if (ViewState["Flag"] != null && ViewState["Flag"].ToString() == "workflow")
                    {
                        txtActivityName.Enabled = false;
                        txtBelongToDept.Enabled = false;
                    }

                }

                // Both branches assign org, so the department name and unit ID always come from
                // it.
                this.txtBelongToDept.Text = org.Name;
                this.hdUnitID.Value = org.ID.ToString();
                if (objEmp != null)
                {
                    this.txtPricipal.Text = objEmp.Name;
                    this.hdPricipalID.Value = objEmp.ID.ToString();
                }

            }
        }

        private void InitStyle()
        {
            // The lists show FName and carry FID as their value. SaveStyle stores those values,
            // and the edit branch matches against them.
            this.chkblTrainStyle.DataSource = TrainActivity.GetAllTrainStyle();
            this.chkblTrainStyle.DataTextField = "FName";
            this.chkblTrainStyle.DataValueField = "FID";
            this.chkblTrainStyle.DataBind();

            this.chkblExamStyle.DataSource = TrainActivity.GetAllExamStyle();
            this.chkblExamStyle.DataTextField = "FName";
            this.chkblExamStyle.DataValueField = "FID";
            this.chkblExamStyle.DataBind();
        }

        /// <summary>
        /// Kept in ViewState and empty when unset, so it survives postbacks without being rebuilt.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RunInTransaction runInTran = new RunInTransaction();
            RunInTransactionDelegate runInTranDele = new RunInTransactionDelegate(this.save);

            try
            {
                // The message of any exception thrown inside save, such as a bad date, GUID or
                // number, is shown as a warning. Check failures inside save return normally and
                // don't reach this catch.
                runInTran.Run(runInTranDele);
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }

        private void save()
        {
            DateTime start = DateTime.Now, end = DateTime.Now;

            // Each date is parsed from a short date string, a space and an HH:mm time, using the
            // current culture.
            if (this.h_planstartdate.Value != "" && this.h_planenddate.Value != "")
            {
                start = DateTime.Parse(this.h_planstartdate.Value + " " + this.txtBeginTime.Text);
                end = DateTime.Parse(this.h_planenddate.Value + " " + this.txtEndTime.Text);
            }
            else
            {
                // 请先设置活动的开始日期和结束日期
                string msg = HRResource.GetResource("日期不能为空，请先设置日期！", "009039045168");
                string advance =string.Empty;
                // The start date is checked first, so when both dates are missing the message
                // names only the start date.
                if (this.h_planstartdate.Value == "")
                    advance = HRResource.GetResource("开始日期：", "009039044523");
                else if (this.h_planenddate.Value == "")
                    advance = HRResource.GetResource("结束日期：", "009039044524");
                else
                    advance = HRResource.GetResource("开始时间，结束时间", "009039045171");

                // The resource texts are placed inside single-quoted JavaScript literals in the
                // message-box script.
                ltscript.Text = "var info = new Object();info.msg = '" + msg + "';info.title = '" + HRResource.GetResource("提示信息", "009039044808") + "';info.advanced = '" + advance + "';KDMsgBox('../public/','question',info);";
                return;
            }

            // Equal start and end times pass; only an end strictly before the start is rejected.
            if (start > end)
            {
                // 结束日期不能小于开始日期
                string msg = HRResource.GetResource("结束时间不能小于开始时间！", "009039045170");
                string advance = HRResource.GetResource("开始时间，结束时间", "009039045171");
                ltscript.Text = "var info = new Object();info.msg = '" + msg + "';info.title = '" + HRResource.GetResource("提示信息", "009039044808") + "';info.advanced = '" + advance + "';KDMsgBox('../public/','question',info);";

                return;
            }

            TrainActivity objActivity;
            if ((Request.QueryString["ActivityID"] == null) || (Request.QueryString["ActivityID"].ToString() == String.Empty))
            {
                objActivity = new TrainActivity();
                objActivity.ID = Guid.NewGuid();
                Guid id = objActivity.ID; 
                // The freshly generated ID is passed along with the trimmed name and code; a match
                // rejects the new activity before any field is set.
                if (TrainActivity.IsExistTrainActivity(id.ToString(), this.txtActivityName.Text.Trim(), this.txtActivityCode.Text.Trim()))
                {
                    // 该编码或名称已经存在！
                    ltscript.Text = "var info = new Object();info.msg = '" + HRResource.GetResource("该编码或名称已经存在！", "009039045172") + "';info.title = '" + HRResource.GetResource("提示信息", "009039044808") + "';KDMsgBox('../public/','question',info);";
                    return;
                }

                // A new activity takes its approval and execute codes from the activity code, and
                // its approval date is the end time.
                objActivity.ApprivalCode = this.txtActivityCode.Text;
                objActivity.ExecuteCode = this.txtActivityCode.Text;
                objActivity.ApprivalDate = end;
            }
            else
            {
                Guid id = new Guid(Request.QueryString["ActivityID"]);
                objActivity = new TrainActivity(id);
               
                if (TrainActivity.IsExistTrainActivity(id.ToString(), this.txtActivityName.Text.Trim(), this.txtActivityCode.Text.Trim()))
                {
                    ltscript.Text = "var info = new Object();info.msg = '" + HRResource.GetResource("该编码或名称已经存在！", "009039045172") + "';info.title = '" + HRResource.GetResource("提示信息", "009039044808") + "';KDMsgBox('../public/','question',info);";
                    return;
                }


                TrainActivityClassCollection activityClassCollection = TrainActivityClass.GetActivityClassCollection(id);

                decimal sum = 0;

                // Class budgets are summed to enforce that the activity budget is never below
                // them. For example, classes of 300 and 450.5 sum to 750.5: a budget of 700 is
                // rejected, while 750.5 is accepted.
                foreach (TrainActivityClass activityClass in activityClassCollection)
                {
                    sum += activityClass.Budget;
                }

                // A budget that is not a valid number throws here, and btnOK_Click shows the
                // message.
                decimal activityBudget = decimal.Parse(this.txtBudget.Text.Trim());

                if (activityBudget < sum)
                {
                    // 培训活动的预算费用不能低于活动课程的总课程费用！
                    string msg = HRResource.GetResource("培训活动的预算费用不能低于活动课程的总课程费用！", "009039045173");
                    // 活动的总课程费用：\n培训活动的预算费用：
                    string advance = HRResource.GetResource("活动课程的总课程费用：", "009039045174") + Math.Round(sum, 2).ToString();
                    advance += HRResource.GetResource("\n培训活动的预算费用：", "009039045175") + Math.Round(activityBudget, 2).ToString();
                    // This check reports through a registered client script block, not through
                    // ltscript as the other checks do.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", msg, advance));
                    return;
                }

            }
            objActivity.Code = this.txtActivityCode.Text;
            objActivity.Name = this.txtActivityName.Text;
            objActivity.CustomSpan = this.txtSpan.Text;
            objActivity.Content = this.txtContent.Text;
            // The unit and principal hidden values must hold GUIDs. The approver is optional and
            // is assigned only when its hidden value is present.
            objActivity.UnitID = new Guid(this.hdUnitID.Value);
            objActivity.StartDate = start;
            objActivity.EndDate = end;
            objActivity.Principal = new Guid(this.hdPricipalID.Value);
            if (hdApproverID.Value != "")
                objActivity.Approver = new Guid(this.hdApproverID.Value);
            // RunStatus is reset to 0 only when a flag was given and it is not "workflow". Without
            // a flag the status is left unchanged.
            if ((ViewState["Flag"] != null) && (ViewState["Flag"].ToString() != "workflow"))
            {
                objActivity.RunStatus = 0;
            }

            objActivity.Budget = Decimal.Parse(this.txtBudget.Text);
            // CreateDate is set to now on every save, edits included.
            objActivity.CreateDate = System.DateTime.Now;

            // The activity is saved first; SaveStyle then writes rows keyed by the same activity
            // ID.
            objActivity.Save();
            SaveStyle(objActivity.ID.ToString());

            // Setting m_dictReturn before closing tells the opening window that the save
            // succeeded.
            this.ltscript.Text = "m_dictReturn = true; window.close();";
        }

        private void SaveStyle(string activityId)
        {
            // The batch first deletes every style row of the activity from both tables and then
            // inserts one row per checked item. Saving therefore replaces the earlier selection:
            // two checked train styles and no exam style leave exactly two train-style rows.
            StringBuilder sb = new StringBuilder("delete from HR_TR_ActivityTrainStyle where FActivityID='" + activityId + "' \r\n");
            sb.Append("delete from HR_TR_ActivityExamStyle where FActivityID='" + activityId + "' \r\n");
            foreach (ListItem item in chkblTrainStyle.Items)
            {
                if (item.Selected)
                {
                    sb.Append("insert into HR_TR_ActivityTrainStyle values('" + activityId + "','" + item.Value.Replace("'", "''") + "')\r\n");
                }
            }

            foreach (ListItem item in chkblExamStyle.Items)
            {
                if (item.Selected)
                {
                    sb.Append("insert into HR_TR_ActivityExamStyle values('" + activityId + "','" + item.Value.Replace("'", "''") + "')\r\n");
                }
            }

            // The deletes and inserts are sent as one multi-statement string.
            TrainActivity.SaveStyle(sb.ToString());

        }


        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent also sets the button texts from resources, so they are set again
            // on every request before the base OnInit runs.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.Load += new EventHandler(this.Page_Load);

            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");

        }
        #endregion
    }
}
