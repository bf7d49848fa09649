/*
 * Holds EvDetail objects in a growable array. The collection is filled one at a time or from query
 * results, where each ID is loaded through EvDetail.GetEvDetail. _size counts the entries, and
 * _capacity holds the slot the next Add writes to; that slot wraps to 0 when the array fills. Add,
 * Insert and RemoveAt resize the array through SetCapacity, which copies the entries and resets
 * _capacity to _size. The nested enumerator reads entries by position through GetElement. It
 * stores the array itself as a marker meaning "no current element".
 */
using System;
using System.Xml.Serialization;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{///<summary>
    /// 考评记录详细的集合
    /// 
    /// </summary>
    public class EvDetailCollection  : System.Collections.ICollection,System.Collections.IEnumerable {		
        #region 实现IEnumerator功能的自定义类
        /// <summary>
        /// Walks slots 0 to Count-1 in order. Whenever no entry is current, _curentelement holds
        /// the collection's array rather than an entry, which is how Current tells the states
        /// apart.
        /// </summary>
        public class EvDetailEnumerator: System.Collections.IEnumerator
        {
        	private EvDetailCollection _lc;
        	private int _index;
            private object _curentelement;
            
        	/// <summary>
        	/// On an empty collection _index starts at -1, so the first MoveNext returns false.
        	/// </summary>
        	internal EvDetailEnumerator(EvDetailCollection lc)
        	{
				
        			
        		_lc = lc;
        		_index = 0;
				_curentelement = _lc._array;
				if (_lc._size == 0)
					_index = -1;
        	}


            /// <summary>
            /// Each call fetches the entry at _index and advances. When _index reaches Count it
            /// becomes -1, so the call that yields the last entry still returns true and the next
            /// one returns false. With Count 2 the calls return true (entry 0), true (entry 1),
            /// then false.
            /// </summary>
            public virtual bool MoveNext()
            {
				if (_index<0)
				{
					_curentelement = _lc._array;
					return false;
				}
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
                get {
					// The marker is set before the first MoveNext and after MoveNext returns
					// false, so reading Current in either state throws.
					if (_curentelement == _lc._array)
					{
						if (_index == 0)
							throw new InvalidOperationException("Invalid Operation");
						else
							throw new InvalidOperationException("Invalid operation");
					}
					else
						return (EvDetail)_curentelement;
				}
        	}

        }
        #endregion
        #region 数组实现方法
		private const int _MinimumGrow = 4;
		private EvDetail[] _array;
        private int _size;
        /// <summary>
        /// Index where the next Add writes, not the array length. It advances modulo the array
        /// length, so it reads 0 right after the 16th Add fills the starting array.
        /// </summary>
        private int _capacity;
		public EvDetailCollection() {
			_array = new EvDetail[16];
			_capacity = 0;
			_size = 0;
		}

		/// <summary>
		/// Each row's "ID" column is cast to Guid. The entry is loaded and passed to Add, so an
		/// entry Add finds already held is dropped.
		/// </summary>
		public EvDetailCollection(System.Data.DataTable dt)
		{
			_array = new EvDetail[16];
			_capacity = 0;
			_size = 0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				Guid v_id;
				v_id = (Guid)dt.Rows[i]["ID"];
				this.Add(Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvDetail.GetEvDetail(v_id));
			}
		}
			/// <summary>
			/// Reads until the reader is exhausted, taking a Guid from column 0 of each row.
			/// </summary>
			public EvDetailCollection(System.Data.IDataReader dr)
			{
				_array = new EvDetail[16];
				_capacity = 0;
				_size = 0;
				while(dr.Read())
				{
					Guid v_id;
					v_id = dr.GetGuid(0);
					this.Add(Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvDetail.GetEvDetail(v_id));
				}
			}
		public int Count { get { return _size; }}
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }
		public void CopyTo(Array array, int index) { throw new Exception("To be suplied"); }
		/// <summary>
		/// The index is reduced modulo the array length before the slot is read.
		/// </summary>
		internal EvDetail GetElement(int i) { return _array[i % _array.Length]; }
		public System.Collections.IEnumerator GetEnumerator(){ return new EvDetailCollection.EvDetailEnumerator(this); }
		
		public bool IsFixedSize {get{ return false; } }
        public bool IsReadOnly { get { return false; } }		
		/// <summary>
		/// The bound check compares the index against Count.
		/// </summary>
		public EvDetail this[int index] {
            get {
				if (index < _size)
					return (EvDetail)_array[index];
				else
					throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("数组越界", "009004026803"));
                
			}
			set {
				throw new Exception("To be suplied");
                
            }
        }
		public EvDetail this[string itemname] { 
			get { 
				throw new Exception("To be suplied");
            } 
			set
			{
				throw new Exception("To be suplied");
            }
        }
		/// <summary>
		/// Returns -1 without adding when any non-null slot matches value with ==. Otherwise it
		/// returns the new Count, not the slot used. A full array grows to twice its length, or its
		/// length plus 4 if that is larger, so 16 becomes 32.
		/// </summary>
		public int Add(EvDetail value) 
        { 
			foreach (EvDetail existing in _array) 
				if (existing != null && value == existing)
            return -1;
			if (_size == _array.Length) {
				int newcapacity = _array.Length * 2;
				if (newcapacity < (_array.Length + 4))
					newcapacity = _array.Length + 4;
				SetCapacity(newcapacity);
            } 
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size = _size + 1;
            return _size;
		}
		/// <summary>
		/// When Add fills a 16-slot array, _capacity has wrapped to 0. The else branch then copies
		/// all 16 slots into the 32-slot array (the second copy moves nothing), and _capacity
		/// becomes 16, the next free slot.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			EvDetail[] newArray = new EvDetail[capacity];
			if (_size > 0)
			{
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
		/// <summary>
		/// A _capacity of 0 may mean a full array whose write slot wrapped, so that branch clears
		/// every slot.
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
			_capacity =0;
			_size =0;
		}
		public bool Contains(EvDetail value) 
        { 
			// Scans every slot of the array, not only the first Count, skipping nulls.
			foreach (EvDetail existing in _array) 
            if (existing != null && value == existing)
                return true;
            return false;
        }
		public int IndexOf(EvDetail value) 
        { 
			for (int i = 0; i<_array.Length; i ++) 
				if (_array[i] != null && value == _array[i])
                    return i;
            return -1;
        }
		/// <summary>
		/// Null is rejected and an entry already held throws. Value is placed at index with later
		/// entries shifted up; the array grows first when full.
		/// </summary>
		public void Insert(int index, EvDetail value) {
			if (value == null) {
				throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空", "009004026805"));
            }
			foreach (EvDetail existing in _array) 
            if (value == existing) {
				throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标在集合中", "009004026806"));
            }
			if (_size == _array.Length) {
				int newcapacity = _array.Length * 2;
				if (newcapacity < (_array.Length + 4))
					newcapacity = _array.Length + 4;
				SetCapacity(newcapacity);
            }
			// Runs from Count down to index. With Count 3 and index 1, slot 3 takes slot 2, slot 2
			// takes slot 1, then slot 1 takes value.
			for (int i =_size; i >= index; i --) 
			{
				if (i != index)
					_array[i] = _array[i-1] ; 
				else
					_array[i] = value; 
			}
			_capacity = (_capacity + 1) % _array.Length;
			_size = _size + 1;
        }
		public void Remove(EvDetail value) 
		{
			if (value == null) 
				return; 
			for (int i =0;i<_array.Length; i ++) 
			{
				if (_array[i] != null && value ==_array[i])
				{
					RemoveAt(i);
					return;
                }
            }
        }
		
		public void RemoveAt(int index) 
		{ 
			// Every slot from index to the end moves down one, and the last slot is set to null.
			for(int i = index; i < _array.Length; i ++) { 
				if (i != _array.Length-1)
					_array[i] = _array[i+1]; 
				else
					_array[i] = null; 
	
			} 
			// Adding the array length keeps the result non-negative when the write slot is at 0.
			_capacity = (_capacity -1 + _array.Length)% _array.Length;
			_size = _size - 1;
			// When Count falls to half the array length, the array is reallocated at half that
			// length but never below 4. Removing one entry from 17 in a 32-slot array leaves 16
			// entries in a 16-slot array.
			if (_size == _array.Length/2) 
			{
				int newcapacity = _array.Length /2;
				if (newcapacity < 4)
					newcapacity = 4; 
				SetCapacity(newcapacity); 
			}
        } 
		#endregion
    }
}
