using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Xunit;
using RecruitApplicant = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant;

namespace Recruit.Tests
{
    /// <summary>应聘人员信息's left list shows 姓名, 性别, 职位, 部门, 公司 and 来源 through the page's display helpers.</summary>
    [Collection(TestDatabase.Collection)]
    public class ApplicantListColumnsTests
    {
        private static readonly Guid Post = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201");
        private const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;

        public ApplicantListColumnsTests()
        {
            TestDatabase.Connect();
        }

        // ApplicantAdd's save (name, sex, birthday) and its application for 人事专员; then the list's data as the frameset opens
        // it and each row's cells as the grid's columns (ApplicantList.aspx) bind them. An applicant without a birthday lists too.
        [Fact]
        public void Two_applicants_one_without_a_birthday_are_listed_with_their_columns()
        {
            Guid withBirthday = Save("列甲", "1", "1990-05-06"), without = Save("列乙", "2", "");

            HrWebUIV92.RCManage.ApplicantList page = new HrWebUIV92.RCManage.ApplicantList();
            Type type = page.GetType();
            foreach (string hidden in new[] { "appstatus", "CompanyCode", "Condition" })
                type.GetField(hidden, Own).SetValue(page, new HtmlInputHidden { Value = hidden == "appstatus" ? "0" : "" });
            ICollection list = (ICollection)type.GetMethod("dgItemList_GetDatasource", Own).Invoke(page, null);

            Func<Guid, string[]> cells = id =>
            {
                RecruitApplicant app = list.Cast<RecruitApplicant>().Single(a => a.ID == id);
                return new[] { app.Name }.Concat(new[] { "GetSexName", "GetPositionName", "GetDeptName", "GetCompanyName", "GetComeFromName" }
                    .Select(helper => (string)type.GetMethod(helper, Own).Invoke(page, new object[] { app }))).ToArray();
            };
            Assert.Equal(new[] { "列甲", "男", "人事专员", "人事部", "总公司", "外部应聘（网络）" }, cells(withBirthday));
            Assert.Equal(new[] { "列乙", "女", "人事专员", "人事部", "总公司", "外部应聘（网络）" }, cells(without));
        }

        private static Guid Save(string name, string sex, string birthday)
        {
            object[] fields = Enumerable.Repeat((object)"", 60).ToArray();
            fields[0] = name; fields[5] = sex; fields[6] = birthday; fields[29] = 0; fields[47] = 0; fields[48] = 0; fields[55] = 0;
            Guid id = Applicant.AddApplicant(fields, 0);
            InterView iv = new InterView();
            iv.ID = Guid.NewGuid();
            iv.ApplicantID = id;
            iv.PositionID = Post;
            iv.ApplicantDate = DateTime.Now;
            iv.Status = 8;
            iv.Save();
            return id;
        }
    }
}
