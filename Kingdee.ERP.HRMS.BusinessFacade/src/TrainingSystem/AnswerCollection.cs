using System.Data;
using System;
using System.Xml.Serialization;
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// This class is used to return a collection of Answer
	/// </summary>
	public class AnswerCollection : System.Collections.ICollection
	{
		private const int _MinimumGrow = 4;

		/// <summary>
		/// Add, Contains, IndexOf and Remove scan every slot of this array, skipping nulls, not
		/// only the first _size.
		/// </summary>
		private Answer[] _array;
		private int _size;
		/// <summary>
		/// The slot the next Add writes to, modulo the array length; it is 0 when empty and again
		/// right after the array fills.
		/// </summary>
		private int _capacity;

		/// <summary>
		/// Initializes a new instance of the AnswerCollection class
		/// </summary>
		public AnswerCollection()
		{
			_array = new Answer[16];
			_capacity = 0;
			_size = 0;
		}

		/// <summary>
		/// Initializes a new instance of the AnswerCollection class from a DataTable
		/// </summary>
		public AnswerCollection(DataTable dt)
		{
			_array = new Answer[16];
			_capacity = 0;
			_size = 0;

			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// Each row needs a Guid in its ID column, or the cast throws; rows that yield an
				// answer already held are skipped because Add returns -1.
				Guid answerId = (Guid)dt.Rows[i]["ID"];
				this.Add(Answer.GetAnswer(answerId));
			}
		}

		/// <summary>
		/// an Interger representing the Size of the AnswerCollection
		/// </summary>
		public int Count
		{
			get { return _size; }
		}

		/// <summary>
		/// a boolean representing if the listobject is synched.
		/// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// an object ref for use in synchronization methods
		/// </summary>
		public object SyncRoot
		{
			get { return this; }
		}

		/// <summary>
		/// Copies the Items from the list to an Array, starting at a particular Index.
		/// </summary>
		public void CopyTo(System.Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		/// <summary>
		/// For internal use only, for optimized retreival of Items by the enumerator.
		/// </summary>
		internal Answer GetElement(int i)
		{
			// Wraps modulo the array length rather than throwing past the end.
			return _array[i % _array.Length];
		}

		/// <summary>
		/// Retrieve an enumerator for the entire AnswerCollection.  When
		/// modifying the list, errors in the enumeration may occur.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new AnswerEnumerator(this);
		}

		/// <summary>
		/// Value to check if list is fixed size.  This always returns FALSE.
		/// </summary>
		public bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Value to check if the list is read only.  This always returns FALSE.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// indexer of this class
		/// </summary>
		public Answer this[int index]
		{
			get 
			{
				// A negative index passes this check and throws IndexOutOfRangeException at the
				// array access.
				if (index<_size)
				{
					return _array[index];
				}
				else
				{
					throw new Exception("数组越界");
				}
			}
			set { throw new Exception("To be suplied"); }
		}

		/// <summary>
		/// indexer of this class
		/// </summary>
		public Answer this[string itemname]
		{
			get { throw new Exception("To be suplied"); }
			set { throw new Exception("To be suplied"); }

		}

		/// <summary>
		/// Adds an Answer to the end of the list unless it is already there.
		/// Returns the new count, or -1 when the item is already in the list.
		/// </summary>
		public int Add(Answer value)
		{
			foreach (Answer element in _array)
			{
				if (element != null && value == element)
				{
					return -1;
				}
			}
			if ( _size == _array.Length )
			{
				// grow size only when our counter = capacity
				int newcapacity = _array.Length * 2;

				// Growth doubles with a floor of four extra slots, e.g. 16 grows to 32.
				if (newcapacity < _array.Length + _MinimumGrow)
				{
					newcapacity = _array.Length + _MinimumGrow;
				}

				SetCapacity(newcapacity);
			}

			_array[_capacity] = value;
			_capacity =(_capacity+1)%_array.Length;
			_size++;
			return _size;
		}

		private void SetCapacity(int capacity)
		{
			Answer[] newarray = new Answer[capacity];
			if (_size > 0)
			{
				if (_capacity > 0)
				{
					Array.Copy(_array, 0, newarray, 0, _size);
				}
				else
				{
					// Reached from Add when the array is full and _capacity has wrapped to 0:
					// every old slot goes to the front and the second copy moves nothing.
					Array.Copy(_array, 0, newarray, 0, _array.Length);
					Array.Copy(_array, 0, newarray, _array.Length , _capacity);
				}
			}
			_array = newarray;
			// The next write goes right after the copied items.
			_capacity = _size;
		}

		/// <summary>
		/// Removes all Objects from the AnswerCollection.
		/// </summary>
		public void Clear()
		{
			if (_capacity>0)
			{
				Array.Clear(_array, 0, _size);
				
			}
			else
			{
				// Clears every slot when the write slot has wrapped; the next call then clears
				// nothing.
				Array.Clear(_array, 0, _array.Length); 
				Array.Clear(_array, 0, _capacity);    

			}
			_capacity = 0;
			_size = 0;
		}

		/// <summary>
		/// Check if AnswerCollection contains a specific Object
		/// </summary>
		public bool Contains(Answer value)
		{
			foreach (Answer element in _array)
			{
                if (element != null && value == element)
                    return true;
			}
			return false;
		}

		/// <summary>
		/// Return the index of a particular item, or -1 to indicate that the item 
		/// is not in the list.
		/// </summary>
		public int IndexOf(Answer value)
		{
			// The returned index is the backing-array slot.
			for (int i = 0; i < _array.Length; i++)
			{
                if (_array[i] != null && value == _array[i])
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Insert a Answer at a particular index, in the list.
		/// </summary>
		public void Insert(int index, Answer value)
		{
			if(value == null)
			{
				throw new Exception("插入对象不能为空");
			}
			// A duplicate throws here, whereas Add returns -1.
			foreach (Answer element in _array)
			{
				if (element != null && value == element)
				{
					throw new Exception("目标在集合中");
				}
			}
			if ( _size == _array.Length )             
			{
				// grow size only when our counter = capacity
				int newcapacity = _array.Length * 2;
				
				if (newcapacity < _array.Length + _MinimumGrow)
				{
					newcapacity = _array.Length + _MinimumGrow;
				}

				SetCapacity(newcapacity);
			}
			// The shift runs top down so each slot is read before it is overwritten.
			for (int i = _array.Length-1; i >= index; i--)  
			{
				if (i != index)
				{
					_array[i] = _array[i - 1];
				}
				else
				{
					_array[i] = value;
				}
			}

			_capacity =(_capacity+1)%_array.Length;
			_size++;
		}

		/// <summary>
		/// remove a particular instance
		/// </summary>
		public void Remove(Answer value)
		{
			
			if (value == null)
			{
				// Remove is less strict then other methods.  For
				// example, Remove will not throw an exception if null is passed
				// to a reference type.
				return;
			}
			for (int i = 0; i < _array.Length; i++)
			{
                if (_array[i] != null && value == _array[i])
				{
					RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>
		/// remove a particular array item at a particular index
		/// </summary>
		public void RemoveAt(int index)
		{
			for (int i = index; i < _array.Length; i++)
			{
				if (i != _array.Length -1)
				{
					_array[i] = _array[i + 1];
				}
				else
				{
					_array[i] = null;
				}
			}
			// The write slot steps back one with wraparound, e.g. 0 becomes 15 in 16 slots.
			_capacity =(_capacity-1+_array.Length)%_array.Length;
			_size--;
			
			// Halves the array when the count reaches half its length, never below four slots.
			if (_size == (_array.Length / 2))
			{
				int newcapacity = _array.Length / 2;

				// dont trim too much though, keep some extra space
				if (newcapacity < _MinimumGrow)
				{
					newcapacity = _MinimumGrow; 
				}

				SetCapacity(newcapacity);
			}
		}

		/// <summary>
		/// This class is used internally by the above enumerator method.
		/// </summary>
		public class AnswerEnumerator : System.Collections.IEnumerator
		{
			AnswerCollection _lc;
			private int _index;
            private Object _curentelement;
			internal AnswerEnumerator(AnswerCollection lc)
			{
				_lc = lc;
				_index = 0;				
				// The backing array is the no-current-element sentinel that makes Current throw.
				_curentelement = _lc._array;				
				if (_lc._size == 0)
				{
					_index = -1;
				}
			}
			/// <summary>
			/// Moves the current position of the AnswerCollection to the next element.
			/// </summary>
			 public virtual bool MoveNext()
			{
				if (_index <0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index += 1;
				// Past the last item the index becomes -1, so the next MoveNext returns false.
				if (_index == _lc._size)
				{
					_index = -1;
				}
				return true;
			}
			/// <summary>
			/// Reset the cursor, and set is prior to the first element in the AnswerCollection
			/// </summary>
			public virtual void Reset()
			{
				if (_lc._size == 0)
				{
					_index = -1;
				}
				else
				{
					_index = 0;
				}
				_curentelement = _lc._array;
			}
			
			/// <summary>
			/// Retrieves the current element in the Enumerator for the AnswerCollection. 
			/// </summary>
			public virtual object Current
			{
				get
				{
					if (_curentelement == _lc._array)
					{
						if (_index ==0)
						{
							throw new InvalidOperationException("Invalid Operation");

						}
						else 
						{
							throw new InvalidOperationException("Invalid operation");
						}
					}
					else
					{
						return _curentelement;
					}
				}
			}
		}
	}
}
