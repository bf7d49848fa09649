using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The résumé print (HumanManage/EmpResume, whose frame EmpResumeData's lbnCreate reads CydaLixRpt for the chosen employees, with
    /// the quoted ID list the page builds): base details, work history beside the diplomas, family members.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ResumePrintTests
    {
        private static void Run(string sql, params object[] values)
        {
            IDbDataParameter[] prams = new IDbDataParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
                prams[i] = values[i] is Guid ? DbUtils.MakeGuidInParam("p" + i, (Guid)values[i])
                    : values[i] is DateTime ? DbUtils.MakeDateTimeInParam("p" + i, (DateTime)values[i])
                    : DbUtils.MakeNVarCharInParam("p" + i, values[i].ToString(), 255);
            DbUtils.RunCommand(sql, prams);
        }

        // Two chosen employees (a third is not chosen): the first with a nation, a main diploma, two jobs and a family member.
        [Fact]
        public void The_resume_reads_the_chosen_employees_details_history_and_family()
        {
            TestDatabase.Connect();
            string token = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), other = Guid.NewGuid(), diploma = Guid.NewGuid();
            Run("INSERT INTO HM_EM_Nation_Code (ID, NationName) VALUES (?, ?)", "N" + token, "汉族");
            Run("INSERT INTO HM_EM_Diploma_Code (ID, DiplomaType) VALUES (?, ?)", diploma, "本科");
            Run("INSERT INTO HM_EM_FamilyRelation_Code (ID, Name) VALUES (?, ?)", "F" + token, "父亲");
            Run("INSERT INTO HM_Employees (EM_ID, Name, Nationality) VALUES (?, ?, ?)", a, "甲" + token, "N" + token);
            Run("INSERT INTO HM_Employees (EM_ID, Name) VALUES (?, ?)", b, "乙" + token);
            Run("INSERT INTO HM_Employees (EM_ID, Name) VALUES (?, ?)", other, "丙" + token);
            Run("INSERT INTO HM_EM_Diploma_Degree (ID, EM_ID, EnrollmentTime, GraduateTime, GradauteSchool, Diploma) VALUES (?, ?, ?, ?, ?, ?)",
                Guid.NewGuid(), a, new DateTime(2000, 9, 1), new DateTime(2004, 7, 1), "某大学", diploma);
            Run("INSERT INTO HM_EM_Resumes (EM_ID, StartTime, EndTime, UbietyCorporation, DoWork) VALUES (?, ?, ?, ?, ?)",
                a, new DateTime(2004, 8, 1), new DateTime(2010, 3, 1), "一公司", "会计");
            Run("INSERT INTO HM_EM_Resumes (EM_ID, StartTime, EndTime, UbietyCorporation, DoWork) VALUES (?, ?, ?, ?, ?)",
                a, new DateTime(2010, 4, 1), new DateTime(2020, 1, 1), "二公司", "财务经理");
            Run("INSERT INTO HM_EM_Resumes (EM_ID, StartTime, EndTime, UbietyCorporation, DoWork) VALUES (?, ?, ?, ?, ?)",
                b, new DateTime(2015, 1, 1), new DateTime(2016, 1, 1), "三公司", "文员");
            Run("INSERT INTO HM_EM_Resumes (EM_ID, StartTime, EndTime, UbietyCorporation, DoWork) VALUES (?, ?, ?, ?, ?)",
                other, new DateTime(2015, 1, 1), new DateTime(2016, 1, 1), "四公司", "司机");
            Run("INSERT INTO HM_EM_Family_Society (EM_ID, Name, Self_Relation, Work_Corporation_Duty) VALUES (?, ?, ?, ?)",
                a, "甲父", "F" + token, "某厂 工人");
            string ids = "'" + a + "','" + b + "'";

            DataTable details = CydaLixRpt.GetEmpBaseInfo(ids);
            Assert.Equal(2, details.Rows.Count);
            DataRow first = details.Select("EM_ID = '" + a + "'")[0];
            Assert.Equal("甲" + token, first["Name"]);
            Assert.Equal("汉族", first["NationName"]);
            Assert.Equal("本科", first["DiplomaType"]);
            Assert.Equal("某大学", first["GradauteSchool"]);

            DataTable work = CydaLixRpt.GetWorkInfo(ids);
            DataRow[] history = work.Select("EM_ID = '" + a + "'");
            Assert.Equal(new object[] { "二公司", "一公司", "某大学" }, Array.ConvertAll(history, r => r[3]));
            Assert.Equal("本科", history[2][4]);
            Assert.Single(work.Select("EM_ID = '" + b + "'"));
            Assert.Empty(work.Select("EM_ID = '" + other + "'"));

            DataTable family = CydaLixRpt.GetFamilyRelationInfo(ids);
            Assert.Equal(1, family.Rows.Count);
            DataRow member = family.Rows[0];
            Assert.Equal("父亲", member["FamilyRelation"]);
            Assert.Equal("甲父", member["MemberName"]);
        }
    }
}
