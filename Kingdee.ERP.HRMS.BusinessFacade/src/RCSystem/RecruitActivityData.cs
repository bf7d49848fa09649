/*
 * Wraps one record keyed by FID, with thirteen typed properties, and provides a list type that
 * holds such objects. Records load by FID through IOUserDeptDB.Instance.GetEntityData or from a
 * caller's DataRow, and the row is cached in _valueCache. Save or SaveWithTrans then writes all
 * fields back through CopyTo and IOUserDeptDB.Instance.Save, and Delete removes by FID inside
 * RunInTransaction. Two static finders query REC_InterviewOpinion_UserDept directly by interview
 * or applicant ID, then reload the match through the FID constructor. GetTableInfo reads display
 * names for a table and its fields from hrms_tables and hrms_fields, in the language picked by the
 * current culture name.
 */
#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

#endregion
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    public class IOUserDept
    {
        #region Private members
        /// <summary>
        /// The row loaded or inserted for this instance. DoUpdate writes into it and saves its
        /// whole table.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// Chooses insert or update in both Save and SaveWithTrans. Only the constructors and
        /// DoInsert change it, so editing FID on a loaded instance still updates its cached row.
        /// </summary>
        private bool _isNullInstance = true;

        private System.Guid _fplanpositionid;
        private System.Guid _fappraiserid;
        private System.Guid _fid;
        private System.Guid _fapplicantid;
        private System.Guid _fopinionid;
        private string _fappraiserpositionname;
        private string _fappraisername;
        private string _fopinionreason;
        private string _fother;
        private string _fappraiseunitname;
        private System.DateTime _fplanregisterdate;
        private System.DateTime _fappraisedate;
        /// <summary>
        /// Backs FInterviewID and maps to the FInterviewID column, even though it lacks the f
        /// prefix the other fields use.
        /// </summary>
        private System.Guid _interviewid;


        #endregion

        #region Constructors and destructors
        public IOUserDept()
        {
            _isNullInstance = true;
        }
        public IOUserDept(System.Guid FID)
        {
            _isNullInstance = false;
            Initialize(FID);
        }
        /// <summary>
        /// Keeps the caller's row itself, so later saves write into it and pass that row's table,
        /// with any other rows in it, to the data layer.
        /// </summary>
        public IOUserDept(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Looks the record up by FID's string form and keeps only the first returned row. No row
        /// throws ArgumentNullException, which escapes the constructor.
        /// </summary>
        private void Initialize(System.Guid FID)
        {

            DataTable dt = IOUserDeptDB.Instance.GetEntityData(FID.ToString());
            if (dt.Rows.Count == 0)
            {
                throw new System.ArgumentNullException();
            }
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);//Load exists instance
        }

        /// <summary>
        /// Reads all thirteen columns by name through the DbUtils converters. A row missing any of
        /// them makes the indexer throw.
        /// </summary>
        private void Initialize(DataRow row)
        {


             _fplanpositionid = DbUtils.GetGuidValue(row["FPlanPositionID"]);
             _fappraiserid = DbUtils.GetGuidValue(row["FAppraiserID"]);
             _fid = DbUtils.GetGuidValue(row["FID"]);
             _fapplicantid = DbUtils.GetGuidValue(row["FApplicantID"]);
             _fopinionid = DbUtils.GetGuidValue(row["FOpinionID"]);
             _fappraiserpositionname = DbUtils.GetStringValue(row["FAppraiserPositionName"]);
             _fappraisername = DbUtils.GetStringValue(row["FAppraiserName"]);
             _fopinionreason = DbUtils.GetStringValue(row["FOpinionReason"]);
             _fother = DbUtils.GetStringValue(row["FOther"]);
             _fappraiseunitname = DbUtils.GetStringValue(row["FAppraiseUnitName"]);
             _fplanregisterdate = DbUtils.GetDateTimeValue(row["FPlanRegisterDate"]);
             _fappraisedate = DbUtils.GetDateTimeValue(row["FAppraiseDate"]);
             _interviewid = DbUtils.GetGuidValue(row["FInterviewID"]);
        }
        #endregion

        #region Public fields
        public System.Guid FPlanPositionID
        {
            get { return _fplanpositionid; }
            set
            {
           
                _fplanpositionid = value;
            }
        }
        public System.Guid FAppraiserID
        {
            get { return _fappraiserid; }
            set
            {
           
                _fappraiserid = value;
            }
        }
        /// <summary>
        /// Key used by DoDelete and written by CopyTo. Changing it does not make Save insert.
        /// </summary>
        public System.Guid FID
        {
            get { return _fid; }
            set
            {
           
                _fid = value;
            }
        }
        /// <summary>
        ///应聘人ID
        /// </summary>
        public System.Guid FApplicantID
        {
            get { return _fapplicantid; }
            set
            {
           
                _fapplicantid = value;
            }
        }
        /// <summary>
        ///意向ID
        /// </summary>
        public System.Guid FOpinionID
        {
            get { return _fopinionid; }
            set
            {
           
                _fopinionid = value;
            }
        }
        /// <summary>
        ///面试ID
        /// </summary>
        public System.Guid FInterviewID
        {
            get { return _interviewid; }
            set
            {
           
                _interviewid = value;
            }
        }
        /// <summary>
        ///评价人职位
        /// </summary>
        public string FAppraiserPositionName
        {
            get { return _fappraiserpositionname; }
            set
            {
           
                _fappraiserpositionname = value;
            }
        }
        /// <summary>
        ///评价人
        /// </summary>
        public string FAppraiserName
        {
            get { return _fappraisername; }
            set
            {
           
                _fappraisername = value;
            }
        }
        /// <summary>
        ///审批意见
        /// </summary>
        public string FOpinionReason
        {
            get { return _fopinionreason; }
            set
            {
           
                _fopinionreason = value;
            }
        }
        /// <summary>
        ///其他
        /// </summary>
        public string FOther
        {
            get { return _fother; }
            set
            {
           
                _fother = value;
            }
        }
        /// <summary>
        ///公司名称作为评价部门
        /// </summary>
        public string FAppraiseUnitName
        {
            get { return _fappraiseunitname; }
            set
            {
           
                _fappraiseunitname = value;
            }
        }
        /// <summary>
        ///计划入职时间
        /// </summary>
        public System.DateTime FPlanRegisterDate
        {
            get { return _fplanregisterdate; }
            set
            {
           
                _fplanregisterdate = value;
            }
        }
        /// <summary>
        ///评价时间
        /// </summary>
        public System.DateTime FAppraiseDate
        {
            get { return _fappraisedate; }
            set
            {
           
                _fappraisedate = value;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Plain save with no transaction. It inserts while the instance is new and otherwise
        /// updates the cached row. After a first successful insert, DoInsert clears the flag, so
        /// repeated calls update.
        /// </summary>
        public  void Save()
        {
            if (_isNullInstance)
            {
                DoInsert();
            }
            else
            {

                DoUpdate();
            }
        }

        /// <summary>
        /// Makes the same insert-or-update choice as Save, from the flag's value at call time. The
        /// chosen method is passed as a delegate to RunInTransaction.Run, and the helper is
        /// disposed afterwards.
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction tx = new RunInTransaction();
            RunInTransactionDelegate del;

            if (_isNullInstance)
            {
            del = new RunInTransactionDelegate(DoInsert);
            }
            else
            {
            del = new RunInTransactionDelegate(DoUpdate);
            }
            tx.Run(del);
            tx.Dispose();
        }

        /// <summary>
        /// Runs DoDelete through RunInTransaction and then disposes it. The object's fields and
        /// cached row are not cleared, so a later Save still follows the update path.
        /// </summary>
        public void Delete()
        {
            RunInTransaction tx = new RunInTransaction();
            RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
            tx.Run(del);
            tx.Dispose();
        }



        /// <summary>
        /// Pass-through to IOUserDeptDB.Instance.Exist, with the field name and value handed on as
        /// given.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return IOUserDeptDB.Instance.Exist(fieldName, fieldValue);
        }

        /// <summary>
        /// Array form of Exist, passed on unchanged to the data layer.
        /// </summary>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return IOUserDeptDB.Instance.Exist(fieldNames, fieldValues);
        }

        /// <summary>
        /// Fills a new row of IOUserDeptDB.Instance.EmptyTable through CopyTo and saves that table.
        /// FID is written as the caller set it, since nothing here creates one. Caching the row and
        /// clearing the flag send the next save through DoUpdate.
        /// </summary>
        private void DoInsert()
        {
            DataTable emptyTable = IOUserDeptDB.Instance.EmptyTable;
            DataRow row = emptyTable.NewRow();
            CopyTo(row);
            emptyTable.Rows.Add(row);
            IOUserDeptDB.Instance.Save(emptyTable);
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// Overwrites every column of the cached row, FID included, then saves the table the row
        /// belongs to.
        /// </summary>
        private void DoUpdate()
        {

            CopyTo(_valueCache);
            IOUserDeptDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// Deletes by the current FID property, not by the FID held in the cached row.
        /// </summary>
        private void DoDelete()
        {

            IOUserDeptDB.Instance.Delete(FID.ToString());
        }

        /// <summary>
        /// 将数据存储在数据行中
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new System.ArgumentNullException();
            }

            // All thirteen columns are written on every call, and each value passes through
            // DbUtils.GetNullValue.
            row["FPlanPositionID"] = DbUtils.GetNullValue(FPlanPositionID) ;
            row["FAppraiserID"] = DbUtils.GetNullValue(FAppraiserID) ;
            row["FID"] = DbUtils.GetNullValue(FID) ;
            row["FApplicantID"] = DbUtils.GetNullValue(FApplicantID) ;
            row["FOpinionID"] = DbUtils.GetNullValue(FOpinionID) ;
            row["FAppraiserPositionName"] = DbUtils.GetNullValue(FAppraiserPositionName) ;
            row["FAppraiserName"] = DbUtils.GetNullValue(FAppraiserName) ;
            row["FOpinionReason"] = DbUtils.GetNullValue(FOpinionReason) ;
            row["FOther"] = DbUtils.GetNullValue(FOther) ;
            row["FAppraiseUnitName"] = DbUtils.GetNullValue(FAppraiseUnitName) ;
            row["FPlanRegisterDate"] = DbUtils.GetNullValue(FPlanRegisterDate) ;
            row["FAppraiseDate"] = DbUtils.GetNullValue(FAppraiseDate) ;
            row["FInterviewID"] = DbUtils.GetNullValue(FInterviewID);
        }
        #endregion
   
        #region Static members

        #region 业务方法

        /// <summary>
        /// Puts the GUID's string form inside quotes in the query. If several rows match, only the
        /// first fid returned is used, and the full record is loaded with a second query through
        /// the FID constructor. Returns null when nothing matches.
        /// </summary>
        public static IOUserDept GetObjectByInterviewID(Guid interviewid)
        {
            string strsql = "select fid from REC_InterviewOpinion_UserDept where finterviewid='" + interviewid.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strsql, out dt);
            if (dt.Rows.Count > 0)
            {
                // The value is turned to text and parsed back, so the fid column must hold a
                // GUID-formatted value; the Guid constructor throws on anything else.
                return new IOUserDept(new Guid(dt.Rows[0][0].ToString()));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetObjectByInterviewID, but by applicant. With several matches, the first
        /// row the query returns wins, since no order is given.
        /// </summary>
        public static IOUserDept GetObjectByApplicantID(Guid appid)
        {
            string strsql = "select fid from REC_InterviewOpinion_UserDept where fapplicantid='" + appid.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strsql, out dt);
            if (dt.Rows.Count > 0)
            {
                return new IOUserDept(new Guid(dt.Rows[0][0].ToString()));
            }
            else
            {
                return null;
            }
        }


        #endregion
        /// <summary>
        /// 这里获得界面分
        /// </summary>
        public static Hashtable GetTableInfo()
        {
            // Returns a Hashtable with exactly ten string keys: tablename plus nine field labels.
            // Any label not found stays an empty string, so callers can read every key without a
            // null check.
            Hashtable ht = new Hashtable();
            string strsql, strInfo;
            string tablename = "";
            //前端维护各字段名
            string opinionreason = "";
            string opinion = "";
            string dept = "";
            string appraisername = "";
            string position = "";
            string appraisedate = "";
            string planposition = "";
            string plandate = "";
            string other = "";
            // Fixed id used in both queries below: as the hrms_tables id and as the hrms_fields
            // tableid.
            string interview_userdept = "D218E767-5A48-4CB4-B4AA-A8FE2B9BF7D1";
            // The culture name is lowercased and matched exactly. For example, a name of en-us
            // matches no case and takes the default branch, which reads the same name column as
            // the first case.
            string lcid = HRResource.GetCultureInfo().Name.ToLower();
            switch (lcid)
            {
                case "zh-ch":
                    strsql = "select name from hrms_tables where id='" + interview_userdept + "'";
                    strInfo = "select name,sys_field_name_,id from hrms_fields where tableid='" + interview_userdept + "'";
                    break;
                case "zh-cht":
                    strsql = "select name_cht from hrms_tables where id='" + interview_userdept + "'";
                    strInfo = "select name_cht as name,sys_field_name_,id from hrms_fields where tableid='" + interview_userdept + "'";
                    break;
                case "en":
                    strsql = "select name_en from hrms_tables where id='" + interview_userdept + "'";
                    strInfo = "select name_en as name,sys_field_name_,id from hrms_fields where tableid='" + interview_userdept + "'";
                    break;
                default:
                    strsql = "select name from hrms_tables where id='" + interview_userdept + "'";
                    strInfo = "select name as name,sys_field_name_,id from hrms_fields where tableid='" + interview_userdept + "'";
                    break;
            }
            DataTable dt;
            int i;
            // Only the first row's first column is used as the table name; with no row, tablename
            // stays empty.
            DbUtils.RunSelectCommand(strsql, out dt);
            if (dt.Rows.Count > 0)
            {
                tablename = dt.Rows[0][0].ToString();
            }
            ht.Add("tablename", tablename);


            //各字段名
            DbUtils.RunSelectCommand(strInfo, out dt);
            // dt now holds the field rows, replacing the table-name result. Each row's
            // sys_field_name_ picks which label variable takes its name column. Names with no
            // case, which covers FID, FApplicantID, FAppraiserID and FInterviewID, are ignored,
            // and if a name repeats, the later row wins.
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    switch (dt.Rows[i]["sys_field_name_"].ToString())
                    {

                        case "FAppraiseUnitName":
                            dept = dt.Rows[i]["name"].ToString();
                            break;
                        case "FOpinionReason":
                            opinionreason = dt.Rows[i]["name"].ToString();
                            break;
                        case "FOpinionID":
                            opinion = dt.Rows[i]["name"].ToString();
                            break;
                        case "FAppraiserName":
                            appraisername = dt.Rows[i]["name"].ToString();
                            break;
                        case "FAppraiserPositionName":
                            position = dt.Rows[i]["name"].ToString();
                            break;
                        case "FAppraiseDate":
                            appraisedate = dt.Rows[i]["name"].ToString();
                            break;
                        case "FPlanPositionID":
                            planposition = dt.Rows[i]["name"].ToString();
                            break;
                        case "FPlanRegisterDate":
                            plandate = dt.Rows[i]["name"].ToString();
                            break;
                        case "FOther":
                            other = dt.Rows[i]["name"].ToString();
                            break;
                    }
                }
            }
            // Keys are added once, after the loop, since Hashtable.Add throws on a duplicate key.
            ht.Add("opinionreason", opinionreason);
            ht.Add("opinion", opinion);
            ht.Add("dept", dept);
            ht.Add("appraisername", appraisername);
            ht.Add("position", position);
            ht.Add("appraisedate", appraisedate);
            ht.Add("planposition", planposition);
            ht.Add("plandate", plandate);
            ht.Add("other", other);
            return ht;
        }
        #endregion

       


    }
    /// <summary>
    /// ArrayList-backed list of IOUserDept that exposes ICollection, plus a typed indexer, Add and
    /// removal.
    /// </summary>
    public class IOUserDeptCollection : System.Collections.ICollection
    { 
        private ArrayList _arrayList;

        /// <summary>
        /// Reads column 0 of each reader row as a Guid FID and loads each record with its own
        /// query. A missing FID throws from the IOUserDept constructor and ends the loop. The
        /// reader is closed once all rows are read.
        /// </summary>
        public IOUserDeptCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new System.ArgumentNullException("datareader"); 
            }
            _arrayList = new ArrayList();
            while (datareader.Read())
            {
            System.Guid fid = datareader.GetGuid(0);

                Add(new IOUserDept(fid));
            }
            datareader.Close();
        }

        public IOUserDeptCollection()
        {
            _arrayList = new ArrayList();
        }
        /// <summary>
        /// Column 0 of each row is cast directly to Guid, and each record is reloaded by FID rather
        /// than wrapping the row. Capacity is preset to the row count.
        /// </summary>
        public IOUserDeptCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable"); 
            }
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
            System.Guid fid = (System.Guid)dataTable.Rows[i][0];

                Add(new IOUserDept(fid));
            }
        }
        #region ICollection interface

        public int Count
        {
            get
            {
                return _arrayList.Count;
            }
        }
        public bool IsSynchronized
        {
	        get
            {
                return _arrayList.IsSynchronized;
	        }
        }
        public object SyncRoot
        {
            get
            {
                return _arrayList.SyncRoot;
            }
        }
        public void CopyTo(System.Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }
        #endregion
        #region IEnumerable interface
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }
        #endregion
        #region Custom properties and methods

        /// <summary>
        /// Casts the stored object to IOUserDept. An index outside 0 to Count-1 throws from
        /// ArrayList.
        /// </summary>
        public IOUserDept this[int index]
        {
            get
            {
                return (IOUserDept)_arrayList[index];
            }
        }

        public int Add(IOUserDept item)
        {
            return _arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// Matches by ArrayList equality, which for this class is reference identity, and removes
        /// only the first occurrence.
        /// </summary>
        public void Remove(IOUserDept item)
        {
            _arrayList.Remove(item);
        }
        #endregion
    }
}
