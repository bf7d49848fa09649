/*
 * Typed list of ExamClass objects backed by an ArrayList. It can be filled from an IDataReader or
 * a DataTable whose first column holds the ids. Each id is loaded through the ExamClass(Guid)
 * constructor, which makes one database query per row and throws if an id has no row.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	public class ExamClassCollection : ICollection
	{
		//private variant
		private ArrayList _arrayList;
    
    
		public ExamClassCollection(IDataReader datareader)
		{
			// The first column of each record is read as a Guid. The reader is closed only after
			// the loop finishes normally.
			if (datareader == null) throw new ArgumentNullException("datareader");
			this._arrayList = new ArrayList();    
			while(datareader.Read())
			{           
				Guid id = datareader.GetGuid(0);
				Add(new ExamClass(id));
			}
			datareader.Close();    
		}

		public ExamClassCollection()
		{ 
			this._arrayList = new ArrayList();
		}


		public ExamClassCollection(DataTable dataTable)
		{
			if (dataTable == null) throw new ArgumentNullException("dataTable");
			// The ArrayList is pre-sized to the row count. A DBNull or non-Guid value in column 0
			// fails the cast.
			this._arrayList = new ArrayList(dataTable.Rows.Count);
			for(int i = 0; i < dataTable.Rows.Count; i++)
			{
				Guid id = (Guid)dataTable.Rows[i][0];
				Add(new ExamClass(id));				
			}
		}

		#region ICollection 成员

		public int Count
		{
			get
			{
				return this._arrayList.Count;
			}
		}

		/// <summary>
		/// 获取一个值，该值指示是否同步访问 ICollection（线程安全）。
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return this._arrayList.IsSynchronized;
			}
		}

		/// <summary>
		/// 获取可用于同步访问 ICollection 的对象（线程安全）。
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this._arrayList.SyncRoot;
			}
		}
		/// <summary>
		/// 将 ICollection 的元素复制到 Array 中指定的索引位置上。
		/// </summary>
		/// <param name="array">复制的目标数组</param>
		/// <param name="index">复制的开始位置</param>
		public void CopyTo(Array array, int index)
		{
			this._arrayList.CopyTo(array, index);
		}

		#endregion


		#region IEnumerable 成员
		/// <summary>
		/// 返回循环访问集合的枚举数
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return this._arrayList.GetEnumerator();
		}

		#endregion

		#region index
		public ExamClass this[int index]
		{
			get
			{
				// The cast is to ExamClass. An index outside 0..Count-1 throws from the ArrayList.
				return (ExamClass)_arrayList[index];
			}
		}

		#endregion

		/// <summary>
		/// 向集合中添加对象
		/// </summary>
		/// <param name="item">添加到集合中的对象</param>
		/// <returns>添加项的索引</returns>
		public int Add(ExamClass item)
		{
			// Returns the zero-based position of the new item. Duplicates are allowed.
			return this._arrayList.Add(item);
		}
		/// <summary>
		/// 从集合中移除项
		/// </summary>
		/// <param name="index">移除项的索引</param>
		public void RemoveAt(int index)
		{
			this._arrayList.RemoveAt(index);
		}
		public void Remove(ExamClass item)
		{
			// ArrayList.Remove matches with Equals, and ExamClass defines no Equals here, so only
			// the same object instance is removed.
			this._arrayList.Remove(item);
		}

	}
}
