/*
 * Holds Suggestion objects in an array that starts with 16 slots and grows when full. It grows to
 * twice its length, or by _MinimumGrow if that is larger. The DataTable and IDataReader
 * constructors fill it by looking up each row's Guid through Suggestion.GetSuggestion. _size
 * counts the stored items, and _capacity is the slot Add writes to next, kept in range modulo the
 * array length. SetCapacity reallocates and resets _capacity to _size. Add and Insert reject a
 * value already present (compared with ==), RemoveAt shifts later items down and halves the array
 * when it drops to half full, and SuggestionEnumerator walks indexes 0 to _size-1.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using System.Web;
using System.Web.SessionState;
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// SuggestionCollection 的摘要说明，
    /// 这是一个定长数组结构的集合，如果超出了最大容量，那以前的旧数据将被覆盖
	/// </summary>
    public class SuggestionCollection : ICollection
    {

        #region field

        /// <summary>
        /// Smallest growth step for Add and Insert, and the smallest length RemoveAt will shrink
        /// the array to.
        /// </summary>
        private const int _MinimumGrow = 4;
        private Suggestion[] _array;

        /// <summary>
        /// _size is the number of stored items. _capacity holds the array index the next Add writes
        /// to.
        /// </summary>
        private int _size;
        private int _capacity;

        #endregion


        #region constructor
        public SuggestionCollection()
        {

            _array = new Suggestion[16];
            _capacity = 0;
            _size = 0;

        }


        public SuggestionCollection(DataTable dt)
        {
            _array = new Suggestion[16];
            _capacity = 0;
            _size = 0;
			Guid SuggestionID;
			for(int i=0;i<dt.Rows.Count;i++)
            {
                // The ID column must hold a Guid; the unboxing cast throws InvalidCastException
                // for DBNull. A duplicate lookup result is skipped, because Add returns -1 for it.
                SuggestionID = (Guid)dt.Rows[i]["ID"];
				this.Add(Suggestion.GetSuggestion(SuggestionID));
            }

        }

		public SuggestionCollection(IDataReader dr)
        {
            _array = new Suggestion[16];
            _capacity = 0;
            _size = 0;
			while(dr.Read())
			{
				// Only column 0 of each reader row is read, as a Guid. The reader is read to the
				// end but not closed here.
				Guid id = dr.GetGuid(0);
				this.Add(Suggestion.GetSuggestion(id));
			}
        }



        #endregion

        #region property

        public int Count
        {
            get { return _size; }
        }

        public bool IsSynchronized
        {

            get { return false; }
        }

        public Object SyncRoot
        {

            get
            {
                return this;
            }

        }
        public void CopyTo(Array array, int index)
        {

            throw (new Exception("To be suplied"));
        }




        internal Suggestion GetElement(int i)
        {

            // The index is taken modulo the array length, so it never goes past the end of the
            // array.
            return (_array[i % _array.Length]);

        }


        public IEnumerator GetEnumerator()
        {
            return new SuggestionEnumerator(this);
        }


        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public Suggestion this[int index]
        {

            get
            {
                // Only the upper bound against _size is checked. A negative index reaches the
                // array access and throws IndexOutOfRangeException there.
                if (index < _size)
                {
                    return _array[index];
                }
                else
                {
                    throw (new Exception("数组越界"));
                }
            }
            set { throw (new Exception("To be suplied")); }
        }


        public Suggestion this[string itemname]
        {
            get { throw (new Exception("To be suplied")); }
            set { throw (new Exception("To be suplied")); }
        }


        #endregion

        #region 公用方法

        #region 增加了 index 边界的判断
        public int Add(Suggestion value)
        {

            int newcapacity;

            // Scans every slot, including empty ones, and returns -1 without adding if a stored
            // item == value. A null value never matches here, so it is stored.
            foreach (Suggestion obj in _array)
                if ((obj != null) && (value == obj))
                    return -1;

            // Growth example: 16 items in 16 slots gives 32, which is not below 16 + 4, so
            // SetCapacity(32) runs before the store.
            if (_size == _array.Length)
            {
                newcapacity = _array.Length * 2;
                if (newcapacity < (_array.Length + _MinimumGrow))
                    newcapacity = _array.Length + _MinimumGrow;
                SetCapacity(newcapacity);
            }
            _array[_capacity] = value;
            // The write slot advances and wraps. For example, storing at slot 3 moves _capacity to
            // 4, and filling slot 15 of 16 wraps it to 0.
            _capacity = ++_capacity % _array.Length;
            _size++;
            return _size;
        }

        private void SetCapacity(int capacity)
        {

            // Copies the first _size items into an array of the new length, then sets _capacity to
            // _size so the next write lands right after them. When items exist but _capacity is 0,
            // as when the old array filled exactly, the whole old array is copied instead.
            Suggestion[] newpatch = new Suggestion[capacity];
            if (_size > 0)
            {
                if (_capacity > 0)
                {
                    Array.Copy(_array, 0, newpatch, 0, _size);
                }
                else
                {

                    Array.Copy(_array, 0, newpatch, 0, _array.Length);
                    Array.Copy(_array, 0, newpatch, _array.Length, _capacity);
                }
            }
            // Assigning the new patch.
            _array = newpatch;
            // Reassigning the capacity.
            _capacity = _size;
        }

        public void Clear()
        {
            // Nulls the used slots and resets both counters. The array keeps its current length.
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

        public bool Contains(Suggestion value)
        {

            foreach (Suggestion obj in _array)
                if ((obj != null) && (value == obj))
                    return true;

            return false;
        }

        public int IndexOf(Suggestion value)
        {

            // Returns the array slot of the first item == value, or -1 when there is none.
            for (int t = 0; t < _array.Length; t++)
            {

                if (_array[t] != null && value == _array[t])
                {

                    return t;
                }
            }

            return -1;
        }



        public void Insert(int index, Suggestion value)
        {
            // Null and already-present values throw. After growing when full, the loop runs from
            // the top slot down to index, copying each slot from the one below it and then placing
            // value at index.
            if (value == null)
            {
                throw (new Exception("插入对象不能为空"));
            }

            foreach (Suggestion obj in _array)
                if ((obj != null) && (value == obj))
                {
                    throw (new Exception("目标在集合中"));

                }
            int newcapacity;
            if (_size == _array.Length)
            {
                newcapacity = _array.Length * 2;
                if (newcapacity < (_array.Length + _MinimumGrow))
                    newcapacity = _array.Length + _MinimumGrow;
                SetCapacity(newcapacity);
            }
            // Items from index onward shift up one slot and value goes at index.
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

            _capacity = ++_capacity % _array.Length;
            _size++;



        }


        public void Remove(Suggestion value)
        {

            // A null value is ignored. Otherwise the first matching slot is removed through
            // RemoveAt, and no match leaves the collection unchanged.
            if (value == null)
            {
                return;
            }

            //Lookup for the object.

            for (int t = 0; t < _array.Length; t++)
            {

                if (_array[t] != null && value == _array[t])
                {
                    this.RemoveAt(t);
                    return;
                }
            }


            return;
        }

        public void RemoveAt(int index)
        {

            // Shifts every later slot down one and nulls the last slot. The write slot then steps
            // back with wraparound: with 16 slots, (0 - 1 + 16) % 16 = 15.
            for (int i = index; i < _array.Length; i++)
            {
                if (i != _array.Length - 1) _array[i] = _array[i + 1];
                else
                    _array[i] = null;
            }

            _capacity = (--_capacity + _array.Length) % _array.Length;
            _size--;

            // Shrinking example: 32 slots holding 17 items, after one removal 16 remain, which is
            // half of 32, so the array is reallocated to 16 slots.
            if (_size == _array.Length / 2)
            {
                int newcapacity = _array.Length / 2;
                if (newcapacity < _MinimumGrow) newcapacity = _MinimumGrow;
                SetCapacity(newcapacity);
            }


        }
        #endregion



        #endregion



        #region Enumerator


        /// <summary>
        /// Reads the collection's fields live rather than from a snapshot. Setting _curentelement
        /// to the collection's array object marks the state before the first or after the last
        /// element, in which Current throws InvalidOperationException.
        /// </summary>
        public class SuggestionEnumerator : IEnumerator
        {
            SuggestionCollection _lc;
            int _index;
            object _curentelement;

            internal SuggestionEnumerator(SuggestionCollection lc)
            {
                _lc = lc;
                _index = 0;
                _curentelement = _lc._array;
                if (_lc._size == 0)
                    _index = -1;
            }

            public virtual bool MoveNext()
            {

                // An _index of -1 means finished. After the element at _size-1 is returned, _index
                // is set to -1, so the next call returns false and restores the marker.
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

            public virtual void Reset()
            {

                // Restores the starting state: index 0, or -1 when the collection is empty, with
                // the marker set so Current throws until MoveNext runs.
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
                    if (_curentelement == _lc._array)
                    {
                        if (_index == 0)
                            throw (new InvalidOperationException("Invalid Operation"));
                        else
                            throw (new InvalidOperationException("Invalid operation"));
                    }
                    return _curentelement;

                }
            }



        }

        #endregion



    }
}
