/*
 * Wraps a single recruit unit record, identified only by its Guid, and turns each property get or
 * set into a read or write of one field through a new RecruitUnitDBInfo or RecruitUnitDBUpdate
 * object. The instance keeps no field values, so every read goes back to the data layer by id and
 * every set writes at once. Static members create units and run list queries, wrapping the
 * returned DataTables into RecruitUnitCollection or PositionCollection objects. The last three
 * methods send SQL straight through DbInfo, filtering RC_RecruitUnit rows by activity and by the
 * IsCopy flag.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
 
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	public class RecruitUnit
	{
		/// <summary>
		/// The only state the object holds; it is set once in the constructor and never changed,
		/// and every property uses it as the key.
		/// </summary>
		private System.Guid m_id;

		/// <summary>
		/// Only the id is stored; nothing checks that a matching row exists until a property is
		/// read or written.
		/// </summary>
		public RecruitUnit(System.Guid ID)
		{
			m_id = ID;
		}

		public System.Guid ID 
		{
			get {return m_id;}
		}

		/// <summary>
		/// Takes two steps: it reads the department id through the Department getter, then asks
		/// that new Department object for its Company.
		/// </summary>
		public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Company Company
		{
			get 
			{
				return this.Department.Company;
			}
		}

		/// <summary>
		/// The getter builds a new Department on every call, so two reads give two separate
		/// objects; the setter stores only value.ID, so a null value throws before anything is
		/// written.
		/// </summary>
		public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department Department
		{
			get
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department(dbInfo.GetDept_ID(m_id));
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetDept_ID(m_id, value.ID);;
			}
		}

		public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position Position
		{
			get
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(dbInfo.GetPosition_ID(m_id)); 
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetPosition_ID(m_id, value.ID);
			}
		}
		/// <summary>
		/// Read-only; it reads the stored position id, builds a Position, then follows Job to
		/// Category, so it costs one more lookup per step than Position alone.
		/// </summary>
		public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobCategory PositionCategory
		{
			get
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position _position=new Position(dbInfo.GetPosition_ID(m_id));
				return _position.Job.Category;
			}
		}

		public string WorkArea
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetWorkArea(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetWorkArea(m_id, value);
			}
		}

		/// <summary>
		/// As with Department, only the target's ID is written, and each read builds a new
		/// RecruitTarget from the stored id.
		/// </summary>
		public RecruitTarget RecruitTarget
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				RecruitTarget recruitTarget = new RecruitTarget(dbInfo.GetRecuitTarget(m_id));
				return recruitTarget;
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetRecuitTarget(m_id,value.ID);
			}
		}

		public System.DateTime ValidDate
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetValidDate(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetValidDate(m_id, value);
			}
		}

		public string PositionDescription
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetPositionDescription(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetPositionDescription(m_id, value);
			}
		}

		/// <summary>
		/// Reads and writes the value through GetPositionDuty and SetPositionDuty.
		/// </summary>
		public string PositonDuty
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetPositionDuty(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetPositionDuty(m_id, value);
			}
		}

		public bool AnnouceStatus
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetAnnouceStatus(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetAnnouceStatus(m_id, value);
			}
		}

		/// <summary>
		/// Stored and returned as a plain int; the static list methods below take the same int form
		/// as their EnableStatus filter.
		/// </summary>
		public int EnableStatus
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetEnableStatus(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetEnableStatus(m_id, value);
			}
		}

		public System.DateTime AnnouceDate
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetAnnouceDate(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetAnnouceDate(m_id, value);
			}
		}

		/// <summary>
		/// Enum.ToObject does not check that the stored int matches a declared member, so an
		/// unmatched number still comes back as a RecruitUnitType holding that number; the setter
		/// casts back to int, so a value read and written again is kept unchanged.
		/// </summary>
		public RecruitUnitType RecruitUnitType
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return (RecruitUnitType)System.Enum.ToObject(typeof(RecruitUnitType),dbInfo.GetRecruitUnitType(m_id));
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetRecruitUnitType(m_id, (int)value);
			}
		}

		public int NeedingNumber
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return dbInfo.GetNeedingNumber(m_id);
			}
			set
			{
				RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
				dbUpdate.SetNeedingNumber(m_id, value);
			}
		}

		/// <summary>
		/// Read-only here; the activity id is passed in when the unit is made through Create.
		/// </summary>
		public RecruitActivity RecruitActivity
		{
			get 
			{
				RecruitUnitDBInfo dbInfo = new RecruitUnitDBInfo();
				return new RecruitActivity(dbInfo.GetRecruitActivity_ID(m_id));
			}
		}

		#region public 方法
		/// <summary>
		/// Passes every field to the data layer in one call and returns the id of the new record;
		/// build a RecruitUnit from that id to use the properties. The type arrives here as an int,
		/// not as the enum the property uses.
		/// </summary>
		public static System.Guid Create(System.Guid RecruitActivity_ID,System.Guid Dept_ID,System.Guid Position_ID,string WorkArea,System.DateTime ValidDate,string PositionDescription,string PositionDuty,int RecruitUnitType,int NeedingNumber,string CompanyCode)
		{
			RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
			System.Guid id = dbUpdate.Create(RecruitActivity_ID,Dept_ID,Position_ID,WorkArea,ValidDate,PositionDescription,PositionDuty,RecruitUnitType,NeedingNumber,CompanyCode);
      
			return id;
		}

		/// <summary>
		/// The object keeps m_id after this call, so any later property use still targets the id
		/// that was passed to Drop.
		/// </summary>
		public void Drop()
		{
			RecruitUnitDBUpdate dbUpdate = new RecruitUnitDBUpdate();
			dbUpdate.Drop(m_id);
		}

		/// <summary>
		/// The DataTable returned for the given id is handed unchanged to the collection
		/// constructor.
		/// </summary>
		public static RecruitUnitCollection GetUnits(Guid ID) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			DataTable unitsTable = dbinfo.GetUnits(ID);
			RecruitUnitCollection units = new RecruitUnitCollection(unitsTable);
			return units;
		}

		public static RecruitUnitCollection GetInnerUnits(int EnableStatus) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			RecruitUnitCollection units = new RecruitUnitCollection(dbinfo.GetInnerUnits(EnableStatus));
			return units;
		}

		public static RecruitUnitCollection GetOutsideUnits(int EnableStatus) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			RecruitUnitCollection units = new RecruitUnitCollection(dbinfo.GetOutsideUnits(EnableStatus));
			return units;
		}

		public static RecruitUnitCollection GetUnits() 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			RecruitUnitCollection units = new RecruitUnitCollection(dbinfo.GetUnits());
			return units;
		}

		public static RecruitUnitCollection GetUnits(string CompanyCode) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			RecruitUnitCollection units = new RecruitUnitCollection(dbinfo.GetUnits(CompanyCode));
			return units;
		}

		public static RecruitUnitCollection GetUnits(string CompanyCode, int EnableStatus) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			RecruitUnitCollection units = new RecruitUnitCollection(dbinfo.GetUnits(CompanyCode,EnableStatus));
			return units;
		}

		/// <summary>
		/// Returns positions rather than units, using the same company code and status filters as
		/// the GetUnits overload above.
		/// </summary>
		public static PositionCollection GetPositions(string CompanyCode, int EnableStatus) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			PositionCollection positions = new PositionCollection(dbinfo.GetPositions(CompanyCode,EnableStatus));
			return positions;
		}

		public static PositionCollection GetPositionsOuter(string CompanyCode, int EnableStatus) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			PositionCollection positions = new PositionCollection(dbinfo.GetPositionsOuter(CompanyCode,EnableStatus));
			return positions;
		}

		public static RecruitUnitCollection GetUnits(int EnableStatus) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			RecruitUnitCollection units = new RecruitUnitCollection(dbinfo.GetUnits(EnableStatus));
			return units;
		}

		public static PositionCollection GetPositions(int EnableStatus) 
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			PositionCollection positions = new PositionCollection(dbinfo.GetPositions(EnableStatus));
			return positions;
		}

		/// <summary>
		/// Any count other than zero, negative values included, gives true: a count of 0 returns
		/// false, and a count of 2 returns true.
		/// </summary>
		public static bool HasUnit(System.Guid ActID,System.Guid PosID)
		{
			bool hasUnit = true;
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			if(dbinfo.HasUnit(ActID,PosID) == 0)
			{
				hasUnit = false;
			}
			return hasUnit;
		}

		/// <summary>
		/// Returns the DataSet from the data layer without reading or changing it.
		/// </summary>
		public static System.Data.DataSet GetInfo()
		{
			RecruitUnitDBInfo dbinfo = new RecruitUnitDBInfo();
			DataSet ds = dbinfo.GetInfo();
			return ds;
		}

		/// <summary>
		/// 根据单位职位ID返回招聘活动ID
		/// </summary>
		/// <param name="id">单位职位ID</param>
		/// <returns>招聘活动ID</returns>
		public static System.Guid GetActivityID(Guid id)
		{
			// TOP 1 limits the result to at most one row; the ? marker is filled from the single
			// parameter built below.
			string sql = @"
							SELECT TOP 1 RecruitActivity_ID
								FROM RC_RecruitUnit
									WHERE ID = ?
						";
			object activityId = new DbInfo().RunScalarCommand(sql,
				DbUtils.MakeGuidInParam("@ID", id)
				);
			// The scalar object from the query is turned into a Guid by DbUtils.GetGuidValue.
			return DbUtils.GetGuidValue(activityId);
		}

		/// <summary>
		/// 通过业务模块Guid取得单位Guid
		/// </summary>
		/// <param name="activityId">业务模块Guid</param>
		/// <returns>单位Guid表</returns>
		public static DataTable GetRecruitUnit(Guid activityId)
		{
			// IsCopy = 0 keeps only non-copy rows, and ORDER BY CreateDate lists them oldest
			// first.
			string sql = @"
							SELECT ID
								FROM RC_RecruitUnit
									WHERE RecruitActivity_ID = ?
										AND IsCopy = 0
											ORDER BY CreateDate
						";

			DataTable dt;

			// The table is filled through the out parameter and returned just as RunSelectCommand
			// leaves it.
			new DbInfo().RunSelectCommand(
				sql,
				out dt,
				DbUtils.MakeGuidInParam("@RecruitActivity_ID", activityId)
				);

			return dt;
		}

		/// <summary>
		/// 通过业务模块Guid取得单位全部信息
		/// </summary>
		/// <param name="activityId">业务模块Guid</param>
		/// <returns>单位信息表</returns>
		public static DataTable GetRecruitAllUnit(Guid activityId)
		{
			// Uses the same filter and order as GetRecruitUnit but selects every column, so its
			// rows come back in the same order as that method's ids.
			string sql = @"
							SELECT *
								FROM RC_RecruitUnit
									WHERE RecruitActivity_ID = ?
										AND IsCopy = 0
											ORDER BY CreateDate
						";

			DataTable dt;

			new DbInfo().RunSelectCommand(
				sql,
				out dt,
				DbUtils.MakeGuidInParam("@RecruitActivity_ID", activityId)
				);

			return dt;
		}

		/// <summary>
		/// 通过业务模块Guid取得单位Guid
		/// </summary>
		/// <param name="activityId">业务模块Guid</param>
		/// <returns>单位Guid表</returns>
		public static DataTable GetRecruitUnitCopy(Guid activityId)
		{
			// Differs from GetRecruitUnit only in IsCopy = 1, so it returns the copy rows for the
			// activity, ordered oldest first.
			string sql = @"
							SELECT ID
								FROM RC_RecruitUnit
									WHERE RecruitActivity_ID = ?
										AND IsCopy = 1
											ORDER BY CreateDate
						";

			DataTable dt;

			new DbInfo().RunSelectCommand(
				sql,
				out dt,
				DbUtils.MakeGuidInParam("@RecruitActivity_ID", activityId)
				);

			return dt;
		}
		#endregion
	}
}
