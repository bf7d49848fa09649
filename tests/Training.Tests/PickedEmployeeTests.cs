using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    /// <summary>
    /// The training pages' jobs that take employees (and activity classes) from the F7 page, through the pages' own handlers,
    /// with the hand-back in the form each page's callback writes it: the seed's employee 张三 (人事部, user employee) and
    /// another one, signed in as administrator.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PickedEmployeeTests
    {
        private static readonly Guid Zhang = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");

        public PickedEmployeeTests()
        {
            TestDatabase.Connect();
        }

        private static T Page<T>(string query, params object[] controls) where T : Page, new()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            T page = new T();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/TRManage/" + typeof(T).Name + ".aspx", query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.Session["User"] = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser("administrator");
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            for (int i = 0; i < controls.Length; i += 2)
                typeof(T).GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
            return page;
        }

        private static void Click(Page page, string handler, EventArgs args)
        {
            page.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, args });
        }

        private static HtmlInputHidden Hidden(object value)
        {
            return new HtmlInputHidden { Value = value.ToString() };
        }

        private static ListBox Members(params Guid[] ids)
        {
            ListBox list = new ListBox();
            foreach (Guid id in ids)
                list.Items.Add(new ListItem(id.ToString(), id.ToString()));
            return list;
        }

        private static Guid NewEmployee(string name)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("E", id),
                DbUtils.MakeNVarCharInParam("C", TestDatabase.Unique("F7"), 50), DbUtils.MakeNVarCharInParam("N", name, 50));
            return id;
        }

        private static Paper NewPaper()
        {
            Paper paper = new Paper();
            paper.ID = Guid.NewGuid();
            paper.Name = TestDatabase.Unique("Paper");
            paper.CreateDate = DateTime.Now;
            paper.Save();
            return paper;
        }

        // 培训记录 → 新增 (EmpTrainNoteAdd): lbEmp lists the picked employees ("id,id" and "name,name") once each however often they
        // are handed back, 全部添加 chooses them, and 确定 stores a record for each with the course's types and the status.
        [Fact]
        public void Picked_employees_each_get_a_training_record()
        {
            Guid li = NewEmployee("李四");
            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TestDatabase.Unique("C");
            course.Name = "Word";
            course.Type = new Guid("5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0211");
            course.TrainType = new Guid("5E0C2B61-2D6A-4E0B-9C1A-7A1D0C3B0221");
            course.SaveClass();
            ListBox list = new ListBox(), chosen = new ListBox();
            DropDownList status = new DropDownList();
            status.Items.Add(new ListItem("", "-100"));
            status.Items.Add(new ListItem("进行中", "1"));
            status.SelectedIndex = 1;
            Literal script = new Literal();
            try
            {
                HrWebUIV92.TRManage.EmpTrainNoteAdd add = Page<HrWebUIV92.TRManage.EmpTrainNoteAdd>("",
                    "hdempids", Hidden(Zhang + "," + li), "hdempnames", Hidden("张三,李四"), "lbMemberList", list, "lbMemberSelected", chosen,
                    "drpStatus", status, "hdclassid", Hidden(course.ID), "hdTrainTypeId", Hidden(course.TrainType), "hdClassTypeId", Hidden(course.Type),
                    "ltscript", script);
                Click(add, "lbEmp_Click", EventArgs.Empty);
                Click(add, "lbEmp_Click", EventArgs.Empty);
                Assert.Equal(new[] { "张三", "李四" }, list.Items.Cast<ListItem>().Select(i => i.Text));
                Click(add, "ImageAddAll_Click", new ImageClickEventArgs(0, 0));
                Click(add, "btnOK_Click", EventArgs.Empty);
                Assert.Equal("pagereturnvalue=true;window.close();", script.Text);

                DataTable notes;
                DbUtils.RunSelectCommand("SELECT EmployeeName, NoteStatus FROM v_HR_EmpTrainNoteReport WHERE ClassID = ? ORDER BY EmployeeName",
                    out notes, DbUtils.MakeGuidInParam("ClassID", course.ID));
                Assert.Equal(new[] { "张三 进行中", "李四 进行中" }, notes.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
            }
            finally { HttpContext.Current = null; }
        }

        // 借书 (BookBorrowLend): 确定 lends the book of the typed number to the picked borrower (txtLenderID), and the loan list of
        // 借书管理 (BookBorrowList) names him.
        [Fact]
        public void A_book_is_lent_to_the_picked_borrower()
        {
            Book book = new Book();
            book.ID = Guid.NewGuid();
            book.Number = TestDatabase.Unique("N");
            book.Name = "HR handbook";
            book.UnitID = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102");
            book.TotalAmount = 3;
            book.Save();
            Literal script = new Literal();
            try
            {
                HrWebUIV92.TRManage.BookBorrowLend lend = Page<HrWebUIV92.TRManage.BookBorrowLend>("",
                    "txtCode", new TextBox { Text = book.Number }, "txtCodeErr", new Label(), "txtNumber", new TextBox { Text = "1" },
                    "txtQuantity", new TextBox { Text = "3" }, "hdLendTime", Hidden(DateTime.Today), "txtLenderID", Hidden(Zhang),
                    "cbContinue", new CheckBox(), "ltscript", script);
                Click(lend, "OKBtn_Click", EventArgs.Empty);
                Assert.Equal("m_dictReturn=true;window.close();", script.Text);

                DataRow loan = BookBorrow.GetList(new[] { "KD01" }, "", "").Rows.Cast<DataRow>().Single(r => (Guid)r["BookID"] == book.ID);
                Assert.Equal("张三", loan["EmpName"]);
                Assert.Equal(1, Convert.ToInt32(loan["BorrowAmount"]));
            }
            finally { HttpContext.Current = null; }
        }

        // 指定人 (EmpID) of 试卷发送 (PaperSend) and of the activity exam's 发送 (TrainExamSend): with 指定人 ticked, each exam that
        // their send writes for the chosen members is to be marked by the picked employee (type 2).
        [Fact]
        public void Both_send_pages_give_each_exam_the_picked_marker()
        {
            Guid marker = NewEmployee("王五");
            Paper paper = NewPaper(), activityPaper = NewPaper();
            DropDownList activity = new DropDownList(), activityClass = new DropDownList(), papers = new DropDownList();
            activity.Items.Add(new ListItem("入职培训", Guid.NewGuid().ToString()));
            activityClass.Items.Add(new ListItem("制度", Guid.NewGuid().ToString()));
            papers.Items.Add(new ListItem(activityPaper.Name, activityPaper.ID.ToString()));
            try
            {
                HrWebUIV92.TRManage.PaperSend send = Page<HrWebUIV92.TRManage.PaperSend>("", "pid", Hidden(paper.ID), "hdStopTime", Hidden(DateTime.Today),
                    "rbCheck1", new RadioButton(), "rbCheck2", new RadioButton(), "rbCheck3", new RadioButton { Checked = true },
                    "lbMemberSelected", Members(Zhang), "EmpID", Hidden(marker));
                send.GetType().GetMethod("Send", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(send, null);

                HrWebUIV92.TRManage.TrainExamSend examSend = Page<HrWebUIV92.TRManage.TrainExamSend>("", "drpActivity", activity,
                    "drpClass", activityClass, "drpPaper", papers, "hdStopTime", Hidden(DateTime.Today), "rbCheck1", new RadioButton(),
                    "rbCheck2", new RadioButton(), "rbCheck3", new RadioButton { Checked = true }, "lbMemberSelected", Members(Zhang),
                    "EmpID", Hidden(marker));
                examSend.GetType().GetMethod("Send", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(examSend, null);

                foreach (Paper sent in new[] { paper, activityPaper })
                {
                    DataTable exams;
                    DbUtils.RunSelectCommand("SELECT EmpID, AppriaserType, AppriaserID FROM HR_TR_OnLineExam WHERE PaperID = ?", out exams,
                        DbUtils.MakeGuidInParam("PaperID", sent.ID));
                    Assert.Equal(new object[] { Zhang, 2, marker }, exams.Rows.Cast<DataRow>().Single().ItemArray);
                }
            }
            finally { HttpContext.Current = null; }
        }

        // 培训调查 (TrainQuestionnaireSend) to a member without a training record of the course: he gets the survey task and its
        // answer sheet (QuestionnaireLog), in which 问卷调查 (QuestionnaireCheck) records his reply.
        [Fact]
        public void A_member_without_a_training_record_gets_the_surveys_answer_sheet()
        {
            TrainClass course = new TrainClass();
            course.ID = Guid.NewGuid();
            course.Code = TestDatabase.Unique("C");
            course.Name = "Excel";
            course.SaveClass();
            Questionnaire survey = new Questionnaire();
            survey.ID = Guid.NewGuid();
            survey.Name = TestDatabase.Unique("Survey");
            survey.CreateDate = DateTime.Now;
            survey.Save();
            Guid activity = Guid.NewGuid();
            DropDownList activities = new DropDownList(), courses = new DropDownList(), surveys = new DropDownList();
            activities.Items.Add(new ListItem("入职培训", activity.ToString()));
            courses.Items.Add(new ListItem(course.Name, course.ID.ToString()));
            surveys.Items.Add(new ListItem(survey.Name, survey.ID.ToString()));
            try
            {
                Kingdee.ERP.HRMS.WebUI.TrainingManage.TrainQuestionnaireSend send = Page<Kingdee.ERP.HRMS.WebUI.TrainingManage.TrainQuestionnaireSend>("",
                    "drpActivity", activities, "drpClass", courses, "drpQuestionnaire", surveys, "hdStopTime", Hidden(DateTime.Today),
                    "lbMemberSelected", Members(Zhang));
                send.GetType().GetMethod("send", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(send, null);
                Assert.True(QuestionnaireLog.IsEmployeeExistQuestionnaire(activity, course.ID, Zhang.ToString()));
            }
            finally { HttpContext.Current = null; }
        }

        // 发送培训通知 (SendTrainNotice): lbEmpAdd adds the picked employees ("id*name|…") to the receivers once, and 确定 assigns
        // the notice to each of them in his unit and marks it sent.
        [Fact]
        public void A_training_notice_goes_to_the_picked_employees()
        {
            TrainNotice notice = new TrainNotice();
            notice.ID = Guid.NewGuid();
            notice.Content = "2026 年培训需求";
            notice.Save();
            ListBox receivers = new ListBox();
            Literal script = new Literal();
            try
            {
                HrWebUIV92.TRManage.SendTrainNotice send = Page<HrWebUIV92.TRManage.SendTrainNotice>("notice=" + notice.ID,
                    "hdEmp", Hidden(Zhang + "*张三"), "lbEmpSelected", receivers, "lbDeptSelected", new ListBox(), "hdRefresh", new HtmlInputHidden(),
                    "ltScript", script, "lblStatus", new Label());
                Click(send, "lbEmpAdd_Click", EventArgs.Empty);
                Click(send, "lbEmpAdd_Click", EventArgs.Empty);
                Assert.Equal(new[] { "张三" }, receivers.Items.Cast<ListItem>().Select(i => i.Text));
                Click(send, "imgBtnOk_Click", EventArgs.Empty);
                Assert.Equal("window.close();", script.Text);

                DataRow assigned = NoticeProcess.GetList("", "", notice.ID.ToString()).Rows.Cast<DataRow>().Single();
                Assert.Equal("张三 人事部", assigned["DutyEmployeeName"] + " " + assigned["OrgUnitName"]);
                Assert.Equal(TrainNotice.NoticeStatus.Send, new TrainNotice(notice.ID).Status);
            }
            finally { HttpContext.Current = null; }
        }

        // An activity class's trainees (TrainActivityActorList): lbAddEmployee makes each picked employee ("id,id,") a trainee once;
        // 复制 (TrainActivityActorCopy) finds the other class in the class picker (trainactivityclass, XMLF7/F7TrainActivityClassXML.xml)
        // by its course, lists its trainees with their unit and post, and without 全部复制 adds the ticked ones (hdEmpIds) to its class.
        [Fact]
        public void Picked_employees_become_trainees_and_ticked_ones_are_copied()
        {
            Guid li = NewEmployee("李四"), activity = Guid.NewGuid(), course = Guid.NewGuid(), to = Guid.NewGuid();
            string name = TestDatabase.Unique("课程");
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainActivity (ID, UnitID, Code, Name) VALUES (?, ?, ?, '入职培训')", DbUtils.MakeGuidInParam("ID", activity),
                DbUtils.MakeGuidInParam("UnitID", new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102")), DbUtils.MakeNVarCharInParam("Code", name, 80));
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainClass (ID, Code, Name, ClassTypeID) VALUES (?, ?, ?, '3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7')",
                DbUtils.MakeGuidInParam("ID", course), DbUtils.MakeNVarCharInParam("Code", name, 80), DbUtils.MakeNVarCharInParam("Name", name, 200));
            foreach (Guid id in new[] { to, Guid.NewGuid() })
                DbUtils.RunCommand("INSERT INTO HR_TR_TrainActivityClass (ID, ActivityID, ClassID, CreateDate) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                    DbUtils.MakeGuidInParam("ActivityID", activity), DbUtils.MakeGuidInParam("ClassID", id == to ? Guid.NewGuid() : course),
                    DbUtils.MakeDateTimeInParam("CreateDate", DateTime.Now));
            System.Xml.XmlDocument descriptor = new System.Xml.XmlDocument();
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "web", "XMLF7")))
                dir = dir.Parent;
            descriptor.Load(Path.Combine(dir.FullName, "web", "XMLF7", "F7TrainActivityClassXML.xml"));
            DataRow picked = Kingdee.ERP.HRMS.BusinessFacade.F7Search.F7Manager.Instance.GetF7Search("trainactivityclass").GetSearchResult("hr_tr_trainclass.name",
                name, descriptor.SelectSingleNode("ReportList/Report"), new string[0], "", "").Rows.Cast<DataRow>().Single();
            Assert.Equal(name + " 入职培训 人事部", picked["ClassName"] + " " + picked["ActivityName"] + " " + picked["UnitName"]);
            Guid from = (Guid)picked["ID"];
            try
            {
                HrWebUIV92.TRManage.TrainActivityActorList actors = Page<HrWebUIV92.TRManage.TrainActivityActorList>("",
                    "hdEmployeeIds", Hidden(Zhang + "," + li + ","), "dgItemList", new Kingdee.Web.UI.WebControls.KDGrid());
                typeof(HrWebUIV92.TRManage.TrainActivityActorList).GetProperty("ActivityClassId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(actors, from);
                Click(actors, "lbAddEmployee_Click", EventArgs.Empty);
                Click(actors, "lbAddEmployee_Click", EventArgs.Empty);
                Assert.Equal(new[] { Zhang, li }.OrderBy(g => g), ClassParticipator.GetEmployeeListByActivityClass(from).Rows.Cast<DataRow>()
                    .Select(r => (Guid)r["em_id"]).OrderBy(g => g));

                Literal script = new Literal();
                SylaTro.TRManage.TrainActivityActorCopy copy = Page<SylaTro.TRManage.TrainActivityActorCopy>("ActivityClassId=" + to,
                    "hdClassIds", Hidden(from), "hdEmpIds", Hidden(li), "cbCopyAll", new CheckBox(), "ltscript", script);
                DataTable listed = (DataTable)copy.GetType().GetMethod("GetDatasource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(copy, null);
                Assert.Equal(new[] { "人事部 人事专员 张三", "  李四" }, listed.Rows.Cast<DataRow>().OrderBy(r => r["EmployeeName"] as string == "李四")
                    .Select(r => r["UnitName"] + " " + r["PositionName"] + " " + r["EmployeeName"]));
                Click(copy, "btnOk_Click", EventArgs.Empty);
                Assert.StartsWith("pageReturnValue=true;", script.Text);
                Assert.Equal(li, (Guid)ClassParticipator.GetEmployeeListByActivityClass(to).Rows.Cast<DataRow>().Single()["em_id"]);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
