/*
 * Represents one competency category record as an object (id, parent, full name, code, name,
 * comment, level and leaf flag) and persists it through the CompetencyCategoryDB singleton. An
 * instance built from an ID or from a DataRow copies the row into fields and keeps that row as a
 * cache. An instance from the parameterless constructor starts empty and is marked for insertion.
 * Save picks insert or update from that mark, and both paths write the fields back through CopyTo
 * before the DB layer saves the row's table. The static members are thin lookups and batch updates
 * that forward straight to CompetencyCategoryDB.Instance and touch no instance state.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	/// <summary>
	/// 类CompetencyCategory：
	/// </summary>
	public class CompetencyCategory
	{
        /// <summary>
        /// The row the fields were loaded from or last inserted into. DoUpdate writes into it and
        /// saves its owning table, so it must be set before any update.
        /// </summary>
        private	DataRow	_valueCache;
        /// <summary>
        /// True only for an object that has never been loaded or inserted. Save uses it to choose
        /// DoInsert over DoUpdate.
        /// </summary>
        private bool    _isNullInstance;

		//类别,id 
		private Guid _id;
		//上级类别
		private Guid _parentid;
		//全称
		private string _fullname;
		//代码
		private string _code;
		//名称
		private string _name;
		//备注
		private string _comment;
		//层级
		private int _flevel;
		//叶子节点
		private bool _isleaf;

        #region 构造函数
        public CompetencyCategory()
        {
            // No row is cached yet, so the first Save inserts. Until they are set, the fields hold
            // their defaults: Guid.Empty, null strings, 0 and false.
            _isNullInstance = true;
        }

        public CompetencyCategory(Guid ID)
        {
            _isNullInstance = false;
            // Loads through the DB layer immediately, so constructing with an ID that has no
            // record throws.
            Initialize(ID);
        }

        /// <summary>
        /// 创建一个效标类别对象
        /// </summary>
        /// <param name="row">含有key的DataRow</param>
        public CompetencyCategory(DataRow row)
        {
            _isNullInstance = false;
            // The given row is kept as is, not copied, so later updates write into the caller's
            // row and save its table.
            _valueCache = row;
            Initialize(_valueCache);
        }
        #endregion
        
        #region 初始化方法
        /// <summary>
        /// 根据效标id对cache进行初始化
        /// </summary>
        private void Initialize(Guid ID)
        {
            // Queries by the ID's string form, and only the first returned row is used.
            DataTable	 table	=	CompetencyCategoryDB.Instance.GetEntityData(ID.ToString());

            if (table.Rows.Count == 0)
            {
                // A missing record is reported as ArgumentNullException, with no message or
                // parameter name.
                throw new ArgumentNullException();
            }
            _valueCache = table.Rows[0];
            Initialize( _valueCache );
        }
                
        /// <summary>
        /// 使用数据类进行对象内容的初始化
        /// </summary>
        /// <param name="row">现时间的数据库记录</param>
        private void Initialize(DataRow row)
        {
            // The row must contain all eight columns under these names, or the DataRow indexer
            // throws ArgumentException. The DbUtils helpers convert each raw value to the field's
            // type.
            _id  = DbUtils.GetGuidValue(row["ID"]);
            _parentid  = DbUtils.GetGuidValue(row["ParentID"]);
            _fullname  = DbUtils.GetStringValue(row["FullName"]);
            _code  = DbUtils.GetStringValue(row["Code"]);
            _name  = DbUtils.GetStringValue(row["Name"]);
            _comment  = DbUtils.GetStringValue(row["Comment"]);
            _flevel  = DbUtils.GetInt32Value(row["FLevel"]);
            _isleaf  = DbUtils.GetBooleanValue(row["IsLeaf"]);
        }
        #endregion
		#region 属性
		/// <summary>
		/// 表示主键  ，id
		/// </summary>
		public Guid ID
		{
			get{ return _id; }
			set{ _id = value; }
		}
		/// <summary>
		/// 表示上级类别  ，parentID
		/// </summary>
		public Guid ParentID
		{
			get{ return _parentid; }
			set{ _parentid = value; }
		}
		/// <summary>
		/// 表示全称  ，fullName
		/// </summary>
		public string FullName
		{
			get{ return _fullname; }
			set{ _fullname = value; }
		}
		/// <summary>
		/// 表示代码  ，code
		/// </summary>
		public string Code
		{
			get{ return _code; }
			set{ _code = value; }
		}
		/// <summary>
		/// 表示名称  ，name
		/// </summary>
		public string Name
		{
			get{ return _name; }
			set{ _name = value; }
		}
		/// <summary>
		/// 表示备注  ，comment
		/// </summary>
		public string Comment
		{
			get{ return _comment; }
			set{ _comment = value; }
		}
		/// <summary>
		/// 表示层级  ，FLevel
		/// </summary>
		public int FLevel
		{
			get{ return _flevel; }
			set{ _flevel = value; }
		}
		/// <summary>
		/// 表示叶子节点  ，IsLeaf
		/// </summary>
		public bool IsLeaf
		{
			get{ return _isleaf; }
			set{ _isleaf = value; }
		}
		#endregion
		#region 方法
		/// <summary>
		/// 保存
		/// </summary>
		public void Save()
		{
            // A new object is inserted once. DoInsert then clears the flag, so every later Save
            // updates the same cached row.
            if (_isNullInstance)
            {
                DoInsert();
            }
            else
            {
                DoUpdate();
            }
		}

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete()
        {
            // Passes DoDelete as a delegate to RunInTransaction.Run instead of calling it
            // directly. Only the ID is used, and the object's flag and cache are left unchanged.
            RunInTransaction run = new RunInTransaction();
            RunInTransactionDelegate run_Delegate = new RunInTransactionDelegate(DoDelete);
            run.Run(run_Delegate);
        }

        /// <summary>
        /// 对数据库执行插入操作
        /// </summary>
        private void DoInsert()
        {
            // Starts from the DB layer's empty table so the new row has the expected columns.
            DataTable table = CompetencyCategoryDB.Instance.EmptyTable;
            DataRow row = table.NewRow();

            CopyTo(row);

            // The row must be added to the table before Save, or the table holds nothing to write.
            table.Rows.Add(row);
            CompetencyCategoryDB.Instance.Save(table);
            // Caching the inserted row lets the next Save update it in place instead of inserting
            // it again.
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// 对数据库执行更新操作
        /// </summary>
        private void DoUpdate()
        {
		    // Overwrites the cached row with the current field values, then passes that row's
		    // whole table to the DB layer's Save.
		    CopyTo(_valueCache);
            CompetencyCategoryDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// 对数据库执行删除操作
        /// </summary>
        private void DoDelete()
        {
            // Deletes by the current ID property, which can differ from the loaded ID if ID was
            // reassigned.
            CompetencyCategoryDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 将对象值复制到DataRow中
        /// </summary>
        private void CopyTo(DataRow row)
        {
            // Both save paths go through this method, and a null row is rejected before any column
            // is written.
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Each value passes through DbUtils.GetNullValue before it is stored. The column names
            // mirror those read in Initialize(DataRow), so the two methods must stay in step.
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["ParentID"] = DbUtils.GetNullValue(this.ParentID);
            row["FullName"] = DbUtils.GetNullValue(this.FullName);
            row["Code"] = DbUtils.GetNullValue(this.Code);
            row["Name"] = DbUtils.GetNullValue(this.Name);
            row["Comment"] = DbUtils.GetNullValue(this.Comment);
            row["FLevel"] = DbUtils.GetNullValue(this.FLevel);
            row["IsLeaf"] = DbUtils.GetNullValue(this.IsLeaf);
        }
        #endregion

        #region 类方法
        /// <summary>
        /// 获得全部的效标类别列表
        /// </summary>
        /// <returns></returns>
        public static DataTable List()
        {
            // Like every static member below, this creates no CompetencyCategory and returns the
            // singleton's result unchanged.
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.List();
        }

        /// <summary>
        /// 获得某类别的下级类别列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ChildList(Guid id)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.ChildList(id);
        }
        /// <summary>
        /// 获得某类别主键
        /// </summary>
        /// <returns></returns>
        public static Guid GetCategoryID(string code)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.GetCategoryID(code);
        }
        /// <summary>
        /// 获得某类别父节点主键
        /// </summary>
        /// <returns></returns>
        public static Guid GetParentID(Guid id)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.GetParentID(id);
        }
        /// <summary>
        /// 判断指定的效标类别是否存在
        /// </summary>
        /// <returns></returns>
        public static bool IsExistCompetencyCategory(string code)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.IsExistCompetencyCategory(code);    
        }
        /// <summary>
        /// 判断指定的效标类别是否被引用
        /// </summary>
        /// <returns></returns>
        public static bool IsExistCompRef(Guid id)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.IsExistCompRef(id);
        }

        /// <summary>
        /// 批量更新下级全称
        /// </summary>
        /// <returns></returns>
        public static void BatchUpdateSubCategoryFullName(string oldFullName, string newFullName)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            // Forwards to the DB method named BatchUpdateSubCategoryName with both full names as
            // given.
            competencyCategoryDB.BatchUpdateSubCategoryName(oldFullName, newFullName);
        }

        /// <summary>
        /// 批量更新下级代码
        /// </summary>
        /// <returns></returns>
        public static void BatchUpdateSubCategoryCode(string oldCode, string newCode)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            competencyCategoryDB.BatchUpdateSubCategoryCode(oldCode, newCode);
        }

        /// <summary>
        /// 批量更新下级层级
        /// </summary>
        /// <returns></returns>
        public static void BatchUpdateSubCategoryLevel(string oldCode, int changeLevel)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            // changeLevel is passed through as given. Its sign and meaning are left to the DB
            // layer.
            competencyCategoryDB.BatchUpdateSubCategoryLevel(oldCode, changeLevel);
        }

        /// <summary>
        /// 更新单个效标类别
        /// </summary>
        /// <returns></returns>
        public void SingleUpdate()
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            // Writes the fields straight through the DB layer, bypassing the cached row and Save.
            // IsLeaf is not among the values passed, and _isNullInstance and the cache stay as
            // they are.
            competencyCategoryDB.SingleUpdate(this._id, this._code, this._name, this._comment, this._parentid, this._flevel, this._fullname);
        }

        /// <summary>
        /// 判断指定的效类别同一上级下指定的名称是否存在
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsExistSubName(Guid parentId, string name)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.IsExistSubName(parentId, name);
        }

        /// <summary>
        /// 判断指定的效标类别同一层级指定的名称是否存在
        /// </summary>
        /// <param name="level"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsExistNameInLevel(int level, string name)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.IsExistNameInLevel(level, name);
        }

        /// <summary>
        /// 判断指定的效标类别的下级效标类别中是否存在叶子节点
        /// </summary>
        /// <returns></returns>
        public bool IsExistLeafNode()
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            // This and IsExistSubCategory query by the current Code, not by the ID.
            return competencyCategoryDB.IsExistLeafNode(this._code);
        }

        /// <summary>
        /// 判断指定的效标类别是否存在下级效标类别
        /// </summary>
        /// <returns></returns>
        public bool IsExistSubCategory()
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.IsExistSubCategory(this._code);
        }

        /// <summary>
        /// 判断在指定的上级效标类别下是否存在指定的效标类别
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="code"></param>
        /// <param name="oldCode"></param>
        /// <returns></returns>
        public static bool IsExistSubCode(Guid parentId, string code, string oldCode)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.IsExistSubCode(parentId, code, oldCode);
        }

        /// <summary>
        /// 判断某层级下是否存在某效标类别
        /// </summary>
        /// <param name="level"></param>
        /// <param name="code"></param>
        /// <param name="oldCode"></param>
        /// <returns></returns>
        public static bool IsExistCodeInLevel(int level, string code, string oldCode)
        {
            CompetencyCategoryDB competencyCategoryDB = CompetencyCategoryDB.Instance;
            return competencyCategoryDB.IsExistCodeInLevel(level, code, oldCode);
        }
        #endregion
    }
}
