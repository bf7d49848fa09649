/*
 * Holds TableCategory objects in a growable array with no duplicates. The array starts at 16 slots
 * and doubles when full. It halves when removals bring the count down to half its length, but
 * never drops below 4 slots. _size counts the stored items, and _capacity is the slot the next Add
 * writes to, wrapping modulo the array length; SetCapacity copies the items into a new array and
 * resets _capacity to _size. The loading constructors build one TableCategory per ID read from a
 * DataTable or IDataReader, and the nested enumerator walks slots 0 to _size-1. Several
 * interface-style members only throw.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// TableCategoryCollection 对象集合的摘要说明。
	/// </summary>
	public class TableCategoryCollection : ICollection
	{
		/// <summary>
		/// 该方法暂未使用，以后可能会用
		/// </summary>
		/// <param name="array">要排序的对象</param>
		/// <param name="index">要排序的索引</param>
		public void CopyTo(System.Array array, int index)
		{
			// Always throws, so the collection cannot be copied through ICollection.CopyTo.
			throw new Exception("To be suplied");
		}
public TableCategoryCollection()
		{
			_array = new TableCategory[_minimumGrowth * 4];
			_capacity = 0;
			_size = 0;
		}
		/// <summary>
		/// 用数据集产生一个对象集合
		/// </summary>
		/// <param name="dt">数据表</param>
		public TableCategoryCollection(DataTable dt)
		{
			_array = new TableCategory[_minimumGrowth * 4];
			_capacity = 0;
			_size = 0;
			Guid vid ;
			//添加到位置
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Each row's ID column must hold a Guid, and the cast throws on DBNull or any
				// other type. A new TableCategory is built from the ID for each row.
				vid = (Guid)dt.Rows[i]["ID"];
				this.Add(new TableCategory(vid));
			}
		}
		/// <summary>
		/// 用数据记录集产生一个对象集合
		/// </summary>
		/// <param name="datareader">数据记录集</param>
		public TableCategoryCollection(IDataReader datareader)
		{
			_array = new TableCategory[_minimumGrowth * 4];
			_capacity = 0;
			_size = 0;
			try
			{
				// Column 0 of each record must be a Guid. Any exception is written to the console
				// and rethrown, and the reader is closed in finally whether reading succeeded or
				// not.
				while(datareader.Read())
				{
					Guid vid = datareader.GetGuid(0);
					this.Add(new TableCategory(vid));
				}
			}
			catch(Exception se)
			{
				System.Console.Write(se.ToString());
				throw;
			}
			finally
			{
				if (datareader!=null)
					datareader.Close();
			}
		}
		/// <summary>
		/// 对象集合中的对象的数目
		/// </summary>
		public int Count
		{
            get{return _size;}
		}
		/// <summary>
		/// 该属性暂未使用，以后可能会用
		/// </summary>
		public bool IsSynchronized
		{
            get{return false;}
		}
		/// <summary>
		/// 该属性暂未使用，以后可能会用
		/// </summary>
		public object SyncRoot
		{
			get{return this;}
		}
		#region 对象集合的实现
		internal TableCategory GetElement(int i)
		{
			// The index wraps modulo the array length, so it never goes past the end of the array.
			// The enumerator only asks for 0 to _size-1.
			return _array[i%_array.Length];
		}
		public IEnumerator GetEnumerator()
		{
			return new TableCategoryEnumerator(this);
		}

		/// <summary>
		/// 对象集合中对象的数组实现的枚举定义
		/// </summary>
		public class TableCategoryEnumerator : IEnumerator
		{
			internal TableCategoryEnumerator(TableCategoryCollection lc)
			{
				_lc = lc;
				_index = 0;
				// The backing array itself marks that there is no current element, and Current
				// throws while that marker is set. An _index of -1 means there are no more items.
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
				// After the last item is read, _index reaches _size and is set to -1, so the next
				// MoveNext returns false. With 3 items, MoveNext returns true three times and then
				// false.
				_curentelement = _lc.GetElement(_index);
				_index++;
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
				_curentelement = _lc._array;
			}
			
			
			public virtual object Current
			{
				get
				{
					// Current throws InvalidOperationException before the first MoveNext, after
					// Reset and after the end is reached.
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
			private TableCategoryCollection _lc;
            private int _index;
			private object _curentelement;
		} // Enumerator
		#endregion

		#region IList 成员
		
		/// <summary>
		/// 提供对当前集合中对象的访问方式并进行设置
		/// </summary>
        public TableCategory this[int index]
        {
            get 
            {
                // An index at or past Count raises an Exception with a localized message. A
                // negative index reaches the array access and raises the runtime's
                // IndexOutOfRangeException.
                if (index >= _size)
                    throw new Exception(HRResource.GetResource("数组越界", "009004026803"));
                else
                    return (_array[index]);
            }
            
            set 
            { 
                // Setting by index, and both accessors by name, always throw.
                throw new Exception("To be suplied"); 
            }
        }
		/// <summary>
		/// 按名称访问集合中的对象
		/// </summary>
        public TableCategory this[string itemname]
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
		/// 个数可以修改
		/// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }
		/// <summary>
		/// 能对值进行修改
		/// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
		/// <summary>
		/// 将对象添加到集合的子项中
		/// </summary>
		/// <param name="value">需要添加的对象</param>
		/// <returns>对象添加后的所在位置</returns>
        public int Add(TableCategory value)
        {
				// Duplicates are found by comparing every non-null slot with ==. A duplicate is
				// rejected with -1 and nothing is added.
				foreach(TableCategory tempvalue in _array)
				{
					if (tempvalue != null)
					{
						if (value==tempvalue)

						{

							return -1;
						}
					}
				}


                // When full, the array grows to twice its length, or by _minimumGrowth if that is
                // larger. From 16 slots it goes to 32.
                if (_size == _array.Length)
                {
                    int newCapacity = _array.Length * 2;
                    if (newCapacity < (_array.Length + _minimumGrowth))
                        newCapacity = _array.Length + _minimumGrowth;
                    SetCapacity(newCapacity);
                }

                _array[_capacity] = value;
				_capacity  = (_capacity + 1) % _array.Length;
                _size++;

                // Returns the new count rather than a zero-based index, for example 1 for the
                // first item.
                return (_size);
        }
		/// <summary>
		/// 重置需要增加数组
		/// </summary>
		/// <param name="capacity">数组需要增长的规模</param>
        private void SetCapacity(int capacity)
        {
            TableCategory[] newarray = new TableCategory[capacity];

            if (_size > 0)
            {
				// When _capacity has wrapped to 0, the array is exactly full, so the whole array
				// is copied and the second copy has length 0. Otherwise only the first _size slots
				// are copied. _capacity then becomes _size, the next free slot in the new array.
				if (_capacity > 0) 
					System.Array.Copy(_array, 0, newarray, 0, _size);
				else
				{
					System.Array.Copy(_array, 0, newarray, 0, _array.Length);
					System.Array.Copy(_array, 0, newarray, _array.Length, _capacity);
				}

            }

            _array = newarray;
            _capacity = _size;
        }
		/// <summary>
		/// 清除集合中的所有子项
		/// </summary>
        public void Clear()
        {
            // If _capacity is above 0, only the first _size slots are cleared; if it has wrapped
            // to 0, the whole array is cleared. Both counters then restart at 0, but the array
            // keeps its current length.
            if (_capacity > 0)
			{
				System.Array.Clear(_array, 0, _size); // Don't need to doc this but we clear the elements so that the gc can reclaim the references.
			}
            else
			{
                System.Array.Clear(_array, 0, _array.Length);
				System.Array.Clear(_array, 0, _capacity);
			}
			
            _capacity = 0;
            _size = 0;
    }
		/// <summary>
		/// 判断给定的对象是否在集合中
		/// </summary>
		/// <param name="value">给定的对象</param>
		/// <returns>如果在集合中返回TRUE，否则返回FALSE</returns>
        public bool Contains(TableCategory value)
        {
         	// Scans every slot of the backing array, skipping nulls, and compares each with ==.
         	foreach(TableCategory tempvalue in _array)
				{
					if (tempvalue != null)
					{
						if (value==tempvalue)
						{
							return true;
						}
					}
				}
			return false;
    }
		/// <summary>
		/// 给定对象的索引
		/// </summary>
		/// <param name="value">给定的对象</param>
		/// <returns>给定对象的索引</returns>
        public int IndexOf(TableCategory value)
        {
			// Returns the slot number in the backing array of the first == match, or -1 if there
			// is none.
			for(int i=0;i<_array.Length;i++)
			{
				//如果相同则返回索引
				if (_array[i]!=null)
					if (value==_array[i])

						{

							return i;
						} 
			}
			return -1;
    }
		/// <summary>
		/// 在特定位置插入一个新增对象
		/// </summary>
		/// <param name="index">特定位置</param>
		/// <param name="value">新增对象</param>
        public void Insert(int index, TableCategory value)
        {
			// Unlike Add, a null or duplicate value raises an Exception with a localized message
			// instead of returning a flag.
			if (value==null)
			{
				throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
			}
				foreach(TableCategory tempvalue in _array)
				{
					if (tempvalue != null)
					{
						if (value==tempvalue)

						{
							throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
						}
					}
				}

                if (_size == _array.Length)
                {
                    int newCapacity = _array.Length * 2;
                    if (newCapacity < (_array.Length + _minimumGrowth))
                        newCapacity = _array.Length + _minimumGrowth;
                    SetCapacity(newCapacity);
                }

			// Shifts the slots from the end of the array down to index one place to the right,
			// then stores the value at index. For example, with items A,B,C, inserting X at 1
			// gives A,X,B,C.
			for(int i=_array.Length - 1 ; i>=index;i--)
			{
				if(i==index)
				{
					_array[i]=value;
					break;
				}
				else
				{
					_array[i]=_array[i-1];
				}				
			}
				_capacity  = (_capacity + 1) % _array.Length;
                _size++;
    }
		/// <summary>
		/// 将对象从集合中移除
		/// </summary>
		/// <param name="value">被移除的对象</param>
        public void Remove(TableCategory value)
        {
			if (value==null)
			{
				return;
			}
			for(int i=0;i<_array.Length;i++)
			{
				//如果相同则移除对象
				if (_array[i]!=null)
					if (value.ID==_array[i].ID)

						{
							this.RemoveAt(i);
							return;
						} 
			}
    }
		/// <summary>
		/// 将给定索引的对象从集合中移除
		/// </summary>
		/// <param name="index">给定的索引</param>
        public void RemoveAt(int index)
        {
			// Every slot from index onward shifts one place to the left, and the last slot is set
			// to null.
			for(int i=index;i<_array.Length;i++)
			{
				if (i!=_array.Length-1)
				{
					_array[i]=_array[i+1];
				}
				else
				{
					_array[i]=null;
				}
			}
			_capacity  = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;
			// The array shrinks when the count drops to exactly half its length, to half size but
			// at least 4 slots. With 32 slots, going from 17 to 16 items gives a 16-slot array.
			if (_size==_array.Length/2)
			{
				int newCapacity = _array.Length / 2;
				if (newCapacity < _minimumGrowth*1)
					newCapacity =_minimumGrowth*1;
				SetCapacity(newCapacity);
			}
    }
		#endregion

		#region IStateManager 成员
		/// <summary>
		/// The class declares only ICollection, and these view-state members always throw when
		/// called.
		/// </summary>
		public bool IsTrackingViewState
		{
			get
			{
				throw new Exception("To be suplied");
			}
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
		/// <summary>
		/// This is the minimum slot count and the growth step. The constructors start with four
		/// times this value, which is 16 slots.
		/// </summary>
		private const int _minimumGrowth = 4;

		private TableCategory[] _array;
		private int _size;
		private int _capacity;
	
	}
}
