/*
 * Wraps one class-summary record. Constructors load it by primary key, by activity-class ID or
 * from a supplied DataRow, and the empty constructor marks a new instance. Save chooses insert or
 * update from _isNullInstance. Both paths copy the six persisted fields into a row through CopyTo,
 * rebuild the channel and teacher links under the Closed state, and push the per-person cost and
 * the dates to the employee training notes. Teachers, Channels and TakeInNum are never read from
 * the row, so a caller must set them before saving. ClassSummaryCollection builds a list of
 * summaries, loading each one by the GUID in its first column.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Controls;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// Implements the ClassSummary business object.
	/// </summary>
	public class ClassSummary
	{
		#region Fields

		/// <summary>
		/// Row the instance was loaded from or inserted as. DoUpdate writes into this row and saves
		/// the table that owns it, so the update path depends on it being set.
		/// </summary>
		private DataRow _valueCache = null;

		/// <summary>
		/// True while the record is not yet stored, which makes Save insert. DoInsert clears it, so
		/// a second Save updates the same row instead of inserting again.
		/// </summary>
		private bool _isNullInstance = false;
		/// <summary>
		/// 报名项目ID
		/// </summary>
		private Guid _id;
		/// <summary>
		/// 培训班Id
		/// </summary>
		private Guid _activityclassid;
		/// <summary>
		/// 实际学时
		/// </summary>
		private decimal _realhours;
		/// <summary>
		/// 实际花费
		/// </summary>
		private decimal _realcost;
		/// <summary>
		/// 实际开始时间
		/// </summary>
		private DateTime _realbegindate;
		/// <summary>
		/// 实际结束时间
		/// </summary>
		private DateTime _realenddate;
        /// <summary>
        /// Channels and Teachers are not columns of the summary row. They are handed to
        /// ClassChannel.SaveList and ClassTeacher.SaveList on each save, and Initialize never fills
        /// them.
        /// </summary>
        private string _channels;
        private string _teachers;

        /// <summary>
        /// Divisor for the per-person cost. When it is zero or negative, the cost update on the
        /// training notes is skipped.
        /// </summary>
        private int _takeinnum;//计划参加人数

        #endregion //End of Fields
        
		#region Constructors
		/// <summary>
		/// New, unsaved summary; the first Save inserts it.
		/// </summary>
		public ClassSummary()
		{	
			_isNullInstance = true;		
		}
		
		/// <summary>
		/// Loads by primary key; throws ArgumentNullException when no row matches.
		/// </summary>
		public ClassSummary( Guid ID )
		{
			_isNullInstance = false;
			Initialize(ID);
		}

        /// <summary>
        /// When no summary exists for the activity class, the instance stays new and Save inserts
        /// it. Otherwise it is bound to the found row and Save updates that row.
        /// </summary>
        public ClassSummary(string activityClassId)
        {
            _isNullInstance = true;
            DataRow row = ClassSummaryDB.GetRow(activityClassId);
            if (row != null)
            {
                _isNullInstance = false;
                _valueCache = row;
                Initialize(_valueCache);
            }
        }
        
		/// <summary>
		/// The row itself becomes the cache, so later updates write into the caller's row and save
		/// its table.
		/// </summary>
		public ClassSummary(DataRow row)
		{
			_isNullInstance = false;
			//提高效率避免再次加载
			_valueCache = row;
			Initialize(_valueCache);			
		}
		
		#endregion //End of Constructors

	
		#region _ClassSummary's initialize methods

		/// <summary>
		/// Only the first returned row is used. An empty result raises ArgumentNullException rather
		/// than leaving default field values.
		/// </summary>
		private void Initialize( Guid ID )
		{	
			DataTable dt = ClassSummaryDB.Instance.GetEntityData( ID.ToString() ); 

			if (dt.Rows.Count == 0 )
			{
				throw new ArgumentNullException( );
			}

			_valueCache = dt.Rows[0];			
			Initialize(_valueCache);
		}

		/// <summary>
		/// Fills the six persisted fields through the DbUtils conversions; Teachers, Channels and
		/// TakeInNum keep whatever values they already had.
		/// </summary>
		private void Initialize( DataRow row )
		{
			_id = DbUtils.GetGuidValue(row["ID"]) ;
			_activityclassid = DbUtils.GetGuidValue(row["ActivityClassID"]) ;
			_realhours = DbUtils.GetDecimalValue(row["RealHours"]) ;
			_realcost = DbUtils.GetDecimalValue(row["RealCost"]) ;
			_realbegindate = DbUtils.GetDateTimeValue(row["RealBeginDate"]) ;
			_realenddate = DbUtils.GetDateTimeValue(row["RealEndDate"]) ;
		}

		#endregion //End of _ClassSummary's initialize methods
	

		#region Public Properties

		/// <summary>
		/// 报名项目ID
		/// </summary>  
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// 培训班Id
		/// </summary>  
		public Guid ActivityClassID
		{
			get { return _activityclassid; }
			set { _activityclassid = value; }
		}
		/// <summary>
		/// 实际学时
		/// </summary>  
		public decimal RealHours
		{
			get { return _realhours; }
			set { _realhours = value; }
		}
		/// <summary>
		/// 实际花费
		/// </summary>  
		public decimal RealCost
		{
			get { return _realcost; }
			set { _realcost = value; }
		}
		/// <summary>
		/// 实际开始时间
		/// </summary>  
		public DateTime RealBeginDate
		{
			get { return _realbegindate; }
			set { _realbegindate = value; }
		}
		/// <summary>
		/// 实际结束时间
		/// </summary>  
		public DateTime RealEndDate
		{
			get { return _realenddate; }
			set { _realenddate = value; }
		}

        public string Teachers
        {
            get { return _teachers; }
            set { _teachers = value; }
        }

        public string Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }

        //计划参加人数
        public int TakeInNum
        {
          get { return this._takeinnum; }
          set { this._takeinnum = value; }
        }

		#endregion //End of Public Properties
 

		#region Public Methods

		/// <summary>
		/// Runs the insert or update, and all of its follow-up writes, directly, without the
		/// RunInTransaction wrapper that SaveWithTrans uses.
		/// </summary>
		public void Save( )
		{			 
			if( _isNullInstance == true )
			{
				DoInsert();
				return;
			}			
			this.DoUpdate();					
		}		


		/// <summary>
		/// 使用事务新建或更新
		/// </summary>
		public void SaveWithTrans( )
		{
			// Same insert-or-update choice as Save, but the chosen step runs through
			// RunInTransaction.Run.
			RunInTransaction trans	= new RunInTransaction() ;
			RunInTransactionDelegate deleSave;

			if( _isNullInstance == true )
			{
				deleSave	= new RunInTransactionDelegate(this.DoInsert) ;			
			}
			else
			{
				deleSave	= new RunInTransactionDelegate(this.DoUpdate) ;			
			}
			trans.Run(deleSave) ;  			
		}
		/// <summary>
		/// The link deletions and the row deletion in DoDelete all run inside a single
		/// RunInTransaction call.
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans	= new RunInTransaction() ;
			RunInTransactionDelegate deleDelete	= new RunInTransactionDelegate(this.DoDelete) ;	

			trans.Run(deleDelete) ;  
		}

		/// <summary>
		/// Check whether instance has equal with other record field
		/// </summary>
		public static bool Exist(		string fieldName,
										string fieldValue )
		{
			return ClassSummaryDB.Instance.Exist( fieldName , fieldValue ) ;
		}

		/// <summary>
		/// Check whether instance has equal with other record fields
		/// </summary>
		public static bool Exist(		string[] fieldNames,
										string[] fieldValues )
		{
			return ClassSummaryDB.Instance.Exist( fieldNames , fieldValues ) ;
		}

		#endregion //End of Public Methods
		
        #region Private Methods

		//新建
		private void DoInsert() 
		{					
			//  加载该对象的空记录表
			//  发送时用数据表,接收用结构接口
			DataTable dt = ClassSummaryDB.Instance.EmptyTable;
			// NewRow gives a row with the table's schema; it must be added to the table before
			// Save so it is sent as an added row.
			DataRow row = dt.NewRow();			
			CopyTo(row);
			dt.Rows.Add(row);
            //  插入
			ClassSummaryDB.Instance.Save(dt);
			// Caching the row and clearing the flag makes the next Save take the update path
			// against this same row.
			_valueCache = row;
			_isNullInstance = false;
            //记录老师授课和机构开展培训记录
            ClassChannel.SaveList(this.ActivityClassID, this.Channels, (int)(ActivityClassState.Closed));
            ClassTeacher.SaveList(this.ActivityClassID, this.Teachers, (int)(ActivityClassState.Closed));

            // Loads the activity class to get its activity ID and class ID, which together select
            // the employee training notes to update.
            TrainActivityClass trainActivityClass = new TrainActivityClass(ActivityClassID);
            Guid activityId = trainActivityClass.ActivityID;
            Guid classId = trainActivityClass.ClassID;

           //更新报培记录的个人成本
            if (this.RealCost > 0 && this.TakeInNum > 0)
            {
                // Example: RealCost 1200 with TakeInNum 30 gives 40 per note. The guard skips the
                // call when either value is zero or less, which also prevents division by zero.
                EmpTrainNote.UpdateNoteCost(activityId.ToString(), classId.ToString(), this.RealCost / this.TakeInNum);//因为可以批量加入班级，所以班级总费用除以报培记录中的参加人数就是个人成本
            }

            // Dates are pushed to the notes on every insert, even when the cost update was
            // skipped.
            EmpTrainNote.UpdateStartAndEndDate(activityId, classId, this.RealBeginDate, this.RealEndDate);
		}

		//更新
		private void DoUpdate() 
		{			
            //  复制数据到数据表				
			CopyTo(_valueCache);
            //  发送时用数据表,接收用结构接口
            //  更新
			ClassSummaryDB.Instance.Save(_valueCache.Table);
            //更新老师授课和机构开展培训记录
            string activityClassId = this.ActivityClassID.ToString();
            // Existing Closed-state links are removed first and then rewritten from Channels and
            // Teachers, so an update replaces the links rather than adding to them.
            ClassChannelDB.DeleteChannelByActivityClass(activityClassId, (int)ActivityClassState.Closed);
            ClassTeacherDB.DeleteTeacherByActivityClass(this.ActivityClassID.ToString(), (int)ActivityClassState.Closed);
            ClassChannel.SaveList(this.ActivityClassID, this.Channels, (int)(ActivityClassState.Closed));
            ClassTeacher.SaveList(this.ActivityClassID, this.Teachers, (int)(ActivityClassState.Closed));


            // Repeats DoInsert's cost and date propagation to the employee training notes; the two
            // paths carry the same logic.
            TrainActivityClass trainActivityClass = new TrainActivityClass(ActivityClassID);
            Guid activityId = trainActivityClass.ActivityID;
            Guid classId = trainActivityClass.ClassID;

            //更新报培记录的个人成本
            if (this.RealCost > 0 && this.TakeInNum > 0)
            {
                EmpTrainNote.UpdateNoteCost(activityId.ToString(), classId.ToString(), this.RealCost / this.TakeInNum);//因为可以批量加入班级，所以班级总费用除以报培记录中的参加人数就是个人成本
            }

            EmpTrainNote.UpdateStartAndEndDate(activityId, classId, this.RealBeginDate, this.RealEndDate);
		}

		//删除
		private void DoDelete()
		{
            //删除该班级关联的授课老师/机构
            string activityClassId = this.ActivityClassID.ToString();
            ClassChannelDB.DeleteChannelByActivityClass(activityClassId, (int)(ActivityClassState.Closed));//只删除征集到的讲师，自己设置的不受影响
            ClassTeacherDB.DeleteTeacherByActivityClass(this.ActivityClassID.ToString(), (int)(ActivityClassState.Closed));//只删除征集到的讲师，自己设置的不受影响
            // The summary row is deleted by its own ID, after the links that are keyed by
            // ActivityClassID.
            ClassSummaryDB.Instance.Delete(ID.ToString());
		}

		/// <summary>
		/// Writes only the six persisted fields, each through DbUtils.GetNullValue; a null row
		/// raises ArgumentNullException.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null )
			{
				throw new ArgumentNullException() ;
			}

			row["ID"] = DbUtils.GetNullValue(ID)  ;
			row["ActivityClassID"] = DbUtils.GetNullValue(ActivityClassID)  ;
			row["RealHours"] = DbUtils.GetNullValue(RealHours)  ;
			row["RealCost"] = DbUtils.GetNullValue(RealCost)  ;
			row["RealBeginDate"] = DbUtils.GetNullValue(RealBeginDate)  ;
			row["RealEndDate"] = DbUtils.GetNullValue(RealEndDate)  ;
		}

		#endregion //End of Private Methods        
        
        /// <summary>
        /// 取得班级信息（联合班级与培训项目取出的信息）
        /// </summary>
        public static DataRow GetClassInfo(string activityClassId)
        {
            return ClassSummaryDB.GetClassInfo(activityClassId);
        }


        /// <summary>
        /// 获取授课评价
        /// </summary>
        public static string GetTeacherSurvey(string activityClassId)
        {
            return ClassSummaryDB.GetTeacherSurvey(activityClassId);
        }

        /// <summary>
        /// 判断公司计划费用是不是大于班级总费用
        /// </summary>
        public static bool IsCostReasonable(string activityId, string activityClassId, decimal cost)
        {
            return ClassSummaryDB.IsCostReasonable(activityId, activityClassId, cost);
        }

        /// <summary>
        /// 班级总结数量
        /// </summary>
        public static DataTable GetList(string activityId)
        {
            return ClassSummaryDB.GetList(activityId);
        }

	}

	/// <summary>
	/// ArrayList-backed list of summaries. The loading constructors run one entity query per row,
	/// because each ID goes through the ClassSummary(Guid) constructor.
	/// </summary>
	public class ClassSummaryCollection : ICollection
	{
		ArrayList _arrayList ;
		/// <summary>
		/// Construct ClassSummaryCollection from IDataReader
		/// </summary>
		/// <param name="datareader">IDataReader from data access layer</param>
		public ClassSummaryCollection(IDataReader datareader)
		{
			if ( datareader == null )
			{
				throw new ArgumentNullException("datareader") ;
			}

			_arrayList = new ArrayList() ;
			// Column 0 of each record must be the summary ID. The reader is closed once all rows
			// have been read.
			while (datareader.Read())
			{
				Guid ID = datareader.GetGuid(0) ;
				Add(new ClassSummary(ID)) ;
			}

			datareader.Close() ;	

		}

		/// <summary>
		/// 初始化一个空集合
		/// </summary>
		public ClassSummaryCollection()	
		{
			_arrayList = new ArrayList() ;
		}
		
		/// <summary>
		/// Construct ClassSummaryCollection from a DataTable 
		/// </summary>
		/// <param name="dataTable">DataTable from data access layer</param>
		public ClassSummaryCollection( DataTable dataTable )
		{
			if ( dataTable == null )
			{
				throw new ArgumentNullException("dataTable") ;
			}
			
			_arrayList = new ArrayList( dataTable.Rows.Count ) ;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				// The cast requires column 0 to hold a Guid; DBNull or any other type throws.
				Guid ID = (Guid)dataTable.Rows[i][0] ;
				Add(new ClassSummary(ID)) ;
			}
		}
		#region ICollection Interface

		public int Count 
		{
			get
			{
				return _arrayList.Count ;
			}
		}

		public bool IsSynchronized 
		{
			get 
			{ 
				return _arrayList.IsSynchronized ;
			}
		}

		public object SyncRoot 
		{
			get 
			{
				return _arrayList.SyncRoot ; 
			}
		}

		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index) ;
		}

		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator() ;
		}

		#endregion

		/// <summary>
		/// Casts the stored object back to ClassSummary.
		/// </summary>
		public ClassSummary this[ int index ]  
		{
			get
			{
				return (ClassSummary) _arrayList[index] ;  
			}
		}

		public int Add( ClassSummary item )
		{
			// Returns the index at which the item was stored.
			return _arrayList.Add(item);		
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index) ;

		}

		public void Remove(ClassSummary item)
		{
			_arrayList.Remove(item) ;

		}

	}
}
