/*
 * Keeps ClassParticipator objects in an ArrayList behind ICollection, a typed indexer and
 * Add/Remove methods. The reader and DataTable constructors read a Guid from the first column of
 * each row and load the matching participator through the ClassParticipator(Guid) constructor, one
 * data-layer query per row. If that lookup returns no row, ArgumentNullException escapes from the
 * constructor and no collection is produced. The parameterless constructor yields an empty list.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 班级参与者集合类
    /// </summary>
    public class ClassParticipatorCollection : ICollection
    {
        /// <summary>
        /// ArrayList集合
        /// </summary>
        private ArrayList _arrayList;

        /// <summary>
        /// 初始化ClassParticipatorCollection类的实例，(IDataReader)
        /// </summary>
        /// <param name="datareader">IDataReader</param>
        public ClassParticipatorCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new System.Collections.ArrayList();
            // Each successful Read yields one item in row order; a reader with no rows gives an
            // empty collection.
            while (datareader.Read())
            {
                // Column 0 must be a Guid; the remaining columns of the row play no part.
                System.Guid id = datareader.GetGuid(0);
                Add(new ClassParticipator(id));
            }
            // Closing happens inside the constructor, so the caller's reader is finished once this
            // returns.
            datareader.Close();
        }

        /// <summary>
        /// 初始化ClassParticipatorCollection类的实例
        /// </summary>
        public ClassParticipatorCollection()
        {
            this._arrayList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// 初始化ClassParticipatorCollection类的实例，(DataTable)
        /// </summary>
        /// <param name="dataTable">Schema集合</param>
        public ClassParticipatorCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }
            // The list is sized to the row count up front, so no reallocation happens during the
            // loop.
            this._arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            System.Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // A direct unboxing cast: DBNull or any non-Guid value in the first column raises
                // InvalidCastException.
                id = (System.Guid)dataTable.Rows[i][0];
                Add(new ClassParticipator(id));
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
		public ClassParticipator this[int index]
        {
            get
            {
                // Indexes below 0 or at or above Count throw ArgumentOutOfRangeException.
                return (ClassParticipator)this._arrayList[index];
            }
        }

        #endregion

        #region==Public Methods===================================================
        
        /// <summary>
        /// 添加班级参与者信息
        /// </summary>
        /// <param name="item">班级参与者对象</param>
        /// <returns>Integer</returns>
        public int Add(ClassParticipator item)
        {
            // The return value is the index the item landed at; duplicates are not checked.
            return this._arrayList.Add(item);
        }

        /// <summary>
        /// 根据下标删除班级参与者对象
        /// </summary>
        /// <param name="index">班级参与者对象下标</param>
        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 删除班级参与者对象
        /// </summary>
        /// <param name="item">班级参与者</param>
        public void Remove(ClassParticipator item)
        {
            // Only the first reference-equal entry is removed, since ClassParticipator has no
            // Equals override; an absent item is ignored.
            this._arrayList.Remove(item);
        }

        #endregion
     }
}
