/*
 * Wraps one exam paper instance record (name, IDs, end and create dates, activity flag) and also
 * exposes static queries over such records. An object is loaded from the data layer by ID, built
 * from an existing DataRow, or created empty. The loading paths fill the fields from a cached
 * DataRow. Save copies the fields back into a row and hands that row's table to
 * ExamPaperInstanceDB. The cached row and the _isNullInstance flag together decide between insert
 * and update.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// ExamPaperInstance
	/// </summary>
	public class ExamPaperInstance
	{
		#region  Constructors

        /// <summary>
        /// Constructor
        /// </summary> 
		public ExamPaperInstance()
		{ 
			// An empty instance has no cached row, and its fields keep their type defaults until
			// they are set.
			_isNullInstance = true;
		}
        /// <summary>
        ///  Constructor By Guid
        /// </summary>
        /// <param name="ID"></param>
		public ExamPaperInstance(Guid ID)
		{
			_isNullInstance = false;
			// Loading happens at once, so constructing with an unknown ID throws instead of giving
			// an empty object.
			this.Initialize(ID);
		}
        /// <summary>
        /// Constructor By DataRow
        /// </summary>
        /// <param name="row"></param>
        public ExamPaperInstance(DataRow row)
        {
            _isNullInstance = false;
            // The caller's row is kept, not copied, so a later Save writes changes into that row
            // and saves the table it belongs to.
            _valueCache = row;
            Initialize(_valueCache);
        }
        #endregion

        #region Initialize

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="ID"></param>
        private void Initialize(Guid ID)
        {
            DataTable dataTable = ExamPaperInstanceDB.Instance.GetEntityData(ID.ToString());

            // A missing record is reported as ArgumentNullException rather than a null result; if
            // several rows come back, only the first is used.
            if (dataTable.Rows.Count == 0 )
            {
                throw new ArgumentNullException();
            }

            _valueCache = dataTable.Rows[0]; 

            Initialize(_valueCache);
        }

    private void Initialize(DataRow row)
    {        
                    // Each of these six columns must exist in the row's table, or the DataRow
                    // indexer throws.
                    _name = DbUtils.GetStringValue(row["Name"]);
            _id = DbUtils.GetGuidValue(row["ID"]);
            _paperid = DbUtils.GetGuidValue(row["PaperID"]);
            _enddate = DbUtils.GetDateTimeValue(row["EndDate"]);
            _createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            _isactivity = DbUtils.GetInt32Value(row["IsActivity"]);
    }
        #endregion

        #region  Properties

        public int IsActivity
        {
            get { return _isactivity; }
            set { _isactivity = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public Guid PaperID
        {
            get { return _paperid; }
            set { _paperid = value; }
        }
        public DateTime EndDate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
        #endregion
 
        #region OperatorMethod
        public void Save()
        {
            // Insert and update are chosen by how the object was built, not by whether ID is set;
            // an object from the default constructor inserts on its first Save, then updates.
            if (_isNullInstance)
            {
                this.DoInsert();
                return;
            }
            DoUpdate();
        }

        public void Delete()
        {
        		// DoDelete is handed to RunInTransaction as a delegate and deletes by the current
        		// ID property; the cached row and the insert/update flag are left as they were.
        		RunInTransaction trans =new RunInTransaction();
			RunInTransactionDelegate del=new RunInTransactionDelegate(DoDelete);
            trans.Run(del);
         }

		private void DoInsert()
		{
            // The new row takes its schema from EmptyTable, so the column names used in CopyTo
            // must match it. ID is copied as currently set, so an object from the default
            // constructor inserts Guid.Empty unless ID was assigned first.
            DataTable dataTable = ExamPaperInstanceDB.Instance.EmptyTable;
            DataRow row = dataTable.NewRow();
            this.CopyTo(row);
            dataTable.Rows.Add(row);
            ExamPaperInstanceDB.Instance.Save(dataTable);
            // Keeping the inserted row and clearing the flag makes the next Save go through
            // DoUpdate on this same row.
            _valueCache = row;
            _isNullInstance = false;
		}

		private void DoUpdate()
        {
            // Needs _valueCache to be set, which holds after the Guid or DataRow constructor and
            // after an insert.
            CopyTo(_valueCache);

            //先拿到表结构,然后把数据设置进去   
            ExamPaperInstanceDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
        {
            ExamPaperInstanceDB.Instance.Delete(this.ID.ToString());
		}

        /// <summary>
        /// Writes the same six columns that Initialize(DataRow) reads, taking each value from its
        /// property and passing it through DbUtils.GetNullValue. A null row throws before any
        /// column is touched.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }

            
                row["Name"] = DbUtils.GetNullValue(Name);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["PaperID"] = DbUtils.GetNullValue(PaperID);
            row["EndDate"] = DbUtils.GetNullValue(EndDate);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
            row["IsActivity"] = DbUtils.GetNullValue(IsActivity);
        }

        #endregion
 

        #region Collection Base Method
        /// <summary>
        /// 取所有的实例集合. 
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPaperInstanceList(string[] unitCodes, string condition, string sort)
		{
            // This and the static methods below forward their arguments unchanged to static
            // ExamPaperInstanceDB methods, and they use no instance field.
            return ExamPaperInstanceDB.GetPaperInstanceList(unitCodes, condition, sort);
        }
        /// <summary>
        /// 依据试卷实例主键，显示在线考试列表
        /// </summary>
        /// <param name="paperinstanceid"></param>
        /// <param name="condtion"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetExamList(System.Guid paperinstanceid, String condtion, String sort)
        {
          return  ExamPaperInstanceDB.GetOnlineExamList(paperinstanceid,condtion,sort);
        }
        
        /// <summary>
        /// 查询某场考试，并对分数排序
        /// </summary>
        /// <param name="paperinstanceid"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetExamListSorted(Guid paperinstanceid)
        {
        return    ExamPaperInstanceDB.GetExamListSorted(paperinstanceid);
        }

        /// <summary>
        /// 修改设置分数的排序字段
        /// </summary>
        /// <param name="dt"></param>
        public static void UpdateScoreSortField(System.Data.DataTable dt)
        {
            ExamPaperInstanceDB.UpdateScoreSortField(dt);
        }

        /// <summary>
        /// 取特定试卷实例的成绩列表
        /// </summary>
        /// <param name="paperinstanceid"></param>
        /// <returns></returns>
        public static DataTable GetGradeList(System.Guid paperinstanceid)
        {
            return ExamPaperInstanceDB.GetGradeList(paperinstanceid);
        }

        /// <summary>
        /// 取通过人数和通过率
        /// </summary>
        /// <param name="paperinstanceid"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetPassNumAndPassRate(String paperinstanceid)
        { 
            // Unlike the other queries, this one takes the instance key as a string, so callers
            // convert the Guid themselves.
            return ExamPaperInstanceDB.GetPassNumAndPassRate(paperinstanceid);
        }
        #endregion

        /// <summary>
        /// Holds the row this object was loaded from or last inserted; DoUpdate writes into it and
        /// saves its table.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// Set to true only by the default constructor and cleared by DoInsert; it alone chooses
        /// insert over update.
        /// </summary>
        private bool _isNullInstance;
        private string _name;
        private Guid _id;
        private Guid _paperid;
        private DateTime _enddate;
        private DateTime _createdate;
        private int _isactivity;
    }
}
