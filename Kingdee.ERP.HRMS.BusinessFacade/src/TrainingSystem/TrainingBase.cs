/*
 * Provides business-layer objects for training data. TrainingInstrument keeps only an id and
 * passes every property read and write to a fresh data-access object keyed by that id, so nothing
 * is cached and each access goes to the database layer; its static helpers look up, list, add and
 * delete instruments. ProjectCategoryCollection stores ProjectCategory references in a growable
 * array, rejecting entries that compare equal with ==, and is walked by its nested enumerator,
 * which reads the live collection rather than a copy.
 */
using System;
using System.Collections;
using System.Data;

using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;


namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// Summary description for TrainingInstrument.
	/// </summary>
	
	public class TrainingInstrument
	{
		private Guid m_id;
		public TrainingInstrument(Guid id)
		{
			m_id=id;
		}
		
		public Guid ID
		{
			get{return m_id;}
		}
		public string Name
		{
			get{
				TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
				return dbObj.GetName(m_id);
			}
			set{
				TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
				dbObj.SetName(m_id,value);
			}
		}
		public string Organization
		{
			get{
				TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
				return dbObj.GetOrganization(m_id);
			}
			set{
				TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
				dbObj.SetOrganization(m_id,value);
			}
		}
		public string Province
		{
			get{
				TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
				return dbObj.GetProvince(m_id);
			}
			set{
				TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
				dbObj.SetProvince(m_id,value);
			}
		}
		public string City
		{
			get{
				TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
				return dbObj.GetCity(m_id);
			}
			set{
				TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
				dbObj.SetCity(m_id,value);
			}
		}
		public string ContactMode
		{
			get{
				TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
				return dbObj.GetContactMode(m_id);
			}
			set{
				TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
				dbObj.SetContactMode(m_id,value);
			}
		}
		public string Introduction
		{
			get{
				TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
				return dbObj.GetIntroduction(m_id);
			}
			set{
				TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
				dbObj.SetIntroduction(m_id,value);
			}
		}
		public string Memo
		{
			get{
				TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
				return dbObj.GetMemo(m_id);
			}
			set{
				TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
				dbObj.SetMemo(m_id,value);
			}
		}		

		/// <summary>
		/// Guid.Empty maps to null; any other id is wrapped as is, with no check that a matching
		/// record exists.
		/// </summary>
		public static TrainingInstrument GetTrainingInstrument(Guid id)
		{
			if(id == Guid.Empty)
				return null;
			return new TrainingInstrument(id); 
		}
		public static TrainingInstrumentCollection GetInstruments(string code)
		{
			TrainingInstrumentDBInfo dbObj = new TrainingInstrumentDBInfo();
			return new TrainingInstrumentCollection(dbObj.GetInstruments(code));
		}
		/// <summary>
		/// The id returned by the data layer goes through GetTrainingInstrument, so an empty Guid
		/// from AddInstrument yields null rather than an object.
		/// </summary>
		public static TrainingInstrument AddInstrument(string code)
		{
			TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
			return TrainingInstrument.GetTrainingInstrument(dbObj.AddInstrument(code));
		}
		public static void DeleteInstrument(Guid id)
		{
			TrainingInstrumentDBUpdate dbObj = new TrainingInstrumentDBUpdate();
			dbObj.DeleteInstrument(id);
		}
	}


	/// <summary>
	/// Summary description for TrainingActivity.
	/// </summary>
	public class TrainingActivity
	{
		private Guid m_id;

		protected TrainingActivity(Guid id)
		{
			m_id = id;
		}


		public Guid ID
		{
			get{return m_id;}
		}

		public string Subject
		{
			get{throw new Exception("To be supplied");}
		}
		public string Content
		{
			get{throw new Exception("To be supplied");}
		}
	
		public short Category
		{
			get{throw new Exception("To be supplied");}
		}

		public short Propertity
		{
			get{throw new Exception("To be supplied");}
		}

		public short AppraisalManner
		{
			get{throw new Exception("To be supplied");}
		}
		public string Purpose
		{
			get{throw new Exception("To be supplied");}
		}
		public Cost Cost
		{
			get{throw new Exception("To be supplied");}
		}
		public string Description
		{
			get{throw new Exception("To be supplied");}
		}
		public string ForPersons
		{
			get{throw new Exception("To be supplied");}
		}
		public AttendeeCollection Attendees
		{
			get{throw new Exception("To be supplied");}
		}
		public int Number
		{
			get{throw new Exception("To be supplied");}
		}

		public DateTime StartTime
		{
			get{throw new Exception("To be supplied");}
		}

		public DateTime EndTime
		{
			get{throw new Exception("To be supplied");}
		}
		public int Duration
		{
			get{throw new Exception("To be supplied");}
		}
		public string Address
		{
			get{throw new Exception("To be supplied");}
		}
		public object Positions
		{
			get{throw new Exception("To be supplied");}
		}

		public Status Status
		{
			get{throw new Exception("To be supplied");}
		}
		
		public object Campany
		{
			get{throw new Exception("To be supplied");}
		}
		public static TrainingActivity GetTrainingActivity(Guid id)
		{
			throw new Exception("To be supplied");
		}
	}
	/// <summary>
	/// Summary description for ProjectCategoryCollection.
	/// </summary>
	public class ProjectCategoryCollection : ICollection
	{
		public ProjectCategoryCollection()
		{
			
			_array=new ProjectCategory[_DefaultInitialCapacity];
			_capacity=0;
			_size = 0;
		}
		/// <summary>
		/// Each row must have a Guid column named ID; every id is turned into a ProjectCategory and
		/// passed to Add, so a row whose category compares equal to one already stored is dropped.
		/// </summary>
		public ProjectCategoryCollection(DataTable dt)
		{
			_array=new ProjectCategory[_DefaultInitialCapacity];
			_capacity=0;
			_size = 0;
			
			for(int i=0;i<dt.Rows.Count; i++)
			{
				Guid projectid = (Guid)dt.Rows[i]["ID"];
				ProjectCategory pc = ProjectCategory.GetProjectCategory(projectid);
				this.Add(pc);
			}
		}
		#region //集合操作属性
		public int Count
		{
			get{return _size;}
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

		#endregion
		/// <summary>
		/// The index is wrapped modulo the backing array length, so a value past the end reads from
		/// the start of the array; the enumerator fetches its items through this method.
		/// </summary>
		internal ProjectCategory GetElement(int i) 
		{
			return((ProjectCategory)(_array[i % _array.Length]));
		}

		public IEnumerator GetEnumerator() 
		{
			return new ProjectCategoryEnumerator(this);
		}
		#region //集合操作方法
		public bool IsFixedSize 
		{ 
			get{return false;}
		}

		public bool IsReadOnly 
		{
			get{return false;}
		}

		// 索引器.
		public ProjectCategory this[int index] 
		{
			get
			{
				// Only the upper bound is checked against Count; a negative index reaches the
				// array access directly, which throws IndexOutOfRangeException.
				if(index < _size) 
				{
					return (ProjectCategory)(_array[index]);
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

		//索引器 String索引
		public ProjectCategory this[string itemname]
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
		#endregion

		#region //添加方法系列
		/// <summary>
		/// Duplicates are detected with == over every slot of the backing array, skipping nulls,
		/// and give -1; otherwise the return value is the new Count, not the slot the value was
		/// stored in.
		/// </summary>
		public int Add(ProjectCategory value) 
		{
			//保证不能有重复的数据
			foreach(ProjectCategory pc in _array)
			{
				if(pc != null && value == pc)
				{
					return -1;
				}
			}

			if(_size == _array.Length)
			{
				// Growth doubles the length but adds at least _MinimumGrow: a full 16-slot array
				// becomes 32.
				int newSize = _array.Length * 2;
				if(newSize < _array.Length + _MinimumGrow) 
				{ 
					newSize = _array.Length + _MinimumGrow;
				}
				
				
				//增加数组尺寸
				SetCapacity(newSize);
			}

			// After 16 adds to a 16-slot array the write slot has wrapped to 0 and _size is 16,
			// which triggers growth on the next Add.
			_array[_capacity] = value;
			_capacity = (_capacity + 1) % _array.Length;
			_size += 1;

			return _size;
		}
		//新增集合，扩充集合空间
		//新的空间比原来要大;	
		private void SetCapacity(int capacity)
		{ 
			//根据新的长度创建新的数组
			ProjectCategory[] newArray = new ProjectCategory[capacity];
			

			// When _capacity is 0, as after filling a 16-slot array, the else branch copies the
			// whole old array into slots 0-15 and its second copy moves 0 items.
			if(_size > 0) 
			{
				//判断是否有循环的数据
				if(_capacity > 0)
				{
					//如果没有头尾线性的复制到新的数组
					Array.Copy(_array, 0, newArray, 0, _size);
				}
				else 
				{
					//如果有头尾循环的放到新数组中
					//如果以前有循环数据，那么将头尾的数据循环复制到新的数组(从头碰到尾端)
					Array.Copy(_array, 0, newArray, 0, _array.Length);
					//循环后的部分拷贝
					Array.Copy(_array, 0, newArray, _array.Length, _capacity);
				}
			}

			_array = newArray;
			// The next write slot becomes the item count: in the 16-to-32 example _capacity is 16,
			// so the following Add fills slot 16.
			_capacity = _size;
		}
		#endregion

		#region //根除操作系列
		/// <summary>
		/// Keeps the current array length; with _capacity above 0 only the first Count slots are
		/// nulled, otherwise the whole array is, and both counters return to 0.
		/// </summary>
		public void Clear()
		{
			if(_capacity > 0)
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
		#endregion		
		//检查是否包含某值
		public bool Contains(ProjectCategory value) 
		{
			// Scans every slot of the backing array, not just the first Count, using == and
			// skipping nulls.
			foreach(ProjectCategory pc in _array)
			{
				if(pc != null && value == pc)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the raw slot in the backing array where the first == match sits, or -1.
		/// </summary>
		public int IndexOf(ProjectCategory value) 
		{
			for(int i = 0; i < _array.Length; i++) 
			{
				if(_array[i] != null && value == _array[i]) 
				{
					return i;
				}
			}
			return -1;
		}

		//插入某对象
		public void Insert(int index, ProjectCategory value) 
		{
			// Unlike Add, which returns -1, Insert throws for null and for a value already
			// present, then grows the array by the same rule as Add.
			if(value == null)
			{
				throw new Exception("插入对象不能为空");
			}

			//不能重复插入数据
			foreach(ProjectCategory pc in _array)
			{
				if(pc != null && value == pc)
				{
					throw new Exception("目标在集合中");
				}
			}
			//当目标所在的列表已满;将重新创建新的数组
			if(_size == _array.Length)
			{
				int newSize = _array.Length * 2;
				if(newSize < _array.Length + _MinimumGrow) 
				{ 
					newSize = _array.Length + _MinimumGrow;
				}
				
				//增加数组容量;
				SetCapacity(newSize);
			}

			//从最后一个向前循环.直到找到目标
			for(int i = _array.Length-1; i >= index; i--)
			{
				// Walking down from the last slot, each slot above index takes its lower neighbour
				// and the slot at index receives the value, shifting later items one place right.
				if(i != index)
				{
					_array[i] = _array[i-1];
				}
				else
				{
					_array[i] = value;
				}
			}
			_capacity = (_capacity + 1) % _array.Length;
			_size += 1;
		}
		//移除某对象
		public void Remove(ProjectCategory value) 
		{
			// A null value is ignored; otherwise only the first matching slot is removed, through
			// RemoveAt.
			if(value == null)
			{
				return;
			}

			for(int i = 0; i < _array.Length; i++) 
			{
				if(_array[i] != null && value == _array[i]) 
				{
					RemoveAt(i);
					return;
				}
			}
				
		}
		//移除基于索引的对象
		public void RemoveAt(int index)
		{
			//将目标以后的值循环向前移一步
			for(int i = index; i < _array.Length; i++) 
			{
				// Every slot after index moves one place left and the last slot is set to null.
				if(i != _array.Length-1)
				{
					_array[i] = _array[i+1];
				}
				else
				{
					_array[i] = null;
				}
			}
			//最后部分的数据甩掉
			_capacity = (_capacity - 1 + _array.Length) % _array.Length;
			_size -= 1;

			//如果减到一半；重新分配内存
			if(_size == _array.Length/2) 
			{
				// Shrinking happens when Count falls to exactly half the length, to half the
				// length but never below _MinimumGrow: a 32-slot array left holding 16 becomes 16
				// slots, while a 4-slot array holding 2 stays at 4.
				int newSize = _array.Length / 2;
				if(newSize < _MinimumGrow) 
				{ 
					newSize = _MinimumGrow; 
				}
				SetCapacity(newSize);
			}
		}

		private ProjectCategory[] _array;
		private int _size;
		/// <summary>
		/// Used as the slot the next Add writes to, advanced modulo the array length, not as the
		/// array length itself.
		/// </summary>
		private int _capacity;
		private const int _MinimumGrow = 4;
		private const int _DefaultInitialCapacity = 16;

		#region //循环器
		/// <summary>
		/// An _index of -1 marks that no items remain, and _curentelement holding the collection's
		/// backing array marks that no item is current, so Current throws InvalidOperationException
		/// before the first MoveNext and after the last.
		/// </summary>
		public class ProjectCategoryEnumerator : IEnumerator 
		{
			internal ProjectCategoryEnumerator(ProjectCategoryCollection lc) 
			{
				_lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				if(_lc._size == 0) 
				{
					_index = -1;
				}
			}

			public virtual bool MoveNext() 
			{
				if(_index < 0)
				{
					// Restoring the marker makes Current throw again once enumeration has ended.
					_curentelement = _lc._array;
					return false;
				}
				// Once _index reaches Count it is set to -1, so the call after the last item
				// returns false.
				_curentelement = _lc.GetElement(_index);
				_index++;
				if(_index == _lc._size) 
				{
					_index = -1;
				}
				return true;
			}

			public virtual void Reset() 
			{
				// Returns to the start, or straight to the finished state if the collection is
				// empty.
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

			private ProjectCategoryCollection _lc;
			private int _index;
			private object _curentelement;
		}
		#endregion
	}
}
