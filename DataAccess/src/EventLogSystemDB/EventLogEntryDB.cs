using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.EventLogSystemDB
{
	/// <summary>
	/// 日志项（HRMS_EventLogEntries）的数据访问。读出的列依次为
	/// ID, UserAccount, EventLogID, Category, EntryType, Message, Source, TimeGenerated, TimeWritten（门面按序号读取）。
	/// </summary>
	public class EventLogEntryDB
	{
		internal const string SelectColumns =
			"ID, UserAccount, EventLogID, Category, EntryType, Message, Source, TimeGenerated, TimeWritten";

		private EventLogEntryDB()
		{
		}

		#region WriteEntry

		public static Guid WriteEntry(Guid eventLogID, int entryType, string message, string sourceName, DateTime timeGenerated)
		{
			return WriteEntry(eventLogID, entryType, null, message, sourceName, timeGenerated);
		}

		/// <summary>
		/// 写入一个日志项，写入时间取当前时间，返回新项的ID。
		/// </summary>
		public static Guid WriteEntry(Guid eventLogID, int entryType, string userAccount, string message, string sourceName, DateTime timeGenerated)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(
				"INSERT INTO HRMS_EventLogEntries (ID, UserAccount, EventLogID, Category, EntryType, Message, Source, TimeGenerated, TimeWritten) " +
				"VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				DbUtils.MakeNVarCharInParam("UserAccount", userAccount, 50),
				DbUtils.MakeGuidInParam("EventLogID", eventLogID),
				DbUtils.MakeNVarCharInParam("Category", string.Empty, 50),
				DbUtils.MakeInt32InParam("EntryType", entryType),
				DbUtils.MakeTextInParam("Message", message == null ? string.Empty : message),
				DbUtils.MakeNVarCharInParam("Source", sourceName == null ? string.Empty : sourceName, 255),
				DbUtils.MakeDateTimeInParam("TimeGenerated", timeGenerated),
				DbUtils.MakeDateTimeInParam("TimeWritten", DateTime.Now));
			return id;
		}

		#endregion

		#region GetEventLogEntryList

		public static IDataReader GetEventLogEntryList()
		{
			IDataReader reader;
			DbUtils.RunSelectCommand("SELECT " + SelectColumns + " FROM HRMS_EventLogEntries ORDER BY TimeGenerated DESC", out reader);
			return reader;
		}

		public static IDataReader GetEventLogEntryList(Guid eventLogID)
		{
			IDataReader reader;
			DbUtils.RunSelectCommand("SELECT " + SelectColumns + " FROM HRMS_EventLogEntries WHERE EventLogID = ? ORDER BY TimeGenerated DESC",
				out reader, DbUtils.MakeGuidInParam("EventLogID", eventLogID));
			return reader;
		}

		public static IDataReader GetEventLogEntryList(int maxReturn)
		{
			IDataReader reader;
			DbUtils.RunSelectCommand("SELECT TOP " + maxReturn.ToString() + " " + SelectColumns + " FROM HRMS_EventLogEntries ORDER BY TimeGenerated DESC", out reader);
			return reader;
		}

		/// <summary>
		/// searchOption 是页面拼好的条件表达式，原样放入 WHERE。
		/// </summary>
		public static IDataReader GetEventLogEntryList(int maxReturn, string searchOption)
		{
			IDataReader reader;
			DbUtils.RunSelectCommand("SELECT TOP " + maxReturn.ToString() + " " + SelectColumns + " FROM HRMS_EventLogEntries WHERE " + searchOption +
				" ORDER BY TimeGenerated DESC", out reader);
			return reader;
		}

		public static IDataReader GetEventLogEntryList(int maxReturn, DateTime afterDate)
		{
			IDataReader reader;
			DbUtils.RunSelectCommand("SELECT TOP " + maxReturn.ToString() + " " + SelectColumns + " FROM HRMS_EventLogEntries WHERE TimeGenerated > ? ORDER BY TimeGenerated DESC",
				out reader, DbUtils.MakeDateTimeInParam("TimeGenerated", afterDate));
			return reader;
		}

		#endregion

		#region Clear

		public static void ClearAll()
		{
			DbUtils.RunCommand("DELETE FROM HRMS_EventLogEntries");
		}

		public static void ClearEntry(Guid eventLogID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_EventLogEntries WHERE EventLogID = ?", DbUtils.MakeGuidInParam("EventLogID", eventLogID));
		}

		#endregion
	}

	/// <summary>
	/// 以 DataTable 返回日志项。
	/// </summary>
	public class EventLogEntryDBInfo
	{
		public DataTable GetEventLogEntry(Guid entryID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT " + EventLogEntryDB.SelectColumns + " FROM HRMS_EventLogEntries WHERE ID = ?",
				out dataTable, DbUtils.MakeGuidInParam("ID", entryID));
			return dataTable;
		}

		public DataTable GetEventLogEntryListByDataTable(int maxReturn)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT TOP " + maxReturn.ToString() + " A.ID, A.UserAccount, A.EventLogID, A.Category, A.EntryType, A.Message, A.Source, " +
				"A.TimeGenerated, A.TimeWritten, B.Name AS EventLogName FROM HRMS_EventLogEntries A INNER JOIN HRMS_EventLogs B ON A.EventLogID = B.ID " +
				"ORDER BY A.TimeGenerated DESC", out dataTable);
			return dataTable;
		}
	}
}
