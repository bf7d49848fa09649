/*
 * Wraps one online exam record: employee, paper and paper instance, exam class, appraiser, mark,
 * grade code, status and dates. Like the sibling entities, it loads from a row fetched by ID or
 * handed in, and Save chooses insert or update. Unlike them, DoInsert keeps the new row and
 * switches to update mode, so later Saves update that row. The static members run counts, averages
 * and grade lookups directly through DbUtils with positional ? parameters, or pass through to
 * OnLineExamDB. SetPaperEmpGrade rewrites grade codes across several tables in a fixed order.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;

	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

	public class OnLineExam
	{
		#region Constructor && Initialize
		/// <summary>
		/// Set by the loading constructors and, after the first insert, to the inserted row, so
		/// DoUpdate has a row to write into.
		/// </summary>
		private DataRow _valueCache = null;

		private bool _isNullInstance= false;
		private Guid _appriaserid;
		private Guid _id;
		private Guid _paperinstanceid;
        private Guid _paperid;
        private Guid _examclassid;
		private Guid _empid;
		private int _appriasertype;
		private decimal _mark;
		private DateTime _enddate;
		private DateTime _createdate;
		private string _gradecode;
		/// <summary>
		/// The count, average and grading queries below act on records whose status is 2.
		/// </summary>
		private int _status;

		public OnLineExam()
		{ 
			_isNullInstance = true;
		}

		public OnLineExam(Guid ID)
		{
			_isNullInstance= false;
			Initialize( ID);
		}

		public OnLineExam(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID)
		{
			// The lookup uses the ID's string form; no matching row raises ArgumentNullException.
			DataTable dataTable = OnLineExamDB.Instance.GetEntityData( ID.ToString());
			if(dataTable.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
			this._appriaserid = DbUtils.GetGuidValue( row[ "AppriaserID"]);
			this._id = DbUtils.GetGuidValue( row[ "ID"]);
			this._paperinstanceid = DbUtils.GetGuidValue( row[ "PaperInstanceID"]);
			this._empid = DbUtils.GetGuidValue( row[ "EmpID"]);
			this._appriasertype = DbUtils.GetInt32Value( row[ "AppriaserType"]);
			this._mark = DbUtils.GetDecimalValue( row[ "Mark"]);
			this._enddate = DbUtils.GetDateTimeValue( row[ "EndDate"]);
			this._gradecode = DbUtils.GetStringValue( row[ "GradeCode"]);
			this._createdate = DbUtils.GetDateTimeValue( row[ "CreateDate"]);
			this._status = DbUtils.GetInt32Value( row[ "Status"]);
            // These two columns are required like the rest; a row lacking either makes the DataRow
            // indexer throw.
            this._examclassid = DbUtils.GetGuidValue(row["ExamClassID"]);
            this._paperid = DbUtils.GetGuidValue(row["PaperID"]);
		}
		#endregion

		#region Property
		public Guid AppriaserID
		{
			get{ return this._appriaserid;}
            set { this._appriaserid = value; }
		}

		public Guid ID
		{
			get{ return this._id;}
			set{ this._id = value;}
		}

		public Guid PaperInstanceID
		{
			get{ return this._paperinstanceid;}
			set{ this._paperinstanceid = value;}
		}

        public Guid PaperID
        {
            get { return this._paperid; }
            set { this._paperid = value; }
        }

		public Guid EmpID
		{
			get{ return this._empid;}
			set{ this._empid = value;}
		}

        public Guid ExamClassID
        {
            get { return this._examclassid; }
            set { this._examclassid = value; }
        }

		public int AppriaserType
		{
			get{ return this._appriasertype;}
			set{ this._appriasertype = value;}
		}

        public int Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

		public decimal Mark
		{
			get{ return this._mark;}
			set{ this._mark = value;}
		}

		public DateTime EndDate
		{
			get{ return this._enddate;}
			set{ this._enddate = value;}
		}

		public DateTime CreateDate
		{
			get{ return this._createdate;}
			set{ this._createdate = value;}
		}

		public string GradeCode
		{
			get{ return this._gradecode;}
			set{ this._gradecode = value;}
		}
		#endregion

		#region Method
		public void Save()
		{
			if (this._isNullInstance)
			{
				this.DoInsert();
			}
			else
			{
				this.DoUpdate();
			}
		}

		/// <summary>
		/// Deletes the row whose ID equals the ID property at call time, through
		/// RunInTransaction.Run.
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate transDelegate= new RunInTransactionDelegate(this.DoDelete);
			trans.Run( transDelegate);
		}

		private void DoInsert()
		{
			DataTable table = OnLineExamDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			this.CopyTo(row);
			table.Rows.Add( row);
			OnLineExamDB.Instance.Save(table);
			// Keeping the inserted row and clearing the flag means a second Save updates this row
			// instead of inserting again.
			this._valueCache = row;
			this._isNullInstance = false;
		}

		private void DoUpdate()
		{
			this.CopyTo( this._valueCache);
			OnLineExamDB.Instance.Save( this._valueCache.Table);
		}

		private void DoDelete()
		{
			OnLineExamDB.Instance.Delete( this.ID.ToString());
		}

		/// <summary>
		/// Writes all twelve properties, so the target row must contain every one of these columns.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			row[ "AppriaserID"] = DbUtils.GetNullValue( this.AppriaserID);
			row[ "ID"] = DbUtils.GetNullValue( this.ID);
			row[ "PaperInstanceID"] = DbUtils.GetNullValue( this.PaperInstanceID);
			row[ "EmpID"] = DbUtils.GetNullValue( this.EmpID);
			row[ "AppriaserType"] = DbUtils.GetNullValue( this.AppriaserType);
			row[ "Mark"] = DbUtils.GetNullValue( this.Mark);
			row[ "EndDate"] = DbUtils.GetNullValue( this.EndDate);
			row[ "GradeCode"] = DbUtils.GetNullValue( this.GradeCode);
			row[ "CreateDate"] = DbUtils.GetNullValue( this.CreateDate);
			row[ "Status"] = DbUtils.GetNullValue( this.Status);
            row["ExamClassID"] = DbUtils.GetNullValue(this.ExamClassID);
            row["PaperID"] = DbUtils.GetNullValue(this.PaperID);
		}
		#endregion

		#region Other

		/// <summary>
		/// 判断此试卷是否已经考过该员工。
		/// </summary>
		/// <param name="paperid"></param>
		/// <param name="empid"></param>
		/// <returns></returns>
		public static bool IsPaperHasEmp( Guid paperid,Guid empid )
		{
			// Parameters bind by position to the ? markers, so paperid must come before empid;
			// their names do not do the matching.
			string strSql = @"select * from hr_tr_onlineexam where paperid=? and empid=?";
			DataTable table;
			DbUtils.RunSelectCommand(strSql,out table ,DbUtils.MakeGuidInParam("@paperid",paperid),DbUtils.MakeGuidInParam("@empid",empid));
			// One or more matching records gives true.
			if(table.Rows.Count>0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 根据考试试卷或培训班取一套试卷的所有考试结果。
		/// </summary>
		/// <param name="codes">权限代码组。</param>
		/// <param name="condition">条件。</param>
		/// <returns></returns>
		public static DataTable GetPaperExamList(string[] codes, string condition, string sort)
		{
			return OnLineExamDB.GetPaperExamList( codes,condition,sort);
		}
	
		/// <summary>
		/// 获取试卷下的所有班级/员工个数
		/// </summary>
		/// <param name="pid">试卷,培训主题id</param>
		/// <returns>所有个数</returns>
		public static int GetPaperEmpAmount(Guid pid)
		{
			// count(*) always returns exactly one row, so Rows[0][0] exists; its text form is
			// parsed to an int.
			string strSql = @"select count(*) from hr_tr_onlineexam where paperinstanceid=?";
			DataTable table;
			DbUtils.RunSelectCommand(strSql,out table ,DbUtils.MakeGuidInParam("@paperinstanceid",pid));
			return int.Parse(table.Rows[0][0].ToString());
		}

		/// <summary>
		/// 根据状态获取试卷下的所有班级/员工个数
		/// </summary>
		/// <param name="pid">试卷,培训主题id</param>
		/// <param name="status">状态</param>
		/// <returns>所有个数</returns>
		public static int GetPaperEmpAmount(Guid pid,int status)
		{
			// Status is bound as an Int32 after the paper instance ID, matching the order of the ?
			// markers.
			string strSql = @"select count(*) from hr_tr_onlineexam where paperinstanceid=? and status=?";
			DataTable table;
            DbUtils.RunSelectCommand(strSql, out table, DbUtils.MakeGuidInParam("@paperinstanceid", pid), DbUtils.MakeInt32InParam("@status", status));
			return int.Parse(table.Rows[0][0].ToString());
		}
		
		public static DataTable GetScoreGradeCode()
		{
			// A fixed list of four score-grade codes, ordered by index_. The query has no
			// parameters, hence the empty parameter array.
			string strSql = "select * from HR_TR_Code_ScoreGrade where code in('000','001','002','003')  order by index_ asc";
			DataTable table;
			DbUtils.RunSelectCommand(strSql,out table,new IDbDataParameter[]{});
			return table;
		}

		public static decimal GetPaperAverScore(Guid pid)
		{
			// Averages only the status '2' records of the paper instance. Over no rows, avg yields
			// one row holding DBNull, which is returned as 0. Example: marks 80 and 90 return 85.
			string strSql = @"select avg(mark) from hr_tr_onlineexam where paperinstanceid=? and status='2'";
			DataTable table;
			DbUtils.RunSelectCommand(strSql,out table,DbUtils.MakeGuidInParam("@paperinstanceid",pid));
			if(table.Rows[0][0] is System.DBNull)
				return 0;
			else
				return Decimal.Parse(table.Rows[0][0].ToString());		
		}

		public static DataTable GetPaperGrade(Guid paperid)
		{
			// Returns one row per score band for the paper, matched on hr_tr_paperexamgrade.id.
			// The columns are renamed to uscore, dscore, gradename and gradecode.
			string strSql = @"select hr_tr_paperexamgrade.upscore as uscore,hr_tr_paperexamgrade.downscore as dscore,HR_TR_Code_ScoreGrade.description as gradename,HR_TR_Code_ScoreGrade.code as gradecode 
                          from hr_tr_paperexamgrade 
                          join HR_TR_Code_ScoreGrade on HR_TR_Code_ScoreGrade.code=hr_tr_paperexamgrade.gradecode
                          where hr_tr_paperexamgrade.id=? order by HR_TR_Code_ScoreGrade.gradecode";
			DataTable table;
            DbUtils.RunSelectCommand(strSql, out table, DbUtils.MakeGuidInParam("@id", paperid));
			return table;		
		}

		public static void SetPaperScoreGrade(Guid pid,System.Collections.ArrayList upscore,
			System.Collections.ArrayList downscore,System.Collections.ArrayList gradecode)
		{
			OnLineExamDB.SetPaperScoreGrade(pid,upscore,downscore,gradecode);
		}

		/// <summary>
		/// Recomputes grade codes for a paper instance from three parallel lists: downscore[i],
		/// upscore[i] and gradecode[i] describe band i. The lists must be the same length and
		/// gradecode must have at least one entry. Bounds go through ToString and Decimal.Parse, so
		/// any element whose text parses as a decimal works.
		/// </summary>
		public static void SetPaperEmpGrade(Guid pid,System.Collections.ArrayList upscore,
			System.Collections.ArrayList downscore,System.Collections.ArrayList gradecode)
		{
			// Clearing first means a record whose mark falls in no band ends with no grade code
			// instead of keeping an old one.
			string strSql = "update hr_tr_onlineexam set gradecode=null where status='2' and paperinstanceid=?";
			DbUtils.RunScalarCommand(strSql,DbUtils.MakeGuidInParam("@paperinstanceid",pid));
			
			// Does the same clearing for this activity exam's classes. The status condition on the
			// joined table keeps only classes that have a status 2 online exam record.
			strSql = @"
						update hr_tr_examclass 
						set gradecode = null 
						from hr_tr_examclass 
						LEFT JOIN HR_TR_OnLineExam on hr_tr_examclass.id=HR_TR_OnLineExam.ExamClassID
						where hr_tr_examclass.ActivityExamID=?
						and HR_TR_OnLineExam.status=2
					 ";
			DbUtils.RunScalarCommand(strSql,DbUtils.MakeGuidInParam("@ActivityExamID",pid));

			// Bands are applied in list order with inclusive bounds, so a mark on a shared
			// boundary takes the later band's code. Example: band 0–60 "X" then band 60–80 "Y"
			// give a mark of 60 the code "Y".
			for(int i=0;i<gradecode.Count;i++)
			{
				strSql = "update hr_tr_onlineexam set gradecode=? where mark>=? and mark<=? and status='2' and paperinstanceid=?";
				// Both decimal parameters are named @mark but bind by position: downscore[i] fills
				// mark>=? first, then upscore[i] fills mark<=?.
				DbUtils.RunScalarCommand(strSql,DbUtils.MakeVarCharInParam("@gradecode",gradecode[i].ToString(),10),
					DbUtils.MakeDecimalInParam("@mark",Decimal.Parse(downscore[i].ToString())),DbUtils.MakeDecimalInParam("@mark",Decimal.Parse(upscore[i].ToString())),
					DbUtils.MakeGuidInParam("@paperinstanceid",pid));

				strSql = @"
						update hr_tr_examclass 
						set gradecode= ?
						from hr_tr_examclass 
						LEFT JOIN HR_TR_OnLineExam on hr_tr_examclass.id=HR_TR_OnLineExam.ExamClassID
						where hr_tr_examclass.mark>=? and hr_tr_examclass.mark<=? and hr_tr_examclass.ActivityExamID=?
						and HR_TR_OnLineExam.status=2
					 ";
				// Grades exam classes by the class's own mark column, using the same bounds and
				// parameter order as the record update above.
				DbUtils.RunScalarCommand(strSql,DbUtils.MakeVarCharInParam("@gradecode",gradecode[i].ToString(),10),
					DbUtils.MakeDecimalInParam("@mark",Decimal.Parse(downscore[i].ToString())),DbUtils.MakeDecimalInParam("@mark",Decimal.Parse(upscore[i].ToString())),
					DbUtils.MakeGuidInParam("@ActivityExamID",pid));
			}
			// After the loop, marks of exactly 100 get gradecode[0] in both tables, overriding any
			// band that matched. The statement holds two updates and takes four parameters in the
			// order of their ? markers.
			strSql = @"update hr_tr_onlineexam set gradecode=? where mark=100  and status='2' and paperinstanceid=?;
					update hr_tr_examclass 
					set gradecode= ?
					from hr_tr_examclass 
					LEFT JOIN HR_TR_OnLineExam on hr_tr_examclass.id=HR_TR_OnLineExam.ExamClassID
					where hr_tr_examclass.mark=100 and hr_tr_examclass.ActivityExamID=?
					and HR_TR_OnLineExam.status=2					
				   ";
			DbUtils.RunScalarCommand(strSql,DbUtils.MakeVarCharInParam("@gradecode",gradecode[0].ToString(),10),
				DbUtils.MakeGuidInParam("@paperinstanceid",pid),DbUtils.MakeVarCharInParam("@gradecode",gradecode[0].ToString(),10),
				DbUtils.MakeGuidInParam("@ActivityExamID",pid));


			// Copies each exam class's grade into ExamCode for every HR_TR_EmpTrainNote row whose
			// ExamClassID matches an exam class. No paper filter is applied, so notes beyond this
			// paper instance are updated as well.
			strSql = @"update HR_TR_EmpTrainNote set ExamCode=HR_TR_ExamClass.GradeCode 
					from HR_TR_ExamClass
					where HR_TR_ExamClass.ID=HR_TR_EmpTrainNote.ExamClassID";
			DbUtils.RunScalarCommand(strSql);
		}

		public static void SetScoresort(Guid paperInstanceID,Guid empID,decimal mark)
		{
			// The count from GetBeforeSortNum for this mark within the paper instance is computed
			// first, then passed to SetScoresort with the employee and mark.
			int nSortNum = OnLineExamDB.GetBeforeSortNum( paperInstanceID,mark) ;
			OnLineExamDB.SetScoresort(paperInstanceID,empID,mark,nSortNum);
		}

		/// <summary>
		/// 判断员工是否已存在于该考试中
		/// </summary>
		/// <param name="activityId"></param>
		/// <param name="classId"></param>
		/// <param name="empids"></param>
		/// <returns></returns>
		public static bool IsEmployeeExistExam(Guid activityId, Guid classId, string empids)
		{
			return OnLineExamDB.IsEmployeeExistExam(activityId, classId, empids);			
		}
		#endregion
	}
}
