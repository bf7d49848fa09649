/*
 * A growable, strongly typed list of Accessory items that implements IList. It keeps an array that
 * doubles in size when full, plus a count of used slots. Each change to the items bumps a version
 * number, and the nested enumerator compares it on every MoveNext, so changing the list during
 * enumeration throws. The untyped IList, ICollection and IEnumerable members cast their arguments
 * and forward to the typed ones. Synchronized and ReadOnly return nested wrapper subclasses that
 * hold a reference to the original list and forward to it: one locks most calls on its SyncRoot,
 * the other throws NotSupportedException on every change. A constructor also fills the list from a
 * DataTable, one Accessory per row.
 */
#region Type Information
#region Namespaces
using System;
using System.Collections;
using System.Data;
#endregion
#endregion
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    [Serializable]
    public class AccessoryCollection: IList,ICloneable
    {
        #region Class Members

        /// <summary>
        /// Starting size for the default constructor, after Clear, and when growing from an empty
        /// array.
        /// </summary>
        private const int DEFAULT_CAPACITY = 16;
        /// <summary>
        /// Only the first m_count slots hold items; the remaining slots are spare capacity.
        /// </summary>
        private Accessory[] m_array;
        private int m_count = 0;
        /// <summary>
        /// Incremented by every change to the items. Enumerators copy it when created and compare
        /// against it to detect changes.
        /// </summary>
        private int m_version = 0;
        #endregion

        #region Static Members

        public static AccessoryCollection Synchronized(AccessoryCollection list)
        {
            if(list == null)
                throw new ArgumentNullException("list");

            // The wrapper shares the list's SyncRoot, so code that locks that object and calls
            // through the wrapper exclude each other.
            return new SyncAccessoryCollection(list);
        }

        public static AccessoryCollection ReadOnly(AccessoryCollection list)
        {
            if(list == null)
                throw new ArgumentNullException("list");

            // Changes made through the original list remain visible through the wrapper, which
            // keeps a reference rather than a copy.
            return new ReadOnlyAccessoryCollection(list);
        }
        #endregion


        #region Constuctors

        public AccessoryCollection()
        {
            m_array = new Accessory[DEFAULT_CAPACITY];
        }
        /// <summary>
        /// A capacity of zero is allowed; the first Add then grows the array to DEFAULT_CAPACITY.
        /// </summary>
        public AccessoryCollection(int capacity)
        {
            m_array = new Accessory[capacity];
        }
            
        public AccessoryCollection(AccessoryCollection c)
        {
            // Sized exactly to the source. For an empty source the array has length zero until
            // something is added.
            m_array = new Accessory[c.Count];
            AddRange(c);
        }
        public AccessoryCollection(Accessory[] a)
        {
            m_array = new Accessory[a.Length];
            AddRange(a);
        }
        
		/// <summary>
		/// Presizes the array to the row count, so the loop adds each row without growing.
		/// </summary>
		public AccessoryCollection(DataTable table): this(table.Rows.Count)
		{
			foreach(DataRow row in table.Rows)
			{
				this.Add(new Accessory(row) );
			}
		}
		#endregion

        #region Type-Specific Enumerator
        /// <summary>
        /// Typed enumeration contract returned by GetEnumerator, giving Current as an Accessory
        /// without a cast.
        /// </summary>
        public interface IAccessoryCollectionEnumerator
        {
            Accessory Current {get;}
            bool MoveNext();
            void Reset();
        }
        #endregion

        #region ICollection Members

        public virtual int Count
        {
            get { return m_count; }
        }

        public virtual void CopyTo(Accessory[] array)
        {
            CopyTo(array, 0);
        }
        /// <summary>
        /// GetUpperBound(0)+1-start is the room left after start. For a 10-slot array and start 4
        /// there are 6 slots, so a count of 7 throws before anything is copied.
        /// </summary>
        public virtual void CopyTo(Accessory[] array, int start)
        {
            if(m_count > array.GetUpperBound(0) + 1 - start)
              throw new System.ArgumentException("Destination array was not long enough.");

            Array.Copy(m_array, 0, array, start, m_count);
        }
        
        public virtual bool IsSynchronized
        {
           // Both values come from the internal array, which is replaced when the list grows or is
           // cleared. The object SyncRoot returns can therefore change over the list's life.
           get { return m_array.IsSynchronized; }
        }
        
        public virtual object SyncRoot
        {
           get { return m_array.SyncRoot; }
        }

        #endregion

        #region IList Members


        /// <summary>
        /// Get and set both accept only 0 to Count-1, so spare capacity slots cannot be reached.
        /// </summary>
        public virtual Accessory this[int index]
        {
            get { ValidateIndex(index); return m_array[index]; }
            set
            {
                ValidateIndex(index);
                ++m_version;
                m_array[index] = value; 
            }
        }

        /// <summary>
        /// Returns the index the item was stored at, which is the count before the add. For
        /// example, adding to a 3-item list returns 3.
        /// </summary>
        public virtual int Add(Accessory item)
        {
            if(m_count == m_array.Length)
                EnsureCapacity(m_count + 1);

            m_array[m_count] = item;
            m_version++;

            return m_count++;
        }

        /// <summary>
        /// Drops the old array rather than clearing it, so capacity returns to DEFAULT_CAPACITY
        /// however large it was.
        /// </summary>
        public virtual void Clear()
        {
            ++m_version;

            m_array = new Accessory[DEFAULT_CAPACITY];
            m_count = 0;
        }

        public virtual object Clone()
        {
            // The copy's array is sized to the count, and its version starts equal to this list's.
            // The two lists share no array afterwards.
            AccessoryCollection newColl = new AccessoryCollection(m_count);
            Array.Copy(m_array, 0, newColl.m_array, 0, m_count);
            newColl.m_count = m_count;
            newColl.m_version = m_version;

            return newColl;
        }

        public virtual bool Contains(Accessory item)
        {
            // Linear scan that calls Equals on each stored item against the argument. IndexOf
            // below works the same way and returns the first matching position.
            for(int i=0; i != m_count; ++i)
                if(m_array[i].Equals(item))
                    return true;
            return false;
        }

        public virtual int IndexOf(Accessory item)
        {
            for(int i=0; i != m_count; ++i)
                if(m_array[i].Equals(item))
                    return i;
            return -1;
        }

        public virtual void Insert(int index, Accessory item)
        {
            // Passing true allows index == Count, which appends the item.
            ValidateIndex(index, true); // Allow adding after the last index   
 
            if(m_count == m_array.Length)
                EnsureCapacity(m_count + 1);

            if(index < m_count)
            {
                // Shifts the tail one place right to open the slot. For 3 items and index 1, items
                // 1 and 2 move to slots 2 and 3.
                Array.Copy(m_array, index, m_array, index + 1, m_count - index);
            }

            m_array[index] = item;
            m_count++;
            m_version++;
        }

        public virtual void Remove(Accessory item)
        {
            // Finds only the first equal item; later duplicates stay in the list.
            int index = IndexOf(item);
            if(index < 0)
                throw new System.ArgumentException("Cannot remove the specified item because it was not found in the specified Collection.");

            ++m_version;
            RemoveAt(index);
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index); // Prevent removing outside end of array

            // Decrementing first makes m_count the index of the old last slot, which the shift
            // leaves holding a second copy of the last item.
            m_count--;

            if(index < m_count)
            {
                Array.Copy(m_array, index + 1, m_array, index, m_count - index);
            }

            // We can't set the deleted entry equal to null, because it might be a value type.
            // Instead, we'll create an empty single-element array of the right type and copy it 
            // over the entry we want to erase.
            Accessory[] temp = new Accessory[1];
            Array.Copy(temp, 0, m_array, m_count, 1);
            m_version++;
        }

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

		#region IEnumerable Members

		public virtual IAccessoryCollectionEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        #endregion

		#region Additional Methods

		public virtual int Capacity
        {
            get { return m_array.Length;  }
            set
            {
                // A value below the count is raised to the count, so no item is lost.
                if(value < m_count)
                    value = m_count;

                if(value != m_array.Length)
                {
                    // After clamping, zero is only possible on an empty list. It gives a fresh
                    // DEFAULT_CAPACITY array, so TrimToSize on an empty list leaves 16 slots, not
                    // 0.
                    if(value > 0)
                    {
                        Accessory[] temp = new Accessory[value];
                        Array.Copy(m_array, temp, m_count);
                        m_array = temp;
                    }
                    else
                    {
                        m_array = new Accessory[DEFAULT_CAPACITY];
                    }
                }
            }
        }

        public virtual int AddRange(AccessoryCollection x)
        {
            // Grows when the combined count would reach or pass the array length, so a range that
            // exactly fills the array still grows it.
            if(m_count + x.Count >= m_array.Length)
                EnsureCapacity(m_count + x.Count);

            // Copies into this list's array right after the current items. CopyTo's own length
            // check passes because of the growth above.
            x.CopyTo(m_array, m_count);
            m_count += x.Count;
            m_version++;

            // Returns the new count, not the index of the first added item.
            return m_count;
        }

        public virtual int AddRange(Accessory[] x)
        {
            if(m_count + x.Length >= m_array.Length)
                EnsureCapacity(m_count + x.Length);

            Array.Copy(x, 0, m_array, m_count, x.Length);
            m_count += x.Length;
            m_version++;

            return m_count;
        }

        public virtual void TrimToSize()
        {
            this.Capacity = m_count;
        }
        #endregion

		#region Internal Helper methods

		private void ValidateIndex(int i)
        {
            ValidateIndex(i, false);
        }

        private void ValidateIndex(int i, bool allowEqualEnd)
        {
            // With allowEqualEnd the top valid index is Count, otherwise Count-1. On an empty list
            // without it, every index fails.
            int max = (allowEqualEnd)?(m_count):(m_count-1);
            if( i < 0 || i > max)
              throw new System.ArgumentOutOfRangeException("Index was out of range.  Must be non-negative and less than the size of the collection.", (object)i, "Specified argument was out of the range of valid values.");
        }

        private void EnsureCapacity(int min)
        {
            // Doubles the length, or starts at DEFAULT_CAPACITY from an empty array, then takes
            // min if that is larger. A 16-slot array needing 17 grows to 32; needing 40, it grows
            // to 40.
            int newCapacity = ((m_array.Length == 0)?(DEFAULT_CAPACITY):(m_array.Length * 2));
            if(newCapacity < min)
                newCapacity = min;
            
            this.Capacity = newCapacity;
        }

        #endregion

        #region Cloned Methods For ICollection

        void System.Collections.ICollection.CopyTo(Array array, int start)
        {
            // The cast throws InvalidCastException if the array is not an Accessory array.
            this.CopyTo((Accessory[])array, start);
        }

        #endregion

		#region Cloned Methods For IList

		/// <summary>
		/// A value that is not an Accessory fails the cast here, and the same holds for the other
		/// untyped members below.
		/// </summary>
		object System.Collections.IList.this[int i]
        {
            get { return (object)this[i]; }
            set { this[i] = (Accessory)value; }
        }

        int System.Collections.IList.Add(object x)
        {
            return this.Add((Accessory)x);
        }

        bool System.Collections.IList.Contains(object x)
        {
            return this.Contains((Accessory)x);
        }

        int System.Collections.IList.IndexOf(object x)
        {
            return this.IndexOf((Accessory)x);
        }

        void System.Collections.IList.Insert(int pos, object x)
        {
            this.Insert(pos, (Accessory)x);
        }
        
        void System.Collections.IList.Remove(object x)
        {
            this.Remove((Accessory)x);
        }

        void System.Collections.IList.RemoveAt(int pos)
        {
            this.RemoveAt(pos);
        }

        #endregion
        #region Cloned Methods For IEnumerable

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)(this.GetEnumerator());
        }

        #endregion


        #region Nested Enumerator class

        private class Enumerator: System.Collections.IEnumerator, IAccessoryCollectionEnumerator
        {
            #region Implementation (data)

			private AccessoryCollection m_collection;
            private int m_index;
            private int m_version;

            #endregion

            #region Construction

            internal Enumerator(AccessoryCollection tc)
            {
                m_collection = tc;
                m_index = -1;
                // Snapshot of the version at creation; any later change to the list makes MoveNext
                // throw.
                m_version = tc.m_version;
            }
            #endregion

            #region Operations (type-safe IEnumerator)

            public Accessory Current
            {
                // Goes through the indexer, so reading Current before the first MoveNext or after
                // the end throws ArgumentOutOfRangeException.
                get { return m_collection[m_index]; }
            }

            public bool MoveNext()
            {
                if(m_version != m_collection.m_version)
                    throw new System.InvalidOperationException("Collection was modified; enumeration operation may not execute.");

                ++m_index;
                // Returns false once the index passes the last item, and the index keeps
                // increasing on further calls.
                return (m_index < m_collection.Count) ? true : false;
            }

            /// <summary>
            /// Reset only rewinds the index and keeps the old version snapshot. A list changed
            /// since the enumerator was created still throws on the next MoveNext.
            /// </summary>
            public void Reset()
            {
                m_index = -1;
            }
            #endregion

            #region Implementation (IEnumerator)

            object System.Collections.IEnumerator.Current    // Explicit cast to object from Accessory
            {
                get { return (object)(this.Current); }
            }
            #endregion
        }
        #endregion

        #region Nested Syncronized Collection Wrapper class

        private class SyncAccessoryCollection : AccessoryCollection
        {
            #region Implementation (data)

			private AccessoryCollection m_collection;
			private object m_root;
			#endregion

            #region Construction

            /// <summary>
            /// base() gives the wrapper its own empty array, but the members below forward to the
            /// wrapped list instead.
            /// </summary>
            internal SyncAccessoryCollection(AccessoryCollection list): base()
            {
                // Taken once here. If the wrapped list later replaces its array, m_root keeps the
                // object captured now.
                m_root = list.SyncRoot;
                m_collection = list;
            }
            #endregion

			#region Type-Specific ICollection

			public override void CopyTo(Accessory[] array)
            {
                lock(this.m_root)
                    m_collection.CopyTo(array);
            }
            public override void CopyTo(Accessory[] array, int start)
            {
                lock(this.m_root)
                    m_collection.CopyTo(array, start);
            }


            public override int Count
            {
                get { lock(this.m_root) return m_collection.Count; }
            }

            public override bool IsSynchronized
            {
                get { return true; }
            }

            public override object SyncRoot
            {
                get { return this.m_root; }
            }
        
            #endregion

            #region Type-Specific IList

            public override Accessory this[int i]
            {
                get { lock(this.m_root) return m_collection[i]; }
                set { lock(this.m_root) m_collection[i] = value; }
            }

            public override int Add(Accessory x)
            {
                lock(this.m_root)
                    return m_collection.Add(x);
            }

            public override void Clear()
            {
                lock(this.m_root)
                    m_collection.Clear();
            }

            public override bool Contains(Accessory x)
            {
                lock(this.m_root)
                    return m_collection.Contains(x);
            }

            public override int IndexOf(Accessory x)
            {
                lock(this.m_root)
                    return m_collection.IndexOf(x);
            }

            public override void Insert(int pos, Accessory x)
            {
                lock(this.m_root)
                    m_collection.Insert(pos, x);
            }

            public override void Remove(Accessory x)
            {
                lock(this.m_root)
                    m_collection.Remove(x);
            }

            public override void RemoveAt(int pos)
            {
                lock(this.m_root)
                    m_collection.RemoveAt(pos);
            }

            public override bool IsFixedSize
            {
                get { return m_collection.IsFixedSize; }
            }

            public override bool IsReadOnly
            {
                get { return this.m_collection.IsReadOnly; }
            }
            #endregion

			#region Type-Specific IEnumerable
			public override AccessoryCollection.IAccessoryCollectionEnumerator GetEnumerator()
            {
                // The lock covers only creating the enumerator; the iteration that follows runs
                // without it.
                lock(this.m_root)
                    return m_collection.GetEnumerator();
            }
			#endregion

            #region Public Helpers

            // (Just pass through to wrapped collection, except where marked)

            public override int Capacity
            {
                get
                {
                    lock(this.m_root)
                        return m_collection.Capacity;
                }

                set
                {
                    lock(this.m_root)
                        m_collection.Capacity = value;
                }
            }

            public override int AddRange(AccessoryCollection x)
            {
                lock(this.m_root)
                    return m_collection.AddRange(x);
            }

            public override int AddRange(Accessory[] x)
            {
                lock(this.m_root)
                    return m_collection.AddRange(x);
            }

            public override object Clone()
            {
                // Returns a plain, unsynchronized copy of the wrapped list.
                lock(this.m_root)
                    return m_collection.Clone();
            }
            #endregion
        }
        #endregion

        #region Nested Read Only Wrapper class

        private class ReadOnlyAccessoryCollection : AccessoryCollection
        {
            #region Implementation (data)

			private AccessoryCollection m_collection;
            #endregion

            #region Construction

            internal ReadOnlyAccessoryCollection(AccessoryCollection list)
                : base()
            {
                // Keeps a reference, not a copy, so reads reflect later changes to the wrapped
                // list.
                m_collection = list;
            }
            #endregion

            #region Type-Specific ICollection

			public override void CopyTo(Accessory[] array)
            {
                m_collection.CopyTo(array);
            }
            public override void CopyTo(Accessory[] array, int start)
            {
                 m_collection.CopyTo(array, start);
            }

            public override int Count
            {
                get { return m_collection.Count; }
            }

            public override bool IsSynchronized
            {
                get { return m_collection.IsSynchronized; }
            }

            public override object SyncRoot
            {
                get { return m_collection.SyncRoot; }
            }
            #endregion

			#region Type-Specific IList

			public override Accessory this[int i]
            {
                get { return m_collection[i]; }
                // Reads pass through to the wrapped list, while this setter and every changing
                // member below throw NotSupportedException.
                set { throw new NotSupportedException("This is a Read Only Collection and can not be modified"); }
            }

            public override int Add(Accessory x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified"); 
            }

            public override void Clear()
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified"); 
            }

            public override bool Contains(Accessory x)
            {
                return m_collection.Contains(x);
            }

            public override int IndexOf(Accessory x)
            {
                return m_collection.IndexOf(x);
            }

            public override void Insert(int pos, Accessory x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified"); 
            }

            public override void Remove(Accessory x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified"); 
            }

            public override void RemoveAt(int pos)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified"); 
            }

            public override bool IsFixedSize
            {
                // Reports fixed size, and read-only below, regardless of the wrapped list.
                get { return true; }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }
            #endregion
            
            #region Type-Specific IEnumerable
            public override AccessoryCollection.IAccessoryCollectionEnumerator GetEnumerator()
            {
                return m_collection.GetEnumerator();
            }
			#endregion

			#region Public Helpers
			// (Just pass through to wrapped list, except where marked)

			public override int Capacity
            {
                get { return this.m_collection.Capacity;  }
                set { throw new NotSupportedException("This is a Read Only Collection and can not be modified"); }
            }

            public override int AddRange(AccessoryCollection x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified"); 
            }

            public override int AddRange(Accessory[] x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }

            public override object Clone()
            {
                // The clone is an ordinary writable list holding the same items.
                return m_collection.Clone();
            }
            #endregion
        }
        #endregion
    }
}
