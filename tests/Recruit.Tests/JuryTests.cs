using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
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
    }
}
