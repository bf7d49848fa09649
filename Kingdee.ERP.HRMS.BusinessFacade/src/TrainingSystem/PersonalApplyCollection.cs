/*
 * Holds PersonalApply objects in a growable array that starts with 16 slots and keeps items packed
 * from slot 0. It rejects an object already present, compared with ==. _size counts the items, and
 * _capacity is the wrapping position where Add writes next. Add, Insert and RemoveAt keep the two
 * in step, doubling the array when it is full and halving it when the count drops to half the
 * length. The DataTable and IDataReader constructors turn each row's Guid into a PersonalApply
 * through PersonalApply.GetPersonalApply and pass it to Add. The nested enumerator walks slots 0
 * to _size-1 through GetElement.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem {

    public class PersonalApplyCollection : ICollection {
        private const int _MinimumGrow = 4;
        private PersonalApply[] _array;
        /// <summary>
        /// Number of stored items. Count returns it, and the int indexer and the enumerator treat
        /// slots at or beyond it as outside the collection.
        /// </summary>
        private int _size;
        /// <summary>
        /// Not a capacity but the slot index Add writes to next. It advances modulo the array
        /// length, so after all 16 slots fill it wraps to 0, and SetCapacity resets it to _size.
        /// </summary>
        private int _capacity;

        public PersonalApplyCollection() {

            this._array = new PersonalApply[16];
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// Reads the "ID" column of every row as a Guid, and the cast throws if the column holds
        /// DBNull or another type. An object that Add finds already present by == is skipped rather
        /// than raising an error.
        /// </summary>
        public PersonalApplyCollection(DataTable dt) {
            this._array = new PersonalApply[16];
            this._capacity = 0;
            this._size = 0;
            Guid id;
            for (int i = 0; i < dt.Rows.Count; i++) {
                id = (System.Guid)dt.Rows[i]["ID"];
                this.Add(PersonalApply.GetPersonalApply(id));
            }
        }

        /// <summary>
        /// Consumes the reader to its end, taking the Guid from column 0 of each record. The reader
        /// is left open, so closing it stays with the caller.
        /// </summary>
        public PersonalApplyCollection(IDataReader dr) {
            this._array = new PersonalApply[16];
            this._capacity = 0;
            this._size = 0;
            while (dr.Read()) {
                Guid id = dr.GetGuid(0);
                this.Add(PersonalApply.GetPersonalApply(id));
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
        /// Wraps the index modulo the array length, so with 16 slots GetElement(17) returns slot 1.
        /// The enumerator fetches each item through it.
        /// </summary>
        internal PersonalApply GetElement(int i) {
            return this._array[i % this._array.Length];
        }

        public IEnumerator GetEnumerator() {
            return new PersonalApplyCollection.PersonalApplyEnumerator(this);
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

        /// <summary>
        /// Bounds are checked against _size, not the array length, so a slot past the last item is
        /// rejected even though the array has room for it.
        /// </summary>
        public PersonalApply this[int index] {
            get {
                if (index < this._size) {
                    return this._array[index];
                }
                throw new System.Exception("数组越界");
            }
            set {
                throw new System.Exception("To be suplied");
            }
        }

        public PersonalApply this[string itemname] {
            get {
                throw new System.Exception("To be suplied");
            }
            set {
                throw new System.Exception("To be suplied");
            }
        }

        /// <summary>
        /// Returns -1 without storing anything when value == an existing item. Otherwise it returns
        /// the new Count (1 after the first Add), not the item's index. The duplicate scan covers
        /// every slot, so each call costs the full array length.
        /// </summary>
        public int Add(PersonalApply value) {
            foreach (PersonalApply item in this._array) {
                if (item != null && value == item) {
                    return -1;
                }
            }
            // When the array is full it is doubled, e.g. 16 slots to 32. The Length + 4 floor only
            // lifts arrays shorter than 4, which RemoveAt never creates.
            if (this._size == this._array.Length) {
                int newCapacity = this._array.Length * 2;
                if (newCapacity < this._array.Length + 4) {
                    newCapacity = this._array.Length + 4;
                }
                this.SetCapacity(newCapacity);
            }
            // Writes at the tail index, which equals _size here, so items stay packed from slot 0.
            this._array[this._capacity] = value;
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
            return this._size;
        }

        /// <summary>
        /// Copies the items into a fresh array of the given size and sets the tail to _size. A tail
        /// of 0 with items present means the array is full, so the whole array is copied and the
        /// second copy moves 0 elements. Example: 16 full slots with tail 0, grown to 32, copies 16
        /// items and the tail becomes 16.
        /// </summary>
        private void SetCapacity(int capacity) {
            PersonalApply[] destinationArray = new PersonalApply[capacity];
            if (this._size > 0) {
                if (this._capacity > 0) {
                    Array.Copy(this._array, 0, destinationArray, 0, this._size);
                }
                else {
                    Array.Copy(this._array, 0, destinationArray, 0, this._array.Length);
                    Array.Copy(this._array, 0, destinationArray, this._array.Length, this._capacity);
                }
            }
            this._array = destinationArray;
            this._capacity = this._size;
        }

        /// <summary>
        /// A tail of 0 means the array is full or empty, so the whole array is wiped; otherwise the
        /// first _size slots hold every item. Both counters then restart at 0, and the array keeps
        /// its current length.
        /// </summary>
        public void Clear() {
            if (this._capacity > 0) {
                Array.Clear(this._array, 0, this._size);
            }
            else {
                Array.Clear(this._array, 0, this._array.Length);
                Array.Clear(this._array, 0, this._capacity);
            }
            this._capacity = 0;
            this._size = 0;
        }

        /// <summary>
        /// Scans every slot of the array rather than only the first _size, skipping empty slots.
        /// </summary>
        public bool Contains(PersonalApply value) {
            foreach (PersonalApply item in this._array) {
                if (item != null && value == item) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the slot of the first match by ==. This equals its position in the indexer
        /// because items are packed from slot 0, and the result is -1 when the value is absent.
        /// </summary>
        public int IndexOf(PersonalApply value) {
            for (int i = 0; i < this._array.Length; i++) {
                if (this._array[i] != null && value == this._array[i]) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Unlike Add, this rejects null and duplicates by throwing rather than by returning a
        /// code.
        /// </summary>
        public void Insert(int index, PersonalApply value) {
            if (value == null) {
                throw new System.Exception("插入对象不能为空");
            }
            foreach (PersonalApply item in this._array) {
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
            // Shifts every slot from the end down to index one place right and places value at
            // index; e.g. A,B,C inserted at 1 becomes A,value,B,C. The last slot, overwritten
            // first, is free because the growth step above guarantees the array is not full.
            for (int i = this._array.Length - 1; i >= index; i--) {
                if (i != index) {
                    this._array[i] = this._array[i - 1];
                }
                else {
                    this._array[i] = value;
                }
            }
            // Keeps the tail equal to the new _size, so the next Add appends after the shifted
            // items.
            this._capacity = (this._capacity + 1) % this._array.Length;
            this._size++;
        }

        /// <summary>
        /// Ignores null. Only the first slot matching by == is removed, and an absent value leaves
        /// the collection unchanged.
        /// </summary>
        public void Remove(PersonalApply value) {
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
        /// Shifts every slot after index one place left and clears the last slot; e.g. A,B,C with
        /// index 1 leaves A,C.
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
            this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
            this._size--;
            // Shrinks when the count falls to exactly half the length, never below 4 slots. With
            // 32 slots, going from 17 to 16 items reallocates to 16.
            if (this._size == this._array.Length / 2) {
                int newCapacity = this._array.Length / 2;
                if (newCapacity < 4) {
                    newCapacity = 4;
                }
                this.SetCapacity(newCapacity);
            }
        }

        /// <summary>
        /// Stores the collection's current array in _curentelement as a marker meaning no current
        /// item. An _index of -1 means the collection is empty or the walk is exhausted.
        /// </summary>
        public class PersonalApplyEnumerator : IEnumerator {
            private PersonalApplyCollection _lc;
            private int _index;
            private object _curentelement;

            internal PersonalApplyEnumerator(PersonalApplyCollection lc) {
                this._lc = lc;
                this._index = 0;
                this._curentelement = this._lc._array;
                if (this._lc._size == 0) {
                    this._index = -1;
                }
            }

            /// <summary>
            /// Reads the item at _index, then advances. On reaching _size it sets _index to -1 so
            /// the following call reports the end; with 2 items the calls return true, true, false.
            /// </summary>
            public virtual bool MoveNext() {
                if (this._index < 0) {
                    this._curentelement = this._lc._array;
                    return false;
                }
                this._curentelement = this._lc.GetElement(this._index);
                this._index++;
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
                this._curentelement = this._lc._array;
            }

            /// <summary>
            /// Throws InvalidOperationException before the first MoveNext and after the end, both
            /// detected by the array marker.
            /// </summary>
            public virtual object Current {
                get {
                    if (this._curentelement == this._lc._array) {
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
