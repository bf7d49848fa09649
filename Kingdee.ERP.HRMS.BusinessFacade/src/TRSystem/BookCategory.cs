/*
 * Wraps one book category row (Name, ID, Index_) as an object that is loaded from BookCategoryDB
 * and written back through Save or Delete. The parameterless constructor marks a new instance, so
 * the first Save inserts a row. The Guid and DataRow constructors mark an existing instance, so
 * Save updates the cached row. Property values live in private fields and are copied into the row
 * only inside Save. The static helpers pass list and existence queries straight to BookCategoryDB.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
	public class BookCategory
	{
		/// <summary>
		/// Row the instance was loaded from or last inserted into; DoUpdate writes into it and
		/// saves its whole table.
		/// </summary>
		private DataRow _valueCache; 
		/// <summary>
		/// True only for a new instance that has not been saved yet; Save uses it to choose between
		/// insert and update.
		/// </summary>
		private bool _isNullInstance;
		private string _name;
		private Guid _id;
		private int _index_;
	
		public BookCategory() 
		{
			_isNullInstance = true;
		}
	
		public BookCategory(System.Guid ID) 
		{
			_isNullInstance = false;	
			Initialize(ID);
		}
	
		public BookCategory(DataRow row) 
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		private void Initialize(Guid ID)
		{
			DataTable dt = BookCategoryDB.Instance.GetEntityData(ID.ToString());
			// An ID with no matching row ends construction with an ArgumentNullException.
			if (dt.Rows.Count == 0)
				throw new ArgumentNullException();
			
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}
		
		private void Initialize(DataRow row)
		{
			_name = DbUtils.GetStringValue(row["Name"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_index_ = DbUtils.GetInt32Value(row["Index_"]);

		}

		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		public Guid ID
		{
			get { return this._id; }
			set { this._id = value; }
		}
		public int Index_
		{
			get { return this._index_; }
			set { this._index_ = value; }
		}
		
		public void Save()
		{
			if (_isNullInstance)
			{
				DoInsert();
				return;
			}

			DoUpdate();
		}

		public void Delete()
		{
			// DoDelete is handed to RunInTransaction.Run as a delegate instead of being called
			// directly.
			RunInTransaction t = new RunInTransaction();
			RunInTransactionDelegate d = new RunInTransactionDelegate(DoDelete);
			t.Run(d);
		}
		private void DoInsert()
		{
			DataTable dt = BookCategoryDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			
			CopyTo(row);
			dt.Rows.Add(row);
			
			BookCategoryDB.Instance.Save(dt);
			// Keeping the inserted row and clearing the flag makes a second Save go through
			// DoUpdate instead of inserting again.
			_valueCache = row;
			_isNullInstance = false;
		}
			
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			BookCategoryDB.Instance.Save(_valueCache.Table);
		}
			
		private void DoDelete()
		{
			BookCategoryDB.Instance.Delete(this.ID.ToString());
		}
			
		private void CopyTo(DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException();
			
			row["Name"] = DbUtils.GetNullValue(this.Name);
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["Index_"] = DbUtils.GetNullValue(this.Index_);
		}
		#region 自定义方法
		/// <summary>
		/// 获取培训资料分类
		/// </summary>
		public static DataTable GetList()
		{
			return BookCategoryDB.GetList();
		}

		/// <summary>
		/// 检查是否存在该分类
		/// </summary>
		public static bool IsExistBookCategory(string name)
		{
			return BookCategoryDB.IsExistBookCategory(name);			
		}
		/// <summary>
		/// 检查该资料分类是否被引用
		/// </summary>
		public static bool IsExistBookRef(Guid  id)
		{
			return BookCategoryDB.IsExistBookRef(id);	
		}
		#endregion
	}
}
