/*
 * Holds CompetencyStandard objects in an ArrayList and exposes them through ICollection, a typed
 * indexer, Add and removal. Both loading constructors read only the first column of each record as
 * an id and build each item with the id constructor, so every item costs one more database fetch.
 * The IDataReader constructor closes the reader after reading all rows.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	/// <summary>
	/// CompetencyStandardCollection hr核心平台-能力模型管理核心集合类CompetencyStandardCollection<BR>
	/// </summary>
	public class CompetencyStandardCollection : System.Collections.ICollection
	{
		#region Field Part
		ArrayList _arrayList; 
		#endregion

		#region Constructor
		public CompetencyStandardCollection( IDataReader datareader)
		{
			if( datareader == null )
				throw new ArgumentNullException( "datareader");
			_arrayList = new ArrayList();
			while( datareader.Read())
			{
				Guid id = datareader.GetGuid(0);
				Add( new CompetencyStandard(id));
			}
			datareader.Close();
		}
		public CompetencyStandardCollection()
		{
			_arrayList = new ArrayList(); 
		}

		public CompetencyStandardCollection( DataTable dataTable)
		{
			if( dataTable == null )
				throw new ArgumentNullException( "dataTable");
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for( int i=0; i<dataTable.Rows.Count; i++)
			{
				// The cast needs column 0 to hold a Guid; a DBNull or a value of another type
				// throws InvalidCastException.
				Guid id = (Guid)dataTable.Rows[i][0];
				Add( new CompetencyStandard(id));
			}
		}
		#endregion

		#region Indexer Part
		public CompetencyStandard this[int index] 
		{
			get
			{
				return (CompetencyStandard)_arrayList[index];
			}
		}
		#endregion Indexer Part

		#region "ICollection Method"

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

		public void CopyTo(Array array,int index)
		{
			_arrayList.CopyTo(array,index);
		}
		#endregion

		#region "IEnumerable Method"

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion

		#region "others Method"
		public int Add( CompetencyStandard item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt( Int32 index)
		{
			 _arrayList.RemoveAt(index);
		}

		/// <summary>
		/// ArrayList.Remove matches by Equals, and CompetencyStandard does not override it, so only
		/// the same object is removed, not a separately loaded one with the same ID.
		/// </summary>
		public void Remove( CompetencyStandard item)
		{
			_arrayList.Remove(item);
		}
	
		#endregion 
	} 
}
