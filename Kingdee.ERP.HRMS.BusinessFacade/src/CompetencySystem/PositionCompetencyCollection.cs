/*
 * Holds PositionCompetency objects in an ArrayList behind the non-generic ICollection interface.
 * The reader and table constructors take only the first column of each row as an ID and build each
 * item with the ID constructor, so every item is loaded by its own query.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{ 
public class PositionCompetencyCollection : ICollection
{
		#region Constructors
		
		public PositionCompetencyCollection(IDataReader datareader)
		{
		    if (datareader == null)
		    {
		        throw new System.ArgumentNullException("datareader");
		    }

		    _arrayList = new ArrayList();
		    while( datareader.Read() )
		    {
				// GetGuid(0) requires the first selected column to be a Guid, and the reader is
				// closed once all rows are read.
				Guid ID = datareader.GetGuid(0);
		        Add(new PositionCompetency(ID));
		    }
		    datareader.Close();
		}
		
		public PositionCompetencyCollection() 
		{
		    _arrayList = new ArrayList();
		}

		public PositionCompetencyCollection(DataTable dataTable)
		{
		    if (dataTable == null)
		    {
		        throw new System.ArgumentNullException("dataTable");
		    }

		    _arrayList = new ArrayList(dataTable.Rows.Count);
		    {
		        for (int index = 0; index < dataTable.Rows.Count; index++)
                {
					// The cast throws InvalidCastException if the first column holds DBNull or a
					// non-Guid value.
					Guid ID = (Guid)dataTable.Rows[index][0];
		            Add(new PositionCompetency(ID));
		        }
		    }

		}
		#endregion

		#region Public Properties
		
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
		#endregion
		#region Public Methods
	
		public void CopyTo(System.Array array, int index)
		{
		    _arrayList.CopyTo(array, index);
		}
		
		public System.Collections.IEnumerator GetEnumerator()
		{
		    return _arrayList.GetEnumerator();
		}
		
		public PositionCompetency this [int index]
		{
		    get { return (PositionCompetency)_arrayList[index]; }
		}
		
		public int Add(PositionCompetency item)
		{
		    return _arrayList.Add(item);
		}
		
		public void RemoveAt(int index)
		{
		    _arrayList.RemoveAt(index);
		}
		
		public void Remove(PositionCompetency item)
		{
		    // Matches by reference, since PositionCompetency does not override Equals; only the
		    // first match is removed, and an item not in the list is ignored.
		    _arrayList.Remove(item);
		}
		
		#endregion
	
		#region private state variables
		
		private System.Collections.ArrayList _arrayList;
		#endregion
	}
}
