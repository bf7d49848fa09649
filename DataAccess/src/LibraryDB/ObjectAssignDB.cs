using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.LibraryDB
{
	/// <summary>
	/// 对象分配（HR_PUB_ObjectAssign：FID、FBusinessType 业务类型（方案的 1 适用对象、2 所有者）、FBusinessID 业务（方案）ID、
	/// FObjectType 对象类型（0 职员、1 职位、2 组织单元）、FObjectID 对象ID）。
	/// </summary>
	public class ObjectAssignDB : EntityDB
	{
		private static ObjectAssignDB s_instance;

		/// <summary>对象的名称与所属组织单元全称，按对象类型取</summary>
		private const string ObjectSql = @"SELECT A.FID, A.FBusinessType, A.FBusinessID, A.FObjectType, A.FObjectID,
				CASE A.FObjectType WHEN 0 THEN E.Name WHEN 1 THEN P.Name ELSE U.Name END AS FObjectName,
				CASE A.FObjectType WHEN 0 THEN EU.FullName WHEN 1 THEN PU.FullName ELSE U.FullName END AS FUnitFullName
			FROM HR_PUB_ObjectAssign A
			LEFT JOIN HM_Employees E ON A.FObjectType = 0 AND E.EM_ID = A.FObjectID
			LEFT JOIN ORG_Position_Employee PE ON A.FObjectType = 0 AND PE.EmID = A.FObjectID AND PE.IsPrimary = 1
			LEFT JOIN ORG_Position EP ON EP.ID = PE.PositionID
			LEFT JOIN ORG_Unit EU ON EU.ID = EP.UnitID
			LEFT JOIN ORG_Position P ON A.FObjectType = 1 AND P.ID = A.FObjectID
			LEFT JOIN ORG_Unit PU ON PU.ID = P.UnitID
			LEFT JOIN ORG_Unit U ON A.FObjectType = 2 AND U.ID = A.FObjectID";

		/// <summary>方案适用的职员（Z：ID、EmpCode、Name、UnitName、UnitCode）：直接分配的职员，及分配的职位、组织单元（含下级）中的职员</summary>
		private const string SchemeEmployeeSql = @"SELECT Z.* FROM (SELECT E.EM_ID, E.Code AS EmpCode, E.Name, U.Name AS UnitName, U.Code AS UnitCode, P.Name AS PositionName
				FROM HM_Employees E
				LEFT JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1
				LEFT JOIN ORG_Position P ON P.ID = PE.PositionID
				LEFT JOIN ORG_Unit U ON U.ID = P.UnitID
				WHERE EXISTS (SELECT 1 FROM HR_PUB_ObjectAssign A LEFT JOIN ORG_Unit AU ON A.FObjectType = 2 AND AU.ID = A.FObjectID
					WHERE A.FBusinessType = 1 AND A.FBusinessID = ? AND
					((A.FObjectType = 0 AND A.FObjectID = E.EM_ID) OR (A.FObjectType = 1 AND A.FObjectID = PE.PositionID)
					OR (A.FObjectType = 2 AND U.Code LIKE AU.Code || '%')))) Z";

		private ObjectAssignDB() : base("HR_PUB_ObjectAssign", "FID")
		{
		}

		public static ObjectAssignDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ObjectAssignDB();
				return s_instance;
			}
		}

		/// <summary>方案适用的职员；sqlwhere、sqlsort 为页面给出的对 Z 的条件与排序</summary>
		public static DataTable GetSLSchemeObjList(Guid schemeId, string sqlwhere, string sqlsort)
		{
			return GetSLSchemeObjList(schemeId, sqlwhere, sqlsort, null);
		}

		/// <summary>同上，只取给定组织单元（逗号分隔的代码，含下级）中的职员</summary>
		public static DataTable GetSLSchemeObjList(Guid schemeId, string sqlwhere, string sqlsort, string unitcodes)
		{
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("FBusinessID", schemeId));
			string where = sqlwhere != null && sqlwhere.Trim().Length > 0 ? " WHERE " + sqlwhere : "";
			if (unitcodes != null && unitcodes.Trim().Length > 0)
			{
				string range = "";
				foreach (string code in unitcodes.Split(','))
				{
					if (code.Trim().Length == 0) continue;
					range += (range.Length == 0 ? "" : " OR ") + "Z.UnitCode LIKE ?";
					prams.Add(DbUtils.MakeNVarCharInParam("UnitCode", code.Trim() + "%", 410));
				}
				if (range.Length > 0)
					where += (where.Length == 0 ? " WHERE (" : " AND (") + range + ")";
			}
			string sort = sqlsort != null && sqlsort.Trim().Length > 0 ? " ORDER BY " + sqlsort : " ORDER BY Z.EmpCode";
			DataTable table;
			DbUtils.RunSelectCommand(SchemeEmployeeSql + where + sort, out table, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return table;
		}

		/// <summary>业务的分配对象（FID、FObjectType、FObjectID、FObjectName、FUnitFullName）</summary>
		public static DataTable GetSchemeObject(int businessType, Guid businessID)
		{
			DataTable table;
			DbUtils.RunSelectCommand(ObjectSql + " WHERE A.FBusinessType = ? AND A.FBusinessID = ? ORDER BY A.FObjectType", out table,
				DbUtils.MakeInt32InParam("FBusinessType", businessType), DbUtils.MakeGuidInParam("FBusinessID", businessID));
			return table;
		}

		public static bool CheckObjectExists(int businessType, Guid businessID, int objectType, Guid objectID)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_PUB_ObjectAssign WHERE FBusinessType = ? AND FBusinessID = ? AND FObjectType = ? AND FObjectID = ?",
				DbUtils.MakeInt32InParam("FBusinessType", businessType), DbUtils.MakeGuidInParam("FBusinessID", businessID),
				DbUtils.MakeInt32InParam("FObjectType", objectType), DbUtils.MakeGuidInParam("FObjectID", objectID));
			return DbUtils.GetInt32Value(o) > 0;
		}
	}

	/// <summary>
	/// 公式编辑器取信息集项目（HRMS_Fields）的值：字段所在的物理表中，职员（员工ID 字段，默认 EM_ID 列）或组织单元（UnitID 列，默认 ID 列）的那一行。
	/// </summary>
	public class HRTableInfoFormulaUtilDB
	{
		public object GetHRInfoItemValue(Guid emid, Guid fieldID)
		{
			return GetItemValue(fieldID, "员工ID", "EM_ID", emid);
		}

		public object GetUnitItemValue(Guid unitID, Guid fieldID)
		{
			return GetItemValue(fieldID, "UnitID", "ID", unitID);
		}

		private static object GetItemValue(Guid fieldID, string keyName, string defaultKey, Guid key)
		{
			DataTable field;
			DbUtils.RunSelectCommand(@"SELECT F.sys_field_name_, T.sys_table_name, T.ID FROM HRMS_Fields F INNER JOIN HRMS_Tables T ON T.ID = F.TableID
					WHERE F.ID = ?", out field, DbUtils.MakeGuidInParam("ID", fieldID));
			if (field.Rows.Count == 0)
				return null;
			DataRow row = field.Rows[0];
			string keyColumn = DbUtils.GetStringValue(DbUtils.RunScalarCommand(
				"SELECT sys_field_name_ FROM HRMS_Fields WHERE TableID = ? AND (Name = ? OR lower(sys_field_name_) = lower(?))",
				DbUtils.MakeGuidInParam("TableID", DbUtils.GetGuidValue(row["ID"])), DbUtils.MakeNVarCharInParam("Name", keyName, 200),
				DbUtils.MakeNVarCharInParam("SysName", keyName, 200)));
			if (keyColumn == null || keyColumn.Length == 0)
				keyColumn = defaultKey;
			object value = DbUtils.RunScalarCommand("SELECT " + row["sys_field_name_"] + " FROM " + row["sys_table_name"] + " WHERE " + keyColumn + " = ?",
				DbUtils.MakeGuidInParam("Key", key));
			return value == DBNull.Value ? null : value;
		}
	}
}
