/*
 * Represents one recruitment activity by its Guid, and delegates every property read or write to a
 * new RecruitActivityDBInfo or RecruitActivityDBUpdate. Related objects such as the plan, target
 * and units are rebuilt as fresh wrappers from stored ids on each read. Static methods create
 * activities, list them, and check for a name within a plan. Two further queries run SQL directly
 * through DbInfo to split a plan's activities by the IsCopy flag, ordered by CreateDate.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	using System;
	using System.Data;
	
	using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
	using Kingdee.ERP.HRMS.Data;

	/// <summary>
	/// RecruitActivity 的摘要说明。
	/// </summary>
	public class RecruitActivity
	{
		private System.Guid m_id; //招聘活动ID

		public RecruitActivity(System.Guid ID)
		{
			m_id = ID;	
		}
		
		public System.Guid ID
		{
         get
			{
				return m_id;
			}
		}

		/// <summary>
		/// This is the raw plan id; RecruitPlan below wraps the same stored id in a RecruitPlan
		/// object.
		/// </summary>
		public System.Guid RecruitPlan_ID
		{
         set
			{
				RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
				m_op.SetRecruitPlan_ID(m_id, value);
			}
         get
			{
				RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
				return m_info .GetRecruitPlan_ID(m_id);
			}
		}

		public string RecruitActivityName
		{
         set{
			    RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
			    m_op.SetRecruitActivityName(m_id, value);

			    }
			get{
				RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
				return m_info .GetRecruitActivityName(m_id);
			    }
		}

		public string Place
		{
			set{
					RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
					m_op.SetPlace(m_id, value);
			   }
			get{
					RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
					return m_info .GetPlace(m_id);
			   }
		}

		public System.DateTime StartDate
		{
			set {
					RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
					m_op.SetStartDate(m_id, value);
				}
			get {
					RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
					return m_info .GetStartDate(m_id);
				}
		}

		public System.DateTime EndDate
		{
			set{
					RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
					m_op.SetEndDate(m_id, value);
			    }
			get{
					RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
					return m_info .GetEndDate(m_id);
			   }
		}

		public RecruitUnitCollection RecruitUnits
		{
			get
			{
				return RecruitUnit.GetUnits(this.m_id);
			}
		}

		public ActivityStatus ActivityStatus
		{
			set{
					RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
					// The enum is stored as its underlying int.
					m_op.SetActivityStatus(m_id, (int)(value));
			   }
			get{
					RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
					// Enum.ToObject does not check that the stored int is a defined member, so an
					// unknown number comes back as an ActivityStatus holding that number.
					return (ActivityStatus)Enum.ToObject(typeof(ActivityStatus), m_info .GetActivityStatus(m_id));
				}
		}

		public RecruitTarget RecruitTarget
		{
         
         set {
				RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
				// Only the target's ID is stored, and value.ID is read before any update, so
				// assigning null throws NullReferenceException.
				m_op.SetRecruitTarget(m_id, value.ID);
			  }
		 get {
				RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
				// Each read returns a new RecruitTarget built from the stored target id.
				return new RecruitTarget(m_info .GetRecruitTarget(m_id));
			 }
		}

		public string Remark
		{
         
			set {
					RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
					m_op.SetRemark(m_id, value);
				}
            get {
					RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
					return  m_info .GetRemark(m_id);
				}
		}
		
		public RecruitPlan RecruitPlan
		{
			get 
			{
				RecruitActivityDBInfo m_info = new RecruitActivityDBInfo();
				// This reads the same id as RecruitPlan_ID and returns a new RecruitPlan object on
				// every access.
				return new RecruitPlan(m_info.GetRecruitPlan_ID(this.m_id)); 
			}
		}
		

		
		#region 类方法

		/// <summary>
		/// Create takes the target as a Guid, while the RecruitTarget property takes a
		/// RecruitTarget object.
		/// </summary>
		static public System.Guid Create(System.Guid RecruitPlan_ID,string RecruitActivityName,string Place,System.DateTime StartDate,
			System.DateTime EndDate,System.Guid RecruitTarget, string Remark)
		{
			RecruitActivityDBUpdate m_op = new RecruitActivityDBUpdate();
			System.Guid tempID = m_op.Create(RecruitPlan_ID, RecruitActivityName, Place, StartDate, EndDate, RecruitTarget,  Remark);
			return tempID;
		}
		static public RecruitActivityCollection GetActivities()
		{
			RecruitActivityDBInfo m_op = new RecruitActivityDBInfo();
			RecruitActivityCollection col = new RecruitActivityCollection(m_op.GetActivities());
			return col;
		}
        static public bool HasAct(System.Guid PlanID, string ActName)
        {
            // The result starts as true, and only an exact 0 from the data layer makes it false;
            // any other return, such as 1 or 2, counts as present.
            bool result = true;
            RecruitActivityDBInfo m_op = new RecruitActivityDBInfo();
            if (m_op.HasAct(PlanID, ActName) == 0)
            {
                result = false;
            }
            return result;
        }

		public void Drop()
		{
			RecruitActivityDBUpdate m_op= new RecruitActivityDBUpdate();
			m_op.Drop(this.m_id);
		}
		#endregion
		
		/// <summary>
		/// 按招聘计划ID获取招聘ID,对收集录用人员用
		/// </summary>
		/// <param name="planId"></param>
		/// <returns>DataTable</returns>
		public static DataTable GetRecruitActivity( System.Guid planId )
		{
			// The filter IsCopy = 0 keeps activities not flagged as copies, and ORDER BY
			// CreateDate lists the oldest first. The single ? placeholder is bound from the one
			// Guid parameter passed below.
			string sqlCmd = @"
							SELECT ID
								FROM RC_RecruitActivity
									WHERE RecruitPlan_ID = ?
										AND IsCopy = 0
											ORDER BY CreateDate
						";

			// RunSelectCommand fills dt through its out parameter.
			DataTable dt;
			(new DbInfo()).RunSelectCommand( sqlCmd, out dt, DbUtils.MakeGuidInParam( "@RecruitPlan_ID", planId ) );
			return dt;
		}
		
		/// <summary>
		/// 按招聘计划ID获取复制相应计划的招聘ID
		/// </summary>
		/// <param name="planId"></param>
		/// <returns>DataTable</returns>
		public static DataTable GetRecruitActivityCopy( System.Guid planId )
		{
			// This is the same query as GetRecruitActivity, except that IsCopy = 1 selects only
			// the activities flagged as copies.
			string sqlCmd = @"
							SELECT ID
								FROM RC_RecruitActivity
									WHERE RecruitPlan_ID = ?
										AND IsCopy = 1
											ORDER BY CreateDate
						";

			DataTable dt;
			(new DbInfo()).RunSelectCommand( sqlCmd, out dt,DbUtils.MakeGuidInParam( "@RecruitPlan_ID", planId ));
			return dt;
		}
	}
}
