/*
 * Two ICollection wrappers build typed workflow items from DataTable rows, passing the owning
 * WfClient to each item. ActivityDefinitionCollection stores items in a Hashtable keyed by Id, so
 * a duplicate Id throws on Add, and enumeration and index order follow the table, not row order.
 * ActivityInstanceCollection keeps insertion order in an ArrayList.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
	using System;
	using System.Collections;
    using System.Data;
	using Enactment;

	public class ActivityDefinitionCollection : ICollection
	{
		private Hashtable _hashtable = new Hashtable();
		public ActivityDefinitionCollection(){}
		public ActivityDefinitionCollection(WfClient client, DataTable dataTable)
		{
			foreach(DataRow row in dataTable.Rows) 
			{
				Add(new ActivityDefinition(client, row));
			}
		}
		public IEnumerator GetEnumerator()
		{
			return _hashtable.Values.GetEnumerator();
		}

		public ActivityDefinition this[int index]
		{
			get
			{
				// Walks the values up to the index-th item, so each access is linear; an index out
				// of range returns null instead of throwing, for example index 3 with three items.
				int i = 0;
				foreach(ActivityDefinition item in _hashtable.Values) 
				{
					if( i == index )
					{	
						return item;
					}
					else
					{
						i++;
					}
				}
				return null;
			}
		}

		public void Add(ActivityDefinition item)
		{
			_hashtable.Add(item.Id, item);
		}

		public int Count{get{return _hashtable.Count;}}	
		public void CopyTo(Array array, int index)
		{
			// Hashtable.CopyTo writes DictionaryEntry pairs, while GetEnumerator yields the
			// ActivityDefinition values.
			_hashtable.CopyTo( array, index );
		}
		public bool IsSynchronized{get{return _hashtable.IsSynchronized;}}
		public object SyncRoot{get{return _hashtable.SyncRoot;}}
	}


	public class ActivityInstanceCollection : ICollection
	{
		private ArrayList _innerList = new ArrayList();
		public ActivityInstanceCollection(){}

		public ActivityInstanceCollection(WfClient client, DataTable dataTable)
		{
			if (client == null)
				throw new ArgumentNullException("client");

			foreach(DataRow row in dataTable.Rows) 
			{
				Add(new ActivityInstance(client, row));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		public ActivityInstance this[int index]
		{
			// Unlike the definition collection's indexer, an index out of range throws here.
			get { return (ActivityInstance) _innerList[index]; }
		}

		public void Add(ActivityInstance item)
		{
			this._innerList.Add(item);
		}

		public int Count{get{return _innerList.Count;}}	
		public void CopyTo(Array array, int index)
		{
			_innerList.CopyTo( array, index );
		}
		public bool IsSynchronized{get{return this._innerList.IsSynchronized;}}
		public object SyncRoot{get{return _innerList.SyncRoot;}}
	}
}
