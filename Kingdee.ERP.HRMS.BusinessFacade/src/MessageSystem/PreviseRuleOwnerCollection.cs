/*
 * Typed wrapper over an ArrayList of PreviseRuleOwner. The reader and table constructors take only
 * column 0 of each row as an id and load every entity through its Guid constructor, one query per
 * row. The ICollection members pass straight to the inner list.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// Summary description for PreviseRuleOwnerCollection.
	/// </summary>
	[Serializable]
	public class PreviseRuleOwnerCollection:ICollection
	{
		private ArrayList _arrayList;
	
		/// <param name="datareader">返回的实体数据集合</param>
		public PreviseRuleOwnerCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			// Column 0 must hold a Guid. The reader is closed only after the loop has loaded every
			// entity.
			while ( datareader.Read () )
			{
				Guid id = datareader.GetGuid(0);
				this.Add(new PreviseRuleOwner(id));
			}
			datareader.Close();
		}
    
		public PreviseRuleOwnerCollection()
		{
			_arrayList = new ArrayList();
		}
		
		public PreviseRuleOwnerCollection(DataTable dataTable)
		{
			if ( dataTable == null )
			{
				throw new ArgumentNullException ( "dataTable" );
			}
			_arrayList = new ArrayList ( dataTable.Rows.Count );
			for ( int i = 0 ; i < dataTable.Rows.Count ; i++ )
			{
				// The cast throws InvalidCastException if column 0 is DBNull or not a Guid.
				Guid id = ( Guid)dataTable.Rows[ i ][ 0 ];
				this.Add ( new PreviseRuleOwner ( id ) );
			}
		}

		#region  Implementation of ICollection
        
		public int Count  { get { return _arrayList.Count; } }

		public  bool IsSynchronized  { get { return _arrayList.IsSynchronized; }}
    
		public  object SyncRoot  { get { return _arrayList.SyncRoot; }}
    
		public void CopyTo(Array array, int index)  { _arrayList.CopyTo(array, index); }

		public IEnumerator GetEnumerator()  { return _arrayList.GetEnumerator(); }
		#endregion

		public PreviseRuleOwner this[int index]  {get { return (PreviseRuleOwner)_arrayList[index]; }}

		public int Add(PreviseRuleOwner item)  { return _arrayList.Add(item);}

		public void RemoveAt(int index)  { _arrayList.RemoveAt(index); }

		/// <summary>
		/// ArrayList matches with Equals, which PreviseRuleOwner does not override, so only that
		/// same instance is removed. An item that is not in the list is ignored.
		/// </summary>
		public void Remove(PreviseRuleOwner item)  { _arrayList.Remove(item); }
	}
}
