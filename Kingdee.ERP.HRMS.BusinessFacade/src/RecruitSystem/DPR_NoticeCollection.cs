/*
 * Keeps DeptPersonelRequirementNotice objects in a growable array, filled one at a time or from
 * column 0 of a data reader or data table, with each Guid becoming a new notice. _size counts
 * entries and _capacity is the slot the next Add writes, advanced modulo the array length;
 * SetCapacity reallocates the array and resets that slot to _size. Add and Insert refuse entries
 * already present, and Remove locates an entry and hands its slot to RemoveAt, which shifts later
 * slots left and may shrink the array. The nested enumerator reads the collection's fields on
 * every step through GetElement.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    /// <summary>
    /// 通知集合类
    /// </summary>
    public class DPR_NoticeCollection : ICollection
    {
        /// <summary>
        /// Growth takes the larger of doubling and adding this amount, and RemoveAt never shrinks
        /// the array below it.
        /// </summary>
        private const int _MinimumGrow = 4;

        // Set default initial capacity = 16.
        private DeptPersonelRequirementNotice[] _array;
        private int _size;
        /// <summary>
        /// Used as the slot the next Add writes, kept in 0..length-1 by modulo; after 16 Adds into
        /// 16 slots it wraps to 0, and SetCapacity sets it to _size.
        /// </summary>
        private int _capacity;

        /// <summary>
        /// 集合初始化
        /// </summary>
        public DPR_NoticeCollection()
        {
            this._array = new DeptPersonelRequirementNotice[16];
            this._capacity = 0;
            _size = 0;
        }

        public DPR_NoticeCollection(IDataReader datareader)
        {
            _array = new DeptPersonelRequirementNotice[16];
            _capacity = 0;
            _size = 0;
            // Column 0 of each row must read as a Guid; each value goes through Add, so Add's
            // duplicate and growth rules apply and the array grows past 16 as needed. The caller's
            // reader is closed after the last row.
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                this.Add(new DeptPersonelRequirementNotice(id));
            }
            datareader.Close();
        }
        /// <summary>
        /// 通过数据表生成
        /// </summary>
        /// <param name="dt"></param>
        public DPR_NoticeCollection(DataTable dt)
        {
            _array = new DeptPersonelRequirementNotice[16];
            _capacity = 0;
            _size = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // This is a direct cast, so a DBNull or non-Guid value in column 0 throws
                // InvalidCastException.
                Guid id = (Guid)dt.Rows[i][0];
                this.Add(new DeptPersonelRequirementNotice(id));
            }
        }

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
        internal DeptPersonelRequirementNotice GetElement(int i)
        {
            // The enumerator passes positions 0 to _size-1; the modulo keeps any non-negative
            // value inside the array.
            return (DeptPersonelRequirementNotice)_array[i % _array.Length];
        }
        /// <summary>
        /// 获得枚举方法
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return new DeptPersonelRequirementNoticeEnumerator(this);
        }
        /// <summary>
        /// 大小是否可变
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 只读
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 获取或设置通知
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DeptPersonelRequirementNotice this[int index]
        {
            get
            {
                // Only the upper bound is checked against _size.
                if (index < this._size)
                    return (DeptPersonelRequirementNotice)_array[index];

                else throw new Exception("数组越界");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }
        /// <summary>
        /// 按名称设置或读取通知
        /// </summary>
        /// <param name="itemname"></param>
        /// <returns></returns>
        public DeptPersonelRequirementNotice this[string itemname]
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
        /// 增加通知到集合中，如果存在，返回－1
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(DeptPersonelRequirementNotice value)
        {
            // Scans every slot, including those past _size, skipping nulls and matching with ==; a
            // match returns -1 and stores nothing.
            foreach (DeptPersonelRequirementNotice a in _array)
            {
                if (a != null)
                {
                    if (value == a)
                    {
                        return -1;
                    }
                }
            }
            // Grows only when all slots are used, to max(2 × length, length + 4), so 16 slots
            // become 32.
            if (_size == _array.Length)
            {
                int newCapacity = _array.Length * 2;
                if (newCapacity < _array.Length + _MinimumGrow)
                    newCapacity = _array.Length + _MinimumGrow;

                this.SetCapacity(newCapacity);
            }
            // Returns the new count, not the slot. Example: the first Add writes slot 0, sets
            // _capacity to 1 and returns 1.
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }

        //重新设置容量
        private void SetCapacity(int capacity)
        {
            DeptPersonelRequirementNotice[] newarray = new DeptPersonelRequirementNotice[capacity];
            // With _capacity above 0 the first _size slots are copied; at 0 the whole old array is
            // copied and the second copy moves nothing. Example: 16 Adds fill 16 slots and wrap
            // _capacity to 0, so growing to 32 keeps slots 0..15 and sets _capacity to 16, where
            // the 17th Add writes.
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
        /// <summary>
        /// 清空集合
        /// </summary>
        public void Clear()
        {
            // A positive write slot clears the first _size slots and 0 clears the whole array;
            // both counters then restart at 0, so the next Add writes slot 0.
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);
            }
            else
            {
                Array.Clear(_array, 0, _array.Length); //Clear the elements so that the gc can reclaim the references.
                Array.Clear(_array, 0, _capacity);
            }
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// 判断目标通知是否包含在集合中
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(DeptPersonelRequirementNotice value)
        {
            // Checks all slots, not only the first _size, skipping nulls; == decides a match.
            foreach (DeptPersonelRequirementNotice a in _array)
            {
                if (a != null)
                {
                    if (value == a)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取通知在集合中的位置
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf(DeptPersonelRequirementNotice value)
        {
            // The result is the raw array slot of the first match from slot 0, or -1.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null)
                {
                    if (value == (DeptPersonelRequirementNotice)_array[i])
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 在集合index位置处插入通知，如果该通知存在于集合中则抛出异常
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void Insert(int index, DeptPersonelRequirementNotice value)
        {
            // Null and already-present values throw here, whereas Add returns -1 for a duplicate.
            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            foreach (DeptPersonelRequirementNotice a in _array)
            {
                if (a != null)
                {
                    if (value == a)
                    {
                        throw new Exception("目标在集合中");
                    }
                }
            }
            if (_size == _array.Length)
            {
                int newCapacity = _array.Length * 2;
                if (newCapacity < _array.Length + _MinimumGrow)
                    newCapacity = _array.Length + _MinimumGrow;

                this.SetCapacity(newCapacity);
            }
            // Walks from the last slot down to index, each slot taking its left neighbour, and
            // then value lands at index; the last slot's old content is overwritten. Example: with
            // 16 slots, entries at 0..2 and index 1, the old entries from slots 1 and 2 move to 2
            // and 3 and value sits at 1.
            for (int i = this._array.Length - 1; i >= index; i--)
            {
                if (i != index)
                {
                    this._array[i] = (DeptPersonelRequirementNotice)_array[i - 1];

                }
                else this._array[i] = value;
            }
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }

        /// <summary>
        /// 从集合中删除通知
        /// </summary>
        /// <param name="value"></param>
        public void Remove(DeptPersonelRequirementNotice value)
        {
            if (value == null)
            {
                return;
            }
            // Only the first match from slot 0 is removed, through RemoveAt; a value that is not
            // found changes nothing.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null)
                {
                    if (value == (DeptPersonelRequirementNotice)_array[i])
                    {
                        this.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 删除通知
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // Every slot from index to the end takes its right neighbour, and the last slot
            // becomes null.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                {
                    _array[i] = (DeptPersonelRequirementNotice)_array[i + 1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            // Adding the length before the modulo keeps the slot non-negative, so 0 becomes
            // length-1.
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;

            // Shrinks when the count equals exactly half the length, to max(half, 4). Example:
            // with 32 slots and 17 entries, one removal leaves 16 and the array drops to 16 slots.
            if (this._size == _array.Length / 2)
            {
                int newCapacity = _array.Length / 2;
                if (newCapacity < _MinimumGrow)
                    newCapacity = _MinimumGrow;
                this.SetCapacity(newCapacity);
            }
        }

        /// <summary>
        /// 枚举通知
        /// </summary>
        public class DeptPersonelRequirementNoticeEnumerator : IEnumerator
        {
            DPR_NoticeCollection _lc;
            /// <summary>
            /// Next position to read; -1 means exhausted, or that the collection was empty at
            /// construction or Reset.
            /// </summary>
            int _index;
            /// <summary>
            /// Storing the collection's backing array here marks that there is no current element,
            /// which makes Current throw.
            /// </summary>
            object _curentelement;

            internal DeptPersonelRequirementNoticeEnumerator(DPR_NoticeCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement = _lc._array;
                if (_lc._size == 0)
                {
                    _index = -1;
                }
            }

            /// <summary>
            /// 获取下一个枚举对象
            /// </summary>
            /// <returns></returns>
            public virtual bool MoveNext()
            {
                // Example with two entries: call one returns slot 0 and sets _index to 1; call two
                // returns slot 1 and, because 2 equals _size, sets _index to -1; call three
                // restores the marker and returns false.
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
            /// 重设位置到集合的起点
            /// </summary>
            public virtual void Reset()
            {
                if (_lc._size == 0)
                    _index = -1;
                else _index = 0;
                _curentelement = _lc._array;
            }

            /// <summary>
            /// 返回当前对象
            /// </summary>
            public virtual object Current
            {
                get
                {
                    // Before the first MoveNext and after the end, both cases throw
                    // InvalidOperationException; only the message text differs.
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                        {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        else
                            throw new InvalidOperationException("Invalid operation");
                    }
                    return _curentelement;
                }
            }
        }
    }
}
