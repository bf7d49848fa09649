/*
 * Keeps File objects in a growable array that starts at 16 slots, and rejects a value already
 * present by == comparison. Add writes at the slot held in _capacity, which moves forward modulo
 * the array length, while _size counts stored elements. SetCapacity grows or shrinks the array and
 * resets _capacity to _size. Insert and RemoveAt shift slots right or left around an index, and
 * FileEnumerator reads indexes 0 to _size - 1 through GetElement.
 */
using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.FileSystem
{
	 public class FileCollection:ICollection
	{
		/// <summary>
		/// Smallest growth step and smallest size after shrinking. Growing 16 slots gives 32,
		/// because doubling adds more than 4.
		/// </summary>
		private const int _MinimumGrow = 4;
		/// <summary>
		/// Unused slots hold null. The duplicate checks, Contains, IndexOf and Remove scan every
		/// slot and skip the nulls.
		/// </summary>
		private File[] _array;
		
		//集合的有效元素数目，
		private int _size;
		
		//最大有效索引
		private int _capacity;
		
        //构造函数
		public FileCollection()
		{
			this._array=new File[16];
			this._capacity=0;
			this._size=0;
		}
		
		public FileCollection(DataTable dt)
		{
			this._array=new File[16];
			this._capacity=0;
			this._size=0;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Each row's "ID" value is cast straight to Guid, so DBNull or another type there
				// makes the constructor throw.
				Guid _id=(Guid)dt.Rows[i]["ID"];
				this.Add(new File(_id));
			}
		}

		public int Count
		{
			get {return this._size;}
		}
		
		public bool IsSynchronized
		{
			get {return false;}
		}
		
		public object SyncRoot
		{
			get {return this;}
		}
		
		public void CopyTo(System.Array array,int index)
		{
			throw new Exception("To be suplied");
		}
		
		/// <summary>
		/// The index wraps modulo the array length, so with 16 slots index 18 reads slot 2.
		/// </summary>
		internal File GetElement(int i)
		{
			return this._array[i%this._array.Length];
		}
		
		public IEnumerator GetEnumerator()
		{
			return new FileEnumerator(this);
		}
		
		public bool IsFixedSize
		{
			get {return false;}	//无固定大小
		}
		
		public bool IsReadOnly
		{
			get {return false;}		//无只读属性
		}
		
		//索引器
		public File this[int index]
		{
			get
			{
				// Only the upper bound is checked here, so a negative index fails in the array
				// access itself.
				if(index<this._size)
				{
					return this._array[index];
				}
				throw new Exception("数组越界");
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

		public File this[string itemname]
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
		
		//以下为强类型成员
		//加入元素
		public int Add(File value)
		{
			// A value that is already stored leaves the collection unchanged and returns -1.
			// Otherwise the return value is the new count, so the first Add returns 1.
			foreach(File f in this._array)
			{
				if(f!=null && value==f)
					return -1;
			}
			
			if(this._size==this._array.Length)
			{
				int newSize;
				newSize=this._array.Length*2;
				if(newSize<(this._array.Length+_MinimumGrow))
				{
					newSize=this._array.Length+_MinimumGrow;
				}
				this.SetCapacity(newSize);
			}
			this._array[this._capacity]=value;
			this._capacity=(this._capacity+1)%this._array.Length;	
			this._size++;
			return this._size;
		}
		
		//此过程验证容量， 并根据需要 进行数组扩充
		private void SetCapacity(int capacity)
		{
			File[] _temparray=new File[capacity];
			if(this._size>0)
			{	
				// Example: after 16 Adds into 16 slots, _capacity has wrapped to 0. The else
				// branch then copies all 16 slots, and _capacity becomes 16, which is the slot the
				// next Add writes.
				if(this._capacity>0)
				{
					Array.Copy(this._array,0,_temparray,0,this._size);
				}
				else
				{
					Array.Copy(this._array,0,_temparray,0,this._array.Length);
					Array.Copy(this._array,0,_temparray,this._array.Length,this._capacity);
				}
			}
			this._array=_temparray;
			this._capacity=this._size;
		}

		public void Clear()
		{
			if(this._capacity>0)
			{
				Array.Clear(this._array,0,this._size);	//数组清空，无扩容
			}
			else
			{
				Array.Clear(this._array,0,this._array.Length); //数组清空 无扩容
				Array.Clear(this._array,0,this._capacity);
				
			}
			
			this._capacity=0;
			this._size=0;
		}
		
		public bool Contains(File value)
		{
			foreach(File f in this._array)
			{
				if(f!=null && value==f)
					return true;
			}
			return false;
		}
		
		public int IndexOf(File value)
		{//返回集合中值与value相同元素的索引
			// Returns the raw slot number of the first match, or -1 if there is none.
			for(int i=0;i<this._array.Length;i++)
			{
				if(this._array[i]!=null && value==this._array[i])
					return i;
			}
			return -1;
		}

		//要在指定索引位置[index] 插入值
		public void Insert(int index,File value)
		{
			//目前的作法是不允许有重复元素
			if(value==null)
				throw new Exception("插入对象不能为空");

			foreach(File f in this._array)
			{
				if(f!=null && value==f)
					throw new Exception("目标在集合中");
			}
			//当数组有效元素_size=其容量_array.Length时扩充容量
			if(this._size==this._array.Length)
			{
				int newSize;
				newSize=this._array.Length*2;
				if(newSize<(this._array.Length+_MinimumGrow))
				{
					newSize=this._array.Length+_MinimumGrow;
				}
				this.SetCapacity(newSize);
			}
			//进行数组调整
			for(int i=this._array.Length-1;i>=index;i--)
			{
				// Slots from the end down to index move one step right, and index receives value.
				// For example, inserting x at 1 into a, b, c gives a, x, b, c.
				if(i!=index)
					this._array[i]=this._array[i-1];
				else
					this._array[i]=value;
				
			}
			this._capacity=(this._capacity+1)%this._array.Length;	
			this._size++;
		}

		public void Remove(File value)
		{
			
			if(value==null)
				return;
			
			for(int i=0;i<this._array.Length;i++)
			{
				if(this._array[i]!=null && value==this._array[i])
				{
					this.RemoveAt(i);
					return;
				}
			}			
		}
		
		public void RemoveAt(int index)
		{
			// Slots after index move one step left and the last slot becomes null. _capacity then
			// steps back, wrapping from 0 to the last slot.
			for(int i=index;i<this._array.Length;i++)
			{
				if(i!=this._array.Length-1)
					this._array[i]=this._array[i+1];
				else
					this._array[i]=null;
			}
			this._capacity=(this._capacity-1+this._array.Length)%this._array.Length;	
			this._size--;
			//处理完，如果当前成员数目=规定成员数1/2，则调整数组内存缩小
			if(this._size==this._array.Length/2)
			{
				// When the count falls to exactly half the slots, the array halves, but never
				// below 4. For example, 32 slots holding 16 elements become 16 slots.
				int newSize=this._array.Length/2;
				if(newSize<_MinimumGrow)
					newSize=_MinimumGrow;

				this.SetCapacity(newSize);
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
		
		/// <summary>
		/// _index of -1 marks an empty collection or a finished walk. A _curentelement that holds
		/// the backing array itself marks that no element is current, and Current then throws.
		/// </summary>
		public class FileEnumerator:IEnumerator
		{
				FileCollection _lc;
				int _index;
				object _curentelement;
			
			internal FileEnumerator(FileCollection lc)
			{
				this._lc=lc;
				this._index=0;
				this._curentelement=this._lc._array;
				if(this._lc._size==0)
					this._index=-1;
			}

			public virtual bool MoveNext()
			{
				if(this._index<0)
				{
					this._curentelement=this._lc._array;
					return false;
				}
				// After the _size-th element is returned, _index becomes -1, so the next call
				// returns false.
				this._curentelement=this._lc.GetElement(this._index);
				this._index++;
				if(this._index==this._lc._size)
					this._index=-1;
				return true;
			}

			public virtual void Reset()
			{
				if(this._lc._size==0)
					this._index=-1;
				else
					this._index=0;
				this._curentelement=this._lc._array;
			}
			#region "属性"
			public virtual object Current
			{
				get
				{
					if(this._curentelement==this._lc._array)
					{
						if(this._index==0)
							throw new InvalidOperationException("Invalid Operation");
						else
							throw new InvalidOperationException("Invalid operation");
					}
					return this._curentelement;
				}
			}

			#endregion
		}

	}

}
