/*
 * Shows feedback statistics for one questionnaire instance and lets the user revoke chosen
 * respondents. The instance id comes from the qiid query parameter and is kept in view state.
 * ReLoad counts the logs by status 0, 1 and 2, shows those counts with their sum, and rebinds the
 * grid, whose rows come from the GetDataSource handler. The cancel button runs DoSave through
 * RunInTransaction. For each selected log, DoSave sets status 2, calls TaskDrop for the
 * respondent's user, and sends that user a message that the questionnaire entry was revoked.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using UserEntity = Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using HrWebUIV92;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
namespace Kingdee.ERP.HRMS.WebUI.TRManage
{
    using Message = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message;
    public class QuestionnaireFeedback : KDBasePage
    {
        #region 域定义
        protected System.Web.UI.WebControls.Label lbNoSubmit;
        protected System.Web.UI.WebControls.Label lbSubmit;
        protected System.Web.UI.WebControls.Label lbCancel;
        protected System.Web.UI.WebControls.Label lbTotal;
        protected System.Web.UI.WebControls.LinkButton lbEnd;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdQnLogID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpID;


        private Guid QnInstanceID
        {
            get
            {
                // A GUID string with hyphens is 36 characters, so any stored value of 30
                // characters or fewer is treated as absent and Guid.Empty is returned. The setter
                // stores the Guid itself, which the getter reads back through ToString.
                if (ViewState["QnInstanceID"] != null && ViewState["QnInstanceID"].ToString().Length > 30)
                {
                    return new Guid(ViewState["QnInstanceID"].ToString());
                }

                return Guid.Empty;
            }
            set
            {
                ViewState["QnInstanceID"] = value;
            }
        }

        #endregion
        #region 加载事件
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(QuestionnaireFeedback));
            MyBanner1.text = HRResource.GetResource("反馈统计", "009039044798");
            this.btnOk.Text = HRResource.GetResource("取消资格", "009039044806");
            this.btnCancel.Text = HRResource.GetResource("关闭", "009039044388");
            if (!IsPostBack)
            {
                // The same length test is applied to the query value; without a valid qiid, the id
                // stays Guid.Empty and every count and list below is queried for Guid.Empty.
                if (Request["qiid"] != null && Request["qiid"].ToString().Length > 30)
                {
                    this.QnInstanceID = new Guid(Request["qiid"]);
                }

                InitialGrid();
                // The grid is asked to emit EmpName, EmpID and IntStatus as attributes on each
                // row; these are registered before ReLoad binds the grid.
                this.dgItemList.RequireGenerateAttributes.Add("ItemEmpName", "EmpName");
                this.dgItemList.RequireGenerateAttributes.Add("ItemEmpID", "EmpID");
                this.dgItemList.RequireGenerateAttributes.Add("ItemIntStatus", "IntStatus");



                this.ReLoad();

            }
        }
        #endregion
        #region 方法
        private void ReLoad()
        {
            #region 问卷统计
            int discarding = 0;
            int noSumbit = 0;
            int submitd = 0;
            int totalcount = 0;

            // Status 0 is counted as not submitted, 1 as submitted and 2 as cancelled. The total
            // is the sum of these three, so logs with any other status are left out of it.
            noSumbit = QuestionnaireInstance.GetStatusAmount(this.QnInstanceID, 0);
            submitd = QuestionnaireInstance.GetStatusAmount(this.QnInstanceID, 1);
            discarding = QuestionnaireInstance.GetStatusAmount(this.QnInstanceID, 2);
            totalcount = noSumbit + submitd + discarding;
            this.lbSubmit.Text = submitd.ToString();
            this.lbTotal.Text = totalcount.ToString();
            this.lbNoSubmit.Text = noSumbit.ToString();
            this.lbCancel.Text = (discarding).ToString();
            #endregion
            // No DataSource is set here; the grid gets its rows and key field through
            // dgItemList_GetDataSource.
            this.dgItemList.DataBind();
        }
        private void InitialGrid()
        {
            // Headers are set by column index 1–4, so they depend on the column order declared for
            // the grid; column 0 keeps its own header.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价者", "009039044804");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009039044803");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况", "009039044802");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("提交时间", "009039044817");
        }
        void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // qnLogID is made the data key so each row is identified by its questionnaire log id.
            this.dgItemList.DataSource = QuestionnaireLog.GetEmplistByInstanceID(this.QnInstanceID);
            this.dgItemList.DataKeyField = "qnLogID";
        }
        #endregion
        #region 事件代理
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        }
        #endregion

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                RunInTransaction fire = new RunInTransaction();
                RunInTransactionDelegate work = null;
                work = new RunInTransactionDelegate(DoSave);
                fire.Run(work);
                // After a successful save, the counts and the grid are reloaded so the revoked
                // entries appear under the cancelled count.
                ReLoad();
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败！", "009039044410"), ex.Message));


            }
        }

        private void DoSave()
        {
            // hdQnLogID and hdEmpID are comma lists matched by position: the i-th log belongs to
            // the i-th employee. An empty field splits into one empty string, which makes new Guid
            // throw, so the catch reports a failure.
            string strqnLog = this.hdQnLogID.Value;
            string[] arrayqnlog = strqnLog.Split(',');

            string straEmployee = this.hdEmpID.Value;
            string[] arraEmployee = straEmployee.Split(',');

            for (int i = 0; i < arrayqnlog.Length; i++)
            {
                Guid id = new Guid(arrayqnlog[i]);
                QuestionnaireLog qunLog = new QuestionnaireLog(id);
                // Status 2 is the value ReLoad counts as cancelled.
                qunLog.Status = 2;
                qunLog.Save();

                //消息列表
                QuestionnaireInstance name = new QuestionnaireInstance(this.QnInstanceID);
                string qiName = name.Name;

                string activityName = Request["activityName"];
                string className = Request["className"];
                string empID = arraEmployee[i];
                #region 2007-11-25 工作流字段为空时候会报错
                // A missing activityName or className becomes empty text, so the message title
                // below is still built.
                if (activityName == null || activityName == String.Empty)
                {
                    activityName = "";

                }
                if (className == null || className == String.Empty)
                {
                    className = "";
                }
                #endregion
                

                Employee emp = new Employee(new Guid(empID));
                Guid user = emp.userID;
                // The dropped task is identified by the respondent's user id and the questionnaire
                // instance id.
                Message.TaskDrop(user.ToString(), this.QnInstanceID.ToString(), 0);

                //发送消息，通知取消评估资格
                User sender = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                // The title joins localised fragments with the activity, class and questionnaire
                // names, and the message body is the same text.
                string title = HRResource.GetResource("您参加", "009039044810") + activityName + HRResource.GetResource("培训活动", "009039044811") + className + HRResource.GetResource("培训课程的", "009039044812") + qiName + HRResource.GetResource("问卷调查的资格被取消。", "009039044813");
                string msg = title;
                // The message goes from the currently logged-in user to the respondent, linked to
                // this questionnaire instance.
                Message.SendMessageForSingle(user, sender.ID, title, msg, this.QnInstanceID);


            }
        }




    }
}
