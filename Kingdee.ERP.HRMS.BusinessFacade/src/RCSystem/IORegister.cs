/*
 * Maps one interview-opinion register record to a business object with typed properties and writes
 * it back. An instance starts in one of two states. Created with no arguments, it is empty and
 * Save inserts it. Created from an ID or an existing DataRow, it is loaded and Save updates the
 * cached row. Initialize copies row columns into private fields, and CopyTo copies them back
 * before IORegisterDB saves the row's table. After an insert, DoInsert switches the instance to
 * the loaded state. Static helpers find registers by interview or applicant ID, replace or read
 * the linked certificate rows, and read localized labels for the register's fields.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    /// <summary>
    /// Each value is held twice: in private backing fields that callers read and write, and in
    /// _valueCache, the DataRow it came from. The two meet only in Initialize and CopyTo, so a
    /// property setter changes nothing in the row until Save or SaveWithTrans runs CopyTo.
    /// </summary>
    public class IORegister
    {
        /// <summary>
        /// 行
        /// </summary>
        private System.Data.DataRow _valueCache;
        /// <summary>
        /// 是否为空实例
        /// </summary>
        private bool _isNullInstance;

        /// <summary>
        /// 初始化空实例
        /// </summary>
        public IORegister()
        {
            // Marking the instance as empty makes Save and SaveWithTrans insert a new row, and
            // _valueCache stays null until that insert.
            _isNullInstance = true;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IORegister(Guid FID)
        {
            // A false flag sends Save to DoUpdate, which writes into _valueCache, so this
            // constructor must end with _valueCache set; Initialize(Guid) either sets it or
            // throws.
            _isNullInstance = false;

            // Loads the row by ID; if no row matches, Initialize throws ArgumentNullException and
            // the caller gets no instance.
            Initialize(FID);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IORegister(DataRow row)
        {
            _isNullInstance = false;

            // The caller's row is kept by reference, so later saves write into that same row and
            // pass its table to the DB layer. The row must carry every column that Initialize
            // reads, or the column indexer throws.
            _valueCache = row;
            Initialize(_valueCache);
        }

        #region - Private Method -

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize(Guid FID)
        {
            // The ID is passed in its string form, and only the first row of the result is used.
            DataTable table = IORegisterDB.Instance.GetEntityData(FID.ToString());

            // An ID with no matching row ends construction with an exception instead of producing
            // a half-filled instance.
            if (table.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }

            // Caching the row lets DoUpdate later write into it and save the same DataTable the
            // data came from.
            this._valueCache = table.Rows[0];
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize(DataRow row)
        {
            // Column names here must match the ones CopyTo writes. A new column therefore needs a
            // line in both methods and a property in between, or it is read but never saved, or
            // saved but never read.
            this._fcontracttypeid = DbUtils.GetGuidValue(row["FContractTypeID"]);
            this._fmentorid = DbUtils.GetGuidValue(row["FMentorID"]);
            this._fappraiserid = DbUtils.GetGuidValue(row["FAppraiserID"]);
            this._fid = DbUtils.GetGuidValue(row["FID"]);
            this._fapplicantid = DbUtils.GetGuidValue(row["FApplicantID"]);
            this._fregisterpositionid = DbUtils.GetGuidValue(row["FRegisterPositionID"]);
            this._fappraiseunitname = DbUtils.GetStringValue(row["FAppraiseUnitName"]);
            this._fappraiserpositionname = DbUtils.GetStringValue(row["FAppraiserPositionName"]);
            this._fappraisername = DbUtils.GetStringValue(row["FAppraiserName"]);
            this._fcontractperiod = DbUtils.GetInt32Value(row["FContractPeriod"]);
            this._fhasmentorcontract = DbUtils.GetInt32Value(row["FHasMentorContract"]);
            this._fregisterdate = DbUtils.GetDateTimeValue(row["FRegisterDate"]);
            this._interviewid = DbUtils.GetGuidValue(row["FInterviewID"]);
            this._fappraisedate = DbUtils.GetDateTimeValue(row["FAppraiseDate"]);
            this._fcontractname = DbUtils.GetStringValue(row["FContractName"]);

        }

        #endregion
        /// <summary>
        /// The properties below are plain get/set pairs over the fields that Initialize fills; none
        /// of them touches the database or the cached row.
        /// </summary>
        private Guid _fcontracttypeid;
        public System.Guid FContractTypeID
        {
            get
            {
                return _fcontracttypeid;
            }
            set
            {
                _fcontracttypeid = value;
            }
        }
        private Guid _fmentorid;
        public System.Guid FMentorID
        {
            get
            {
                return _fmentorid;
            }
            set
            {
                _fmentorid = value;
            }
        }
        private string _fcontractname;
        public string FContractName
        {
            get
            {
                return _fcontractname;
            }
            set
            {
                _fcontractname = value;
            }
        }

        private Guid _fappraiserid;
        public System.Guid FAppraiserID
        {
            get
            {
                return _fappraiserid;
            }
            set
            {
                _fappraiserid = value;
            }
        }

        private Guid _fid;
        public System.Guid FID
        {
            get
            {
                return _fid;
            }
            set
            {
                _fid = value;
            }
        }

        private Guid _fapplicantid;
        public System.Guid FApplicantID
        {
            get
            {
                return _fapplicantid;
            }
            set
            {
                _fapplicantid = value;
            }
        }

        private Guid _fregisterpositionid;
        public System.Guid FRegisterPositionID
        {
            get
            {
                return _fregisterpositionid;
            }
            set
            {
                _fregisterpositionid = value;
            }
        }

        /// <summary>
        /// Backs FInterviewID, the value GetObjectByInterviewID searches on in the finterviewid
        /// column.
        /// </summary>
        private Guid _interviewid;
        public System.Guid FInterviewID
        {
            get
            {
                return _interviewid;
            }
            set
            {
                _interviewid = value;
            }
        }

        private string _fappraiseunitname;
        public string FAppraiseUnitName
        {
            get
            {
                return _fappraiseunitname;
            }
            set
            {
                _fappraiseunitname = value;
            }
        }

        private string _fappraiserpositionname;
        public string FAppraiserPositionName
        {
            get
            {
                return _fappraiserpositionname;
            }
            set
            {
                _fappraiserpositionname = value;
            }
        }

        private string _fappraisername;
        public string FAppraiserName
        {
            get
            {
                return _fappraisername;
            }
            set
            {
                _fappraisername = value;
            }
        }

        private int _fcontractperiod;
        public int FContractPeriod
        {
            get
            {
                return _fcontractperiod;
            }
            set
            {
                _fcontractperiod = value;
            }
        }

        private int _fhasmentorcontract;
        public int FHasMentorContract
        {
            get
            {
                return _fhasmentorcontract;
            }
            set
            {
                _fhasmentorcontract = value;
            }
        }

        private System.DateTime _fregisterdate;
        public System.DateTime FRegisterDate
        {
            get
            {
                return _fregisterdate;
            }
            set
            {
                _fregisterdate = value;
            }
        }

        private System.DateTime _fappraisedate;
        public System.DateTime FAppraiseDate
        {
            get
            {
                return _fappraisedate;
            }
            set
            {
                _fappraisedate = value;
            }
        }

        #region - Public Methods -

        /// <summary>
        /// 保存操作
        /// </summary>
        public void Save()
        {
            // The flag, not whether FID is set, decides between insert and update. After a
            // successful insert, DoInsert clears the flag, so calling Save twice inserts once and
            // then updates.
            if (_isNullInstance)
            {
                this.DoInsert();
            }
            else
            {
                this.DoUpdate();
            }
        }

        /// <summary>
        /// 带事务的保存操作
        /// </summary>
        public void SaveWithTrans()
        {
            // Makes the same insert-or-update choice as Save, but runs it through
            // RunInTransaction, which takes a parameterless delegate; DoInsert and DoUpdate both
            // fit that signature.
            Kingdee.ERP.HRMS.Common.RunInTransaction runInTran = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runInTanDel;

            // The delegate is chosen before Run starts, so the flag's value at call time decides
            // which operation runs inside the transaction.
            if (_isNullInstance)
            {
                runInTanDel = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoInsert);
            }
            else
            {
                runInTanDel = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoUpdate);
            }

            runInTran.Run(runInTanDel);

            runInTran.Dispose();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete()
        {
            // Deletion goes by the FID property, not by the cached row, so it removes whatever ID
            // the instance currently holds. The instance keeps its fields and its loaded state
            // afterwards.
            Kingdee.ERP.HRMS.Common.RunInTransaction runInTran = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runInTanDel = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoDelete);
            runInTran.Run(runInTanDel);
            runInTran.Dispose();
        }

        /// <summary>
        /// 判断表中该字段属性是否存在
        /// </summary>
        /// <param name="fieldName">字段名</param>
        public static bool Exist(string fieldName, string fieldValue)
        {
            // Hands the column name and value straight to IORegisterDB.Instance.Exist and returns
            // its answer unchanged.
            return IORegisterDB.Instance.Exist(fieldName, fieldValue);
        }

        /// <summary>
        /// 判断表中该字段属性是否存在
        /// </summary>
        /// <param name="fieldNames">字段名集合</param>
        /// <param name="fieldValues">字段值集合</param>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            // Array form: both arrays go unchanged to the DB layer's matching overload, which
            // receives the names and values together.
            return IORegisterDB.Instance.Exist(fieldNames, fieldValues);
        }

        /// <summary>
        /// Builds a one-row table from IORegisterDB's EmptyTable and saves it. CopyTo writes FID
        /// from the property, so the row carries whatever ID the caller set beforehand.
        /// </summary>
        private void DoInsert()
        {
            //1.创建临时表
            DataTable table = IORegisterDB.Instance.EmptyTable;

            //2.创建临时行
            DataRow row = table.NewRow();

            //3.拷贝值的临时行
            this.CopyTo(row);

            //4.把临时行加入到表中
            table.Rows.Add(row);

            //5.保存表
            IORegisterDB.Instance.Save(table);
            // These lines run only after Save returns without throwing. A failed insert leaves the
            // instance empty, so a retry inserts again rather than updating.
            this._valueCache = row;
            this._isNullInstance = false;
        }

        /// <summary>
        /// Writes the current fields into the cached row and passes that row's whole table to Save;
        /// it relies on _valueCache having been set by a constructor or by DoInsert.
        /// </summary>
        private void DoUpdate()
        {
            //1.拷贝值到_valueCache
            this.CopyTo(_valueCache);

            //2.保存表
            IORegisterDB.Instance.Save(this._valueCache.Table);
        }

        private void DoDelete()
        {
            IORegisterDB.Instance.Delete(this.FID.ToString());
        }

        /// <summary>
        /// 拷贝值到DataRow
        /// </summary>
        private void CopyTo(DataRow row)
        {
            // Throws before any column is written, so a null target never leaves a partly copied
            // row.
            if (row == null)
            {
                throw new ArgumentNullException();
            }

            // Every value goes through DbUtils.GetNullValue before assignment. The fifteen columns
            // written here are exactly the fifteen that Initialize reads.
            row["FContractTypeID"] = DbUtils.GetNullValue(this.FContractTypeID);
            row["FMentorID"] = DbUtils.GetNullValue(this.FMentorID);
            row["FAppraiserID"] = DbUtils.GetNullValue(this.FAppraiserID);
            row["FID"] = DbUtils.GetNullValue(this.FID);
            row["FApplicantID"] = DbUtils.GetNullValue(this.FApplicantID);
            row["FRegisterPositionID"] = DbUtils.GetNullValue(this.FRegisterPositionID);
            row["FAppraiseUnitName"] = DbUtils.GetNullValue(this.FAppraiseUnitName);
            row["FAppraiserPositionName"] = DbUtils.GetNullValue(this.FAppraiserPositionName);
            row["FAppraiserName"] = DbUtils.GetNullValue(this.FAppraiserName);
            row["FContractPeriod"] = DbUtils.GetNullValue(this.FContractPeriod);
            row["FHasMentorContract"] = DbUtils.GetNullValue(this.FHasMentorContract);
            row["FRegisterDate"] = DbUtils.GetNullValue(this.FRegisterDate);
            row["FInterviewID"] = DbUtils.GetNullValue(this.FInterviewID);
            row["FAppraiseDate"] = DbUtils.GetNullValue(this.FAppraiseDate);
            row["FContractName"] = DbUtils.GetNullValue(this.FContractName);
        }

        /// <summary>
        /// 根据面试安排ID获得外聘登记实体
        /// </summary>
        public static IORegister GetObjectByInterviewID(Guid interviewid)
        {
            // Finds the fid of a register row with this interview ID, then loads it through the
            // Guid constructor, which queries the table again. With several matches, only the
            // first row returned is used; with none, the method returns null.
            string strSql = @"select fid from REC_InterviewOpinion_Register where finterviewid='" + interviewid.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            if (dt.Rows.Count > 0)
                return new IORegister(new Guid(dt.Rows[0][0].ToString()));
            else
                return null;
        }
        /// <summary>
        /// 根据应聘人ID获得登记实体
        /// </summary>
        public static IORegister GetObjectByApplicantID(Guid appid)
        {
            // Same two-step lookup as GetObjectByInterviewID, keyed on the fapplicantid column;
            // null when no row matches.
            string strSql = @"select fid from REC_InterviewOpinion_Register where fapplicantid='" + appid.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            if (dt.Rows.Count > 0)
                return new IORegister(new Guid(dt.Rows[0][0].ToString()));
            else
                return null;
        }
        /// <summary>
        /// 保存登记证书表
        /// </summary>
        public static void SaveRegisterCertificateList(ArrayList certarr,Guid regID)
        {
            // Builds one batch: a delete of every certificate row for regID, followed by one
            // insert per list item, so the stored set is replaced by certarr. With two items, the
            // batch holds the delete and then two inserts that bind @CertificateID0 and
            // @CertificateID1, each insert with a new Guid as FID.
            string strsql = @"delete from REC_RegisterCertificate where FReviewExamID='" + regID.ToString() + "' ";
            ArrayList paramList = new ArrayList();
            for(int i=0;i<certarr.Count;i++)
            {
                // Parameter names are numbered by list position so each insert binds its own
                // value. Items are turned into strings with ToString and sent as NVarChar of size
                // 100.
                string paramName = "@CertificateID" + i;
                strsql = strsql + " insert REC_RegisterCertificate(FID,FReviewExamID,FCertificateID) values('" + System.Guid.NewGuid().ToString() + "','" + regID.ToString() + "'," + paramName + ") ";
                paramList.Add(DbUtils.MakeNVarCharInParam(paramName, certarr[i].ToString(), 100));
            }
            // All statements go in one RunScalarCommand call. An empty list sends only the delete,
            // which clears the certificates for regID.
            DbUtils.RunScalarCommand(strsql, (IDbDataParameter[])paramList.ToArray(typeof(IDbDataParameter)));
        }
        /// <summary>
        /// 获得登记证书表
        /// </summary>
        public static DataTable GetRegisterCertificateList(Guid regID)
        {
            // Returns only the fcertificateid column for rows linked to regID, as the counterpart
            // of SaveRegisterCertificateList.
            string strsql=@"select fcertificateid from REC_RegisterCertificate where FReviewExamID='" + regID.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strsql, out dt);
            return dt;
        }
        /// <summary>
        /// 在岗外聘登记审核表取表头字段标签
        /// </summary>
        public static System.Collections.Hashtable GetTableInfo()
        {
            // Returns a Hashtable of label strings under fixed keys: tablename plus seven field
            // keys. Each key is added even when no label is found, and then its value is an empty
            // string.
            System.Collections.Hashtable arr = new System.Collections.Hashtable();
            string sql,sql2;
            string tablename = "";
            string dept = "";
            string regposition = "";
            string appraisername = "";
            string position = "";
            string appraisedate = "";
            string mentorcontract = "";
            string mentor = "";
            DataTable dt;
            // Fixed id of the table definition whose name and field rows are read below.
            string tableid = "E510F8F5-C8AF-4D83-AAB8-71D28EFEB349";
            // The lowercased culture name picks the label column: name_cht for zh-cht, name_en for
            // en, and name for zh-ch and every other culture. sql2 aliases the chosen column as
            // name, so the loop below always reads a column called name.
            switch(Common.HRResource.GetCultureInfo().Name.ToLower())
            {
                case ("zh-ch"):
                    sql="select name from hrms_tables where id='" + tableid + "'";
                    sql2="select name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;
                case ("zh-cht"):
                    sql="select name_cht from hrms_tables where id='" + tableid + "'";
                    sql2="select name_cht as name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;
                case ("en"):
                    sql="select name_en from hrms_tables where id='" + tableid + "'";
                    sql2="select name_en as name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;
                default:
                    sql="select name from hrms_tables where id='" + tableid + "'";
                    sql2="select name as name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;
            }
            DbUtils.RunSelectCommand(sql, out dt);
            // Only the first column of the first row is taken as the table label; no row leaves it
            // empty.
            if(dt.Rows.Count>0)
                tablename=dt.Rows[0][0].ToString();
            arr.Add("tablename",tablename);
            DbUtils.RunSelectCommand(sql2, out dt);
            if(dt.Rows.Count>0)
            {
                // Each field row is matched by its sys_field_name_ against seven register columns
                // and its label is kept. Rows for other columns are ignored, and if a column
                // appears twice, the later row's label wins.
                for(int i=0;i<dt.Rows.Count;i++)
                {
                    switch (dt.Rows[i]["sys_field_name_"].ToString())
                    {
                        case ("FAppraiseUnitName"):
                            dept=dt.Rows[i]["name"].ToString();
                            break;
                        case("FAppraiserName"):
                            appraisername=dt.Rows[i]["name"].ToString();
                            break;
                        case("FAppraiserPositionName"):
                            position=dt.Rows[i]["name"].ToString();
                            break;
                        case("FAppraiseDate"):
                            appraisedate=dt.Rows[i]["name"].ToString();
                            break;
                        case("FHasMentorContract"):
                            mentorcontract=dt.Rows[i]["name"].ToString();
                            break;
                        case("FMentorID"):
                            mentor=dt.Rows[i]["name"].ToString();
                            break;
                        case("FRegisterPositionID"):
                            regposition=dt.Rows[i]["name"].ToString();
                            break;
                    } 
                }
            }
            arr.Add("regposition",regposition);
            arr.Add("dept",dept);
            arr.Add("appraisername",appraisername);
            arr.Add("position",position);
            arr.Add("appraisedate",appraisedate);
            arr.Add("mentorcontract",mentorcontract);
            arr.Add("mentor",mentor);
            return arr;
        }

        #endregion
       
    }
}
