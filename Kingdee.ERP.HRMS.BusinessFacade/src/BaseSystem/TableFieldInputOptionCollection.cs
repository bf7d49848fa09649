/*
 * Keeps TableFieldInputOption objects in order in a growable array. The array is filled one item
 * at a time or from a DataTable whose rows carry ID, FieldValue and Text_ columns. Add, Insert,
 * RemoveAt and SetCapacity share three fields: the backing array, the item count, and the slot the
 * next Add writes to, which wraps modulo the array length and is reset to the count on every
 * resize. Add and Insert refuse an item that is == to one already stored, while Remove matches by
 * ID. The nested enumerator reads slots 0 to count-1 in order.
 */
using System;
using System.Data;
using System.Web;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	public class TableFieldInputOptionCollection:System.Collections.ICollection
	{
	  
		/// <summary>
		/// This is the smallest step the array grows by and the floor it shrinks to; for any length
		/// of 4 or more, doubling is at least this large, so 16 slots grow to 32.
		/// </summary>
		private const int _MinimumGrow = 4;
        private TableFieldInputOption[] _array;
        /// <summary>
        /// The number of items held; Count returns it, and the int indexer accepts only indexes
        /// below it.
        /// </summary>
        private int _size;
        /// <summary>
        /// The slot the next Add writes to; it advances modulo the array length, so after 16 Adds
        /// to a 16-slot array it wraps to 0, and SetCapacity resets it to _size.
        /// </summary>
        private int _capacity;
      
        public TableFieldInputOptionCollection() 
        {
			// 放在一个循环队列中
            _array = new TableFieldInputOption[16];
            _capacity = 0;
            _size = 0;
        }
		public TableFieldInputOptionCollection(DataTable dt)
		{
			// 放在一个循环队列中
			_array = new TableFieldInputOption[16];
			_capacity = 0;
			_size = 0;
			Guid guidRowTemp;
			object objRowTemp;
			TableFieldInputOption opx;
			// Each row becomes one option, and its ID column must hold a Guid; FieldValue and
			// Text_ are copied as strings only when they are not DBNull, and rows go through Add,
			// so a duplicate is skipped.
			for(int i = 0;i<dt.Rows.Count;i++)
			{
				guidRowTemp = (Guid)dt.Rows[i]["ID"];
				opx = new TableFieldInputOption(guidRowTemp);
				objRowTemp = dt.Rows[i]["FieldValue"]; 
				if(objRowTemp != null && objRowTemp != DBNull.Value)
				{
					opx.SetValueInternal((string) objRowTemp);
				}

				objRowTemp = dt.Rows[i]["Text_"];
				if(objRowTemp != null && objRowTemp != DBNull.Value)
				{
					opx.SetTextInternal((string) objRowTemp);
				}

				this.Add(opx);
			}

		}

		#region 系统接口
		public int Count 
		{
            get { return _size; }  
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return this; }
		}

		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		internal TableFieldInputOption GetElement(int i)
		{
			// The modulo keeps any non-negative i inside the array; the enumerator only passes 0
			// to _size-1.
			return _array[(i % _array.Length)];
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new TableFieldInputOptionEnumerator(this);
		}

		public class TableFieldInputOptionEnumerator : System.Collections.IEnumerator
		{
			TableFieldInputOptionCollection _lc;
			int _index;
			object _curentelement;

			internal TableFieldInputOptionEnumerator(TableFieldInputOptionCollection lc)
			{
				_lc = lc;
				_index = 0;
				// When this field points at the backing array itself, it marks that no item is
				// current, which Current checks for.
				_curentelement = _lc._array;
				if (_lc._size == 0)
				{
					_index = -1;
				}
			}

			#region 接口实现
			public virtual bool MoveNext()
			{
				// An index of -1 means the walk is over or the collection was empty; the marker is
				// restored so that Current throws afterwards.
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}		
				_curentelement = _lc.GetElement(_index);
				_index += 1;
				// After the last item the index becomes -1, so the next call returns false.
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
			public virtual object Current
			{
				get
				{
					// Before the first MoveNext, after Reset, or once MoveNext has returned false,
					// no item is current, so this throws.
					if (_curentelement == _lc._array)
					{
						if (_index == 0) throw new InvalidOperationException("Invalid Operation" );
						else throw new InvalidOperationException("Invalid operation");
					}
					return _curentelement;
				}
			}
			#endregion
		}
		#endregion
		
		#region indexer
		public bool IsFixedSize 
		{
			get{return false;}
		}
		
		public bool IsReadOnly 
		{
			get{return false;}
		}
		
		public TableFieldInputOption this[int index] 
		{
			get 
			{
				// Only indexes below the count are accepted; anything past it throws.
				if ( index < _size)
				{
					// A negative index passes the check and surfaces as the array's own
					// IndexOutOfRangeException.
					return _array[index];
				}
				throw new Exception( Kingdee.ERP.HRMS.Common.HRResource.GetResource("数组越界","009004026803") );
			}
			set 
			{
				throw new Exception("To be suplied");
			}
		}
		
		public TableFieldInputOption this[string itemname] 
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
		#endregion
		
		#region 操作方法
		//--------------Add
		public int Add(TableFieldInputOption value) 
		{
			// The duplicate test scans every slot with ==, not only the first _size, and signals a
			// duplicate by returning -1 without adding it.
			foreach(TableFieldInputOption op in _array)
			{
				if (op != null && value == op)
				{
					return -1;
				}
			}

			// Trace of the 17th Add: _size is 16 and _capacity has wrapped to 0, so
			// SetCapacity(32) copies all 16 items and sets _capacity to 16, which is where the new
			// item goes.
			if (_size == _array.Length)
            {	
                int newSize = _array.Length * 2; 
                if (newSize < _array.Length + _MinimumGrow)
                {
                    newSize = _array.Length + _MinimumGrow;
                }
                this.SetCapacity(newSize);
            }
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            // This returns the new count, not the slot index.
            return _size;     
		}
		//---------------Set Capacity
		private void SetCapacity(int capacity)
        {
            TableFieldInputOption[] array = new TableFieldInputOption[capacity];
            if (_size > 0)
            {
                // A positive _capacity means the items sit in slots 0 to _size-1; when it has
                // wrapped to 0 the whole old array is copied, and the second copy moves no items.
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, array, 0, _size);                
                }
                else 
                {
                    Array.Copy(_array, 0, array, 0, _array.Length);
                    Array.Copy(_array, 0, array, _array.Length, _capacity);
                }
            }
            _array = array;
            // Setting _capacity to _size makes the next Add write directly after the last copied
            // item.
            _capacity = _size;
        }
		//-------------Clear
		public void Clear()
        {
            // As in SetCapacity, a _capacity that has wrapped to 0 means the full array is
            // cleared.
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
		//--------------Contains
		public bool Contains(TableFieldInputOption value) 
		{
			// This uses the same == test as Add, so it agrees with Add on what counts as a
			// duplicate.
			foreach (TableFieldInputOption op in _array)
			{
				if (op != null && value == op )
				{
					return true;
				}
			}	
			return false;
		}
		//-------------IndexOf
		public int IndexOf(TableFieldInputOption value)
		{
			for (int i = 0; i < _array.Length; i++)
			{
				if ( _array[i] != null && value == _array[i])
				{
					return i;
				}
			}
			return -1;
		}
		//--------------插入
		public void Insert(int index, TableFieldInputOption value)
        {
            if (null == value)
            {
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空","009004026805"));
            }
            // Unlike Add, a duplicate here throws instead of returning a code.
            foreach (TableFieldInputOption op in _array)
            {
                if (op != null && value == op)
                {
                    throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标在集合中","009004026806"));
                }
            }
            if (_size == _array.Length)
            {	
                int newSize = _array.Length * 2; 
                if (newSize < _array.Length + _MinimumGrow)
                {
                    newSize = _array.Length + _MinimumGrow;
                }
                this.SetCapacity(newSize);
            }
            // Items from index onward are shifted one slot right.
            for (int i = _array.Length - 1; i >= index; i--)
            {
                // Walking from the top down copies each item before its slot is overwritten; the
                // loop stops at index, where value is placed.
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
		//----------Remove
		public void Remove(TableFieldInputOption value)
		{
			// A null argument is ignored; otherwise the first stored item with the same ID is
			// removed, even if it is a different object.
			if (null == value) return;
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && value.ID == _array[i].ID)
				{
					this.RemoveAt(i);
					return;
				}
			}
		}
		//---------------RemoveAt
		public void RemoveAt(int index)
        {
            //复制
            for (int i = index; i < _array.Length; i++)
            {
                // Each later slot moves one place left and the final slot is set to null, so the
                // items stay packed from slot 0.
                if (i != _array.Length - 1)
                {
                    _array[i]= _array[i+1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            // Adding the length before the modulo keeps the write slot non-negative when it was 0.
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;
            // The array shrinks when the count falls to exactly half its length; for example, 32
            // slots holding 16 items call SetCapacity(16), and it never shrinks below 4 slots.
            if(_size == _array.Length/2)
            {
				int newSize = _array.Length/2; 
				if (newSize < _MinimumGrow)
				{
					newSize = _MinimumGrow;
				}
				this.SetCapacity(newSize);
            }            
        }
		#endregion

		#region IStateManager Members

		public bool IsTrackingViewState
		{
			get { throw new Exception("To be suplied"); }
		}

		public void LoadViewState(object state)
		{
			throw new Exception("To be suplied");
		}

		public object SaveViewState()
		{
			throw new Exception("To be suplied");
		}

		public void TrackViewState()
		{
			throw new Exception("To be suplied");
		}

		#endregion
	}
}
