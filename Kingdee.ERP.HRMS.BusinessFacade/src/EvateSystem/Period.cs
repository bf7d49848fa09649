/*
 * Represents one period by its Guid, holding nothing else. Every property except ID calls PeriodDB
 * with that id on each read, so a value can differ between reads. Static helpers find a team's
 * period for a date, list all of a team's periods, and turn a status into a localized label.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	public class Period
	{
		private Guid m_id;
		
		public Period(Guid id)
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
		
		public int Index
		{
			get
			{
				return  Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetIndex(this.m_id);
			}
		}

        
        public DateTime BeginTime
		{
			get
			{
				
				return Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetBeginTime(this.m_id);
			}
		}

		public DateTime EndTime
		{
			get
			{
				
				return Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetEndTime(this.m_id);
			}
		}

		public TimeSpan TimeSpan
		{
			get
			{				
				return Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetTimeSpan(this.m_id);
			}
		}

		public FillMode TargetType
		{
			get
			{				
				short f = Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetTargetType(this.m_id);
				// Enum.ToObject does not check that the stored short matches a defined FillMode
				// member, so an unknown code becomes an undefined enum value rather than an
				// exception.
				return (FillMode) System.Enum.ToObject(typeof(FillMode), f);
				
			}
		}

		public PeriodStatus Status
		{
			get
			{
				short status = Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetStatus(this.m_id);
				return (PeriodStatus) System.Enum.ToObject(typeof(PeriodStatus), status);
			}
		}

        /// <summary>
        /// GetPeriod  根据班组和时间取所属周期
        /// </summary>
		public static Period GetPeriod(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Team team, DateTime date)
		{
                Guid id = Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetPeriod(team.ID, date);
				// The id from PeriodDB is wrapped without any lookup; the database is only read
				// when a property is accessed.
				return new Period(id);			
		}

        /// <summary>
        /// 班组的周期列表
        /// </summary>
		public static PeriodCollection GetPeriodList(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Team team)
		{
			System.Data.DataTable dt = Kingdee.ERP.HRMS.DataAccess.EvSystemDB.PeriodDB.GetPeriodList(team.ID);
			return new PeriodCollection(dt);
		}

        /// <summary>
        /// 周期状态
        /// </summary>
        public static string ConvertPeriodStatus(PeriodStatus status)
        {
            if(status == PeriodStatus.Completed)
            {
                return Common.HRResource.GetResource( "已完成", "009004025414" );
            }
            else if(status == PeriodStatus.Inactive)
            {
                return Common.HRResource.GetResource( "未启动", "009004027481" );
            }
            else if(status == PeriodStatus.Running)
            {
                return Common.HRResource.GetResource( "进行中", "009004027126" );
            }
            // Any status other than these three gives an empty string.
            return "";
        }
	}
}
