/*
 * Wraps an ArrayList of CompetencyLevel objects and exposes it through ICollection, a typed
 * indexer, Add, Remove and RemoveAt. The reader and DataTable constructors read only the Guid in
 * column 0 of each row and build each item with CompetencyLevel(Guid), which makes its own
 * database query and throws if the ID is not found.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	/// <summary>
	/// CompetencyLevelCollection 能力等级集合
	/// </summary>
	public class CompetencyLevelCollection : ICollection
	{
		private ArrayList _arrayList;

		public CompetencyLevelCollection(IDataReader datareader)
		{
			if(datareader == null)
				throw new ArgumentNullException("datareader");

			_arrayList = new ArrayList();

			while(datareader.Read())
			{
				Guid id = datareader.GetGuid(0);

				this.Add(new CompetencyLevel(id));
			}
           
			// The reader is closed here only after every row has been read.
			datareader.Close();
		}

		public CompetencyLevelCollection()
		{
			_arrayList = new ArrayList();
		}

		public CompetencyLevelCollection(DataTable dataTable)
		{
			if(dataTable == null)
				throw new ArgumentNullException("dataTable");

			_arrayList = new ArrayList(dataTable.Rows.Count);

			for(int i = 0; i < dataTable.Rows.Count; ++i)
			{
				// The cast throws InvalidCastException if column 0 holds DBNull or a non-Guid
				// value.
				Guid id = (Guid)dataTable.Rows[i][0];

				this.Add(new CompetencyLevel(id));
			}
		}

		#region ICollection Members

		public int Count
		{
			get {return _arrayList.Count;}
		}

		public bool IsSynchronized
		{
			get {return _arrayList.IsSynchronized;}
		}

		public object SyncRoot
		{
			get {return _arrayList.SyncRoot;}
		}

		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion

		public CompetencyLevel this[int index]
		{
			get {return (CompetencyLevel)_arrayList[index];}
		}
		
		public int Add(CompetencyLevel item)
		{
			return _arrayList.Add(item);
		}		

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		
		public void Remove(CompetencyLevel item)
		{
			// CompetencyLevel does not override Equals, so this removes the first element that is
			// the same reference and does nothing if there is none.
			_arrayList.Remove(item);
		}
		
	}
}
