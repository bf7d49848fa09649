using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The jobs of the desktop-client libraries, against the database that scripts/test.sh starts
    /// (HR_DB_CONNECTION). Each test writes its own rows, keyed apart from other tests' rows.
    /// </summary>
    public class DesktopJobsTests
    {
        private const string UnitA = "6c0b6d3e-0d4c-4f43-9a5e-0000000000a1";
        private const string UnitB = "6c0b6d3e-0d4c-4f43-9a5e-0000000000a2";
        private const string UserID = "a0403172-4182-4387-9e92-0000000000a1";
        private static readonly Guid NewEmployeeSchemeType = new Guid("F335F7DB-BBBC-42D3-B0F4-6296C039B63A");

        public DesktopJobsTests()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
        }

        private static void Run(string sql)
        {
            DbUtils.ExecuteNonQuery(sql);
        }

        [Fact]
        public void SignedInUserFindsByNameOnlyEmployeesOfUnitsInTheUsersDataRights()
        {
            Run("delete from ORG_Unit where Code like 'KD01.K3T%'");
            Run("delete from ORG_Position where Name like '测试岗%'");
            Run("delete from HM_Employees where Name like '测K3%'");
            Run("delete from ORG_Position_Employee where PositionID in ('8e2d8f50-2f6e-4165-9c70-0000000000a1', '8e2d8f50-2f6e-4165-9c70-0000000000a2')");
            Run("delete from HRMS_Users where Account = 'k3test'");
            Run("delete from hrms_k3dataright where FUserID = 9901");
            Run(@"insert into ORG_Unit (ID, Code, Name, FullName, StatusID) values
                    ('" + UnitA + @"', 'KD01.K3TA', '测试甲部', '总公司_测试甲部', 1),
                    ('" + UnitB + @"', 'KD01.K3TB', '测试乙部', '总公司_测试乙部', 1)");
            Run(@"insert into ORG_Position (ID, Name, UnitID, IsDelete) values
                    ('8e2d8f50-2f6e-4165-9c70-0000000000a1', '测试岗甲', '" + UnitA + @"', 0), ('8e2d8f50-2f6e-4165-9c70-0000000000a2', '测试岗乙', '" + UnitB + @"', 0)");
            Run(@"insert into HM_Employees (EM_ID, Code, Name, Sex, Status) values
                    ('9f3e9061-3071-4276-8d81-0000000000a1', 'T-A1', '测K3甲一', 1, 1),
                    ('9f3e9061-3071-4276-8d81-0000000000a2', 'T-B1', '测K3乙一', 2, 1)");
            Run(@"insert into ORG_Position_Employee (EmID, PositionID, IsPrimary) values
                    ('9f3e9061-3071-4276-8d81-0000000000a1', '8e2d8f50-2f6e-4165-9c70-0000000000a1', 1),
                    ('9f3e9061-3071-4276-8d81-0000000000a2', '8e2d8f50-2f6e-4165-9c70-0000000000a2', 1)");
            Run(@"insert into HRMS_Users (ID, Account, FUserID, FEmpID, IsAdmin) values
                    ('" + UserID + @"', 'k3test', 9901, '9f3e9061-3071-4276-8d81-0000000000a1', 0)");
            Run("insert into hrms_k3dataright (FUserID, FUnitID) values (9901, '" + UnitA + "')");

            Employee hrUser = new UserMaintain().GetLoginUserInfo("k3test", string.Empty);
            Client client = new Client();
            client.Session = new LoginSession { UserName = "k3test", Language = "CHS" };
            client.User = new User { UserID = hrUser.UserID, UserName = "k3test" };
            client.HRUser = hrUser;
            new BaseSetting().RegisterClient(client);

            F7FieldCondition byName = new F7FieldCondition("HM_Employees", "Name", "like", "string");
            byName.FieldValue = "测K3";
            DataTable rows = new F7Employee().GetDetailData(new List<F7FieldCondition> { byName });

            Assert.Equal(new[] { "KD01.K3TA" }, hrUser.PermissionUnitCodes);
            Assert.Single(rows.Rows);
            Assert.Equal("测K3甲一", rows.Rows[0]["NAME"]);
            Assert.Equal("测试岗甲", rows.Rows[0]["POSITIONNAME"]);
        }

        // The desktop sign-in of a user with a password and no K3 password: the password passes, an empty one does not.
        [Fact]
        public void SignInOfAUserWithoutK3PasswordRefusesAnEmptyPassword()
        {
            Run("delete from HRMS_Users where Account = 'k3pwtest'");
            Run(@"insert into HRMS_Users (ID, Account, PasswordHashValue, IsAdmin, IsStop) values
                    ('a0403172-4182-4387-9e92-0000000000c1', 'k3pwtest', decode('c36725de6a71af4a302b55c0ab4fabcc', 'hex'), 0, 0)");

            new UserMaintain().CheckUserPwdAvailabled("k3pwtest", "admin123");
            Assert.ThrowsAny<Exception>(() => new UserMaintain().CheckUserPwdAvailabled("k3pwtest", ""));
        }

        [Fact]
        public void UsersDefaultSchemeLoadsWithItsGroupsAndFields()
        {
            Guid userID = new Guid("a0403172-4182-4387-9e92-0000000000b1");
            Run("delete from HR_Base_SchemeInfo where FID = 'b1514283-5293-4498-afa3-0000000000b1'");
            Run("delete from HR_Base_SchemeDefault where FUserID = '" + userID + "'");
            Run(@"insert into HR_Base_SchemeInfo (FID, FName, FTypeID, FIsInit, FIsPublic, FHasLayoutEdited, FCreatorID, FSchemeXml) values
                    ('b1514283-5293-4498-afa3-0000000000b1', '测试方案', '" + NewEmployeeSchemeType + "', 0, 0, 0, '" + userID + @"',
                     '<schemeConfig><singleGroups><singleGroup groupID=""c2625394-63a4-45a9-b0b4-0000000000b1"" groupName=""基本信息""><groupMembers>"
                     + @"<groupMember fieldID=""CB25FACB-5849-47AB-8142-CDD91F1FA3A3"" tableID=""CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"" sequence=""2"" allowNull=""False"" />"
                     + @"<groupMember fieldID=""9AF80184-3E19-4A05-AF69-37802AA6ADF0"" tableID=""CE4B97EE-3898-4B2B-820B-7D4DA02C07FB"" sequence=""5"" />"
                     + "</groupMembers></singleGroup></singleGroups></schemeConfig>')");
            Run(@"insert into HR_Base_SchemeDefault (FID, FUserID, FSchemeID, FTypeID, FSource) values
                    ('d3736405-74b5-46ba-81c5-0000000000b1', '" + userID + "', 'b1514283-5293-4498-afa3-0000000000b1', '" + NewEmployeeSchemeType + "', 0)");

            Guid schemeID = new SchemeDefaultMaintain().GetDefaultSchemeID(userID, NewEmployeeSchemeType, CallFromType.FromPM);
            SchemeInfo scheme = new SchemeInfoMaintain().GetSchemeInfo(schemeID);

            Assert.Equal("测试方案", scheme.Name);
            SchemeSingleGroup group = Assert.Single(scheme.SchemeSingleGroupList);
            Assert.Equal("基本信息", group.GroupName);
            Assert.Equal(2, group.SchemeSingleDetailList.Count);
            Assert.Equal(new Guid("CB25FACB-5849-47AB-8142-CDD91F1FA3A3"), group.SchemeSingleDetailList[0].FieldID);
            Assert.Equal(5, group.SchemeSingleDetailList[1].Sequence);
            Assert.Equal(Guid.Empty, new SchemeDefaultMaintain().GetDefaultSchemeID(userID, NewEmployeeSchemeType, CallFromType.FromPA));
        }

        [Fact]
        public void DeletingSchemesKeepsTheStandardOne()
        {
            Guid userID = new Guid("a0403172-4182-4387-9e92-0000000000b2");
            Run("delete from HR_Base_SchemeInfo where FCreatorID = '" + userID + "'");
            Run(@"insert into HR_Base_SchemeInfo (FID, FName, FTypeID, FIsInit, FIsPublic, FHasLayoutEdited, FCreatorID) values
                    ('b1514283-5293-4498-afa3-0000000000b2', '测试标准方案', '" + NewEmployeeSchemeType + "', 1, 1, 0, '" + userID + @"'),
                    ('b1514283-5293-4498-afa3-0000000000b3', '测试自建方案', '" + NewEmployeeSchemeType + "', 0, 0, 0, '" + userID + "')");

            new SchemeInfoMaintain().DeleteSchemeInfo(new Guid("b1514283-5293-4498-afa3-0000000000b2"), userID);
            new SchemeInfoMaintain().DeleteSchemeInfo(new Guid("b1514283-5293-4498-afa3-0000000000b3"), userID);

            DataTable left = DbUtils.ExecuteDataTable("select FName from HR_Base_SchemeInfo where FCreatorID = '" + userID + "'");
            Assert.Equal("测试标准方案", ((DataRow)Assert.Single(left.Rows))[0]);
        }

        // Confirming the hire of an application in process; another application of the same applicant in process still
        // blocks its own confirmation.
        [Fact]
        public void ApplicationInProcessIsConfirmedUnlessAnotherOneIs()
        {
            const string applicant = "c3bd1a52-6d3e-4d7f-9b61-0000000000f1";
            Run("delete from REC_InterView where ApplicantID = '" + applicant + "'");
            Run("insert into REC_InterView (ID, ApplicantID, Status) values ('d4ce2b63-7e4f-4e80-8c72-0000000000f1', '" + applicant + "', 6)");

            new InterViewMaintain().UpdateStatus(new Guid("d4ce2b63-7e4f-4e80-8c72-0000000000f1"), 4);
            Assert.Equal(4, Convert.ToInt32(DbUtils.ExecuteScalar("select Status from REC_InterView where ID = 'd4ce2b63-7e4f-4e80-8c72-0000000000f1'")));

            Run("insert into REC_InterView (ID, ApplicantID, Status) values ('d4ce2b63-7e4f-4e80-8c72-0000000000f2', '" + applicant + "', 6)");
            Assert.ThrowsAny<Exception>(() => new InterViewMaintain().UpdateStatus(new Guid("d4ce2b63-7e4f-4e80-8c72-0000000000f2"), 4));
        }
    }
}
