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
    /// 培训简讯类
    /// </summary>
	public class ActivityInfo
	{
        /// <summary>
        /// 缓存培训简讯
        /// </summary>
        private DataRow _valueCache = null;
        /// <summary>
        /// 是否是新培训简讯
        /// </summary>
        private bool _isNullInstance;
        /// <summary>
        /// PK
        /// </summary>
        private Guid _id;
        /// <summary>
        /// 活动编号
        /// </summary>
        private Guid _activityid;
        /// <summary>
        /// 主题
        /// </summary>
        private string _subject;
        /// <summary>
        /// 内容
        /// </summary>
        private string _content;
        /// <summary>
        /// 有效日期
        /// </summary>
        private DateTime _validdate;
        /// <summary>
        /// 创建日期
        /// </summary>
        private DateTime _creatdate;

        /// <summary>
        /// 培训简讯构造函数
        /// </summary>
		public ActivityInfo()
		{
            // Marks the object as new, so Save inserts. The date fields stay at DateTime.MinValue
            // until they are set.
            _isNullInstance = true;
		}

        /// <summary>
        /// 根据培训简讯
        /// </summary>
        /// <param name="ID">培训简讯ID</param>
        public ActivityInfo( Guid ID )
		{
            _isNullInstance = false;
            // Loads the stored row at once. An unknown ID throws from Initialize.
            Initialize(ID);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="row">schema数据集</param>
		public ActivityInfo( DataRow row )
        {      
            _isNullInstance = false;
            // The row is kept so that a later Save updates the same table.
            _valueCache = row;
            Initialize(_valueCache);
        }
    
        /// <summary>
        /// 初始培训简讯数据，根据ID
        /// </summary>
        /// <param name="ID">培训简讯ID</param>
        private void Initialize(Guid ID)
        {
            DataTable dt = ActivityInfoDB.Instance.GetEntityData(ID.ToString());
            // An ID with no stored row throws ArgumentNullException without a parameter name.
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            // Only the first returned row is used.
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// 初始培训简讯数据
        /// </summary>
        /// <param name="row">schema数据集</param>
        private void Initialize( DataRow row )
        {
            // Column names must match the ActivityInfoDB schema, including the spelling
            // "CreatDate".
            _id = DBUtils.GetGuidValue(row["ID"]);
            _activityid = DBUtils.GetGuidValue(row["ActivityID"]);
            _subject = DBUtils.GetStringValue(row["Subject"]);
            _content = DBUtils.GetStringValue(row["Content"]);
            // What a null date column becomes depends on DbUtils.GetDateTimeValue.
            _validdate = DBUtils.GetDateTimeValue(row["ValidDate"]);
            _creatdate = DBUtils.GetDateTimeValue(row["CreatDate"]);
        }
    
        /// <summary>
        /// 培训简讯ID
        /// </summary>
		public Guid ID
		{
			get{ return _id; }
            set{ _id = value; }
		}
        /// <summary>
        /// 活动编号
        /// </summary>
        public Guid ActivityID
        {
            get { return _activityid; }
            set { _activityid = value; }
        }
        /// <summary>
        /// 主题
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// 有效期截止日期
        /// </summary>
        public DateTime ValidDate
        {
            get { return _validdate; }
            set { _validdate = value; }
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreatDate
        {
            get { return _creatdate; }
            set { _creatdate = value; }
        }
        
        #region==Public Methods=======================================================
        
		/// <summary>
        /// 保存培训简讯数据，内部调用保存函数分辨添加或编辑模式
		/// Saves the object to the database.
		/// </summary>
        public void Save()
		{
			// Insert or update depends on the constructor used and on whether the object was
			// inserted already. A second Save on an object built with no arguments updates its row.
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
        /// 删除培训简讯，采用事务控制 
        /// </summary>
        public void Delete()
		{
			// DoDelete runs inside RunInTransaction, so the delete commits or rolls back as a
			// whole.
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
			run.Run(del);
		}
        #endregion


        #region==Private Methods======================================================
        

        /// <summary>
        /// 新培训简讯插入
        /// </summary>
        private void DoInsert()
        {
            //Get an empty schema
            DataTable dt = ActivityInfoDB.Instance.EmptyTable;
            //Add the new row information from the target object
            DataRow row = dt.NewRow();

            // Fields are copied before the row joins the table. ID must already be set, because
            // nothing here generates one.
            CopyTo(row);

            dt.Rows.Add(row);
            //Update the data store		
            ActivityInfoDB.Instance.Save(dt);
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// 更新培训简讯信息
        /// </summary>
        private void DoUpdate()
        {
            // Copy the values from the target object to the data set
            CopyTo(_valueCache);
            //Save the updated the information
            ActivityInfoDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// 删除培训简讯信息
        /// </summary>
		private void DoDelete()
        {
            // Deletes by the current ID string, even if the object was never saved.
            ActivityInfoDB.Instance.Delete(ID.ToString());
        }
        
        /// <summary>
        /// Called in all save methods to make sure the data is copied from the object model to the DataSet
        /// </summary>
		/// <param name="row">DataRow</param>
        private void CopyTo(DataRow row)
        {
            // A null row throws ArgumentNullException without a parameter name.
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Each value goes through DbUtils.GetNullValue, and the column set must match
            // Initialize. Unset dates go in as DateTime.MinValue.
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["ActivityID"] = DbUtils.GetNullValue(this.ActivityID);
            row["Subject"] = DbUtils.GetNullValue(this.Subject);
            row["Content"] = DbUtils.GetNullValue(this.Content);
            row["ValidDate"] = DbUtils.GetNullValue(this.ValidDate);
            row["CreatDate"] = DbUtils.GetNullValue(this.CreatDate);
        }
        #endregion
    }
}
