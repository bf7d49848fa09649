/*
 * Holds PaperItem objects in an ArrayList and exposes them through the non-generic ICollection, a
 * typed indexer and add/remove methods. The reader and table constructors take the GUID in the
 * first column of each row. They load a full PaperItem by that id, one database lookup per row, so
 * an id with no record throws out of the constructor. The parameterless constructor starts empty,
 * for items added by hand.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{

    public class PaperItemCollection : ICollection
    {

        //arrayList
        private ArrayList _arrayList;

        //constructor
        public PaperItemCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                Add(new PaperItem(id));
            }
            // The reader is closed once every row has been read, so callers cannot read further
            // from it.
            datareader.Close();
        }

        //constructor
        public PaperItemCollection()
        {
            _arrayList = new ArrayList();
        }

        //constructor
        public PaperItemCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            _arrayList = new ArrayList(dataTable.Rows.Count);
            Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // A DBNull or non-Guid value in column 0 makes this cast throw
                // InvalidCastException.
                id = (Guid)dataTable.Rows[i][0];
                Add(new PaperItem(id));
            }
        }

        #region ICollection 成员

        public int Count
        {
            get { return _arrayList.Count; }
        }
        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }
        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        #endregion
        #region IEnumerable 成员

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        #endregion

        //item
        public PaperItem this[int index]
        {
            get
            {
                return (PaperItem)_arrayList[index];
            }
        }

        //add
        public int Add(PaperItem item)
        {
            return _arrayList.Add(item);
        }

        //remove
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        /// <summary>
        /// ArrayList.Remove compares with Equals, which PaperItem does not override, so only this
        /// same instance is removed. A separately loaded item with the same ID is not matched, and
        /// no match leaves the list unchanged.
        /// </summary>
        public void Remove(PaperItem item)
        {
            _arrayList.Remove(item);
        }
    }
}
