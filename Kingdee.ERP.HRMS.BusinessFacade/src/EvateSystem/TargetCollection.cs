/*
 * Holds Target objects in a growable array, built empty or from the ID column of a DataTable with
 * one new Target(id) per row. _array is the storage, _size the count, and _capacity the slot the
 * next Add writes to, stepped modulo the array length. Add and Insert double the array when it is
 * full, RemoveAt shifts later slots left and halves the array at half use, and SetCapacity repacks
 * items from slot 0. TotalWeight adds up the items' Weight, and TargetEnumerator walks slots 0 to
 * Count-1.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	public class TargetCollection : ICollection, IEnumerable
	{

		/// <summary>
		/// Sets the floor for resizing: growth adds at least 4 slots, and shrinking never goes
		/// below 4.
		/// </summary>
		const int _MinimumGrow = 4;

		Target[] _array;
		int _size;
		int _capacity;


		/// <summary>
		/// 初始化TargetCollection类的实例
		/// </summary>
		public TargetCollection()
		{
			_array = new Target[16];
			_capacity = 0;
			_size = 0;
		}
		/// <summary>
		/// 初始化TargetCollection类的实例
		/// </summary>
		public TargetCollection(DataTable dt)
		{
			_array = new Target[16];
			_capacity = 0;
			_size = 0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// The cast fails on DBNull or a non-Guid value, so every row needs a GUID in its
				// ID column.
				Guid handjobID = (Guid)dt.Rows[i]["ID"];
				this.Add(new Target(handjobID));
			}

		}
		#region 公共属性
		
		/// <summary>
		/// 集合中的元素个数
		/// </summary>
		public int Count
		{
			get
			{
				return _size;
			}
		}

		public int TotalWeight
		{
			get
			{
				// Sums Weight over the first Count items through the indexer; an empty collection
				// gives 0. Example: weights 30, 50 and 20 give 100.
				int totalWeight = 0;
				int count = this.Count;
				for(int i=0;i<count;i++)
				{
					totalWeight += this[i].Weight;
				}
				return totalWeight;
			}
		}

		#endregion

		#region ICollection实现 (属性)
		/// <summary>
		/// 获取 System.Collections.ICollection 是否同步(线程安全)访问
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// 获取可用于同步对 System.Collections.ICollection 的访问的对象
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}
		/// <summary>
		/// 将System.Collections.ICollection的元素复制到数组的指定索引位置
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}
		#endregion

		#region IEnumerableb实现
		internal Target GetElement(int i)
		{
			return _array[i%_array.Length];
		}
		/// <summary>
		/// 返回循环访问 System.Collections.IEnumerable 的枚举数
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return new TargetEnumerator(this);
		}
		#endregion

		#region IList 接口实现(主要属性与方法)
		/// <summary>
		/// 获取一个值,该值指示一个 System.Collections.IList 是否具有固定大小
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// 获取一个值,判断 System.Collections.IList 是否只读
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// 获取或设置一个元素,根据索引
		/// </summary>
		public Target this[int index]
		{
			get
			{
				// Only the upper bound is checked; a negative index reaches the array and throws
				// IndexOutOfRangeException.
				if(index < _size)
				{
					return _array[index];
				}
				throw new Exception(HRResource.GetResource("数组越界", "009004026803"));
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}
		public Target this[string itemname]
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
		/// 将一个项添加到 System.Collections.IList 的末尾
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(Target value)
		{
			// If we already contain this value then dont' add it
			foreach (Target d in _array)
			{
				// A Target already present (by ==) returns -1 without throwing. Otherwise the
				// return value is the new Count.
				if (d != null && value == d)
					return -1;
			}

			// If our array is full then grow it
			if (_size == _array.Length)
			{
				// Example: with 16 of 16 slots used, the length becomes 32, because doubling beats
				// 16 + 4.
				int newcapacity = _array.Length * 2;

				if (newcapacity < _array.Length + _MinimumGrow)
					newcapacity = _array.Length + _MinimumGrow;

				SetCapacity(newcapacity);
			}
			_array[_capacity] = value;
			// Wraps to 0 once the last slot is filled. The next growth then copies the whole array
			// and resets the write slot to _size.
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
			return _size;
		}

		/// <summary>
		/// 将集合的容量设置为capacity的大小
		/// </summary>
		/// <param name="capacity"></param>
		private void SetCapacity(int capacity)
		{
			// Copies into a new array of the given length and sets the write slot to _size,
			// leaving items in slots 0 to _size-1.
			Target[] newarr = new Target[capacity];
			if (_size > 0)
			{
				if (_capacity > 0)
					Array.Copy(_array, 0, newarr, 0, _size);
				else
				{
					Array.Copy(_array, 0, newarr, 0, _array.Length);
					Array.Copy(_array, 0, newarr, _array.Length, _capacity);
				}
			}
			_array = newarr;
			_capacity = _size;
		}
		/// <summary>
		/// 从System.Collections.IList移除所有项
		/// </summary>
		public void Clear()
		{
			if (_capacity > 0)
				Array.Clear(_array, 0, _size);
			else
			{
				Array.Clear(_array, 0, _array.Length);
				Array.Clear(_array, 0, _capacity);
			}
			_capacity = 0;
			_size = 0;
		}
		/// <summary>
		/// 确定 System.Collections.IList 是否包含特定值
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(Target value)
		{
			// Scans every slot, not just the first Count, skipping nulls.
			foreach (Target d in _array)
			{
				if (d != null && value == d)
					return true;
			}
			return false;
		}
		/// <summary>
		/// 确定 System.Collections.IList 中特定项的索引
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf(Target value)
		{
			// Returns the physical slot number, or -1 when the item is absent.
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && value == _array[i])
					return i;
			}
			return -1;
		}
		/// <summary>
		/// 将一个项插入到 System.Collections.IList 的指定索引处
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, Target value)
		{
			// Unlike Add, Insert throws for a null or duplicate value instead of returning -1.
			if (value == null)
			{
				throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
			}

			foreach (Target d in _array)
			{
				if (d != null && value == d)
				{
					throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
				}
			}

			if (_size == _array.Length)
			{
				int newcapacity = _array.Length * 2;

				if (newcapacity < _array.Length + _MinimumGrow)
					newcapacity = _array.Length + _MinimumGrow;

				SetCapacity(newcapacity);
			}

			// Shifts slots index to Count-1 one place right, starting from the top. Example: Count
			// 3 and index 1 give a[3]=a[2], a[2]=a[1], a[1]=value. index is expected to lie from 0
			// to Count.
			for (int i = _size; i >= index; i--)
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
		/// <summary>
		/// 从 System.Collections.IList 中移除特定的项的首次匹配项
		/// </summary>
		/// <param name="value"></param>
		public void Remove(Target value)
		{
			if (value == null)
				return;
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && value == _array[i])
				{
					RemoveAt(i);
					return;
				}
			}
		}
		/// <summary>
		/// 移除 System.Collections.IList 指定索引处的项
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			// Closes the gap by pulling every later slot left and nulling the last one; index must
			// name an occupied slot.
			for (int i = index; i < _array.Length; i++)
			{
				if (i != _array.Length - 1)
					_array[i] = _array[i + 1];
				else
					_array[i] = null;
			}
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;

			_size--;
			// Shrinks at exactly half use. Example: a 16-slot array dropping from 9 to 8 items is
			// cut to 8 slots.
			if (_size == _array.Length / 2)
			{
				int newcapacity = _array.Length / 2;
				if (newcapacity < _MinimumGrow)
					newcapacity = _MinimumGrow;

				SetCapacity(newcapacity);
			}
		}
		#endregion

		#region IEnumerator接口实现 (仅在本集合中使用,因而用内部类方式嵌套实现)
		public class TargetEnumerator : IEnumerator 
		{
			private TargetCollection _lc;
			private int _index;
			private object _curentelement;

			internal TargetEnumerator(TargetCollection lc)
			{
				_lc = lc;
				_index = 0;
				// The collection's own array marks "no current element", and Current throws
				// InvalidOperationException while it is set.
				_curentelement = _lc._array;
				if (_lc._size == 0)
				{
					// An index of -1 means finished, so an empty collection yields nothing.
					_index = -1;
				}
			}
				
			#region IEnumerator 成员

			public virtual bool MoveNext()
			{
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				// GetElement wraps the index modulo the array length, so the enumerator reads
				// slots 0 to Count-1 in order.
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
					if (_curentelement == _lc._array)
					{
						if (_index == 0)
							throw new InvalidOperationException("Invalid Operation");
						else
							throw new InvalidOperationException("Invalid operation");
					}
					else
						return _curentelement;
				}
			}
			#endregion
		}
		#endregion
	}
}
