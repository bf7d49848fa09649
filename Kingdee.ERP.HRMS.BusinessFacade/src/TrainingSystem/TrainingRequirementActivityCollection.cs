using System;
using System.Data;
using System.Collections;
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// Growable array of activities; _capacity is the next write slot, wrapped modulo the array
	/// length, and _size is the item count.
	/// </summary>
	public class TrainingRequirementActivityCollection : ICollection
	{
        /// <summary>
        /// Smallest growth step, also the floor the array is shrunk to in RemoveAt.
        /// </summary>
        private const int _MinimumGrow = 4;
        private TrainingRequirementActivity [] _array;
		private int _size;
		private int _capacity;

		/// <summary>
		/// 构造函数
		/// </summary>
		public TrainingRequirementActivityCollection()
		{
			// Starts with sixteen slots; _capacity 0 means the next Add writes slot 0.
			_array = new TrainingRequirementActivity[16];
			this._capacity = 0;
			this._size = 0;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public TrainingRequirementActivityCollection(DataTable dt)
		{
			_array = new TrainingRequirementActivity[16];
			this._capacity = 0;
			this._size = 0;
			for (int i =0 ; i< dt.Rows.Count;i++)
			{
				// The table must have an "ID" column of Guid; each activity is loaded by that id,
				// one lookup per row.
				Guid id = (Guid)dt.Rows[i]["ID"];
				this.Add(TrainingRequirementActivity.GetTrainingRequirementActivity(id));		
			}


		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public TrainingRequirementActivityCollection(IDataReader dr)
		{
			_array = new TrainingRequirementActivity[16];
			this._capacity = 0;
			this._size = 0;
			// The reader is not closed here; the caller owns it.
			while (dr.Read())
			{
				Guid id = dr.GetGuid(0);

				this.Add(TrainingRequirementActivity.GetTrainingRequirementActivity(id));
			}

		}

		#region ICollection Members

        /// <summary>
        /// 取得集合中管理或包含的项的数量。
        /// </summary>
        public int Count
        {
            get 
            {
				return this._size;; 
            }
        }

        /// <summary>
        /// 获取一个值，该值指示是否同步对 <see cref="T:System.Collections.ICollection"></see> 的访问（线程安全）。
        /// </summary>
        /// <returns>如果对 <see cref="T:System.Collections.ICollection"></see> 的访问是同步的（线程安全），则为 true；否则为 false。</returns>
        public bool IsSynchronized
        {
            get
            {
				return false;
            }
        }

        /// <summary>
        /// 获取可用于同步对 <see cref="T:System.Collections.ICollection"></see> 的访问的对象。
        /// </summary>
        /// <returns>可用于同步对 <see cref="T:System.Collections.ICollection"></see> 的访问的对象。</returns>
        public object SyncRoot
        {
            get 
            {
				return this;				
            }
        }

        /// <summary>
        /// 从特定的 <see cref="T:System.Array"></see> 索引处开始，将 <see cref="T:System.Collections.ICollection"></see> 的元素复制到一个 <see cref="T:System.Array"></see> 中。
        /// </summary>
        /// <param name="array">作为从 <see cref="T:System.Collections.ICollection"></see> 复制的元素的目标位置的一维 <see cref="T:System.Array"></see>。<see cref="T:System.Array"></see> 必须具有从零开始的索引。</param>
        /// <param name="index">
        /// <paramref name="array"></paramref> 中从零开始的索引，从此处开始进行复制。</param>
        public void CopyTo(Array array, int index)
        {
			throw(new Exception("To be suplied"));
        }

		internal TrainingRequirementActivity GetElement(int i)
		{
			// The modulo keeps the index inside the array, so an index equal to the length reads
			// slot 0 again.
			return _array[i%_array.Length];
		}

        /// <summary>
        /// 返回循环访问集合的枚举数。
        /// </summary>
        public IEnumerator GetEnumerator()
        {
			return new TrainingRequirementActivityEnumerator(this);
        }

        #endregion
		#region public class TrainingRequirementActivityEnumerator : IEnumerator

		public class TrainingRequirementActivityEnumerator : IEnumerator
		{
			private TrainingRequirementActivityCollection _lc;
			private int _index;
			private object _curentelement;


			internal TrainingRequirementActivityEnumerator(TrainingRequirementActivityCollection lc)
			{
				this._lc = lc;
				this._index = 0;
				// Holding the array itself as the current element marks "no current item", which
				// Current checks for.
				this._curentelement = this._lc._array;
				if(this._lc._size == 0)
				{
					// Index -1 means enumeration is finished; an empty collection starts there so
					// MoveNext returns false at once.
					this._index = -1;
				}				
			}


			/// <summary>
			/// MoveNext
			/// </summary>
			public virtual bool MoveNext()
			{
				if(this._index < 0)
				{
					this._curentelement = this._lc._array;
					return false;
				}
				this._curentelement = this._lc.GetElement(this._index);
				this._index++;
				// After the last item the index goes to -1, so the next MoveNext ends the loop.
				if(this._index == this._lc._size)
				{
					this._index = -1;
				}
				return true;
			}

			/// <summary>
			/// Reset
			/// </summary>
			public virtual void Reset()
			{
				if(this._lc._size == 0)
				{
					this._index = -1;
				}
				else
				{
					this._index = 0;
				}
				this._curentelement = this._lc._array;
			}

			/// <summary>
			/// Current
			/// </summary>
			public virtual object Current
			{
				get
				{
					// Current throws before the first MoveNext and after the end.
					if(this._curentelement == this._lc._array)
					{
						if(this._index == 0)
						{
							throw new InvalidOperationException("Invalid Operation");
						}
						else
						{
							throw new InvalidOperationException("Invalid operation");
						}
					}
					return this._curentelement;
				}
			}
		}

		#endregion

        #region IList Members

        /// <summary>
        /// 获取一个值，该值指示 <see cref="T:System.Collections.IList"></see> 是否具有固定大小。
        /// </summary>
        /// <returns>如果 <see cref="T:System.Collections.IList"></see> 具有固定大小，则为 true；否则为 false。</returns>
        public bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// 获取一个值，该值指示 <see cref="T:System.Collections.IList"></see> 是否为只读。
        /// </summary>
        /// <returns>如果 <see cref="T:System.Collections.IList"></see> 为只读，则为 true；否则为 false。</returns>
		public bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// 获取集合中指定索引处的 TrainingRequirementActivity 元素。
        /// </summary>
        /// <value>The <see cref="TrainingRequirementActivity"/> element at the specified index.</value>
        public TrainingRequirementActivity this[int index]
        {
            get 
            { 
				if(index < this._size)
				{
					return this._array[index]; 
				}
				else
				{
					throw new Exception("数组越界");
				}
            }
            set 
            { 
				throw(new Exception("To be suplied")); 
            }
        }
		/// <summary>
		/// 获取集合中指定索引处的 TrainingRequirementActivity 元素。
		/// </summary>
		/// <value>The <see cref="TrainingRequirementActivity"/> element.</value>
		public TrainingRequirementActivity this[string itemname]
		{
			get
			{

				throw(new Exception("To be suplied"));
			}
			set
			{
				throw(new Exception("To be suplied"));

			}

		}
        /// <summary>
        /// 将某项添加到 <see cref="T:System.Collections.IList"></see> 中。
        /// </summary>
        /// <param name="value">要添加到 <see cref="T:System.Collections.IList"></see> 的 <see cref="T:System.Object"></see>。</param>
		/// <returns>-1 if the value has been in the collection, else it returns Count</returns>	
        public int Add(TrainingRequirementActivity value)
        {
			// Equality is by reference unless the type overloads ==; a duplicate returns -1 and is
			// not added.
			foreach(TrainingRequirementActivity o in _array)
			{
				if(o!= null && value == o)
				{
					return -1;
				}
			}
			// Grows when full: 16 slots become 32; the +4 floor only matters for arrays smaller
			// than 4.
			if(this._size == this._array.Length)
			{
				int newcapacity =this._array.Length *2;
				if(newcapacity < this._array.Length + _MinimumGrow)
				{
					newcapacity = _array.Length + _MinimumGrow;
				}
				this.SetCapacity(newcapacity);
			}
			_array[this._capacity] = value;
			// Wraps back to 0 when the last slot is filled, which SetCapacity reads as the
			// full-array case.
			this._capacity =(this._capacity+1)%(_array.Length);
			this._size++;
			// Returns the new count, not the index of the item.
			return this._size;
			
        }

		private void SetCapacity(int capacity)
		{
			TrainingRequirementActivity[] newArray= new TrainingRequirementActivity[capacity];
			if(this._size>0)
			{
				// A nonzero write slot means items lie in slots 0 to _size-1 and are copied as one
				// block.
				if(this._capacity > 0)
				{					
					Array.Copy(_array,0,newArray,0,this._size);
				}
				else
				{
					Array.Copy(_array,0,newArray,0,this._array.Length);
					Array.Copy(_array,0,newArray,this._array.Length,_capacity);
				}
			}
			_array = newArray;
			// After copying, items are packed from slot 0, so the next write slot equals the
			// count.
			this._capacity = this._size;
		}
        /// <summary>
        /// 从 <see cref="T:System.Collections.IList"></see> 中移除所有项。
        /// </summary>
        public void Clear()
        {
			if(this._capacity > 0)
			{
				// Clears only the used slots in the packed case, otherwise the whole array.
				Array.Clear(_array,0,this._size);
			}
			else
			{
				Array.Clear(_array,0,_array.Length);
				Array.Clear(_array,0,_capacity);
			}
			this._capacity = 0;
			this._size = 0;
        }

        /// <summary>
        /// 确定 <see cref="T:System.Collections.IList"></see> 是否包含特定值。
        /// </summary>
        /// <param name="value">要在 <see cref="T:System.Collections.IList"></see> 中定位的 <see cref="T:System.Object"></see>。</param>
        /// <returns>
        /// 如果在 <see cref="T:System.Object"></see> 中找到 <see cref="T:System.Collections.IList"></see>，则为 true；否则为 false。
        /// </returns>
		public bool Contains(TrainingRequirementActivity value)
        {
			 foreach(TrainingRequirementActivity o in _array)
            {
				if(o!= null && value == o)
                {
					return true;
                }
            }
			return false;
        }

        /// <summary>
        /// 确定 <see cref="T:System.Collections.IList"></see> 中特定项的索引。
        /// </summary>
        /// <param name="value">要在 <see cref="T:System.Collections.IList"></see> 中定位的 <see cref="T:System.Object"></see>。</param>
        /// <returns>如果在列表中找到，则为 <see cref="T:System.Object"></see> 的索引；否则为 -1。</returns>
		public int IndexOf(TrainingRequirementActivity value)
        {
			for(int i =0;i<_array.Length;i++)
			{
				if(_array[i]!= null && value == _array[i])
				{
					return i;
				}
			}
			return -1;
        }

        /// <summary>
        /// 将某项插入到 <see cref="T:System.Collections.IList"></see> 中指定的索引处。
        /// </summary>
        /// <param name="index">应插入 <paramref name="value"></paramref> 的从零开始的索引。</param>
        /// <param name="value">要插入到 <see cref="T:System.Collections.IList"></see> 中的 <see cref="T:System.Object"></see>。</param>
		public void Insert(int index ,TrainingRequirementActivity value)
        {
			// Null and duplicate items are rejected with an exception, unlike Add, which returns
			// -1.
			if(value == null)
			{
				throw(new Exception("插入对象不能为空"));
			}
			foreach(TrainingRequirementActivity o in _array)
			{
				if(o!= null && value == o )
				{
					throw(new Exception("目标在集合中"));
				}
			}
			if(this._size == this._array.Length)
			{
				int newcapacity =this._array.Length *2;
				if(newcapacity < this._array.Length + _MinimumGrow)
				{
					newcapacity = _array.Length + _MinimumGrow;
				}
				this.SetCapacity(newcapacity);
			}
			// Shifts items one place right from the end down to index, then puts the value at
			// index; the last slot's item is dropped.
			for(int i=this._array.Length-1;i>= index;i--)
			{
				if(i != index)
				{
					this._array[i]= this._array[i-1];
				}
				else
				{
					this._array[i]= value;
				}
			}

			this._capacity =(this._capacity+1)%(_array.Length);
			this._size++;
        }

        /// <summary>
        /// 从 <see cref="T:System.Collections.IList"></see> 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="value">要从 <see cref="T:System.Collections.IList"></see> 中移除的 <see cref="T:System.Object"></see>。</param>
        public void Remove(TrainingRequirementActivity value)
        {
			if(value == null)
			{
				return;
			}
			// Scans the whole array, so the first match by == is removed.
			for(int i =0;i<_array.Length;i++)
			{
				if(_array[i]!= null && value == _array[i] )
				{
					this.RemoveAt(i);
					return;
				}
			}
        }

        /// <summary>
        /// 移除指定的索引 <see cref="T:System.Collections.IList"></see> 处的 <see cref="T:System.Collections.IList"></see> 项。
        /// </summary>
        /// <param name="index">要移除的项的从零开始的索引。</param>
        public void RemoveAt(int index)
        {
			// Shifts every later slot left by one and nulls the final slot.
			for(int i=index ;i< this._array.Length; i++)
			{
				if(i != this._array.Length -1)
				{
					this._array[i]= this._array[i+1];
				}
				else
				{
					this._array[i]=null;
				}
			}
			this._capacity = (this._capacity - 1 + this._array.Length) % (this._array.Length);
			this._size--;
			// When the count falls to half the array length, the array is shrunk to half, but
			// never below four slots; 32 slots holding 16 items become 16 slots.
			if(this._size == (int)(this._array.Length / 2))
			{
				int re = _array.Length /2;
				if(re< _MinimumGrow)
				{
					re = _MinimumGrow;
				}
				SetCapacity(re);
			}

        }

        #endregion



    }
}
