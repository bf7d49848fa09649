/*
 * Represents a training channel record and keeps the teachers linked to it in step whenever the
 * channel is saved. A channel is loaded by ID or from a DataRow, or created empty. Save runs
 * DoInsert or DoUpdate through RunInTransaction; both first reject a Name already in use, write
 * the fields into a DataRow, save it with TrainChannelDB and then call SaveTeacher. SaveTeacher
 * compares the teacher IDs in the Teachers XML with those TrainTeacher.GetList returns for this
 * channel, attaching new ones and detaching the rest. TrainChannelCollection holds channels loaded
 * one by one from the first column of a reader or table.
 */
using System;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    public class TrainChannel
    {
        #region Class Members

        private DataRow _valueCache;
        private bool _isNullInstance;
        private String _contactway;
        private String _describe;
        private String _name;
        private String _province;
        private String _city;
        private Guid _id;
        private Guid _channeltype;
        private Decimal _cost;
        private DateTime _createdate;
        /// <summary>
        /// _teachers is never filled by Initialize or written by CopyTo; it only carries the XML
        /// teacher list that SaveTeacher reads.
        /// </summary>
        private String _teachers;

        #endregion

        #region Constructs

        public TrainChannel()
        {
            _isNullInstance=true;
        }

        public TrainChannel(Guid ID)
        {
            _isNullInstance=false;
            Initialize(ID);
        }
        public TrainChannel( DataRow row )
        {
            _isNullInstance=false;
            _valueCache=row;
            Initialize( _valueCache );
        }

        private void Initialize(Guid ID)
        {
            DataTable dataTable=TrainChannelDB.Instance.GetEntityData(ID.ToString());
            if( dataTable.Rows.Count==0 )
                throw new ArgumentNullException();
            _valueCache=dataTable.Rows[0];
            Initialize(_valueCache); 
        }

        /// <summary>
        /// Teachers is left untouched here, so after loading it stays null until a caller sets it.
        /// </summary>
        private void Initialize( DataRow row )
        {
            _contactway= DbUtils.GetStringValue(row["ContactWay"]);
            _describe= DbUtils.GetStringValue(row["Describe"]);
            _name= DbUtils.GetStringValue(row["Name"]);
            _province= DbUtils.GetStringValue(row["Province"]);
            _city= DbUtils.GetStringValue(row["City"]);
            _id= DbUtils.GetGuidValue( row["ID"] );
            _channeltype= DbUtils.GetGuidValue( row["ChannelType"] );
            _cost= DbUtils.GetDecimalValue( row["Cost"] );
            _createdate= DbUtils.GetDateTimeValue( row["CreateDate"] );
        }

        #endregion

        #region PropertyMembers
        public String ContactWay
        {
            get{ return _contactway; }
            set{ _contactway = value; }
        }
        public String Describe
        {
            get{ return _describe; }
            set{ _describe = value; }
        }
        public String Name
        {
            get{ return _name; }
            set{ _name = value; }
        }
        public String Province
        {
            get{ return _province; }
            set{ _province = value; }
        }
        public String City
        {
            get{ return _city; }
            set{ _city = value; }
        }
        public Guid ID
        {
            get{ return _id; }
            set{ _id = value; }
        }
        public Guid ChannelType
        {
            get{ return _channeltype; }
            set{ _channeltype = value; }
        }
        public Decimal Cost
        {
            get{ return _cost; }
            set{ _cost = value; }
        }
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

        public String Teachers
        {
            get { return _teachers; }
            set { _teachers = value; }
        }	
        #endregion
        #region Instance Method
        public void Save()
        {
            // The insert or update and the teacher changes made by SaveTeacher all run inside the
            // one delegate handed to RunInTransaction.Run.
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate delegateRun;
            if (_isNullInstance)
                delegateRun = new RunInTransactionDelegate(DoInsert);
            else
                delegateRun = new RunInTransactionDelegate(DoUpdate);
            transaction.Run(delegateRun);
        }
        public void Delete()
        {
            RunInTransaction transaction=new RunInTransaction();
            RunInTransactionDelegate delegateRun= new RunInTransactionDelegate( DoDelete );
            transaction.Run( delegateRun );
        }
        
        private void SaveTeacher()
        {
            // curID collects every teacher ID now linked to the channel as "id," pieces. IDs
            // matched in the XML are cut out below, so whatever is left at the end are teachers to
            // detach.
            string curID = "";
            DataTable dtTrainTeacher = TrainTeacher.GetList(this.ID.ToString());
            foreach (DataRow dr in dtTrainTeacher.Rows)
            {
                curID = curID + dr["ID"].ToString() + ",";
            }

            XmlDocument xmlDoc = new XmlDocument();
            // Teachers must hold XML at this point; a null or malformed value makes LoadXml throw,
            // which aborts the save.
            xmlDoc.LoadXml(this.Teachers);
            XmlNodeList list = xmlDoc.SelectNodes("DATA/ROWGROUP/ROW");
            if (list != null)
            {
                foreach (System.Xml.XmlNode xmlnode in list)
                {
                    XmlNodeList curNodeList = xmlnode.ChildNodes;
                    // Each teacher ID is taken from the value attribute of the first child of a
                    // DATA/ROWGROUP/ROW element.
                    string teacherId = curNodeList[0].Attributes["value"].Value;

                    // IndexOf is a plain substring search on the joined list. It matches only when
                    // the XML ID has the same text and case that dr["ID"].ToString() produced.
                    int index = curID.IndexOf(teacherId);

                    if (index == -1)
                    {
                        // A teacher not yet linked is loaded by its ID, pointed at this channel
                        // and saved.
                        TrainTeacher tr = new TrainTeacher(new Guid(teacherId));
                        tr.ChannelID = this.ID;
                        tr.Save();
                    }
                    else
                    {
                        // 37 is one Guid in its 36-character default text form plus the trailing
                        // comma, so exactly one "id," piece is removed. For example, with two IDs
                        // joined as 74 characters and the first one matched at index 0, the 37
                        // remaining characters hold only the second ID and its comma.
                        curID = curID.Remove(index, 37);
                    }
                }
            }
            
            // The trailing comma leaves an empty last element, which the check below skips. Each
            // remaining ID is a teacher no longer in the XML, and it gets its ChannelID set to
            // Guid.Empty.
            string[] strLeft = curID.Split(',');
            foreach (string s in strLeft)
            {
                if (s != "")
                {
                    TrainTeacher tr = new TrainTeacher(new Guid(s));
                    tr.ChannelID = Guid.Empty;
                    tr.Save();
                }
            }
        }

        private void DoInsert()
        {
            // The duplicate-name check runs before anything is written. On a clash the localized
            // exception leaves the object still marked new.
            if( !TrainChannelDB.IsNameExist(ID.ToString(),Name))
            {
                DataTable dataTable = TrainChannelDB.Instance.EmptyTable;
                DataRow dataRow = dataTable.NewRow();
                CopyTo(dataRow);
                dataTable.Rows.Add(dataRow);
                TrainChannelDB.Instance.Save( dataTable );
                // The row is kept and _isNullInstance cleared before SaveTeacher runs, so a later
                // Save on this object goes through DoUpdate.
                _valueCache = dataRow;
                _isNullInstance = false;
                SaveTeacher();
            }
            else
                throw new Exception(HRResource.GetResource("渠道名称已经存在，保存失败！", "009004026844"));
        }
        
        private void DoUpdate()
        {
            // This is the same name check as DoInsert. CopyTo then overwrites the cached row, and
            // its whole table goes to TrainChannelDB.Save before the teachers are synced.
            if (!TrainChannelDB.IsNameExist(ID.ToString(), Name))
            {
                CopyTo(_valueCache);
                TrainChannelDB.Instance.Save(_valueCache.Table);
                SaveTeacher();
            }
            else
                throw new Exception(HRResource.GetResource("渠道名称已经存在，保存失败！", "009004026844"));
        }
        
        private void DoDelete()
        {
            //是否可以删除
            DataTable dt;
            Guid id=ID;
            dt = TrainTeacher.GetList(id.ToString());
            // A channel that any teacher still points at cannot be deleted. Saving the channel
            // with XML that holds no ROW elements detaches every teacher through SaveTeacher.
            if (dt.Rows.Count>0)
            {
                throw new Exception(HRResource.GetResource("该渠道被讲师引用，不能删除！","009004026845"));
            }

            TrainChannelDB.Instance.Delete(ID.ToString()); 
        }

        //For Save
        private void CopyTo(DataRow row)
        {
            // Writes the nine stored columns; Teachers has no column and is handled only by
            // SaveTeacher.
            if(row==null)
                throw new ArgumentNullException();
            row["ContactWay"] = DbUtils.GetNullValue( ContactWay);
            row["Describe"] = DbUtils.GetNullValue( Describe);
            row["Name"] = DbUtils.GetNullValue( Name);
            row["Province"] = DbUtils.GetNullValue( Province);
            row["City"] = DbUtils.GetNullValue( City);
            row["ID"] = DbUtils.GetNullValue( ID);
            row["ChannelType"] = DbUtils.GetNullValue( ChannelType);
            row["Cost"] = DbUtils.GetNullValue( Cost);
            row["CreateDate"] = DbUtils.GetNullValue( CreateDate);
        }
        #endregion
        #region Data Methods
        #endregion
        #region static Method
        public static DataTable GetList(string condition,string sort)
        {
            // condition and sort are handed to TrainChannelDB.GetList unchanged.
            return TrainChannelDB.GetList(condition,sort);
        }
        public static DataTable GetChannelTypeList()
        {
            return TrainChannelDB.GetChannelTypeList();
        }
        #endregion
	}
	
	/// <summary>
	/// A typed ICollection over an ArrayList of TrainChannel objects. Count, SyncRoot,
	/// IsSynchronized, CopyTo and enumeration all come straight from that list.
	/// </summary>
	public class TrainChannelCollection : System.Collections.ICollection
	{
        private System.Collections.ArrayList _arrayList;
        #region Construct Functions
        public TrainChannelCollection(System.Data.IDataReader datareader)
		{
			if(datareader==null)
				throw new ArgumentNullException("datareader");
			_arrayList=new System.Collections.ArrayList();
			// Each row costs a further query, because every channel is reloaded through the
			// TrainChannel(Guid) constructor using the Guid in column 0. The reader is closed once
			// the loop ends.
			while(datareader.Read())
			{
				Guid ID = datareader.GetGuid(0);
				this.Add(new TrainChannel(ID));
			}
			datareader.Close();
		}
		
		public TrainChannelCollection()
		{
			_arrayList=new System.Collections.ArrayList();
		}

		public TrainChannelCollection(DataTable dataTable)
        {
            if(dataTable==null)
                throw new ArgumentNullException("dataTable");
            _arrayList=new System.Collections.ArrayList( dataTable.Rows.Count );
            for(int i=0;i<dataTable.Rows.Count;i++)
            {
                // Column 0 is cast straight to Guid, so a DBNull or text value there makes the
                // cast throw InvalidCastException.
                Guid ID = (Guid)dataTable.Rows[i][0];
                this.Add(new TrainChannel(ID));
            }
        }
        #endregion

		#region Override Methods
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
			_arrayList.CopyTo(array,index);
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		#endregion
		#region Collection Methods
		public TrainChannel this [int index]
		{
			get
			{
				return (TrainChannel)_arrayList[index];
			}
		}
		public int Add( TrainChannel item )
		{
			return _arrayList.Add( item );
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt( index );
		}
		public void Remove( TrainChannel item )
		{
			_arrayList.Remove( item );
		}
		#endregion
	}
}
