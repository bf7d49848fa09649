/*
 * Maps one public code record to an object with typed fields and saves or deletes it through
 * BasePublicCodeDB, with a collection type that loads such objects by id. An instance is either
 * new, loaded by FID, or wrapped around a row it is given, and _isNullInstance records which. Save
 * and SaveWithTrans use that flag to choose between insert and update, and DoInsert switches it
 * off. Every persistent field goes through Initialize on the way in and CopyTo on the way out.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	public class BasePublicCode
	{
			/// <summary>
			/// Holds the row last loaded or inserted. Updates write back into this row, so it stays
			/// null until a load or an insert.
			/// </summary>
			private DataRow _valueCache;
			/// <summary>
			/// True only for an instance built by the parameterless constructor that has not yet
			/// been inserted.
			/// </summary>
			private bool _isNullInstance;
			private System.Guid _fid;
			private System.Guid _fcategorytypeid;
			private string _fname_en;
			private string _fremark;
			private string _fnumber;
			private string _fname;
			private string _fname_cht;
			private int _findex;
			private int _fenum;
			private int _fisfixed;
			public BasePublicCode()
			{
				_isNullInstance = true;
			}
			/// <summary>
			/// Loads from the database at once; it throws if no record has this FID.
			/// </summary>
			public BasePublicCode(System.Guid FID)
			{
				_isNullInstance = false;
				Initialize(FID);
			}
			/// <summary>
			/// Keeps a reference to the caller's row, so later updates write into that row and save
			/// its table.
			/// </summary>
			public BasePublicCode(DataRow row)
			{
				_isNullInstance = false;
				_valueCache = row;
				Initialize(_valueCache);
			}
			private void Initialize(System.Guid FID)
			{
				// An empty result throws ArgumentNullException, even though FID itself was
				// supplied.
				DataTable dataTable = BasePublicCodeDB.Instance.GetEntityData(FID.ToString());   
				if (dataTable.Rows.Count == 0)
				{
					throw new ArgumentNullException();
				}
				_valueCache = dataTable.Rows[0];
				Initialize(_valueCache);
			}
			private void Initialize(DataRow row)
			{
				// Each column name must exist in the row, or the DataRow indexer throws. The
				// DbUtils getters turn the raw values into typed fields.
				_fid = DbUtils.GetGuidValue(row["FID"]);
				_fcategorytypeid = DbUtils.GetGuidValue(row["FCategoryTypeID"]);
				_fname_en = DbUtils.GetStringValue(row["FName_EN"]);
				_fremark = DbUtils.GetStringValue(row["FRemark"]);
				_fnumber = DbUtils.GetStringValue(row["FNumber"]);
				_fname = DbUtils.GetStringValue(row["FName"]);
				_fname_cht = DbUtils.GetStringValue(row["FName_CHT"]);
				_findex = DbUtils.GetInt32Value(row["FIndex"]);
				_fenum = DbUtils.GetInt32Value(row["FEnum"]);
				_fisfixed = DbUtils.GetInt32Value(row["FIsFixed"]);							
			}


		#region property
			public System.Guid FID
			{
				get{ return _fid; }
				set{ _fid = value; }
			}
			public System.Guid FCategoryTypeID
			{
				get{ return _fcategorytypeid; }
				set{ _fcategorytypeid = value; }
			}
			public string FName_EN
			{
				get{ return _fname_en; }
				set{ _fname_en = value; }
			}
			public string FRemark
			{
				get{ return _fremark; }
				set{ _fremark = value; }
			}
			public string FNumber
			{
				get{ return _fnumber; }
				set{ _fnumber = value; }
			}
			public string FName
			{
				get{ return _fname; }
				set{ _fname = value; }
			}
			public string FName_CHT
			{
				get{ return _fname_cht; }
				set{ _fname_cht = value; }
			}
			public int FIndex
			{
				get{ return _findex; }
				set{ _findex = value; }
			}
			public int FEnum
			{
				get{ return _fenum; }
				set{ _fenum = value; }
			}
			public int FIsFixed
			{
				get{ return _fisfixed; }
				set{ _fisfixed = value; }
			}
		#endregion
			/// <summary>
			/// Chooses insert or update from how the instance was constructed and whether it was saved
			/// since, not from whether FID already exists in the table.
			/// </summary>
			public void Save()
			{
				if (_isNullInstance)
				{
					DoInsert();
					return;
				}
				DoUpdate();
			}
			public void SaveWithTrans()
			{
				// Makes the same insert-or-update choice as Save, but runs the chosen method
				// through RunInTransaction, which is disposed after Run.
				RunInTransaction trans = new RunInTransaction();
				RunInTransactionDelegate runDelegate;
				if (_isNullInstance)
				{
					runDelegate = new RunInTransactionDelegate(DoInsert);
				}
				else
				{
					runDelegate = new RunInTransactionDelegate(DoUpdate);
				}
				trans.Run(runDelegate);
				trans.Dispose();
			}
			public void Delete()
			{
				// Deletes by the current FID property, which may have been set after the record
				// was loaded.
				RunInTransaction trans = new RunInTransaction();

				RunInTransactionDelegate runDelegate = new RunInTransactionDelegate(DoDelete);
				trans.Run(runDelegate);
				trans.Dispose();
				
			}

			public static bool Exist(string fieldName, string fieldValue)
			{

				// Both Exist overloads pass straight through to BasePublicCodeDB.
				return BasePublicCodeDB.Instance.Exist(fieldName, fieldValue);
			}

			public static bool Exist(string[] fieldNames, string[] fieldValues)
			{

				return BasePublicCodeDB.Instance.Exist(fieldNames, fieldValues);
			}

			private void DoInsert()
			{
				// Fills a new row built from the table's schema and saves the table. The row then
				// becomes the cache and the flag is cleared, so the next Save updates instead of
				// inserting again.
				DataTable dataTable = BasePublicCodeDB.Instance.EmptyTable;
				DataRow row = dataTable.NewRow();
				CopyTo(row);
				dataTable.Rows.Add(row);
				BasePublicCodeDB.Instance.Save(dataTable);
				_valueCache = row;
				_isNullInstance = false;
			}
			private void DoUpdate()
			{
				// Writes the properties into the cached row and passes that row's whole table to
				// Save.
				CopyTo(_valueCache);
				BasePublicCodeDB.Instance.Save(_valueCache.Table);
			}
			private void DoDelete()
			{
				BasePublicCodeDB.Instance.Delete(this.FID.ToString());
			}
			private void CopyTo(DataRow row)
			{
				if (row == null)
				{
					throw new ArgumentNullException();
				}
				// Every property is written, FID included, and each value goes through
				// DbUtils.GetNullValue before it is stored in the row.
				row["FID"] = DbUtils.GetNullValue(this.FID);
				row["FCategoryTypeID"] = DbUtils.GetNullValue(this.FCategoryTypeID);
				row["FName_EN"] = DbUtils.GetNullValue(this.FName_EN);
				row["FRemark"] = DbUtils.GetNullValue(this.FRemark);
				row["FNumber"] = DbUtils.GetNullValue(this.FNumber);
				row["FName"] = DbUtils.GetNullValue(this.FName);
				row["FName_CHT"] = DbUtils.GetNullValue(this.FName_CHT);
				row["FIndex"] = DbUtils.GetNullValue(this.FIndex);
				row["FEnum"] = DbUtils.GetNullValue(this.FEnum);
				row["FIsFixed"] = DbUtils.GetNullValue(this.FIsFixed);
			}
         public static DataTable GetBasePublicCodeList(string categoryName)
         {
             // These static lists, by category name or id, return raw DataTables, not objects.
             return BasePublicCodeDB.GetBasePublicCodeList(categoryName);
         }
         public static DataTable GetBasePublicCodeList(Guid categoryId)
         {
             return BasePublicCodeDB.GetBasePublicCodeList(categoryId);
         }
	}
	/// <summary>
	/// Stores BasePublicCode objects in an untyped ArrayList, and the indexer casts them back.
	/// </summary>
	public class BasePublicCodeCollection : System.Collections.ICollection
	{
		private System.Collections.ArrayList _arrayList;
		public BasePublicCodeCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}

			this._arrayList = new System.Collections.ArrayList();

			while (datareader.Read()) 
			{
				// Column 0 of each record must be a Guid, and each one causes its own database
				// load through BasePublicCode(Guid). The reader is closed after the last row has
				// been read.
				System.Guid id = datareader.GetGuid(0);
				this.Add(new BasePublicCode(id));
			}
			datareader.Close();
		}
		public BasePublicCodeCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}
		public BasePublicCodeCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}

			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				// Column 0 is cast to Guid, so a DBNull or non-Guid value throws
				// InvalidCastException; each id then costs one database load.
				System.Guid id = (System.Guid)dataTable.Rows[i][0];
				this.Add( new BasePublicCode(id));
			}
		} 
		
		public int Count
		{
			get{ return _arrayList.Count; }
		}

		public bool IsSynchronized
		{
			get{ return  _arrayList.IsSynchronized; }
		}

		public object SyncRoot
		{
			get{ return  _arrayList.SyncRoot; }
		}

		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		public BasePublicCode this[int index]
		{
			get{ return  (BasePublicCode)_arrayList[index]; }
		}

		public int Add(BasePublicCode item)
		{
			return  _arrayList.Add( item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(BasePublicCode item)
		{
			_arrayList.Remove(item);
		}
	}
}
