/*
 * Keeps the TableRow objects of one parent Table in a growable array, using a count (_size) and a
 * write slot (_capacity) that wraps modulo the array length. Add and Insert refuse a row that
 * compares equal to a stored one, and they grow the array when it is full. RemoveAt shifts later
 * slots down and shrinks the array when the count drops to half its length. The DataTable
 * constructor builds one row per data row from a Guid in its first column. The nested enumerator
 * reads slots 0 to Count-1 through GetElement, and CopyTo and the string indexer throw on every
 * call.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

//自定义类所在的命名空间
namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    ///1） 集合对象：实现了ICollection接口（因此间接地也实现了IEnumerable接口），可直接由对象调用，也用作属性的返回类型。
    ///2） 集合中不允许出现重复的对象。
    ///3） 强类型访问：实现了Item属性（有字符串参数和整型参数的重载形式）。
    /// </summary>
    public class TableRowCollection : ICollection, IEnumerable
    {
        #region 成员变量
        /// <summary>
        /// Parent table, whose ID is given to each TableRow built by the DataTable constructor.
        /// </summary>
        private Table __table;
        /// <summary>
        /// Backing store; unused slots are null, and the search methods scan every slot and skip
        /// the nulls.
        /// </summary>
        private TableRow[] _array;
        /// <summary>
        /// Number of stored rows, returned by Count and used by the enumerator as its stop point.
        /// </summary>
        private int _size;
        /// <summary>
        /// Slot where Add writes next; it advances modulo the array length, so a 16-slot array
        /// holding 16 rows wraps it back to 0. SetCapacity resets it to _size.
        /// </summary>
        private int _capacity;
        /// <summary>
        /// 数组增加的最小容量值
        /// </summary>
        private const int _MinimumGrow = 4;
        #endregion
        #region 构造
        //TableRowCollection构造函数
        //构造一个默认的数组长度
        /// <summary>
        /// 构造函数
        /// 默认数组长度为16
        /// </summary>
        /// <param name="table">所依附的父表</param>
        public TableRowCollection(Table table)
        {
            // Starts with 16 empty slots and both counters at zero, so the first Add writes to
            // slot 0.
            this._array = new TableRow[16];
            this._capacity = 0;
            this._size = 0;
            this.__table = table;
        }
        #endregion

        #region 构造
        //构造一个DataTable类型的数据为Add的参数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dt">需要添加到集合的表</param>
        /// <param name="table">所依附的父表</param>
        public TableRowCollection(DataTable dt, Table table)
        {
            this._array = new TableRow[16];
            this._capacity = 0;
            this._size = 0;
            // Both arguments are checked before any row is added.
            if (dt == null)
            {
                throw (new ArgumentException("dt"));
            }
            if (table == null)
            {
                throw (new ArgumentException("table"));
            }

            // Set before the loop because each new row takes this table's ID.
            this.__table = table;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Column 0 is cast to Guid, so a DBNull or any other type there makes the cast
                // throw; a row that Add finds equal to a stored one is dropped, because its -1
                // result is ignored.
                Guid id = (Guid) dt.Rows[i][0];
                Add(new TableRow(id, __table.ID));
            }
        }
        #endregion

        #region 属性
        //总数属性
        /// <summary>
        /// 数组大小
        /// </summary>
        public int Count
        {
            get { return _size; }
        }
        //同步访问属性
        /// <summary>
        /// 判断是否为同步访问
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }
        //同步对象属性
        /// <summary>
        /// 返回当前集合对象
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }
        #endregion

        #region 执行
        /// <summary>
        /// 数组复制方法
        /// 尚未提供，调用时抛出异常
        /// </summary>
        /// <param name="array">数组</param>
        /// <param name="index">位置</param>
        public void CopyTo(Array array, int index)
        {
            throw (new Exception("To be suplied"));
        }
        /// <summary>
        /// 数组获取
        /// 根据具体的位置获取相应的TableRow
        /// </summary>
        /// <param name="i">集合的下标</param>
        /// <returns>TableRow类型的对象</returns>
        internal TableRow GetElement(int i)
        {
            // The index is taken modulo the array length, so on a 16-slot array i = 17 reads slot
            // 1; the enumerator passes only 0 to Count-1.
            return _array[i % _array.Length];
        }
        /// <summary>
        /// 返回集合的枚举器
        /// </summary>
        /// <returns>枚举器对象</returns>
        public IEnumerator GetEnumerator()
        {
            // Each call gets a new enumerator bound to this collection.
            return new TableRowEnumerator(this);
        }
        #endregion

        #region IList

        #region IList 成员
        //固定大小，设置为false
        public bool IsFixedSize
        {
            get { return false; }
        }

        //只读，设置为false
        public bool IsReadOnly
        {
            get { return false; }
        }

        public TableRow this[int index]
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
                    throw (new Exception(HRResource.GetResource("数组越界", "009004026803")));
                }
            }
            set { throw (new Exception("To be suplied")); }
        }

        public TableRow this[string itemname]
        {
            get { throw (new Exception("To be suplied")); }
            set { throw (new Exception("To be suplied")); }
        }

        /// <summary>
        /// Add()方法将一个对象添加到集合的结尾处。
        /// 返回添加后的元素个数，对象已存在时返回-1
        /// </summary>
        public int Add(TableRow value)
        {
            // The duplicate check uses TableRow's == operator over every slot, so its cost grows
            // with the array length and not with the count.
            foreach (TableRow t in _array)
            {
                if (t != null && (value == t))
                {
                    return -1;
                }
            }
            // Growth example: 16 full slots become 32, because 16*2 is at least 16+4; the 4-slot
            // minimum applies only to arrays shorter than 4.
            if (_size == _array.Length)
            {
                int newcapacity = _array.Length*2;
                if (newcapacity < (_array.Length + _MinimumGrow))
                {
                    newcapacity = _array.Length + _MinimumGrow;
                }
                SetCapacity(newcapacity);
            }
            // Writes at the current slot, advances it, and returns the new count, for example 1
            // after the first Add.
            _array[_capacity] = value;
            _capacity = (_capacity + 1)%_array.Length;
            _size++;
            return _size;
        }

        /// <summary>
        /// Allocates an array of the given length and copies the rows into it. With a positive
        /// write slot the first _size slots are copied. With write slot 0, as after Add fills the
        /// array and wraps, the whole old array is copied and the second copy moves nothing. The
        /// write slot is then set to _size, so the next Add appends after the copied rows.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            TableRow[] newarray = new TableRow[capacity];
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
        /// 清空集合。
        /// </summary>
        public void Clear()
        {
            // A positive write slot clears the first _size slots; a zero one clears the whole
            // array. Both counters then return to zero.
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
        /// 指定值是否出现在集合中。
        /// </summary>
        public bool Contains(TableRow value)
        {
            foreach (TableRow t in _array)
            {
                if (t != null && (value == t))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 搜索指定的对象并返回其在集合中的零起始索引。
        /// </summary>
        public int IndexOf(TableRow value)
        {
            // Returns the slot of the first match, which RemoveAt can take as a position.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && (value == _array[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 将某个元素插入集合中。
        /// </summary>
        public void Insert(int index, TableRow value)
        {
            // Unlike Add, which returns -1, Insert throws on a null or duplicate row, using
            // localized messages.
            if (value == null)
            {
                throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
            }
            foreach (TableRow t in _array)
            {
                if (t != null && (value == t))
                {
                    throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
                }
            }
            if (_size == _array.Length)
            {
                int newcapacity = _array.Length*2;
                if (newcapacity < (_array.Length + _MinimumGrow))
                {
                    newcapacity = _array.Length + _MinimumGrow;
                }
                SetCapacity(newcapacity);
            }
            // Walks from the last slot down to index, copying each slot's left neighbour into it
            // and placing value at index. For example, inserting at 1 into [a, b, null, …] gives
            // [a, value, b, …]. The last slot's old content is overwritten.
            for (int i = (_array.Length - 1); (i >= index); i--)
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
            // Write slot and count advance as in Add.
            _capacity = (_capacity + 1)%_array.Length;
            _size++;
        }

        /// <summary>
        /// 从集合中移除特定对象的第一个匹配项。
        /// </summary>
        public void Remove(TableRow value)
        {
            // A null value is ignored. Matching here uses the ID property, not the == test that
            // Add uses.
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
        /// 移除集合的指定索引处的元素。
        /// </summary>
        public void RemoveAt(int index)
        {
            // Every later slot moves left by one, and the last slot is set to null.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != (_array.Length - 1))
                {
                    _array[i] = _array[i + 1];
                }
                else
                {
                    _array[i] = null;
                }
            }
            // Adding the array length before the modulo keeps the slot non-negative: 0 becomes 15
            // on a 16-slot array.
            _capacity = (_capacity - 1 + _array.Length)%_array.Length;
            _size--;

            // Shrink example: 32 slots whose count falls to 16 are resized to 16; the array never
            // shrinks below 4 slots.
            if (_size == (_array.Length/2))
            {
                int newcapacity = _array.Length/2;
                if (newcapacity < _MinimumGrow)
                {
                    newcapacity = _MinimumGrow;
                }
                SetCapacity(newcapacity);
            }
        }
        #endregion

        #region TableRowEnumerator嵌套类继承接口IEnumerator

        //返回条目枚举类，添加迭代器
        public class TableRowEnumerator : IEnumerator
        {
            /// <summary>
            /// Collection being walked; its own array object serves as the marker for no current
            /// element.
            /// </summary>
            private TableRowCollection _lc;
            private int _index;
            private object _curentelement;

            /// <summary>
            /// An index of -1 means the collection is empty or the walk is finished.
            /// </summary>
            internal TableRowEnumerator(TableRowCollection lc)
            {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                if (this._lc._size == 0)
                {
                    _index = -1;
                }
            }

            // 返回迭代的下一个条目
            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                {
                    // After element Count-1 is returned, the index becomes -1, so the next
                    // MoveNext returns false and restores the marker.
                    _curentelement = _lc.GetElement(_index);
                    _index++;
                    if (this._index == _lc._size)
                    {
                        _index = -1;
                    }
                    return true;
                }
            }

            //重新设置迭代
            public virtual void Reset()
            {
                if (this._lc._size == 0)
                {
                    _index = -1;
                }
                else
                {
                    _index = 0;
                }
                // Restores the marker, so Current throws until MoveNext is called again.
                _curentelement = _lc._array;
            }

            //重新获取当前迭代的值
            public virtual object Current
            {
                get
                {
                    // Before the first MoveNext and after the end, Current throws
                    // InvalidOperationException instead of returning the array marker.
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                        {
                            throw (new InvalidOperationException("Invalid Operation"));
                        }
                        throw (new InvalidOperationException("Invalid operation"));
                    }
                    return _curentelement;
                }
            }
        }
        #endregion
        #endregion
    }
}
