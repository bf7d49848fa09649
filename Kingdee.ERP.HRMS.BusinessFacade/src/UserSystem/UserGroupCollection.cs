/*
 * Typed collection of UserGroup entries stored in the DataTable m_data held by EntryCollection,
 * with its schema taken from UserGroup.SchemaTable.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	/// <summary>
	/// 用户组集合
	/// </summary>
    public class UserGroupCollection : EntryCollection
    {
		public UserGroupCollection() :base()
        {	
		}
        
		public UserGroupCollection( DataTable data) :base(data)
		{
		}

		public UserGroupCollection( IDataReader dataReader) :base(dataReader)
		{
		}

		protected  override  void InitDataTable() 
		{
			m_data = UserGroup.SchemaTable;
		}

		public void Add( UserGroup item) 
		{
			base.BaseAdd(item);
		}

		public void AddAt( int pos, UserGroup item) 
		{ 
			base.BaseInsert( pos, item ); 
		}

		public bool Contains( UserGroup value) 
		{ 
			return base.BaseContains(value); 
		}

		public void Remove( UserGroup value) 
		{
			base.BaseRemove(value); 
		}
		
		public int IndexOf( UserGroup value) 
		{ 
			return base.BaseIndexOf(value); 
		}

		public new UserGroup this[int index] 
		{
			get 
			{ 
				// Each read builds a new UserGroup over the stored row, so two reads of one index
				// give different objects that share that row.
				return new UserGroup(m_data.Rows[index]); 
			}
			set 
			{
				if ( value == null ) 
					throw new ArgumentException( "value" );
                // Setting copies the values into the existing row rather than storing the object.
                value.CopyTo(m_data.Rows[index]);
			}
		}

		protected override object GetItem(int index) 
		{ 
			// Routes the base class's untyped access through this typed indexer. SetItem casts, so
			// a value that is not a UserGroup throws InvalidCastException.
			return this[index]; 
		}

		protected override void SetItem(int index, object value) 
		{ 
			this[index] = (UserGroup) value; 
		}

    }
}
