using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>
    /// The employees that the F7 page hands to the recruitment pages, in the form their handlers read: HireNoticeToOthers'
    /// receivers (hdSelectedEmloyee, "," between EM_IDs) and HireOpinionEdit's mentor (hdregistermentorid, one EM_ID).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class F7EmployeeChoiceTests
    {
        private const string Zhang = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301", ZhangUser = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002";

        public F7EmployeeChoiceTests()
        {
            TestDatabase.Connect();
        }

        private static T Page<T>(string query, params object[] controls) where T : Page, new()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            T page = new T();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/RCManage/" + typeof(T).Name + ".aspx", query), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("f7", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.Session["ConnectionInfo"] = new Kingdee.BOS.SystemFramework.KDConnectionInfo
            {
                ConnectionString = Environment.GetEnvironmentVariable("HR_DB_CONNECTION"), UserID = ZhangUser, UserName = "employee"
            };
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            for (int i = 0; i < controls.Length; i += 2)
                typeof(T).GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
            return page;
        }

        private static void Call(Page page, string method, params object[] args)
        {
            page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }

        // Two employees chosen for the hire notice are both listed by their users; moved to the receivers, 确定 (lbSure) sends the
        // notice to each of them.
        [Fact]
        public void The_hire_notice_reaches_both_chosen_employees()
        {
            string account = "f7" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime today = DateTime.Today;
            Guid company = Company.Create(Guid.Empty, "公司" + account, today, "C" + account, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty,
                Guid.Empty, "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, today, today, Guid.Empty);
            Guid li = Employee.Create(account, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "李雷", "Code", account }, 1, 3, today, today.AddMonths(3), today,
                PrincipalPosition.Create("招聘专员", company, Guid.Empty, 1, Guid.Empty), Guid.Empty, today, today, today, today, today, today);
            string liUser = DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Users WHERE FEmpID = ?", DbUtils.MakeGuidInParam("FEmpID", li)).ToString();
            try
            {
                ListBox assigners = new ListBox(), receivers = new ListBox();
                HrWebUIV92.RCManage.HireNoticeToOthers notice = Page<HrWebUIV92.RCManage.HireNoticeToOthers>("ItemsID=" + Guid.NewGuid(),
                    "hdSelectedEmloyee", new HtmlInputHidden { Value = Zhang + "," + li }, "hireAssigner", assigners, "SelectedAssigner", receivers,
                    "hdMessTitle", new HtmlInputHidden { Value = "韩梅梅" }, "txtMessBody", new TextBox { Text = "请做好准备" }, "ltscript", new Literal());
                Call(notice, "lbAddEmployee_Click", notice, EventArgs.Empty);
                Assert.Equal(new[] { liUser, ZhangUser }.OrderBy(v => v), assigners.Items.Cast<ListItem>().Select(i => i.Value).OrderBy(v => v));
                foreach (ListItem item in assigners.Items)
                    item.Selected = true;
                Call(notice, "imgBtnRight_Click", notice, new ImageClickEventArgs(0, 0));
                Call(notice, "lbSure_Click", notice, EventArgs.Empty);

                System.Data.DataTable sent;
                DbUtils.RunSelectCommand("SELECT RecieverID, Body FROM MS_Message WHERE Subject = '新录用人员通知(韩梅梅)'", out sent);
                Assert.Equal(new[] { liUser, ZhangUser }.OrderBy(v => v), sent.Rows.Cast<System.Data.DataRow>().Select(r => r["RecieverID"].ToString()).OrderBy(v => v));
                Assert.All(sent.Rows.Cast<System.Data.DataRow>(), r => Assert.Equal("请做好准备", r["Body"].ToString()));
            }
            finally
            {
                HttpContext.Current = null;
                DbUtils.RunCommand("DELETE FROM REC_TRM_Jury");
                DbUtils.RunCommand("DELETE FROM MS_Message WHERE Subject = '新录用人员通知(韩梅梅)'");
            }
        }

        // The mentor chosen for the 报到 opinion is saved with it (SaveRegister) and shown again by name, unit and post (InitRegister).
        [Fact]
        public void The_chosen_mentor_is_saved_with_the_register_opinion_and_shown_again()
        {
            Guid applicant = Guid.NewGuid(), interview = Guid.NewGuid();
            try
            {
                object[] register = { "hdapplicantid", new HtmlInputHidden { Value = applicant.ToString() },
                    "hdinterviewid", new HtmlInputHidden { Value = interview.ToString() } };
                object[] boxes = { "txtregisterappraiser", new TextBox(), "txtregisterpos", new TextBox(), "txtregisterappraiserdept", new TextBox(),
                    "hdregappraisedate", new HtmlInputHidden(), "hdregisterappraiserid", new HtmlInputHidden(), "hdregregisterdate", new HtmlInputHidden(),
                    "hdregisterpositionid", new HtmlInputHidden(), "hdregistercontractid", new HtmlInputHidden(), "txtregistercontractperiod", new TextBox(),
                    "ddlregistermentor", new DropDownList(), "txtregistercontract", new TextBox(), "cbxListRegister", new CheckBoxList(),
                    "hdregistermentorid", new HtmlInputHidden { Value = Zhang } };
                Call(Page<HrWebUIV92.RCManage.HireOpinionEdit>("", register.Concat(boxes).ToArray()), "SaveRegister");

                TextBox mentor = new TextBox(), unit = new TextBox(), post = new TextBox();
                ListItem[] signed = { new ListItem("", ""), new ListItem("未签", "0"), new ListItem("已签", "1") };
                DropDownList mentorContract = new DropDownList();
                mentorContract.Items.AddRange(signed);
                Call(Page<HrWebUIV92.RCManage.HireOpinionEdit>("", register.Concat(new object[] { "txtmentor", mentor, "txtmentordept", unit,
                    "txtmentorposition", post, "txtregisterposition", new TextBox(), "txtregisterdept", new TextBox(), "txtregistercontract", new TextBox(),
                    "txtregistercontractperiod", new TextBox(), "txtregisterappraiser", new TextBox(), "txtregisterappraiserdept", new TextBox(),
                    "txtregisterpos", new TextBox(), "hdregisterappraiserid", new HtmlInputHidden(), "ddlregistermentor", mentorContract,
                    "hdregappraisedate", new HtmlInputHidden(), "hdregregisterdate", new HtmlInputHidden(), "hdregisterpositionid", new HtmlInputHidden(),
                    "cbxListRegister", new CheckBoxList() }).ToArray()), "InitRegister", applicant.ToString());
                Assert.Equal(new[] { "张三", "人事部", "人事专员" }, new[] { mentor.Text, unit.Text, post.Text });
            }
            finally
            {
                HttpContext.Current = null;
                DbUtils.RunCommand("DELETE FROM REC_InterviewOpinion_Register WHERE FApplicantID = ?", DbUtils.MakeGuidInParam("FApplicantID", applicant));
            }
        }
    }
}
