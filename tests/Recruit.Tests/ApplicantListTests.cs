using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Xunit;
using RecruitApplicant = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant;

namespace Recruit.Tests
{
    /// <summary>应聘人员信息's left list (ApplicantList.aspx) lists the applicants that ApplicantAdd saves.</summary>
    [Collection(TestDatabase.Collection)]
    public class ApplicantListTests
    {
        public ApplicantListTests()
        {
            TestDatabase.Connect();
        }

        // ApplicantAdd's save (its 60 values in the page's order), then the list's data as the page opened from the
        // frameset builds it (status 0, no company).
        [Fact]
        public void An_applicant_saved_by_ApplicantAdd_is_in_the_list()
        {
            object[] fields = Enumerable.Repeat((object)"", 60).ToArray();
            fields[0] = "孙列表"; fields[5] = "2"; fields[6] = "1991-03-04"; fields[29] = 0; fields[47] = 0; fields[48] = 0; fields[55] = 0;
            Guid id = Applicant.AddApplicant(fields, 0);

            HrWebUIV92.RCManage.ApplicantList page = new HrWebUIV92.RCManage.ApplicantList();
            foreach (string hidden in new[] { "appstatus", "CompanyCode", "Condition" })
                typeof(HrWebUIV92.RCManage.ApplicantList).GetField(hidden, BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(page, new HtmlInputHidden { Value = hidden == "appstatus" ? "0" : "" });
            ICollection list = (ICollection)typeof(HrWebUIV92.RCManage.ApplicantList)
                .GetMethod("dgItemList_GetDatasource", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);

            RecruitApplicant listed = list.Cast<RecruitApplicant>().Single(a => a.ID == id);
            Assert.Equal("孙列表", listed.Name);
            Assert.Equal(2, listed.Sex);
            Assert.Equal("1991年03月04日", listed.Birthday);
        }

        // 查询 with no query condition lists as the opened list does (before: no data source, and the grid's DataBind threw).
        [Fact]
        public void Query_without_a_condition_lists_the_applicants()
        {
            object[] fields = Enumerable.Repeat((object)"", 60).ToArray();
            fields[0] = "孙查询"; fields[5] = "1"; fields[29] = 0; fields[47] = 0; fields[48] = 0; fields[55] = 0;
            Guid id = Applicant.AddApplicant(fields, 0);

            HrWebUIV92.RCManage.ApplicantList page = new HrWebUIV92.RCManage.ApplicantList();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/RCManage/ApplicantList.aspx", ""), new HttpResponse(TextWriter.Null));
            try
            {
                foreach (string hidden in new[] { "appstatus", "CompanyCode", "Condition" })
                    typeof(HrWebUIV92.RCManage.ApplicantList).GetField(hidden, BindingFlags.Instance | BindingFlags.NonPublic)
                        .SetValue(page, new HtmlInputHidden { Value = hidden == "appstatus" ? "0" : "" });
                typeof(HrWebUIV92.RCManage.ApplicantList).GetField("m_flag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, 1);
                ICollection list = (ICollection)typeof(HrWebUIV92.RCManage.ApplicantList)
                    .GetMethod("dgItemList_GetDatasource", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);

                Assert.NotNull(list);
                Assert.Equal("孙查询", list.Cast<RecruitApplicant>().Single(a => a.ID == id).Name);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
