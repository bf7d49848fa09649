using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 附件（HM_Accessories：ID、Name、CategoryID、ContentType、Content、Filename、CreateDate；职员照片另记 EM_ID）
	/// 与附件类别（HM_AccessoryCategories：ID、Name、ParentID）。
	/// </summary>
	public class AccessoryDB : RowDB
	{
		private AccessoryDB()
		{
		}

		private const string Columns = "ID, Name, CategoryID, ContentType, Filename, CreateDate, EM_ID";

		public static DataRow GetData(Guid id)
		{
			DataTable table = Select("SELECT " + Columns + " FROM HM_Accessories WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static DataRow GetData(Guid id, string connectString)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT " + Columns + " FROM HM_Accessories WHERE ID = ?", connectString, out table, P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static byte[] GetContent(Guid id)
		{
			object value = DbUtils.RunScalarCommand("SELECT Content FROM HM_Accessories WHERE ID = ?", P("ID", id));
			return value as byte[];
		}

		public static byte[] GetContent(Guid id, string connectString)
		{
			object value = DbUtils.RunScalarCommand("SELECT Content FROM HM_Accessories WHERE ID = ?", connectString, P("ID", id));
			return value as byte[];
		}

		public static bool Exists(string name)
		{
			return Count("SELECT COUNT(*) FROM HM_Accessories WHERE Name = ?", P("Name", name)) > 0;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HM_Accessories WHERE ID = ?", P("ID", id)) > 0;
		}

		public static Guid Create(string name, Guid categoryID, string contentType, byte[] content, string filename, DateTime createDate)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HM_Accessories (ID, Name, CategoryID, ContentType, Content, Filename, CreateDate) VALUES (?, ?, ?, ?, ?, ?, ?)",
				P("ID", id), P("Name", name), P("CategoryID", categoryID), P("ContentType", contentType),
				DbUtils.MakeLongVarBinaryInParam("Content", content), P("Filename", filename), P("CreateDate", createDate));
			return id;
		}

		/// <summary>职员照片：存到 HM_EM_Photos（照片的读取方从此表读内容、类型和文件名）</summary>
		public static Guid CreatePhoto(Guid empid, string contentType, byte[] content, DateTime createDate, string fileName)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HM_EM_Photos (ID, EM_ID, ContentType, Content, FileName, CreateDate) VALUES (?, ?, ?, ?, ?, ?)",
				P("ID", id), P("EM_ID", empid), P("ContentType", contentType),
				DbUtils.MakeLongVarBinaryInParam("Content", content), P("FileName", fileName), P("CreateDate", createDate));
			return id;
		}

		/// <summary>换职员照片（原照片删除）</summary>
		public static Guid UpdatePhoto(Guid empid, string contentType, byte[] content, DateTime createDate, string fileName)
		{
			DbUtils.RunCommand("DELETE FROM HM_EM_Photos WHERE EM_ID = ?", P("EM_ID", empid));
			return CreatePhoto(empid, contentType, content, createDate, fileName);
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HM_Accessories WHERE ID = ?", P("ID", id));
		}

		/// <summary>删除附件，并清除业务表中引用它的附件列（AccessoryID）</summary>
		public static void Drop(Guid id, string tableSysName)
		{
			DbUtils.RunCommand("UPDATE " + tableSysName + " SET AccessoryID = NULL WHERE AccessoryID = ?", P("AccessoryID", id));
			Drop(id);
		}

		public static void Update(Guid id, string name, Guid categoryID)
		{
			DbUtils.RunCommand("UPDATE HM_Accessories SET Name = ?, CategoryID = ? WHERE ID = ?", P("Name", name), P("CategoryID", categoryID), P("ID", id));
		}

		public static void Update(Guid id, string name, Guid categoryID, string contentType, byte[] content)
		{
			DbUtils.RunCommand("UPDATE HM_Accessories SET Name = ?, CategoryID = ?, ContentType = ?, Content = ? WHERE ID = ?",
				P("Name", name), P("CategoryID", categoryID), P("ContentType", contentType), DbUtils.MakeLongVarBinaryInParam("Content", content), P("ID", id));
		}

		public static void Update(Guid id, string name, Guid categoryID, string contentType, string filename, byte[] content)
		{
			DbUtils.RunCommand("UPDATE HM_Accessories SET Name = ?, CategoryID = ?, ContentType = ?, Filename = ?, Content = ? WHERE ID = ?",
				P("Name", name), P("CategoryID", categoryID), P("ContentType", contentType), P("Filename", filename),
				DbUtils.MakeLongVarBinaryInParam("Content", content), P("ID", id));
		}

		/// <summary>类别中的附件（不含照片）</summary>
		public static DataTable List()
		{
			return Select("SELECT " + Columns + " FROM HM_Accessories WHERE EM_ID IS NULL ORDER BY Name");
		}

		public static DataTable List(Guid categoryId)
		{
			return Select("SELECT " + Columns + " FROM HM_Accessories WHERE CategoryID = ? ORDER BY Name", P("CategoryID", categoryId));
		}

		/// <summary>
		/// 查询附件：keyword 为查询页面返回的“名称~类别~创建日期”（未选的条件为空），或只是名称；名称可含通配符 %
		/// </summary>
		public static DataTable GetSearchAccessories(string keyword)
		{
			string[] parts = (keyword + "~~").Split('~');
			string sql = "SELECT " + Columns + " FROM HM_Accessories WHERE EM_ID IS NULL AND (Name LIKE ? OR Filename LIKE ?)";
			System.Collections.ArrayList prams = new System.Collections.ArrayList();
			prams.Add(P("Name", "%" + parts[0] + "%"));
			prams.Add(P("Filename", "%" + parts[0] + "%"));
			if (parts[1].Length > 0)
			{
				sql += " AND CategoryID = ?";
				prams.Add(P("CategoryID", new Guid(parts[1])));
			}
			if (parts[2].Length > 0)
			{
				sql += " AND CreateDate >= ? AND CreateDate < ?";
				prams.Add(P("CreateDate", DateTime.Parse(parts[2]).Date));
				prams.Add(P("CreateDate2", DateTime.Parse(parts[2]).Date.AddDays(1)));
			}
			return Select(sql + " ORDER BY Name", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}
	}

	/// <summary>
	/// 附件类别（HM_AccessoryCategories：ID、Name、ParentID）。
	/// </summary>
	public class AccessoryCategoryDB : RowDB
	{
		private AccessoryCategoryDB()
		{
		}

		public static DataRow GetData(Guid id)
		{
			DataTable table = Select("SELECT * FROM HM_AccessoryCategories WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static bool Exists(string name)
		{
			return Count("SELECT COUNT(*) FROM HM_AccessoryCategories WHERE Name = ?", P("Name", name)) > 0;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HM_AccessoryCategories WHERE ID = ?", P("ID", id)) > 0;
		}

		/// <summary>新建类别；parentID 为上级类别ID的文本，空时为顶级类别</summary>
		public static Guid Create(string name, string parentID)
		{
			Guid id = Guid.NewGuid();
			Guid parent = parentID == null || parentID.Length == 0 ? Guid.Empty : new Guid(parentID);
			DbUtils.RunCommand("INSERT INTO HM_AccessoryCategories (ID, Name, ParentID) VALUES (?, ?, ?)", P("ID", id), P("Name", name), P("ParentID", parent));
			return id;
		}

		/// <summary>删除类别（其附件移出类别）</summary>
		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("UPDATE HM_Accessories SET CategoryID = NULL WHERE CategoryID = ?", P("CategoryID", id));
			DbUtils.RunCommand("DELETE FROM HM_AccessoryCategories WHERE ID = ?", P("ID", id));
		}

		public static void Update(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE HM_AccessoryCategories SET Name = ? WHERE ID = ?", P("Name", name), P("ID", id));
		}

		public static DataTable List()
		{
			return Select("SELECT * FROM HM_AccessoryCategories ORDER BY Name");
		}

		/// <summary>没有下级的类别</summary>
		public static DataTable LeafageList()
		{
			return Select("SELECT * FROM HM_AccessoryCategories C WHERE NOT EXISTS (SELECT 1 FROM HM_AccessoryCategories S WHERE S.ParentID = C.ID) ORDER BY Name");
		}

		public static DataTable SubCatagories(Guid id)
		{
			return Select("SELECT * FROM HM_AccessoryCategories WHERE ParentID = ? ORDER BY Name", P("ParentID", id));
		}
	}
}
