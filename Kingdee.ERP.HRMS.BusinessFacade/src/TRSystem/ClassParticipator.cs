using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Data.SqlServerDA;
using DBUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 班级参与者类
    /// </summary>
	public class ClassParticipator
	{
        /// <summary>
        /// 缓存班级参与者
        /// </summary>
        private DataRow _valueCache = null;
        /// <summary>
        /// 是否是新班级参与者
        /// </summary>
        private bool _isNullInstance;
        /// <summary>
        /// PK
        /// </summary>
        private Guid _id;
        /// <summary>
        /// 班级参与者
        /// </summary>
        private Guid _participator;
        /// <summary>
        /// 源ID
        /// </summary>
        private Guid _sourceid;
        /// <summary>
        /// 是否必须参与
        /// </summary>
        private int _isrequired;
        /// <summary>
        /// 参与者类型
        /// </summary>
        private int _participatortype;
        /// <summary>
        /// 源类型（0：培训活动，1：返训计划，2：需求计划）
        /// </summary>
        private int _sourcetype;

        /// <summary>
        /// 班级参与者构造函数
        /// </summary>
		public ClassParticipator()
		{
            // Marks the object as new, so Save inserts a row instead of updating one. The fields
            // keep their defaults until they are set.
            _isNullInstance = true;
		}

        /// <summary>
        /// 根据班级参与者
        /// </summary>
        /// <param name="ID">班级参与者ID</param>
        public ClassParticipator( Guid ID )
		{
            _isNullInstance = false;
            // Loads the stored row at once. An unknown ID throws from Initialize, so no
            // half-filled object is returned.
            Initialize(ID);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="row">schema数据集</param>
		public ClassParticipator( DataRow row )
        {      
            _isNullInstance = false;
            // The row is kept so that DoUpdate writes back into the same table and Save then
            // persists it. Replacing the row breaks updates.
            _valueCache = row;
            Initialize(_valueCache);
        }
    
        /// <summary>
        /// 初始班级参与者数据，根据ID
        /// </summary>
        /// <param name="ID">班级参与者ID</param>
        private void Initialize(Guid ID)
        {
            DataTable dt = ClassParticipatorDB.Instance.GetEntityData(ID.ToString());
            // An ID with no stored row ends in ArgumentNullException without a parameter name, not
            // a not-found result.
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            // Only the first row is used. Any further rows with the same ID are ignored.
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// 初始班级参与者数据
        /// </summary>
        /// <param name="row">schema数据集</param>
        private void Initialize( DataRow row )
        {
            // Column names must match the ClassParticipatorDB schema exactly. A missing column
            // throws ArgumentException from the DataRow indexer.
            _id = DBUtils.GetGuidValue( row["ID"] );
            _participator = DBUtils.GetGuidValue(row["Participator"]);
            _sourceid = DBUtils.GetGuidValue(row["SourceID"]);
            _isrequired = DBUtils.GetInt32Value(row["IsRequired"]);
            _participatortype = DBUtils.GetInt32Value(row["ParticipatorType"]);
            // Source type 0 is a training activity, 1 a return-training plan and 2 a requirement
            // plan, as the field comment states.
            _sourcetype = DBUtils.GetInt32Value(row["SourceType"]);
        }
    
        /// <summary>
        /// 班级参与者ID
        /// </summary>
		public Guid ID
		{
			get{ return _id; }
            set{ _id = value; }
		}
        /// <summary>
        /// 班级参与者
        /// </summary>
        public Guid Participator
        {
            get { return _participator; }
            set { _participator = value; }
        }
        /// <summary>
        /// 源ID
        /// </summary>
        public Guid SourceID
        {
            get { return _sourceid; }
            set { _sourceid = value; }
        }
        /// <summary>
        /// 是否必须参与
        /// </summary>
        public int IsRequired
        {
            get { return _isrequired; }
            set { _isrequired = value; }
        }
        /// <summary>
        /// 参与者类型
        /// </summary>
        public int ParticipatorType
        {
            get { return _participatortype; }
            set { _participatortype = value; }
        }
        /// <summary>
        /// 源类型（0：培训活动，1：返训计划，2：需求计划）
        /// </summary>
        public int SourceType
        {
            get { return _sourcetype; }
            set { _sourcetype = value; }
        }
        
        #region==Public Methods=======================================================
        
		/// <summary>
        /// 保存班级参与者数据，内部调用保存函数分辨添加或编辑模式
		/// Saves the object to the database.
		/// </summary>
        public void Save()
		{
			// Insert or update depends only on which constructor built the object, not on ID. An
			// object built with no arguments inserts again on every Save call.
			if( _isNullInstance )
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}

        /// <summary>
        /// 删除班级参与者，采用事务控制 
        /// </summary>
        public void Delete()
		{
			// DoDelete runs through RunInTransaction, so the delete commits or rolls back as one
			// unit.
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
			run.Run(del);
		}
        #endregion


        #region==Private Methods======================================================
        

        /// <summary>
        /// 新班级参与者插入
        /// </summary>
        private void DoInsert()
        {
            //Get an empty schema
            DataTable dt = ClassParticipatorDB.Instance.EmptyTable;
            //Add the new row information from the target object
            DataRow row = dt.NewRow();

            // Values are copied before the row is added, so the new row enters the table already
            // filled. No ID is generated here; ID must be set before Save.
            CopyTo(row);

            dt.Rows.Add(row);
            //Update the data store		
            ClassParticipatorDB.Instance.Save(dt);
        }

        /// <summary>
        /// 更新班级参与者信息
        /// </summary>
        private void DoUpdate()
        {
            // Copy the values from the target object to the data set
            CopyTo(_valueCache);
            //Save the updated the information
            ClassParticipatorDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// 删除班级参与者信息
        /// </summary>
		private void DoDelete()
        {
            // Deletes by the ID string. An object that was never saved, or that has an empty ID,
            // still sends that value.
            ClassParticipatorDB.Instance.Delete(ID.ToString());
        }
        
        /// <summary>
        /// Called in all save methods to make sure the data is copied from the object model to the DataSet
        /// </summary>
		/// <param name="row">DataRow</param>
        private void CopyTo(DataRow row)
        {
            // A null row throws ArgumentNullException without a parameter name. This can happen
            // when DoUpdate runs with no cached row.
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Each value goes through DbUtils.GetNullValue before it is stored. The column set
            // here must match the one read in Initialize.
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["Participator"] = DbUtils.GetNullValue(this.Participator);
            row["SourceID"] = DbUtils.GetNullValue(this.SourceID);
            row["IsRequired"] = DbUtils.GetNullValue(this.IsRequired);
            row["ParticipatorType"] = DbUtils.GetNullValue(this.ParticipatorType);
            row["SourceType"] = DbUtils.GetNullValue(this.SourceType);
        }

        /// <summary>
        /// 根据班级ID，获取员工列表
        /// </summary>
        /// <param name="classId">班级编号</param>
        /// <param name="sourceType">来源类型（0：返训活动，1：返训计划，2：需求计划）</param>
        /// <returns>返回内含员工信息的数据表</returns>
        public static DataTable GetEmployeeListByClass(string classId, int sourceType)
        {
            // classId is passed as a string. sourceType uses the 0/1/2 source-type values
            // documented on SourceType.
            return ClassParticipatorDB.GetEmployeeListByClass(classId, sourceType);
        }

        /// <summary>
        /// 根据计划指派班级的ID，获取员工列表
        /// </summary>
        /// <param name="planClassId">计划指派班级的ID</param>
        /// <param name="classId">培训班级编号</param>
        /// <returns>数据表</returns>
        public static DataTable GetEmployeeFromPlan(string planClassId, string classId)
        {
            // Both IDs are passed as strings to the data layer without checks.
            return ClassParticipatorDB.GetEmployeeFromPlan(planClassId, classId);
        }

        /// <summary>
        /// 根据培训班级编号，获取员工列表
        /// </summary>
        /// <param name="classId">培训班级编号</param>
        /// <returns>数据表</returns>
        public static DataTable GetEmployeeFromClass(string classId)
        {
            return ClassParticipatorDB.GetEmployeeFromClass(classId);
        }

        /// <summary>
        /// 根据需求计划班级指派编号，获取员工列表
        /// </summary>
        /// <param name="requirementClassId">需求计划班级指派编号</param>
        /// <returns>数据表</returns>
        public static DataTable GetEmployeeFromRequirement(string requirementClassId)
        {
            return ClassParticipatorDB.GetEmployeeFromRequirement(requirementClassId);
        }

        /// <summary>
        /// 根据需求计划ID，获取员工列表
        /// </summary>
        /// <param name="requirementId">需求计划ID</param>
        /// <returns>数据表（各班级参训员工）</returns>
        public static DataTable GetEmployeeListByRequirement(string requirementId)
        {
            return ClassParticipatorDB.GetEmployeeListByRequirement(requirementId);
        }

        /// <summary>
        /// 根据班级编号，获取职位列表
        /// </summary>
        /// <param name="classId">班级编号</param>
        /// <param name="sourceType">来源类型（0：返训活动，1：返训计划，2：需求计划）</param>
        /// <returns>数据表</returns>
        public static DataTable GetPositionListByClass(string classId, int sourceType)
        {
            return ClassParticipatorDB.GetPositionListByClass(classId, sourceType);
        }

        /// <summary>
        /// 根据需求计划编号，获取职位列表
        /// </summary>
        /// <param name="requirementId">需求计划编号</param>
        /// <returns>数据表</returns>
        public static DataTable GetPositionListByRequirement(string requirementId)
        {
            return ClassParticipatorDB.GetPositionListByRequirement(requirementId);
        }

        /// <summary>
        /// 根据需求计划ID 获取所有需求的员工信息
        /// </summary>
        /// <param name="requirementid">需求计划ID</param>
        /// <returns>该需求计划所有的员工</returns>
        public static DataTable GetAllEmployeeListByRequirment(string requirementid)
        {
            return ClassParticipatorDB.GetAllEmployeeListByRequirment(requirementid);
        }

        /// <summary>
        /// 删除班级参与人信息
        /// </summary>
        /// <param name="classId">班级编号</param>
        /// <param name="sourceType">来源类型</param>
        public static void DeletePartByClass(string classId, int sourceType)
        {
            // Deletes every participant of the class for the given source type. This runs outside
            // RunInTransaction, unlike Delete.
            ClassParticipatorDB.DeletePartByClass(classId, sourceType);
        }

        /// <summary>
        /// 删除班级参与人信息
        /// </summary>
        /// <param name="requirementId">需求计划编号</param>
        public static void DeletePartByRequirement(string requirementId)
        {
            ClassParticipatorDB.DeletePartByRequirement(requirementId);
        }

        /// <summary>
        /// 更新计划指派班级信息
        /// </summary>
        /// <param name="requirementId">需求计划编号</param>
        public static void UpDateAdviceClass(string requirementId)
        {
            // Updates the plan-assigned classes linked to the requirement. No result is returned
            // to show what changed.
            ClassParticipatorDB.UpDateAdviceClass(requirementId);
        }

        /// <summary>
        /// 根据活动班级ID,获取该活动班级下的员工
        /// </summary>
        /// <param name="activityClassId">活动班级</param>
        /// <returns>员工列表</returns>
        public static DataTable GetEmployeeListByActivityClass(Guid activityClassId)
        {
            return ClassParticipatorDB.GetEmployeeListByActivityClass(activityClassId);
        }

        /// <summary>
        /// 根据活动班级ID字符串(10333333-AAA,10344444,1035555)
        /// </summary>
        /// <param name="activityClassIds">活动班级ID字符串</param>
        /// <returns>员工列表</returns>
        public static DataTable GetDistinctEmployeeListByActivityClassID(string activityClassIds)
        {
            // Takes several activity class IDs in one comma-separated string, as in the example
            // above. The string goes to the data layer unchanged.
            return ClassParticipatorDB.GetDistinctEmployeeListByActivityClassID(activityClassIds);
        }

        /// <summary>
        /// 删除活动班级某一个人
        /// </summary>
        /// <param name="activityClassId">活动班级</param>
        /// <param name="employeeId">员工</param>
        public static void DeletePartByActivityClass(Guid activityClassId, Guid employeeId)
        {
            ClassParticipatorDB.DeletePartByActivityClass(activityClassId, employeeId);
        }

        /// <summary>
        /// 设据SourceId删除班级参与者
        /// </summary>
        /// <param name="sourceId">源ID</param>
        public static void DeletePartBySourceId(Guid sourceId)
        {
            // Removes every participant tied to the source ID, whatever the source type.
            ClassParticipatorDB.DeletePartBySourceId(sourceId);
        }

        /// <summary>
        /// 该实体是否存在该员工
        /// </summary>
        /// <param name="activityClassId">活动班级</param>
        /// <param name="employeeId">员工</param>
        /// <returns>是否存在</returns>
        public static bool IsExistActivityClassEmployee(Guid activityClassId, Guid employeeId)
        {
            // Checks whether the employee is already a participant of the activity class, so
            // callers can test before adding a duplicate.
            return ClassParticipatorDB.IsExistActivityClassEmployee(activityClassId, employeeId);
        }
        #endregion
    }
}
