/*
 * A list of IORelateDept objects backed by an ArrayList. It is filled from a data reader or a
 * DataTable whose first column holds record keys. Each key is loaded through the Guid constructor,
 * so building the collection runs one query per row.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    using System;
    using System.Collections;
    using System.Data;

    public class IORelateDeptCollection : ICollection, IEnumerable
    {
        private ArrayList _arrayList;

        public IORelateDeptCollection()
        {
            this._arrayList = new ArrayList();
        }

        /// <summary>
        /// Reads column 0 with GetGuid and closes the reader once all rows are read. A key with no
        /// record throws from the IORelateDept constructor.
        /// </summary>
        public IORelateDeptCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new ArrayList();
            while (datareader.Read())
            {
                Guid g = datareader.GetGuid(0);
                this.Add(new IORelateDept(g));
            }
            datareader.Close();
        }

        /// <summary>
        /// Casts column 0 straight to Guid, so the column must hold Guid values, not their text.
        /// The capacity is preset to the row count.
        /// </summary>
        public IORelateDeptCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            this._arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                Guid g = (Guid) dataTable.Rows[i][0];
                this.Add(new IORelateDept(g));
            }
        }

        public int Add(IORelateDept item)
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
        /// IORelateDept declares no Equals override, so only the identical instance is removed.
        /// </summary>
        public void Remove(IORelateDept item)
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
        /// Passes through the ArrayList's value, which is false for lists built by these
        /// constructors.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return this._arrayList.IsSynchronized;
            }
        }

        public IORelateDept this[int index]
        {
            get
            {
                return (IORelateDept) this._arrayList[index];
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
