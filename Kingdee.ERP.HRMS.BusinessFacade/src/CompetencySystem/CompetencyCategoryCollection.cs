/*
 * Holds CompetencyCategory objects in an ArrayList, created empty or from the IDs in the first
 * column of a data reader or a DataTable. Each ID becomes a new CompetencyCategory(Guid), which
 * loads its own record, so filling the collection costs one lookup per row and throws if any ID
 * has no record. The ICollection members, the typed indexer, Add, Remove and RemoveAt all forward
 * to the list.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
    /// <summary>
    /// 效标类别对象集合
    /// </summary>
    public class CompetencyCategoryCollection : System.Collections.ICollection
    {
        private ArrayList _arrayList;

        /// <summary>
        /// 复制效标类别集合
        /// </summary>
        /// <param name="datareader">数据读取器，实现对数据表的向前只读访问</param>
        public CompetencyCategoryCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new ArrayList();
            while (datareader.Read())
            {
                // The first column must be a Guid, because GetGuid throws on other types or on
                // DBNull.
                Guid _id = datareader.GetGuid(0);
                this.Add(new CompetencyCategory(_id));
            }
            // The reader is closed once every row is read, so the caller cannot reuse it
            // afterwards.
            datareader.Close();
        }

        public CompetencyCategoryCollection()
        {
            this._arrayList = new ArrayList();
        }

        public CompetencyCategoryCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            // Pre-sizes the list to the row count, since exactly one item is added per row.
            this._arrayList = new ArrayList(dataTable.Rows.Count);

            Guid _id;
            for(int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Reads column 0 by position, not by name, so the ID must be the table's first
                // column and non-null.
                _id = (Guid) dataTable.Rows[i][0];
                this.Add(new CompetencyCategory(_id));
            }
        }

        /// <summary>
        /// 获得集合大小
        /// </summary>
        public int Count
        {
            get{ return this._arrayList.Count; }
        }
        /// <summary>
        /// 获得一个值，判断访问集合是否同步（线程安全）
        /// </summary>
        public bool IsSynchronized
        {
            get{  return this._arrayList.IsSynchronized; }
        }

        /// <summary>
        /// 获得一个对象，使用它可以同步访问集合
        /// </summary>
        public Object SyncRoot
        {
            get{ return this._arrayList.SyncRoot; }
        }

        /// <summary>
        /// 将集合复制到一维数组的指定索引位置
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            this._arrayList.CopyTo(array, index);
        }

        /// <summary>
        /// 返回一个枚举器，可用于对该集合进行只读访问
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._arrayList.GetEnumerator();
        }

        /// <summary>
        /// 获得一个给定的索引的数据对象
        /// </summary>
        public CompetencyCategory this[int index]
        {
            get{ return ( CompetencyCategory)this._arrayList[index]; }
        }

        /// <summary>
        /// 加入一个Item对象到ArrayList集合里
        /// </summary>
        public int Add(CompetencyCategory item)
        {
            // Returns the new item's index from ArrayList.Add. Duplicates and null are accepted.
            return this._arrayList.Add(item );
        }

        /// <summary>
        /// 从集合中删除指定索引位置的对象
        /// </summary>
        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 从集合中删除指定的对象
        /// </summary>
        public void Remove(CompetencyCategory item)
        {
            // Removes the first element equal to item. CompetencyCategory does not override
            // Equals, so this matches by reference, and an absent item is ignored.
            this._arrayList.Remove(item);
        }
    }
}
