/*
 * Lets the logged-in employee file a leave request for one training activity class. The first load
 * reads activityClassId, SenderID and MsgID from the query string into ViewState, turns away users
 * with no employee record, and fills the class, name and position boxes. Submit runs DoSubmit
 * through RunInTransaction. DoSubmit builds an HTML message from the chosen reason and sends it to
 * the employee behind SenderID and to the first holder of the employee's higher-up position. It
 * then marks the employee's training record as not attended. On success a script alerts and closes
 * the window; on an exception its message is shown instead.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.MainFrame;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.SystemFrameworks.LoadConfig;


namespace Kingdee.ERP.HRMS.WebUI.TRManage
{
    /// <summary>
    /// TrainActivityLeave 的摘要说明。
    /// </summary>
    public class TrainActivityLeave : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtClassName;
        protected System.Web.UI.WebControls.TextBox txtLeaver;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSubmit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ItemID;
        protected System.Web.UI.WebControls.RadioButton rbPublic;
        protected System.Web.UI.WebControls.RadioButton rbProvate;
        protected System.Web.UI.WebControls.TextBox txtCause;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SenderID;

        public TrainActivityLeave()
        {
            // Hooking Page_Init here means event wiring happens during Init, before Page_Load
            // runs.
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainActivityLeave));
            MyBanner1.text = HRResource.GetResource("培训请假申请单", "009039045185");
            if (!IsPostBack)
            {
                this.rbPublic.Text = HRResource.GetResource("因公", "009039044496");
                this.rbProvate.Text = HRResource.GetResource("因私", "009039044497");
                // Kept in ViewState so that DoSubmit reads the values captured on first load.
                // activityClassId and SenderID must be Guid strings.
                this.ViewState["activityClassId"] = Request["activityClassId"];
                this.ViewState["SenderID"] = Request["SenderID"];
                this.ViewState["MsgID"] = Request["MsgID"];
                User CurUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                // Response.Redirect with one argument ends the response, so nothing below runs for
                // a user with no employee record.
                if (CurUser.Owner == null)
                {
                    string urlPath = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    urlPath = urlPath + Server.UrlEncode(HRResource.GetResource("当前用户不是员工，不能进行此项操作！", "009039044418"));
                    Response.Redirect(urlPath);
                }

                TrainActivityClass ActivityClass = new TrainActivityClass(new Guid(this.ViewState["activityClassId"].ToString()));
                // When RunStatus is 5 the page emits a script that alerts and closes the window,
                // but the fields below are still filled on the server.
                if (ActivityClass.TrainActivity.RunStatus == 5)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该课程的培训活动已经总结，不能进行请假申请！ ", "009039045190") + "');window.close();";
                }
                TrainClass TrainCls = new TrainClass(ActivityClass.ClassID);
                this.txtClassName.Text = TrainCls.Name;
                this.txtLeaver.Text = CurUser.Owner.Name;
                this.txtPosition.Text = CurUser.Owner.PrimaryPosition.Name;
            }
        }


        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }


        private void InitializeComponent()
        {
            this.imgBtnSubmit.Click += new System.EventHandler(this.imgBtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSubmit.Text = HRResource.GetResource("提交", "009039044628");
        }

        private void imgBtnSubmit_Click(object sender, System.EventArgs e)
        {
            try
            {
                // DoSubmit runs as a delegate through RunInTransaction.Run. Any exception it lets
                // out is shown as a warning, and the window stays open.
                RunInTransaction myTraction = new RunInTransaction();
                RunInTransactionDelegate myDefined = new RunInTransactionDelegate(DoSubmit);
                myTraction.Run(myDefined);
            }
            catch (System.Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }

        private void DoSubmit()
        {
            string Title;
            string Body;
            string Cause = "";
            string CauseContent = this.txtCause.Text.Trim();

            // Any state other than rbPublic being checked, including neither button being checked,
            // counts as the private reason.
            if (this.rbPublic.Checked)
            {
                Cause = HRResource.GetResource("因公", "009039044496");
            }
            else
            {
                Cause = HRResource.GetResource("因私", "009039044497");
            }

            User CurUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());

            TrainActivityClass ActivityClass = new TrainActivityClass(new Guid(this.ViewState["activityClassId"].ToString()));
            TrainClass TrainCls = new TrainClass(ActivityClass.ClassID);
            TrainActivity TrainAct = new TrainActivity(ActivityClass.ActivityID);

            Title = HRResource.GetResource("关于", "009039045191") + CurUser.Owner.Name +
                    HRResource.GetResource("对培训活动（", "009039045192") + TrainAct.Name +
                    HRResource.GetResource("）的培训课程（", "009039045193") + ActivityClass.ClassName +
                    HRResource.GetResource("）的请假申请！", "009039045194");

            Body = HRResource.GetResource("原因性质", "009039045188") + Cause;
            // The trimmed free-text reason is HTML-encoded because the body is HTML joined with
            // <br> tags, so the text shows as typed.
            Body += "<br>" + HRResource.GetResource("原因描述", "009039045189") + "<br>" + HttpUtility.HtmlEncode(CauseContent);

            Body += "<br><br>" + HRResource.GetResource("请假人：", "009039045187") + CurUser.Owner.Name;
            Body += "<br>" + HRResource.GetResource("职位：", "009039044515") + CurUser.Owner.PrimaryPosition.Name;

            string SenderID = this.ViewState["SenderID"].ToString();
            Employee msgSender = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(SenderID)).Owner;
            ArrayList ToUserIDs = new ArrayList();
            // A sender whose owner has an empty id is left out of the recipients.
            if (msgSender.ID != System.Guid.Empty)
            {
                User UserMsgSender = msgSender.User;
                ToUserIDs.Add(UserMsgSender.ID);
            }

            EmployeeCollection HigherUpEmp = new EmployeeCollection();
            // Only the first owner of the higher-up position is notified. With no higher-up
            // position or no owners, no one is added, so the recipient list may end up empty.
            if (CurUser.Owner.PrimaryPosition.HigherUp != null)
            {
                HigherUpEmp = CurUser.Owner.PrimaryPosition.HigherUp.Owners;
                if (HigherUpEmp.Count > 0)
                {
                    ToUserIDs.Add(HigherUpEmp[0].User.ID);
                }
            }

            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessages(ToUserIDs, CurUser.ID, Title, Body);

            // The attendance record is updated only when one exists for this activity, class and
            // employee. Otherwise only the message is sent.
            EmpTrainNote ETrain = EmpTrainNote.GetEmpTrainNote(ActivityClass.ActivityID, ActivityClass.ClassID, CurUser.Owner.ID);
            if (ETrain != null)
            {
                ETrain.AttendRecord = HRResource.GetResource("未参与", "009039045198");
                ETrain.AttendMemo = CauseContent;
                ETrain.HasAttended = 1;
                // rbPublic maps to OnBusiness 0 and the private choice maps to 1.
                if (this.rbPublic.Checked)
                {
                    ETrain.OnBusiness = 0;
                }
                else
                {
                    ETrain.OnBusiness = 1;
                }
                ETrain.NoteStatus = 0;
                ETrain.Save();
            }

            // Set last, so the success alert and window close appear only after the message and
            // record updates finished without an exception.
            ltscript.Text = "alert('" + HRResource.GetResource(" 提交成功！", "009039045199") + "');window.close();";

        }




    }
}
