/*
 * Represents one employee plan, identified only by its id, whose attributes are read and written
 * straight through the data-access layer on every property access; no other state is held. Getters
 * build a PlanDBInfo and setters a PlanDBUpdate, each keyed by the stored id. The static helpers
 * find a plan from an id or from an employee and period, and create new plans. They also resolve
 * which plan period covers a unit at a given time, copying expired periods forward until one
 * covers it.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.EvateSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	public class Plan
	{
		private Guid m_id;
		/// <summary>
		/// The id is not checked here; GetPlan is the entry point that turns Guid.Empty into null.
		/// </summary>
		public Plan(Guid id)
		{
			m_id = id;
		}

		public Guid ID
		{
			get
			{
				return m_id;
			}
		}
		
		public PlanPeriod PlanPeriod
		{
			get
			{
				// Related objects are built from ids fetched on each access, so two reads can
				// return different objects if the stored ids change in between.
				PlanDBInfo aDbo = new PlanDBInfo();
				PlanPeriod p = new PlanPeriod(aDbo.GetPlanPeriodID(m_id));
				return p;
			}
		}

		public Employee Employee
		{
			get
			{
				PlanDBInfo aDbo = new PlanDBInfo();
				Employee e = new Employee(aDbo.GetEmployeeID(m_id));
				return e;
			}	
		
		}
		
		public string ContentSelf
		{
			get
			{
				// Every read is a fresh database query, so reading a property twice costs two
				// queries and always reflects the latest stored value.
				PlanDBInfo aDbo = new PlanDBInfo();
				return aDbo.GetContentSelf(m_id);		
			}
			set
			{
				// The value is written at once; there is no pending state, so each assignment is
				// its own database update.
				PlanDBUpdate aDbu = new PlanDBUpdate();
			
				aDbu.SetContentSelf(m_id,value);				
			}
		}
		
		public string ContentTop
		{
			get
			{
				PlanDBInfo aDbo = new PlanDBInfo();
				return aDbo.GetContentTop(m_id);		
			}
			set
			{
				PlanDBUpdate aDbu = new PlanDBUpdate();
				
				aDbu.SetContentTop(m_id,value);
			}
		}
		
		public string WorkReal
		{
			get
			{
				PlanDBInfo aDbo = new PlanDBInfo();
				return aDbo.GetWorkReal(m_id);		
			}
			set
			{
				PlanDBUpdate aDbu = new PlanDBUpdate();
				
				aDbu.SetWorkReal(m_id,value);
			}
		}
		public string WorkSupply
		{
			get
			{
				PlanDBInfo aDbo = new PlanDBInfo();
				return aDbo.GetWorkSupply(m_id);		
			}
			set
			{
				PlanDBUpdate aDbu = new PlanDBUpdate();
				
				aDbu.SetWorkSupply(m_id,value);
			}
		}
		public string SuperiorMean
		{
			get
			{
				PlanDBInfo aDbo = new PlanDBInfo();
				return aDbo.GetSuperiorMean(m_id);		
			}
			set
			{
				PlanDBUpdate aDbu = new PlanDBUpdate();
				
				aDbu.SetSuperiorMean(m_id,value);
			}
		}
		
		public Employee Filler
		{
			get
			{
				PlanDBInfo aDbo = new PlanDBInfo();
				Employee e = new Employee(aDbo.GetFillerID(m_id));
				return e;
			}	
		}
		
		public DateTime LogTime
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}		
		
		public static Plan GetPlan(Guid id)
		{
			// An empty id yields null rather than a Plan that would fail on every property read.
			if(id == Guid.Empty)
			{
				return null;
			}
			return new Plan(id);
		}
		
		// 计划期与雇员找到个人计划id
		public static Plan GetPlan(Guid empid,Guid periodid)
		{
			PlanDBInfo aDbo = new PlanDBInfo();

			// Guid.Empty from the lookup means no plan exists for that employee in that period,
			// and the caller gets null.
			Guid result = aDbo.GetPlan(empid,periodid);
			if(result == Guid.Empty)
			{
				return null;
			}
			return new Plan(result);
		}

		//单位与考评时间找到考评期
		public static Guid GetPeriodID(Guid unitid,DateTime currenttime)
		{
			 
			PlanPeriodDBInfo aDbo = new PlanPeriodDBInfo();

			PlanPeriod p = PlanPeriod.GetPlanPeriod(aDbo.GetPeriod(unitid,currenttime)); 
			// When no period is found for the unit and time, Guid.Empty is returned instead of a
			// period id.
			if(p == null)
			{
				return Guid.Empty;
			}
			return GetRealPeriod(p.ID,currenttime);
		}	

		protected static Guid GetRealPeriod(Guid periodid,DateTime dt)
		{
			// Walks forward from a period until one covers dt. If dt is after EndTime, a
			// ProcessOnly period ends the search with Guid.Empty; otherwise CopyPeriod supplies
			// the next period id and the loop checks that one. Because the test is strict, a dt
			// equal to EndTime still counts as inside the period.
			while(periodid != Guid.Empty)
			{
				PlanPeriod ppp = PlanPeriod.GetPlanPeriod(periodid);
				if(dt > ppp.EndTime)
				{
					if((int)ppp.Status == (int)PlanPeriodStatus.ProcessOnly)
						return Guid.Empty;
					else 
						periodid = PlanPeriod.CopyPeriod(ppp);
				}
				else
				{
					return periodid;
				}
			}
			return Guid.Empty;
		}
		
		public static Guid AddPlan(Guid periodid,Guid empid,Guid fillerid)
		{
			PlanDBUpdate aDbu = new PlanDBUpdate();
			// Returns the id that CreatePlan produces for the new plan; wrap it with GetPlan to
			// get a Plan object.
			return aDbu.CreatePlan(periodid,empid,fillerid);
		}
	}
}
