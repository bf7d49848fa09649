using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MessageSystemDB
{
	/// <summary>
	/// 收件人列表（MS_RecipientList：FID 自增、FCategoryID 列表类型、FOwnerID 列表所属、FRecipientID 收件人、FSenderID 发件人）。
	/// 多个ID以逗号分隔传入。
	/// </summary>
	public class RecipientListDB : EntityDB
	{
		private static RecipientListDB s_instance;

		private RecipientListDB() : base("MS_RecipientList", "FID")
		{
		}

		public static RecipientListDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new RecipientListDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 空表：FID 由数据库生成，插入时不写。
		/// </summary>
		public new DataTable EmptyTable
		{
			get
			{
				DataTable table = base.EmptyTable;
				table.Columns["FID"].AutoIncrement = true;
				return table;
			}
		}

		private static IDbDataParameter[] Ids(string name, string ids, out string marks)
		{
			ArrayList prams = new ArrayList();
			foreach (string id in (ids ?? string.Empty).Split(','))
			{
				if (id.Trim().Length > 0)
					prams.Add(id.Trim());
			}
			string[] list = new string[prams.Count];
			IDbDataParameter[] result = new IDbDataParameter[prams.Count];
			for (int i = 0; i < prams.Count; i++)
			{
				list[i] = "?";
				result[i] = DbUtils.MakeInt32InParam(name, int.Parse((string)prams[i]));
			}
			marks = list.Length == 0 ? "NULL" : string.Join(", ", list);
			return result;
		}

		public void AddRecipient(int category, Guid ownerID, Guid recipientID, Guid senderID)
		{
			DbUtils.RunCommand("INSERT INTO MS_RecipientList (FCategoryID, FOwnerID, FRecipientID, FSenderID) VALUES (?, ?, ?, ?)",
				DbUtils.MakeInt32InParam("FCategoryID", category), DbUtils.MakeGuidInParam("FOwnerID", ownerID),
				DbUtils.MakeGuidInParam("FRecipientID", recipientID),
				senderID == Guid.Empty ? DbUtils.MakeGuidInParam("FSenderID") : DbUtils.MakeGuidInParam("FSenderID", senderID));
		}

		/// <summary>把逗号分隔的各收件人加入列表（无发件人）</summary>
		public void AddRecipient(int category, Guid ownerID, string recipientIDs)
		{
			foreach (string id in (recipientIDs ?? string.Empty).Split(','))
			{
				if (id.Trim().Length > 0)
					AddRecipient(category, ownerID, new Guid(id.Trim()), Guid.Empty);
			}
		}

		public void DeleteRecipient(int category, Guid ownerID)
		{
			DbUtils.RunCommand("DELETE FROM MS_RecipientList WHERE FCategoryID = ? AND FOwnerID = ?",
				DbUtils.MakeInt32InParam("FCategoryID", category), DbUtils.MakeGuidInParam("FOwnerID", ownerID));
		}

		public void DeleteRecipient(int category, Guid ownerID, Guid recipientID)
		{
			DbUtils.RunCommand("DELETE FROM MS_RecipientList WHERE FCategoryID = ? AND FOwnerID = ? AND FRecipientID = ?",
				DbUtils.MakeInt32InParam("FCategoryID", category), DbUtils.MakeGuidInParam("FOwnerID", ownerID),
				DbUtils.MakeGuidInParam("FRecipientID", recipientID));
		}

		public void DeleteRecipient(int category, Guid ownerID, string recipientIDs)
		{
			foreach (string id in (recipientIDs ?? string.Empty).Split(','))
			{
				if (id.Trim().Length > 0)
					DeleteRecipient(category, ownerID, new Guid(id.Trim()));
			}
		}

		/// <summary>按逗号分隔的各行 FID 删除</summary>
		public void DeleteRecipient(string IDs)
		{
			string marks;
			IDbDataParameter[] prams = Ids("FID", IDs, out marks);
			DbUtils.RunCommand("DELETE FROM MS_RecipientList WHERE FID IN (" + marks + ")", prams);
		}

		/// <summary>列表的各行（可交给 Save 写回）</summary>
		public DataTable GetRecipient(int category, Guid ownerID)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM MS_RecipientList WHERE FCategoryID = ? AND FOwnerID = ? ORDER BY FID", out table,
				DbUtils.MakeInt32InParam("FCategoryID", category), DbUtils.MakeGuidInParam("FOwnerID", ownerID));
			return table;
		}

		/// <summary>按逗号分隔的各行 FID 取列表的行</summary>
		public DataTable GetRecipient(string IDs)
		{
			string marks;
			IDbDataParameter[] prams = Ids("FID", IDs, out marks);
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM MS_RecipientList WHERE FID IN (" + marks + ") ORDER BY FID", out table, prams);
			return table;
		}
	}
}
