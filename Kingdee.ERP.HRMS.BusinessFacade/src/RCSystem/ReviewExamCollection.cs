/*
 * Holds ReviewExam objects in an ArrayList and exposes them through ICollection, a typed indexer,
 * Add, Remove and RemoveAt. Both loading constructors read only the first column as an id and
 * build each item through the id constructor, so each item is fetched from the data layer again.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	using System;
	using System.Data;
	using System.Collections;

	public class ReviewExamCollection : ICollection
	{
		private ArrayList _arrayList;

		public ReviewExamCollection(IDataReader datareader)
		{
			if (datareader == null)
				throw new ArgumentNullException("datareader");
            
			_arrayList = new ArrayList();
            
			// Reads ids while the reader stays open and closes it after the last row. Each id
			// triggers its own lookup.
			while(datareader.Read())
			{
                System.Guid value = datareader.GetGuid(0);
				this.Add(new ReviewExam(value));
			}
			datareader.Close();
		}
        
		public ReviewExamCollection()
		{
			_arrayList = new ArrayList();
		}

		public ReviewExamCollection(DataTable dataTable)
		{
			if (dataTable == null)
				throw new ArgumentNullException("dataTable");

			_arrayList = new ArrayList(dataTable.Rows.Count);

			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				// Column 0 is cast straight to Guid, so a DBNull or non-Guid cell throws
				// InvalidCastException. The rest of the row is ignored.
				System.Guid value = (System.Guid)dataTable.Rows[i][0];
				this.Add(new ReviewExam(value));
			}
		}

		#region ICollection Members
        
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

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		
		#endregion
        
		#region Properties

		#region Indexers
        
		public ReviewExam this[int index] { get { return (ReviewExam)_arrayList[index]; } }
		
		#endregion
		#endregion
        
		#region Methods
        
		public int Add(ReviewExam item) { return _arrayList.Add(item); }
		public void RemoveAt(int index)	{ _arrayList.RemoveAt(index); }
		/// <summary>
		/// ReviewExam does not override Equals, so this removes only the same object reference.
		/// </summary>
		public void Remove(ReviewExam item) { _arrayList.Remove(item); }

		#endregion
	}
}
