/*
 * A typed list of RecruitSummary backed by an ArrayList and implementing ICollection. The reader
 * and DataTable constructors take a GUID from column 0 of each row and load each summary by that
 * ID. Each row therefore costs one more database read through RecruitSummary(Guid), and an ID with
 * no stored record throws.
 */
using System;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class RecruitSummaryCollection : ICollection
	{
		private ArrayList _arrayList;
		
		public RecruitSummaryCollection(System.Data.IDataReader datareader)
		{
			if (datareader == null) 
			{
				throw new System.ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			while (datareader.Read())
			{
				// Column 0 must hold a GUID; the reader is closed once every row has been read.
				System.Guid id = (System.Guid)datareader.GetGuid(0);
				this.Add( new RecruitSummary(id) );
			}
			datareader.Close();
		}
		
		public RecruitSummaryCollection()
		{
			_arrayList = new ArrayList();
		}
		
		public RecruitSummaryCollection(System.Data.DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new System.ArgumentNullException("dataTable");
			}
			_arrayList = new ArrayList( dataTable.Rows.Count ) ;
			System.Guid id;
			for (int i=0; i < dataTable.Rows.Count; i++)
			{
				// The cast requires a Guid value in column 0; a DBNull there throws
				// InvalidCastException.
				id = (System.Guid) dataTable.Rows[i][0];
				this.Add( new RecruitSummary(id) );
			}
		}
		
		public int Count
		{
			get
			{
				return _arrayList.Count;
			}
		}
		
		public bool IsSynchronized
		{
			get
			{
				return _arrayList.IsSynchronized;
			}
		}
		
		public object SyncRoot
		{
			get
			{
				return _arrayList.SyncRoot;
			}
		}
		
		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}
		
		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		
		public RecruitSummary this[int index]
		{
			get
			{
				return (RecruitSummary) _arrayList[index];
			}
		}
		
		public int Add(RecruitSummary item)
		{
			return _arrayList.Add(item);
		}
		
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		public void Remove(RecruitSummary item)
		{

			// RecruitSummary does not override Equals, so removal matches by reference and takes
			// out the first match; if the item is absent, nothing happens.
			_arrayList.Remove(item);
		}
	}
}
