using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>
    /// The recruitment pages' jobs (RCManage), through the facade calls that the pages make, on the company 总公司
    /// (code 01), its department 人事部 and the position 人事专员 of the sign-in seed.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class RecruitmentJobTests
    {
        private static readonly Guid Company = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101");
        private static readonly Guid Department = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102");
        private static readonly Guid HRPosition = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201");

        public RecruitmentJobTests()
        {
            TestDatabase.Connect();
        }

        // An application of 人事部 in the given status.
        private static ReqApplication SaveApplication(string name, int status)
        {
            ReqApplication app = new ReqApplication();
            app.ID = Guid.NewGuid();
            app.UnitID = Department;
            app.Name = name;
            app.ApproveDate = new DateTime(2026, 12, 1);
            app.CreateDate = DateTime.Now;
            app.AppType = 1;
            app.Status = status;
            app.Save();
            return app;
        }

        // A page of RCManage as the request of the signed-in user reaches it; the caller clears HttpContext.Current.
        private static T SignedInPage<T>(string user, string query) where T : Page, new()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            T page = new T();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/RCManage/" + typeof(T).Name + ".aspx", query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(user), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.Session["User"] = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(user);
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            return page;
        }

        [Fact]
        public void A_units_requisition_with_a_position_is_approved_without_workflow()
        {
            // ReqApplicationList asks the requisition service whether to start a workflow.
            Assert.Equal(0, Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("2260C7D0-9A6B-4905-A277-31DCAC29E4E1")).IsUseWorkflow);

            ReqApplication app = new ReqApplication();
            app.ID = Guid.NewGuid();
            app.UnitID = Department;
            app.Name = "Q1 staff";
            app.ApproveDate = new DateTime(2026, 12, 1);
            app.CreateDate = DateTime.Now;
            app.AppType = 1;
            app.Save();

            ReqPosition position = new ReqPosition();
            position.ID = Guid.NewGuid();
            position.ReqAppID = app.ID;
            position.PositionID = HRPosition;
            position.UnitID = Department;
            position.ReqType = 0;
            position.ReqNumber = 2;
            position.EnableDate = new DateTime(2027, 1, 1);
            position.CreateDate = DateTime.Now;
            position.Save();
            Assert.True(ReqPosition.IsPosIdExist(app.ID.ToString(), Guid.Empty.ToString(), HRPosition.ToString()));

            // LbApprove without workflow: the application passes, its positions are approved.
            app = new ReqApplication(app.ID);
            app.Status = 1;
            app.Save();
            foreach (ReqPosition p in app.Positions)
            {
                p.ApproveStatus = 2;
                p.Save();
            }
            Assert.Equal(1, new ReqApplication(app.ID).Status);
            Assert.Equal(2, ((ReqPosition)new ReqApplication(app.ID).Positions[0]).ApproveStatus);
        }

        // 部门用工申请 → 修改 of an approved application, then 确定 (ReqApplicationEdit btnOK_Click as administrator): the
        // approved application stays as it was (before: it was saved over).
        [Fact]
        public void The_edit_page_does_not_save_over_an_approved_application()
        {
            ReqApplication app = SaveApplication("Approved staff", 1);

            HrWebUIV92.RCManage.ReqApplicationEdit page = SignedInPage<HrWebUIV92.RCManage.ReqApplicationEdit>("administrator", "id=" + app.ID);
            try
            {
                object[] controls = { "hdDepId", new HtmlInputHidden { Value = Department.ToString() }, "hdAppEmpId", new HtmlInputHidden(),
                    "hdAppDate", new HtmlInputHidden { Value = "2026-12-01" }, "AppName", new TextBox { Text = "Changed staff" }, "txtAppCode", new TextBox(),
                    "txtEnrollDate", new TextBox(), "txtAppReason", new TextBox(), "txtAppEmployeeName", new TextBox(), "Remark", new TextBox(),
                    "ContinueChk", new CheckBox(), "Status", new Label(), "ltscript", new Literal() };
                for (int i = 0; i < controls.Length; i += 2)
                    page.GetType().GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
                page.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
            }
            finally
            {
                HttpContext.Current = null;
            }

            Assert.Equal("Approved staff", new ReqApplication(app.ID).Name);
        }

        // 部门用工申请 → a row, then 删除 (ReqApplicationList LbDelete_Click as employee, whose post has the page's right over
        // 总公司): an unsubmitted application is deleted, an approved one stays (before: it was deleted too); 提交 of one in
        // approval (审批中) leaves it there (before: without workflow it was approved).
        [Fact]
        public void The_list_deletes_an_unsubmitted_application_but_not_an_approved_one_and_submits_none_in_approval()
        {
            Guid[] ids = new Guid[3];
            for (int status = 0; status < 3; status++)
                ids[status] = SaveApplication("Staff to delete " + Guid.NewGuid(), status).ID;
            ReqPosition position = new ReqPosition();
            position.ID = Guid.NewGuid();
            position.ReqAppID = ids[2];
            position.PositionID = HRPosition;
            position.UnitID = Department;
            position.ReqType = 0;
            position.ReqNumber = 2;
            position.EnableDate = new DateTime(2027, 1, 1);
            position.CreateDate = DateTime.Now;
            position.Save();

            HrWebUIV92.RCManage.ReqApplicationList page = SignedInPage<HrWebUIV92.RCManage.ReqApplicationList>("employee", "");
            try
            {
                HttpContext.Current.Session["Permissions"] = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right.GetEmpRightRange(
                    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser("employee").Owner.ID);
                // as Page_Load: the user's ranges of the page's right
                page.GetType().GetField("rangs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page,
                    Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("1958D588-2B10-4251-8029-D6D7B4663DB3")));
                Kingdee.Web.UI.WebControls.KDGrid grid = new Kingdee.Web.UI.WebControls.KDGrid { Page = page };
                grid.GetDataSource += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), page, "KDGrid1_GetDataSource");
                page.GetType().GetField("KDGrid1", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, grid);
                page.GetType().GetField("hdCondition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden());
                for (int i = 0; i < ids.Length; i++)
                {
                    page.GetType().GetField("AppId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden { Value = ids[i].ToString() });
                    page.GetType().GetMethod(i < 2 ? "LbDelete_Click" : "LbApprove_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
                }
            }
            finally
            {
                HttpContext.Current = null;
            }

            Assert.Throws<ArgumentNullException>(() => new ReqApplication(ids[0]));
            Assert.Equal(1, new ReqApplication(ids[1]).Status);
            Assert.Equal(2, new ReqApplication(ids[2]).Status);
        }

        [Fact]
        public void A_plans_activity_lists_its_positions_with_their_unit_and_position_names_and_starts()
        {
            RecruitPlan plan = new RecruitPlan();
            plan.ID = Guid.NewGuid();
            plan.Name = "Spring 2027";
            plan.UnitID = Company;
            plan.PrincipalUnit = Company;
            plan.StartDate = new DateTime(2027, 1, 1);
            plan.EndDate = new DateTime(2027, 3, 31);
            plan.CreateDate = DateTime.Now;
            plan.Save();

            RecruitActivity activity = new RecruitActivity();
            activity.ID = Guid.NewGuid();
            activity.RecruitPlanID = plan.ID;
            activity.Name = "Job fair";
            activity.RecruitTargetID = new Guid("A8BDD85A-2852-4388-84E6-B8E90EED03BE");
            activity.StartDate = new DateTime(2027, 1, 10);
            activity.EndDate = new DateTime(2027, 1, 12);
            activity.CreateDate = DateTime.Now;
            activity.Save();

            RecruitPosition position = new RecruitPosition();
            position.ID = Guid.NewGuid();
            position.ActivityID = activity.ID;
            position.PositionID = HRPosition;
            position.UnitID = Department;
            position.ReqNumber = 2;
            position.ValidDate = new DateTime(2027, 2, 28);
            position.CreateDate = DateTime.Now;
            position.Save();

            // RecruitPositionList shows the position and unit by name.
            DataRow row = RecruitPosition.GetItemList(activity.ID).Rows[0];
            Assert.Equal("人事专员", row["PositionName"]);
            Assert.Equal("人事部", row["UnitName"]);
            Assert.Equal("Job fair", new RecruitPosition(position.ID).ActivityName);

            // RecruitActivityList's start.
            activity = new RecruitActivity(activity.ID);
            activity.RunStatus = 1;
            activity.Save();
            Assert.Equal(1, new RecruitActivity(activity.ID).RunStatus);
        }

        [Fact]
        public void An_applicant_entered_for_a_position_is_screened_scored_and_hired_in_the_units_list()
        {
            // ApplicantAdd's sex list, and the applicant it saves.
            Assert.Equal(3, CodeClass.GetSexList().Rows.Count);
            Guid applicantID = Applicant.AddApplicant(new object[] { "Chen Ming", "", "13800000000", "Shenzhen", "chen@example.com", "1" }, 0);

            InterView view = new InterView();
            view.ID = Guid.NewGuid();
            view.ApplicantID = applicantID;
            view.PositionID = HRPosition;
            view.ApplicantDate = new DateTime(2027, 1, 10);
            view.Status = 0;
            view.Save();

            // The unit's list finds it by the position's unit and names the applicant, sex, position and unit.
            InterView listed = FindIn(InterView.GetList(new string[] { "KD01" }, 0, null, null), view.ID);
            Assert.Equal("Chen Ming", listed.ApplicantName);
            Assert.Equal("男", listed.Sex);
            Assert.Equal("人事专员", listed.PositionName);
            Assert.Equal("人事部", listed.UnitName);

            // Screened into the interview (ClientGetData Applicant2Interview), scored and passed
            // (InterviewResultInput), then hired with a start date (HireNotice).
            view = new InterView(view.ID);
            view.Status = 2;
            view.Save();
            view = new InterView(view.ID);
            view.PenScore = 85m;
            view.InterviewScore = 90m;
            view.Save();
            InterView.UpdateStatus(view.ID.ToString(), 9);
            view = new InterView(view.ID);
            Assert.Equal(9, view.Status);
            Assert.Equal(90m, view.InterviewScore);
            view.Status = 10;
            view.ToPositionDate = new DateTime(2027, 2, 1);
            view.Save();
            Assert.Equal(10, new InterView(view.ID).Status);
            Assert.Null(FindIn(InterView.GetList(new string[] { "KD01" }, 0, null, null), view.ID));
        }

        [Fact]
        public void A_failed_applicant_goes_to_the_talent_pool_and_comes_back_to_the_interview()
        {
            Guid applicantID = Applicant.AddApplicant(new object[] { "Liu Yang", "", "", "", "", "2" }, 0);
            InterView view = new InterView();
            view.ID = Guid.NewGuid();
            view.ApplicantID = applicantID;
            view.PositionID = HRPosition;
            view.ApplicantDate = new DateTime(2027, 1, 10);
            view.Status = 7;
            view.Save();

            // ClientGetData Applicant2Hive; ApplicantNameList?status=8 lists the pool.
            view = new InterView(view.ID);
            view.Status = 8;
            view.Save();
            Assert.Contains(applicantID, ApplicantsIn("8"));

            // reservedperson2interview: the pooled record is closed (12) and a copy goes to the interview (2).
            InterView.CopyRecordAndSetStatus(view.ID, 12, 2, true);
            Assert.DoesNotContain(applicantID, ApplicantsIn("8"));
            Assert.Contains(applicantID, ApplicantsIn("2"));
        }

        private static System.Collections.Generic.List<Guid> ApplicantsIn(string status)
        {
            System.Collections.Generic.List<Guid> ids = new System.Collections.Generic.List<Guid>();
            foreach (DataRow row in Applicant.GetApplicantList(new string[] { "KD01" }, status).Rows)
                ids.Add((Guid)row["ApplicantID"]);
            return ids;
        }

        private static InterView FindIn(ArrayList views, Guid id)
        {
            foreach (InterView view in views)
            {
                if (view.ID == id)
                    return view;
            }
            return null;
        }
    }
}
