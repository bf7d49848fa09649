using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;
using RecruitApplicant = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.Applicant;

namespace Recruit.Tests
{
    /// <summary>
    /// An applicant's 简历 (ApplicantInfo.aspx), his attachment list (ApplicantAccessoryEdit.aspx) and 应聘人员信息's
    /// left list (ApplicantList.aspx, RecruitSystem.Applicant).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ApplicantResumeTests
    {
        private static readonly Guid AccessorySet = new Guid("9B262E37-B055-4C74-8665-BA570919B5A9");
        private static readonly Guid ApplicantInputFields = new Guid("F753C4F2-DBF6-417E-AEAA-C259343E445C");

        public ApplicantResumeTests()
        {
            TestDatabase.Connect();
        }

        // ApplicantAdd's save (its 60 values in the page's order): the resume that ApplicantInfo reads shows them.
        [Fact]
        public void The_resume_shows_what_ApplicantAdd_saved()
        {
            object[] fields = Enumerable.Repeat((object)"", 60).ToArray();
            fields[0] = "王简历"; fields[3] = "深圳市南山区"; fields[5] = "1"; fields[6] = "1990-05-06";
            fields[29] = 0; fields[46] = "南山"; fields[47] = "172"; fields[48] = 0; fields[55] = 0; fields[57] = "2026-12-11";
            Guid id = Applicant.AddApplicant(fields, 0);

            DataTable resume = Applicant.GetApplicantResumeInfo(id);
            Assert.Equal(1, resume.Rows.Count);
            DataRow row = resume.Rows[0];
            Assert.Equal("王简历", row["ApplicantName"]);
            Assert.Equal("男", row["Sex"]);
            Assert.Equal(new DateTime(1990, 5, 6), (DateTime)row["Birthday"]);
            Assert.Equal("深圳市南山区", row["ContactAddress"]);
            Assert.Equal("南山", row["FNowAbode"]);
            Assert.Equal("172", row["FStature"]);
            Assert.Equal("2026-12-11", row["FApplyDate"]);
        }

        // The attachment list as ApplicantAccessoryEdit's control builds it: the key field the page names (ApplicantID),
        // the applicant's rows, the Name shown among the applicant input fields; 删除 drops a row by that key.
        [Fact]
        public void The_attachment_list_finds_the_applicants_rows_by_the_key_the_page_names_and_shows_their_names()
        {
            Guid applicant = Guid.NewGuid(), cv = Guid.NewGuid();
            TestDatabase.Run("INSERT INTO RC_AppAccessory (ID, ApplicantID, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", cv),
                DbUtils.MakeGuidInParam("ApplicantID", applicant), DbUtils.MakeNVarCharInParam("Name", "简历.doc", 255));
            TestDatabase.Run("INSERT INTO RC_AppAccessory (ID, ApplicantID, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("ApplicantID", Guid.NewGuid()), DbUtils.MakeNVarCharInParam("Name", "别人.doc", 255));

            TableFactory tables = new TableFactory();
            Guid key = tables.GetTableFieldBySysName(AccessorySet, "ApplicantID");
            DataTable rows = tables.GetTableData(AccessorySet, key, applicant);
            Assert.Equal(new[] { "简历.doc" }, rows.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).ToArray());
            DataRow name = tables.GetFieldsByCategory(AccessorySet, ApplicantInputFields).Rows.Cast<DataRow>().Single(f => f["SysName"].ToString() == "Name");
            Assert.Equal(ApplicantInputFields.ToString(), name["CategoryID"].ToString());

            tables.DropTableRow(AccessorySet, cv, "ApplicantID", applicant);
            Assert.Equal(0, tables.GetTableData(AccessorySet, key, applicant).Rows.Count);
        }

        // An applicant stored with his name, post and company only (the other columns left to the table) is listed.
        [Fact]
        public void An_applicant_stored_with_name_and_post_only_is_listed()
        {
            Guid id = Guid.NewGuid();
            TestDatabase.Run("INSERT INTO RC_Applicant (ID, name, PositionID, CompanyCode, Status, CreateDate) VALUES (?, ?, ?, ?, 0, now())",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("name", "赵列表", 100),
                DbUtils.MakeGuidInParam("PositionID", new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0204")), DbUtils.MakeNVarCharInParam("CompanyCode", "hrc2", 80));

            RecruitApplicant listed = RecruitApplicant.List(0, "hrc2").Cast<RecruitApplicant>().Single();
            Assert.Equal("赵列表", listed.Name);
            Assert.Equal(0, listed.Sex);
        }
    }
}
