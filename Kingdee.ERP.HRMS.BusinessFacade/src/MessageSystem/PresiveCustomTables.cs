/*
 * Wraps one row reached through PresiveCustomTablesDB as an object with ID, RelationTableID,
 * RelationFieldID and RelationType. An instance either loads its row by ID, takes a DataRow
 * directly, or starts empty. _isNullInstance records the empty start, and Save or SaveWithTrans
 * use it to choose insert or update. DoInsert builds a row from the data layer's empty table and
 * keeps it in _valueCache, so later saves update that same row. Delete and the static Exist and
 * GetRelation calls go straight to the data layer.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Data.Common;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using Kingdee.ERP.HRMS.Data.DataBase;
namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary> 
    /// 类PresiveCustomTables 实现的摘要说明。 
    /// </summary>
    public class PresiveCustomTables
    {
        #region PresiveCustomTables 的构造函数。
        /// <summary>
        /// 初始化类的一个新实例。
        /// </summary> 
        public PresiveCustomTables()
        {
			// Marks the object as not yet stored, so the first Save inserts a new row.
			this._isNullInstance = true; 
        }
        /// <summary> 
        /// 初始化类的一个新实例。 
        /// </summary> 
        // <param name="ID">ID</param>
        public PresiveCustomTables(System.Guid ID)
        {
            this._isNullInstance = false;
			// Reads the stored row at once, so the properties hold database values from
			// construction on.
			Initialize(ID);      
        }
		/// <summary> 
		/// 初始化类的一个新实例。 
		/// </summary>
		/// <param name="row">数据行</param>
		public PresiveCustomTables(DataRow row)
		{
			this._isNullInstance = false;

			// The caller's row becomes the cache, so later updates write into that row and save
			// its table.
			this._valueCache = row;

			Initialize(this._valueCache);      
		}
        #endregion

        #region Initialize

        private void Initialize(System.Guid ID)
        {
            // The ID is passed as text, and only the first returned row is used.
            DataTable dt = PresiveCustomTablesDB.Instance.GetEntityData(ID.ToString());
			if (dt.Rows.Count == 0)
			{
				// No matching row raises ArgumentNullException without a parameter name.
				throw new ArgumentNullException();
			}

			this._valueCache = dt.Rows[0];
			Initialize(this._valueCache) ;
        }
		private void Initialize(DataRow row)
		{
			// The row must have columns ID, RelationTableID, RelationFieldID and RelationType;
			// each value is converted through DbUtils.
			this._id = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ID"]);
			this._relationtableid = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["RelationTableID"]);
			this._relationfieldid = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["RelationFieldID"]);
			this._relationtype = Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(row["RelationType"]);
		}
        #endregion

        #region 对外属性
        public System.Guid ID
        {
            get { return _id ; }
            set { this._id = value;}
        }
        public System.Guid RelationTableID
        {
            get { return _relationtableid ; }
            set { this._relationtableid = value;}
        }
        public System.Guid RelationFieldID
        {
            get { return _relationfieldid ; }
            set { this._relationfieldid = value;}
        }
        public int RelationType
        {
            get { return _relationtype ; }
            set { this._relationtype = value;}
        }
        #endregion

        #region Save,Delete

        /// <summary>
        ///保存当前实例
        /// </summary>
        /// <returns></returns>
        public void Save()
        {
            if (this._isNullInstance)
            {
                DoInsert();
            }
            else
            {
                DoUpdate();
            }
        }

		/// <summary>
		/// 保存当前实例(包含事务)
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction trans = new RunInTransaction();

			RunInTransactionDelegate DoAction;
			// Picks the same insert or update step as Save, but runs it as a delegate inside
			// RunInTransaction, which is disposed after Run returns.
			if(this._isNullInstance)
			{
				DoAction = new RunInTransactionDelegate(this.DoInsert);
			}
			else
			{
				DoAction = new RunInTransactionDelegate(this.DoUpdate);
			}
			trans.Run(DoAction);

			trans.Dispose();
		}

        /// <summary>
        ///删除当前实例（包含事务）
        /// </summary>
        public void Delete()
        {
            RunInTransaction trans = new RunInTransaction();
			
            // Deletes by ID only; _isNullInstance and the cached row stay as they were.
            RunInTransactionDelegate action = new RunInTransactionDelegate(this.DoDelete);
			trans.Run(action);
			
			trans.Dispose();
        }
        /// <summary>
        ///判断属性值为fieldValue的实例是否存在
        /// </summary>
        /// <returns></returns>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return PresiveCustomTablesDB.Instance.Exist(fieldName, fieldValue);
		}
		/// <summary>
		///判断属性为fieldNames，值为fieldValues的实例是否存在
		/// </summary>
		/// <returns></returns>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return PresiveCustomTablesDB.Instance.Exist(fieldNames, fieldValues);
		}

        public static DataTable GetRelation(Guid tableID)
        {
            return PresiveCustomTablesDB.GetRelation(tableID);
        }

        #endregion

        #region DoInsert，DoUpdate,DoSave

        private void DoInsert()
        {
			#region 通过数据访问层生成一个空的DataTable以生成对应的DataRow
            // The empty table supplies the column layout; the new row is filled from the
            // properties before it is added and saved.
            DataTable dt = PresiveCustomTablesDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            this.CopyTo(row);
            dt.Rows.Add(row);
            PresiveCustomTablesDB.Instance.Save(dt);
            // Keeping the inserted row and clearing the flag makes the next Save update this row
            // instead of inserting a second one.
            this._valueCache = row;
            this._isNullInstance = false;
			#endregion
        }
        private void DoUpdate()
        {
            // Relies on _valueCache, which every path that clears _isNullInstance sets first; the
            // row's whole owning table is handed to Save.
            this.CopyTo(this._valueCache);
			PresiveCustomTablesDB.Instance.Save(this._valueCache.Table);
        }
		private void DoDelete()
		{
			PresiveCustomTablesDB.Instance.Delete(this.ID.ToString());
		}
		private void CopyTo(DataRow row)
		{
			if (row == null) 
			{
				throw new ArgumentNullException();
			}
			// Each property goes through DbUtils.GetNullValue before it is stored in the row.
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["RelationTableID"] = DbUtils.GetNullValue(this.RelationTableID);
			row["RelationFieldID"] = DbUtils.GetNullValue(this.RelationFieldID);
			row["RelationType"] = DbUtils.GetNullValue(this.RelationType);
		}

        #endregion

        #region Private Variables
		/// <summary>
		/// Row backing this instance, set by loading by ID, by the DataRow constructor, or by
		/// DoInsert.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for an object built with no ID or row that has not yet been inserted.
		/// </summary>
		private System.Boolean _isNullInstance;
        private System.Guid _id;
        private System.Guid _relationtableid;
        private System.Guid _relationfieldid;
        private int _relationtype;
        #endregion
    }
}
