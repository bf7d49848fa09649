/*
 * Holds Attachment objects in a growable array, tracked by a count (_size) and a next-write slot
 * (_capacity), and exposes them through ICollection and a nested enumerator. Add and Insert reject
 * an object that is already held by reference, grow the array when it is full, and advance both
 * counters. RemoveAt shifts later items left and halves the array once it is half full.
 * SetCapacity reallocates the array and resets the write slot to the count. The enumerator and the
 * integer indexer read only the first _size slots, while Contains, IndexOf and Remove scan the
 * whole array.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 列表的成员集合,继承自ICollection接口
    /// </summary>
    public class AttachmentCollection : System.Collections.ICollection
    {
        /// <summary>
        /// 最小增长量
        /// </summary>
        private const int _MinimumGrow = 4;

        /// <summary>
        /// 集合数组
        /// </summary>
        private Attachment[] _array;

        /// <summary>
        /// 列表的成员数量
        /// </summary>
        private int _size;

        /// <summary>
        /// 列表的容量
        /// </summary>
        private int _capacity;

        /// <summary>
        /// 构造函数，列表的默认容量是16
        /// </summary>
        public AttachmentCollection()
        {
            _array = new Attachment[16];
            // _capacity is the slot the next Add writes to, not the array length. Throughout the
            // class it equals _size modulo the array length, starting at zero.
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// 根据DataTable来创建集合成员
        /// </summary>
        /// <param name="dt"></param>
        public AttachmentCollection(DataTable dt)
        {
            _array = new Attachment[16];
            _capacity = 0;
            _size = 0;

            // Each row must carry a Guid in its ID column, or the cast throws. Each id becomes a
            // new Attachment appended through Add.
            foreach (DataRow row in dt.Rows)
            {
                Guid attachmentId = (Guid)row["ID"];
                this.Add(new Attachment(attachmentId));
            }
        }

        ///<summary>
        ///获取列表的成员数量
        ///</summary>
        public int Count
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// 可否同时进行多线程操作
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                // The collection does no locking of its own. Code that shares it between threads
                // has to lock SyncRoot, which is the collection itself.
                return false;
            }
        }

        /// <summary>
        /// 用来获取当前列表的自身对象
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// 复制列表的内容到指定的数组
        /// </summary>
        /// <param name="array">要复制的列表对象</param>
        /// <param name="index">数组中开始存储的位置</param>
        public void CopyTo(Array array, int index)
        {
            // 列表复制到其他数组没必要使用这种方式
            throw new Exception("To be suplied");
        }

        /// <summary>
        ///Enumerator的辅助方法
        /// </summary>
        /// <param name="i">索引值</param>
        /// <returns>符合条件的对象</returns>
        internal Attachment GetElement(int i)
        {
            // The modulo keeps any non-negative i inside the array. The enumerator only passes
            // values below the count.
            return (Attachment)_array[i % _array.Length];
        }

        /// <summary>
        ///返回列表的迭代器
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new AttachmentEnumerator(this);
        }

        /// <summary>
        ///获取一个值表明列表的长度是否是固定的
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 获取一个值表明列表的成员是否只读
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 获取和设置指定索引处的成员
        /// </summary>
        /// <param name="index">索引值</param>
        /// <returns>符合条件的对象</returns>
        public Attachment this[int index]
        {
            get
            {
                // Indexes at or past the count throw, even when the array has slots there.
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

        /// <summary>
        /// 获取和设置指定索引处的成员
        /// </summary>
        /// <param name="itemname">成员的键值</param>
        /// <returns>符合条件的对象</returns>
        public Attachment this[string itemname]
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
        /// 将指定的对象添加到列表的结尾
        /// </summary>
        /// <param name="value">要插入的对象Attachment</param>
        /// <returns>插入的位置</returns>
        public int Add(Attachment value)
        {
            //判断列表中是否已存在这个值
            foreach (Attachment Attachment in _array)
            {
                if (Attachment != null)
                {
                    // Compares identity, not Equals: two distinct Attachment objects for the same
                    // id are both accepted.
                    if ((object)value == (object)Attachment)
                    {
                        // -1 means the object is already held. The count and the array stay
                        // unchanged.
                        return -1;
                    }
                }
            }

            //判断容量
            int newCapacity;
            if (_size == _array.Length)//表明已满
            {
                newCapacity = _array.Length * 2;
                // With 16 slots, doubling gives 32, which is above 16 + _MinimumGrow. With 4
                // slots, doubling gives 8, which already meets 4 + 4. So this floor only lifts
                // arrays shorter than four slots.
                if (newCapacity < (_array.Length + AttachmentCollection._MinimumGrow))
                {
                    newCapacity = (_array.Length + AttachmentCollection._MinimumGrow);
                }
                // SetCapacity sets _capacity to the count, so the write below lands right after
                // the last item.
                this.SetCapacity(newCapacity);
            }

            //添加对象
            _array[_capacity] = (Attachment)value;
            // The write above filled the first free slot. When the array becomes exactly full,
            // this wraps to 0, and SetCapacity and Clear treat that as the full case.
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            // Returns the new count, not the index written: adding to an empty collection returns
            // 1.
            return _size;
        }

        /// <summary>
        /// 设置列表的容量
        /// </summary>
        private void SetCapacity(int capacity)
        {
            Attachment[] newarray = new Attachment[capacity];
            if (_size > 0)
            {
                // A zero write slot with a non-zero count means the old array was full, so the
                // else branch copies all of it. Its second copy then has length zero.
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
            // Resetting the write slot to the count keeps later adds after the copied items.
            _capacity = _size;
        }


        /// <summary>
        ///从列表中移除所有成员
        /// </summary>
        public void Clear()
        {
            // A zero write slot means the collection is either empty or full. The else branch
            // clears the whole array in both cases.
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

        /// <summary>
        /// 确定该列表是否包含指定的成员
        /// </summary>
        /// <param name="value">检测的对象</param>
        /// <returns>是否存在</returns>
        public bool Contains(Attachment value)
        {
            // Scans every array slot by reference. A null argument finds nothing because null
            // slots are skipped.
            foreach (Attachment Attachment in _array)
            {
                if (Attachment != null)
                {
                    if ((object)value == (object)Attachment)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 搜索列表的数组中是否存在这个对象，返回它的索引
        /// </summary>
        /// <param name="value">检测的对象</param>
        /// <returns>索引值</returns>
        public int IndexOf(Attachment value)
        {
            // Returns the first array position holding this exact object, or -1 if none does.
            for (int index = 0; index < _array.Length; index++)
            {
                if (_array[index] != null)
                {
                    if ((object)value == (object)_array[index])
                    {
                        return index;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 将指定的值插入指定索引处的列表
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="value">插入的对象</param>
        public void Insert(int index, Attachment value)
        {
            // Unlike Add, a null value or a duplicate throws instead of returning a flag.
            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            //判断列表中是否已存在这个值
            foreach (Attachment user in _array)
            {
                if (user != null)
                {
                    if ((object)value == (object)user)
                    {
                        throw new Exception("目标在集合中");
                    }
                }
            }

            //判断容量
            int newCapacity;
            // Growth runs before the shift, so the last slot is free to receive the shifted tail.
            if (_size == _array.Length)//表明已满
            {
                newCapacity = _array.Length * 2;
                if (newCapacity < (_array.Length + AttachmentCollection._MinimumGrow))
                {
                    newCapacity = (_array.Length + AttachmentCollection._MinimumGrow);
                }
                this.SetCapacity(newCapacity);
            }

            //使用新的对象整体后移一位，并将该对象替换为新对象
            for (int i = _array.Length - 1; i >= index; i--)
            {
                // Walking down from the last slot, each slot takes its left neighbour until the
                // target index, which receives the value. For A,B,C, inserting X at 1 gives
                // A,X,B,C.
                if (i != index)
                {
                    _array[i] = _array[i - 1];
                }
                else
                {
                    _array[i] = value;
                }
            }

            // Keeps _capacity equal to the count modulo the array length, as Add does.
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }

        /// <summary>
        /// 将指定的对象从列表中移除
        /// </summary>
        /// <param name="value">移除的对象</param>
        public void Remove(Attachment value)
        {
            // A null value is ignored without error, unlike in Insert.
            if (value == null) { return; }

            for (int index = 0; index < _array.Length; index++)
            {
                if (_array[index] != null)
                {
                    if ((object)value == (object)_array[index])
                    {
                        // Only the first slot holding this object is removed. Add and Insert never
                        // store the same object twice.
                        RemoveAt(index);
                        return;
                    }
                }
            }
        }

        /// <summary>
        ///  移除指定位置的列表元素
        /// </summary>
        /// <param name="index">位置</param>
        public void RemoveAt(int index)
        {
            // Each later slot moves one place left and the last slot is cleared, so the order of
            // the remaining items is kept.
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

            // Adding the array length before the modulo keeps the result non-negative when
            // _capacity was 0, as it is after the array filled.
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;

            //若成员数等于数组长度的一半则缩减容量
            if (_size == _array.Length / 2)
            {
                // A 32-slot array that drops to 16 items becomes 16 slots. The length never goes
                // below _MinimumGrow, so a 4-slot array stays at 4.
                int newCapacity = _array.Length / 2;
                if (newCapacity < _MinimumGrow)
                {
                    newCapacity = _MinimumGrow;
                }
                this.SetCapacity(newCapacity);
            }
        }


        /// <summary>
        /// 列表元素的枚举器
        /// </summary>
        public class AttachmentEnumerator : System.Collections.IEnumerator
        {
            private AttachmentCollection _lc;

            private int _index;

            /// <summary>
            /// Doubles as a state flag. While it holds the collection's own array, the enumerator
            /// is before the first item or past the last one, and Current throws.
            /// </summary>
            private object _curentelement;

            internal AttachmentEnumerator(AttachmentCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement = _lc._array;
                // An empty collection starts at -1, so the first MoveNext returns false.
                if (_lc._size == 0)
                {
                    _index = -1;
                }
            }

            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                // For two items: the first call yields item 0, the second yields item 1 and sets
                // -1, and the third returns false and puts the flag back.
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
                // Goes back to the start and clears the current item, choosing -1 again when the
                // collection is empty.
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
                    // Both branches throw the same exception type. The index check changes only
                    // the message text.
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
                    return (object)_curentelement;
                }
            }
        }
    }
}
