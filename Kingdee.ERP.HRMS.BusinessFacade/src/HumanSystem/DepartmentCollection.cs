/*
 * Holds Department objects in a growable array and exposes them through ICollection, an integer
 * indexer and a nested enumerator. Items arrive through Add, through Insert, or through the
 * DataTable and IDataReader constructors, which wrap each row's first-column Guid in a new
 * Department. Three fields share the bookkeeping: _array is the storage, _size counts items, and
 * _capacity is the slot the next Add writes to, advanced modulo the array length. Add and Insert
 * grow the array through SetCapacity when it is full, and RemoveAt shrinks it when the count drops
 * to half the length. SetCapacity resets _capacity to _size after copying.
 */
#region Using Directives

using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class DepartmentCollection : System.Collections.ICollection, System.Collections.IEnumerable
    {
        /// <summary>
        /// Smallest step the array grows by and smallest length it shrinks to; the constructors
        /// start with 4 * 4 = 16 slots.
        /// </summary>
        private const int _MinimumGrow = 4;
        private Department[] _array;
        /// <summary>
        /// Number of stored items; Count returns it and the integer indexer rejects any index at or
        /// above it.
        /// </summary>
        private int _size;
        /// <summary>
        /// Slot index where Add writes next, wrapping modulo _array.Length; SetCapacity sets it
        /// back to _size.
        /// </summary>
        private int _capacity;

        public DepartmentCollection()
        {
            _array = new Department[_MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Column 0 of every row must hold a Guid: the unboxing cast throws InvalidCastException
        /// for any other value, DBNull included. Rows whose Department equals one already stored
        /// are dropped by Add.
        /// </summary>
        public DepartmentCollection(DataTable dt)
        {
            _array = new Department[_MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid _tmpID = (Guid)dt.Rows[i][0];
                this.Add(new Department(_tmpID));
            }
        }

        /// <summary>
        /// Reads every remaining row, takes column 0 as a Guid, and closes the reader once Read
        /// returns false, so the caller cannot read from it afterwards.
        /// </summary>
        public DepartmentCollection(System.Data.IDataReader dr)
        {
            _array = new Department[_MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
            while (dr.Read())
            {
                Guid _tmpID = dr.GetGuid(0);
                this.Add(new Department(_tmpID));
            }

            dr.Close();
        }



        public DepartmentCollection Select(string querystring)
        {
            DepartmentCollection result = new DepartmentCollection();
            for (int i = 0; i < this.Count; i++)
            {

            }
            throw new Exception("To be suplied");
        }

        public int Count
        {
            get
            {
                return this._size;
            }
        }

        /// <summary>
        /// No member takes a lock; callers sharing one instance across threads must lock on
        /// SyncRoot, which is the collection itself.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        //Retrieves an object that can be used to synchronize access to the ICollection.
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
        /// Walks slots 0 to _size - 1 through GetElement. The collection's own _array reference
        /// doubles as a marker for "no current item", and an _index of -1 means the walk is over or
        /// the collection was empty.
        /// </summary>
        public class DepartmentEnumerator : System.Collections.IEnumerator
        {
            private DepartmentCollection _lc;
            private int _index;
            private object _curentelement;

            internal DepartmentEnumerator(DepartmentCollection lc)
            {
                _lc = lc;
                _index = 0;

                _curentelement = _lc._array;

                // An empty collection starts already finished, so the first MoveNext returns
                // false.
                if (_lc._size == 0)
                    _index = -1;
            }

            /// <summary>
            /// With 2 items, the first call yields slot 0 and sets _index to 1. The second yields
            /// slot 1; _index reaches 2 == _size and becomes -1. The third restores the marker and
            /// returns false.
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

            /// <summary>
            /// Throws InvalidOperationException before the first MoveNext, after Reset and after
            /// MoveNext has returned false, because each of those states leaves the marker in
            /// _curentelement.
            /// </summary>
            public virtual object Current
            {
                get
                {
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                        {
                            throw new System.InvalidOperationException("Invalid Operation");
                        }
                        else
                        {
                            throw new System.InvalidOperationException("Invalid operation");
                        }
                    }
                    return _curentelement;
                }
            }//public object Current
        }//public class DepartmentEnumerator

        /// <summary>
        /// For any i below the array length the modulo leaves i unchanged, so this is a plain slot
        /// read.
        /// </summary>
        internal Department GetElement(int i)
        {
            return this._array[i % this._array.Length];
        }

        //Returns an enumerator that can iterate through a collection.
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new DepartmentEnumerator(this);
        }

        #region IList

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
        /// Only an index at or above _size is rejected with the resource message; otherwise the
        /// slot is read straight from _array.
        /// </summary>
        public Department this[int index]
        {
            get
            {
                if (index < this._size)
                    return this._array[index];
                else
                    throw new Exception(HRResource.GetResource("数组越界", "009004026803"));
            }
            set
            {
                throw new Exception("To be suplied");

            }
        }

        public Department this[string itemname]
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
        /// Returns -1 and stores nothing when any slot already holds an item equal to value under
        /// Department's == operator. Otherwise returns the new count, for example 1 for the first
        /// item, not the slot index.
        /// </summary>
        public int Add(Department value)
        {
            //已经在集合里面
            foreach (Department dMember in this._array)
            {
                if (dMember != null && (value == dMember))
                    return -1;
            }

            //新插入的节点
            if (this._size == this._array.Length)
            {
                // Doubling normally wins: a full 16-slot array becomes 32, since 32 is not below
                // 16 + 4.
                int capacity = this._array.Length * 2;

                if (capacity < this._array.Length + _MinimumGrow)
                    capacity = this._array.Length + _MinimumGrow;
                this.SetCapacity(capacity);
            }

            // Writes at _capacity rather than _size. After the last slot is filled the modulo
            // wraps _capacity to 0.
            this._array[this._capacity] = value;
            //新插入的索引
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;

            return this._size;
        }

        /// <summary>
        /// Copies the stored items into a new array of the requested length, then points _capacity
        /// at the first free slot.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            Department[] newarray = new Department[capacity];

            //只有当记录数大于0的时候才需要调整
            if (this._size > 0)
            {
                // _capacity is 0 when the last Add wrapped it, for example 16 items in 16 slots.
                // In that case the else branch copies all 16 slots and its second copy moves none.
                if (this._capacity > 0)
                {
                    Array.Copy(this._array, 0, newarray, 0, this._size);
                }
                else
                {
                    Array.Copy(this._array, 0, newarray, 0, this._array.Length);
                    Array.Copy(this._array, 0, newarray, this._array.Length, this._capacity);
                }
            }//endif

            this._array = newarray;
            this._capacity = this._size;
        }

        /// <summary>
        /// A nonzero _capacity nulls only the first _size slots, while a zero _capacity nulls the
        /// whole array. Either way the array keeps its length.
        /// </summary>
        public void Clear()
        {
            if (this._capacity > 0)
                System.Array.Clear(this._array, 0, this._size);
            else
            {
                System.Array.Clear(this._array, 0, this._array.Length);
                System.Array.Clear(this._array, 0, this._capacity);
            }

            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// Scans every slot, including those past _size, skipping nulls and matching with ==.
        /// </summary>
        public bool Contains(Department value)
        {
            foreach (Department dMember in this._array)
            {
                if (dMember != null && (value == dMember))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the slot index of the first non-null slot equal to value under ==, or -1.
        /// </summary>
        public int IndexOf(Department value)
        {
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null && value == this._array[i])
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Unlike Add, Insert throws for a null value and detects duplicates by ID rather than by
        /// ==.
        /// </summary>
        public void Insert(int index, Department value)
        {
            if (value == null)
                throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));

            foreach (Department dMember in this._array)
            {
                if (dMember != null && value.ID == dMember.ID)
                    throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
            }

            //新插入的节点
            if (this._size == this._array.Length)
            {
                int capacity = this._array.Length * 2;
                if (capacity < this._array.Length + _MinimumGrow)
                    capacity = this._array.Length + _MinimumGrow;
                this.SetCapacity(capacity);
            }

            // Shifts every slot from the end down to index one place right, then writes value at
            // index. For example, A,B,C in 16 slots with index 1 gives A,value,B,C.
            for (int i = this._array.Length - 1; i >= index; i--)
            {
                if (i != index)
                    this._array[i] = this._array[i - 1];
                else
                    this._array[i] = value;
            }

            //新插入的索引
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
        }


        /// <summary>
        /// Matches by ID and removes only the first match through RemoveAt; a null or absent value
        /// leaves the collection unchanged.
        /// </summary>
        public void Remove(Department value)
        {
            if (value == null)
                return;
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null && value.ID == this._array[i].ID)
                {
                    RemoveAt(i);
                    return; //ID为主键
                }//if删除节点
            }//
        }

        /// <summary>
        /// Shifts every slot after index one place left and nulls the last slot, so A,B,C with
        /// index 0 gives B,C.
        /// </summary>
        public void RemoveAt(int index)
        {
            for (int i = index; i < this._array.Length; i++)
            {
                if (i != this._array.Length - 1)
                {
                    this._array[i] = this._array[i + 1];
                }
                else
                {
                    this._array[i] = null;
                }
            } //for RemoveAt

            // Steps the write slot back one place, wrapping 0 around to the last slot.
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size--;

            // Shrinks once the count reaches half the length. For example, 32 slots holding 16
            // items become 16, while 4 slots holding 2 items stay at 4 because of the _MinimumGrow
            // floor.
            if (this._size == this._array.Length / 2)
            {
                int capacity = this._array.Length / 2;
                if (capacity < _MinimumGrow)
                    capacity = _MinimumGrow;
                SetCapacity(capacity);
            }
        }//RemoveAt
        #endregion


        #region IStateManager Members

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

        #endregion
    }
}
