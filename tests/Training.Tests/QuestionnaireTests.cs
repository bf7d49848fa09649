using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class QuestionnaireTests
    {
        public QuestionnaireTests()
        {
            TestDatabase.Connect();
        }

        // A questionnaire is built with items and answered by employees in an activity: the items
        // come back in their order, answers are counted per item and answer, and an activity's
        // unfinished answer sheets are found for the employees asked about.
        [Fact]
        public void A_questionnaire_is_answered_and_its_answers_counted()
        {
            Questionnaire questionnaire = new Questionnaire();
            questionnaire.ID = Guid.NewGuid();
            questionnaire.Name = TestDatabase.Unique("Survey");
            questionnaire.CreateDate = DateTime.Now;
            questionnaire.Save();
            Guid[] items = new Guid[2];
            for (int i = 1; i >= 0; i--)
            {
                QuestionnaireItem item = new QuestionnaireItem();
                item.ID = items[i] = Guid.NewGuid();
                item.QnID = questionnaire.ID;
                item.Number = i + 1;
                item.Name = "Q" + (i + 1);
                item.Save();
            }
            ArrayList read = Questionnaire.GetItemList(questionnaire.ID);
            Assert.Equal(new[] { "Q1", "Q2" }, read.Cast<QuestionnaireItem>().Select(q => q.Name));

            Guid activity = Guid.NewGuid(), course = Guid.NewGuid(), instance = Guid.NewGuid();
            ActivityQuestionnaire given = new ActivityQuestionnaire();
            given.ID = Guid.NewGuid();
            given.ActivityID = activity;
            given.SourceID = course;
            given.QuestionnaireID = questionnaire.ID;
            given.QnInstanceID = instance;
            given.Save();
            Assert.Equal(questionnaire.ID, ActivityQuestionnaire.GetActivityQuestionnaireID(activity, course));
            Assert.True(ActivityQuestionnaire.IsHasQuestionnaire(activity));
            Assert.False(ActivityQuestionnaire.IsHasQuestionnaire(activity, Guid.NewGuid()));

            Guid done = Guid.NewGuid(), open = Guid.NewGuid();
            foreach (Guid employee in new[] { done, open })
            {
                QuestionnaireLog log = new QuestionnaireLog();
                log.ID = Guid.NewGuid();
                log.QInstanceID = instance;
                log.EmpID = employee;
                log.Status = employee == done ? 1 : 0;
                log.Save();
                QuestionEmpReply reply = new QuestionEmpReply();
                reply.ID = Guid.NewGuid();
                reply.QnLogID = log.ID;
                reply.QnItemID = items[0];
                reply.Evalute = "good";
                reply.Save();
            }
            Assert.Equal(done, QuestionnaireLog.GetQuestionnaireLog(instance, done).EmpID);
            Assert.Null(QuestionnaireLog.GetQuestionnaireLog(instance, Guid.NewGuid()));

            DataRow sum = QuestionEmpReply.GetEvaluteListSumByEmp(instance.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal("good", (string)sum["Evalute"]);
            Assert.Equal(2, Convert.ToInt32(sum["EmpCount"]));
            Assert.Single(QuestionEmpReply.GetEmpReplyRecord(open, items[0], instance).Rows.Cast<DataRow>());

            Assert.True(QuestionnaireLog.IsEmployeeExistQuestionnaire(activity, course, done + "," + open));
            Assert.False(QuestionnaireLog.IsEmployeeExistQuestionnaire(activity, course, done.ToString()));

            QuestionEmpReply.DeleteEmpReplyByLogID(QuestionnaireLog.GetQuestionnaireLog(instance, open).ID, items[0]);
            Assert.Empty(QuestionEmpReply.GetEmpReplyRecord(open, instance).Rows.Cast<DataRow>());
            new Questionnaire(questionnaire.ID).Delete();
            Assert.ThrowsAny<Exception>(() => new Questionnaire(questionnaire.ID));
        }

        // An activity notice keeps its SMS receivers: they are listed by name, cleared when the
        // receivers are chosen again and removed with the notice; sent notices are listed apart.
        [Fact]
        public void An_activity_notice_keeps_its_receivers_until_it_is_deleted()
        {
            Guid employee = Guid.NewGuid();
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)",
                Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("EM_ID", employee),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 20),
                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("Name", "Reader", 20));
            ActivityMsg msg = new ActivityMsg();
            msg.ID = Guid.NewGuid();
            msg.Subject = TestDatabase.Unique("Start");
            msg.Content = "Room 2";
            msg.SendFlag = true;
            msg.Save();

            ActivityMsg.AddSMSReceiver(msg.ID, employee, 0);
            Assert.Equal("Reader", (string)ActivityMsg.GetSMSReceiverList(msg.ID).Rows.Cast<DataRow>().Single()["Name"]);
            Assert.Contains(ActivityMsg.GetList(" SendFlag = 1 ", "").Rows.Cast<DataRow>(), r => (Guid)r["ID"] == msg.ID);
            ActivityMsg.ClearAllReceiver(msg.ID);
            Assert.Empty(ActivityMsg.GetSMSReceiverList(msg.ID).Rows.Cast<DataRow>());

            ActivityMsg.AddSMSReceiver(msg.ID, employee, 0);
            new ActivityMsg(msg.ID).Delete();
            Assert.Empty(ActivityMsg.GetSMSReceiverList(msg.ID).Rows.Cast<DataRow>());
            Assert.ThrowsAny<Exception>(() => new ActivityMsg(msg.ID));
        }

        // The item page offers the points of view of the public code category QUESTIONPOINT, bound by
        // CodeId and CodeName.
        [Fact]
        public void Questionnaire_items_offer_the_points_of_view_by_CodeId_and_CodeName()
        {
            DataTable points = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BasePublicCode.GetBasePublicCodeList("QUESTIONPOINT");
            Assert.NotEmpty(points.Rows);
            Assert.All(points.Rows.Cast<DataRow>(), r => Assert.Equal(r["FID"], r["CodeId"]));
            Assert.Contains(points.Rows.Cast<DataRow>(), r => (string)r["CodeName"] == "课程内容");
        }

        // 问卷调查 (QuestionnaireCheck) submitted a second time for the same task (the post sent again): the item's total keeps the
        // employee's score once.
        [Fact]
        public void A_questionnaire_submitted_again_counts_the_score_once()
        {
            Questionnaire questionnaire = new Questionnaire();
            questionnaire.ID = Guid.NewGuid();
            questionnaire.Name = TestDatabase.Unique("Survey");
            questionnaire.CreateDate = DateTime.Now;
            questionnaire.Save();
            QuestionnaireItem item = new QuestionnaireItem();
            item.ID = Guid.NewGuid();
            item.QnID = questionnaire.ID;
            item.Number = 1;
            item.Name = "Q1";
            item.Save();
            QuestionnaireInstance instance = new QuestionnaireInstance();
            instance.ID = Guid.NewGuid();
            instance.QnID = questionnaire.ID;
            instance.Name = questionnaire.Name;
            instance.StartDate = DateTime.Today;
            instance.EndDate = DateTime.Today.AddDays(7);
            instance.Save();
            QuestionnaireItemReply total = new QuestionnaireItemReply();
            total.ID = Guid.NewGuid();
            total.QInstanceID = instance.ID;
            total.QnItemID = item.ID;
            total.TotalScore = 0;
            total.Save();
            Guid employee = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");
            QuestionnaireLog log = new QuestionnaireLog();
            log.ID = Guid.NewGuid();
            log.QInstanceID = instance.ID;
            log.EmpID = employee;
            log.Status = 0;
            log.Save();
            Guid task = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser("employee").ID, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser("administrator").ID,
                "问卷", "请填写", "../TRManage/QuestionnaireCheck.aspx?qiid=" + instance.ID, instance.ID);

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("QuestionnaireCheck.aspx", "http://127.0.0.1/TRManage/QuestionnaireCheck.aspx", "Score1=4&Evalute1=fine"),
                new HttpResponse(TextWriter.Null));
            try
            {
                for (int submit = 0; submit < 2; submit++)
                {
                    object page = new HrWebUIV92.TRManage.QuestionnaireCheck();
                    foreach (FieldInfo field in page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                        if (typeof(Control).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                            field.SetValue(page, Activator.CreateInstance(field.FieldType));
                    Func<string, HtmlInputHidden> hidden = name => (HtmlInputHidden)page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                    typeof(Page).GetField("_request", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, HttpContext.Current.Request);
                    hidden("qiid").Value = instance.ID.ToString();
                    hidden("msgid").Value = task.ToString();
                    hidden("empid").Value = employee.ToString();
                    page.GetType().GetMethod("save", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                }
            }
            finally { HttpContext.Current = null; }

            Assert.Equal(4m, QuestionnaireItemReply.GetItemReply(instance.ID, item.ID).TotalScore);
            Assert.Single(QuestionEmpReply.GetEmpReplyRecord(employee, item.ID, instance.ID).Rows.Cast<DataRow>());
        }
    }
}
