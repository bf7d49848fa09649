/*
 * Keeps an ordered list of FamilyRelation objects built from the key in the first column of a
 * reader or table. Each key is loaded again through FamilyRelation(Guid), which costs one query
 * per row and throws when a key has no record. Counting, copying and enumerating go straight to
 * the wrapped ArrayList.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// 亲属关系 
	/// </summary>
	public class FamilyRelationCollection:System.Collections.ICollection
	{
		private ArrayList _arrayList;
        /// <summary>
        /// The reader's first column must hold a Guid; every row is read, and the reader is closed
        /// here, so the caller need not close it.
        /// </summary>
        public FamilyRelationCollection(IDataReader datareader)
        {
			if(datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
				Guid keyGuid = datareader.GetGuid(0);
				this.Add(new FamilyRelation(keyGuid));
			}
			datareader.Close();
		}

        public FamilyRelationCollection()
		{
			_arrayList = new ArrayList();
		}

        public FamilyRelationCollection(DataTable dataTable)
        {
			if(dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}

			// Capacity is set to the row count because exactly one item is added per row.
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				// Column 0 must hold a Guid; a DBNull there makes the cast throw
				// InvalidCastException.
				Guid keyGuid = (Guid)dataTable.Rows[i][0];
				this.Add(new FamilyRelation(keyGuid));
			}
		}

		#region ICollection 成员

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

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion

		#region 自定义方法
		
		/// <summary>
		/// The cast is safe because Add accepts only FamilyRelation items.
		/// </summary>
		public FamilyRelation this[int index]
		{
			get { return (FamilyRelation)_arrayList[index]; }
		}

		public int Add(FamilyRelation item)
		{
			return _arrayList.Add(item);
		}
		
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		/// <summary>
		/// ArrayList.Remove removes the first item that Equals the argument and does nothing when
		/// none matches.
		/// </summary>
		public void Remove(FamilyRelation item)
		{
			_arrayList.Remove(item);
		}

        #endregion
    }
}
