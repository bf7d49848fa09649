/*
 * Keeps an ordered list of RecruitPosition objects, one for each key in the first column of a
 * reader or table. Each object is made with RecruitPosition(Guid) from that key alone. The
 * ICollection members and enumeration go straight to the wrapped ArrayList, and the indexer casts
 * items back to RecruitPosition.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class RecruitPositionCollection:System.Collections.ICollection
	{
		private ArrayList _arrayList;
        /// <summary>
        /// Reads every row, takes a Guid from column 0, then closes the reader here.
        /// </summary>
        public RecruitPositionCollection(IDataReader datareader)
        {
			if(datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
				Guid keyGuid = datareader.GetGuid(0);
				this.Add(new RecruitPosition(keyGuid));
			}
			datareader.Close();
		}

        public RecruitPositionCollection()
		{
			_arrayList = new ArrayList();
		}

        public RecruitPositionCollection(DataTable dataTable)
        {
			if(dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}

			// Capacity matches the row count, since one item is added per row.
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				// A column 0 value that is not a Guid, DBNull included, makes this cast throw
				// InvalidCastException.
				Guid keyGuid = (Guid)dataTable.Rows[i][0];
				this.Add(new RecruitPosition(keyGuid));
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
		
		public RecruitPosition this[int index]
		{
			get { return (RecruitPosition)_arrayList[index]; }
		}

		public int Add(RecruitPosition item)
		{
			return _arrayList.Add(item);
		}
		
		/// <summary>
		/// ArrayList.RemoveAt throws ArgumentOutOfRangeException for an index outside 0 to Count
		/// minus one.
		/// </summary>
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(RecruitPosition item)
		{
			_arrayList.Remove(item);
		}

        #endregion
    }
}
