/*
 * Holds Books objects in a growable array, built empty or filled from a DataTable or a data reader
 * by looking up each Guid with Books.GetBooks. The _array, _size and _capacity fields carry all
 * state: _size is the element count and _capacity is the next free slot, wrapping modulo the array
 * length. Add, Insert and RemoveAt update those two counters and call SetCapacity to grow or
 * shrink the array. The nested enumerator reads the same fields directly through GetElement.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 书籍信息集合（类型安全）
    /// </summary>
    public class BooksCollection : ICollection
    {
        #region 构造函数

        /// <summary>
        /// 根据包含有所有的Books对象ID的一个列集构造Books对象集合
        /// </summary>
        public BooksCollection(System.Data.DataTable dt) : this()
        {
            Guid id;
            for (int i=0;i<dt.Rows.Count;i++)
            {
                // Each row needs a column named ID holding a Guid, and the cast throws on DBNull
                // or any other type; if GetBooks returns an object already held, Add skips it.
                id = (Guid)dt.Rows[i]["ID"];
                Add(Books.GetBooks(id));
            }
        }

        public BooksCollection(System.Data.IDataReader dr) : this()
        {
            // Rows are read until the reader is exhausted, taking column 0 as a Guid; this code
            // does not close the reader.
            while (dr.Read())
            {
                Guid id = dr.GetGuid(0);
                Add(Books.GetBooks(id));
            }
        }
        
        #endregion
        #region ===============ICollection=====================

        public int Count
        {
            get
            {
                // The count of stored elements, not the length of the backing array.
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
                // The collection itself is returned, and nothing in this class locks on it.
                return this;
            }
        }
        public void CopyTo(System.Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        #endregion
        #region Enumerator
        /// <summary>
        /// The index is wrapped by the array length, so on a 16-slot array index 17 reads slot 1;
        /// the enumerator passes indexes below _size.
        /// </summary>
        internal Books GetElement(int i)
        {
            return _array[i % _array.Length];
        }
        public IEnumerator GetEnumerator()
        {
            return new BooksEnumerator(this);
        }
        #endregion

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

        public Books this[int index]
        {
            get
            {
                // Only the upper bound is checked against _size; a negative index reaches the
                // array access, which throws IndexOutOfRangeException.
                if (index < _size) { return _array[index]; }
                else { throw new Exception("数组越界"); }

            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        public Books this[string itemname]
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
        /// 往集合里添加一个元素
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(Books value)
        {
            // Duplicates are matched by reference across every slot, skipping empty null slots; a
            // repeated object returns -1 and changes nothing.
            foreach (Books o in _array)
            {
                if (o != null && ((object)value) == ((object)o)) { return -1; }
            }
            if (_size == _array.Length) // 数组已满了
            {
                // 这里的扩展方法类似于Vector
                int newcapacity = _array.Length * 2;
                // Growth doubles the length, but by at least _MinimumGrow (4) slots, so 16 becomes
                // 32.
                if (newcapacity < (_array.Length + _MinimumGrow)) { newcapacity = _array.Length + _MinimumGrow; }
                SetCapacity(newcapacity);
                
            }
            // Example: after 16 adds to the initial array, _capacity wraps to 0 with _size 16; the
            // 17th add grows the array to 32, SetCapacity copies all 16 items and sets _capacity
            // to 16, and the new item lands in slot 16. The return value is the new count, not the
            // slot.
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
            return _size;
        }
        // 改变集合的大小。容量有可能会增大
        private void SetCapacity(int capacity)
        {
            Books[] newarray = new Books[capacity];
            // When _capacity is 0 (the tail wrapped on a full array) the whole old array is copied
            // and the second copy moves nothing; otherwise the first _size slots are copied.
            if (_size > 0)
            {
                // 有两种情况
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
            // After the copy the elements fill slots 0 to _size-1, so the next free slot equals
            // the count.
            _capacity = _size;
        }

        /// <summary>
        ///  清空集合
        /// </summary>
        public void Clear()
        {
            // 清空数组
            if (_capacity > 0) { System.Array.Clear(_array, 0, _size); }
            else
            {
                System.Array.Clear(_array, 0, _array.Length);
                System.Array.Clear(_array, 0, _capacity);
            }
            // The array keeps its current length; only its slots and the two counters are reset.
            _capacity = 0;
            _size = 0;
        }
        /// <summary>
        /// 判断集合中是否含有指定的值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(Books value)
        {
            // Matching is by reference, not Equals, over every array slot; IndexOf likewise
            // returns the array slot where the object was found.
            foreach (Books o in _array)
            {
                if (o != null && ((object)value) == ((object)o)) { return true; }
            }
            return false;
        }
        /// <summary>
        /// 返回集合中指定值的索引
        /// </summary>
        /// <param name="value"></param>
        /// <returns>没找到，返回-1</returns>
        public int IndexOf(Books value)
        {
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && ((object)value) == ((object)_array[i])) { return i; }
            }
            return -1;
        }
        /// <summary>
        /// 往指定索引处插入值
        /// </summary>
        /// <param name="index">插入的位置</param>
        /// <param name="value">值</param>
        public void Insert(int index, Books value)
        {
            // Unlike Add, Insert throws for a null value and for an object already held.
            if (value == null) 
            {
                throw new Exception("插入对象不能为空");
            }
            foreach (Books o in _array)
            {
                if (o != null && ((object)value) == ((object)o)) 
                {
                    throw new Exception("目标在集合中");
                }
            }
            if (_size == _array.Length) // 数组已满了
            {
                // 这里的扩展方法类似于Vector
                int newcapacity = _array.Length * 2;
                if (newcapacity < (_array.Length + _MinimumGrow)) { newcapacity = _array.Length + _MinimumGrow; }
                SetCapacity(newcapacity);

            }
            // Walks down from the last slot to index, moving each element up one place and writing
            // value at index; growing first means the array is not full when the shift starts.
            // Example: A,B,C with Insert(1,X) gives A,X,B,C.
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
            // The tail and count advance by one, as in Add.
            _capacity = (_capacity + 1) % _array.Length;
            _size++;
        }
        public void Remove(Books value)
        {
            // A null value is ignored rather than rejected, and only the first matching slot is
            // removed.
            if (value == null) { return; }
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null && ((object)value) == ((object)_array[i]))
                {
                    RemoveAt(i);
                    return;
                }
            }
        }
        public void RemoveAt(int index)
        {
            // Every later slot moves down one and the last slot is nulled, keeping order: A,B,C,D
            // with RemoveAt(1) leaves A,C,D.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                {
                    _array[i] = _array[i +1];
                }
                else
                {
                    _array[i] = null;
                }
            }

            // The tail steps back one with wrap-around, so a _capacity of 0 becomes Length-1.
            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;
            // 判断是否要压缩
            if (_size == _array.Length/2)
            {
                int newcapacity = _array.Length / 2;
                if (newcapacity < ( _MinimumGrow)) { newcapacity =  _MinimumGrow; }
                SetCapacity(newcapacity);
            }
        }
        // 类型安全的枚举器
        public class BooksEnumerator : IEnumerator
        {
            private BooksCollection _lc;
            private int _index;
            private object _curentelement;

            internal BooksEnumerator(BooksCollection lc)
            {
                _lc = lc;
                _index = 0;
                // The collection's own array object serves as a sentinel meaning no current
                // element, and Current throws while it is set; _index of -1 marks an empty or
                // finished pass.
                _curentelement = _lc._array;
                if (_lc._size == 0)
                {
                    _index = -1;
                }
            }
            #region IEnumerator Members

            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }
                // With two items, the first call yields slot 0 and sets _index to 1; the second
                // yields slot 1 and, as _index reaches _size, sets it to -1; the third restores
                // the sentinel and returns false. _size is read live, so changes during a pass
                // alter what is visited.
                _curentelement = _lc.GetElement(_index);
                _index++;
                if (_index == _lc._size) { _index = -1; }
                return true;
            }

            public virtual void Reset()
            {
                // Returns to before the first element; an empty collection is marked finished at
                // once.
                if (_lc._size == 0) { _index = -1; }
                else { _index = 0; }
                _curentelement = _lc._array;
            }

            public virtual object Current
            {
                get
                {
                    if (_curentelement == (object)(_lc._array))
                    {
                        // Both branches throw the same exception type, covering a read before
                        // MoveNext and after the pass has ended.
                        if (_index == 0) { throw new InvalidOperationException("Invalid Operation"); }
                        else { throw new InvalidOperationException("Invalid operation"); }

                    }
                    else { return _curentelement; }
                }
            }

            #endregion
        }
        #region 变量定义

        // 数组的最小增长尺寸
        private const int _MinimumGrow = 4;
        // 数组，可以说是集合的底层实现方式
        private Books[] _array;
        // 集合中元素个数
        private int _size;
        // 内部数组的元素的容量
        private int _capacity;

        #endregion
        // 构造函数
        public BooksCollection()
        {
            
            // Create the initial array
            _array = new Books[16];
            // The first write goes to slot 0 of a 16-slot array, which Add doubles and RemoveAt
            // halves.
            _capacity = 0;
            _size = 0;
        }
    }
}
