/*
 * Holds TableFieldCategory objects in a growable array that is treated as a ring, with _capacity
 * as the next write slot and _size as the item count. A collection can be filled from the ID
 * column of a DataTable or from column 0 of a data reader, with each Guid wrapped in a new
 * TableFieldCategory. Add and Insert refuse a value equal (==) to one already held. When the array
 * is full they double it, and RemoveAt shrinks it once the count falls to half its length. The
 * nested enumerator reads positions 0 to Count-1 through GetElement.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// TableFieldCategoryCollection implements a collection class to store
    /// TableFieldCategory objects.
    /// </summary>
    public class TableFieldCategoryCollection : System.Collections.ICollection
    {
        #region constructor

        public TableFieldCategoryCollection()
        {
            // Starts with 16 slots (4 × 4). _capacity here is the next write position, not the
            // array length.
            _array = new TableFieldCategory[TableFieldCategoryCollection._MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
        }

        public TableFieldCategoryCollection(DataTable dt)
        {
            _array = new TableFieldCategory[TableFieldCategoryCollection._MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
            // Each row becomes one item, and the ID column must hold a Guid or the unboxing cast
            // throws. A row whose item equals one already added is dropped by Add.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid id = (Guid)dt.Rows[i]["ID"];
                Add(new TableFieldCategory(id));
            }
        }

        public TableFieldCategoryCollection(IDataReader datareader)
        {
            _array = new TableFieldCategory[TableFieldCategoryCollection._MinimumGrow * 4];
            _capacity = 0;
            _size = 0;

            // A read failure is written to the console and passed on; the reader is closed
            // regardless.
            try
            {
                while (datareader.Read())
                {
                    // Each row yields one item, built from the Guid in column 0.
                    Guid id = datareader.GetGuid(0);
                    Add(new TableFieldCategory(id));
                }
            }
            catch (Exception e)
            {
                System.Console.Write(e.ToString());
                throw;
            }
            finally
            {
                if (datareader != null)
                {
                    datareader.Close();
                }
            }
        }

        #endregion

        #region ICollection Members

        public int Count
        {
            get
            {
                return _size;
            }
        }

        public bool IsSynchronized
        {
            get { return false; }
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

        internal TableFieldCategory GetElement(int i)
        {
            // The index wraps modulo the array length, so on a 16-slot array GetElement(16)
            // returns slot 0.
            return _array[(i % _array.Length)];
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new TableFieldCategoryCollection.TableFieldCategoryEnumerator(this);
        }

        #endregion

        #region IList Members

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public TableFieldCategory this[int index]
        {
            get
            {
                // Valid positions run from 0 to Count-1. An index at or past Count throws the
                // resource message, and a negative one reaches the array access.
                if (index < _size)
                {
                    return _array[index];
                }

                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("数组越界" ,"009004026803"));
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        public TableFieldCategory this[string itemname]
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
        /// Returns the new count after appending, or -1 when an equal item is already present. The
        /// duplicate scan covers every slot and skips the null ones.
        /// </summary>
        public int Add(TableFieldCategory value)
        {
            foreach (TableFieldCategory y in _array)
            {
                if (y != null && value == y)
                {
                    return -1;
                }
            }

            if (_size == _array.Length)
            {
                // Growth doubles the length, so 16 slots become 32. The length + 4 floor only wins
                // below 4 slots: for 2 slots, doubling gives 4 and the floor gives 6.
                int newSize = _array.Length * 2;

                if (newSize < _array.Length + _MinimumGrow)
                {
                    newSize = _array.Length + _MinimumGrow;
                }

                SetCapacity(newSize);
            }

            // After a resize, SetCapacity has set _capacity to _size, so the value lands in the
            // first slot past the copied items.
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;

            return _size;
        }

        /// <summary>
        /// Copies the current items into a new array of the given length and moves the write
        /// position to just past them.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            TableFieldCategory[] newarray = new TableFieldCategory[capacity];

            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, newarray, 0, _size);
                }
                else
                {
                    // This branch runs when the write position has wrapped to 0, for example a
                    // full 16-slot array after its 16th Add. It copies the whole old array in slot
                    // order, and the second copy has length _capacity, which is 0.
                    Array.Copy(_array, 0, newarray, 0, _array.Length);
                    Array.Copy(_array, 0, newarray, _array.Length, _capacity);
                }
            }
            _array = newarray;
            _capacity = _size;
        }

        public void Clear()
        {
            if (_capacity > 0)
            {
                // Only the first _size slots are nulled. The array keeps its current length.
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

        public bool Contains(TableFieldCategory value)
        {
            // Scans every slot, used or not, and skips nulls.
            foreach (TableFieldCategory y in _array)
            {
                if (y != null && value == y)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the array slot of the first equal item, or -1.
        /// </summary>
        public int IndexOf(TableFieldCategory value)
        {
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && value == _array[i])
                {
                    return i;
                }
            }
            return -1;
        }

        public void Insert(int index, TableFieldCategory value)
        {
            if (value == null)
            {
                // Unlike Add, which returns -1, Insert throws for a duplicate.
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空" , "009004026805"));
            }

            foreach (TableFieldCategory y in _array)
            {
                if (y != null && value == y)
                {
                    throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标在集合中" ,"009004026806"));
                }
            }

            if (_size == _array.Length)
            {
                int newSize = _array.Length * 2;
                if (newSize < _array.Length + _MinimumGrow)
                {
                    newSize = _array.Length + _MinimumGrow;
                }

                SetCapacity(newSize);
            }

            // Walks from the last slot down to index, copying each slot from its left neighbour,
            // then writes value at index. Whatever was in the last slot is overwritten, which is
            // empty when items sit from 0 with room to spare.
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

        public void Remove(TableFieldCategory value)
        {
            // A null value is ignored, and only the first equal item is removed.
            if (value == null)
            {
                return;
            }

            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && value == _array[i])
                {
                    RemoveAt(i);

                    return;
                }
            }
        }

        public void RemoveAt(int index)
        {
            // Moves every slot after index one place left and nulls the last slot. For example,
            // with [a,b,c] and index 0 the result is [b,c,null,...].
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
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;

            // Shrinks when the count reaches half the length. A 32-slot array whose count drops
            // from 17 to 16 becomes 16 slots, and the length never drops below 4.
            if (_size == _array.Length / 2)
            {
                int downSize = _array.Length / 2;

                if (downSize < _MinimumGrow)
                {
                    downSize = _MinimumGrow;
                }

                SetCapacity(downSize);
            }
        }

        #endregion

        #region IStateManager Members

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

        #endregion

        #region field

        /// <summary>
        /// _MinimumGrow is the growth step and the shrink floor. _size counts the items, and
        /// _capacity is the write position, wrapped modulo the array length.
        /// </summary>
        private const int _MinimumGrow = 4;
        private TableFieldCategory[] _array;
        private int _size, _capacity;


        /// <summary>
        /// Reads the live collection on every step, so a change to _size during enumeration changes
        /// where the walk stops.
        /// </summary>
        public class TableFieldCategoryEnumerator : System.Collections.IEnumerator
        {
            internal TableFieldCategoryEnumerator(TableFieldCategoryCollection lc)
            {
                _lc = lc;
                _index = 0;
                // The collection's own array reference serves as a "no current element" marker,
                // and Current throws while it is set.
                _curentelement = _lc._array;

                if (_lc._size == 0)
                {
                    // An empty collection starts at -1, so the first MoveNext returns false.
                    _index = -1;
                }
            }

            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    // Restores the marker, so Current throws once the end has been passed.
                    _curentelement = _lc._array;
                    return false;
                }

                // Reads the element and then advances. With two items, the calls return slot 0,
                // then slot 1 (setting -1), then false.
                _curentelement = _lc.GetElement(_index);
                _index++;

                if (_index == _lc._size)
                {
                    _index = -1;
                }

                return true;
            }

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
                _curentelement = _lc._array;
            }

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
                    return _curentelement;
                }
            }

            private TableFieldCategoryCollection _lc;
            private int _index;
            private Object _curentelement;
        }
        #endregion

    }

}
