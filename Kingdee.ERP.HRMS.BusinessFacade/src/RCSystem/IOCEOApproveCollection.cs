/*
 * A list of IOCEOApprove objects backed by an ArrayList. It can be filled from a data reader or a
 * DataTable whose first column holds record keys. Each key is loaded through the Guid constructor,
 * so building the collection runs one further query per row.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    using System;
    using System.Collections;
    using System.Data;

    public class IOCEOApproveCollection : ICollection, IEnumerable
    {
        private ArrayList _arrayList;

        public IOCEOApproveCollection()
        {
            this._arrayList = new ArrayList();
        }

        /// <summary>
        /// Reads column 0 with GetGuid and closes the reader after the last row. A key with no
        /// matching record throws from the IOCEOApprove constructor and stops the loop.
        /// </summary>
        public IOCEOApproveCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new ArrayList();
            while (datareader.Read())
            {
                Guid g = datareader.GetGuid(0);
                this.Add(new IOCEOApprove(g));
            }
            datareader.Close();
        }

        /// <summary>
        /// Unboxes column 0 directly, so that column must hold Guid values rather than their text.
        /// The list capacity is preset to the row count.
        /// </summary>
        public IOCEOApproveCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            this._arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                Guid g = (Guid) dataTable.Rows[i][0];
                this.Add(new IOCEOApprove(g));
            }
        }

        public int Add(IOCEOApprove item)
        {
            return this._arrayList.Add(item);
        }

        public void CopyTo(Array array, int index)
        {
            this._arrayList.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return this._arrayList.GetEnumerator();
        }

        /// <summary>
        /// IOCEOApprove declares no Equals override, so only the same instance is found and
        /// removed.
        /// </summary>
        public void Remove(IOCEOApprove item)
        {
            this._arrayList.Remove(item);
        }

        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        public int Count
        {
            get
            {
                return this._arrayList.Count;
            }
        }

        /// <summary>
        /// Returns the ArrayList's value, which is false for a list created by these constructors.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return this._arrayList.IsSynchronized;
            }
        }

        public IOCEOApprove this[int index]
        {
            get
            {
                return (IOCEOApprove) this._arrayList[index];
            }
        }

        public object SyncRoot
        {
            get
            {
                return this._arrayList.SyncRoot;
            }
        }
    }
}
