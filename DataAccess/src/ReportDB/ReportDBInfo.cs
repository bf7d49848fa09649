using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 管理员报表（HRMS_WebReport：ID、Name、ReportType、ReportCode、OwnerID 创建者、Contents 报表格式 XML、Category、IsDefault、
	/// LanguageType、IsSaved、IsIssued、CreateTime）的读取。发布的报表以同一 ID 登记为权限（HRMS_Permissions，IsReport = 1），
	/// 职员可用的报表是其职位（含职位所在的权限组与所有人组）有权限的报表。
	/// </summary>
	public class ReportDBInfo
	{
		private const string SelectSql = "SELECT * FROM HRMS_WebReport";

		/// <summary>职员的权限：职位的权限、职位所在权限组的权限、所有人组的权限</summary>
		private const string EmployeeRights = @"SELECT R.RightID FROM HRMS_PositionRight R INNER JOIN ORG_Position_Employee PE ON PE.PositionID = R.PositionID WHERE PE.EmID = ?
				UNION SELECT G.RightID FROM HRMS_RightGroup_Right G INNER JOIN HRMS_RightGroup_Position GP ON GP.GroupID = G.GroupID
					INNER JOIN ORG_Position_Employee PE ON PE.PositionID = GP.PositionID WHERE PE.EmID = ?
				UNION SELECT RightID FROM HRMS_RightGroup_Right WHERE GroupID = 'FD700B48-F4D7-4807-9EF0-1F1F80688410'";

		/// <summary>用户所在组的权限</summary>
		private const string GroupRights = "SELECT G.RightID FROM HRMS_RightGroup_Right G INNER JOIN HRMS_UserGroup_Members M ON M.GroupID = G.GroupID WHERE M.UserID = ?";

		private static IDbDataParameter Guid_(string name, Guid value) { return DbUtils.MakeGuidInParam(name, value); }
		private static IDbDataParameter Int(string name, int value) { return DbUtils.MakeInt32InParam(name, value); }
		private static IDbDataParameter Text(string name, string value) { return DbUtils.MakeNVarCharInParam(name, value, 255); }

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, prams);
			return dt;
		}

		public DataTable GetReport(Guid id)
		{
			return Select(SelectSql + " WHERE ID = ?", Guid_("ID", id));
		}

		public DataTable GetReport(string reportName, int category)
		{
			return Select(SelectSql + " WHERE Name = ? AND Category = ?", Text("Name", reportName), Int("Category", category));
		}

		public DataTable GetReportNameList(int category)
		{
			return Select("SELECT ID, Name FROM HRMS_WebReport WHERE Category = ? ORDER BY Name", Int("Category", category));
		}

		public Guid GetReportOwnerId(string reportName, int category)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT OwnerID FROM HRMS_WebReport WHERE Name = ? AND Category = ?",
				Text("Name", reportName), Int("Category", category)));
		}

		public DataTable GetReportList()
		{
			return Select(SelectSql + " ORDER BY Name");
		}

		public DataTable GetReportList(Guid userId, int category, int languageType, int isDefault)
		{
			return Select(SelectSql + " WHERE OwnerID = ? AND Category = ? AND LanguageType = ? AND IsDefault = ? ORDER BY Name",
				Guid_("OwnerID", userId), Int("Category", category), Int("LanguageType", languageType), Int("IsDefault", isDefault));
		}

		public DataTable GetReportList(int category, int languageType, int isDefault, int reportType)
		{
			return Select(SelectSql + " WHERE Category = ? AND LanguageType = ? AND IsDefault = ? AND ReportType = ? ORDER BY Name",
				Int("Category", category), Int("LanguageType", languageType), Int("IsDefault", isDefault), Int("ReportType", reportType));
		}

		public DataTable GetReportList(Guid userId, int category, int languageType)
		{
			return Select(SelectSql + " WHERE OwnerID = ? AND Category = ? AND LanguageType = ? ORDER BY Name",
				Guid_("OwnerID", userId), Int("Category", category), Int("LanguageType", languageType));
		}

		public DataTable GetIssuedReportList(int category, int languageType, int reportType)
		{
			return Select(SelectSql + " WHERE IsIssued = 1 AND Category = ? AND LanguageType = ? AND ReportType = ? ORDER BY Name",
				Int("Category", category), Int("LanguageType", languageType), Int("ReportType", reportType));
		}

		public string GetReportName(Guid reportId)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM HRMS_WebReport WHERE ID = ?", Guid_("ID", reportId)));
		}

		public Guid GetReportId(string reportName, int category)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_WebReport WHERE Name = ? AND Category = ?",
				Text("Name", reportName), Int("Category", category)));
		}

		public DataTable GetDefaultReportList()
		{
			return Select(SelectSql + " WHERE IsDefault = 1 ORDER BY Name");
		}

		/// <summary>发布状态；没有这张报表时为 0</summary>
		public int GetReportIssueStatus(string reportName, int category)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT IsIssued FROM HRMS_WebReport WHERE Name = ? AND Category = ?",
				Text("Name", reportName), Int("Category", category)), 0);
		}

		public int GetReportIssueStatus(Guid reportId)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT IsIssued FROM HRMS_WebReport WHERE ID = ?", Guid_("ID", reportId)), 0);
		}

		/// <summary>职员有权限的已发布报表</summary>
		public DataTable GetPemissionReportList(Guid employeeId)
		{
			return Select(SelectSql + " WHERE IsIssued = 1 AND ID IN (" + EmployeeRights + ") ORDER BY Name", Guid_("EmID", employeeId), Guid_("EmID", employeeId));
		}

		public DataTable GetPemissionReportList(Guid employeeId, int reportType, int languageType)
		{
			return Select(SelectSql + " WHERE IsIssued = 1 AND ReportType = ? AND LanguageType = ? AND ID IN (" + EmployeeRights + ") ORDER BY Name",
				Int("ReportType", reportType), Int("LanguageType", languageType), Guid_("EmID", employeeId), Guid_("EmID", employeeId));
		}

		/// <summary>职员有权限的已发布字典式报表（Category 1）</summary>
		public DataTable GetPemissionCydaLixRptList(Guid employeeId, int languageType)
		{
			return Select(SelectSql + " WHERE IsIssued = 1 AND Category = 1 AND LanguageType = ? AND ID IN (" + EmployeeRights + ") ORDER BY Name",
				Int("LanguageType", languageType), Guid_("EmID", employeeId), Guid_("EmID", employeeId));
		}

		/// <summary>报表菜单下职员有权限的权限节点（含内置报表），同语言的报表或非报表节点</summary>
		public DataTable GetBuildInPemissionReportsDB(Guid employeeId, Guid reportMenuID, int languageType)
		{
			return Select(@"SELECT P.*, W.LanguageType FROM HRMS_Permissions P LEFT JOIN HRMS_WebReport W ON W.ID = P.ID
					WHERE P.ParentID = ? AND (W.LanguageType = ? OR W.LanguageType IS NULL) AND P.ID IN (" + EmployeeRights + ") ORDER BY P.Name",
				Guid_("ParentID", reportMenuID), Int("LanguageType", languageType), Guid_("EmID", employeeId), Guid_("EmID", employeeId));
		}

		public DataTable GetGroupBuildInPemissionReportsDB(Guid userId, Guid reportMenuID, int languageType)
		{
			return Select(@"SELECT P.*, W.LanguageType FROM HRMS_Permissions P LEFT JOIN HRMS_WebReport W ON W.ID = P.ID
					WHERE P.ParentID = ? AND (W.LanguageType = ? OR W.LanguageType IS NULL) AND P.ID IN (" + GroupRights + ") ORDER BY P.Name",
				Guid_("ParentID", reportMenuID), Int("LanguageType", languageType), Guid_("UserID", userId));
		}

		public DataTable GetGroupPemissionCydaLixRptList(Guid userId, int languageType)
		{
			return Select(SelectSql + " WHERE IsIssued = 1 AND Category = 1 AND LanguageType = ? AND ID IN (" + GroupRights + ") ORDER BY Name",
				Int("LanguageType", languageType), Guid_("UserID", userId));
		}

		public DataTable GetGroupPemissionReportList(Guid userId, int reportType, int languageType)
		{
			return Select(SelectSql + " WHERE IsIssued = 1 AND ReportType = ? AND LanguageType = ? AND ID IN (" + GroupRights + ") ORDER BY Name",
				Int("ReportType", reportType), Int("LanguageType", languageType), Guid_("UserID", userId));
		}
	}

	/// <summary>
	/// 管理员报表（HRMS_WebReport）的保存、发布与删除。
	/// </summary>
	public class ReportDBUpdate
	{
		private static IDbDataParameter Guid_(string name, Guid value) { return DbUtils.MakeGuidInParam(name, value); }
		private static IDbDataParameter Int(string name, int value) { return DbUtils.MakeInt32InParam(name, value); }
		private static IDbDataParameter Text(string name, string value) { return DbUtils.MakeNVarCharInParam(name, value, 255); }

		public void CreateReport(string name, Guid userId, string formatXml, int category, int languageType)
		{
			CreateReport(name, 0, "", userId, formatXml, category, 0, languageType, 1);
		}

		public void CreateReport(string name, int reportType, string reportCode, Guid userId, string formatXml, int category, int isDefault,
			int languageType, int isSaved)
		{
			DbUtils.RunCommand(@"INSERT INTO HRMS_WebReport (ID, Name, ReportType, ReportCode, OwnerID, Contents, Category, IsDefault, LanguageType,
					IsSaved, IsIssued, CreateTime) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0, ?)",
				Guid_("ID", Guid.NewGuid()), Text("Name", name), Int("ReportType", reportType), Text("ReportCode", reportCode),
				Guid_("OwnerID", userId), DbUtils.MakeTextInParam("Contents", formatXml), Int("Category", category), Int("IsDefault", isDefault),
				Int("LanguageType", languageType), Int("IsSaved", isSaved), DbUtils.MakeDateTimeInParam("CreateTime", DateTime.Now));
		}

		/// <summary>以新的格式覆盖同名报表</summary>
		public void CoverSaveReport(string name, string formatXml, int category)
		{
			DbUtils.RunCommand("UPDATE HRMS_WebReport SET Contents = ? WHERE Name = ? AND Category = ?",
				DbUtils.MakeTextInParam("Contents", formatXml), Text("Name", name), Int("Category", category));
		}

		public void ChangeReportName(Guid reportId, string reportName)
		{
			DbUtils.RunCommand("UPDATE HRMS_WebReport SET Name = ? WHERE ID = ?", Text("Name", reportName), Guid_("ID", reportId));
			DbUtils.RunCommand("UPDATE HRMS_Permissions SET Name = ? WHERE ID = ?", Text("Name", reportName), Guid_("ID", reportId));
		}

		/// <summary>删除报表及其权限</summary>
		public void DeleteReport(Guid reportId)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_PositionRight WHERE RightID = ?", Guid_("RightID", reportId));
			DbUtils.RunCommand("DELETE FROM HRMS_RightGroup_Right WHERE RightID = ?", Guid_("RightID", reportId));
			DbUtils.RunCommand("DELETE FROM HRMS_Permissions WHERE ID = ?", Guid_("ID", reportId));
			DbUtils.RunCommand("DELETE FROM HRMS_WebReport WHERE ID = ?", Guid_("ID", reportId));
		}

		public void IssueReport(string reportName, int category, Guid menuId)
		{
			Guid reportId = new ReportDBInfo().GetReportId(reportName, category);
			if (reportId != Guid.Empty)
			{
				IssueReport(reportId, menuId);
			}
		}

		/// <summary>发布：置发布状态，并把报表登记为菜单 menuId 下的权限</summary>
		public void IssueReport(Guid reportId, Guid menuId)
		{
			DbUtils.RunCommand("UPDATE HRMS_WebReport SET IsIssued = 1 WHERE ID = ?", Guid_("ID", reportId));
			if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Permissions WHERE ID = ?", Guid_("ID", reportId))) == 0)
			{
				DbUtils.RunCommand("INSERT INTO HRMS_Permissions (ID, Name, ParentID, IsReport) SELECT ID, Name, ?, 1 FROM HRMS_WebReport WHERE ID = ?",
					Guid_("ParentID", menuId), Guid_("ID", reportId));
			}
		}

		/// <summary>升级时记下报表所用的人资部门与公司的编码（t_SystemProfile，类别 HRReport）</summary>
		public void UpdateByUpGrade(string deptCode, string companyCode)
		{
			SetProfile("HRDeptCode", deptCode);
			SetProfile("HRComCode", companyCode);
		}

		private static void SetProfile(string key, string value)
		{
			DbUtils.RunCommand("DELETE FROM t_SystemProfile WHERE FCategory = 'HRReport' AND FKey = ?", DbUtils.MakeNVarCharInParam("FKey", key, 30));
			DbUtils.RunCommand("INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES ('HRReport', ?, ?)",
				DbUtils.MakeNVarCharInParam("FKey", key, 30), DbUtils.MakeNVarCharInParam("FValue", value, 255));
		}

		/// <summary>报表的临时表：表 tableName（与 HRMS_WebReport 同结构）放入名为 reportName 的报表</summary>
		public void CreateTempTable(string reportName, string tableName)
		{
			DbUtils.RunCommand("CREATE TABLE IF NOT EXISTS " + tableName + " AS SELECT * FROM HRMS_WebReport WHERE 1 = 0");
			DbUtils.RunCommand("INSERT INTO " + tableName + " SELECT * FROM HRMS_WebReport WHERE Name = ?", Text("Name", reportName));
		}
	}
}
