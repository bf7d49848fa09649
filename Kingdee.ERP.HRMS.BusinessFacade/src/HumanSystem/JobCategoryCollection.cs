/*
 * Stores JobCategory objects in a growable array and exposes them through ICollection, an integer
 * indexer and a nested enumerator. The IDataReader constructor takes column 0 and the DataTable
 * constructor takes the "ID" column, wrapping each Guid in a new JobCategory that is handed to
 * Add. _array holds the items, _size counts them, and _capacity is the slot Add writes to next,
 * advancing modulo the array length. Add and Insert grow the array through SetCapacity when it is
 * full, and RemoveAt shrinks it when the count falls to half the length. SetCapacity always sets
 * _capacity back to _size.
 */
#region Using Directives

using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 功能说明: 岗位类编码集合.
    /// </summary>
    public class JobCategoryCollection : System.Collections.ICollection, System.Collections.IEnumerable
    {
        /// <summary>
        /// Also the floor when shrinking; the constructors start at 4 * 4 = 16 slots.
        /// </summary>
        private const int _MinimumGrow = 4;	//最小增长量
        private JobCategory[] _array;
        /// <summary>
        /// Item count; Count returns it and the integer indexer rejects indexes at or above it.
        /// </summary>
        private int _size;
        /// <summary>
        /// Next slot Add writes to, kept modulo _array.Length.
        /// </summary>
        private int _capacity;


        public JobCategoryCollection()
        {
            _array = new JobCategory[_MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
        }

        /// <summary>
        /// Reads every remaining row, taking column 0 as a Guid, and closes the reader after Read
        /// returns false.
        /// </summary>
        public JobCategoryCollection(IDataReader dr)
        {
            _array = new JobCategory[_MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
            while (dr.Read())
            {
                Guid _tmpID = dr.GetGuid(0);
                this.Add(new JobCategory(_tmpID));
            }

            dr.Close();
        }

        /// <summary>
        /// Each row needs a column named ID holding a Guid. A missing column makes the DataRow
        /// indexer throw ArgumentException, and any non-Guid value, DBNull included, throws
        /// InvalidCastException.
        /// </summary>
        public JobCategoryCollection(DataTable dt)
        {
            _array = new JobCategory[_MinimumGrow * 4];
            _capacity = 0;
            _size = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid _tmpID = (Guid)dt.Rows[i]["ID"];
                this.Add(new JobCategory(_tmpID));
            }
        }

        public JobCategoryCollection Select(string querystring)
        {
            JobCategoryCollection result = new JobCategoryCollection();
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

        //Returns an enumerator that can iterate through a collection.
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new JobCategoryEnumerator(this);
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
        /// Compares by ID and hands the first matching slot to RemoveAt; a null or absent value is
        /// ignored.
        /// </summary>
        public void Remove(JobCategory value)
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
        /// Moves each later slot one place left and nulls the final slot, so A,B,C minus index 1
        /// gives A,C.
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

            // Moves the write slot back one, so 0 wraps to the last slot.
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size--;

            // At half occupancy the array halves: for example, 32 slots with 16 items shrink to
            // 16, and 8 slots with 4 items shrink to 4, which is also the floor.
            if (this._size == this._array.Length / 2)
            {
                int capacity = this._array.Length / 2;
                if (capacity < _MinimumGrow)
                    capacity = _MinimumGrow;
                SetCapacity(capacity);
            }
        }//RemoveAt

        /// <summary>
        /// Only an index of _size or more gets the resource exception; below that the slot is
        /// returned directly.
        /// </summary>
        public JobCategory this[int index]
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

        public JobCategory this[string itemname]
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
        /// Rejects an item that == says is already present by returning -1; otherwise returns the
        /// count after adding, for example 3 for the third item.
        /// </summary>
        public int Add(JobCategory value)
        {
            //已经在集合里面
            foreach (JobCategory jMember in this._array)
            {
                if (jMember != null && (value ==jMember))
                    return -1;
            }

            //新插入的节点
            if (this._size == this._array.Length)
            {
                // A full 16-slot array grows to 32; the + _MinimumGrow floor only takes over when
                // doubling adds fewer than 4 slots.
                int capacity = this._array.Length * 2;

                if (capacity < this._array.Length + _MinimumGrow)
                    capacity = this._array.Length + _MinimumGrow;
                this.SetCapacity(capacity);
            }

            // Stores at the write slot and then advances it, wrapping to 0 after the last slot.
            this._array[this._capacity] = value;
            //新插入的索引
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;

            return this._size;
        }

        /// <summary>
        /// Allocates the new array, copies existing items, and sets _capacity to _size so the next
        /// Add lands right after them.
        /// </summary>
        private void SetCapacity(int capacity)
        {
            JobCategory[] newarray = new JobCategory[capacity];

            //只有当记录数大于0的时候才需要调整
            if (this._size > 0)
            {
                // When the write slot has wrapped to 0 (the array was full), the else branch
                // copies the whole old array, and the second copy, with length 0, adds nothing.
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
        /// Nulls the first _size slots, or all slots when _capacity is 0, and leaves the array
        /// length unchanged.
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
        /// Uses the == operator over every non-null slot, not only the first _size.
        /// </summary>
        public bool Contains(JobCategory value)
        {
            foreach (JobCategory jMember in this._array)
            {
                if (jMember != null && (value == jMember))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Matches by ID, unlike Contains and Add, which use ==. Because value is dereferenced, a
        /// null value throws NullReferenceException as soon as a non-null slot is reached.
        /// </summary>
        public int IndexOf(JobCategory value)
        {
            for (int i = 0; i < this._array.Length; i++)
            {
                if( this._array[i] != null && value.ID == this._array[i].ID )
                      return i;
            }
            return -1;
        }
        /// <summary>
        /// Throws for a null value, and throws when == finds the item already present.
        /// </summary>
        public void Insert(int index, JobCategory value)
        {
            if (value == null)
                throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));

            foreach (JobCategory jMember in this._array)
            {
                if (jMember != null && value == jMember)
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

            // Moves slots from the end down to index one place right, then places value at index.
            // For example, X,Y in 16 slots with index 0 gives value,X,Y.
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

        //用枚举类JobCategoryEnumerator
        #region IEnumarator

        public class JobCategoryEnumerator : System.Collections.IEnumerator
        {
            /// <summary>
            /// _curentelement holds the collection's _array reference whenever there is no current
            /// item; _index -1 marks the end.
            /// </summary>
            private JobCategoryCollection _lc;
            private int _index;
            private object _curentelement;

            /// <summary>
            /// With no items the enumerator starts at -1, so MoveNext returns false at once.
            /// </summary>
            internal JobCategoryEnumerator(JobCategoryCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement = _lc._array;

                if (_lc._size == 0)
                    _index = -1;
            }

      /// <summary>
      /// Each call returns the slot at _index and advances it. Once _index equals _size it becomes
      /// -1, so with 1 item the first call yields it and the second returns false.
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

      /// <summary>
      /// Restarts at slot 0, or at -1 when empty, and restores the no-current-item marker.
      /// </summary>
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
      /// Throws InvalidOperationException whenever the marker is set, which is the state before the
      /// first MoveNext, after Reset, and after the end.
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
      }
        }

        #endregion

        /// <summary>
        /// For indexes below the array length the modulo leaves i unchanged and this reads that
        /// slot.
        /// </summary>
        internal JobCategory GetElement(int i)
        {
            return this._array[i % this._array.Length];
        }


    }//end class

}//end namespace
