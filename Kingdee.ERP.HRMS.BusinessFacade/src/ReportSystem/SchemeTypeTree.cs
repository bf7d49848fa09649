/*
 * Wraps one scheme-category tree node held in a DataRow and provides static operations on the
 * category tree, most of which forward to SchemeTypeTreeDB. Node properties parse their column on
 * every read, and Children queries the child rows by Code each time it is read. Two methods query
 * PUB_SchemeCategory directly with positional parameters. The Fav methods work on categories that
 * belong to an owner ID.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	public class SchemeTypeTree
	{
		/// <summary>
		/// Source of every property value; the node keeps no other state.
		/// </summary>
		private DataRow _rowCache;

		#region Construct a new class instance

		/// <summary>
		/// Rejects a null row so that the properties can rely on having one.
		/// </summary>
		public SchemeTypeTree(DataRow dr)
		{
			if (dr == null)
			{
				throw new ArgumentNullException();
			}

			_rowCache = dr;
		}
		#endregion

		#region Property

		/// <summary>
		/// Parsed from the column text on each read, so a value that is not GUID text throws
		/// FormatException; ParentID works the same way.
		/// </summary>
		public Guid ID
		{
            get { return new Guid(_rowCache["ID"].ToString()); }
		}

		public string Code
		{
            get { return _rowCache["Code"].ToString(); }
		}

		public string Name
		{
            get { return _rowCache["Name"].ToString(); }
		}

        public Guid ParentID
		{
			get
            { return new Guid(_rowCache["ParentID"].ToString()); }
		}

		public int Type
		{
            get { return int.Parse(_rowCache["Type"].ToString()); }
		}

		/// <summary>
		/// Goes through Children, so every check runs a database query and builds the whole child
		/// list.
		/// </summary>
		public bool HasChildren
		{
			get { return (this.Children.Count >0); }
		}

		/// <summary>
		/// Returns null when the data layer returns no table. Otherwise it returns a fresh list of
		/// child nodes wrapping the returned rows, and results are not cached.
		/// </summary>
		public ArrayList Children
		{
			get
			{
				DataTable dt = SchemeTypeTreeDB.HasChildren(this.Code);

				if (dt == null)
				{
					return null;
				}

				ArrayList list = new ArrayList();
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					list.Add(new SchemeTypeTree(dt.Rows[i]));
				}

				return list;
			}
		}
		
		#endregion

		#region Method

		/// <summary>
		/// 在方案分类表中插入人员花名册的节点
		/// </summary>
		/// <param name="ownerid"></param>
		/// <returns>ID</returns>
		public static Guid DefaultInsertData(Guid ownerid)
		{
            return SchemeTypeTreeDB.DefaultInsertData(ownerid);
		}

        /// <summary>
        /// 在方案分类表中插入人员花名册的节点
        /// </summary>
        /// <param name="ownerid"></param>
        /// <returns>ID</returns>
        public static Guid DefaultInsertHistoryData(Guid ownerid)
        {
            return SchemeTypeTreeDB.DefaultInsertHistoryData(ownerid);
        }

		public static Guid Create(Guid parentId, string name)
		{
            return SchemeTypeTreeDB.Create(parentId, name);
		}

		public static Guid Insert(Guid selectedId, string name)
		{
            return SchemeTypeTreeDB.Insert(selectedId, name);
		}

		public static void Update(Guid id, string name)
		{
            SchemeTypeTreeDB.Update(id, name);
		}

		/// <summary>
		/// Loads the node to get its Code and Type, running the lookup twice, once for each value.
		/// </summary>
		public static void Delete(Guid id)
		{
            SchemeTypeTreeDB.Delete((GetSchemeTypeTree(id)).Code, (GetSchemeTypeTree(id)).Type);
		}

        /// <summary>
        /// 新增收藏
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="name"></param>
        /// <param name="ownerid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Guid FavTypeCreate(Guid parentId, string name, Guid ownerid, int type)
        {
            return SchemeTypeTreeDB.FavTypeCreate(parentId, name, ownerid, type);
        }
        /// <summary>
        /// 插入收藏
        /// </summary>
        /// <param name="selectedId"></param>
        /// <param name="name"></param>
        /// <param name="ownerid"></param>
        /// <returns></returns>
        public static Guid FavTypeInsert(Guid selectedId, string name, Guid ownerid)
        {
            return SchemeTypeTreeDB.FavTypeInsert(selectedId, name, ownerid);
        }
        /// <summary>
        /// 修改收藏
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="ownerid"></param>
        public static void FavTypeUpdate(Guid id, string name, Guid ownerid)
        {
            SchemeTypeTreeDB.FavTypeUpdate(id, name, ownerid);
        }
        /// <summary>
        /// 删除收藏
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ownerid"></param>
        public static void FavTypeDelete(Guid id, Guid ownerid)
        {
            // Deletes by the node's Code together with ownerid, not by id directly.
            SchemeTypeTreeDB.FavTypeDelete((GetSchemeTypeTree(id)).Code,ownerid);
        }

		/// <summary>
		/// Wraps whatever row LoadData returns; a null row makes the constructor throw
		/// ArgumentNullException.
		/// </summary>
		public static SchemeTypeTree GetSchemeTypeTree(Guid id)
		{
            SchemeTypeTreeDB dataprovider = SchemeTypeTreeDB.Instance;
			DataRow dr = dataprovider.LoadData(id);

			return  (new SchemeTypeTree(dr));
		}

		public static DataTable GetSchemeTypeTreeDataTable()
		{
			return SchemeTypeTreeDB.GetSchemeTypeTreeDataTable();
        }

        /// <summary>
        /// 获取收藏列表的数据表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetFavSchemeTypeTreeDataTable(Guid userid)
        {
            return SchemeTypeTreeDB.GetFavSchemeTypeTreeDataTable(userid);
        }

        public static DataTable GetFavSchemeHistoryType(Guid userid)
        {
            return SchemeTypeTreeDB.GetFavSchemeHistoryType(userid);
        }

		public static bool ExistsName(string name)
		{
            return SchemeTypeTreeDB.ExistsName(name);
		}

		public static bool ExistsName(string name, Guid ownerid)
		{
            return SchemeTypeTreeDB.ExistsName(name, ownerid);
		}

		public static bool IsExistName(Guid  parentid, string typename)
		{
			string strSQL = @"SELECT Name,ParentID
								FROM PUB_SchemeCategory
								WHERE ParentID = ? AND Name = ?";
			IDbDataParameter[] prams = {
									DbUtils.MakeGuidInParam("@ParentID",parentid),
									DbUtils.MakeVarCharInParam("@Name",typename,200)};
			DataTable dt;
			DbUtils.RunSelectCommand(strSQL, out dt, prams);		
			if(dt.Rows.Count>0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns the ParentID column as text, or null when no row has this ID.
		/// </summary>
		public static string GetTreeParentID(Guid  id)
		{
			string strSQL = @"SELECT ParentID
								FROM PUB_SchemeCategory
								WHERE ID = ?";
			IDbDataParameter[] prams = {
									DbUtils.MakeGuidInParam("@ID",id)};
			DataTable dt;
			DbUtils.RunSelectCommand(strSQL, out dt, prams);		
			if(dt.Rows.Count>0)
				return dt.Rows[0][0].ToString();
			else
				return null;
		}

		/// <summary>
		/// 获得某一节点下的所有节点
		/// </summary>
		/// <returns></returns>
		public SchemeTypeTreeCollection GetAllSchemeType()
		{
			// Returns null rather than an empty collection when the query finds no rows.
			DataTable dt = SchemeTypeTreeDB.GetAllSchemeType(this.Code);
			
			if(dt.Rows.Count <= 0)
			{
				return null;
			}
			
			return new SchemeTypeTreeCollection(dt);
		}

        /// <summary>
        /// 分类是否被引用
        /// </summary>
        /// <returns></returns>
        public bool CheckIsRef()
        {
            // Checks references by this node's Code and Type.
            return SchemeTypeTreeDB.Instance.CheckIsRef(this.Code, this.Type);
        }
		#endregion
	}
}
