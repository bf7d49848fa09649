using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class VocationTests
    {
        public VocationTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewVocationType(string name, int isLimited)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_VocationTypes (ID, VocationTypeID, Name, IsLimited) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("VocationTypeID", id),
                DbUtils.MakeNVarCharInParam("Name", name, 255), DbUtils.MakeInt32InParam("IsLimited", isLimited));
            return id;
        }

        // A leave quota is created for an employee and type, read back, changed and deleted
        // (VocationManagement pages); the remaining days count quotas that overlap the range.
        [Fact]
        public void Leave_quota_is_created_read_changed_and_deleted()
        {
            Guid emp = Guid.NewGuid();
            string typeName = TestDatabase.Unique("Annual");
            Guid type = NewVocationType(typeName, 1);

            VocationManagement.CreateVocationManagement(emp, type, "10", "8", "2026-01-01", "2026-12-31");
            VocationManagement read = VocationManagement.GetVocationManagement(emp, type, "2026-01-01", "2026-12-31");
            Assert.NotNull(read);
            Assert.Equal(10m, read.VocationTypeQuota);
            Assert.Equal(8m, read.VocationTypeRemainDays);
            Assert.Equal(8m, VocationManagement.GetRemainDays(emp.ToString(), typeName, "2026-06-01", "2026-06-30"));
            Assert.Equal(decimal.MaxValue, VocationManagement.GetRemainDays(emp.ToString(), typeName, "2027-06-01", "2027-06-30"));

            VocationManagement.updateVocationManagement(read.Id, "12", "5.5");
            Assert.Equal(5.5m, VocationManagement.GetVocationManagement(read.Id).VocationTypeRemainDays);

            VocationManagement.DeleteVocationManagement(read.Id);
            Assert.Null(VocationManagement.GetVocationManagement(read.Id));
        }

        // Only a type marked IsLimited = 1 has a quota control.
        [Fact]
        public void Only_limited_leave_types_are_quota_controlled()
        {
            string limited = TestDatabase.Unique("Sick'");
            string free = TestDatabase.Unique("Free");
            NewVocationType(limited, 1);
            NewVocationType(free, 0);

            Assert.True(VocationType.IsLimitedVocationType(limited));
            Assert.False(VocationType.IsLimitedVocationType(free));
        }

        // The leave-type settings page switches a type's quota control (SystemSettingVocationType):
        // the limited list and the quota check of the leave bills follow it.
        [Fact]
        public void Quota_control_of_a_leave_type_is_switched_by_the_settings_page()
        {
            string name = TestDatabase.Unique("Home");
            Guid type = NewVocationType(name, 0);

            Kingdee.ERP.HRMS.Base.Workflow.VocationTypeFactory.SetTypeQuota(1, type);
            Assert.True(VocationType.IsLimitedVocationType(name));
            Assert.Contains(Kingdee.ERP.HRMS.Base.Workflow.VocationTypeFactory.LimitedVocationTypes().Rows.Cast<DataRow>(),
                r => (Guid)r["VocationTypeID"] == type);

            Kingdee.ERP.HRMS.Base.Workflow.VocationTypeFactory.SetTypeQuota(0, type);
            Assert.False(VocationType.IsLimitedVocationType(name));
            Assert.DoesNotContain(Kingdee.ERP.HRMS.Base.Workflow.VocationTypeFactory.LimitedVocationTypes().Rows.Cast<DataRow>(),
                r => (Guid)r["VocationTypeID"] == type);
        }

        // The attendance client asks for employees by a quoted id list (GetDataForClient.aspx).
        [Fact]
        public void Employee_info_is_read_for_a_quoted_id_list()
        {
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), other = Guid.NewGuid();
            foreach (Guid id in new[] { a, b, other })
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)",
                    DbUtils.MakeGuidInParam("EM_ID", id), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 80),
                    DbUtils.MakeNVarCharInParam("Name", "N", 50));
            DbUtils.RunCommand("INSERT INTO HR_ATS_BaseInfo (FEmpID, FCardID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FEmpID", a), DbUtils.MakeNVarCharInParam("FCardID", "C-1", 50));

            DataTable info = ATSWfInfoBF.GetEmployeeInfoByID("'" + a + "','" + b + "'");
            Assert.Equal(2, info.Rows.Count);
            Assert.Contains(info.Rows.Cast<DataRow>(), r => (Guid)r["EM_ID"] == a && (string)r["FCardID"] == "C-1");
            Assert.DoesNotContain(info.Rows.Cast<DataRow>(), r => (Guid)r["EM_ID"] == other);
        }
    }
}
