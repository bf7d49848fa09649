using System.Data;
using System;
using System.Xml.Serialization;
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// This class is used to return a collection of RequirementFeedback
    /// </summary>
    public class RequirementFeedbackCollection : System.Collections.ICollection
    {
        private const int _MinimumGrow = 4;

        /// <summary>
        /// Backing store; it starts at 16 slots, grows when full and shrinks when half empty. Add,
        /// Contains, IndexOf and Remove scan every slot, skipping nulls, not only the first _size.
        /// </summary>
        private RequirementFeedback[] _array;
        private int _size;
        /// <summary>
        /// Despite its name, this is the slot the next Add writes to, kept modulo the array length,
        /// so it reads 0 both when the collection is empty and right after the last free slot is
        /// filled.
        /// </summary>
        private int _capacity;

        /// <summary>
        /// Initializes a new instance of the RequirementFeedbackCollection class
        /// </summary>
        public RequirementFeedbackCollection()
        {
            _array = new RequirementFeedback[16];
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Initializes a new instance of the RequirementFeedbackCollection class from a DataTable
        /// </summary>
        public RequirementFeedbackCollection(DataTable dt)
        {
            _array = new RequirementFeedback[16];
            _capacity = 0;
            _size = 0;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row needs an ID column holding a Guid; a DBNull or any other type makes the
                // cast throw.
                Guid feedbackId = (Guid)dt.Rows[i]["ID"];
                // Add returns -1 for an item already held, so a row that yields one is skipped.
                this.Add(RequirementFeedback.GetRequirementFeedback(feedbackId));
            }
        }

        /// <summary>
        /// Initializes a new instance of the RequirementFeedbackCollection class from an IDataReader
        /// </summary>
        public RequirementFeedbackCollection(IDataReader dr)
        {
            _array = new RequirementFeedback[16];
            _capacity = 0;
            _size = 0;

            while (dr.Read())
            {
                // Only the first column is read, so the query must select the ID first.
                Guid feedbackId = dr.GetGuid(0);
                this.Add(RequirementFeedback.GetRequirementFeedback(feedbackId));
            }
        }

        /// <summary>
        /// an Interger representing the Size of the RequirementFeedbackCollection
        /// </summary>
        public int Count
        {
            get { return _size; }
        }

        /// <summary>
        /// a boolean representing if the listobject is synched.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// an object ref for use in synchronization methods
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Copies the Items from the list to an Array, starting at a particular Index.
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        /// <summary>
        /// For internal use only, for optimized retreival of Items by the enumerator.
        /// </summary>
        internal RequirementFeedback GetElement(int i)
        {
            // The index wraps modulo the array length, so an index past the end returns an earlier
            // slot instead of throwing.
            return _array[i % _array.Length];
        }

        /// <summary>
        /// Retrieve an enumerator for the entire RequirementFeedbackCollection.  When
        /// modifying the list, errors in the enumeration may occur.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new RequirementFeedbackEnumerator(this);
        }

        /// <summary>
        /// Value to check if list is fixed size.  This always returns FALSE.
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Value to check if the list is read only.  This always returns FALSE.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// indexer of this class
        /// </summary>
        public RequirementFeedback this[int index]
        {
            get
            {
                // Only the upper bound is checked; a negative index reaches the array access,
                // which throws IndexOutOfRangeException.
                if (index < _size)
                {
                    return _array[index];
                }
                else
                {
                    throw new Exception("数组越界");
                }
            }
            set { throw new Exception("To be suplied"); }
        }

        /// <summary>
        /// indexer of this class
        /// </summary>
        public RequirementFeedback this[string itemname]
        {
            get { throw new Exception("To be suplied"); }
            set { throw new Exception("To be suplied"); }

        }

        /// <summary>
        /// Adds a RequirementFeedback to the end of the list unless it is already there.
        /// Returns the new count, or -1 when the item is already in the list.
        /// </summary>
        public int Add(RequirementFeedback value)
        {
            // Items are compared with ==, and a duplicate is reported by the -1 return rather than
            // by an exception.
            foreach (RequirementFeedback element in _array)
            {
                if (element != null && value == element)
                {
                    return -1;
                }
            }
            if (_size == _array.Length)
            {
                // grow size only when our counter = capacity
                int newcapacity = _array.Length * 2;

                // Doubling always adds at least four slots, e.g. 16 grows to 32 and 4 to 8; the
                // floor only changes the result below four slots.
                if (newcapacity < _array.Length + _MinimumGrow)
                {
                    newcapacity = _array.Length + _MinimumGrow;
                }

                SetCapacity(newcapacity);
            }

            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            // This is the count after adding.
            return _size;
        }

        private void SetCapacity(int capacity)
        {
            RequirementFeedback[] newarray = new RequirementFeedback[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, newarray, 0, _size);
                }
                else
                {
                    // When Add fills the array, _capacity has wrapped to 0, so all old slots are
                    // copied to the front of the new array and the second copy moves nothing; e.g.
                    // 16 items land in slots 0 to 15 of a 32-slot array.
                    Array.Copy(_array, 0, newarray, 0, _array.Length);
                    Array.Copy(_array, 0, newarray, _array.Length, _capacity);
                }
            }
            _array = newarray;
            // The items now occupy slots 0 to _size-1, so the next write goes right after them.
            _capacity = _size;
        }

        /// <summary>
        /// Removes all Objects from the RequirementFeedbackCollection.
        /// </summary>
        public void Clear()
        {
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);
            }
            else
            {
                // A zero write slot means the array may be full, so every slot is cleared; the
                // following call then clears nothing.
                Array.Clear(_array, 0, _array.Length);
                Array.Clear(_array, 0, _capacity);
            }
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Check if RequirementFeedbackCollection contains a specific Object
        /// </summary>
        public bool Contains(RequirementFeedback value)
        {
            foreach (RequirementFeedback element in _array)
            {
                if (element != null && value == element)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Return the index of a particular item, or -1 to indicate that the item 
        /// is not in the list.
        /// </summary>
        public int IndexOf(RequirementFeedback value)
        {
            // The returned index is the slot in the backing array.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && value == _array[i])
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Insert a RequirementFeedback at a particular index, in the list.
        /// </summary>
        public void Insert(int index, RequirementFeedback value)
        {
            // Unlike Add, Insert throws on null and on a duplicate instead of returning a code.
            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            foreach (RequirementFeedback element in _array)
            {
                if (element != null && value == element)
                {
                    throw new Exception("目标在集合中");
                }
            }
            if (_size == _array.Length)
            {
                // grow size only when our counter = capacity
                int newcapacity = _array.Length * 2;

                if (newcapacity < _array.Length + _MinimumGrow)
                {
                    newcapacity = _array.Length + _MinimumGrow;
                }

                SetCapacity(newcapacity);
            }
            // Slots are shifted from the top down so each one is read before it is overwritten.
            for (int i = _array.Length - 1; i >= index; i--)
            {
                if (i != index)
                {
                    _array[i] = _array[i - 1];
                }
                else
                {
                    _array[i] = value;
                }
            }

            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }

        /// <summary>
        /// remove a particular instance
        /// </summary>
        public void Remove(RequirementFeedback value)
        {

            if (value == null)
            {
                // Remove is less strict then other methods.  For
                // example, Remove will not throw an exception if null is passed
                // to a reference type.
                return;
            }
            // Only the first matching slot is removed.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && value == _array[i])
                {
                    RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// remove a particular array item at a particular index
        /// </summary>
        public void RemoveAt(int index)
        {
            // Later slots move down by one and the last slot is set to null.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                {
                    _array[i] = _array[i + 1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            // Steps the write slot back one with wraparound, e.g. 0 on a 16-slot array becomes 15.
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;

            // Shrinks when the count reaches half the array length, e.g. 16 items left in 32 slots
            // gives 16 slots; never below four.
            if (_size == (_array.Length / 2))
            {
                int newcapacity = _array.Length / 2;

                // dont trim too much though, keep some extra space
                if (newcapacity < _MinimumGrow)
                {
                    newcapacity = _MinimumGrow;
                }

                SetCapacity(newcapacity);
            }
        }

        /// <summary>
        /// This class is used internally by the above enumerator method.
        /// </summary>
        public class RequirementFeedbackEnumerator : System.Collections.IEnumerator
        {
            RequirementFeedbackCollection _lc;
            private int _index;
            private object _curentelement;
            internal RequirementFeedbackEnumerator(RequirementFeedbackCollection lc)
            {
                _lc = lc;
                _index = 0;
                // The backing array doubles as a sentinel meaning no current element; Current
                // throws while it is set.
                _curentelement = _lc._array;
                if (_lc._size == 0)
                {
                    // -1 marks the end, so on an empty collection the first MoveNext returns
                    // false.
                    _index = -1;
                }
            }

            /// <summary>
            /// Moves the current position of the RequirementFeedbackCollection to the next element.
            /// </summary>
            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                _curentelement = _lc.GetElement(_index);
                _index += 1;
                // After the last item the index goes to -1, so the next MoveNext returns false and
                // restores the sentinel.
                if (_index == _lc._size)
                {
                    _index = -1;
                }
                return true;
            }
            /// <summary>
            /// Reset the cursor, and set is prior to the first element in the RequirementFeedbackCollection
            /// </summary>
            public virtual void Reset()
            {
                if (_lc._size == 0)
                {
                    _index = -1;
                }
                else
                {
                    _index = 0;
                }
                // Current throws again until the next MoveNext.
                _curentelement = _lc._array;
            }

            /// <summary>
            /// Retrieves the current element in the Enumerator for the RequirementFeedbackCollection. 
            /// </summary>
            public virtual object Current
            {
                get
                {
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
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
                        return _curentelement;
                    }
                }
            }
        }
    }
}
