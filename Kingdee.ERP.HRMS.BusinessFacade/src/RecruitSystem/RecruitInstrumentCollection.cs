/*
 * Keeps RecruitInstrument objects in a growable array with a count (_size) and a next-write slot
 * (_capacity), exposed as a non-generic ICollection with a nested enumerator. Constructors load it
 * from the first column of a data reader or a data table, creating one instrument per Guid. Add,
 * Insert, Remove and RemoveAt all match items by reference. The array grows when full and halves
 * when the count falls to half its length, both through SetCapacity, which also sets the write
 * slot back to the count. The enumerator reads the collection's count and array directly on each
 * step.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    using System;
    using System.Collections;
    using System.Data;

    public class RecruitInstrumentCollection : ICollection, IEnumerable
    {
        private const int _MinimumGrow = 4;
        /// <summary>
        /// Starts at 16 slots, so a fresh collection first grows on its 17th Add, to 32 slots.
        /// </summary>
        private RecruitInstrument[] _array = new RecruitInstrument[0x10];
        /// <summary>
        /// Holds the slot Add writes next, kept modulo the array length; SetCapacity resets it to
        /// _size, Insert moves it forward one and RemoveAt moves it back one.
        /// </summary>
        private int _capacity = 0;
        private int _size = 0;

        public RecruitInstrumentCollection()
        {
        }

        /// <summary>
        /// Reads column 0 of each row as a Guid and closes the reader after the last row. Each row
        /// gets a new instance, so Add's reference check never rejects one, and a Guid repeated in
        /// the data becomes two separate items.
        /// </summary>
        public RecruitInstrumentCollection(IDataReader datareader)
        {
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                this.Add(new RecruitInstrument(id));
            }
            datareader.Close();
        }

        /// <summary>
        /// Column 0 is cast straight to Guid, so a row whose first value is DBNull or of another
        /// type throws InvalidCastException.
        /// </summary>
        public RecruitInstrumentCollection(DataTable dt)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid id = (Guid) dt.Rows[i][0];
                this.Add(new RecruitInstrument(id));
            }
        }

        /// <summary>
        /// Returns the new count, not the item's slot: the first Add on an empty collection returns
        /// 1, and -1 means this exact instance is already held. A null argument never matches the
        /// duplicate scan, so null can be added more than once.
        /// </summary>
        public int Add(RecruitInstrument value)
        {
            foreach (RecruitInstrument instrument in this._array)
            {
                if ((instrument != null) && object.ReferenceEquals(value, instrument))
                {
                    return -1;
                }
            }
            // Growth doubles the length, with a floor of length plus 4 for very small arrays: 16
            // slots become 32, while 3 slots would become 7.
            if (this._size == this._array.Length)
            {
                int newCapacity = this._array.Length * 2;
                if (newCapacity < (this._array.Length + 4))
                {
                    newCapacity = this._array.Length + 4;
                }
                this.SetCapacity(newCapacity);
            }
            this._array[this._capacity] = value;
            // The modulo wraps the write slot to 0 when the last slot is filled; the 16th Add into
            // 16 slots leaves _capacity at 0, the state that Clear and SetCapacity test for.
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
            return this._size;
        }

        public void Clear()
        {
            // A write slot of 0 marks either an empty collection or one whose last slot was just
            // filled, so the whole array is cleared; otherwise only the first Count slots are.
            if (this._capacity > 0)
            {
                Array.Clear(this._array, 0, this._size);
            }
            else
            {
                Array.Clear(this._array, 0, this._array.Length);
                Array.Clear(this._array, 0, this._capacity);
            }
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// Scans every slot, empty ones included, by reference; a null argument always gives false.
        /// </summary>
        public bool Contains(RecruitInstrument value)
        {
            foreach (RecruitInstrument instrument in this._array)
            {
                if ((instrument != null) && object.ReferenceEquals(value, instrument))
                {
                    return true;
                }
            }
            return false;
        }

        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        public IEnumerator GetEnumerator()
        {
            return new RecruitInstrumentEnumerator(this);
        }

        /// <summary>
        /// Wraps the index modulo the array length; the enumerator reads through this, while the
        /// int indexer reads the slot directly.
        /// </summary>
        internal RecruitInstrument GetElement(int i)
        {
            return this._array[i % this._array.Length];
        }

        /// <summary>
        /// Returns the raw array slot of the first reference match, or -1 for no match or a null
        /// argument.
        /// </summary>
        public int IndexOf(RecruitInstrument value)
        {
            for (int i = 0; i < this._array.Length; i++)
            {
                if ((this._array[i] != null) && object.ReferenceEquals(value, this._array[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Throws on a null value or an instance already in the list. Later items shift one slot
        /// right from index.
        /// </summary>
        public void Insert(int index, RecruitInstrument value)
        {
            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            foreach (RecruitInstrument instrument in this._array)
            {
                if ((instrument != null) && object.ReferenceEquals(value, instrument))
                {
                    throw new Exception("目标在集合中");
                }
            }
            // Growing first leaves at least one free slot, so when items sit in slots 0 to Count-1
            // the downward shift moves the last item into an empty slot.
            if (this._size == this._array.Length)
            {
                int newCapacity = this._array.Length * 2;
                if (newCapacity < (this._array.Length + 4))
                {
                    newCapacity = this._array.Length + 4;
                }
                this.SetCapacity(newCapacity);
            }
            // Walks from the last slot down to index, copying each slot from its left neighbour
            // and writing value at index itself: inserting at 1 into [A, B, null, ...] gives [A,
            // value, B, ...].
            for (int j = this._array.Length - 1; j >= index; j--)
            {
                if (j != index)
                {
                    this._array[j] = this._array[j - 1];
                }
                else
                {
                    this._array[j] = value;
                }
            }
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
        }

        public void Remove(RecruitInstrument value)
        {
            // A null argument or an instance not held leaves the collection unchanged; only the
            // first reference match is passed to RemoveAt.
            if (value != null)
            {
                for (int i = 0; i < this._array.Length; i++)
                {
                    if ((this._array[i] != null) && object.ReferenceEquals(value, this._array[i]))
                    {
                        this.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        public void RemoveAt(int index)
        {
            // Shifts every later slot left by one and nulls the last slot, so items stay packed
            // from slot 0.
            for (int i = index; i < this._array.Length; i++)
            {
                if (i != (this._array.Length - 1))
                {
                    this._array[i] = this._array[i + 1];
                }
                else
                {
                    this._array[i] = null;
                }
            }
            // Adding the array length before the modulo keeps the result non-negative, moving the
            // write slot from 0 to the last index.
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size--;
            // Shrinks when the count drops to exactly half the length, with a 4-slot minimum: 16
            // slots holding 9 items become 8 slots after one removal, and a 4-slot array dropping
            // to 2 items is rebuilt at 4 slots.
            if (this._size == (this._array.Length / 2))
            {
                int newCapacity = this._array.Length / 2;
                if (newCapacity < 4)
                {
                    newCapacity = 4;
                }
                this.SetCapacity(newCapacity);
            }
        }

        /// <summary>
        /// Copies the items into a new array of the given length, which the callers in this class
        /// keep at least Count. A write slot of 0 with items present means the old array is full,
        /// so all of it is copied; otherwise the first Count slots are.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            RecruitInstrument[] destinationArray = new RecruitInstrument[capacity];
            if (this._size > 0)
            {
                if (this._capacity > 0)
                {
                    Array.Copy(this._array, 0, destinationArray, 0, this._size);
                }
                else
                {
                    Array.Copy(this._array, 0, destinationArray, 0, this._array.Length);
                    Array.Copy(this._array, 0, destinationArray, this._array.Length, this._capacity);
                }
            }
            this._array = destinationArray;
            // Puts the write slot right after the copied items, so the next Add fills the first
            // free slot.
            this._capacity = this._size;
        }

        public int Count
        {
            get
            {
                return this._size;
            }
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

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The read index is checked against the count. The setter always throws.
        /// </summary>
        public RecruitInstrument this[int index]
        {
            get
            {
                // Reads the slot directly, without GetElement's modulo; a negative index passes
                // this check and fails on the array access with IndexOutOfRangeException.
                if (index < this._size)
                {
                    return this._array[index];
                }
                throw new Exception("数组越界");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        /// <summary>
        /// Both accessors of the name-keyed indexer throw a plain Exception.
        /// </summary>
        public RecruitInstrument this[string itemname]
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
        /// Returns the collection itself as the lock object; IsSynchronized is false, so code
        /// sharing the collection across threads locks on this object itself.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        public class RecruitInstrumentEnumerator : IEnumerator
        {
            /// <summary>
            /// Holds the current item, or the collection's array reference as a sentinel meaning
            /// there is no current item; Current throws while the sentinel is set.
            /// </summary>
            private object _curentelement;
            /// <summary>
            /// Next position to read; -1 means the end was reached or the collection was empty when
            /// the enumerator was created or reset.
            /// </summary>
            private int _index;
            private RecruitInstrumentCollection _lc;

            internal RecruitInstrumentEnumerator(RecruitInstrumentCollection lc)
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
            /// With two items, the first call yields item 0 and sets the index to 1. The second
            /// yields item 1 and, as 2 equals the count, sets the index to -1. The third returns
            /// false and restores the sentinel.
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
                if (this._index == this._lc._size)
                {
                    this._index = -1;
                }
                return true;
            }

            /// <summary>
            /// Returns to before the first item; Current throws until the next MoveNext.
            /// </summary>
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
                this._curentelement = this._lc._array;
            }

            public virtual object Current
            {
                get
                {
                    // Both branches throw InvalidOperationException: before the first MoveNext,
                    // after the end is reached, and after Reset.
                    if (this._curentelement == this._lc._array)
                    {
                        if (this._index == 0)
                        {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        throw new InvalidOperationException("Invalid operation");
                    }
                    return this._curentelement;
                }
            }
        }
    }
}
