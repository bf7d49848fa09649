using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.OutOfPosition
{
	/// <summary>
	/// 不在岗人员（离职、退休、停职）的管理单位（HM_EM_OutOfPositionManageUnit：ID、EM_ID、UnitID、OutOfPositionType、BeginDate、
	/// EndDate、IsCurStatus 当前记录、ProcessID、Description）。
	/// </summary>
	public class OutOfPositionManageUnitDB : EntityDB
	{
		private static OutOfPositionManageUnitDB s_instance;

		private OutOfPositionManageUnitDB() : base("HM_EM_OutOfPositionManageUnit", "ID")
		{
		}

		public static OutOfPositionManageUnitDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new OutOfPositionManageUnitDB();
				return s_instance;
			}
		}

		private const string List = @"SELECT M.*, E.Name AS EmployeeName, U.Name AS UnitName, U.Code AS UnitCode FROM HM_EM_OutOfPositionManageUnit M
				INNER JOIN HM_Employees E ON E.EM_ID = M.EM_ID LEFT OUTER JOIN ORG_Unit U ON U.ID = M.UnitID";

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		/// <summary>
		/// 逗号分隔的职员改由 unitID 管理：原当前记录结束，新增当前记录（类型为空时沿用原记录的类型）。
		/// </summary>
		public static void SetManageUnitForEmps(string empIDList, Guid unitID, string outOfPositionType)
		{
			foreach (string id in empIDList.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				Guid emid = new Guid(trimmed);
				string type = outOfPositionType;
				if (type == null)
					type = DbUtils.GetStringValue(DbUtils.RunScalarCommand(
						"SELECT OutOfPositionType FROM HM_EM_OutOfPositionManageUnit WHERE EM_ID = ? AND IsCurStatus = 1", DbUtils.MakeGuidInParam("EM_ID", emid)));
				DbUtils.RunCommand("UPDATE HM_EM_OutOfPositionManageUnit SET IsCurStatus = 0, EndDate = ? WHERE EM_ID = ? AND IsCurStatus = 1",
					DbUtils.MakeDateTimeInParam("EndDate", DateTime.Now), DbUtils.MakeGuidInParam("EM_ID", emid));
				DbUtils.RunCommand(@"INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, UnitID, OutOfPositionType, BeginDate, IsCurStatus)
						VALUES (?, ?, ?, ?, ?, 1)",
					DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("UnitID", unitID),
					DbUtils.MakeNVarCharInParam("OutOfPositionType", type, 50), DbUtils.MakeDateTimeInParam("BeginDate", DateTime.Now));
			}
		}

		public static void SetManageUnitForEmps(string empIDList, Guid unitID)
		{
			SetManageUnitForEmps(empIDList, unitID, null);
		}

		/// <summary>职员当前的管理单位</summary>
		public static DataTable GetCurManageUnit(Guid emid)
		{
			return Select(List + " WHERE M.EM_ID = ? AND M.IsCurStatus = 1", DbUtils.MakeGuidInParam("EM_ID", emid));
		}

		/// <summary>逗号分隔的职员当前的管理单位</summary>
		public static DataTable GetCurUnitFromIDS(string ids)
		{
			ArrayList prams = new ArrayList();
			StringBuilder marks = new StringBuilder();
			foreach (string id in ids.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0)
					continue;
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(DbUtils.MakeGuidInParam("ID" + prams.Count, new Guid(trimmed)));
			}
			if (marks.Length == 0)
				marks.Append("NULL");
			return Select(List + " WHERE M.IsCurStatus = 1 AND M.EM_ID IN (" + marks + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>职员历来的管理单位，新的在前</summary>
		public static DataTable GetAllManageUnit(Guid emid)
		{
			return Select(List + " WHERE M.EM_ID = ? ORDER BY M.BeginDate DESC", DbUtils.MakeGuidInParam("EM_ID", emid));
		}
	}
}
