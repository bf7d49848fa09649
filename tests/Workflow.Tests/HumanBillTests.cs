using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Human;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The human affairs bills that the withdraw pages list (011 src/Human, Kingdee.ERP.HRMS.Base.Workflow).
    /// </summary>
    public class HumanBillTests
    {
        /// <summary>
        /// The rank change withdraw page's list (RankChangeHandler.GetRankChangeInfo): the chosen employees'
        /// rank changes not yet withdrawn, with the job levels' names; after RankChangeWithdrawDB.UndoRankChange
        /// the change is gone from the list.
        /// </summary>
        [Fact]
        public void RankChangeListShowsChosenEmployeesChangesUntilWithdrawn()
        {
            Connect();
            Guid emp = Guid.NewGuid(), other = Guid.NewGuid(), oldLevel = Guid.NewGuid(), newLevel = Guid.NewGuid();
            Run("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, 'RC01', 'Rank Clerk')", emp);
            Run("INSERT INTO Org_JobClass (ID, Name) VALUES (?, 'Level 1')", oldLevel);
            Run("INSERT INTO Org_JobClass (ID, Name) VALUES (?, 'Level 2')", newLevel);
            Guid change = RankChange(emp, oldLevel, newLevel, 1);
            RankChange(emp, oldLevel, newLevel, 2);
            RankChange(other, oldLevel, newLevel, 0);

            DataTable dt = RankChangeHandler.GetRankChangeInfo(new[] { "", emp.ToString() });

            Assert.Single(dt.Rows);
            Assert.Equal(change, DbUtils.GetGuidValue(dt.Rows[0]["ID"]));
            Assert.Equal("Level 1", dt.Rows[0]["FOldJobLevelName"].ToString());
            Assert.Equal("Level 2", dt.Rows[0]["FNewJobLevelName"].ToString());
            Assert.Equal("RC01", dt.Rows[0]["Code"].ToString());

            new RankChangeWithdrawDB().UndoRankChange(change);
            Assert.Empty(RankChangeHandler.GetRankChangeInfo(new[] { emp.ToString() }).Rows);
        }

        /// <summary>
        /// The re-engage page's retire date (Retire.GetEmployeeReitreDate): the employee's latest retirement in force,
        /// not one still in the flow.
        /// </summary>
        [Fact]
        public void RetireDateIsTheLatestRetirementInForce()
        {
            Connect();
            Guid emp = Guid.NewGuid();
            Retirement(emp, new DateTime(2020, 3, 1), 1);
            Retirement(emp, new DateTime(2024, 6, 30), 1);
            Retirement(emp, new DateTime(2025, 1, 1), 0);

            Assert.Equal(new DateTime(2024, 6, 30), Retire.GetEmployeeReitreDate(emp));
        }

        /// <summary>
        /// The redeploy withdraw page (RedeployWithdraw): the employee's last redeploy in force is listed, its post before is
        /// checked, and withdrawing it brings him back to that post and job level (RedeployWithdrawDB's IF EXISTS batch) and to
        /// that in-position row; the bill is withdrawn with its reason and no longer listed.
        /// </summary>
        [Fact]
        public void WithdrawingARedeployInForceRestoresThePostBefore()
        {
            Connect();
            Guid emp = Guid.NewGuid(), unit = Unit(), before = Post(unit), after = Post(unit), level = Guid.NewGuid(), bill = Guid.NewGuid();
            Run("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, 'RD01', 'Redeployed Clerk', 1)", emp);
            Run("INSERT INTO Org_JobClass (ID, Name) VALUES (?, 'Level A')", level);
            Run("INSERT INTO HM_Em_WorkInfo (EM_ID, GradeID) VALUES (?, NULL)", emp);
            Hold(emp, after);
            DbUtils.RunCommand(@"INSERT INTO Wf_biz_InPositionInfo (ID, EM_ID, PositionID, IsPrimary, IsCurStatus, DimissionDate, EnterCompanyDate,
                    EnterDeptDate, InPositionDate) VALUES (?, ?, ?, 1, 0, ?, ?, ?, ?), (?, ?, ?, 1, 1, NULL, ?, ?, ?)",
                G(Guid.NewGuid()), G(emp), G(before), D(2025, 3, 1), D(2020, 1, 1), D(2021, 1, 1), D(2022, 1, 1),
                G(Guid.NewGuid()), G(emp), G(after), D(2020, 1, 1), D(2025, 3, 1), D(2025, 3, 1));
            DbUtils.RunCommand(@"INSERT INTO Wf_biz_RedployInfo (ID, EM_ID, EmployeeName, B_OrgUnitID, B_PositionID, B_JobLevelID, A_PositionID,
                    RedployDate, IsValidStatus) VALUES (?, ?, 'Redeployed Clerk', ?, ?, ?, ?, ?, 1)",
                G(bill), G(emp), G(unit), G(before), G(level), G(after), D(2025, 3, 1));

            RedeployWithdraw withdraw = new RedeployWithdraw();
            DataTable last = withdraw.GetEmpLastRecord(emp);
            Assert.Single(last.Rows);
            Assert.Equal("RD01", last.Rows[0]["Code"].ToString());
            Assert.Equal("false", withdraw.getPositionInUnitInfo(before, unit).Rows[0]["IsDelete"].ToString());
            Assert.Empty(withdraw.getPositionInUnitInfo(before, Guid.NewGuid()).Rows);
            Assert.Equal(1, new Redeploy(bill).IsValidStatus);

            Withdraw(new RedeployWithdraw(bill, 1, "wrong post"));

            Assert.Equal(before, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
            Assert.Equal(level, Scalar("SELECT GradeID FROM HM_Em_WorkInfo WHERE EM_ID = ?", emp));
            Assert.Equal(before, Scalar("SELECT PositionID FROM Wf_biz_InPositionInfo WHERE EM_ID = ? AND IsCurStatus = 1", emp));
            Assert.Equal("wrong post", DbUtils.RunScalarCommand("SELECT UndoReason FROM Wf_biz_RedployInfo WHERE ID = ?", G(bill)).ToString());
            Assert.Empty(withdraw.GetEmpLastRecord(emp).Rows);
        }

        /// <summary>
        /// The dimission withdraw page (DimissionWithdraw): a business in force after the dimission date is reported (it must be
        /// withdrawn first); withdrawing the dimission in force puts the employee back in service, in his post, out of the
        /// out-of-position management that the bill started, with his in-position row current again.
        /// </summary>
        [Fact]
        public void WithdrawingADimissionInForceBringsTheEmployeeBack()
        {
            Connect();
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit), bill = Guid.NewGuid();
            Run("INSERT INTO HM_Employees (EM_ID, Code, Name, Status, DimissionTime) VALUES (?, 'DM01', 'Left Clerk', 2, '2025-06-30')", emp);
            DbUtils.RunCommand(@"INSERT INTO Wf_biz_InPositionInfo (ID, EM_ID, PositionID, IsPrimary, IsCurStatus, DimissionDate)
                    VALUES (?, ?, ?, 1, 1, ?)", G(Guid.NewGuid()), G(emp), G(post), D(2025, 6, 30));
            DbUtils.RunCommand("INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, UnitID, ProcessID, IsCurStatus) VALUES (?, ?, ?, ?, 1)",
                G(Guid.NewGuid()), G(emp), G(unit), G(bill));
            DbUtils.RunCommand(@"INSERT INTO Wf_biz_DimissionInfo (ID, EM_ID, EmployeeName, PositionID, DepartmentID, DimissionDate, IsValidStatus)
                    VALUES (?, ?, 'Left Clerk', ?, ?, ?, 1)", G(bill), G(emp), G(post), G(unit), D(2025, 6, 30));
            RankChange(emp, Guid.NewGuid(), Guid.NewGuid(), 1);

            DimissionWithdraw withdraw = new DimissionWithdraw();
            DataTable after = withdraw.GetEmpOperationAfterTime(emp, new Dimission(bill).DimissionDate);
            Assert.Single(after.Rows);
            Assert.Equal("8", after.Rows[0]["Type"].ToString());
            Assert.Equal("Left Clerk", after.Rows[0]["EmployeeName"].ToString());

            Withdraw(new DimissionWithdraw(bill, 1, "came back"));

            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(post, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
            Assert.Equal(0L, Convert.ToInt64(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_EM_OutOfPositionManageUnit WHERE EM_ID = ?", G(emp))));
            Assert.Equal(DBNull.Value, DbUtils.RunScalarCommand("SELECT DimissionDate FROM Wf_biz_InPositionInfo WHERE EM_ID = ?", G(emp)));
            Assert.Equal(2, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT IsValidStatus FROM Wf_biz_DimissionInfo WHERE ID = ?", G(bill)), 0));
        }

        /// <summary>
        /// A fire still waiting for its date is another business for the dimission withdraw but not for the fire withdraw,
        /// which withdraws it without touching the employee; an employee sent to the HR pool from the post counts as lost
        /// from it (the withdraw is then not bound to the date).
        /// </summary>
        [Fact]
        public void AWaitingFireIsWithdrawnAsItsOwnBusiness()
        {
            Connect();
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit), bill = Guid.NewGuid();
            Run("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, 'FR01', 'Fired Clerk', 1)", emp);
            Hold(emp, post);
            DbUtils.RunCommand(@"INSERT INTO Wf_biz_FireInfo (ID, EM_ID, EmployeeName, PositionID, UnitID, FireDate, IsValidStatus)
                    VALUES (?, ?, 'Fired Clerk', ?, ?, ?, 0)", G(bill), G(emp), G(post), G(unit), D(2030, 1, 31));

            DataTable others = new DimissionWithdraw().GetOtherStatusOfWorkflowByEmpId(emp);
            Assert.Single(others.Rows);
            Assert.Equal("2", others.Rows[0]["Type"].ToString());
            Assert.Equal("Fired Clerk", others.Rows[0]["EmployeeName"].ToString());
            Assert.Empty(new FireWithdraw().GetOtherStatusOfWorkflowByEmpId(emp).Rows);
            Assert.False(Fire.IsLost(emp, post, new Fire(bill).FireDate));
            DbUtils.RunCommand("INSERT INTO HM_EmployeePool (EM_ID, PositionID) VALUES (?, ?)", G(emp), G(post));
            Assert.True(Fire.IsLost(emp, post, new Fire(bill).FireDate));

            Withdraw(new FireWithdraw(bill, 0, "kept on"));

            Assert.Empty(new FireWithdraw().GetEmpLastRecord(emp).Rows);
            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(post, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
            // The withdraw is in the operation log: the fire's type, the reason, the signed-in user.
            Assert.Equal("kept on", DbUtils.RunScalarCommand(@"SELECT L.FRemark FROM HR_EmployeeLog L JOIN HRMS_Users U ON U.ID = L.FOperator
                    WHERE L.FSourceID = ? AND L.FOperateType = '988FEABD-8073-4271-A60A-793573561DBA' AND U.Account = 'administrator'", G(bill)));
        }

        /// <summary>
        /// The transfer-in page names the transfer-out bill's type (TransferInHandler.GetTransferTypeName) in the page's language.
        /// </summary>
        [Fact]
        public void TransferTypeIsNamedInThePagesLanguage()
        {
            Connect();
            Guid type = Guid.NewGuid();
            Run("INSERT INTO HR_Base_Item (FItemID, FName, FName_EN) VALUES (?, '项目借调', 'Project secondment')", type);

            Assert.Equal("项目借调", TransferInHandler.GetTransferTypeName(type, "zh-chs"));
            Assert.Equal("Project secondment", TransferInHandler.GetTransferTypeName(type, "en"));
            Assert.Equal("", TransferInHandler.GetTransferTypeName(Guid.NewGuid(), "zh-chs"));
        }

        /// <summary>
        /// A redeploy as HumanRedeploy submits it (the page checks the licence: its calls are run here) through the process the HR
        /// clerk owns for the redeploy service: the bill waits in the flow (IsValidStatus 0) with the posts' units; the manager's
        /// approval (engine → HR adapter → Service.BizInfoHandler, handler 4) puts it in force: the employee holds the new post and
        /// job level from the bill's date, with a new current in-position row; withdrawing it brings back the post before.
        /// </summary>
        [Fact]
        public void ARedeploySubmittedAndApprovedIsInForceUntilWithdrawn()
        {
            Guid emp = Guid.NewGuid(), unit = Unit(), before = Post(unit), after = Post(unit), level = Guid.NewGuid();
            WfClientManager client = Affair("B313C077-9F2E-4229-A385-88F26E8A8383", emp, before);
            Run("INSERT INTO Org_JobClass (ID, Name) VALUES (?, 'Level B')", level);
            Service service = ServiceFactory.Instance.GetService(new Guid("B313C077-9F2E-4229-A385-88F26E8A8383"));
            IProcessData data = Data(service, "异动对象", "Moved Clerk", emp);
            Set(data, "异动对象异动前的职位", "Bill Post", before);
            Set(data, "异动对象异动后的职位", "New Post", after);
            Set(data, "异动对象异动后的职级", "Level B", level);
            Set(data, "拟生效日期", "2026-03-01", Guid.Empty);
            data.SetTempValue("申请日期", "2026-02-20");

            string procInst = new ServiceOperation(data, service).Submit();

            RedeployWithdraw withdraw = new RedeployWithdraw();
            DataRow bill = withdraw.GetEmpLastRecord(emp).Rows[0];
            Assert.Equal(new object[] { 0, unit, unit, "New Post", new DateTime(2026, 2, 20) }, new object[] { bill["IsValidStatus"],
                bill["B_OrgUnitID"], bill["A_OrgUnitID"], bill["A_PositionName"], bill["ApplicationDate"] });
            Approve(client, procInst);

            Guid id = (Guid)bill["ID"];
            Assert.Equal(1, new Redeploy(id).IsValidStatus);
            Assert.Equal(after, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
            Assert.Equal(level, Scalar("SELECT GradeID FROM HM_Em_WorkInfo WHERE EM_ID = ?", emp));
            Assert.Equal(after, Scalar("SELECT PositionID FROM Wf_biz_InPositionInfo WHERE EM_ID = ? AND IsCurStatus = 1", emp));

            Withdraw(new RedeployWithdraw(id, 1, "wrong post"));
            Assert.Equal(before, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
            Assert.Equal(before, Scalar("SELECT PositionID FROM Wf_biz_InPositionInfo WHERE EM_ID = ? AND IsCurStatus = 1", emp));
            Assert.Empty(withdraw.GetEmpLastRecord(emp).Rows);
        }

        /// <summary>
        /// A dimission as HumanResignation submits it (handler 1), approved: the employee is out of service and out of his post from
        /// the dimission date, the bill in force; withdrawing it puts him back in service in that post.
        /// </summary>
        [Fact]
        public void ADimissionSubmittedAndApprovedIsInForceUntilWithdrawn()
        {
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit);
            WfClientManager client = Affair("859816B9-5CB7-4B6D-9D06-63E61AF0F06D", emp, post);
            Service service = ServiceFactory.Instance.GetService(new Guid("859816B9-5CB7-4B6D-9D06-63E61AF0F06D"));
            IProcessData data = Data(service, "姓名", "Moved Clerk", emp);
            Set(data, "职位", "Bill Post", post);
            Set(data, "部门", "Bill Unit", unit);
            Set(data, "拟离职日期", "2026-04-30", Guid.Empty);

            string procInst = new ServiceOperation(data, service).Submit();
            DimissionWithdraw withdraw = new DimissionWithdraw();
            Guid id = (Guid)withdraw.GetEmpLastRecord(emp).Rows[0]["ID"];
            Assert.Equal(0, new Dimission(id).IsValidStatus);
            Approve(client, procInst);

            Assert.Equal(1, new Dimission(id).IsValidStatus);
            Assert.Equal(2, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(Guid.Empty, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ?", emp));

            Withdraw(new DimissionWithdraw(id, 1, "came back"));
            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(post, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
            Assert.Equal(DBNull.Value, DbUtils.RunScalarCommand("SELECT DimissionDate FROM Wf_biz_InPositionInfo WHERE EM_ID = ?", G(emp)));
        }

        /// <summary>
        /// A fire as HumanFire submits it (handler 2): the bill waits in the flow (IsValidStatus 0) with the fire type, reason and
        /// post; the manager's approval puts it in force: the employee is out of service and out of his post from the fire date.
        /// </summary>
        [Fact]
        public void AFireSubmittedAndApprovedTakesTheEmployeeOutOfService()
        {
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit);
            WfClientManager client = Affair("E0C8A753-D8E6-4224-AF80-9751D09A2120", emp, post);
            Service service = ServiceFactory.Instance.GetService(new Guid("E0C8A753-D8E6-4224-AF80-9751D09A2120"));
            IProcessData data = Data(service, "辞退对象", "Moved Clerk", emp);
            Set(data, "职位", "Bill Post", post);
            Set(data, "部门", "Bill Unit", unit);
            Set(data, "辞退日期", "2026-07-31", Guid.Empty);
            Set(data, "辞退类别", "违纪", Guid.Empty);
            Set(data, "辞退原因", "屡次旷工", Guid.Empty);

            string procInst = new ServiceOperation(data, service).Submit();
            Guid id = (Guid)new FireWithdraw().GetEmpLastRecord(emp).Rows[0]["ID"];
            Assert.Equal(0, new Fire(id).IsValidStatus);
            DataTable bill;
            DbUtils.RunSelectCommand("SELECT FireType, Reason, PositionID FROM Wf_biz_FireInfo WHERE ID = ?", out bill, G(id));
            Assert.Equal(new object[] { "违纪", "屡次旷工", post }, bill.Rows[0].ItemArray);
            Approve(client, procInst);

            Assert.Equal(1, new Fire(id).IsValidStatus);
            Assert.Equal(2, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(new DateTime(2026, 7, 31), DbUtils.RunScalarCommand("SELECT DimissionTime FROM HM_Employees WHERE EM_ID = ?", G(emp)));
            Assert.Equal(0L, Convert.ToInt64(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM ORG_Position_Employee WHERE EmID = ?", G(emp))));
        }

        /// <summary>
        /// A rank change as HumanRankChange submits it (handler 8): the bill waits in the flow (FIsValidStatus 0) with the old and
        /// new job level, type, dates and reason; the manager's approval puts it in force: the employee's job level is the new one,
        /// and the withdraw page lists the bill as in force.
        /// </summary>
        [Fact]
        public void ARankChangeSubmittedAndApprovedGivesTheEmployeeTheNewJobLevel()
        {
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit), job = Guid.NewGuid(), oldLevel = Guid.NewGuid(), newLevel = Guid.NewGuid(),
                type = Guid.NewGuid();
            WfClientManager client = Affair("FA952CF9-604D-4B24-9702-3D9E1D8174EF", emp, post);
            Run("INSERT INTO ORG_Job (ID, Name) VALUES (?, 'Rank Job')", job);
            DbUtils.RunCommand("INSERT INTO Org_JobClass (ID, Name, JobID) VALUES (?, 'Rank 1', ?), (?, 'Rank 2', ?)", G(oldLevel), G(job), G(newLevel), G(job));
            DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET GradeID = ? WHERE EM_ID = ?", G(oldLevel), G(emp));
            Service service = ServiceFactory.Instance.GetService(new Guid("FA952CF9-604D-4B24-9702-3D9E1D8174EF"));
            IProcessData data = Data(service, "职员", "Moved Clerk", emp);
            Set(data, "组织单元", "Bill Unit", unit);
            Set(data, "职位", "Bill Post", post);
            Set(data, "职务", "Rank Job", job);
            Set(data, "变动前职级", "Rank 1", oldLevel);
            Set(data, "变动后职级", "Rank 2", newLevel);
            Set(data, "变动类型", "晋升", type);
            Set(data, "组织单元全称", "总公司_Bill Unit", Guid.Empty);
            Set(data, "申请日期", "2026/7/20", Guid.Empty);
            Set(data, "生效日期", "2026/8/1", Guid.Empty);
            Set(data, "原因", "考核优秀", Guid.Empty);
            Set(data, "同步工资生效日期", "2026/8/1", Guid.Empty);

            string procInst = new ServiceOperation(data, service).Submit();
            DataTable bills;
            DbUtils.RunSelectCommand("SELECT * FROM HR_Wf_biz_RankChangeInfo WHERE EM_ID = ?", out bills, G(emp));
            DataRow bill = bills.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { 0, unit, post, job, oldLevel, newLevel, type, "晋升", new DateTime(2026, 8, 1), "考核优秀" },
                new[] { "FIsValidStatus", "FUnitID", "FPositionID", "FJobID", "FOldJobLevelID", "FNewJobLevelID", "FRankChangeTypeID",
                    "FRankChangeTypeName", "FValidDate", "FReason" }.Select(c => bill[c]).ToArray());
            Approve(client, procInst);

            Assert.Equal(newLevel, Scalar("SELECT GradeID FROM HM_Em_WorkInfo WHERE EM_ID = ?", emp));
            DataRow listed = RankChangeHandler.GetRankChangeInfo(new[] { emp.ToString() }).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { bill["ID"], 1, "Rank 2" }, new[] { listed["ID"], listed["FISVALIDSTATUS_NUM"], listed["FNewJobLevelName"] });
        }

        /// <summary>
        /// 人事事务 (HumanAffair lists the human services whose IsUseWorkflow is 0, its head those of 0 and 2) offers every affair whose
        /// page the head's switch opens, each with the handler of its bill.
        /// </summary>
        [Fact]
        public void EveryPersonnelAffairIsOfferedWithItsHandler()
        {
            Connect();
            var offered = ServiceFactory.Instance.GetHumanServices().Cast<Service>().Where(s => s.IsUseWorkflow == 0)
                .ToDictionary(s => s.ID.ToString().ToUpper().Substring(0, 8), s => s.BizInfoHandler.Name);
            Assert.Equal(new[] { "VocationHandler", "VocationConfirmHandler", "RetireHandler", "InDutyHandler", "UnToInHandler",
                    "TransferOutHandler", "TransferInHandler", "ReEngageHandler", "RedeployHandler", "FireHandler", "DimissionHandler", "RankChangeHandler" },
                new[] { "F0BE0253", "E868EBFA", "01BE7EE3", "0FD0D226", "F2441AB5", "9921E892", "3DA11C5D", "ED63DF0B", "B313C077", "E0C8A753",
                    "859816B9", "FA952CF9" }.Select(id => offered[id]).ToArray());
        }

        /// <summary>
        /// 请假 as HumanLeave submits it for two employees (handler 11): approved, each leave is confirmed and listed by 销假
        /// (HumanEndLeave's list); 销假 as HumanEndLeave submits it (handler 13, the leave's ID as a temp value): approved, the leave
        /// ends earlier.
        /// </summary>
        [Fact]
        public void LeavesOfTwoEmployeesApprovedAreListedAndOneIsEnded()
        {
            Guid emp = Guid.NewGuid(), other = Guid.NewGuid(), unit = Unit(), post = Post(unit);
            string unitCode = DbUtils.RunScalarCommand("SELECT Code FROM ORG_Unit WHERE ID = ?", G(unit)).ToString(), type = "年假" + unitCode;
            WfClientManager client = Affair("F0BE0253-9325-49BD-810F-7D81A5FAFD55", emp, post);
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, 'LV02', 'Other Clerk', 1)", G(other));
            DbUtils.RunCommand("INSERT INTO HRMS_VocationTypes (ID, VocationTypeID, Name) VALUES (?, ?, ?)", G(Guid.NewGuid()), G(Guid.NewGuid()),
                DbUtils.MakeNVarCharInParam("Name", type, 255));
            foreach (Guid e in new[] { emp, other })
                Approve(client, new ServiceOperation(Leave("F0BE0253-9325-49BD-810F-7D81A5FAFD55", e, unit, post, type, "2026-03-03 18:0:00", "2"),
                    ServiceFactory.Instance.GetService(new Guid("F0BE0253-9325-49BD-810F-7D81A5FAFD55"))).Submit());

            DataTable leaves = VocationHandler.GetAnnualVacationList(new[] { unitCode }, "2026-03-01", "2026-03-31");
            Assert.Equal(new[] { type, type }, leaves.Rows.Cast<DataRow>().Select(r => r["VacationType"].ToString()).ToArray());
            DataRow leave = leaves.Rows.Cast<DataRow>().Single(r => (Guid)r["EM_ID"] == emp);

            client = Affair("E868EBFA-3527-46DD-90E3-1B19B05F4BEA", Guid.NewGuid(), Post(unit));
            IProcessData data = Leave("E868EBFA-3527-46DD-90E3-1B19B05F4BEA", emp, unit, post, type, "2026-03-02 18:0:00", "1");
            data.SetTempValue(VocationConfirmHandler.VacationInfoIDName, leave["ID"].ToString());
            Approve(client, new ServiceOperation(data, ServiceFactory.Instance.GetService(new Guid("E868EBFA-3527-46DD-90E3-1B19B05F4BEA"))).Submit());

            leave = VocationHandler.GetAnnualVacationList(new[] { unitCode }, "2026-03-01", "2026-03-31").Rows.Cast<DataRow>().Single(r => (Guid)r["EM_ID"] == emp);
            Assert.Equal(new object[] { new DateTime(2026, 3, 2, 18, 0, 0), 1m }, new[] { leave["EndTime"], leave["VacationInterval"] });
        }

        /// <summary>
        /// 离退休 as HumanRetire submits it (handler 5): approved, the employee is retired (Status 3) in his post, and 返聘 reads his retire
        /// date; 返聘 as HumanReEngage submits it (handler 10): approved, he is in service again as re-engaged (EngagerType 2) in the new post.
        /// </summary>
        [Fact]
        public void ARetiredEmployeeIsReEngaged()
        {
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit), later = Post(unit);
            WfClientManager client = Affair("01BE7EE3-81FA-4542-BB1C-82C2477F428C", emp, post);
            IProcessData data = Data(ServiceFactory.Instance.GetService(new Guid("01BE7EE3-81FA-4542-BB1C-82C2477F428C")), "离退休人员", "Moved Clerk", emp);
            Set(data, "部门", "Bill Unit", unit);
            Set(data, "离退日期", "2026-09-30", Guid.Empty);
            Approve(client, new ServiceOperation(data, ServiceFactory.Instance.GetService(new Guid("01BE7EE3-81FA-4542-BB1C-82C2477F428C"))).Submit());

            Assert.Equal(3, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(post, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
            Assert.Equal(new DateTime(2026, 9, 30), Retire.GetEmployeeReitreDate(emp));

            client = Affair("ED63DF0B-AF91-4AE2-8A4C-0C3852DEF212", Guid.NewGuid(), Post(unit));
            data = Data(ServiceFactory.Instance.GetService(new Guid("ED63DF0B-AF91-4AE2-8A4C-0C3852DEF212")), "返聘对象", "Moved Clerk", emp);
            Set(data, "返聘后的职位", "Bill Post", later);
            Set(data, "返聘开始日期", "2026-10-01", Guid.Empty);
            Approve(client, new ServiceOperation(data, ServiceFactory.Instance.GetService(new Guid("ED63DF0B-AF91-4AE2-8A4C-0C3852DEF212"))).Submit());

            Assert.Equal("1 2", DbUtils.RunScalarCommand("SELECT CONCAT(Status, ' ', EngagerType) FROM HM_Employees WHERE EM_ID = ?", G(emp)).ToString());
            Assert.Equal(later, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
        }

        /// <summary>
        /// 借调调出 as HumanTransferOut submits it (handler 7): approved, the employee is seconded (Employee.IsTransfering, which the
        /// retire, dimission and fire pages refuse) to the post after, the bill in force with the units before and after, not yet back;
        /// 借调调回 as HumanTransferIn submits it for that bill (handler 6): approved, he holds the post he is brought back to, no longer
        /// seconded, and the transfer-out bill is back.
        /// </summary>
        [Fact]
        public void ATransferOutApprovedIsBroughtBack()
        {
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit), awayUnit = Unit(), away = Post(awayUnit), type = Guid.NewGuid();
            WfClientManager client = Affair("9921E892-A3D2-4876-A899-4BEF52F469E3", emp, post);
            IProcessData data = Data(ServiceFactory.Instance.GetService(new Guid("9921E892-A3D2-4876-A899-4BEF52F469E3")), "借调对象", "Moved Clerk", emp);
            Set(data, "借调类型", "项目借调", type);
            Set(data, "借调前的职位", "Bill Post", post);
            Set(data, "借调后的职位", "Bill Post", away);
            Set(data, "拟生效日期", "2026-05-01", Guid.Empty);
            Approve(client, new ServiceOperation(data, ServiceFactory.Instance.GetService(new Guid("9921E892-A3D2-4876-A899-4BEF52F469E3"))).Submit());

            Assert.True(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.IsTransfering(emp));
            DataTable bills;
            DbUtils.RunSelectCommand("SELECT ID, TransferOutType, A_UnitID, B_UnitID, IsValidStatus, IsTransferIn FROM Wf_biz_TransferOutInfo WHERE EM_ID = ?", out bills, G(emp));
            DataRow bill = bills.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { type, unit, awayUnit, 1, 0 }, bill.ItemArray.Skip(1).ToArray());

            client = Affair("3DA11C5D-F378-45DA-B27A-7FD587DFA266", Guid.NewGuid(), Post(unit));
            data = Data(ServiceFactory.Instance.GetService(new Guid("3DA11C5D-F378-45DA-B27A-7FD587DFA266")), "借调调出ID", bill["ID"].ToString(), (Guid)bill["ID"]);
            Set(data, "借调对象", "Moved Clerk", emp);
            Set(data, "借调后调回的职位", "Bill Post", post);
            Approve(client, new ServiceOperation(data, ServiceFactory.Instance.GetService(new Guid("3DA11C5D-F378-45DA-B27A-7FD587DFA266"))).Submit());

            Assert.False(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.IsTransfering(emp));
            Assert.Equal(post, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ?", emp));
            Assert.Equal(1, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT IsTransferIn FROM Wf_biz_TransferOutInfo WHERE ID = ?", G((Guid)bill["ID"])), 0));
        }

        /// <summary>
        /// 不在职转在职 as HumanUnToIn submits it for an employee out of service (Status 4, no post; handler 9): approved, he is in
        /// service in the post after.
        /// </summary>
        [Fact]
        public void AnEmployeeOutOfServiceIsBackInAPost()
        {
            Guid emp = Guid.NewGuid(), unit = Unit(), post = Post(unit), after = Post(unit);
            WfClientManager client = Affair("F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD", emp, post);
            Run("UPDATE HM_Employees SET Status = 4 WHERE EM_ID = ?", emp);
            Run("DELETE FROM ORG_Position_Employee WHERE EmID = ?", emp);
            IProcessData data = Data(ServiceFactory.Instance.GetService(new Guid("F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD")), "不在职转在职对象", "Moved Clerk", emp);
            Set(data, "不在职转在职后的职位", "Bill Post", after);
            Set(data, "拟生效日期", "2026-06-01", Guid.Empty);
            Approve(client, new ServiceOperation(data, ServiceFactory.Instance.GetService(new Guid("F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD"))).Submit());

            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(after, Scalar("SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1", emp));
        }

        /// <summary>
        /// 转正 as HumanIndue submits it for an employee on probation (handler 12): the record waits in the flow; approved, he is a
        /// regular employee (Type_ 1) from the date given, in the new job level, and the indue withdraw page lists the record.
        /// </summary>
        [Fact]
        public void AProbationerConfirmedIsRegular()
        {
            Guid emp = Guid.NewGuid(), level = Guid.NewGuid();
            WfClientManager client = Affair("0FD0D226-6C6C-47DF-83E0-CC138203C18B", emp, Post(Unit()));
            Run("UPDATE HM_Em_WorkInfo SET Type_ = 2 WHERE EM_ID = ?", emp);
            Run("INSERT INTO Org_JobClass (ID, Name) VALUES (?, 'Level C')", level);
            IProcessData data = Data(ServiceFactory.Instance.GetService(new Guid("0FD0D226-6C6C-47DF-83E0-CC138203C18B")), "职员姓名", "Moved Clerk", emp);
            Set(data, "转正日期", "2026-07-01", Guid.Empty);
            Set(data, "转正后职级", "Level C", level);

            string procInst = new ServiceOperation(data, ServiceFactory.Instance.GetService(new Guid("0FD0D226-6C6C-47DF-83E0-CC138203C18B"))).Submit();
            Assert.True(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(emp).IsStartInDueFlow);
            Approve(client, procInst);

            Assert.False(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(emp).IsStartInDueFlow);
            DataRow work = EmployInDueHandler.GetIndueInfo(new[] { emp.ToString() }).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { 1, new DateTime(2026, 7, 1) }, new object[] { Convert.ToInt32(work["Type_NUM"]), work["IndueDate"] });
            Assert.Equal(level, Scalar("SELECT GradeID FROM HM_Em_WorkInfo WHERE EM_ID = ?", emp));
        }

        private static IProcessData Leave(string serviceId, Guid emp, Guid unit, Guid post, string type, string end, string length)
        {
            IProcessData data = Data(ServiceFactory.Instance.GetService(new Guid(serviceId)), "姓名", "Moved Clerk", emp);
            Set(data, "部门", "Bill Unit", unit);
            Set(data, "职位", "Bill Post", post);
            Set(data, "请假类型", type, Guid.Empty);
            Set(data, "请假开始时间", "2026-03-02 9:0:00", Guid.Empty);
            Set(data, "请假结束时间", end, Guid.Empty);
            Set(data, "请假时间长度", length, Guid.Empty);
            return data;
        }

        /// <summary>
        /// The affair's employee in his post with his current in-position row, an HR clerk (the current user) who owns a published
        /// process of the service (clerk fills in, manager approves), and its key data defined as the pages' CheckProcess does.
        /// </summary>
        internal static WfClientManager Affair(string serviceId, Guid emp, Guid post)
        {
            string processId = Guid.NewGuid().ToString();
            Guid clerk = Guid.NewGuid(), manager = Guid.NewGuid(), clerkUser = Guid.NewGuid();
            WorkflowDatabase.ConnectAs(clerkUser.ToString(), "Clerk");
            foreach (Guid e in new[] { clerk, manager, emp })
            {
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, 'Moved Clerk', 1)", G(e),
                    DbUtils.MakeNVarCharInParam("Code", e.ToString().Substring(0, 8), 50));
                Hold(e, e == emp ? post : Guid.NewGuid());
            }
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, InPositionDate) VALUES (?, ?)", G(emp), D(2020, 1, 1));
            DbUtils.RunCommand(@"INSERT INTO Wf_biz_InPositionInfo (ID, EM_ID, PositionID, IsPrimary, IsCurStatus, EnterCompanyDate, EnterDeptDate,
                    InPositionDate) VALUES (?, ?, ?, 1, 1, ?, ?, ?)", G(Guid.NewGuid()), G(emp), G(post), D(2020, 1, 1), D(2020, 1, 1), D(2020, 1, 1));
            WorkflowDatabase.AddUser(clerkUser, clerk);
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FServiceID, FPublishStatus) VALUES (?, 'Global', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeVarCharInParam("FServiceID", serviceId.ToLower(), 36));
            DbUtils.RunCommand("INSERT INTO HRMS_ServiceProcesses (ProcessId, OwnerId, OwnerType) VALUES (?, ?, 13)",
                DbUtils.MakeVarCharInParam("ProcessId", processId, 36), DbUtils.MakeVarCharInParam("OwnerId", clerk.ToString(), 36));
            WfClientManager client = new WfClientManager();
            client.Client.LoadXpdlDocument(@"<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Form'><ExtendedAttributes>
  <ExtendedAttribute Name='Url'>MessageCenter/WorkflowForm.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>
  </ExtendedAttributes></Application></Applications><Participants>
  <Participant Id='p-clerk' Name='Clerk'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + clerk + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + manager + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants><WorkflowProcesses><WorkflowProcess Id='" + processId + @"' Name='Affair'><ProcessHeader><Description>Affair</Description>
  <ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities><Activity Id='a-start' Name='Start' Type='start'/>
  <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-clerk</Performer></Activity>
  <Activity Id='a-manager' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
  <Activity Id='a-end' Name='End' Type='end'/></Activities><Transitions><Transition Id='t-1' From='a-start' To='a-fill'/>
  <Transition Id='t-2' From='a-fill' To='a-manager'/><Transition Id='t-3' From='a-manager' To='a-end'/></Transitions>
  <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>");
            Service service = ServiceFactory.Instance.GetService(new Guid(serviceId));
            service.BizInfoHandler.DefineKeyData(processId, service);
            Assert.Equal(processId, new ServiceOperation(service).GetProcessId());
            return client;
        }

        internal static IProcessData Data(Service service, string name, string value, Guid id)
        {
            IProcessData data = ProcessDataFactory.CreateProcessData(new ServiceOperation(service).GetProcessId());
            Set(data, name, value, id);
            return data;
        }

        internal static void Set(IProcessData data, string name, string value, Guid id)
        {
            ProcessFormKeyData key = ProcessFormKeyData.GetInstance(new Guid(data.ProcessId), name);
            data.SetValue(key, value);
            if (id != Guid.Empty)
                data.SetValueID(key, id.ToString());
        }

        private static void Approve(WfClientManager client, string procInst)
        {
            client.Client.GetWorkItemListByProcInst(procInst).Single(w => w.Status == AssignmentStatus.Assigned.ToString()).Complete();
            Assert.Equal("closed.completed", client.Client.GetProcessInstance(procInst).State);
        }

        internal static Guid Unit()
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID) VALUES (?, ?, 'Bill Unit', 1)", G(id), DbUtils.MakeNVarCharInParam("Code", "T" + id.ToString("N").Substring(0, 8), 400));
            return id;
        }

        internal static Guid Post(Guid unit)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, IsDelete) VALUES (?, 'Bill Post', ?, 0)", G(id), G(unit));
            return id;
        }

        private static void Hold(Guid emp, Guid post)
        {
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)", G(Guid.NewGuid()), G(emp), G(post));
        }

        private static Guid Scalar(string sql, Guid id)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sql, G(id)));
        }

        private static IDbDataParameter G(Guid id)
        {
            return DbUtils.MakeGuidInParam("ID", id);
        }

        private static IDbDataParameter D(int year, int month, int day)
        {
            return DbUtils.MakeDateTimeInParam("Date", new DateTime(year, month, day));
        }

        private static void Retirement(Guid emp, DateTime date, int status)
        {
            DbUtils.RunCommand("INSERT INTO Wf_biz_RetireInfo (ID, EM_ID, RetireDate, IsValidStatus) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emp),
                DbUtils.MakeDateTimeInParam("RetireDate", date), DbUtils.MakeInt32InParam("IsValidStatus", status));
        }

        /// <summary>
        /// The select-table page filters a table's fields by category (TableField.Categories): the field's categories
        /// from HRMS_FieldCategoryMembers, handed out as TableFieldCategory items.
        /// </summary>
        [Fact]
        public void FieldCategoriesAreTheFieldsMemberships()
        {
            Connect();
            Guid fieldId = Guid.NewGuid(), category = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_FieldCategoryMembers (FieldID, CategoryID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FieldID", fieldId), DbUtils.MakeGuidInParam("CategoryID", category));
            DbUtils.RunCommand("INSERT INTO HRMS_FieldCategoryMembers (FieldID, CategoryID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FieldID", Guid.NewGuid()), DbUtils.MakeGuidInParam("CategoryID", Guid.NewGuid()));
            DataTable fields = new DataTable();
            fields.Columns.Add("ID", typeof(Guid));
            fields.Columns.Add("RefFieldID", typeof(Guid));
            fields.Columns.Add("RefShowFieldID", typeof(Guid));
            fields.Rows.Add(fieldId, DBNull.Value, DBNull.Value);

            var categories = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField(fields.Rows[0]).Categories;

            Assert.Equal(1, categories.Count);
            foreach (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFieldCategory c in categories)
                Assert.Equal(category, c.ID);
        }

        /// <summary>
        /// A withdraw page's 确定: the signed-in user withdraws the bill and is its log row's operator.
        /// </summary>
        private static void Withdraw(PersonnelWithdraw withdraw)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            try { withdraw.SaveWithTrans(); }
            finally { HttpContext.Current = null; }
        }

        private static void Connect()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(cs), "HR_DB_CONNECTION is not set: run the tests with scripts/test.sh");
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid RankChange(Guid emp, Guid oldLevel, Guid newLevel, int status)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand(@"INSERT INTO HR_Wf_biz_RankChangeInfo (ID, EM_ID, FOldJobLevelID, FNewJobLevelID, FValidDate, FIsValidStatus)
                    VALUES (?, ?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("EM_ID", emp),
                DbUtils.MakeGuidInParam("FOldJobLevelID", oldLevel), DbUtils.MakeGuidInParam("FNewJobLevelID", newLevel),
                DbUtils.MakeDateTimeInParam("FValidDate", new DateTime(2026, 5, 1)), DbUtils.MakeInt32InParam("FIsValidStatus", status));
            return id;
        }

        private static void Run(string sql, Guid id)
        {
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("ID", id));
        }
    }
}
