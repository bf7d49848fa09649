/*
 * Wraps one questionnaire-instance record using the same pattern as ClassSummary: it loads by ID
 * or from a DataRow, Save inserts or updates according to _isNullInstance, and Delete runs inside
 * RunInTransaction. Initialize reads eight columns, but CopyTo writes back only six; QnName and
 * QnTotalScore are read-only and never saved. The static methods forward queries to
 * QuestionnaireInstanceDB, and GetQuestionnaireInstanceList turns the returned IDs into fully
 * loaded instances. QuestionnaireInstanceCollection builds the same kind of list from a reader or
 * a table.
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
	/// Implements the Questionnaire business object.
	/// </summary>
	public class QuestionnaireInstance
	{
		#region Fields

		/// <summary>
		/// Row loaded or inserted; DoUpdate writes into it and saves its table.
		/// </summary>
		private DataRow _valueCache = null;

		/// <summary>
		/// True until the first insert; makes Save choose the insert path.
		/// </summary>
		private bool _isNullInstance = false;
		/// <summary>
		/// 问卷名称-无意义
		/// </summary>
		private string _qnname = null;
		/// <summary>
		/// 考核名称
		/// </summary>
		private string _name = null;
		/// <summary>
		/// 问卷实例ID
		/// </summary>
		private Guid _id = Guid.Empty;
		/// <summary>
		/// 问卷ID
		/// </summary>
		private Guid _qnid = Guid.Empty;
		/// <summary>
		/// 开始时间
		/// </summary>
		private DateTime _startdate = DateTime.MinValue;
		/// <summary>
		/// 截至时间
		/// </summary>
		private DateTime _enddate = DateTime.MinValue;
		/// <summary>
		/// 是否激活
		/// </summary>
		private int _isactivity = 0;
        /// <summary>
        /// 调查问卷总分
        /// </summary>
        private decimal _qntotalscore = 0;
		#endregion //End of Fields

		#region Constructors
		/// <summary>
		/// Unsaved instance; fields keep their initializer defaults (Guid.Empty, DateTime.MinValue,
		/// zero, null) until set.
		/// </summary>
		public QuestionnaireInstance()
		{	
			_isNullInstance = true;		
		}
		
		/// <summary>
		/// Loads by ID; throws ArgumentNullException when no record is found.
		/// </summary>
		public QuestionnaireInstance( Guid ID )
		{
			_isNullInstance = false;
			Initialize(ID);
		}
		
		/// <summary>
		/// Keeps the given row as the cache, so updates write into the caller's row.
		/// </summary>
		public QuestionnaireInstance(DataRow row)
		{
			_isNullInstance = false;
			//提高效率避免再次加载
			_valueCache = row;
			Initialize(_valueCache);			
		}
		
		#endregion //End of Constructors

	
		#region _QuestionnaireInstance's initialize methods

		/// <summary>
		/// Only the first returned row is used; an empty result raises ArgumentNullException.
		/// </summary>
		private void Initialize( Guid ID )
		{	
			DataTable dt = QuestionnaireInstanceDB.Instance.GetEntityData( ID.ToString() ); 

			if (dt.Rows.Count == 0 )
			{
				throw new ArgumentNullException( );
			}

			_valueCache = dt.Rows[0];			
			Initialize(_valueCache);
		}

		/// <summary>
		/// The row must also carry the QnName and QnTotalScore columns, even though neither is
		/// written back on save.
		/// </summary>
		private void Initialize( DataRow row )
		{
			_name = DbUtils.GetStringValue(row["Name"]) ;
			_id = DbUtils.GetGuidValue(row["ID"]) ;
			_qnid = DbUtils.GetGuidValue(row["QnID"]) ;
			_startdate = DbUtils.GetDateTimeValue(row["StartDate"]) ;
			_enddate = DbUtils.GetDateTimeValue(row["EndDate"]) ;
			_isactivity = DbUtils.GetInt32Value(row["IsActivity"]) ;
			_qnname = DbUtils.GetStringValue(row["QnName"]);
			_qntotalscore = DbUtils.GetDecimalValue(row["QnTotalScore"]);
		}

		#endregion //End of _QuestionnaireInstance's initialize methods
	

		#region Public Properties

		/// <summary>
		/// 是否激活标志位
		/// </summary>  
		public int IsActivity
		{
			get { return _isactivity; }
			set { _isactivity = value; }
		}
		/// <summary>
		/// 考核标题
		/// </summary>  
		public String Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// 问卷名称-只读
		/// </summary>
		public String QnName
		{
			// No setter; the value comes only from the loaded row.
			get { return _qnname; }
		}

        /// <summary>
        /// 调查问卷总分
        /// </summary>
        public decimal QnTotalScore
        {
            // No setter; the value is only as current as the row it was loaded from.
            get { return this._qntotalscore; }
        }

		/// <summary>
		/// 问卷实例ID
		/// </summary>  
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// 问卷ID
		/// </summary>  
		public Guid QnID
		{
			get { return _qnid; }
			set { _qnid = value; }
		}
		/// <summary>
		/// 开始时间
		/// </summary>  
		public DateTime StartDate
		{
			get { return _startdate; }
			set { _startdate = value; }
		}
		/// <summary>
		/// 截至时间
		/// </summary>  
		public DateTime EndDate
		{
			get { return _enddate; }
			set { _enddate = value; }
		}
		
		#endregion //End of Public Properties
 

		#region Public Methods

		/// <summary>
		/// Unlike Delete, the insert or update here runs without RunInTransaction.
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

		public void Delete()
		{
			RunInTransaction trans	= new RunInTransaction() ;
			RunInTransactionDelegate deleDelete	= new RunInTransactionDelegate(this.DoDelete) ;	

			trans.Run(deleDelete) ;  
		}
		#endregion //End of Public Methods		

		#region Private Methods

		//新建
		private void DoInsert() 
		{					
			// A fresh row from the empty schema table, added before Save so it goes out as an
			// insert.
			DataTable dt = QuestionnaireInstanceDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();			
			CopyTo(row);
			dt.Rows.Add(row);			
			QuestionnaireInstanceDB.Instance.Save(dt);						
			// Caching the inserted row makes the next Save an update of this same row.
			_valueCache = row;
			_isNullInstance = false;
		}

		//更新
		private void DoUpdate() 
		{			
			// Writes the current property values into the cached row, then saves the whole table
			// that owns it.
			CopyTo(_valueCache);
			QuestionnaireInstanceDB.Instance.Save(_valueCache.Table);
		}

		//删除
		private void DoDelete()
		{
            // Deletes only the instance row, matched by its ID.
            QuestionnaireInstanceDB.Instance.Delete(ID.ToString());
		}

		/// <summary>
		/// Writes Name, ID, QnID, the two dates and IsActivity. QnName and QnTotalScore are left as
		/// they are in the row.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException() ;
			}

			row["Name"] = DbUtils.GetNullValue(Name)  ;
			row["ID"] = DbUtils.GetNullValue(ID)  ;
			row["QnID"] = DbUtils.GetNullValue(QnID)  ;
			row["StartDate"] = DbUtils.GetNullValue(StartDate)  ;
			row["EndDate"] = DbUtils.GetNullValue(EndDate)  ;
			row["IsActivity"] = DbUtils.GetNullValue(IsActivity)  ;
		}

		/// <summary>
		/// Expects a Guid in column 0 of each row and loads each instance with its own query, so N
		/// rows cost N further lookups. An empty table gives an empty list.
		/// </summary>
		private static ArrayList GetList(DataTable dt)
		{
			ArrayList arraylist = new ArrayList(dt.Rows.Count) ;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				Guid ID = (Guid)dt.Rows[i][0];
				arraylist.Add(new QuestionnaireInstance(ID)) ;
            }
            return arraylist;
        }
		#endregion //End of Private Methods

		/// <summary>
		/// unitCodes, condition and sort are passed to the data layer unchanged; the returned IDs
		/// become loaded instances.
		/// </summary>
		public static ArrayList GetQuestionnaireInstanceList(string[] unitCodes, string condition, string sort)
        {
            DataTable dt = QuestionnaireInstanceDB.GetQuestionnaireInstanceList(unitCodes, condition,sort);
            return GetList(dt);
        }
        public static DataTable GetObject(Guid qiid)
        {
            return QuestionnaireInstanceDB.GetObject(qiid);
        }
        public static int GetStatusAmount(Guid qiid, int status)
        {
            return QuestionnaireInstanceDB.GetStatusAmount(qiid,status);
        }
        public static DataTable GetGradeList(string qinstanceid)
        {
            return QuestionnaireInstanceDB.GetGradeList(qinstanceid);
        }
        public static void ExecuteSQL(string sql)
        {
            QuestionnaireInstanceDB.ExecuteSQL(sql);
        }
        public static string GetAvgScore(string qinstanceid)
        {
            return QuestionnaireInstanceDB.GetAvgScore(qinstanceid);
        }

        /// <summary>
        /// 获取问卷每一个大题的平均分
        /// </summary>
        /// <param name="qinstanceid">考核实例ID</param>
        /// <returns>问卷每一道大题的平均分</returns>
        public static DataTable GetQuestPointAvgScore(string qinstanceid)
        {
            return QuestionnaireInstanceDB.GetQuestPointAvgScore(qinstanceid);
        }

        /// <summary>
        /// 问卷所有的问题项列表-问卷类型为3时使用
        /// </summary>
        /// <param name="qinstanceid">问卷实例ID</param>
        /// <returns>问卷实例的所有问题项</returns>
        public static DataTable GetQuestionItemList(string qinstanceid)
        {
            return QuestionnaireInstanceDB.GetQuestionItemList(qinstanceid);
        }
        /// <summary>
        /// 问卷每一个问题的分数列表-问卷类型为3时使用
        /// </summary>
        /// <param name="qinstanceid">问卷实例ID</param>
        /// <returns>问卷类型为3时每个问题的分数</returns>
        public static DataTable GetQuestionItemStatList(string qinstanceid)
        {
            return QuestionnaireInstanceDB.GetQuestionItemStatList(qinstanceid);
        }
	}

	public class QuestionnaireInstanceCollection : ICollection
	{
		ArrayList _arrayList ;
		/// <summary>
		/// Construct QuestionnaireInstanceCollection from IDataReader
		/// </summary>
		/// <param name="datareader">IDataReader from data access layer</param>
		public QuestionnaireInstanceCollection(IDataReader datareader)
		{
			if ( datareader == null )
			{
				throw new ArgumentNullException("datareader") ;
			}

			_arrayList = new ArrayList() ;
			while (datareader.Read())
			{
				// Column 0 is read as the instance ID and each instance is loaded separately; the
				// reader is closed after the loop.
				Guid ID = datareader.GetGuid(0) ;
				Add(new QuestionnaireInstance(ID)) ;
			}

			datareader.Close() ;	

		}

		/// <summary>
		/// Construct an empty QuestionnaireInstanceCollection
		/// </summary>
		public QuestionnaireInstanceCollection()	
		{
			_arrayList = new ArrayList() ;
		}
		
		/// <summary>
		/// Construct QuestionnaireInstanceCollection from a DataTable 
		/// </summary>
		/// <param name="dataTable">DataTable from data access layer</param>
		public QuestionnaireInstanceCollection( DataTable dataTable )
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
				Add(new QuestionnaireInstance(ID)) ;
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

		public QuestionnaireInstance this[ int index ]  
		{
			get
			{
				// Casts the stored object back to QuestionnaireInstance.
				return (QuestionnaireInstance) _arrayList[index] ;  
			}
		}

		public int Add( QuestionnaireInstance item )
		{
			// Returns the index at which the item was stored.
			return _arrayList.Add(item);		
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index) ;

		}

		public void Remove(QuestionnaireInstance item)
		{
			_arrayList.Remove(item) ;

		}

	}
}
