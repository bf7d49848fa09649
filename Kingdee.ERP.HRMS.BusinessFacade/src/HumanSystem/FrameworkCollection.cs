/*
 * Keeps a list of Framework objects in a growable array, filled either from a data reader or from
 * a DataTable whose rows carry framework IDs. _size counts the stored items, and _capacity is the
 * slot the next Add writes to, advancing modulo the array length. SetCapacity copies the items
 * into a new array and moves that slot to just past them. Add and Insert grow a full array, while
 * RemoveAt shifts later items left and shrinks the array when the count falls to half its length.
 * FrameworkEnumerator reads the first _size slots through GetElement.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	#region Collection Implement
	/// <summary>
	/// 委托 FrameworkCollection 的摘要说明.
	/// </summary>
	public class FrameworkCollection: System.Collections.ICollection
	{
		#region FrameworkCollection 构造函数和属性

		/// <summary>
		/// Starts with 16 empty slots; both counters at zero mean the first Add writes slot 0.
		/// </summary>
		public FrameworkCollection()
		{
			_array = new Framework[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
		}


		/// <summary>
		/// Each row becomes a new Framework, built from the Guid in the reader's first column and
		/// passed through Add in read order; the reader is closed after the last row.
		/// </summary>
		public FrameworkCollection(System.Data.IDataReader dr)
		{
			_array = new Framework[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
			System.Guid frameworkID;

			while(dr.Read())
			{
				frameworkID=dr.GetGuid(0);
				this.Add(new Framework(frameworkID));
			}
			dr.Close();
		}


		/// <summary>
		/// The cast needs the "ID" cell to hold a Guid, so a DBNull value there throws
		/// InvalidCastException.
		/// </summary>
		public FrameworkCollection(System.Data.DataTable dt)
		{
			_array = new Framework[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
			System.Guid frameworkID;

			for (int i=0;i<dt.Rows.Count;i++)
			{
				frameworkID=(System.Guid)dt.Rows[i]["ID"];
				this.Add(new Framework(frameworkID));
			}
		}

		#endregion FrameworkCollection 构造函数和属性

		/// <summary>
		/// 有条件查询
		/// </summary>
		public FrameworkCollection Select(string querystring)
		{
			FrameworkCollection lc=new FrameworkCollection();
			for (int i=0;i<this.Count;i++)
			{
			}
			
			throw new System.Exception("To be suplied");
		}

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

		public void CopyTo(System.Array array, int index)
		{
			throw new System.Exception("To be suplied");
		}

		/// <summary>
		/// Used by the enumerator; the modulo maps any non-negative i into the array, so i equal to
		/// the length maps back to slot 0.
		/// </summary>
		internal Framework GetElement(int i)
		{
			return  _array[ i % _array.Length];
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new FrameworkEnumerator(this);
		}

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


		public Framework this [int index]
		{
			get
			{
				// Checks against the item count, so only filled slots are returned.
				if(index<_size)
				{
					return _array[index];
				}
				else
				{
					throw new System.Exception( HRResource.GetResource("数组越界","009004026803"));
				}
			}

			set
			{
				throw new System.Exception("To be suplied");
			}
		}


		/// <summary>
		/// 通过itemname 得到对象
		/// </summary>
		public Framework this [string itemname]
		{
			get
			{
				throw new System.Exception("To be suplied");
			}
			set
			{
				throw new System.Exception("To be suplied");
			}
		}

		/// <summary>
		/// Returns -1 and adds nothing when an item equal by == is already stored, otherwise
		/// returns the new count. A full array grows to twice its length but by at least four
		/// slots, so 16 full slots become 32.
		/// </summary>
		public int Add(Framework value)
		{
			int newcapacity,re;
			//判断是否有测同一对象在链中存在
			foreach (Framework lnodes in _array)
			{
				if (lnodes != null)
				{
					if (value == lnodes)
					{
						re = -1;
						return re;
					}
				}
			}

			//判断是否链管连续
			if (_size == _array.Length)
			{
				//进行链条延展
				newcapacity = _array.Length * _GrowthFactor;
				if (newcapacity < (_array.Length + _MinimumGrow))
				{
					newcapacity = (_array.Length + _MinimumGrow);
				}
				SetCapacity(newcapacity);
			}

			// _capacity wraps to 0 when the last slot fills: with 16 slots the sixteenth Add
			// leaves it at 0, and the next Add grows first, which sets it back to 16.
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size = _size + 1;
			return _size;
		}

		/// <summary>
		/// Copies the stored items to the start of the new array and sets the write slot just past
		/// them. A write slot of 0 with items present means the array was exactly full, so the
		/// whole array is copied, and the second copy then moves zero elements.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			Framework[] newarray = new Framework[capacity];
			if (_size > 0)
			{
				if (_capacity > 0)
				{
					//把_array 数组的内容复制到 newarray 数组的第0个元素并复制size个元素
					System.Array.Copy(_array,0,newarray,0,_size);
				}
				else
				{
					//上面定义的集合的大小等于array的长度
					System.Array.Copy(_array,0,newarray,0,_array.Length);
					System.Array.Copy(_array,0,newarray,_array.Length,_capacity);
				}
			}
			_array = newarray;
			_capacity = _size;
		}

		/// <summary>
		/// 从 ICollection 中移除所有元素。
		/// </summary>
		public void Clear()
		{
			// A write slot of 0 covers both a full array and an empty one, so the whole array is
			// cleared; otherwise only the first _size slots hold items.
			if (_capacity > 0)
			{
				System.Array.Clear(_array, 0, _size);
			}
			else
			{
				System.Array.Clear(_array,0,_array.Length);
				System.Array.Clear(_array,0,_capacity);
			}
			_capacity = 0;
			_size=0;
		}

		/// <summary>
		/// Scans every slot with ==, while IndexOf and Remove match by ID instead.
		/// </summary>
		public bool Contains(Framework value)
		{
			foreach (Framework n in _array)
			{
				if (n != null)
				{
					if (value == n)
					{
						return true;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// 确定值在集合中的位置
		/// </summary>
		public int IndexOf(Framework value)
		{
			// Returns the first slot whose item has the same ID as value, or -1; value must not be
			// null because its ID is read for each stored item.
			for (int i=0;i<_array.Length;i++)
			{
				if (_array[i] !=null)
				{
					if (value.ID == _array[i].ID)
					{
						return i;
					}
				}
			}
			return -1;
		}

        /// <summary>
        /// Null, or an item already present by ==, is rejected with a resource-text exception
        /// before anything changes; growth then works as in Add.
        /// </summary>
        public void Insert(int index, Framework value)
		{
			int newcapacity;
			if (value==null)
			{
				throw new System.Exception( HRResource.GetResource("插入对象不能为空","009004026805"));
			}
			else
			{
				foreach (Framework n in _array)
				{
					if (n != null)
					{
						if (value == n)
						{
							throw new System.Exception(HRResource.GetResource("目标在集合中","009004026806"));
						}
					}
				}

				//判断链条是否连续。
				if (_size == _array.Length)
				{
					//进行链条延展
					newcapacity = _array.Length * _GrowthFactor;
					if (newcapacity < (_array.Length + _MinimumGrow))
					{
						newcapacity = (_array.Length + _MinimumGrow);
					}
					SetCapacity(newcapacity);
				}

				// Elements from index onwards shift right by one and the value is written at index.
				for (int i=(_array.Length-1);i>=index;i--)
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
				// The count and the write slot each advance by one, as in Add.
				_capacity = (_capacity + 1) % _array.Length;
				_size++;

			}

		}

		/// <summary>
		/// Null is ignored. Otherwise the first item with the same ID is removed through RemoveAt,
		/// and no match leaves the collection unchanged.
		/// </summary>
		public void Remove(Framework value)
		{
			if (value == null)
			{
				return;
			}
			else
			{
				for (int i=0;i<_array.Length;i++)
				{
					if (_array[i] != null)
					{
						if (value.ID == _array[i].ID)
						{
							this.RemoveAt(i);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Shifts every later slot one place left and clears the last slot, so the items stay
		/// packed from slot 0.
		/// </summary>
		public void RemoveAt(int index)
		{
			for (int i=index;i<_array.Length;i++)
			{
				if (i != (_array.Length-1))
				{
					_array[i] = _array[i+1];
				}
				else
				{
					_array[i] = null;
				}
			}
			// Adding the length before the modulo keeps the result non-negative, so a write slot
			// of 0 in 16 slots becomes 15.
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size = _size -1 ;
			// Shrinks only when the count equals exactly half the length, down to that half but
			// never below 4; removing one of 17 items in 32 slots leaves 16 items and a 16-slot
			// array.
			if (_size  == (_array.Length /_GrowthFactor))
			{
				int newcapacity = _array.Length / _GrowthFactor;
				if (newcapacity < _MinimumGrow)
				{
					newcapacity = _MinimumGrow;
				}
				SetCapacity(newcapacity);
			}
		}

		/// <summary>
		/// _curentelement holds the collection's own array as a marker meaning "no current item",
		/// and an _index of -1 means no items remain.
		/// </summary>
		public class FrameworkEnumerator :  System.Collections.IEnumerator
		{
			private FrameworkCollection _lc ;
			private int _index ;
			private object _curentelement;

			internal FrameworkEnumerator(FrameworkCollection lc)
			{
				_lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if(_lc._size == 0)
				{
					_index = -1;
				}
			}

			/// <summary>
			/// Returns the item at _index and steps forward; after the last item _index becomes -1,
			/// so the next call restores the marker and returns false.
			/// </summary>
			public virtual bool MoveNext()
			{
				if(_index<0)
				{
					_curentelement = _lc._array;
					return false;
				}
				else
				{
					_curentelement = _lc.GetElement(_index);
					_index ++;
					if(_index == _lc._size)
					{
						_index = -1;
					}
					return true;
				}
			}

			/// <summary>
			/// 重置集合中的迭代数。将枚举数置于集合中第一个元素之前。
			/// </summary>
			public virtual void Reset()
			{
				if(_lc._size == 0)
				{
					_index = -1;
				}
				else
				{
					_index=0;
				}	
				_curentelement = _lc._array;
			}
			/// <summary>
			/// 获取集合中的当前元素
			/// </summary>
			public virtual object Current
			{
				get
				{
					// Because of the marker check, Current throws before the first MoveNext, after
					// Reset and once enumeration has ended.
					if(_curentelement == _lc._array)
					{
						if(_index == 0)
						{
							throw new System.InvalidOperationException("Invalid Operation");
						}
						else
						{
							throw new System.InvalidOperationException("Invalid operation");
						}
					}
					else
					{
						return _curentelement;
					}
				}
			}
		}
		/// <summary>
		/// Growth settings shared by Add, Insert and RemoveAt: double the length, with 4 slots as
		/// both the least growth step and the smallest shrunk size.
		/// </summary>
		private const int _DefaultCapacity = 16;
		private const int _GrowthFactor =   2;
		private const int _MinimumGrow =    4;
		private Framework[] _array;
		private int _size ;
		private int _capacity ;
	}

	#endregion Collection Implement
}
