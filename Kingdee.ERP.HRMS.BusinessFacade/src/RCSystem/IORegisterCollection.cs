/*
 * Holds IORegister objects in an ArrayList and exposes them through ICollection, a typed indexer,
 * Add and Remove. Two constructors fill the list from a data source: they read a Guid from the
 * first column of each row and load each register through the Guid constructor, which queries the
 * database once per row. The parameterless constructor starts empty.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    public class IORegisterCollection : System.Collections.ICollection
    {
        private System.Collections.ArrayList _arrayList;

        /// <summary>
        /// 构造函数
        /// </summary>
        public IORegisterCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();

            // The reader is read to the end and then closed by this constructor, so the caller
            // cannot reuse it afterwards.
            while (datareader.Read())
            {
                Guid _id = datareader.GetGuid(0);
                // A Guid with no matching register row makes the IORegister constructor throw,
                // which stops the whole collection from being built.
                this.Add(new IORegister(_id));
            }

            datareader.Close();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IORegisterCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IORegisterCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            _arrayList = new ArrayList(dataTable.Rows.Count);

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 is cast directly to Guid, so it must hold Guid values rather than
                // strings. The ArrayList capacity was preset to the row count.
                Guid _id = (Guid)dataTable.Rows[i][0];
                this.Add(new IORegister(_id));
            }
        }

        #region - Public Properties -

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

        #endregion

        #region - Public Methods -

        public void CopyTo(System.Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        /// <summary>
        /// Casts the stored element back to IORegister; an index outside 0 to Count-1 throws from
        /// ArrayList.
        /// </summary>
        public IORegister this[int index]
        {
            get
            {
                return (IORegister)_arrayList[index];
            }
        }

        /// <summary>
        /// 提供给上层向集合中添加实体
        /// </summary>
        public int Add(IORegister item)
        {
            return _arrayList.Add(item);
        }

        /// <summary>
        /// 移除指定位置实体
        /// </summary>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 移除指定实体
        /// </summary>
        public void Remove(IORegister item)
        {
            // IORegister does not override Equals, so this removes the first element that is the
            // same object as item; nothing happens if no element matches.
            _arrayList.Remove(item);
        }

        #endregion
    }
}
