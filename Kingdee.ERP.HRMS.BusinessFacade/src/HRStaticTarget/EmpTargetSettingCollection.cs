/*
 * Holds EmpTargetSetting objects in an ArrayList and exposes them through ICollection, a typed
 * indexer, and Add and Remove methods. The data-reader and DataTable constructors read a setting
 * id from the first column of each row. Each item is built with EmpTargetSetting's id constructor,
 * which loads the record again from the database. The parameterless constructor starts empty.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    /// <summary>
    /// 员工指标
    /// </summary>
    public class EmpTargetSettingCollection : System.Collections.ICollection
    {
        private System.Collections.ArrayList _arrayList;

        public EmpTargetSettingCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null) {
                throw new System.ArgumentNullException("datareader");
            }
            _arrayList = new System.Collections.ArrayList();
            // Each id triggers a separate load, and an id with no stored record throws
            // ArgumentNullException from EmpTargetSetting. The reader is closed only after every
            // row has been read.
            while (datareader.Read())
            {
                System.Guid ID = datareader.GetGuid(0);
                this.Add(new EmpTargetSetting(ID));
            }
            datareader.Close();
        }
        
        public EmpTargetSettingCollection()
        {
            _arrayList = new System.Collections.ArrayList();
        }
        
        public EmpTargetSettingCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }
            // Capacity is preset to the row count. Column 0 must hold Guid values, since the
            // unboxing cast throws InvalidCastException for strings or DBNull.
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            System.Guid ID;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                ID = (System.Guid)dataTable.Rows[i][0];
                Add(new EmpTargetSetting((System.Guid) ID));
            }
        }
        
        #region ICollection
        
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
        
        public void CopyTo(System.Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }
        #endregion
        
        #region IEnumerable
        /// <summary>
        /// Enumerates the underlying ArrayList, so items come out as object and callers cast them
        /// to EmpTargetSetting.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }
        #endregion
        
        /// <summary>
        /// Gets EmpTargetSetting by Index 
        /// </summary>
        public EmpTargetSetting this[int index]
        {
            get
            {
                return (EmpTargetSetting) _arrayList[index];
            }
        }
        
        /// <summary>
        /// Add EmpTargetSetting
        /// </summary>
        public int Add(EmpTargetSetting item)
        {
            // Returns the zero-based index at which the item was placed.
            return _arrayList.Add(item);
        }
        
        /// <summary>
        /// Remove EmpTargetSetting
        /// </summary>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        
        /// <summary>
        /// Remove EmpTargetSetting
        /// </summary>
        public void Remove(EmpTargetSetting item)
        {
            // ArrayList.Remove drops the first element equal to item. EmpTargetSetting does not
            // override Equals, so only that same instance matches, and an item not in the list is
            // ignored.
            _arrayList.Remove(item);
        }
    }
}
