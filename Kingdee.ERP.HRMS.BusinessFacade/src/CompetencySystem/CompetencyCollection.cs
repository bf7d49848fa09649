/*
 * Holds a typed list of Competency objects on top of an ArrayList and exposes it as an
 * ICollection. The IDataReader and DataTable constructors read only the first column of each row
 * as a competency ID. Each ID is loaded through the Competency(Guid) constructor, so building a
 * collection costs one lookup per row, and an ID with no record throws and stops construction.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
    /// <summary>
    /// 胜任力标准
    /// </summary>
    public class CompetencyCollection : ICollection
    {
        /// <summary>
        /// Every ICollection member delegates to this list, so count, copying, enumeration and
        /// synchronization all follow ArrayList behaviour.
        /// </summary>
        private ArrayList _arrayList;
        /// <summary>
        /// 初始化一个CompetencyCollection实例
        /// </summary>
        /// <param name="datareader">IDataReader</param>
        public CompetencyCollection(IDataReader datareader)
        {
            if (datareader == null)
                throw new ArgumentNullException("datareader");
            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                // The first column must hold a Guid. Reading continues until Read returns false,
                // and the reader is then closed.
                Guid ID = datareader.GetGuid(0);
                Add(new Competency(ID));
            }
            datareader.Close();
        }

        /// <summary>
        /// 初始化一个CompetencyCollection实例
        /// </summary>
        public CompetencyCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// 初始化一个CompetencyCollection实例
        /// </summary>
        /// <param name="dataTable">DataTable</param>
        public CompetencyCollection(DataTable dataTable)
        {
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");
            Guid ID;
            // The list is presized to the row count. A DBNull or non-Guid value in column 0 makes
            // the cast throw.
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                ID = (Guid)dataTable.Rows[i][0];
                Add(new Competency(ID));
            }
        }
        /// <summary>
        /// Count
        /// </summary>
        public int Count
        {
            get { return _arrayList.Count; }
        }

        /// <summary>
        /// IsSynchronized
        /// </summary>
        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        /// <summary>
        /// SyncRoot
        /// </summary>
        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        /// <summary>
        /// 根据index找到对应的Competency集合
        /// </summary>
        /// <param name="index">索引值</param>
        /// <returns>Competency</returns>
        public Competency this[int index]
        {
            // An index outside 0..Count-1 throws from ArrayList. The cast cannot fail, because Add
            // only accepts Competency.
            get { return (Competency)_arrayList[index]; }
        }

        /// <summary>
        /// 向这个集合中添加一个Competency  
        /// </summary>
        /// <param name="item">Competency</param>
        public int Add(Competency item)
        {
            // Returns the zero-based position of the new item. Duplicates are allowed.
            return _arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        public void Remove(Competency item)
        {
            // ArrayList.Remove matches with Equals, and Competency does not override it, so only
            // that same object instance is removed. An equal ID on another instance is not enough.
            _arrayList.Remove(item);
        }
    }
}
