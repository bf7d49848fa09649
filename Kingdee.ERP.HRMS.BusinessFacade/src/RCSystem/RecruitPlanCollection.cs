/*
 * Keeps RecruitPlan objects in an ArrayList and exposes them through ICollection, a typed indexer,
 * Add and two removals. The reader and DataTable constructors take a Guid from column zero of each
 * row and build each plan with the ID constructor. Each plan therefore triggers its own database
 * lookup, and an ID without a record throws while the collection is being filled.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{

	/// <summary>
	/// RecruitPlanCollection 的集合类。
	/// </summary>
	public class RecruitPlanCollection : ICollection
	{
		private ArrayList _arrayList;

		#region constructors

		//基于IDataReader的构造函数
		public RecruitPlanCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}

			_arrayList = new ArrayList();
			
			// Reads through every row and then closes the reader, which leaves it unusable for the
			// caller.
			while(datareader.Read())
			{
				System.Guid id = datareader.GetGuid(0);
				Add( new RecruitPlan(id));	
				
			}
			
			datareader.Close();
		}


		public RecruitPlanCollection()
		{
			_arrayList = new ArrayList();
		}

		/// <summary>
		/// 基于DataTable的构造函数
		/// </summary>
		/// <param name="dataTable"></param>
		public RecruitPlanCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}

			_arrayList = new ArrayList(dataTable.Rows.Count);
			Guid id;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				// The cast throws InvalidCastException when column zero is DBNull or holds
				// anything other than a Guid.
				id = (Guid)dataTable.Rows[i][0];
				Add(new RecruitPlan(id));
			}
		}

		#endregion

		#region ICollection Members

		public int Count
		{
			get {return _arrayList.Count;}
		}

		public bool IsSynchronized
		{
			get {return _arrayList.IsSynchronized;}
		}

		public object SyncRoot
		{
			get {return _arrayList.SyncRoot;}
		}

		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array,index);
		}
		
		#endregion // IICollection Members

		#region IEnumerable

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion // end IEnumerable

		#region operator propertys

		public RecruitPlan this[int index]
		{
			get {return (RecruitPlan)_arrayList[index];}
		}

		#endregion
		#region operator methods

		public int Add(RecruitPlan item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(RecruitPlan item)
		{
			// ArrayList.Remove uses Equals, which RecruitPlan does not override, so only the
			// identical instance is removed. An absent item is silently ignored.
			_arrayList.Remove(item);
		}

		#endregion

	}
}
