/*
 * Keeps an ordered list of ActivitySummary objects in an ArrayList, filled from a data reader or
 * from a DataTable whose first column holds summary IDs. Each ID becomes an entity through
 * ActivitySummary(Guid), so building the collection costs one more query per row. The ICollection
 * and enumeration members forward to the ArrayList.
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
	/// <summary>
    /// 培训活动小结集合实体
	/// </summary>
    public class ActivitySummaryCollection
		:ICollection,IEnumerable
	{
        /// <summary>
        /// Initialize a ActivitySummaryCollection
        /// </summary>
        /// <param name="datareader">IDataReader</param>
        public ActivitySummaryCollection(System.Data.IDataReader datareader)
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

                // An ID with no matching row makes ActivitySummary(Guid) throw, which stops the
                // whole build.
                this.Add(new ActivitySummary(id));
            }
            // The reader is closed here after its last row, so the caller cannot read from it
            // again.
            datareader.Close();
        }

        /// <summary>
        /// Default construct
        /// </summary>
        public ActivitySummaryCollection()
        {
            this._arrayList = new ArrayList();
        }

        /// <summary>
        /// Constructs from a data table
        /// </summary>
        /// <param name="dataTable">DataTable</param>
		public ActivitySummaryCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
            this._arrayList = new ArrayList(dataTable.Rows.Count);
			
			Guid summaryId;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
                // The cast needs column 0 to hold a boxed Guid. DBNull or a string there throws
                // InvalidCastException.
                summaryId = (Guid)dataTable.Rows[i][0];
                this.Add(new ActivitySummary(summaryId));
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

		#endregion

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return this._arrayList.GetEnumerator();
		}

		#endregion


        public ActivitySummary this[int index]
		{
			get { return (ActivitySummary)this._arrayList[index]; }
		}



		public int Add(ActivitySummary item)
		{
			// Returns the ArrayList index of the new item. Duplicates and null are accepted.
			return this._arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			this._arrayList.RemoveAt(index);
		}

        public void Remove(ActivitySummary item)
		{
			// Removes only the first match, compared by reference because ActivitySummary does not
			// override Equals. If nothing matches, nothing happens.
			this._arrayList.Remove(item);
		}
		
		
	}
}
