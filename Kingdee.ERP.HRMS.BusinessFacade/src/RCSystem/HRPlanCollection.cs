/*
 * Typed ArrayList wrapper for HRPlan, built empty, from a reader, from a table, or from a unit id
 * through HRPlanDB.GetPlanList. Every filled constructor reads column 0 of each row as a plan id
 * and loads each plan with its own query. The ICollection members pass straight to the inner list.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// Summary description for HRPlanCollection.
	/// </summary>
	[Serializable]
	public class HRPlanCollection:ICollection
	{
		private ArrayList _arrayList;

		/// <param name="datareader">返回的实体数据集合</param>
		public HRPlanCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			while ( datareader.Read () )
			{
				Guid id = datareader.GetGuid(0);
				this.Add(new HRPlan(id));
			}
			// The reader is closed only after all rows are read and every plan is loaded.
			datareader.Close();
		}
    
		public HRPlanCollection()
		{
			_arrayList = new ArrayList();
		}
		
		public HRPlanCollection(DataTable dataTable)
		{
			if ( dataTable == null )
			{
				throw new ArgumentNullException ( "dataTable" );
			}
			_arrayList = new ArrayList ( dataTable.Rows.Count );
			for ( int i = 0 ; i < dataTable.Rows.Count ; i++ )
			{
				// Column 0 must be a Guid; DBNull or any other type throws InvalidCastException.
				Guid id = ( Guid)dataTable.Rows[ i ][ 0 ];
				this.Add ( new HRPlan ( id ) );
			}
		}
        public HRPlanCollection(Guid unitid)
        {
            
            // Plans keep the order in which GetPlanList returns them, with one load query per row.
            DataTable dataTable = HRPlanDB.Instance.GetPlanList(unitid);
            _arrayList = new ArrayList ( dataTable.Rows.Count );
            for ( int i = 0 ; i < dataTable.Rows.Count ; i++ )
            {
                Guid id = ( Guid)dataTable.Rows[ i ][ 0 ];
                this.Add ( new HRPlan ( id ) );
            }
        }

		#region  Implementation of ICollection
        
		public int Count  { get { return _arrayList.Count; } }

		public  bool IsSynchronized  { get { return _arrayList.IsSynchronized; }}
    
		public  object SyncRoot  { get { return _arrayList.SyncRoot; }}
    
		public void CopyTo(Array array, int index)  { _arrayList.CopyTo(array, index); }

		public IEnumerator GetEnumerator()  { return _arrayList.GetEnumerator(); }
		#endregion

		public HRPlan this[int index]  {get { return (HRPlan)_arrayList[index]; }}

		public int Add(HRPlan item)  { return _arrayList.Add(item);}

		public void RemoveAt(int index)  { _arrayList.RemoveAt(index); }

		/// <summary>
		/// HRPlan does not override Equals, so only that same instance is removed, and an item that
		/// is not in the list is ignored.
		/// </summary>
		public void Remove(HRPlan item)  { _arrayList.Remove(item); }
	}
}
