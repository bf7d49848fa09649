/*
 * Holds OnLineExam objects in an ArrayList behind ICollection, with a typed indexer, Add, Remove
 * and RemoveAt. The reader and table constructors read an ID from each row's first column and load
 * each element through OnLineExam(Guid). Each row therefore triggers its own database lookup, and
 * an ID with no stored record throws ArgumentNullException.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;
	using System.Collections;
	using Kingdee.ERP.HRMS.Data;

	/// <summary>
	/// 这个类实现的注释参见TemplateCS.Override.Collection
	/// </summary>
	public class OnLineExamCollection: ICollection
	{
		private ArrayList _arrayList;

		#region Constructor
		public OnLineExamCollection( IDataReader datareader)
		{ 
			if(datareader == null)
				throw new ArgumentNullException("datareader");
			this._arrayList = new ArrayList();
			while (datareader.Read())
			{
				// Column 0 must hold a non-null Guid. The reader is closed once all rows are read.
				Guid key = datareader.GetGuid(0);
				this.Add( new OnLineExam( key));
			}
			datareader.Close();
		}

		public OnLineExamCollection()
		{
			this._arrayList = new ArrayList();
		}

		public OnLineExamCollection( DataTable dataTable)
		{
			if(dataTable == null)
				throw new ArgumentNullException("dataTable");
			// Capacity is pre-sized to the row count; elements follow the table's row order.
			this._arrayList = new ArrayList(dataTable.Rows.Count);
			foreach(DataRow row in dataTable.Rows)
			{
				// row[0] must be a boxed Guid; DBNull or any other type throws
				// InvalidCastException.
				Guid key = (Guid)row[0];
				this.Add(new OnLineExam(key));
			}
		}

		#endregion

		#region Method
		public int Count
		{
			get{ return this._arrayList.Count;}
		}

		public bool IsSynchronized
		{
			// A plain ArrayList reports false, so shared use across threads needs a lock on
			// SyncRoot.
			get{ return this._arrayList.IsSynchronized;}
		}

		public object SyncRoot
		{
			get{ return this._arrayList.SyncRoot;}
		}

		public void CopyTo(Array array, int index)
		{
			this._arrayList.CopyTo( array, index);
		}

		public IEnumerator GetEnumerator()
		{
			return this._arrayList.GetEnumerator();
		}

		public OnLineExam this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get{ return (OnLineExam) _arrayList[ index];}
		}

		public int Add( OnLineExam item)
		{
			// Returns the new item's index; the same item can be added more than once.
			return _arrayList.Add( item);
		}

		public void RemoveAt( int index)
		{
			_arrayList.RemoveAt( index);
		}

		public void Remove( OnLineExam item)
		{
			// Removes the first matching item only, and does nothing when no item matches.
			_arrayList.Remove( item);
		}

		#endregion
	}
}
