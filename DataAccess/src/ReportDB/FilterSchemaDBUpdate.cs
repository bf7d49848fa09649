using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 过滤方案（PUB_Filter_Schema）的写入与按类型的读取。方案按当前语言（languagetype：区域名小写）保存和列出；
	/// schemetype：0 个人方案，1 系统默认方案，2 个人默认方案，3 个人直接方案。
	/// </summary>
	public class FilterSchemaDBUpdate : IDisposable
	{
		private const int PersonalScheme = 0;
		private const int PersonalDefaultScheme = 2;

		public FilterSchemaDBUpdate()
		{
		}

		public void CreateSchema(Guid id, Guid creatorId, string name, string reportName, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects)
		{
			CreateSchema(id, creatorId, name, reportName, isPublic, runOnTime, sendResult, content, conditions, sorts, projects, null);
		}

		public void CreateSchema(Guid id, Guid creatorId, string name, string reportName, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects, string parseSql)
		{
			DbUtils.RunCommand(@"INSERT INTO PUB_Filter_Schema (ID, UserId, SchemaName, ReportName, IsPublic, RunOnTime, SendResult,
					Content, Conditions, Sorts, Projects, FParseSQL, schemetype, languagetype) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("UserId", creatorId),
				DbUtils.MakeNVarCharInParam("SchemaName", name, 100), DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
				DbUtils.MakeBitInParam("IsPublic", isPublic), DbUtils.MakeBitInParam("RunOnTime", runOnTime), DbUtils.MakeBitInParam("SendResult", sendResult),
				DbUtils.MakeLongVarWCharInParam("Content", content), DbUtils.MakeLongVarWCharInParam("Conditions", conditions),
				DbUtils.MakeLongVarWCharInParam("Sorts", sorts), DbUtils.MakeLongVarWCharInParam("Projects", projects),
				DbUtils.MakeLongVarWCharInParam("FParseSQL", parseSql), DbUtils.MakeInt32InParam("schemetype", PersonalScheme), LanguageParam());
		}

		public void UpdateSchema(Guid id, string name, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects)
		{
			DbUtils.RunCommand(@"UPDATE PUB_Filter_Schema SET SchemaName = ?, IsPublic = ?, RunOnTime = ?, SendResult = ?,
					Content = ?, Conditions = ?, Sorts = ?, Projects = ? WHERE ID = ?",
				DbUtils.MakeNVarCharInParam("SchemaName", name, 100), DbUtils.MakeBitInParam("IsPublic", isPublic),
				DbUtils.MakeBitInParam("RunOnTime", runOnTime), DbUtils.MakeBitInParam("SendResult", sendResult),
				DbUtils.MakeLongVarWCharInParam("Content", content), DbUtils.MakeLongVarWCharInParam("Conditions", conditions),
				DbUtils.MakeLongVarWCharInParam("Sorts", sorts), DbUtils.MakeLongVarWCharInParam("Projects", projects),
				DbUtils.MakeGuidInParam("ID", id));
		}

		public void UpdateSchema(Guid id, string name, bool isPublic, bool runOnTime, bool sendResult, string content, string conditions, string sorts, string projects, string parseSql)
		{
			UpdateSchema(id, name, isPublic, runOnTime, sendResult, content, conditions, sorts, projects);
			DbUtils.RunCommand("UPDATE PUB_Filter_Schema SET FParseSQL = ? WHERE ID = ?",
				DbUtils.MakeLongVarWCharInParam("FParseSQL", parseSql), DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 删除方案及其所有者。
		/// </summary>
		public void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM PUB_Schema_Owners WHERE SchemaID = ?", DbUtils.MakeGuidInParam("SchemaID", id));
			DbUtils.RunCommand("DELETE FROM PUB_Filter_Schema WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 用户在该报表上某一类型的方案。
		/// </summary>
		public DataTable GetPersonalSchemeByTypeDB(Guid userId, string reportName, int schemeType)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(@"SELECT * FROM PUB_Filter_Schema WHERE UserId = ? AND ReportName = ? AND schemetype = ? AND languagetype = ?
					ORDER BY SchemaName", out dt,
				DbUtils.MakeGuidInParam("UserId", userId), DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
				DbUtils.MakeInt32InParam("schemetype", schemeType), LanguageParam());
			return dt;
		}

		/// <summary>
		/// 该报表上用户自己的方案与系统默认方案。
		/// </summary>
		public DataTable GetSchemeByReportNameDB(Guid userId, string reportName)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(@"SELECT * FROM PUB_Filter_Schema WHERE ReportName = ? AND languagetype = ? AND (UserId = ? OR schemetype = 1)
					ORDER BY schemetype DESC, SchemaName", out dt,
				DbUtils.MakeNVarCharInParam("ReportName", reportName, 50), LanguageParam(), DbUtils.MakeGuidInParam("UserId", userId));
			return dt;
		}

		/// <summary>
		/// 设置方案的类型；设为个人默认方案时，用户在该报表上原来的个人默认方案改回个人方案。
		/// </summary>
		public void SetPersonalSchemeTypeDB(Guid schemeId, Guid userId, string reportName, int schemeType)
		{
			if (schemeType == PersonalDefaultScheme)
			{
				DbUtils.RunCommand("UPDATE PUB_Filter_Schema SET schemetype = ? WHERE UserId = ? AND ReportName = ? AND schemetype = ? AND ID <> ?",
					DbUtils.MakeInt32InParam("newtype", PersonalScheme), DbUtils.MakeGuidInParam("UserId", userId),
					DbUtils.MakeNVarCharInParam("ReportName", reportName, 50), DbUtils.MakeInt32InParam("schemetype", PersonalDefaultScheme),
					DbUtils.MakeGuidInParam("ID", schemeId));
			}
			DbUtils.RunCommand("UPDATE PUB_Filter_Schema SET schemetype = ? WHERE ID = ?",
				DbUtils.MakeInt32InParam("schemetype", schemeType), DbUtils.MakeGuidInParam("ID", schemeId));
		}

		public void SetAsDefault(string schemeid, string userid, string reportName)
		{
			SetPersonalSchemeTypeDB(new Guid(schemeid), new Guid(userid), reportName, PersonalDefaultScheme);
		}

		public void Dispose()
		{
		}

		private static IDbDataParameter LanguageParam()
		{
			return DbUtils.MakeNVarCharInParam("languagetype", HRResource.GetCultureInfo().Name.ToLower(), 50);
		}
	}
}
