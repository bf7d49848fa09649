/*
 * Keeps Question objects in an array with its own rules for growing and shrinking, rejecting items
 * that compare == to one already held. _size counts the items, while _capacity holds the next
 * write slot: Add and Insert advance it modulo the array length and RemoveAt moves it back. The
 * array starts with 16 slots, doubles when full and halves when removals bring the count to half
 * its length, but never drops below 4 slots. The constructors fill it from a DataTable's ID column
 * or from a reader's first column, loading each item through Question.GetQuestion, and a nested
 * enumerator walks slots 0 to _size - 1.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class QuestionCollection : System.Collections.ICollection
	{
		/// <summary>
		/// This is the smallest length a shrink can leave and the least growth step; multiplied by
		/// four it gives the starting length of 16.
		/// </summary>
		private const int _MinimumGrow = 4;
		
		private BusinessFacade.TrainingSystem.Question[] _array;
		private int _size;
		/// <summary>
		/// The index Add writes to next, kept from 0 to the array length minus 1; SetCapacity
		/// resets it to _size.
		/// </summary>
		private int _capacity;
		//产生非cache的集合
		public QuestionCollection()
		{
			_array=new Question[_MinimumGrow*4];
			_capacity=0;
			_size=0;
		}
		//cache的集合
		public QuestionCollection(System.Data.DataTable dt)
		{
			_array=new Question[_MinimumGrow*4];
			_capacity=0;
			_size=0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Each row's ID column must hold a Guid, and Add skips any loaded item that is ==
				// to one already held.
				Guid id=(Guid)dt.Rows[i]["ID"];
				Add(BusinessFacade.TrainingSystem.Question.GetQuestion(id));
			}
		}
		//cache的集合
		public QuestionCollection(System.Data.IDataReader dr)
		{
			_array=new Question[_MinimumGrow*4];
			_capacity=0;
			_size=0;
			// The reader is read to its end but is not closed here.
			while(dr.Read())
			{
				Guid id=dr.GetGuid(0);
				Add(BusinessFacade.TrainingSystem.Question.GetQuestion(id));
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
		/// Wraps the index modulo the array length, so on a 16-slot array an index of 16 returns
		/// slot 0.
		/// </summary>
		internal Question GetElement(int i)
		{
			return _array[i%_array.Length];
		}

		//IEnumerable的成员
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new QuestionEnumerator(this);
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
		public BusinessFacade.TrainingSystem.Question this[int index] 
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

		public BusinessFacade.TrainingSystem.Question this[string itemname]
		{
			get{throw new System.Exception("To be suplied");}
			set{throw new System.Exception("To be suplied");}
		}
		public int Add(Question value)
		{
			// Scans every slot, not only the first _size, and a match returns -1 without storing
			// anything.
			foreach(Question x in _array)
			{
				if(x!=null)
				{
					if(value==x)
						return -1;
				}
			}
			if(_size == _array.Length )
			{
				// Example: with all 16 slots used, 32 is not below 20, so the new length is 32.
				int newcapacity=_array.Length *2;
				if(newcapacity<_array.Length +_MinimumGrow)
					newcapacity=_array.Length +_MinimumGrow;
				SetCapacity(newcapacity);
			}
			// Stores at the write slot and then advances it with wraparound; the value returned is
			// the new count, so the first Add returns 1 after storing at slot 0.
			_array[_capacity]=value;
			_capacity=(_capacity+1)%_array.Length;
			_size ++;
			return _size;
		}
		/// <summary>
		/// Copies the stored items into a new array of the given length and sets the write slot to
		/// _size, so the next Add lands right after them. When the write slot has wrapped to 0 the
		/// whole old array is copied in order; otherwise the first _size slots are copied.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			Question[] newarray=new Question[capacity];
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
		/// Empties the slots and resets both the count and the write slot to zero; the array keeps
		/// its current length.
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
		public bool Contains(Question value)
		{
			foreach(Question x in _array)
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
		/// Returns the slot index of the first match, or -1 when there is none.
		/// </summary>
		public int IndexOf(Question value)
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
		/// Throws on a null value or on a duplicate, whereas Add returns -1 for a duplicate.
		/// Example: inserting at 2 into a, b, c gives a, b, value, c.
		/// </summary>
		public void Insert(int index,BusinessFacade.TrainingSystem.Question value)
		{
			if(value==null)
				throw new System.Exception("插入对象不能为空");
			foreach(Question x in _array)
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
		public void Remove(Question value)
		{
			if(value==null)
				return;
			// Only the first matching slot is removed, through RemoveAt; a null value is ignored.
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
		/// Shifts every later slot one place left, clears the last slot, moves the write slot back
		/// by one and decrements the count. Example: with 16 slots and 9 items, one removal leaves
		/// 8, which equals 16/2, so the array shrinks to 8 slots.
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
		/// Uses the collection's array object as a marker for "no current item" and sets _index to
		/// -1 once the end is reached.
		/// </summary>
		public class QuestionEnumerator:System.Collections.IEnumerator
		{
			private QuestionCollection _lc;
			private int _index;
			private object _curentelement;

			internal QuestionEnumerator (QuestionCollection lc)
			{
				_lc = lc;
				_index =0;
				_curentelement =_lc._array ;
				// An empty collection starts at the end, so the first MoveNext returns false.
				_index = (_lc._size == 0)?-1:0;
			}
	
			public virtual bool MoveNext ()
			{
				if(_index < 0)
				{
					_curentelement=_lc._array ;
					return false;
				}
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
			/// Throws InvalidOperationException before the first MoveNext and after MoveNext has
			/// returned false, because in both cases the array marker is in place.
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
