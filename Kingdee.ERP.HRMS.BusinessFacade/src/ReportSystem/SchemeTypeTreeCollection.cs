/*
 * Stores SchemeTypeTree objects in a growable array behind the ICollection interface. It can be
 * filled directly or from the Guid ids in the first column of IDataReader or DataTable rows, each
 * resolved through SchemeTypeTree.GetSchemeTypeTree. Three fields share state: _array keeps items
 * packed from slot 0, _size counts them, and _capacity always equals _size modulo the array
 * length. Add and Insert grow the array through SetCapacity when it is full, and RemoveAt shrinks
 * it when the count falls to half the length. The nested enumerator reads slots 0 to _size - 1
 * through GetElement.
 */
using System;
using System.Web.UI;
using System.Data;

using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class SchemeTypeTreeCollection : System.Collections.ICollection
    {
        /// <summary>
        /// Smallest growth step and the floor length when shrinking, so a 4-slot array grows to 8
        /// and is never shrunk below 4 slots.
        /// </summary>
        private const int _MinimumGrow = 4;
        private SchemeTypeTree[] _array;
        /// <summary>
        /// Number of stored items; the int indexer and the enumerator read only slots below it.
        /// </summary>
        private int _size;
        /// <summary>
        /// Slot the next Add writes to, kept as _size modulo the array length, so it is 0 exactly
        /// when the array is empty or completely full.
        /// </summary>
        private int _capacity;

        public SchemeTypeTreeCollection()
        {
            _array = new SchemeTypeTree[16];
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Loads the SchemeTypeTree for the Guid in column 0 of each row and adds it; an item
        /// already present under == is dropped because Add returns -1. The reader is closed once
        /// every row is read.
        /// </summary>
        public SchemeTypeTreeCollection(IDataReader dr)
        {
            _array = new SchemeTypeTree[16];
            _capacity = 0;
            _size = 0;
            while (dr.Read())
            {
                Guid rId = dr.GetGuid(0);
                this.Add(SchemeTypeTree.GetSchemeTypeTree(rId));
            }
            dr.Close();
        }

        /// <summary>
        /// Same as the reader constructor, but column 0 of each row must hold a Guid or the cast
        /// throws.
        /// </summary>
        public SchemeTypeTreeCollection(DataTable dt)
        {
            _array = new SchemeTypeTree[16];
            _capacity = 0;
            _size = 0;
            for (int iRow = 0; iRow < dt.Rows.Count; iRow++)
            {
                Guid rId = (Guid)dt.Rows[iRow][0];
                this.Add(SchemeTypeTree.GetSchemeTypeTree(rId));
            }
        }

        public int Count { get { return this._size; } }

        public bool IsSynchronized { get { return false; } }

        public object SyncRoot { get { return this; } }

        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        /// <summary>
        /// Wraps i modulo the array length; for any i below _size this is simply _array[i].
        /// </summary>
        internal SchemeTypeTree GetElement(int i)
        {
            return _array[i % _array.Length];
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new SchemeTypeTreeEnumerator(this);
        }

        public bool IsFixedSize { get { return false; } }

        public bool IsReadOnly { get { return false; } }

        public SchemeTypeTree this[int index]
        {
            get
            {
                // Only the upper bound is checked against _size; an index at or past the count
                // raises the localized out-of-range message.
                if (index < _size)
                {
                    return _array[index];
                }
                throw new Exception(HRResource.GetResource("数组越界", "009018052246"));
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        public SchemeTypeTree this[string itemname]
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

        public int Add(SchemeTypeTree value)
        {
            // Scans every slot and matches with the == operator, as Contains and Insert do,
            // whereas IndexOf and Remove compare ID values.
            foreach (SchemeTypeTree SchemeTypeTree in _array)
            {
                if ((SchemeTypeTree != null) && (value == SchemeTypeTree))
                {
                    return -1;
                }
            }

            // Example: after 16 adds into 16 slots the write slot has wrapped to 0, so the 17th
            // add grows the array to 32, SetCapacity sets the write slot to 16, and the item lands
            // in slot 16.
            if (_size == _array.Length)
            {
                int growTo = _array.Length * 2;
                if (growTo < _array.Length + _MinimumGrow)
                {
                    growTo = _array.Length + _MinimumGrow;
                }
                SetCapacity(growTo);
            }
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            // Returns the new count, not the slot the item went into.
            return _size;
        }

        /// <summary>
        /// Copies the items to the start of a new array of the given length. A write slot of 0 with
        /// items present means the old array is full, so the whole old array is copied and the
        /// second copy moves nothing. The write slot then becomes _size, because items always fill
        /// slots 0 to _size - 1.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            SchemeTypeTree[] newarray = new SchemeTypeTree[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, newarray, 0, _size);
                }
                else
                {
                    Array.Copy(_array, 0, newarray, 0, _array.Length);
                    Array.Copy(_array, 0, newarray, _array.Length, _capacity);
                }
            }
            _array = newarray;
            _capacity = _size;
        }

        public void Clear()
        {
            // With the write slot at 0 the array is empty or full, so the whole array is cleared;
            // otherwise only the used slots are.
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);
            }
            else
            {
                Array.Clear(_array, 0, _array.Length);
                Array.Clear(_array, 0, _capacity);
            }
            _capacity = 0;
            _size = 0;
        }

        public Boolean Contains(SchemeTypeTree value)
        {
            foreach (SchemeTypeTree SchemeTypeTree in _array)
            {
                if ((SchemeTypeTree != null) && (value == SchemeTypeTree))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first slot holding an item with the same ID, or -1; value's ID is read for
        /// each filled slot, so a null value throws unless the collection is empty.
        /// </summary>
        public int IndexOf(SchemeTypeTree value)
        {
            for (int i = 0; i < _array.Length; i++)
            {
                if ((_array[i] != null) && (value.ID == _array[i].ID))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Unlike Add, a null or already-present item throws a localized exception. After any
        /// growth the loop walks from the last slot down to index, shifting each item one slot
        /// right and writing value at index: with A, B, C stored, Insert(1, X) gives A, X, B, C.
        /// </summary>
        public void Insert(int index, SchemeTypeTree value)
        {
            if (value == null)
            {
                throw new Exception(HRResource.GetResource("插入对象不能为空", "009018052247"));
            }
            foreach (SchemeTypeTree SchemeTypeTree in _array)
            {
                if ((SchemeTypeTree != null) && (value == SchemeTypeTree))
                {
                    throw new Exception(HRResource.GetResource("目标在集合中", "009018052248"));
                }
            }
            if (_size == _array.Length)
            {
                int growTo = _array.Length * 2;
                if (growTo < _array.Length + _MinimumGrow)
                {
                    growTo = _array.Length + _MinimumGrow;
                }
                SetCapacity(growTo);
            }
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
        /// Ignores null and removes only the first item with a matching ID; no match leaves the
        /// collection unchanged.
        /// </summary>
        public void Remove(SchemeTypeTree value)
        {
            if (value == null)
            {
                return;
            }
            for (int i = 0; i < _array.Length; i++)
            {
                if ((_array[i] != null) && (value.ID == _array[i].ID))
                {
                    RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Shifts every later slot one place left, nulls the last slot, and steps the write slot
        /// back modulo the length.
        /// </summary>
        public void RemoveAt(int index)
        {
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                    _array[i] = _array[i + 1];
                else
                    _array[i] = null;
            }
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;
            // Example: 32 slots going from 17 to 16 items are rebuilt as 16 slots holding 16, so
            // the next Add grows back to 32.
            if (_size == _array.Length / 2)
            {
                int growTo = _array.Length / 2;
                if (growTo < _MinimumGrow)
                {
                    growTo = _MinimumGrow;
                }
                SetCapacity(growTo);
            }
        }

        /// <summary>
        /// The collection's current array doubles as a marker meaning no current item, and an
        /// _index of -1 means finished or empty. As a result, Current throws before the first
        /// MoveNext, after the last item, and after Reset.
        /// </summary>
        public class SchemeTypeTreeEnumerator : System.Collections.IEnumerator
        {
            private SchemeTypeTreeCollection _lc;
            private int _index;
            private object _curentelement;
            
            internal SchemeTypeTreeEnumerator(SchemeTypeTreeCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement = _lc._array;
                if (_lc._size == 0) _index = -1;
            }

            /// <summary>
            /// Reads the item at _index and then advances; reaching _size sets _index to -1, so the
            /// following call restores the marker and returns false.
            /// </summary>
            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                _curentelement = _lc.GetElement(_index);
                _index = _index + 1;
                if (_index == _lc._size) _index = -1;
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
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0) throw new InvalidOperationException("Invalid Operation");
                        else throw new InvalidOperationException("Invalid operation");
                    }
                    return _curentelement;
                }
            }
        }


        public bool IsTrackingViewState
        {
            get { throw new Exception("To be suplied"); }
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
    }
}
