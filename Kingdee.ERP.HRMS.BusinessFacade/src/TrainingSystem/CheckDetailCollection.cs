/*
 * Stores CheckDetail objects in an array that grows and shrinks, skipping any object reference it
 * already holds, and can be built from a DataTable or IDataReader whose rows carry Guids loaded
 * through CheckDetail.GetCheckDetail. _size is the item count and _capacity the next slot Add
 * fills, wrapping modulo the array length; SetCapacity reallocates and moves that slot to just
 * after the items. Insert and RemoveAt shift items so they stay packed from slot 0, and
 * CheckDetailEnumerator reads the collection's fields directly to yield slots 0 to _size-1.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{

	public class CheckDetailCollection : ICollection
	{
		/// <summary>
		/// Minimum growth step, and also the floor for shrinking.
		/// </summary>
		private const int _MinimumGrow = 4;
		private CheckDetail[] _array;
		/// <summary>
		/// Item count, used by Count, the indexer bound and the enumerator's stop point.
		/// </summary>
		private int _size;
		private int _capacity;

		public CheckDetailCollection()
		{
			this._array=new CheckDetail[16];
			this._capacity=0;
			this._size=0;
		}

		public CheckDetailCollection(DataTable dt)
		{
			this._array=new CheckDetail[16];
			this._capacity=0;
			this._size=0;
			Guid id;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				id=( Guid )dt.Rows[i]["ID"];
				// Rows need a Guid "ID" column; an object that is already present is not added
				// again.
				this.Add(CheckDetail.GetCheckDetail(id));
			}
		}

		public CheckDetailCollection(IDataReader dr)
		{
			this._array=new CheckDetail[16];
			this._capacity=0;
			this._size=0;
			while(dr.Read())
			{
				Guid id=( Guid )dr.GetGuid(0);
				this.Add(CheckDetail.GetCheckDetail(id));
			}
		}
		
		// ICollection Members
		public int Count 
		{
			get{ return _size;}
		}
	
		public bool IsSynchronized 
		{
			get{return false;}
		}

		public object SyncRoot 
		{
			get{return this;}
		}

		public void CopyTo(Array array, int index) 
		{
			throw new Exception("To be suplied");
		}
		/// <summary>
		/// used internaly to get a element at a specific index
		/// </summary>
		internal CheckDetail GetElement(int i) 
		{
			// Modulo keeps a non-negative index within the array.
			return _array[i%_array.Length];
		}

		public IEnumerator GetEnumerator()
		{
			return new CheckDetailCollection.CheckDetailEnumerator(this);
		}

		public bool IsFixedSize 
		{
			get {return false;}
		}

		public bool IsReadOnly 
		{
			get{return false;}
		}
		/// <summary>
		/// index access to the elements of the collection
		/// </summary>
		public CheckDetail this[int index]
		{
			get
			{
				// Only indices below _size are served; reads past the stored items throw.
				if(index<this._size)
				{
					return this._array[index];
				}
				else
				{
					throw new Exception("数组越界");
				}
			}
				
    
			set {throw new Exception("To be suplied");}
		}

		public CheckDetail this[string itemname]
		{
			get
			{
			throw new Exception("To be suplied");
			}
				
    
			set {throw new Exception("To be suplied");}
		}

		public int Add(CheckDetail value) 
		{
			foreach(CheckDetail item in _array)
			{
				if(item!=null)
                    if ((Object)value == (Object)item)
					    return -1;
			}

			// Grows only when every slot is used, to double the length or length plus
			// _MinimumGrow, whichever is larger.
			if (_size == _array.Length){
				int newcapacity = _array.Length * 2;
				if (newcapacity < _array.Length + _MinimumGrow){
					newcapacity = _array.Length + _MinimumGrow;
				}
				this.SetCapacity(newcapacity);
			}
			
			this._array[this._capacity]=value;

			this._capacity=(this._capacity+1)%this._array.Length;
			this._size++;
			// Returns the count after adding, so a duplicate is told apart by -1.
			return this._size;
		}

		private void SetCapacity(int capacity){
			CheckDetail[] newarray=new CheckDetail[capacity];
			if (_size > 0){
				if (this._capacity>0){
					Array.Copy(this._array, 0, newarray, 0, this._size);
				}
				else{
					Array.Copy(this._array, 0, newarray, 0, this._array.Length);
					Array.Copy(this._array, 0, newarray, this._array.Length, this._capacity);
				}
			}
			_array = newarray;
			// Items now sit in slots 0 to _size-1, so the next Add writes right after them.
			_capacity = _size;
		}
		
		public void Clear()
		{
			if (this._capacity>0)
			{
				System.Array.Clear(this._array, 0, this._size); 
			}
			else
			{
				System.Array.Clear(this._array, 0, this._array.Length);
				System.Array.Clear(this._array, 0, this._capacity); 
			}
			this._capacity=0;
			this._size=0;
		}

		public bool Contains(CheckDetail value)
		{
			// Reference comparison with null slots skipped, so Contains(null) is false.
			foreach(CheckDetail item in _array)
			{
				if(item!=null)
                    if ((Object)value == (Object)item)
					    return true;
			}
			return false;
		}

		public int IndexOf(CheckDetail value)
		{
			// The result is a raw array slot, or -1 when no slot holds the same reference.
			for(int i=0;i<_array.Length;i++)
			{
				if(_array[i]!=null)
					if((Object)value==(Object)_array[i])
					return i;
			}
			return -1;
		}

		public void Insert(int index,CheckDetail value)
		{
			if(value==null)
			{
				throw new Exception("插入对象不能为空");
			}
			
			foreach(CheckDetail item in _array)
			{
				if(item!=null)
					if((Object)value==(Object)item)
					throw new Exception("目标在集合中");
			}

			if (_size == _array.Length){
				int newcapacity = _array.Length * 2;
				if (newcapacity < _array.Length + _MinimumGrow){
					newcapacity = _array.Length + _MinimumGrow;
				}
				this.SetCapacity(newcapacity);
			}
			
			for(int i=_array.Length-1;i>=index;i--)
			{
				if(i==index)
				{
					_array[i]=value;
				}
				else
				{
					_array[i]=_array[i-1];
				}
			}

			this._capacity=(this._capacity+1)%this._array.Length;
			this._size++;
		}

		public void Remove(CheckDetail value)
		{
			// Null is ignored, and only the first slot holding the reference is removed.
			if(value==null)
			{
				return;
			}
			for(int i=0;i<_array.Length;i++)
			{
				if(_array[i]!=null)
					if((Object)value==(Object)_array[i])
					{
						this.RemoveAt(i);
						return;
					}
			}
		}

		public void RemoveAt(int index)
		{
			// Pulls every later slot down one place and empties the last, closing the gap.
			for(int i=index;i<_array.Length;i++)
			{
				if(i==_array.Length-1)
				{
					_array[i]=null;
				}
				else
				{
					_array[i]=_array[i+1];
				}
			}
			this._capacity=(this._capacity-1+this._array.Length)%this._array.Length;
			this._size--;
			// Halves the array once the count drops to half its length, never below four slots.
			if (_size == _array.Length/2){
				int newcapacity = _array.Length/2 ;
				if (newcapacity < _MinimumGrow){
					newcapacity =_MinimumGrow;
				}
				this.SetCapacity(newcapacity);
			}
		}

		public class  CheckDetailEnumerator: IEnumerator 
		{
			private CheckDetailCollection _lc;
			private int _index;
			private object _curentelement;
			
			internal CheckDetailEnumerator(CheckDetailCollection lc)
			{
				_lc=lc;
				_index=0;
				_curentelement=_lc._array;
				if(_lc._size==0)
				{
					_index=-1;
				}
			}

			public virtual bool MoveNext()
			{
				// A negative index means the collection was empty or already fully read; the
				// marker is restored so Current throws.
				if (_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				_curentelement=_lc.GetElement(_index);
				
				_index++;
				if(_index==_lc._size)
				{
					_index=-1;
				}
				return true;

			}

			public virtual void Reset() 
			{
				if(_lc._size==0)
				{
					_index=-1;
				}
				else
				{
					_index=0;
				}
				_curentelement=_lc._array;
			}

			public virtual object Current 
			{
				get
				{
					// Current is valid only after a MoveNext that returned true and before Reset
					// or a MoveNext that returns false.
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
					return _curentelement;
				}    
			}
		}
	}
}
