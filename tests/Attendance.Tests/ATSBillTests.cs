using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    /// <summary>
    /// The attendance workflow bills as GetDataForClient.aspx drives them: save the bill
    /// (SaveATSFlowData), submit it (status 1, sub-bills), approve it (status 5), delete it.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ATSBillTests
    {
        const string RestShiftType = "964F5BF5-C791-4773-BF2F-7174CA618932";
        const string DayUnit = "731858e3-ae70-4f8b-9b87-5203dba8ee65";

        public ATSBillTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewEmployee(string name)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("EM_ID", id), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 50),
                DbUtils.MakeNVarCharInParam("Name", name, 50));
            return id;
        }

        private static DataTable OverTimeRows(Guid emp, Guid bill, DateTime start, DateTime end)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "FOverTimeID", "FEmpID", "FBillID", "FSheetNo", "FDateTime", "FStartTime", "FEndTime",
                "FRestTime", "FHours", "FReason", "FStatus", "FIsAgree", "FAuditUser", "FAuditTime", "FAgreeUser", "FRemark",
                "FOperator", "FOperatorIP", "FOperatorHost", "FOperateTime", "FSubmitDate", "FType" })
                dt.Columns.Add(c, typeof(string));
            dt.Rows.Add("0", emp.ToString(), bill.ToString(), "OT-1", start.Date.ToString("yyyy-MM-dd"), start.ToString("yyyy-MM-dd HH:mm"),
                end.ToString("yyyy-MM-dd HH:mm"), "0", ((decimal)(end - start).TotalHours).ToString(), "", "0", "False",
                Guid.Empty.ToString(), start.ToString("yyyy-MM-dd"), "", "", Guid.Empty.ToString(), "127.0.0.1", "host",
                start.ToString("yyyy-MM-dd"), start.ToString("yyyy-MM-dd"), "");
            return dt;
        }

        // An overtime bill is saved, read back, submitted and approved through its sub-bill, a
        // clashing bill of the same employee is refused on submit, and the bill is deleted.
        [Fact]
        public void Overtime_bill_is_saved_submitted_approved_and_deleted()
        {
            Guid emp = NewEmployee("加班员工"), user = Guid.NewGuid(), process = Guid.NewGuid(), bill = Guid.NewGuid();
            DateTime start = new DateTime(2026, 3, 2, 18, 0, 0), end = new DateTime(2026, 3, 2, 21, 0, 0);
            WfATSOverTimesBF bf = new WfATSOverTimesBF();

            Assert.Equal("OK@", bf.SaveOverTimeBill(OverTimeRows(emp, bill, start, end), "加班申请", bill.ToString(), user.ToString(), process, 0, "SaveATSFlowData"));
            Assert.Equal(0, ATSSubjectInfo.GetStatusByBillID(bill));
            Assert.Equal(1, new ATSSubjectInfo().GetSubjectList(user, "3", process).Rows.Count);

            ATSFlowObjBF flow = new ATSFlowObjBF();
            DataTable rows = flow.GetBatchBillList(bill.ToString(), "3");
            Assert.Equal(1, rows.Rows.Count);
            int infoID = Convert.ToInt32(rows.Rows[0]["FInfoID"]);
            Assert.Equal(3m, new WfATSOverTimesBF(infoID).Hours);

            flow.SetBatchBillStatus(bill, 1);
            Guid subBill = Guid.NewGuid();
            flow.UpDateSubBillID(infoID, subBill, 3);
            flow.SetBillStatus(subBill, 5, 3);
            Assert.Equal(1, ATSSubjectInfo.GetStatusByBillID(bill));
            Assert.Equal(5, new WfATSOverTimesBF(infoID).Status);
            Assert.Equal(subBill, new WfATSOverTimesBF(infoID).SubBillID);
            Assert.False(flow.CanDeleteBizData(infoID, "3"));

            Guid other = Guid.NewGuid();
            string clash = bf.SaveOverTimeBill(OverTimeRows(emp, other, start.AddHours(1), end.AddHours(1)), "加班申请", other.ToString(),
                user.ToString(), process, 0, "SubmitATSFlowData");
            Assert.Contains("工作流中已存在此时间段内的加班单", clash);
            Assert.Equal(0, flow.GetBatchBillList(other.ToString(), "3").Rows.Count);

            new ATSSubjectInfo().DeleteSubjectByBillID(bill, "3");
            Assert.Equal(-1, ATSSubjectInfo.GetStatusByBillID(bill));
            Assert.Equal(0, flow.GetBatchBillList(bill.ToString(), "3").Rows.Count);
        }

        // On a submit that lets the user choose the next handler (choosenextman), GetDataForClient lists each
        // sub-bill with its employee and overtime times, read from the sub-bill's overtime row.
        [Fact]
        public void Overtime_sub_bill_gives_the_handler_choice_its_employee_and_times()
        {
            Guid emp = NewEmployee("选人员工"), bill = Guid.NewGuid(), subBill = Guid.NewGuid();
            DateTime start = new DateTime(2026, 3, 9, 18, 0, 0), end = new DateTime(2026, 3, 9, 20, 0, 0);
            Assert.Equal("OK@", new WfATSOverTimesBF().SaveOverTimeBill(OverTimeRows(emp, bill, start, end), "加班申请", bill.ToString(),
                Guid.NewGuid().ToString(), Guid.NewGuid(), 0, "SaveATSFlowData"));
            ATSFlowObjBF flow = new ATSFlowObjBF();
            flow.UpDateSubBillID(Convert.ToInt32(flow.GetBatchBillList(bill.ToString(), "3").Rows[0]["FInfoID"]), subBill, 3);

            DataRow row = WfATSOverTimesBF.GetOverTiemInfo(subBill).Rows[0];
            Assert.Equal("选人员工", row["EmpName"]);
            Assert.Equal(start, (DateTime)row["StartTime"]);
            Assert.Equal(end, (DateTime)row["EndTime"]);
        }

        private static DataTable LeaveRows(Guid emp, Guid bill, int type, DateTime start, DateTime end)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "FHolidayID", "FEmpID", "FBillID", "FHolidayTypeID", "FUnit", "FStartTime", "FEndTime",
                "FLeaveLength", "FRefLength", "FStatus", "FSheetNo", "IsChangedDetail", "EmpCode", "EmpName" })
                dt.Columns.Add(c, typeof(string));
            dt.Rows.Add("0", emp.ToString(), bill.ToString(), type.ToString(), DayUnit, start.ToString("yyyy-MM-dd HH:mm"),
                end.ToString("yyyy-MM-dd HH:mm"), "0", "0", "0", "L-1", "1", "E", "请假员工");
            return dt;
        }

        // The holiday-type list (ATSHolidayType.aspx) hands each row's unit and its legal and
        // rest-day rules to the page under the names FDateUnit, FIsLegal and FIsRest.
        [Fact]
        public void Holiday_types_are_listed_with_the_names_the_type_list_reads()
        {
            int type = new Random().Next(100000, 900000);
            DbUtils.RunCommand("INSERT INTO HR_ATS_HolidayType (FID, FCode, FName, FUnit, FIsIncludeRest, FIsIncludeLegal, FStatus) VALUES (?, ?, ?, ?, ?, ?, 1)",
                DbUtils.MakeInt32InParam("FID", type), DbUtils.MakeNVarCharInParam("FCode", "T" + type, 50),
                DbUtils.MakeNVarCharInParam("FName", "年假", 50), DbUtils.MakeGuidInParam("FUnit", new Guid(DayUnit)),
                DbUtils.MakeBitInParam("FIsIncludeRest", true), DbUtils.MakeBitInParam("FIsIncludeLegal", false));

            DataRow row = new WfATSHolodayBF().GetHolidayTypeInfo().Select("FID = " + type)[0];
            Assert.Equal(new Guid(DayUnit), (Guid)row["FDateUnit"]);
            Assert.False((bool)row["FIsLegal"]);
            Assert.True((bool)row["FIsRest"]);
            DbUtils.RunCommand("DELETE FROM HR_ATS_HolidayType WHERE FID = ?", DbUtils.MakeInt32InParam("FID", type));
        }

        // The leave detail list (HolidayDetailRecord.aspx) writes times with datename and reads the
        // remaining quota of a union of both quota tables under the name Limit.
        [Fact]
        public void Leave_detail_list_reads_times_by_datename_and_the_quota_named_limit()
        {
            DataTable table;
            DbUtils.RunSelectCommand("Select Right('0' + datename(hh,hl.FStartTime), 2) + ':' + Right('0' + datename(mi,hl.FStartTime), 2) as StartTime, Limit as Limit"
                + " From (select FStartTime, isnull(FCount,0) as limit from hr_ats_periodholidaylimit union select FStartDate, 2 as limit from hr_ats_holidaylimit"
                + " union select cast('2026-05-11 08:05' as datetime), 7 as limit) hl Where hl.limit = 7", out table);
            Assert.Equal("08:05", table.Rows[0]["StartTime"]);
            Assert.Equal(7, Convert.ToInt32(table.Rows[0]["Limit"]));
        }

        // A leave bill is split by day over the employee's shifts: a rest day of the roster is
        // left out when the leave type does not count rest days, the length in days is the sum of
        // the details, and a leave lying wholly on a rest day is refused.
        [Fact]
        public void Leave_bill_is_split_over_working_days()
        {
            Guid emp = NewEmployee("请假员工"), user = Guid.NewGuid(), process = Guid.NewGuid(), bill = Guid.NewGuid();
            int type = new Random().Next(100000, 900000);
            DbUtils.RunCommand("INSERT INTO HR_ATS_HolidayType (FID, FCode, FName, FUnit, FIsIncludeRest, FIsIncludeLegal, FStatus) VALUES (?, ?, ?, ?, ?, ?, 1)",
                DbUtils.MakeInt32InParam("FID", type), DbUtils.MakeNVarCharInParam("FCode", "T" + type, 50),
                DbUtils.MakeNVarCharInParam("FName", "事假", 50), DbUtils.MakeGuidInParam("FUnit", new Guid(DayUnit)),
                DbUtils.MakeBitInParam("FIsIncludeRest", false), DbUtils.MakeBitInParam("FIsIncludeLegal", false));
            string restShift = TestDatabase.Unique("R");
            DbUtils.RunCommand("INSERT INTO HR_ATS_ShiftInfo (FShiftID, FName, FType, FLaborHour) VALUES (?, '公休', ?, 0)",
                DbUtils.MakeNVarCharInParam("FShiftID", restShift, 50), DbUtils.MakeNVarCharInParam("FType", RestShiftType, 36));
            DbUtils.RunCommand("INSERT INTO HR_ATS_EmpRoster (FEmpID, FDate, FShiftID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("FEmpID", emp), DbUtils.MakeDateTimeInParam("FDate", new DateTime(2026, 3, 10)),
                DbUtils.MakeNVarCharInParam("FShiftID", restShift, 50));

            WfATSHolodayBF bf = new WfATSHolodayBF();
            Assert.Equal("OK@", bf.SaveHolidayBill(LeaveRows(emp, bill, type, new DateTime(2026, 3, 9, 8, 0, 0), new DateTime(2026, 3, 11, 17, 0, 0)),
                "请假申请", bill.ToString(), user.ToString(), process, 0, "SaveATSFlowData"));

            DataTable rows = new ATSFlowObjBF().GetBatchBillList(bill.ToString(), "1");
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal(2m, Convert.ToDecimal(rows.Rows[0]["FLeaveLength"]));
            DataTable details = WfATSHolodayBF.GetHolidayDetailByID(new[] { rows.Rows[0]["FHolidayID"].ToString() }, bill);
            Assert.Equal(2, details.Rows.Count);
            Assert.Equal(new DateTime(2026, 3, 11), Convert.ToDateTime(details.Rows[1]["FLeaveDate"]));
            Assert.Equal(8m, Convert.ToDecimal(details.Rows[1]["FLength"]));

            Guid restBill = Guid.NewGuid();
            Assert.ThrowsAny<Exception>(() => bf.SaveHolidayBill(LeaveRows(emp, restBill, type, new DateTime(2026, 3, 10, 8, 0, 0), new DateTime(2026, 3, 10, 17, 0, 0)),
                "请假申请", restBill.ToString(), user.ToString(), process, 0, "SaveATSFlowData"));
            Assert.Equal(0, new ATSFlowObjBF().GetBatchBillList(restBill.ToString(), "1").Rows.Count);
        }

        // A business trip bill is split by day including the rest day the bill asks for; when the
        // bill's sub-bill is approved, the day that falls on a rest shift is marked for balance.
        [Fact]
        public void Trip_bill_is_split_and_rest_day_is_balanced()
        {
            Guid emp = NewEmployee("出差员工"), user = Guid.NewGuid(), process = Guid.NewGuid(), bill = Guid.NewGuid();
            // Shift codes 02-04 are the holiday shifts (ATSSubjectInfo.IsHolidayShift).
            string restShift = "02";
            DbUtils.RunCommand("INSERT INTO HR_ATS_ShiftInfo (FShiftID, FName, FType, FLaborHour) VALUES (?, '公休', ?, 0) ON CONFLICT DO NOTHING",
                DbUtils.MakeNVarCharInParam("FShiftID", restShift, 50), DbUtils.MakeNVarCharInParam("FType", RestShiftType, 36));
            DbUtils.RunCommand("INSERT INTO HR_ATS_EmpRoster (FEmpID, FDate, FShiftID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("FEmpID", emp), DbUtils.MakeDateTimeInParam("FDate", new DateTime(2026, 4, 4)),
                DbUtils.MakeNVarCharInParam("FShiftID", restShift, 50));

            DataTable dt = new DataTable();
            foreach (string c in new[] { "FTripID", "FEmpID", "FBillID", "FUnit", "FStartTime", "FEndTime", "FTripLength", "FRefLength",
                "FStatus", "FIsIncludeRest", "FIsIncludeLegal", "FStartAddress", "FEndAddress", "IsChangedDetail", "EmpCode", "EmpName" })
                dt.Columns.Add(c, typeof(string));
            dt.Rows.Add("0", emp.ToString(), bill.ToString(), DayUnit, "2026-04-03 08:00", "2026-04-05 17:00", "0", "0", "0",
                "True", "False", "深圳", "北京", "1", "E", "出差员工");
            WfATSTripsBF bf = new WfATSTripsBF();
            Assert.Equal("OK@", bf.SaveTripBill(dt, "出差申请", bill.ToString(), user.ToString(), process, 0, "SaveATSFlowData"));

            ATSFlowObjBF flow = new ATSFlowObjBF();
            DataTable rows = flow.GetBatchBillList(bill.ToString(), "2");
            Assert.Equal(3m, Convert.ToDecimal(rows.Rows[0]["FTripLength"]));
            int tripID = Convert.ToInt32(rows.Rows[0]["FInfoID"]);
            Guid subBill = Guid.NewGuid();
            flow.UpDateSubBillID(tripID, subBill, 2);
            flow.UpdateDetailBalance(subBill, 2);

            DataTable details = WfATSTripsBF.GetTripDetailByID(new[] { tripID.ToString() }, bill);
            Assert.Equal(3, details.Rows.Count);
            foreach (DataRow d in details.Rows)
                Assert.Equal(Convert.ToDateTime(d["FTripDate"]) == new DateTime(2026, 4, 4), DbUtils.GetBooleanValue(d["FIsBalance"]));
        }

        private static DataTable CardRows(Guid emp, Guid bill, DateTime day)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "FEmpID", "FReason", "FCheckUser", "FBillID", "FOperator" })
                dt.Columns.Add(c, typeof(Guid));
            foreach (string c in new[] { "FAttendDay", "FTempFrom1", "FTempTo1", "FTempFrom2", "FTempTo2", "FDutyFrom1", "FDutyTo1", "FDutyFrom2",
                "FDutyTo2", "FDutyFrom3", "FDutyTo3", "FDutyFrom4", "FDutyTo4", "FDutyFrom5", "FDutyTo5", "FCheckTime", "FOperateTime" })
                dt.Columns.Add(c, typeof(DateTime));
            dt.Columns.Add("FID", typeof(int));
            dt.Columns.Add("FStatus", typeof(int));
            dt.Columns.Add("FIsBalance", typeof(bool));
            dt.Columns.Add("FIsAgree", typeof(bool));
            foreach (string c in new[] { "FSheetNo", "FRemark", "FOperatorIP", "FOperatorHost" })
                dt.Columns.Add(c, typeof(string));
            DataRow r = dt.NewRow();
            r["FID"] = 0; r["FEmpID"] = emp; r["FReason"] = Guid.NewGuid(); r["FBillID"] = bill; r["FAttendDay"] = day;
            r["FDutyFrom1"] = day.AddHours(8); r["FDutyTo1"] = day.AddHours(12); r["FStatus"] = 0; r["FSheetNo"] = "C-1";
            r["FOperateTime"] = day; r["FIsBalance"] = false; r["FIsAgree"] = false;
            dt.Rows.Add(r);
            return dt;
        }

        // A card correction is saved and read back for the employee's day; a second correction of
        // the same day is refused on submit, and one whose off-duty time is before its on-duty time
        // is refused on save.
        [Fact]
        public void Card_correction_is_saved_and_a_second_one_for_the_day_is_refused()
        {
            Guid emp = NewEmployee("补卡员工"), user = Guid.NewGuid(), process = Guid.NewGuid(), bill = Guid.NewGuid();
            DateTime day = new DateTime(2026, 5, 6);
            WfATSEmpAttendBF bf = new WfATSEmpAttendBF();

            Assert.Equal("OK@", bf.SaveEditAttendBill(CardRows(emp, bill, day), "补签卡", bill.ToString(), user.ToString(), process, 0, "SaveATSFlowData"));
            DataTable read = bf.GetEditAttendBill(emp, bill, day);
            Assert.Equal(1, read.Rows.Count);
            Assert.Equal(day.AddHours(8), Convert.ToDateTime(read.Rows[0]["FDutyFrom1"]));

            Guid other = Guid.NewGuid();
            string refused = bf.SaveEditAttendBill(CardRows(emp, other, day), "补签卡", other.ToString(), user.ToString(), process, 1, "SubmitATSFlowData");
            Assert.Contains("存在重复记录", refused);
            Assert.Equal(0, bf.GetEditAttendBill(emp, other, day).Rows.Count);

            DataTable reversed = CardRows(emp, other, day.AddDays(1));
            reversed.Rows[0]["FDutyTo1"] = day.AddDays(1).AddHours(7);
            Assert.Contains("第1行第一段下班时间必须大于第一段上班时间", bf.SaveEditAttendBill(reversed, "补签卡", other.ToString(), user.ToString(), process, 0, "SaveATSFlowData"));
            Assert.Equal(0, bf.GetEditAttendBill(emp, other, day.AddDays(1)).Rows.Count);
        }

        // On submit a leave is checked against the employee's quota for the type: two days on a
        // quota of one are refused, and once the quota is raised the bill is saved.
        [Fact]
        public void Leave_beyond_the_quota_is_refused_on_submit()
        {
            Guid emp = NewEmployee("额度员工"), user = Guid.NewGuid(), process = Guid.NewGuid(), bill = Guid.NewGuid();
            int type = new Random().Next(100000, 900000);
            DbUtils.RunCommand("INSERT INTO HR_ATS_HolidayType (FID, FCode, FName, FUnit, FStatus) VALUES (?, ?, '年假', ?, 1)",
                DbUtils.MakeInt32InParam("FID", type), DbUtils.MakeNVarCharInParam("FCode", "T" + type, 50), DbUtils.MakeGuidInParam("FUnit", new Guid(DayUnit)));
            DbUtils.RunCommand("INSERT INTO HR_ATS_HolidayLimit (FEmpID, FHolidayTypeID, FStartDate, FEndDate, FCanCount, FCanTime, FStatus) VALUES (?, ?, ?, ?, 1, 5, 1)",
                DbUtils.MakeGuidInParam("FEmpID", emp), DbUtils.MakeInt32InParam("FHolidayTypeID", type),
                DbUtils.MakeDateTimeInParam("FStartDate", new DateTime(2027, 1, 1)), DbUtils.MakeDateTimeInParam("FEndDate", new DateTime(2027, 12, 31)));

            DataTable dt = new DataTable();
            dt.Columns.Add("FHolidayID", typeof(int)); dt.Columns.Add("FEmpID", typeof(Guid)); dt.Columns.Add("FBillID", typeof(Guid));
            dt.Columns.Add("FHolidayTypeID", typeof(int)); dt.Columns.Add("FUnit", typeof(string)); dt.Columns.Add("FStartTime", typeof(DateTime));
            dt.Columns.Add("FEndTime", typeof(DateTime)); dt.Columns.Add("FLeaveLength", typeof(decimal)); dt.Columns.Add("FRefLength", typeof(decimal));
            dt.Columns.Add("FStatus", typeof(int)); dt.Columns.Add("IsChangedDetail", typeof(string)); dt.Columns.Add("EmpCode", typeof(string));
            dt.Columns.Add("EmpName", typeof(string));
            dt.Rows.Add(0, emp, bill, type, DayUnit, new DateTime(2027, 3, 1, 8, 0, 0), new DateTime(2027, 3, 2, 17, 0, 0), 0m, 0m, 1, "1", "E", "额度员工");

            WfATSHolodayBF bf = new WfATSHolodayBF();
            Assert.Contains("所选假期请假额度已用完", bf.SaveHolidayBill(dt, "请假申请", bill.ToString(), user.ToString(), process, 1, "SubmitATSFlowData"));
            Assert.Equal(0, new ATSFlowObjBF().GetBatchBillList(bill.ToString(), "1").Rows.Count);

            DbUtils.RunCommand("UPDATE HR_ATS_HolidayLimit SET FCanCount = 5 WHERE FEmpID = ?", DbUtils.MakeGuidInParam("FEmpID", emp));
            Assert.Equal("OK@", bf.SaveHolidayBill(dt, "请假申请", bill.ToString(), user.ToString(), process, 1, "SubmitATSFlowData"));
            DataTable rows = new ATSFlowObjBF().GetBatchBillList(bill.ToString(), "1");
            Assert.Equal(2m, Convert.ToDecimal(rows.Rows[0]["FLeaveLength"]));
            Assert.Equal(1, ATSSubjectInfo.GetStatusByBillID(bill));
        }
    }
}
