/*
 * Holds TrainPlanSummary objects in an ArrayList and exposes them through ICollection. Both
 * filling constructors read a key from column 0 of each row and load a full TrainPlanSummary by
 * that key. Building a collection from n rows therefore makes n further lookups, and any key with
 * no matching row throws.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 培训计划总结集合对象
    /// </summary>
    public class TrainPlanSummaryCollection : ICollection
    {
        ArrayList _arrayList;

        /// <summary>
		/// 带参数构造
		/// </summary>
		/// <param name="datareader"></param>
		public TrainPlanSummaryCollection(System.Data.IDataReader datareader)
		{
			if(datareader==null)
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			// The reader is closed after the last row has been read.
			while(datareader.Read())
			{				
                System.Guid id = datareader.GetGuid(0);
				Add(new TrainPlanSummary(id));
			}
			datareader.Close();
		}

		/// <summary>
		/// 默认构造
		/// </summary>
		public TrainPlanSummaryCollection()
		{
			_arrayList = new ArrayList();
		}

		/// <summary>
		/// dataTable构造
		/// </summary>
		/// <param name="dataTable"></param>
        public TrainPlanSummaryCollection(DataTable dataTable)
		{
			if(dataTable==null)
			{
				throw new ArgumentNullException("dataTable");
			}
			_arrayList = new ArrayList(dataTable.Rows.Count);
			//遍历取主键
			for(int i = 0 ;i<dataTable.Rows.Count;i++)
			{
				// Column 0 must hold a Guid; a DBNull or any other type throws
				// InvalidCastException on this cast.
				System.Guid id =(System.Guid)dataTable.Rows[i][0];
                Add(new TrainPlanSummary(id));
			}
		}
      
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

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		public TrainPlanSummary this[int index]
		{
			get { return (TrainPlanSummary)_arrayList[index]; }
		}

        public int Add(TrainPlanSummary item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

        public void Remove(TrainPlanSummary item)
		{
			// TrainPlanSummary does not override Equals, so only that same instance is removed,
			// not another object with the same ID.
			_arrayList.Remove(item);
		}
    }
}
