/*
 * Gives a position requirement, known only by its Guid, properties backed directly by the
 * database. Each getter creates a PositionRequirementUnitDBInfo and reads one value for the ID,
 * and each setter creates a PositionRequirementUnitDBUpdate and writes at once. Nothing is cached:
 * every read is a fresh query, two reads may differ, and there is no separate save step. Static
 * methods run list queries and wrap their results in PositionRequirementUnitCollection, while
 * Create and Drop add and remove rows.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{

	public class PositionRequirementUnit
	{
		private Guid m_id;

		/// <summary>
		/// Stores the ID without checking that a row exists; a wrong ID shows up only when a
		/// property is read.
		/// </summary>
		public PositionRequirementUnit(Guid ID)
		{
			m_id = ID;
		}

		public Guid ID
		{
			get {return m_id;}
		}

		public Position Position
		{
			// Each read builds a new Position from the value returned for this unit, so repeated
			// reads give distinct objects.
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return new Position(info.GetPosition(m_id));
			}
			// Only value.ID is stored; a null value throws NullReferenceException before any
			// write.
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetPosition(m_id, value.ID);
			}
		}

		public string PositionName
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetPositionName(m_id);
			}
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetPositionName(m_id, value);
			}
		}

		/// <summary>
		/// AppID, BelongApplication and RequirementType have no setter in this class.
		/// </summary>
		public Guid AppID
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetAppID(m_id);
			}
		}

		public Department Department
		{
			// Like Position, builds a new Department from the stored value on every read.
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return new Department(info.GetDepartment(m_id));
			}
			// Stores only the department's ID; a null value throws before any write.
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetDepartment(m_id, value.ID);
			}
		}

		public string Reason
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetReason(m_id);
			}
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetReason(m_id, value);
			}
		}

		public string PositionDescription
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetPositionDescription(m_id);
			}
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetPositionDescription(m_id, value);
			}
		}

		public int NeedingPersonNumber
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetNeedingPersonNumber(m_id);
			}
			// Written straight to the data layer with no range check here, so zero or negative
			// counts pass through unchanged.
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetNeedingPersonNumber(m_id, value);
			}
		}

		public DateTime EnableDate
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetEnableDate(m_id);
			}
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetEnableDate(m_id, value);
			}
		}

		public int Status
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetStatus(m_id);
			}
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetStatus(m_id, value);
			}
		}

		public int ConfirmStatus
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetConfirmStatus(m_id);
			}
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetConfirmStatus(m_id, value);
			}
		}

		public RequirementApplication BelongApplication
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				// A new RequirementApplication is built on each read from the value stored for
				// this unit.
				return new RequirementApplication(info.GetBelongApplication(m_id));
			}
		}

		public int RequirementType
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetRequirementType(m_id);
			}
		}

		public int UpdateLog
		{
			get
			{
				PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
				return info.GetUpdateLog(m_id);
			}
			set
			{
				PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
				update.SetUpdateLog(m_id, value);
			}
		}

		/// <summary>
		/// The GetUnits, GetTempUnits, GetNeedSettingUnits and GetTotalUnit methods differ only in
		/// the filter passed to PositionRequirementUnitDBInfo; each wraps the raw result in a new
		/// collection.
		/// </summary>
		public static PositionRequirementUnitCollection GetUnits()
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetUnits());
		}

		public static PositionRequirementUnitCollection GetUnits(Guid ID)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetUnits(ID));
		}

		public static PositionRequirementUnitCollection GetUnits(int RequirementType)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetUnits(RequirementType));
		}

		public static PositionRequirementUnitCollection GetTempUnits(string CompanyCode, int AppType)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetTempUnits(CompanyCode, AppType));
		}

		public static PositionRequirementUnitCollection GetNeedSettingUnits(string CompanyCode)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetNeedSettingUnits(CompanyCode));
		}

		public static PositionRequirementUnitCollection GetTempUnits(string CompanyCode, int AppType, int ConfirmStatus)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetTempUnits(CompanyCode, AppType, ConfirmStatus));
		}

		public static PositionRequirementUnitCollection GetTempUnits(Guid deptPositionId, int AppType, int ConfirmStatus)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetTempUnits(deptPositionId, AppType, ConfirmStatus));
		}

		public static PositionRequirementUnitCollection GetTotalUnit(Guid NoticeID)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			return new PositionRequirementUnitCollection(info.GetTotalUnit(NoticeID));
		}

		/// <summary>
		/// Inserts through the data layer and returns the Guid it reports, which can be passed to
		/// the constructor to work with the new unit.
		/// </summary>
		public static Guid Create(Guid RequirementApplication_ID, Guid Dept_ID, Guid Position_ID, string Position_Name, string Reason, string PositionDescription, int NeedingPersonNumber, int RequirementType, DateTime EnableDate)
		{
			PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
			return update.Create(RequirementApplication_ID, Dept_ID, Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber, RequirementType, EnableDate);
		}

		public void Drop()
		{
			PositionRequirementUnitDBUpdate update = new PositionRequirementUnitDBUpdate();
			// Removes the row for m_id; the object keeps its ID, so later property access queries
			// a row that is gone.
			update.Drop(m_id);
		}

		public static bool HasPositionID(Guid AppID, Guid DeptID, Guid PosID)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			// The data layer returns a number and any nonzero value counts as a match: 2 gives
			// true, 0 gives false.
			return info.HasPositionID(AppID, DeptID, PosID) != 0;
		}

		public static bool HasPositionName(Guid AppID, Guid DeptID, string PosName)
		{
			PositionRequirementUnitDBInfo info = new PositionRequirementUnitDBInfo();
			// Same rule as HasPositionID, with PosName in place of the position ID.
			return info.HasPositionName(AppID, DeptID, PosName) != 0;
		}
	}
}
