/*
 * A typed list of IOHRInit objects kept in an ArrayList, with ICollection and enumeration passed
 * straight through to it. The reader and DataTable constructors take a Guid from the first column
 * of each row and load each record separately through the IOHRInit(Guid) constructor, so one
 * database lookup runs per row and an unknown id throws.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{

    /// <summary>
    /// IOHRInit集合类
    /// </summary>
    public class IOHRInitCollection : ICollection
	{
		private ArrayList _arrayList;
		public IOHRInitCollection(IDataReader datareader)
		{
			if(datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			while(datareader.Read())
			{
				Guid FID = datareader.GetGuid(0);
				this.Add(new IOHRInit(FID));
				
			}
			// The reader is closed here after all rows are read, so callers cannot reuse it.
			datareader.Close();
		}

		public IOHRInitCollection()
		{
			_arrayList = new ArrayList();
		}

		public IOHRInitCollection(DataTable dataTable)
		{
			if(dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			this._arrayList = new ArrayList(dataTable.Rows.Count);
			{
				for(int i = 0; i < dataTable.Rows.Count; i++)
				{
					// The cast requires column 0 to hold a Guid; DBNull or a string there throws
					// InvalidCastException.
					Guid FID = (Guid)dataTable.Rows[i][0];
					Add(new IOHRInit(FID));
				}
			}
		}

		#region ICollection Members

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
			_arrayList.CopyTo(array, index);
		}

		#endregion
		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion

		public IOHRInit this[int index]
		{
			get
			{
				return (IOHRInit)_arrayList[index];
			}
		}
		public int Add(IOHRInit item)
		{
			return _arrayList.Add(item);
		}
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		public void Remove(IOHRInit item)
		{
			_arrayList.Remove(item);
		}

	}
}
