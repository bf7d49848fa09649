using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// A collection that stores <see cref="D_FeedbackStatus"/> objects.
	/// </summary>
	[Serializable()]
	public class D_FeedbackStatusCollection : ICollection
	{
		/// <summary>
		/// _capacity is not the array size: it is the next write slot, and the slot wraps with
		/// modulo on Add.
		/// </summary>
		private const int _MinimumGrow = 4;

		private D_FeedbackStatus[] _array;
		private int _size;
		private int _capacity;

		/// <summary>
		/// Creates a new <see cref="D_FeedbackStatusCollection"/> with the default capacity.
		/// </summary>
		public D_FeedbackStatusCollection()
		{
            this._array = new D_FeedbackStatus[16];
            this._capacity = 0;
            this._size = 0;
		}

        /// <summary>
        /// The table must have a Guid "ID" column; a DBNull there makes the cast throw.
        /// </summary>
        public D_FeedbackStatusCollection(DataTable dt)
        {
            this._array = new D_FeedbackStatus[16];
            this._capacity = 0;
            this._size = 0;

            Guid id;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                id = (Guid)dt.Rows[i]["ID"];
                this.Add(D_FeedbackStatus.GetD_FeedbackStatus(id));
            }
        }

        /// <summary>
        /// Reads the first column of each row as a Guid; the reader is not closed here.
        /// </summary>
        public D_FeedbackStatusCollection(IDataReader dr)
        {
            this._array = new D_FeedbackStatus[16];
            this._capacity = 0;
            this._size = 0;

            while (dr.Read())
            {
                Guid id = dr.GetGuid(0);
                this.Add(D_FeedbackStatus.GetD_FeedbackStatus(id));
            }
        }
		

		#region ICollection Members

		/// <summary>
		/// Gets the number of elements in the collection.
		/// </summary>
		/// <value>
		/// The number of elements contained in the collection. Retrieving the value of this
		/// property is an O(1) operation.
		/// </value>
		public int Count
		{
			get
			{
				return this._size;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the collection is serialized.
		/// </summary>
		/// <value>
		/// Returns <c>false</c> in the <see cref="D_FeedbackStatus"/>.
		/// </value>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets an object that provides access to the <see cref="D_FeedbackStatus"/>.
		/// </summary>
		/// <value>
		/// Returns a reference to itself.
		/// </value>
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Copies the entire collection into an existing array at a specified location.
		/// </summary>
		/// <param name="array">The array to receive the contents of the collection.</param>
		/// <param name="index">The index in <i>array</i> where copying will begin.</param>
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		/// <summary>
		/// Gets the element at a specified internal index.
		/// </summary>
		/// <param name="i">The 0-based internal index of the element. This has nothing to
		/// do with the element's position in the collection.</param>
		/// <returns>The element at the index specified.</returns>
		/// <remarks>
		/// This method, which is not part of the .NET Collection Guidelines, is provided for
		/// use by the <see cref="D_FeedbackStatusCollection.D_FeedbackStatusEnumerator.Current"/> property.
		/// GetEnumerator is O(1).
		/// </remarks>
		internal D_FeedbackStatus GetElement(int i)
		{
			// The modulo lets an index past the array length wrap round instead of throwing.
			return this._array[i % this._array.Length];
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the collection. GetEnumerator
		/// is an O(1) operation.
		/// </summary>
		/// <returns>A <see cref="IEnumerator"/> that can be used to iterate through the collection.</returns>
		public IEnumerator GetEnumerator()
		{
			return new D_FeedbackStatusEnumerator(this);
		}
		#endregion

		#region IList Members

		/// <summary>
		/// Gets a value indicating whether the collection has a fixed size.
		/// </summary>
		/// <value>Returns <c>false</c> in <see cref="D_FeedbackStatus"/>.</value>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		/// <value>Returns <c>false</c> in <see cref="D_FeedbackStatus"/>.</value>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <value>
		/// The element at the specified index. For the <c>set</c> accessor, returns the item
		/// previously stored at the specified index. Both the <c>get</c> and <c>set</c> accessors
		/// are O(1) operations.
		/// </value>
		public D_FeedbackStatus this[int index]
		{
			get
			{
                // Indexes at or beyond the count are refused.
                if (index < this._size)
                {
                    return this._array[index];
                }
                else
                {
                    throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("数组越界","009004026803"));
                }
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

		public D_FeedbackStatus this[string itemname]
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
		/// Adds an item to the <see cref="D_FeedbackStatus"/>.
		/// </summary>
		/// <param name="value">The <see cref="D_FeedbackStatus"/> to add.</param>
		/// <returns>
		/// The index at which the value has been added.
		/// </returns>
		public int Add(D_FeedbackStatus value)
		{
			// Duplicates are refused by reference equality and return -1; otherwise the new count
			// is returned, not the position.
			foreach(D_FeedbackStatus e in this._array)
			{
				if(e != null && value == e )
				{
					return -1;
				}
			}

			// Grows by doubling, with at least _MinimumGrow extra slots: 16 becomes 32.
			if (_size == _array.Length) 
			{
				int newCapacity = this._array.Length * 2;
				if (newCapacity < this._array.Length + _MinimumGrow) 
				{
					newCapacity = this._array.Length + _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}
			this._array[this._capacity] = value;
			// When the array is exactly full this wraps to 0, so the check above must grow the
			// array before the write.
			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
			return _size;
		}

		/// <summary>
		/// Resizes the internal array of the <see cref="D_FeedbackStatusCollection"/>.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			D_FeedbackStatus[] newarray = new D_FeedbackStatus[capacity];

			if(this._size > 0)
			{
				// A zero write slot with items present means the array wrapped full, so the whole
				// array is copied.
				if (this._capacity > 0) 
				{
					Array.Copy(_array, 0, newarray, 0, _size);
				} 
				else 
				{
					Array.Copy(_array, 0, newarray, 0, _array.Length);
					Array.Copy(_array, 0, newarray, _array.Length, _capacity);
				}
			}
			this._array = newarray;
			// After a copy the items sit from index 0 and the next write goes right after them.
			this._capacity = _size;
		}

		// <summary>
		/// Removes all items from the <see cref="D_FeedbackStatus"/>.
		/// </summary>
		public void Clear()
		{
			// Same full-array case as in SetCapacity: a zero slot with items means every entry
			// must be cleared.
			if (_capacity > 0) {
				Array.Clear(this._array, 0, _size);
			} else {
				Array.Clear(this._array, 0, _array.Length);
				Array.Clear(this._array, 0, _capacity);
			}
			this._capacity = 0;
			this._size = 0;
		}

		// <summary>
		/// Returns a boolean indicating if the 
		/// <see cref="D_FeedbackStatus"/> contains the specified value.
		/// </summary>
		/// <param name="value">The value to locate.</param>
		/// <returns><c>true</c> if the value is found; <c>false</c> otherwise.</returns>
		public bool Contains(D_FeedbackStatus value)
		{
			foreach(D_FeedbackStatus e in this._array)
			{
				if(e != null && value == e )
				{
					return true ;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the 0-based index of the first occurrence of the specified value.
		/// </summary>
		/// <param name="value">The object to locate in the collection.</param>
		/// <returns>
		/// The zero-based index of the entry in the collection associated with the specified
		/// value.
		/// </returns>
		public int IndexOf(D_FeedbackStatus value)
		{
			for(int i=0;i<this._array.Length;i++)
			{
                if (this._array[i] != null && value == this._array[i])
                {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Inserts a <see cref="D_FeedbackStatus"/> into the <see cref="D_FeedbackStatusCollection"/>
		/// at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which to insert the value.</param>
		/// <param name="value">The <see cref="D_FeedbackStatus"/> to insert.</param>
		public void Insert(int index, D_FeedbackStatus value)
		{
			if( value == null)
			{
				throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空","009004026805"));
			}

			foreach(D_FeedbackStatus e in this._array)
			{
				if(e != null && value == e )
				{
					throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标在集合中","009004026806"));
				}
			}

			if (_size == _array.Length) 
			{
				int newCapacity = this._array.Length * 2;
				if (newCapacity < this._array.Length + _MinimumGrow) 
				{
					newCapacity = this._array.Length + _MinimumGrow;
				}
				this.SetCapacity(newCapacity);
			}

			// Grows first when full, then shifts entries up from index and places the value there.
			for(int i=this._array.Length - 1;i>=index;i--)
			{
				if(i != index)
				{
					this._array[i] = this._array[i-1];
				}
				else
				{
					this._array[i] = value;
				}
			}
			
			this._capacity = (this._capacity + 1) % this._array.Length;
			this._size++;
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="D_FeedbackStatus"/>.
		/// </summary>
		/// <param name="value">The value to remove from the <see cref="D_FeedbackStatus"/>.</param>
		public void Remove(D_FeedbackStatus value)
		{
			if(value == null)
			{
				return;
			}
			
			for(int i=0;i<this._array.Length;i++)
			{
				if(this._array[i] != null && value == this._array[i])
				{
					this.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>
		/// Removes the <see cref="D_FeedbackStatus"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the <see cref="D_FeedbackStatus"/> to remove.</param>
		/// <remarks>
		/// Subsequent elements are moved up to fill the gap created by removing the element.
		/// The index is zero based. RemoveAt is an O(n) operation. The parameter specifies a
		/// zero-based index. RemoveAt is an O(n) operation.
		/// </remarks>
		public void RemoveAt(int index)
		{
			// Shifts every later slot down one, then shrinks the array by half once the count
			// reaches half its length, with _MinimumGrow as the floor.
			for(int i=index;i<this._array.Length;i++)
			{
				if(i != this._array.Length - 1)
				{
					this._array[i] = this._array[i+1];
				}
				else
				{
					this._array[i] = null;
				}
			}
			// With the write slot at 0 this wraps to the last slot.
			this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;
			this._size --;
			
			if (_size == _array.Length / 2) 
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
		

		/// <summary>
		/// An enumerator that can iterate through a <see cref="D_FeedbackStatusCollection"/>.
		/// </summary>
		public class D_FeedbackStatusEnumerator: IEnumerator
		{
			private D_FeedbackStatusCollection _lc;
			private int _index;
			private object _curentelement;
			/// <summary>
			/// Initializes this enumerator for the given <see cref="D_FeedbackStatusCollection"/>.
			/// </summary>
			/// <param name="lc">
			/// The <see cref="D_FeedbackStatusCollection"/> that should be enumerated.
			/// </param>
			internal D_FeedbackStatusEnumerator(D_FeedbackStatusCollection lc)
			{
				this._lc = lc;
				this._index = 0;
				// The array reference serves as a marker for "no current element", which Current
				// checks.
				this._curentelement = _lc._array;
				if(_lc._size == 0)
				{
					_index = -1;
				}
			}
		
			/// <summary>Advances the enumerator to the next element of the collection.</summary>
			/// <returns>
			/// <c>true</c> if the enumerator was successfully advanced to the next element;
			/// <c>false</c> if the enumerator has passed the end of the collection.
			/// </returns>
			public virtual bool MoveNext()
			{
				if(_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index ++;
				// Reaching the count sets the index to -1, and the next MoveNext then returns
				// false.
				if(_index == _lc._size)
				{
					_index = -1;
				}
				return true;	
			}
		
			/// <summary>
			///  Sets the enumerator to its initial position, before the first element in the
			///  collection. 
			/// </summary>
			public virtual void Reset()
			{
				if(_lc._size == 0)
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
			/// Gets the current element in the collection.
			/// </summary>
			public virtual object Current
			{
				get
				{
					if(_curentelement == _lc._array)
					{
						if(_index == 0) 
						{
							throw new InvalidOperationException("Invalid Operation");
						}
						else
						{
							throw new InvalidOperationException("Invalid operation");
						}
					}
					return _curentelement;
				}
			}
		}
	}
}
