using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 员工的职位属性历史（HR_EM_PositionPropertyHistory：ID、EM_ID、FPositionID、FPositionName、FPositionPropertyID、
	/// FUnitID、FUnitFullName、FRemark、FBeginDate、FEndDate、FRecordSource 来源业务、IsDefaultSingletonValue 当前记录）。
	/// </summary>
	public class PositionPropertyHistoryDB : EntityDB
	{
		private static PositionPropertyHistoryDB s_instance;

		private PositionPropertyHistoryDB() : base("HR_EM_PositionPropertyHistory", "ID")
		{
		}

		public static PositionPropertyHistoryDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PositionPropertyHistoryDB();
				return s_instance;
			}
		}
			/// <summary>
		/// 以逗号分隔的ID列表对应的 "ID IN (?, ?, …)" 条件与参数。
		/// </summary>
		private static string InIds(string selectedIds, out IDbDataParameter[] prams)
		{
			string[] ids = selectedIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			StringBuilder sql = new StringBuilder("H.ID IN (");
			prams = new IDbDataParameter[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				sql.Append(i == 0 ? "?" : ", ?");
				prams[i] = DbUtils.MakeGuidInParam("ID" + i, new Guid(ids[i].Trim()));
			}
			return ids.Length == 0 ? "1 = 0" : sql.Append(")").ToString();
		}

		/// <summary>
		/// 所选记录中是否有不能删除的：员工当前的职位属性记录（IsDefaultSingletonValue）。
		/// </summary>
		public bool IsExistUnableDeletedRecord(string selectedIds)
		{
			IDbDataParameter[] prams;
			string where = InIds(selectedIds, out prams);
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_EM_PositionPropertyHistory H WHERE "
				+ where + " AND H.IsDefaultSingletonValue = TRUE", prams), 0) > 0;
		}

		/// <summary>
		/// 删除所选记录中可以删除的（非当前记录）。
		/// </summary>
		public void DeleteSelectedRecord(string selectedIds)
		{
			IDbDataParameter[] prams;
			string where = InIds(selectedIds, out prams);
			DbUtils.RunCommand("DELETE FROM HR_EM_PositionPropertyHistory H WHERE " + where + " AND H.IsDefaultSingletonValue = FALSE", prams);
		}

		/// <summary>
		/// 所选记录的职位类型名称（name）与起止日期（FBeginDate、FEndDate）。
		/// </summary>
		public DataTable GetPositionTypeProperty(string selectedIds)
		{
			IDbDataParameter[] prams;
			string where = InIds(selectedIds, out prams);
			DataTable table;
			DbUtils.RunSelectCommand(@"SELECT H.ID, T.Name AS name, H.FBeginDate, H.FEndDate FROM HR_EM_PositionPropertyHistory H
					LEFT OUTER JOIN ORG_PositionType T ON T.ID = CAST(H.FPositionPropertyID AS varchar(50))
					WHERE " + where + " ORDER BY H.FBeginDate", out table, prams);
			return table;
		}

		/// <summary>
		/// 职位类型年限：员工在当前职位类型上各段任职的年数之和（未结束的一段算到今天），保留一位小数。
		/// </summary>
		public decimal CalculatePositionPropertyLongevity(Guid empId)
		{
			DataTable table;
			DbUtils.RunSelectCommand(@"SELECT H.FBeginDate, H.FEndDate FROM HR_EM_PositionPropertyHistory H
					WHERE H.EM_ID = ? AND H.FPositionPropertyID = (SELECT C.FPositionPropertyID FROM HR_EM_PositionPropertyHistory C
						WHERE C.EM_ID = ? AND C.IsDefaultSingletonValue = TRUE ORDER BY C.FBeginDate DESC LIMIT 1)",
				out table, DbUtils.MakeGuidInParam("EM_ID", empId), DbUtils.MakeGuidInParam("EM_ID2", empId));
			double days = 0;
			foreach (DataRow row in table.Rows)
			{
				if (Convert.IsDBNull(row["FBeginDate"]))
					continue;
				DateTime end = Convert.IsDBNull(row["FEndDate"]) ? DateTime.Today : (DateTime)row["FEndDate"];
				days += Math.Max(0, (end - (DateTime)row["FBeginDate"]).TotalDays);
			}
			return Math.Round((decimal)(days / 365), 1);
		}

		/// <summary>
		/// 改写员工在某职位上仍未结束的职位属性记录的开始日期。
		/// </summary>
		public void UpdateBeginDate(Guid empId, Guid positionId, DateTime beginDate)
		{
			DbUtils.RunCommand("UPDATE HR_EM_PositionPropertyHistory SET FBeginDate = ? WHERE EM_ID = ? AND FPositionID = ? AND FEndDate IS NULL",
				DbUtils.MakeDateTimeInParam("FBeginDate", beginDate), DbUtils.MakeGuidInParam("EM_ID", empId),
				DbUtils.MakeGuidInParam("FPositionID", positionId));
		}
	}
}
