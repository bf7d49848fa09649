/*
 * Keeps QuestionnaireLog objects in an ArrayList, filled from a data reader or from a DataTable
 * whose first column holds log IDs. Each ID becomes an object through new QuestionnaireLog(id),
 * one construction per row. Apart from the item type it works like ActivitySummaryCollection, with
 * counting, copying and enumeration forwarded to the ArrayList.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common.Enum;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using System.Collections.Generic;
using System.Data.Common;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    public class QuestionnaireLogCollection
        : ICollection, IEnumerable
    {
        public QuestionnaireLogCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new ArrayList();
            while (datareader.Read())
            {
                // Column 0 must hold a non-null Guid, or GetGuid fails.
                Guid id = datareader.GetGuid(0);

                this.Add(new QuestionnaireLog(id));
            }
            // The reader is closed once all rows have been read, so the caller cannot read from it
            // again.
            datareader.Close();
        }

        public QuestionnaireLogCollection()
        {
            this._arrayList = new ArrayList();
        }

        public QuestionnaireLogCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            this._arrayList = new ArrayList(dataTable.Rows.Count);

            Guid logId;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The cast needs column 0 to hold a boxed Guid. DBNull or another type there
                // throws InvalidCastException.
                logId = (Guid)dataTable.Rows[i][0];
                this.Add(new QuestionnaireLog(logId));
            }
        }

        private ArrayList _arrayList;
        #region ICollection 成员

        public int Count
        {
            get { return this._arrayList.Count; }
        }

        public bool IsSynchronized
        {
            get { return this._arrayList.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return this._arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            this._arrayList.CopyTo(array, index);
        }

        #endregion ICollection 成员

        #region IEnumerable 成员

        public IEnumerator GetEnumerator()
        {
            return this._arrayList.GetEnumerator();
        }

        #endregion IEnumerable 成员

        public QuestionnaireLog this[int index]
        {
            get { return (QuestionnaireLog)this._arrayList[index]; }
        }

        public int Add(QuestionnaireLog item)
        {
            // Returns the ArrayList index of the new item. Duplicates and null are accepted.
            return this._arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }

        public void Remove(QuestionnaireLog item)
        {
            // Removes the first item that ArrayList.Remove finds equal. If nothing matches,
            // nothing happens.
            this._arrayList.Remove(item);
        }
    }
}
