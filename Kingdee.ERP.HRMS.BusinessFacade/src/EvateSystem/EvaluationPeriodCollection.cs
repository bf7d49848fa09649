/*
 * Holds EvaluationPeriod objects in a growable array that refuses duplicates, filled by hand, from
 * the ID column of a DataTable, or from the first column of a data reader, with each ID loaded
 * through EvaluationPeriod.GetEvaluationPeriod. _size counts the stored items and _capacity is the
 * next write slot taken modulo the array length, so Add, Insert, RemoveAt and SetCapacity must
 * keep these two in step. Contains, IndexOf and the duplicate checks scan every slot and skip
 * nulls, so unused slots must stay null. The nested enumerator walks slots 0 to _size-1 through
 * GetElement.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Kingdee.ERP.HRMS.Common;



namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// EvaluationPeriodCollection 用于处理EvaluationPeriod对象集合。
	/// </summary>
	///
	public class EvaluationPeriodCollection:ICollection
	{
		public EvaluationPeriodCollection()
		{
			_array = new EvaluationPeriod[16];
			_capacity = 0;
			_size = 0;
		}
			/// <summary>
		/// 构建，根据数据表
		/// </summary>
		public EvaluationPeriodCollection(DataTable dt)
		{
			_array = new EvaluationPeriod[16];
			_capacity = 0;
			_size = 0;

			Guid id;
			for (int i=0;i<dt.Rows.Count;i++ )
			{
				
				// The column must hold a Guid, or the cast throws. A period that is already
				// present is dropped, because Add returns -1 without storing it.
				id =(Guid) dt.Rows[i]["ID"];
				this.Add(EvaluationPeriod.GetEvaluationPeriod(id));
			}

		}
		///构建，根据数据库阅读器
		public EvaluationPeriodCollection(IDataReader dr)
		{
			_array = new EvaluationPeriod[16];
			_capacity = 0;
			_size = 0;
			while (dr.Read())
			{
				Guid id;
				// Only the first column is read. The reader is consumed to its end, and closing it
				// is left to the caller.
				id = (Guid) dr.GetGuid(0);
				this.Add(EvaluationPeriod.GetEvaluationPeriod(id));
			}
		}
		#region 实现ICollection的只读属性。
		public int Count
		{
			get
			{return _size;}
		}

		public bool IsSynchronized
		{
			get {return false;}
		}

		public object SyncRoot
		{
			get{return this;}
		}
		public void CopyTo(Array array, int index)
		{
			throw new System.Exception("To be suplied");
		}
		#endregion //实现Icollection的属性及方法

		#region  返回数组中的某个对象元素
		internal Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvaluationPeriod GetElement(int i)
		{
		
			// The index wraps modulo the array length, so with 16 slots an index of 17 reads slot
			// 1. The enumerator only passes 0 to _size-1.
			return _array[i%_array.Length];
		}

		public IEnumerator GetEnumerator()
		{
			return new EvaluationPeriodEnumerator(this);
		}
		#endregion //返回数组中的某个对象元素

		#region 实现IList的属性和方法
		private const int _MinimumGrow = 4; //定义最小增加数组空间的单位大小
		private EvaluationPeriod[] _array; //定义一个元素为EvaluationPeriod对象的数组
		/// <summary>
		/// With 16 slots, after 16 Adds _size is 16 and _capacity has wrapped to 0, which
		/// SetCapacity and Clear read as a full array.
		/// </summary>
		private int _size, _capacity ;	//定义了当前集合中有效对象的元素个数和下一个写入位置


		public bool IsFixedSize
		{
			get
			{return false;}	
		}

		public bool IsReadOnly
		{
			get
			{return false;}
		}

		public EvaluationPeriod this[int index]
		{
			get
			{
				// Only the upper bound is checked against _size here.
				if(index < _size )
					return _array[index];
				else
					throw new System.Exception(HRResource.GetResource("数组越界", "009004026803"));
			}
			set
			{
				throw new System.Exception("To be suplied");
			}
		}//通过下标方式引用数组中的元素的属性

		public EvaluationPeriod  this[string itemname]
		{
			get
			{
				throw new System.Exception("To be suplied");
			}
			set
			{
				throw new System.Exception("To be suplied");
			}
		}

		//通过下标方式引用数组中的元素的属性的重载
		
		public int Add(EvaluationPeriod  value)
		{
			int ss;
			// Equality is tested with == against every slot, not only the first _size.
			foreach(Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvaluationPeriod item in _array)		//不在集合中的值都没有被初始化，故为空
			{
				if (item !=null && value==item)
				{
					ss = -1;
					return ss;
				}
			}
			// The array grows to double its length, or to length plus _MinimumGrow if that is
			// larger; 16 slots become 32.
			if(_size == _array.Length)
			{
				int rank;
				rank = _array.Length * 2;
				if(rank < _array.Length + _MinimumGrow)
					rank = _array.Length + _MinimumGrow;
				SetCapacity(rank);
			}
			
	
			// After growth SetCapacity has set _capacity to _size, for example 16 in a 32-slot
			// array, so the new item goes into slot 16.
			_array[_capacity] = value;
			_capacity++;
			_capacity %= _array.Length;
			_size++;
			return _size;	//返回当前集合中的元素个数

		}

		private void SetCapacity(int capacity) //修改数组的容量大小
		{
			Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvaluationPeriod[] array = new Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvaluationPeriod[capacity];
			// When _capacity is 0 and items are present, the array was full, so all old slots are
			// copied and the second copy moves nothing. Afterwards the items sit in slots 0 to
			// _size-1 and _capacity points just past them.
			if(_size > 0)
			{
				if(_capacity >0)
					Array.Copy(_array,0,array,0,_size);
				else
				{
					Array.Copy(_array,0,array,0,_array.Length);
					Array.Copy(_array,0,array,_array.Length,_capacity);
				}
			}
			_array = array;
			_capacity = _size;
		}

		public void Clear()
		{
			// This follows SetCapacity: a zero _capacity means every slot may be filled, so the
			// whole array is cleared.
			if(_capacity>0)
				Array.Clear(_array,0,_size);
			else
			{
				Array.Clear(_array,0,_array.Length);
				Array.Clear(_array,0,_capacity);
			}
			_capacity=0;
			_size = 0;
		}

		public bool Contains(EvaluationPeriod value)
		{
			foreach(Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvaluationPeriod item in _array)
			{
				if (item != null && value==item )
				{
					return true;
				}
			}
			return false;
			
		}

		public int IndexOf(EvaluationPeriod value)
		{
			// Returns the array slot of the first match, or -1 if there is none.
			for (int i=0;i<_array.Length;i++)
			{
				if(_array[i] != null && value == _array[i])
				{
					return i;
				}
			}
			return -1;
		}

		public void Insert(int index, EvaluationPeriod value)
		{

			// Unlike Add, a null value or one already present throws here instead of returning -1.
			if(value == null)
			{
				throw new System.Exception(HRResource.GetResource("插入对象不能为空", "009004026805")); 
			}

			foreach(Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.EvaluationPeriod item in _array)
			{
				if (item != null && value==item )
				{
					throw new System.Exception(HRResource.GetResource("目标在集合中", "009004026806")); 
				}
			}
			
			if(_size == _array.Length)
			{
				int rank;
				rank = _array.Length * 2;
				if(rank < _array.Length + _MinimumGrow)
					rank = _array.Length + _MinimumGrow;
				SetCapacity(rank);
			}
			// From the last slot down to index+1, each slot takes its left neighbour, and then
			// value lands in index. The index itself is not checked against _size.
			for(int i=_array.Length-1;i>=index;i--)
			{
				if(i != index)
				{
					_array[i] = _array[i-1];
				}
				else
				{
					_array[i] = value;
				}
			}

			_capacity++;
			_capacity %= _array.Length;
			_size++;
		}

		public void Remove(EvaluationPeriod value)
		{
			if (value == null)
				return;

			// Only the first match is removed; a null or absent value leaves the collection
			// unchanged.
			for(int i=0; i<_array.Length;i++)
			{
				if(_array[i] != null && value == _array[i])
				{
					RemoveAt(i);
					return;
				}
			}
		}

		public  void RemoveAt(int index)
		{
			// Every later slot shifts one place left and the last slot becomes null, which keeps
			// unused slots null for the scans in Add and Contains.
			for(int i=index;i<_array.Length;i++)
			{
				if(i != _array.Length-1)
				{
					_array[i] =	_array[i+1];
				}
				else
				{
					_array[i] = null;
				}
			}
			//当前集合的容量减一
			_capacity += _array.Length - 1;
			// Adding length-1 and taking the remainder steps _capacity back by one without going
			// negative, so 0 in a 16-slot array becomes 15.
			_capacity %= _array.Length;
			//同时有效对象的元素个数也减一
			_size--;
			//当元素的有效个数等于数组空间一半时，自动修改数组空间为当前有效对象的个数
			if(_size == _array.Length/2)
			{
				
				int rank;
				// A 32-slot array whose count drops to 16 shrinks to 16 slots. An 8-slot array
				// shrinks to 4, and never below _MinimumGrow.
				rank = _array.Length /2;
				if(rank < _MinimumGrow )
					rank = _MinimumGrow;
				SetCapacity(rank);
			}
			return ;
		}


		public class EvaluationPeriodEnumerator :IEnumerator	//定义一个枚举类
		{
			#region 变量区
			private   int  _index;		//当前的下标
			private   EvaluationPeriodCollection _lc; //定义EvaluationPeriodCollection变量
			private	  object _curentelement;
			#endregion
			#region
			internal EvaluationPeriodEnumerator(EvaluationPeriodCollection lc)//构造函数,
			{
				_lc = lc;
				_index = 0;
				// The collection's own array serves as a marker that means there is no current
				// element; Current throws while it is set.
				_curentelement = _lc._array;

				if(_lc._size == 0)
				{
					_index = -1;
				}
				
			}
			public virtual bool MoveNext()	//IEnumerator.MoveNext的实现部分
			{
				// An _index of -1 marks an empty collection or a finished pass.
				if(_index<0)
				{
					_curentelement=_lc._array;
					return false;
				}
				else
				{
					_curentelement = _lc.GetElement(_index);
					_index++;
					// After the last stored item is handed out, the index becomes -1, so the next
					// MoveNext returns false.
					if (_index == _lc._size)
					{
						_index = -1;
					}
					return true;
				}
			}
			public virtual void Reset()		//IEnumerator.Reset的实现部分
			{
				if(_lc._size == 0)
				{
					_index = -1;
				}
				else
				{
					_index = 0;
				}
				// Restoring the marker makes Current throw again until MoveNext runs.
				_curentelement = _lc._array;
			}
			public virtual object Current
			{
				get
				{
					if(_curentelement == _lc._array)
					{
						if (_index == 0)
						{
							throw new System.InvalidOperationException("Invalid Operation"); 
						}
						else
						{
							throw new System.InvalidOperationException("Invalid operation");
						}
					}
					return _curentelement;
				}
			}
			#endregion //实现IEnumerator方法
		    #endregion	//实现IList属性和方法
		}
	}

}
