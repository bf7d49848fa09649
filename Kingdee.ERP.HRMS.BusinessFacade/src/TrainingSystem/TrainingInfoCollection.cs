/*
 * Keeps TrainingInfo objects in an array with its own rules for growing and shrinking, rejecting
 * any value that is == to an item already held. _size counts the items, and _capacity is the next
 * write slot: Add and Insert advance it modulo the array length and RemoveAt moves it back. The
 * array starts at 16 slots, doubles when full and halves when removals bring the count to half its
 * length, never going below 4 slots. The constructors load items through
 * TrainingInfo.GetTrainingInfo from a DataTable's ID column or from a reader's first column, and a
 * nested enumerator walks slots 0 to _size - 1.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class TrainingInfoCollection : System.Collections.ICollection
	{
		/// <summary>
		/// This is both the smallest length a shrink can leave and the least growth step; times
		/// four it gives the initial 16 slots.
		/// </summary>
		private const int _MinimumGrow = 4;
		
		private BusinessFacade.TrainingSystem.TrainingInfo[] _array;
		private int _size;
		/// <summary>
		/// The index that Add writes next, kept from 0 to the array length minus 1; SetCapacity
		/// sets it back to _size.
		/// </summary>
		private int _capacity;
		//产生非cache的集合
		public TrainingInfoCollection()
		{
			_array=new TrainingInfo[_MinimumGrow*4];
			_capacity=0;
			_size=0;
		}
		//cache的集合
		public TrainingInfoCollection(System.Data.DataTable dt)
		{
			_array=new TrainingInfo[_MinimumGrow*4];
			_capacity=0;
			_size=0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// The ID column must hold a Guid in every row, and Add drops any loaded item that
				// is == to one already stored.
				Guid id=(Guid)dt.Rows[i]["ID"];
				Add(BusinessFacade.TrainingSystem.TrainingInfo.GetTrainingInfo(id));
			}
		}
		//cache的集合
		public TrainingInfoCollection(System.Data.IDataReader dr)
		{
			_array=new TrainingInfo[_MinimumGrow*4];
			_capacity=0;
			_size=0;
			// The reader is consumed to its end but left open.
			while(dr.Read())
			{
				Guid id=dr.GetGuid(0);
				Add(BusinessFacade.TrainingSystem.TrainingInfo.GetTrainingInfo(id));
			}
		}
		//ICollection的成员
		public int Count
		{
			get { return _size;}
		}

		public bool IsSynchronized
		{
			get { return false;}
		}

		public object SyncRoot
		{
			get { return this;}
		}

		public void CopyTo(System.Array array, int index)
		{
			throw new System.Exception("To be suplied");
		}
		
		/// <summary>
		/// Wraps the index modulo the array length, so on 16 slots an index of 17 reads slot 1.
		/// </summary>
		internal TrainingInfo GetElement(int i)
		{
			return _array[i%_array.Length];
		}

		//IEnumerable的成员
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new TrainingInfoEnumerator(this);
		}

		//dictionary的成员
		public bool IsFixedSize
		{
			get{return false;}
		}

		public bool IsReadOnly 
		{
			get{return false;}
		}
		public BusinessFacade.TrainingSystem.TrainingInfo this[int index] 
		{
			get
			{
				// Only the upper bound is checked against _size; a negative index reaches the
				// array, which throws IndexOutOfRangeException.
				if(index <_size) 
					return _array[index];
				else
					//超出边界时
					throw new System.Exception("数组越界");
			}
			set
			{
				throw new System.Exception("To be suplied");
			}
		}

		public BusinessFacade.TrainingSystem.TrainingInfo this[string itemname]
		{
			get{throw new System.Exception("To be suplied");}
			set{throw new System.Exception("To be suplied");}
		}
		public int Add(TrainingInfo value)
		{
			// Every slot is scanned, not only the first _size, and a duplicate returns -1 with
			// nothing stored.
			foreach(TrainingInfo x in _array)
			{
				if(x!=null)
				{
					if(value==x)
						return -1;
				}
			}
			if(_size == _array.Length )
			{
				// Example: with 16 of 16 slots used, 32 is not below 20, so the array grows to 32.
				int newcapacity=_array.Length *2;
				if(newcapacity<_array.Length +_MinimumGrow)
					newcapacity=_array.Length +_MinimumGrow;
				SetCapacity(newcapacity);
			}
			// Writes at the write slot and then advances it with wraparound; the return value is
			// the count after adding, so adding to 3 items returns 4.
			_array[_capacity]=value;
			_capacity=(_capacity+1)%_array.Length;
			_size ++;
			return _size;
		}
		/// <summary>
		/// Moves the stored items into a new array of the requested length and sets the write slot
		/// to _size, so the next Add follows them. When the write slot has wrapped to 0 the entire
		/// old array is copied in order; otherwise the first _size slots are copied.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			TrainingInfo[] newarray=new TrainingInfo[capacity];
			if(_size>0)
			{
				if(_capacity>0)
				{
					Array.Copy(_array,0,newarray,0,_size);
				}
				else
				{
					Array.Copy(_array,0,newarray,0,_array.Length);
					Array.Copy(_array,0,newarray,_array.Length,_capacity);
				}
			}
			_array=newarray;
			_capacity=_size;
		}
		/// <summary>
		/// Empties the slots and sets the count and the write slot to zero, while the array keeps
		/// its length.
		/// </summary>
		public void Clear()
		{
			if(_capacity>0)
			{
				Array.Clear(_array,0,_size);
			}
			else
			{
				Array.Clear(_array,0,_array.Length);
				Array.Clear(_array,0,_capacity);
			}
			_capacity=0;
			_size=0;
		}
		/// <summary>
		/// Uses the same full-array scan with == as Add.
		/// </summary>
		public bool Contains(TrainingInfo value)
		{
			foreach(TrainingInfo x in _array)
			{
				if(x!=null)
				{
					if(value==x)
						return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gives the slot of the first match, or -1 when nothing matches.
		/// </summary>
		public int IndexOf(TrainingInfo value)
		{
			for(int i=0;i<_array.Length ;i++)
			{
				if(_array[i]!=null)
				{
					if(value==_array[i])
						return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Throws on a null value or an item already held, whereas Add returns -1 for a duplicate.
		/// Example: inserting at 0 into a, b gives value, a, b.
		/// </summary>
		public void Insert(int index,BusinessFacade.TrainingSystem.TrainingInfo value)
		{
			if(value==null)
				throw new System.Exception("插入对象不能为空");
			foreach(TrainingInfo x in _array)
			{
				if(x!=null)
				{
					if(value==x)
						throw new System.Exception("目标在集合中");
				}
			}
			if(_size == _array.Length )
			{
				int newcapacity=_array.Length *2;
				if(newcapacity<_array.Length +_MinimumGrow)
					newcapacity=_array.Length +_MinimumGrow;
				SetCapacity(newcapacity);
			}
			for(int j=_array.Length -1;j>=index;j--)
			{
				if(j!=index)
					_array[j]=_array[j-1];
				else
					_array[j]=value;
			}
			_capacity=(_capacity+1)%_array.Length;
			_size ++;
		}
		public void Remove(TrainingInfo value)
		{
			if(value==null)
				return;
			// A null value is ignored, and only the first matching slot is removed, through
			// RemoveAt.
			for(int i=0;i<_array.Length ;i++)
			{
				if(_array[i]!=null)
				{
					if(value==_array[i])
					{
						RemoveAt(i);
						return;
					}
				}
			}
		}
		/// <summary>
		/// Shifts the later slots left by one, nulls the last slot, steps the write slot back with
		/// wraparound and lowers the count. Example: with 32 slots and 17 items, one removal leaves
		/// 16, which equals 32/2, so the array shrinks to 16 slots.
		/// </summary>
		public void RemoveAt(int index)
		{
			for(int i=index;i<_array.Length ;i++)
			{
				if(i!=_array.Length -1)
					_array[i]=_array[i+1];
				else
					_array[i]=null;
			}
			_capacity=(_capacity-1+_array.Length)%_array.Length;
			_size --;
			if(_size==_array.Length /2)
			{
				int newcapacity=_array.Length /2;
				if(newcapacity<_MinimumGrow )
					newcapacity=_MinimumGrow ;
				SetCapacity(newcapacity);
			}
		}
		/// <summary>
		/// The collection's array object serves as the marker for "no current item", and an _index
		/// of -1 marks the end.
		/// </summary>
		public class TrainingInfoEnumerator:System.Collections.IEnumerator
		{
			private TrainingInfoCollection _lc;
			private int _index;
			private object _curentelement;

			internal TrainingInfoEnumerator (TrainingInfoCollection lc)
			{
				_lc = lc;
				_index =0;
				_curentelement =_lc._array ;
				// With no items the enumerator starts at the end, so the first MoveNext returns
				// false.
				_index = (_lc._size == 0)?-1:0;
			}
	
			public virtual bool MoveNext ()
			{
				if(_index < 0)
				{
					_curentelement=_lc._array ;
					return false;
				}
				// Reads the element, then sets _index to -1 after the last one, so the following
				// call returns false.
				_curentelement=_lc    .GetElement (_index);
				_index++;
				if(_index == _lc._size )
					_index=-1;
				return true;

			}
	
			public virtual void Reset ()
			{
				_index = (_lc._size == 0)?-1:0;
				_curentelement=_lc._array ;
			}
			/// <summary>
			/// Throws InvalidOperationException before the first MoveNext and after enumeration has
			/// ended, since the array marker is set in both cases.
			/// </summary>
			public virtual object Current 
			{
				get 
				{ 
					if(_curentelement ==_lc._array )
						if( _index ==0  )
							throw new System.InvalidOperationException("Invalid Operation");
						else
							throw new System.InvalidOperationException("Invalid operation");
					return _curentelement;
				}
			}
		}
	}
}
