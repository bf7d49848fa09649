/*
 * Keeps Task objects in an array-backed collection that starts with 16 slots, rejects duplicates
 * compared with ==, and grows or shrinks its array as items are added and removed. The DataTable
 * constructor builds one Task per row's ID Guid through Add. Select copies the tasks with a given
 * Importance into a new collection in index order. _size counts the items, while _capacity holds
 * the slot the next Add writes to, wrapping modulo the array length; SetCapacity resets it to
 * _size whenever the array is replaced.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	public class TaskCollection: ICollection
	{
		public TaskCollection()
		{
			_array = new Task[16];
			_capacity = 0;
			_size = 0;
		}

        public TaskCollection(DataTable dt)
        {
            _array = new Task[16];
            _capacity = 0;
            _size = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The cast needs the ID column to hold a Guid; DBNull or another type throws
                // InvalidCastException.
                Guid taskID = (Guid)dt.Rows[i]["ID"];
                this.Add(new Task(taskID));
            }
        }

        public TaskCollection Select(Importance importance)
        {
            TaskCollection tcll = new TaskCollection();
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Importance == importance)
                {
                    tcll.Add(this[i]);
                }
            }
            return tcll;
        }

		public int Count
		{
			get { return _size; }
		}

		public bool IsSynchronized
		{
			get { return false;}
		}

		public object SyncRoot
		{
			get { return this; }
		}

		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		private const int _MinimumGrow = 4;

		//
		// Data collection
		//

		Task[] _array;
		int _size;
		int _capacity;

		internal Task GetElement(int i)
		{
			// The index is taken modulo the array length, so 17 in a 16-slot array reads slot 1.
			return _array[i%(_array.Length)];
		}

		public class TaskEnumerator : IEnumerator
		{
			TaskCollection _lc;
			int _index;
			object _curentelement;

			internal TaskEnumerator(TaskCollection lc)
			{
				_lc = lc;
				_index = 0;
				// The array itself marks "no current element": Current throws while it is set,
				// that is, before the first MoveNext and after the end.
				_curentelement = _lc._array;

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
				// With two items, calls yield slot 0, then slot 1 (where _index reaches _size and
				// becomes -1), then false.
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

		public IEnumerator GetEnumerator()
		{
			return new TaskEnumerator(this);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}
    
		public bool IsReadOnly
		{
			get { return false; }
		}

		public Task this[int index]
		{
			get 
			{
				if(index < this._size)
					return _array[index];
				throw new Exception("数组越界");
			}

			set 
			{ 
				throw new Exception("To be suplied");
			}
		}

        public Task this[string itemname]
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

		public int Add(Task value)
		{
			// Returns -1 without change when the task is already present; otherwise it returns the
			// new count, for example 1 for the first Add.
			foreach(Task t in _array)
			{
				if(t!=null && value == t)
					return -1;
			}
			// A full array grows to twice its length and at least 4 more, so 16 slots become 32.
			if (this._size == this._array.Length)
			{
				int i;
				i = this._array.Length*2;
				if (i < (this._array.Length + 4))
				{
					i = this._array.Length + 4;
				}
				this.SetCapacity(i);
			}
			// After 16 Adds, _capacity has wrapped to 0 while _size is 16. The growth step resets
			// it to 16, so the 17th task goes after the others.
			_array[_capacity]=value;
			_capacity = (_capacity+1)%_array.Length;
			this._size++;
			return _size;

		}

		private void SetCapacity(int capacity)
		{
			Task[]temparray = new Task[capacity];
			// When the write index is above 0, the items sit in the first _size slots. When it is
			// 0, the array is full and is copied whole.
			if (this._size > 0)
			{
				if(this._capacity>0)
				{
					Array.Copy(this._array, 0, temparray,0,this._size);
				}
				else
				{
					Array.Copy(this._array, 0, temparray,0,this._array.Length);
					Array.Copy(this._array, 0, temparray,this._array.Length,this._capacity);
				}
			}
			this._array = temparray;
			this._capacity = this._size;
		}

		public void Clear()
		{
			if(this._capacity>0)
			{
				Array.Clear(this._array,0,this._size);
			}
			else
			{
				Array.Clear(this._array,0,this._array.Length);
				Array.Clear(this._array,0,this._capacity);
			}
			this._capacity=0;
			this._size=0;
		}

		public bool Contains(Task value)
		{
			foreach(Task t in _array)
			{
				if(value == t && t!=null)
					return true;
			}
			return false;
		}

		public int IndexOf(Task value)
		{
			int index = -1;
			for(int i=0; i<this._array.Length; i++)
			{
				if(this._array[i]!=null)
				{
					if(value == this._array[i])
					{
						return i;
					}
				}
			}
			return index;
		}

		public void Insert(int index, Task value)
		{
			// Unlike Add, null and duplicates throw. Slots from the end of the array down to index
			// shift up one place before value is stored.
			if(value == null)
				throw new Exception("插入对象不能为空");
			foreach(Task t in this._array)
			{
				if(t!=null && value == t)
					throw new Exception("目标在集合中");
			}
			if (this._size == this._array.Length)
			{
				int number;
				number = this._array.Length*2;
				if (number < (this._array.Length + 4))
				{
					number = this._array.Length + 4;
				}
				this.SetCapacity(number);
			}
			for(int i=this._array.Length-1; i>=index; i--)
			{
				if(i!=index)
					this._array[i]=this._array[i-1];
				else
					this._array[i]=value;
			}
			_capacity = (_capacity+1)%_array.Length;
			this._size++;

		}

		public void Remove(Task value)
		{
			if(value == null)
				return;
			for(int i=0; i<this._array.Length; i++)
			{
				if(this._array[i]!=null)
				{
					if(value == this._array[i])
					{
						this.RemoveAt(i);
						return;
					}
				}
			}
		}
		
		public void RemoveAt(int index)
		{
			for(int i=index; i<this._array.Length; i++)
			{
				if(i!=(this._array.Length-1))
					this._array[i]=this._array[i+1];
				else
					this._array[i]=null;
			}
			// The write index steps back one slot, wrapping from 0 to length-1.
			_capacity = (_capacity-1+_array.Length)%_array.Length;
			this._size--;
			// Shrinks when the count falls to half the length, never below 4 slots; for example,
			// 16 slots holding 8 become 8.
			if(this._size== this._array.Length/2)
			{
				int newCapacity=this._array.Length /2;
				if (newCapacity < 4)
				{
					newCapacity =4;
				}
				this.SetCapacity(newCapacity);
			}
		}

		public bool IsTrackingViewState
		{
			get 
			{
				throw new Exception("To be suplied");
			}
		}

		public void LoadViewState(object state)
		{
			throw new Exception("To be suplied");
		}

		public object SaveViewState()
		{
			throw new Exception("To be suplied");
		}

		public void TrackViewState()
		{
			throw new Exception("To be suplied");
		}
	}
}
