/*
 * Wraps one department personnel requirement record, keyed by its Guid. The object keeps only that
 * ID. The department and approval date are not cached: each get or set creates a new
 * DeptPersonelRequirementDBInfo or DeptPersonelRequirementDBUpdate and passes the ID as the key.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	/// <summary>
	/// 与 DeptPersonelRequirement 数据库表相对应的实体类
	/// </summary>

	public class DeptPersonelRequirement
	{
		/// <summary>
		/// The only state held. Every data-access call in the accessors is keyed by it.
		/// </summary>
		private Guid m_id;

		public DeptPersonelRequirement(Guid ID)
		{
			m_id=ID;
		}
		//部门人员需求的ID
		public Guid ID
		{
			get {
				return  m_id;
			}
		}
    	//用人部门	
		public Department Department
		{
			get{
				DeptPersonelRequirementDBInfo dbInfo=new DeptPersonelRequirementDBInfo();
				// Only the department ID is stored, so each read builds a new Department from it,
				// and two reads return two distinct objects.
				return new Department(dbInfo.GetDeptID(m_id));
			}
			set{
				DeptPersonelRequirementDBUpdate dbUpdate=new DeptPersonelRequirementDBUpdate();
				// Only value.ID is written. A null value throws NullReferenceException before
				// anything is stored.
				dbUpdate.SetDeptID(m_id,value.ID);
			}
				
			
		}
		
    	//部门人员需求的子项
		public RequirementApplicationCollection RequirementApplications
		{
			get{
				return new RequirementApplicationCollection();
			}
		}
		
    	//需求批准时间	
		public DateTime PassDate
		{
			get{
				DeptPersonelRequirementDBInfo dbInfo=new DeptPersonelRequirementDBInfo();
				// Fetched from storage on every access rather than cached, so repeated reads each
				// cost a lookup.
				return dbInfo.GetPassDate(m_id);
			}
			set{
				DeptPersonelRequirementDBUpdate dbUpdate=new DeptPersonelRequirementDBUpdate();
				dbUpdate.SetPassDate(m_id,value);
			}
		}
	
    	//需求是否已经提交审核	
		public bool SubmitStatus
		{
			get{
				DeptPersonelRequirementDBInfo dbInfo=new DeptPersonelRequirementDBInfo();
				dbInfo.GetSubmitStatus(m_id);
				return false;
			}
			set{
				DeptPersonelRequirementDBUpdate dbUpdate=new DeptPersonelRequirementDBUpdate();
			}
		}
		
    	//需求是否已经启用	
		public bool EnableStatus
		{
			get{
				DeptPersonelRequirementDBInfo dbInfo=new DeptPersonelRequirementDBInfo();
				dbInfo.GetEnableStatus(m_id);
				return false;
			}
			set{
				DeptPersonelRequirementDBUpdate dbUpdate=new DeptPersonelRequirementDBUpdate();
			}
		}
	}
}
