/*
 * Maps one training activity class row to an object, looks up the names of its related department,
 * employee, teachers and channels, and saves the class together with its channel and teacher
 * links. _valueCache and _isNullInstance decide whether saving inserts a new row or updates the
 * cached one. Save writes only the class row. SaveWithTrans and Delete run their work through
 * RunInTransaction and also touch the ClassChannel and ClassTeacher links keyed by the class ID.
 * Teachers and Channels are never read from or written to the class row; they reach storage only
 * through SaveWithTrans. TrainActivityClassCollection loads each class by ID from the first column
 * of a reader or table.
 */
using System;
using System.Text;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    public class TrainActivityClass
    {
        /// <summary>
        /// Row loaded or last inserted. DoUpdate and DoTransUpdate copy the fields into it and save
        /// its owning table.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True for an object made with the parameterless constructor until its first insert. Save
        /// and SaveWithTrans use it to choose between insert and update.
        /// </summary>
        private bool _isNullInstance;
        private System.Guid _classid;
        private System.Guid _organizingdeptid;
        private System.Guid _organizingprincipalid;
        private System.Guid _id;
        private System.Guid _activityid;
        private System.Guid _planid;
        private string _trainplace;
        private string _remark;
        private decimal _planhours;
        /// <summary>
        /// Backed by column BaseTrainClassID, while _classcharacter is backed by BaseTypeID.
        /// Initialize and CopyTo both keep this pairing.
        /// </summary>
        private System.Guid _traincharacter;
        private System.Guid _classcharacter;
        private decimal _budget;
        private System.DateTime _planstartdate;
        private System.DateTime _planenddate;
        private System.DateTime _createdate;
        private bool _hascertificate;
        private bool _hascontract;
        private bool _issent;
        /// <summary>
        /// ClassName and ClassType are read from the row but have no setter and are never written
        /// by CopyTo, so they only reflect what was loaded.
        /// </summary>
        private string _className;
        private string _classType;
        /// <summary>
        /// _channels and _teachers stay null on load. Only the transactional insert and update use
        /// them, passing them to SaveList.
        /// </summary>
        private string _channels;
        private string _teachers;
        public TrainActivityClass()
        {
            _isNullInstance = true;
        }
        public TrainActivityClass(System.Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }
        /// <summary>
        /// Keeps the given row as the cache, so later saves write into the caller's table and save
        /// that table.
        /// </summary>
        public TrainActivityClass(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }

        private void Initialize(System.Guid ID)
        {
            // A missing row is reported as ArgumentNullException.
            DataTable dataTable = TrainActivityClassDB.Instance.GetEntityData(ID.ToString());
            if(dataTable.Rows.Count == 0)
			{
			    throw new System.ArgumentNullException();
			}

            _valueCache = dataTable.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// Reads columns by name. ClassName and ClassType must be present in the row even though
        /// CopyTo never writes them back.
        /// </summary>
        private void Initialize(DataRow row)
        {
            _classid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ClassID"]);
            _organizingdeptid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["OrganizingDeptId"]);
            _organizingprincipalid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["OrganizingPrincipalId"]);
            _id=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ID"]);
            _activityid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ActivityID"]);
            _planid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["PlanID"]);
            _trainplace=Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["TrainPlace"]);
            _remark=Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["Remark"]);
            _planhours=Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(row["PlanHours"]);
            _traincharacter=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["BaseTrainClassID"]);
            _classcharacter=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["BaseTypeID"]);
            _budget=Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(row["Budget"]);
            _planstartdate=Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["PlanStartDate"]);
            _planenddate=Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["PlanEndDate"]);
            _createdate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["CreateDate"]);
            _hascertificate=Kingdee.ERP.HRMS.Data.DbUtils.GetBooleanValue(row["HasCertificate"]);
            _hascontract=Kingdee.ERP.HRMS.Data.DbUtils.GetBooleanValue(row["HasContract"]);
            // IsSent is the only value read with an extra argument to GetBooleanValue, here false.
            _issent=Kingdee.ERP.HRMS.Data.DbUtils.GetBooleanValue(row["IsSent"],false);
            _className = Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["ClassName"]);
            _classType = Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["ClassType"]);
        }

        public System.Guid ClassID
        {
            get { return _classid; }
            set
            {
                _classid = value;
            }
        }
        public System.Guid OrganizingDeptId
        {
            get { return _organizingdeptid; }
            set
            {
                _organizingdeptid = value;
            }
        }
        public System.Guid OrganizingPrincipalId
        {
            get { return _organizingprincipalid; }
            set
            {
                _organizingprincipalid = value;
            }
        }
        public System.Guid ID
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }
        public System.Guid ActivityID
        {
            get { return _activityid; }
            set
            {
                _activityid = value;
            }
        }
        public System.Guid PlanID
        {
            get { return _planid; }
            set
            {
                _planid = value;
            }
        }
        public string TrainPlace
        {
            get { return _trainplace; }
            set
            {
                _trainplace = value;
            }
        }
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
            }
        }
        public decimal PlanHours
        {
            get { return _planhours; }
            set
            {
                _planhours = value;
            }
        }
        public System.Guid ClassCharacter
        {
            get { return _classcharacter; }
            set
            {
                _classcharacter = value;
            }
        }
        public System.Guid TrainCharacter
        {
            get { return _traincharacter; }
            set
            {
                _traincharacter = value;
            }
        }
        public decimal Budget
        {
            get { return _budget; }
            set
            {
                _budget = value;
            }
        }
        public System.DateTime PlanStartDate
        {
            get { return _planstartdate; }
            set
            {
                _planstartdate = value;
            }
        }
        public System.DateTime PlanEndDate
        {
            get { return _planenddate; }
            set
            {
                _planenddate = value;
            }
        }
        public System.DateTime CreateDate
        {
            get { return _createdate; }
            set
            {
                _createdate = value;
            }
        }
        public bool HasCertificate
        {
            get { return _hascertificate; }
            set
            {
                _hascertificate = value;
            }
        }
        public bool HasContract
        {
            get { return _hascontract; }
            set
            {
                _hascontract = value;
            }
        }
        public bool IsSent
        {
            get { return _issent; }
            set
            {
                _issent = value;
            }
        }

        public string ClassName
        {
            get { return _className; }
        }
        public string ClassType
        {
            get { return _classType; }
        }

        /// <summary>
        /// Returns an empty string for Guid.Empty. Otherwise each access loads the department
        /// again, with no caching.
        /// </summary>
        public string OrganizingDeptName
        {
            get
            {
                if (OrganizingDeptId == Guid.Empty)
                    return "";

                Department department = Department.GetDepartment(OrganizingDeptId);
                return department.Name;
            }
        }

        /// <summary>
        /// Same pattern as OrganizingDeptName: an empty string for Guid.Empty, otherwise a new
        /// Employee is built on every read.
        /// </summary>
        public string OrganizingPrincipalName
        {
            get
            {
                if (OrganizingPrincipalId == Guid.Empty)
                    return "";

                Employee principal = new Employee(OrganizingPrincipalId);
                return principal.Name;
                
            }
        }

        /// <summary>
        /// Builds a new TrainActivity from ActivityID on every access, so two reads give two
        /// separate objects.
        /// </summary>
        public TrainActivity TrainActivity
        {
            get { return new TrainActivity(ActivityID); }
        }

        public string Teachers
        {
            get { return _teachers; }
            set{_teachers = value; }
        }

        public string Channels
        {
            get { return _channels; }
            set{_channels=value;}
        }

        /// <summary>
        /// Writes only the class row and ignores Teachers and Channels, so use SaveWithTrans when
        /// the links must change too.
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
        /// Chooses the insert or update routine from _isNullInstance before calling
        /// RunInTransaction.Run, then passes that routine as the delegate.
        /// </summary>
        public void SaveWithTrans()
        {
            Kingdee.ERP.HRMS.Common.RunInTransaction runInTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runInTransDele;
            if (_isNullInstance)
            {
                runInTransDele = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoTransInsert);
            }
            else
            {
                runInTransDele = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoTransUpdate);
            }
            runInTrans.Run(runInTransDele);
        }


        /// <summary>
        /// DoDelete runs inside one RunInTransaction.Run call, so the link deletions and the class
        /// deletion are issued together.
        /// </summary>
        public void Delete()
		{
        	Kingdee.ERP.HRMS.Common.RunInTransaction runInTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runInTransDele = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoDelete);
            runInTrans.Run(runInTransDele);
		}
        /// <summary>
        /// Both overloads forward the field names and values unchanged to
        /// TrainActivityClassDB.Exist.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return TrainActivityClassDB.Instance.Exist(fieldName, fieldValue);    
		}		
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return TrainActivityClassDB.Instance.Exist(fieldNames, fieldValues);
        }	

        /// <summary>
        /// After Save, the new row becomes _valueCache and the flag is cleared, so the next Save is
        /// an update of the same row.
        /// </summary>
        private void DoInsert()
        {
            DataTable dataTable = TrainActivityClassDB.Instance.EmptyTable;
			DataRow dataRow = dataTable.NewRow();
		    CopyTo(dataRow);
			dataTable.Rows.Add(dataRow);			
			TrainActivityClassDB.Instance.Save(dataTable);			
			_valueCache = dataRow;
			_isNullInstance = false;
        }

        private void DoUpdate()
        {
            CopyTo(_valueCache);
		    TrainActivityClassDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// Performs the same insert as DoInsert, then saves the channel and teacher links for ID.
        /// The class row is written before the links.
        /// </summary>
        private void DoTransInsert()
        {
            DataTable dataTable = TrainActivityClassDB.Instance.EmptyTable;
			DataRow dataRow = dataTable.NewRow();
		    CopyTo(dataRow);
			dataTable.Rows.Add(dataRow);
			TrainActivityClassDB.Instance.Save(dataTable);
			_valueCache = dataRow;
			_isNullInstance = false;
            ClassChannel.SaveList(ID, Channels, 1);			
            ClassTeacher.SaveList(ID, Teachers, 1); 
        }

        /// <summary>
        /// Rewrites the class row, then replaces the links instead of merging them. All channel and
        /// teacher rows for this ID with the value 1 are deleted and rebuilt from Channels and
        /// Teachers. Initialize never loads those two strings, so an object read from the database
        /// has them null until a caller sets them, and that null is what SaveList receives after
        /// the old links are gone.
        /// </summary>
        private void DoTransUpdate()
        {
            CopyTo(_valueCache);
		    TrainActivityClassDB.Instance.Save(_valueCache.Table);
            //相当于修改
            ClassChannelDB.DeleteChannelByActivityClass(ID.ToString(), 1);
            ClassTeacherDB.DeleteTeacherByActivityClass(ID.ToString(), 1);

            ClassChannel.SaveList(ID, Channels, 1);
            ClassTeacher.SaveList(ID, Teachers, 1);
        }   

        /// <summary>
        /// Link rows are removed before the class row, all keyed by the current ID property.
        /// </summary>
        private void DoDelete()
        {
            //删除授课渠道
            ClassChannelDB.DeleteChannelByActivityClass(ID.ToString(),1);
            //删除老师
            ClassTeacherDB.DeleteTeacherByActivityClass(ID.ToString(), 1);

            TrainActivityClassDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// Writes every persisted property. ID is copied as it stands, and nothing here assigns a
        /// new Guid, so an insert stores whatever ID holds.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if(row == null)
            {
                throw new ArgumentNullException();
            }
            
            row["ClassID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ClassID);
            row["OrganizingDeptId"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(OrganizingDeptId);
            row["OrganizingPrincipalId"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(OrganizingPrincipalId);
            row["ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ID);
            row["ActivityID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ActivityID);
            row["PlanID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(PlanID);
            row["TrainPlace"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(TrainPlace);
            row["Remark"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Remark);
            row["PlanHours"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(PlanHours);
            row["BaseTrainClassID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(TrainCharacter);
            row["BaseTypeID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ClassCharacter);
            row["Budget"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Budget);
            row["PlanStartDate"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(PlanStartDate);
            row["PlanEndDate"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(PlanEndDate);
            row["CreateDate"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(CreateDate);
            row["HasCertificate"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(HasCertificate);
            row["HasContract"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(HasContract);
            row["IsSent"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(IsSent);
        }

        /// <summary>
        /// Passes activityId and conditions straight to the data layer.
        /// </summary>
        public static DataTable GetItemList(string activityId,string conditions)
        {
            return TrainActivityClassDB.GetItemList(activityId,conditions);
        

        }
        /// <summary>
        /// Joins the name column of each returned row with commas and no spaces. Rows A and B give
        /// "A,B", and no rows give an empty string.
        /// </summary>
        public static string GetTeacherName(Guid activityClassId)
        {
            StringBuilder teacherNames = new StringBuilder(100);
           DataTable tblResult= TrainActivityClassDB.GetTeacher(activityClassId);
           for (int i = 0; i < tblResult.Rows.Count; i++)
           {

               if (i > 0)
               {
                   teacherNames.Append(",");

               }
                teacherNames.Append(tblResult.Rows[i]["name"].ToString());
           }
           return teacherNames.ToString();
        }
        /// <summary>
        /// Joins the channel rows the same way as GetTeacherName; the 1000 is only the builder's
        /// starting capacity.
        /// </summary>
        public static string GetChannelName(Guid activityClassId)
        {
            StringBuilder channelNames = new StringBuilder(1000);
            DataTable tblResult = TrainActivityClassDB.GetChannel(activityClassId);
            for (int i = 0; i < tblResult.Rows.Count; i++)
            {

                if (i > 0)
                {
                    channelNames.Append(",");

                }
                channelNames.Append(tblResult.Rows[i]["name"].ToString());
            }
            return channelNames.ToString();
        }
       

        /// <summary>
        /// Loads the class IDs of an activity and wraps them in a collection, which then runs one
        /// entity query per ID.
        /// </summary>
        public static TrainActivityClassCollection GetActivityClassCollection(System.Guid activityId)
        {
            DataTable dataTable = TrainActivityClassDB.GetClassIDs(activityId);

            return new TrainActivityClassCollection(dataTable);

        }

    }

    public class TrainActivityClassCollection : System.Collections.ICollection
    {
        private System.Collections.ArrayList _arrayList; 

        /// <summary>
        /// Reads column 0 of each record as a Guid and loads that class through its own query. The
        /// reader is closed once every record has been read.
        /// </summary>
        public TrainActivityClassCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new System.ArgumentNullException("datareader");
            }
            
            _arrayList = new System.Collections.ArrayList();
            while(datareader.Read())
            {
            	Guid ID = datareader.GetGuid(0);
                Add(new TrainActivityClass(ID)); 
            }	
            datareader.Close();
        }

        public TrainActivityClassCollection()
        {
            _arrayList = new System.Collections.ArrayList();			
        }

        public TrainActivityClassCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }
              
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for(int i=0;i<dataTable.Rows.Count;i++)
            {
                // Column 0 is cast straight to Guid, so DBNull or another type in that column
                // throws InvalidCastException.
                System.Guid ID = (System.Guid)dataTable.Rows[i][0];
                Add(new TrainActivityClass(ID)); 
            }
        }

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

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        /// <summary>
        /// Casts the stored object back. Every constructor fills the list through the typed Add, so
        /// the cast holds for items added through this class.
        /// </summary>
        public TrainActivityClass this[int index] 
        {
            get 
            {
                return (TrainActivityClass)_arrayList[index];
            }
        }

        public int Add(TrainActivityClass item)
        {		    
            return _arrayList.Add(item);	
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// Removes the first entry that is the same object, because TrainActivityClass does not
        /// override Equals. A separately loaded copy with the same ID is not removed.
        /// </summary>
        public void Remove(TrainActivityClass item)
        {
            _arrayList.Remove(item);
        }

    }
}
