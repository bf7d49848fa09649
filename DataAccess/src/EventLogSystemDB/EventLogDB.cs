using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.EventLogSystemDB
{
	/// <summary>
	/// 事件日志（HRMS_EventLogs）的数据访问。
	/// </summary>
	public class EventLogDB
	{
		private EventLogDB()
		{
		}

		/// <summary>
		/// 按名称取日志ID，没有时返回 Guid.Empty。
		/// </summary>
		public static Guid GetID(string eventLogName)
		{
			object o = DbUtils.RunScalarCommand("SELECT ID FROM HRMS_EventLogs WHERE Name = ?",
				DbUtils.MakeNVarCharInParam("Name", eventLogName, 50));
			return DbUtils.GetGuidValue(o);
		}

		public static bool Exists(Guid eventLogID)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_EventLogs WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", eventLogID));
			return DbUtils.GetInt32Value(o) > 0;
		}

		public static bool Exists(string eventLogName)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_EventLogs WHERE Name = ?",
				DbUtils.MakeNVarCharInParam("Name", eventLogName, 50));
			return DbUtils.GetInt32Value(o) > 0;
		}

		/// <summary>
		/// 新建一个日志并返回其ID。
		/// </summary>
		public static Guid CreateEventLog(string eventLogName, int logType, string sourceName)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HRMS_EventLogs (ID, Name, LogType, Source) VALUES (?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeNVarCharInParam("Name", eventLogName, 50),
				DbUtils.MakeInt32InParam("LogType", logType),
				DbUtils.MakeNVarCharInParam("Source", sourceName, 255));
			return id;
		}

		/// <summary>
		/// 删除日志及其日志项；日志不存在时返回 false。
		/// </summary>
		public static bool DeleteEventLog(string eventLogName)
		{
			Guid id = GetID(eventLogName);
			if (id == Guid.Empty)
				return false;
			DbUtils.RunCommand("DELETE FROM HRMS_EventLogEntries WHERE EventLogID = ?", DbUtils.MakeGuidInParam("EventLogID", id));
			DbUtils.RunCommand("DELETE FROM HRMS_EventLogs WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
			return true;
		}

		/// <summary>
		/// 日志中的日志项数。
		/// </summary>
		public static int GetNumber(Guid eventLogID)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_EventLogEntries WHERE EventLogID = ?",
				DbUtils.MakeGuidInParam("EventLogID", eventLogID));
			return DbUtils.GetInt32Value(o);
		}

		public static int GetLogType(Guid eventLogID)
		{
			object o = DbUtils.RunScalarCommand("SELECT LogType FROM HRMS_EventLogs WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", eventLogID));
			return DbUtils.GetInt32Value(o);
		}

		public static string GetSourceName(Guid eventLogID)
		{
			object o = DbUtils.RunScalarCommand("SELECT Source FROM HRMS_EventLogs WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", eventLogID));
			return DbUtils.GetStringValue(o);
		}
	}
}
