using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>
    /// The applicant import (ApplicantImport), the written test's scores (InterviewPenScoreInput), the hire confirmation (HireNotice)
    /// and the list of those to join (HiredList), and entering service with a login (AppExportWithUser).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ImportAndEntryTests
    {
        private static readonly Guid Post = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201");

        public ImportAndEntryTests()
        {
            TestDatabase.Connect();
        }

        private static InterView NewInterview(Guid applicantID, int status)
        {
            InterView view = new InterView();
            view.ID = Guid.NewGuid();
            view.ApplicantID = applicantID;
            view.PositionID = Post;
            view.ApplicantDate = DateTime.Today;
            view.Status = status;
            view.Save();
            return view;
        }

        // ApplicantImport saves a workbook row's applicant with the sixty values in the order its creatapp hands them on (name
        // first, the number 39th, the other posts 56th, the post applied for last); the number is then taken, so the import
        // refuses the same row a second time.
        [Fact]
        public void An_imported_applicant_keeps_the_rows_values_and_its_number_is_then_taken()
        {
            string number = "YP" + Guid.NewGuid().ToString("N").Substring(0, 8);
            object[] row = Enumerable.Repeat((object)"", 60).ToArray();
            row[0] = "王晓丽";
            row[2] = "13800000001";
            row[5] = 1;
            row[29] = "34";
            row[39] = number;
            row[47] = "163";
            row[52] = "阅读";
            row[55] = 0;
            row[56] = "招聘助理";
            row[59] = "人事专员";
            Assert.False(Applicant.IsExistUniqueCode(number));

            Guid id = Applicant.AddApplicant(row, 0);

            DataRow saved = Kingdee.ERP.HRMS.DataAccess.RCSystemDB.ApplicantDB.GetApplicantBaseInfo(id).Rows[0];
            Assert.Equal(new object[] { "王晓丽", "13800000001", number, "阅读", "招聘助理", "人事专员" },
                new[] { saved["ApplicantName"], saved["Mobile"], saved["UniqueNumber"], saved["FHobby"], saved["FOtherApplyPos"], saved["OriginPosition"] });
            Assert.Equal(163m, Convert.ToDecimal(saved["FStature"]));
            Assert.True(Applicant.IsExistUniqueCode(number));
        }

        // InterviewPenScoreInput saves each chosen interview's written score.
        [Fact]
        public void The_written_scores_are_saved_per_interview()
        {
            InterView first = NewInterview(Applicant.AddApplicant(new object[] { "周杰" }, 0), 2);
            InterView second = NewInterview(Applicant.AddApplicant(new object[] { "吴敏" }, 0), 2);

            InterView.SavePenScore(new[] { first.ID.ToString(), second.ID.ToString() }, new[] { "86.5", "0" });

            Assert.Equal(new[] { 86.5m, 0m }, new[] { new InterView(first.ID).PenScore, new InterView(second.ID).PenScore });
        }

        // HireNotice's 录用确定 sets a passed applicant (9) to hired (10) with the start date; HiredList
        // (待入职人员列表) lists him in the whole group's range, and no longer once he joined (11).
        [Fact]
        public void A_hired_applicant_waits_in_the_list_of_those_to_join()
        {
            InterView view = NewInterview(Applicant.AddApplicant(new object[] { "Zhou Li", "", "13900000000", "Shenzhen", "zhou@example.com", "2" }, 0), 9);
            Func<bool> listed = () => InterView.GetToBeHireApplicant("", "", "KD01").Rows.Cast<DataRow>()
                .Any(r => r["ID"].ToString().Equals(view.ID.ToString(), StringComparison.OrdinalIgnoreCase));
            Assert.False(listed());

            view = new InterView(view.ID);
            view.Status = 10;
            view.ToPositionDate = new DateTime(2027, 4, 1);
            view.Save();
            Assert.True(listed());

            InterView.UpdateStatus(view.ID.ToString(), 11);
            Assert.False(listed());
        }

        // AppExportWithUser turns a hired applicant (10) into an employee on the post with a new login, welcomed by the user
        // System; the interview is then joined (11), which the hire list's 已入职人员 shows.
        [Fact]
        public void A_hired_applicant_enters_service_with_a_login_and_is_listed_as_joined()
        {
            string account = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            InterView view = NewInterview(Applicant.AddApplicant(new object[] { "钱进", "", "", "", "qj@example.com", "0" }, 0), 10);

            // The page's request, whose machine the welcome message records.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/RCManage/AppExportWithUser.aspx", ""), new HttpResponse(TextWriter.Null));
            try
            {
                new InterView(view.ID).ExportToEmployee(account, new byte[] { 1, 2, 3 });
            }
            finally
            {
                HttpContext.Current = null;
            }

            DataTable user;
            DbUtils.RunSelectCommand("SELECT U.ID, E.Name FROM HRMS_Users U INNER JOIN HM_Employees E ON E.EM_ID = U.FEmpID WHERE U.Account = '" + account + "'", out user);
            Assert.Equal("钱进", user.Rows[0]["Name"]);
            Assert.Equal(11, new InterView(view.ID).Status);
            DataTable welcome;
            DbUtils.RunSelectCommand("SELECT M.Subject FROM MS_Message M INNER JOIN HRMS_Users S ON S.ID = M.SenderID WHERE S.Account = 'System' AND M.RecieverID = '" + user.Rows[0]["ID"] + "'", out welcome);
            Assert.Single(welcome.Rows.Cast<DataRow>());
            DataTable joined;
            DbUtils.RunSelectCommand("SELECT Status FROM V_RECReport_Type0 WHERE InterviewID = '" + view.ID + "'", out joined);
            Assert.Equal(11, Convert.ToInt32(joined.Rows[0]["Status"]));
        }

        // ApplicantExport's 导出 (the applicant import's template) lists the posts whose 选择 is 是, not those set to 否.
        [Fact]
        public void The_applicant_template_lists_only_the_chosen_posts()
        {
            SylaTro.RCManage.ApplicantExport page = new SylaTro.RCManage.ApplicantExport();
            Kingdee.ERP.Web.UI.WebControls.KDXGrid grid = new Kingdee.ERP.Web.UI.WebControls.KDXGrid();
            for (int i = 0; i < 3; i++)
                grid.Headers[0].Columns.Add(new Kingdee.ERP.Web.UI.WebControls.HeaderColumn(""));
            grid.Headers[0].Columns.Add(new Kingdee.ERP.Web.UI.WebControls.HeaderColumn("选择", Kingdee.ERP.Web.UI.WebControls.ColumnType.dropdownlist, "是|,否", "", "", ""));
            grid.DataXml = "<DATA><ROWGROUP><ROW><CELL text='人事专员' value='' tag=''></CELL><CELL text='人事部' value='' tag=''></CELL><CELL text='总公司_人事部' value='' tag=''></CELL><CELL text='是' value='是' tag=''></CELL></ROW>"
                + "<ROW><CELL text='会计' value='' tag=''></CELL><CELL text='财务部' value='' tag=''></CELL><CELL text='总公司_财务部' value='' tag=''></CELL><CELL text='否' value='否' tag=''></CELL></ROW></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint ledger = new Kingdee.ERP.HRMS.KDHRWebControls.HRPrint();
            foreach (object[] field in new object[][] { new object[] { "xgPosition", grid }, new object[] { "myLedger", ledger }, new object[] { "ltscript", new System.Web.UI.WebControls.Literal() } })
                typeof(SylaTro.RCManage.ApplicantExport).GetField((string)field[0], System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(page, field[1]);

            typeof(SylaTro.RCManage.ApplicantExport).GetMethod("lbExport_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(page, new object[] { page, EventArgs.Empty });

            DataTable rows = (DataTable)ledger.DataSource;
            Assert.Equal(new[] { "人事专员" }, rows.Rows.Cast<DataRow>().Select(r => r[2].ToString()).ToArray());
        }
    }
}
