/*
 * Holds Team objects in a growable array, with a count and a write slot that Add and Insert
 * advance modulo the array length. Items can be loaded from a data reader or a DataTable of team
 * IDs, and each ID is wrapped in a new Team. Add, Contains and Insert test for duplicates by
 * object reference, while IndexOf and Remove match by Team ID. The array doubles when full and
 * halves after removals, and TeamEnumerator walks items by position up to the count.
 */
using System;
using System.Collections;
using System.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class TeamCollection:ICollection
	{
		private const int _MinimumGrow = 4;
		/// <summary>
		/// _array is the backing store and _size counts the stored teams. _capacity is the slot
		/// where Add writes next.
		/// </summary>
		private Team[] _array;
		private int _size;
		private int _capacity;

		public TeamCollection()
		{
			_array=new Team[16];
			_capacity=0;
			_size=0;
		}
		
		/// <summary>
		/// Reads the first column of every row as a team Guid and wraps each in a new Team. The
		/// reader is closed here, so the caller cannot keep reading from it.
		/// </summary>
		public TeamCollection(IDataReader dr)
		{
			_array=new Team[16];
			_capacity=0;
			_size=0;
			while(dr.Read())
			{
				Guid ID=dr.GetGuid(0);
				Add(new Team(ID));
			}
			dr.Close();
		}
		
		/// <summary>
		/// Expects an ID column holding Guid values; the cast throws for DBNull or any other type.
		/// </summary>
		public TeamCollection(DataTable dt)
		{
			_array=new Team[16];
			_capacity=0;
			_size=0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				Guid ID=(Guid)dt.Rows[i]["ID"];
				Add(new Team(ID));
			}
		}
		public TeamCollection Select(string querystring)
		{
			TeamCollection tc=new TeamCollection();
			for(int i=0;i<this.Count;i++)
			{
			}
			throw new Exception("To be suplied");
		}
		#region ICollection Members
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
		internal Team GetElement(int i)
		{
			// The index wraps modulo the array length, so any non-negative position maps to a
			// slot.
			return _array[(i) % _array.Length];
		}
		#endregion
		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return new TeamEnumerator(this);
		}

		#endregion
		#region IList Members

		public bool IsFixedSize
		{
			get{return false;}
		}

		public bool IsReadOnly
		{
			get{return false;}
		}

		public Team this[int index]
		{
			get
			{
				// Indexes below _size return the stored team; higher ones raise an Exception with
				// an out-of-range message.
				if(index<_size)
					return _array[index];
				else
					throw new Exception("数组越界");
			}
			set{throw new Exception("To be suplied");}
		}

		public Team this[string itemname]
		{
			get{throw new Exception("To be suplied");}
			set{throw new Exception("To be suplied");}
		}
		// 添加一个对象到集合中，数组长度不够时递增，队列结构，先进先出
		// 返回集合中的元素个数，对象已存在返回－1
		public int Add(Team value)
		{
			// Duplicates are detected by reference identity across the whole backing array. A
			// duplicate returns -1 and changes nothing.
			foreach(Team i in _array)
			{
				if(i!=null && ReferenceEquals(value, i))
					return (-1);
			}
			// A full array doubles, with at least four extra slots. For example, 16 slots become
			// 32.
			if(_size==_array.Length)
			{
				int newCapacity=_array.Length*2;
				if(newCapacity<_array.Length+ 4)
					newCapacity=_array.Length+ 4;
				SetCapacity(newCapacity);
			}
			// The value goes into the write slot, the slot advances modulo the length, and the new
			// count is returned. The first Add into an empty collection returns 1.
			_array[_capacity]=value;
			_capacity = ((_capacity + 1) % _array.Length);
			_size++;
			return (_size);
		}


		/// <summary>
		/// Allocates the new array, copies existing items to its front, and sets the write slot to
		/// the count so the next Add follows them.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			Team[] arrayTemp=new Team[capacity];
			if(_size>0)
			{
				//以插入原来数组的队列的第一位置开始
				if(_capacity>0)
				{
					Array.Copy(_array,0,arrayTemp,0,_size);
				}
				else
				{
					Array.Copy(_array,0,arrayTemp,0,_array.Length);
					Array.Copy(_array,0,arrayTemp,_array.Length,_capacity);
				}
			}
			_array=arrayTemp;
			_capacity=_size;
		}
		// 清除所有元素
		public void Clear()
		{
			if(_capacity>0)
			{
				Array.Clear(_array,0,_size);
			}
			else
			{
				Array.Clear(_array,0,_array.Length);
				Array.Clear(_array,0,_capacity);
			}
   
			// Resetting the write slot and count keeps the current array length.
			_capacity=0;
   
			_size=0;
		}
		// 是否包含一项
		public bool Contains(Team value)
		{
			foreach(Team i in _array)
			{
				if(i!=null && ReferenceEquals(value, i))
					return (true);
			}
			return (false);
		}
		// 确定项在集合中的索引
		public int IndexOf(Team value)
		{
			// Unlike Contains, this matches by Team ID and returns the raw array slot, or -1.
			for (int i=0;i<_array.Length;i++)
			{
				if(_array[i]!=null)
				{
					// 对象的ID相同即认为是相同的对象
					if(value.ID==_array[i].ID)
					{
						return i;
					}
				}
			}
			return -1;
		}

		public void Insert(int index, Team value)
		{
			// Null or an instance already present raises an Exception, rather than returning a
			// code as Add does.
			if(value==null)
				throw new Exception("插入对象不能为空");
			foreach(Team i in _array)
			{
				if(i!=null && ReferenceEquals(value, i))
					throw new Exception("目标在集合中");
			}
			//如果队列已满,则增加数组容量
			int newCapacity;
			if(_size==_array.Length)
			{
				newCapacity=_array.Length*2;
				if(newCapacity<_array.Length+4)
					newCapacity=_array.Length+4;
				SetCapacity(newCapacity);
			}
			//找到原来数组中与新的对象相同的位置index插入
			//重新排列
			for(int i=_array.Length - 1;i>=index;i--)
			{
				// Walking down from the last slot to index, each slot takes its left neighbour and
				// slot index receives the value. Later items shift one place right.
				if(i!=index)
				{
					_array[i]=_array[i-1];
				}
				else
				{
					_array[i]=value;
				}
			}
			_capacity = ((_capacity + 1) % _array.Length);
			_size++;
		}
		// 删除项为value的对象
		public void Remove(Team value)
		{
			// 对象为NULL则返回
			if(value==null)
			return;
			// Matches by ID; only the first matching slot is removed, through RemoveAt.
			for (int i=0;i<_array.Length;i++)
			{
				if(_array[i]!=null)
				{
					if(value.ID==_array[i].ID)
					{
						// 从i位置开始重新排列
						RemoveAt(i);
						return;
					}
				}
			}
		}
		// 删除指定索引位置上的项
		public void RemoveAt(int index)
		{
			// Items after index move one slot left, and the last slot is cleared.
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
			// Adding the length before the modulo keeps the write slot from going negative when it
			// is 0.
			_capacity = ((_capacity - 1 + _array.Length) % _array.Length);
			_size--;
			//负载低，进行POP	
			if(_size==_array.Length/2)
			{
				// At half load the array halves, never below four slots. For example, 16 slots
				// holding 8 items shrink to 8.
				int newCapacity=_array.Length/2;//元素总数/2.
				if(newCapacity<4) newCapacity=4;
				SetCapacity(newCapacity);

			}
		}

		#endregion

		// 具体的枚举器
		public class TeamEnumerator:IEnumerator
		{
			private TeamCollection _lc;
			private int _index;
			/// <summary>
			/// _curentelement holding the collection's own array marks "no current element". An
			/// _index of -1 means nothing is left to read.
			/// </summary>
			private object _curentelement;
			
			internal TeamEnumerator(TeamCollection lc)
			{
				_lc=lc;
				_index= 0;
				_curentelement=_lc._array;
				if( _lc._size==0)
				{
					_index=-1;
				}
			}
			
			/// <summary>
			/// Returns the element at _index and advances. After the last item _index becomes -1,
			/// so the next call resets the current element and returns false.
			/// </summary>
			public virtual bool MoveNext()
			{
				if( _index < 0)
				{
					_curentelement=_lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index++;
				if (_index == _lc._size )
				{
					_index=-1;
				}
				return true;
			}

			public virtual void Reset()
			{
				if (_lc._size==0) 
					_index=-1;
				else 
					_index=0;
				_curentelement=_lc._array; 
			}

			public virtual object Current
			{
				get
				{
					// Before the first MoveNext, or after the end is reached, Current throws
					// InvalidOperationException.
					if (_curentelement == _lc._array)
					{
						if (_index == 0) 
							throw new InvalidOperationException("Invalid Operation");
						else  
							throw new InvalidOperationException("Invalid operation");
				
					}
					return _curentelement;				
				}
			}
		}
	}
}
