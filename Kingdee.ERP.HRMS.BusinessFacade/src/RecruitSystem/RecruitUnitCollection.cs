/*
 * Holds RecruitUnit objects in a growable array and exposes them through an indexer, search and
 * insert/remove methods, and a nested enumerator. Items can be loaded from the first Guid column
 * of a data reader or a DataTable, one new RecruitUnit per row. Three fields work together: _array
 * is the storage, _size is the item count, and _capacity is the slot the next Add writes to. That
 * write slot wraps modulo the array length, and SetCapacity realigns it to _size whenever the
 * array is reallocated. Duplicates are detected by reference identity only, by scanning every slot
 * of the array.
 */
using System;
using System.Collections;
using DAO = System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    public class RecruitUnitCollection : ICollection, IEnumerable
    {
        /// <summary>
        /// Growth step floor: a resize adds at least this many slots, and shrinking never goes
        /// below it.
        /// </summary>
        private const int _MinimumGrow = 4;
        private RecruitUnit[] _array;
        /// <summary>
        /// Number of stored items; the indexer and the enumerator treat only slots 0 to _size-1 as
        /// valid.
        /// </summary>
        private int _size;
        /// <summary>
        /// Index of the slot the next Add fills. It advances modulo _array.Length, so a full array
        /// of 16 brings it back to 0.
        /// </summary>
        private int _capacity;

        public RecruitUnitCollection()
        {
            // Starts with 16 slots; the first resize happens on the 17th Add.
            this._array = new RecruitUnit[16];
            this._capacity = 0;
            this._size = 0;
        }

        public RecruitUnitCollection(DAO.IDataReader datareader)
        {
            this._array = new RecruitUnit[16];
            this._capacity = 0;
            this._size = 0;
            // Each row's column 0 must hold a Guid. A different type makes GetGuid throw.
            while(datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                // Each row yields a fresh RecruitUnit, so the reference duplicate check in Add
                // never rejects one here.
                this.Add(new RecruitUnit(id));
            }
            // The reader is closed once every row has been consumed. The caller does not need to
            // close it.
            datareader.Close();
        }

        public RecruitUnitCollection(DAO.DataTable dt)
        {
            this._array = new RecruitUnit[16];
            this._capacity = 0;
            this._size = 0;
            for(int i = 0; i < dt.Rows.Count; i++)
            {
                // Column 0 is unboxed directly, so a DBNull or non-Guid value throws
                // InvalidCastException.
                Guid id = (Guid)dt.Rows[i][0];
                this.Add(new RecruitUnit(id));
            }
        }

        public int Count
        {
            get { return this._size; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        internal RecruitUnit GetElement(int i)
        {
            // Wraps the index modulo the array length, so reads past the end cycle back to the
            // start instead of throwing. For example, i = 17 with 16 slots reads slot 1.
            return this._array[i % this._array.Length];
        }

        public IEnumerator GetEnumerator()
        {
            return new RecruitUnitEnumerator(this);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public RecruitUnit this[int index]
        {
            get
            {
                // An index at or beyond _size throws, while a negative index reaches the array and
                // raises IndexOutOfRangeException.
                if(index < this._size)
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

        public RecruitUnit this[string itemname]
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

        public int Add(RecruitUnit value)
        {
            // The scan covers the whole array rather than only the first _size slots, and compares
            // by reference. Adding the same instance twice returns -1 and leaves the collection
            // unchanged.
            foreach(RecruitUnit unit in this._array)
            {
                if(unit != null && object.ReferenceEquals(value, unit))
                    return -1;
            }
            if(this._size == this._array.Length)
            {
                // New length is double the old, or old + 4 if that is larger. For example, 16
                // grows to 32 and 4 grows to 8.
                int newCapacity = this._array.Length * 2;
                if(newCapacity < this._array.Length + _MinimumGrow)
                    newCapacity = this._array.Length + _MinimumGrow;
                this.SetCapacity(newCapacity);
            }
            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
            // Returns the new count, not the slot index: the first Add into an empty collection
            // returns 1.
            return this._size;
        }

        private void SetCapacity(int capacity)
        {
            RecruitUnit[] newArray = new RecruitUnit[capacity];
            if(this._size > 0)
            {
                // A write slot of 0 with items present means the array was full and wrapped, so
                // the whole old array is copied. Otherwise only the first _size slots are copied.
                if(this._capacity > 0)
                {
                    Array.Copy(this._array, 0, newArray, 0, this._size);
                }
                else
                {
                    Array.Copy(this._array, 0, newArray, 0, this._array.Length);
                    Array.Copy(this._array, 0, newArray, this._array.Length, this._capacity);
                }
            }
            this._array = newArray;
            // After reallocation the items sit at the front, so the next write slot becomes the
            // count.
            this._capacity = this._size;
        }

        public void Clear()
        {
            // Clears only the used prefix unless the write slot wrapped to 0, in which case the
            // full array is cleared. Both counters then return to 0.
            if(this._capacity > 0)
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

        public bool Contains(RecruitUnit value)
        {
            // Reference comparison over every slot. A null value never matches, because empty
            // slots are skipped.
            foreach(RecruitUnit unit in this._array)
            {
                if(unit != null && object.ReferenceEquals(value, unit))
                    return true;
            }
            return false;
        }

        public int IndexOf(RecruitUnit value)
        {
            // Returns the physical slot position, which Remove passes straight to RemoveAt.
            // Returns -1 when no slot holds the same instance.
            for(int i = 0; i < this._array.Length; i++)
            {
                if(this._array[i] != null && object.ReferenceEquals(value, this._array[i]))
                    return i;
            }
            return -1;
        }

        public void Insert(int index, RecruitUnit value)
        {
            // Unlike Add, which returns -1, Insert rejects null values and duplicates by throwing.
            if(value == null)
                throw new Exception("插入对象不能为空");
            foreach(RecruitUnit unit in this._array)
            {
                if(unit != null && object.ReferenceEquals(value, unit))
                    throw new Exception("目标在集合中");
            }
            if(this._size == this._array.Length)
            {
                int newCapacity = this._array.Length * 2;
                if(newCapacity < this._array.Length + _MinimumGrow)
                    newCapacity = this._array.Length + _MinimumGrow;
                this.SetCapacity(newCapacity);
            }
            // Walks from the last slot down to index, shifting each slot one place right, then
            // writes value at index. The growth step above guarantees the last slot is free when
            // the array was full.
            for(int i = this._array.Length - 1; i >= index; i--)
            {
                if(i != index)
                    this._array[i] = this._array[i - 1];
                else
                    this._array[i] = value;
            }
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
        }

        public void Remove(RecruitUnit value)
        {
            if(value == null)
                return;
            // Only the first slot holding this exact instance is removed, and a null or absent
            // value is ignored.
            for(int i = 0; i < this._array.Length; i++)
            {
                if(this._array[i] != null && object.ReferenceEquals(value, this._array[i]))
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveAt(int index)
        {
            // Shifts every later slot left by one and nulls the final slot, so storage stays
            // packed from slot 0.
            for(int i = index; i < this._array.Length; i++)
            {
                if(i != this._array.Length - 1)
                    this._array[i] = this._array[i + 1];
                else
                    this._array[i] = null;
            }
            // Steps the write slot back one with wraparound, so 0 becomes _array.Length - 1.
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size--;
            // Shrinks when the count falls to exactly half the length, never below 4. For example,
            // 32 slots with 16 items shrink to 16; 4 slots with 2 items reallocate at 4.
            if(this._size == this._array.Length / 2)
            {
                int newCapacity = this._array.Length / 2;
                if(newCapacity < _MinimumGrow)
                    newCapacity = _MinimumGrow;
                this.SetCapacity(newCapacity);
            }
        }

        /// <summary>
        /// 枚举器类
        /// </summary>
        public class RecruitUnitEnumerator : IEnumerator
        {
            private RecruitUnitCollection _lc;

            private int _index;
            /// <summary>
            /// Set to the collection's own array as a marker meaning no current element, either
            /// before the first MoveNext or after the end.
            /// </summary>
            private object _curentelement;

            internal RecruitUnitEnumerator(RecruitUnitCollection lc)
            {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                // An empty collection starts the enumerator in the finished state (-1), so the
                // first MoveNext returns false.
                if(this._lc._size == 0)
                    this._index = -1;
            }

            /// <summary>
            /// 返回集合中的下一个元素
            /// </summary>
            /// <returns></returns>
            public virtual bool MoveNext()
            {
                if(this._index<0)
                {
                    this._curentelement = this._lc._array;
                    return false;
                }
                this._curentelement = this._lc.GetElement(this._index);
                this._index++;
                // After yielding the element at _size-1, the index switches to -1 so the next call
                // reports the end.
                if(this._index == this._lc._size)
                    this._index = -1;
                return true;
            }

            public virtual void Reset()
            {
                if(this._lc._size==0)
                {
                    this._index = -1;
                }
                else
                {
                    this._index = 0;
                }
                // Restores the no-current marker, so Current throws until MoveNext is called
                // again.
                this._curentelement = this._lc._array;
            }

            public virtual object Current
            {
                get
                {
                    // Both branches throw InvalidOperationException, whether before the first
                    // MoveNext or after enumeration has ended.
                    if(this._curentelement==this._lc._array)
                    {
                        if(this._index ==0)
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
    }
}
