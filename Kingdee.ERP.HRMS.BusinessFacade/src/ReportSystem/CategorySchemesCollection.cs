/*
 * Holds CategorySchemes items in an ArrayList, built from the Guid in column 0 of each row of
 * either an IDataReader or a DataTable. The ICollection members forward to the list.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	using System;
	using System.Data;
	using System.Collections;


	public class CategorySchemesCollection : ICollection
	{
		public CategorySchemesCollection( IDataReader datareader )
		{
			if ( datareader == null )
			{
				throw new ArgumentNullException( "datareader" );
			}
			
			_arrayList = new ArrayList(  );
				// The reader is read to its end and then closed, so the caller cannot reuse it.
				while ( datareader.Read() )
				{
					// GetGuid(0) requires the first column to hold a Guid.
					System.Guid un_Id = datareader.GetGuid( 0 );
                    this.Add(new CategorySchemes(un_Id, 0));
				}
			
				datareader.Close(  );
		}


		public CategorySchemesCollection()
		{
			_arrayList = new ArrayList();
		}

		public CategorySchemesCollection( DataTable dataTable )
		{
			if ( dataTable == null )
			{
				throw new ArgumentNullException( "dataTable" );
			}
			
			// The capacity is preset to the row count.
			_arrayList = new ArrayList( dataTable.Rows.Count );
				for ( int i = 0; i < dataTable.Rows.Count; i++ )
				{
					// The cast throws if column 0 is DBNull or not a Guid.
					System.Guid un_Id = ( System.Guid )dataTable.Rows[ i ][0];
                    this.Add(new CategorySchemes(un_Id, 0));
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
		
		public Object SyncRoot
		{
			get
			{
				return _arrayList.SyncRoot;
			}
		}

		public void CopyTo( System.Array array, int index )
		{
			_arrayList.CopyTo( array,index );
		}
		
		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		public CategorySchemes this[ int index ]
		{
			get
			{
                return (CategorySchemes)_arrayList[index];
			}
		}

        /// <summary>
        /// Returns the index at which the item was added.
        /// </summary>
        public int Add(CategorySchemes item)
		{
			return _arrayList.Add( item );
			
		}

		public void RemoveAt( int index )
		{
			_arrayList.RemoveAt( index );
		}

        public void Remove(CategorySchemes item)
		{
			// ArrayList.Remove matches by Equals and does nothing when the item is absent.
			_arrayList.Remove( item );
		}

		private ArrayList _arrayList;			
	
	}

}
