using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>
    /// The evaluator pools (REC_TRM_Jury) through the pages' own code: TRM_PhaseSendAppraise (FType 1) and HireNoticeToOthers
    /// (FType 2), with the employee 张三 (人事部, 人事专员) of the sign-in seed, whose user is employee.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class JuryTests
    {
        private const string Zhang = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301", ZhangUser = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002";

        public JuryTests()
        {
            TestDatabase.Connect();
        }

        private static T Page<T>(string query, params object[] controls) where T : Page, new()
        {
            // The application's paths, which the web host sets and a page's settings read.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            T page = new T();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/RCManage/" + typeof(T).Name + ".aspx", query), new HttpResponse(TextWriter.Null));
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            for (int i = 0; i < controls.Length; i += 2)
                typeof(T).GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
            return page;
        }

        private static void Click(Page page, string handler, EventArgs args)
        {
            page.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, args });
        }

        // 添加 puts a chosen employee in the page's pool once (a second add adds nothing) and lists him as name(unit—position); the
        // hire notice's pool is another, listed by his user; its 删除 empties its own pool only. 发送评价任务通知 writes the
        // evaluator's task with its brief, deadline and openness.
        [Fact]
        public void Each_page_keeps_its_own_pool_and_the_evaluator_gets_the_task_with_its_deadline()
        {
            Guid applicant = Applicant.AddApplicant(new object[] { "高才", "", "", "", "gc@example.com", "0" }, 1);
            Applicant.AddApplicantToHighType(applicant.ToString(), new[] { "6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0204" }, 1);
            string phase = DbUtils.RunScalarCommand("SELECT ID FROM REC_TRM_PositionPhase WHERE ApplicantID = ?", DbUtils.MakeGuidInParam("ApplicantID", applicant)).ToString();
            try
            {
                ListBox jury = new ListBox(), chosen = new ListBox();
                TextBox brief = new TextBox { Text = "管理能力" };
                HrWebUIV92.RCManage.TRMPhaseSendAppraise send = Page<HrWebUIV92.RCManage.TRMPhaseSendAppraise>("selectedIds=" + phase,
                    "hdSelectedEmloyee", new HtmlInputHidden { Value = Zhang }, "lbxJury", jury, "lbxSelectedJury", chosen, "ltscript", new Literal(),
                    "hdEndDate", new HtmlInputHidden { Value = DateTime.Today.AddDays(7).ToShortDateString() }, "txtDescription", brief,
                    "cbxIsPub", new CheckBox { Checked = true }, "selectedIds", phase);
                Click(send, "lbAddEmployee_Click", EventArgs.Empty);
                Click(send, "lbAddEmployee_Click", EventArgs.Empty);
                Assert.Equal(new[] { "张三(人事部—人事专员)" }, jury.Items.Cast<ListItem>().Select(i => i.Text));
                chosen.Items.Add(jury.Items[0]);
                Click(send, "imgBtnSure_Click", EventArgs.Empty);
                System.Data.DataTable task;
                DbUtils.RunSelectCommand("SELECT Description, EndDate, IsPub, ActorName, Status FROM REC_TRM_PhaseActivity WHERE PositionPhaseID = ?", out task,
                    DbUtils.MakeGuidInParam("PositionPhaseID", new Guid(phase)));
                Assert.Equal(new object[] { "管理能力", DateTime.Today.AddDays(7), 1, "张三", 0 }, task.Rows[0].ItemArray);

                ListBox assigners = new ListBox();
                HrWebUIV92.RCManage.HireNoticeToOthers notice = Page<HrWebUIV92.RCManage.HireNoticeToOthers>("ItemsID=" + applicant,
                    "hdSelectedEmloyee", new HtmlInputHidden { Value = Zhang }, "hireAssigner", assigners, "SelectedAssigner", new ListBox());
                Click(notice, "lbAddEmployee_Click", EventArgs.Empty);
                Assert.Equal(ZhangUser, assigners.Items.Cast<ListItem>().Single().Value);
                assigners.Items[0].Selected = true;
                Click(notice, "imgBtnDelEmployee_Click", new ImageClickEventArgs(0, 0));
                Assert.Empty(assigners.Items);
                Assert.Equal(new[] { 1 }, new[] { DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT FType FROM REC_TRM_Jury WHERE EM_ID = '" + Zhang + "'")) });
            }
            finally
            {
                HttpContext.Current = null;
                DbUtils.RunCommand("DELETE FROM REC_TRM_Jury");
                DbUtils.RunCommand("DELETE FROM REC_TRM_PhaseActivity WHERE PositionPhaseID = ?", DbUtils.MakeGuidInParam("PositionPhaseID", new Guid(phase)));
                DbUtils.RunCommand("DELETE FROM MS_Message WHERE Subject LIKE '%：高才'");
                DbUtils.RunCommand("DELETE FROM REC_TRM_PositionPhase WHERE ApplicantID = ?", DbUtils.MakeGuidInParam("ApplicantID", applicant));
                DbUtils.RunCommand("DELETE FROM REC_BaseInfo WHERE ApplicantID = ?", DbUtils.MakeGuidInParam("ApplicantID", applicant));
            }
        }

        // 删除 on the evaluation page's pool removes the employee from that pool only: his place in the hire notice's pool stays.
        [Fact]
        public void Deleting_from_the_evaluation_pool_keeps_the_hire_notice_pool()
        {
            Guid applicant = Guid.NewGuid();
            try
            {
                ListBox jury = new ListBox();
                HrWebUIV92.RCManage.TRMPhaseSendAppraise send = Page<HrWebUIV92.RCManage.TRMPhaseSendAppraise>("",
                    "hdSelectedEmloyee", new HtmlInputHidden { Value = Zhang }, "lbxJury", jury, "lbxSelectedJury", new ListBox());
                Click(send, "lbAddEmployee_Click", EventArgs.Empty);
                HrWebUIV92.RCManage.HireNoticeToOthers notice = Page<HrWebUIV92.RCManage.HireNoticeToOthers>("ItemsID=" + applicant,
                    "hdSelectedEmloyee", new HtmlInputHidden { Value = Zhang }, "hireAssigner", new ListBox(), "SelectedAssigner", new ListBox());
                Click(notice, "lbAddEmployee_Click", EventArgs.Empty);

                jury.Items[0].Selected = true;
                Click(send, "imgBtnDelEmployee_Click", new ImageClickEventArgs(0, 0));
                Assert.Empty(jury.Items);
                Assert.Equal(1, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM REC_TRM_Jury WHERE EM_ID = '" + Zhang + "' AND FType = 2")));
            }
            finally
            {
                HttpContext.Current = null;
                DbUtils.RunCommand("DELETE FROM REC_TRM_Jury");
            }
        }

        // The evaluator's task opened from his message (TRMPhaseFeedback): it names the phase and offers the conclusions of their fixed
        // sets; 保存并提交 without an evaluation date is refused and changes nothing, with one it records his conclusion and remark and
        // marks the message handled; his 修改 (TRMPhaseActivityModify) of the submitted record opens with its evaluation date.
        [Fact]
        public void The_evaluator_submits_his_conclusion_on_the_phase_and_the_message_is_handled()
        {
            Guid applicant = Applicant.AddApplicant(new object[] { "高才乙", "", "", "", "gcy@example.com", "0" }, 1);
            Applicant.AddApplicantToHighType(applicant.ToString(), new[] { "6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0204" }, 2);
            string phase = DbUtils.RunScalarCommand("SELECT ID FROM REC_TRM_PositionPhase WHERE ApplicantID = ?", DbUtils.MakeGuidInParam("ApplicantID", applicant)).ToString();
            try
            {
                ListBox chosen = new ListBox();
                chosen.Items.Add(new ListItem("张三", Zhang));
                Click(Page<HrWebUIV92.RCManage.TRMPhaseSendAppraise>("selectedIds=" + phase, "lbxSelectedJury", chosen, "ltscript", new Literal(),
                    "hdEndDate", new HtmlInputHidden { Value = DateTime.Today.ToShortDateString() }, "txtDescription", new TextBox(),
                    "cbxIsPub", new CheckBox(), "selectedIds", phase), "imgBtnSure_Click", EventArgs.Empty);
                System.Data.DataTable message;
                DbUtils.RunSelectCommand("SELECT ID, SourceID FROM MS_Message WHERE Subject LIKE '%：高才乙'", out message);

                TextBox phaseName = new TextBox(), remark = new TextBox();
                DropDownList conclusions = new DropDownList();
                HtmlInputHidden date = new HtmlInputHidden();
                Literal script = new Literal();
                HrWebUIV92.RCManage.TRMPhaseFeedback feedback = Page<HrWebUIV92.RCManage.TRMPhaseFeedback>(
                    "id=" + message.Rows[0]["SourceID"] + "&msgid=" + message.Rows[0]["ID"], "txtPhase", phaseName, "ddlConclusion", conclusions,
                    "hdHappenDate", date, "txtRemark", remark, "ltscript", script, "hdConnectionString", new HtmlInputHidden(),
                    "txtDescription", new TextBox(), "hdEndDate", new HtmlInputHidden(), "txtApplicantName", new TextBox(), "txtPosition", new TextBox(),
                    "ltResumeAccessory", new Literal(), "ltIsPub", new Literal(), "txtActorName", new TextBox(), "txtActorPosition", new TextBox(),
                    "txtRecorderName", new TextBox());
                SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("feedback", new SessionStateItemCollection(),
                    new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
                HttpContext.Current.Session["ConnectionString"] = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
                HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), null);
                Click(feedback, "Page_Load", EventArgs.Empty);
                Assert.Equal("面试", phaseName.Text);
                Assert.Equal(new[] { "通过", "暂定", "未通过" }, conclusions.Items.Cast<ListItem>().Select(i => i.Text));

                string task = "SELECT Status, ConclusionID, Remark, RecorderName FROM REC_TRM_PhaseActivity WHERE ID = '" + message.Rows[0]["SourceID"] + "'";
                conclusions.SelectedIndex = 1;
                remark.Text = "专业扎实";
                date.Value = "";
                Click(feedback, "imgBtnSure_Click", EventArgs.Empty);
                Assert.Contains("请设置评价日期", script.Text);
                System.Data.DataTable row;
                DbUtils.RunSelectCommand(task, out row);
                Assert.Equal(new object[] { 0, DBNull.Value, DBNull.Value, DBNull.Value }, row.Rows[0].ItemArray);

                date.Value = DateTime.Today.AddDays(-3).ToShortDateString();
                Click(feedback, "imgBtnSure_Click", EventArgs.Empty);
                DbUtils.RunSelectCommand(task, out row);
                Assert.Equal(new object[] { 2, 2, "专业扎实", "张三" }, row.Rows[0].ItemArray);
                Assert.Equal(true, DbUtils.RunScalarCommand("SELECT IsDeal FROM MS_Message WHERE ID = '" + message.Rows[0]["ID"] + "'"));

                HtmlInputHidden happen = new HtmlInputHidden();
                HrWebUIV92.RCManage.TRMPhaseActivityModify modify = Page<HrWebUIV92.RCManage.TRMPhaseActivityModify>("ID=" + message.Rows[0]["SourceID"],
                    "hdHappenDate", happen, "ltscript", new Literal(), "txtApplicantName", new TextBox(), "txtPhase", new TextBox(), "txtPosition", new TextBox(),
                    "txtRecorderName", new TextBox(), "txtActorName", new TextBox(), "txtActorPosition", new TextBox(), "txtRemark", new TextBox(),
                    "ddlConclusion", new DropDownList());
                SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("modify", new SessionStateItemCollection(),
                    new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
                HttpContext.Current.Session["ConnectionString"] = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
                HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), null);
                Click(modify, "Page_Load", EventArgs.Empty);
                Assert.Equal(DateTime.Today.AddDays(-3).ToShortDateString(), happen.Value);
            }
            finally
            {
                HttpContext.Current = null;
                DbUtils.RunCommand("DELETE FROM REC_TRM_PhaseActivity WHERE PositionPhaseID = ?", DbUtils.MakeGuidInParam("PositionPhaseID", new Guid(phase)));
                DbUtils.RunCommand("DELETE FROM MS_Message WHERE Subject LIKE '%：高才乙'");
                DbUtils.RunCommand("DELETE FROM REC_TRM_PositionPhase WHERE ApplicantID = ?", DbUtils.MakeGuidInParam("ApplicantID", applicant));
                DbUtils.RunCommand("DELETE FROM REC_BaseInfo WHERE ApplicantID = ?", DbUtils.MakeGuidInParam("ApplicantID", applicant));
            }
        }
    }
}
