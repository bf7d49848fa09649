/*
 * Loads, edits and stores one training course record together with its participant, channel,
 * teacher and material rows, and forwards static lookups to TrainClassDB. A course is read either
 * by ID through TrainClassDB or from a DataRow the caller supplies, and Initialize copies its
 * columns into private fields behind plain properties. Save chooses DoInsert or DoUpdate from
 * _isNullInstance and runs it through RunInTransaction. Both write the main row through CopyTo and
 * then rebuild the child rows from five XML strings in SavePart. The cached DataRow is kept so
 * that later updates write back into the same row and table.
 */
using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// 培训课程业务实体类
	/// </summary>
	public class TrainClass
	{
		//内部变量
		private DataRow _valueCache;
		/// <summary>
		/// Only the parameterless constructor sets this to true, meaning no database row backs the
		/// instance yet. It decides between insert and update in SaveClass and Save, and it is
		/// cleared once an insert succeeds, so the next save becomes an update.
		/// </summary>
		private bool _isNullInstance;
		//自定义字段
		private string _aim;
		private string _schemacode;
		private string _remark;
		private string _name;
        private string _partcondition;
        private string _code;
        private string _content;	
		private Guid _id;
        private Guid _unitid;
        private Guid _competencyid;
        private Guid _classtypeid;
		private int _ispublic;
        /// <summary>
        /// _type maps to the BaseTypeID column and _traintype to BaseTrainClassID, both in
        /// Initialize and in CopyTo, not to columns named after the fields.
        /// </summary>
        private Guid _type;
        private Guid _traintype;
		private string _ContentView;
		private string _FileDownloadUrl;

		private int _minnum;
        private decimal _planhours;
        private decimal _fixedcost;
        private DateTime _validbegindate;
        private DateTime _validenddate;
        private DateTime _createdate;

        private int _hasContract;
        private int _hasCertificate;

        /// <summary>
        /// These five strings hold XML with DATA/ROWGROUP/ROW elements that SavePart turns into
        /// child rows. Initialize never fills them, so they stay null unless they are set through
        /// their properties.
        /// </summary>
        private string _partemployees;
        private string _partpositions;
        private string _channels;
        private string _teachers;
        private string _materials;

        /// <summary>
        /// Initialize reads _unitname from the UnitName column, but CopyTo never writes it back, so
        /// changing UnitName is not stored.
        /// </summary>
        private string _unitname;
		/// <summary>
		/// 构造函数
		/// </summary>
		public TrainClass()
		{
			_isNullInstance=true;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="ID">标识ID</param>
		public TrainClass(Guid ID)
		{
			_isNullInstance=false;
			// A missing ID surfaces as the exception thrown in Initialize(Guid), so this
			// constructor never yields an empty instance.
			Initialize(ID);
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="row">DataRow</param>
		public TrainClass(DataRow row)
		{
			_isNullInstance=false;
			// The row is kept by reference, so a later update writes into this same DataRow and
			// saves its table.
			_valueCache=row;
			Initialize(_valueCache);
		}
		/// <summary>
		/// 初始化信息 使用Guid
		/// </summary>
		/// <param name="ID">主键标识</param>
		private void Initialize(Guid ID)
		{
			DataTable table=TrainClassDB.Instance.GetEntityData(ID.ToString());
			// An ID with no matching row throws an ArgumentNullException without a message.
			if(table.Rows.Count==0)
			{
				throw new ArgumentNullException();
			}
			// If the query returns more than one row, only the first is used.
			_valueCache=table.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// 初始化信息 
		/// </summary>
		/// <param name="row">DataRow</param>
		private void Initialize(DataRow row)
		{
			// Every listed column must exist in the row, because indexing a DataRow by a missing
			// column name throws. A row from a query that lacks UnitName, FContentView or
			// FFileDownloadUrl therefore cannot be loaded.
			_aim=DbUtils.GetStringValue(row["Aim"]);
			_schemacode=DbUtils.GetStringValue(row["SchemaCode"]);
			_remark=DbUtils.GetStringValue(row["Remark"]);
			_name=DbUtils.GetStringValue(row["Name"]);
            _unitname = DbUtils.GetStringValue(row["UnitName"]);
            _code = DbUtils.GetStringValue(row["Code"]);
            _partcondition = DbUtils.GetStringValue(row["PartCondition"]);
            _content = DbUtils.GetStringValue(row["Content"]);
			_id=DbUtils.GetGuidValue(row["ID"]);
            _unitid = DbUtils.GetGuidValue(row["UnitID"]);
            _competencyid = DbUtils.GetGuidValue(row["CompetencyID"]);
            _classtypeid = DbUtils.GetGuidValue(row["ClassTypeID"]);
            _ispublic = DbUtils.GetInt32Value(row["IsPublic"]);
            _minnum = DbUtils.GetInt32Value(row["MinNum"]);
            _type = DbUtils.GetGuidValue(row["BaseTypeID"]);
            _traintype = DbUtils.GetGuidValue(row["BaseTrainClassID"]);
            _planhours = DbUtils.GetDecimalValue(row["PlanHours"]); 
            _fixedcost = DbUtils.GetDecimalValue(row["FixedCost"]);
            _validbegindate = DbUtils.GetDateTimeValue(row["ValidBeginDate"]);
            _validenddate = DbUtils.GetDateTimeValue(row["ValidEndDate"]);
            _createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            _hasContract = DbUtils.GetInt32Value(row["HasContract"]);
            _hasCertificate = DbUtils.GetInt32Value(row["HasCertificate"]);
            _ContentView = DbUtils.GetStringValue(row["FContentView"]);
            _FileDownloadUrl = DbUtils.GetStringValue(row["FFileDownloadUrl"]);
		}

		#region Properties

		public string Aim
		{
			get{return _aim;}
			set{_aim=value;}
		}
		public string SchemaCode
		{
			get{return _schemacode;}
			set{_schemacode=value;}
		}
		public string Remark
		{
			get{return _remark;}
			set{_remark=value;}
		}
		public string Name
		{
			get{return _name;}
			set{_name=value;}
		}
        public string Code
        {
            get { return _code; }
            set { _code=value; }
        }
        public string Content
        {
            get { return _content; }
            set { _content=value; }
        }
        public string PartCondition
        {
            get { return _partcondition; }
            set { _partcondition=value; }
        }
		public Guid ID
		{
			get{return _id;}
			set{_id=value;}
		}
        public Guid CompetencyID
        {
            get { return _competencyid; }
            set { _competencyid = value; }
        }
        public Guid UnitID
        {
            get { return _unitid; }
            set { _unitid = value; }
        }
        public Guid ClassTypeID
        {
            get { return _classtypeid; }
            set { _classtypeid = value; }
        }
        public int IsPublic
        {
            get { return _ispublic; }
            set { _ispublic = value; }
        }
        public Guid Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public Guid TrainType
        {
            get { return _traintype; }
            set { _traintype = value; }
        }
        public int MinNum
        {
            get { return _minnum; }
            set { _minnum = value; }
        }
        public decimal PlanHours
        {
            get { return _planhours; }
            set { _planhours = value; }
        }
        public decimal FixedCost
        {
            get { return _fixedcost; }
            set { _fixedcost = value; }
        }
        public DateTime ValidBeginDate
        {
            get { return _validbegindate; }
            set { _validbegindate = value; }
        }
        public DateTime ValidEndDate
        {
            get { return _validenddate; }
            set { _validenddate = value; }
        }
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
        public int HasContract
        {
            get { return _hasContract; }
            set { _hasContract = value; }
        }
        public int HasCertificate
        {
            get { return _hasCertificate; }
            set { _hasCertificate = value; }
        }
        public string ContentView
        {
            get { return _ContentView; }
            set { _ContentView = value; }
        }
        public string FileDownloadUrl
        {
            get { return _FileDownloadUrl; }
            set { _FileDownloadUrl = value; }
        }
        public string PartEmployees
        {
            get { return _partemployees; }
            set { _partemployees = value; }
        }
        public string PartPositions
        {
            get { return _partpositions; }
            set { _partpositions = value; }
        }
        public string Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }
        public string Teachers
        {
            get { return _teachers; }
            set { _teachers = value; }
        }
        public string Materials
        {
            get { return _materials; }
            set { _materials = value; }
        }
        public string UnitName
        {
            get { return _unitname; }
            set { _unitname = value; }
        }
		#endregion


		/// <summary>
		/// Saves only the course row, outside RunInTransaction. It leaves the participant, channel,
		/// teacher and material rows untouched; Save is the path that also rebuilds them.
		/// </summary>
		public void SaveClass()
		{
			if(_isNullInstance)
			{
                // IsCodeExist receives this course's ID along with the Code. When it returns true,
                // nothing is written and the localized "course code already exists, save failed"
                // message is thrown.
                if (!TrainClassDB.IsCodeExist(ID.ToString(), Code))
                {
                    // The new row comes from the DB layer's empty table so that it carries the
                    // expected columns. CopyTo fills it before it is added and saved.
                    DataTable table = TrainClassDB.Instance.EmptyTable;
                    DataRow row = table.NewRow();
                    this.CopyTo(row);
                    table.Rows.Add(row);
                    TrainClassDB.Instance.Save(table);
                    // Caching the inserted row and clearing _isNullInstance sends the next call
                    // down the update branch against the same row.
                    this._valueCache = row;
                    this._isNullInstance = false;
                }
                else
                {
                    throw new Exception(HRResource.GetResource("课程编号已经存在，保存失败！", "009004026846"));
                }
			}
			else
			{
                if (!TrainClassDB.IsCodeExist(ID.ToString(), Code))
                {
                    // The update writes into the cached row and saves that row's whole table.
                    this.CopyTo(_valueCache);
                    TrainClassDB.Instance.Save(_valueCache.Table);
                }
                else
                {
                    throw new Exception(HRResource.GetResource("课程编号已经存在，保存失败！","009004026846"));
                }
			}
		}


		/// <summary>
		/// Hands DoInsert or DoUpdate to RunInTransaction, so the course row and the rewrite of its
		/// child rows run inside one Run call.
		/// </summary>
		public void Save()
		{
			RunInTransaction runInTran=new RunInTransaction();
			RunInTransactionDelegate method;
			if(this._isNullInstance)
			{
				method=new RunInTransactionDelegate(this.DoInsert);
			}
			else
			{
				method=new RunInTransactionDelegate(this.DoUpdate);
			}
			runInTran.Run(method);
		}


		/// <summary>
		/// Removes the child rows and then the course row within one RunInTransaction call. The
		/// instance fields keep their values.
		/// </summary>
		public void Delete()
		{
			RunInTransaction runInTran=new RunInTransaction();
			RunInTransactionDelegate method=new RunInTransactionDelegate(this.DoDelete);
			runInTran.Run(method);
		}

        /// <summary>
        /// Rebuilds child rows from the five XML strings in a fixed order: employees, positions,
        /// channels, teachers, materials. Each string must be well-formed XML, because LoadXml runs
        /// with no check first. Each ROW's columns are read by position, taking the value attribute
        /// of the child at that index.
        /// </summary>
        private void SavePart()
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops LoadXml from fetching any external DTDs or entities that the
            // XML refers to.
            doc.XmlResolver = null;
            doc.LoadXml(PartEmployees);
            XmlNodeList rows = doc.SelectNodes("DATA/ROWGROUP/ROW");
            if (rows != null)
            {
                // A single ClassParticipator object is reused for every row. Each pass gives it a
                // new ID and fresh values before calling Save.
                ClassParticipator p = new ClassParticipator();
                foreach (XmlNode node in rows)
                {
                    

                    XmlNodeList columns = node.ChildNodes; 
                    p.ID = Guid.NewGuid();
                    // For employees, the child at index 2 holds the participant Guid and the child
                    // at index 3 holds a required flag parsed as an int. For example, a ROW whose
                    // third and fourth children carry value attributes of a Guid and "1" yields
                    // Participator set to that Guid and IsRequired 1. A value that is not a Guid
                    // or an integer throws.
                    p.Participator = new Guid(columns[2].Attributes["value"].Value);
                    p.IsRequired = int.Parse(columns[3].Attributes["value"].Value);
                    // ParticipatorType 0 marks employee rows and 1 marks position rows. SourceType
                    // 0 ties both to a course, and it is the same 0 that DoUpdate and DoDelete
                    // pass to DeletePartByClass.
                    p.ParticipatorType = 0;
                    p.SourceID = ID;
                    p.SourceType = 0; //课程的
                    p.Save();
                }
            }
            doc.LoadXml(PartPositions);
            rows = doc.SelectNodes("DATA/ROWGROUP/ROW");
            if (rows != null)
            {
                ClassParticipator p = new ClassParticipator();
                foreach (XmlNode node in rows)
                {
                    XmlNodeList columns = node.ChildNodes; 
                    p.ID = Guid.NewGuid();
                    // Position rows are one column shorter than employee rows: the Guid is at
                    // index 1 and the required flag at index 2.
                    p.Participator = new Guid(columns[1].Attributes["value"].Value);
                    p.IsRequired = int.Parse(columns[2].Attributes["value"].Value);

                    p.ParticipatorType = 1;
                    p.SourceID = ID;
                    p.SourceType = 0; //课程的
                    p.Save();
                }
            }
            doc.LoadXml(Channels);
            rows = doc.SelectNodes("DATA/ROWGROUP/ROW");
            if (rows != null)
            {
                ClassChannel p = new ClassChannel();
                foreach (XmlNode node in rows)
                {
                    XmlNodeList columns = node.ChildNodes; 
                    p.ID = Guid.NewGuid();
                    // Channels, teachers and materials each take only the first child's value as
                    // the linked Guid and attach it to this course's ID.
                    p.ChannelID = new Guid(columns[0].Attributes["value"].Value);
                    p.ClassID = ID;
                    p.Save();
                }
            }
            doc.LoadXml(Teachers);
            rows = doc.SelectNodes("DATA/ROWGROUP/ROW");
            if (rows != null)
            {
                ClassTeacher p = new ClassTeacher();
                foreach (XmlNode node in rows)
                {
                    XmlNodeList columns = node.ChildNodes; 
                    p.ID = Guid.NewGuid();
                    p.TeacherID = new Guid(columns[0].Attributes["value"].Value);
                    p.ClassID = ID;
                    p.Save();
                }
            }
            doc.LoadXml(Materials);
            rows = doc.SelectNodes("DATA/ROWGROUP/ROW");
            if (rows != null)
            {
                ClassMaterial p = new ClassMaterial();
                foreach (XmlNode node in rows)
                {
                    XmlNodeList columns = node.ChildNodes; 
                    p.ID = Guid.NewGuid();
                    p.ClassID = ID;
                    p.MaterialID = new Guid(columns[0].Attributes["value"].Value);
                    p.Save();
                }
            }
        }

		private void DoInsert()
		{
            // This is the same duplicate-code guard as in SaveClass. Throwing here ends the Run
            // call before anything is written.
            if (!TrainClassDB.IsCodeExist(ID.ToString(), Code))
            {
                DataTable table = TrainClassDB.Instance.EmptyTable;
                DataRow row = table.NewRow();
                this.CopyTo(row);
                table.Rows.Add(row);
                TrainClassDB.Instance.Save(table);
                this._valueCache = row;
                this._isNullInstance = false;
                // SavePart runs after the row is saved and cached and uses ID as the owner of
                // every child row. This path never assigns ID, so the caller must set it before
                // saving.
                SavePart();
            }
            else
            {
                throw new Exception(HRResource.GetResource("课程编号已经存在，保存失败！","009004026846"));
            }
		}

		private void DoUpdate()
		{
            if (!TrainClassDB.IsCodeExist(ID.ToString(), Code))
            {
                this.CopyTo(_valueCache);
                TrainClassDB.Instance.Save(_valueCache.Table);
                //删除从表内容
                ClassTeacherDB.DeleteTeacherByClass(ID.ToString());
                ClassChannelDB.DeleteChannelByClass(ID.ToString());
                // The 0 limits the delete to participators with SourceType 0, which are the
                // course-level rows that SavePart writes.
                ClassParticipator.DeletePartByClass(ID.ToString(),0);
                ClassMaterialDB.DeleteMaterialByClass(ID.ToString());
                //重新保存从表内容
                SavePart(); 
            }
            else
            {
                throw new Exception(HRResource.GetResource("课程编号已经存在，保存失败！","009004026846"));
            }
		}

		private void DoDelete()
		{
            // Child rows keyed by this course's ID are removed before the course row itself.
            ClassTeacherDB.DeleteTeacherByClass(ID.ToString());
            ClassChannelDB.DeleteChannelByClass(ID.ToString());
            ClassParticipator.DeletePartByClass(ID.ToString(),0);
            ClassMaterialDB.DeleteMaterialByClass(ID.ToString());
            
            TrainClassDB.Instance.Delete(ID.ToString());
		}


		/// <summary>
		/// Writes every stored field into the row, the reverse of Initialize(DataRow) except for
		/// UnitName. A null row throws ArgumentNullException.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row==null)
			{
				throw new ArgumentNullException();
			}
			row["Aim"]=DbUtils.GetNullValue(Aim);
			row["SchemaCode"]=DbUtils.GetNullValue(SchemaCode);
			row["Remark"]=DbUtils.GetNullValue(Remark);
			row["Name"]=DbUtils.GetNullValue(Name);
            row["Code"] = DbUtils.GetNullValue(Code);
            row["PartCondition"] = DbUtils.GetNullValue(PartCondition);
            row["Content"] = DbUtils.GetNullValue(Content);
			// ID is written from the property, so on insert the ID the caller set becomes the row
			// key.
			row["ID"]=DbUtils.GetNullValue(ID);
            row["UnitID"] = DbUtils.GetNullValue(UnitID);
            row["CompetencyID"] = DbUtils.GetNullValue(CompetencyID);
            row["ClassTypeID"] = DbUtils.GetNullValue(ClassTypeID);
            row["IsPublic"] = DbUtils.GetNullValue(IsPublic);
            row["MinNum"] = DbUtils.GetNullValue(MinNum);
            row["BaseTypeID"] = DbUtils.GetNullValue(Type);
            row["BaseTrainClassID"] = DbUtils.GetNullValue(TrainType);
            row["PlanHours"] = DbUtils.GetNullValue(PlanHours);
            row["FixedCost"] = DbUtils.GetNullValue(FixedCost);
            row["ValidBeginDate"] = DbUtils.GetNullValue(ValidBeginDate);
            row["ValidEndDate"] = DbUtils.GetNullValue(ValidEndDate);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
            row["HasContract"] = DbUtils.GetNullValue(HasContract);
            row["HasCertificate"] = DbUtils.GetNullValue(HasCertificate);
            // ContentView and FileDownloadUrl are written through DbUtils.GetStringValue, while
            // every other column goes through GetNullValue.
            row["FContentView"] = DbUtils.GetStringValue(ContentView);
            row["FFileDownloadUrl"] = DbUtils.GetStringValue (FileDownloadUrl);
		}
        
        /// <summary>
        /// 根据课程类别Id获得该类别下的所有课程信息
        /// </summary>
        /// <param name="typeId">课程类别Id</param>
        /// <param name="isPublic">是否公开课程</param>
        /// <returns>课程信息表</returns>
        public static DataTable GetListByType(string typeId, bool isPublic)
        {
            // The static members forward their arguments to the matching TrainClassDB method and
            // return its result unchanged.
            return TrainClassDB.GetListByType(typeId, isPublic);
        }
        /// <summary>
        /// The overloads differ only by parameter types. This one takes a code and a type id;
        /// others add an employee id, a position id or a public flag, and each reaches a separate
        /// TrainClassDB overload.
        /// </summary>
        public static DataTable GetListByType(string code, string typeId)
        {
            return TrainClassDB.GetListByType(code, typeId);
        }
        public static DataTable GetPublicListByType(string code, string typeId)
        {
            return TrainClassDB.GetPublicListByType(code, typeId);
        }
        public static DataTable GetListByType(string code, string typeId, Guid emid, Guid positionid)
        {
            return TrainClassDB.GetListByType(code, typeId, emid,positionid);
        }


        public static DataTable GetListByType(string typeId,Guid emid)
        {
            return TrainClassDB.GetListByType(typeId, emid);
        }
        /// <summary>
        /// 根据课程类别Id获得该类别下的所有课程信息
        /// </summary>
        public static DataTable GetListByType(string typeId, Guid emid,string code)
        {
            return TrainClassDB.GetListByType(typeId, emid,code);
        }

        /// <summary>
        /// 获取课程类别列表(ID,Name)
        /// </summary>
        public static DataTable GetClassType()
        {
            return TrainClassDB.GetClassType();
        }
        /// <summary>
        /// 获取课程类别培训区分ID,Name
        /// </summary>
        public static DataTable GetClassTrainType()
        {
            return TrainClassDB.GetClassTrainType();
        }

        /// <summary>
        /// This static GetType has a parameter, so it overloads object.GetType() rather than hiding
        /// it. Instance calls to GetType() still return the runtime type.
        /// </summary>
        public static string GetType(Guid classId)
        {
            return TrainClassDB.GetType(classId);
        }

        public static string GetClassTypeNameById(Guid classTypeId, string cultureName)
        {
            return TrainClassDB.GetClassTypeNameById(classTypeId, cultureName);
        }

        public static string GetClassTrainTypeNameById(Guid classTrainTypeId, string cultureName)
        {
            return TrainClassDB.GetClassTrainTypeNameById(classTrainTypeId, cultureName);
        }
        /// <summary>
        /// 自动生成课程编码
        /// </summary>
        public static string AutoClassCode(Guid classTypeId)
        {
            return TrainClassDB.AutoClassCode(classTypeId);
        }

        /// <summary>
        /// 通过名称取基础类别的ID
        /// </summary>
        public static Guid GetBaseCalssTypeIdByName(string name)
        {
            return TrainClassDB.GetBaseCalssTypeIdByName(name);
        }
        public static bool IsShowContentView(Guid classId)
        {
            // Unlike the other static helpers, this one goes through TrainClassDB.Instance instead
            // of a static TrainClassDB member.
            return TrainClassDB.Instance.IsShowContentView(classId);
        }
    }
}
