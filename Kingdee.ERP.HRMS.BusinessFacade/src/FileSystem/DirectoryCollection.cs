/*
 * Holds Directory objects in a growable array that the ICollection members, an indexer and
 * list-style methods work on. _size counts the stored items, and _capacity holds the slot where
 * the next Add writes, wrapping modulo the array length. Add, Insert and Contains first scan every
 * slot for an equal non-null entry, so each value is stored at most once. The array doubles (by at
 * least 4 slots) when full and halves (to at least 4 slots) when RemoveAt leaves it half full. A
 * nested enumerator walks the items through GetElement. A DataTable constructor builds one
 * Directory per row from the first column.
 */
using System;					  

namespace Kingdee.ERP.HRMS.BusinessFacade.FileSystem
{	
    public class DirectoryCollection:System.Collections.ICollection
	{
        //构造函数
		public DirectoryCollection(){
			// The array starts with 16 slots. _capacity is the next write slot, not the array
			// length.
			_array = new  Directory[16];
			_capacity = 0;
			_size = 0;
		}

        #region 重载构造
		public DirectoryCollection(System.Data.DataTable dt){
			_array = new  Directory[16];
			_capacity = 0;
			_size = 0;

			Guid id;
			// Every row's first column must hold a Guid; a DBNull or other type makes the cast
			// throw.
			for (int i = 0; i< dt.Rows.Count ;i++)
			{
				id =(Guid) dt.Rows[i][0];
                this.Add(new Directory(id));
			}
		}
        #endregion

		#region implementation of ICollection		
		/// <summary>
		/// This is the smallest amount the array grows by, and the smallest size a shrink may
		/// leave.
		/// </summary>
		private const int _MinimumGrow = 4;
		private Directory[]	_array;
		private int	_size;
		private int _capacity;

        #region property of ICollection
		public int Count{
			get{ return( _size); }
		}

		public bool IsSynchronized{
			get{ return(false); }
		}

		public object SyncRoot{
			get{ return( this ); }
		}
        #endregion

        #region method of ICollection
		public void CopyTo(System.Array array,int index){
			throw new System.Exception("To be suplied");
		}
        #endregion

        internal Directory GetElement(int i)
		{
			// The index wraps modulo the array length, so an index past the end reads from the
			// start. For example, with 16 slots, 17 reads slot 1.
			return(this._array[i%this._array.Length]);
		}

        #region method of IEnumerable
		public System.Collections.IEnumerator GetEnumerator(){
			return( new DirectoryEnumerator(this) );
		}

		/// <summary>
		/// The enumerator has no version check, so changes to the collection during a loop are not
		/// detected.
		/// </summary>
		public  class DirectoryEnumerator : System.Collections.IEnumerator
		{
            #region 字段
			private DirectoryCollection _lc;
			private int  _index;
			private object _curentelement;
            #endregion

			internal DirectoryEnumerator(DirectoryCollection lc){
				this._lc = lc;
				this._index = 0;
				// The collection's own array serves as a sentinel meaning "no current element".
				// Current throws while this sentinel is set.
				this._curentelement = this._lc._array;
				// An index of -1 means the enumeration is over, so an empty collection starts
				// already finished.
				if (this._lc._size == 0) {
					this._index = -1;
				}
			}

			#region 方法
			/// <summary>
			/// Each call reads the slot at _index and advances. When _index reaches _size it
			/// becomes -1, so the following call restores the sentinel and returns false. For
			/// example, with 2 items, the calls return A, then B, then false.
			/// </summary>
			public virtual bool MoveNext()
			{
				if (this._index < 0) {
					this._curentelement = this._lc._array;
					return(false);
				}
				this._curentelement = this._lc.GetElement(this._index);
				this._index++;
				if (this._index == this._lc._size) {
					this._index = -1;
				}
				return(true);
			}

			/// <summary>
			/// Goes back to the start, or straight to finished when the collection is empty, and
			/// clears Current.
			/// </summary>
			public virtual void Reset()
			{
				if (this._lc._size == 0)
					this._index = -1;
				else 
					this._index = 0;

				this._curentelement = this._lc._array;
			}
			#endregion

			#region 类属性
			public virtual object Current
			{
				get{
					if (this._curentelement == this._lc._array) {
						if (this._index == 0) {
							throw new System.InvalidOperationException("Invalid Operation");
						}
						throw new System.InvalidOperationException("Invalid operation");
					} 
					else 
					{
						return( this._curentelement);
					}
				}
			}
			#endregion			
		}
		#endregion
        #endregion

		#region IList 类定义方法
        #region 类属性
		public bool IsFixedSize{
			get{ return(false); }
		}

		public bool IsReadOnly{
			get{ return(false); }
		}

		public Directory this[int index ]{
            get{
				// Only the upper bound is checked. A negative index fails when the array is
				// accessed.
				if (index < this._size) 
				{
					return( this._array[index]);
				}
				else
				{
					throw new System.Exception("数组越界");
				}
			}
			set{
				throw new System.Exception("To be suplied");
			}
		}

		public Directory this[string itemname]{
			get{ throw new System.Exception("To be suplied");	}
			set{ throw new System.Exception("To be suplied");	}
		}
        #endregion

        #region Mehtod
        /// <summary>
        /// Returns -1 and stores nothing if an equal entry already exists; otherwise it returns the
        /// new count. For example, after 16 adds the write slot has wrapped to 0 with all 16 slots
        /// full. The 17th add grows the array to 32 (16*2 is more than 16+4), SetCapacity moves the
        /// write slot to 16, and the value is stored there, returning 17.
        /// </summary>
        public int Add(Directory value){
			for (int i = 0; i < this._array.Length; i++)
			{
                if (this._array[i] != null && value == this._array[i]) 
				{
					return (-1);
				}
			}
			if (this._size == this._array.Length)  
			{
				int num_grow = this._array.Length * 2;
				if (num_grow < this._array.Length + DirectoryCollection._MinimumGrow) 
				{
					num_grow = this._array.Length + DirectoryCollection._MinimumGrow;
				}
				this.SetCapacity(num_grow);
			}
			this._array[this._capacity] = value;
			// The write slot advances and wraps to 0 when it passes the last slot. That wrap is
			// what marks a full array for SetCapacity.
			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
            return (this._size);
		}
        //重构数据存放集合的方法
        private void SetCapacity(int capacity)
		{
			// Copies the stored items into a new array of the given size and puts the write slot
			// right after them. Both growing and shrinking go through here.
			Directory[] list = new Directory[capacity];
			if (this._size > 0) 
			{
				if (this._capacity > 0) 
				{
					Array.Copy(this._array, 0, list, 0, this._size);
				}
				else 
				{
					Array.Copy(this._array, 0, list, 0, this._array.Length);
					Array.Copy(this._array, 0, list, this._array.Length, this._capacity);
				}
			}
			this._array = list;
			this._capacity = this._size;
		}
        //清除元数据集合的方法
        public void Clear(){ 
			// A write slot of 0 with items present means the array wrapped full, so every slot is
			// cleared.
			if (this._capacity > 0) {
				Array.Clear(this._array, 0, this._size);
			} else {
				Array.Clear(this._array, 0, this._array.Length);
				Array.Clear(this._array, 0, this._capacity);
			}
			this._capacity = 0;
			this._size = 0;
		}
        //确认集合是否包含某值得方法
        public bool Contains(Directory value){ 
			// Every slot is scanned, not just the first _size, and empty slots are skipped.
			for (int i = 0; i < this._array.Length; i++)
			{
				if (this._array[i] != null && value == this._array[i]) 
				{
					return (true);
				}
			}
			return (false);
		}
		/// <summary>
		/// The result is a physical slot index, and -1 means absent.
		/// </summary>
		public int IndexOf(Directory value){ 
			for (int i = 0; i < this._array.Length; i++) 
			{
				if (this._array[i] != null && value == this._array[i])
				{
					return (i);
				}
			}
			return (-1);
		}

		/// <summary>
		/// Null and duplicate values throw instead of returning a code as Add does.
		/// </summary>
		public void Insert(int index,Directory value){                    
            if(value == null)
			{
				throw new System.Exception("插入对象不能为空");
			}
			for (int i = 0; i < this._array.Length; i++) 
			{
				if ((this._array[i] != null && value == this._array[i])) 
				{
					throw new System.Exception("目标在集合中");
				}
			}
			if (this._size == this._array.Length) {
				int num_grow = this._array.Length * 2;
				if (num_grow < this._array.Length + DirectoryCollection._MinimumGrow) {
					num_grow = this._array.Length + DirectoryCollection._MinimumGrow;
				}
				this.SetCapacity(num_grow);
			}
			// Walks down from the last slot, moving each item one slot right, until it writes
			// value at index. For example, [A,B,C] with Insert(1,X) becomes [A,X,B,C]. Whatever
			// was in the final slot is overwritten.
			for (int i = this._array.Length - 1; i >= index; i--) 
			{
				if (i != index) {
					this._array[i] = this._array[i - 1];
				} else {
					this._array[i] = value;
				}
			}

			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
		}

        public void Remove(Directory value)
		{
			// Null is ignored. Otherwise only the first equal entry is removed.
			if(value == null)
			{
				return;
			}
			for (int i = 0; i < this._array.Length; i++) 
			{
                if (this._array[i] != null && value == this._array[i]) 
				{
					this.RemoveAt(i);
					return;
				}
			}
		}

		public void RemoveAt(int index)
		{
			// Every later slot shifts one place left and the last slot is cleared, so the
			// remaining items stay packed from slot 0.
			for (int i = index; i < this._array.Length; i++) 
			{
				if (i != this._array.Length - 1) 
				{
					this._array[i] = this._array[i + 1];
				} 
				else 
				{
					this._array[i] = null;
				}
			}
			this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
			this._size--;
			// The array shrinks to half when the count drops to half the length, but never below 4
			// slots. For example, removing the 17th item of a 32-slot array shrinks it to 16.
			if (this._size == this._array.Length / 2) 
			{
				int new_array_size = this._array.Length / 2;
				if (new_array_size < DirectoryCollection._MinimumGrow) 
				{
					new_array_size = DirectoryCollection._MinimumGrow;
				}
				this.SetCapacity(new_array_size);
			}
		}
        #endregion
		#endregion  

        #region IStateHandler 接口实现
		#region 类属性
		public bool IsTrackingViewState{
			get{ throw new System.Exception("To be suplied");}
		}
		#endregion  

		#region 方法
		public void LoadViewState(Object state){ 
			throw new System.Exception("To be suplied");
		}

		public Object SaveViewState(){
			throw new System.Exception("To be suplied");
		}

		public void TrackViewState(){ 
			throw new System.Exception("To be suplied");
		}
		#endregion
        #endregion
	}
}
