/*
 * Wraps the ID of an employee who takes part in assessment and resolves name, organisation and
 * check unit from the database each time a property is read. Static methods list the subordinates
 * a user can assess across all frameworks, add or remove check unit members, and test or look up
 * an employee's check unit. Employee data comes from Employee, lookups from CheckMemberDBInfo and
 * CheckUnitDBInfo, and writes go through CheckUnitDBUpdate.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// 考核人员
	/// </summary>
	public class CheckMember
	{
		#region 构造函数
		private System.Guid m_id = System.Guid.Empty;		
		public CheckMember(System.Guid id)
		{
			m_id = id;
		}
		#endregion

		#region 属性
		public System.Guid ID
		{
			get
			{
				return m_id;
			}
		}
		public string Name
		{
			get
			{
				CheckMemberDBInfo info=new CheckMemberDBInfo();
				return info.GetName(m_id);		
			}
		}
		public Employee CheckEmp
		{
			get
			{
				// A new Employee is built on every read, so the department, team and company
				// getters below each work on fresh objects.
				return new Employee(m_id);
			}
		}
		public string EmpDept
		{
			get
			{
				Department dept=this.CheckEmp.Department;
				if ( dept != null)
				{
					return this.CheckEmp.Department.Name;
				}
				return "";
			}
		}
		public string EmpTeam
		{
			get
			{
				// Both a missing team and a team with an empty ID give an empty string.
				if(this.CheckEmp.Team== null)
				{
					return "";
				}
				if(this.CheckEmp.Team.ID==System.Guid.Empty)
				{
					return "";
				}
				return this.CheckEmp.Team.Name;
			}
		}
		public string EmpCompany
		{
			get
			{
				return this.CheckEmp.Company.Name;
			}
		}
		public CheckUnit CheckUnit
		{
			get
			{
				CheckMemberDBInfo info=new CheckMemberDBInfo();
				return CheckUnit.GetCheckUnit(info.GetCheckUnitID(m_id));
			}
		}
		#endregion
		#region ==构造函数==
		/// <summary>
		/// 获取CheckMember实例
		/// </summary>
		/// <param name="id">人员ID</param>
		/// <returns> CheckMember </returns>
		public static CheckMember GetCheckMember(System.Guid id)
		{
			// An empty ID yields null instead of an instance.
			if ( id == System.Guid.Empty )
			{
				return null;
			}
			return new CheckMember(id);		
		}
		#endregion;

		#region 公共方法
		public static EmployeeCollection  GetCheckMembers(string userid)
		{
			User user=User.GetUser(userid);
			Employee emp=user.Owner;
			// Returns null when the user has no owning employee; with no frameworks the result is
			// an empty collection.
			if(emp==null)
			{
				return null;
			}
			EmployeeCollection ret=new EmployeeCollection();
			FrameworkCollection fram=CheckUnit.GetFrameworks();
			int jj=0;
			foreach(Framework f in fram)
			{
				if(jj==0)
				{
					// The first framework's subordinates become the result as they are; later
					// frameworks add only employees whose ID is not yet present, so {e1, e2} then
					// {e2, e3} gives {e1, e2, e3}.
					ret=emp.GetSubMembers(f.ID);
				}
				else
				{
					foreach(Employee item in emp.GetSubMembers(f.ID))
					{
						if(ret.Count==0)
						{
							ret.Add(item);
							continue;
						}
						for(int i=0;i<ret.Count;i++)
						{
							if(item.ID==ret[i].ID)
							{
								break;
							}
							if(i==ret.Count-1)
							{
								ret.Add(item);
							}
						}

					}
				}					
				jj++;
			}
			return ret;
		}
		public static void AddMember(System.Guid checkid,System.Guid empid)
		{
			CheckUnitDBUpdate dbUpd=new CheckUnitDBUpdate();
			CheckUnitDBInfo dbInfo=new CheckUnitDBInfo();
			// If the employee already belongs to a check unit as of today, that membership is
			// closed with today's date before the new one is added, so the employee moves instead
			// of holding two units.
			System.Guid unitid=dbInfo.GetCheckUnitID(empid,DateTime.Today);
			if(unitid!=System.Guid.Empty)
			{
				dbUpd.UpdateOutDate(empid,unitid,DateTime.Today);
			}
			dbUpd.AddMember(checkid,empid);
		}
		public static void DeleteMember(System.Guid checkid, System.Guid empid)
		{
			CheckUnitDBUpdate dbUpd=new CheckUnitDBUpdate();
			dbUpd.DeleteMember(checkid,empid);
		}
		public static void DeleteMembers(System.Guid checkid)
		{
			CheckUnitDBUpdate dbUpd=new CheckUnitDBUpdate();
			dbUpd.DeleteMembers(checkid);
		}
		public static EmployeeCollection  GetAllMembers()
		{
			CheckMemberDBInfo info=new CheckMemberDBInfo();
			return new EmployeeCollection(info.GetAllMembers());
		}

		/// <summary>
		/// 是否考核人员
		/// </summary>
		/// <param name="empid">人员ID</param>
		/// <returns>true-是考核人员,  false-不是考核人员</returns>
		public static bool IsCheckMember(System.Guid empid)
		{
			CheckMemberDBInfo info=new CheckMemberDBInfo();
			return info.IsCheckMember(empid);			
		}

		public static CheckUnit GetEmpCheckUnit(System.Guid empid)
		{
			CheckMemberDBInfo info=new CheckMemberDBInfo();
			System.Guid unit=info.GetEmpCheckUnitID(empid);
			// Null when the employee has no check unit.
			if(unit==System.Guid.Empty)
			{
				return null;
			}
			return CheckUnit.GetCheckUnit(unit);
		}
		#endregion	
	}
}
