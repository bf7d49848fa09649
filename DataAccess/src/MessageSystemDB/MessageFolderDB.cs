using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MessageSystemDB
{
	/// <summary>
	/// 消息文件夹（MS_MessageFolders：ID、ParentID 个人文件夹、Name、DisplayName）与文件夹中的消息
	/// （MS_User_Msgs：ID、FolderID、MsgID 指向 MS_Message、IsRead）。
	/// </summary>
	public class MessageFolderDB : RowDB
	{
		private MessageFolderDB()
		{
		}

		public static Guid CreateFolder(Guid parentID, string name, string displayName)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO MS_MessageFolders (ID, ParentID, Name, DisplayName) VALUES (?, ?, ?, ?)",
				P("ID", id), P("ParentID", parentID), P("Name", name), P("DisplayName", displayName));
			return id;
		}

		public static string GetName(Guid id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM MS_MessageFolders WHERE ID = ?", P("ID", id)));
		}

		public static void SetName(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE MS_MessageFolders SET Name = ? WHERE ID = ?", P("Name", name), P("ID", id));
		}

		public static string GetDisplayName(Guid id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT DisplayName FROM MS_MessageFolders WHERE ID = ?", P("ID", id)));
		}

		public static void SetDisplayName(Guid id, string displayName)
		{
			DbUtils.RunCommand("UPDATE MS_MessageFolders SET DisplayName = ? WHERE ID = ?", P("DisplayName", displayName), P("ID", id));
		}

		public static Guid GetParentID(Guid id)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ParentID FROM MS_MessageFolders WHERE ID = ?", P("ID", id)));
		}

		/// <summary>文件夹中的消息（ID 为 MS_Message 的ID），新的在前</summary>
		public static DataTable GetFolderMessages(Guid id)
		{
			return Select(@"SELECT M.ID, U.IsRead FROM MS_User_Msgs U INNER JOIN MS_Message M ON M.ID = U.MsgID
					WHERE U.FolderID = ? ORDER BY M.RecDate DESC", P("FolderID", id));
		}

		/// <summary>文件夹中未读的消息</summary>
		public static DataTable GetFolderNewMessages(Guid id)
		{
			return Select(@"SELECT M.ID, U.IsRead FROM MS_User_Msgs U INNER JOIN MS_Message M ON M.ID = U.MsgID
					WHERE U.FolderID = ? AND U.IsRead = 0 ORDER BY M.RecDate DESC", P("FolderID", id));
		}

		/// <summary>清空文件夹</summary>
		public static void Clean(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM MS_User_Msgs WHERE FolderID = ?", P("FolderID", id));
		}
	}

	/// <summary>
	/// 个人文件夹（MS_PersonalFolders：ID、UserID），其下的各文件夹按名称区分（InBox、OutBox、SentItems、DeletedItems、Drafts、Task）。
	/// </summary>
	public class PersonalFolderDB : RowDB
	{
		private PersonalFolderDB()
		{
		}

		/// <summary>用户的个人文件夹；没有时为 Guid.Empty。</summary>
		public static Guid GetPersonalFolder(Guid userID)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM MS_PersonalFolders WHERE UserID = ?", P("UserID", userID)));
		}

		public static Guid CreatePersonalFolder(Guid userID)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO MS_PersonalFolders (ID, UserID) VALUES (?, ?)", P("ID", id), P("UserID", userID));
			return id;
		}

		private static Guid Folder(Guid personalFolderID, string name)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM MS_MessageFolders WHERE ParentID = ? AND Name = ?",
				P("ParentID", personalFolderID), P("Name", name)));
		}

		public static Guid GetInbox(Guid id) { return Folder(id, "InBox"); }
		public static Guid GetOutbox(Guid id) { return Folder(id, "OutBox"); }
		public static Guid GetSentItems(Guid id) { return Folder(id, "SentItems"); }
		public static Guid GetDeletedItems(Guid id) { return Folder(id, "DeletedItems"); }
		public static Guid GetDrafts(Guid id) { return Folder(id, "Drafts"); }
		public static Guid GetTaskFolderID(Guid id) { return Folder(id, "Task"); }

		/// <summary>个人文件夹下的文件夹（ID、Name、DisplayName）</summary>
		public static DataTable GetSubFolders(Guid id)
		{
			return Select("SELECT ID, Name, DisplayName FROM MS_MessageFolders WHERE ParentID = ? ORDER BY Name", P("ParentID", id));
		}
	}

	/// <summary>
	/// 消息（MS_Message）的查询。
	/// </summary>
	public class MessageDB : RowDB
	{
		private MessageDB()
		{
		}

		/// <summary>用户某一天收到的消息</summary>
		public static DataTable GetUserOneDayMessages(Guid userID, DateTime day)
		{
			return Select("SELECT * FROM MS_Message WHERE RecieverID = ? AND RecDate >= ? AND RecDate < ? ORDER BY RecDate DESC",
				P("RecieverID", userID), P("From", day.Date), P("To", day.Date.AddDays(1)));
		}
	}
}
