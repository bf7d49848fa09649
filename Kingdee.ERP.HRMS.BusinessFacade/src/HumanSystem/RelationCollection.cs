/*
 * Holds Relation objects in a growable array that callers can index and enumerate like a list. Add
 * writes at a moving write slot and grows the array when it is full; Insert and RemoveAt shift
 * slots and may resize through SetCapacity, which packs the items at the front. The array, _size
 * and the write slot are shared by every member and by the nested enumerator, which reads them
 * live from the collection. Add, Insert and Contains find an existing item with ==, while IndexOf
 * and Remove match on ID.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class RelationCollection : ICollection
    {
        #region 私有变量
        /// <summary>
        /// Least number of slots a full array grows by; the doubling rule already gives more from a
        /// length of 4 up, so this only applies to shorter arrays.
        /// </summary>
        private const int _MinimumGrow = 4;
        private Relation[] _array;
        private int _size;  //number of elements;
        /// <summary>
        /// Slot the next Add writes to, advanced modulo the array length so it wraps to 0 after the
        /// last slot; SetCapacity sets it to _size, and Clear sets it to 0.
        /// </summary>
        private int _capacity;
        #endregion

        #region 构造函数
        public RelationCollection()
        {
            this._array = new Relation[16];
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// Builds one Relation per row from the ID column, which must hold a Guid, since a DBNull
        /// fails the unbox cast; Add's return value is ignored, so a rejected row is dropped
        /// without notice.
        /// </summary>
        public RelationCollection(DataTable dt)
        {
            this._array = new Relation[16];
            this._capacity = 0;
            this._size = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid id = (Guid)dt.Rows[i]["ID"];
                Add(new Relation(id));
            }
        }
        #endregion

        #region ICollection 成员
        /// <summary>
        /// 数组中元素个数
        /// </summary>
        public int Count
        {
            get { return this._size; }
        }

        /// <summary>
        /// 是否同步
        /// </summary>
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

        /// <summary>
        /// 拷贝数组
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }
        #endregion

        #region 私有的辅助方法

        /// <summary>
        /// 枚举中，根据索引号获取数组元素
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        internal Relation GetElement(int i)
        {
            // Wraps the index modulo the array length, so an index equal to the length reads slot
            // 0; the enumerator only passes indexes below _size.
            return this._array[(i) % this._array.Length];
        }
        #endregion

        #region IEnumerable 成员
        public IEnumerator GetEnumerator()
        {
            return new RelationEnumerator(this);
        }
        #endregion

        #region 内部类，数组的枚举

        /// <summary>
        /// Walks the first _size slots from slot 0. Storing the array itself in _curentelement
        /// marks "not positioned" (before the first MoveNext, after Reset, after the end), because
        /// no slot holds the array; _index -1 marks "no more items", which is also the start state
        /// when the collection is empty.
        /// </summary>
        public class RelationEnumerator : IEnumerator
        {
            private RelationCollection _lc;
            private int _index;
            private object _curentelement;

            internal RelationEnumerator(RelationCollection lc)
            {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                if (this._lc._size == 0)
                    this._index = -1;
            }

            public virtual bool MoveNext()
            {
                if (this._index < 0)
                {
                    this._curentelement = this._lc._array;
                    return false;
                }

                this._curentelement = this._lc.GetElement(this._index);
                this._index++;

                // After the last of _size items it flips to -1; e.g. with 3 items MoveNext returns
                // true for slots 0, 1 and 2, and false on the fourth call, which also restores the
                // marker.
                if (this._index == this._lc._size)
                    this._index = -1;

                return true;
            }

            public virtual void Reset()
            {
                if (this._lc._size == 0)
                    this._index = -1;
                else
                    this._index = 0;

                this._curentelement = this._lc._array;
            }

            public virtual object Current
            {
                get
                {
                    // Throws before the first MoveNext and after the end alike; the _index check
                    // only chooses between two messages.
                    if (this._curentelement == this._lc._array)
                    {
                        if (this._index == 0)
                            throw new InvalidOperationException("Invalid Operation");
                        else
                            throw new InvalidOperationException("Invalid operation");
                    }
                    return this._curentelement;
                }
            }
        }
        #endregion

        #region IList 成员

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

        public Relation this[int index]
        {
            get
            {
                // Only the upper bound is checked; a negative index reaches the array and raises
                // its own out-of-range exception.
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

        public Relation this[string relationname]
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
        /// 向数组中增加元素
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(Relation value)
        {
            // Scans every slot, not just the first _size, and returns -1 without adding when value
            // == a stored item.
            foreach (Relation r in this._array)
                if (r != null && value == r)
                    return -1;

            // A full array grows to twice its length, but by at least _MinimumGrow; e.g. 16 slots
            // become 32, and SetCapacity then moves the write slot to just past the items.
            if (this._size == this._array.Length)
            {
                int newcapacity = this._array.Length * 2;
                if (newcapacity < this._array.Length + RelationCollection._MinimumGrow)
                {
                    newcapacity = this._array.Length + RelationCollection._MinimumGrow;
                }
                this.SetCapacity(newcapacity);
            }
            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
            // Returns the new count, not the slot used; the first Add into an empty collection
            // writes slot 0 and returns 1.
            return this._size;
        }

        /// <summary>
        /// 动态分配数组大小
        /// </summary>
        /// <param name="capacity"></param>
        private void SetCapacity(int capacity)
        {
            Relation[] newarray = new Relation[capacity];
            if (this._size > 0)
            {
                if (this._capacity > 0)
                {
                    Array.Copy(this._array, 0, newarray, 0, this._size);
                }
                else
                {
                    // A write slot of 0 with items present means Add wrapped after filling every
                    // slot, so the whole old array is copied; the second copy moves _capacity
                    // items, which is 0 on this branch.
                    Array.Copy(this._array, 0, newarray, 0, this._array.Length);
                    Array.Copy(this._array, 0, newarray, this._array.Length, this._capacity);
                }
            }
            this._array = newarray;
            // Items now sit in slots 0 to _size-1, so the next Add writes right after them; e.g.
            // 16 items grown to 32 slots leave the write slot at 16.
            this._capacity = this._size;

        }

        public void Clear()
        {
            // Same split as SetCapacity: clears the first _size slots, or the whole array when the
            // write slot is 0; the array keeps its length.
            if (this._capacity > 0)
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
        /// 判断对象是否在数组中
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(Relation value)
        {
            foreach (Relation r in this._array)
                if (r != null && value == r)
                    return true;

            return false;
        }

        /// <summary>
        /// 获取对象在数组中的位置
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf(Relation value)
        {
            // Returns the slot of the first item with the same ID, or -1; value must not be null
            // once any slot is filled, because its ID is read.
            for (int i = 0; i < this._array.Length; i++)
            {
                if ((this._array[i] != null) && (value.ID == this._array[i].ID))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 在数组的指定位置插入对象
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void Insert(int index, Relation value)
        {
            // Rejects null and == duplicates with exceptions, where Add reports a duplicate by
            // returning -1.
            if (value == null) throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));

            foreach (Relation r in this._array)
            {
                if (r != null && value == r)
                    throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
            }

            if (this._size == this._array.Length)
            {
                int newcapacity = this._array.Length * 2;
                if (newcapacity < this._array.Length + RelationCollection._MinimumGrow)
                {
                    newcapacity = this._array.Length + RelationCollection._MinimumGrow;
                }
                this.SetCapacity(newcapacity);
            }
            // Moves every slot from the end down to index one place right and puts value at index,
            // overwriting the last slot's old content; e.g. a, b, c, null with Insert(1, x)
            // becomes a, x, b, c.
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

        public void Remove(Relation value)
        {
            // A null value is ignored; otherwise only the first slot whose ID matches is removed,
            // and RemoveAt keeps the rest packed by shifting left.
            if (value == null)
                return;
            for (int i = 0; i < this._array.Length; i++)
            {
                if ((this._array[i] != null) && (value.ID == this._array[i].ID))
                {
                    this.RemoveAt(i);
                    return;
                }
            }

        }

        public void RemoveAt(int index)
        {
            for (int i = index; i < this._array.Length; i++)
            {
                if (i != this._array.Length - 1)
                    this._array[i] = this._array[i + 1];
                else
                    this._array[i] = null;
            }
            // Steps the write slot back one, adding the length first so 0 wraps to the last slot;
            // e.g. 0 with 16 slots becomes 15.
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size--;
            // Shrinks when the count falls to exactly half the length, to half that length but at
            // least 4 slots; e.g. 16 slots holding 8 become 8 full slots, so the next Add doubles
            // back to 16.
            if (this._size == this._array.Length / 2)
            {
                int newcapacity = this._array.Length / 2;
                if (newcapacity < 4) newcapacity = 4;
                this.SetCapacity(newcapacity);
            }
        }

        #endregion

        #region IStateManager 成员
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
