using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReserveSystemDB
{
	/// <summary>
	/// 储备人才（HR_MothballManpower：ID、EM_ID、FTypeID 储备类别、FRelayPositionID、FRelayJobID 接替的岗位与职务、FPositionOrder、
	/// FJobOrder、FCredenceDate、FRemark、IsDefaultSingletonValue 当前记录）。职员是否在储备中记在 HM_Em_WorkInfo.FIsReserved。
	/// </summary>
	public class MothballManpowerDB : EntityDB
	{
		private static MothballManpowerDB s_instance;

		private MothballManpowerDB() : base("HR_MothballManpower", "ID")
		{
		}

		public static MothballManpowerDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new MothballManpowerDB();
				return s_instance;
			}
		}

		/// <summary>储备记录及页面所列的职员、储备类别（推断：公共代码）、接替岗位及其单元、职员当前主职位的名称</summary>
		private const string List = @"SELECT M.*, E.Name AS EmployeeName, E.Code AS EmployeeCode, P.Name AS RelayPositionName, J.Name AS RelayJobName,
				T.FName AS TypeName, RU.Name AS UnitName, CP.Name AS CurrPositionName
				FROM HR_MothballManpower M INNER JOIN HM_Employees E ON E.EM_ID = M.EM_ID
				LEFT OUTER JOIN ORG_Position P ON P.ID = M.FRelayPositionID LEFT OUTER JOIN ORG_Job J ON J.ID = M.FRelayJobID
				LEFT OUTER JOIN HR_Base_PublicCode T ON T.FID = M.FTypeID LEFT OUTER JOIN ORG_Unit RU ON RU.ID = P.UnitID
				LEFT OUTER JOIN ORG_Position_Employee CPE ON CPE.EmID = M.EM_ID AND CPE.IsPrimary = 1 LEFT OUTER JOIN ORG_Position CP ON CP.ID = CPE.PositionID";

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		private static IDbDataParameter G(string name, Guid value)
		{
			return DbUtils.MakeGuidInParam(name, value);
		}

		/// <summary>接替单元（编码 unitCode）及其下级岗位的储备人才</summary>
		public static DataTable GetReserveListByUnitID(Guid unitid, string unitCode)
		{
			return Select(List + @" INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE M.IsDefaultSingletonValue = TRUE AND (U.ID = ? OR U.Code LIKE ?)
					ORDER BY M.FPositionOrder", G("UnitID", unitid), DbUtils.MakeNVarCharInParam("Code", unitCode + ".%", 400));
		}

		public static DataTable GetReserveListByPositionID(Guid positionid)
		{
			return Select(List + " WHERE M.IsDefaultSingletonValue = TRUE AND M.FRelayPositionID = ? ORDER BY M.FPositionOrder", G("PositionID", positionid));
		}

		public static DataTable GetReserveListByEMID(Guid emID)
		{
			return Select(List + " WHERE M.EM_ID = ? ORDER BY M.FCredenceDate DESC", G("EM_ID", emID));
		}

		/// <summary>职员当前储备所接替的岗位名称；没有时为空串</summary>
		public static string GetRelayPositionNameByEMID(Guid emID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand(@"SELECT P.Name FROM HR_MothballManpower M INNER JOIN ORG_Position P ON P.ID = M.FRelayPositionID
					WHERE M.EM_ID = ? AND M.IsDefaultSingletonValue = TRUE", G("EM_ID", emID)));
		}

		/// <summary>储备记录接替的岗位全名（单元全名_岗位名）</summary>
		public static string GetRelayPositionFullName(Guid mothballManpowerId)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand(@"SELECT U.FullName || '_' || P.Name FROM HR_MothballManpower M
					INNER JOIN ORG_Position P ON P.ID = M.FRelayPositionID INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE M.ID = ?",
				G("ID", mothballManpowerId)));
		}

		private static string InList(string ids, ArrayList prams, bool guids)
		{
			StringBuilder marks = new StringBuilder();
			foreach (string id in ids.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(guids ? G("ID" + prams.Count, new Guid(trimmed)) : DbUtils.MakeInt32InParam("ID" + prams.Count, int.Parse(trimmed)));
			}
			return marks.Length == 0 ? "NULL" : marks.ToString();
		}

		/// <summary>逗号分隔的职员的当前储备记录</summary>
		public static DataTable GetReservedListByEmIDs(string emIDs)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(emIDs, prams, true);
			return Select(List + " WHERE M.IsDefaultSingletonValue = TRUE AND M.EM_ID IN (" + marks + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>逗号分隔的储备类别的当前储备记录</summary>
		public static DataTable GetReservedListByReservedTypes(string typeIDs)
		{
			return GetReservedListByReservedTypes(typeIDs, null);
		}

		/// <summary>逗号分隔的储备类别中、接替岗位在单元编码范围（含下级）内的当前储备记录</summary>
		public static DataTable GetReservedListByReservedTypes(string typeIDs, string[] range)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(typeIDs, prams, true);
			StringBuilder sql = new StringBuilder(List + " LEFT OUTER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE M.IsDefaultSingletonValue = TRUE AND M.FTypeID IN (" + marks + ")");
			if (range != null && range.Length > 0)
			{
				sql.Append(" AND (");
				for (int i = 0; i < range.Length; i++)
				{
					sql.Append(i == 0 ? "" : " OR ").Append("U.Code = ? OR U.Code LIKE ?");
					prams.Add(DbUtils.MakeNVarCharInParam("R" + i, range[i], 400));
					prams.Add(DbUtils.MakeNVarCharInParam("L" + i, range[i] + ".%", 400));
				}
				sql.Append(")");
			}
			return Select(sql.ToString(), (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>职员是否在储备中（HM_Em_WorkInfo.FIsReserved），返回改动的行数</summary>
		public static int UpdateReservedStatus(Guid emID, int reservedStatus)
		{
			int count;
			DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET FIsReserved = ? WHERE EM_ID = ?", out count,
				DbUtils.MakeInt32InParam("FIsReserved", reservedStatus), G("EM_ID", emID));
			return count;
		}

		public static int GetReservedCountByEMID(Guid emID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_MothballManpower WHERE EM_ID = ?", G("EM_ID", emID)), 0);
		}
	}
}
