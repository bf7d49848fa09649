/*
 * Stores Position objects in a growable array that starts at 16 slots and refuses a value already
 * present, and enumerates them through the nested PositionEnumerator. _size counts items and
 * _capacity is the slot the next Add writes to, wrapping to 0 at the array length. Add and Insert
 * double the array when it is full, while RemoveAt shifts later items left and halves the array
 * when the count falls to half its length. Add, Insert and Contains match with the == operator,
 * whereas IndexOf and Remove compare ID values.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 岗位集合
	/// </summary>
	[Serializable]
	public class PositionCollection : ICollection
	{
		private const int _MinimumGrow = 4;
		private Position[] _array;
		private int _size;
		/// <summary>
		/// This is the index where the next Add stores its item, not the array size; after a resize
		/// it equals _size.
		/// </summary>
		private	int _capacity;

		public PositionCollection()
		{
			// Starting at 16 slots, the 17th distinct Add grows the array to 32.
			this._array = new Position[16];
			this._capacity=0;
			this._size =0;
		}
		public PositionCollection(IDataReader dr)
		{
			this._array = new Position[16];
			this._capacity=0;
			this._size =0;
			// Column 0 of each record must be a Guid that Position.GetPosition turns into a
			// Position; Add drops repeats, and the reader is closed once its rows run out.
			while(dr.Read())
			{
				Guid ID = dr.GetGuid(0);				
				this.Add(Position.GetPosition(ID));
			}
			dr.Close();
		}
		public PositionCollection(DataTable dt)
		{
			this._array = new Position[16];
			this._capacity=0;
			this._size =0;
			Guid ID;
			for(int i = 0;i<dt.Rows.Count;i++)
			{
				// The unboxing cast requires column 0 to hold a Guid, so a DBNull or string there
				// throws.
				ID = (Guid)dt.Rows[i][0];
				this.Add(Position.GetPosition(ID));
			}                                                                 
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

		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}
		
		internal Position GetElement(int i)
		{
			// The modulo keeps i inside the array; with 16 slots, i = 3 reads slot 3 and i = 17
			// reads slot 1.
			return _array[i % _array.Length];
		}

		public IEnumerator GetEnumerator()
		{
			return new PositionEnumerator(this);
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

		public Position this[int index]
		{
			get
			{
				// Only the upper bound is checked here, and a negative index reaches the array's
				// own range check.
				if(index < _size)
					return _array[index];
				else 
					throw new Exception(HRResource.GetResource("数组越界","009004026803"));
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

		public Position this[string itemname]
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

		public void AddRang(PositionCollection positions)
		{
			// Each item goes through Add, so ones already in this collection are skipped.
			for(int i = 0;i<positions.Count ; i++)
			{
				this.Add(positions[i]);
			}
		}

		public int Add(Position value)
		{
			// Scans every slot, including empty ones past _size; a match returns -1 and nothing is
			// stored.
			foreach(Position p in this._array)
			{
				if(p!=null && value==p)
					return -1;
			}
			if(_size == _array.Length)
			{
				// A 16-slot array grows to 32; the length + 4 floor only matters for arrays
				// shorter than 4.
				int newCapacity = this._array.Length * 2;
				if(newCapacity < this._array.Length + 4)
				{
					newCapacity = this._array.Length + 4;
				}
				this.SetCapacity(newCapacity);
			}
			this._array[this._capacity] = value;
			this._capacity = (this._capacity +1 ) % this._array.Length;
			this._size++;
			// Returns the new count rather than the slot used, so the first item gives 1.
			return _size;	
		}	
		
		private void SetCapacity(int capacity)
		{
			Position[] array = new Position[capacity];
			// With a nonzero write position the first _size slots are copied; when it has wrapped
			// to 0 because the array was exactly full, the whole old array is copied and the
			// second copy moves no items.
			if(this._size>0)
			{
				if(this._capacity>0)
				{
					Array.Copy(this._array,0,array,0,this._size);
				}
				else
				{
					Array.Copy(this._array,0,array,0,this._array.Length);
					Array.Copy(this._array,0,array,this._array.Length,this._capacity);
				}
			}
			this._array=array;
			// Sets the write position just past the copied items, so the next Add fills slot
			// _size.
			this._capacity = this._size;
		}
		
		public void Clear()
		{
			// With a nonzero write position only the first _size slots are nulled, otherwise the
			// whole array is.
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
			this._size = 0;
		}

		public bool Contains(Position value)
		{
			foreach(Position p in this._array)
			{
				if(p!=null && value==p)
					return true;
			}
			return false;
		}

		public int IndexOf(Position value)
		{
			for(int i = 0;i<this._array.Length ; i++)
			{
				// Returns the raw slot index, and value must be non-null because its ID is read.
				if(this._array[i]!=null &&  value.ID==this._array[i].ID)
					return i;
			}		
			return -1;
		}

		public void Insert(int index, Position value)
		{
			if(value == null)
				throw new Exception(HRResource.GetResource("插入对象不能为空","009004026805"));
					
			foreach(Position d in this._array)
			{
				if(d!=null && value==d)
					throw new Exception(HRResource.GetResource("目标在集合中","009004026806"));
			}	
	
            if(_size == _array.Length)
            {
                    int newCapacity = this._array.Length * 2;
                    if(newCapacity < this._array.Length + 4)
                    {
                            newCapacity = this._array.Length + 4;
                    }
                    this.SetCapacity(newCapacity);
            }
			// Shifting runs from the end of the array down to index, so value ends up at index.
			for(int i=this._array.Length-1;i>=index;i--)
			{
				// Each slot from the end down to index+1 takes its left neighbour and then index
				// gets value; for example A,B,C with Insert(1,X) becomes A,X,B,C, and the growth
				// above leaves a free last slot to absorb the shift.
				if(i!=index)
				{
					this._array[i]= this._array[i-1];
				}
				else
				{
					this._array[i] = value;					
				}
				
			}
			
            // Both counters advance by one, just as in Add.
            this._capacity = (this._capacity +1 ) % this._array.Length;
            this._size++;	
		}
		
		public void Remove(Position value)
		{
			if(value == null) 
				return;

			for(int i = 0;i<this._array.Length;i++)
			{
				// Only the first slot with a matching ID is removed; a value that is not found
				// leaves the collection unchanged.
				if(this._array[i]!=null && value.ID == this._array[i].ID)
				{
					this.RemoveAt(i);	
					return;
				}
			}		
		}

		#region Owners
		public EmployeeCollection Owners
		{
			get
			{
				// Builds a fresh EmployeeCollection on every read, appending each position's
				// Owners in index order.
				EmployeeCollection employees = new EmployeeCollection();
				for(int i=0;i<this.Count;i++)
					employees.AddRange(this[i].Owners);
				return employees;
			}
		}
		#endregion

		public void RemoveAt(int index)
		{
			// Shifts every later slot left by one and nulls the last; for example A,B,C with
			// RemoveAt(1) becomes A,C with slot 2 empty.
			for(int i=index;i<this._array.Length;i++)
			{
				if(i!=this._array.Length-1)
				{
					this._array[i]= this._array[i+1];
				}
				else
				{
					this._array[i]=null;					
				}				
			}
            // Example: if _capacity is 0 (a full array), adding the length first wraps it to the
            // last slot.
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
			this._size--;
            // Shrinks when the count reaches exactly half the length, never below 4 slots; for
            // example 16 slots holding 8 items become 8 slots, and SetCapacity moves the write
            // position to _size.
            if (this._size == this._array.Length / 2)
            {
                int newCapacity = this._array.Length / 2;
                if (newCapacity < 4)
                {
					newCapacity = 4;
                }
                this.SetCapacity(newCapacity);
            }		
		}

		public bool IsTrackingViewState
		{
			get
			{
				throw new Exception("To be suplied");
			}
		}

		public void LoadViewState(object state)
		{
			throw new Exception("To be suplied");
		}

		public object SaveViewState()
		{
			throw new Exception("To be suplied");
		}

		public void TrackViewState()
		{
			throw new Exception("To be suplied");
		}
	
		/// <summary>
		/// Walks slots 0 to _size-1 through GetElement, using an _index of -1 to mark the end and
		/// the collection's array as a marker for having no current item.
		/// </summary>
		public class PositionEnumerator : IEnumerator
		{
			private PositionCollection _lc;
			private int _index;
			private object _curentelement;

			internal PositionEnumerator(PositionCollection lc)
			{
				this._lc = lc;
				this._index = 0;
				// Pointing the current item at the array itself means no item has been read yet,
				// and Current checks for this.
				this._curentelement = this._lc._array;
				if(this._lc._size == 0)
				{
					this._index = -1;
				}			
			}

			#region IEnumerator Members

			public virtual bool MoveNext()
			{
				if(this._index < 0)
				{
					this._curentelement = this._lc._array;
					return false;
				}
				// Takes the item and then advances; once _index reaches _size it becomes -1, so
				// with 2 items the calls return true, true and then false.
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
				// Puts the enumerator back into the state the constructor leaves.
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

			public virtual object Current
			{
				get
				{
					// Reading Current before the first MoveNext or after MoveNext has returned
					// false throws InvalidOperationException in both branches.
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
					else
					{
						return this._curentelement;
					}
				}
			}

			#endregion
		}
	}
}
