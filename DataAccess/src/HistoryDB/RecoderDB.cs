using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HistoryDB
{
	/// <summary>
	/// 历史记录（ORG_Record_Info：ID、Type 记录类型、SourceID 事件源、SourceName 事件源路径、Description 记录的 XML、
	/// CreateDate、Operator、PlanStatus 记录时的人力规划状态）与任职信息（HM_EM_PositionHistory）。
	/// 与桌面端数据访问（016 RecoderInfo、RecoderUpdate）读写同样的表与列。
	/// </summary>
	public class RecoderDB : RowDB
	{
		public RecoderDB()
		{
		}

		/// <summary>
		/// 某一事件源某一类型的记录，按创建时间先后。
		/// </summary>
		public static DataTable List(int type, Guid sourceId)
		{
			return Select("SELECT * FROM ORG_Record_Info WHERE SourceID = ? AND Type = ? ORDER BY CreateDate",
				P("SourceID", sourceId), P("Type", type));
		}

		/// <summary>
		/// 执行门面给出的查询；空串不查询，返回空表。
		/// </summary>
		public static DataTable LoadData(string sql)
		{
			if (sql == null || sql.Length == 0)
				return new DataTable();
			return Select(sql);
		}

		public static Guid Create(int type, Guid sourceId, string sourceName, Guid operatorID, string xmlData, DateTime createDate, string planStatus)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO ORG_Record_Info (ID, Type, SourceID, SourceName, Description, CreateDate, Operator, PlanStatus)
					VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
				P("ID", id), P("Type", type), P("SourceID", sourceId), P("SourceName", sourceName ?? ""),
				DbUtils.MakeTextInParam("Description", xmlData ?? ""), P("CreateDate", createDate), P("Operator", operatorID),
				P("PlanStatus", DbUtils.GetInt32Value(planStatus == null || planStatus.Length == 0 ? "0" : planStatus, 0)));
			return id;
		}

		/// <summary>
		/// 改写记录的内容；createDate 为 DateTime.MinValue 时保留原创建时间。
		/// </summary>
		public static void Update(Guid id, DateTime createDate, string xmlData)
		{
			if (createDate != DateTime.MinValue)
				DbUtils.RunCommand("UPDATE ORG_Record_Info SET Description = ?, CreateDate = ? WHERE ID = ?",
					DbUtils.MakeTextInParam("Description", xmlData ?? ""), P("CreateDate", createDate), P("ID", id));
			else
				DbUtils.RunCommand("UPDATE ORG_Record_Info SET Description = ? WHERE ID = ?",
					DbUtils.MakeTextInParam("Description", xmlData ?? ""), P("ID", id));
		}

		public static void Delete(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_Record_Info WHERE ID = ?", P("ID", id));
		}

		/// <summary>
		/// 员工进入职位的任职信息；正式状态（"1"）下先删去该员工原有的正式任职信息。
		/// </summary>
		public static Guid SaveData(Guid emId, string employeeName, Guid positionId, string fullName, DateTime entryDate, string status)
		{
			int planStatus = DbUtils.GetInt32Value(status == null || status.Length == 0 ? "0" : status, 0);
			if (planStatus == 1)
				DbUtils.RunCommand("DELETE FROM HM_EM_PositionHistory WHERE EM_ID = ? AND PlanEnableStatus = 1", P("EM_ID", emId));
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO HM_EM_PositionHistory (ID, EM_ID, EmployeeName, PositionID, PositionName, BeginDate, PlanEnableStatus)
					VALUES (?, ?, ?, ?, ?, ?, ?)",
				P("ID", id), P("EM_ID", emId), P("EmployeeName", employeeName ?? ""), P("PositionID", positionId),
				P("PositionName", fullName ?? ""), P("BeginDate", entryDate), P("PlanEnableStatus", planStatus));
			return id;
		}

		/// <summary>
		/// 员工离开职位：正式状态下结束仍未结束的任职信息，否则改写该职位所有任职信息的结束日期。
		/// </summary>
		public static void UpdateData(Guid emId, string employeeName, Guid positionId, string fullName, string status, DateTime date)
		{
			string sql = status == "1"
				? "UPDATE HM_EM_PositionHistory SET EndDate = ? WHERE EM_ID = ? AND PositionID = ? AND EndDate IS NULL"
				: "UPDATE HM_EM_PositionHistory SET EndDate = ? WHERE EM_ID = ? AND PositionID = ?";
			DbUtils.RunCommand(sql, P("EndDate", date), P("EM_ID", emId), P("PositionID", positionId));
		}
	}
}
