/*
 * Holds Book objects in an ArrayList and exposes them through ICollection, a typed indexer, Add
 * and the two remove methods. The two filling constructors take a key from the first column of
 * each reader record or table row and build a Book from it by ID, so each item costs its own
 * database load. Count, CopyTo, GetEnumerator, IsSynchronized and SyncRoot all delegate to the
 * list.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    ///<summary>
    ///类BookCollection的实现.
    ///</summary>
    public class BookCollection : ICollection
    {
        /// <summary>
        /// 私有数组变量
        /// </summary>
        private ArrayList _arrayList;

        /// <summary>
        /// BookCollection的构造函数.
        /// </summary>
        /// <param name="datareader">一个IDataReader</param>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public BookCollection(IDataReader datareader)
        {
            // Null is rejected before the list is created.
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            // 初始化私有数组变量
            _arrayList = new ArrayList();
            // 遍历IDataReader对象中的数据
            while (datareader.Read())
            {        
                                    // GetGuid(0) requires the first column to hold a Guid; the
                                    // other columns are ignored.
                                    Guid iD = datareader.GetGuid(0);        
                                                                // The Book constructor loads the row by this ID and
                                                                // throws ArgumentNullException if it is missing,
                                                                // which ends the loop.
                                                                Add(new Book(iD));                                            }
            // 关闭IDataReader对象        
            datareader.Close();
        }

        /// <summary>
        /// 初始化一空实例
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public BookCollection()
        {
            // The empty instance starts with no books; fill it through Add.
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// 初始化一个数据表，主键必须为第一个字段
        /// </summary>
        /// <param name="dataTable">数据表</param>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public BookCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Capacity is set to the row count, so adding the books never grows the list.
            _arrayList = new ArrayList(dataTable.Rows.Count);
            Guid iD;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                            // This is an unboxing cast, so the first column must hold Guid values;
                            // a DBNull or a string there throws InvalidCastException.
                            iD = (Guid)dataTable.Rows[i][0];
                            Add(new Book(iD));
            }
        }

        /// <summary>
        /// 返回集合的大小.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public int Count
        {
            get
            {
                return _arrayList.Count;
            }
        }
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public bool IsSynchronized
        {
            get
            {
                return _arrayList.IsSynchronized;
            }
        }
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public object SyncRoot
        {
            get
            {
                return _arrayList.SyncRoot;
            }
        }

        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public void CopyTo(Array array, int index)
        {
            // Copies the Book references into the array; the books themselves are not duplicated.
            _arrayList.CopyTo(array, index);
        }
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the underlying list, so adding or removing items during enumeration
            // invalidates the enumerator.
            return _arrayList.GetEnumerator();
        }

        /// <summary>
        /// 取对象数组中位置为index的对象
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public Book this[int index]
        {
            get
            {
                // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from ArrayList.
                return (Book)_arrayList[index];
            }
        }
        /// <summary>
        /// 向对象数组中添加一个对象
        /// </summary>
        /// <param name="item">添加的对象</param>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public int Add(Book item)
        {
            // Returns the index the book was stored at; duplicates and null are accepted.
            return _arrayList.Add(item);
        }

        /// <summary>
        /// 从对象数组中移除位置为index的对象
        /// </summary>
        /// <param name="index">位置</param>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        /// <summary>
        /// 从对象数组中移除指定的对象
        /// </summary>
        /// <param name="item">指定的对象</param>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public void Remove(Book item)
        {
            // Matching uses Equals, which Book does not override, so only the same instance is
            // removed; a book that is not found is simply ignored.
            _arrayList.Remove(item);
        }
    }

}
