/*
 * TrainingActivityCollection keeps TrainingActivity objects in its own resizable array, with _size
 * as the item count and _capacity as the next write slot, and walks them with a nested enumerator.
 * Suggestion is a thin handle around an ID. Each of its property reads or writes makes a fresh
 * SuggestionDBInfo or SuggestionDBUpdate call, so nothing is cached between accesses. Leader has
 * only an empty constructor.
 */
using System;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// TrainingActivityCollection的摘要说明。
	/// </summary>
	public class TrainingActivityCollection:ICollection
	{
		
		/// <summary>
		/// Smallest number of slots added on growth and the floor the array may shrink to.
		/// </summary>
		private const int _MinimumGrow = 4;
		private TrainingActivity[] _array;
		/// <summary>
		/// Number of stored items; Count and the indexer bound rely on it.
		/// </summary>
		private int _size;
		/// <summary>
		/// Despite its name this is the slot the next Add writes to, wrapped modulo the array
		/// length.
		/// </summary>
		private int _capacity;

		public TrainingActivityCollection()
		{
			_array = new TrainingActivity[16];
			_capacity = 0;
			_size = 0;
		}
		
		/// <summary>
		/// Each row must have an ID column holding a Guid; the object comes from
		/// TrainingActivity.GetTrainingActivity and goes through Add, so duplicates are skipped.
		/// </summary>
		public TrainingActivityCollection(System.Data.DataTable dt)
		{
			_array = new TrainingActivity[16];
			_capacity = 0;
			_size = 0;

			for(int i=0;i<dt.Rows.Count;i++)
			{
				Guid id = (System.Guid)dt.Rows[i]["ID"];
				this.Add(TrainingActivity.GetTrainingActivity(id));
			}
		}

		public int Count
		{
			get { return _size; }
		}


		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return this;  }
		}
		
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		/// <summary>
		/// Wraps the index modulo the array length; the enumerator reads items through this.
		/// </summary>
		internal TrainingActivity GetElement(int i)
		{
			return (TrainingActivity)_array[i % _array.Length];
		}

		public IEnumerator GetEnumerator()
		{
			return new TrainingActivityEnumerator(this);
		}

		public bool IsFixedSize
		{
			get { return false;  }
		}
		
		public bool IsReadOnly
		{
			get { return false; }
		}
		
		public TrainingActivity this[int index]
		{
			get 
			{				
				// Only indexes below _size are accepted; a negative index reaches the array and
				// throws IndexOutOfRangeException.
				if(index < _size) return (TrainingActivity)_array[index];			
				throw new Exception("数组越界");
			}
			set { throw new Exception("To be suplied"); }
		}
		
		public TrainingActivity this[string itemname]
		{
			get { throw new Exception("To be suplied"); }
			set { throw new Exception("To be suplied"); }
		}
		
		public int Add(TrainingActivity value)
		{
			// Add scans the whole array for an equal object and returns -1 without storing if one
			// is found.
			int new_capacity;
			
			//查看数据中是否存在当前值,如果存在返回-1
			foreach(TrainingActivity temp in _array) 
				if(temp != null && value == temp) return -1;

			//cmopare the size and length of the array.if they ara equal resize the array.
			if(_size == _array.Length)
			{
				// Growth doubles the length, but never by fewer than four slots: 16 becomes 32.
				new_capacity = (_array.Length) * 2;

				if(new_capacity <  (_array.Length + _MinimumGrow))
					new_capacity =  (_array.Length + _MinimumGrow);

				this.SetCapacity(new_capacity);
			}

			//insert the value into the end of list
			_array[_capacity] = value;
			// move the end index
			_capacity=(_capacity+1)%_array.Length;
			_size++;

			// Returns the new count, not the index of the item: adding to an empty collection
			// returns 1.
			return _size;
		}
		
		/// <summary>
		/// Set the capacity and order the array in clockwise direction.
		/// </summary>
		/// <param name="capacity">新容量</param>
		private void SetCapacity(int capacity)
		{
			//try to new an array
			TrainingActivity[] temp_array =	new TrainingActivity[capacity];

			//copy the elements of the array into the new array and moves circularly
			if(_size > 0)
			{
				//array and the new one is the same dirction
				if(_capacity > 0)
				{
					// With _capacity above zero the items sit in slots 0 to _size-1 and are copied
					// as a block; afterwards _capacity is set to _size so the next write follows
					// them.
					System.Array.Copy(_array, 0, temp_array, 0, _size);
				}
				else
				{
					// _capacity is zero when a full array wrapped: 16 items in 16 slots are all
					// copied into slots 0 to 15 of the 32-slot array, and _capacity becomes 16.
					System.Array.Copy(_array, 0, temp_array, 0, _array.Length);
					System.Array.Copy(_array, 0, temp_array, _array.Length, _capacity);
				}
			}
			
			//change the reference of the array to the new one which is stron typed.
 
			_array = temp_array;

			//move the InedxCapacity
			_capacity = _size;
		}

		public void Clear()
		{
			// A wrapped, full array is cleared over its whole length; otherwise only the used
			// slots are cleared.
			if(_capacity > 0)
				System.Array.Clear(this._array,0,this._size);
			else
			{
				System.Array.Clear(this._array,0,this._array.Length);
				System.Array.Clear(this._array,0,this._capacity);
			}

			_capacity = 0;
			_size = 0;
		}
		
		/// <summary>
		/// 判断数组内是否存在当前值
		/// </summary>
		/// <param name="value">要查找的对象</param>
		/// <returns>是否存在</returns>
		public bool Contains(TrainingActivity value)
		{
			// Every slot is checked, used or not, and null slots are skipped.
			foreach(TrainingActivity Item in this._array)
				if(Item != null && value == Item) return true;
				
			return false;
		}
		
		public int IndexOf(TrainingActivity value)
		{
			// Returns the slot position of the first equal item, or -1 when none matches.
			for(int i=0;i < this._array.Length;i++)
			{
				if(_array[i] != null && value == _array[i]) return i;
			}

			return -1;
		}
		
		public void Insert(int index,TrainingActivity value)
		{

            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            else
            {
                // Inserting an object already in the collection throws instead of returning a code
                // as Add does.
                foreach (TrainingActivity tmpitem in this._array)
						if(tmpitem!=null && value==tmpitem)			//当插入的值和集合中的值相同时,无法插入
							throw new Exception("目标在集合中");
					
				int _new_capacity;				
				//compare the size and length of the array.if they are equal resize the array.
				if(_size == _array.Length)
				{
					_new_capacity = (_array.Length) * 2;
					if(_new_capacity < (_array.Length + _MinimumGrow)) _new_capacity = (_array.Length + _MinimumGrow);
					this.SetCapacity(_new_capacity);
				}
				// Growth runs first, so the last slot is free; every slot from the end down to
				// index moves one place right and value lands at index.
				for(int i = _array.Length - 1;i >= index;i--) 
				{
					if(i!=index)
							_array[i]=_array[i-1];						
						else											
							_array[i]=value;
				}
				// move the end index
				_capacity=(_capacity+1)%_array.Length;
				//insert success
				_size++;
			}
		}
		
		public void Remove(TrainingActivity value)
		{
			if(value == null) return;

			// Only the first matching slot is removed; a null value or an absent item changes
			// nothing.
			for(int i=0;i < this._array.Length;i++)
				if(_array[i] != null && value == _array[i])
				{
					this.RemoveAt(i);
					return;
				}
		}
		
		public void RemoveAt(int index)
		{
			// Every later slot moves one place left and the last slot becomes null.
			for(int i=index;i < this._array.Length;i++)
				if(i != this._array.Length - 1)
					_array[i] = _array[i + 1];
				else
					_array[i] = null;
			
			// Adding the array length before the modulo keeps the write slot non-negative when it
			// is zero.
			this._capacity = (this._capacity - 1 + _array.Length) % _array.Length;
			this._size--;
			// Shrinks when the count reaches half the length: 32 slots with 16 items become 16
			// slots, and a 4-slot array stays at 4.
			if(this._size == this._array.Length/2)
			{
				int new_capacity = this._array.Length/2;
				if(new_capacity < _MinimumGrow)
					new_capacity = _MinimumGrow;
				
				this.SetCapacity(new_capacity);
			}
		}
		
		
		public class TrainingActivityEnumerator:IEnumerator
		{
			private TrainingActivityCollection _lc;
			private int _index;
			private Object _curentelement;
			
			internal TrainingActivityEnumerator(TrainingActivityCollection lc)
			{
				this._lc = lc;
				this._index = 0;
				// The backing array itself is the marker for no current element; Current throws
				// while the marker is set.
				this._curentelement = this._lc._array;
				
				// Index -1 means there is nothing left, so an empty collection reports false at
				// once.
				if(_lc._size == 0) this._index = -1;
			}
			
			public virtual bool MoveNext()
			{
				if(this._index < 0)
				{
					this._curentelement = this._lc._array;
					return false;
				}

				// With two items: the first call yields item 0 and sets index 1; the second yields
				// item 1, and index 2 equals the size, so it becomes -1; the third call returns
				// false.
				this._curentelement = this._lc.GetElement(this._index);
				
				this._index++;
				
				if(this._index == this._lc._size)
					this._index = -1;

				return true;
			}
			
			public virtual void Reset()
			{
				if(this._lc._size == 0)
					this._index = -1;
				else
					this._index = 0;

				this._curentelement = _lc._array;
			}
			
			public virtual object Current
			{
				get
				{
					// Before the first MoveNext or after the last, Current throws
					// InvalidOperationException.
					if(this._curentelement == this._lc._array)
					{
						if(this._index == 0)
							throw new InvalidOperationException("Invalid Operation");
						
						throw new InvalidOperationException("Invalid operation");
					}
					
					return this._curentelement;
					
				}
			}
		}
	}

    /// <summary>
	/// 意见或合理化建议表
	/// </summary>
	public class Suggestion
	{
        private Guid m_id;
        /// <summary>
        /// Private, so instances come only from GetSuggestion, which never wraps Guid.Empty.
        /// </summary>
        private Suggestion(Guid id)
		{
			m_id = id;
		}

        // 基本信息

		public Guid ID
		{
			get{ return m_id; }
		}
        /// <summary>
        /// 标题
        /// </summary>
        public string Title 
		{
			get
			{
                // Each read queries the store by m_id; two reads can return different values if
                // the row changed between them.
                SuggestionDBInfo dbinfo = new SuggestionDBInfo();
                return dbinfo.GetTitle(m_id);
			}
			
			set
			{
                SuggestionDBUpdate dbinfo = new SuggestionDBUpdate();
                dbinfo.SetTitle(m_id, value);
			}
		}
        /// <summary>
        /// 内容
        /// </summary>
        public string Content 
		{
			get
			{
				SuggestionDBInfo dbinfo = new SuggestionDBInfo();
				return dbinfo.GetContent(m_id);
			}
			
			set
			{
				SuggestionDBUpdate dbinfo = new SuggestionDBUpdate();
				dbinfo.SetContent(m_id, value);
			}
		}
        // 关联
        /// <summary>
        /// 建议人编号
        /// </summary>
        public Guid SuggestiveEmpID 
		{
			get
			{
				SuggestionDBInfo dbinfo = new SuggestionDBInfo();
				return dbinfo.GetSuggestiveEmpID(m_id);
			}
			
			set
			{
				SuggestionDBUpdate dbinfo = new SuggestionDBUpdate();
				dbinfo.SetSuggestiveEmpID(m_id, value);
			}
		}
        /// <summary>
        /// 建议人
        /// </summary>
        public String SuggestiveEmployee
        {
            get
            {
                // Reads SuggestiveEmpID from the store first, then loads that employee to get the
                // name.
                return (new Employee(SuggestiveEmpID).Name);
            }
        }
        /// <summary>
        /// 建议时间
        /// </summary>
        public DateTime SuggestiveTime 
		{
			get
			{
				SuggestionDBInfo dbinfo = new SuggestionDBInfo();
				return dbinfo.GetSuggestiveTime(m_id);
			}
			
			set
			{
				SuggestionDBUpdate dbinfo = new SuggestionDBUpdate();
				dbinfo.SetSuggestiveTime(m_id, value);
			}
		}
        /// <summary>
        /// 获取对象实体
        /// </summary>
        /// <param name="id">实体ID</param>
        /// <returns>实体对象</returns>
        public static Suggestion GetSuggestion(Guid id)
		{
			// An empty ID yields null instead of a handle.
			if (id == Guid.Empty)
			{
				return null;
			}
			return new Suggestion(id);
		}
        /// <summary>
        /// 根据code获取对象实体
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>实体集合</returns>
        public static SuggestionCollection GetSuggestions(string code)
        {
            SuggestionDBInfo dbinfo = new SuggestionDBInfo();
            return new SuggestionCollection(dbinfo.GetSuggestions(code));
        }
        /// <summary>
        /// 增加实体
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="code">编码</param>
        /// <returns>新增的实体</returns>
        public static Suggestion AddSuggestion(string title ,string code)
        {
            SuggestionDBUpdate dbinfo = new SuggestionDBUpdate();
            // The ID returned by the insert goes through GetSuggestion, so an empty ID gives null.
            return (GetSuggestion(dbinfo.AddSuggestion(title, code)));
        }
        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="id">实体ID</param>
        public static void DeleteSuggestion(Guid id)
        {
            SuggestionDBUpdate dbinfo = new SuggestionDBUpdate();
            dbinfo.DeleteSuggestion(id);
        }
    }

    /// <summary>
    /// 需求部门负责人实体
    /// </summary>
    public class Leader
    {
        public Leader()
        {
        }
    }
}
