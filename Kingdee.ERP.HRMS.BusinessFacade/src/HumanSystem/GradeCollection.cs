/*
 * Holds Grade objects in a growable array and implements ICollection with its own enumerator. The
 * reader and table constructors read the first column of each row as a Guid and add a Grade for
 * it. _size counts stored items and _capacity is the next write slot, wrapped modulo the array
 * length. Add, Insert and RemoveAt keep both in step and call SetCapacity to grow or shrink the
 * array. The nested GradeEnumerator walks positions 0 to _size-1 through GetElement and uses the
 * array reference itself to mark "not positioned".
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 行政职务级次类型集合
	/// </summary>
	public class GradeCollection:System.Collections.ICollection
	{
		
		#region 构造

        public GradeCollection()
        {
            // Starts with 16 slots; _capacity here is the next write position, not the array
            // length.
            _array = new Grade[16];
            _capacity = 0;
            _size = 0;
        }

        public GradeCollection(System.Data.IDataReader dr)
        {
            _array = new Grade[16];
            _capacity = 0;
            _size = 0;

            // Reads until the reader is exhausted and then closes it, so the reader is used up by
            // the constructor. Column 0 must hold a Guid, or GetGuid throws.
            while (dr.Read())
            {
                Guid id = dr.GetGuid(0);
                
                Add(new Grade(id));
            }

            dr.Close();
        }
       
        public GradeCollection(System.Data.DataTable dt)
        {
            _array = new Grade[16];
            _capacity = 0;
            _size = 0;

            Guid id;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The unboxing cast needs column 0 to hold a Guid; a DBNull there throws
                // InvalidCastException.
                id = (Guid)dt.Rows[i][0];
                
                this.Add(new Grade(id));
            }
        }

        #endregion

        public GradeCollection Select(string querystring)
        {
            GradeCollection uc = new GradeCollection();

            for(int i=0;i<this.Count;i++)
            {
            }

            throw new Exception("To be suplied");

        }

		#region Properties

        /// <summary>
        /// The smallest number of slots added when the array grows, and the lowest size RemoveAt
        /// shrinks it to.
        /// </summary>
        const int _MinimumGrow = 4;
        private Grade[] _array = null;
        private int _size = 0;
        private int _capacity = 0;

        /// <summary>
        /// Reports _size, the number of stored items, not the array length.
        /// </summary>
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
                return (this);
            }
        }

		#endregion

		#region 方法

        public void CopyTo(System.Array array, int index)
        {
            throw new Exception("To be suplied");
        }


        /// <summary>
        /// Reduces the index modulo the array length, so any non-negative i maps to a slot; the
        /// enumerator passes 0 up to _size-1.
        /// </summary>
        internal Grade GetElement(int i)
        {
            return this._array[i % this._array.Length];
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new GradeEnumerator(this);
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
        /// An index at or above Count throws a localized Exception; a negative index reaches the
        /// array access, which throws IndexOutOfRangeException.
        /// </summary>
        public Grade this[int index]
        {
            get
            {
                if( index < this._size)
                {
                    return this._array[index];
                }
                else 
                    throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("数组越界", "009004026803"));
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        public Grade this[string itemname] 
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
        /// 向集合中添加对象。
        /// </summary>
        /// <param name="value">添加对象</param>
        /// <returns>返回添加后集合大小，目标已在集合中时返回-1</returns>
        public int Add(Grade value)
        {
            // The duplicate scan compares with ==, which is reference equality unless Grade
            // overloads it, and visits every slot, skipping empty ones; a duplicate returns -1 and
            // leaves the collection unchanged.
            foreach( Grade t in this._array)
            {
                if(t != null && value == t)
                {
                    return -1;
                }
            }

            // A full array doubles but always gains at least _MinimumGrow slots: 16 grows to 32,
            // while a 2-slot array would grow to 6.
            if(this._size == this._array.Length)
            {
                int newCapacity = this._array.Length * 2;
                if(newCapacity < this._array.Length + _MinimumGrow)
                {
                    newCapacity = this._array.Length + _MinimumGrow;
                }
                this.SetCapacity(newCapacity);
            }
            // Writes at _capacity, then advances it modulo the length, and the new _size is
            // returned, so the first Add returns 1. For example, with 16 slots and 15 items the
            // 16th goes to slot 15 and _capacity wraps to 0, which is why the full check above
            // runs before the next write.
            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size += 1;

            return this._size;
        }

        /// <summary>
        /// Copies the items to the start of a new array and sets _capacity to _size, so the next
        /// write lands just after the last item. When _capacity is 0 with items present, as in a
        /// full array after wrap, the whole old array is copied; the second copy then has length
        /// _capacity, which is zero, and copies nothing.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            // 改变存储容量
            Grade[] newArray = new Grade[capacity];
            if (this._size > 0)
            {
                if (this._capacity > 0)
                {
                    Array.Copy(this._array, 0, newArray, 0, this._size);
                }
                else
                {
                    Array.Copy(this._array, 0, newArray, 0, this._array.Length);
                    Array.Copy(this._array, 0, newArray, this._array.Length, this._capacity);
                }
            }
            this._array = newArray;
            this._capacity = this._size;

        }

        /// <summary>
        /// 从集合中移除所有项目
        /// </summary>
        public void Clear()
        {
            // Clears only the used slots; when the write position has wrapped to 0 the whole array
            // is cleared instead. Both counters are reset afterwards.
            if(this._capacity > 0)
            {
                Array.Clear(this._array,0,this._size);
            }
            else
            {
                Array.Clear(this._array,0,this._array.Length);
                Array.Clear(this._array,0,this._capacity);
            }
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// 确定某个元素是否在数组中
        /// </summary>
        /// <param name="value">待检查对象</param>
        /// <returns>存在返回True，否则返回False</returns>
        public bool Contains(Grade value)
        {
            // Uses the same == comparison as Add and scans every slot.
            foreach( Grade id in this._array)
            {
                if(id != null && value == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 将检索列表中某个值的第一个匹配项的从零开始的索引
        /// </summary>
        /// <param name="value">查找对象</param>
        /// <returns>返回查找所在对象位置</returns>
        public int IndexOf(Grade value)
        {
            // Unlike Contains, this matches on ID, so a different Grade object with the same ID is
            // found. The result is the array slot, and value must not be null because value.ID is
            // read.
            for(int i = 0;i < this._array.Length; i++)
            {
                if( this._array[i] != null && value.ID == this._array[i].ID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 将元素插入 ArrayList 的特定索引处
        /// </summary>
        /// <param name="index">插入点的索引</param>
        /// <param name="value">插入对象</param>
        public void Insert(int index, Grade value)
        {
            // A null value is rejected before the duplicate scan, which uses == as Add does; a
            // full array grows by the same doubling rule.
            if (value == null)
			{
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空", "009004026805"));
			}
            foreach(Grade id in this._array)
            {
                if( id != null && value == id)
                {
                    throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标在集合中", "009004026806"));
                }
            }
            if(this._size == this._array.Length)
            {
                int newCapacity = this._array.Length * 2;
                if(newCapacity < this._array.Length + _MinimumGrow)
                {
                    newCapacity = this._array.Length + _MinimumGrow;
                }
                this.SetCapacity(newCapacity);
            }

            // Items sit in slots 0 to _size-1, and a full array has already been grown, so the
            // last slot is empty. Each slot from the end down to index moves one place right, and
            // value is written at index; for example, a,b,c with Insert(1,x) gives a,x,b,c.
            for(int i = this._array.Length - 1; i >= index; i--)
            {
                if(i != index)
                {
                    this._array[i]= this._array[i - 1];
                }
                else
                {
                    this._array[i]= value;
                }
            }

            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size += 1;
        }

        /// <summary>
        /// 从 ArrayList 中移除特定对象的第一个匹配项
        /// </summary>
        /// <param name="value">指定对象</param>
        public void Remove(Grade value)
        {
            // A null value is ignored; otherwise the first slot whose Grade has the same ID is
            // removed through RemoveAt.
            if (value == null)
            {
                return;
            }
            for (int i = 0; i < this._array.Length; i++)
            {
                if (this._array[i] != null && value.ID == this._array[i].ID)
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// 移除 ArrayList 的指定索引处的元素
        /// </summary>
        /// <param name="index">指定索引</param>
        public void RemoveAt(int index)
        {
            // Shifts every later slot one place left and empties the last slot, then steps
            // _capacity back by one with wrap-around and decrements _size.
            for(int i = index; i < this._array.Length; i++)
            {
                if(i != this._array.Length - 1)
                {
                    this._array[i] = this._array[i + 1];
                }
                else
                {
                    this._array[i] = null;
                }
            }
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size -= 1;

            // When the count drops to half the array length the array is halved, but never below
            // _MinimumGrow; for example, 32 slots holding 17 items shrink to 16 slots after one
            // removal.
            if (this._size == this._array.Length / 2)
            {
                int newCapacity = this._array.Length / 2; 
                if (newCapacity < _MinimumGrow) 
                { 
                    newCapacity = _MinimumGrow; 
                } 

                this.SetCapacity(newCapacity); 
            }


        }

		#endregion
	
		#region Enumerator

        /// <summary>
        /// Holds a reference to the collection and reads its live fields, so changes made during
        /// enumeration show through; an _index of -1 means no further items.
        /// </summary>
        public class GradeEnumerator : System.Collections.IEnumerator
        {
            GradeCollection _lc = null;
            int _index;
            object _curentelement = null;

            internal GradeEnumerator(GradeCollection lc)
            {
                this._lc = lc;
                this._index = 0;
                // The collection's array reference marks "not positioned"; Current throws while
                // _curentelement still refers to it.
                this._curentelement = this._lc._array;
                if (this._lc._size == 0)
                {
                    this._index = -1;
                }
            }

            /// <summary>
            /// Returns the item at _index and advances. After item _size-1 is returned the index
            /// becomes -1, so the next call restores the marker and returns false; with two items
            /// the calls give true, true, false.
            /// </summary>
            public virtual bool MoveNext()
            {
                if (this._index < 0)
                {
                    this._curentelement = this._lc._array;
                    return false;
                }
                else
                {
                    this._curentelement = this._lc.GetElement(this._index);
                    this._index += 1;
                    if (this._index == this._lc._size)
                    {
                        this._index = -1;
                    }
                }
                return true;
            }

            /// <summary>
            /// Returns to the start, or to the exhausted state for an empty collection, and
            /// restores the not-positioned marker.
            /// </summary>
            public virtual void Reset()
            {
                if (this._lc._size == 0)
                {
                    this._index = -1;
                }
                else
                {
                    this._index = 0;
                }
                this._curentelement = this._lc._array;
            }

            /// <summary>
            /// Both branches throw InvalidOperationException; the index only selects the message
            /// text.
            /// </summary>
            public virtual object Current
            {
                get
                {
                    if (this._curentelement == this._lc._array)
                    {
                        if (this._index == 0)
                        {
                            throw new System.InvalidOperationException("Invalid Operation");
                        }
                        else
                        {
                            throw new System.InvalidOperationException("Invalid operation");
                        }
                    }
                    else
                    {

                        return (this._curentelement);
                    }
                }
            }

        }

		#endregion

    }
}
