/*
 * Holds one training requirement application as a DataRow, plus client XML lists of employees,
 * positions and classes, and writes it together with its linked rows. Save writes the main row
 * directly. On update it only clears participant links and calls
 * ClassParticipator.UpDateAdviceClass. SaveWithTrans runs DoInsert or DoUpdate through
 * RunInTransaction.Run and also builds participant and class rows from the Employees, Positions
 * and Classes XML. On update, class rows are merged by UpdateClass while participants are
 * recreated. Delete clears classes and participants before the main row.
 * TrainRequirementCollection loads many of these, with one database lookup per ID.
 */
#pragma warning disable 1591
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    using System;
	using System.Collections;
	using System.Data;

	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
	
	#region Entity Class
using System.Xml;

public class TrainRequirement
	{
		#region Init
		/// <summary>
		/// Backing row for a loaded or saved record. CopyTo writes into it, and both update paths
		/// save its whole Table.
		/// </summary>
		private DataRow _valueCache;	
		
		/// <summary>
		/// True for an object not yet written. Save and SaveWithTrans both branch on it, and both
		/// insert paths clear it afterwards.
		/// </summary>
		private bool _isNullInstance;
		private string _contactway;
		private string _remark;
		private string _aim;
		private string _advicechannel;
		private string _adviceteacher;
		private string _name;
		private string _classname;
		private string _content;
		private Guid _noticeid;
		private Guid _id;
		private Guid _classtypeid;
		private Guid _applyorgunit;
        /// <summary>
        /// Stored in the ApplyUnitManagerID column; CopyTo and Initialize map it under that name.
        /// </summary>
        private Guid _requireUnitManagerID;
		private int _status;
		private int _partnum;
		private DateTime _begindate;
		private DateTime _enddate;
		private DateTime _applydate;
		private string _condition;
		private int _isclassbuilded;
		private Guid _operaterid;
		private string _trainno;
		private string _trainplantime;
		private Guid _actualizeunitid;
		private Guid _actualizemanagerid;
		
		// 用于保存从客户端提交过来的课程XML信息，不需要保存到数据库
		private string _classes;
		/// <summary>
		/// Employees and Positions hold client XML the same way Classes does. Only SavePart reads
		/// them, and it loads both unconditionally, so both must be set before SaveWithTrans.
		/// </summary>
		private string _employees;
		private string _positions;

        /// <summary>
        /// Read from and written to the FTrainClassID column.
        /// </summary>
        private Guid _advicedClassID;


        /// <summary>
        /// 构造函数
        /// </summary>
        public TrainRequirement()
		{
			_isNullInstance = true ;
		}
		/// <summary>
		/// TrainRequirement构造函数，从数据库中自动生成数据对象
		/// </summary>
		/// <param name="ID"></param>
		public TrainRequirement(Guid ID)
		{
			_isNullInstance = false;			
			Initialize(ID);
			
		}
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="row"></param>
		public TrainRequirement(DataRow row)
		{
			_isNullInstance = false;			
			_valueCache = row;		
			
			Initialize(_valueCache);
		}
		private void Initialize(Guid ID)
		{
			DataTable dt = TrainRequirementDB.Instance.GetEntityData(ID.ToString());
			if(dt.Rows.Count == 0)
			{
				// An ID with no stored row fails here with ArgumentNullException, which also
				// aborts the collection constructors that load by ID.
				throw new ArgumentNullException() ;
			}

			_valueCache = dt.Rows[0];

			// 这句话把dttable构建成对你数据对象属性
			Initialize(_valueCache);
		}

        /// <summary>
        /// 初始化本对象
        /// </summary>
        /// <param name="row"></param>
		private void Initialize(DataRow row)
		{
			_contactway=DbUtils.GetStringValue(row["ContactWay"]);
			_remark=DbUtils.GetStringValue(row["Remark"]);
			_aim=DbUtils.GetStringValue(row["Aim"]);
			_advicechannel=DbUtils.GetStringValue(row["AdviceChannel"]);
			_adviceteacher=DbUtils.GetStringValue(row["AdviceTeacher"]);
			_name=DbUtils.GetStringValue(row["Name"]);
			_classname=DbUtils.GetStringValue(row["ClassName"]);
			_content=DbUtils.GetStringValue(row["Content"]);
			_noticeid=DbUtils.GetGuidValue(row["NoticeID"]);
			_id=DbUtils.GetGuidValue(row["ID"]);
			_operaterid=DbUtils.GetGuidValue(row["OperaterID"]);
			_classtypeid=DbUtils.GetGuidValue(row["ClassTypeID"]);
			_applyorgunit=DbUtils.GetGuidValue(row["ApplyOrgUnit"]);
			_status=DbUtils.GetInt32Value(row["Status"]);
			_partnum=DbUtils.GetInt32Value(row["PartNum"]);
			_begindate=DbUtils.GetDateTimeValue(row["BeginDate"]);
			_enddate=DbUtils.GetDateTimeValue(row["EndDate"]);
			_applydate=DbUtils.GetDateTimeValue(row["ApplyDate"]);
			_condition=DbUtils.GetStringValue(row["Condition"]);
			_isclassbuilded=DbUtils.GetInt32Value(row["IsClassBuilded"]);
			_trainno=DbUtils.GetStringValue(row["TrainNo"]);
			_trainplantime=DbUtils.GetStringValue(row["TrainPlanTime"]);
			_actualizeunitid=DbUtils.GetGuidValue(row["ActualizeUnitID"]);

			_actualizemanagerid=DbUtils.GetGuidValue(row["ActualizeManagerID"]);
            // Column names differ from the property names here: ApplyUnitManagerID feeds
            // RequireUnitManagerID and FTrainClassID feeds AdvicedClassID.
            _requireUnitManagerID = DbUtils.GetGuidValue(row["ApplyUnitManagerID"]);
            _advicedClassID = DbUtils.GetGuidValue(row["FTrainClassID"]);
		}

        /// <summary>
        /// 联系方式
        /// </summary>
		public string ContactWay
		{ 
			get
			{
				return this._contactway;
			}
			set
			{
				this._contactway = value;
			}
		}   
		
        /// <summary>
        /// 备注
        /// </summary>
		public string Remark
		{ 
			get
			{
				return this._remark;
			}
			set
			{
				this._remark = value;
			}
		}   
		
        /// <summary>
        /// 培训目标
        /// </summary>
		public string Aim
		{ 
			get
			{
				return this._aim;
			}
			set
			{
				this._aim = value;
			}
		}   

        /// <summary>
        /// 操作人
        /// </summary>
        public Guid OperaterID
        {
            get
            {
                return _operaterid;
            }
            set
            {
                _operaterid = value;
            }
        }

        /// <summary>
        /// 建议机构
        /// </summary>
		public string AdviceChannel
		{ 
			get
			{
				return this._advicechannel;
			}
			set
			{
				this._advicechannel = value;
			}
		}   

        /// <summary>
        /// 建议组织者
        /// </summary>
		public string AdviceTeacher
		{ 
			get
			{
				return this._adviceteacher;
			}
			set
			{
				this._adviceteacher = value;
			}
		}   

        /// <summary>
        /// 名称
        /// </summary>
		public string Name
		{ 
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}   

        /// <summary>
        /// 参训要求
        /// </summary>
        public string Condition
        {
            get
            {
                return this._condition;
            }
            set
            {
                this._condition = value;
            }
        }

        /// <summary>
        /// 课程名称
        /// </summary>
        public string ClassName
        {
            get
            {
                return this._classname;
            }
            set
            {
                this._classname = value;
            }
        }

        /// <summary>
        /// 课程内容
        /// </summary>
		public string Content
		{ 
			get
			{
				return this._content;
			}
			set
			{
				this._content = value;
			}
		}   

        /// <summary>
        /// 通知ID
        /// </summary>
		public Guid NoticeID
		{
			get
			{
				return this._noticeid;
			}
			set
			{
				this._noticeid = value;
			}
		}   
		
        /// <summary>
        /// 培训需求申请ID
        /// </summary>
		public Guid ID
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}   

		public Guid ClassTypeID
		{
			get
			{
				return this._classtypeid;
			}
			set
			{
				this._classtypeid = value;
			}
		}   
		
        /// <summary>
        /// 申请单位ID
        /// </summary>
		public Guid ApplyOrgUnit
		{
			get
			{
				return this._applyorgunit;
			}
			set
			{
				this._applyorgunit = value;
			}
		}

        public Guid RequireUnitManagerID
        {
            get
            {
                return _requireUnitManagerID;
            }
            set
            {
                _requireUnitManagerID = value;
            }
        }
		
        /// <summary>
        /// 状态
        /// </summary>
		public int Status
		{
			get
			{
				return this._status;
			}
			set
			{
				this._status = value;
			}
		}   
		
        /// <summary>
        /// 需训人数
        /// </summary>
		public int PartNum
		{
			get
			{
				return this._partnum;
			}
			set
			{
				this._partnum = value;
			}
		}

        /// <summary>
        /// 课程已创建标志
        /// </summary>
        public int IsClassBuilded
        {
            get
            {
                return this._isclassbuilded;
            }
            set
            {
                this._isclassbuilded = value;
            }
        }

        /// <summary>
        /// 计划培训开始日期
        /// </summary>
		public DateTime BeginDate
		{
			get
			{
				return this._begindate;
			}
			set
			{
				this._begindate = value;
			}
		}   
		
        /// <summary>
        /// 计划培训结束日期
        /// </summary>
		public DateTime EndDate
		{
			get
			{
				return this._enddate;
			}
			set
			{
				this._enddate = value;
			}
		}   
		
        /// <summary>
        /// 申请日期
        /// </summary>
		public DateTime ApplyDate
		{
			get
			{
				return this._applydate;
			}
			set
			{
				this._applydate = value;
			}
		}   

        /// <summary>
        /// 培训等级
        /// </summary>
		public string TrainNo
		{
			get
			{
				return this._trainno;
			}
			set
			{
				this._trainno = value;
			}
		}  

        /// <summary>
        /// 计划培训周期
        /// </summary>
		public string TrainPlanTime
		{
			get
			{
				return this._trainplantime;
			}
			set
			{
				this._trainplantime = value;
			}
		}   

        /// <summary>
        /// 执行机构
        /// </summary>
		public Guid ActualizeUnitID
		{
			get
			{
				return this._actualizeunitid;
			}
			set
			{
				this._actualizeunitid = value;
			}
		}   
		
        /// <summary>
        /// 执行机构负责人
        /// </summary>
		public Guid ActualizeManagerID
		{
			get
			{
				return this._actualizemanagerid;
			}
			set
			{
				this._actualizemanagerid = value;
			}
		}

        public Guid AdvicedClassID
        {
            get
            {
                return this._advicedClassID;
            }
            set
            {
                this._advicedClassID = value;
            }
        }

        /// <summary>
        /// 课程信息
        /// </summary>
		public string Classes
		{
			get
			{
				return this._classes;
			}
			set
			{
				this._classes = value;
			}
		}

        /// <summary>
        /// 参与员工
        /// </summary>
        public string Employees
        {
            get
            {
                return this._employees;
            }
            set
            {
                this._employees = value;
            }
        }

        /// <summary>
        /// 参与职位
        /// </summary>
        public string Positions
        {
            get
            {
                return this._positions;
            }
            set
            {
                this._positions = value;
            }
        }


		#endregion

		#region Method
        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // The insert path writes only the main row. Unlike DoInsert, it stores no participants
            // or classes, so the XML properties are ignored here.
            if (_isNullInstance)
            {
                DataTable dt = TrainRequirementDB.Instance.EmptyTable;
                DataRow row = dt.NewRow();
                CopyTo(row);
                dt.Rows.Add(row);
                TrainRequirementDB.Instance.Save(dt);
                _valueCache = row;
                _isNullInstance = false;
            }
            else
            {
                // The update path writes the row, removes existing participant links for this ID,
                // and then calls UpDateAdviceClass with the same ID. This method does not call
                // SavePart, so links removed here are not recreated by it.
                CopyTo(_valueCache);

                TrainRequirementDB.Instance.Save(this._valueCache.Table);

                //更新数据(先清除关联信息，再重新添加)
                // 删除以前保存的受训计划与参与人关联数据
                ClassParticipator.DeletePartByRequirement(this.ID.ToString());

                ClassParticipator.UpDateAdviceClass(this.ID.ToString());
            }
        }

        /// <summary>
        /// 带事务的保存方法
        /// </summary>
		public void SaveWithTrans()
		{						
			// Picks DoInsert for a new object and DoUpdate otherwise. The row, participant and
			// class writes of that step all run inside this one RunInTransaction.Run call.
			Kingdee.ERP.HRMS.Common.RunInTransaction trans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
			Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runMet;

			if(_isNullInstance == true )
			{
                runMet = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(this.DoInsert);
			}
			else
			{
                runMet = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(this.DoUpdate);
			}
			
			// 执行该代理指向的函数
			trans.Run (runMet);
		}

        /// <summary>
        /// 删除
        /// </summary>
		public void Delete()
		{			
			// DoDelete goes through RunInTransaction.Run in the same way as SaveWithTrans.
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate runMet;
			runMet = new RunInTransactionDelegate(this.DoDelete);
			// 执行该代理指向的函数
			trans.Run (runMet);	
		}
		#endregion

		#region Static method
        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
		static public bool Exist(string fieldName,string fieldValue)
		{
			// Delegates to TrainRequirementDB, which decides how fieldName and fieldValue are
			// matched; the array overload below passes names and values pairwise.
			return TrainRequirementDB.Instance.Exist(fieldName,fieldValue) ;
		}
        /// <summary>
        /// 是否重复
        /// </summary>
        /// <param name="fieldNames"></param>
        /// <param name="fieldValues"></param>
        /// <returns></returns>
		static public bool Exist(string[] fieldNames,string[] fieldValues)
		{
			return TrainRequirementDB.Instance.Exist(fieldNames,fieldValues) ;
		}

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="condition"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        static public DataTable GetList(string[] codes, string condition, string sort)
        {
            return TrainRequirementDB.GetList(codes, condition, sort);
        }

        /// <summary>
        /// 按通知和操作人获取列表
        /// </summary>
        /// <param name="noticeId"></param>
        /// <param name="operatorId"></param>
        /// <returns></returns>
        static public DataTable GetList(string noticeId, string operatorId)
        {
            return TrainRequirementDB.GetList(noticeId, operatorId);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        static public void UpdateStatus(string id, int status)
        {
            // Writes straight through TrainRequirementDB without touching any loaded instance. A
            // TrainRequirement already in memory keeps its old Status, and its next Save writes
            // that old value back through CopyTo.
            TrainRequirementDB.UpdateStatus(id, status);
        }

        /// <summary>
        /// 更新课程已创建标志
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        static public void UpdateIsClassBuilded(string id, int status)
        {
            // Same direct write as UpdateStatus; an in-memory instance's IsClassBuilded is not
            // refreshed and would overwrite this value on its next Save.
            TrainRequirementDB.UpdateIsClassBuilded(id, status);
        }

        /// <summary>
        /// 更新课程已创建标志及建议课程
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        /// <param name="AdvicedClassID"></param>
        static public void UpdateIsClassBuilded(string id, int status, Guid AdvicedClassID)
        {
            // Also writes the advised class, which in memory is AdvicedClassID and in the table is
            // FTrainClassID.
            TrainRequirementDB.UpdateIsClassBuilded(id, status, AdvicedClassID);
        }

        /// <summary>
        /// 全部提交
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="noticeId"></param>
        static public void SubmitAll(string msgId, string noticeId)
        {
            TrainRequirementDB.SubmitAll(msgId, noticeId);
        }

        /// <summary>
        /// 按通知获取列表
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="sort"></param>
        /// <param name="noticeId"></param>
        /// <returns></returns>
        static public DataTable GetListByNotice(string condition, string sort, string noticeId)
        {
            return TrainRequirementDB.GetListByNotice(condition, sort, noticeId);
        }

        /// <summary>
        /// 删除课程
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="id"></param>
        static public void DeleteClassByIds(string appId, string id)
        {
            // Goes to RequirementClassDB directly, while UpdateClass deletes through
            // RequirementClass.DeleteClassById.
            RequirementClassDB.DeleteClassByIds(appId, id);
        }
		#endregion

		#region Private Method
        /// <summary>
        /// 保存参与人和职位。
        /// </summary>
        private void SavePart()
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            // Employees must be well-formed XML; null or empty text makes LoadXml throw and aborts
            // the whole save.
            xml.LoadXml(this.Employees);
            XmlNodeList list = xml.SelectNodes("DATA/ROWGROUP/ROW");
            if (list != null)
            {
                // One ClassParticipator is reused. Each row gets a new ID, so each Save adds a
                // fresh link.
                ClassParticipator participant = new ClassParticipator();

                foreach (XmlNode row in list)
                {
                    XmlNodeList items = row.ChildNodes;
                    participant.ID = Guid.NewGuid();
                    // Employee rows: the third child's value is the employee GUID and the fourth
                    // child's value is IsRequired as an integer. ParticipatorType 0 marks an
                    // employee, and SourceType 1 ties the link to this requirement's ID.
                    participant.Participator = new Guid(items[2].Attributes["value"].Value); // 员工隐藏域
                    participant.IsRequired = int.Parse(items[3].Attributes["value"].Value);
                    participant.ParticipatorType = 0;
                    participant.SourceID = this.ID;
                    participant.SourceType = 1;
                    participant.Save();
                }
            }

            // The same XmlDocument is reloaded with Positions, which replaces the employee
            // document.
            xml.LoadXml(this.Positions);
            list = xml.SelectNodes("DATA/ROWGROUP/ROW");
            if (list != null)
            {
                ClassParticipator participant = new ClassParticipator();

                foreach (XmlNode row in list)
                {
                    XmlNodeList items = row.ChildNodes;
                    participant.ID = Guid.NewGuid();
                    // Position rows have one column fewer before the GUID: the second child holds
                    // the position GUID and the third holds IsRequired. ParticipatorType 1 marks a
                    // position.
                    participant.Participator = new Guid(items[1].Attributes["value"].Value); // 职位隐藏域
                    participant.IsRequired = int.Parse(items[2].Attributes["value"].Value);
                    participant.ParticipatorType = 1;
                    participant.SourceID = this.ID;
                    participant.SourceType = 1;
                    participant.Save();
                }
            }
        }

        /// <summary>
        /// 保存课程
        /// </summary>
        private void SaveClass()
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            // Classes must be well-formed XML, just as Employees must be in SavePart.
            xml.LoadXml(this.Classes);
            XmlNodeList list = xml.SelectNodes("DATA/ROWGROUP/ROW");
            if (list != null)
            {
                RequirementClass requirementClass = new RequirementClass();

                foreach (XmlNode row in list)
                {
                    XmlNodeList items = row.ChildNodes;
                    requirementClass.ID = Guid.NewGuid();
                    // Columns are read by position: child 0 value is the class GUID, child 3 text
                    // is the participant count, child 4 text is the advised date, child 5 text is
                    // the advised plan date and child 6 text is the condition.
                    requirementClass.ClassID = new Guid(items[0].Attributes["value"].Value);
                    requirementClass.ApplicantID = this.ID;
                    // 3.5增加
                    if (items[4].Attributes["text"] == null || items[4].Attributes["text"].Value == "")
                    {
                        requirementClass.AdviceDate = DateTime.MinValue;
                    }
                    else
                    {
                        requirementClass.AdviceDate = DateTime.Parse(items[4].Attributes["text"].Value);
                    }
                    // Unlike child 4, children 5 and 6 must carry a text attribute, because Value
                    // is read without a null check.
                    requirementClass.AdvicePlanDate = items[5].Attributes["text"].Value;
                    requirementClass.Condition = items[6].Attributes["text"].Value;
                    
                    requirementClass.Type = 1;
                    requirementClass.Status = 0;
                    // Every failure while reading the count is replaced by one resource message.
                    // That includes a missing attribute, a non-number, an overflow such as
                    // "99999999999", and the deliberate throw for 0 or a negative count.
                    try
                    {
                        requirementClass.PartNum = int.Parse(items[3].Attributes["text"].Value);
                        if (requirementClass.PartNum <= 0)
                        {
                            throw new Exception();
                        }

                    }
                    catch
                    {
                        throw new Exception(HRResource.GetResource("参与人数过大或参与人数不是正整数，保存失败！", "009004026850"));
                    }
                    // Rows before a failing row have already been saved when the exception leaves
                    // this loop.
                    requirementClass.Save();
                }
            }
        }

        /// <summary>
        /// 更新课程（ 3.4---3.5更新）
        /// </summary>
        /// <param name="classes"></param>
        private void UpdateClass(string classes)
        {
            // Builds ids as each existing class row ID followed by a comma, for example "A,B," for
            // two rows. IDs still in it after the loop are deleted.
            DataTable dt = RequirementClass.GetClassListByRequirement(this.ID.ToString());
            string ids = "";
            foreach (DataRow r in dt.Rows)
            {
                ids += r["ID"].ToString() + ",";
            }
            // An empty classes string skips the merge and leaves every existing ID in ids for
            // deletion; DoDelete relies on this.
            if (classes != "")
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(classes);
                XmlNodeList list = xml.SelectNodes("DATA/ROWGROUP/ROW");

                if (list != null)
                {
                    RequirementClass rc = new RequirementClass();

                    foreach (XmlNode row in list)
                    {
                        XmlNodeList items = row.ChildNodes;
                        String id=items[0].Attributes["value"].Value;
                        // The match is a substring search on text, so the submitted value must be
                        // written exactly as r["ID"].ToString() produced it.
                        int index=ids.IndexOf(id);
                        // The count is checked before choosing between new and existing, so both
                        // kinds of row need a positive count.
                        try
                        {
                            rc.PartNum = int.Parse(items[3].Attributes["text"].Value);
                            if (rc.PartNum <= 0)
                            {
                                throw new Exception();
                            }

                        }
                        catch
                        {
                            throw new Exception(HRResource.GetResource("参与人数过大或参与人数不是正整数，保存失败！", "009004026850"));
                        }
                        // A result of -1 means the ID is not among the existing rows, so a new
                        // RequirementClass is saved with a fresh ID. The reused rc object carries
                        // this row's PartNum.
                        if (index == -1)    //新添加的课程
                        {
                            rc.ID = Guid.NewGuid();
                            rc.ClassID = new Guid(id);
                            rc.ApplicantID = this.ID;
                            if (items[4].Attributes["text"] == null || items[4].Attributes["text"].Value == "")
                            {
                                rc.AdviceDate = DateTime.MinValue;
                            }
                            else
                            {
                                rc.AdviceDate = DateTime.Parse(items[4].Attributes["text"].Value);
                            }
                            rc.AdvicePlanDate = items[5].Attributes["text"].Value;
                            rc.Condition = items[6].Attributes["text"].Value;
                            rc.Type = 1;
                            rc.Save();
                        }
                        else       //已有课程修改
                        {
                            // Existing rows are updated in place with the raw date text, without
                            // the MinValue handling used for new rows; 1 is the same type value
                            // new rows get.
                            RequirementClassDB.UpdateProperty(id, 1, rc.PartNum,items[4].Attributes["text"].Value,
                                                                                    items[5].Attributes["text"].Value,
                                                                                    items[6].Attributes["text"].Value);
                            // 37 is one 36-character GUID text plus its comma. With ids "A,B," and
                            // B found at index 37, Remove(37,37) leaves "A,", so B is kept and A
                            // is later deleted.
                            ids=ids.Remove(index,37);//去除已修改的项
                        }
                    }
                }
            }
            // The IDs left over were not in the submitted XML, so their rows are deleted; with
            // nothing left, the call receives an empty string.
            RequirementClass.DeleteClassById(this.ID.ToString(), ids); //删除剩下的已删除的课程
        }

        /// <summary>
        /// 添加
        /// </summary>
		private void DoInsert()
		{
			// The main row is saved first, so the participant and class rows written next, which
			// carry this.ID, follow a stored requirement.
			DataTable dt = TrainRequirementDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			CopyTo(row);
			dt.Rows.Add(row);
			TrainRequirementDB.Instance.Save(dt);
			_valueCache = row;
			_isNullInstance = false;
            //更新参与人和职位数据
            SavePart();
            SaveClass();
		}

        /// <summary>
        /// 修改
        /// </summary>
        private void DoUpdate()
		{
			// Participants are deleted and fully rebuilt from XML, while classes are merged by
			// UpdateClass, so existing class rows keep their IDs.
			CopyTo(this._valueCache);			
			TrainRequirementDB.Instance.Save(this._valueCache.Table);

            //更新数据(先清除关联信息，再重新添加)
            // 删除以前保存的受训计划与参与人关联数据
            ClassParticipator.DeletePartByRequirement(this.ID.ToString()); 
            SavePart();
            UpdateClass(this.Classes);
		}

        /// <summary>
        /// 删除
        /// </summary>
        private void DoDelete()
        {
            // Passing an empty string deletes every class row of this requirement before
            // participants and the main row are removed.
            UpdateClass("");//删除并修改相关数据
            ClassParticipator.DeletePartByRequirement(this.ID.ToString());


            // 删除受训计划
            TrainRequirementDB.Instance.Delete(this.ID.ToString());

        }

        /// <summary>
        ///  向DataRow赋值
        /// </summary>
        /// <param name="row"></param>
		private void CopyTo(DataRow row)
		{
			// Throws when there is no backing row to fill.
			if (row == null)
			{
				throw new ArgumentNullException();
			}

            row["ContactWay"] = DbUtils.GetNullValue(this.ContactWay);

            row["Remark"] = DbUtils.GetNullValue(this.Remark);

            row["Aim"] = DbUtils.GetNullValue(this.Aim);

            row["AdviceChannel"] = DbUtils.GetNullValue(this.AdviceChannel);

            row["AdviceTeacher"] = DbUtils.GetNullValue(this.AdviceTeacher);

            row["Name"] = DbUtils.GetNullValue(this.Name);

            row["ClassName"] = DbUtils.GetNullValue(this.ClassName);

            row["Content"] = DbUtils.GetNullValue(this.Content);

            row["NoticeID"] = DbUtils.GetNullValue(this.NoticeID);

            row["ID"] = DbUtils.GetNullValue(this.ID);

            row["OperaterID"] = DbUtils.GetNullValue(this.OperaterID);

            row["ClassTypeID"] = DbUtils.GetNullValue(this.ClassTypeID);

            row["ApplyOrgUnit"] = DbUtils.GetNullValue(this.ApplyOrgUnit);

            row["Status"] = DbUtils.GetNullValue(this.Status);

            row["PartNum"] = DbUtils.GetNullValue(this.PartNum);

            row["BeginDate"] = DbUtils.GetNullValue(this.BeginDate);

            row["EndDate"] = DbUtils.GetNullValue(this.EndDate);

            row["ApplyDate"] = DbUtils.GetNullValue(this.ApplyDate);

            row["Condition"] = DbUtils.GetNullValue(this.Condition);

            row["IsClassBuilded"] = DbUtils.GetNullValue(this.IsClassBuilded);

            row["TrainNo"] = DbUtils.GetNullValue(this.TrainNo);

            row["TrainPlanTime"] = DbUtils.GetNullValue(this.TrainPlanTime);

            row["ActualizeUnitID"] = DbUtils.GetNullValue(this.ActualizeUnitID);

            row["ActualizeManagerID"] = DbUtils.GetNullValue(this.ActualizeManagerID);

            row["ApplyUnitManagerID"] = DbUtils.GetNullValue(this.RequireUnitManagerID);

            // FTrainClassID goes through DbUtils.GetGuidValue, the helper Initialize uses to read
            // it, instead of the GetNullValue used for every other column.
            row["FTrainClassID"] = DbUtils.GetGuidValue(this.AdvicedClassID);
        }
		#endregion
	}
	#endregion

	#region Collection Class

	/// <summary>
	/// Typed wrapper over an ArrayList of TrainRequirement. Each constructor that takes data reads
	/// column 0 as an ID and loads every record through its own TrainRequirement(Guid) lookup.
	/// </summary>
	public class TrainRequirementCollection : ICollection
	{
		private ArrayList _arrayList;
		public TrainRequirementCollection(IDataReader datareader)
		{
			if (datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
			
			_arrayList = new ArrayList();
			
			// Each row costs a separate GetEntityData call, and an ID with no record throws
			// ArgumentNullException out of this constructor.
			while (datareader.Read())
			{										
				Guid uniqueField = datareader.GetGuid(0);					
				Add(new TrainRequirement(uniqueField));
			}
			
			// The reader is closed after all rows are read, so the caller cannot read from it
			// again.
			datareader.Close();
		}
		
		public TrainRequirementCollection()
		{
			_arrayList = new ArrayList();
		}
		
		public TrainRequirementCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			
			_arrayList = new ArrayList(dataTable.Rows.Count);
			
			for (int i=0; i<dataTable.Rows.Count; i++)
			{
				// Column 0 must hold a Guid value; DBNull or a string throws InvalidCastException.
				Guid uniqueField = (Guid)dataTable.Rows[i][0];
				Add(new TrainRequirement(uniqueField));
			}
		}

		#region ICollection Members
		public int Count 
		{
			get
			{ 
				return  _arrayList.Count; 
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
		
		public void CopyTo(Array array, int index) 
		{
			_arrayList.CopyTo(array, index);
		}
		#endregion	
		
		#region IEnumerable Members
		public IEnumerator GetEnumerator() 
		{
			return _arrayList.GetEnumerator();
		}		
		#endregion
				
		/// <summary>
		/// The cast back to TrainRequirement holds because Add accepts only that type.
		/// </summary>
		public TrainRequirement this[int index]
		{
			get
			{
				return (TrainRequirement)_arrayList[index];
			}
		}
		
		/// <summary>
		/// Returns the index ArrayList.Add gave the item.
		/// </summary>
		public int Add(TrainRequirement item)
		{
           return _arrayList.Add(item);			
		}
		
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		
		/// <summary>
		/// TrainRequirement does not override Equals, so this removes that same instance, not
		/// another object with the same ID.
		/// </summary>
		public void Remove(TrainRequirement item)
		{
			_arrayList.Remove(item) ;
		}
	}
	#endregion
}
