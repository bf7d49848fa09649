/*
 * Represents one interview-opinion record: its fields are loaded from a DataRow, exposed as plain
 * properties and written back through IOOfficeDrtDB. The constructor used sets _isNullInstance,
 * which makes Save and SaveWithTrans either insert a new row or update the cached one. After an
 * insert the flag is cleared, so later saves update that row. Static helpers find a record by
 * interview or applicant ID in REC_InterviewOpinion_OfficeDrt, test for existing values and read
 * localized captions. IOOfficeDrtCollection holds a list of these objects and loads each one
 * separately by its FID.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{

    public class IOOfficeDrt 
    {

        #region Constructor

        /// <summary>
        /// A blank instance: every field keeps its default (empty GUIDs, null strings,
        /// DateTime.MinValue), and the first save inserts a new row.
        /// </summary>
        public IOOfficeDrt()
        {
            _isNullInstance = true;
        }
        
        /// <param name="FID"></param>
        public IOOfficeDrt(Guid FID)
        {
            _isNullInstance = false;
            // Loads the stored row by FID, so a later save updates that row; throws
            // ArgumentNullException when no row has this FID.
            Initialize(FID);
        }

        /// <param name="row"></param>
        public IOOfficeDrt(DataRow row)
        {
            _isNullInstance = false;
            // The passed row is kept, not copied, so later updates write the changed values into
            // this same row and save the table it belongs to.
            _valueCache = row;
            Initialize(_valueCache);
        }

        #endregion Constructor


        #region Members

        /// <summary>
        /// The row the values were loaded from or last inserted into; DoUpdate writes into it and
        /// saves its whole Table.
        /// </summary>
        DataRow _valueCache;

        /// <summary>
        /// True until the object is known to have a stored row; set by the constructor used and
        /// cleared by DoInsert.
        /// </summary>
        bool _isNullInstance;
        
        Guid _fappraiserid;
        Guid _fid;
        Guid _fapplicantid;
        Guid _fopinionid;
        string _fappraisername;
        string _fopinionreason;
        string _fappraiseunitname;
        string _fappraiserpositionname;
        DateTime _fappraisedate;
        Guid _interviewid;

        #endregion Members

        #region Methods

        private void Initialize(Guid FID)
        {
            //面试单位意见
            DataTable dt = IOOfficeDrtDB.Instance.GetEntityData(FID.ToString());
            // Only the first returned row is used; an empty result is reported as
            // ArgumentNullException.
            if (dt.Rows.Count==0) throw new ArgumentNullException();
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }

        private void Initialize(DataRow row)
        {
            // Every persisted column is read through a DbUtils converter. CopyTo writes the same
            // ten columns back, so a new column has to be added in both places.
            _fappraiserid = DbUtils.GetGuidValue( row["FAppraiserID"] );
            _fid = DbUtils.GetGuidValue( row["FID"] );
            _fapplicantid = DbUtils.GetGuidValue( row["FApplicantID"] );
            _fopinionid = DbUtils.GetGuidValue( row["FOpinionID"] );
            _fappraisername = DbUtils.GetStringValue( row["FAppraiserName"] );
            _fopinionreason = DbUtils.GetStringValue( row["FOpinionReason"] );
            _fappraiseunitname = DbUtils.GetStringValue( row["FAppraiseUnitName"] );
            _fappraiserpositionname = DbUtils.GetStringValue( row["FAppraiserPositionName"] );
            _fappraisedate = DbUtils.GetDateTimeValue( row["FAppraiseDate"] );
            _interviewid= DbUtils.GetGuidValue( row["FInterviewID"] );
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// 面试评价人ID
        /// </summary>
        public Guid FAppraiserID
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
        /// <summary>
        /// 录用单位意见表内码
        /// </summary>
        public Guid FID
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
        /// <summary>
        /// 应聘人ID
        /// </summary>
        public Guid FApplicantID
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
        /// <summary>
        /// 评价意见ID
        /// </summary>
        public Guid FOpinionID
        {
            get
            {
                return _fopinionid;
            }
            set
            {
                _fopinionid = value;
            }
        }
        /// <summary>
        /// 面试过程ID
        /// </summary>
        public Guid FInterviewID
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
        /// <summary>
        /// 面试评价人姓名
        /// </summary>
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
        /// <summary>
        /// 录用/不录用原因
        /// </summary>
        public string FOpinionReason
        {
            get
            {
                return _fopinionreason;
            }
            set
            {
                _fopinionreason = value;
            }
        }
        /// <summary>
        /// 面试评价部门
        /// </summary>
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
        /// <summary>
        /// 面试评价职位
        /// </summary>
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
        /// <summary>
        /// 意见签署日期
        /// </summary>
        public DateTime FAppraiseDate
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

        #endregion Properties

        #region Persistence
        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // The choice depends on the constructor used and any earlier insert, not on whether FID
            // is set; a new instance with FID already stored would still be inserted.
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
        /// 使用事务保存
        /// </summary>
        public void SaveWithTrans()
        {
            // Makes the same insert-or-update choice as Save, but the chosen method runs inside
            // RunInTransaction through a delegate.
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionDelegate rd;

            if (_isNullInstance)
            {
                rd = new RunInTransactionDelegate(this.DoInsert);
            }
            else
            {
                rd = new RunInTransactionDelegate(this.DoUpdate);
            }
            rt.Run(rd);
            rt.Dispose();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete()
        {
            // Deletes, inside a transaction, the record whose FID is the current property value.
            RunInTransaction rt = new RunInTransaction();
            RunInTransactionDelegate rd = new RunInTransactionDelegate(this.DoDelete);
            rt.Run(rd);
            rt.Dispose();
        }

        /// <summary>
        /// 是否存在该值
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return IOOfficeDrtDB.Instance.Exist(fieldName, fieldValue);
        }

        /// <summary>
        /// Overload that passes several field/value pairs as parallel arrays to the data layer.
        /// </summary>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return IOOfficeDrtDB.Instance.Exist(fieldNames, fieldValues);
        }

        private void DoInsert()
        {
            // A new row is built on the data layer's empty table, filled by CopyTo and saved; it
            // then becomes the cached row so that later saves update it.
            DataTable table = IOOfficeDrtDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            CopyTo(row);
            table.Rows.Add(row);
            IOOfficeDrtDB.Instance.Save(table);
            _valueCache = row;
            // Cleared after the save so the next Save or SaveWithTrans takes the update path
            // instead of inserting again.
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Writes the current property values into the cached row and saves that row's table.
            CopyTo(_valueCache);
            IOOfficeDrtDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            // Uses the FID property, so changing FID before calling Delete changes which row is
            // removed.
            IOOfficeDrtDB.Instance.Delete(FID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            if (row == null) throw new ArgumentNullException();
            // Each column goes through DbUtils.GetNullValue, so that helper's conversion applies
            // to every stored value.
            row["FAppraiserID"] = DbUtils.GetNullValue(FAppraiserID);
            row["FID"] = DbUtils.GetNullValue(FID);
            row["FApplicantID"] = DbUtils.GetNullValue(FApplicantID);
            row["FOpinionID"] = DbUtils.GetNullValue(FOpinionID);
            row["FAppraiserName"] = DbUtils.GetNullValue(FAppraiserName);
            row["FOpinionReason"] = DbUtils.GetNullValue(FOpinionReason);
            row["FAppraiseUnitName"] = DbUtils.GetNullValue(FAppraiseUnitName);
            row["FAppraiserPositionName"] = DbUtils.GetNullValue(FAppraiserPositionName);
            row["FAppraiseDate"] = DbUtils.GetNullValue(FAppraiseDate);
            row["FInterviewID"] = DbUtils.GetNullValue(FInterviewID);
        }
        #endregion Persistence

        #region Additional

        /// <summary>
        /// 根据InterviewID取值
        /// </summary>
        /// <param name="interviewid"></param>
        /// <returns></returns>
        public static IOOfficeDrt GetObjectByInterviewID(Guid interviewid)
        {
            // Finds the FID of a record for this interview, then loads it through the FID
            // constructor, which queries again; returns null when none exists. The query has no
            // ORDER BY, so when several rows share the interview, which one comes first is not
            // fixed.
            string sql = "select fid from REC_InterviewOpinion_OfficeDrt where finterviewid='" + interviewid.ToString()+ "'";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count > 0)
            {
                return new IOOfficeDrt(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }
        public static IOOfficeDrt GetObjectByApplicantID(Guid appid)
        {
            // Same two-step lookup, keyed on the applicant ID.
            string sql = "select fid from REC_InterviewOpinion_OfficeDrt where fapplicantid='" + appid.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count > 0)
            {
                return new IOOfficeDrt(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }


        /// <summary>
        /// 录用单位意见表中常量及语言包换名称获得集合
        /// </summary>
        /// <returns></returns>
        public static Hashtable GetTableInfo()
        {
            Hashtable hash = new Hashtable();
            String tableSQL, fieldsSQL;
            string tablename = "";
            //意见原因
            string opinionreason = "";
            //意见类型
            string opinion = "";
            //部门名
            string dept = "";
            //面试评价人名
            string appraisername = "";
            //评价人职位
            string position = "";
            //评价日期
            string appraisedate = "";
            //表内码
            string tableid = "774836AF-29FC-4467-BE92-973F5D921774";



            // The culture name selects which caption column is read; a culture not listed falls
            // back to the name column, like the first case.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-ch":
                    tableSQL = "select name from hrms_tables where id='" + tableid + "'";
                    fieldsSQL = "select name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;
                case "zh-cht":
                    tableSQL = "select name_cht from hrms_tables where id='" + tableid + "'";
                    fieldsSQL = "select name_cht as name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;
                case "en":
                    tableSQL = "select name_en from hrms_tables where id='" + tableid + "'";
                    fieldsSQL = "select name_en as name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;
                default:
                    tableSQL = "select name from hrms_tables where id='" + tableid + "'";
                    fieldsSQL = "select name as name,sys_field_name_,id from hrms_fields where tableid='" + tableid + "'";
                    break;

            }

            DataTable dt;

            // The table caption is read by position, so its differing column names need no alias.
            // The field query aliases them to name because its rows are read by column name.
            DbUtils.RunSelectCommand(tableSQL, out dt);
            if (dt.Rows.Count > 0) tablename = dt.Rows[0][0].ToString();
            // The key is added even when no row is found, with an empty caption.
            hash.Add("tablename", tablename);

            DbUtils.RunSelectCommand(fieldsSQL, out dt);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Maps each field's system name to its caption; fields not listed are ignored,
                    // and a caption that is not found stays empty.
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

                    }

                }
            }

            // The hashtable always ends up with these six field keys plus tablename.
            hash.Add("opinionreason", opinionreason);
            hash.Add("opinion", opinion);
            hash.Add("dept", dept);
            hash.Add("appraisername", appraisername);
            hash.Add("position", position);
            hash.Add("appraisedate", appraisedate);

            return hash;
        }

        #endregion Additional

    }

    /// <summary>
    /// Typed list of IOOfficeDrt objects over an ArrayList; each constructor that takes data loads
    /// every object with its own query by FID.
    /// </summary>
    public class IOOfficeDrtCollection : ICollection
    {
        ArrayList _arrayList;
        public IOOfficeDrtCollection(IDataReader datareader)
        {
            if (datareader == null) throw new ArgumentNullException("datareader");
            _arrayList = new ArrayList();

            while (datareader.Read())
            {
                // Column 0 of each record must be a GUID FID; each one costs a further query
                // through the FID constructor.
                Guid FID = datareader.GetGuid(0);
                Add(new IOOfficeDrt(FID));
            }
            // The reader is closed here after all records are read, so the caller cannot keep
            // reading from it.
            datareader.Close();
        }

        public IOOfficeDrtCollection()
        {
            _arrayList = new ArrayList();
        }

        public IOOfficeDrtCollection(DataTable dataTable)
        {
            if (dataTable == null) throw new ArgumentNullException("dataTable");
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 is cast directly, so it must hold a Guid; DBNull or a string there
                // throws InvalidCastException.
                Guid FID = (Guid)dataTable.Rows[i][0];
                Add(new IOOfficeDrt(FID));
            }
        }

        public int Count
        {
            get { return _arrayList.Count; }
        }

        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        public Object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        public IOOfficeDrt this[int index]
        {
            get
            {
                // Items are stored untyped; the cast holds because Add and the constructors only
                // ever store IOOfficeDrt objects.
                return (IOOfficeDrt)_arrayList[index];
            }
        }

        public int Add(IOOfficeDrt item)
        {
            return _arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        public void Remove(IOOfficeDrt item)
        {
            // Removes the first entry equal to item; IOOfficeDrt declares no Equals override, so
            // entries are matched by reference.
            _arrayList.Remove(item);
        }
    }
}
