/*
 * NewEmployeeSettingBase manages HRMS_NewEmpSetting, which lists the fields used for new employees
 * with display and must-fill flags and an order, and resolves each field's ID from the hrms_tables
 * and hrms_fields metadata. JobCollection stores Job objects in an array that starts with 16
 * slots; _size counts the items and _capacity holds the next write slot, which wraps modulo the
 * array length. Adding to a full array doubles it, and removing down to half its length halves it,
 * with a minimum of 4. JobEnumerator walks the items through GetElement and uses the array itself
 * as a marker for having no current element.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	#region 新员工基础设置
	public class NewEmployeeSettingBase
	{
		/// <summary>
		/// Fixed table names that are exposed only through the read-only properties below.
		/// </summary>
		private string employeetable	= "HM_Employees";
		private string employeeaddintable = "HM_EmployeesAddInfo";
		private string workinfotable	= "HM_EM_WorkInfo";
		private string workinfoaddintable = "HM_EM_WorkAddInfo";

		public string EMPLOYEETABLE		{ get { return employeetable; }}
		public string EMPLOYEEADDINTABLE{ get { return employeeaddintable; }}
		public string WORKINFOTABLE		{ get { return workinfotable; }}
		public string WORKINFOADDINTABLE{ get { return workinfoaddintable; }}
		
		public NewEmployeeSettingBase()
		{

		}

		/// <summary>
		/// Removes every setting row, with no filter.
		/// </summary>
		public static void ClearAllSettingItems()
		{
			string strSql = "DELETE HRMS_NewEmpSetting ";
			DbUtils.RunCommand(strSql);
		}
		
		public static void CreateSettingItem( string sysTableName,string sysFieldName,string fieldName,bool display,bool mustFill,int sequence )
		{
			string strSql;

			// The name check ignores case and surrounding spaces. These two fields get a fixed
			// FieldID instead of one looked up in hrms_fields.
			if ( ( sysTableName.ToUpper().Trim() == "HM_EMPLOYEES" ) && 
				( ( sysFieldName.ToUpper().Trim() == "SPECIALITYID" ) || ( sysFieldName.ToUpper().Trim() == "AWARDDATE" ) ) )
			{
				Guid fieldID = System.Guid.Empty;
				switch( sysFieldName.ToUpper().Trim() )
				{
					case "SPECIALITYID":
						fieldID = new Guid( "DA32D777-CD84-448F-B383-D9A97F19DF24" );				
						break;
					case "AWARDDATE":
						fieldID = new Guid( "86A960F9-5C2D-4FE5-B425-F1D0FE54837E" );				
						break;
					default:
						break;
				}
				
				strSql = @"INSERT INTO HRMS_NewEmpSetting(ID,SysTableName,SysFieldName,FieldName,Display,MustFill,Sequence,FieldID) 
                                     VALUES(newid(),?,?,?,?,?,?,?) ";
				DbUtils.RunCommand( strSql,
					DbUtils.MakeNVarCharInParam("",sysTableName,50),
					DbUtils.MakeNVarCharInParam("",sysFieldName,50),
					DbUtils.MakeNVarCharInParam("",fieldName,50),
					DbUtils.MakeBitInParam("",display),
					DbUtils.MakeBitInParam("",mustFill),
					DbUtils.MakeInt32InParam("",sequence),
					DbUtils.MakeGuidInParam("",fieldID) 
				);							
			}
			else
			{
				// INSERT ... SELECT inserts one row per matching field, so an unknown table or
				// field name inserts nothing and raises no error here.
				strSql = @"INSERT INTO HRMS_NewEmpSetting(ID,SysTableName,SysFieldName,FieldName,Display,MustFill,Sequence,FieldID) 
	                    select newid(),?,?,?,?,?,?,hf.id
			                    from hrms_fields hf
			                    join hrms_tables ht on hf.tableid=ht.id
			                    where  ht.sys_table_name = ? 
				                    and hf.sys_field_name_ = ?";
				
				// The last two parameters fill the WHERE placeholders, using the names exactly as
				// passed.
				DbUtils.RunCommand( strSql,
					DbUtils.MakeNVarCharInParam("",sysTableName,50),
					DbUtils.MakeNVarCharInParam("",sysFieldName,50),
					DbUtils.MakeNVarCharInParam("",fieldName,50),
					DbUtils.MakeBitInParam("",display),
					DbUtils.MakeBitInParam("",mustFill),
					DbUtils.MakeInt32InParam("",sequence),
					DbUtils.MakeNVarCharInParam("",sysTableName,50),
					DbUtils.MakeNVarCharInParam("",sysFieldName,50)
				);				
			}
		}
		
		public static DataTable GetAllSettingItems()
		{
			DataTable dt;
			// The rows come back in Sequence order.
			string strSql = "SELECT * FROM HRMS_NewEmpSetting ORDER BY sequence";
			DbUtils.RunSelectCommand(strSql,out dt);
			return dt;
		}

		public static DataTable GetAllSettingFields()
		{
			DataTable dt;
			// {0} becomes the name column for the current culture, aliased as name so that readers
			// always find "name". An inner join drops settings whose FieldID matches no field.
			string strSql = @"SELECT hf.ID,{0},hn.SysTableName,hf.tableid,hf.sys_field_name_ as SysFieldName,hf.DataType,
                            hf.DataLength,hf.RefFieldID,hf.RefShowFieldID,hf.AllowNull,hf.DefaultExpress,
                            hf.InputType,hf.Remark,hf.Status,hf.Alias,hf.Sequence_,hf.Name_En,hf.Name_CHT,
                            hf.FBusinessTypeID,hf.FF7Parameter,hf.FF7NameFieldID,Sequence
                            FROM hrms_fields hf
                            JOIN HRMS_NewEmpSetting hn ON hf.id=hn.fieldid
                            order by hn.Sequence";

			// The cultures are matched on their exact names: "en-US" falls to the default hf.name,
			// and only "en" selects name_en.
			switch( HRResource.GetCultureInfo().Name )
			{
				case "zh-CHS":
					strSql = string.Format( strSql, "hf.name" );
					break;
				case "zh-CHT":
					strSql = string.Format( strSql, "hf.name_cht as name" );
					break;
				case "en":
					strSql = string.Format( strSql, "hf.name_en as name" );
					break;
				default:
					strSql = string.Format( strSql, "hf.name" );
					break;
			}

			DbUtils.RunSelectCommand( strSql, out dt );
			return dt;
		}

		public static DataTable GetTableSettingItems( string tableName )
		{
			DataTable dt;
			// Matches the stored SysTableName against tableName, which is sent as NVarChar of up
			// to 50 characters.
			string strSql  = "SELECT * FROM HRMS_NewEmpSetting WHERE sysTableName=?";
			DbUtils.RunSelectCommand( strSql, out dt, DbUtils.MakeNVarCharInParam("", tableName, 50) );
			return dt;
		}
	}
	#endregion

	#region 职位代表岗位
	// 职位岗位表头(借用集合类)
	public class JobCollection : ICollection
	{
		/// <summary>
		/// Starts empty with 16 slots and the write position at slot 0.
		/// </summary>
		public JobCollection()
		{
			this._array = new Job[16];
			this._capacity = 0;
			this._size = 0;
		}
		// 根据数据读取器生成数据
		public JobCollection(System.Data.IDataReader dr)
		{
			this._array = new Job[16];
			this._capacity = 0;
			this._size = 0;
			// Builds a new Job for each ID in column 0. Because Add compares references, repeated
			// IDs are each stored.
			while(dr.Read())
			{
				Guid id = (Guid)dr.GetGuid(0);
				this.Add(new Job(id));
			}
		}
		// 根据自定义查询生成数据
		public JobCollection(System.Data.DataTable dt)
		{
			this._array = new Job[16];
			this._capacity = 0;
			this._size = 0;
			// Each value in column 0 is cast to Guid, and each Job is built from its ID.
			for(int i = 0; i < dt.Rows.Count;i++)
			{
				Guid id = (Guid)dt.Rows[i][0];
			    this.Add(new Job(id));
			}
		}
		#region 自定义接口
		// 自定义查询
		public JobCollection Select(string querystring)
		{
			JobCollection jc = new JobCollection();
			for(int i = 0;i < this.Count;i++)
			{
			}
			throw new Exception("To be suplied");
		}
		#endregion

		#region ICollection 接口
		//返回集合中的元素个数
		public int Count   
		{
			// Counts the stored items, which is not the same as the array length.
			get { return _size; }
		}
		//返回指示此接口对象是否线程安全的bool值
		public Boolean IsSynchronized   
		{
			get { return false; }
		}
		//返回集合的引用
		public object SyncRoot   
		{
			get { return this; }
		}
		//将集合对象中的元素复制到一个Array对象中，从指定的index开始   
		public void CopyTo(Array array, int index)   
		{
			throw new Exception("To be suplied");
		}
		//根据传入的下标返回循环链表集合中的所需要的元素
		internal Job GetElement(int i)   
		{
			// Wraps the index around the array length: with 16 slots, i = 18 reads slot 2.
			return this._array[i % this._array.Length];
		}
		#endregion
		
		#region Enumerator
		//返回对集合进行迭代的枚举数
		public System.Collections.IEnumerator   GetEnumerator()   
		{
			return new JobEnumerator(this);
		}

		// IList 接口
		public bool   IsFixedSize   
		{
			get { return false; }
		}
		public bool   IsReadOnly   
		{
			get { return false; }
		}
		public Job this   [int index]   
		{
			get  
			{
				// Only the upper bound is checked against _size, and the slot is read directly by
				// index.
				if(index < _size)
				{
					return this._array[index];
				}
				else
				{
					throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("数组越界","009004026803") );
				}
			}
			set   
			{
				throw new Exception("To be suplied");
			}
		}
		// 根据名字取出信息
		public Job this[string itemname]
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
		//向集合中加入一个元素   
		public int Add(Job value)   
		{
			// Skips an object that is already stored, by reference, and returns -1. Otherwise it
			// returns the new count, not the slot that was used.
			foreach(Job temp in this._array)
			{
				if((value == temp) && (temp != null))
				{
					return -1;
				}
			}

			// A full array doubles in size, for example 16 to 32. The +4 floor only matters for
			// lengths under 4.
			if (this._size == this._array.Length)   
			{   
				int newCapacity = this._array.Length * 2;   
				if (newCapacity < (this._array.Length + 4))   
				{   
					newCapacity = this._array.Length + 4;   
				}   
				this.SetCapacity(newCapacity);   
			}   
			// Example: with 16 slots all filled, _capacity has wrapped to 0. The 17th Add grows
			// the array to 32, sets _capacity to 16, writes slot 16 and leaves _capacity at 17.
			this._array[this._capacity] = value;   
			this._capacity = (this._capacity + 1) % this._array.Length;   
			this._size++;
			return this._size;
		}

		// 扩选endarray的capacity，endarray内部循环链表结构改成顺序存储结构，
		// 并将array中的值复制到endarray中成为其初始值
		private void SetCapacity(int capacity)   
		{   
			Job[] array = new Job[capacity];   
			if (this._size > 0)   
			{   
				if (this._capacity > 0)   
				{   
					System.Array.Copy(this._array,0,array,0,this._size);
				}   
				else   
				{   
					System.Array.Copy(this._array,0,array,0,this._array.Length); 
					System.Array.Copy(this._array,0,array,this._array.Length,this._capacity);
				}   
			}   
			this._array = array;   
			this._capacity = this._size;  
		}   
		//清除集合中的所有元素   
		public void Clear()   
		{   
			// Nulls the slots in use and resets both counters, keeping the current array length.
			if (this._capacity > 0)   
			{   
				System.Array.Clear(this._array,0,this._size);
			}   
			else   
			{    
				System.Array.Clear(this._array,0,this._array.Length);
				System.Array.Clear(this._array,0,this._capacity);
			}   
			this._capacity = 0;   
			this._size = 0;
		}   
		//确定集合中是否存在指定元素   
		public Boolean Contains(Job value)   
		{   
			// Compares by reference across every slot, so a different Job object with the same ID
			// is not found.
			foreach (Job temp in this._array)   
			{   
				if ((value == temp) && (temp != null))   
				{   
					return true;   
				}   
			}   
			return false;   
		}   
		//返回集合中指定元素所在的索引值，若存在多个相同元素，则返回最先出现的相同元素的索引值，若不存在，则返回-1。   
		public int IndexOf(Job value)   
		{   
			// Matches by ID rather than by reference and skips null slots. value must not be null,
			// because its ID is read.
			for (int i = 0; i < this._array.Length; i++)   
			{   
				if ((this._array[i] != null) && (this._array[i] != null) )   
				{   
					if(value.ID == this._array[i].ID)
					{
						return i;   
					}
				}   
			}   
			return -1;   
		}   
		//将指定存在的元素放置在集合的指定位置中   
		public void Insert(int index, Job value)   
		{   
			// Rejects null and rejects an object that is already stored. It grows the array when
			// full, shifts every slot from index onward one place right (dropping the last slot),
			// and writes value at index. Example: with 3 items in 16 slots, Insert(1, x) moves
			// slots 1 to 14 up one and puts x in slot 1.
			if (value == null)   
			{   
				throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("插入对象不能为空","009004026805"));   
			}   
			foreach (Job temp in this._array)   
			{   
				if ((value == temp) && (temp != null))   
				{
					throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("目标在集合中","009004026806"));
				}    
			}   
			if (this._size == this._array.Length)   
			{   
				int newCapacity = this._array.Length * 2;   
				if (newCapacity < (this._array.Length + 4))   
				{   
					newCapacity = this._array.Length + 4;   
				}   
				this.SetCapacity(newCapacity);   
			}   
			for (int i = this._array.Length - 1; i >= index; i--)   
			{   
				if (i != index)   
				{   
					this._array[i] = this._array[i - 1];   
				}   
				else   
				{   
					this._array[i] = value;   
				}   
			}   
			this._capacity = (this._capacity + 1) % this._array.Length;   
			this._size++;
		}   
		// 移除集合中的指定元素   
		public void Remove(Job value)   
		{   
			// A null value is ignored, with no error.
			if (value == null)   
			{   
				return;   
			}   
			// Removes only the first item whose ID matches.
			for (int i = 0; i < this._array.Length; i++)   
			{   
				if ((this._array[i] != null) && (this._array[i] != null))   
				{   
					if(value.ID == this._array[i].ID)   
					{
						this.RemoveAt(i);   
						return;   
					}
				}   
			}   
		}   
		// 移除集合中指定的索引值对应的元素
		public void RemoveAt(int index)   
		{   
			// Shifts every later slot left by one and nulls the last slot.
			for (int i = index; i < this._array.Length; i++)   
			{   
				if (i != (this._array.Length - 1))   
				{   
					this._array[i] = this._array[i + 1];
				}   
				else   
				{   
					this._array[i] = null;   
				}   
			}  
			// Steps the write position back with wraparound: 0 becomes length - 1.
			this._capacity = (this._capacity - 1 + this._array.Length) % this._array.Length;   
			this._size--;   
			// Shrinks when the count falls to half the length. Example: with 32 slots, going from
			// 17 items to 16 resizes the array to 16 slots.
			if (this._size == (this._array.Length / 2))   
			{   
				int newCapacity = this._array.Length / 2;   
				if (newCapacity < 4)   
				{   
					newCapacity = 4;   
				}   
				this.SetCapacity(newCapacity);   
			}
		}   
		#endregion
		#region 迭代器
		// 迭代器
		public class JobEnumerator : System.Collections.IEnumerator   
		{   
			/// <summary>
			/// _lc is the collection being walked, and _index is the next position to read, or -1
			/// once finished or when the collection is empty.
			/// </summary>
			private JobCollection _lc;   
			private int _index;   
			/// <summary>
			/// Holds the element last read, or the collection's array as a marker meaning no
			/// current element.
			/// </summary>
			private object _curentelement;   


			internal JobEnumerator(JobCollection lc)   
			{   
				this._lc = lc;   
				this._index = 0;   
				this._curentelement = this._lc._array;   
				if (this._lc._size == 0)   
				{   
					this._index = -1;   
				}   
			}   

			/// <summary>
			/// Reads the element at _index, then advances. On reaching _size it sets -1 so that the
			/// following call returns false. With two items the calls return true, true, then
			/// false.
			/// </summary>
			public virtual bool MoveNext()   
			{   
				if (this._index < 0)   
				{   
					this._curentelement = this._lc._array;   
					return false;   
				}   
				this._curentelement = this._lc.GetElement(this._index);   
				this._index++;   
				if(this._index == this._lc._size)   
				{   
					this._index = -1;   
				}   
				return true;   

			}   

			/// <summary>
			/// Goes back to the start, or to -1 for an empty collection, and clears the current
			/// element.
			/// </summary>
			public virtual void Reset()   
			{   
				if (this._lc._size == 0)   
				{   
					this._index = -1;   
				}   
				else   
				{   
					this._index = 0;   
				} 
				this._curentelement = this._lc._array;   
			}   
			/// <summary>
			/// Throws InvalidOperationException before the first MoveNext and after the end, when
			/// the marker is set.
			/// </summary>
			public virtual object Current   
			{   
				get   
				{   
					if (this._curentelement == this._lc._array)   
					{   
						if (this._index ==  0)   
						{   
							throw new System.InvalidOperationException("Invalid Operation");   
						}   
						else   
						{   
							throw new System.InvalidOperationException("Invalid operation");   
						}   
					}   
					return this._curentelement;   
				}   
			}       
		}

		// 私有变量
		private Job[] _array;   
		/// <summary>
		/// _size is the number of items currently stored.
		/// </summary>
		private int _size;   
		/// <summary>
		/// _capacity is the next write slot, kept modulo the array length.
		/// </summary>
		private int _capacity;
		private const int _MinimumGrow = 4;   
		#endregion
	}
	#endregion
}
