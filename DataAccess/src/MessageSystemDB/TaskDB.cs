using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MessageSystemDB
{
	/// <summary>
	/// 任务（便签）（MS_Task：ID、FolderID、Subject、Body、Complete、CreationTime、DateCompleted、LastModificationTime、
	/// UnRead、DueDate、StartDate、ReminderTime、ActualWork/TotalWork（TimeSpan 的 Ticks）、CategoryID、Importance、
	/// IsConflict、IsRecurring、NoAging、OwnerID、PercentComplete、TaskResponse、TaskStatus、TeamTask）
	/// 与任务的收件人（MS_Task_Recipients：TaskID、UserID）。每次修改都记下 LastModificationTime。
	/// </summary>
	public class TaskDB : RowDB
	{
		private TaskDB()
		{
		}

		private static object Column(Guid id, string column)
		{
			return DbUtils.RunScalarCommand("SELECT " + column + " FROM MS_Task WHERE ID = ?", P("ID", id));
		}

		private static void SetColumn(Guid id, string column, IDbDataParameter value)
		{
			DbUtils.RunCommand("UPDATE MS_Task SET " + column + " = ?, LastModificationTime = ? WHERE ID = ?",
				value, P("LastModificationTime", DateTime.Now), P("ID", id));
		}

		private static bool GetBool(Guid id, string column) { return DbUtils.GetBooleanValue(Column(id, column), false); }
		private static void SetBool(Guid id, string column, bool value) { SetColumn(id, column, DbUtils.MakeBitInParam(column, value)); }
		private static short GetShort(Guid id, string column) { return (short)DbUtils.GetInt32Value(Column(id, column), 0); }
		private static void SetShort(Guid id, string column, short value) { SetColumn(id, column, DbUtils.MakeInt16InParam(column, value)); }
		private static DateTime GetDate(Guid id, string column) { return DbUtils.GetDateTimeValue(Column(id, column)); }
		private static void SetDate(Guid id, string column, DateTime value) { SetColumn(id, column, P(column, value)); }

		private static TimeSpan GetSpan(Guid id, string column)
		{
			object value = Column(id, column);
			return value == null || value is DBNull ? TimeSpan.Zero : TimeSpan.FromTicks(Convert.ToInt64(value));
		}

		private static void SetSpan(Guid id, string column, TimeSpan value)
		{
			SetColumn(id, column, DbUtils.MakeInt64InParam(column, value.Ticks));
		}

		/// <summary>在文件夹中新建任务，返回其ID</summary>
		public static Guid CreateTask(string subject, string body, Guid folderID)
		{
			Guid id = Guid.NewGuid();
			DateTime now = DateTime.Now;
			DbUtils.RunCommand(@"INSERT INTO MS_Task (ID, FolderID, Subject, Body, CreationTime, LastModificationTime, UnRead)
					VALUES (?, ?, ?, ?, ?, ?, ?)",
				P("ID", id), P("FolderID", folderID), P("Subject", subject), DbUtils.MakeTextInParam("Body", body),
				P("CreationTime", now), P("LastModificationTime", now), DbUtils.MakeBitInParam("UnRead", true));
			return id;
		}

		public static Guid GetFolderID(Guid id) { return DbUtils.GetGuidValue(Column(id, "FolderID")); }
		public static void SetParentID(Guid id, Guid folderID) { SetColumn(id, "FolderID", P("FolderID", folderID)); }
		public static string GetSubject(Guid id) { return DbUtils.GetStringValue(Column(id, "Subject")); }
		public static void SetSubject(Guid id, string subject) { SetColumn(id, "Subject", P("Subject", subject)); }
		public static Guid GetCategoryID(Guid id) { return DbUtils.GetGuidValue(Column(id, "CategoryID")); }
		public static void SetCategoryID(Guid id, Guid categoryID) { SetColumn(id, "CategoryID", P("CategoryID", categoryID)); }
		public static Guid GetOwnerID(Guid id) { return DbUtils.GetGuidValue(Column(id, "OwnerID")); }
		public static void SetOwnerID(Guid id, Guid ownerID) { SetColumn(id, "OwnerID", P("OwnerID", ownerID)); }

		public static bool GetComplete(Guid id) { return GetBool(id, "Complete"); }
		public static void SetComplete(Guid id, bool value) { SetBool(id, "Complete", value); }
		public static bool GetUnRead(Guid id) { return GetBool(id, "UnRead"); }
		public static void SetUnRead(Guid id, bool value) { SetBool(id, "UnRead", value); }
		public static bool GetIsConflict(Guid id) { return GetBool(id, "IsConflict"); }
		public static void SetIsConflict(Guid id, bool value) { SetBool(id, "IsConflict", value); }
		public static bool GetIsRecurring(Guid id) { return GetBool(id, "IsRecurring"); }
		public static void SetIsRecurring(Guid id, bool value) { SetBool(id, "IsRecurring", value); }
		public static bool GetNoAging(Guid id) { return GetBool(id, "NoAging"); }
		public static void SetNoAging(Guid id, bool value) { SetBool(id, "NoAging", value); }
		public static bool GetTeamTask(Guid id) { return GetBool(id, "TeamTask"); }
		public static void SetTeamTask(Guid id, bool value) { SetBool(id, "TeamTask", value); }

		public static DateTime GetCreationTime(Guid id) { return GetDate(id, "CreationTime"); }
		public static DateTime GetLastModificationTime(Guid id) { return GetDate(id, "LastModificationTime"); }
		public static DateTime GetDateCompleted(Guid id) { return GetDate(id, "DateCompleted"); }
		public static void SetDateCompleted(Guid id, DateTime value) { SetDate(id, "DateCompleted", value); }
		public static DateTime GetDueDate(Guid id) { return GetDate(id, "DueDate"); }
		public static void SetDueDate(Guid id, DateTime value) { SetDate(id, "DueDate", value); }
		public static DateTime GetStartDate(Guid id) { return GetDate(id, "StartDate"); }
		public static void SetStartDate(Guid id, DateTime value) { SetDate(id, "StartDate", value); }
		public static DateTime GetReminderTime(Guid id) { return GetDate(id, "ReminderTime"); }
		public static void SetReminderTime(Guid id, DateTime value) { SetDate(id, "ReminderTime", value); }

		public static short GetImportance(Guid id) { return GetShort(id, "Importance"); }
		public static void SetImportance(Guid id, short value) { SetShort(id, "Importance", value); }
		public static short GetPercentComplete(Guid id) { return GetShort(id, "PercentComplete"); }
		public static void SetPercentComplete(Guid id, short value) { SetShort(id, "PercentComplete", value); }
		public static short GetTaskResponse(Guid id) { return GetShort(id, "TaskResponse"); }
		public static void SetTaskResponse(Guid id, short value) { SetShort(id, "TaskResponse", value); }
		public static short GetTaskStatus(Guid id) { return GetShort(id, "TaskStatus"); }
		public static void SetTaskStatus(Guid id, short value) { SetShort(id, "TaskStatus", value); }

		public static TimeSpan GetActualWork(Guid id) { return GetSpan(id, "ActualWork"); }
		public static void SetActualWork(Guid id, TimeSpan value) { SetSpan(id, "ActualWork", value); }
		public static TimeSpan GetTotalWork(Guid id) { return GetSpan(id, "TotalWork"); }
		public static void SetTotalWork(Guid id, TimeSpan value) { SetSpan(id, "TotalWork", value); }

		/// <summary>任务的收件人（HRMS_Users 的行）</summary>
		public static DataTable GetRecipients(Guid id)
		{
			return Select("SELECT U.* FROM HRMS_Users U INNER JOIN MS_Task_Recipients R ON R.UserID = U.ID WHERE R.TaskID = ?", P("TaskID", id));
		}
	}

	/// <summary>
	/// 任务文件夹中的任务（MS_Task.FolderID）。
	/// </summary>
	public class TaskFolderDB : RowDB
	{
		private TaskFolderDB()
		{
		}

		/// <summary>文件夹中的任务（ID），先建的在前</summary>
		public static DataTable GetTasks(Guid folderID)
		{
			return Select("SELECT ID FROM MS_Task WHERE FolderID = ? ORDER BY CreationTime", P("FolderID", folderID));
		}
	}
}
