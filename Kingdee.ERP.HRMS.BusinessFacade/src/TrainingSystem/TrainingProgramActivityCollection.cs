/*
 * Keeps TrainingProgramActivity objects in its own array, with a write index and a count, and
 * grows or shrinks the array as items are added and removed. Add, Insert, Contains, IndexOf and
 * Remove compare items with == across every slot of the array, and Add and Insert refuse an item
 * that is already present. The DataTable and IDataReader constructors take a Guid per row and add
 * the object returned by TrainingProgramActivity.GetTrainingProgramActivity. Enumeration goes
 * through the nested enumerator, which reads slots through GetElement up to Count and uses the
 * array itself as its marker for no current item.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// Summary description for TrainingProgramActivityCollection.
    /// </summary>
    public class TrainingProgramActivityCollection: ICollection
    {
        #region  Instance fields. 
        /// <summary>
        /// The smallest step by which the array grows, and the smallest length it may shrink to.
        /// </summary>
        private const int _MinimumGrow = 4;
        /// <summary>
        /// The backing store; it starts at 16 slots and the scans skip null slots.
        /// </summary>
        private TrainingProgramActivity[] _array;
        private int _size;
        /// <summary>
        /// Holds the slot the next Add writes to; it wraps modulo the array length, so 0 with a
        /// non-zero _size means the array was filled to its last slot.
        /// </summary>
        private int _capacity; 
        #endregion


        #region  The default  and construct methods, copy methods. 
        public TrainingProgramActivityCollection()
        {
            // Allocate the default size.
            _array = new TrainingProgramActivity[16];
            // Identify this as a empty collection.
            _capacity = 0;
            _size = 0;;
        }

        /// <summary>
        /// Reads the "ID" column of each row; Add drops any object already present, so a repeated
        /// object is counted once.
        /// </summary>
        public TrainingProgramActivityCollection(DataTable dt)
        {
            // Allocate the default size.
            _array = new TrainingProgramActivity[16];
            _capacity = 0;
            _size = 0;
            for(int i=0; i <  dt.Rows.Count; i++ )
            {
                Guid ID = (Guid)dt.Rows[i]["ID"];
                this.Add(TrainingProgramActivity.GetTrainingProgramActivity(ID));
            }

        }

        /// <summary>
        /// Reads column 0 of each record as a Guid until Read returns false; this constructor does
        /// not close the reader.
        /// </summary>
        public TrainingProgramActivityCollection(IDataReader dr)
        {
            // Allocate the default size.
            _array = new TrainingProgramActivity[16];
            _capacity = 0;
            _size = 0;
            while(dr.Read())
            {
                Guid ID = dr.GetGuid(0);
                this.Add(TrainingProgramActivity.GetTrainingProgramActivity(ID));
            }
        }
        #endregion

        #region  Implement interface ICollection 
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

        #endregion

        #region Methods for supporting enumerator

        /// <summary>
        /// Wraps the index modulo the array length, so an index equal to the length gives slot 0;
        /// the enumerator only passes indexes below Count.
        /// </summary>
        internal TrainingProgramActivity GetElement(int i)
        {
            return _array[i%_array.Length];
        }

        #endregion

        #region  Implement interface IEnumerable 
        public IEnumerator GetEnumerator()
        {
            return new TrainingProgramActivityEnumerator(this);
        } 
        #endregion

        #region  Impelemnt interface IList 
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

        public TrainingProgramActivity this[int index]
        {
            get
            {
                // Only the upper bound is checked against Count; a negative index reaches the
                // array access, which throws IndexOutOfRangeException.
                if(index<_size)
                {
                    return _array[index];
                }
                else
                {
                    throw new Exception("数组越界" );
                }
            }
            set
            {
                throw new Exception("To be suplied");
            }

        }

        /// <summary>
        /// 新增属性，方便调用TrainingProgramActivityCollection
        /// </summary>
        public TrainingProgramActivity this[string itemname]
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
        /// Returns the new Count, not the item's slot; an item already in the array by == returns
        /// -1 and changes nothing.
        /// </summary>
        public int Add(TrainingProgramActivity value)
        {
            foreach( TrainingProgramActivity trainingProgramActivity in _array)
            {
                if(trainingProgramActivity != null)
                {
                    if(value ==  trainingProgramActivity)
                    {
                        return -1;
                    }
                }
            }

            // Grows only when every slot is used: the new length is double the old one, or the old
            // length plus _MinimumGrow if that is larger, so 16 slots become 32.
            if(_size==_array.Length)
            {
                // Grow the size of the array .
                int newCapacity = _array.Length * 2;
                if(newCapacity<_array.Length+_MinimumGrow)
                {
                    newCapacity = _array.Length + _MinimumGrow ;
                }
                this.SetCapacity( newCapacity );
            }
            
            // Writes at the write index and advances it with wraparound; after SetCapacity it
            // equals _size, so the item lands right after the last copied one.
            _array[_capacity] = (TrainingProgramActivity) value;
            _capacity= (_capacity + 1)%_array.Length;
            _size++;
            return _size;
        }

        /// <summary>
        /// Allocates an array of the requested length, copies the items from slot 0, and resets the
        /// write index to _size so the next Add writes just after them.
        /// </summary>
        void SetCapacity(int capacity)
        {
            TrainingProgramActivity[] old = new TrainingProgramActivity[capacity];
            // Copy the old array to the new array
            if (_size > 0) 
            {
                // With a non-zero write index only the first _size slots are copied; with index 0,
                // which after a full Add means all slots are used, the whole old array is copied.
                if (_capacity > 0) 
                {
                    Array.Copy(_array, 0, old, 0, _size);
                }
                    
                else
                {
                    Array.Copy(_array,0, old, 0, _array.Length);
                    Array.Copy(_array, 0, old, _array.Length, _capacity);
                }
            }

            // Get rid of the old array.
            _array = old;
            _capacity = _size;
        }

        /// <summary>
        /// Nulls the used slots and resets the write index and the count; the array keeps its
        /// current length.
        /// </summary>
        public void Clear()
        {
            // Clear the handle, and zero out the size or capacity
            if (_capacity > 0) 
            {
                Array.Clear(_array, 0, _size );  // Fast

            } 
            else
            {
                // A write index of 0 can mean the items fill the array, so the whole array is
                // cleared.
                Array.Clear(_array, 0, _array.Length );  // Fast
                // Zero out the pieces carefully.
                Array.Clear(_array, 0, _capacity );
            }
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Compares with == over every slot, not just the first Count, and skips null slots.
        /// </summary>
        public bool Contains(TrainingProgramActivity value)
        {
            foreach( TrainingProgramActivity trainingProgramActivity in _array)
            {
                if(trainingProgramActivity != null)
                {
                    if(value == trainingProgramActivity)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns the array slot of the first match by ==, or -1 if there is none; null slots are
        /// skipped.
        /// </summary>
        public int IndexOf(TrainingProgramActivity value)
        {
            for (  int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null )
                {
                    if ( value == _array[i])
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Throws a plain Exception for a null item or one already present, grows the array when it
        /// is full, and then opens the slot at index for the value.
        /// </summary>
        public void Insert(int index, TrainingProgramActivity value)
        {
            if(value==null)
            {
                throw new Exception("插入对象不能为空");
            }
            else
            {
                foreach( TrainingProgramActivity trainingProgramActivity in _array)
                {
                    if(trainingProgramActivity != null)
                    {
                        if(value == trainingProgramActivity )
                        {
                            throw new Exception("目标在集合中");
                        }
                    }
                }
                if(_size==_array.Length)
                {
                    // Grow the size of the array .
                    int newCapacity = _array.Length * 2;
                    if(newCapacity<_array.Length+_MinimumGrow)
                    {
                        newCapacity = _array.Length + _MinimumGrow ;
                    }
                    this.SetCapacity( newCapacity );
                }
                // Example with 16 slots and index 2: slot 15 takes slot 14, and so on down to slot
                // 3 taking slot 2, and then slot 2 receives the value.
                for(int i = (_array.Length -1); i>=index; i--)
                {
                    if(i!=index)
                    {
                        _array[i]= _array[i-1];
                    }
                    else
                    {
                        _array[i] = value;
                    }
                }
                
                // The write index and the count each move up by one, as in Add.
                _capacity= (_capacity + 1)%_array.Length;
                _size++;
            }
        }

        public void Remove(TrainingProgramActivity value)
        {
            // A null value is ignored; otherwise only the first slot matching by == is removed
            // through RemoveAt, and no match leaves the collection as it was.
            if(value==null)
            {
                return;
            }
            else
            {
                for(int i=0; i<_array.Length; i++)
                {
                    if(_array[i] != null && value == _array[i])
                    {
                        this.RemoveAt(i);
                        return;
                    }
                }
            }
         }

        public void RemoveAt(int index)
        {
            
            // Shifts every later slot one place to the left and nulls the last slot.
            for(int i = index; i< _array.Length; i++ )
            {
                if( i != (_array.Length-1) )
                {
                    _array[i] = _array[i+1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            // Steps the write index back by one with wraparound; adding the length first keeps the
            // result non-negative, so 0 with 16 slots becomes 15.
            _capacity= (_capacity - 1 + _array.Length)%_array.Length;
            _size--;
            // Shrinks when Count falls to exactly half the length, halving the length but not
            // below _MinimumGrow, so 32 slots holding 16 items become 16.
            if(_size == (_array.Length/2))
            {
                // Shrink the size of the array.
                int newCapacity = _array.Length /2;
                if(newCapacity<_MinimumGrow)
                {
                    newCapacity =  _MinimumGrow  ;
                }
                this.SetCapacity( newCapacity );
            }
        }
        #endregion
        #region  Enumerator 
        /// <summary>
        /// Walks the collection by position through GetElement. An _index of -1 means there are no
        /// further items, and _curentelement holding the collection's array means there is no
        /// current item.
        /// </summary>
        public class TrainingProgramActivityEnumerator: IEnumerator
        {

            private TrainingProgramActivityCollection _lc;
            private int _index;
            private object _curentelement;

            internal TrainingProgramActivityEnumerator(TrainingProgramActivityCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement = _lc._array;// Means invalid item currently.
                // An empty collection starts at -1, so the first MoveNext returns false.
                if(_lc._size==0)
                {
                    _index = -1;
                }
            }
            public virtual bool MoveNext()
            {
                if (_index<0) // A invalid index
                {
                    _curentelement=_lc._array;
                    return false;
                }
                else
                {
                    // Reads the element, advances, and sets -1 once the index reaches Count; with
                    // two items the second call returns item 1 and true, and the third call
                    // returns false.
                    this._curentelement = _lc.GetElement(_index); 
                    _index++;
                    if(_index == _lc._size)
                    {
                        _index = -1;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Restores the start state using the current Count and clears the current item back to
            /// the marker.
            /// </summary>
            public virtual void Reset()
            {
                if(_lc._size==0)
                {
                    _index = -1;
                }
                else
                {
                    _index = 0;
                }
                _curentelement = _lc._array;
            }

            public virtual object Current
            {
                get
                {
                    // Throws InvalidOperationException while the marker is set, which is before
                    // the first MoveNext, after Reset, or after MoveNext has returned false;
                    // otherwise it returns the last element read.
                    if (_curentelement==_lc._array)
                    {
                        if (_index == 0) 
                        {   // If the size was 0, then we will hit this case.
                        throw new System.InvalidOperationException("Invalid Operation");
                        } 
                        else  // Invalid Index
                        { 
                            throw new System.InvalidOperationException("Invalid operation");
                        }

                    }
                    return _curentelement;
                }
            }
        }
        #endregion  Enumerator 

    }

}
