/*
 * Represents one HR_TS_ParameterValue row, which binds a value to a parameter within a bind
 * schema, and keeps the DataRow it was loaded from in _valueCache. A new instance gets a fresh
 * Guid and is flagged as not yet stored, so Save inserts it once and updates it afterwards.
 * Instances built from an ID or a row write into that cached row and save its table. Delete,
 * SaveWithTrans and DeleteParameterBySchema run their data work inside RunInTransaction.
 * ParameterValueCollection is a list of such objects, each loaded by ID.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	public class ParameterValue
	{
		public ParameterValue()
		{
			// The generated ID is the one written on the first insert.
			_id = System.Guid.NewGuid();
			_isNullInstance = true;
		}

		/// <summary>
		/// Asks ParameterValueDB whether a row exists with the given value in the named field.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return ParameterValueDB.Instance.Exist(fieldName,fieldValue);
		}

		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return ParameterValueDB.Instance.Exist(fieldNames,fieldValues);
		}

		public ParameterValue(Guid ID)
		{
			_isNullInstance=false;
			Initialize(ID);
		}

		/// <summary>
		/// 根据DataRow对象中的数据进行参数值的初始化操作
		/// </summary>
		/// <param name="ID">参数值标识</param>
		private void Initialize(Guid ID)
		{
			// A missing ID throws ArgumentNullException rather than leaving an empty object.
			DataTable datatable=ParameterValueDB.Instance.GetEntityData(ID.ToString());
			//if null reutrn exception
			if (datatable.Rows.Count==0)
				throw new System.ArgumentNullException();
			_valueCache = datatable.Rows[0];//else put into valuecache bind data
			Initialize(_valueCache);//bind them into fields
		}

		public ParameterValue(DataRow row)
		{ 
			_isNullInstance=false;
			_valueCache=row;
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
			// Column values go through DbUtils helpers that turn database values into the Guid and
			// string fields.
			_id=DbUtils.GetGuidValue(row["ID"]);
			_bindschema_id=DbUtils.GetGuidValue(row["BindSchema_ID"]);
			_parameterinfo_id=DbUtils.GetGuidValue(row["ParameterInfo_ID"]);
			_value=DbUtils.GetStringValue(row["Value"]);
		}

		/// <summary>
		/// 参数值标识
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id=value;
			}
		}

		/// <summary>
		/// 绑定范围标识
		/// </summary>
		public System.Guid BindSchema_ID
		{
			get
			{
				return _bindschema_id;
			}
			set
			{
				_bindschema_id=value;
			}
		}

		/// <summary>
		/// 参数标识
		/// </summary>
		public System.Guid ParameterInfo_ID
		{
			get
			{
				return _parameterinfo_id;
			}
			set
			{
				_parameterinfo_id=value;
			}
		}

		/// <summary>
		/// 参数值
		/// </summary>
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value=value;
			}
		}

		/// <summary>
		/// 参数列
		/// </summary>
		public ParameterInfo Parameter
		{
			get
			{
				// An empty parameter ID yields null; otherwise the ParameterInfo is loaded once
				// and reused.
				if (_parameterinfo_id.Equals(System.Guid.Empty)) return null;
				if (_parameter==null)
					_parameter=new ParameterInfo(_parameterinfo_id);
				return _parameter;
			}
			set
			{
				_parameter=value;
				// Setting the parameter also sets ParameterInfo_ID to its ID, keeping both in
				// step.
				_parameterinfo_id=_parameter.ID;
			}
		}

		/// <summary>
		/// 提交修改，所有的数据库操作都在中间层进行
		/// </summary>
		public void Save()
		{
			// Picks insert or update from the flag and opens no transaction of its own, unlike
			// SaveWithTrans.
			if (_isNullInstance)
				DoInsert();
			else
				DoUpdate();
		}

		/// <summary>
		/// 在事务中提交修改
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction trans=new RunInTransaction();
			
			RunInTransactionDelegate doSave=null;			
			if (_isNullInstance)
				doSave=new RunInTransactionDelegate(DoInsert);				
			else
				doSave=new RunInTransactionDelegate(DoUpdate);
	
			// Runs the chosen insert or update through RunInTransaction and then disposes it.
			trans.Run(doSave);
			trans.Dispose();

		}

		/// <summary>
		/// 删除这条记录
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans=new RunInTransaction();
			RunInTransactionDelegate doDelete=new RunInTransactionDelegate(DoDelete);
			trans.Run(doDelete);
			trans.Dispose();
		}
	
		/// <summary>
		/// 保存修改
		/// </summary>
		private void DoInsert()
		{
			// Builds the row on an empty table of the right shape, so only this new row is saved
			// as an insert.
			DataTable dt=ParameterValueDB.Instance.EmptyTable;
			DataRow row=dt.NewRow();
			//put the props into datarow
			CopyTo(row);			
			dt.Rows.Add(row);
			ParameterValueDB.Instance.Save(dt);			
			_valueCache=row;
			// After the first insert the row is cached and the flag is cleared, so later saves
			// become updates of that row.
			_isNullInstance=false;
		}

		private void DoUpdate() 
		{
			// Writes the current field values into the cached row and saves its whole table. For a
			// row passed in from a larger table, the other rows of that table are handed to Save
			// as well.
			CopyTo(_valueCache);
			ParameterValueDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete() 
		{
			// Deletes by ID alone, so it works for any instance whose ID is set.
			ParameterValueDB.Instance.Delete(ID.ToString());
		}

		/// <summary>
		/// 将本对象的属性赋给一个新的DataRow对象
		/// </summary>
		/// <param name="row">要赋值的DataRow对象</param>
		private void CopyTo(DataRow row)
		{
			if (row==null) throw new System.ArgumentNullException();
			row["ID"]=DbUtils.GetNullValue(this.ID);
			row["BindSchema_ID"]=DbUtils.GetNullValue(this.BindSchema_ID);
			row["ParameterInfo_ID"]=DbUtils.GetNullValue(this.ParameterInfo_ID);
			row["Value"]=DbUtils.GetNullValue(this.Value);
		}
	
		private DataRow _valueCache;
		private bool _isNullInstance;

		private System.Guid _id;
		private System.Guid _bindschema_id;
		private System.Guid _parameterinfo_id;
		private string _value;
		private ParameterInfo _parameter;

		/// <summary>
		/// 删除指定范围内的所有参数
		/// </summary>
		/// <param name="schemaID">指定的SchemaID</param>
		public static void DeleteParameterBySchema(Guid schemaID)
		{
			// An empty schema ID returns at once without opening a transaction.
			if (schemaID.Equals(Guid.Empty)) return;
			RunInTransaction trans=new RunInTransaction();
			RunInTransactionWithParamsDelegate doDelete=new RunInTransactionWithParamsDelegate(doDeleteParameterBySchema);
			trans.Run(doDelete,schemaID);
			trans.Dispose();
		}

		private static void doDeleteParameterBySchema(params object[] list)
		{
			// The schema ID arrives as the first item of the params array and is unboxed to a
			// Guid.
			System.Guid schemaID=(Guid)list[0];
			ParameterValueDB.DeleteParameterBySchema(schemaID);
		}

		/// <summary>
		/// 获取指定schemaID范围内的参数
		/// </summary>
		/// <param name="schemaID">指定的SchemaID</param>
		public static System.Collections.Hashtable GetParameterValue(Guid schemaID)
		{
			System.Data.DataTable dt;
			string strsql=@"select * from HR_TS_ParameterValue
					where BindSchema_ID = ?";
			// The ? placeholder is positional and is filled by the one Guid parameter.
			DbUtils.RunSelectCommand(strsql,out dt,
				DbUtils.MakeGuidInParam("@BindSchema_ID",schemaID));
			// No matching rows returns null rather than an empty table, so callers must check for
			// null.
			if (dt.Rows.Count <= 0) return null;
			System.Collections.Hashtable hs=new System.Collections.Hashtable();
			int i=0;
			for(i=0;i<dt.Rows.Count;i++)
			{
				ParameterValue pv=new ParameterValue(dt.Rows[i]);
				// Keys are parameter codes, so each row loads its ParameterInfo; if two rows share
				// a code, the later row replaces the earlier one.
				hs[pv.Parameter.Code]=pv;
			}
			return hs;
		}
	}

	/// <summary>
	/// Wraps an ArrayList of ParameterValue objects. The reader and table constructors take the
	/// first column as the ID and load each value with a separate query through
	/// ParameterValue(Guid).
	/// </summary>
	public class ParameterValueCollection : System.Collections.ICollection
	{
		private System.Collections.ArrayList _arrayList;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="datareader">A data reader which holds data about instances of the entity type.</param>
		public ParameterValueCollection(System.Data.IDataReader datareader)
		{
			if (datareader == null)  throw new System.ArgumentNullException("datareader");
			_arrayList = new System.Collections.ArrayList();
			while (datareader.Read())
			{
				System.Guid id = datareader.GetGuid(0);
				this.Add(new ParameterValue(id));
			}
			// The reader is closed only after being read to the end.
			datareader.Close();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ParameterValueCollection() 
		{
			_arrayList = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataTable">A DataTable which holds data about instances of the entity type.</param>
		public ParameterValueCollection(System.Data.DataTable dataTable)
		{
			if (dataTable == null)  throw new System.ArgumentNullException("dataTable");
			// Presizes the list to the row count.
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				Guid id = (Guid)dataTable.Rows[i][0];
				this.Add(new ParameterValue(id));
			}
		}

		/// <summary>
		/// The number of elements contained by the ParameterValueCollection instance.
		/// </summary>
		public int Count 
		{
			get { return _arrayList.Count; }
		}

		/// <summary>
		/// Indicates whether access to the ParameterValueCollection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized 
		{
			get { return _arrayList.IsSynchronized; }
		}

		/// <summary>
		/// Gets the ParameterValue instance at the specified index.
		/// </summary>
		public ParameterValue this[int index] 
		{
			get { return (ParameterValue)_arrayList[index]; }
		}

		public int Add(ParameterValue item) 
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index); 
		}

		public void Remove(ParameterValue item)
		{
			_arrayList.Remove(item);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		public void CopyTo(System.Array array, int index) 
		{
			_arrayList.CopyTo(array, index);
		}

		/// <summary>
		/// An object that can be used to synchronize access to the ParameterValueCollection.
		/// </summary>
		public object SyncRoot 
		{
			get { return _arrayList.SyncRoot; }
		}

	}

}
