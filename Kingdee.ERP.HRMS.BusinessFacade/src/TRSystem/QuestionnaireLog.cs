/*
 * Wraps one questionnaire log row, which links a questionnaire instance to an employee with an
 * integer status, and moves it between a DataRow and typed fields. A constructor either loads by
 * ID through QuestionnaireLogDB, takes a row already fetched, or starts a new unsaved object. Save
 * then inserts or updates depending on which of these happened, while Delete runs DoDelete through
 * RunInTransaction. The static methods pass lookups straight to QuestionnaireLogDB.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    public class QuestionnaireLog
    {
        #region Class Members

        /// <summary>
        /// _valueCache keeps the row the fields came from. DoUpdate writes the fields back into it
        /// and saves its whole table, so it must be set before any update.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only for an object built with the parameterless constructor and not yet inserted;
        /// Save uses it to choose insert over update.
        /// </summary>
        private bool _isNullInstance;
        private Guid _id;
        private Guid _qinstanceid;
        private Guid _empid;
        private int _status;

        #endregion

        #region Constructs

        public QuestionnaireLog()
        {
            _isNullInstance=true;
        }

        public QuestionnaireLog(Guid ID)
        {
            _isNullInstance=false;
            Initialize(ID);
        }
		public QuestionnaireLog( DataRow row )
        {
            _isNullInstance=false;
            _valueCache=row;
			Initialize( _valueCache );
        }

        private void Initialize(Guid ID)
        {
            DataTable dataTable=QuestionnaireLogDB.Instance.GetEntityData(ID.ToString());
            // A missing ID surfaces as ArgumentNullException, so callers loading by ID get an
            // exception rather than an empty object.
            if(dataTable.Rows.Count==0)
                throw new ArgumentNullException();
            _valueCache=dataTable.Rows[0];
			Initialize( _valueCache ); 
        }
		private void Initialize( DataRow row )
		{
			_id = DbUtils.GetGuidValue( row["ID"] );
			_qinstanceid = DbUtils.GetGuidValue( row["QInstanceID"] );
			_empid = DbUtils.GetGuidValue( row["EmpID"] );
			_status = DbUtils.GetInt32Value( row["Status"] );
		}

        #endregion
		#region PropertyMembers
		public Guid ID
		{
			get{ return _id; }
			set{ _id = value; }
		}
		public Guid QInstanceID
		{
			get{ return _qinstanceid; }
			set{ _qinstanceid = value; }
		}
		public Guid EmpID
		{
			get{ return _empid; }
			set{ _empid = value; }
		}
		public int Status
		{
			get{ return _status; }
			set{ _status = value; }
		}
		#endregion
		#region Instance Method
		public void Save()
		{
            // Unlike Delete, Save runs without RunInTransaction, so the insert or update goes
            // straight to QuestionnaireLogDB.
            if( _isNullInstance )
                DoInsert();
            else
                DoUpdate();
		}
		public void Delete()
		{
            RunInTransaction transaction=new RunInTransaction();
            RunInTransactionDelegate delegateRun= new RunInTransactionDelegate( DoDelete );
            transaction.Run( delegateRun );
		}
        
        //For Save
        private void DoInsert()
        {
            // Builds a fresh row from the table's schema and saves it. It then keeps that row and
            // clears _isNullInstance, so the next Save updates this row instead of inserting
            // again.
            DataTable dataTable = QuestionnaireLogDB.Instance.EmptyTable;
            DataRow dataRow = dataTable.NewRow();
            CopyTo(dataRow);
            dataTable.Rows.Add(dataRow);
            QuestionnaireLogDB.Instance.Save( dataTable );
            _valueCache = dataRow;
            _isNullInstance = false;
        }
        
        private void DoUpdate()
        {
            CopyTo(_valueCache);
            QuestionnaireLogDB.Instance.Save( _valueCache.Table );
        }
        
        private void DoDelete()
        {
            QuestionnaireLogDB.Instance.Delete(ID.ToString()); 
        }

        //For Save
        private void CopyTo(DataRow row)
        {
            // Shared by DoInsert and DoUpdate, so the four columns written here must match those
            // read by Initialize(DataRow).
            if(row==null)
                throw new ArgumentNullException();
            row["ID"] = DbUtils.GetNullValue( ID);
            row["QInstanceID"] = DbUtils.GetNullValue( QInstanceID);
            row["EmpID"] = DbUtils.GetNullValue( EmpID);
            row["Status"] = DbUtils.GetNullValue( Status);
        }
		#endregion
		#region static Method
        public static QuestionnaireLog GetQuestionnaireLog(Guid qiid, Guid empid)
        {
            DataTable dt = QuestionnaireLogDB.GetQuestionnaireLog(qiid,empid);
            if (dt.Rows.Count > 0)
            {
                // Only column 0 of the first row is used; it is read as text, parsed into a Guid,
                // and the object is then loaded again by ID with a second query. No match returns
                // null rather than throwing.
                return new QuestionnaireLog(new Guid(dt.Rows[0][0].ToString()));
            }
            else
                return null;
        }
        
		public static DataTable GetEmplistByInstanceID( Guid qnInstanceId)
		{
			DataTable dt = QuestionnaireLogDB.GetEmplistByInstanceID(qnInstanceId);
			return dt;
		}
        /// <summary>
        /// 根据课程活动ID、安排 返回当前安排员工对应的问卷未完成
        /// </summary>
        public static bool IsEmployeeExistQuestionnaire(Guid activityId, Guid classId, string empids)
        {
            // The empids string is passed through unchanged, so its format is whatever
            // QuestionnaireLogDB.IsEmployeeExistQuestionnaire accepts.
            return QuestionnaireLogDB.IsEmployeeExistQuestionnaire(activityId, classId, empids);
        }
        #endregion
	}
}
