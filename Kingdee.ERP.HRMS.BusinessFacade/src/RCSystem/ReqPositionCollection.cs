/*
 * Holds ReqPosition instances in a private ArrayList and exposes them through ICollection with a
 * typed, read-only indexer. Both loading constructors read column 0 of each record as a Guid and
 * build a fully loaded ReqPosition per ID, so every record triggers its own lookup.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
    using System;
    using System.Collections;
    using System.Data;

    public class ReqPositionCollection : ICollection, IEnumerable
    {
        private ArrayList _arrayList;

        public ReqPositionCollection()
        {
            this._arrayList = new ArrayList();
        }

        /// <summary>
        /// Reads the reader to its end and then closes it, so the caller gets it back closed.
        /// </summary>
        public ReqPositionCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new ArrayList();
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                this.Add(new ReqPosition(id));
            }
            datareader.Close();
        }

        /// <summary>
        /// An empty table yields an empty list. Otherwise the list is presized to the row count
        /// before each ID is loaded.
        /// </summary>
        public ReqPositionCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            if (dataTable.Rows.Count == 0)
            {
                this._arrayList = new ArrayList();
            }
            else
            {
                this._arrayList = new ArrayList(dataTable.Rows.Count);
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    Guid id = (Guid) dataTable.Rows[i][0];
                    this.Add(new ReqPosition(id));
                }
            }
        }

        /// <summary>
        /// Returns the index at which the item was placed.
        /// </summary>
        public int Add(ReqPosition item)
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
        /// Same pass-through as ReqPosition.GetProcessInstanceList.
        /// </summary>
        public static DataTable GetProcessInstanceList(string condition)
        {
            return ReqPositionDB.GetProcessInstanceList(condition);
        }

        /// <summary>
        /// ArrayList.Remove compares with Equals, which ReqPosition does not override, so only the
        /// same instance is removed. An absent item is ignored.
        /// </summary>
        public void Remove(ReqPosition item)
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

        public bool IsSynchronized
        {
            get
            {
                return this._arrayList.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this._arrayList.SyncRoot;
            }
        }

        /// <summary>
        /// Get-only. An out-of-range index throws ArgumentOutOfRangeException from the ArrayList.
        /// </summary>
        public ReqPosition this[int index]
        {
            get
            {
                return (ReqPosition) this._arrayList[index];
            }
        }
    }
}
