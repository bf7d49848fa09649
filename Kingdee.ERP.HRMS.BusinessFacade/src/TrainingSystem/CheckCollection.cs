/*
 * Keeps Check wrappers in an array that grows and shrinks with the item count, filled from the
 * "ID" column of a DataTable or from column 0 of a data reader through Check.GetCheck. Add writes
 * at the _capacity slot and moves it forward modulo the array length, while RemoveAt shifts later
 * slots left and moves it back. Any resize goes through SetCapacity, which copies items to the
 * front of a new array and sets _capacity to _size. The nested enumerator reads positions 0 to
 * _size-1 through GetElement, and Current tells a missing item apart by comparing against the
 * array reference.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem {

    /// <summary>
    /// Same structure as PersonalApplyCollection but holds checks: no duplicate references,
    /// _capacity is the next write slot, _size is the count.
    /// </summary>
    public class CheckCollection : ICollection {
        private const int _MinimumGrow = 4;
        private Check[] _array;
        /// <summary>
        /// Bounds the int indexer and the enumerator, and decides when Add or Insert must grow and
        /// when RemoveAt shrinks.
        /// </summary>
        private int _size;
        private int _capacity;

        public CheckCollection() {

            // Starts with 16 slots, with the write slot and the count at 0.
            this._array = new Check[16];
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// Each row's "ID" Guid becomes a check wrapper through Check.GetCheck.
        /// </summary>
        public CheckCollection(DataTable dt) {
            this._array = new Check[16];
            this._capacity = 0;
            this._size = 0;
            Guid id;
            for (int i = 0; i < dt.Rows.Count; i++) {
                // The cast throws if a row holds DBNull or a non-Guid value, and a row that Add
                // turns down leaves the count unchanged.
                id = (System.Guid)dt.Rows[i]["ID"];
                this.Add(Check.GetCheck(id));
            }
        }

        /// <summary>
        /// Takes the Guid in column 0 of every row the reader returns.
        /// </summary>
        public CheckCollection(IDataReader dr) {
            this._array = new Check[16];
            this._capacity = 0;
            this._size = 0;
            while (dr.Read()) {
                // The reader is read to its end but not closed here, so the caller still owns it.
                Guid id = dr.GetGuid(0);
                this.Add(Check.GetCheck(id));
            }
        }

        public int Count {
            get {
                return this._size;
            }
        }

        public bool IsSynchronized {
            get {
                return false;
            }
        }

        public object SyncRoot {
            get {
                return this;
            }
        }

        public void CopyTo(Array array, int index) {
            throw new System.Exception("To be suplied");
        }

        /// <summary>
        /// Wraps the index by the array length.
        /// </summary>
        internal Check GetElement(int i) {
            // With 16 slots, GetElement(16) returns slot 0 and GetElement(17) returns slot 1.
            return this._array[i % this._array.Length];
        }

        public IEnumerator GetEnumerator() {
            return new CheckCollection.CheckEnumerator(this);
        }

        public bool IsFixedSize {
            get {
                return false;
            }
        }

        public bool IsReadOnly {
            get {
                return false;
            }
        }

        public Check this[int index] {
            get {
                // Only the upper bound is tested, so a negative index reaches the array access,
                // which throws IndexOutOfRangeException.
                if (index < this._size) {
                    return this._array[index];
                }
                throw new System.Exception("数组越界");
            }
            set {
                throw new System.Exception("To be suplied");
            }
        }

        public Check this[string itemname] {
            get {
                throw new System.Exception("To be suplied");
            }
            set {
                throw new System.Exception("To be suplied");
            }
        }

        /// <summary>
        /// Returns -1 for a reference that is already held; otherwise returns the count after
        /// adding.
        /// </summary>
        public int Add(Check value) {
            // Scans every slot, empty ones too, so each Add costs the full array length.
            foreach (Check item in this._array) {
                if (item != null && value == item) {
                    return -1;
                }
            }
            // Growth happens only when every slot is taken, and always before the write.
            if (this._size == this._array.Length) {
                // Doubles the length, adding at least 4 slots; 16 becomes 32.
                int newCapacity = this._array.Length * 2;
                if (newCapacity < this._array.Length + 4) {
                    newCapacity = this._array.Length + 4;
                }
                this.SetCapacity(newCapacity);
            }
            // Trace: on a new collection the 16th Add writes slot 15 and wraps _capacity to
            // (15+1)%16 = 0. The 17th Add sees _size 16, calls SetCapacity(32), which sets
            // _capacity to 16, and the item lands in slot 16.
            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
            return this._size;
        }

        /// <summary>
        /// Moves the held items into an array of the new size and sets the write slot to the count.
        /// </summary>
        private void SetCapacity(int capacity) {
            Check[] destinationArray = new Check[capacity];
            // With nothing held, the new array starts out all null.
            if (this._size > 0) {
                if (this._capacity > 0) {
                    Array.Copy(this._array, 0, destinationArray, 0, this._size);
                }
                else {
                    // Taken when the write slot has wrapped to 0, as after filling all 16 slots.
                    // The whole old array is copied, and the second copy moves 0 items.
                    Array.Copy(this._array, 0, destinationArray, 0, this._array.Length);
                    Array.Copy(this._array, 0, destinationArray, this._array.Length, this._capacity);
                }
            }
            this._array = destinationArray;
            // After the copy the items sit in slots 0 to _size-1, so the next write goes just
            // after them.
            this._capacity = this._size;
        }

        public void Clear() {
            // With the write slot past 0, only the first _size slots are nulled. When it has
            // wrapped to 0, the whole array is nulled.
            if (this._capacity > 0) {
                Array.Clear(this._array, 0, this._size);
            }
            else {
                Array.Clear(this._array, 0, this._array.Length);
                Array.Clear(this._array, 0, this._capacity);
            }
            // The array keeps its current length; only the slots and the counters are reset.
            this._capacity = 0;
            this._size = 0;
        }

        public bool Contains(Check value) {
            // Stops at the first match and returns false for null, since empty slots are skipped.
            foreach (Check item in this._array) {
                if (item != null && value == item) {
                    return true;
                }
            }
            return false;
        }

        public int IndexOf(Check value) {
            // Returns the raw slot number, which is also the position the int indexer accepts.
            for (int i = 0; i < this._array.Length; i++) {
                if (this._array[i] != null && value == this._array[i]) {
                    return i;
                }
            }
            return -1;
        }

        public void Insert(int index, Check value) {
            // Unlike Add, a null value is refused here, and a duplicate throws instead of
            // returning -1.
            if (value == null) {
                throw new System.Exception("插入对象不能为空");
            }
            foreach (Check item in this._array) {
                if (item != null && value == item) {
                    throw new System.Exception("目标在集合中");
                }
            }
            if (this._size == this._array.Length) {
                int newCapacity = this._array.Length * 2;
                if (newCapacity < this._array.Length + 4) {
                    newCapacity = this._array.Length + 4;
                }
                this.SetCapacity(newCapacity);
            }
            // Walks down from the last slot to index, copying each slot from its left neighbour,
            // then stores value at index. With 16 slots and index 2, slots 15 to 3 take the items
            // of 14 to 2, and whatever sat in slot 15 is overwritten.
            for (int i = this._array.Length - 1; i >= index; i--) {
                if (i != index) {
                    this._array[i] = this._array[i - 1];
                }
                else {
                    this._array[i] = value;
                }
            }
            // Moves the write slot and the count forward exactly as Add does.
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
        }

        public void Remove(Check value) {
            // A null value, or one that is not held, leaves the collection unchanged.
            if (value == null) {
                return;
            }
            for (int i = 0; i < this._array.Length; i++) {
                if (this._array[i] != null && value == this._array[i]) {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Shifts later slots left and nulls the last one.
        /// </summary>
        public void RemoveAt(int index) {
            for (int i = index; i < this._array.Length; i++) {
                if (i != this._array.Length - 1) {
                    this._array[i] = this._array[i + 1];
                }
                else {
                    this._array[i] = null;
                }
            }
            // Moves the write slot back by one and wraps below zero: with 16 slots, 0 becomes 15.
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size--;
            // Halves the array when the count reaches half the length, with a floor of 4 slots.
            if (this._size == this._array.Length / 2) {
                // With 8 slots and 4 items left the array shrinks to 4. With 4 slots and 2 items
                // it would shrink to 2, which is raised back to 4.
                int newCapacity = this._array.Length / 2;
                if (newCapacity < 4) {
                    newCapacity = 4;
                }
                this.SetCapacity(newCapacity);
            }
        }

        /// <summary>
        /// The collection's array reference marks "no current element", and an index of -1 marks
        /// the end.
        /// </summary>
        public class CheckEnumerator : IEnumerator {
            private CheckCollection _lc;
            /// <summary>
            /// The next position to read, or -1 once nothing is left.
            /// </summary>
            private int _index;
            /// <summary>
            /// Holds the item last returned, or the collection's array as a no-item marker.
            /// </summary>
            private object _curentelement;

            internal CheckEnumerator(CheckCollection lc) {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                // An empty collection starts at the end, so the first MoveNext returns false.
                if (this._lc._size == 0) {
                    this._index = -1;
                }
            }

            public virtual bool MoveNext() {
                if (this._index < 0) {
                    this._curentelement = this._lc._array;
                    return false;
                }
                this._curentelement = this._lc.GetElement(this._index);
                this._index++;
                // Once the last position has been read, _index becomes -1, so the next MoveNext
                // returns false and sets the marker again.
                if (this._index == this._lc._size) {
                    this._index = -1;
                }
                return true;
            }

            public virtual void Reset() {
                if (this._lc._size == 0) {
                    this._index = -1;
                }
                else {
                    this._index = 0;
                }
                // Resets to the marker, so Current throws until the next MoveNext.
                this._curentelement = this._lc._array;
            }

            /// <summary>
            /// Throws before the first MoveNext and after the last item.
            /// </summary>
            public virtual object Current {
                get {
                    if (this._curentelement == this._lc._array) {
                        // Both branches throw InvalidOperationException; _index only chooses
                        // between the two messages.
                        if (this._index == 0) {
                            throw new InvalidOperationException("Invalid Operation");
                        }
                        throw new InvalidOperationException("Invalid operation");
                    }
                    return this._curentelement;
                }
            }
        }
    }
}
