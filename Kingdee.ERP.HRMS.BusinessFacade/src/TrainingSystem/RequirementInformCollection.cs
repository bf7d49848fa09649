/*
 * Holds RequirementInform objects in a growable array, filled by hand or from a DataTable or
 * IDataReader whose IDs are each loaded through RequirementInform.GetRequirementInform. Add and
 * Insert reject an object already held by reference, grow the array when full, and advance
 * _capacity as the next write slot. RemoveAt shifts later slots left and may halve the array. The
 * nested enumerator reads through GetElement, walking positions 0 to _size-1.
 */
using System;
using System.Collections;
using System.Data;


namespace  Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// RequirementInform集合类
	/// </summary>
	public class RequirementInformCollection : System.Collections.ICollection
	{
    	public RequirementInformCollection()
		{
			_array = new RequirementInform[16];
			_capacity = 0;
			_size = 0;
		}

		/// <summary>
		/// Each row must carry a Guid in its "ID" column; the unboxing cast throws if the value is
		/// DBNull or another type.
		/// </summary>
		public RequirementInformCollection(DataTable dt)
		{
			_array = new RequirementInform[16];
			_capacity = 0;
			_size = 0;

			for(int i=0;i<dt.Rows.Count;i++)
			{
				Guid RequirementInformID =(Guid)dt.Rows[i]["ID"] ;
				Add(RequirementInform.GetRequirementInform(RequirementInformID));
			}
		}
	
		/// <summary>
		/// Reads column 0 of every remaining row as a Guid until Read returns false; the
		/// constructor does not close the reader.
		/// </summary>
		public RequirementInformCollection(IDataReader dr)
		{
			_array = new RequirementInform[16];
			_capacity = 0;
			_size = 0;
		
			while(dr.Read())
			{
				Guid RequirementInformID =dr.GetGuid(0) ;
				Add(RequirementInform.GetRequirementInform(RequirementInformID));
			}
		}
		/// <summary>
		/// 集合中对象的个数
		/// </summary>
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

		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}
		
		/// <summary>
		/// The modulo wraps an index past the array end back to the start, so index 16 on a 16-slot
		/// array returns slot 0.
		/// </summary>
		internal RequirementInform GetElement(int i)
		{
			return _array[i % _array.Length];
		}
		public IEnumerator GetEnumerator()
		{
			return new RequirementInformEnumerator(this);
		}
		/// <returns>返回一个值，该值指示集合是固定大小还是动态大小。</returns>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
		/// <returns>返回一个值，该值指示是否为只读。</returns>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// 集合对象
		/// </summary>
		public RequirementInform this[int index]
		{
			// Only the upper bound is checked against _size.
			get
			{
				if (index < _size)
					return (RequirementInform) (_array[index]);
				else
					throw new Exception("数组越界");
			}
			set
			{
				throw new Exception("To be suplied");
			}            
		}
		/// <summary>
		/// 集合名称对象
		/// </summary>
		public RequirementInform this[string itemname]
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
		/// 用指定成员初始化该实例
		/// </summary>
		/// <returns>返回该集合的索引位置</returns>
		public int Add(RequirementInform value)  
		{
			foreach(RequirementInform v in _array)
				if(v!=null)
					if((object)value == (object)v)
						return -1;
      
			if (_size == _array.Length)
			{
				int newCapacity = _array.Length * 2;
				if (newCapacity < (_array.Length + 4) )
				{
					newCapacity = _array.Length + 4;
				}
				SetCapacity(newCapacity);
			}

			// _capacity is the next free slot and wraps to 0 when the last slot is filled.
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
			return _size;
		}

		/// <summary>
		/// Copies the first _size entries when _capacity is positive, otherwise the whole old
		/// array, then sets the write slot to _size so the next Add lands right after the copied
		/// items.
		/// </summary>
		private void  SetCapacity(int capacity)
		{
			RequirementInform[] newarray = new RequirementInform[capacity];
			if (_size > 0)
			{
				if (_capacity > 0)
				{
					System.Array.Copy(_array, 0, newarray, 0, _size);
				}
				else
				{
					System.Array.Copy(_array, 0, newarray, 0, _array.Length);
					System.Array.Copy(_array, 0, newarray, _array.Length, _capacity);
				}
			}
			_array = newarray;
			_capacity = _size;
		}
		public void Clear()
		{
			// A _capacity of 0 means the write slot has wrapped, so the whole array is cleared
			// rather than only the first _size slots.
			if (_capacity > 0)
			{
				System.Array.Clear(_array, 0, _size); 
			}
			else
			{
				System.Array.Clear(_array, 0, _array.Length);
				System.Array.Clear(_array, 0, _capacity);
			}
			_capacity = 0;
			_size = 0;
		}
		/// <returns>返回一个值，该值指示当前集合中是否存在指定成员</returns>
		public bool Contains(RequirementInform value)  
		{
			foreach(RequirementInform v in _array)
				if(v!=null)
					if((object)value == (object)v)
						return true;

			return false;
		}
		/// <returns>返回特定成员的集合索引，如果在集合中找不到该项，则返回 -1</returns>
		public int IndexOf(RequirementInform value)  
		{
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null)
					if((object)value == (object)(_array[i]))
						return i;
			}
			return -1;
		}
		/// <remarks>
		/// 使用Insert将对象插入到 System.Collections.IList 的特定索引处
		/// </remarks>
		public void Insert(int index, RequirementInform value) 
		{
			if(value == null)
			{
				throw new  Exception("插入对象不能为空");
			}

			foreach(RequirementInform v in _array)
				if(v!=null)
					if((object)value == (object)v)
						throw new  Exception("目标在集合中");

			if (_size == _array.Length)
			{
				int newCapacity = _array.Length * 2;
				if (newCapacity < (_array.Length + 4) )
				{
					newCapacity = _array.Length + 4;
				}
				SetCapacity(newCapacity);
			}
     
			// Walks from the last slot down to index, moving each item one slot right; the last
			// slot's item is overwritten, which is why a full array is grown first.
			for (int i = _array.Length-1; i >= index; i--)
			{
				if (i != index) 
					_array[i] = _array[i - 1];
				else 
					_array[i] = value;
			}

			_capacity = (_capacity + 1) % _array.Length;
			_size++;
		}
		/// <remarks>
		/// 使用Remove将对象绝对移走
		/// </remarks>
		public void Remove(RequirementInform value)
		{
			if (value == null)
				return;
			for(int i=0; i<_array.Length ; i++)
				if(_array[i]!=null)
					if((object)value == (object)_array[i])
					{
						RemoveAt(i);
						return;
					}
		}
		/// <remarks>
		/// 使用RemoveAt将对象删除
		/// </remarks>
		public void RemoveAt(int index) 
		{
			// Shifts every later slot one place left and nulls the final slot, so items stay
			// packed from slot 0.
			for( int i = (int) index;i< _array.Length;i++)
			{
				if(i!=_array.Length-1)
					_array[i]= _array[i+1];
				else
					_array[i]= null;
			}
			_capacity = (_capacity - 1 + _array.Length)% _array.Length;
			_size --;

			// Shrinks when the count falls to half the length, with a floor of 4; a 32-slot array
			// whose count drops to 16 is copied into 16 slots.
			if (_size == _array.Length/2)
			{
				int newCapacity = _array.Length / 2;
				if(newCapacity<4)
					newCapacity =4;
				SetCapacity(newCapacity);
			}
		}
		public class RequirementInformEnumerator:System.Collections.IEnumerator
		{
			private RequirementInformCollection _lc;
			private int _index;
			/// <summary>
			/// Holds the collection's own _array as a marker meaning no element is current, both
			/// before the first MoveNext and after the end.
			/// </summary>
			private object _curentelement;

			internal RequirementInformEnumerator(RequirementInformCollection lc)
			{
				_lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if(_lc._size ==0)
					_index = -1;
			}
			/// <summary>
			/// An _index of -1 marks an empty collection or a finished walk; after reading position
			/// _size-1 the index becomes -1, so the next call returns false.
			/// </summary>
			public virtual bool MoveNext()
			{
				if(_index <0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index ++;
				if(_index == _lc._size)
					_index = -1;
				return true;
			}
			public virtual void Reset()
			{
				if(_lc._size==0)
					_index = -1;
				else
					_index = 0;
				_curentelement = _lc._array;
			}
			public virtual object Current
			{
				get
				{
					// Both branches throw the same exception type, so reading Current before
					// MoveNext or after the end fails either way.
					if(_curentelement == _lc._array)
					{
						if (_index == 0) 
							throw (new InvalidOperationException("Invalid Operation")); 
						else 
							throw ( new InvalidOperationException("Invalid operation"));
					}
					return _curentelement;
				}
			}
		}
		private const int _MinimumGrow = 4;
		private RequirementInform[] _array;
		private int _size;
		/// <summary>
		/// Next write slot in _array, kept modulo its length.
		/// </summary>
		private int _capacity;
	}
	
}
