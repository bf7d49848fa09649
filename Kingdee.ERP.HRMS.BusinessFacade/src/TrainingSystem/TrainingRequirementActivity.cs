/*
 * Handle for one training-requirement activity, identified only by its id. Each property getter or
 * setter creates a new DBInfo or DBUpdate object and reads or writes one column directly, so
 * nothing is cached and every access is a database round trip. Static factories add rows, list
 * activities into a TrainingRequirementActivityCollection, and delete an activity. Deletion also
 * removes the linked project when HasUsing finds no other owner of it.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class TrainingRequirementActivity
	{
		private Guid m_id;
		/// <summary>
		/// Reached only through GetTrainingRequirementActivity, which rejects Guid.Empty.
		/// </summary>
		private TrainingRequirementActivity(Guid id)
		{
			this.m_id=id;
		}

		#region 属性
		public Guid ID
		{
			get{return m_id;}
		}
		#endregion 属性

		#region 导航属性
		public RequirementInform Inform
		{
			get
			{
				// InformID is read from the database again on every access to this property.
				return RequirementInform.GetRequirementInform(this.InformID);
			}
		}
		#endregion 导航属性

		#region 关联属性
		public Guid InformID
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetInformID(this.m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetInformID(this.m_id,value);
			}
		}

		public ActivityBase Project
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				Guid projectid = db.GetProject(this.m_id);
				// An activity with no linked project gives null here instead of calling
				// GetActivityBase.
				if(projectid == Guid.Empty)
					return null;
				return ActivityBase.GetActivityBase(projectid);
			}
		}

		public string SuggestLecturer
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetSuggestLecturer(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetSuggestLecturer(m_id,value);
			}
		}

		public string SuggestOrgan
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetSuggestOrgan(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetSuggestOrgan(this.m_id,value);
			}
		}

		public string ContactMode
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetContactMode(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetContactMode(this.m_id,value);
			}
		}

		public Guid ForDeptID
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetForDept(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetForDept(m_id,value);
			}
		}
		
		public string ForDept
		{
			get
			{
				Department dept = Department.GetDepartment(this.ForDeptID);
				// Builds "company name / department name" from two lookups. For example, company
				// "Head Office" and department "Finance" give "Head Office / Finance".
				return dept.Company.Name + " / " + dept.Name;
			}
		}
		public DateTime StartTime
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetStartTime(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetStartTime(this.m_id,value);
			}
		}

		public short RequirementType
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetRequirementType(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetRequirementType(m_id,value);
			}
		}

		public  DateTime ApplyTime
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetApplyTime(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetApplyTime(m_id,value);
			}
		}

		public string Memo
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				return db.GetMemo(m_id);
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetMemo(this.m_id,value);
			}
		}

		public Status Status
		{
			get
			{
				TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
				// The stored number is converted with Enum.ToObject, which also accepts numbers
				// not named in Status. The setter stores the enum as a short.
				return (Status)Enum.ToObject(typeof(Status),db.GetStatus(m_id));
			}
			set
			{
				TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
				db.SetStatus(m_id,(short)value);
			}
		}
		#endregion 关联属性

		#region Get/对象工厂
		public static TrainingRequirementActivity GetTrainingRequirementActivity(Guid id)
		{
			// Only Guid.Empty is rejected. A non-empty id gets a handle with no check that its row
			// exists.
			if(id == Guid.Empty)
			{
				return null;
			}
			return new TrainingRequirementActivity(id);
		}

		public static TrainingRequirementActivityCollection GetRequirementActivityList(Guid informid)
		{
			TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
			// The collection is built from whatever GetRequirementActivityList returns for the
			// inform id.
			return new TrainingRequirementActivityCollection(db.GetRequirementActivityList(informid));
		}

		public static TrainingRequirementActivityCollection GetRequirementActivityList(Guid informid,Guid deptid)
		{
			TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
			return new TrainingRequirementActivityCollection(db.GetRequirementActivityList(informid,deptid));
		}
		/// <summary>
		/// 获得未确认的需求活动
		/// </summary>
		/// <param name="deptid"></param>
		/// <returns></returns>
		public static TrainingRequirementActivityCollection GetRequirementActivityTempList(Guid deptid)
		{
			TrainingRequirementActivityDBInfo db = new TrainingRequirementActivityDBInfo();
			// The doc comment describes the result as unconfirmed requirement activities, filtered
			// by department.
			return new TrainingRequirementActivityCollection(db.GetRequirementActivityTempList(deptid));
		}

		public static TrainingRequirementActivity AddRequirement(string subject,Guid categoryid)
		{
			TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
			Guid requirementid = db.AddRequirement(subject,categoryid);
			// A returned Guid.Empty is treated as a failed insert, and the method then returns
			// null.
			if(requirementid != Guid.Empty)
				return TrainingRequirementActivity.GetTrainingRequirementActivity(requirementid);
			else
				return null;
		}
		public static TrainingRequirementActivity AddRequirement(string subject,Guid categoryid,short num)
		{
			TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
			// Same as the two-argument overload, but also passes num to the insert.
			Guid requirementid = db.AddRequirement(subject,categoryid,num);
			if(requirementid != Guid.Empty)
				return TrainingRequirementActivity.GetTrainingRequirementActivity(requirementid);
			else
				return null;
		}
		/// <summary>
		/// Mirrors TrainingSystem.DeleteSystem: the project is deleted too only when no other owner
		/// refers to it. An entry with no linked project deletes only the requirement.
		/// </summary>
		public static void DeleteRequirementActivity(Guid id)
		{
			TrainingRequirementActivity requirement = TrainingRequirementActivity.GetTrainingRequirementActivity(id);
			TrainingRequirementActivityDBUpdate db = new TrainingRequirementActivityDBUpdate();
			// Project is read once here, and its ID is reused in both branches.
			ActivityBase project = requirement.Project;
			//还在使用
			if(project == null || TrainingRequirementActivity.HasUsing(project.ID))
			{
				db.DeleteRequirement(id);
			}
			else
			{
				// This overload receives the project id together with the requirement id.
				db.DeleteRequirement(id,project.ID);
			}
		}
		/// <summary>
		/// Checks the training systems, program activities, personal applications and plan
		/// activities in that order, stopping at the first match. The requirement-activity table is
		/// not checked, so another requirement that shares the project does not keep it.
		/// </summary>
		protected static bool HasUsing(Guid projectid)
		{
			TrainingSystemDBInfo db = new TrainingSystemDBInfo();
			if(db.HasProject(projectid))
				return true;
			TrainingProgramActivityDBInfo db1 =  new TrainingProgramActivityDBInfo();
			if(db1.HasProject(projectid))
				return true;
			PersonalApplyDBInfo db2 = new PersonalApplyDBInfo();
			if(db2.HasProject(projectid))
				return true;
			TrainingPlanActivityDBInfo db3 = new TrainingPlanActivityDBInfo();
			if(db3.HasProject(projectid))
				return true;
			return false;
		}
		#endregion Get/对象工厂
	}
}
