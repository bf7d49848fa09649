/*
 * Holds EmpQuestionnaire objects in a growable array, filled either by Add calls or from a
 * DataTable whose ID column is looked up row by row through EmpQuestionnaire.GetEmpQuestionnaire.
 * _size counts stored items and _capacity is the next write slot, wrapped modulo the array length.
 * Add, Insert and RemoveAt keep both counters in step and call SetCapacity to grow the array when
 * it is full or shrink it when it is half empty. Duplicates are found by scanning every slot with
 * ==, so Add returns -1 and Insert throws for an object already held. Enumeration reads items by
 * position through GetElement.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class EmpQuestionnaireCollection: System.Collections.ICollection
	{
		private const int _MinimumGrow = 4;
		private EmpQuestionnaire[] _array;
		private int _size;
		/// <summary>
		/// Despite its name this is an index, the slot the next Add writes to, not the array
		/// length.
		/// </summary>
		private int _capacity;
		public EmpQuestionnaireCollection()
		{
			this._array = new EmpQuestionnaire[16];
			this._capacity = 0;
			this._size = 0;
		}
		public EmpQuestionnaireCollection(DataTable dt)
		{
			this._array = new EmpQuestionnaire[16];
			this._capacity = 0;
			this._size = 0;
			// Each row needs a Guid in its ID column for the cast to succeed; a lookup that
			// returns an object already held is skipped by Add's duplicate check.
			for(int i = 0;i<dt.Rows.Count;i++)
			{
				Guid ID = (System.Guid)dt.Rows[i]["ID"];
				this.Add(EmpQuestionnaire.GetEmpQuestionnaire(ID));
			}
		}
	 
		public class 	EmpQuestionnaireEnumerator : System.Collections.IEnumerator 
		{
			private EmpQuestionnaireCollection  _lc;
			private int _index;
			private object  _curentelement;
			internal EmpQuestionnaireEnumerator(EmpQuestionnaireCollection lc) 
			{
				this._lc = lc;
				this._index = 0;
				// Pointing the current element at the backing array marks "no current item";
				// Current throws while this marker is set.
				this._curentelement = (object)this._lc._array;
				if (this._lc._size == 0)
					this._index = -1;
			}
			/// <summary>
			/// With two items, the first call yields item 0 and sets _index to 1, the second yields
			/// item 1 and sets _index to -1, and the third returns false and restores the marker.
			/// </summary>
			public virtual bool MoveNext() 
			{
				if (_index<0)
				{
					this._curentelement = (object)this._lc._array;
					return false;
				}
				this._curentelement = this._lc.GetElement(this._index);
				this._index ++;
				if (this._index == this._lc._size)
				{
					this._index = -1;
				}
				return true;
			}

			public virtual void  Reset() 
			{
				if (_lc._size == 0)
					this._index = -1;
				else
					this._index = 0;
				this._curentelement = (object)this._lc._array;
			}
			 
			 
			public virtual object Current {
				get 
				{ 
					if (this._curentelement == (object)this._lc._array) 
					{
						if (this._index == 0)
						{
							throw new System.InvalidOperationException("Invalid Operation");
						}
						else
						{
							throw new System.InvalidOperationException("Invalid operation");
						}
					}
					return this._curentelement; 
				}
			}

		 
		}
 
		public int Count {get{return this._size;}}
		 
		public  bool IsSynchronized {get{return false;}}

		public object SyncRoot {get{return this;}}
		public  void  CopyTo(System.Array array, int index) 
		{
			throw new Exception("To be suplied");
		}

		internal EmpQuestionnaire GetElement(int i)  
		{
			// The modulo keeps the position inside the array, so i = 17 with 16 slots reads slot
			// 1.
			return (EmpQuestionnaire)(this._array[i % _array.Length]);
		}

		public System.Collections.IEnumerator GetEnumerator() 
		{
			return new EmpQuestionnaireCollection.EmpQuestionnaireEnumerator(this);
		}
		 
		public bool IsFixedSize {get{return false;}}
		 
		public bool IsReadOnly {get{return false;}}
		 
		public EmpQuestionnaire this[int index] {
			get 
			{
				// Only the upper bound is checked here; a negative index reaches the array
				// indexer, which throws IndexOutOfRangeException.
				if(index< this._size)
				{
					return (EmpQuestionnaire)this._array[index];
				}
				else
				{
					throw new System.Exception("数组越界");
				}
			}
			set 
			{
				throw new Exception("To be suplied");
			}  
		}
		public EmpQuestionnaire this[string itemname] {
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
		/// Returns the new count rather than a position, so the first successful Add returns 1.
		/// </summary>
		public int Add(EmpQuestionnaire value)
		{
			foreach(EmpQuestionnaire l in this._array)
			{
				if (l != null && value == l)
					return -1;
			}
			if (this._size == this._array.Length)
			{
				// Growth doubles the length but adds at least 4 slots, so 16 slots become 32.
				int newcapacity = this._array.Length * 2;
				if (newcapacity < this._array.Length + 4)
				{
					newcapacity = this._array.Length + 4;
				}
				SetCapacity(newcapacity);
			}
			this._array[this._capacity] = value;
			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
			return this._size;
		}

		private void SetCapacity(int capacity)
		{
			EmpQuestionnaire[] array = new EmpQuestionnaire[capacity];
			if (this._size > 0)
			{
				if (this._capacity > 0)
				{
					System.Array.Copy(this._array,0,array,0,this._size);
				}
				else
				{
					System.Array.Copy(this._array,0,array,0,this._array.Length);
					System.Array.Copy(this._array,0,array,this._array.Length,this._capacity);
				}
			}
			this._array = array;
			// After copying, the write slot sits just past the last stored item, so the next Add
			// appends in order.
			this._capacity = this._size;
		}

		public void Clear()
		{
			if (this._capacity > 0)
			{
				System.Array.Clear(this._array,0,this._size);
			}
			else
			{
				System.Array.Clear(this._array,0,this._array.Length);
                System.Array.Clear(this._array, 0, this._capacity);
			}
			this._capacity = 0;
			this._size = 0;
		}

		public bool Contains(EmpQuestionnaire value)
		{
			foreach(EmpQuestionnaire l in this._array)
			{
				if (l != null && value == l)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the array slot of the first match, or -1 if no slot holds the value.
		/// </summary>
		public int IndexOf(EmpQuestionnaire value)
		{
			for (int i = 0; i < this._array.Length;i++)
			{
				if (this._array[i] != null && value == this._array[i])
				{
					return i;
				}
			}
			return -1;
		}
		public void Insert(int index,EmpQuestionnaire value)
		{
			if (value == null)
			{
				throw new Exception("插入对象不能为空");
			}
			foreach(EmpQuestionnaire l in this._array)
			{
				if (l != null && value == l)
					throw new Exception("目标在集合中");
			}
			if (this._size == this._array.Length)
			{
				int newcapacity = this._array.Length * 2;
					if (newcapacity < this._array.Length + 4)
				{
					newcapacity = this._array.Length + 4;
				}
				SetCapacity(newcapacity);
			}
			// Each slot from the end down to index takes its lower neighbour and the value lands
			// at index, so A,B with Insert(1, X) become A,X,B.
			for(int i = this._array.Length - 1 ; i>=index;i--)
			{
				
				if(i != index)
				{
					this._array[i] = this._array[i-1];
				}
				else
				{
					this._array[i] = value;
				}
			}
			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
		}
		public void Remove(EmpQuestionnaire value)
		{
			if (value == null)
			{
				return;
			}
			for (int i = 0; i<this._array.Length;i++)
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
			// Later items shift down one slot and the final slot is nulled, closing the gap.
			for(int i = index;i<this._array.Length;i++)
			{
				if (i != this._array.Length-1)
				{
					this._array[i] = this._array[i+1];
				}
				else
				{
					this._array[i] = null;
				}
			}
			// Adding the length before the modulo keeps the slot non-negative: 0 with 16 slots
			// becomes 15.
			this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
			this._size--;
			// The array shrinks to half once the count falls to half its length, never below 4
			// slots: 32 slots holding 16 items become 16 slots.
			if(this._size == this._array.Length / 2)
			{
				int newcapacity = this._array.Length / 2;
				if(newcapacity < 4)
				{
					newcapacity = 4;
				}
				SetCapacity(newcapacity);
			}
		}
	}
}
