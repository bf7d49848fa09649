/*
 * Keeps a training teacher record in typed properties, loading it by ID or from a data row and
 * saving it through the TrainTeacherDB singleton. Save picks insert or update from
 * _isNullInstance. Either path first calls TrainTeacherDB.IsCodeExist with the teacher's ID and
 * Code and throws before writing when that returns true. It then saves the row and writes the
 * teacher-to-category link through the ref-table methods. Delete removes the row and that link
 * inside RunInTransaction. The static members pass list and lookup queries through unchanged, and
 * the collection loads one teacher per ID.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// TrainTeacher 的摘要说明。
	/// </summary>
	public class TrainTeacher
	{
		/// <summary>
		/// Row the instance was loaded from. Updates write into this row and save its table, so an
		/// instance built with the parameterless constructor has no row here until it is inserted.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True for the parameterless constructor until the first insert. Save uses this flag, not
		/// the database, to choose between insert and update.
		/// </summary>
		private bool    _isNullInstance;
		private Guid _channelid;
		private string _name;
		private string _code;
		private string _brief;
		private Guid _id;
		private Guid _employeeid;
		private int _type;
		private Guid _teacherLevelId;
		private decimal _cost;
		private decimal _scores;
		private Guid _ctgyid;

		public TrainTeacher()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// Loads by ID. Initialize(Guid) throws ArgumentNullException when no row comes back.
		/// </summary>
		public TrainTeacher(Guid ID)
		{		
			_isNullInstance = false;
			Initialize(ID);
		}
	
		public TrainTeacher(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
	
		private void Initialize(Guid ID)
		{
			DataTable table = TrainTeacherDB.Instance.GetEntityData(ID.ToString());	
			if(table.Rows.Count == 0) 
			{
				throw new ArgumentNullException();
			}

			_valueCache = table.Rows[0];

			Initialize(_valueCache);
		}
	
		/// <summary>
		/// Maps eleven columns by name. The CtgyID read here is the category that Save and Delete
		/// later use for the ref-table link.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_name=DbUtils.GetStringValue(row["Name"]);
			_code=DbUtils.GetStringValue(row["Code"]);
			_brief=DbUtils.GetStringValue(row["Brief"]);
			_id=DbUtils.GetGuidValue(row["ID"]);
			_channelid=DbUtils.GetGuidValue(row["ChannelID"]);
			_type = DbUtils.GetInt32Value(row["Type"]);
			_teacherLevelId = DbUtils.GetGuidValue(row["TeacherLevelID"]);
			_cost = DbUtils.GetDecimalValue(row["Cost"]);
			_ctgyid = DbUtils.GetGuidValue(row["CtgyID"]);
			_scores=DbUtils.GetDecimalValue(row["Scores"]);
			_employeeid=DbUtils.GetGuidValue(row["EmployeeID"]);
		}

		/// <summary>
		/// 讲师名称
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// 讲师对应的员工编号
		/// </summary>
		public Guid EmployeeID
		{
			get { return _employeeid; }
			set { _employeeid = value; }
		}

		/// <summary>
		/// 讲师编码
		/// </summary>
		public string Code
		{
			get { return _code; }
			set { _code = value; }
		}
		/// <summary>
		/// 讲师简介
		/// </summary>
		public string Brief
		{
			get { return _brief; }
			set { _brief = value; }
		}
		/// <summary>
		/// 讲师编号
		/// </summary>
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
       
		/// <summary>
		/// 讲师所属种类编号
		/// </summary>
		public Guid CtgyID
		{
			get { return _ctgyid; }
			set { _ctgyid = value; }
		}
		/// <summary>
		/// 讲师所属渠道编号
		/// </summary>
		public Guid ChannelID
		{
			get { return _channelid; }
			set { _channelid = value; }
		}

		public int Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public Guid TeacherLevelID
		{
			get { return _teacherLevelId; }
			set { _teacherLevelId = value; }
		}

		public decimal Cost
		{
			get { return _cost; }
			set { _cost = value; }
		}

		public decimal Scores
		{
			get { return _scores; }
			set { _scores = value; }
		}

		/// <summary>
		/// Not wrapped in a transaction here. The row save and the category-link write in DoInsert
		/// or DoUpdate are separate calls, so an exception between them leaves the row saved.
		/// </summary>
		public void Save()
		{
			if(_isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}
	
		/// <summary>
		/// DoDelete runs through RunInTransaction, so the row delete and the link delete both
		/// happen within one Run call.
		/// </summary>
		public void Delete()
		{
			RunInTransaction runInTransaction = new RunInTransaction();
			
			RunInTransactionDelegate runInTransactionDelegate;
			
			runInTransactionDelegate = new RunInTransactionDelegate(DoDelete);
			
			//在一个事务中执行
            runInTransaction.Run(runInTransactionDelegate);
		}
        
		/// <summary>
		/// Differs from the parameterless DoInsert in two ways: it takes the category from its
		/// argument, and it leaves _valueCache and _isNullInstance unchanged after the insert.
		/// </summary>
		private void DoInsert(Guid ctgyid)
		{
			//判断Code是否唯一
			if(!TrainTeacherDB.IsCodeExist(ID.ToString(),Code))
			{

				// Reached only when IsCodeExist returns false for this ID and Code. The row is
				// built from the schema-only EmptyTable.
				DataTable destTable = TrainTeacherDB.Instance.EmptyTable; //目标表(不包含数据)
				DataRow row = destTable.NewRow();
				CopyTo(row);
				destTable.Rows.Add(row);

				TrainTeacherDB.Instance.Save(destTable); //保存到DB
                
				//保存培训讲师和类型的关系
				InsertRefTable(ctgyid, ID);
			}
			else
			{
				// Thrown before any write, so nothing is saved. The message text comes from
				// HRResource by its resource key.
				throw new Exception(HRResource.GetResource("讲师编码已经存在，保存失败！","009004026851"));
			}
		}

		//***************更新
		private void DoUpdate(Guid ctgyid)
		{
			//判断Code是否唯一
			if(!TrainTeacherDB.IsCodeExist(ID.ToString(),Code))
			{

				// Writes the properties into the cached row and saves its table, then links the
				// teacher to the passed category.
				CopyTo(_valueCache);
														  
				TrainTeacherDB.Instance.Save(_valueCache.Table); //保存到DB
                
				//保存培训讲师和类型的关系
				UpdateRefTable(ctgyid, ID);

			}
			else
			{
				throw new Exception(HRResource.GetResource("讲师编码已经存在，保存失败！","009004026851"));
			}
		}
		
		//******插入
		private void DoInsert()
		{
			//判断Code是否唯一
			if(!TrainTeacherDB.IsCodeExist(ID.ToString(),Code))
			{

				// On success the row is saved and cached, and the flag is cleared, all before the
				// link is inserted. If InsertRefTable then throws, the next Save goes down the
				// update path.
				DataTable destTable = TrainTeacherDB.Instance.EmptyTable; //目标表(不包含数据)
				DataRow row = destTable.NewRow();
				CopyTo(row);
				destTable.Rows.Add(row);

				TrainTeacherDB.Instance.Save(destTable); //保存到DB
				_valueCache = row;
				_isNullInstance = false;
                
				//保存培训讲师和类型的关系
				InsertRefTable(CtgyID, ID);
			}
			else
			{
				throw new Exception(HRResource.GetResource("讲师编码已经存在，保存失败！","009004026851"));
			}
		}

		//***************更新
		private void DoUpdate()
		{
			//判断Code是否唯一
			if(!TrainTeacherDB.IsCodeExist(ID.ToString(),Code))
			{

				// Needs a loaded or previously inserted instance. With a null _valueCache, CopyTo
				// throws ArgumentNullException after the code check has passed.
				CopyTo(_valueCache);
														  
				TrainTeacherDB.Instance.Save(_valueCache.Table); //保存到DB
                
				//保存培训讲师和类型的关系
				UpdateRefTable(CtgyID, ID);

			}
			else
			{
				throw new Exception(HRResource.GetResource("讲师编码已经存在，保存失败！","009004026851"));
			}
		}
		//*****************删除
		private void DoDelete()
		{
			// Both calls use the current ID and CtgyID properties, so the link removed is the one
			// for the CtgyID value at the time of the call.
			TrainTeacherDB.Instance.Delete(ID.ToString());
			
			//删除和类型的关系
			DeleteRefTable(CtgyID,ID);
		}
		/// <summary>
		/// Writes all eleven properties back, ID and CtgyID included, each through
		/// DbUtils.GetNullValue.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			row["Name"] = DbUtils.GetNullValue(Name);
			row["EmployeeID"] = DbUtils.GetNullValue(EmployeeID);
			row["Code"]=DbUtils.GetNullValue(Code);
			row["Brief"]=DbUtils.GetNullValue(Brief);
			row["ID"]=DbUtils.GetNullValue(ID);
			row["ChannelID"]=DbUtils.GetNullValue(ChannelID);
			row["Type"] = DbUtils.GetNullValue(Type);
			row["TeacherLevelID"] = DbUtils.GetNullValue(TeacherLevelID);
			row["Cost"] = DbUtils.GetNullValue(Cost);
			row["CtgyID"] = DbUtils.GetNullValue(CtgyID);
			row["Scores"]=DbUtils.GetNullValue(Scores);
		}	
		/// <summary>
		/// 获取全部的讲师
		/// </summary>
		/// <returns></returns>
		public static DataTable GetList(string parentid, string sort)
		{
			// The static query helpers from here on hand their arguments unchanged to
			// TrainTeacherDB and return its DataTable. GetList and GetAllList are overloaded by
			// parameter count.
			return TrainTeacherDB.GetList(parentid, sort);
		}
		
		/// <summary>
		/// 获取讲师级别的名称
		/// </summary>
		/// <returns></returns>
		public static string GetTeacherLevelName(Guid teacherLevelId, string cultureName)
		{
			// Forwards the culture name together with the level ID and returns the data layer's
			// string as it comes.
			return TrainTeacherDB.GetTeacherLevelName(teacherLevelId, cultureName);

		}
		/// <summary>
		/// 通过渠道Type获取讲师
		/// </summary>
		/// <returns></returns>
		public static DataTable GetListByChannelType(string channelType)
		{
			return TrainTeacherDB.GetListByChannelType(channelType);
		}

		/// <summary>
		/// 获取所有讲师
		/// </summary>
		/// <returns></returns>
		public static DataTable GetAllList(string parentid, string sort)
		{
			return TrainTeacherDB.GetAllList(parentid, sort);
		}

		/// <summary>
		/// 获取全部的讲师
		/// </summary>
		/// <returns></returns>
		public static DataTable GetAllList(string sort)
		{
			return TrainTeacherDB.GetAllList(sort);
		}

		public static DataTable GetListByTypeId(string typeId)
		{
			return TrainTeacherDB.GetListByTypeId(typeId);
		}
		
		/// <summary>
		/// 获取讲师列表
		/// </summary>
		public static DataTable GetList(string channelId)
		{
			return TrainTeacherDB.GetList(channelId);
		}

		/// <summary>
		/// 获取讲师评估列表
		/// </summary>
		public static DataTable GetTeacherEvaluteList(string teacherid)
		{
			return TrainTeacherDB.GetTeacherEvaluteList(teacherid);
		}

		/// <summary>
		/// 插入式添加培训讲师和类型的关系信息
		/// </summary>
		/// <param name="itemID">类型</param>
		/// <param name="refID">讲师</param>
		public void InsertRefTable(Guid itemID,Guid refID)
		{
			// Uses only its arguments, not the instance's fields. Callers inside this class pass
			// the category as itemID and the teacher ID as refID.
			TrainTeacherDB.InsertRefTable(itemID, refID);
		}

		/// <summary>
		/// 更新式添加培训讲师和类型的关系信息
		/// </summary>
		/// <param name="itemID">类型</param>
		/// <param name="refID">讲师</param>
		public void UpdateRefTable(Guid itemID,Guid refID)
		{
			TrainTeacherDB.UpdateRefTable(itemID, refID);
		}
        
		//删除式删除培训讲师和类型的关系信息
		public void DeleteRefTable(Guid itemID,Guid refID)
		{
			TrainTeacherDB.DeleteRefTable(itemID, refID);
		}

		/// <summary>
		/// 是否已存在同样的讲师
		/// </summary>
		/// <param name="empID">员工编码</param>
		/// <param name="categoryID">讲师类型编码</param>
		/// <returns></returns>
		public static bool IsExistSameEmployee(Guid empID,Guid categoryID)
		{
			// Lets callers check an employee and category pair before saving. Save itself checks
			// only the code.
			return TrainTeacherDB.IsExistSameEmployee(empID,categoryID);
		}
	}

	/// <summary>
	/// TrainTeacherCollection 的摘要说明。
	///
	/// </summary>
	public class TrainTeacherCollection : System.Collections.ICollection
	{
		/// <summary>
		/// Reads each ID from the first column and loads every teacher with its own query through
		/// TrainTeacher(Guid). The reader is closed only after the loop completes.
		/// </summary>
		public TrainTeacherCollection(System.Data.IDataReader datareader)
		{	
			if(datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
		
			_arrayList = new System.Collections.ArrayList();

			while(datareader.Read())
			{
				Guid id = datareader.GetGuid(0);

				Add(new TrainTeacher(id));
			}

			datareader.Close();
		}

		public TrainTeacherCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}

		public TrainTeacherCollection(System.Data.DataTable dataTable)
		{	
			if(dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);

			Guid id;
			for( int i = 0; i < dataTable.Rows.Count; i++)
			{
				// A direct cast, so a DBNull or non-Guid first column throws InvalidCastException.
				id = (Guid) dataTable.Rows[i][0];
				Add(new TrainTeacher(id));
			}
		}
	
		public int Count { get { return _arrayList.Count; } }
		public bool IsSynchronized{ get { return _arrayList.IsSynchronized;}}
		public object SyncRoot { get { return _arrayList.SyncRoot;}}

		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		/// <summary>
		/// Typed indexer over the untyped ArrayList. Add returns the new item's index.
		/// </summary>
		public TrainTeacher this[int index] { get { return (TrainTeacher)_arrayList[index]; }}
		public int Add(TrainTeacher item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(TrainTeacher item)
		{
			_arrayList.Remove(item);
		}

		private System.Collections.ArrayList _arrayList;
	}
}
