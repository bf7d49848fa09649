/*
 * Represents one recruitment plan. It holds three unit or person Guids, its own ID, name, area and
 * remark strings, an integer approval status, a decimal budget and five dates. Initialize fills
 * the fields from a DataRow kept in _valueCache, and CopyTo writes all of them back before
 * HRRecruitPlanDB-style saving through RecruitPlanDB.Save. Save picks DoInsert or DoUpdate from
 * _isNullInstance, and Delete runs DoDelete by the current ID through RunInTransaction. The static
 * members forward list, count and existence queries to RecruitPlanDB, and GetSummary finds the
 * plan's summary with inline SQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class RecruitPlan
	{

		#region fileds

											/// <summary>
											/// The row the fields came from or were last inserted
											/// into. DoUpdate writes into it and saves its whole
											/// table, so the update path needs it to be non-null.
											/// </summary>
											DataRow _valueCache = null;
                        /// <summary>
                        /// Only the parameterless constructor sets this, and a successful insert
                        /// clears it. Save reads it to choose between insert and update.
                        /// </summary>
                        private bool _isNullInstance;
					private Guid _principalunit;
					private Guid _id;
					private Guid _unitid;
					private Guid _principalid;
					private string _name;
					private string _coverarea;
					private string _remark;
					/// <summary>
					/// Kept as a raw integer. No range is checked anywhere in this class.
					/// </summary>
					private int _approvestatus;
					private decimal _budget;
					private DateTime _createdate;
					private DateTime _startdate;
					private DateTime _enddate;
					private DateTime _approvedate;
					
					private DateTime _submitdate;
					



		/// <summary>
		/// A fixed value exposed read-only through ObjectName. Nothing in the class reassigns it.
		/// </summary>
		private string _sObjectName = "RecruitPlan";

		#endregion // end fileds

		#region constructors

		/// <summary>
		/// isNullInstance用来处理本类的实例为null时的情况，
		/// 针对这种情况根据业务的不同，系统可能会抛出异常，
		/// 但为了不至于因为异常而导致系统瘫痪的问题，所以
		/// 设计了此属性。
		/// 当isNullInstance为true时，系统不应报异常，而是让系统
		/// 像访问实体里的内容一样去访问空对象内容，空对象内部
		/// 定义好的针对不同的类型的缺省值
		/// </summary>
		public RecruitPlan()
		{
			_isNullInstance = true;
		}

				

		/// <summary>
		/// 基于ID的构造函数
		/// </summary>
		/// <param name="ID"></param>
		public RecruitPlan(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}


		/// <summary>
		/// The caller's row becomes the cache, so updates change that row and save the caller's
		/// table. Every column read in Initialize must exist in it, or the indexer throws.
		/// </summary>
		public RecruitPlan(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		#endregion

		#region Initialization
		
		private void Initialize(Guid ID)
		{
			DataTable dt = RecruitPlanDB.Instance.GetEntityData(ID.ToString());
			// An ID with no matching row throws ArgumentNullException. Any rows after the first
			// are ignored.
			if(dt.Rows.Count==0)
				throw new ArgumentNullException();
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
					// Each of the fourteen columns is read with the DbUtils getter for its type.
					// CopyTo writes the same fourteen names back, so a new column must be added in
					// both places and as a property.
					_principalunit = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["PrincipalUnit"]);
					_id = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ID"]);
					_unitid = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["UnitID"]);
					_principalid = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["PrincipalID"]);
					_name = Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["Name"]);
					_coverarea = Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["CoverArea"]);
					_remark = Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["Remark"]);
					_approvestatus = Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(row["ApproveStatus"]);
					_budget = Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(row["Budget"]);
					_createdate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["CreateDate"]);
					_startdate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["StartDate"]);
					_enddate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["EndDate"]);
					_approvedate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["ApproveDate"]);
					_submitdate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["SubmitDate"]);
					

		}
		#endregion // end Initialization
		#region propertys


		/// <summary>
		/// 发起部门内码
		/// </summary>
		public Guid PrincipalUnit
		{
			get {return _principalunit;}
			set {_principalunit = value;}
		}
		
		/// <summary>
		/// 主键，招聘计划编码
		/// </summary>
		public Guid ID
		{
			get {return _id;}
			set {_id = value;}
		}
		
		/// <summary>
		/// 业务对象名称
		/// </summary>
		public string ObjectName
		{
			get {return _sObjectName;}
			
		}
		
		/// <summary>
		/// 需求部门内码
		/// </summary>
		public Guid UnitID
		{
			get {return _unitid;}
			set {_unitid = value;}
		}
		
		/// <summary>
		/// 负责人内码，执行计划的HR人员
		/// </summary>
		public Guid PrincipalID
		{
			get {return _principalid;}
			set {_principalid = value;}
		}
		
		/// <summary>
		/// 记录人才招聘计划的名称
		/// </summary>
		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}
		
		/// <summary>
		/// 记录人才招聘计划所覆盖的区域
		/// </summary>
		public string CoverArea
		{
			get {return _coverarea;}
			set {_coverarea = value;}
		}
		
		public string Remark
		{
			get {return _remark;}
			set {_remark = value;}
		}
		
		/// <summary>
		/// 记录招聘计划的审批状态
		/// </summary>
		public int ApproveStatus
		{
			get {return _approvestatus;}
			set {_approvestatus = value;}
		}
		
		public decimal Budget
		{
			get {return _budget;}
			set {_budget = value;}
		}
		
		/// <summary>
		/// 记录人才招聘计划创建的日期
		/// </summary>
		public DateTime CreateDate
		{
			get {return _createdate;}
			set {_createdate = value;}
		}
		
		public DateTime StartDate
		{
			get {return _startdate;}
			set {_startdate = value;}
		}
		
		public DateTime EndDate
		{
			get {return _enddate;}
			set {_enddate = value;}
		}
		
		/// <summary>
		/// 记录人才招聘计划被审批的日期
		/// </summary>
		public DateTime ApproveDate
		{
			get {return _approvedate;}
			set {_approvedate = value;}
		}
		
		/// <summary>
		/// 记录人才招聘计划被提交的日期
		/// </summary>
		public DateTime SubmitDate
		{
			get {return _submitdate;}
			set {_submitdate = value;}
		}
		

		#endregion // end propertys

		#region Save

		/// <summary>
		/// 保存对象
		/// </summary>
		public void Save()
		{
			// Save picks insert or update from how the instance was built and any earlier insert,
			// so a new instance inserts on its first call and updates on later ones.
			if(_isNullInstance)
			{
											DoInsert(); 
									
			}
			else
			{
											DoUpdate(); 
					
			}
		}

		#endregion

		#region Delete

		/// <summary>
		/// 删除对象
		/// </summary>
		public void Delete()
		{
	
			//事务，因为主要对象可能由多个对象匹配,所以需要启用事务
			RunInTransaction rt = new RunInTransaction();
			// Delete runs DoDelete through RunInTransaction.Run. Save in this class calls its
			// worker directly, with no transaction wrapper.
			RunInTransactionDelegate runDelegate = new RunInTransactionDelegate(DoDelete);
			rt.Run(runDelegate);
	
		}

		#endregion

		#region private methods
		private void DoInsert()
		{
			DataTable dt = RecruitPlanDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            // The fields are copied in before the row is attached. If Save throws, _isNullInstance
            // stays true and the next Save inserts again.
            CopyTo(row);
            dt.Rows.Add(row);

            RecruitPlanDB.Instance.Save(dt);
            _valueCache = row;
            _isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);   //ValueCache中保留的是该entity对象在修改前的所有值
			// The row's whole table is saved, so other pending changes in a caller-supplied table
			// go out with this one.
			RecruitPlanDB.Instance.Save(_valueCache.Table);
		}

			
		private void DoDelete()
		{
			// Deletes by the current ID property, so an ID reassigned after loading deletes that
			// other record.
			RecruitPlanDB.Instance.Delete(ID.ToString());
		}

		//将本类的成员变量与传进来的DataRow的字段关联起来
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}
				    
					// Every property, including ID, is written into the row. An ID changed after
					// loading is therefore written on update as well.
					row["PrincipalUnit"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(PrincipalUnit);  
					row["ID"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ID);  
					row["UnitID"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(UnitID);  
					row["PrincipalID"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(PrincipalID);  
					row["Name"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Name);  
					row["CoverArea"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(CoverArea);  
					row["Remark"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Remark);  
					row["ApproveStatus"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ApproveStatus);  
					row["Budget"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Budget);  
					row["CreateDate"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(CreateDate);  
					row["StartDate"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(StartDate);  
					row["EndDate"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(EndDate);  
					row["ApproveDate"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ApproveDate);  
					row["SubmitDate"]=Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(SubmitDate);  
					

		}

		#endregion // end private methods
        #region 自定义方法
        /// <summary>
        /// Static forwarders to RecruitPlanDB. What the codes, conditions and sort strings mean is
        /// decided there, not here.
        /// </summary>
        public static DataTable GetItemList(string[] codes)
        {
            return RecruitPlanDB.GetItemList(codes);
        }
        /// <summary>
        /// Takes the plan ID as a string and returns RecruitPlanDB's integer unchanged.
        /// GetRealNumber below does the same.
        /// </summary>
        public static int GetPlanNumber(string planid)
        {
            return RecruitPlanDB.GetPlanNumber(planid);
        }
        public static int GetRealNumber(string planid)
        {
            return RecruitPlanDB.GetRealNumber(planid);
        }
        public static bool IsHasSummary(string planid)
        {
            return RecruitPlanDB.IsHasSummary(planid);
        }
        public static DataTable GetReqPosition(string planid)
        {
            // Forwards to RecruitPlanDB.GetReqPositioon, spelled the way the data layer names it.
            return RecruitPlanDB.GetReqPositioon(planid);
        }
        public static DataTable GetItemList(string[] codes, string conditions)
        {
            return RecruitPlanDB.GetItemList(codes, conditions);
        }

        public static DataTable GetPassedList(string[] codes, string condition, string sort)
        {
            return RecruitPlanDB.GetPassedList(codes, condition, sort);
        }
        public static RecruitSummary GetSummary(string planid)
        {
            // Single quotes in planid are doubled before the value is joined into the SQL, and a
            // null planid becomes an empty string. For example, ab'c is sent as 'ab''c'.
            string sql = "select id from rec_recruitsummary where recruitplanid='" + (planid ?? "").Replace("'", "''") + "'";
            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt);
            // Only the first row is used. A plan with no summary makes Rows[0] throw
            // IndexOutOfRangeException, and a value that is not Guid text makes the Guid
            // constructor throw FormatException.
            RecruitSummary returnValue = new RecruitSummary(new Guid(dt.Rows[0][0].ToString()));
            return returnValue;
        }
        public static bool IsExistRecruitPosition(string planId)
        {
            return RecruitPlanDB.IsExistRecruitPosition(planId);
        }
        /// <summary>
        /// The condition string is passed through as given. This method adds no checking or
        /// escaping of its own.
        /// </summary>
        public static System.Data.DataTable GetProcessInstanceList(string condition)
        {
            return RecruitPlanDB.GetProcessInstanceList(condition);
        }
        #endregion
	}


}
