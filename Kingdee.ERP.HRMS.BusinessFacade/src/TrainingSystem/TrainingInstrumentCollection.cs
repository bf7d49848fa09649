/*
 * Growable array of TrainingInstrument with its own enumerator. Add writes at _capacity, the next
 * write slot. That slot advances modulo the array length, so it wraps to 0 when the array fills.
 * When _size reaches the array length, the array doubles through SetCapacity. Insert and RemoveAt
 * shift elements inside the array. RemoveAt halves the array when the count drops to half. Add,
 * Contains, IndexOf, Insert and Remove all scan every non-null slot of the whole array and compare
 * with ==.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 培训器材集合
	/// </summary>
	public class TrainingInstrumentCollection :System.Collections.ICollection
	{
		public TrainingInstrumentCollection()
		{
			_array = new TrainingInstrument[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
		}

		/// <summary>
		/// Ids come from the "ID" column, and each is turned into an object by
		/// TrainingInstrument.GetTrainingInstrument.
		/// </summary>
		public TrainingInstrumentCollection(DataTable dt)
		{
			_array = new TrainingInstrument[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				Guid id = (Guid)dt.Rows[i]["ID"];
				Add(TrainingInstrument.GetTrainingInstrument(id));
			}
		}

		/// <summary>
		/// Ids come from column 0. The reader is left open after the loop.
		/// </summary>
		public TrainingInstrumentCollection(IDataReader dr)
		{
			_array = new TrainingInstrument[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
			while(dr.Read())
			{
				Guid id = dr.GetGuid(0);
				Add(TrainingInstrument.GetTrainingInstrument(id));
			}
		}
		#region ICollection 成员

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

		#endregion
		
		/// <summary>
		/// The index is reduced modulo the array length, so 16 reads slot 0 in a 16-slot array.
		/// </summary>
		internal TrainingInstrument GetElement(int i)
		{
			return _array[i%_array.Length];
		}

		public class TrainingInstrumentEnumerator : System.Collections.IEnumerator
		{
			private TrainingInstrumentCollection _lc;
			private int _index;
			/// <summary>
			/// Holds the element last returned. The backing array itself is stored here as a marker
			/// meaning "not positioned", which makes Current throw.
			/// </summary>
			private object _curentelement;

			internal TrainingInstrumentEnumerator(TrainingInstrumentCollection lc)
			{
				_lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if(_lc._size==0)
				{
					_index = -1;
				}
			}

			#region IEnumerator 成员

			public virtual bool MoveNext()
			{
				if(_index<0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index++;
				// After the last element, the index becomes -1, so the next MoveNext returns false
				// and resets Current to the marker.
				if(_index ==_lc._size)
				{
					_index = -1;
				}				
				return true;
			}

			public virtual void Reset()
			{
				if(_lc._size==0)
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
				get{
					// Both branches throw the same exception type. Only the message text differs.
					if(_curentelement == _lc._array )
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
					return _curentelement;
				}
			}

			#endregion
		}

		#region IEnumerable 成员

		public System.Collections.IEnumerator GetEnumerator()
		{
			TrainingInstrumentEnumerator ie = new TrainingInstrumentEnumerator(this);
			return (System.Collections.IEnumerator)ie;
		}

		#endregion

		#region IList 成员

		public bool IsFixedSize
		{
			get{return false;}
		}

		public bool IsReadOnly
		{
			get{return false;}
		}

		public TrainingInstrument this[int index]
		{
			get
			{
				// Only 0.._size-1 is accepted. Any other index throws a plain Exception.
				if(index >= 0 && index < _size)
				{
					return _array[index];
				}
				else
				{
					throw new Exception("数组越界");
				}
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

		public TrainingInstrument this[string itemname]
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
		/// 集合中增加一个元素
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(TrainingInstrument value)
		{
			// A value equal by == to any stored element is not added, and the method returns -1.
			// Otherwise it returns the new count, not the index.
			foreach(TrainingInstrument ins in _array)
			{
				if(ins!= null)
				{
					if(value == ins)
					{
						return -1;
					}
				}
			}
			if(_size == _array.Length)
			{
				int newCapacity = _array.Length*2;
				// Growth is at least _MinimumGrow slots. With the 16-slot default, doubling gives
				// 32, which already exceeds 16+4.
				if(newCapacity < (_array.Length + _MinimumGrow))
				{
					newCapacity = _array.Length + _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}

			// Example: the 17th Add into 16 slots grows the array to 32 with _capacity reset to
			// 16, then stores at slot 16.
			_array[_capacity] = value;
			_capacity = (_capacity+1)%_array.Length;
			_size ++;
			return _size;
		}


		/// <summary>
		/// Copies the live elements to a new array of the given size, then sets the write slot to
		/// _size. When _capacity is 0, the first copy takes the whole old array and the second
		/// copies _capacity, that is zero, elements.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			TrainingInstrument[] newArray = new TrainingInstrument[capacity];
			if(_size >0)
			{
				if(_capacity>0)
				{
					Array.Copy(_array,0,newArray,0,_size);
				}
				else
				{
					Array.Copy(_array,0,newArray,0,_array.Length);
					Array.Copy(_array,0,newArray,_array.Length,_capacity);
				}
			}

			_array = newArray;
			_capacity = _size;
		}

		public void Clear()
		{
			// Clears the first _size slots when the write slot is non-zero, and the whole array
			// otherwise.
			if(_capacity>0)
			{
				Array.Clear(_array,0,_size);
			}
			else
			{
				Array.Clear(_array,0,_array.Length);
				Array.Clear(_array,0,_capacity);
			}
			_capacity = 0;
			_size = 0;
		}


		public bool Contains(TrainingInstrument value)
		{
			foreach(TrainingInstrument ins in _array)
			{
				if(ins!= null)
				{
					if(value == ins)
					{
						return true;
					}
				}
			}
			return false;
		}

		public int IndexOf(TrainingInstrument value)
		{			
			// The result is the array slot where the value sits, found by scanning every non-null
			// slot.
			for(int i = 0;i<_array.Length;i++)
			{
				if(_array[i] != null)
				{
					if(value == _array[i])
					{
						return i;
					}
				}
			}
			return -1;
		}

		public void Insert(int index,TrainingInstrument value)
		{
			if(value == null)
			{
				throw new Exception("插入对象不能为空");
			}
			foreach(TrainingInstrument ins in _array)
			{
				if(ins!= null)
				{
					if(value== ins)
					{
						throw new Exception("目标在集合中");
					}
				}
			}
			//集合扩容
			if(_size == _array.Length)
			{
				int newCapacity = _array.Length*2;
				if(newCapacity < (_array.Length + _MinimumGrow))
				{
					newCapacity = _array.Length + _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}
			// Moves each slot from the end down to index+1 one place right, overwriting the last
			// slot, then stores value at index. The index is not range-checked.
			for(int i = _array.Length-1;i>=index;i--)
			{
				if (i != index)
				{
					_array[i] = _array[i-1];
				}
				else
				{
					_array[i] = value;
				}
			}

			_capacity = (_capacity+1)%_array.Length;
			_size ++;
		}

		public void Remove(TrainingInstrument value)
		{
			if(value == null)
			{
				return;
			}
			for(int i= 0;i<_array.Length;i++)
			{
				if(_array[i] != null)
				{
					if(value ==_array[i])
					{
						this.RemoveAt(i);
						return;
					}
				}
			}
		}

		public void RemoveAt(int index)
		{
			
			// Shifts every later slot left by one and nulls the last slot. The index must lie
			// within the array.
			for(int i= index;i<_array.Length;i++)
			{
				if(i!=_array.Length-1)
				{
					_array[i] =  _array[i+1];
				}
				else
				{
					_array[i]= null;
				}
			}
			_capacity = (_capacity -1 + _array.Length)%_array.Length;
			_size --;
			// Example: 32 slots, and a removal leaves 16 items, so the array shrinks to 16 slots.
			// The shrunk size never goes below _MinimumGrow.
			if(_size == _array.Length/2)
			{
				int newCapacity = _array.Length/2;
				if(newCapacity <_MinimumGrow)
				{
					newCapacity = _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}
		}

		#endregion

		#region private field
		private const int _DefaultCapacity = 16;
		/// <summary>
		/// Used both as the smallest growth step and as the smallest size the array shrinks to.
		/// </summary>
		private const int _MinimumGrow = 4; 
		private TrainingInstrument[] _array ;
		private int _size;
		/// <summary>
		/// 当前存储位置,为0时出现捏叠的情况
		/// </summary>
		private int _capacity;
		#endregion
	}
}
