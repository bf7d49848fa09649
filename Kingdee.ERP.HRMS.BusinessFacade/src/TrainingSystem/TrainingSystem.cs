/*
 * Handle for one training-system entry, holding only its id. Each property reads or writes the
 * database on every access through new TrainingSystemDBInfo or TrainingSystemDBUpdate objects.
 * Static methods list entries, add one and return its handle, and delete one. Deletion also
 * removes the linked project when HasUsing finds no other owner.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class TrainingSystem
	{
		private Guid m_id;
		/// <summary>
		/// Protected, so outside code gets instances from GetTrainingSystem or from a subclass.
		/// </summary>
		protected TrainingSystem(Guid id)
		{
			this.m_id=id;
		}

		#region 属性
		public Guid ID
		{
			get{return m_id;}
		}

		public string RecommendInfo
		{
			get
			{
				TrainingSystemDBInfo db = new TrainingSystemDBInfo();
				return db.GetRecommendInfo(this.m_id);
			}
			set
			{
				TrainingSystemDBUpdate db = new TrainingSystemDBUpdate();
				db.SetRecommendInfo(this.m_id,value);
			}
		}

		public string Memo
		{
			get
			{
				TrainingSystemDBInfo db = new TrainingSystemDBInfo();
				return db.GetMemo(this.m_id);
			}
			set
			{
				TrainingSystemDBUpdate db = new TrainingSystemDBUpdate();
				db.SetMemo(this.m_id,value);
			}
		}

		#endregion 属性

		#region 导航属性
		public ActivityBase Project
		{
			get
			{
				TrainingSystemDBInfo db = new TrainingSystemDBInfo();
				// The stored project id goes straight to GetActivityBase, with no Guid.Empty check
				// here.
				return ActivityBase.GetActivityBase(db.GetProject(this.m_id));
			}
		}
		#endregion 导航属性

		#region Get/对象工厂
		public static TrainingSystem GetTrainingSystem(Guid id)
		{
			if(id == Guid.Empty)
			{
				return null;
			}

			return new TrainingSystem(id);
		}

		public static TrainingSystemCollection GetTrainingSystemList()
		{
			TrainingSystemDBInfo db = new TrainingSystemDBInfo();
			return new TrainingSystemCollection(db.GetSystemList());
		}

		public static TrainingSystemCollection GetTrainingSystemList(string code)
		{
			TrainingSystemDBInfo db = new TrainingSystemDBInfo();
			return new TrainingSystemCollection(db.GetSystemList(code));
		}
		public static TrainingSystem AddSystem(string subject,Guid categoryid,string code)
		{
			TrainingSystemDBUpdate db = new TrainingSystemDBUpdate();
			// A returned Guid.Empty means the add failed, and the method then returns null.
			Guid systemid = db.AddSystem(subject,categoryid,code);
			if(systemid != Guid.Empty)
				return TrainingSystem.GetTrainingSystem(systemid);
			else
				return null;
		}

		public static void DeleteSystem(Guid id)
		{
			// The id must be non-empty. Otherwise system is null. Each read of system.Project
			// below queries the database again.
			TrainingSystem system = TrainingSystem.GetTrainingSystem(id);
			TrainingSystemDBUpdate db = new TrainingSystemDBUpdate();
			//还在使用
			if(system.Project == null || TrainingSystem.HasUsing(system.Project.ID))
			{
				db.DeleteSystem(id);
			}
			//没有被使用
			else
			{
				db.DeleteSystem(id,system.Project.ID);
			}
		}

		/// <summary>
		/// Checks program activities, requirement activities, personal applications and plan
		/// activities. The training-system table itself is not checked, so another system sharing
		/// the project does not keep it.
		/// </summary>
		protected static bool HasUsing(Guid projectid)
		{
			TrainingProgramActivityDBInfo db1 =  new TrainingProgramActivityDBInfo();
			if(db1.HasProject(projectid))
				return true;
			TrainingRequirementActivityDBInfo db2 = new TrainingRequirementActivityDBInfo();
			if(db2.HasProject(projectid))
				return true;
			PersonalApplyDBInfo db3 = new PersonalApplyDBInfo();
			if(db3.HasProject(projectid))
				return true;
			TrainingPlanActivityDBInfo db4 = new TrainingPlanActivityDBInfo();
			if(db4.HasProject(projectid))
				return true;
			return false;
		}

		#endregion Get/对象工厂
	}
}
