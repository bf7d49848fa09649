/*
 * Holds Reminder objects in a growable array that starts with 16 slots. _size counts the items,
 * and _capacity is the slot the next Add writes to, wrapping modulo the array length. Add and
 * Insert refuse an object already held, and both enlarge the array when it is full. RemoveAt
 * shifts later slots down and shrinks the array when the count falls to half its length.
 * ReminderEnumerator walks slots from 0 up to the count.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReminderSystem
{
	public class ReminderCollection: ICollection 
	{
		public class ReminderEnumerator: IEnumerator
		{
			private ReminderCollection _lc;
			private int _index;
			/// <summary>
			/// Holds the item MoveNext last returned, or the collection's own array as a marker
			/// that there is no current item, which Current checks before returning.
			/// </summary>
			private object _curentelement;
		
			internal ReminderEnumerator(ReminderCollection lc)
			{
				_lc=lc;
				_index=0;
				_curentelement = _lc._array; 
				// An index of -1 means nothing is left, so on an empty collection the first
				// MoveNext returns false.
				if(_lc._size == 0)
					_index=-1; 
			}

			public virtual bool MoveNext()
			{
				if(_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				
				_curentelement = _lc.GetElement(_index);
				_index++;
				// After slot _size-1 is handed out the index turns to -1, so with three items
				// MoveNext returns true three times and then false.
				if(_index == _lc._size)
					_index = -1;
				return true;
			}

			public virtual void Reset()
			{
				if(_lc._size == 0)
					_index = -1;
				else
					_index=0;
				
				_curentelement = _lc._array;
			}

			public virtual object Current
			{
				get
				{
					if( _curentelement == _lc._array )
					{
						if (_index == 0) 
							throw new InvalidOperationException("Invalid Operation");

						throw new InvalidOperationException("Invalid operation");
					}

					return _curentelement;
				}
			}
		}
        private const int _MinimumGrow = 4;

        /// <summary>
        /// _capacity stays in the range 0 to length-1 and wraps to 0 when adds fill the array.
        /// </summary>
        private Reminder[] _array;
        private int _size;
        private int _capacity;

        public ReminderCollection()
        {
            _array = new Reminder[16];
            _capacity = 0;
            _size = 0;
        }

        public ReminderCollection(DataTable dt)
        {
            _array = new Reminder[16];
            _capacity = 0;
            _size = 0;

            Guid reminderID;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row's ID column must hold a Guid, or the cast throws.
                reminderID = (Guid)dt.Rows[i]["ID"]; 
                this.Add(Reminder.GetReminder(reminderID));
            }

        }
		public int Count
		{
			get{return _size;}
		}
		
		public bool IsSynchronized
		{
			get{return false;}
		}		
        
		public object SyncRoot
		{
			get{return this;}
		}
		
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		internal Reminder GetElement(int i)
		{
			// The modulo keeps any index within the array's bounds.
			return _array[i%_array.Length];
		}

		public IEnumerator GetEnumerator()
		{
			return new ReminderEnumerator(this);
		}

		public bool IsFixedSize
		{
			get{return false;}
		}
		
		public bool IsReadOnly
		{
			get{return false;}
		}
		
		public Reminder this[ int index ]
		{
			get {
				if(index >= 0 && index < _size)
					return _array[index];
				
				throw new Exception(HRResource.GetResource("数组越界", "009004026803"));
			}
			set {throw new Exception("To be suplied");}
		}

		public Reminder this[string itemname]
		{
			get{throw new Exception("To be suplied");}
			set {throw new Exception("To be suplied");}
		}

		/// <summary>
		/// Returns -1 without adding when the same object is already stored; otherwise returns the
		/// new count, not the slot used.
		/// </summary>
		public int Add(Reminder value)
		{
			foreach (Reminder var in _array )
			{
				if( var != null && (object)value == (object)var )
					return -1;
			}

			if(_size == _array.Length) 
			{
				// The length doubles, with at least 4 more slots, so a full 16-slot array becomes
				// 32.
				int newCapacity = _array.Length *2;

				if (newCapacity < _array.Length + _MinimumGrow)
					newCapacity = _array.Length + _MinimumGrow;
				
				this.SetCapacity(newCapacity);
			}
			
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
			return _size;
		}
		
		/// <summary>
		/// With _capacity at 0 the array is full and all of it is copied; otherwise the first _size
		/// slots are. The next write slot then becomes _size, so after 16 adds the 17th goes to
		/// slot 16.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			Reminder[] newarray = new Reminder[capacity];
			
			if(_size > 0)
			{
				if(_capacity > 0)
					Array.Copy(_array, 0, newarray, 0, _size);
				else 
				{
					Array.Copy(_array, 0, newarray, 0, _array.Length);
					Array.Copy(_array, 0, newarray, _array.Length, _capacity);
				}
			}
			
			_array = newarray;
			_capacity = _size;
		}

		public void Clear()
		{
			// With _capacity at 0 the items may fill every slot, so the whole array is cleared.
			if(_capacity > 0)
				Array.Clear(_array, 0, _size);
			else 
			{
				Array.Clear(_array, 0, _array.Length);
				Array.Clear(_array, 0, _capacity);
			}

			_capacity = 0;
			_size = 0;
		}
		
		public bool Contains(Reminder value)
		{
			foreach (Reminder var in _array )
			{
				if( var != null && (object)value == (object)var )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the raw slot of the first slot holding the same object, or -1.
		/// </summary>
		public int IndexOf(Reminder value)
		{
			for( int i=0;i<_array.Length;i++)
			{
				if( _array[i] != null && (object)value == (object)_array[i] )
					return i;
			}
			return -1;
		}

		public void Insert(int index, Reminder value)
		{
			if( value == null )
				throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
			
			foreach (Reminder var in _array )
			{
				if( var != null && (object)value == (object)var )
					throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
			}

			if(_size == _array.Length) 
			{
				int newCapacity = _array.Length *2;

				if (newCapacity < _array.Length + _MinimumGrow)
					newCapacity = _array.Length + _MinimumGrow;
				
				this.SetCapacity(newCapacity);
			}

			// Moves each slot from the end down to index one place up, then puts value at index.
			for(int i = _array.Length - 1;i >= index;i--)
			{
				if( i != index )
					_array[i] = _array[i-1];
				else
					_array[i] = value;
			}
			
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
		}

		public void Remove(Reminder value)
		{
			if( value == null )
				return;
			
			for(int i=0;i<_array.Length;i++)
			{
				if( _array[i] != null && (object)value == (object)_array[i] )
				{
					RemoveAt(i);
					return;
				}
			}
		}
		
		public void RemoveAt(int index)
		{
			for( int i = index;i<_array.Length;i++)
			{
				if(i != _array.Length-1 )
					_array[i] = _array[i+1];
				else
					_array[i] = null;
			}

			// Adding the length before the modulo keeps the result non-negative: 0 in a 16-slot
			// array becomes 15.
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size--;
			
			// When the count falls to half the length the array is halved, but never below 4
			// slots: 32 slots holding 16 items become 16.
			if(_size == _array.Length /2) 
			{
				int newCapacity = _array.Length /2;
				if (newCapacity < _MinimumGrow)
					newCapacity = _MinimumGrow;				
				this.SetCapacity(newCapacity);
			}
		}

	}
}
