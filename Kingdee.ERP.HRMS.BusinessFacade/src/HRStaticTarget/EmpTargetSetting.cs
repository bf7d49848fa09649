/*
 * Maps one employee target-setting row (ID, EM_ID, Target_ID, Serial) to an object, saves it back,
 * and offers static helpers over these settings. Instances load through EmpTargetSettingDB and
 * keep their source row in _valueCache. Save and SaveWithTrans choose insert or update from
 * _isNullInstance. Initialize reads the row into fields, and CopyTo writes them back. The static
 * helpers return early on Guid.Empty ids; otherwise they pack their arguments into an object array
 * for RunInTransaction.Run, and a matching private method unpacks them by position and calls
 * EmpTargetSettingDB. ExistTargetSetting and GetMaxSerial query the database directly through
 * DbUtils.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    /// <summary>
    /// 员工指标
    /// </summary>	
    public class EmpTargetSetting
    {
        
        /// <summary>
        /// Row this instance was loaded from; DoUpdate writes back into it and saves its owning
        /// table, so it stays null for instances built with the parameterless constructor until
        /// their first insert.
        /// </summary>
        private System.Data.DataRow _valueCache;
        /// <summary>
        /// True for the parameterless constructor until the first insert; Save and SaveWithTrans
        /// then insert a new row instead of updating _valueCache.
        /// </summary>
        private bool                _isNullInstance;

        /// <summary>
        /// These fields mirror the ID, EM_ID, Target_ID and Serial columns. Initialize fills them
        /// from a row and CopyTo writes them back, so the properties can be changed freely until a
        /// save.
        /// </summary>
        private System.Guid _id;
        private System.Guid _em_id;
        private System.Guid _target_id;
        private Int32 _serial;
        public EmpTargetSetting()
        {
            _isNullInstance = true;
        }
        public EmpTargetSetting(System.Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        /// <summary>
        /// Keeps the caller's row object itself, so a later Save writes into that row and saves the
        /// table it belongs to.
        /// </summary>
        public EmpTargetSetting(System.Data.DataRow row)
        {
            _isNullInstance = false;
            _valueCache     = row;
            Initialize(_valueCache);
        }

        /// <summary>
        /// Loads the row by id through EmpTargetSettingDB; an id with no row throws
        /// ArgumentNullException instead of leaving default field values.
        /// </summary>
        private void Initialize(System.Guid ID)
        {
            DataTable dataTable = Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB.EmpTargetSettingDB.Instance.GetEntityData(ID.ToString());
            
            if(dataTable.Rows.Count == 0)
            {
                throw new System.ArgumentNullException();
            }
            
            _valueCache = dataTable.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize(System.Data.DataRow row)
        {
            // Reads the four columns by name; a row lacking any of them makes the DataRow indexer
            // throw.
            _id = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ID"]);
            _em_id = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["EM_ID"]);
            _target_id = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["Target_ID"]);
            _serial = Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(row["Serial"]);
        }
        
        /// <summary>
        /// DataBase : ID Desc: 
        /// </summary>
        public System.Guid  ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        
        /// <summary>
        /// DataBase : EM_ID Desc: 
        /// </summary>
        public System.Guid  EM_ID
        {
            get
            {
                return _em_id;
            }
            set
            {
                _em_id = value;
            }
        }
        
        /// <summary>
        /// DataBase : Target_ID Desc: 
        /// </summary>
        public System.Guid  Target_ID
        {
            get
            {
                return _target_id;
            }
            set
            {
                _target_id = value;
            }
        }
        
        /// <summary>
        /// DataBase : Serial Desc: 
        /// </summary>
        public Int32  Serial
        {
            get
            {
                return _serial;
            }
            set
            {
                _serial = value;
            }
        }
        
        /// <summary>
        /// Save 
        /// </summary>
        public void Save()
        {
            // An instance from the parameterless constructor is inserted on its first save and
            // updated afterwards, because DoInsert clears _isNullInstance.
            if(_isNullInstance)
            {
                DoInsert();
                return;
            }
            DoUpdate();
        }
        
        /// <summary>
        /// Save with transaction 
        /// </summary>
        public void SaveWithTrans()
        {
            // Makes the same insert/update choice as Save, but hands the chosen method to
            // RunInTransaction.Run instead of calling it directly.
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionDelegate CreateHandle;
            if(_isNullInstance)
            {
                CreateHandle = new RunInTransactionDelegate(DoInsert);
            }
            else		
            {
                CreateHandle = new RunInTransactionDelegate(DoUpdate);
            }
            RunInTran.Run(CreateHandle);
            RunInTran.Dispose();
        }
        
        /// <summary>
        /// Delete 
        /// </summary>
        public void Delete()
        {
            // Deletes by the current ID property, so changing ID before Delete targets a different
            // record; the instance's fields and cached row are left untouched.
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionDelegate   DeleteHandle  = new RunInTransactionDelegate(DoDelete);
            RunInTran.Run(DeleteHandle);
            RunInTran.Dispose();
        }
        
        /// <summary>
        /// Exist 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        public static bool Exist(string fieldName, string fieldValue)
        {
            // Passes straight to EmpTargetSettingDB; both overloads take field names and values as
            // strings.
            return Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB.EmpTargetSettingDB.Instance.Exist(fieldName, fieldValue);
        }
        
        /// <summary>
        /// Exist 
        /// </summary>
        /// <param name="fieldNames"></param>
        /// <param name="fieldValues"></param>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB.EmpTargetSettingDB.Instance.Exist(fieldNames, fieldValues);
        }
        
        private void DoInsert()	
        {
            // A new row from EmptyTable is filled, added and saved. Only after Save returns is the
            // row cached and the instance switched to update mode, so if the save throws, the next
            // Save tries an insert again.
            System.Data.DataTable dataTable = Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB.EmpTargetSettingDB.Instance.EmptyTable;
            System.Data.DataRow newRow = dataTable.NewRow();
            CopyTo(newRow);
            dataTable.Rows.Add(newRow);
            Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB.EmpTargetSettingDB.Instance.Save(dataTable);
            _valueCache = newRow;
            _isNullInstance = false;
        }
        
        private void DoUpdate()	
        {
            // Passes the table that owns _valueCache to EmpTargetSettingDB.Save; if _valueCache is
            // null, CopyTo throws ArgumentNullException first.
            CopyTo(_valueCache);
            Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB.EmpTargetSettingDB.Instance.Save(_valueCache.Table);
        }
        

        private void DoDelete()
        {
            Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB.EmpTargetSettingDB.Instance.Delete(ID.ToString());        
        }
        
        private void CopyTo(System.Data.DataRow row)
        {
            if(row == null)
            {
                throw new System.ArgumentNullException();
            }
            
            row["ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ID);
            row["EM_ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(EM_ID);
            row["Target_ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Target_ID);
            row["Serial"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Serial);
        }

        /// <summary>
        /// 保存员工的指标设置
        /// </summary>
        public static void SaveEmpTargetSetting(Guid emID, System.Collections.Hashtable htTargetIDandSerial)
        {
            // An empty employee id returns silently without raising an error.
            if (emID.Equals(Guid.Empty))
                return;
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionWithParamsDelegate SaveHandle = new RunInTransactionWithParamsDelegate(doSaveEmpTargetSetting);
            // The params delegate receives this array as is, so its order must match the casts in
            // doSaveEmpTargetSetting: employee id first, then the Hashtable.
            RunInTran.Run(SaveHandle, new object[] {emID, htTargetIDandSerial});
            RunInTran.Dispose();
        }
        private static void doSaveEmpTargetSetting(params object[] list)
        {
            // These casts throw InvalidCastException if the array order or types differ from what
            // SaveEmpTargetSetting packs.
            Guid emID = (Guid)list[0];
            System.Collections.Hashtable htTargetIDandSerial = (System.Collections.Hashtable)list[1];
            EmpTargetSettingDB.SaveEmpTargetSetting(emID, htTargetIDandSerial);
        }
        /// <summary>
        /// 删除指定员工的所有人力指标
        /// </summary>
        public static void DeleteEmployeeAllTargetSetting(Guid emID)
        {
            if (emID.Equals(Guid.Empty))
                return;
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionWithParamsDelegate _DeleteHandle = new RunInTransactionWithParamsDelegate(doDeleteEmployeeAllTargetSetting);
            RunInTran.Run(_DeleteHandle, new object[] { emID });
            RunInTran.Dispose();
        }
        private static void doDeleteEmployeeAllTargetSetting(params object[] list)
        {
            Guid emID = (Guid)list[0];
            EmpTargetSettingDB.DeleteEmployeeAllTargetSetting(emID);
        }
        /// <summary>
        /// 根据方案绑定ID删除指标设置
        /// </summary>
        /// <param name="schemaID"></param>
        public static void DeleteEmpTargetSettingBySchema(Guid schemaID)
        {
            if (schemaID.Equals(Guid.Empty))
                return;
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionWithParamsDelegate _DeleteHandle = new RunInTransactionWithParamsDelegate(doDeleteEmpTargetSettingBySchema);
            RunInTran.Run(_DeleteHandle, new object[] { schemaID });
            RunInTran.Dispose();

        }
        private static void doDeleteEmpTargetSettingBySchema(params object[] list)
        {
            Guid schemaID = (Guid)list[0];
            EmpTargetSettingDB.DeleteEmpTargetSettingBySchema(schemaID);
        }
        /// <summary>
        /// 根据指标分类删除员工的指标设置
        /// </summary>
        public static void DeleteEmpTargetSettingByCategory(Guid categoryID)
        {
            if (categoryID.Equals(Guid.Empty))
                return;
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionWithParamsDelegate _DeleteHandle = new RunInTransactionWithParamsDelegate(doDeleteTargetSettingByCategory);
            RunInTran.Run(_DeleteHandle, new object[] { categoryID });
            RunInTran.Dispose();        
        }

        private static void doDeleteTargetSettingByCategory(params object[] list)
        {
            Guid categoryID = (Guid)list[0];
            // Returns one row per matching HR_TS_ParameterBindSchema row, so the same Schema_ID
            // can come back several times; the loop then calls the delete once per row.
            string strSQL = @"select s.* from HR_TS_CatyBindSchemaAssociate c 
					inner join HR_TS_ParameterBindSchema s on c.BindSchema_ID = s.Schema_ID
					where category_id = ?";
            DataTable dt;
            DbUtils.RunSelectCommand(strSQL, out dt, DbUtils.MakeGuidInParam("category_id", categoryID));
            if (dt.Rows.Count <= 0)
                return;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Schema_ID is read as text and reparsed; a DBNull cell gives an empty string, and
                // the Guid constructor throws FormatException on it.
                Guid schemaID = new Guid(dt.Rows[i]["Schema_ID"].ToString());
                RealyDeleteEmpTargetSettingByCategory(categoryID, schemaID);
            }
        }
        private static void RealyDeleteEmpTargetSettingByCategory(Guid categoryID, Guid schemaID)
        {
             EmpTargetSettingDB.RealyDeleteEmpTargetSettingByCategory(categoryID, schemaID);
        }

        /// <summary>
        /// 检查员工是否在该指标分类和方案下 有已经配置了的指标
        /// </summary>
        /// <param name="EM_ID"></param>
        /// <param name="categoryID"></param>
        /// <param name="schemaID"></param>
        /// <returns></returns>
        public static bool ExistTargetSetting(Guid EM_ID, Guid categoryID, Guid schemaID)
        {
            // Counts hr_ts_targetsetting rows of the employee whose target is bound to the given
            // schema through an hr_ts_empgrant row for that employee, schema and category.
            // Placeholders are positional in the order employee, schema, category, matching parms
            // below.
            string strSQL = @"select count(0) as ResultCount from hr_ts_targetsetting ts
					inner join 
					(select g.em_id,tg.Target_ID from hr_ts_empgrant g
						inner join hr_ts_parameterbindschema pbs on g.BindSchema_ID = pbs.Schema_ID
						inner join hr_ts_target tg on pbs.Target_ID = tg.Target_ID
						where g.Em_ID = ? and g.BindSchema_ID = ? and g.Category_ID = ?
					)targetInfo on ts.em_id = targetInfo.em_id and ts.Target_ID = targetInfo.Target_ID ";

            DataTable pdt;
            IDbDataParameter[] parms = new IDbDataParameter[] { 
                DbUtils.MakeGuidInParam("Em_ID",EM_ID),
                DbUtils.MakeGuidInParam("BindSchema_ID",schemaID),
                DbUtils.MakeGuidInParam("Category_ID",categoryID)
            };
            DbUtils.RunSelectCommand(strSQL, out pdt, parms);
            // An aggregate without GROUP BY returns one row; any count above zero gives true, and
            // zero gives false.
            if (pdt.Rows.Count <= 0)
                return false;
            if (int.Parse(pdt.Rows[0][0].ToString()) > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 获取当前员工的最大序时簿序号
        /// </summary>
        /// <param name="EM_ID"></param>
        /// <returns></returns>
        public static int GetMaxSerial(Guid EM_ID)
        {
            // Returns -1 for an empty id and 0 when the employee has no settings, because isnull
            // turns the null max into 0; serials 1, 2 and 5 give 5.
            if (EM_ID.Equals(Guid.Empty))
                return -1;
            string strSQL = "select isnull(max(serial),0) as Serial from hr_ts_targetsetting where em_id = ?";
            DataTable pdt;
            DbUtils.RunSelectCommand(strSQL, out pdt,DbUtils.MakeGuidInParam("em_id",EM_ID));
            return int.Parse(pdt.Rows[0]["Serial"].ToString());
        }

        /// <summary>
        /// Add Target 
        /// </summary>
        public static void AddTarget(Guid em_id, Guid Target_ID, int serial)
        {
            // Skips when either id is empty. serial is boxed into the array and unboxed as int in
            // doAddTarget, so its type must stay int.
            if (em_id.Equals(Guid.Empty) || Target_ID.Equals(Guid.Empty))
                return;
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionWithParamsDelegate currentHandle = new RunInTransactionWithParamsDelegate(doAddTarget);
            RunInTran.Run(currentHandle, new object[] { em_id, Target_ID, serial });
            RunInTran.Dispose();
        }

        public static void doAddTarget(params object[] list)
        {
            Guid em_id = (Guid)list[0];
            Guid Target_ID = (Guid)list[1];
            int serial = (int)list[2];
            EmpTargetSettingDB.AddTarget(em_id, Target_ID, serial);
        }
        /// <summary>
        /// delete exists target setting!
        /// </summary>
        /// <param name="em_id"></param>
        /// <param name="categoryID"></param>
        /// <param name="schemaID"></param>
        public static void DeleteEmpTargetSetting(Guid em_id, Guid categoryID,Guid schemaID)
        {
            // All three ids must be non-empty; the array keeps the order em_id, categoryID,
            // schemaID that doDeleteEmpTargetSetting reads back.
            if (em_id.Equals(Guid.Empty) ||
                schemaID.Equals(Guid.Empty) ||
                categoryID.Equals(Guid.Empty))
                return;
            RunInTransaction RunInTran = new RunInTransaction();
            RunInTransactionWithParamsDelegate currentHandle = new RunInTransactionWithParamsDelegate(doDeleteEmpTargetSetting);
            RunInTran.Run(currentHandle, new object[] { em_id, categoryID,schemaID });
            RunInTran.Dispose();
        }

        private static void doDeleteEmpTargetSetting(params object[] list)
        {
            Guid em_id = (Guid)list[0];
            Guid categoryID = (Guid)list[1];
            Guid schemaID = (Guid)list[2];
            EmpTargetSettingDB.DeleteEmpTargetSetting(em_id, categoryID,schemaID);
        }
    }
}
