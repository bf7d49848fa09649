/*
 * Holds D_FeedbackLog objects in a growable array behind ICollection, an indexer and list-style
 * Add, Insert, Remove and RemoveAt. The constructors fill it by reading Guid IDs from a DataTable
 * or IDataReader and loading each record with D_FeedbackLog.GetD_FeedbackLog. All members share
 * the backing array, the count _size, and _capacity, which is the slot the next Add writes. Add
 * and Insert refuse objects already held and grow a full array, and RemoveAt shrinks the array
 * when the count falls to half its length. The nested enumerator walks the first Count slots and
 * uses the backing array itself as its marker for "no current item".
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// EvateSystem.D_FeedbackLogCollection 的摘要说明。
	/// </summary>
	public class D_FeedbackLogCollection : ICollection
	{
		#region 数据字段
		/// <summary>
		/// Minimum growth step and minimum shrunken length; new collections start with four times
		/// this, 16 slots.
		/// </summary>
		private const int _MinimumGrow = 4;
		private D_FeedbackLog[] _array;
		private int _size;
		/// <summary>
		/// Slot the next Add writes to; Add, Insert and RemoveAt move it modulo the array length,
		/// and SetCapacity sets it to _size.
		/// </summary>
		private int _capacity;
	
		#endregion

		#region 构造函数
		public D_FeedbackLogCollection()
		{			this._array =new D_FeedbackLog[4*_MinimumGrow];
			this._capacity = 0;
			this._size = 0;			
		}

        /// <summary>
        /// Loads one record per row from the row's ID column; a value that is not a Guid, DBNull
        /// included, makes the cast throw.
        /// </summary>
        public D_FeedbackLogCollection(DataTable dt)
        {
            _array = new D_FeedbackLog[4 * _MinimumGrow];
            _capacity = 0;
            _size = 0;
            Guid id;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                id = (Guid)dt.Rows[i]["ID"];
                this.Add(D_FeedbackLog.GetD_FeedbackLog(id));
            }
        }

        /// <summary>
        /// Reads to the end of the reader, taking column 0 of each row as the Guid of a record to
        /// load.
        /// </summary>
        public D_FeedbackLogCollection(IDataReader dr)
        {
            _array = new D_FeedbackLog[4 * _MinimumGrow];
            _capacity = 0;
            _size = 0;
            while (dr.Read())
            {
                Guid id = dr.GetGuid(0);
                this.Add(D_FeedbackLog.GetD_FeedbackLog(id));
            }
        }

		#endregion 

		#region Public Properties
		public int Count 
		{
			get{return _size;}
		}

		public bool IsSynchronized 
		{
			get{return false;}
		}

		public object SyncRoot 
		{
			get{return this;}
		}

		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		/// <summary>
		/// Wraps the index by the array length, so index 17 on a 16-slot array reads slot 1.
		/// </summary>
		internal D_FeedbackLog GetElement(int i)
		{ 
			return this._array[i % this._array.Length];
		}

		#endregion 

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new D_FeedbackLogEnumerator(this);
		}
		#endregion

		#region IList Members

		public bool IsFixedSize
		{
			get{return false;}
		}

		public bool IsReadOnly
		{
			get{return false;}
		}

		public D_FeedbackLog this[int index]
		{
			get
			{
				// An index at or above Count throws an exception with a localized out-of-range
				// message.
				if(index<this._size)
				{
					return this._array[index];
				}
				else
				{
					throw new Exception(ERP.HRMS.Common.HRResource.GetResource("数组越界", "009004026803"));
				}
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

        public D_FeedbackLog this[string itemname]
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
        /// Returns the new Count, not a slot index, or returns -1 without change if an == equal
        /// object is already in any slot. A full array grows to double its length, or by
        /// _MinimumGrow if that is more, so 16 slots become 32.
        /// </summary>
        public int Add(D_FeedbackLog value)
		{
            foreach (D_FeedbackLog item in this._array)
            {
                if (item != null && (value == item))
                {
                    return -1;
                }
            }
            if (this._size == this._array.Length)
            {
                int n = this._array.Length * 2;
                if (n < this._array.Length + D_FeedbackLogCollection._MinimumGrow)
                {
                    n = this._array.Length + D_FeedbackLogCollection._MinimumGrow;
                }

                this.SetCapacity(n);
            }

            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;

            return this._size;
         
		}

	    /// <summary>
	    /// Copies items into a new array of the given length: the whole old array when the write
	    /// slot has wrapped to 0 because the array was full, otherwise the first _size slots. The
	    /// write slot then becomes _size.
	    /// </summary>
	    private void SetCapacity(int capacity) 
		{
            D_FeedbackLog[] newItems = new D_FeedbackLog[capacity];
            if (this._size > 0) 
			{
				if(this._capacity>0)
				{
					Array.Copy(this._array,0, newItems, 0, this._size);
				}
				else
				{
					Array.Copy(this._array,0, newItems, 0, this._array.Length);
					Array.Copy(this._array,0,newItems,this._array.Length,this._capacity);
				}
            }
			this._array=newItems;	
			this._capacity=this._size;
        }


		/// <summary>
		/// Nulls the used slots, or all slots after a wrap, then resets the count and the write
		/// slot; the array keeps its length.
		/// </summary>
		public void Clear()
		{	
			if(this._capacity>0)
			{
				Array.Clear(this._array,0,this._size); 
			}
			else
			{
				Array.Clear(this._array,0,this._array.Length); 
				Array.Clear(this._array,0,this._capacity); 
			}	
			this._capacity=0;
			this._size=0;
		}

        /// <summary>
        /// Scans all slots and skips nulls, so Contains(null) is false.
        /// </summary>
        public bool Contains(D_FeedbackLog value)
		{
            foreach (D_FeedbackLog item in this._array)
            {
                if (item != null && (value == item))
                    return true;
            }
            return false;
			            
		}

        public int IndexOf(D_FeedbackLog value)
		{
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null && (value == this._array[i]))
                {
                    return i;
                }
            }
            return -1;
		}

		/// <summary>
		/// Rejects null and already-held values with localized exceptions before anything moves,
		/// then grows a full array the same way Add does.
		/// </summary>
		public void Insert(int index, D_FeedbackLog value)
		{
			if(value==null)
			{
				throw new Exception(ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空", "009004026805"));
			}
            foreach (D_FeedbackLog item in this._array)
            {
                if (item != null && (value == item))
                {
                    throw new Exception(ERP.HRMS.Common.HRResource.GetResource("目标在集合中", "009004026806"));
                }
            }
            if (this._size == this._array.Length)
            {
                int n = this._array.Length * 2;
                if (n < this._array.Length + D_FeedbackLogCollection._MinimumGrow)
                {
                    n = this._array.Length + D_FeedbackLogCollection._MinimumGrow;
                }

                this.SetCapacity(n);
            }
			// Walking from the end down to index, each slot takes its left neighbour and slot
			// index gets value; inserting at 1 into [a,b,null] gives [a,value,b].
			for(int i=(this._array.Length-1);i>=index;i--)
			{
				if(i!=index)
				{
					this._array[i]=this._array[i-1];
				}
				else
				{
					this._array[i]=value;
				}
			}
			
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
		}
		
        public void Remove(D_FeedbackLog value)
		{
            if (value == null) { return; }
            for (int i = 0; i < this._array.Length; i++)
            {
                if ((this._array[i] != null) && (value == this._array[i]))
                {
                    this.RemoveAt(i);
                    return;
                }
            }	
		}

		/// <summary>
		/// Shifts later slots left, nulls the last slot, steps the write slot back and lowers the
		/// count. When the count reaches exactly half the array length, the array shrinks to that
		/// half, but never below _MinimumGrow; 17 items in 32 slots become 16 items in 16 slots.
		/// </summary>
		public void RemoveAt(int index)
		{
            for(int i=index;i<(this._array.Length);i++)
			{
				if(i!=(this._array.Length-1))
				{
					this._array[i]=this._array[i+1];
				}
				else
				{
					this._array[i]=null;
				}
			}
			// Adding the length before the modulus keeps the result non-negative, so 0 becomes
			// length-1.
			this._capacity = (this._capacity  -1 + this._array.Length)%this._array.Length;
			this._size--;	
            if (this._size == this._array.Length/2) 
			{
				int newcapacity=this._array.Length/2;	
				if(newcapacity<_MinimumGrow)
				{
					newcapacity= _MinimumGrow;
				}
				this.SetCapacity(newcapacity); 
            }
		}

		#endregion

        #region D_FeedbackLogEnumerator
        public class D_FeedbackLogEnumerator : System.Collections.IEnumerator
        {
            private D_FeedbackLogCollection _lc;
            private int _index;
            private object _curentelement;

            internal D_FeedbackLogEnumerator(D_FeedbackLogCollection lc) 
			{
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                if (this._lc._size == 0) 
				{ 
					this._index = -1; 
				}
            }

            /// <summary>
            /// Loads the item at _index and advances, switching to the end state -1 after slot
            /// Count-1; at -1 it restores the marker and returns false.
            /// </summary>
            public virtual bool MoveNext() 
			{
                if (this._index < 0) 
				{
                    this._curentelement = this._lc._array;
                    return false;
                }
                this._curentelement = this._lc.GetElement(this._index);
                this._index++;
                if(this._index == this._lc._size) 
				{ 
					this._index = -1; 
				}
                return true;
            }

            public virtual void Reset() 
			{
                if (this._lc._size == 0) 
				{ 
					this._index = -1; 
				}
				else
				{
					this._index = 0;
				}
                this._curentelement=this._lc._array;
            }

            /// <summary>
            /// Throws InvalidOperationException while the marker is set: before the first MoveNext,
            /// after Reset, and after MoveNext has returned false.
            /// </summary>
            public virtual object Current 
			{
                get 
				{ 
					if(this._curentelement==this._lc._array)
					{ 
						if(this._index == 0)
						{
							throw new InvalidOperationException("Invalid Operation");
						}
						throw new InvalidOperationException("Invalid operation");
					}
					
					return this._curentelement;
                }
            }

        }
        #endregion 

    }
}
