/*
 * Holds TrainApplication objects in an ArrayList and exposes them through ICollection, a typed
 * indexer, and typed Add and Remove. The IDataReader and DataTable constructors read a Guid from
 * column 0 of each record and build every TrainApplication by ID. Each record therefore costs one
 * more database query, and an ID with no row throws. The constructor closes the reader after the
 * last record, while the table is not changed; the empty constructor starts a collection to be
 * filled through Add.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 培训申请集合
    /// </summary>
    public class TrainApplicationCollection : ICollection
    {
        private ArrayList _arrayList;

        /// <summary>
        /// 根据数据DataReader对象创建类实例
        /// </summary>
        public TrainApplicationCollection(IDataReader datareader)
        {
            // A null source throws ArgumentNullException rather than giving an empty collection.
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                // The first column of each record must be a Guid.
                Guid id = datareader.GetGuid(0);
                Add(new TrainApplication(id));
            }
            // Closes the reader, so the caller cannot read further from it.
            datareader.Close();
        }

        /// <summary>
        /// 创建一个空的集合类的实例
        /// </summary>
        public TrainApplicationCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataTable"></param>
        public TrainApplicationCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Capacity is preset to the row count; a table with no rows gives an empty collection.
            _arrayList = new ArrayList(dataTable.Rows.Count);
            Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Throws InvalidCastException if column 0 is DBNull or not a Guid.
                id = (Guid)dataTable.Rows[i][0];
                Add(new TrainApplication(id));
            }
        }


        //-------------------------------------------------------------------
        #region ICollection 成员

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

        #endregion	//End -- ICollection 成员

        /// <summary>
        /// 返回特定对象的以 IEnumerator 开头的枚举数。
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        /// <summary>
        /// 实体 
        /// </summary>
        public TrainApplication this[int index]
        {
            get
            {
                // The cast holds for items added through Add, which only accepts TrainApplication.
                return (TrainApplication)_arrayList[index];
            }
        }

        /// <summary>
        /// 在集合末尾添加一个对象
        /// </summary>
        public int Add(TrainApplication item)
        {
            return _arrayList.Add(item);
        }

        /// <summary>
        /// 移除特定索引处的集合中的元素
        /// </summary>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 从集合中移除第一个出现的特定对象
        /// </summary>
        public void Remove(TrainApplication item)
        {
            // TrainApplication does not override Equals, so only the very same instance is
            // removed, and only its first occurrence.
            _arrayList.Remove(item);
        }
    }
}
