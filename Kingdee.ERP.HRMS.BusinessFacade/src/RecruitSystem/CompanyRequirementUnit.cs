/*
 * CompanyRequirementUnit is a handle that stores only an ID and caches no values. Each property
 * getter creates a CompanyRequirementUnitDBInfo and queries storage, and each setter creates a
 * CompanyRequirementUnitDBUpdate and writes at once. As a result, every access costs a database
 * round trip, two reads can return different values, and there is no Save step. The static methods
 * build collections from DBInfo query results, create rows, or run existence checks.
 * GetRequirementAppPositions runs its own parameterized SQL through DbInfo.
 */
using System;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	public class CompanyRequirementUnit
	{
		#region 变量

		private Guid m_id;
		#endregion 

		#region 构造函数
		/// <summary>
		/// The constructor does not check that the ID exists; an unknown ID only shows up when a
		/// property is first read or written.
		/// </summary>
		public CompanyRequirementUnit(Guid ID)
		{
			m_id = ID;
		}
		#endregion

		#region 属性

		public Guid ID
		{
			get { return m_id; }
		}
		/// <summary>
		/// Every get builds a new Position from the stored key. The setter stores only value.ID, so
		/// passing null throws NullReferenceException.
		/// </summary>
		public Position Position
		{
			get 
			{ 
				return new Position(new CompanyRequirementUnitDBInfo().GetPosition(m_id));
			}
            set 
			{
                new CompanyRequirementUnitDBUpdate().SetPosition(m_id, value.ID);	
			}
		}
		public string PositionName
		{
			get 
			{ 
				return new CompanyRequirementUnitDBInfo().GetPositionName(m_id);
			}
			set 
			{
				new CompanyRequirementUnitDBUpdate().SetPositionName(m_id , value);
			}
		}
		/// <summary>
		/// Follows the same pattern as Position: a new Department on each read, and only value.ID
		/// is written.
		/// </summary>
		public Department Department
		{
			get 
			{ 
				return new Department(new CompanyRequirementUnitDBInfo().GetDepartment(m_id));
			}
            set 
			{
				new CompanyRequirementUnitDBUpdate().SetDepartment(m_id , value.ID);
			}
		}
		public string Reason
		{
			get 
			{ 
				return new CompanyRequirementUnitDBInfo().GetReason(m_id);
			}
            set 
			{
				new CompanyRequirementUnitDBUpdate().SetReason(m_id , value);
			}
        }

		public string PositionDescription
        {
			get 
			{ 
				return new CompanyRequirementUnitDBInfo().GetPositionDescription(m_id);
			}
			set 
			{
				new CompanyRequirementUnitDBUpdate().SetPositionDescription(m_id , value);
			}
		}
		public int NeedingPersonNumber
		{
			get 
			{ 
				return new CompanyRequirementUnitDBInfo().GetNeedingPersonNumber(m_id);
			}
			set 
			{
				new CompanyRequirementUnitDBUpdate().SetNeedingPersonNumber(m_id , value);
			}
		}
		public DateTime EnableDate
		{
			get 
			{ 
				return new CompanyRequirementUnitDBInfo().GetEnableDate(m_id);
			}
			set 
			{
                new CompanyRequirementUnitDBUpdate().SetEnableDate(m_id, value);
			}
        }
        public int Status
        {
            get
            {
                return new CompanyRequirementUnitDBInfo().GetStatus(m_id);
            }
            set
            {
                new CompanyRequirementUnitDBUpdate().SetStatus(m_id, value);
            }
        }

        public int ConfirmStatus
		{
			get 
			{ 
				return new CompanyRequirementUnitDBInfo().GetConfirmStatus(m_id);
			}
			set 
			{
                new CompanyRequirementUnitDBUpdate().SetConfirmStatus(m_id, value);
			}
        }

		public int ComeFrom
		{
			get 
			{ 
				return new CompanyRequirementUnitDBInfo().GetComeFrom(m_id);
			}
			set 
			{
				new CompanyRequirementUnitDBUpdate().SetComeFrom(m_id , value);
			}
        }

        public int UpdateLog
        {
            get
            {
                return new CompanyRequirementUnitDBInfo().GetUpdateLog(m_id);
            }
            set
            {
                new CompanyRequirementUnitDBUpdate().SetUpdateLog(m_id, value);
            }
        }
		/// <summary>
		/// This property and RequirementType have no setter; their values come from Create.
		/// </summary>
		public RequirementApplication BelongApplication
		{
			get 
			{ 
                return new RequirementApplication(new CompanyRequirementUnitDBInfo().GetBelongApplication(m_id));
			}
            
		}
        public int RequirementType
        {
            get
            {
                return new CompanyRequirementUnitDBInfo().GetRequirementType(m_id);
            }
        } 
        
		#endregion

		#region 操作
		/// <summary>
		/// Each GetUnits overload, and the methods after them, pass the DBInfo result straight to
		/// the CompanyRequirementUnitCollection constructor.
		/// </summary>
		public static CompanyRequirementUnitCollection GetUnits()
		{
            CompanyRequirementUnitCollection list = new CompanyRequirementUnitCollection(new CompanyRequirementUnitDBInfo().GetUnits());
			return list;
		}

		public static CompanyRequirementUnitCollection GetUnits(Guid ID)
		{
            CompanyRequirementUnitCollection list = new CompanyRequirementUnitCollection(new CompanyRequirementUnitDBInfo().GetUnits(ID));
			return list;
		}
        public static CompanyRequirementUnitCollection GetUnits(int RequirementType)
        {
            CompanyRequirementUnitCollection list = new CompanyRequirementUnitCollection(new CompanyRequirementUnitDBInfo().GetUnits(RequirementType));
            return list;
        }
        public static CompanyRequirementUnitCollection GetPassUnits(Guid ID)
        {

            CompanyRequirementUnitCollection list = new CompanyRequirementUnitCollection(new CompanyRequirementUnitDBInfo().GetPassUnits(ID));
            return list;
        }
        public static  CompanyRequirementUnitCollection GetSettingUnits(string CompanyCode)
        {
            CompanyRequirementUnitCollection list = new CompanyRequirementUnitCollection(new CompanyRequirementUnitDBInfo().GetSettingUnits(CompanyCode));
            return list;
        }
		/// <summary>
		/// Create writes all fields in one call and returns the new ID; wrap that ID in new
		/// CompanyRequirementUnit(id) to read the record back.
		/// </summary>
		public static Guid Create(Guid CApp_ID, Guid Dept_ID, Guid Position_ID, string Position_Name, string Reason, string PositionDescription, int NeedingPersonNumber,int RequirementType, DateTime EnableDate,int ComeFrom)
        {
            Guid id=new CompanyRequirementUnitDBUpdate().Create(CApp_ID, Dept_ID, Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber,RequirementType, EnableDate, ComeFrom);
            return id;
        }

		public void Drop()
		{
			// The object can still be used after Drop, but its property calls then target a record
			// that has been removed.
			new CompanyRequirementUnitDBUpdate().Drop(m_id);
		}

        public static bool HasPositionID(Guid AppID, Guid DeptID, Guid PosID)
        {
            bool result = true;
            // Any count other than zero, including a negative one, makes the method return true.
            int matchCount = new CompanyRequirementUnitDBInfo().HasPositionID(AppID, DeptID, PosID);
            if (matchCount == 0)
            {
                result = false;
            }
            return result;
        }
        public static bool HasPositionName(Guid AppID, Guid DeptID, string PosName)
        {
            bool result = true;
            // This uses the same count-to-bool rule as HasPositionID, but matches the position
            // name text instead of its ID.
            int matchCount = new CompanyRequirementUnitDBInfo().HasPositionName(AppID, DeptID, PosName);
            if (matchCount == 0)
            {
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// 获取用人申请单下的职位
        /// </summary>
        /// <param name="appId">用人申请单ID</param>
        /// <returns>职位表</returns>
        public static DataTable GetRequirementAppPositions(Guid appId) 
        {
            // The ? placeholder is filled by position from the one parameter passed below, and
            // rows come back for a single application, ordered by RequirementType.
            string sql = @"
							SELECT * 
								FROM RC_ComPositionRm
									WHERE CApp_ID = ?
										ORDER BY RequirementType ASC
						";
            DataTable dt;
            // RunSelectCommand assigns dt through its out parameter, so dt holds whatever table
            // that call produces.
            new Kingdee.ERP.HRMS.Data.DbInfo().RunSelectCommand(sql, out dt, Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("@CApp_ID",appId));
            return dt;
        }


		#endregion
	}
}
