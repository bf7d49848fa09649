/*
 * Keeps Alert instances in a growable array and never stores the same instance twice: Add skips a
 * repeat and Insert throws. The array starts at 16 slots. Add and Insert grow it through
 * SetCapacity when full, and RemoveAt shrinks it when the count falls to half its length. _size
 * counts stored alerts and _capacity is the slot the next Add writes to. The nested enumerator
 * reads positions 0 to Count - 1 straight from the live array.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.AlertSystem
{
	/// <summary>
	/// AlertCollection 的摘要说明。
	/// </summary>
    public class AlertCollection : ICollection
	{
		/// <summary>
		/// Fewest slots a grow adds, and the smallest length a shrink in RemoveAt may leave.
		/// </summary>
		private const int _MinimumGrow  =  4;
        private Alert[] _array;
		private int _size;
		/// <summary>
		/// Slot the next Add writes to; it wraps to 0 at the array length, and SetCapacity and
		/// Clear reset it.
		/// </summary>
		private int _capacity;

		public AlertCollection()
		{
			this._array = new Alert[16];
			this._capacity = 0;
			this._size = 0;
		}

        /// <summary>
        /// Every row needs an ID column holding a Guid; the unboxing cast throws for DBNull or any
        /// other type.
        /// </summary>
        public AlertCollection(DataTable dt)
        {
            this._array = new Alert[16];
            this._capacity = 0;
            this._size = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid id = (Guid)dt.Rows[i]["ID"];
                this.Add(Alert.GetAlert(id));
            }
        }
		#region ICollection Members

		public int Count
		{
			get
			{
				return this._size;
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

		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}
		/// <summary>
		/// Takes i modulo the array length; the enumerator passes only 0 to Count - 1, which pass
		/// through unchanged.
		/// </summary>
		internal Alert GetElement(int i)   
		{
			return this._array[i % this._array.Length];
		}
		public IEnumerator GetEnumerator()
		{
            return new AlertEnumerator(this);
		}

		#endregion

		#region IList Members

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

		public Alert this[int index]
		{
			get
			{
                // Only indexes of stored alerts are allowed.
                if (index < this._size)
                    return this._array[index];
                else
                    throw new Exception("数组越界");
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

		public Alert this[string itemname]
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
		/// Returns -1 without storing when this exact instance is already held, otherwise the new
		/// Count (1 after the first add), not the slot used.
		/// </summary>
		public int Add(Alert value)
		{
			foreach(object existing in this._array)
			{
                if (existing != null && value == existing)
				{
					return -1;
				}
			}
			// Grows only when every slot is used, by doubling but by at least _MinimumGrow slots,
			// so 16 slots become 32.
			if (this._size == this._array.Length)
			{
				int newCapacity = this._array.Length * 2;
				if (newCapacity < (this._array.Length + _MinimumGrow))
				{
					newCapacity = this._array.Length + _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}
			// After a grow SetCapacity sets _capacity to _size, so the value lands right after the
			// copied alerts.
			this._array[this._capacity] = value;
			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
			return this._size;
		}
		/// <summary>
		/// Copies the stored alerts to the front of a new array of the given length, then sets the
		/// write position just past them.
		/// </summary>
		private void SetCapacity(int capacity)
		{
            Alert[] array = new Alert[capacity];
			if (this._size > 0)
			{
				// A write position of 0 with alerts present means the old array filled up to its
				// end, so the else branch copies the whole array.
				if (this._capacity > 0)
				{
                    Array.Copy(this._array, 0, array, 0, this._size);
				}
				else
				{
                    Array.Copy(this._array, 0, array, 0, this._array.Length);
                    Array.Copy(this._array, 0, array, this._array.Length, this._capacity);
				}
			}
			this._array = array;
			this._capacity = this._size;
		}

		/// <summary>
		/// Nulls the used slots, or all slots when the write position is 0, and resets both
		/// counters; the array keeps its length.
		/// </summary>
		public void Clear()
		{
			if (this._capacity > 0)
			{
                Array.Clear(this._array, 0, this._size);
			}
			else
			{
                Array.Clear(this._array, 0, this._array.Length);
                Array.Clear(this._array, 0, this._capacity);
			}
			this._capacity = 0;
			this._size = 0;
		}

		/// <summary>
		/// Each slot is typed object here, so == compares references.
		/// </summary>
		public bool Contains(Alert value)
		{
			foreach(object existing in this._array)
			{
                if (existing != null && value == existing)
				{
					return true;
				}
			}
			return false;
		}

        public int IndexOf(Alert value)
		{
			for(int i=0;i<this._array.Length;i++)
			{
                if (this._array[i] != null && value == (Alert)this._array[i])
					return i;
			}
			return -1;
		}

        /// <summary>
        /// Where Add returns -1, a null or already held value raises an exception here.
        /// </summary>
        public void Insert(int index, Alert value)
		{
			if(value == null)
				throw new Exception("插入对象不能为空");
			foreach(object existing in this._array)
			{
                if (existing != null && value == existing)
				{
					throw new Exception("目标在集合中");
				}
			}
			if (this._size == this._array.Length)
			{
				int newCapacity = this._array.Length * 2;
				if (newCapacity < (this._array.Length + _MinimumGrow))
				{
					newCapacity = this._array.Length + _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}
			// Shifts later elements right by one and puts value at index.
			for(int i=this._size;i>=index;i--)
			{
				// With Count 3 and index 1: slot 3 takes slot 2, slot 2 takes slot 1, then slot 1
				// gets value.
				if(i!=index)
					this._array[i] = this._array[i-1];
				else
					this._array[i] = value;
			}
			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
		}
        public void Remove(Alert value)
		{
			if(value==null)
				return;
			for(int i=0;i<this._array.Length;i++)
			{
                if (this._array[i] != null && value == (Alert)this._array[i])
				{
					this.RemoveAt(i);
					break;
				}
			}
		}

		public void RemoveAt(int index)
		{
			for(int i=index;i<this._array.Length;i++)
			{
				if(i!=this._array.Length-1)
					this._array[i] = this._array[i+1];
				else
					this._array[i] = null;
			}
			// Adding the length before the modulo turns a write position of 0 into the last slot
			// instead of -1.
			this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
			this._size--;		
			// With 32 slots, dropping from 17 alerts to 16 halves the array to 16; it never goes
			// below _MinimumGrow.
			if (this._size == this._array.Length / 2)
			{
				int newCapacity = this._array.Length / 2;
				if (newCapacity <_MinimumGrow)
				{
					newCapacity = _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}		
		}
		#endregion
        #region AlertEnumerator
        /// <summary>
        /// _index -1 marks an empty or finished walk, and the collection's array object stored in
        /// _curentelement marks that there is no current element.
        /// </summary>
        public class AlertEnumerator : IEnumerator
		{
            private AlertCollection _lc;
			private int _index;
			private object _curentelement;
            internal AlertEnumerator(AlertCollection lc)
			{
				_lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if(_lc._size == 0)
				{
					_index = -1;
				}
			}
			/// <summary>
			/// With Count 2 the calls return element 0, then element 1, which sets _index to -1,
			/// then false.
			/// </summary>
			public virtual bool MoveNext()            
			{
				if(_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index++;
				if(_index == _lc._size)
				{
					_index = -1;
				}
				return true;
			}
			
			public virtual void Reset()
			{
				if(_lc._size == 0)
				{
					_index  = -1;
				}
				else
				{
					_index = 0;
				}
				_curentelement = _lc._array;
			}
			
			public virtual object Current
			{
				get
				{
					// The marker is set before the first MoveNext, after Reset and after the walk
					// ends, so Current throws in each of these states.
					if(_curentelement == _lc._array)
					{
						if(_index == 0)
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
		#endregion

	}
}
