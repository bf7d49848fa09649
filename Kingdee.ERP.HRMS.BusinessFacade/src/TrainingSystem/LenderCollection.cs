/*
 * Keeps a growable list of Lender objects in an array that turns away repeats, exposed through
 * ICollection, an integer indexer and a nested enumerator. Constructors fetch each lender by Guid
 * with Lender.GetLender, from a DataTable's "ID" column or from column 0 of an IDataReader, and
 * store it through Add. Add and Insert double the array when full, RemoveAt shifts items left and
 * shrinks the array when Count reaches half its length, and SetCapacity copies the items into
 * every new array. These members share the array, the count and the next-write slot, and the
 * enumerator reads the live array through GetElement.
 */
#region using

using System;
using System.Collections;
using System.Data;

#endregion


namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 讲师集合类
    /// </summary>
    public class LenderCollection : ICollection
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public LenderCollection
            ()
        {
            // Initial length is 16 slots; the count and the next-write slot both begin at 0.
            _array = new Lender[_MinimumGrow * 4];
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dt"></param>
        public LenderCollection
            (DataTable dt)
        {
            _array = new Lender[_MinimumGrow * 4];
            this._capacity = 0;
            this._size = 0;
            // The "ID" column of each row must unbox to a Guid, and DBNull throws. Each lender
            // passes through Add, so one that Add finds already stored is not added again.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid lenderID = (Guid) dt.Rows[i]["ID"];
                this.Add(Lender.GetLender(lenderID));
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dr"></param>
        public LenderCollection
            (IDataReader dr)
        {
            _array = new Lender[_MinimumGrow * 4];
            this._capacity = 0;
            this._size = 0;
            // Loops until Read returns false, reading column 0 of each record as a Guid; the
            // reader stays open for the caller.
            while (dr.Read())
            {
                Guid lenderID = dr.GetGuid(0);
                this.Add(Lender.GetLender(lenderID));
            }
        }
        #endregion
        #region 属性方法

        #region ICollection 成员

        /// <summary>
        /// Count
        /// </summary>
        public int Count
        {
            get
            {
                // Number of stored lenders, not the array length.
                return this._size;
            }
        }

        /// <summary>
        /// IsSynchronized
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// SyncRoot
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// CopyTo
        /// </summary>
        /// <param name="array">array</param>
        /// <param name="index">index</param>
        public void CopyTo
            (Array array, int index)
        {
            throw new Exception("To be suplied");
        }
        internal Lender GetElement(int i)
        {
            // Wraps the index by the array length, so with 16 slots index 18 reads slot 2.
            return this._array[i % this._array.Length];
        }

        /// <summary>
        /// GetEnumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Each call returns a new enumerator before the first item; it reads the collection
            // live.
            return new LenderEnumerator(this);
        }
        #endregion
        #region IList 成员

        /// <summary>
        /// IsFixedSize
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 索引
        /// </summary>
        /// <param name="index">index</param>
        public Lender this[int index]
        {
            get
            {
                // Only the upper bound is compared with Count; a negative index goes on to the
                // array access and raises the runtime's IndexOutOfRangeException.
                if (index < this._size)
                {
                    return (Lender) this._array[index];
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
        /// 索引= index
        /// </summary>
        /// <param name="itemname">itemname</param>
        public Lender this[string itemname]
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
        /// Add
        /// </summary>
        /// <param name="value">value</param>
        public int Add
            (Lender value)
        {
            // Compares with == against every slot of the array, skipping null ones; a match
            // returns -1 and the lender is not stored, and a null value never matches.
            foreach (Lender item in this._array)
            {
                if (item != null && value == item)
                {
                    return -1;
                }
            }
            // Grows only when full, to twice the length but at least 4 more, e.g. 32 slots become
            // 64.
            if (this._size == this._array.Length)
            {
                int newcapacity = this._array.Length*2;
                if (newcapacity < this._array.Length + _MinimumGrow)
                {
                    newcapacity = this._array.Length + _MinimumGrow;
                }
                this.SetCapacity(newcapacity);
            }
            // Stores at the next-write slot and moves it forward with wraparound; once the array
            // is full it is back at 0 and the next Add grows first. Returns the new Count.
            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1)%this._array.Length;
            this._size++;
            return this._size;
        }
        /// <summary>
        /// Builds an array of the given length, copies the stored lenders to its front, and sets
        /// the next-write slot to Count so new items follow them.
        /// </summary>
        private void SetCapacity(int capacity)
        {

            Lender[] newarray = new Lender[capacity];
            if (this._size > 0)
            {
                // A positive next-write slot means the items fill the first Count slots, which are
                // copied; 0, as left by Add on a full array, copies the entire old array while the
                // second copy is empty.
                if (this._capacity > 0)
                {
                    Array.Copy(this._array, 0, newarray, 0, this._size);
                }
                else
                {
                    Array.Copy(this._array, 0, newarray, 0, this._array.Length);
                    Array.Copy(this._array, 0, newarray, this._array.Length, this._capacity);
                }
            }

            this._array = newarray;
            this._capacity = this._size;
        }

        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            // Uses the same split as SetCapacity: a positive next-write slot nulls the first Count
            // slots, otherwise the whole array; the length is kept.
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
        /// 包含
        /// </summary>
        /// <param name="value">value</param>
        public bool Contains
            (Lender value)
        {
            // Scans all slots with ==; null slots are skipped, so a null argument gives false.
            foreach (Lender item in this._array)
            {
                if (item != null && value == item)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// IndexOf
        /// </summary>
        /// <param name="value">value</param>
        public int IndexOf
            (Lender value)
        {
            // Returns the array slot of the first match, or -1.
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null && value == this._array[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Insert
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="value">value</param>
        public void Insert
            (int index, Lender value)
        {
            // Rejects null and a lender already present, found by == over all slots, before
            // anything changes.
            if (value == null)
            {
                throw new Exception("插入对象不能为空");
            }
            foreach (Lender item in this._array)
            {
                if (item != null && value == item)
                {
                    throw new Exception("目标在集合中");
                }
            }
            // Growth matches Add, leaving a free slot for the shift.
            if (this._size == this._array.Length)
            {
                int newcapacity = this._array.Length*2;
                if (newcapacity < this._array.Length + _MinimumGrow)
                    newcapacity = this._array.Length + _MinimumGrow;
                this.SetCapacity(newcapacity);
            }
            // Moves each slot from the end down to index one place right, then places the value at
            // index; e.g. X,Y with index 0 becomes value,X,Y.
            for (int i = this._array.Length - 1; i >= index; i--)
            {
                if (i != index)
                {
                    this._array[i] = this._array[i - 1];
                }
                else
                {
                    this._array[i] = value;
                }
            }
            // Updates the next-write slot and the count as Add does.
            this._capacity = (this._capacity + 1)%this._array.Length;
            this._size++;
        }

        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="value">value</param>
        public void Remove
            (Lender value)
        {
            // Null is ignored; otherwise the first slot equal by == goes through RemoveAt, and an
            // absent lender changes nothing.
            if (value == null)
            {
                return;
            }
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null && value == this._array[i])
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// RemoveAt
        /// </summary>
        /// <param name="index">索引</param>
        public void RemoveAt
            (int index)
        {
            // Moves every later slot one place left and nulls the last one, e.g. X,Y,Z with index
            // 1 becomes X,Z.
            for (int i = index; i < this._array.Length; i++)
            {
                if (i != this._array.Length - 1)
                {
                    this._array[i] = this._array[i + 1];
                }
                else
                    this._array[i] = null;
            }
            // Moves the next-write slot back one, wrapping from 0 to the last slot.
            this._capacity = (this._capacity - 1 + this._array.Length)%this._array.Length;
            this._size--;
            // Halves the array when Count reaches half its length, keeping at least 4 slots: 8
            // slots holding 5, one removal leaves 4, and the array becomes 4 long and full.
            if (this._size == this._array.Length/2)
            {
                int newcapacity = this._array.Length/2;
                if (newcapacity < _MinimumGrow)
                    newcapacity = _MinimumGrow;
                this.SetCapacity(newcapacity);
            }
        }
        #endregion


        #endregion


        #region 成员变量
        /// <summary>
        /// Backing store; unused slots are null.
        /// </summary>
        private Lender[] _array;
        /// <summary>
        /// Stored lender count, used by Count and the indexer bound.
        /// </summary>
        private int _size;
        /// <summary>
        /// Despite its name, the slot the next Add writes to, kept modulo the array length.
        /// </summary>
        private int _capacity;

        /// <summary>
        /// Growth step and shrink floor; the starting length is four times this.
        /// </summary>
        private const int _MinimumGrow = 4;
        #endregion
        #region 内部枚举使用器

        /// <summary>
        /// LenderEnumerator。
        /// </summary>
        public class LenderEnumerator : IEnumerator
        {

            #region 内部变量
            private LenderCollection _lc;
            private int _index;
            /// <summary>
            /// Current item, or the collection's array itself as a marker meaning none.
            /// </summary>
            private object _curentelement;
            #endregion

            #region 构造函数

            /// <summary>
            /// 一个参数的构造函数
            /// </summary>
            internal LenderEnumerator
                (LenderCollection lc)
            {
                // Begins before the first item with the marker set; an empty collection gets index
                // -1 so MoveNext returns false at once.
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                if (this._lc._size == 0)
                {
                    this._index = -1;
                }
            }
            #endregion

            #region 类方法
            /// <summary>
            /// MoveNext
            /// </summary>
            public virtual bool MoveNext()
            {
                // Index -1 means the end or an empty collection: reset the marker and return
                // false, so Current throws afterwards.
                if (this._index < 0)
                {
                    this._curentelement = this._lc._array;
                    return false;
                }
                // Reads the item at the index, advances, and sets -1 once the index reaches Count;
                // with 2 items the second call returns true and the third false.
                this._curentelement = this._lc.GetElement(this._index);
                this._index++;
                if (this._index == this._lc._size)
                {
                    this._index = -1;
                }
                return true;
            }

            /// <summary>
            /// Reset
            /// </summary>
            public virtual void Reset()
            {
                // Restores the constructor's start state using Count at the time of the call.
                if (this._lc._size == 0)
                    this._index = -1;
                else
                {
                    this._index = 0;
                }
                this._curentelement = this._lc._array;
            }
            #endregion

            #region  类属性
            /// <summary>
            /// Current
            /// </summary>
            public virtual object Current
            {
                get
                {
                    // The marker is present before the first MoveNext, after Reset and past the
                    // end, and each of these throws InvalidOperationException.
                    if (this._curentelement == this._lc._array)
                    {
                        if (this._index == 0)
                        {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        else
                        {
                            throw new InvalidOperationException("Invalid operation");
                        }
                    }
                    else
                        return this._curentelement;
                }
            }
            #endregion

        }
        #endregion

    }
}
