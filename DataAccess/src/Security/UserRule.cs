using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Security
{
	/// <summary>
	/// 用户的增、改、删与口令（HRMS_Users）。口令以摘要（GetHashValue）保存，K3 口令以可逆编码保存在 FSID。
	/// </summary>
	public class UserRule
	{
		public Guid CreateUser(string account, byte[] passwordHash)
		{
			return CreateUser(account, passwordHash, account, null, 0);
		}

		public Guid CreateUser(string account, byte[] passwordHash, string userName, int userType)
		{
			return CreateUser(account, passwordHash, userName, null, userType);
		}

		/// <summary>
		/// 新增用户；帐号已存在时返回 Guid.Empty。
		/// </summary>
		public Guid CreateUser(string account, byte[] passwordHash, string userName, string description, int userType)
		{
			if (account == null || account.Trim().Length == 0)
				throw new ArgumentNullException("account");
			object count = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Users WHERE Account = ?",
				DbUtils.MakeNVarCharInParam("Account", account, 50));
			if (DbUtils.GetInt32Value(count) > 0)
				return Guid.Empty;

			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO HRMS_Users (ID, Account, FUserName, Description, PasswordHashValue, IsAdmin,
					PasswordEditDate, Deleted, Built_In, SysUser) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeNVarCharInParam("Account", account, 50),
				DbUtils.MakeNVarCharInParam("FUserName", userName, 100),
				DbUtils.MakeNVarCharInParam("Description", description, 255),
				DbUtils.MakeLongVarBinaryInParam("PasswordHashValue", passwordHash),
				DbUtils.MakeInt32InParam("IsAdmin", userType),
				DbUtils.MakeDateTimeInParam("PasswordEditDate", DateTime.Now),
				DbUtils.MakeBitInParam("Deleted", false),
				DbUtils.MakeBitInParam("Built_In", false),
				DbUtils.MakeBitInParam("SysUser", false));
			// 集团用户（UserTypeEnum.CCUser = 3，获取集团用户所建）也记入集团用户帐号，集团用户列表（CCAccountList）由它列出
			if (userType == 3)
				Kingdee.ERP.HRMS.DataAccess.UserSystemDB.CCAccountDB.Create(account, userName, description);
			return id;
		}

		public void SetPassword(Guid userId, byte[] passwordHash)
		{
			DbUtils.RunCommand("UPDATE HRMS_Users SET PasswordHashValue = ?, PasswordEditDate = ? WHERE ID = ?",
				DbUtils.MakeLongVarBinaryInParam("PasswordHashValue", passwordHash),
				DbUtils.MakeDateTimeInParam("PasswordEditDate", DateTime.Now),
				DbUtils.MakeGuidInParam("ID", userId));
		}

		public void SetK3Password(Guid userId, string encodedPassword)
		{
			DbUtils.RunCommand("UPDATE HRMS_Users SET FSID = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("FSID", encodedPassword, 255),
				DbUtils.MakeGuidInParam("ID", userId));
		}

		public void UpdateUserInfo(Guid userId, string account, string description)
		{
			DbUtils.RunCommand("UPDATE HRMS_Users SET Account = ?, Description = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("Account", account, 50),
				DbUtils.MakeNVarCharInParam("Description", description, 255),
				DbUtils.MakeGuidInParam("ID", userId));
		}

		public void UpdateUserInfo(Guid userId, string account, string description, int payUserId)
		{
			DbUtils.RunCommand("UPDATE HRMS_Users SET Account = ?, Description = ?, PayUserID = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("Account", account, 50),
				DbUtils.MakeNVarCharInParam("Description", description, 255),
				DbUtils.MakeInt32InParam("PayUserID", payUserId),
				DbUtils.MakeGuidInParam("ID", userId));
		}

		/// <summary>
		/// 集团用户（HRMS_CCAccount）按帐号改名称与备注。
		/// </summary>
		public void UpdateCCUserInfo(string account, string name, string description)
		{
			DbUtils.RunCommand("UPDATE HRMS_CCAccount SET FName = ?, FRemark = ? WHERE FAccount = ?",
				DbUtils.MakeNVarCharInParam("FName", name, 100),
				DbUtils.MakeNVarCharInParam("FRemark", description, 255),
				DbUtils.MakeNVarCharInParam("FAccount", account, 50));
		}

		/// <summary>
		/// 删除用户及其用户组成员关系。
		/// </summary>
		public void DropUser(Guid userId)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_UserGroup_Members WHERE UserID = ?", DbUtils.MakeGuidInParam("UserID", userId));
			DbUtils.RunCommand("DELETE FROM HRMS_Users WHERE ID = ?", DbUtils.MakeGuidInParam("ID", userId));
		}
	}

	/// <summary>
	/// 用户组（HRMS_UserGroups）与其用户成员（HRMS_UserGroup_Members）。
	/// </summary>
	public class RoleRule
	{
		public Guid CreateUserGroup(string name, string description)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HRMS_UserGroups (ID, Name, Description, Built_in) VALUES (?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeNVarCharInParam("Name", name, 50),
				DbUtils.MakeNVarCharInParam("Description", description, 500),
				DbUtils.MakeBitInParam("Built_in", false));
			return id;
		}

		public void AddMember(Guid groupId, Guid userId)
		{
			DbUtils.RunCommand("INSERT INTO HRMS_UserGroup_Members (GroupID, UserID) VALUES (?, ?)",
				DbUtils.MakeGuidInParam("GroupID", groupId),
				DbUtils.MakeGuidInParam("UserID", userId));
		}

		public void RemoveMember(Guid groupId, Guid userId)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_UserGroup_Members WHERE GroupID = ? AND UserID = ?",
				DbUtils.MakeGuidInParam("GroupID", groupId),
				DbUtils.MakeGuidInParam("UserID", userId));
		}

		/// <summary>
		/// 删除用户组及其成员。
		/// </summary>
		public void DropEntry(Guid groupId)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_UserGroup_Members WHERE GroupID = ?", DbUtils.MakeGuidInParam("GroupID", groupId));
			DbUtils.RunCommand("DELETE FROM HRMS_UserGroupPositionMembers WHERE GroupID = ?", DbUtils.MakeGuidInParam("GroupID", groupId));
			DbUtils.RunCommand("DELETE FROM HRMS_UserGroups WHERE ID = ?", DbUtils.MakeGuidInParam("ID", groupId));
		}
	}
}
