/*
 * Keeps a list of MessageFolder objects in a public ArrayList, filled from the GUIDs in column 0
 * of a DataTable, and walks it with an index-based enumerator.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	public class MessageFolderCollection: System.Collections.ICollection
	{
		public MessageFolderCollection()
		{
			_array = new ArrayList();
		}
		/// <summary>
		/// Public, so the enumerator and outside code read and change the list directly.
		/// </summary>
		public ArrayList _array;
		public MessageFolderCollection(DataTable dt)
		{
			_array = new ArrayList();
			Guid id;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				id=(Guid)dt.Rows[i][0];
				_array.Add(new MessageFolder(id));
			}
		}

		public int Count
		{
			get
			{
				return _array.Count;
			}
		}

		public MessageFolder this[int index]
		{
			get
			{
				return (MessageFolder)_array[index];
			}
			set 
			{
				_array[index] = value;
			}
		}
		
		public void Add(MessageFolder item)
		{
			_array.Add(item);
		}

		public void Remove(MessageFolder item)
		{
			_array.Remove(item);
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new MessageFolderEnumerator(this);	
		}
		public bool IsSynchronized
		{
			get 
			{
				return false;
			}
		}
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}
		public void CopyTo(Array array,int index)
		{
			throw new Exception("To be suplied");
		}

		public class MessageFolderEnumerator:System.Collections.IEnumerator
		{
			/// <summary>
			/// 要遍历的集合 
			/// </summary>
			private MessageFolderCollection _lc;
			/// <summary>
			/// 当前位置
			/// </summary>
			private int _index;
			/// <summary>
			/// 当前对象
			/// </summary>
			private object _curentelement;
			internal MessageFolderEnumerator(MessageFolderCollection lc)
			{
				_lc = lc;
				_index = -1;
				_curentelement = null;
			}
			#region IEnumerator 成员
			public virtual bool MoveNext()
			{
				// Advances only while another item remains; e.g. with 3 folders it returns true
				// three times, moving _index to 0, 1 and 2.
				if(_index < _lc._array.Count-1)
				{
					_index++;
					return true;
				}
				return false;
			}

			public virtual void Reset()
			{
				_index=-1;
				_curentelement=null;
			}

			public virtual object Current
			{
				get
				{
					// Reads the list live with no version check, so changes made during a loop are
					// seen rather than rejected; before the first MoveNext or after Reset, _index
					// is -1 and ArrayList throws ArgumentOutOfRangeException.
					return _lc._array[_index];
				}
			}

			#endregion
		}
	}
}
