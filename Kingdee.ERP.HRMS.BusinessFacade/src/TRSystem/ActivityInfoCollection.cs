/*
 * Holds ActivityInfo objects in an ArrayList and exposes them through ICollection plus a typed
 * indexer, Add and Remove. The filling constructors take only the first column of each reader row
 * or table row as an ID and build each item with the ActivityInfo(Guid) constructor. Every row
 * therefore costs one more data-layer query, and a row whose ID finds no record throws
 * ArgumentNullException from that constructor. The empty constructor starts an empty list for
 * callers to fill with Add.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 培训简讯集合类
    /// </summary>
    public class ActivityInfoCollection : ICollection
    {
        /// <summary>
        /// ArrayList集合
        /// </summary>
        private ArrayList _arrayList;

        /// <summary>
        /// 初始化ActivityInfoCollection类的实例，(IDataReader)
        /// </summary>
        /// <param name="datareader">IDataReader</param>
        public ActivityInfoCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new System.Collections.ArrayList();
            // Read advances one row per pass and returns false after the last, so an empty result
            // leaves the collection empty.
            while (datareader.Read())
            {
                // Only column 0 is used, and it must hold a Guid; any other columns in the query
                // are ignored.
                System.Guid id = datareader.GetGuid(0);
                Add(new ActivityInfo(id));
            }
            // The reader is closed here, so callers must not read from it after passing it in.
            datareader.Close();
        }

        /// <summary>
        /// 初始化ActivityInfoCollection类的实例
        /// </summary>
        public ActivityInfoCollection()
        {
            this._arrayList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// 初始化ActivityInfoCollection类的实例，(DataTable)
        /// </summary>
        /// <param name="dataTable">Schema集合</param>
        public ActivityInfoCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }
            // Capacity is preset to the row count so the list does not grow while filling.
            this._arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            System.Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 is unboxed straight to Guid, so a DBNull or non-Guid value in it throws
                // InvalidCastException.
                id = (System.Guid)dataTable.Rows[i][0];
                Add(new ActivityInfo(id));
            }
        }

        #region==Public Properties===============================================
        
        /// <summary>
        /// 集合元素数量
        /// </summary>
        public int Count
        {
            get
            {
                return this._arrayList.Count;
            }
        }

        /// <summary>
        /// 判断集合是否同步
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return this._arrayList.IsSynchronized;
            }
        }

        /// <summary>
        /// 集合同步对象
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this._arrayList.SyncRoot;
            }
        }

        /// <summary>
        /// 拷贝集合
        /// </summary>
        /// <param name="array">Array</param>
        /// <param name="index">起始位置</param>
		public void CopyTo(Array array, int index)
        {
            this._arrayList.CopyTo( array, index);
        }


        /// <summary>
        /// 获取集合元素
        /// </summary>
        /// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator()
        {
            return this._arrayList.GetEnumerator();
        }

        /// <summary>
        /// 获取集合元素，根据下标获取
        /// </summary>
		public ActivityInfo this[int index]
        {
            get
            {
                // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
                // ArrayList.
                return (ActivityInfo)this._arrayList[index];
            }
        }

        #endregion

        #region==Public Methods===================================================
        
        /// <summary>
        /// 添加培训简讯信息
        /// </summary>
        /// <param name="item">培训简讯对象</param>
        /// <returns>Integer</returns>
        public int Add(ActivityInfo item)
        {
            // Returns the zero-based position of the new item; the same object may be added more
            // than once.
            return this._arrayList.Add(item);
        }

        /// <summary>
        /// 根据下标删除培训简讯对象
        /// </summary>
        /// <param name="index">培训简讯对象下标</param>
        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 删除培训简讯对象
        /// </summary>
        /// <param name="item">培训简讯</param>
        public void Remove(ActivityInfo item)
        {
            // Removes only the first matching entry and does nothing if the item is absent;
            // matching uses Equals, which ActivityInfo does not override, so it compares
            // references.
            this._arrayList.Remove(item);
        }

        #endregion
     }
}
