/*****************************************
文件名：AppealMaintain.aspx.cs
文件描述：信息录入界面代码
*****************************************/
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.DataAccess;
using System.Web.SessionState;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base;
using Kingdee.Erp.Base.Workflow;




namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// Lets a user enter, save and submit an appeal against one appraisal result, and shows that
	/// appeal read-only when opened from a workflow message or in view mode. The first GET reads
	/// the performer, solution, exam type and source from the query string into ViewState, where
	/// later postbacks find them. It then checks that the solution has an appeal process and
	/// whether an appeal already exists, and decides whether to close the window or fill the form.
	/// Save writes the appeal without starting a workflow. Save-and-submit writes it and starts the
	/// appeal process inside one transaction. Feedback reaches the browser only as script placed in
	/// ltscript.
	/// </summary>
	public class AppealMaintain : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnResubmit;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnTerminate;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSaveAndSubmit;
        protected Kingdee.Web.UI.WebControls.KDGrid dgObjectiveList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgAppraisalResultList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgFlowInforList;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtEmpName;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.Panel pnlEmp;
        protected System.Web.UI.WebControls.Panel pnlUnit;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.TextBox txtUnitPrincipal;
        protected System.Web.UI.WebControls.TextBox txtUnitFullName;
        protected System.Web.UI.WebControls.TextBox txtEvent;
        protected System.Web.UI.WebControls.TextBox txtReason;
        protected System.Web.UI.WebControls.TextBox txtAdvice;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppealDateTimeEmp;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppealDateTimeUnit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppeadRecordId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsReSubmit;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbSaveAndSubmit;

        /// <summary>
        /// 处理消息使用的凭证
        /// </summary>
        protected string MsgStatus = "";  //消息状态

        /// <summary>
        /// 考核执行人ID(Global)
        /// </summary>
        protected Guid PerformerID
        {
            get
            {
                // Guid.Empty stands for "no performer"; Init_Emp_Infor and Init_Unit_Infor skip
                // their lookups in that case.
                if (this.ViewState["PerformerID"] != null)
                    return (Guid)this.ViewState["PerformerID"];
                return Guid.Empty;
            }
            set { this.ViewState["PerformerID"] = value; }
        }

        protected ExamTypeEnum ExamType
        {
            // There is no null check here, so reading ExamType before setExamType has stored a
            // value throws. Page_Load therefore calls setExamType first on the first request, and
            // ViewState keeps the value for postbacks.
            get { return (ExamTypeEnum)this.ViewState["ExamType"]; }
            set { this.ViewState["ExamType"] = value; }
        }

        protected bool IsEmpExamType
        {
            get
            {
                // Emp selects the employee panel and the performer as workflow initiator; every
                // other exam type is treated as an organizational unit.
                if (ExamType == ExamTypeEnum.Emp)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 考核方案ID(Global)
        /// </summary>
        protected Guid SolutionID
        {
            get
            {
                if (this.ViewState["SolutionID"] != null)
                    return (Guid)this.ViewState["SolutionID"];
                return Guid.Empty;
            }
            set { this.ViewState["SolutionID"] = value; }
        }

        /// <summary>
        /// 考核周期ID(通过Request/QueryString取)
        /// </summary>
        protected Guid PeriodID
        {
            get
            {
                // Read from the request every time instead of ViewState, so postbacks must keep
                // periodid in the form action's query string or this returns Guid.Empty.
                if (Request["periodid"] != null && Request["periodid"].Length > 0)
                    return new Guid(Request["periodid"]);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// 查询日期(Global)
        /// </summary>
        protected string SubmitDate
        {
            get
            {
                // An absent or empty parameter gives an empty string, never null.
                if (Request["submitdate"] != null && Request["submitdate"].Length > 0)
                    return Request["submitdate"];
                else
                    return "";
            }
        }

        /// <summary>
        /// 打开页面的来源(maintain/workflow/view)
        /// </summary>
        protected string ActionFrom
        {
            get
            {
                // Empty until getRequestValue runs, which always sets "maintain", "workflow",
                // "view" or whatever value was passed.
                if (this.ViewState["ActionFrom"] != null)
                    return (string)this.ViewState["ActionFrom"];
                else
                    return string.Empty;
            }
            set { this.ViewState["ActionFrom"] = value; }
        }

        protected string OrgCategoryId
        {
            get
            {
                if (this.ViewState["OrgCategoryId"] != null)
                {
                    // Filled by Init_Unit_Infor from the unit's category and kept in ViewState
                    // across postbacks.
                    return this.ViewState["OrgCategoryId"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.ViewState["OrgCategoryId"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            //加载资源文件
            base.PrepareResources(typeof(AppealMaintain));

            // Cleared on every request so a script from a previous response is not sent and run
            // again.
            this.ltscript.Text = "";

            if (!IsPostBack)
            {


                //选择不同的考核类型(参数校验)
                setExamType();

                //判断跳转URL传过来的参数
                getRequestValue();

                //判断是否已经发起申诉流程:返回申诉主记录ID(applSolRecId)
                Guid applSolRecId = AppealSolution.GetAppealID(this.SolutionID);
                // With no appeal process for the solution nothing can be saved or submitted, so
                // the page sends a close script and stops. View mode only changes the message
                // wording.
                if(applSolRecId == Guid.Empty)
                {
                    string noProcSettingMessage = HRResource.GetResource("没有对应的申诉流程，确定关闭窗口！", "009036041044");
                    if (ActionFrom == "view")
                    {
                        noProcSettingMessage = HRResource.GetResource("没有对应的申述流程，无法查看！", "009036041067");
                    }

                    this.ltscript.Text = "m_dictReturn=false;alert('" + noProcSettingMessage + "');window.close();"; //直接关闭窗口 
                    return;
                }

                // intRt becomes 0 when there is no appeal, 1 when one is saved but not submitted,
                // and 2 when one is submitted. appealObj stays null only when intRt is 0.
                int intRt = 0;
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Appeal appealObj = null;
                CheckExistRecord(out intRt, out appealObj);

                // Runs before the close checks below, so the grids are bound even when the window
                // is about to close.
                Init_Page();

                // View mode needs a submitted appeal. For example, intRt 1 (saved, not submitted)
                // with ActionFrom "view" closes the window, while intRt 2 in view mode continues.
                if ((intRt == 0 && ActionFrom == "view") || (intRt != 0 && !appealObj.FIsSubmitProcess && ActionFrom == "view"))
                {
                    this.ltscript.Text = "m_dictReturn=false;alert('" + HRResource.GetResource("无申诉记录，确定关闭窗口！", "009036041056") + "');window.close();"; //直接关闭窗口 
                    return;
                }

                // A submitted appeal cannot be edited again from maintain mode; only workflow and
                // view may open it.
                if (intRt == 2 && ActionFrom != "workflow" && ActionFrom != "view")
                {
                    this.ltscript.Text = "m_dictReturn=false;alert('" + HRResource.GetResource("已提交申诉，确定关闭窗口！", "009036041045") + "');window.close();"; //直接关闭窗口
                    return;
                }



                if (intRt != 0)
                {
                    //初始化页面控件
                    Init_Appeal_Infor(appealObj);
                }


                if (intRt != 0 && ActionFrom == "view")
                {
                    // A page size of 999 with the footer hidden shows the whole approval history
                    // on one page.
                    this.dgFlowInforList.PageSize = 999;
                    this.dgFlowInforList.ShowKDGridFooter = false;
                    this.dgFlowInforList.DataBind();
                }
            }

            //通过消息传入参数
            if (Request["msgid"] != null)
            {
                // This block runs on postbacks as well as on the first load, so the editable state
                // below is reapplied on each request.
                Message msg = new Message(new Guid(Request["msgid"]));
                if (msg != null)
                {
                    if (!msg.IsDeal)
                    {
                        this.MsgStatus = "0";   //消息没有被处理，则不使用消息凭证
                    }
                }

                
                //消息中打开
                if (Request["wfflag"] != null && Request["wfflag"].IndexOf("edit") > -1 && this.MsgStatus == "0")
                {
                    // Fields are writable only when opened from an unhandled message whose wfflag
                    // contains "edit". This overrides the read-only setting from
                    // Init_Appeal_Infor.
                    this.txtAdvice.ReadOnly = false;
                    this.txtEvent.ReadOnly = false;
                    this.txtReason.ReadOnly = false;
                }
            }
        }

        private void Init_Appeal_Infor(Appeal ap)
        {
            // Storing the record ID lets later saves update this record instead of inserting one;
            // dgFlowInforList also reads it to load the approval history.
            hdAppeadRecordId.Value = ap.FId.ToString();
            this.txtEvent.Text = ap.FEvent;
            this.txtReason.Text = ap.FReason;
            this.txtAdvice.Text = ap.FAdvice;
            
            if(ActionFrom == "workflow" || ActionFrom == "view")
            {
                txtAdvice.ReadOnly = true;
                txtEvent.ReadOnly = true;
                txtReason.ReadOnly = true;
            }
        }


        /// <summary>
        /// checkFlag encodes the appeal state for Page_Load: 0 none, 1 saved only, 2 submitted to
        /// the workflow.
        /// </summary>
        private void CheckExistRecord(out int checkFlag, out Appeal ap)
        {
            ap = Appeal.GetAppeal(this.SolutionID, this.PerformerID, this.PeriodID);
            if (ap != null)
            {
                bool bl_IsSubmitProcess = ap.FIsSubmitProcess;

                if (bl_IsSubmitProcess == true)
                {
                    checkFlag = 2;
                }
                else
                {
                    checkFlag = 1;
                }
                
            }
            else
            {
                checkFlag = 0;
            }
        }

        private void getRequestValue()
        {
            // The Length > 12 check skips empty or short values before Guid parsing; a longer
            // value that is not a GUID still throws.
            if (Request["performerid"] != null && Request["performerid"].Length > 12)
            {
                PerformerID = new Guid(Request["performerid"].ToString());
            }

            if (Request["solutionid"] != null && Request["solutionid"].Length > 12)
            {
                SolutionID = new Guid(Request["solutionid"].ToString());
            }

            //从详细页面打开,没有传入考核方案ID,只有考核周期ID
            if (Request["periodid"] != "" && Request["solutionid"] == "")
            {
                string str_SolutionID = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period.GetSolutionId(new Guid(Request["periodid"].Trim()));
                if(str_SolutionID != "")
                {
                    SolutionID= new Guid(str_SolutionID);
                }
            }

            if (Request["actionfrom"] != null && Request["actionfrom"].Length > 0)
            {
                this.ActionFrom = Request["actionfrom"].ToString();
            }            
            else
            {
                 // With no actionfrom parameter the page acts as the editable maintenance form.
                 this.ActionFrom = "maintain";
            }
        }

        private void Init_Page()
        {
            // Headers are set before each grid is bound, and the flow grid is only configured
            // here; it is bound later in view mode only.
            this.InitGrid_AppraisalResult();
            this.InitGrid_Objective();

            //工作流相关
            this.InitialGrid_dgFlowInforList();

            //结果   
            this.dgAppraisalResultList.PageSize = 999;
            // Like the flow grid in view mode, result and objective lists show all rows on one
            // page without a footer.
            this.dgAppraisalResultList.ShowKDGridFooter = false;
            this.dgAppraisalResultList.DataBind();
            //目标
            this.dgObjectiveList.PageSize = 999;
            this.dgObjectiveList.ShowKDGridFooter = false;
            this.dgObjectiveList.DataBind();

            // Only one of the two panels is shown, matching the exam type chosen in setExamType.
            if (IsEmpExamType)
            {
                this.pnlEmp.Visible = true;
                this.pnlUnit.Visible = false;

                //员工
                Init_Emp_Infor();
            }
            else
            {
                this.pnlEmp.Visible = false;
                this.pnlUnit.Visible = true;

                //组织
                Init_Unit_Infor();
            }
        }

        private void Init_Emp_Infor()
        {
            if (PerformerID != Guid.Empty)
            {
                Employee emp = new Employee(PerformerID); ;
                this.txtEmpName.Text = emp.Name;
                // PrimaryPosition is read without a null check, so an employee must have a primary
                // position.
                this.txtPositionName.Text = emp.PrimaryPosition.Name;

                this.txtEmpName.ReadOnly = true;
                this.txtPositionName.ReadOnly = true;
            }
        }

        private void Init_Unit_Infor()
        {
            if (PerformerID != Guid.Empty)
            {
                OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(PerformerID);
                // Saved in ViewState so the category is still available after postbacks.
                OrgCategoryId = org.CategoryID.ToString();

                this.txtUnitName.Text = org.Name;
                this.txtUnitFullName.Text = org.FullName;

                // A unit has no name of its own to show as a person, so the principal recorded for
                // the solution and unit is shown instead.
                Guid principalID = Objective.GetPrincipalId(SolutionID, PerformerID);
                Employee emp = new Employee(principalID);
                this.txtUnitPrincipal.Text = emp.Name;

                this.txtUnitName.ReadOnly = true;
                this.txtUnitFullName.ReadOnly = true;
                this.txtUnitPrincipal.ReadOnly = true;

            }
        }

        #region Grid 初始化
        private void InitGrid_AppraisalResult()
        {
            dgAppraisalResultList.Columns[1].HeaderText = HRResource.GetResource("考核方案", "009036041009");
            dgAppraisalResultList.Columns[2].HeaderText = HRResource.GetResource("考核周期", "009036041010");
            dgAppraisalResultList.Columns[3].HeaderText = HRResource.GetResource("目标评估总分", "009036041011");
            dgAppraisalResultList.Columns[4].HeaderText = HRResource.GetResource("360度反馈评价总分", "009036041012");
            dgAppraisalResultList.Columns[5].HeaderText = HRResource.GetResource("总分", "009036041013");
            dgAppraisalResultList.Columns[6].HeaderText = HRResource.GetResource("周期修订总分", "009036041014");
            dgAppraisalResultList.Columns[7].HeaderText = HRResource.GetResource("绩效等级", "009036041015");
            dgAppraisalResultList.Columns[8].HeaderText = HRResource.GetResource("审核状态", "009036041016");
            dgAppraisalResultList.Columns[9].HeaderText = HRResource.GetResource("审核人", "009036041017");
            dgAppraisalResultList.Columns[10].HeaderText = HRResource.GetResource("审核日期", "009036041018");
            dgAppraisalResultList.Columns[11].HeaderText = HRResource.GetResource("是否引用", "009036041019");
          
        }

        private void InitGrid_Objective()
        {
            dgObjectiveList.Columns[1].HeaderText = HRResource.GetResource("目标编号", "009036041020");
            dgObjectiveList.Columns[2].HeaderText = HRResource.GetResource("目标类型", "009036041021");
            dgObjectiveList.Columns[3].HeaderText = HRResource.GetResource("目标内容", "009036041022");
            dgObjectiveList.Columns[4].HeaderText = HRResource.GetResource("目标内容", "009036041023");
            dgObjectiveList.Columns[5].HeaderText = HRResource.GetResource("权重", "009036039574");
            dgObjectiveList.Columns[6].HeaderText = HRResource.GetResource("得分", "009036041024");
        }
        #endregion


        private void dgAppraisalResultList_GetDataSource(object sender, System.EventArgs e)
        {
            // All three IDs and the exam type as an int select the performer's appraisal results;
            // rows are keyed by SolutionID.
            DataView dv = SurveyEmployee.GetEvaluationList(this.PerformerID, this.SolutionID, this.PeriodID, (int)ExamType);
            this.dgAppraisalResultList.DataSource = dv;
            this.dgAppraisalResultList.DataKeyField = "SolutionID";
        }

        private void dgObjectiveList_GetDataSource(object sender, System.EventArgs e)
        {
            // Same inputs as the results grid, returning the objectives that the appeal can refer
            // to, keyed by ObjectiveID.
            DataTable dt = Objective.GetObjectiveListForAppeal(PerformerID, this.SolutionID, this.PeriodID, (int)ExamType);
            this.dgObjectiveList.DataSource = dt;
            this.dgObjectiveList.DataKeyField = "ObjectiveID";
        }

        #region 页面按钮功能

        private void setExamType()
        {
            if (Request["examtype"] != null)
            {
                // NameValueCollection lookups ignore case, so "examtype" and "ExamType" read the
                // same parameter. The value goes through DbUtils.GetInt32Value with 1 as its
                // second argument and is cast to ExamTypeEnum.
                ExamType = (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ExamTypeEnum)Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(Request["ExamType"], 1);
            }
            else
            {
                // Without the parameter the page treats the performer as an employee.
                ExamType = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ExamTypeEnum.Emp;
            }
        }

        /// <summary>
        /// Saves with FIsSubmitProcess false, so CheckExistRecord will later report 1 and the form
        /// stays editable from maintain mode.
        /// </summary>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            //保存申诉记录,不启动申诉工作流程
            Guid recordId = Guid.Empty;

            Guid appealSolRecID = Guid.Empty;

            //存在记录,只进行更新
            if (this.hdAppeadRecordId.Value.Length > 12)
            {
                // A stored ID of more than 12 characters means the record exists and is updated;
                // otherwise SaveAppealRecord creates a new ID.
                appealSolRecID = new Guid(hdAppeadRecordId.Value);
            }

            bool IsSubmitProcess = false;

            Appeal ap;
            SaveAppealRecord(out recordId, appealSolRecID, out ap, IsSubmitProcess);

            // Keeping the ID makes a second Save on this page update the same record instead of
            // inserting another.
            this.hdAppeadRecordId.Value = ap.ID.ToString();

            //发起流程条件下
            if (hdIsReSubmit.Value == "0")
            {
                // hdIsReSubmit "0" is the normal save path; any other value is the resubmit path
                // from the workflow.
                this.ltscript.Text = "m_dictReturn=true;alert('"+HRResource.GetResource("保存成功！", "009036040633")+"');";
            }
            //重新发起流程条件下
            else
            {
                if (appealSolRecID != Guid.Empty)
                {
                    // On resubmit the record just saved is reloaded and marked as submitted, then
                    // the client script f_resubmit continues the workflow action. A record created
                    // by this click has no earlier ID, so it is not marked.
                    ap = new Appeal(appealSolRecID);
                    ap.FIsSubmitProcess = true;
                    ap.Save();
                }

                this.ltscript.Text = "f_resubmit();";
            }
        }

        private void lbSaveAndSubmit_Click(object sender, System.EventArgs e)
        {
            try
            {

                // Save and workflow start run as one delegate inside a transaction, so a failed
                // process start does not leave a saved-but-unsubmitted appeal behind.
                RunInTransactionDelegate runInTransactionDelegate = new RunInTransactionDelegate(doSaveAndSubmit);
                doTran(runInTransactionDelegate);

                this.ltscript.Text = "m_dictReturn=true;alert('"+HRResource.GetResource("保存且已提交成功！确定关闭窗口！", "009036041046")+"');window.close();";

            }
            catch (Exception ex)
            {
                // A new GUID key makes sure this warning script is never skipped as a duplicate
                // registration; the exception text is shown to the user.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败！", "009036041047"), ex.Message));
            }
        }


        private void doSaveAndSubmit()
        {
            Guid recordId = Guid.Empty;
            Guid appealSolutionRecID = Guid.Empty;

            // Remembers whether this call created the record, so a failure can undo the hidden ID
            // below.
            bool recordIdNotExist = true;
            if (hdAppeadRecordId.Value.Length > 12)
            {
                appealSolutionRecID = new Guid(hdAppeadRecordId.Value);
                recordIdNotExist = false;
            }
            bool IsSubmitProcess = true;
            
            Appeal ap;
            SaveAppealRecord(out recordId, appealSolutionRecID, out ap, IsSubmitProcess);

            // Set before the workflow starts, so it must be undone if the start fails.
            hdAppeadRecordId.Value = ap.ID.ToString();
            try
            {
                SubmitProcess(recordId, ap);
            }
            catch (Exception ex)
            {
                // The transaction rolls back the newly inserted record, so the hidden ID is
                // cleared to make the next attempt insert again instead of updating a row that no
                // longer exists. A record that existed before keeps its ID.
                if (recordIdNotExist == true)
                {
                    hdAppeadRecordId.Value = "";
                }
                throw ex;
            }
        }

        /// <summary>
        /// appealRecordId is the appeal's own ID (Guid.Empty to insert), while the first out value
        /// returns the solution-level appeal ID from AppealSolution, which SubmitProcess needs to
        /// find the process.
        /// </summary>
        private void SaveAppealRecord(out Guid appealSolutionRecordId,Guid appealRecordId, out Appeal ap,bool IsSubmitProcess)
        {
            if (appealRecordId != Guid.Empty)
            {
                ap = new Appeal(appealRecordId);
            }
            else
            {
                ap = new Appeal();
                ap.FId = Guid.NewGuid();
            }

            Guid appealSolutionRecordID = AppealSolution.GetAppealID(this.SolutionID);

            ap.FAppealID = appealSolutionRecordID;
            ap.FPerformerID = this.PerformerID;
            ap.FExamType = (int)ExamType;
            // Every save restamps the submit date and submitter with the current time and user.
            ap.FSubmitDate = System.DateTime.Now;

            string event1 = this.txtEvent.Text.Trim();
            string reason = this.txtReason.Text.Trim();
            string advice = this.txtAdvice.Text.Trim();

            ap.FEvent = event1;
            ap.FReason = reason;
            ap.FAdvice = advice;
            ap.FIsSubmitProcess = IsSubmitProcess;
            ap.FSubmiterID = WebUtils.CurrentEmployee.ID;
            ap.FPeriodID = PeriodID;
            ap.Save();

            appealSolutionRecordId = appealSolutionRecordID;
        }

        private void SubmitProcess(Guid appealSolutionRecordId, Appeal ap)
        {
            // The workflow definition comes from the solution-level appeal record, not from the
            // appeal itself.
            AppealSolution a = new AppealSolution(appealSolutionRecordId);
            Guid appealSolutionProceeId = a.FProcessID;

            Employee emp;
            // The process is started on behalf of the performer for an employee appraisal, and of
            // the unit's principal otherwise.
            if (IsEmpExamType)
            {
                emp = new Employee(PerformerID); ;
            }
            else
            {
                Guid principalID = Objective.GetPrincipalId(SolutionID, PerformerID);
                emp = new Employee(principalID);
            }

            // The message link reopens this page with the same performer, solution, period and
            // exam type. For example, examtype for Emp is sent as its int value, and
            // actionfrom=workflow makes the fields read-only.
            string msgUrl = "Appraisal/AppealMaintain.aspx?performerid=" + PerformerID.ToString();
            msgUrl = msgUrl + "&solutionid=" + SolutionID.ToString();
            msgUrl = msgUrl + "&periodid=" + PeriodID.ToString();
            msgUrl = msgUrl + "&examtype=" + (int)ExamType;

            msgUrl += "&actionfrom=workflow";

            string solutionProceeName = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SolutionProcess.GetProcessName(appealSolutionProceeId);
            // The title is the localized appeal-process text followed by the process name in
            // square brackets.
            string msgTitle = HRResource.GetResource("申诉流程", "009036041048") + "[" + solutionProceeName + "]";

            // The saved appeal is passed as the business object of the new process instance.
            Kingdee.Erp.Base.Workflow.ProcessManage.StartProcess(emp, appealSolutionProceeId.ToString(), (object)ap, msgUrl, msgTitle);
        }


        private void doTran(RunInTransactionDelegate funtionDelegate)
        {
            RunInTransaction runInTransaction = new RunInTransaction();
            try
            {
                // Run executes the delegate within the transaction; any exception propagates to
                // lbSaveAndSubmit_Click.
                runInTransaction.Run(funtionDelegate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Dispose runs whether the delegate succeeded or threw, so the transaction object
                // is always released.
                runInTransaction.Dispose();
            }
        }

        #endregion

        #region 工作流相关
        private void InitialGrid_dgFlowInforList()
        {
            dgFlowInforList.Columns[1].HeaderText = HRResource.GetResource("审批人", "009036041058");
            dgFlowInforList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039658");
            dgFlowInforList.Columns[3].HeaderText = HRResource.GetResource("组织单元", "009036041061");
            dgFlowInforList.Columns[4].HeaderText = HRResource.GetResource("审批结果", "009036039592");
            dgFlowInforList.Columns[5].HeaderText = HRResource.GetResource("审批意见", "009036041059");
            dgFlowInforList.Columns[6].HeaderText = HRResource.GetResource("审批时间", "009036041060");
        }

        private void dgFlowInforList_GetDataSource(object sender, System.EventArgs e)
        {
            DataTable dt;
            // The appeal record ID is used as the process key for the approval list; with no
            // record yet the grid binds to an empty table.
            if (this.hdAppeadRecordId.Value.Length > 0)
            {
                string processID = this.hdAppeadRecordId.Value;
                dt = MultiApprove.GetList(this.ConnectionInfo,processID).Tables[0];
            }
            else
            {
                dt = new DataTable();
            }
            this.dgFlowInforList.DataSource = dt;
        }
        #endregion


        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void Window_Close()
        {
           // Sets the dialog's return flag to true before closing, unlike the early exits in
           // Page_Load, which return false.
           this.ltscript.Text = "m_dictReturn=true;window.close();"; 
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so the Load, Click and GetDataSource handlers are
            // attached before base initialization continues.
            base.OnInit(e);
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgAppraisalResultList.GetDataSource += new System.EventHandler(this.dgAppraisalResultList_GetDataSource);
            this.dgObjectiveList.GetDataSource += new System.EventHandler(this.dgObjectiveList_GetDataSource);
            this.dgFlowInforList.GetDataSource += new System.EventHandler(this.dgFlowInforList_GetDataSource);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.lbSaveAndSubmit.Click += new System.EventHandler(this.lbSaveAndSubmit_Click);

            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
            this.imgBtnSave.Text = HRResource.GetResource("保存", "009036039703");
            this.btnResubmit.Text = HRResource.GetResource("重新提交", "009036041053");
            this.btnTerminate.Text = HRResource.GetResource("终止流程", "009036041054");
            this.imgBtnSaveAndSubmit.Text = HRResource.GetResource("保存并提交", "009036041025");

           
        }
		#endregion
	}
}
