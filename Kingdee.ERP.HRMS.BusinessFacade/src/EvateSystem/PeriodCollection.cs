/*
 * Stores Period objects in an array that grows and shrinks, with count, positional access, add,
 * insert, remove and a forward-only enumerator. Membership tests compare references only, so two
 * Period objects with the same ID are distinct entries. _size is the element count and _capacity
 * the slot where Add writes next, kept modulo the array length; SetCapacity resets it to _size.
 * Several interface members throw instead of acting.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// 考核期间集合
	/// </summary>
	public class PeriodCollection : ICollection, IEnumerable
	{
		#region 构造函数
		/// <summary>
		/// Smallest step the array grows by and smallest size it shrinks to.
		/// </summary>
		private const int _MinimumGrow = 4;
		private Period[] _array;
		private int _size;
		private int _capacity;

		public PeriodCollection()
		{
			_array = new Period[16];
			_capacity = 0;
			_size = 0;
		}

		public PeriodCollection(DataTable dt)
		{
			_array = new Period[16];
			_capacity = 0;
			_size = 0;
			System.Guid id;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// Each row must carry a Guid ID column, and each becomes a Period wrapping that
				// ID.
				id = (System.Guid)dt.Rows[i]["ID"];
				Add(new Period(id));
			}
		}
		#endregion

		#region ICollection 成员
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

		internal Period GetElement(int i)
		{
			// Reads a slot by position taken modulo the array length.
			return _array[i % _array.Length];
		}
		#endregion

		#region IEnumerable 成员
		public IEnumerator GetEnumerator()
		{
			return new PeriodEnumerator(this);
		}
		#endregion

		#region IList 成员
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

		public Period this[int index]
		{
			get
			{
				if (index < _size)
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

		public Period this[string itemname]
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

		public int Add(Period value)
		{
			// A Period already present by reference is not added again and -1 is returned;
			// otherwise the return value is the new count, not the index.
			foreach (Period item in _array)
			{
				if (item != null && (object)value == (object)item)
				{
					return -1;
				}
			}
			if (_size == _array.Length)
			{
				// A full array doubles, growing by at least four slots, so 16 slots become 32.
				int newCapacity = _array.Length * 2;
				if (newCapacity < _array.Length + _MinimumGrow)
				{
					newCapacity = _array.Length + _MinimumGrow;
				}
				SetCapacity(newCapacity);
			}
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size++;
			return _size;
		}

		private void SetCapacity(int capacity)
		{
			Period[] newArray = new Period[capacity];
			if (_size > 0)
			{
				// When the write slot is above zero the first _size slots are copied; when it has
				// wrapped to zero, as after filling the array exactly, the whole old array is
				// copied.
				if (_capacity > 0)
				{
					Array.Copy(_array, 0, newArray, 0, _size);
				}
				else
				{
					Array.Copy(_array, 0, newArray, 0, _array.Length);
					Array.Copy(_array, 0, newArray, _array.Length, _capacity);
				}
			}
			_array = newArray;
			_capacity = _size;
		}

		public void Clear()
		{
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

		public bool Contains(Period value)
		{
			foreach (Period item in _array)
			{
				if (item != null && (object)value == (object)item)
				{
					return true;
				}
			}
			return false;
		}

		public int IndexOf(Period value)
		{
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && (object)value == (object)_array[i])
				{
					return i;
				}
			}
			return -1;
		}

		public void Insert(int index, Period value)
		{
			if (value == null)
			{
				throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
			}
			foreach (Period item in _array)
			{
				if (item != null && (object)value == (object)item)
				{
					throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
				}
			}
			if (_size == _array.Length)
			{
				int newCapacity = _array.Length * 2;
				if (newCapacity < _array.Length + _MinimumGrow)
				{
					newCapacity = _array.Length + _MinimumGrow;
				}
				SetCapacity(newCapacity);
			}
			// Moves every slot from the end of the array down to index one step right, then stores
			// the value at index.
			for (int i = _array.Length - 1; i >= index; i--)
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

		public void Remove(Period value)
		{
			if (value == null)
			{
				return;
			}
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && (object)value == (object)_array[i])
				{
					RemoveAt(i);
					return;
				}
			}
		}

		public void RemoveAt(int index)
		{
			for (int i = index; i < _array.Length; i++)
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
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size--;
			// Shrinks when the count falls to half the array length, to no fewer than four slots;
			// removing the 17th item from 32 slots leaves 16 items in 16 slots.
			if (_size == _array.Length / 2)
			{
				int newCapacity = _array.Length / 2;
				if (newCapacity < _MinimumGrow)
				{
					newCapacity = _MinimumGrow;
				}
				SetCapacity(newCapacity);
			}
		}
		#endregion

		#region 枚举器
		public class PeriodEnumerator : IEnumerator
		{
			private PeriodCollection _collection;
			private int _index;
			private object _currentElement;

			internal PeriodEnumerator(PeriodCollection collection)
			{
				_collection = collection;
				_index = 0;
				// The array itself serves as a marker meaning there is no current element; Current
				// throws while it is set.
				_currentElement = _collection._array;
				if (_collection._size == 0)
				{
					_index = -1;
				}
			}

			public virtual bool MoveNext()
			{
				if (_index < 0)
				{
					_currentElement = _collection._array;
					return false;
				}
				_currentElement = _collection.GetElement(_index);
				_index++;
				// An _index of -1 marks the end; it is set once the last element is returned, so
				// the next MoveNext gives false.
				if (_index == _collection._size)
				{
					_index = -1;
				}
				return true;
			}

			public virtual void Reset()
			{
				if (_collection._size == 0)
				{
					_index = -1;
				}
				else
				{
					_index = 0;
				}
				_currentElement = _collection._array;
			}

			public virtual object Current
			{
				get
				{
					if (_currentElement == _collection._array)
					{
						if (_index == 0)
						{
							throw new InvalidOperationException("Invalid Operation");
						}
						throw new InvalidOperationException("Invalid operation");
					}
					return _currentElement;
				}
			}
		}
		#endregion
	}
}
