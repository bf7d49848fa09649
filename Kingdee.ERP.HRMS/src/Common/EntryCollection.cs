using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.Common
{
	/// <summary>
	/// 实体集合基类：实体数据保存在 DataTable（m_data）中，每行一个实体（见 IEntry.CopyTo）。
	/// 子类在 InitDataTable 中给出表结构，并以 GetItem/SetItem 把行转成实体。
	/// </summary>
	[Serializable]
	public abstract class EntryCollection : IList
	{
		protected DataTable m_data;

		protected EntryCollection()
		{
			InitDataTable();
		}

		protected EntryCollection(DataTable data)
		{
			if (data == null)
				InitDataTable();
			else
				m_data = data;
		}

		protected EntryCollection(IDataReader dataReader)
		{
			InitDataTable();
			if (dataReader != null)
			{
				try
				{
					m_data.Load(dataReader, LoadOption.OverwriteChanges);
				}
				finally
				{
					dataReader.Close();
				}
			}
		}

		/// <summary>
		/// 给 m_data 赋一个与实体同结构的空表。
		/// </summary>
		protected abstract void InitDataTable();

		protected abstract object GetItem(int index);

		protected abstract void SetItem(int index, object value);

		/// <summary>
		/// 实体数据表。
		/// </summary>
		public DataTable Data
		{
			get { return m_data; }
		}

		#region Base methods

		protected int BaseAdd(IEntry item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			DataRow row = m_data.NewRow();
			item.CopyTo(row);
			m_data.Rows.Add(row);
			return m_data.Rows.Count - 1;
		}

		protected void BaseInsert(int pos, IEntry item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			DataRow row = m_data.NewRow();
			item.CopyTo(row);
			m_data.Rows.InsertAt(row, pos);
		}

		protected int BaseIndexOf(IEntry item)
		{
			if (item == null || !m_data.Columns.Contains("ID"))
				return -1;
			for (int i = 0; i < m_data.Rows.Count; i++)
			{
				object id = m_data.Rows[i]["ID"];
				if (id is Guid && (Guid)id == item.ID)
					return i;
			}
			return -1;
		}

		protected bool BaseContains(IEntry item)
		{
			return BaseIndexOf(item) >= 0;
		}

		protected void BaseRemove(IEntry item)
		{
			int index = BaseIndexOf(item);
			if (index >= 0)
				m_data.Rows.RemoveAt(index);
		}

		#endregion

		#region IList

		public object this[int index]
		{
			get { return GetItem(index); }
			set { SetItem(index, value); }
		}

		int IList.Add(object value)
		{
			return BaseAdd((IEntry)value);
		}

		public void Clear()
		{
			m_data.Rows.Clear();
		}

		bool IList.Contains(object value)
		{
			return BaseContains(value as IEntry);
		}

		int IList.IndexOf(object value)
		{
			return BaseIndexOf(value as IEntry);
		}

		void IList.Insert(int index, object value)
		{
			BaseInsert(index, (IEntry)value);
		}

		void IList.Remove(object value)
		{
			BaseRemove(value as IEntry);
		}

		public void RemoveAt(int index)
		{
			m_data.Rows.RemoveAt(index);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		#endregion

		#region ICollection

		public int Count
		{
			get { return m_data.Rows.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return this; }
		}

		public void CopyTo(Array array, int index)
		{
			for (int i = 0; i < Count; i++)
				array.SetValue(GetItem(i), index + i);
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return GetItem(i);
		}

		#endregion
	}
}
