using System;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
	/// <summary>
	/// Implements a strongly typed collection of <see cref="EventLogEntry"/>.
	/// </summary>
    public class EventLogEntryCollection : ICollection
    {
        //constant to be used to increase capacity
        private const int _MinimumGrow = 4;
 
        //Entry and Capacity stored as arrays
        private EventLogEntry[] _array;

        // the number of elements contained in the queue.  
        private int _size;

        //the number of entries the queue can hold without resizing
        private int _capacity;

        /// <summary>
        /// The entire collection of EventLogEvents
        /// </summary>
        public EventLogEntryCollection()
        {
            // Starts with sixteen empty slots. _capacity is the next write slot, not the capacity,
            // and _size is the number of stored entries.
            _array = new EventLogEntry[16];
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// to initialize the EventLogEntryCollection by the IDs in the DataTable
        /// </summary>
        /// <param name="dt"></param>
        public EventLogEntryCollection(System.Data.DataTable dt)
        {
            _array = new EventLogEntry[16];
            _capacity = 0;
            _size = 0;

            Guid _EventLogEntryID;

            // Each row must have a non-null Guid "ID" column, or the cast throws. Each entry is
            // then loaded again by its ID.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                _EventLogEntryID = (Guid)dt.Rows[i]["ID"];
                Add(EventLogEntry.GetEventLogEntry(_EventLogEntryID));
            }
        }

        /// <summary>
        /// to initialize the EventLogEntryCollection by the IDataReader
        /// </summary>
        /// <param name="datareader"></param>
        public EventLogEntryCollection(System.Data.IDataReader datareader)
        {
            _array = new EventLogEntry[16];
            _capacity = 0;
            _size = 0;

            while (datareader.Read())
            {
                // The first column is read as a Guid but the value is not kept. A non-Guid first
                // column throws before the entry is loaded.
                datareader.GetGuid(0);
                Add(EventLogEntry.GetEventLogEntry(datareader));
            }
        }   
        /// <summary>
        /// Gets the number of elements contained in the collection. 
        /// </summary>
        public int Count
        {
            get{ return this._size;	}
        }

        /// <summary>
        ///  Gets a value indicating whether access to the collection is 
        ///  synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized
        {
            get{ return false;}
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public Object SyncRoot
        {
            get{ return this; }
        }

        /// <summary>
        /// Copies the entire colleciton to a compatible one-dimensional Array, starting at 
        /// the specified index of the target array.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        /// <summary>
        /// Gets the element at the given array position.
        /// </summary>
        internal EventLogEntry GetElement(int i)
        {
            // The modulo keeps any index inside the backing array. For example, with 16 slots,
            // index 17 reads slot 1.
            return this._array[i % _array.Length];
        }

        /// <summary>
        /// this class enables reading the data of a collection in a forward manner. 
        /// </summary>
        public class EventLogEntryEnumerator : System.Collections.IEnumerator    
        {
            private EventLogEntryCollection _lc;

            //the index of the iterator
            private int _index;
            private Object _curentelement;

            /// <summary>
            /// The enumerator uses the backing array itself as the "no current element" marker, so
            /// Current can tell when MoveNext has not yet succeeded.
            /// </summary>
            internal EventLogEntryEnumerator(EventLogEntryCollection lc)
            {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                // An empty collection starts in the finished state (-1), so the first MoveNext
                // returns false.
                if (this._lc._size == 0)
                    this._index = -1;
            }		
	
            public virtual bool MoveNext()
            {
                if (this._index < 0)
                {
                    this._curentelement = this._lc._array;
                    return false;
                }
                // After the last element is read, the index becomes -1. The next MoveNext then
                // resets Current to the marker and returns false.
                this._curentelement = this._lc.GetElement(this._index);
                this._index +=1;
                if (this._index == this._lc._size)
                    this._index = -1;
                return true;
            }

            public virtual void Reset()
            {
                if (this._lc._size == 0)
                    this._index = -1;
                else
                    this._index = 0;
                this._curentelement = this._lc._array;
            }
		
            public virtual Object Current
            {
                get
                {
                    // Current throws both before the first MoveNext and after the enumeration has
                    // finished.
                    if (this._curentelement == this._lc._array)
                    {
                        if (this._index == 0)
                            throw new InvalidOperationException("Invalid Operation");
                        else 
                            throw new InvalidOperationException("Invalid operation");
                    }
                    return this._curentelement; 
                }
            }
        }
        
        /// <summary>
        /// to get an enumerator that can iterate through the collection.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new EventLogEntryCollection.EventLogEntryEnumerator(this);
        }

        /// <summary>
        /// Gets a value indicating whether the collection has a fixed size.
        /// </summary>
        public bool IsFixedSize
        {
            get{ return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get{ return false; }
        }

        /// <summary>
        /// Gets the element at the specified index. index
        /// </summary>
        public EventLogEntry this[int index]
        {
            get
            {
                // This bound is the count, so only written slots are returned.
                if (index < this._size)
                    return _array[index];
                else
                    throw new Exception("数组越界");
            }
        }

        /// <summary>
        /// to add a Entry to the collection and returns the position of the new Entry.
        /// </summary>
        public int Add(EventLogEntry value)
        {
            // Duplicates are found by reference over every slot, not just the used ones. Adding
            // the same instance again returns -1 and changes nothing.
            foreach(EventLogEntry item in _array)
            {
                if ( item != null )
                {
                    if ( (Object)value == (Object) item )
                    {
                        return -1;
                    }
                }
            }
                
            // Grows by doubling, with at least four more slots. For example, 16 becomes 32, and 2
            // would become 6.
            if (_size == _array.Length)
            {
                int newCapacity  = _array.Length * 2;

                if (newCapacity < _array.Length + _MinimumGrow)
                    newCapacity = _array.Length + _MinimumGrow;
                SetCapacity (newCapacity);
            }
            // Writes at the next write slot. The modulo wraps it to 0 once the last slot is
            // filled.
            _array[this._capacity] = value;
            this._capacity = (_capacity + 1) % _array.Length;
            _size++;
            // Returns the new count, which is one more than the slot just written, not its index.
            return _size;
        }

        //update the array
        private void SetCapacity(int capacity)
        {
            // After a full-array wrap, _capacity is 0 and _size equals the old length. The else
            // branch then copies the whole old array.
            EventLogEntry[] newarray = new EventLogEntry[capacity];
            if (_size > 0)
                if (_capacity > 0)
                    System.Array.Copy(_array, 0, newarray, 0, _size);
                else
                {
                    System.Array.Copy(_array, 0, newarray, 0, _array.Length);
                    System.Array.Copy(_array, 0, newarray, _array.Length, _capacity);
                }
            _array = newarray;
            // After a resize, the next write slot is the end of the copied entries.
            _capacity = _size;
        }

        /// <summary>
        /// to removes all objects from the collection. 
        /// </summary>
        public void Clear()
        {
            // A zero write slot means either empty or wrapped full, so every slot is cleared.
            if (this._capacity > 0)
                Array.Clear(_array, 0, _size); 
            else
            {
                Array.Clear(_array, 0, _array.Length); 
                Array.Clear(_array, 0, _capacity); 
            }
            this._capacity = 0;
            this._size = 0;
        }
        
        /// <summary>
        /// Determines whether an element is in the collection.  
        /// </summary>
        public bool Contains(EventLogEntry value)
        {
            // Matches by reference only, unlike Remove, which matches on ID.
            foreach(EventLogEntry item in _array)
            {
                if ( item != null )
                {
                    if ( (Object)value == (Object) item )
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Searches for the specified Object and returns the zero-based index of the first occurrence within the entire collection.
        /// </summary>
        public int IndexOf(EventLogEntry value)
        {
            // Returns the slot position in the backing array. A null argument returns -1.
            for(int i = 0; i < _array.Length; i ++)
            {
                if ( _array[i] != null )
                {
                    if ((Object)value == (Object) _array[i])
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// to insert an element into the collection at a specified index.
        /// </summary>
        public void Insert(int index, EventLogEntry value)
        {
            if ( value == null )
                throw new Exception("插入对象不能为空");
            
            foreach(EventLogEntry item in _array)
            {
                if ( item != null )
                {
                    if ( (Object)value == (Object) item )
                    {
                        throw new Exception("目标在集合中");
                    }
                }
            }
            
            if (_size == _array.Length)
            {
                int newCapacity  = _array.Length * 2;

                if (newCapacity < _array.Length + _MinimumGrow)
                    newCapacity = _array.Length + _MinimumGrow;
                SetCapacity (newCapacity);
            }
            // Shifts entries right from index to the end and puts value at index. The array has
            // grown first, so the last slot is free.
            for (int i = _array.Length - 1; i >= index; i--)
            {
                if ( i != index)
                {
                    _array[i] = _array[i-1];
                }
                else
                {
                    _array[i] = value;	
                }
            }

            // After the shift, the next write slot and the count are raised by one.
            this._capacity = (_capacity + 1) % _array.Length;
            _size++;
        }

        /// <summary>
        /// to removes the first occurrence of a specific object from the collection.
        /// </summary>
        public void Remove(EventLogEntry value)
        {
            if ( value == null )
                return ;

            // Entries are matched on ID, so a different instance with the same ID is removed.
            for(int i = 0; i < _array.Length; i ++)
            {
                if ( _array[i] != null )
                {
                    if ( value.ID == _array[i].ID )
                    {
                        RemoveAt (i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// to removes the first occurrence of a specific object from the collection.
        /// </summary>
        public void Remove(Guid EventLogEntryid)
        {
            for(int i = 0; i < _array.Length; i ++)
            {
                if ( _array[i] != null )
                {
                    if ( EventLogEntryid == _array[i].ID )
                    {
                        RemoveAt (i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// to Removes the element at the specified index of the collection.
        /// </summary>
        public void RemoveAt(int index)
        {
            // Shifts every later slot one place left and nulls the last one. Order is kept.
            for (int i = index; i < _array.Length; i++)
            {
                if ( i != (_array.Length - 1)) 
                {
                    _array[i] = _array[i+1];	
                }
                else
                {
                    _array[i] = null;	
                }
            }
            // If the write slot was 0, it wraps back to the last slot.
            this._capacity = (_capacity - 1 + _array.Length) %_array.Length;
            _size--;

            // Shrinks to half when the count drops to half the array length, but never below four
            // slots. For example, 32 slots with 16 entries becomes 16 slots.
            if (_size == _array.Length / 2)
            {
                int newCapacity  = _array.Length / 2;

                if ( newCapacity < _MinimumGrow)
                    newCapacity = _MinimumGrow;
                
                SetCapacity (newCapacity);
            }
        }


    }

}
