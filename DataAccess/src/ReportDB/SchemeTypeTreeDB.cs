using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 查询方案分类（PUB_SchemeCategory）：ID、Code、Name、ParentID、Type、OwnerID。
	/// Code 是以“.”分级的路径，每级四位（根为 0001，其下级如 0001.0002），在全表中唯一。
	/// Type：0 方案分配类别（系统的“报表统一分类”树）；1 用户的收藏夹类别；2 用户的内置类别（“我的收藏夹”、“常用报表”）。
	/// </summary>
	public class SchemeTypeTreeDB
	{
		private const string FavoriteRootName = "我的收藏夹";
		private const string HistoryRootName = "常用报表";

		private static readonly SchemeTypeTreeDB _instance = new SchemeTypeTreeDB();

		private SchemeTypeTreeDB()
		{
		}

		public static SchemeTypeTreeDB Instance
		{
			get { return _instance; }
		}

		#region 读取

		/// <summary>
		/// 按 ID 取一行；没有时返回 null。
		/// </summary>
		public DataRow LoadData(Guid id)
		{
			DataTable dt = Select("SELECT * FROM PUB_SchemeCategory WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
			return dt.Rows.Count > 0 ? dt.Rows[0] : null;
		}

		/// <summary>
		/// 直接下级（编码比本级长一级）。
		/// </summary>
		public static DataTable HasChildren(string code)
		{
			return Select("SELECT * FROM PUB_SchemeCategory WHERE Code LIKE ? AND LEN(Code) = ? ORDER BY Code",
				CodeLike(code), DbUtils.MakeInt32InParam("Len", code.Length + 5));
		}

		/// <summary>
		/// 某一节点下的所有节点（不含本身），第一列为 ID。
		/// </summary>
		public static DataTable GetAllSchemeType(string code)
		{
			return Select("SELECT ID, Code, Name, ParentID, Type FROM PUB_SchemeCategory WHERE Code LIKE ? ORDER BY Code", CodeLike(code));
		}

		/// <summary>
		/// 方案分配类别树（Type 0），按编码排序，根在第一行。
		/// </summary>
		public static DataTable GetSchemeTypeTreeDataTable()
		{
			return Select("SELECT * FROM PUB_SchemeCategory WHERE Type = 0 ORDER BY Code");
		}

		/// <summary>
		/// 用户“我的收藏夹”下的类别（含根），按编码排序。
		/// </summary>
		public static DataTable GetFavSchemeTypeTreeDataTable(Guid userid)
		{
			return OwnerTree(userid, FavoriteRootName);
		}

		/// <summary>
		/// 用户“常用报表”下的类别（含根），按编码排序。
		/// </summary>
		public static DataTable GetFavSchemeHistoryType(Guid userid)
		{
			return OwnerTree(userid, HistoryRootName);
		}

		public static bool ExistsName(string name)
		{
			return Count("SELECT COUNT(*) FROM PUB_SchemeCategory WHERE Type = 0 AND Name = ?", NameParam(name)) > 0;
		}

		public static bool ExistsName(string name, Guid ownerid)
		{
			return Count("SELECT COUNT(*) FROM PUB_SchemeCategory WHERE OwnerID = ? AND Name = ?",
				DbUtils.MakeGuidInParam("OwnerID", ownerid), NameParam(name)) > 0;
		}

		/// <summary>
		/// 该类别或其下级类别是否已分配了方案。
		/// </summary>
		public bool CheckIsRef(string code, int type)
		{
			return Count(@"SELECT COUNT(*) FROM PUB_CategorySchemes A INNER JOIN PUB_SchemeCategory B ON A.CategoryID = B.ID
					WHERE B.Type = ? AND (B.Code = ? OR B.Code LIKE ?)",
				DbUtils.MakeInt32InParam("Type", type), CodeParam(code), CodeLike(code)) > 0;
		}

		#endregion

		#region 方案分配类别（Type 0）

		/// <summary>
		/// 在 parentId 下新建一个下级类别，返回新 ID。
		/// </summary>
		public static Guid Create(Guid parentId, string name)
		{
			DataRow parent = RequireRow(parentId);
			return InsertRow(parentId, DbUtils.GetStringValue(parent["Code"]), name, 0, DbUtils.GetGuidValue(parent["OwnerID"]));
		}

		/// <summary>
		/// 在 selectedId 的同一级插入一个类别（与它同上级、同类型），返回新 ID。
		/// </summary>
		public static Guid Insert(Guid selectedId, string name)
		{
			DataRow selected = RequireRow(selectedId);
			return InsertSibling(selected, name, DbUtils.GetInt32Value(selected["Type"]), DbUtils.GetGuidValue(selected["OwnerID"]));
		}

		public static void Update(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE PUB_SchemeCategory SET Name = ? WHERE ID = ?", NameParam(name), DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 删除该类别及其所有下级（同类型）。
		/// </summary>
		public static void Delete(string code, int type)
		{
			DbUtils.RunCommand("DELETE FROM PUB_SchemeCategory WHERE Type = ? AND (Code = ? OR Code LIKE ?)",
				DbUtils.MakeInt32InParam("Type", type), CodeParam(code), CodeLike(code));
		}

		#endregion

		#region 收藏夹（Type 1、2）

		/// <summary>
		/// 用户的“我的收藏夹”根节点：没有时新建（Type 2），返回其 ID。
		/// </summary>
		public static Guid DefaultInsertData(Guid ownerid)
		{
			return OwnerRoot(ownerid, FavoriteRootName);
		}

		/// <summary>
		/// 用户的“常用报表”根节点：没有时新建（Type 2），返回其 ID。
		/// </summary>
		public static Guid DefaultInsertHistoryData(Guid ownerid)
		{
			return OwnerRoot(ownerid, HistoryRootName);
		}

		public static Guid FavTypeCreate(Guid parentId, string name, Guid ownerid, int type)
		{
			DataRow parent = RequireRow(parentId);
			return InsertRow(parentId, DbUtils.GetStringValue(parent["Code"]), name, type, ownerid);
		}

		public static Guid FavTypeInsert(Guid selectedId, string name, Guid ownerid)
		{
			return InsertSibling(RequireRow(selectedId), name, 1, ownerid);
		}

		public static void FavTypeUpdate(Guid id, string name, Guid ownerid)
		{
			DbUtils.RunCommand("UPDATE PUB_SchemeCategory SET Name = ? WHERE ID = ? AND OwnerID = ?",
				NameParam(name), DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("OwnerID", ownerid));
		}

		/// <summary>
		/// 删除用户的该类别及其所有下级。
		/// </summary>
		public static void FavTypeDelete(string code, Guid ownerid)
		{
			DbUtils.RunCommand("DELETE FROM PUB_SchemeCategory WHERE OwnerID = ? AND (Code = ? OR Code LIKE ?)",
				DbUtils.MakeGuidInParam("OwnerID", ownerid), CodeParam(code), CodeLike(code));
		}

		#endregion

		#region private

		private static Guid OwnerRoot(Guid ownerid, string rootName)
		{
			DataTable dt = Select("SELECT ID FROM PUB_SchemeCategory WHERE OwnerID = ? AND Type = 2 AND LEN(Code) = 4 AND Name = ?",
				DbUtils.MakeGuidInParam("OwnerID", ownerid), NameParam(rootName));
			if (dt.Rows.Count > 0)
				return DbUtils.GetGuidValue(dt.Rows[0]["ID"]);
			return InsertRow(Guid.Empty, null, rootName, 2, ownerid);
		}

		private static DataTable OwnerTree(Guid ownerid, string rootName)
		{
			return Select(@"SELECT A.* FROM PUB_SchemeCategory A INNER JOIN PUB_SchemeCategory R
					ON (A.Code = R.Code OR A.Code LIKE R.Code + '.%') AND A.OwnerID = R.OwnerID
					WHERE R.OwnerID = ? AND R.Type = 2 AND LEN(R.Code) = 4 AND R.Name = ? ORDER BY A.Code",
				DbUtils.MakeGuidInParam("OwnerID", ownerid), NameParam(rootName));
		}

		private static DataRow RequireRow(Guid id)
		{
			DataRow row = _instance.LoadData(id);
			if (row == null)
				throw new ArgumentException("The scheme category does not exist: " + id, "id");
			return row;
		}

		private static Guid InsertSibling(DataRow selected, string name, int type, Guid ownerid)
		{
			Guid parentId = DbUtils.GetGuidValue(selected["ParentID"]);
			string parentCode = null;
			if (parentId != Guid.Empty)
				parentCode = DbUtils.GetStringValue(RequireRow(parentId)["Code"]);
			return InsertRow(parentId, parentCode, name, type, ownerid);
		}

		/// <summary>
		/// 以上级编码下的下一个四位编号新建一行（parentCode 为空时为顶级，其 ParentID 为空 Guid）。
		/// </summary>
		private static Guid InsertRow(Guid parentId, string parentCode, string name, int type, Guid ownerid)
		{
			string prefix = string.IsNullOrEmpty(parentCode) ? string.Empty : parentCode + ".";
			object max = DbUtils.RunScalarCommand("SELECT MAX(Code) FROM PUB_SchemeCategory WHERE Code LIKE ? AND LEN(Code) = ?",
				DbUtils.MakeVarCharInParam("Code", prefix + "%", 500), DbUtils.MakeInt32InParam("Len", prefix.Length + 4));
			string last = DbUtils.GetStringValue(max, string.Empty);
			int next = last.Length == 0 ? 1 : int.Parse(last.Substring(last.Length - 4)) + 1;
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO PUB_SchemeCategory (ID, Code, Name, ParentID, Type, OwnerID) VALUES (?, ?, ?, COALESCE(?, '" + Guid.Empty + "'), ?, ?)",
				DbUtils.MakeGuidInParam("ID", id), CodeParam(prefix + next.ToString("0000")), NameParam(name),
				DbUtils.MakeGuidInParam("ParentID", parentId), DbUtils.MakeInt32InParam("Type", type), DbUtils.MakeGuidInParam("OwnerID", ownerid));
			return id;
		}

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, prams);
			return dt;
		}

		private static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		private static IDbDataParameter CodeParam(string code)
		{
			return DbUtils.MakeVarCharInParam("Code", code, 500);
		}

		private static IDbDataParameter CodeLike(string code)
		{
			return DbUtils.MakeVarCharInParam("Code", code + ".%", 500);
		}

		private static IDbDataParameter NameParam(string name)
		{
			return DbUtils.MakeNVarCharInParam("Name", name, 200);
		}

		#endregion
	}
}
