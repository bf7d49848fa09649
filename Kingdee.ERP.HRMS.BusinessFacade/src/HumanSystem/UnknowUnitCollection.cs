/*
 * Holds UnknowUnit objects in an array that starts with 16 slots. _size counts the stored items,
 * while _capacity is the slot the next Add writes to and wraps modulo the array length. Add and
 * Insert reject an item already present and grow the array when it is full; RemoveAt shifts later
 * items down and shrinks the array when the count falls to half its length. The nested enumerator
 * reads items through GetElement and uses the array reference itself as a marker for "no current
 * item".
 */
using System;
using System.Collections;
using System.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class UnknowUnitCollection : System.Collections.ICollection
	{
   		private const int _MinimumGrow = 4;

		private UnknowUnit[] _array = null;
		private int _size;
		private int _capacity;

        public class UnknowUnitEnumerator : System.Collections.IEnumerator
		{
			private UnknowUnitCollection _lc;
            private int _index;

            private object _curentelement;

            internal UnknowUnitEnumerator(UnknowUnitCollection lc)
            {
                _lc = lc;
                _index = 0;
                // Starting with the array as the current value makes Current throw until MoveNext
                // has run; an empty collection starts at index -1, so the first MoveNext returns
                // false.
                _curentelement = _lc._array;
                if (_lc._size == 0)
                {
                    _index = -1;
                }
            }
            #region IEnumerator 
            public virtual bool MoveNext()
            {
                if(_index<0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                _curentelement = _lc.GetElement(_index);
                ++_index;

                // Once the last item has been handed out the index becomes -1, so the next
                // MoveNext reports the end.
                if (_index == _lc._size)
                {
                    _index = -1;
                }
                return true;
            }
 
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
 
            public virtual Object Current
            {
                get
                {
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                        {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        else
                        {
                            throw new InvalidOperationException("Invalid operation");
                        }
                    }
                    return _curentelement;
                }
            }
            #endregion  IEnumerator
        }// end of inner class

		public UnknowUnitCollection()
		{
			_array = new UnknowUnit[16];
			_capacity = 0;
			_size = 0;
		}

        /// <summary>
        /// Reads column 0 of each record as a Guid, adds one UnknowUnit per record, and closes the
        /// reader after the last record.
        /// </summary>
        public UnknowUnitCollection(IDataReader dr)
        {
			_array = new UnknowUnit[16];
			_capacity = 0;
			_size = 0;
			while(dr.Read())
			{
				Guid id=dr.GetGuid(0);
				this.Add(new UnknowUnit(id));
			}
			dr.Close();
        }

		public UnknowUnitCollection(DataTable dt)
		{
			_array = new UnknowUnit[16];
			_capacity=0;
			_size=0;
			Guid id;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// The ID column must hold a Guid; any other value, including DBNull, fails the
				// cast with InvalidCastException.
				id=(Guid)dt.Rows[i]["ID"];
				this.Add(new UnknowUnit(id));
			}
		}
		public UnknowUnitCollection Select(string querystring)
		{       
			UnknowUnitCollection Collection=new UnknowUnitCollection();
			for(int i=0;i<this.Count;i++)
			{

			}
			throw new Exception("To be suplied");
		}
		public int Count
		{
			get
			{
				return _size;
			}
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
		internal UnknowUnit GetElement(int i)
		{
			// Indexes modulo the array length, so an index past the end wraps to the front.
			return _array[(i % _array.Length)];
		}

		public IEnumerator GetEnumerator()
		{
			return new UnknowUnitEnumerator(this);
		}
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Bounds are checked against _size, the number of stored items.
		/// </summary>
		public UnknowUnit this[int index]
		{
			get
			{
				if (index < _size)
				{
					return _array[index];
				}
				throw new Exception("数组越界");
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}
		public UnknowUnit this[string itemname]
		{
			get
			{
				throw new Exception("To be suplied");
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}
		/// <summary>
		/// Scans every slot and returns -1 without adding when an item equal by == is already
		/// present. Otherwise it returns the new count, not the slot index: the first Add to an
		/// empty collection returns 1.
		/// </summary>
		public int Add(UnknowUnit value)
		{
			foreach(UnknowUnit compare in _array)
			{
				if (compare != null)
				{
					if (value == compare)
					{
						return -1;
					}
				}
			}
			if (_size == _array.Length)
			{
				int newCapacity=_array.Length * 2;
				// This floor only changes the result for arrays shorter than 4 slots, e.g. 2 slots
				// grow to 6 instead of 4.
				if (newCapacity < _array.Length + 4)
				{
					newCapacity = _array.Length + 4;
				}
				SetCapacity(newCapacity);
			}
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
			return _size;
		}

		/// <summary>
		/// Copies the stored items to the front of a new array and sets _capacity to _size, so the
		/// next write goes right after them. Example: after 16 Adds into 16 slots, _capacity has
		/// wrapped to 0, so the second branch copies all 16 and the next Add lands in slot 16 of a
		/// 32-slot array.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			UnknowUnit[] newarray = new UnknowUnit[capacity];
			if (_size > 0)
			{
				if (_capacity > 0)
				{
                    Array.Copy(_array, 0, newarray, 0, _size);
				}
				else
				{
                    Array.Copy(_array, 0, newarray, 0, _array.Length);
                    Array.Copy(_array, 0, newarray, _array.Length, _capacity);
				}
			}
			_array = newarray;
			_capacity = _size;
		}

		/// <summary>
		/// Nulls the stored slots and resets both counters; the array keeps its current length.
		/// </summary>
		public void Clear()
		{
			if (_capacity > 0)
			{
                 Array.Clear(_array, 0, _size);
			}
			else
			{
                 Array.Clear(_array, 0, _array.Length);
				 Array.Clear(_array, 0, _capacity);
			}
			_capacity = 0;
			_size = 0;
		}

		public bool Contains(UnknowUnit value)
		{
			foreach(UnknowUnit compare in _array)
			{
				if (compare != null)
				{
					if (value == compare)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Matches by ID rather than by ==, unlike Add and Contains, and returns the raw slot
		/// index; a null value throws NullReferenceException once a non-null slot is reached.
		/// </summary>
		public int IndexOf(UnknowUnit value)
		{
            for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && value.ID == _array[i].ID)
				{
					return i;
				}
			}
			return -1;
		}

		public void Insert(int index,UnknowUnit value)
		{
			if (value == null)
			{
				throw new Exception("插入对象不能为空");
			}
			foreach(UnknowUnit compare in _array)
			{
				if (compare != null)
				{
					if (value == compare)
					{
						throw new Exception("目标在集合中");
					}
				}
			}
			if (_size == _array.Length)
			{
				int newCapacity=_array.Length * 2;
                if (newCapacity < _array.Length + 4)
				{
					newCapacity = _array.Length + 4;
				}
				SetCapacity(newCapacity);
			}
			// Moves each slot from the end down to index up by one and writes value at index; e.g.
			// with a, b, c stored, Insert(1, x) leaves a, x, b, c.
			for (int i = _array.Length - 1; i >= index; i--)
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
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
		}

		public void Remove(UnknowUnit value)
		{
			if (value == null)
			{
				return;
			}
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && value.ID == _array[i].ID)
				{
					RemoveAt(i);
					return;
				}
			}
		}

		public void RemoveAt(int index)
		{
			for (int i = index; i < _array.Length; i++)
			{
				if (i != _array.Length - 1)
				{
					_array[i] = _array[i + 1];
				}
				else
				{
					_array[i] = null;
				}
			}
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size--;
			// Shrinks only when the count reaches exactly half the length, to that half but never
			// below 4 slots; e.g. 32 slots become 16 when the count drops to 16.
			if (_size == _array.Length / 2)
			{
				int numCopy = _array.Length / 2;
				if (numCopy < 4)
				{
					numCopy = 4;
				}
				SetCapacity(numCopy);
			}
		}
	}

}
