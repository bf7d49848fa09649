/*
 * Holds TrainPlanClass objects in an ArrayList and exposes them through ICollection, a typed
 * indexer, and typed Add and Remove. The IDataReader and DataTable constructors read a Guid from
 * column 0 of each record and pass it to the TrainPlanClass constructor, in record order. The
 * constructor closes the reader after the last record, while the table is left unchanged. The
 * empty constructor starts a collection to be filled through Add, and every member forwards to the
 * inner ArrayList.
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
    /// 培训计划—培训班级集合
    /// </summary>
    public class TrainPlanClassCollection : ICollection
    {
        private ArrayList _arrayList;

        /// <summary>
        /// 根据数据DataReader对象创建类实例
        /// </summary>
        public TrainPlanClassCollection(IDataReader datareader)
        {
            // A null source throws instead of giving an empty collection.
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                // GetGuid(0) requires a Guid in the first column of each record.
                Guid id = datareader.GetGuid(0);
                Add(new TrainPlanClass(id));
            }
            // The constructor closes the reader itself, so callers must not reuse it.
            datareader.Close();
        }

        /// <summary>
        /// 创建一个空的集合类的实例
        /// </summary>
        public TrainPlanClassCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataTable"></param>
        public TrainPlanClassCollection(DataTable dataTable)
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
                // The cast throws for a DBNull or non-Guid first column.
                id = (Guid)dataTable.Rows[i][0];
                Add(new TrainPlanClass(id));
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
        public TrainPlanClass this[int index]
        {
            get
            {
                // The cast holds for everything added through the typed Add.
                return (TrainPlanClass)_arrayList[index];
            }
        }

        /// <summary>
        /// 在集合末尾添加一个对象
        /// </summary>
        public int Add(TrainPlanClass item)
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
        public void Remove(TrainPlanClass item)
        {
            // Removes only the first occurrence, matched by ArrayList's equality check.
            _arrayList.Remove(item);
        }
    }
}
