namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	using System;
	using System.Data;

	/// <summary>
	/// Summary description for TrainingSystemCollection.
	/// </summary>	
	public class TrainingSystemCollection:System.Collections.ICollection
	{
		
		/// <summary>
		/// This is the smallest step a grow may take and the smallest length a shrink may leave.
		/// From the initial 16 slots, doubling always wins.
		/// </summary>
		private const int _MinimumGrow = 4;
		private TrainingSystem[] _array = null;		
		private int _size = 0;
		/// <summary>
		/// Despite its name, this is the slot the next Add writes to, and it wraps to 0 when the
		/// array fills. _size is the item count.
		/// </summary>
		private int _capacity = 0;
		/// <summary>
		/// Default constructor 
		/// </summary>
		public TrainingSystemCollection()
		{
			_array = new TrainingSystem[16];
			_capacity = 0;
			_size = 0;	
		}
		/// <summary>
		/// Overload constructor
		/// </summary>
		/// <param name="dt"></param>
		public TrainingSystemCollection(System.Data.DataTable dt)
		{
			_array = new TrainingSystem[16];
			_capacity = 0;
			_size = 0;
			System.Guid id;
			// Every row needs a Guid "ID" column, and a null dt throws NullReferenceException.
			// Each ID is loaded through GetTrainingSystem.
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				id = (Guid) dt.Rows[i]["ID"];
				Add(TrainingSystem.GetTrainingSystem(id));
			}
		}
		/// <summary>
		/// Overload constructor
		/// </summary>
		/// <param name="dr"></param>
		public TrainingSystemCollection(IDataReader dr)
		{
			_array = new TrainingSystem[16];
			_capacity = 0;
			_size = 0;
			// The reader is only read here, not closed, so the caller must close it. Column 0 must
			// be the Guid ID.
			while(dr.Read())
			{	
				System.Guid id = dr.GetGuid(0);
				Add(TrainingSystem.GetTrainingSystem(id));
			}
		}
        #region implements ICollection Member
		/// <summary>
		/// Get Count of collection
		/// </summary>
		public int Count
		{
			get
			{
				return _size;
			}
		}
		/// <summary>
		/// Check whether the synchronization of collection
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Get the object of the operate collection
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}		
        /// <summary>
        /// Copy the collection into array
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");

		}		
		/// <summary>
		/// The modulo keeps any index inside the array length.
		/// </summary>
		internal TrainingSystem GetElement(int i)
		{
			return (TrainingSystem)_array[i % _array.Length];
		}
        /// <summary>
        /// Get enumerator 
        /// </summary>
        /// <returns></returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new TrainingSystemEnumerator(this);
		}
		#endregion
        #region implements IList member
		/// <summary>
		/// Same as CollectionBase
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
        /// <summary>
        /// Same as CollectionBase
        /// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
        /// <summary>
        /// Get a item of index
        /// </summary>
		public TrainingSystem this[int index]
		{
			get
			{	
				if (index < _size) 
				{
					return (TrainingSystem)_array[index];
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
		/// Get a item of itemname
		/// </summary>
		public TrainingSystem this[String itemname]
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
		/// Add value into collection
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(TrainingSystem value)
		{      
			// Returns -1 without adding when an item equal by == is already held. Otherwise it
			// returns the new count, e.g. 1 for the first item, not its slot.
			int doubleSize;

			foreach (TrainingSystem t in _array)
			{
				if ((t != null) && (value == t))
				{

					return -1;
				}
			}
			
			// A full array grows before the write. Example: 16 full slots become 32, since 16*2
			// beats 16+4.
			if (_size == _array.Length)
			{
				doubleSize = (_array.Length * 2);
				if (doubleSize < _array.Length + _MinimumGrow)
				{
					doubleSize = _array.Length + _MinimumGrow;
				}
				SetCapacity(doubleSize);
			}
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length ;
			_size++;
			return _size;
		}
		/// <summary>
		/// Set capacity for collection
		/// </summary>
		/// <param name="capacity"></param>
		private void SetCapacity(int capacity)
		{
			TrainingSystem[] thisNewArray = new TrainingSystem[capacity];
			// Items are copied to the front of the new array, and the write slot then equals
			// _size. When Add fills all 16 slots the write slot has wrapped to 0, so the else
			// branch copies all 16 and the next write goes to slot 16.
			if (_size > 0)
			{
				if (_capacity > 0)
				{
					Array.Copy(_array,0,thisNewArray, 0, _size);
				}
				else
				{
					Array.Copy(_array,0,thisNewArray, 0, _array.Length);
					Array.Copy(_array,0,thisNewArray, _array.Length, _capacity);
				}
			}
			_array = thisNewArray;
			_capacity = _size;
		}		
		/// <summary>
		/// Clear the collection
		/// </summary>
		public void Clear()
		{	
			// The slots are cleared and both counters reset, but the array keeps its current
			// length.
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
		/// <summary>
		/// Check whether the value is exist 
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(TrainingSystem value)
		{
			// Every slot is scanned with ==, and empty ones are skipped.
			foreach (TrainingSystem t in _array)
			{
				if ((t != null) && (value == t))
				{

					return true;
				}
			}
			return false;			
		}
		/// <summary>
		/// Get index of value
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf(TrainingSystem value)
		{
			
			// Returns the array position of the first match, or -1.
			for (int i = 0; i < _array.Length; i++)
			{
				
				if ((_array[i] != null) && (value == _array[i] ))
				{
					return i;
				}
			}
			
			return -1;			
		}
		/// <summary>
		/// Insert a value into collection
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, TrainingSystem value)
		{
			// A null value and an item already held both throw, whereas Add returns -1 for a
			// duplicate.
			if( value == null )
			{
				throw new Exception("插入对象不能为空");
			}

			foreach (TrainingSystem t in _array )
			{
				if ((t != null) && (value == t))
				{

					throw new Exception("目标在集合中");
				}
			}			
			int doubleSize;
			if ( _size == _array.Length)
			{
				doubleSize = (_array.Length * 2);
				if (doubleSize < _array.Length + _MinimumGrow)
				{
					doubleSize = _array.Length + _MinimumGrow;
				}
				SetCapacity(doubleSize);
			}
			
			for (int i = _array.Length - 1; i >= index; i--)
			{
				if( i != index )
				{				
					_array[i] = _array[i - 1];
				}
				else
				{					
					_array[i] = value;					
				}
			}
			_capacity = (_capacity + 1) % _array.Length ;
			_size++;		
		}
		/// <summary>
		/// Remove some value which have the special id  
		/// </summary>
		/// <param name="id"></param>
		public void Remove(System.Guid id)
		{
			// Only the first item with this ID is removed.
			for (int i = 0; i < _array.Length; i++)
			{				
				if (( _array[i] != null) && (id == _array[i].ID))
				{
					RemoveAt(i);
					break;
				};
			}
		}		
		///<summary>
		///</summary>
		public void RemoveAt(int index)
		{
			// Later slots move down one and the last slot is emptied.
			for (int i = index; i < _array.Length; i++)
			{
				if (i != _array.Length - 1)
				{
					_array[i] = _array[i + 1];
				} 
				else
				{
					_array[i] = null;
				}
			}
			_capacity = (_capacity - 1 + _array.Length) % _array.Length ;
			_size--;
			// The array shrinks when the count falls to half its length, but never below 4 slots.
			// Example: with 32 slots, the count going from 17 to 16 leaves 16 slots; with 8 slots,
			// a count of 4 leaves 4.
			if ( _size == _array.Length / 2)
			{
				int halfSize = _array.Length / 2;
				if (halfSize < _MinimumGrow)
				{			
					halfSize = _MinimumGrow;
				}	
				SetCapacity(halfSize);				
			}			
		}
		#endregion
		/// <summary>
		/// service for Enumerator
		/// </summary>
		public class TrainingSystemEnumerator : System.Collections.IEnumerator
		{
			///<summary>
			///</summary>
			private TrainingSystemCollection _lc;
			///<summary>
			///</summary>
			private int _index;
			///<summary>
			///</summary>
			private object _curentelement;
			///<summary>
			///</summary>
			internal TrainingSystemEnumerator(TrainingSystemCollection lc)
			{
				// The backing array itself marks "no current element". Current throws while it is
				// held, both before the first MoveNext and after the end.
				_lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if (_lc._size == 0)
				{
					// Index -1 means there is nothing (more) to read.
					_index = -1;
				}
			}
			///<summary>
			///</summary>
			public virtual bool MoveNext()
			{
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement = _lc.GetElement(_index);
				_index++;
				// After the last item the index goes to -1, so the next MoveNext returns false.
				if (_index == _lc._size)
				{
					_index = -1;
				}
				return true;
			}
			///<summary>
			///</summary>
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
			///<summary>
			///</summary>
			public virtual object Current
			{
				get
				{
					if (_curentelement == _lc._array)
					{
						if (_index == 0)
						{
							throw new InvalidOperationException("Invalid Operation");
						}
						else
						{
							throw new InvalidOperationException("Invalid operation");
						}
					}
					else
					{
						return _curentelement;
					}
				}
			}			
		}
	}
}
