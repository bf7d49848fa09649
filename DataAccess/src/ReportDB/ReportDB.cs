using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 字典式报表的数据字典：台帐表与字段（HRMS_Tables、HRMS_Fields、HRMS_TableCategories）、整库 XML（HRMS_WebReportXml，一行，
	/// 各语言一列）、各表的 XML（HRMS_WebReportTableXml）与 K3 数据字典（t_TableDescription、t_FieldDescription：
	/// 人力资源新建的表 FTableID 大于 128000）。
	/// </summary>
	public class ReportDB
	{
		private ReportDB()
		{
		}

		/// <summary>K3 数据字典中人力资源的表从此号之后编号</summary>
		private const int FirstTableID = 128000;

		private static IDbDataParameter Guid_(string name, Guid value) { return DbUtils.MakeGuidInParam(name, value); }
		private static IDbDataParameter Int(string name, int value) { return DbUtils.MakeInt32InParam(name, value); }
		private static IDbDataParameter Text(string name, string value) { return DbUtils.MakeNVarCharInParam(name, value, 255); }

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, prams);
			return dt;
		}

		/// <summary>语言的列名后缀：zh-cht 为 _CHT，en 为 _EN，其他为空</summary>
		private static string Suffix(string language)
		{
			switch ((language ?? "").ToLower())
			{
				case "zh-cht":
					return "_CHT";
				case "en":
					return "_EN";
				default:
					return "";
			}
		}

		#region 整库与各表的 XML
		public static string GetDbXml(string language)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT HrdbXml" + Suffix(language) + " FROM HRMS_WebReportXml"));
		}

		/// <summary>保存整库 XML（表中没有行时新增一行）</summary>
		public static void UpdateHrdbXml(string language, string xml)
		{
			if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_WebReportXml")) == 0)
				DbUtils.RunCommand("INSERT INTO HRMS_WebReportXml (Changed, FMakeXmlTime) VALUES (?, ?)",
					DbUtils.MakeBitInParam("Changed", false), DbUtils.MakeDateTimeInParam("FMakeXmlTime", DateTime.Now));
			DbUtils.RunCommand("UPDATE HRMS_WebReportXml SET HrdbXml" + Suffix(language) + " = ?", DbUtils.MakeTextInParam("Xml", xml));
		}

		/// <summary>整库 XML 的生成时间（FMakeXmlTime；没有行时为 DateTime.MinValue）</summary>
		public static DateTime GetXmlDateTime()
		{
			return DbUtils.GetDateTimeValue(DbUtils.RunScalarCommand("SELECT TOP 1 FMakeXmlTime FROM HRMS_WebReportXml"));
		}

		/// <summary>标记整库 XML 已修改</summary>
		public static void SetXmlChanged()
		{
			DbUtils.RunCommand("UPDATE HRMS_WebReportXml SET Changed = ?", DbUtils.MakeBitInParam("Changed", true));
		}

		/// <summary>保存表的 XML；changed 为 1 时标记为已修改</summary>
		public static void UpdateTableHrdbXml(string language, string xml, Guid tableId, int changed)
		{
			string column = "FHrdbXml" + Suffix(language);
			if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_WebReportTableXml WHERE FTableID = ?", Guid_("FTableID", tableId))) == 0)
				DbUtils.RunCommand("INSERT INTO HRMS_WebReportTableXml (FTableID, " + column + ", FChanged) VALUES (?, ?, ?)",
					Guid_("FTableID", tableId), DbUtils.MakeTextInParam("Xml", xml), Int("FChanged", changed));
			else
				DbUtils.RunCommand("UPDATE HRMS_WebReportTableXml SET " + column + " = ?, FChanged = ? WHERE FTableID = ?",
					DbUtils.MakeTextInParam("Xml", xml), Int("FChanged", changed), Guid_("FTableID", tableId));
		}

		/// <summary>已修改的表（FTableID）</summary>
		public static DataTable HaTableChanged()
		{
			return Select("SELECT FTableID FROM HRMS_WebReportTableXml WHERE FChanged = 1");
		}

		/// <summary>引用了改动的表的报表（逗号分隔的报表名称）须重新发布</summary>
		public static void UpdateReportIssuedState(string strReports)
		{
			foreach (string name in strReports.Split(','))
			{
				if (name.Trim().Length > 0)
					DbUtils.RunCommand("UPDATE HRMS_WebReport SET IsIssued = 0 WHERE Name = ?", Text("Name", name.Trim()));
			}
		}
		#endregion

		#region 台帐表与字段
		private const string TableSql = @"SELECT T.ID, T.Name, T.Name_CHT, T.Name_En AS Name_EN, T.sys_table_name, M.CategoryID
				FROM HRMS_Tables T INNER JOIN HRMS_TableCategoryMembers M ON M.TableID = T.ID";

		/// <summary>各类别中的表（ID、Name、Name_CHT、Name_EN、sys_table_name、CategoryID）</summary>
		public static DataTable GetTableInfo()
		{
			return Select(TableSql + " ORDER BY T.Name");
		}

		public static DataTable GetTableInfo(Guid tableId)
		{
			return Select(TableSql + " WHERE T.ID = ?", Guid_("ID", tableId));
		}

		/// <summary>
		/// 各类别中的表的字段（ID、Name、Name_CHT、Name_EN、DataType、FieldName 物理列名、TableID、CategoryID、
		/// RefTableName 参照表、RefFieldID 参照值列、RefFieldName 参照显示列、FBusinessTypeID）
		/// </summary>
		public static DataTable GetFieldInfo()
		{
			return Select(@"SELECT F.ID, F.Name, F.Name_CHT, F.Name_En AS Name_EN, F.DataType, F.sys_field_name_ AS FieldName, F.TableID, M.CategoryID,
					RT.sys_table_name AS RefTableName, RF.sys_field_name_ AS RefFieldID, SF.sys_field_name_ AS RefFieldName, F.FBusinessTypeID
				FROM HRMS_Fields F INNER JOIN HRMS_TableCategoryMembers M ON M.TableID = F.TableID
				LEFT JOIN HRMS_Fields RF ON RF.ID = F.RefFieldID
				LEFT JOIN HRMS_Tables RT ON RT.ID = RF.TableID
				LEFT JOIN HRMS_Fields SF ON SF.ID = F.RefShowFieldID
				ORDER BY F.Sequence_, F.Name");
		}

		/// <summary>表的类别（ID、Name、Name_CHT、Name_EN）</summary>
		public static DataTable GetGroupsInfo()
		{
			return Select("SELECT ID, Name, Name_CHT, Name_EN FROM HRMS_TableCategories ORDER BY Name");
		}

		public static string GetTableSysName(Guid tableId)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT sys_table_name FROM HRMS_Tables WHERE ID = ?", Guid_("ID", tableId)));
		}

		/// <summary>给定的组织单元（以逗号分隔、各加单引号的 ID）的编码，按给出的次序</summary>
		public static DataTable GetCodeForReport(string language, string unitIds)
		{
			DataTable result = new DataTable();
			result.Columns.Add("Code", typeof(string));
			foreach (string id in unitIds.Split(','))
			{
				string unitId = id.Trim().Trim('\'');
				if (unitId.Length == 0)
					continue;
				object code = DbUtils.RunScalarCommand("SELECT Code FROM ORG_Unit WHERE ID = ?", Guid_("ID", new Guid(unitId)));
				result.Rows.Add(new object[] { DbUtils.GetStringValue(code) });
			}
			return result;
		}
		#endregion

		#region K3 数据字典
		/// <summary>K3 数据字典中表的号；没有时为 0</summary>
		public static int GetFTableId(int subSystemId, string sysTableName)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT FTableID FROM t_TableDescription WHERE FSubSystemID = ? AND FTableName = ?",
				Int("FSubSystemID", subSystemId), Text("FTableName", sysTableName)), 0);
		}

		/// <summary>把新建的台帐表登记到 K3 数据字典，连同其已有字段</summary>
		public static void CreateNewTable2K3(int subSystemId, Guid tableId, string sysTableName, string tableName, string tableChtName, string tableEnName)
		{
			SaveTable2K3(subSystemId, tableId, sysTableName, tableName, tableChtName, tableEnName);
			int fTableId = GetFTableId(subSystemId, sysTableName);
			DbUtils.RunCommand(@"INSERT INTO t_FieldDescription (FTableID, FFieldName, FDescription, FDescription_CHT, FDescription_EN, FDataType)
					SELECT ?, F.sys_field_name_, F.Name, F.Name_CHT, F.Name_En, F.DataType FROM HRMS_Fields F WHERE F.TableID = ?
					AND NOT EXISTS (SELECT 1 FROM t_FieldDescription D WHERE D.FTableID = ? AND D.FFieldName = F.sys_field_name_)",
				Int("FTableID", fTableId), Guid_("TableID", tableId), Int("FTableID", fTableId));
		}

		/// <summary>把已有的台帐表登记到 K3 数据字典（已登记时更新名称）</summary>
		public static void SaveTable2K3(int subSystemId, Guid tableId, string sysTableName, string tableName, string tableChtName, string tableEnName)
		{
			if (GetFTableId(subSystemId, sysTableName) != 0)
			{
				DbUtils.RunCommand("UPDATE t_TableDescription SET FDescription = ?, FDescription_CHT = ?, FDescription_EN = ?, FHRTableID = ? WHERE FSubSystemID = ? AND FTableName = ?",
					Text("FDescription", tableName), Text("FDescription_CHT", tableChtName), Text("FDescription_EN", tableEnName), Guid_("FHRTableID", tableId),
					Int("FSubSystemID", subSystemId), Text("FTableName", sysTableName));
				return;
			}
			int next = Math.Max(FirstTableID, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT MAX(FTableID) FROM t_TableDescription"), 0)) + 1;
			DbUtils.RunCommand(@"INSERT INTO t_TableDescription (FTableID, FTableName, FDescription, FDescription_CHT, FDescription_EN, FSubSystemID, FHRTableID)
					VALUES (?, ?, ?, ?, ?, ?, ?)",
				Int("FTableID", next), Text("FTableName", sysTableName), Text("FDescription", tableName), Text("FDescription_CHT", tableChtName),
				Text("FDescription_EN", tableEnName), Int("FSubSystemID", subSystemId), Guid_("FHRTableID", tableId));
		}

		public static void ModifyTableName2K3(string language, int subSystemId, string sysTableName, string tableNewName)
		{
			DbUtils.RunCommand("UPDATE t_TableDescription SET FDescription" + Suffix(language) + " = ? WHERE FSubSystemID = ? AND FTableName = ?",
				Text("FDescription", tableNewName), Int("FSubSystemID", subSystemId), Text("FTableName", sysTableName));
		}

		/// <summary>从 K3 数据字典删除表及其字段</summary>
		public static void DeleteTable(int subSystemId, string sysTableName)
		{
			int fTableId = GetFTableId(subSystemId, sysTableName);
			DbUtils.RunCommand("DELETE FROM t_FieldDescription WHERE FTableID = ?", Int("FTableID", fTableId));
			DbUtils.RunCommand("DELETE FROM t_TableDescription WHERE FTableID = ?", Int("FTableID", fTableId));
		}

		public static void CreateNewField2K3(int subSystemId, string sysTableName, string fieldSysName, string dataType,
			string fieldName, string fieldChtName, string fieldEnName)
		{
			DbUtils.RunCommand(@"INSERT INTO t_FieldDescription (FTableID, FFieldName, FDescription, FDescription_CHT, FDescription_EN, FDataType)
					VALUES (?, ?, ?, ?, ?, ?)",
				Int("FTableID", GetFTableId(subSystemId, sysTableName)), Text("FFieldName", fieldSysName), Text("FDescription", fieldName),
				Text("FDescription_CHT", fieldChtName), Text("FDescription_EN", fieldEnName), Text("FDataType", dataType));
		}

		public static void RemoveField2K3(int fTableId, string fieldSysName)
		{
			DbUtils.RunCommand("DELETE FROM t_FieldDescription WHERE FTableID = ? AND FFieldName = ?", Int("FTableID", fTableId), Text("FFieldName", fieldSysName));
		}

		public static void ModifyField2K3(string language, int fTableId, string fieldSysName, string dataType, string fieldName)
		{
			DbUtils.RunCommand("UPDATE t_FieldDescription SET FDataType = ?, FDescription" + Suffix(language) + " = ? WHERE FTableID = ? AND FFieldName = ?",
				Text("FDataType", dataType), Text("FDescription", fieldName), Int("FTableID", fTableId), Text("FFieldName", fieldSysName));
		}
		#endregion
	}

	/// <summary>
	/// 字典式报表的发布信息（HRMS_WebReport.IssueFailedInfo：发布失败的原因）。
	/// </summary>
	public class DictReportDBInfo
	{
		public string GetIssueFailedInfo(Guid reportId)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT IssueFailedInfo FROM HRMS_WebReport WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", reportId)));
		}
	}

	/// <summary>
	/// 测试 WebService 时提交的联系信息，记在系统参数（t_SystemProfile，类别 HRWebServiceTest）中。
	/// </summary>
	public class DictReportDBUpdate
	{
		public void TestWebService(string tel, string address, string postalCode)
		{
			SetProfile("Tel", tel);
			SetProfile("Address", address);
			SetProfile("PostalCode", postalCode);
		}

		private static void SetProfile(string key, string value)
		{
			DbUtils.RunCommand("DELETE FROM t_SystemProfile WHERE FCategory = 'HRWebServiceTest' AND FKey = ?", DbUtils.MakeNVarCharInParam("FKey", key, 30));
			DbUtils.RunCommand("INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES ('HRWebServiceTest', ?, ?)",
				DbUtils.MakeNVarCharInParam("FKey", key, 30), DbUtils.MakeNVarCharInParam("FValue", value, 255));
		}
	}
}
