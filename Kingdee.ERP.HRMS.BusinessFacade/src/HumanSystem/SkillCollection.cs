/*
 * Keeps a list of Skill objects in a growable array, built from a data reader or a DataTable whose
 * column count decides which Skill constructor each row uses. _size counts the stored items, and
 * _capacity is the slot the next Add writes to, wrapping modulo the array length. SetCapacity
 * copies the items into a new array and sets that slot to just past them. Add and Insert grow a
 * full array, RemoveAt shifts later items left and shrinks at half occupancy, and SkillEnumerator
 * reads the first _size slots through GetElement.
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
	/// 委托 SkillCollection 的摘要说明.
	/// </summary>
	public class SkillCollection: System.Collections.ICollection
	{
		#region SkillCollection 构造函数和属性

		/// <summary>
		/// Begins with 16 empty slots and both counters at zero.
		/// </summary>
		public SkillCollection()
		{
			_array = new Skill[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
		}


		/// <summary>
		/// The reader's field count decides each row's layout. Four fields give ID, qualification
		/// level, mastery and mandatory flag; three give ID, mastery and flag; any other count uses
		/// only the ID in field 0. The reader is closed after the last row.
		/// </summary>
		public SkillCollection(System.Data.IDataReader dr)
		{
			_array = new Skill[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
			System.Guid skillID;
			byte qualificationLevel;
			byte mastery;
			bool mandatory;

			while(dr.Read())
			{
				if (dr.FieldCount==4)
				{
					skillID=dr.GetGuid(0);
					// GetByte expects a byte-typed column, such as a SQL tinyint.
					qualificationLevel = dr.GetByte(1);
					mastery=dr.GetByte(2);
					mandatory=dr.GetBoolean(3);
					this.Add(new Skill(skillID,qualificationLevel,mastery,mandatory));
				}
				else if (dr.FieldCount == 3)
				{
					skillID=dr.GetGuid(0);
					mastery=dr.GetByte(1);
					mandatory=dr.GetBoolean(2);
					this.Add(new Skill(skillID,mastery,mandatory));
				}
				else
				{
					skillID=dr.GetGuid(0);
					this.Add(new Skill(skillID));
				}
			}
			dr.Close();
		}


		public SkillCollection(DataTable dt)
		{
			_array = new Skill[_DefaultCapacity];
			_capacity = 0;
			_size = 0;
			System.Guid skillID;
			byte qualificationLevel;
			byte mastery;
			bool mandatory;

			// The column count is read once, so every row goes to the same Skill constructor.
			int n=dt.Columns.Count;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				if (n==4)
				{
					skillID=(System.Guid)dt.Rows[i][0];
					// These casts unbox, so the cells must hold System.Byte and System.Boolean
					// values; a DBNull value or a wider integer type throws InvalidCastException.
					qualificationLevel = (byte)dt.Rows[i][1];
					mastery=(byte)dt.Rows[i][2];
					mandatory=(bool)dt.Rows[i][3];
					this.Add(new Skill(skillID,qualificationLevel,mastery,mandatory));
				}
				else if (n == 3)
				{
					skillID=(System.Guid)dt.Rows[i][0];
					mastery=(byte)dt.Rows[i][1];
					mandatory=(bool)dt.Rows[i][2];
					this.Add(new Skill(skillID,mastery,mandatory));
				}
				else
				{
					skillID=(System.Guid)dt.Rows[i][0];
					this.Add(new Skill(skillID));
				}
			}
		}

		#endregion SkillCollection 构造函数和属性

		/// <summary>
		/// 有条件查询
		/// </summary>
		public SkillCollection Select(string querystring)
		{
			SkillCollection lc=new SkillCollection();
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
		/// Used by SkillEnumerator; the modulo maps any non-negative index into the array.
		/// </summary>
		internal Skill GetElement(int i)
		{
			return  _array[ i % _array.Length];
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return new SkillEnumerator(this);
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


		public Skill this [int index]
		{
			get
			{
				// The check compares against _size, so only filled positions are returned.
				if(index>=0 && index<_size)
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
		/// 通过ID得到对象
		/// </summary>
		public Skill this [System.Guid skillID]
		{
			get
			{
				// Returns the first stored item with the given ID, skipping empty slots, or null
				// when none matches.
				for(int i=0;i<_array.Length;i++)
				{
					if(_array[i] != null && _array[i].ID==skillID)
					{
						return _array[i];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// 通过itemname 得到对象
		/// </summary>
		public Skill this [string itemname]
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
		/// Returns -1 and adds nothing when an item equal by == is stored. Otherwise it grows a
		/// full array to twice its length, by at least four slots, writes at _capacity and returns
		/// the new count.
		/// </summary>
		public int Add(Skill value)
		{
			int newcapacity,re;
			//判断是否有测同一对象在链中存在
			foreach (Skill lnodes in _array)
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

			// _capacity wraps to 0 when the last slot fills: the sixteenth Add into 16 slots
			// leaves it at 0, and the next Add first grows to 32, which sets it back to 16.
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size = _size + 1;
			return _size;
		}

		/// <summary>
		/// Copies the stored items to the start of the new array and sets the write slot just past
		/// them. A write slot of 0 with items present means the array was exactly full, so the
		/// whole array is copied and the second copy moves zero elements.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			Skill[] newarray = new Skill[capacity];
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
		/// Matches with == across all slots, while IndexOf, Remove and the Guid indexer match by
		/// ID.
		/// </summary>
		public bool Contains(Skill value)
		{
			foreach (Skill n in _array)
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
		public int IndexOf(Skill value)
		{
			// Returns the first slot whose item shares value's ID, or -1; value must not be null
			// because its ID is read.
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

        public void Insert(int index, Skill value)
		{
			int newcapacity;
			// Null, or an item already present by ==, is rejected with a resource-text exception
			// before any change is made.
			if (value==null)
			{
				throw new System.Exception( HRResource.GetResource("插入对象不能为空","009004026805"));
			}
			else
			{
				foreach (Skill n in _array)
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

				// Grows first when full, then shifts slots right from index to make room and
				// places the value at index.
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

				// The count and the write slot advance as in Add.
				_capacity = (_capacity + 1) % _array.Length;
				_size++;

			}

		}

		/// <summary>
		/// Ignores null and otherwise removes the first item with the same ID through RemoveAt; no
		/// match leaves the collection unchanged.
		/// </summary>
		public void Remove(Skill value)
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

		public void RemoveAt(int index)
		{
			// Moves each later slot one place left and nulls the last one, keeping the items
			// packed from slot 0.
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
			// Adding the length first keeps the modulo non-negative, so slot 0 of 16 becomes 15.
			_capacity = (_capacity + _array.Length - 1) % _array.Length;
			_size = _size -1 ;
			// Shrinks only when the count equals exactly half the length, down to that half with 4
			// as the floor; removing one of 9 items in 16 slots leaves 8 items and an 8-slot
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
		/// _curentelement holds the collection's own array as a marker for "no current item", and
		/// an _index of -1 means enumeration is over or the collection is empty.
		/// </summary>
		public class SkillEnumerator :  System.Collections.IEnumerator
		{
			private SkillCollection _lc ;
			private int _index ;
			private object _curentelement;

			internal SkillEnumerator(SkillCollection lc)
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
			/// Hands out the item at _index and steps forward; reaching _size sets _index to -1, so
			/// the following call restores the marker and returns false.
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
				// As in the constructor, an empty collection starts in the finished state.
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
					// Whenever the marker is set, Current throws: before the first MoveNext, after
					// Reset and after the end.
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
		/// Shared growth settings: double the length when growing, by at least 4 slots, and halve
		/// it when shrinking, but keep at least 4 slots.
		/// </summary>
		private const int _DefaultCapacity = 16;
		private const int _GrowthFactor =   2;
		private const int _MinimumGrow =    4;
		private Skill[] _array;
		private int _size ;
		private int _capacity ;
	}

	#endregion Collection Implement
}
