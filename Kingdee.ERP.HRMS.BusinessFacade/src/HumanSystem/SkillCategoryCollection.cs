/*
 * Holds SkillCategory objects in a growable array, filled either from a data reader's first column
 * or from a table's ID column, where each ID becomes a new SkillCategory. _size counts the items
 * and _capacity is the slot the next Add writes to; every shown operation keeps _capacity equal to
 * _size modulo the array length. Every grow or shrink goes through SetCapacity, which copies from
 * slot 0 and resets _capacity to _size. Add, Insert and Contains compare items with ==, while
 * IndexOf and Remove match on ID. The nested enumerator walks the items in slot order through
 * GetElement.
 */
using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// SkillCategoryCollection 的摘要说明
    /// </summary>
    public class SkillCategoryCollection : ICollection
    {
        #region 构造函数
		//定义一个数组用于存储临时值
		SkillCategory[] _array;
		//定义一个常量用于数组的新增
		private const int _MinimumGrow = 4;
		//定义数组的当前大小
		int _size;   
		//定义数组新增数据的头尾标记
		int _capacity; 
        /// <summary>
        /// Starts with 16 empty slots; _size 0 and _capacity 0 mean the first Add writes slot 0.
        /// </summary>
        public SkillCategoryCollection()
		{
            _array = new SkillCategory[16];
			_capacity = 0;
			_size = 0;
        }
        /// <summary>
        /// 根据传入的datareader建立BO集合
        /// </summary>
        /// <param des="dr"></param>
        public SkillCategoryCollection(IDataReader dr)
		{
            _array = new SkillCategory[16];
			_capacity = 0;
			_size = 0;

            // Each row's first column must hold a Guid; every ID is wrapped in a new SkillCategory
            // and passed through Add, which drops any item == to one already held.
            while (dr.Read())
            {
				System.Guid SkillCategory_ID=dr.GetGuid(0);
				Add(new SkillCategory(SkillCategory_ID)); 
            }
            // Closes the caller's reader once all rows are read, so it cannot be read again
            // afterward.
            dr.Close();
        }

        /// <summary>
        /// 根据传入的DataTable建立BO集合（只适合查询返回的结果集是单表信息）
        /// </summary>
        /// <param des="dataTable"></param>
        public SkillCategoryCollection(DataTable dt)
        {
            _array = new SkillCategory[16];
			_capacity = 0;
			_size = 0;
			for(int i=0; i<dt.Rows.Count; i++)
			{
				// Reads the column named ID; a DBNull there fails the (Guid) unboxing with
				// InvalidCastException.
				System.Guid SkillCategory_ID = (Guid)dt.Rows[i]["ID"];
				Add(new SkillCategory(SkillCategory_ID));
			}
		}

		/// <summary>
		/// 根据明细属性和对象获得返回的集合
		/// </summary>
		/// <param name="querystring">查询字符串，可含多个查询条件</param> 
		/// <returns></returns>
		public SkillCategoryCollection Select(string querystring)
		{
			SkillCategoryCollection returnobject = new SkillCategoryCollection();
			for(int i=0;i<this.Count;i++)
			{
			}
			throw new Exception("To be suplied");  
		}

        #endregion

        #region Icollection's interface

        /// <summary>
        /// 获取集合中包含的元素数
        /// </summary>
        public int Count
        {
            get
            {
                return this._size;
            }
        }

		/// <summary>
		/// 获取一个值，该值指示是否同步对 ArrayList 的访问（线程安全）。
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}  
 
		/// <summary>
		/// 获取一个对象用于同步集合
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}    
 
		/// <summary>
		/// 从数组中复制元素到特定的数组中
		/// </summary>
		/// <param dex="array">要求复制的数组</param>
		/// <param dex="index">在一个特定的集合中，从index开始存储</param>
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied"); 
		}
    
		//内部函数，初始化索引器，从0开始数组索引
		internal SkillCategory GetElement(int i)
		{
			// Used by the enumerator; for any i below the array length the modulo leaves i
			// unchanged.
			return _array[(i)%_array.Length];
		}
    
		/// <summary>
		/// 枚举器
		/// </summary>
		/// <returns>枚举器</returns>
		public IEnumerator GetEnumerator()
		{		
			// Each call makes an enumerator that reads this collection's live array and _size on
			// every step, not a snapshot.
			return new SkillCategoryEnumerator(this);
		}    

		/// <summary>
		/// 一个指示是否已经固定数组
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false; 
			}
		}

		/// <summary>
		/// 是否只读
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false; 
			}
		}

		/// <summary>
		///外部使用的索引器，能够主动访问数组的任意位置
		/// </summary>
		public SkillCategory this[int index]
		{
			get
			{
				// Only slots below _size hold items, and larger indexes throw the resource
				// message; a negative index passes this test and fails at the array access with
				// IndexOutOfRangeException.
				if (index < _size)
				{
					return _array[index]; 
				}  
                throw new Exception(HRResource.GetResource("数组越界","009004026803"));
			}
			set
			{
				throw new Exception("To be suplied"); 
			}
		}
 
		/// <summary>
		/// 名称索引器，根据特定名称，从数组中获取特定值。
		/// </summary>
		public SkillCategory this[string itemname]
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
		/// 添加数组
		/// </summary>
		/// <param des="value">添加的值</param>
		/// <returns>获取计数器数值</returns>
		public int Add(SkillCategory value)
		{
            // Scans every slot, not only the first _size, skipping nulls, and returns -1 without
            // storing anything when an item == value is found.
            foreach (SkillCategory tmpItem in _array)
            {
                if (tmpItem != null && value == tmpItem)
                {
                    return -1;
                }
            }
			// Grows only when full: the length doubles, with a floor of length + 4, so 16 becomes
			// 32; the floor only decides for lengths under 4.
			if ( _size == _array.Length )
			{
				int newcapacity = _array.Length * 2;
				if ( newcapacity < (_array.Length + _MinimumGrow) )
				{
					newcapacity = (_array.Length + _MinimumGrow);
				}
				SetCapacity(newcapacity);
			}

			// Writes at the tail slot and advances it with wrap: the 16th Add into a new
			// collection writes slot 15, moves _capacity to 0 and sets _size to 16, and the 17th
			// Add first grows to 32, where SetCapacity sets _capacity back to 16.
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
			// Returns the new count, not the slot index of the item.
			return _size;
		}

		/// <summary>
		/// 设置数组长度，长度为capacity
		/// </summary>
		/// <param dex="capacity">改变后数组的值</param>
		private void SetCapacity(int capacity)
		{
			// Serves both growth (Add, Insert) and shrinking (RemoveAt), so the new length must be
			// at least _size for the copy to fit.
			SkillCategory[] newarray = new SkillCategory[capacity];

			// Copy the elements from the correct starting point.
			if( _size > 0 )
			{
				// A positive tail means the items fill slots 0 to _size-1 with room left; a tail
				// of 0 with items present means the array was full, so the whole old array is
				// copied.
				if( _capacity > 0 )
				{
					Array.Copy( _array, 0, newarray, 0, _size );
				}
				else
				{
					Array.Copy( _array, 0, newarray, 0, _array.Length );
					Array.Copy( _array, 0, newarray, _array.Length, _capacity );
				}
			}
			_array = newarray;
			_capacity = _size;
		}

		/// <summary>
		/// 复制所有的数组并且重新开始记数
		/// </summary>
		public void Clear()
		{
			// Nulls the used slots so the array stops referencing the items, then resets count and
			// tail so the next Add writes slot 0; the array keeps its current length.
			if( _capacity > 0 )
			{
				Array.Clear( _array, 0, _size );
			}
			else
			{
				Array.Clear( _array, 0, _array.Length );
				Array.Clear( _array, 0, _capacity );
			}
			_capacity = 0;
			_size = 0;
		}  
 
		/// <summary>
		/// 判断在数组中是否有包含此值
		/// </summary>
		/// <param dex="value">比较的值</param>
		/// <returns>bool Value</returns>
		public bool Contains( SkillCategory value )
		{
			// Uses == like Add, whereas IndexOf and Remove compare ID values.
			foreach (SkillCategory tmpItem in _array)
			{
                if (tmpItem != null && value == tmpItem)
                {
                    return true;
                }
			}
			
			return false; 
		}	

        /// <summary>
        /// 获取ID数值
        /// </summary>
        /// <param des="value">ID值</param>
        /// <returns>有这个ID的index值</returns>
        public int IndexOf(SkillCategory value)
        {
            // Returns the first slot holding an item with the same ID; value is dereferenced at
            // the first occupied slot, so a null value throws NullReferenceException unless the
            // collection is empty.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && value.ID == _array[i].ID)
                {
                    return i;
                }
            }

            return -1;
        }   

		/// <summary>
		/// 插入数值
		/// </summary>
		/// <param dex="index">数组下标</param>
		/// <param dex="value">数值</param>
		public void Insert(int index, SkillCategory value)
		{
			//检查输入数值
			if (value == null)
			{
				throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
			}
			//检察是否已经存在此数值
			foreach (SkillCategory tmpItem in _array)
			{
				// Unlike Add, a duplicate under == throws here instead of returning -1.
				if (tmpItem != null && value == tmpItem)
				{
					throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
				}
			}
			//如果元素已经满了则增加长度,增加长度方法和Add函数一直
			if ( _size == _array.Length )
			{
				int newcapacity = _array.Length * 2;
				if ( newcapacity < (_array.Length + _MinimumGrow) )
				{
					newcapacity = (_array.Length + _MinimumGrow);
				}
				SetCapacity(newcapacity);
			}
			//在index之后的所有元素都要向后移一位
			for (int i = this._array.Length-1; i >= index; i--)
			{
				// Walks down from the last slot to index, moving each slot up one and putting
				// value at index; after the growth check _size is below the length, so the last
				// slot is empty and nothing is lost. Example: length 16 holding A,B,C and
				// Insert(1, X) gives A,X,B,C with _size and _capacity 4.
				if (i != index)
				{
					_array[i] = _array[i-1];
				}
				else
				{
					_array[i] = value;
				}
			}
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
		}    
	
		/// <summary>
		/// 移除元素
		/// </summary>
		/// <param des="value">元素</param>
		public void Remove(SkillCategory value)
		{
			// A null value is ignored rather than raising an error.
			if (value == null) 
			{
				return;
			}
			
			for (int i = 0; i < _array.Length ; i++)
			{
				// Matches by ID, so a different SkillCategory object with the same ID is removed;
				// only the first match goes.
				if (_array[i] != null && value.ID == _array[i].ID)
				{
					RemoveAt(i);
					return;
				}
			}
		}  
	
		/// <summary>
		/// 移除特定位置上的元素
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			//从index位置开始的元素全部，前移一位
			for ( int i = index; i < _array.Length; i++)
			{
				// Every later slot moves down one, through the end of the array rather than only
				// to _size, and the last slot becomes null.
				if (i != _array.Length-1)
				{
					_array[i] = _array[i+1];
				}
				else
				{
					_array[i] = null;
				}
			}
			// Adding the length before the modulo keeps the tail non-negative: a full array of 16
			// has _capacity 0, and one removal gives 15, matching _size 15.
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size--;
			//如果剩余元素不比数组长度的一半多则截取数组长度为原来的一半
			if(_size == _array.Length / 2)
			{
				int newcapacity = _array.Length/2;
				if ( newcapacity < _MinimumGrow)
				{
					newcapacity = _MinimumGrow;
				}
				SetCapacity(newcapacity);
			}
		}
        #endregion

		/// <summary>
		/// 查看器类
		/// </summary>
		public class SkillCategoryEnumerator : IEnumerator
		{
			private SkillCategoryCollection _lc; //集合
			/// <summary>
			/// Next slot to read, or -1 once the walk is over or the collection is empty.
			/// </summary>
			private int _index ;      //指数
			/// <summary>
			/// Holds the collection's own array as a marker meaning no current item; Current throws
			/// while the marker is set.
			/// </summary>
			private object _curentelement ;   //当前元素

			/// <summary>
			/// 构造函数
			/// </summary>
			/// <param des="lc">集合</param>
			internal SkillCategoryEnumerator(SkillCategoryCollection lc)
			{
				_lc = lc;
				_index = 0;
				_curentelement = _lc._array;

				// An empty collection starts already finished, so the first MoveNext returns
				// false.
				if (_lc._size == 0)
				{
					_index = -1;
				}
			}      
                
			/// <summary>
			/// 从当前对象向前移动
			/// </summary>
			/// <returns>从当前对象向前移动</returns>
			public virtual bool MoveNext()
			{
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				} 
				// Reads the next slot and marks the walk finished as soon as the last item is
				// read, still returning true for that item; with 2 items the calls yield item 0,
				// item 1, then false.
				_curentelement = _lc.GetElement(_index);
				_index = _index + 1; 
				if (_index == _lc._size)
				{
					_index = - 1; 
				}
				return true; 
			}  
		 
			/// <summary>
            /// 重置变量
			/// </summary>
			public virtual void Reset()
			{
				// Returns to the state of a new enumerator, judged by the current _size.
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
			/// 当前对象
			/// </summary>
			public virtual object Current
			{
				get
				{
					// Before the first MoveNext and after a finished walk the marker is set, so
					// Current throws InvalidOperationException.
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
					else
					{
						return _curentelement; 
					}
				}
			}
		}  
    }
}
