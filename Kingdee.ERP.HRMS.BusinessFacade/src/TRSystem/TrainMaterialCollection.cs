/*
 * Keeps TrainMaterial objects in an ArrayList and exposes them as a non-generic ICollection with a
 * typed indexer, Add and Remove. The reader and DataTable constructors take the first column of
 * each row as an ID and construct one TrainMaterial from it, in row order. The parameterless
 * constructor starts with an empty list.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// TrainMaterialCollection
    /// </summary>
    public class TrainMaterialCollection : ICollection
    {
        /// <summary>
        /// ConstructorBy Data
        /// </summary>
        public TrainMaterialCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            this._arrayList = new ArrayList();

            while (datareader.Read())
            {
                // Only column 0 is read, as a Guid, and one TrainMaterial is constructed for each
                // row the reader returns.
                Guid tempInstance = datareader.GetGuid(0);
                this.Add(new TrainMaterial(tempInstance));
            }

            // The reader is closed here after the loop, so this constructor both consumes and
            // closes it.
            datareader.Close();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TrainMaterialCollection()
        {
            this._arrayList = new ArrayList();
        }

        /// <summary>
        /// Constructor by DataTable
        /// </summary>
        public TrainMaterialCollection(DataTable dataTable)
        {
            if(dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Capacity is preset to the row count, so the list does not regrow while it is being
            // filled.
            this._arrayList = new ArrayList(dataTable.Rows.Count);

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The cast needs a Guid in column 0; a DBNull or any other type there throws
                // InvalidCastException.
                Guid tempInstance = (Guid)dataTable.Rows[i][0];
                this.Add(new TrainMaterial(tempInstance));
            }
        }

        #region ICollection Members
        public int Count
        {
            get
            {
                return this._arrayList.Count;
            }
        }

        /// <summary>
        /// A plain ArrayList reports false here, so use from several threads needs a lock on
        /// SyncRoot.
        /// </summary>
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

        public void CopyTo(Array array, int index)
        {
            this._arrayList.CopyTo(array, index);
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return this._arrayList.GetEnumerator();
        }
        #endregion

        public TrainMaterial this[int index]
        {
            get
            {
                return (TrainMaterial)this._arrayList[index];
            }
        }

        public int Add(TrainMaterial item)
        {
            return this._arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        public void Remove(TrainMaterial item)
        {
            // ArrayList.Remove matches items with Equals, and it does nothing when the item is
            // absent.
            this._arrayList.Remove(item);
        }

        private ArrayList _arrayList;
    }
}
