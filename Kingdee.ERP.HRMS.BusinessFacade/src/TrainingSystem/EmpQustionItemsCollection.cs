/*
 * Stores EmpQustionItems objects in an array that grows and shrinks, and implements ICollection
 * with an indexer, Add, Insert, Remove and a nested enumerator. _size counts the stored items.
 * _capacity holds the slot where Add writes next, wrapping modulo the array length, and
 * SetCapacity and Clear reset it. The DataTable constructor loads each row's ID through
 * EmpQustionItems.GetEmpQustionItems and passes the result to Add, so objects equal by == to one
 * already stored are skipped. Enumeration reads elements through GetElement and uses the array
 * itself as a marker that no current element is set.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 员工问题选项集合
	/// </summary>
	public class EmpQustionItemsCollection : System.Collections.ICollection
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public EmpQustionItemsCollection()
		{
			// The array starts with 16 slots; _capacity here is the next write slot, not the array
			// length.
			this._array = new EmpQustionItems[DEFAULTCAPACITY];
			this._capacity = 0;
			this._size = 0;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="dt">DataTable</param>
		public EmpQustionItemsCollection(DataTable dt)
		{
			this._array = new EmpQustionItems[DEFAULTCAPACITY];
			this._capacity = 0;
			this._size = 0;
            
			Guid id;
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				// Each row must have an ID column holding a Guid, because the unboxing cast throws
				// for any other type, including DBNull.
				id = (Guid)dt.Rows[i]["ID"];
				Add(EmpQustionItems.GetEmpQustionItems(id));
			}
		}
		#endregion
        
		#region ICollection Members

		/// <summary>
		/// 集合中项目的总数
		/// </summary>
		public int Count
        {
			// 不要修改
			get { return _size; }
		}
        
		/// <summary>
		/// 指示集合是不是支持同步访问
		/// </summary>
		public bool IsSynchronized
        {
			get { return false; }
		}
        
		/// <summary>
		/// 该对象的一个抽象类
		/// </summary>
		public object SyncRoot
        {
			get { return this;}
		}
        
		/// <summary>
		/// 把数据库复制到数组
		/// </summary>
		/// <param name="array">目标数组，必须从零开始索引</param>
		/// <param name="index">目标数组中从零开始的索引，在其中会发生复制。</param>
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}
		#endregion

		#region 私有区
		private EmpQustionItems[] _array;
		private int _size;
		private int _capacity;
		#endregion
        
		#region 内部区
		/// <summary>
		/// Wraps the index modulo the array length, so with 16 slots GetElement(17) returns
		/// _array[1].
		/// </summary>
		internal EmpQustionItems GetElement(int i)
		{
			return _array[i % _array.Length];
		}
		#endregion

		#region IEnumerable Members

		/// <summary>
		/// 返回一个循环访问和集合的枚举器
		/// </summary>
		/// <returns>一个System.Collections.IEnumerator用于对于集合的枚举器</returns>
		public IEnumerator GetEnumerator()
		{
			return new EmpQustionItemsEnumerator(this);
		}

		/// <summary>
		/// 集合大小是不是固定的
		/// </summary>
		public bool IsFixedSize
        {
			get { return false; }
		}
		#endregion
        
		#region IList Members
		/// <summary>
		/// 返回集合是不是只读的
		/// </summary>
		public bool IsReadOnly
        {
			get { return false; }
		}
        
		/// <summary>
		/// 集合中指定索引的元素
		/// </summary>
        /// <param name="index">集合中从零开始的索引。</param>
		public EmpQustionItems this[int index]
        {
			get 
			{
                // Only the upper bound is checked, and the index is read straight from the array
                // without any start offset.
                if (index < _size)
                    return this._array[index];
                else
                    throw new Exception("数组越界");
			}
            
			set 
			{
				throw new Exception("To be suplied");
			}
		}
		/// <summary>
		/// 根据因素名称返回对象集合中的对象
		/// </summary>
		public EmpQustionItems this[string itemname]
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
		/// 将项追加到集合末尾
		/// </summary>
		/// <param name="value">要添加到，集合末尾的对象</param>
		public int Add(EmpQustionItems value)
		{
			// The duplicate check scans every slot, skips null ones, and returns -1 without
			// adding.
			foreach (EmpQustionItems item in _array)
			{
				if (item != null && value == item)
				{
					return -1;
				}
			}
            
			//检查空间是否足够，不足则增长
			if (_size == _array.Length)
			{
				// Growth doubles the array; the minimum of 4 extra slots only wins for arrays
				// shorter than 4 slots, so 16 slots become 32.
				int capacity = _array.Length * GROW_FACTOR;
				if (capacity < (_array .Length + _MinimumGrow))
				{
					capacity = _array.Length + _MinimumGrow;
				}
				SetCapacity(capacity);
			}
            
			//赋值并置相关参数
			this._array[this._capacity] = value;
			// The write slot wraps to 0 when it reaches the array length. After the 16th add into
			// 16 slots it becomes 0, and the next add grows the array first.
			this._capacity = (this._capacity + 1)% this._array.Length;
			this._size++;
            
			// Returns the new count, not the slot of the item.
			return this._size;
		}
        
		private void SetCapacity(int capacity)
		{
			EmpQustionItems[] newArray = new EmpQustionItems[capacity]  ;
			if (_size > 0)
			{
				// When the write slot is past 0, the first _size slots are copied in order; when
				// it has wrapped to 0, the whole old array is copied.
				if(_capacity > 0)
                    Array.Copy(this._array, 0, newArray, 0, _size);
				else
				{
					Array.Copy(this._array, 0, newArray, 0, _array.Length);
					Array.Copy(this._array, 0, newArray, _array.Length, _capacity);
				}
			}
			_array = newArray;
			// After a resize the items sit from slot 0, so the next write slot equals the count.
			_capacity = _size;
		}
		/// <summary>
		/// 从所有集合中删除项
		/// </summary>
		public void Clear()
		{
			// With a nonzero write slot only the first _size slots are cleared; otherwise the
			// whole array is cleared.
			if(_capacity > 0)
				Array.Clear(this._array, 0, _size);
			else
			{
				Array.Clear(this._array, 0, _array.Length);
				Array.Clear(this._array, 0, _capacity);
			}
			this._capacity = 0;
			this._size = 0;
		}
		/// <summary>
		/// 确定集合是否包含特定值
		/// </summary>
		/// <param name="value">要在集合中定位的EmpQustionItems对象。</param>
		/// <returns>如果找到value中的EmpQustionItems，则为true；否则为false</returns>
		public bool Contains(EmpQustionItems value)
		{
			// Compares with == across every slot of the array, not only the first _size.
			foreach(EmpQustionItems item in _array)
			{
				if (item != null && value == item)
					return true;
			}
			return false;
		}
		/// <summary>
		/// 搜索与指定对象匹配的第一个EmpQustionItems对象
		/// </summary>
		/// <param name="value">要在集合中定位的EmpQustionItems对象。 </param>
		/// <returns>如果找到，则为从零开始的 value 中的关键字索引；否则为 - 1。</returns>
		public int IndexOf(EmpQustionItems value)
		{
			// Returns the array slot of the first match.
			for (int i = 0; i < _array.Length;++i)
			{
				if (_array[i] != null && value==_array[i])
					return i;
			}
			return -1;
		}
		/// <summary>
		/// 将索引的项插入到集合中
		/// </summary>
		/// <param name="index">集合中从零开始的索引，在那里应插入值</param>
		/// <param name="value">要插入的EmpQustionItems对象</param>
		public void Insert(int index, EmpQustionItems value)
		{
			// Unlike Add, Insert rejects null and throws on a duplicate instead of returning a
			// code.
			if(value == null)
			{
				throw new Exception("插入对象不能为空");
			}
			foreach(EmpQustionItems item in _array)
			{
				if(item != null && value == item)
				{
					throw new Exception("目标在集合中");
				}
			}
            
			//检查空间是否足够，不足则增长
			if(_size == _array.Length)
			{
				int capacity = _array.Length* GROW_FACTOR;
				if(capacity < (_array.Length + _MinimumGrow))
					capacity = _array.Length + _MinimumGrow;
				SetCapacity(capacity);
			}
			// Walks from the last slot down to index, each slot taking its left neighbour, then
			// puts value at index. Inserting at 1 into [a,b,c,null] gives [a,value,b,c].
			for (int i = _array.Length -1; i >= index; --i)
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
			//置相关参数
			this._capacity = ( this._capacity + 1) % this._array.Length;
			_size++;
		}
		/// <summary>
		/// 从集合中移除特定对象的第一个匹配项
		/// </summary>
		/// <param name="value">EmpQustionItems要从集合中移除的对象</param>
		public void Remove(EmpQustionItems value)
		{
			if (value == null)
				return;
            
			// Null is ignored, and only the first matching slot is removed through RemoveAt.
			for (int i = 0; i < _array.Length; ++i)
			{
				if (_array[i] != null && value == _array[i])
				{
					RemoveAt(i);
					return;
				}
			}
		}
		/// <summary>
		/// 移除在指定的索引处的集合中的EmpQustionItems
		/// </summary>
		/// <param name="index">与要移除的EmpQustionItems的从零开始的索引</param>
		public void RemoveAt(int index)
		{
			// Shifts every later slot one step left and nulls the last slot, so removing slot 1
			// from [a,b,c,null] gives [a,c,null,null].
			for (int i = index; i < _array.Length; ++i)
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
            
			// Adding the array length before the modulo keeps the write slot from going negative
			// when it is 0.
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size--;
            
			// Shrinks to half when the count drops to exactly half the array length, but never
			// below 4 slots; 32 slots holding 16 items become 16 slots.
			if (_size == _array.Length / 2)
			{
				int capacity = _array.Length / 2;
				if (capacity < _MinimumGrow)
				{
					capacity = _MinimumGrow;
				}
				SetCapacity(capacity);
			}
		}
		#endregion

		#region CONST

		private const int DEFAULTCAPACITY = 16;
		private const int _MinimumGrow = 4;
		private const int GROW_FACTOR = 2; 
		#endregion

		#region 实现区
		/// <summary>
		/// 可枚举对象
		/// </summary>
		public class EmpQustionItemsEnumerator : System.Collections.IEnumerator
		{
			#region 构造函数
			/// <summary>
			/// _curentelement starts as the collection's array, which Current treats as no element
			/// yet. An empty collection starts at index -1, so MoveNext returns false at once.
			/// </summary>
			internal EmpQustionItemsEnumerator(EmpQustionItemsCollection lc)
			{
				this._lc = lc;
				this._index = 0;
				this._curentelement = _lc._array;
				if (_lc._size == 0) this._index = -1;
			}
			#endregion

			private EmpQustionItemsCollection _lc;
			private int _index;
			private Object _curentelement;

			#region IEnumerator Members
			/// <summary>
			/// 将枚举数推进到集合的下一个元素
			/// </summary>
			/// <returns>如果枚举数成功地推进到下一个元素，则为true；如果枚举数越过集合的尾端，则为false。 </returns>
			public virtual bool MoveNext()
			{
				// Index -1 marks the end, and restoring the array marker makes Current throw.
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index ++;
                
				// After the last of _size items the index becomes -1, so the next call returns
				// false.
				if (_index == _lc._size) 
				{
					_index = - 1;
				}
				return true;
			}
			/// <summary>
			/// 将枚举数设置为其初始位置，该位置位于集合中的第一个元素之前。
			/// </summary>
			public virtual void Reset()
			{
				if (_lc._size == 0)
				{
					this._index = -1;
				}
				else
				{
					this._index = 0;
				}
				this._curentelement = _lc._array;
			}
			/// <summary>
			/// 获取集合中的当前元素
			/// </summary>
			public virtual object Current 
			{
				get
				{
					// The reference comparison with the array tells whether MoveNext has set an
					// element; both branches throw.
					if (_curentelement == _lc._array)
					{
						if (_index == 0)
							throw new InvalidOperationException("Invalid Operation");
						else
							throw new InvalidOperationException("Invalid operation");
					}
					else return _curentelement;
				}
			}

			#endregion      
		}
		#endregion
	}
}
