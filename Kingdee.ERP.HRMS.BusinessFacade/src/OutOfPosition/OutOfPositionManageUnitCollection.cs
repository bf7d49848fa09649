/*
 * Holds OutOfPositionManageUnit objects in an ArrayList and exposes them through ICollection, a
 * typed indexer and Add and Remove. The reader and table constructors take the entity ID from the
 * first column of each record and build each entity with its ID constructor. That constructor
 * queries the data layer again, so n records cost n further lookups, and an ID with no stored row
 * stops construction with an exception.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.OutOfPosition;

namespace Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition
{

	#region Constructor
	public class OutOfPositionManageUnitCollection : System.Collections.ICollection
	{

		/// <summary>
		/// Reads to the end and then closes the reader. Column 0 must be a non-null Guid, or
		/// GetGuid throws.
		/// </summary>
		public OutOfPositionManageUnitCollection(IDataReader datareader)
		{
			if(datareader == null) throw new ArgumentNullException("datareader");

			this._arrayList = new ArrayList();

			while(datareader.Read())
			{
				Guid iD = datareader.GetGuid(0);
				this.Add(new OutOfPositionManageUnit(iD));
			}

			datareader.Close();
		}

		public OutOfPositionManageUnitCollection()
		{
    		this._arrayList = new ArrayList();
		}

		public OutOfPositionManageUnitCollection(DataTable dataTable)
		{
			if(dataTable == null) throw new ArgumentNullException("dataTable");

			// Presizes the list to the row count.
			this._arrayList = new ArrayList(dataTable.Rows.Count);

			Guid iD;

			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				// The cast needs column 0 to hold a Guid. A DBNull or string value throws
				// InvalidCastException.
				iD = (Guid)dataTable.Rows[i][0];
				this.Add(new OutOfPositionManageUnit(iD));
			}
		}

		#endregion

		# region interface sysnchronization.

		public Int32 Count
		{
			get { return this._arrayList.Count; }
		}

		public bool IsSynchronized
		{
			get { return this._arrayList.IsSynchronized; }
		}

		public Object SyncRoot
		{
			get { return this._arrayList.SyncRoot; }
		}

		public void CopyTo(Array array, Int32 index)
		{
			this._arrayList.CopyTo(array, index);
		}

		#endregion



		#region interface IEnumerable.

		public IEnumerator GetEnumerator()
		{
			return this._arrayList.GetEnumerator();
		}

		#endregion

		#region Interface IList.

		/// <summary>
		/// Casts the stored object back. Items can enter only through the typed Add or the
		/// constructors, so the cast holds.
		/// </summary>
		public OutOfPositionManageUnit this[int index]
		{
			get { return (OutOfPositionManageUnit)(this._arrayList[index]); }
		}

		public Int32 Add(OutOfPositionManageUnit item)
		{
			return this._arrayList.Add(item);
		}

		public void RemoveAt(Int32 index)
		{
			this._arrayList.RemoveAt(index);
		}

		public void Remove(OutOfPositionManageUnit item)
		{
			this._arrayList.Remove(item);
		}

		#endregion

		#region Private members.

		private System.Collections.ArrayList _arrayList;
		#endregion
	}
}
