/*
 * Holds ClassTeacher objects in an ArrayList and exposes them through ICollection, plus a typed
 * indexer, Add and Remove. The two loading constructors take IDs from the first column of a reader
 * or table. They build each element with ClassTeacher(Guid), so every row costs a separate entity
 * lookup, and an ID with no stored row throws.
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
	public class ClassTeacherCollection: ICollection
	{
		private ArrayList _arrayList;

		#region Constructor
		public ClassTeacherCollection( IDataReader datareader)
		{ 
			if(datareader == null)
				throw new ArgumentNullException("datareader");
			this._arrayList = new ArrayList();
			while (datareader.Read())
			{
				// Column 0 must hold a non-null Guid, or GetGuid throws. The reader is closed
				// after the loop, so callers cannot read it further.
				Guid key = datareader.GetGuid(0);
				this.Add( new ClassTeacher( key));
			}
			datareader.Close();
		}

		public ClassTeacherCollection()
		{
			this._arrayList = new ArrayList();
		}

		public ClassTeacherCollection( DataTable dataTable)
		{
			if(dataTable == null)
				throw new ArgumentNullException("dataTable");
			// Capacity is pre-sized to the row count, and elements keep the table's row order.
			this._arrayList = new ArrayList(dataTable.Rows.Count);
			foreach(DataRow row in dataTable.Rows)
			{
				// The cast needs row[0] to be a boxed Guid; DBNull or a string there throws
				// InvalidCastException.
				Guid key = (Guid)row[0];
				this.Add(new ClassTeacher(key));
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
			// A plain ArrayList reports false here, so callers sharing the collection across
			// threads must lock SyncRoot.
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

		public ClassTeacher this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the ArrayList.
			get{ return (ClassTeacher) _arrayList[ index];}
		}

		public int Add( ClassTeacher item)
		{
			// Returns the index the item was stored at. Duplicates are accepted.
			return _arrayList.Add( item);
		}

		public void RemoveAt( int index)
		{
			_arrayList.RemoveAt( index);
		}

		public void Remove( ClassTeacher item)
		{
			// Removes only the first matching item, and does nothing if none matches.
			_arrayList.Remove( item);
		}

		#endregion
	}
}
