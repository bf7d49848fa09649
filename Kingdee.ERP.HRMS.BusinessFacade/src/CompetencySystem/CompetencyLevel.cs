/*
 * Holds one competency level record, with columns ID, Code, Name and Index_, read and written
 * through CompetencyLevelDB. The Guid constructor loads the row by ID, and the DataRow constructor
 * takes a row it is given; both keep that row in _valueCache and copy its columns into fields.
 * Save either builds and inserts a new row or writes the fields back into the cached row, while
 * Delete removes the record by ID inside a RunInTransaction. The static List wraps each listed row
 * in a new instance.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	public class CompetencyLevel
	{
		/// <summary>
		/// The row the fields came from or were last saved to; DoUpdate writes into it and saves
		/// its Table, so an update needs it set first.
		/// </summary>
		private DataRow _valueCache = null;
		/// <summary>
		/// True only for a default-constructed object not yet saved; Save reads it to choose
		/// between insert and update.
		/// </summary>
		private bool _isNullInstance = false;
		private Guid _id;
		private string _code;
		private string _name;
		private int _findex;

		#region 构造函数
		
		public CompetencyLevel()
		{
			_isNullInstance = true;
		}
		
		public CompetencyLevel(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}
		
		public CompetencyLevel(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID)
		{
			CompetencyLevelDB instanceDB = CompetencyLevelDB.Instance;
			// The lookup uses the Guid's string form. If no row is found, the constructor throws
			// ArgumentNullException, and if several are found only the first is kept.
			DataTable dt = instanceDB.GetEntityData(ID.ToString());
			if(dt.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
			this._id = DbUtils.GetGuidValue(row["ID"]);
			this._code = DbUtils.GetStringValue(row["Code"]);
			this._name = DbUtils.GetStringValue(row["Name"]);
			// The "Index_" column feeds FIndex; each value goes through a DbUtils converter for
			// its type.
			this._findex = DbUtils.GetInt32Value(row["Index_"]);
		}
		#endregion

		#region 属性
		public Guid ID
		{
			get {return this._id;}
			set {this._id = value;}
		}
		public string Code
		{
			get {return this._code;}
			set {this._code = value;}
		}
		public string Name
		{
			get {return this._name;}
			set {this._name = value;}
		}
		public int FIndex
		{
			get {return this._findex;}
			set {this._findex = value;}

		}


		#endregion

		public void Save()
		{
			// An object built by the default constructor inserts on its first Save, and updates
			// after that.
			if(_isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}
        

		public void Delete()
		{
			RunInTransaction runner = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
			runner.Run(del);

		}

		private void DoInsert()
		{
			CompetencyLevelDB instanceDB = CompetencyLevelDB.Instance;
			// The new row comes from the empty table's schema. Once saved it becomes the cache and
			// the flag clears, so a second Save takes the update path on this same row.
			DataTable dt = instanceDB.EmptyTable;
			DataRow dr = dt.NewRow();
			CopyTo(dr);
			dt.Rows.Add(dr);
			CompetencyLevelDB.Instance.Save(dt);
			_valueCache = dr;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);
			// Passes the whole table that owns the cached row; for a row from List that is the
			// table returned by CompetencyLevelDB.List.
			CompetencyLevelDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			// Only the stored record is removed; the object's fields, cache and flag are left as
			// they were.
			CompetencyLevelDB.Instance.Delete(this.ID.ToString());	
		}

		private void CopyTo(DataRow row)
		{
			if(row == null)
				throw new ArgumentNullException();
			row["ID"] =  DbUtils.GetNullValue(this.ID);
			row["Code"] =  DbUtils.GetNullValue(this.Code);
			row["Name"] =  DbUtils.GetNullValue(this.Name);
			row["Index_"] =  DbUtils.GetNullValue(this.FIndex);

		}


        #region update in 20050620
        /// <summary>
        /// 返回能只评定等级信息
        /// </summary>
        /// <returns></returns>
        public static ArrayList List()
        {
            CompetencyLevelDB objDB = CompetencyLevelDB.Instance;
            DataTable dt = objDB.List();
            ArrayList aList = new ArrayList();
            // A null table from the data layer yields an empty list instead of an exception.
            if (dt == null)
            {
                return aList;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                aList.Add(new CompetencyLevel(dt.Rows[i]));
            }
            return aList;
        }
        #endregion

	}
}
