/*
 * A typed ICollection over an ArrayList of TargetType objects, filled from the first column of a
 * data reader or a DataTable. Each ID is passed to the TargetType ID constructor as it is read, so
 * loading n rows constructs n objects one after another. The members that are not typed pass
 * straight through to the ArrayList, and the indexer casts back to TargetType.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
    public class TargetTypeCollection : ICollection
    {
        private ArrayList _arrayList;

        /// <summary>
        /// Reads until the reader is exhausted and then closes it, so the reader cannot be reused.
        /// </summary>
        public TargetTypeCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                // GetGuid(0) requires the first column to hold a Guid.
                Guid ID = datareader.GetGuid(0);
                Add(new TargetType(ID));
            }
            datareader.Close();
        }

        public TargetTypeCollection()
        {
            _arrayList = new ArrayList();
        }

        public TargetTypeCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            // Starts with capacity equal to the row count, so filling the list does not make it
            // grow.
            _arrayList = new ArrayList(dataTable.Rows.Count);
            Guid ID;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The cast requires column 0 to hold a Guid; DBNull or another type throws
                // InvalidCastException.
                ID = (Guid)dataTable.Rows[i][0];
                Add(new TargetType(ID));
            }
        }

        public int Count { get { return _arrayList.Count; } }
        public bool IsSynchronized { get { return _arrayList.IsSynchronized; } }
        public object SyncRoot { get { return _arrayList.SyncRoot; } }
        public void CopyTo(Array array, int index) { _arrayList.CopyTo(array, index); }

        public IEnumerator GetEnumerator() { return _arrayList.GetEnumerator(); }

        public TargetType this[int index]
        {
            get
            {
                return (TargetType)_arrayList[index];
            }
        }
        public int Add(TargetType item)
        {
            return _arrayList.Add(item);
        }
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        public void Remove(TargetType item)
        {
            _arrayList.Remove(item);
        }
    }
}
