using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.OutOfPosition
{
	/// <summary>
	/// 不在岗人员（离职、退休、停职）的管理单位（HM_EM_OutOfPositionManageUnit：ID、EM_ID、UnitID、OutOfPositionType、BeginDate、
	/// EndDate、IsCurStatus 当前记录、ProcessID、Description，及写入时职员的姓名、管理单位的名称与编码）。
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

		private const string List = "SELECT M.* FROM HM_EM_OutOfPositionManageUnit M";

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		/// <summary>
		/// 逗号分隔的职员改由 unitID 管理：原当前记录结束，新增当前记录（沿用原记录的业务单据 ProcessID；类型为空时沿用原记录的类型）。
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
				Guid newID = Guid.NewGuid();
				DbUtils.RunCommand(@"INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, UnitID, OutOfPositionType, BeginDate, IsCurStatus, ProcessID,
						EmployeeName, UnitName, UnitCode) SELECT ?, E.EM_ID, U.ID, ?, ?, 1, (SELECT M.ProcessID FROM HM_EM_OutOfPositionManageUnit M
						WHERE M.EM_ID = E.EM_ID AND M.IsCurStatus = 1), E.Name, U.Name, U.Code FROM HM_Employees E, ORG_Unit U WHERE E.EM_ID = ? AND U.ID = ?",
					DbUtils.MakeGuidInParam("ID", newID), DbUtils.MakeNVarCharInParam("OutOfPositionType", type, 50),
					DbUtils.MakeDateTimeInParam("BeginDate", DateTime.Now), DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("UnitID", unitID));
				DbUtils.RunCommand("UPDATE HM_EM_OutOfPositionManageUnit SET IsCurStatus = 0, EndDate = ? WHERE EM_ID = ? AND IsCurStatus = 1 AND ID <> ?",
					DbUtils.MakeDateTimeInParam("EndDate", DateTime.Now), DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("ID", newID));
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
