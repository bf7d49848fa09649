/*
 * Keeps a growable array of TargetPeriod objects with no duplicates, filled from a DataTable or a
 * data reader by loading each ID through TargetPeriod.GetTargetPeriod. Items sit packed in _array
 * from slot 0, _size counts them, and _capacity holds the slot the next Add writes to, wrapping
 * modulo the array length. Add and Insert grow the array when it is full. RemoveAt shifts later
 * items left and may shrink the array, and SetCapacity copies into a new array and resets the
 * write slot to _size. TargetPeriodEnumerator walks the first _size slots through GetElement and
 * uses the array reference itself as its "no current item" marker.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using System.Data;


namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// TargetPeriodCollection 的摘要说明。
	/// </summary>
	public class TargetPeriodCollection:System.Collections.ICollection
	{
		/// <summary>
		/// Smallest step by which the array grows, and the floor below which RemoveAt never shrinks
		/// it.
		/// </summary>
		private const int _MinimumGrow = 4;


		private TargetPeriod[] _array;

		private int _size;          
 
		/// <summary>
		/// Despite its name, this is the index of the slot the next Add writes to, not the array
		/// length.
		/// </summary>
		private int _capacity;          
       
		public TargetPeriodCollection()
		{
			// Starts with 16 empty slots, so the first 16 adds need no growth.
			this._array = new TargetPeriod[16];
			this._capacity = 0;
			this._size = 0;
		}


		public TargetPeriodCollection(DataTable dt)
		{
			_array = new TargetPeriod[16];
			_capacity = 0;
			_size = 0;
			// Each row's "ID" column must hold a Guid or the cast throws; Add skips a period equal
			// to one already loaded.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				Guid _targetperiodID = (Guid)dt.Rows[i]["ID"];
				this.Add(TargetPeriod.GetTargetPeriod(_targetperiodID));
			}
		}


		public TargetPeriodCollection(System.Data.IDataReader dr)
		{
			_array = new TargetPeriod[16];
			_capacity = 0;
			_size = 0;
			while(dr.Read())
			{
				// Reads the first column of each record as the period ID and consumes the reader
				// to its end; the caller keeps ownership of the reader.
				Guid _targetperiodID = dr.GetGuid(0);
				this.Add(TargetPeriod.GetTargetPeriod(_targetperiodID));
			}
		}

		//获得目标轨迹数量

		public int Count
		{
			get
			{
				return _size;
			}
		}

		//判断是否是同步对象
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}


		//返回同步对象本身，也就是this
		public Object SyncRoot
		{
			get
			{
				return this;
			}
		}   

		//从指定索引把数组拷到目标数组
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}


		/// <summary>
		/// Wraps the index modulo the array length, so an index past the end reads from the start
		/// instead of throwing.
		/// </summary>
		internal TargetPeriod GetElement(int i)
		{
			return _array[i%_array.Length];
		}


		//获得特定的循环自定义类

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new TargetPeriodEnumerator(this);
		}


		//判断数组是否是定长
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}


		//判断数组是否只读
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}



		//通过数组索引获得数组中所对应的数组项

                                                                       
		public TargetPeriod this[int index]
		{
			get
			{
				// Only the first _size slots hold items; any index at or beyond _size throws the
				// localized out-of-range message.
				if (index < _size)
				{
					return _array[index];
				}
				else
				{
					throw new Exception(HRResource.GetResource ("数组越界","009004026803"));
				}
			}
   
			set
			{
				throw new Exception("To be suplied");
			}
		}



		//通过名称获得数组中的特定数组项

                                                                       
		public TargetPeriod this[string itemname]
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




		//往数组里添加一个数组项


		public int Add(TargetPeriod value)
		{
			//先判断传进来的对能否放到数组里
			foreach(TargetPeriod key in _array)
			{
				// Scans every slot, not just the first _size, and skips empty ones; an item equal
				// to value under == makes Add return -1 instead of the new count.
				if(key!=null)
				{
					if((value as TargetPeriod)==(key as TargetPeriod))
					{
						return  -1;  
					}
				}
			}
			       
			// Growth doubles the length, adding at least _MinimumGrow slots; for example, a full
			// 16-slot array becomes 32 slots and SetCapacity moves the write slot to 16.
			if (_size == _array.Length)
			{
				int newCapacity;

				newCapacity = _array.Length * 2;
				if (newCapacity < (_array.Length + _MinimumGrow))
				{
					newCapacity = _array.Length + _MinimumGrow;
				}
				SetCapacity(newCapacity);				
			}                                           
			//如果在数组容量范围内可以添加数据项
			_array[_capacity] = (value as TargetPeriod); 
			// Advances the write slot, wrapping to 0 when it reaches the end of the array.
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
			// Returns the new item count, which is one more than the slot just written.
			return _size;
		}

		/// <summary>
		/// Allocates an array of the given length, copies the stored items to its start and sets
		/// the next write slot just after them.
		/// </summary>
		private void SetCapacity(int capacity)
		{                             
			//裁剪数组到给定的容量范围。如果capacity的长度为0那么新的数组长度也为0
			TargetPeriod[] newarray = new TargetPeriod[capacity];   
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

		//清除数组                          
		public void Clear()
		{
			// Empties the slots that held items and resets both the count and the write slot to
			// zero, keeping the current array length.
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
			_size=0;
		}

		//判断数组是否含有指定的数组项              
		public bool Contains(TargetPeriod value)
		{
			foreach(TargetPeriod key in _array)
			{
				if(key!=null)
				{
					if((value as TargetPeriod)==(key as TargetPeriod))
					{
						return true;
					}
				}
			}
			return false;
		}

		//获得指定数组项在数组中的索引                       
		public int IndexOf(TargetPeriod value)
		{
			// Returns the first slot whose item equals value, or -1; slot and position coincide
			// because items stay packed from slot 0.
			for(int i=0;i<_array.Length;i++)
			{
				if(_array[i]!=null)
				{
					if((value as TargetPeriod)==(_array[i] as TargetPeriod))
					{
						return i;
					}
				}
			}
			return -1;      
		}

		//插入一个自定义类型
		public void Insert(int index, TargetPeriod value)
		{
			if(value==null)
			{
				throw new Exception(HRResource.GetResource("插入对象不能为空","009004026805"));
			}
			foreach(TargetPeriod key in _array)
			{
				if(key!=null)
				{
					if((value as TargetPeriod)==(key as TargetPeriod))
					{
						throw new Exception(HRResource.GetResource("目标在集合中","009004026806"));
					}
				}
			}

			if (_size == _array.Length)
			{
				int newCapacity;
				newCapacity = _array.Length * 2;
				if (newCapacity < (_array.Length + _MinimumGrow))
				{
					newCapacity = _array.Length + _MinimumGrow;
				}
				SetCapacity(newCapacity);				
			}
			// Shifts each slot from the end down to index one place right, then puts value at
			// index; the last slot is empty because a full array was grown first. For example,
			// inserting at 1 into [a,b] gives [a,value,b].
			for(int i=_array.Length-1;i>=index;i--)
			{
				if(i==index)
				{
					_array[i]= value;
				}
				else
				{
					_array[i]=_array[i-1];
				}
			}
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
		}
		//移除指定的自定义对象项

		public void Remove(TargetPeriod value)
		{
			// A null value is ignored; otherwise only the first equal item is removed.
			if(value==null)
			{
				return;
			}
			for(int i=0;i<_array.Length;i++)
			{
				if(_array[i]!=null)
				{
					if((value as TargetPeriod)==(_array[i] as TargetPeriod))
					{
						RemoveAt(i);  
						break;
					}
				}
			}
		}

		//按照索引移除数组指定的数组项
		public void RemoveAt(int index)
		{
			// Moves every later slot one place left and empties the last slot, so items stay
			// packed from slot 0.
			for(int i=index;i<_array.Length;i++)
			{
				if(i!=_array.Length-1)
				{
					_array[i]=_array[i+1];
				}   
				else
				{
					_array[i]=null;
				}
			}
			_capacity =(_capacity-1+_array.Length)%_array.Length;
			_size--;
			// Shrinks when the count falls to exactly half the length, to half the length but
			// never below _MinimumGrow; for example, 32 slots with 16 items left become 16 slots.
			if(_size==_array.Length/2)
			{
				int newCapacity = _array.Length/2;
				if(newCapacity<_MinimumGrow)
					newCapacity=_MinimumGrow;
				SetCapacity(newCapacity);
			}                          
		}

		public class TargetPeriodEnumerator :System.Collections.IEnumerator
		{
			private TargetPeriodCollection _lc;
			private int _index;     
			private Object _curentelement;



			/// <summary>
			/// Starts at slot 0, or at -1 (finished) for an empty collection; the current item is
			/// set to the collection's array as the marker for "before the first item".
			/// </summary>
			internal TargetPeriodEnumerator(TargetPeriodCollection lc)
			{
				this._lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if (_lc._size == 0)     
					_index = -1;
			}
                                                                                 
			public virtual bool MoveNext()
			{
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				// Reads the item and then moves on; reaching _size sets the index to -1, so the
				// next call returns false. With two items, two calls return true and the third
				// returns false.
				_curentelement = _lc.GetElement(_index);
   
				_index = _index+1;
   
				if (_index == _lc._size)
					_index = -1;
				return true;
			}

			public virtual void Reset()
			{
				if (_lc._size == 0)
					_index = -1;
				else
					_index = 0;
				// Restores the start state, including the marker, so Current throws until MoveNext
				// runs again.
				_curentelement = _lc._array;
			}    
    
			public virtual Object Current
			{
				get
				{
					// While the marker is set, that is before the first MoveNext or after the end,
					// Current throws InvalidOperationException.
					if (_curentelement == _lc._array)
					{
						if (_index == 0)
						{
							throw new System.InvalidOperationException("Invalid Operation");
						}
						else
						{
							throw new System.InvalidOperationException("Invalid operation");
						}
					}
					return _curentelement;
				}
			}
		}
	}
}
