/*
 * Keeps CompanyPersonelRequirement objects in a growable array and exposes them through
 * ICollection, an int indexer and a nested enumerator. The IDataReader and DataTable constructors
 * build one object per row from the Guid in the first column and append it with Add. _size counts
 * the stored items and _capacity is the slot the next Add writes to. Add, Insert, RemoveAt and
 * Clear update both, SetCapacity resets _capacity, and the enumerator reads both live from the
 * collection.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Data;
using System.Collections;
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	public class CompanyPersonelRequirementCollection:ICollection
	{
         #region 初始化
        const int _MinimumGrow = 4;
        /// <summary>
        /// Starts with 16 slots. Unused slots stay null, and the search loops skip null entries.
        /// </summary>
        private CompanyPersonelRequirement[] _array;
        private int _size;
        /// <summary>
        /// Wraps modulo the array length, so it is 0 both when the collection is empty and right
        /// after 16 Adds fill the array.
        /// </summary>
        private int _capacity;

       public CompanyPersonelRequirementCollection()
        {
            _array = new CompanyPersonelRequirement[16];
            _capacity = 0;
            _size = 0;
        }
        /// <summary>
        /// Closes the reader after the last row, so the caller cannot read from it afterwards.
        /// </summary>
        public CompanyPersonelRequirementCollection(System.Data.IDataReader datareader)
        {
            _array = new CompanyPersonelRequirement[16];
            _capacity = 0;
            _size = 0;
            while (datareader.Read())
            {
                Guid ID = datareader.GetGuid(0);
                this.Add(new CompanyPersonelRequirement(ID));
                
            }
            datareader.Close();
        }

        /// <summary>
        /// Unboxes column 0 as a Guid, so a DBNull or non-Guid value throws InvalidCastException.
        /// </summary>
        public CompanyPersonelRequirementCollection(DataTable dt)
        {
            _array = new CompanyPersonelRequirement[16];
            _capacity = 0;
            _size = 0;
            Guid id ;
            for (int i=0;i<dt.Rows.Count;i++)
            {
                  id = (Guid)dt.Rows[i][0];
                 this.Add(new CompanyPersonelRequirement(id));
            }

        }
        #endregion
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

        /// <summary>
        /// Returns the collection itself as the lock object. IsSynchronized is false, so any
        /// locking is up to the callers.
        /// </summary>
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

        /// <summary>
        /// Reduces the index modulo the array length. With 16 slots, index 17 reads slot 1.
        /// </summary>
        internal CompanyPersonelRequirement GetElement(int i)
        {
            return _array[i % _array.Length];
        }
        public IEnumerator GetEnumerator()
        {
            return new CompanyPersonelRequirementEnumerator(this);
        }

        /// <summary>
        /// Holding the collection's array reference in _curentelement marks that there is no
        /// current element. _index -1 marks an empty or finished pass.
        /// </summary>
        public class CompanyPersonelRequirementEnumerator : IEnumerator
        {
            private CompanyPersonelRequirementCollection _lc;
            private int _index;
            private object _curentelement;
            internal CompanyPersonelRequirementEnumerator(CompanyPersonelRequirementCollection lc)
            {
               
                this._lc = lc;
                _index = 0;
                _curentelement = _lc._array;
                if (_lc._size == 0)
                    _index = -1;
            }
            /// <summary>
            /// With two items, the first call returns slot 0. The second returns slot 1 and sets
            /// _index to -1 because _index reached _size. The third returns false and restores the
            /// marker.
            /// </summary>
            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                _curentelement = _lc.GetElement(_index);
                _index++;
                if (_index == _lc._size)
                    _index = -1;
                return true;
            }
            /// <summary>
            /// Puts back the start state the constructor sets, so Current throws until MoveNext
            /// runs again.
            /// </summary>
            public virtual void Reset()
            {
                if (_lc._size == 0)
                    _index = -1;
                else
                    _index = 0;
                _curentelement = _lc._array;
            }
            /// <summary>
            /// Throws InvalidOperationException while the marker is held, which is before the first
            /// MoveNext and after MoveNext has returned false. Both branches throw the same type.
            /// </summary>
            public virtual object Current
            {
                get
                {
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                            throw new InvalidOperationException("Invalid Operation");
                        else
                            throw new InvalidOperationException("Invalid operation");
                    }

                    return _curentelement;
                }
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

        /// <summary>
        /// Only the upper bound is checked against _size. A negative index reaches the array and
        /// throws IndexOutOfRangeException.
        /// </summary>
        public CompanyPersonelRequirement this[int index]
        {
            get
            {
                if (index < _size)
                {
                    return _array[index];
                }
                else
                {
                    throw new Exception("数组越界");
                }
            }
            set
            {

                throw new Exception("To be suplied");
            }
        }

        public CompanyPersonelRequirement this[string itemname]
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
        /// Returns -1 without adding when an == match is already stored, otherwise the new count.
        /// Growth doubles the length; _MinimumGrow changes the result only for arrays under 4
        /// slots.
        /// </summary>
        public int Add(CompanyPersonelRequirement value)
        {
            foreach (CompanyPersonelRequirement item in _array)
            {
                if (item != null)
                {
                    if (value == item)
                        return -1;
                }
            }
            if (_size == _array.Length)
            {
                int newcapacity = _array.Length * 2;
                if (newcapacity < _array.Length + _MinimumGrow)
                    newcapacity = _array.Length + _MinimumGrow;
                SetCapacity(newcapacity);
            }
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }
        /// <summary>
        /// Copies the items to the front of the new array and sets _capacity to _size so the next
        /// Add follows them. Right after 16 Adds _capacity is 0, so all 16 slots are copied into a
        /// 32-slot array and the next Add writes at slot 16. RemoveAt also calls this method to
        /// shrink the array.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            CompanyPersonelRequirement[] newarray = new CompanyPersonelRequirement[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    System.Array.Copy(_array, 0, newarray, 0, _size);
                }
                else
                {
                    System.Array.Copy(_array, 0, newarray, 0, _array.Length);
                    System.Array.Copy(_array, 0, newarray, _array.Length, _capacity);
                }
            }
            _array = newarray;
            _capacity = _size;
        }
        /// <summary>
        /// Nulls the first _size slots, or the whole array when _capacity is 0, then sets both
        /// counters to 0. The array keeps its current length.
        /// </summary>
        public void Clear()
        {
            if (_capacity > 0)
            {
                System.Array.Clear(_array, 0, _size);
            }
            else
            {
                System.Array.Clear(_array, 0, _array.Length);
                System.Array.Clear(_array, 0, _capacity);
            }
            _capacity = 0;
            _size = 0;
        }
        /// <summary>
        /// Null slots are skipped, so a null value returns false.
        /// </summary>
        public bool Contains(CompanyPersonelRequirement value)
        {
            foreach (CompanyPersonelRequirement item in _array)
            {
                if (item != null)
                {
                    if (value == item)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the array slot of the first == match, or -1 when nothing matches, including for
        /// null.
        /// </summary>
        public int IndexOf(CompanyPersonelRequirement value)
        {
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null)
                {
                    if (value == _array[i])
                        return i;
                }
            }
            return -1;

        }
        /// <summary>
        /// Rejects null values and items already stored by throwing exceptions, and grows the array
        /// if it is full. It then copies each slot, from the end down to index, one place up and
        /// puts the value at index. With three items, Insert(1, x) moves slots 1 and 2 to 2 and 3
        /// and leaves _size at 4.
        /// </summary>
        public void Insert(int index, CompanyPersonelRequirement value)
        {
            if (value == null)
                throw new Exception("插入对象不能为空");
            foreach (CompanyPersonelRequirement item in _array)
            {
                if (item != null)
                {
                    if (value == item)
                        throw new Exception("目标在集合中");
                }
            }
            if (_size == _array.Length)
            {
                int newcapacity = _array.Length * 2;
                if (newcapacity < _array.Length + _MinimumGrow)
                    newcapacity = _array.Length + _MinimumGrow;
                SetCapacity(newcapacity);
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
        /// Removes only the first == match. A null or absent value changes nothing.
        /// </summary>
        public void Remove(CompanyPersonelRequirement value)
        {
            if (value == null)
                return;
            for (int i = 0; i < _array.Length; i++)
            {
                if ((_array[i] != null))
                {
                    if (value == _array[i])
                    {
                        this.RemoveAt(i);
                        return;
                    }


                }

            }
        }

        /// <summary>
        /// Shifts the later slots down one, nulls the last slot, steps _capacity back with
        /// wrap-around (0 becomes 15 with 16 slots) and decrements _size. When _size equals half
        /// the length, the array shrinks to that half, never below 4. In 16 slots, removing one of
        /// nine items leaves 8 and shrinks the array to 8 slots.
        /// </summary>
        public void RemoveAt(int index)
        {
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
            if (_size == _array.Length / 2)
            {
                int newcapacity = _array.Length / 2;
                if (newcapacity < _MinimumGrow)
                    newcapacity = _MinimumGrow;
                SetCapacity(newcapacity);
            }
        }
    }
}
