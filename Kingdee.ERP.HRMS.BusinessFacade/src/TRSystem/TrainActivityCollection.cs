/*
 * Holds TrainActivity objects in an ArrayList behind the non-generic ICollection interface. Both
 * loading constructors take an activity ID from column 0 of each record. They build each item with
 * TrainActivity(Guid), which fetches that activity's row again, so loading n records costs n
 * further queries. The list only grows through Add and shrinks through RemoveAt or Remove.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    ///	实体对象集合
    /// </summary>
    public class TrainActivityCollection : ICollection
    {
        #region Member
        private ArrayList _arrayList;
        #endregion

        /// <param name="datareader">数据库记录集对象</param>
        public TrainActivityCollection(IDataReader datareader)
        {
            if (datareader == null)
                throw new ArgumentNullException("datareader");

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                // Column 0 must hold a Guid; GetGuid throws for other types or DBNull.
                Guid val = datareader.GetGuid(0);
                // An ID with no matching row makes the TrainActivity constructor throw, which
                // stops loading partway.
                this.Add(new TrainActivity(val));
            }

            // The caller's reader is closed after a full read, so it cannot be reused afterwards.
            datareader.Close();
        }

        /// <summary>
        /// 实体对象集合
        /// </summary>
        public TrainActivityCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <param name="dataTable">数据表对象</param>
        public TrainActivityCollection(DataTable dataTable)
        {
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");

            // Pre-sizes the list to the row count, since exactly one item is added per row.
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 is cast straight to Guid, so it must not be DBNull or another type.
                Guid val = (Guid)dataTable.Rows[i][0];
                this.Add(new TrainActivity(val));
            }
        }

        /// <summary>
        /// 返回集合中对象的数目。
        /// </summary>
        public int Count
        {
            get { return _arrayList.Count; }
        }

        /// <summary>
        /// 返回一个布尔值，该值指示是否同步对 CAPACITY 的访问（线程安全）。
        /// </summary>
        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        /// <summary>
        /// 返回可用于同步 CAPACITY 访问的对象。
        /// </summary>
        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        /// <summary>
        /// 将整个集合拷贝到数组中，从指定索引位置开始拷贝
        /// </summary>
        /// <param name="array">一维数组，从其中复制对象</param>
        /// <param name="index">开始写入数据的位置</param>
        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        /// <summary>
        /// 枚举集合中包含的所有实体对象
        /// </summary>
        /// <returns>System.Collections.IEnumerator 接口的实现</returns>
        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        public TrainActivity this[int index]
        {
            get
            {
                // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
                // ArrayList.
                return (TrainActivity)_arrayList[index];
            }

        }

        /// <summary>
        /// 把实体对象添加到集合的尾部
        /// </summary>
        /// <param name="item">实体对象</param>
        /// <returns>新添加的实体对象的索引</returns>
        public int Add(TrainActivity item)
        {
            return _arrayList.Add(item);
        }

        /// <summary>
        /// 移除指定索引处的实体对象
        /// </summary>
        /// <param name="index">索引</param>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 从集合中移除指定的实体对象
        /// </summary>
        /// <param name="item">实体对象</param>
        public void Remove(TrainActivity item)
        {
            // ArrayList.Remove drops the first element equal to item and does nothing when none
            // matches.
            _arrayList.Remove(item);
        }




    }
}
