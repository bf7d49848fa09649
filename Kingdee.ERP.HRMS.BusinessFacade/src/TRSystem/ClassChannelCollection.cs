/*
 * Holds ClassChannel objects in an ArrayList and exposes them through ICollection, a typed indexer
 * and Add and Remove methods. It can be filled from an IDataReader or a DataTable. In both cases
 * it takes a Guid from the first column of each row and builds one ClassChannel per row, in row
 * order.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{ 
    public class ClassChannelCollection : ICollection
    {
        /// <summary>
        /// Every constructor creates this list, so it is not null once an object exists, and every
        /// member passes its work to it.
        /// </summary>
        private ArrayList _arrayList = null;


        public ClassChannelCollection(IDataReader datareader)
        {
            if (datareader == null)
                throw new ArgumentNullException("datareader");

            _arrayList = new ArrayList();
            // Reads to the end of the reader and then closes it, so the caller cannot read from it
            // again afterwards.
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                
                this.Add(new ClassChannel(id));
            }
            datareader.Close();

        }

        public ClassChannelCollection()
        {
            _arrayList = new ArrayList();
        }


        public ClassChannelCollection(DataTable dataTable)
        {
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");
            // The list is sized to the row count up front, so filling it from the table does not
            // make it grow.
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The unboxing cast throws InvalidCastException when column 0 holds DBNull or any
                // value that is not a Guid.
                Guid id = (Guid)dataTable.Rows[i][0];
                this.Add(new ClassChannel(id));
            }
        }


        #region ICollection Members

        public int Count
        {
            get
            {
                return _arrayList.Count; ;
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

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        #endregion
        public ClassChannel this[int index]
        {
            get
            {
                return (ClassChannel)_arrayList[index];
            }
        }
        /// <summary>
        /// Returns the ArrayList index the item was placed at; duplicates and null are both
        /// accepted.
        /// </summary>
        public int Add(ClassChannel item)
        {
            return _arrayList.Add(item);
        }
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        /// <summary>
        /// Removes only the first item that matches by Equals, and an item that is not in the list
        /// is ignored.
        /// </summary>
        public void Remove(ClassChannel item)
        {
            _arrayList.Remove(item);
        }

    }
}
