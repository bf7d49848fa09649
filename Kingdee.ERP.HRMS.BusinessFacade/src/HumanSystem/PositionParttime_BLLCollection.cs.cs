/*
 * A typed list of PositionParttime objects built on an ArrayList. The ICollection and IEnumerable
 * members pass straight through to that list. The reader and table constructors read an ID from
 * column 0 of each record and load each entity by ID, so every record costs one more database
 * lookup.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// PositionParttime的集合类。
	/// </summary>
	public class PositionParttimeCollection :ICollection
	{
		ArrayList _arrayList;

		public PositionParttimeCollection(IDataReader datareader)
		{
			// Column 0 must hold a Guid. The reader is closed after the last row has been read.
			if (datareader==null) 
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			while(datareader.Read())
			{
				System.Guid id = datareader.GetGuid(0);


				Add(new PositionParttime(id));
			}
			datareader.Close();

		}

		public PositionParttimeCollection()
		{
			_arrayList = new ArrayList();
		}

		/// <summary>
		/// The capacity is set to the row count. The cast of row[0] throws InvalidCastException if
		/// the value is DBNull or not a Guid.
		/// </summary>
		public PositionParttimeCollection(DataTable dataTable)
		{
			if (dataTable==null) 
			{
				throw new ArgumentNullException("dataTable");
			}
			_arrayList = new ArrayList(dataTable.Rows.Count);
			foreach(DataRow row in dataTable.Rows)
			{
				System.Guid id = (Guid) row[0];

				this.Add(new PositionParttime(id));
			}
			
		}

		#region ICollection 成员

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
			this._arrayList.CopyTo(array,index);
		}

		#endregion

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return this._arrayList.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// 得到索引item的值。
		/// </summary>
		public PositionParttime this[int index]
		{
			get
			{
				// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the
				// ArrayList.
				return  (PositionParttime) this._arrayList[index];
			}
		}

		/// <summary>
		/// Returns the position of the new item. Duplicates are allowed.
		/// </summary>
		public int Add(PositionParttime item)
		{
			 return this._arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			this._arrayList.RemoveAt(index);
		}

		/// <summary>
		/// Matches with Equals, which PositionParttime does not override, so only the same instance
		/// is removed. If the item is absent, nothing happens.
		/// </summary>
		public void Remove(PositionParttime item)
		{
			this._arrayList.Remove(item);
		}

	}
}
