/*
 * Maps one position property history record to an object that can be loaded, edited and saved. The
 * record holds an employee, a position, a unit, a property and a begin and end date. State lives
 * in two places: the properties, and a cached DataRow that updates are written into.
 * _isNullInstance decides whether Save inserts a new row or writes back into the cached one. An
 * instance from the parameterless constructor inserts on its first Save and then switches to
 * update mode, so two Save calls insert once and update once. Loading, deleting and bulk
 * operations go to the PositionPropertyHistoryDB singleton.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    //结构数据集对应类
    public class PositionPropertyHistory
    {
        //规定、变量
        private DataRow _valueCache;
        /// <summary>
        /// True until the object has been inserted or loaded; it decides between insert and update.
        /// </summary>
        private bool     _isNullInstance;
        private Guid  _positionId;
        private string   _positionName;
        private Guid  _positionPropertyId;
        private Guid  _id;
        private Guid  _em_id;
        private Guid  _unitId;
        private string   _unitFullName;
        private string   _remark;
        private DateTime _beginDate;
        private DateTime _endDate;
        private bool _isDefaultSingleTonvalue;
        private Guid _recordSource;

        //构造函数
        public PositionPropertyHistory()           //空参构造
        {
            // No row is cached, so every field keeps its default (Guid.Empty, null,
            // DateTime.MinValue, false) until set, and Save will insert.
            _isNullInstance = true;
        }   
        public PositionPropertyHistory(Guid ID)    //带主键参构造
        {
            _isNullInstance = false;
            Initialize(ID);
        }
        public PositionPropertyHistory(DataRow row)
        {
            _isNullInstance = false;
            // The caller's row itself is kept, so later saves write into that row and save the
            // table it belongs to.
            _valueCache     = row;
            this.Initialize(_valueCache);
        }

        //通过主键创建实例
        private void Initialize(Guid ID)
        {
            DataTable data = PositionPropertyHistoryDB.Instance.GetEntityData(ID.ToString());
            // A missing record raises ArgumentNullException instead of leaving an empty object.
            if (data.Rows.Count == 0)
            {
                throw new ArgumentNullException(); 
            }
            _valueCache = data.Rows[0];
            this.Initialize(_valueCache);
        }

        //初始化对象
        private void Initialize(DataRow row)
        {
            // Every listed column must exist in the row; the DbUtils helpers convert the stored
            // values to the field types.
            _positionId = DbUtils.GetGuidValue(row["FPositionID"]);
            _positionName = DbUtils.GetStringValue(row["FPositionName"]);
            _positionPropertyId = DbUtils.GetGuidValue(row["FPositionPropertyID"]);
            _id = DbUtils.GetGuidValue(row["ID"]);
            _em_id = DbUtils.GetGuidValue(row["EM_ID"]);
            _unitId = DbUtils.GetGuidValue(row["FUnitID"]);
            _unitFullName = DbUtils.GetStringValue(row["FUnitFullName"]);
            _remark = DbUtils.GetStringValue(row["FRemark"]);
            _beginDate = DbUtils.GetDateTimeValue(row["FBeginDate"]);
            _endDate = DbUtils.GetDateTimeValue(row["FEndDate"]);
            _recordSource = DbUtils.GetGuidValue(row["FRecordSource"]);
            _isDefaultSingleTonvalue = DbUtils.GetBooleanValue(row["IsDefaultSingletonValue"]);
        }

        //公共属性集
        public Guid PositionID
        {
            get { return _positionId; }
            set { _positionId = value; }
        }
        public string PositionName
        {
            get { return _positionName; }
            set { _positionName = value; }
        }
        public Guid PositionPropertyID
        {
            get { return _positionPropertyId; }
            set { _positionPropertyId = value; }
        }
        /// <summary>
        /// 主键
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public Guid EM_ID
        {
            get { return _em_id; }
            set { _em_id = value; }
        }
        public Guid UnitID
        {
            get { return _unitId; }
            set { _unitId = value; }
        }
        public string UnitFullName
        {
            get { return _unitFullName; }
            set { _unitFullName = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public DateTime BeginDate
        {
            get { return _beginDate; }
            set { _beginDate = value; }
        }
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        public bool IsDefaultSingletonValue
        {
            get { return _isDefaultSingleTonvalue; }
            set { _isDefaultSingleTonvalue = value; }
        }
        public Guid RecordSource
        {
            get { return _recordSource; }
            set { _recordSource = value; }
        }

        //补充方法
        public void Save()
        {
            // Runs outside any transaction; SaveWithTrans does the same work inside one.
            if (_isNullInstance)
            {
                this.DoInsert();
            }
            else
            {
                this.DoUpdate();
            }
        }
        
        
        public void SaveWithTrans()
        {
            // Chooses insert or update by the same flag as Save, runs that step through
            // RunInTransaction, then disposes the transaction object.
            Kingdee.ERP.HRMS.Common.RunInTransaction bizTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            RunInTransactionDelegate dele;
            if (_isNullInstance)
            {
                dele = new RunInTransactionDelegate(DoInsert);
            }
            else
            {
                dele = new RunInTransactionDelegate(DoUpdate);
            }
            bizTrans.Run(dele);
            bizTrans.Dispose();
        }
        public void Delete()
        {
            RunInTransaction bizTrans = new RunInTransaction();
            // Deletes by the current ID property, so an ID changed through its setter deletes that
            // other record.
            RunInTransactionDelegate dele = new RunInTransactionDelegate(DoDelete);
            bizTrans.Run(dele);
            bizTrans.Dispose();
        }
        public static bool Exist(string fieldName, string fieldValue)
        {
            return PositionPropertyHistoryDB.Instance.Exist(fieldName, fieldValue);
        }
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return PositionPropertyHistoryDB.Instance.Exist(fieldNames, fieldValues);
        }

        // 具体具体实现
        #region 具体实现
        /// <summary>
        /// 新增数据
        /// </summary>
        private void DoInsert()
        {
            // A fresh empty table from the data layer gets one new row filled from the properties.
            // After the save that row becomes the cache, and the instance switches to update mode.
            DataTable table = PositionPropertyHistoryDB.Instance.EmptyTable;
            DataRow newRow = table.NewRow();      
            this.CopyTo(newRow);
            table.Rows.Add(newRow);
            PositionPropertyHistoryDB.Instance.Save(table);
            _valueCache = newRow;
            _isNullInstance = false;
        }
        /// <summary>
        /// 更新
        /// </summary>
        private void DoUpdate()
        {
            // Overwrites every column of the cached row with the current properties, ID included,
            // and saves the whole table the row belongs to.
            this.CopyTo(_valueCache);
            PositionPropertyHistoryDB.Instance.Save(_valueCache.Table);
        }
        private void DoDelete()
        {
            PositionPropertyHistoryDB.Instance.Delete(ID.ToString());
        }

        //复制数据(这里是将当前实例的属性值复制到行中)
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Writes back the same twelve columns that Initialize reads, each passed through
            // DbUtils.GetNullValue first.
            row["FPositionID"] = DbUtils.GetNullValue(PositionID);
            row["FPositionName"] = DbUtils.GetNullValue(PositionName);
            row["FPositionPropertyID"] = DbUtils.GetNullValue(PositionPropertyID);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["EM_ID"] = DbUtils.GetNullValue(EM_ID);
            row["FUnitID"] = DbUtils.GetNullValue(UnitID);
            row["FUnitFullName"] = DbUtils.GetNullValue(UnitFullName);
            row["FRemark"] = DbUtils.GetNullValue(Remark);
            row["FBeginDate"] = DbUtils.GetNullValue(BeginDate);
            row["FEndDate"] = DbUtils.GetNullValue(EndDate);
            row["FRecordSource"] = DbUtils.GetNullValue(RecordSource);
            row["IsDefaultSingletonValue"] = DbUtils.GetNullValue(IsDefaultSingletonValue);
        
        }

        #endregion

        #region 数据初始化相关

        public bool IsExistUnableDeletedRecord(string selectedIds)
        {
            // A null or empty id string returns false without querying the database.
            return selectedIds != null && !(selectedIds.ToString()==string.Empty)&&PositionPropertyHistoryDB.Instance.IsExistUnableDeletedRecord(selectedIds);
        }

        public void DeleteSelectedRecord(string selectedIds)
        {
            // Uses no instance state; it acts only on the records named in selectedIds.
            PositionPropertyHistoryDB.Instance.DeleteSelectedRecord(selectedIds);
        }

        public DataTable GetPositionTypeProperty(string selectedIds)
        {
           DataTable table=PositionPropertyHistoryDB.Instance.GetPositionTypeProperty(selectedIds);
           return table;
        }         

        public static decimal CalculatePositionPropertyLongevity(Guid empId)
        {
            // Returns the decimal that the data layer computes for the employee.
            return PositionPropertyHistoryDB.Instance.CalculatePositionPropertyLongevity(empId);
            
        }

        public static void UpdateBeginDate(Guid empId, Guid positionId,DateTime beginDate)
        {
            // Passes the employee, the position and the new begin date straight to the data layer.
            PositionPropertyHistoryDB.Instance.UpdateBeginDate(empId,positionId,beginDate);
        }

        #endregion
    }
}
