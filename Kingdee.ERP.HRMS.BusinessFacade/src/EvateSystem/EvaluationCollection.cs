/*
 * Keeps Evaluation objects in a growable array used as a plain list, filled one by one or from a
 * DataTable or data reader whose rows carry evaluation IDs. Add and Insert refuse an object
 * already present and grow the array when every slot is used. They also advance _capacity, which
 * holds the slot the next Add writes to. RemoveAt shifts later items left and halves the array
 * once it is half empty, and SetCapacity moves the items into a new array and resets _capacity to
 * the item count. The nested enumerator walks slots 0 to Count-1 through GetElement.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 
    /// title:评估报表类
    /// Create Date: 2006/07/24
    /// </summary>
    public class EvaluationCollection : System.Collections.ICollection
    {
        const int _MinimumGrow = 4;
        /// <summary>
        /// _array starts with 16 slots. _size is the number of stored items, and _capacity is the
        /// index the next Add writes to, wrapping to 0 when it reaches the array length.
        /// </summary>
        Evaluation[] _array;
        int _size;
        int _capacity;

        public EvaluationCollection()
        {
            _array = new Evaluation[16];
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Reads the ID column of each row as a Guid and loads that evaluation; a row whose ID is
        /// not a Guid makes the cast throw.
        /// </summary>
        public EvaluationCollection(DataTable dt)
        {
            _array = new Evaluation[16];
            _capacity = 0;
            _size = 0;
            foreach (DataRow row in dt.Rows)
            {
                Guid id = (Guid)row["ID"];
                this.Add(BusinessFacade.EvateSystem.Evaluation.GetEvaluation(id));
            }
        }
        /// <summary>
        /// Reads the reader to its end, taking the Guid in column 0 of each record and loading that
        /// evaluation.
        /// </summary>
        public EvaluationCollection(IDataReader dr)
        {
            _array = new Evaluation[16];
            _capacity = 0;
            _size = 0;
            while (dr.Read())
            {
                Guid id = dr.GetGuid(0);
                this.Add(BusinessFacade.EvateSystem.Evaluation.GetEvaluation(id));
            }
        }

        #region ICollection Members

        public int Count
        {
            get { return _size; }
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

        #endregion
        // supporting non-generic enumerator
        internal Evaluation GetElement(int i)
        {
            // The modulo keeps any i inside the array; for indexes below Count it is the same as
            // plain indexing.
            return _array[i % _array.Length];
        }

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new EvaluationEnumerator(this);
        }

        #endregion
        /// <summary>
        /// Setting _curentelement to the collection's array means there is no current element, so
        /// Current throws before the first MoveNext and after the last. An _index of -1 means the
        /// walk is over, and the constructor sets it at once when the collection is empty.
        /// </summary>
        public class EvaluationEnumerator : System.Collections.IEnumerator
        {
            EvaluationCollection _lc;
            int _index;
            object _curentelement;

            internal EvaluationEnumerator(EvaluationCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement = _lc._array;
                if (_lc._size == 0)
                    _index = -1;
            }

            #region IEnumerator Members

            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                // Takes slot _index, then marks the end once the index reaches Count, so the last
                // element still returns true; with two items the calls return true, true, then
                // false.
                _curentelement = _lc.GetElement(_index);
                _index++;

                if (_index == _lc._size)
                    _index = -1;

                return true;
            }

            public virtual void Reset()
            {
                if (_lc._size == 0)
                    _index = -1;
                else
                    _index = 0;

                _curentelement = _lc._array;
            }

            public virtual object Current
            {
                get
                {
                    // Comparing with the array reference tells the marker apart from a real
                    // element; both branches throw the same exception type.
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                            throw new InvalidOperationException("Invalid Operation");
                        else
                            throw new InvalidOperationException("Invalid operation");
                    }
                    else
                        return _curentelement;
                }
            }

            #endregion
        }

        #region System.Collections.IList Members

        public bool IsFixedSize
        {
            get { return false; }
        }
        public bool IsReadOnly
        {
            get { return false; }
        }
        public Evaluation this[int index]
        {
            get
            {
                // Only the upper bound is checked against _size.
                if (index < _size)
                {
                    return (Evaluation)_array[index];
                }
                else
                {
                    throw new Exception(ERP.HRMS.Common.HRResource.GetResource("数组越界", "009004026803"));
                }
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }
        public Evaluation this[string itemname]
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
        /// Returns the new Count, for example 1 for the first item, or -1 with nothing changed when
        /// an equal object (by ==) already sits in any slot.
        /// </summary>
        public int Add(Evaluation value)
        {
            foreach (Evaluation item in _array)
            {
                if (item != null)
                    if (value == item)
                        return -1;
            }
            // Growth doubles the length but takes at least length+4. The 17th Add on the default
            // 16-slot array, with _capacity wrapped to 0, calls SetCapacity(32), which copies all
            // 16 items and sets _capacity to 16; the item lands in slot 16 and _capacity becomes
            // 17.
            if (this._size == this._array.Length)
            {
                int newCapacity = this._array.Length << 1;
                if (newCapacity < (this._array.Length + 4))
                {
                    newCapacity = this._array.Length + 4;
                }
                this.SetCapacity(newCapacity);
            }
            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1) % this._array.Length;

            this._size++;
            return this._size;
        }
        /// <summary>
        /// Allocates the new array and copies items starting at slot 0; when _capacity is 0 with
        /// items present, the array is full and all of its slots are copied. Afterwards _capacity
        /// equals _size, the next free slot.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            Evaluation[] destinationArray = new Evaluation[capacity];
            if (this._size > 0)
            {
                if (_capacity > 0)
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
            this._capacity = this._size;
        }


        /// <summary>
        /// With _capacity above 0 only the first _size slots are cleared, otherwise the whole
        /// array; both counters drop to 0 but the array keeps its length.
        /// </summary>
        public void Clear()
        {
            if (_capacity > 0)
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
        /// Scans every slot, not only the first Count, skipping nulls and comparing with ==.
        /// </summary>
        public bool Contains(Evaluation value)
        {
            foreach (Evaluation item in _array)
            {
                if (item != null)
                    if (value == item)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first slot holding an equal object, or -1 when none does.
        /// </summary>
        public int IndexOf(Evaluation value)
        {
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null)
                    if (value == this._array[i])
                        return i;
            }
            return -1;
        }

        /// <summary>
        /// Unlike Add, a null value or a duplicate throws an exception with a localized message.
        /// </summary>
        public void Insert(int index, Evaluation value)
        {
            if (value == null)
            {
                throw new Exception(ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空", "009004026805"));
            }
            foreach (Evaluation item in _array)
            {
                if (item != null)
                    if (value == item)
                        throw new Exception(ERP.HRMS.Common.HRResource.GetResource("目标在集合中", "009004026806"));
            }

            if (this._size == this._array.Length)
            {
                int newCapacity = this._array.Length << 1;
                if (newCapacity < (this._array.Length + 4))
                {
                    newCapacity = this._array.Length + 4;
                }
                this.SetCapacity(newCapacity);
            }
            // Walks from the last slot down to index, moving each item one slot right and writing
            // value at index; inserting X at 1 into A,B,C gives A,X,B,C.
            for (int i = this._array.Length - 1; i >= index; i--)
            {
                if (i != index)
                    this._array[i] = this._array[i - 1];
                else
                    this._array[i] = value;
            }
            this._capacity = (this._capacity + 1) % this._array.Length;

            this._size++;

        }

        /// <summary>
        /// A null value, or one not found, is ignored; only the first matching slot is removed.
        /// </summary>
        public void Remove(Evaluation value)
        {
            if (value == null)
                return;
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null)
                {
                    if (value == this._array[i])
                    {
                        this.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Moves every later slot left by one up to the end of the array and nulls the last slot,
        /// then steps _capacity back with wrap-around.
        /// </summary>
        public void RemoveAt(int index)
        {
            for (int i = index; i < this._array.Length; i++)
            {
                if (i != this._array.Length - 1)
                    this._array[i] = this._array[i + 1];
                else
                    this._array[i] = null;
            }
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;

            this._size--;

            // Shrinks when the count drops to exactly half the length, never below 4 slots;
            // removing one of 17 items from a 32-slot array leaves 16, which move into a 16-slot
            // array.
            if (this._size == this._array.Length / 2)
            {
                int newCapacity = this._array.Length >> 1;
                if (newCapacity < 4)
                {
                    newCapacity = 4;
                }
                this.SetCapacity(newCapacity);
            }
        }

        #endregion
    }
}
