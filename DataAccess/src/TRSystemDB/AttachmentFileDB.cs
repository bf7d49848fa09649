using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 教材的附件（HR_TR_AttachmentFile：ID, MaterialID, Name, FileName, ContentType, FileSize, Content, UploadDate）。
	/// </summary>
	public class AttachmentFileDB : BaseDB
	{
		private static AttachmentFileDB s_instance;

		private AttachmentFileDB() : base("HR_TR_AttachmentFile")
		{
		}

		public static AttachmentFileDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new AttachmentFileDB();
				return s_instance;
			}
		}

		/// <summary>经给定连接取一个附件。</summary>
		public static DataTable GetData(Guid id, string connectString)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM HR_TR_AttachmentFile WHERE ID = ?", connectString, out table, P("ID", id));
			return table;
		}

		/// <summary>名称是否已被另一附件（ID 不同）使用。</summary>
		public static bool IsNameExist(string id, string name)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_AttachmentFile WHERE Name = ? AND ID <> ?", P("Name", name), G("ID", id)) > 0;
		}

		/// <summary>新增附件（新 ID，上传时间为当前时间）。</summary>
		public static void Save(string name, string fileName, byte[] content, string contentType, int fileSize, Guid materialId)
		{
			Run(@"INSERT INTO HR_TR_AttachmentFile (ID, MaterialID, Name, FileName, ContentType, FileSize, Content, UploadDate)
					VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("MaterialID", materialId), P("Name", name), P("FileName", fileName), P("ContentType", contentType),
				P("FileSize", fileSize), DbUtils.MakeLongVarBinaryInParam("Content", content), P("UploadDate", DateTime.Now));
		}

		public static new void Delete(string id)
		{
			Run("DELETE FROM HR_TR_AttachmentFile WHERE ID = ?", G("ID", id));
		}

		public static void DeleteFileByMaterial(string materialId)
		{
			Run("DELETE FROM HR_TR_AttachmentFile WHERE MaterialID = ?", G("MaterialID", materialId));
		}

		/// <summary>教材的附件（不含文件内容）。</summary>
		public static DataTable GetListByMaterial(string materialId)
		{
			return Select(@"SELECT ID, Name, FileName, ContentType, FileSize, MaterialID, UploadDate FROM HR_TR_AttachmentFile
					WHERE MaterialID = ? ORDER BY Name", G("MaterialID", materialId));
		}
	}
}
