/*
 * Exposes a recruitment plan as a handle that holds only its ID, with most values read from or
 * written to the database at the moment they are accessed. Each getter creates a RecruitPlanDBInfo
 * and each setter a RecruitPlanDBUpdate, so nothing is cached. Reading two properties costs two
 * round trips, and a set is stored right away with no separate save step. Properties typed as
 * other business objects store only the given object's ID and return a new wrapper built from the
 * stored reference. Static methods create and drop plans and build plan and applicant collections
 * from tables the data layer returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	/// <summary>
	/// 招聘计划的摘要说明。
	/// </summary>
	public class RecruitPlan
	{
		private Guid	m_id;

		/// <summary>
		/// The constructor does not touch the database, so an ID with no stored plan goes unnoticed
		/// here.
		/// </summary>
		public RecruitPlan( Guid ID )
		{
			m_id = ID;
		}
    
		public Guid ID
		{
			get { return m_id; }
		}

		public string Name
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetName(m_id);
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetName( m_id, value);
			}
		}

        public string CompanyCode
        {
            get
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetCompanyCode( m_id );
            }
        }

		public RecruitTarget RecruitTarget
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                // Each read builds a new RecruitTarget from the stored reference, so two reads
                // give two separate objects.
                return new RecruitTarget(db.GetRecruitTarget(m_id));
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				// Only value.ID is stored, and a null argument throws NullReferenceException
				// before any database call. The RecruitType, ExecuteDepartment and ExecutePerson
				// setters work the same way.
				db.SetRecruitTarget( m_id, value.ID);
			}
		}

        public RecruitType RecruitType
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return new RecruitType(db.GetRecruitType(m_id));
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetRecruitType( m_id, value.ID);
			}
		}

		public decimal Budget
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetBudget(m_id);
			}
			set
			{
				// Each set is written immediately for this plan's ID. Setting several properties
				// means several separate database calls, with nothing grouping them.
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetBudget( m_id, value);
			}
		}

		public string CoverArea
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetCoverArea(m_id);
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetCoverArea( m_id, value);
			}
		}

		public  Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department ExecuteDepartment
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return new  Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department(db.GetExecuteDepartment(m_id));
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetExecuteDepartment( m_id, value.ID);
			}
		}

		public  Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee ExecutePerson
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return new  Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(db.GetExecutePerson(m_id));
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetExecutePerson( m_id, value.ID);
			}
		}

		public DateTime StartDate
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetStartDate(m_id);
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetStartDate( m_id, value);
			}
		}

		public DateTime EndDate
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetEndDate(m_id);
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetEndDate( m_id, value);
			}
		}

		public string Remark
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetRemark(m_id);
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetRemark( m_id, value);
			}
		}
		public int SubmitStatus
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetSubmitStatus(m_id);
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetSubmitStatus( m_id, value);
			}
		}
		public DateTime PassDate
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return db.GetPassDate(m_id);
			}
			set
			{
				RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
				db.SetPassDate( m_id, value);
			}
		}


		/// <summary>
		/// Builds a fresh collection from the data layer's table on every read, so changes made
		/// elsewhere show up on the next access.
		/// </summary>
		public RecruitActivityCollection RecruitActivities
		{
			get
			{
				RecruitPlanDBInfo db = new RecruitPlanDBInfo();
				return new RecruitActivityCollection(db.GetRecruitActivities(m_id));
			}
		}
		/// <summary>
		/// Returns the Guid given back by RecruitPlanDBUpdate.Create. Pass it to the constructor to
		/// work with the new plan.
		/// </summary>
		public static Guid Create(string PlanName, float 		Budget, string CoverArea, Guid	ExecuteDeptID, 
									Guid ExecutePersonID, DateTime PlanStartDate, DateTime PlanEndDate, string Remark, string CompanyCode)
		{
			RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
			return db.Create(PlanName, Budget, CoverArea, ExecuteDeptID, ExecutePersonID, PlanStartDate, PlanEndDate, Remark, CompanyCode );

		}
		/// <summary>
		/// Removes the plan through the data layer. Existing RecruitPlan objects for that ID still
		/// hold the ID, and their next reads go to the database.
		/// </summary>
		public static void Drop(Guid ID)
		{
			RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
			db.Drop(ID);
		}

        /// <summary>
        /// Wraps the ID table from GetPlanIDs in a collection. The overload below passes the
        /// company code to GetPlanIDs instead.
        /// </summary>
        public static RecruitPlanCollection GetPlans()
        {
            RecruitPlanDBInfo db = new RecruitPlanDBInfo();
            DataTable dt = db.GetPlanIDs();
            return new RecruitPlanCollection(dt);
        }

        /// <summary>
        /// Runs the same GetApps query that the RealNum property uses, but for any plan ID.
        /// </summary>
        public static ApplicantCollection GetApps( Guid id )
        {
            RecruitPlanDBInfo db = new RecruitPlanDBInfo();
            DataTable dt = db.GetApps( id );
            return new ApplicantCollection( dt );
        }

        public static RecruitPlanCollection GetPlans( string CompanyCode)
        {
            RecruitPlanDBInfo db = new RecruitPlanDBInfo();
            DataTable dt = db.GetPlanIDs( CompanyCode );
            return new RecruitPlanCollection(dt);
        }

        /// <summary>
        /// 总招聘岗位
        /// </summary>
        public string RecruitPosition
        {
            get{
                return "";
            }
        }
        /// <summary>
        /// 计划招聘总人数
        /// </summary>
        public int PlanNum
        {
            get 
            {
                // Sums NeedingNumber over the units returned by GetAppUnits. For units needing 3
                // and 5 the result is 8; with no units it stays 0.
                int totalNeeded = 0;
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                DataTable dt = db.GetAppUnits( m_id );
                RecruitUnitCollection recruitUnits = new RecruitUnitCollection( dt );

                foreach ( RecruitUnit unit in recruitUnits )
                {
                   totalNeeded += unit.NeedingNumber;                                
                }

                return totalNeeded;
            }
        }
        /// <summary>
        /// 实际招聘总人数
        /// </summary>
        public int RealNum
        {
            get 
            {
                // Counts the applicants in the table GetApps returns, the same list the static
                // GetApps wraps.
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                DataTable dt = db.GetApps(m_id );
                return new ApplicantCollection( dt ).Count;
            }
        }

        /// <summary>
        /// Stored apart from Budget, through its own GetRealCost and SetRealCost calls.
        /// </summary>
        public decimal RealCost
        {
            get 
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetRealCost( m_id );
            }
            set 
            {
                RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
                db.SetRealCost( m_id, value );
            }
        }
        /// <summary>
        /// Uses its own data-layer methods, GetRealStartTime and SetRealStartTime, unlike
        /// RealStartDate below.
        /// </summary>
        public DateTime RealStartTime 
        {
            get 
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetRealStartTime( m_id );
            }
            set 
            {
                RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
                db.SetRealStartTime( m_id, value );
            }
        }
        /// <summary>
        /// Reads and writes the same stored value as StartDate, through GetStartDate and
        /// SetStartDate.
        /// </summary>
        public DateTime RealStartDate
        {
            get
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetStartDate(m_id);
            }
            set
            {
                RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
                db.SetStartDate(m_id, value);
            }
        }
        public DateTime RealEndTime 
        {
            get 
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetRealEndTime( m_id );
            }
            set 
            {
                RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
                db.SetRealEndTime( m_id, value);
            }
        }
        /// <summary>
        /// Shares GetEndDate and SetEndDate with EndDate, while RealEndTime above has its own
        /// methods.
        /// </summary>
        public DateTime RealEndDate
        {
            get
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetEndDate(m_id);
            }
            set
            {
                RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
                db.SetEndDate(m_id, value);
            }
        }

        public string SummaryMemo
        {
            get
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetSummaryMemo(m_id);
            }
            set
            {
                RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
                db.SetSummaryMemo(m_id, value);
            }
        }

        public string UpMean
        {
            get
            {
                RecruitPlanDBInfo db = new RecruitPlanDBInfo();
                return db.GetUpMean(m_id);
            }
            set
            {
                RecruitPlanDBUpdate db = new RecruitPlanDBUpdate();
                db.SetUpMean(m_id, value);
            }
        }

        /// <summary>
        /// Wraps whatever table GetRecruitSummarys returns for the code in a RecruitPlanCollection,
        /// the same collection type GetPlans returns.
        /// </summary>
        public static RecruitPlanCollection RecruitSummarys( string code )
        {
       		RecruitPlanDBInfo db = new RecruitPlanDBInfo();
		    return new RecruitPlanCollection( db.GetRecruitSummarys( code ) );

        }
	}
}
