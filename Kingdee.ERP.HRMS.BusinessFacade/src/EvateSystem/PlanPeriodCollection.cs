/*
 * Keeps PlanPeriod objects in an array that starts at 16 slots, loaded from a DataTable's ID
 * column or a reader's column 0 through PlanPeriod.GetPlanPeriod. _size counts the items, and
 * _capacity is the slot Add writes next, advanced modulo the array length. Add and Insert grow the
 * array when it is full and RemoveAt shrinks it when it becomes half full, with SetCapacity
 * copying items into the new array. Items are compared with ==, and a duplicate is refused by both
 * Add and Insert. The nested PlanPeriodEnumerator walks the first _size slots through GetElement.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml.Schema;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;

using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    public class PlanPeriodCollection:ICollection
    {
        /// <summary>
        /// Used as a floor for the grown length and as the smallest length after a shrink.
        /// </summary>
        private const int _MinimumGrow = 4;

        private PlanPeriod[] _array;
        /// <summary>
        /// Next write slot for Add; it wraps to 0 when the array is exactly full.
        /// </summary>
        private int _size;
        private int _capacity;
        public PlanPeriodCollection()
        {
            _array =new PlanPeriod[16];
            _capacity=0;
            _size=0;
           
        }
        public PlanPeriodCollection(DataTable dt)
        {
            _array =new PlanPeriod[16];
            _capacity=0;
            _size=0;
            Guid ID;
            for(int i=0;i<dt.Rows.Count;i++)
            {
                ID=(Guid)dt.Rows[i]["ID"];
                this.Add(PlanPeriod.GetPlanPeriod(ID));
            }
           
        }

        public PlanPeriodCollection(IDataReader dr)
        {
            _array=new PlanPeriod[16];
            _capacity=0;
            _size=0;
            while(dr.Read())
            {
                
                Guid id = dr.GetGuid(0);
                this.Add(PlanPeriod.GetPlanPeriod(id));
            }
        }

        #region ICollection Members

        public int Count
        {
            get
            {
               return _size;
            }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            throw new Exception("To be suplied");
        }

        internal PlanPeriod GetElement(int i)
        {
            // The index is taken modulo the array length, so any non-negative index maps to a
            // slot.
            return (_array[i%_array.Length]);
        }

        public IEnumerator GetEnumerator()
        {
            return new PlanPeriodCollection.PlanPeriodEnumerator(this);
        }

        #endregion



        #region IList Members

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public PlanPeriod this[int index]
        {
            get
            {
                // A negative index gets past this check, and the array access then throws
                // IndexOutOfRangeException.
                if(index < _size)
                    return (PlanPeriod)(_array[index]);
                else
                    throw new Exception(HRResource.GetResource("数组越界","009004026803"));
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        public PlanPeriod this[string itemname]
        {
            get{ throw new Exception("To be suplied");}
            set{throw new Exception("To be suplied");}
        }

        public int Add(PlanPeriod value)
        {
            // A duplicate makes Add return -1 without storing it; on success the new count is
            // returned, not the slot index.
            foreach(PlanPeriod obj in _array)
            {
                if(obj != null)
                {
                   if (value == obj)
                        return -1;
                }
            }

            if (_size == _array.Length)
            {
                //如果当前的数组长度已经达到上限，扩充数据

                Int32 i = _array.Length * 2;
 
                // For a 16-slot array the new length is 32; doubling stays at or above length+4
                // for any length of 4 or more.
                if (i < _array.Length + _MinimumGrow)
                {
                    i = _array.Length + _MinimumGrow;
                }

                SetCapacity(i);
            }

            // Trace: after 16 Adds _capacity is (15+1)%16 = 0; the 17th Add grows the array to 32,
            // SetCapacity sets _capacity to 16, and the item lands in slot 16.
            _array[_capacity] = value;
            _capacity = (_capacity + 1) % _array.Length;
            _size++;

            return _size;  
 
        }      
        private void SetCapacity(Int32 capacity)
        {
            PlanPeriod[] objecTemp = new PlanPeriod[capacity];

            // When _capacity is 0 the array was exactly full, so every slot is copied; otherwise
            // the first _size slots are.
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, objecTemp, 0, _size);
                }
                else
                {
                    Array.Copy(_array, 0, objecTemp, 0, _array.Length);
                    Array.Copy(_array, 0, objecTemp, _array.Length, _capacity);
                }
            }

            _array = objecTemp;
            // The next write goes right after the last copied item.
            _capacity = _size;
        }
    

        public void Clear()
        {
            if (_capacity > 0)
            {
                Array.Clear(_array, 0, _size);
            }
            else
            {
                // This branch runs when the write slot has wrapped to 0, and it clears every slot.
                Array.Clear(_array, 0, _array.Length);
                Array.Clear(_array, 0, _capacity);
            }
            _capacity = 0;
            _size = 0;
        }

        public bool Contains(PlanPeriod value)
        {
            // The scan covers every slot, skipping nulls, so its cost grows with the array length
            // rather than the count.
            foreach (PlanPeriod obj in _array)
            {
                if(obj != null)
                {
                    if (value == obj)
                        return true;
                }
            }
            return false;
      
        }

        public Int32 IndexOf(PlanPeriod value)
        {
            for(int i=0;i<_array.Length;i++)
            {
                if(_array[i] != null)
                    if(value == _array[i])
                        return i;
            }

            // The result is a slot position, and -1 means no slot holds the value.
            return -1;

        }



        /// <summary> 
        /// 在此集合的指定索引处插入一个项。
        /// </summary> 
        /// <param name="index">插入位置的索引。</param>
        public void Insert(Int32 index, PlanPeriod value)
        {
            if (value == null)
            {
                throw new Exception(HRResource.GetResource("插入对象不能为空","009004026805"));
            }
            foreach (PlanPeriod obj in _array)
            {
                if (obj != null)
                {
                    if (value == obj)
                        throw new Exception(HRResource.GetResource("目标在集合中","009004026806"));
                }
            }
            if (_size == _array.Length)
            {
                //如果当前的数组长度已经达到上限，扩充数据

                Int32 i = _array.Length * 2;

                if (i < _array.Length + _MinimumGrow)
                {
                    i = _array.Length + _MinimumGrow;
                }

                SetCapacity(i);
            }

            // Items move up one slot from the top of the array down to index, and value goes into
            // slot index; inserting X at 1 into A,B,C gives A,X,B,C.
            for (int i = _array.Length - 1; i >= index; i--)
            {
                if(i != index)
                    _array[i] = _array[i - 1];
                else
                    _array[i] = value;
            }

            _capacity = (_capacity + 1) % _array.Length;
            _size++;

        }

        public void Remove(PlanPeriod value)
        {
            if (value == null)
                return;

            // Only the first matching slot is removed; a null value or a missing one leaves the
            // collection unchanged.
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != null)
                {
                    if (value == _array[i])
                    {
                        RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary> 
        /// 移除此集合的指定索引处的项。
        /// </summary> 
        /// <param name="index">要移除项的索引。</param>
        public void RemoveAt(Int32 index)
        {
            // Later slots move down one place and the last slot is set to null.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1)
                    _array[i] = _array[i + 1];
                else
                    _array[i] = null;
            }

            _capacity = (_capacity - 1 + _array.Length) % _array.Length;
            _size--;

            // With 32 slots, a removal that leaves 16 items shrinks the array to 16, never below
            // _MinimumGrow.
            if (_size == _array.Length / 2)
            {
                Int32 i = _array.Length / 2;

                if (i < _MinimumGrow)
                {
                    i = _MinimumGrow;
                }

                SetCapacity(i);
            }
        }

        
        #endregion

        public class PlanPeriodEnumerator : IEnumerator
        {
            private PlanPeriodCollection _lc;
            private int _index;
            /// <summary>
            /// Holds the collection's own array reference as a marker for no current item, which
            /// Current rejects.
            /// </summary>
            private object _curentelement;

            internal PlanPeriodEnumerator(PlanPeriodCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement =_lc._array;
                // An index of -1 means there is nothing left to read, so an empty collection
                // starts out finished.
                if (_lc._size == 0)
                    _index = -1;
            }

            public virtual bool MoveNext()
            {
                if (_index < 0)
                {
                    _curentelement = _lc._array;
                    return false;
                }

                // With 2 items the first two calls return items 0 and 1, the second sets the index
                // to -1, and the third returns false and restores the marker.
                _curentelement = _lc.GetElement(_index);
                _index++;
                if (_index == _lc._size)
                    _index = -1;

                return true;
            }

            public virtual void Reset()
            {
                if (_lc._size == 0)
                    _index = -1;
                else
                    _index = 0;
                _curentelement = _lc._array;
            }

            public virtual Object Current
            {
                get
                {
                    // This throws both before the first MoveNext and after MoveNext has returned
                    // false.
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                            throw new InvalidOperationException("Invalid Operation");
                        else
                            throw new InvalidOperationException("Invalid operation");
                            
                    }
                   
                    return (_curentelement);
                }
            }
        }
    }
}
