/*
 * Typed list of ParameterBindSchema objects held in an ArrayList, with each ICollection member
 * delegating to that list. The reader and DataTable constructors take the schema id from the first
 * column of each row and load each schema by id. Each row therefore costs another lookup, and an
 * id with no stored schema throws.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// Summary description for ParameterBindSchemaCollection.
	/// </summary>
	public class ParameterBindSchemaCollection : ICollection
	{
		private ArrayList _arrayList;

		public ParameterBindSchemaCollection(IDataReader datareader)
		{
			if(datareader==null)
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			while(datareader.Read())
			{
				// The first column must hold a Guid; GetGuid fails on any other type.
				Guid ID=datareader.GetGuid(0);
				this.Add(new ParameterBindSchema(ID));
			}
			datareader.Close();
		}

		public ParameterBindSchemaCollection()
		{
			_arrayList = new ArrayList();
		}

		public ParameterBindSchemaCollection(DataTable dataTable)
		{
			if(dataTable==null)
			{
				throw new ArgumentNullException("dataTable");
			}
			// Capacity is preset to the row count because every row becomes one entry.
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for (int i=0;i<dataTable.Rows.Count;i++)
			{
				// Casts the first column directly to Guid, so a DBNull or a string value throws
				// InvalidCastException.
				Guid ID=(System.Guid)(dataTable.Rows[i][0]);
				this.Add(new ParameterBindSchema(ID));
			}
		}
		#region ICollection 成员

		public int Count
		{
			get
			{
				return _arrayList.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return _arrayList.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return _arrayList.SyncRoot;
			}
		}

		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array,index);
		}

		#endregion

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// The cast cannot fail for items added through Add, which only accepts
		/// ParameterBindSchema.
		/// </summary>
		public ParameterBindSchema this[int index]
		{
			get
			{
				return (ParameterBindSchema)_arrayList[index];
			}
		}

		public int Add(ParameterBindSchema item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		/// <summary>
		/// ArrayList.Remove matches with Equals, which ParameterBindSchema does not override, so
		/// only the same instance is removed.
		/// </summary>
		public void Remove(ParameterBindSchema item)
		{
			_arrayList.Remove(item);
		}

	}

}
