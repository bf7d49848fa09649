/*
 * Keeps TrainTeacherType objects in an ArrayList behind ICollection, a typed indexer and
 * add/remove methods, in the same way as PaperItemCollection. The reader and table constructors
 * read the GUID in the first column of each row and construct each type by id. This runs a
 * separate query per row and throws out of the constructor if any id has no row.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{

    public class TrainTeacherTypeCollection : ICollection
    {

        //arrayList
        private ArrayList _arrayList;

        //constructor
        public TrainTeacherTypeCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                Add(new TrainTeacherType(id));
            }
            // Close runs only after the loop ends, so the reader is finished and closed once the
            // constructor returns.
            datareader.Close();
        }

        //constructor
        public TrainTeacherTypeCollection()
        {
            _arrayList = new ArrayList();
        }

        //constructor
        public TrainTeacherTypeCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Capacity is preset to the row count; an empty table gives an empty collection.
            _arrayList = new ArrayList(dataTable.Rows.Count);
            Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                id = (Guid)dataTable.Rows[i][0];
                Add(new TrainTeacherType(id));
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
        public TrainTeacherType this[int index]
        {
            get
            {
                // An index outside 0 to Count-1 makes ArrayList throw ArgumentOutOfRangeException.
                return (TrainTeacherType)_arrayList[index];
            }
        }

        //add
        public int Add(TrainTeacherType item)
        {
            return _arrayList.Add(item);
        }

        //remove
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        /// <summary>
        /// Matches by Equals, which TrainTeacherType does not override, so only this same instance
        /// is removed.
        /// </summary>
        public void Remove(TrainTeacherType item)
        {
            _arrayList.Remove(item);
        }
    }
}
