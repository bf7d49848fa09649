/*
 * Wraps one exam-result record. An instance is loaded by id through ExamClassDB or built from a
 * DataRow the caller supplies, and its columns are copied into typed fields. Save writes the
 * fields back through CopyTo. A blank instance inserts a new row built from ExamClassDB.EmptyTable
 * and then keeps that row, so every later Save becomes an update of the same table. Delete runs
 * DoDelete inside RunInTransaction and deletes by the current ID value.
 */
using System;
using System.Web;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	public class ExamClass
	{
		#region member variant define
		/// <summary>
		/// The row the fields were loaded from and are written back to on update. It is null on a
		/// blank instance until its first insert.
		/// </summary>
		private DataRow _valueCache; 
		/// <summary>
		/// When true, Save inserts. The two loading constructors and DoInsert set it to false.
		/// </summary>
		private bool _isNullInstance;
		#endregion

		/// <summary>
		/// Blank instance; its first Save inserts a new row.
		/// </summary>
		public ExamClass()
		{
			_isNullInstance = true;
		}

		public ExamClass(Guid ID)
		{ 
			_isNullInstance = false;
			Initialize(ID); 
		}
  
		/// <summary>
		/// The row must contain all eight columns Initialize reads. It is kept by reference, so a
		/// later Save writes into the caller's row and saves the caller's table.
		/// </summary>
		public ExamClass(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID)
		{
			// The id is passed as its string form. Only the first returned row is used.
			DataTable dataTable = ExamClassDB.Instance.GetEntityData(ID.ToString());
			if(dataTable.Rows.Count == 0)
			{
				// An id with no matching row fails the constructor with this exception instead of
				// giving an empty object.
				throw new ArgumentNullException();
			}
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}
  
		private void Initialize(DataRow row)
		{
			_employeeid=DbUtils.GetGuidValue(row["EmployeeID"]);
			_id=DbUtils.GetGuidValue(row["ID"]);
			_activityexamid=DbUtils.GetGuidValue(row["ActivityExamID"]);
			_classid=DbUtils.GetGuidValue(row["ClassID"]);
			_mark=DbUtils.GetDecimalValue(row["Mark"]);
			_examdate=DbUtils.GetDateTimeValue(row["ExamDate"]);
			_ispass=DbUtils.GetInt32Value(row["IsPass"]);
			_gradecode=DbUtils.GetStringValue(row["GradeCode"]);
		}

		//private member
		private Guid _employeeid;
		private Guid _id;
		private Guid _activityexamid;
		private Guid _classid;
		private decimal _mark;
		private DateTime _examdate;
		private int _ispass;
		private string _gradecode;


		//public property
		/// <summary>
		/// 员工编码
		/// </summary>
		public Guid EmployeeID
		{
			get { return _employeeid; }
			set { _employeeid = value; }
		}
		/// <summary>
		/// 是否通过
		/// </summary>
		public int IsPass
		{
			get { return _ispass; }
			set { _ispass = value; }
		}
		/// <summary>
		/// 考评结果
		/// </summary>
		public string GradeCode
		{
			get { return _gradecode; }
			set { _gradecode = value; }
		}
		/// <summary>
		/// 标识
		/// </summary>
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// 培训活动ID
		/// </summary>
		public Guid ActivityExamID
		{
			get { return _activityexamid; }
			set { _activityexamid = value; }
		}
		/// <summary>
		/// 专业标识
		/// </summary>
		public Guid ClassID
		{
			get { return _classid; }
			set { _classid = value; }
		}
		/// <summary>
		/// 分数
		/// </summary>
		public decimal Mark
		{
			get { return _mark; }
			set { _mark = value; }
		}
		/// <summary>
		/// 考试日期
		/// </summary>
		public DateTime ExamDate
		{
			get { return _examdate; }
			set { _examdate = value; }
		}

		/// <summary>
		/// Insert versus update is set at construction and cleared by the first insert, not by
		/// whether ID is empty, so setting ID on a blank instance still inserts.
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

		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate tranDelegate = new RunInTransactionDelegate(DoDelete);
			run.Run(tranDelegate);
		}

		private void DoInsert()
		{
			DataTable dataTable = ExamClassDB.Instance.EmptyTable;
			DataRow newRow  = dataTable.NewRow();
			CopyTo(newRow);
			dataTable.Rows.Add(newRow);
			ExamClassDB.Instance.Save(dataTable);
			// Keeping the new row lets the next Save go through DoUpdate, which writes into this
			// row's table.
			_valueCache = newRow;
			_isNullInstance = false;
		}
  
		private void DoUpdate()
		{
			CopyTo(_valueCache);  
			// The whole table that owns the row is handed to the save call, not just the one row.
			ExamClassDB.Instance.Save(_valueCache.Table);
		}
  
		private void DoDelete()
		{ 
			// Deletes by the ID property as it is now, so an ID changed after loading deletes that
			// other id's record.
			ExamClassDB.Instance.Delete(this.ID.ToString());
		}

		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}

			// Each property passes through DbUtils.GetNullValue before it is stored, in the same
			// column order Initialize reads.
			row["EmployeeID"] = DbUtils.GetNullValue(EmployeeID);
			row["ID"] = DbUtils.GetNullValue(ID);
			row["ActivityExamID"] = DbUtils.GetNullValue(ActivityExamID);
			row["ClassID"] = DbUtils.GetNullValue(ClassID);
			row["Mark"] = DbUtils.GetNullValue(Mark);
			row["ExamDate"] = DbUtils.GetNullValue(ExamDate);
			row["IsPass"] = DbUtils.GetNullValue(IsPass);
			row["GradeCode"] = DbUtils.GetNullValue(GradeCode);

		}

	}
}
