/*
 * Keeps ExamPaperInstance objects in an ArrayList and exposes them as a non-generic ICollection
 * with a typed indexer, Add and Remove. The reader and DataTable constructors treat the first
 * column of each row as an instance ID and load one ExamPaperInstance per row from it. The
 * parameterless constructor starts with an empty list.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS;

using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// ExamPaperInstanceCollection
    /// </summary>
    public class ExamPaperInstanceCollection : ICollection
    {
        /// <summary>
        /// ConstructorBy Data
        /// </summary>
        public ExamPaperInstanceCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            this._arrayList = new ArrayList();

            while (datareader.Read())
            {
                // Only column 0 is read, as a Guid. Each ID triggers its own data-layer load in
                // the ExamPaperInstance(Guid) constructor, which throws if that record is not
                // found.
                Guid tempInstance = datareader.GetGuid(0);
                this.Add(new ExamPaperInstance(tempInstance));
            }

            // The reader is closed here once every row has been read, so it cannot be reused by
            // the caller.
            datareader.Close();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExamPaperInstanceCollection()
        {
            this._arrayList = new ArrayList();
        }

        /// <summary>
        /// Constructor by DataTable
        /// </summary>
        public ExamPaperInstanceCollection(DataTable dataTable)
        {
            if(dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Capacity is preset to the row count, so an n-row table fills the list without
            // regrowing it.
            this._arrayList = new ArrayList(dataTable.Rows.Count);

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The cast needs a Guid in column 0; a DBNull or any other type there throws
                // InvalidCastException.
                Guid tempInstance = (Guid)dataTable.Rows[i][0];
                this.Add(new ExamPaperInstance(tempInstance));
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

        public ExamPaperInstance this[int index]
        {
            get
            {
                // The cast holds because Add accepts only ExamPaperInstance items.
                return (ExamPaperInstance)this._arrayList[index];
            }
        }

        public int Add(ExamPaperInstance item)
        {
            return this._arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        public void Remove(ExamPaperInstance item)
        {
            // ArrayList.Remove matches with Equals, which ExamPaperInstance does not override, so
            // only the same object reference is removed; an item not in the list is ignored.
            this._arrayList.Remove(item);
        }

        private ArrayList _arrayList;
    }
}
