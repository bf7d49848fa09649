using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MessageSystemDB
{
	/// <summary>
	/// 公告栏（MS_CompanyBulletin：ID、SenderID、Subject、Body、ExpiryTime、Importance、Sent 已发布 1/编写中 0、
	/// SentOn、CreationTime、LastModificationTime）。
	/// </summary>
	public class CompanyBulletinDB : RowDB
	{
		private CompanyBulletinDB()
		{
		}

		private static object Column(Guid id, string column)
		{
			return DbUtils.RunScalarCommand("SELECT " + column + " FROM MS_CompanyBulletin WHERE ID = ?", P("ID", id));
		}

		private static void SetColumn(Guid id, string column, IDbDataParameter value)
		{
			DbUtils.RunCommand("UPDATE MS_CompanyBulletin SET " + column + " = ? WHERE ID = ?", value, P("ID", id));
		}

		/// <summary>新建公告（编写中），返回其ID</summary>
		public static Guid CreateCompanyBulletin(Guid senderID, string subject, string body, DateTime expiryTime, short importance)
		{
			Guid id = Guid.NewGuid();
			DateTime now = DateTime.Now;
			DbUtils.RunCommand(@"INSERT INTO MS_CompanyBulletin (ID, SenderID, Subject, Body, ExpiryTime, Importance, Sent, CreationTime, LastModificationTime)
					VALUES (?, ?, ?, ?, ?, ?, 0, ?, ?)",
				P("ID", id), P("SenderID", senderID), P("Subject", subject), DbUtils.MakeTextInParam("Body", body),
				DbUtils.MakeDateTimeInParam("ExpiryTime", expiryTime), DbUtils.MakeInt16InParam("Importance", importance),
				P("CreationTime", now), P("LastModificationTime", now));
			return id;
		}

		public static void Delete(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM MS_CompanyBulletin WHERE ID = ?", P("ID", id));
		}

		public static Guid GetSenderID(Guid id) { return DbUtils.GetGuidValue(Column(id, "SenderID")); }
		public static string GetSubject(Guid id) { return DbUtils.GetStringValue(Column(id, "Subject")); }
		public static string GetBody(Guid id) { return DbUtils.GetStringValue(Column(id, "Body")); }
		public static DateTime GetSentOnTime(Guid id) { return DbUtils.GetDateTimeValue(Column(id, "SentOn")); }
		public static DateTime GetCreationTime(Guid id) { return DbUtils.GetDateTimeValue(Column(id, "CreationTime")); }
		public static DateTime GetLastModificationTime(Guid id) { return DbUtils.GetDateTimeValue(Column(id, "LastModificationTime")); }
		public static short GetImportance(Guid id) { return (short)DbUtils.GetInt32Value(Column(id, "Importance"), 0); }
		public static short GetSent(Guid id) { return (short)DbUtils.GetInt32Value(Column(id, "Sent"), 0); }

		public static void SetSubject(Guid id, string subject) { SetColumn(id, "Subject", P("Subject", subject)); }
		public static void SetBody(Guid id, string body) { SetColumn(id, "Body", DbUtils.MakeTextInParam("Body", body)); }
		public static void SetSentOn(Guid id, DateTime sentOn) { SetColumn(id, "SentOn", P("SentOn", sentOn)); }
		public static void SetLastModificationTime(Guid id, DateTime time) { SetColumn(id, "LastModificationTime", P("LastModificationTime", time)); }
		public static void SetImportance(Guid id, short importance) { SetColumn(id, "Importance", DbUtils.MakeInt16InParam("Importance", importance)); }
		public static void SetSent(Guid id, bool sent) { SetColumn(id, "Sent", DbUtils.MakeInt16InParam("Sent", (short)(sent ? 1 : 0))); }
	}

	/// <summary>
	/// 公告列表：第一列为公告ID。
	/// </summary>
	public class CompanyBulletinColllectionDB : RowDB
	{
		private CompanyBulletinColllectionDB()
		{
		}

		/// <summary>已发布（1）或编写中（0）的公告，新的在前</summary>
		public static DataTable GetCompanyBulletinCollection(int ifSent)
		{
			return Select("SELECT ID FROM MS_CompanyBulletin WHERE Sent = ? ORDER BY SentOn DESC, CreationTime DESC",
				DbUtils.MakeInt16InParam("Sent", (short)ifSent));
		}

		/// <summary>全部公告，新的在前</summary>
		public static DataTable GetCompanyBulletinCollection()
		{
			return Select("SELECT ID FROM MS_CompanyBulletin ORDER BY CreationTime DESC");
		}
	}
}
