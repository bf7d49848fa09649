/*
 * Keeps RelationInstance objects for one employee in a growable array. _size counts the items, and
 * _capacity is the slot the next Add writes, wrapping modulo the array length. Add and Insert
 * refuse an instance already held by reference and grow the array when it is full. Remove and
 * RemoveAt shift later slots left and shrink the array when the count falls to half its length.
 * The string indexer ignores the stored items and asks Relation for the owner's targets.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.FileSystem;
using System.Resources;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class RelationInstanceCollection : ICollection
	{
		private Employee __owner;
		private RelationInstance[] _array;
		private int _size;
		/// <summary>
		/// Insert moves this forward by one and RemoveAt moves it back by one, both with
		/// wraparound; SetCapacity resets it to _size.
		/// </summary>
		private int _capacity;
		private const int _MinimumGrow = 4;

		public RelationInstanceCollection(Employee owner)
		{
			__owner = owner;
			_array = new RelationInstance[16];
			_capacity = 0;
			_size = 0;
		}

		public RelationInstanceCollection(DataTable dt, Employee owner)
		{
			__owner = owner;
			_array = new RelationInstance[16];
			_capacity = 0;
			_size = 0;

			Guid a_gRelation_ID;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// A missing ID column or a DBNull value throws here; each row yields a new object,
				// so Add's reference check never skips a row.
				a_gRelation_ID = (Guid)dt.Rows[i]["ID"];
				Add(new RelationInstance(a_gRelation_ID));
			}
		}

		public int Count
		{
			get { return _size; }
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

		#region Listcollenumerator
		/// <summary>
		/// _curentelement holds the collection's array itself as a marker for "no current element",
		/// and an _index of -1 means the walk is over.
		/// </summary>
		public class RelationInstanceEnumerator : IEnumerator
		{
			private RelationInstanceCollection _lc;
			private int _index;
			private object _curentelement;

			internal RelationInstanceEnumerator(RelationInstanceCollection lc)
			{
				this._lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if (_lc._size == 0)
				{
					_index = -1;
				}
			}

			/// <summary>
			/// Returns the element at _index and then advances; reaching _size sets _index to -1,
			/// so two items yield item 0, item 1, then false.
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
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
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


			public virtual object Current
			{
				get
				{


					if (_curentelement == _lc._array)
					{
						if (_index == 0)
							throw new InvalidOperationException("Invalid Operation");
						else
							throw new InvalidOperationException("Invalid operation");
					}
					return _curentelement;
				}
			}
		}
		#endregion

		internal RelationInstance GetElement(int i)
		{
			return _array[i % _array.Length];
		}

		public IEnumerator GetEnumerator()
		{
			return new RelationInstanceEnumerator(this);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public EmployeeCollection this[string relationname]
		{
			get
			{
				// An unknown name yields an empty EmployeeCollection rather than null.
				Relation r = Relation.GetRelation(relationname);
				if (r != null)
				{
					return r.GetTargets(__owner);
				}
				return new EmployeeCollection();
			}
		}

		public RelationInstance this[int index]
		{
			get
			{
				if (index < _size)
				{
					return _array[index];
				}
				throw new Exception(HRResource.GetResource("数组越界", "009004026803"));
			}
		}


		public int Add(RelationInstance value)
		{

			// The duplicate test compares references across every slot, including empty ones; a
			// match returns -1 and adds nothing. Otherwise the new count is returned, so a first
			// Add returns 1.
			foreach (RelationInstance element in _array)
			{
				if (element != null && (object)value == (object)element)
					return -1;
			}

			if (_size == _array.Length)
			{
				int newCapacity = _array.Length * 2;
				if (newCapacity < _array.Length + _MinimumGrow)
					newCapacity = _array.Length + _MinimumGrow;
				SetCapacity(newCapacity);

			}
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;

			_size++;
			return _size;
		}

		/// <summary>
		/// Copies the first _size items when _capacity is above 0, or the whole old array when
		/// _capacity has wrapped to 0. It then sets _capacity to _size, so the next Add follows the
		/// last item.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			RelationInstance[] newarray = new RelationInstance[capacity];
			if (_size > 0)
			{
				if (_capacity > 0)
				{
					Array.Copy(_array, 0, newarray, 0, _size);
				}
				else
				{
					Array.Copy(_array, 0, newarray, 0, _array.Length);
					Array.Copy(_array, 0, newarray, _array.Length, _capacity);
				}
			}
			_array = newarray;
			_capacity = _size;
		}

		public void Clear()
		{
			// Clears the first _size slots, or every slot when _capacity has wrapped to 0; the
			// array length stays the same.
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

		public bool Contains(RelationInstance value)
		{
			// Matches by reference, whereas IndexOf and Remove match by ID.
			foreach (RelationInstance element in _array)
			{
				if (element != null && (object)value == (object)element)
					return true;
			}
			return false;
		}

		public int IndexOf(RelationInstance value)
		{
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && value.ID == _array[i].ID)
				{
					return i;
				}
			}
			return -1;
		}

		public void Insert(int index, RelationInstance value)
		{
			if (value == null)
				throw new Exception(HRResource.GetResource("插入对象不能为空", "009004026805"));
			// A null value, or one already held by reference, throws with a localized message
			// instead of returning a flag.
			foreach (RelationInstance element in _array)
			{
				if (element != null && (object)value == (object)element)
					throw new Exception(HRResource.GetResource("目标在集合中", "009004026806"));
			}

			if (_size == _array.Length)
			{
				int newCapacity = _array.Length * 2;
				if (newCapacity < _array.Length + _MinimumGrow)
					newCapacity = _array.Length + _MinimumGrow;
				SetCapacity(newCapacity);
			}

			// Shifts each slot from index upward one place to the right, dropping the old last
			// slot, and places value at index.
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

			_capacity = (_capacity + 1) % _array.Length;

			_size++;
		}

		public void Remove(RelationInstance value)
		{
			if (value == null)
				return;
			for (int i = 0; i < _array.Length; i++)
			{
				if (_array[i] != null && value.ID == _array[i].ID)
				{
					RemoveAt(i);
					return;
				}
			}
		}

		public void RemoveAt(int index)
		{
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

			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size--;
			// Shrinks when the count reaches half the array length, never below 4 slots; with 32
			// slots, dropping to 16 items halves the array to 16.
			if (_size == _array.Length / 2)
			{
				int newCapacity = _array.Length / 2;
				if (newCapacity < 4) newCapacity = 4;
				SetCapacity(newCapacity);
			}
		}
	}

}
