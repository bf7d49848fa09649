using System;
using Kingdee.ERP.HRMS.Common;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	/// <summary>
	/// 用户集合
	/// </summary>
	public class UserCollection : EntryCollection
	{
		public UserCollection() : base()
		{
		}

		public UserCollection(DataTable data) : base(data)
		{
		}

		public UserCollection(IDataReader dataReader) : base(dataReader)
		{
		}

		protected override void InitDataTable()
		{
			m_data = User.SchemaTable;
		}

		public void Add(User item)
		{
			base.BaseAdd(item);
		}

		/// <summary>
		/// 加入另一集合的全部用户
		/// </summary>
		public void AddRang(UserCollection items)
		{
			for (int i = 0; i < items.Count; i++)
			{
				Add(items[i]);
			}
		}

		public void AddAt(int pos, User item)
		{
			base.BaseInsert(pos, item);
		}

		public bool Contains(User value)
		{
			return base.BaseContains(value);
		}

		public void Remove(User value)
		{
			base.BaseRemove(value);
		}

		public int IndexOf(User value)
		{
			return base.BaseIndexOf(value);
		}

		public new User this[int index]
		{
			get
			{
				return new User(m_data.Rows[index]);
			}
			set
			{
				if (value == null)
					throw new ArgumentException("value");
				value.CopyTo(m_data.Rows[index]);
			}
		}

		protected override object GetItem(int index)
		{
			return this[index];
		}

		protected override void SetItem(int index, object value)
		{
			this[index] = (User)value;
		}
	}
}
