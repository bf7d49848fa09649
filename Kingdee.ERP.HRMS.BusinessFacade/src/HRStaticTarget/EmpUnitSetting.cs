/*
 * Maps one row of HR_TS_UnitSetting, which links an employee (EM_ID) to a unit (Unit_ID), to an
 * object that can be loaded by ID or from a row, changed through its properties and written back.
 * It also has static helpers that assign, query and remove these links in bulk. An instance made
 * with no arguments counts as new, so Save inserts it and then keeps the inserted row, so later
 * saves update it. Each static method that changes data skips empty Guids, then runs a private
 * worker inside RunInTransaction, passing its arguments as an object array that the worker unpacks
 * by position. EmpUnitSettingCollection builds instances one by one from the first column of a
 * reader or table.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// Description of EmpUnitSetting.
	/// </summary>
	public class EmpUnitSetting
	{
	    /// <summary>
	    /// Row the instance was loaded from or inserted through; DoUpdate writes into it and saves
	    /// its table, so it must be set before any update.
	    /// </summary>
	    private DataRow _valueCache = null;
	    /// <summary>
	    /// True only for instances built with the parameterless constructor and not yet inserted;
	    /// Save, SaveWithTrans and Units branch on it.
	    /// </summary>
	    private bool    _isNullInstance = false;
	    private Guid _ID;
	    private Guid _EM_ID;
	    private Guid _Unit_ID;
	    /// <summary>
	    /// Lazily filled cache behind Units; null means it has not been read yet.
	    /// </summary>
	    private ArrayList _unitsettings=null;
         

		#region Constructors
			
		/// <summary>
		/// New, unsaved record: Save will insert it, and Units returns an empty list without
		/// querying.
		/// </summary>
		public EmpUnitSetting()
		{			
		    _unitsettings=null;
			_isNullInstance = true;
		}
			
		/// <summary>
		/// Loads the record by primary key at once; throws ArgumentNullException if no row has that
		/// ID.
		/// </summary>
		public EmpUnitSetting(Guid ID)
		{			
		    _unitsettings=null;
			_isNullInstance = false;
			Initialize(ID);
		}

		/// <summary>
		/// Wraps an existing row without a query; the row needs ID, EM_ID and Unit_ID columns, and
		/// later updates are written into it.
		/// </summary>
		public EmpUnitSetting(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		#endregion

		#region Private Methods
			
		private void Initialize(Guid ID)
		{
			DataTable dt = EmpUnitSettingDB.Instance.GetEntityData(ID.ToString());
			if ( dt.Rows.Count == 0 )
		    {
				throw new ArgumentNullException();
			}
			// Only the first row is kept, and it stays cached so DoUpdate can write into it.
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}
		
		private void Initialize(DataRow row)
		{
			// The properties hold their own Guid values from here on, apart from the row, until
			// CopyTo writes them back.
			this._ID=DbUtils.GetGuidValue(row["ID"]);
			this._EM_ID=DbUtils.GetGuidValue(row["EM_ID"]);
			this._Unit_ID=DbUtils.GetGuidValue(row["Unit_ID"]);
		}
		#endregion
		#region Public properties
		
		public Guid ID
		{
		    get{return  _ID ;}
		    set{_ID  = value;}
		}
		
		public Guid EM_ID
		{
		    get{return  _EM_ID ;}
		    set{_EM_ID  = value;}
		}
		
		public Guid Unit_ID
		{
		    get{return  _Unit_ID ;}
		    set{_Unit_ID  = value;}
		}
		
		/// <summary>
		/// Lists the Unit_IDs of every HR_TS_UnitSetting row for this instance's EM_ID, not just
		/// this record's unit. The list is cached on first read, so setting EM_ID or saving
		/// afterwards does not refresh it.
		/// </summary>
		public ArrayList Units
		{
			get
			{
				if (_unitsettings==null){
					if(_isNullInstance)
					{
						_unitsettings = new ArrayList();
					}
					else
					{
						string sql = "select * from HR_TS_UnitSetting where EM_ID = ?";

						DataTable dt ;
						// The ? placeholder is filled by the single EM_ID parameter.
						DbUtils.RunSelectCommand(sql,out dt,DbUtils.MakeGuidInParam("EM_ID",EM_ID));
						_unitsettings = new ArrayList();
						for(int i = 0; i < dt.Rows.Count; i ++)
						{
							// Unit_ID is parsed from its string form, so a DBNull there gives an
							// empty string and new Guid throws.
							Guid unit_ID = new Guid(dt.Rows[i]["Unit_ID"].ToString());
							_unitsettings.Add(unit_ID);
						}

					}
					return _unitsettings;
				}
				else
				{
					return _unitsettings;
				}
			}
		}
		
		#endregion

		#region Public Methods

		/// <summary>
		/// Inserts new instances and updates the others. DoInsert clears the flag, so calling Save
		/// twice inserts once and then updates the same row.
		/// </summary>
		public void Save()
		{
			if( _isNullInstance )
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}

		/// <summary>
		/// Makes the same insert-or-update choice as Save, but runs the write inside
		/// RunInTransaction, which is disposed once Run returns.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction runIn = new RunInTransaction();
			RunInTransactionDelegate del;
			if( _isNullInstance )
			{
				del = new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				del = new RunInTransactionDelegate(DoUpdate);
			}

			runIn.Run(del);
			runIn.Dispose();
		}

		/// <summary>
		/// Deletes by the current ID property within a transaction; the instance's fields and
		/// cached row are left as they were.
		/// </summary>
		public void Delete()
		{
			RunInTransaction runIn = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
			runIn.Run(del); 
			runIn.Dispose();
		}

		public static bool Exist(string fieldName, string fieldValue)
		{
			return EmpUnitSettingDB.Instance.Exist(fieldName, fieldValue);
		}

		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return EmpUnitSettingDB.Instance.Exist(fieldNames, fieldValues);
		}
		
		#endregion

		#region Private Methods

		private void DoInsert()
		{
			// A new row from the empty schema table, filled from the properties; ID comes from the
			// property as well and nothing here generates it.
			DataTable dt = EmpUnitSettingDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			CopyTo(row);
			dt.Rows.Add(row);
			EmpUnitSettingDB.Instance.Save(dt);
			// Keeping the inserted row and clearing the flag turns the next Save into an update of
			// this same row.
			_valueCache = row;
			_isNullInstance = false;
		}

		/// <summary>
		/// Only valid for instances loaded from a row or already inserted, because it writes back into
		/// the cached row.
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			EmpUnitSettingDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			EmpUnitSettingDB.Instance.Delete(ID.ToString());
		}

		/// <summary>
		/// Writes the three properties into the row through DbUtils.GetNullValue; a null row throws
		/// ArgumentNullException.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if( row == null )
			{
				throw new ArgumentNullException();
			}
			
			row["ID"]=DbUtils.GetNullValue(ID);
			row["EM_ID"]=DbUtils.GetNullValue(EM_ID);
			row["Unit_ID"]=DbUtils.GetNullValue(Unit_ID);
		}

		#endregion

        #region "保存和删除员工单位分配"

        /// <summary>
        /// Hands the employee and unit array to EmpUnitSettingDB.SaveEmpUnitSetting inside one
        /// transaction; an empty emID does nothing and unitIDs is passed on unchecked.
        /// </summary>
        public static void SaveEmpUnitSetting(Guid emID, Guid[] unitIDs)
        {
            if (emID.Equals(Guid.Empty)) return;
            RunInTransaction runIn = new RunInTransaction();
            RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doSaveEmpUnitSetting);
            runIn.Run(del,new object[] {emID,unitIDs});
            runIn.Dispose();
        }

        /// <summary>
        /// Unpacks the array in the order SaveEmpUnitSetting packed it: employee first, then the
        /// unit array. The casts throw if that order or those types change.
        /// </summary>
        private static void doSaveEmpUnitSetting(params object[] list)
        {
            Guid emID = (Guid)list[0];
            Guid[] unitIDs = (Guid[])list[1];
            EmpUnitSettingDB.SaveEmpUnitSetting(emID, unitIDs);
        }

        #endregion "保存和删除员工单位分配"

        #region "删除员工所有单位"

        /// <summary>
        /// Removes every unit link of one employee in a transaction; an empty emID returns before
        /// any transaction is opened.
        /// </summary>
        public static void DeleteEmpAllUnitSetting(Guid emID)
        {
            if (emID.Equals(Guid.Empty)) return;
            RunInTransaction runIn = new RunInTransaction();
            RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doDeleteEmpAllUnitSetting);
            runIn.Run(del,new object[] {emID});
            runIn.Dispose();
        }
        private static void doDeleteEmpAllUnitSetting(params object[] list)
        {
            Guid emID = (Guid)list[0];
            EmpUnitSettingDB.DeleteAllEmpUnitSetting(emID);
        }

        #endregion "删除员工所有单位"

        #region 删除员工单位设置

        #region 根据方案删除员工单位
        public static void DeleteEmpUnitSettingBySchema(Guid schemaID)
        {
            if (schemaID.Equals(Guid.Empty)) return;
            RunInTransaction runIn = new RunInTransaction();
            RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doDeleteEmpUnitSettingBySchema);
            runIn.Run(del,new object[]{schemaID});
            runIn.Dispose();

        }
        /// <summary>
        /// Called by the transaction wrapper; unpacks the schema ID and passes it through
        /// RealyDeleteEmpUnitSettingBySchema to the data layer.
        /// </summary>
        private static void doDeleteEmpUnitSettingBySchema(params object[] list)
        {
            Guid schemaID = (Guid)list[0];
            RealyDeleteEmpUnitSettingBySchema(schemaID);
        }

        private static void RealyDeleteEmpUnitSettingBySchema(Guid schemaID)
        {
            EmpUnitSettingDB.RealyDeleteEmpUnitSettingBySchema(schemaID);
        }

        #endregion 根据方案删除员工单位

        #region 根据类别删除员工单位
        public static void DeleteEmpUnitSettingByCategory(Guid categoryID)
        {
            if (categoryID.Equals(Guid.Empty)) return;
            RunInTransaction runIn = new RunInTransaction();
            RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doDeleteEmpUnitSettingByCategory);
            runIn.Run(del,new object[] {categoryID});
            runIn.Dispose();
        }

        /// <summary>
        /// Finds every bind schema linked to the category through HR_TS_CatyBindSchemaAssociate,
        /// then deletes the category's unit settings one schema at a time, all inside the caller's
        /// transaction. Example: a category bound to two schemas gives two
        /// RealyDeleteEmpUnitSettingByCategory calls with the same categoryID.
        /// </summary>
        private static void doDeleteEmpUnitSettingByCategory(params object[] list)
        {
            Guid categoryID = (Guid)list[0];
            string sql = @"select s.* from HR_TS_CatyBindSchemaAssociate c 
					inner join HR_TS_ParameterBindSchema s on c.BindSchema_ID = s.Schema_ID
					where category_id = ?";
            DataTable dtSchema;
            DbUtils.RunSelectCommand(sql
                , out dtSchema
                , DbUtils.MakeGuidInParam("category_id", categoryID));
            if (dtSchema.Rows.Count <= 0) return;
            for (int i = 0; i < dtSchema.Rows.Count; i++)
            {
                Guid schemaID = new Guid(dtSchema.Rows[i]["Schema_ID"].ToString());
                RealyDeleteEmpUnitSettingByCategory(categoryID, schemaID);
            }
        }

        private static void RealyDeleteEmpUnitSettingByCategory(Guid categoryID, Guid schemaID)
        {
            EmpUnitSettingDB.RealyDeleteEmpUnitSettingByCategory(categoryID, schemaID);
        }

        #endregion 根据类别删除员工单位

        #region 验证表中的单位是否已经设置
        /// <summary>
        /// Counts the employee's unit settings whose unit is the org unit whose code is stored as
        /// the ORG_UNIT parameter value of that employee's grant for the given schema and category.
        /// Returns true when at least one matches. Empty Guids are not filtered here.
        /// </summary>
        public static bool ExistUnitSetting(Guid EM_ID,Guid categoryID,Guid schemaID)
        {
            string sql = @"select count(0) as ResultCount from hr_ts_unitsetting us
					inner join 
					(select g.em_id,u.id as unitid from hr_ts_empgrant g
						inner join hr_ts_parameterbindschema pbs on g.BindSchema_ID = pbs.Schema_ID
						inner join hr_ts_target tg on pbs.Target_ID = tg.Target_ID
						inner join hr_ts_ParameterInfo pio on tg.Target_ID = pio.Target_ID
						inner join hr_ts_parametervalue pv on pv.BindSchema_ID = pbs.schema_id and pv.ParameterInfo_ID = pio.ID
						inner join org_unit u on pv.Value = u.code
						where pio.code = 'ORG_UNIT' and g.Em_ID = ? and g.BindSchema_ID = ? and g.Category_ID = ?
					)unitinfo on us.em_id = unitinfo.em_id and us.unit_id = unitinfo.unitid ";
            DataTable dt;
            // The ? marks are positional, so the parameters must stay in the SQL's order: Em_ID,
            // then BindSchema_ID, then Category_ID, even though the method takes the category
            // before the schema.
            DbUtils.RunSelectCommand(sql, out dt
                , DbUtils.MakeGuidInParam("Em_ID", EM_ID)
                , DbUtils.MakeGuidInParam("BindSchema_ID", schemaID)
                , DbUtils.MakeGuidInParam("Category_ID", categoryID));
            if (dt.Rows.Count <= 0) return false;
            // The count is read as text and parsed; any positive count means the unit is already
            // set.
            if (int.Parse(dt.Rows[0][0].ToString()) > 0) return true;
            return false;
        }
        #endregion
        #endregion 删除员工单位设置

        #region 单位批量分配

        /// <summary>
        /// Adds one employee–unit link in a transaction; does nothing if either Guid is empty.
        /// </summary>
        public static void AddUnit(Guid em_id, Guid Unit_ID)
        {
            if (em_id.Equals(Guid.Empty) || Unit_ID.Equals(Guid.Empty)) return;
            RunInTransaction runIn = new RunInTransaction();
            RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doAddUnit);
            runIn.Run(del, new object[] { em_id, Unit_ID });
            runIn.Dispose();
        }
        /// <summary>
        /// Public, unlike the other workers, but it still expects the array layout AddUnit builds:
        /// employee first, then unit.
        /// </summary>
        public static void doAddUnit(params object[] list)
        {
            Guid em_id = (Guid)list[0];
            Guid Unit_ID = (Guid)list[1];
            EmpUnitSettingDB.AddUnit(em_id, Unit_ID);
        }
        #endregion 单位批量分配

        #region 根据设置编号删除设置
        public static void DeleteEmpUnitSetting(Guid em_id, Guid categoryID, Guid schemaID)
        {
            // Runs only when all three Guids are non-empty; the worker unpacks them in this same
            // order.
            if (em_id.Equals(Guid.Empty) || categoryID.Equals(Guid.Empty) || schemaID.Equals(Guid.Empty)) return;
            RunInTransaction runIn = new RunInTransaction();
            RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doDeleteEmpUnitSetting);
            runIn.Run(del, new object[] { em_id, categoryID, schemaID });
            runIn.Dispose();
        }
        private static void doDeleteEmpUnitSetting(params object[] list)
        {
            Guid em_id = (Guid)list[0];
            Guid categoryID = (Guid)list[1];
            Guid schemaID = (Guid)list[2];
            EmpUnitSettingDB.DeleteEmpUnitSetting(em_id, categoryID, schemaID);
        }
        #endregion 根据设置编号删除设置
	}

	/// <summary>
	/// Summary description for EmpUnitSettingCollection.
	/// </summary>
	public class EmpUnitSettingCollection: System.Collections.ICollection
	{
		/// <summary>
		/// Holds only what Add puts in; the ICollection members forward to it.
		/// </summary>
		private ArrayList _arrayList; 
		
		#region Constructors
		
		/// <summary>
		/// Reads the ID from column 0 of each record and loads every item with its own query
		/// through EmpUnitSetting(Guid). The reader is closed after the last record.
		/// </summary>
		public EmpUnitSettingCollection(IDataReader datareader)
		{
			if (datareader == null)
				throw new ArgumentNullException("datareader");
			
			_arrayList = new ArrayList();
			while(datareader.Read())
			{
				Guid a = datareader.GetGuid(0);
				this.Add(new EmpUnitSetting(a));
			}
			datareader.Close();
		}
		
		public EmpUnitSettingCollection()
		{
			_arrayList = new ArrayList();
		}

		
		public EmpUnitSettingCollection(DataTable dataTable)
		{
			if (dataTable == null)
				throw new ArgumentNullException("dataTable");
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for(int j=0;j<dataTable.Rows.Count;j++)
			{
				// Column 0 is cast straight to Guid, so it must hold Guid values and not strings;
				// each item is then reloaded from the database by that ID.
				Guid i = (Guid) dataTable.Rows[j][0];
				this.Add(new EmpUnitSetting(i));
			}
			
		}
		#endregion    
		#region ICollection Members

		public int Count
		{
			get
			{
				return _arrayList.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return _arrayList.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return _arrayList.SyncRoot;
			}
		}

		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		#endregion

		
        public EmpUnitSetting this[int index]
		{
			get
			{
				return (EmpUnitSetting)_arrayList[index];
			}
		}

		/// <returns>index in the internal arraylist</returns>
        public int Add(EmpUnitSetting item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

        /// <summary>
        /// EmpUnitSetting does not override Equals, so only the very same instance is removed.
        /// </summary>
        public void Remove(EmpUnitSetting item)
		{
			_arrayList.Remove(item);
		}

	}
}
