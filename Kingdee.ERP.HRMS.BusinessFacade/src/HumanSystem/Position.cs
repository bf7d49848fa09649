/*
 * Wraps one organisational position record and the position-wide queries built around it. An
 * instance keeps the id and a PositionDB loaded for that id. Most read-only properties forward to
 * that object, while a few build SQL against ORG_Position, ORG_Position_Employee and related
 * tables on every read. Static members hand creation, update, quash and HR-plan writes to
 * PositionDB or PositionDBUpdate, and answer lookups that need no instance. The headcount checks
 * test GetPositionSettingsProperty rows and return an empty string when a change is allowed, or
 * localized message text otherwise; CopyPositionDescription chains five copy helpers to clone one
 * position's description data onto another.
 */
using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Webservice;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 职位
	/// </summary>
	public class Position
	{
		/// <summary>
		/// 职位标识
		/// </summary>
		protected Guid m_id;
		/// <summary>
		/// Loaded once in the constructor for the same id, and most read-only properties forward to
		/// it. SetJobID and the ChangeHighUp pair are the instance writes that go through this
		/// field. Other writers call static PositionDB methods or build a fresh PositionDB instead.
		/// </summary>
		private PositionDB m_positionDB;
		/// <summary>
		/// 职位构造函数
		/// </summary>
		/// <param name="id">标识</param>
		public Position(Guid id)
		{
			// No existence or deletion check happens here, so an id with no row still yields an
			// object. IsExist is the separate test for a live position.
			m_positionDB = new PositionDB(id);
			m_id = id;
		}

		/// <summary>
		/// GetPosition
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static Position GetPosition(Guid id)
		{
			// Returns a new instance on every call; nothing is cached or shared between callers.
			return new Position(id);
		}

		/// <summary>
		/// 职位标识
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}

		/// <summary>
		/// 职位名称
		/// </summary>
		public string Name
		{
			get
			{
				return m_positionDB.Name;
			}
		}

        public string FullName
        {
            get
            {
                // Joins the unit path and the position name with a slash. For example, unit full
                // name "HQ/Finance" and name "Clerk" give "HQ/Finance/Clerk". When OrgUnitFullName
                // is empty, the result starts with the slash.
                return OrgUnitFullName + "/" + Name;
            }
        }
        public string OrgUnitFullName
        {
            get
            {
                string unitFullName = "";
                // Runs on every read. It joins the position to its unit by UnitID and reads the
                // unit's FullName, with the id inlined as Guid text rather than bound as a
                // parameter.
                string orgSql = @"Select B.FullName 
							From Org_position A Inner Join Org_Unit B On A.UnitID=B.ID 
								Where A.ID='" + m_id.ToString() + "'";
                unitFullName = DbUtils.GetStringValue(DbUtils.RunScalarCommand(orgSql), "");
                return unitFullName;
            }
        }

		/// <summary>
		/// 编码
		/// </summary>
		public string Code
		{
			get
			{
				return m_positionDB.Code;
			}
		}

		/// <summary>
		/// 编制数
		/// </summary>
		public int Number
		{
			get
			{
				return m_positionDB.Number;
			}
			set
			{
				// The setter writes by id through the static PositionDB.SetNumber, not through
				// m_positionDB. The getter on this instance keeps reading the object loaded at
				// construction.
				PositionDB.SetNumber(m_id, value);
			}
		}

        /// <summary>
        /// 是否允许在编人数超过编制
        /// </summary>
        public int IsAllowExceed
        {
            get
            {
                // An int flag. The headcount checks below treat 1 as permission to exceed the
                // headcount, and they skip their limit test when they see it.
                return m_positionDB.IsAllowExceed;
            }
        }

		/// <summary>
		/// 职位自编码
		/// </summary>
		public string PositionSelfCode
		{
			get
			{
				return m_positionDB.PositionSelfCode;
			}
		}

        /// <summary>
        /// 职位类别
        /// </summary>
        public string PositionTypeID
        {
            get
            {
                return m_positionDB.PositionTypeID;
            }
        }
        /// <summary>
        /// 职位类别
        /// </summary>
        public string PositionTypeName
        {
            get
            {
                return m_positionDB.PositionTypeName;
            }
        }

		/// <summary>
		/// 临时编制数
		/// </summary>
		public int RepNumber
		{
			get
			{
				return m_positionDB.RepNumber;
			}
		}

		/// <summary>
		/// 组织单元标识
		/// </summary>
		public Guid OrgUnitID
		{
			get
			{
				return m_positionDB.UnitID;
			}
		}

		/// <summary>
		/// 组织单元对象
		/// </summary>
		public OrganizationalUnit OrganizationalUnit
		{
			get
			{
				// Builds the unit object from the stored UnitID on every read. Company below
				// depends on the concrete type that GetOrganizationalUnit returns.
				Guid unitID = m_positionDB.UnitID;
				return OrganizationalUnit.GetOrganizationalUnit(unitID);
			}
		}
		
		/// <summary>
		/// 直接上级职位
		/// </summary>
		public Position HigherUp
		{
			get
			{
				// A parent of Guid.Empty marks a top-level position, which is reported as null.
				// Otherwise a new Position is built for the parent without checking that it
				// exists.
				Guid parentID = m_positionDB.ParentID;
				if (parentID != Guid.Empty)
				{
					return new Position(parentID);
				}

				return null;
			}
		}

		/// <summary>
		/// 直接下级职位
		/// </summary>
		public PositionCollection NextPositions
		{
			get
			{
				// Wraps the id table from PositionDB in a PositionCollection. NextPositions2
				// queries the children directly instead.
				DataTable positionIDs = m_positionDB.NextPositionIDs;
				return new PositionCollection(positionIDs);
			}
		}

		public DataTable NextPositions2
		{
			get
			{
				// Children are positions whose ParentID is this id and that are not deleted. They
				// are ordered by their unit's ordercode and then by their own code, and the left
				// join keeps children whose unit row is missing.
				string cmdText = "SELECT org_position.ID,org_position.Name FROM ORG_Position left join org_unit on org_position.unitid=org_unit.id WHERE (org_position.ParentID = ?) and org_position.isdelete=0 order by org_unit.ordercode,org_position.code";
				DbInfo dbInfo = new DbInfo();
				DataTable dtb;
				// The single ? marker is filled by the one Guid parameter. DbInfo runs the select
				// and hands the table back through the out argument.
				dbInfo.RunSelectCommand(cmdText,out dtb,new IDbDataParameter[]{DbUtils.MakeGuidInParam("id",this.ID)});
				return dtb;
			}
		}
		/// <summary>
		/// 获取岗位名称
		/// </summary>
		public string JobName
		{
			get
			{
				// Queries Org_Job on every read through GetJobName.
				return GetJobName(m_id);
			}
		}

		/// <summary>
		/// 在编职员和兼职职员中与当前职位具有任职关系的职员列表
		/// </summary>
		/// <param name="pid"></param>
		/// <returns></returns>
		public DataTable GetHolders(Guid pid)
		{
			string sql;
			DataTable dtb = null;
			// Reads by the pid argument, not by this instance's id. Keeps employees with status 1
			// on primary assignments (IsPrimary = 1) that carry no temporary transfer type, in the
			// assignment's index_ order.
			sql = "SELECT EM_ID as ID, Name FROM ORG_Position_Employee as a join hm_employees as b on a.emid=b.em_id where b.status=1 and a.IsPrimary = 1 and a.temptransfertype is null and PositionID=? order by a.index_";
			DbUtils.RunSelectCommand(sql, Isolation.Default, out dtb,
				DbUtils.MakeGuidInParam("id", pid));
			return dtb;
		}

		/// <summary>
		/// 获取兼岗职员和在编员工中与当前职位具有兼任关系的职员列表
		/// </summary>
		/// <param name="pid"></param>
		/// <returns></returns>
		public DataTable GetInNumberOwners(Guid pid)
		{
			// Keeps rows flagged IsInludedInPositionSetting = 1 whatever their IsPrimary or
			// transfer type, so primary, part-time and seconded rows all count when flagged. Only
			// status 1 employees are returned, ordered by index_. Like the other getters here, it
			// uses pid rather than the instance id.
			string sql = @"SELECT EmID as ID, Name 
						FROM ORG_Position_Employee as a 
							join hm_employees as b on a.emid=b.em_id                           
                            where b.status=1 and a.IsInludedInPositionSetting=1 and 
									 (a.PositionID = ?) order by a.index_";
			DataTable dtb;
			DbUtils.RunSelectCommand(sql, Isolation.Default, out dtb,DbUtils.MakeGuidInParam("id",pid));
			return dtb;
		}

		/// <summary>
		/// 获取兼职职员中与当前职位具有兼任关系的职员列表
		/// </summary>
		/// <param name="pid"></param>
		/// <returns></returns>
		public DataTable GetParttimers(Guid pid)
		{
			// The IsPrimary = 0 counterpart of GetHolders: part-time assignments with no transfer
			// type, held by status 1 employees.
			string sql = "SELECT EM_ID as ID, Name FROM ORG_Position_Employee as a join hm_employees as b on a.emid=b.em_id where b.status=1 and a.IsPrimary = 0 and a.temptransfertype is null and PositionID=? order by a.index_";
			DataTable dtb;
			DbUtils.RunSelectCommand(sql, Isolation.Default, out dtb,DbUtils.MakeGuidInParam("id",pid));
			return dtb;
		}

		/// <summary>
		/// 获取职位中的借调调入人员
		/// </summary>
		/// <param name="pid"></param>
		/// <returns></returns>
		public DataTable GetTransferInOwners(Guid pid)
		{
			// temptransfertype = 1 selects the seconded-in rows. There is no status filter, and
			// the left join keeps assignment rows without a matching employee, giving them a null
			// ID and Name.
			string sql = @"select b.EM_ID as ID, Name from org_position_employee a 
                    left join hm_employees b on a.emid=b.em_id 
					where a.positionid=? and a.temptransfertype=1";
			DataTable dtb;
			DbUtils.RunSelectCommand(sql, Isolation.Default, out dtb,DbUtils.MakeGuidInParam("id",pid));
			return dtb;
		}

		/// <summary>
		/// 获取职位中的借调调出人员
		/// </summary>
		/// <param name="pid"></param>
		/// <returns></returns>
		public DataTable GetTransferOutOwners(Guid pid)
		{
			// Same shape as GetTransferInOwners, but with temptransfertype = 0 for the
			// seconded-out rows.
			string sql = @"select b.EM_ID as ID, Name from org_position_employee a 
                    left join hm_employees b on a.emid=b.em_id 
					where a.positionid=? and a.temptransfertype=0";
			DataTable dtb;
			DbUtils.RunSelectCommand(sql, Isolation.Default, out dtb,DbUtils.MakeGuidInParam("id",pid));
			return dtb;
		}

		/// <summary>
		/// 在编職員和借調調入人員中與當前職位具有任職關係的職員列表
		/// </summary>
		/// <param name="pid"></param>
		/// <returns></returns>
		public DataTable GetHigherUps(Guid pid)
		{
			string sql;
			DataTable dtb;
			// Both labels are wrapped in square brackets here and spliced into the SQL text, so
			// they become string literals inside the CASE below.
			string strCC = "[" +
				 HRResource.GetResource("借调调出", "009004027357") + "]";
			string strRB = "[" +
				 HRResource.GetResource("借调调入", "009004027358") + "]";



			// Appends the bracketed label to the name by transfer type. With Name "A", type 0
			// gives "A" + strCC and type 1 gives "A" + strRB, while NULL falls to ELSE '' and
			// keeps the plain name. The IN subquery keeps only employees who hold a primary
			// assignment on some position, not necessarily this one.
			sql = @"SELECT b.EM_ID as EmployeeID, (b.Name + 
					(case a.temptransfertype 
					when 0 THEN '" + strCC + @"' WHEN 1 THEN '" + strRB + @"' 
					ELSE '' 
					END)) as EmployeeName,a.temptransfertype,a.IsPrimary as IsPrimary FROM ORG_Position_Employee as a join hm_employees as b on a.emid=b.em_id where b.status=1 and a.PositionID=? and a.emid in (select emid from ORG_Position_Employee where IsPrimary = 1)  order by a.index_";

			DbUtils.RunSelectCommand(sql, Isolation.Default, out dtb,DbUtils.MakeGuidInParam("id",pid));
			return dtb;

		}

		/// <summary>
		/// 获取直接上级职位的职员对象数组
		/// </summary>
		public HigherUpInfo[] GetHigherUpList(Guid pid)
		{
			DataTable dtb = null;
			HigherUpInfo[] higherUp;
			// Each row of GetHigherUps becomes one array element, in the same order; an empty
			// result gives a zero-length array.
			dtb = GetHigherUps(pid);
			int count;
			count = dtb.Rows.Count;
			higherUp = new HigherUpInfo[count];

			// HigherUpInfo is assigned through the array element, so it must be a struct. A NULL
			// transfer type becomes an empty string; IsPrimary (int 1/0) is read as DbUtils reads a flag.
			for (int i = 0; i < count; i++)
			{
				// The direct cast requires EmployeeID to be a non-null Guid in every row.
				higherUp[i].EmployeeID = (Guid)dtb.Rows[i]["EmployeeID"];
				higherUp[i].EmployeeName = dtb.Rows[i]["EmployeeName"].ToString();
				higherUp[i].IsPrimary = DbUtils.GetBooleanValue(dtb.Rows[i]["IsPrimary"]);
				higherUp[i].TempTransferType = dtb.Rows[i]["temptransfertype"].ToString();
			}

			return higherUp;
		}

		public static int GetInUnitPrincipalCount(Guid pid)
		{
			string sql;
			object principalCount;
			// Counts live principal positions in the same unit as pid, including pid itself when
			// it is a principal. If pid has no row, the subquery yields NULL, the comparison
			// matches nothing and the count is 0.
			sql = "select count(*) from org_position where isdelete=0 and isPrincipal=1 and unitid=(select unitid from org_position where id=?)";
			principalCount = DbUtils.RunScalarCommand(sql
				, Isolation.Default,DbUtils.MakeGuidInParam("",pid));
			// COUNT(*) always returns one numeric value, so parsing its text gives the int.
			return int.Parse(principalCount.ToString());
		}

		/// <summary>
		/// 直接下级职位的个数
		/// </summary>
		public int NextPositionNum
		{
			get
			{
				return m_positionDB.NextPositionNum;
			}
		}

		/// <summary>
		/// 直接下级职位
		/// </summary>
		public PositionCollection SubPositions
		{
			get
			{
				// Same wrapping as NextPositions, but over PositionDB.SubPositionIDs.
				DataTable positionIDs = m_positionDB.SubPositionIDs;
				return new PositionCollection(positionIDs);
			}
		}

		/// <summary>
		/// 直接下级职位的个数
		/// </summary>
		public int SubPositionNum
		{
			get
			{
				return m_positionDB.SubPositionNum;
			}
		}

		/// <summary>
		/// 岗位
		/// </summary>
		public Job Job
		{
			get
			{
				// Guid.Empty means no job is assigned and is reported as null. HasJob below runs
				// the same test without building a Job.
				Guid jobID = m_positionDB.JobID;
				if (jobID == Guid.Empty) 
				{
					return null;
				}

				return new Job(jobID);
			}
		}

		/// <summary>
		/// 是否有岗位
		/// </summary>
		public bool HasJob
		{
			get
			{
				Guid jobID = m_positionDB.JobID;
				if (jobID == Guid.Empty)
				{
					return false;
				}

				return true;
			}
		}
		
		/// <summary>
		/// 职位关联的异动流程的员工
		/// </summary>
		public EmployeeCollection InRedeployWorkflowOwnerIDs
		{
			get
			{
				// Wraps the employee id table from PositionDB in an EmployeeCollection; the owner
				// properties below all follow this pattern.
				DataTable employeeIDs = m_positionDB.InRedeployWorkflowOwnerIDs;
				return new EmployeeCollection(employeeIDs);
			}
		}

		/// <summary>
		/// 职位所关联的流程单据中存在职员
		/// </summary>
		public bool isExistEmployeeInWorkflow
		{
			get
			{
				// Lists in-progress workflow rows (isvalidstatus = 0, the value
				// GetRelatedTransation documents as in progress) that name this position.
				// Redeployment, activation change and transfer-out rows are matched on both their
				// before and after positions; the other three tables are matched on one position
				// column. The '?' marks are not parameters: each sits inside quotes and is
				// replaced as text below.
				string sql = @"select id,em_id from Wf_biz_RedployInfo where (b_positionid='?' or a_positionid='?') and isvalidstatus=0
							union
							select id,em_id from Wf_biz_InUnActivatedServiceInfo where positionid='?' and isvalidstatus=0
							union
							select id,em_id from Wf_biz_InActiveServiceInfo where (b_positionid='?' or a_positionid='?') and isvalidstatus=0
							union
							select id,em_id from Wf_biz_ReEngageInfo where b_positionid='?' and isvalidstatus=0
							union
							select id,em_id from Wf_biz_TransferOutInfo where (a_positionid='?' or b_positionid='?' ) and isvalidstatus=0
							union
							select id,em_id from Wf_biz_TransferInInfo where c_positionid='?' and isvalidstatus=0";
				// Replace swaps every ? in the text for the Guid, so any literal ? added to this
				// SQL later would be rewritten too.
				sql = sql.Replace("?", m_id.ToString());
				DataTable dt = null;
				DbUtils.RunSelectCommand(sql, Isolation.Default, out dt);

				// Returns true as soon as the union yields any row. A null table is treated like
				// an empty one.
				if (dt != null && dt.Rows.Count > 0)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// 兼岗职员和在编员工中与当前职位具有兼任关系的职员列表
		/// </summary>
		public EmployeeCollection InNumberOwners
		{
			get
			{
				DataTable employeeIDs = m_positionDB.InNumberOwnerIDs;
				return new EmployeeCollection(employeeIDs);
			}
		}

		/// <summary>
		/// 职位中的借调调出人员
		/// </summary>
		public EmployeeCollection TransferOutOwners
		{
			get
			{
				DataTable employeeIDs = m_positionDB.TransferOutOwners;
				return new EmployeeCollection(employeeIDs);
			}
		}

		/// <summary>
		/// 职位中的借调调入人员
		/// </summary>
		public EmployeeCollection TransferInOwners
		{
			get
			{
				DataTable employeeIDs = m_positionDB.TransferInOwners;
				return new EmployeeCollection(employeeIDs);
			}
		}

		/// <summary>
		/// 在编职员和兼岗职员中与当前职位具有兼任关系的职员列表
		/// </summary>
		public EmployeeCollection Owners
		{
			get
			{
				DataTable employeeIDs = m_positionDB.OwnerIDs;
				return new EmployeeCollection(employeeIDs);
			}
		}
		
		/// <summary>
		/// 在编職員和借調調入人員中與當前職位具有任職關係的職員列表
		/// </summary>
		public EmployeeCollection Holders
		{
			get
			{
				DataTable employeeIDs = m_positionDB.HoldOwnerIDs;
				return new EmployeeCollection(employeeIDs);
			}
		}

		/// <summary>
		/// 兼職職員中與當前職位具有兼任關系的職員列表
		/// </summary>
		public EmployeeCollection Parttimers
		{
			get
			{
				DataTable employeeIDs = m_positionDB.ParttimeOwnerIDs;
				return new EmployeeCollection(employeeIDs);
			}
		}

		/// <summary>
		/// 兼岗职员和在编员工中与当前职位具有兼任关系的职员数
		/// </summary>
		public int InNumberOwnersCount
		{
			get
			{
				// Returns the row count of the same table InNumberOwners wraps, or 0 for a null or
				// empty table. Each of these count properties reads its property on m_positionDB
				// again on every call.
				DataTable employeeIDs = m_positionDB.InNumberOwnerIDs;
				if (employeeIDs != null && employeeIDs.Rows.Count > 0)
					return employeeIDs.Rows.Count;

				return 0;
			}
		}

		/// <summary>
		/// 在编职员和兼职职员中与当前职位具有任职关系的职员数
		/// </summary>
		public int OwnersCount
		{
			get
			{
				DataTable employeeIDs = m_positionDB.OwnerIDs;
				if (employeeIDs != null && employeeIDs.Rows.Count > 0)
					return employeeIDs.Rows.Count;

				return 0;
			}
		}
		
		/// <summary>
		/// 在编職員和借調調入人员中與當前職位具有任職關係的職員數
		/// </summary>
		public int HoldersCount
		{
			get
			{
				DataTable employeeIDs = m_positionDB.HoldOwnerIDs;
				if (employeeIDs != null && employeeIDs.Rows.Count > 0)
					return employeeIDs.Rows.Count;

				return 0;
			}
		}

		/// <summary>
		/// 兼職職員中與當前職位具有兼任關系的職員數
		/// </summary>
		public int ParttimersCount
		{
			get
			{
				DataTable employeeIDs = m_positionDB.ParttimeOwnerIDs;
				if (employeeIDs != null && employeeIDs.Rows.Count > 0)
					return employeeIDs.Rows.Count;

				return 0;
			}
		}

		/// <summary>
		/// 职位说明
		/// </summary>
		public PositionDescription Description
		{
			get
			{
				// Builds a PositionDescription from DescriptionID without checking it.
				// CopyPositionDescription reaches the target's description through this property.
				Guid descriptionID = m_positionDB.DescriptionID;
				return new PositionDescription(descriptionID);
			}
		}

		/// <summary>
		/// 是否配置了主管
		/// </summary>
		public bool IsOrgUnitPrincipal
		{
			get
			{
				return m_positionDB.IsOrgUnitPrincipal;
			}
		}

		#region 静态方法
		
		/// <summary>
		/// 添加职员
		/// </summary>
		/// <param name="id"></param>
		/// <param name="emid"></param>
		public static void AddOwner(Guid id, Guid emid)
		{
			// The static and instance forms both call PositionDB.AddOwner with the position id
			// first and the employee id second.
			PositionDB.AddOwner(id, emid);
		}

		/// <summary>
		/// 添加职员
		/// </summary>
		/// <param name="emid"></param>
		public void AddOwner(Guid emid)
		{
			PositionDB.AddOwner(m_id, emid);
		}

		/// <summary>
		/// 创建职位
		/// </summary>
		/// <param name="name">名称</param>
		/// <param name="unitid">组织单元标识</param>
		/// <param name="jobid">岗位标识</param>
		/// <param name="number">编制数</param>
		/// <param name="parentid">上级职位标识</param>
		/// <returns>新建的职位标识</returns>
		public static Guid Create(string name, Guid unitid, Guid jobid, int number, Guid parentid)
		{
			return PositionDB.Create(name, unitid, jobid, number, parentid);
		}

		/// <summary>
		/// 创建带职位说明的职位
		/// </summary>
		/// <param name="name"></param>
		/// <param name="unitid"></param>
		/// <param name="jobid"></param>
		/// <param name="number"></param>
		/// <param name="parentid"></param>
		/// <returns></returns>
		public static Guid CreateWithDescription(string name, Guid unitid, Guid jobid, int number, Guid parentid)
		{
			return PositionDB.CreateWithDescription(name, unitid, jobid, number, parentid);
		}

		/// <summary>
		/// 创建带职位说明组织
		/// </summary>
		/// <param name="name"></param>
		/// <param name="unitid"></param>
		/// <param name="jobid"></param>
		/// <param name="number"></param>
		/// <param name="parentid"></param>
		/// <param name="createTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public static Guid CreateWithDescription(string name, Guid unitid, Guid jobid, int number, Guid parentid, DateTime createTime, DateTime endTime)
		{
			return PositionDB.CreateWithDescription(name, unitid, jobid, number, parentid, createTime, endTime);
		}

        /// <summary>
        /// 创建带职位说明组织
        /// </summary>
        /// <param name="name"></param>
        /// <param name="unitid"></param>
        /// <param name="jobid"></param>
        /// <param name="number"></param>
        /// <param name="parentid"></param>
        /// <param name="createTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static Guid CreateWithDescription(string name, Guid unitid, Guid jobid, int number, Guid parentid, string positionSelfCode, DateTime createTime, DateTime endTime,int principal, string positionType)
        {
            // This overload also passes the self code, the validity window, the principal flag and
            // the position type through to PositionDB.
            return PositionDB.CreateWithDescription(name, unitid, jobid, number, parentid, positionSelfCode, createTime, endTime, principal, positionType);
        }

		/// <summary>
		/// 更新职位
		/// </summary>
		/// <param name="id">职位标识</param>
		/// <param name="name">名称</param>
		/// <param name="number">编制数</param>
		/// <param name="jobid">岗位标识</param>
		public static void Update(Guid id, string name, int number, Guid jobid, string positionSelfCode,string positionType)
		{
			// The static Update overloads take the id explicitly, and the instance overloads below
			// pass m_id to the same PositionDB methods. The overloads with parentid also pass the
			// parent id.
			PositionDB.Update(id, name, number, jobid, positionSelfCode, positionType);
		}


		/// <summary>
		/// 更新职位
		/// </summary>
		/// <param name="name">名称</param>
		/// <param name="number">编制数</param>
		/// <param name="jobid">岗位标识</param>
		public void Update(string name, int number, Guid jobid, string positionSelfCode, string positionType)
		{
			PositionDB.Update(m_id, name, number, jobid, positionSelfCode, positionType);
		}

		/// <summary>
		/// 设置岗位Id
		/// </summary>
		/// <param name="jobId"></param>
		public void SetJobID(Guid jobId)
		{
			// Unlike the static writers, this goes through the m_positionDB instance.
			m_positionDB.SetJobID(jobId);
		}

		/// <summary>
		/// 修改职位
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="number"></param>
		/// <param name="jobid"></param>
		/// <param name="parentid"></param>
		/// <param name="positionSelfCode"></param>
		/// <param name="positionType"></param>
		public static void Update(Guid id, string name, int number, Guid jobid, Guid parentid, string positionSelfCode, string positionType)
		{
			PositionDB.Update(id, name, number, jobid, parentid, positionSelfCode, positionType);
		}


		/// <summary>
		/// 实例修改职位
		/// </summary>
		/// <param name="name"></param>
		/// <param name="number"></param>
		/// <param name="jobid"></param>
		/// <param name="parentid"></param>
		/// <param name="positionSelfCode"></param>
		/// <param name="positionType"></param>
		public void Update(string name, int number, Guid jobid, Guid parentid, string positionSelfCode, string positionType)
		{
			PositionDB.Update(m_id, name, number, jobid, parentid, positionSelfCode, positionType);
		}

		/// <summary>
		/// 作废职位
		/// </summary>
		public void Drop()
		{
			// Drop, Quash and QuashWithSub each forward m_id to the PositionDB method of the same
			// name.
			PositionDB.Drop(m_id);
		}

		/// <summary>
		/// 废除职位
		/// </summary>
		public void Quash()
		{
			PositionDB.Quash(m_id);
		}

		/// <summary>
		/// 废除登记节点以及其下所有职位
		/// </summary>
		/// <returns></returns>
		public void QuashWithSub()
		{
			PositionDB.QuashWithSub(m_id);
		}

		/// <summary>
		/// 移动职位下的职员到公共池
		/// </summary>
		public void MoveEmployeeToPool()
		{
			// Works on a new PositionDB for m_id rather than the instance held in m_positionDB.
			// GetAllEmployeeWithSubPos and GetAllEmployeeWithOneSubPos do the same.
			PositionDB db = new PositionDB(m_id);
			db.MoveEmployeeToPool();
		}

		/// <summary>
		/// 列表所有职位
		/// </summary>
		/// <returns></returns>
		public static PositionCollection List()
		{
			DataTable positionTable = PositionDB.List();
			return new PositionCollection(positionTable);
		}

		/// <summary>
		/// 根据岗位列表
		/// </summary>
		/// <param name="jobid"></param>
		/// <returns></returns>
		public static PositionCollection List(Guid jobid)
		{
			DataTable positionTable = PositionDB.List(jobid);
			return new PositionCollection(positionTable);
		}

		/// <summary>
		/// 更改直接上级
		/// </summary>
		/// <param name="parentid">直接上级标识</param>
		public void ChangeHighUp(Guid parentid)
		{
			// Passing false selects the variant without a log record; ChangeHighUpAndRecord passes
			// true.
			m_positionDB.ChangeHighUp(parentid, false);
		}

		/// <summary>
		/// 更改直接上级,并记录日志
		/// </summary>
		/// <param name="parentid">直接上级标识</param>
		public void ChangeHighUpAndRecord(Guid parentid)
		{
			m_positionDB.ChangeHighUp(parentid, true);
		}

		/// <summary>
		/// 查询职位检索结果
		/// </summary>
		/// <param name="keyword"></param>
		/// <param name="rangs"></param>
		/// <returns></returns>
		public static PositionCollection GetSearchResult(string keyword,
			string[] rangs)
		{
			// The keyword and the rangs scope array go straight to PositionDB, and the result
			// table is wrapped as positions.
			DataTable result = PositionDB.GetSearchResult(keyword, rangs);
			return new PositionCollection(result);
		}

		/// <summary>
		/// 查询职位下的下级职位
		/// </summary>
		/// <param name="code"></param>
		/// <param name="rangs"></param>
		/// <returns></returns>
		public static DataTable GetSubPosByPos(Guid code, string[] rangs)
		{
			DataTable result = PositionDB.GetSubPosByPos(code, rangs);

			return result;
		}

		/// <summary>
		/// 查询组织下的职位
		/// </summary>
		/// <param name="id"></param>
		/// <param name="rangs"></param>
		/// <returns></returns>
		public static DataTable GetSubPosByOrg(Guid id, string[] rangs)
		{
			DataTable result = PositionDB.GetSubPosByOrg(id, rangs);

			return result;
		}

		/// <summary>
		/// 获取所属公司（对象公司引用的职位体系）
		/// </summary>
		public Company Company
		{
			get
			{
				// org must not be null, because its Category is read directly.
				OrganizationalUnit org = OrganizationalUnit;
				//对于部门
				if (org.Category == OrganizationalUnitCategory.Department)
				{
					// The cast works only if GetOrganizationalUnit returns a Department for this
					// category; otherwise it throws InvalidCastException.
					Department dept = (Department)org;
					return dept.Company;
				}
				else if (org.Category == OrganizationalUnitCategory.Company)
				{
					return (Company)org;//对于公司，其本身
				}
				else//管理中心(暂时为空)
				{
					// GetJobSystemName falls back to the unit's own name when this returns null.
					return null;
				}
			}
		}

		/// <summary>
		/// 得到职位的职位说明DataSet
		/// </summary>
		/// <param name="id">职位标识</param>
		/// <returns>职位说明DataSet</returns>
		public static DataSet GetPositionDescriptionDs(Guid id)
		{
            PositionDBInfo positionDB = new PositionDBInfo();
			return positionDB.GetPositionDescriptionDs(id);
        }

		/// <summary>
		/// 变更职位编码
		/// </summary>
		/// <param name="positionId"></param>
		/// <param name="targetPId"></param>
		/// <param name="positionCode"></param>
		/// <param name="targetPCode"></param>
		public static void ChangePositionCode(Guid positionId, Guid targetPId, string positionCode, string targetPCode)
		{
            PositionDBUpdate positionUpdate = new PositionDBUpdate();
			positionUpdate.ChangePositionCode(positionId, targetPId, positionCode, targetPCode);
		}

		/// <summary>
		/// 获取层级职位
		/// </summary>
		/// <param name="positionId"></param>
		/// <returns></returns>
		public static DataTable GetLevelPositions(Guid positionId)
		{
			DataTable dtLevelPos;
            PositionDBInfo positionDB = new PositionDBInfo();
			dtLevelPos = positionDB.GetLevelPositions(positionId);
			return dtLevelPos;
		}

		/// <summary>
		/// 根据员工编码获取可以管理的职位
		/// </summary>
		/// <param name="empID"></param>
		/// <returns></returns>
		public static DataTable GetSelfPositions(Guid empID)
		{
			// Drops this employee's expired agency rows first, so the agency query further down
			// sees only agencies that are still running.
			UpdateAgent(empID);

			// The result has ID, Name, Type (a localized label) and FTypeFlag: 1 for a primary
			// assignment, 2 for a part-time one and 3 for an agency. Assignment rows come first
			// and agency rows after, so a position held both ways appears twice.
			DataTable dtbID = new DataTable("position");
			DataColumn dc = new DataColumn("ID", typeof(Guid));
			dtbID.Columns.Add(dc);
			dc = new DataColumn("Name", Type.GetType("System.String"));
			dtbID.Columns.Add(dc);
			dc = new DataColumn("Type", Type.GetType("System.String"));
			dtbID.Columns.Add(dc);
			dtbID.Columns.Add(new DataColumn("FTypeFlag", typeof(Int32)));

			DataTable dtbTemp = new DataTable();
			string strSql;

			// Reads every assignment row for the employee, with no filter on deletion or transfer
			// type.
			strSql = @"Select B.ID,B.Name,A.IsPrimary From ORG_Position_Employee A Inner Join ORG_Position B
					  On A.PositionID = B.ID Where A.EmID = '" + empID.ToString() + "'";

			DbUtils.RunSelectCommand(strSql, out dtbTemp);

			foreach (DataRow rowTemp in dtbTemp.Rows)
			{
				DataRow drTemp = dtbID.NewRow();
				drTemp["ID"] = DbUtils.GetGuidValue(rowTemp["ID"]);
				drTemp["Name"] = DbUtils.GetStringValue(rowTemp["Name"]);
				// IsPrimary decides the label and the flag: true gives 1, anything else gives 2.
				if (DbUtils.GetBooleanValue(rowTemp["IsPrimary"]))
				{
					drTemp["Type"] = HRResource.GetResource("任职", "009004027338");
					drTemp["FTypeFlag"] = 1;
				}
				else
				{
					drTemp["Type"] = HRResource.GetResource("兼职", "009004027339");
					drTemp["FTypeFlag"] = 2;
				}
				dtbID.Rows.Add(drTemp);
			}

			// A fresh table, so the agency rows don't mix with the assignment rows already read.
			dtbTemp = new DataTable();
			strSql = @"Select B.ID,B.Name From HRMS_PositionAgent A Inner Join ORG_Position B
					  On A.PositionID = B.ID Where A.Agentor = '" + empID.ToString() + "'";

			DbUtils.RunSelectCommand(strSql, out dtbTemp);
			foreach (DataRow rowTemp in dtbTemp.Rows)
			{
				DataRow drTemp = dtbID.NewRow();
				drTemp["ID"] = DbUtils.GetGuidValue(rowTemp["ID"]);
				drTemp["Name"] = DbUtils.GetStringValue(rowTemp["Name"]);
				drTemp["Type"] = HRResource.GetResource("代职", "009004027340");
				drTemp["FTypeFlag"] = 3;
				dtbID.Rows.Add(drTemp);
			}

			return dtbID;
		}

		/// <summary>
		/// 获取职位下所有员工（包含当前职位下属职位）
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllEmployeeWithSubPos()
		{
			PositionDB tempPos = new PositionDB(m_id);
			return tempPos.GetAllEmployeeWithSubPos();
		}

		/// <summary>
		/// 获取职位下所有员工
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllEmployeeWithOneSubPos()
		{
			PositionDB tempPos = new PositionDB(m_id);
			return tempPos.GetAllEmployeeWithOneSubPos();
		}

		/// <summary>
		/// 更新代职人信息
		/// </summary>
		/// <param name="empID"></param>
		protected static void UpdateAgent(Guid empID)
		{
			// Deletes agency rows whose EndTime is earlier than midnight today, compared against a
			// yyyy-MM-dd literal. A row ending today survives.
			string strSql = "Delete HRMS_PositionAgent Where Agentor='" + empID.ToString() + "' And EndTime<'" + DateTime.Now.ToString("yyyy-MM-dd") + "'";
			DbUtils.RunCommand(strSql);
		}

		/// <summary>
		/// 获取当前用户有效任职、代职职位
		/// </summary>
		/// <param name="empID"></param>
		/// <returns></returns>
		public static DataTable GetEnabledPositions(Guid empID)
		{
			// Returns only ID and Name columns. Positions come from the employee's assignment rows
			// and are kept only when PositionAgent.ValidatePosition accepts their id.
			DataTable dtbID = new DataTable("position");
			DataColumn dc = new DataColumn("ID", typeof(Guid));
			dtbID.Columns.Add(dc);
			dc = new DataColumn("Name", Type.GetType("System.String"));
			dtbID.Columns.Add(dc);

			DataTable dtbTemp = new DataTable();
			string strSql;

			strSql = @"Select B.ID,B.Name,A.IsPrimary From ORG_Position_Employee A Inner Join ORG_Position B
					  On A.PositionID = B.ID Where A.EmID = '" + empID.ToString() + "'";
			DbUtils.RunSelectCommand(strSql, out dtbTemp);

			foreach (DataRow rowTemp in dtbTemp.Rows)
			{
				Guid posID = DbUtils.GetGuidValue(rowTemp["ID"]);
				if (PositionAgent.ValidatePosition(posID))
				{
					DataRow drTemp = dtbID.NewRow();
					drTemp["ID"] = posID;
					drTemp["Name"] = DbUtils.GetStringValue(rowTemp["Name"]);
					dtbID.Rows.Add(drTemp);
				}
			}

			return dtbID;
		}

		/// <summary>
		/// 获取有效的权限
		/// </summary>
		/// <returns></returns>
		public DataTable GetPermissions()
		{
			// The lowercased culture name picks the language code matched against
			// HRMS_WebReport.LanguageType: "zh-cht" gives 3, "en" gives 2 and anything else gives
			// 1. The match is exact, so "en-us" also gets 1.
			string culture = HRResource.GetCultureInfo().Name.ToLower();
			// 根据语言来提示出不同语言的信息
			int languageType;
			switch (culture)
			{
				case "zh-cht":
					languageType = 3;
					break;
				case "en":
					languageType = 2;
					break;
				default:
					languageType = 1;
					break;
			}

			// Names of permissions whose sequence lies strictly between 1100 and 20100, or between
			// 30000 and 60000, are kept as they are. Other names lose everything up to and
			// including the first '-', so "Reports-Payroll" becomes "Payroll"; a name without '-'
			// makes CHARINDEX return 0 and STUFF delete nothing. The left join keeps permissions
			// with no HRMS_WebReport row alongside those in the requested language.
			string sql = @"
				select distinct c.id,
					'name'=case when (c.sequence>1100 and c.sequence<20100) or (c.sequence>30000 and c.sequence<60000) then c.Name else STUFF(c.Name, 1, CHARINDEX('-',c.Name,0), '') end ,
					c.treelevel,c.sequence,c.parentid,
					'name_CHT'=case when (c.sequence>1100 and c.sequence<20100) or (c.sequence>30000 and c.sequence<60000) then c.name_CHT else STUFF(c.Name_CHT, 1, CHARINDEX('-',c.Name_CHT,0), '') end,
					c.name_EN,c.ParentId, b.languageType
				from V_PositionRight as a  
				join HRMS_Permissions as c on a.RightID =c.id
				LEFT JOIN HRMS_WebReport b on c.id = b.id
				where a.PositionID=?
				AND (b.LanguageType=? OR b.LanguageType IS NULL)
				order by sequence
			";
			DataTable dt;
			DbInfo db = new DbInfo();
			// Parameters go in the order of the ? markers: position id first, language code
			// second.
			db.RunSelectCommand(sql, out dt, new IDbDataParameter[]{
				DbUtils.MakeGuidInParam("positionid",this.ID),
				DbUtils.MakeInt32InParam("LanguageType",languageType)
				});

			return dt;
		}

		/// <summary>
		/// 获取有效的权限除去“管理”权限
		/// </summary>
		/// <returns></returns>
		public DataTable GetPermissionsExceptManageRight()
		{
			// Uses the same language mapping as GetPermissions.
			string culture = HRResource.GetCultureInfo().Name.ToLower();
			// 根据语言来提示出不同语言的信息
			int languageType;
			switch (culture)
			{
				case "zh-cht":
					languageType = 3;
					break;
				case "en":
					languageType = 2;
					break;
				default:
					languageType = 1;
					break;
			}

			// Same query as GetPermissions, minus rows whose RightCode is '1'. The explicit IS
			// NULL branch keeps permissions without a RightCode, which <> alone would drop.
			string sql = @"
				select distinct c.id,
					'name'=case when (c.sequence>1100 and c.sequence<20100) or (c.sequence>30000 and c.sequence<60000) then c.Name else STUFF(c.Name, 1, CHARINDEX('-',c.Name,0), '') end ,
					c.treelevel,c.sequence,c.parentid,
					'name_CHT'=case when (c.sequence>1100 and c.sequence<20100) or (c.sequence>30000 and c.sequence<60000) then c.name_CHT else STUFF(c.Name_CHT, 1, CHARINDEX('-',c.Name_CHT,0), '') end,
					c.name_EN, b.languageType
				from V_PositionRight as a  
				join HRMS_Permissions as c on a.RightID =c.id
				LEFT JOIN HRMS_WebReport b on c.id = b.id
				where (c.RightCode is null or c.RightCode<>'1') And a.PositionID=?
				And (b.LanguageType=? OR b.LanguageType IS NULL)
				Order by sequence
			";
			DataTable dt;
			DbInfo db = new DbInfo();
			db.RunSelectCommand(sql, out dt, new IDbDataParameter[]{
				DbUtils.MakeGuidInParam("positionid",this.ID),
				DbUtils.MakeInt32InParam("LanguageType",languageType)
			});

			return dt;
		}

		/// <summary>
		/// 导入人力计划
		/// </summary>
		/// <param name="positionId"></param>
		/// <param name="year"></param>
		/// <param name="qty"></param>
		public static void ImportHRPlan(Guid positionId, int year, int qty)
		{
            PositionDBUpdate positionUpdate = new PositionDBUpdate();
			positionUpdate.ImportHRPlan(positionId, year, qty);
        }

		/// <summary>
		/// 更新选中职位的人力计划
		/// </summary>
		/// <param name="positionId"></param>
		public static void UpdateSelPositionHRPlan(string positionId,int m0,int m1,int m2,int m3,int m4,int m5,int m6,int m7,int m8,int m9,int m10,int m11,int m12)
		{
            PositionDBUpdate positionUpdate = new PositionDBUpdate();
			// All thirteen values are forwarded in order, and positionId stays as text here.
			positionUpdate.UpdateSelPositionHRPlan(positionId, m0, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12);
		}

		/// <summary>
		/// 获取最新的职位备注信息
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPositionBZInfo()
		{
			// For each non-deleted position, picks the latest Org_Record_Info row whose
			// Description starts with '@@@'. It then reads up to 15 characters after that
			// three-character prefix, right-trimmed, as NeedingNumber. If two rows share the
			// latest CreateDate for one position, both come back.
			string sql = @"
						SELECT F.SourceID, F.CreateDate, RTRIM(SUBSTRING(E.Description, 4, 15)) AS NeedingNumber 
							FROM 
								(SELECT SourceID, Max(CreateDate) AS CreateDate
									FROM Org_Record_Info A
										INNER JOIN Org_Position B ON A.SourceID = B.ID AND B.IsDelete = '0'
										WHERE Description LIKE '@@@%'
								GROUP BY SourceID) AS F
								JOIN Org_Record_Info E 
									ON F.SourceID = E.SourceID AND F.CreateDate = E.CreateDate
							WHERE E.Description LIKE '@@@%'
						";
			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt);
			
			return dt;
		}

		/// <summary>
		/// 获取职位的人力计划细节
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static DataTable GetPositionPlanInfo(string code)
		{
			// Matches UnitCode exactly; the ? marker takes the one NVarChar parameter of length
			// 200.
			string sql = @"
						SELECT * FROM v_Report_HrPlan
							WHERE UnitCode = ?
						ORDER BY PositionCode
						";
			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt, new IDbDataParameter[]{
				DbUtils.MakeNVarCharInParam("@UnitCode",code,200)
			});

			return dt;
		}

		/// <summary>
		/// 获取选中的职位的人力计划细节
		/// </summary>
		/// <param name="positionId"></param>
		/// <returns></returns>
		public static DataTable GetSelPositionPlanInfo(Guid positionId)
		{
			string sql = @"
						SELECT * FROM v_Report_HrPlan
							WHERE PositionID = ?
						";
			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt, new IDbDataParameter[]{
				DbUtils.MakeGuidInParam("@PositionID",positionId)
			});

			return dt;
		}

		/// <summary>
		/// 获取已存在的职位人力计划细节
		/// </summary>
		/// <returns></returns>
		public static DataTable GetExistPositionPlanInfo()
		{
			// Returns one row per position with its largest planned Qty.
			string sql = @"
						SELECT PositionID, Max(Qty) AS MaxQty 
							FROM Org_PositionPlan
								GROUP BY PositionID
						";
			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt);

			return dt;
		}

		public static bool ExistPositionPlan()
		{
			// True when Org_PositionPlan holds at least one row for any position.
			// GetPositionNeedingNumber uses this to choose between the plan and the headcount.
			string sql = @"
						SELECT COUNT(*) 
							FROM Org_PositionPlan
						";
			DbInfo db = new DbInfo();
			object planCount = db.RunScalarCommand(sql);
			if (DbUtils.GetInt32Value(planCount) <= 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 判断职位是否是有效的
		/// </summary>
		/// <param name="positionId"></param>
		/// <returns></returns>
		public static bool IsExist(Guid positionId)
		{
			// Counts only rows with IsDelete = 0, so a deleted position reports false.
			string sql = "Select Count(*) From ORG_Position Where ID = ? And IsDelete = 0";
			object positionCount = DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("", positionId));
			return DbUtils.GetInt32Value(positionCount, 0) > 0;
		}

		/// <summary>
		/// 获取有效的组织
		/// </summary>
		/// <returns></returns>
		public static DataTable GetExistUnits()
		{
			// B and C are the same unit as A, joined again only to read its name and category.
			// Categories '1' and '2' take the unit's own name as CompanyName with an empty
			// DepartmentName. Category '4' looks up the first active company linked through
			// ORG_Department and uses the unit's own name as DepartmentName, and any other
			// category leaves both NULL. One row is produced per live principal position, so a
			// unit with two principals appears twice.
			string sql = @"
					SELECT A.ID, A.Code, 
						'CompanyName' = 
							CASE 
								WHEN B.CategoryID = '1' THEN B.Name
								WHEN B.CategoryID = '2' THEN B.Name
								WHEN B.CategoryID = '4' THEN (SELECT TOP 1 F.Name 
																FROM ORG_Unit E
				  												JOIN ORG_Department D ON E.ID = D.UnitID
																	JOIN ORG_Unit F ON D.CompanyID = F.ID
																WHERE E.ID = B.ID AND F.StatusID = '1')
							END,
						'DepartmentName' = 
							CASE
								WHEN C.CategoryID = '1' THEN ''
								WHEN C.CategoryID = '2' THEN ''
								WHEN C.CategoryID = '4' THEN C.Name
							END,
						D.ID AS PositionID, D.Name AS PositionName
						FROM ORG_UNIT A
							JOIN ORG_Unit B ON B.ID = A.ID AND B.StatusID = '1'
							JOIN ORG_Unit C ON C.ID = A.ID AND C.StatusID = '1'
							JOIN Org_Position D ON A.ID = D.UnitID AND D.IsDelete = '0' AND D.IsPrincipal = '1'
					WHERE A.StatusID = '1' 
						AND A.FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'

					";
			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt);

			return dt;
		}

		/// <summary>
		/// 获取职位需求计划数
		/// </summary>
		/// <param name="positionId"></param>
		/// <returns></returns>
		public static int GetPositionNeedingNumber(Guid positionId)
		{
            // When there are no plan rows at all, the configured headcount from
            // PositionDBInfo.GetNumber is the answer.
            PositionDBInfo positionDB = new PositionDBInfo();
			if (!ExistPositionPlan())
			{
				return positionDB.GetNumber(positionId);
			}
			string sql = @"
					SELECT * FROM v_Report_HrPlan
						WHERE PositionID = ?
					";
			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt, new IDbDataParameter[]{
				DbUtils.MakeGuidInParam("@PositionID",positionId)
			});
			//获取今年第一天
			int curYear = BaseInfo.GetCurrentYear();
			// first and end bound the year reported by BaseInfo.GetCurrentYear, and the branches
			// below compare them with today's date.
			DateTime first = DateTime.Parse(curYear.ToString() + "-1-1");
			//获取今年最后一天
			DateTime end = DateTime.Parse(curYear.ToString() + "-12-31");

			int neededNumber;
			try
			{
				// Before that year starts, the headcount is used. After it ends, column M0 is
				// read; within the year, the column for the current month is read, so a day in
				// March reads M3.
				if (DateTime.Compare(first, DateTime.Now.Date) > 0)
				{
					neededNumber = positionDB.GetNumber(positionId);
				}
				else
				{
					DateTime now = DateTime.Now;

					//如果当前时间大于今年年底
					if (DateTime.Compare(now.Date, end) > 0)
					{
						// Rows[0] assumes the plan view has a row for this position. An empty
						// result, a null cell or non-numeric text throws, and the catch below
						// falls back to the position's Number.
						neededNumber = int.Parse(dt.Rows[0]["M0"].ToString());
					}
					else
					{
						int month = DateTime.Now.Month;
						neededNumber = int.Parse(dt.Rows[0]["M" + month.ToString()].ToString());
					}
				}
			}
			catch
			{
				//兼容处理，正常情况下无需运行该代码
				PositionDB db1 = new PositionDB(positionId);
				neededNumber = db1.Number;
			}

			return neededNumber;
		}

		/// <summary>
		/// 获取没有职员的主管职位
		/// </summary>
		/// <returns></returns>
		public static PositionCollection GetPrincipalWithNoMember()
		{
			string sql;
			DataTable dt;

			PositionCollection poss = new PositionCollection();

			// The outer join with C.EmID IS NULL keeps principal positions that have no
			// ORG_Position_Employee row of any kind. It is restricted to active units in one fixed
			// framework.
			sql = @"Select A.ID, A.Name
							From ORG_Position A INNER JOIN ORG_Unit B ON A.UnitID = B.ID
							Left OUTER JOIN ORG_Position_Employee C ON A.ID = C.PositionID
							Where A.IsPrincipal = 1
							AND A.IsDelete = 0
							AND C.EmID is null
							AND B.FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
							AND B.StatusID = 1";

			DbUtils.RunSelectCommand(sql, out dt);
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// Turns each id into a Position, one at a time; the collection keeps the query
				// order.
				poss.Add(new Position(new Guid(dt.Rows[i]["ID"].ToString())));
			}

			return poss;
		}

		/// <summary>
		/// 得到在主管职位上任职的在职职员的用户
		/// </summary>
		/// <returns></returns>
		public static Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserCollection GetPrincipalWithMember()
		{
			string sql;
			DataTable dt;

			Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserCollection users = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserCollection();

			// Returns the users of status 1 employees who hold any assignment row, primary or not,
			// on a principal position. No DISTINCT is applied, so a user on two principal
			// positions is added twice.
			sql = @"
						SELECT A.ID
							FROM HRMS_Users A
								JOIN HM_Employees B ON A.FempID = B.EM_ID AND B.Status = 1
								JOIN ORG_Position_Employee C ON B.EM_ID = C.EmID
								JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsPrincipal = 1
					";

			DbUtils.RunSelectCommand(sql, out dt);
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// GetUser is called once per row.
				users.Add(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(dt.Rows[i]["ID"].ToString())));
			}

			return users;
		}

		/// <summary>
		/// 获取审批未通过的人力计划职位
		/// </summary>
		/// <returns></returns>
		public static DataTable GetNoPassHrPlan()
		{
			// For each position, takes the highest CheckStatus among its plan rows other than '2',
			// limited to live principal positions. A position whose rows are all '2' does not
			// appear. The left join keeps positions whose unit is missing, with a null FullName.
			string sql = @"
						SELECT A.PositionID, A.CheckStatus, C.FullName
							FROM 
							(SELECT PositionID, Max(CheckStatus) AS CheckStatus FROM Org_PositionPlan
								WHERE CheckStatus <> '2'
							GROUP BY PositionID) A
							JOIN Org_Position B ON A.PositionID = B.ID
							LEFT JOIN Org_Unit C ON B.UnitID = C.ID
						WHERE B.IsPrincipal = '1' AND B.IsDelete = '0'
					";
			
			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt);
		
			return dt;
		}

		/// <summary>
		/// 获取审批未通过的人力计划职位
		/// </summary>
		/// <returns></returns>
		public static PositionCollection GetNoPassHrPlanPosition()
		{
			// Same grouping as GetNoPassHrPlan, but without the principal and deletion filters.
			string sql = @"
						SELECT PositionID, Max(CheckStatus) AS CheckStatus FROM Org_PositionPlan
							WHERE CheckStatus <> '2'
						GROUP BY PositionID
					";

			DbInfo db = new DbInfo();
			DataTable dt;
			db.RunSelectCommand(sql, out dt);
			PositionCollection positions = new PositionCollection();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				positions.Add(new Position(new Guid(dt.Rows[i]["PositionID"].ToString())));
			}

			return positions;
		}

		/// <summary>
		/// 修改职位的人力计划的审批状态
		/// </summary>
		/// <param name="positionId"></param>
		/// <param name="status"></param>
		public static void SetHrPlanCheckStatus(Guid positionId, int status)
		{
            PositionDBUpdate positionUpdate = new PositionDBUpdate();
			positionUpdate.SetHrPlanCheckStatus(positionId, status);
		}

		/// <summary>
		/// 公共池是否为空
		/// </summary>
		/// <returns></returns>
		public static bool IsEmployeePoolEmpty()
		{
			string sql;
			DbInfo db = new DbInfo();
			sql = @"
						SELECT COUNT(*)
							FROM HM_EmployeePool
					";
			object poolCount = db.RunScalarCommand(sql);
			// Returns true when the pool has no rows.
			if (DbUtils.GetInt32Value(poolCount) <= 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 更改职位的编制属性
		/// </summary>
		/// <param name="id"></param>
		/// <param name="number"></param>
		/// <param name="enableDate"></param>
		public static void UpdateNumber(Guid id, int number, DateTime enableDate)
		{
            PositionDBUpdate positionUpdate = new PositionDBUpdate();
			positionUpdate.UpdateNumber(id, number, enableDate);
		}

		/// <summary>
		/// 通过组织全称与职位名称获取职位
		/// </summary>
		/// <param name="sConn">数据库连接</param>
		/// <param name="sFullUnitName">组织全称</param>
		/// <param name="sPositionName">职位名称</param>
		/// <returns>职位相关的Position对象</returns>
		public static Position GetPosition(string sConn, string sFullUnitName, string sPositionName)
		{
			// Runs against sConn through DbHelper instead of DbUtils. Both names are compared
			// exactly after EscapeSql doubles their single quotes, and only active units and
			// non-deleted positions match.
			string strSQL = @"
							SELECT a.ID
								FROM ORG_position a
                                join ORG_unit b on a.unitid = b.id
                                where (a.name = '" + EscapeSql(sPositionName) + @"') and (b.fullname = '" + EscapeSql(sFullUnitName) + @"')                         
							            AND b.StatusID = 1 
							            AND a.IsDelete = 0 ";

			//执行sql
			DataTable dt = DbHelper.ExecuteDataTable(sConn, CommandType.Text, strSQL);

			//获取对应的ID
			if (dt != null && dt.Rows.Count > 0)
			{
				// No match gives null, a single match gives the Position, and more than one match
				// throws with a localized message.
				if (dt.Rows.Count > 1)
				{
					//对象错误消息格式：组织单元：TestUnit；存在多个名为：[TestPos]的职位
					string sText = HRResource.GetResource("组织单元：", "009004027277") + sFullUnitName + HRResource.GetResource("；存在多个名为：[", "009004027322") + sPositionName + HRResource.GetResource("]的职位", "009004027341");
					throw new Exception(sText);
				}
				else
				{
					return new Position(new Guid(dt.Rows[0]["ID"].ToString()));
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 判断职位满员 根据组织单元在编职员
		/// </summary>
		/// <returns></returns>
		public bool IsFull()
		{
			// Compares the in-number owner count from InNumberOwners with Number and ignores
			// IsAllowExceed. Number 3 with 3 owners is full, and Number 0 is full even when nobody
			// holds the position.
			return this.InNumberOwners.Count >= Number;
		}

		public static DataTable GetUnitSubPositionList(string unitcode, int level)
		{
			string sql;
			// value caps DATALENGTH(code) in bytes: level 1 gives 8, level 2 gives 18 and level 3
			// gives 28. The units are those whose code starts with unitcode. NowNumber counts
			// every assignment row of a status 1 employee on the position.
			int value = 8 + 10 * (level - 1);
			DataTable dt;
			sql = @"select  a.id as ID,a.name as PositionName,a.number_ as Number, 
                       (select count(*) from ORG_Position_Employee join hm_employees on ORG_Position_Employee.emid=hm_employees.em_id and hm_employees.status=1 and ORG_Position_Employee.positionid=a.id) as NowNumber,b.name as FullName
                        from org_position a 
                        inner join org_unit b on a.unitid=b.id and b.code like '"+EscapeSql(unitcode.ToString())+"%' and  datalength(b.code)<='"+value.ToString()+@"' and b.statusid=1 where a.isdelete=0 order by b.ordercode,a.code";
			DbUtils.RunSelectCommand(sql, out dt);
			return dt;
		}

		/// <summary>
		/// 根据岗位查询职位列表
		/// </summary>
		/// <param name="jobId"></param>
		/// <param name="rangs"></param>
		/// <returns></returns>
		public static DataTable GetPositionByJob(Guid jobId, string[] rangs)
		{
			string sql;
			DataTable dt;
			string sex = "";

			// Builds an OR of code prefixes. For rangs {"01","02"} it yields " AND ( ( B.Code Like
			// '01%')  OR  ( B.Code Like '02%') )", and a null rangs throws on Length.
			for (int i = 0; i < rangs.Length; i++)
			{
				if (i == 0)
				{
					sex = " AND (";
				}
				else
				{
					sex += " OR ";
				}
				sex += " ( B.Code Like '" + EscapeSql(rangs[i]) + "%') "; //使用 Like 加索引

			}

			if (sex != "")
			{
				sex += ")";
			}
			else
			{
				// This filter is never true, so an empty rangs returns no rows.
				sex = " AND (1=2)";//权限范围被清空了
			}


			sql = @"SELECT A.id,A.name FROM ORG_Position A Inner Join ORG_Unit B ON A.UnitID = B.ID
						WHERE (A.JobID = ?) and A.isdelete = 0 " + sex;

			DbUtils.RunSelectCommand(sql, out dt,
				DbUtils.MakeGuidInParam("jobid",
				jobId));
			return dt;
		}

		/// <summary>
		/// 根据岗位和职位计算是否能够为该职位增加职员
		/// </summary>
		/// <param name="positionid"></param>
		/// <param name="empid"></param>
		/// <param name="empType"></param>
		/// <param name="isInPositionNumber"></param>
		/// <returns></returns>
		public static string IsEnableToAddEmp(Guid positionid, string empid, string empType, string isInPositionNumber)
		{
			// An empty result means the employees may be added; otherwise there is one localized
			// message per over-limit settings row. addNum is the number of in-number people the
			// change would add. When empType is not empty it must be numeric text, since
			// short.Parse throws otherwise.
			int addNum = 0;
			if (empid != "" && empType == "")
			{
				string[] aa = empid.Split(',');
				// A single id without '!' is checked on its own: if that employee does not count
				// towards headcount, nothing needs checking.
				if (aa.Length <= 1 && empid.IndexOf('!') == -1)
				{
					EmployeeWorkInfo ew = new EmployeeWorkInfo(new Guid(empid));
					if (!ew.ISInPositionNumber)
					{
						return "";
					}
					addNum = 1;
				}
				else
				{
					string strTransferType = "";
					string oldEmpids = "";
					// When the list contains '!', each comma item is split on '!' and its second
					// part kept, so "a!x,b!y" becomes "x,y". Substring(1) cuts the leading comma
					// built up in strTransferType.
					if (empid.IndexOf('!') != -1)
					{
						for (int i = 0; i < aa.Length; i++)
						{
							strTransferType += "," + aa[i].Split('!')[1];
						}
						oldEmpids = strTransferType.Substring(1);
					}
					else
					{
						oldEmpids = empid;
					}

					// addNum becomes the number of those employees that GetInPositionNumberEmp
					// returns as counting towards headcount.
					DataTable dt = EmployeeWorkInfo.GetInPositionNumberEmp(oldEmpids);

					if (dt != null && dt.Rows.Count > 0)
					{
						addNum += dt.Rows.Count;
					}
				}
			}
			else if (empid != "" && empType != "")
			{
				// With an explicit employee type, each comma-separated id counts once, provided
				// the type is an in-number type.
				if (!EmployeeWorkInfo.IsInPositionNumberType(short.Parse(empType)))
				{
					return "";
				}
				string[] aa = empid.Split(',');
				addNum = aa.Length;
			}
			else
			{
				// With no employee ids, one person is assumed, or zero when isInPositionNumber is
				// "posSame". With zero, the filter below catches only rows already over the limit.
				addNum = 1;

				if (isInPositionNumber == "posSame")
				{
					addNum = 0;
				}
			}

			// These later exits apply to every branch: a non-in-number type, an isInPositionNumber
			// of "0", or a position that allows excess all skip the check.
			if (empType != "" && !EmployeeWorkInfo.IsInPositionNumberType(short.Parse(empType)))
			{
				return "";
			}

			if (isInPositionNumber != "" && isInPositionNumber == "0")
			{
				return "";
			}

			PositionDB p = new PositionDB(positionid);
			if (p.IsAllowExceed == 1)
				return "";

			DataTable dtb = PositionDB.GetPositionSettingsProperty(positionid.ToString());

			// A DataTable.Select filter, evaluated on each settings row. With a count of 4, addNum
			// 2 and positionNumber 5, 6 > 5 selects the row and produces a message.
			string sql = "nextInPositionNumberOwnerCount + " + addNum + " > positionNumber";

			DataRow[] drs = dtb.Select(sql);

			string strResult = "";
			string positionName = "";
			string positionNumber = "";
			string nextInPositionNumber = "";

			// Each selected row appends its name, headcount and in-number count, followed by the
			// fixed localized explanation and a line break.
			for (int i = 0; i < drs.Length; i++)
			{
				positionName = drs[i]["positionName"].ToString();
				positionNumber = drs[i]["positionNumber"].ToString();
				nextInPositionNumber = drs[i]["nextInPositionNumberOwnerCount"].ToString();
				strResult = strResult + "" + HRResource.GetResource("职位：", "009004027346") + "[" + positionName + "]" +
					HRResource.GetResource("；职位编制数：", "009004027342") + "[" + positionNumber + "]" +
					HRResource.GetResource("；应有在编人数：", "009004027343") + "[" + nextInPositionNumber + "]" +
					HRResource.GetResource("；当前职位不允许在编人数超过编制数！", "009004027344") +
					HRResource.GetResource("编制已满，不能为当前职位再增加在编职员！", "009004027345") +
					HRResource.GetResource("请先调整相应职位的编制或修改其职位上在职职员的是否在编属性！", "009004027349") + @" 
";
			}

			return strResult;
		}

		/// <summary>
		/// 根据岗位和职位判断更改员工类别为在编员工类别是否可以
		/// </summary>
		/// <param name="positionid"></param>
		/// <param name="empType"></param>
		/// <param name="oldEmpType"></param>
		/// <returns>提示信息</returns>
		public static string IsEnableToChangeEmpTypeToInPosNumType(Guid positionid, string empType, string oldEmpType)
		{
			// Moving from one in-number type to another changes no count, and moving to a type
			// that does not count changes nothing either, so both cases return at once.
			if (EmployeeWorkInfo.IsInPositionNumberType(short.Parse(oldEmpType)))//已经是在编员工类别了
			{
				return "";
			}

			if (!EmployeeWorkInfo.IsInPositionNumberType(short.Parse(empType)))
			{
				return "";
			}

			PositionDB p = new PositionDB(positionid);
			if (p.IsAllowExceed == 1)
				return "";

			DataTable dtb = PositionDB.GetPositionSettingsProperty(positionid.ToString());

			// Uses >= because the changed employee adds one. With a count of 5 and positionNumber
			// 5, a sixth would exceed the limit, so the row is selected.
			string sql = "nextInPositionNumberOwnerCount >= positionNumber";

			DataRow[] drs = dtb.Select(sql);

			string strResult = "";
			string positionName = "";
			string positionNumber = "";
			string nextInPositionNumber = "";

			for (int i = 0; i < drs.Length; i++)
			{
				positionName = drs[i]["positionName"].ToString();
				positionNumber = drs[i]["positionNumber"].ToString();
				nextInPositionNumber = drs[i]["nextInPositionNumberOwnerCount"].ToString();
				strResult = strResult + "" + HRResource.GetResource("职位：", "009004027346") + "[" + positionName + "]" +
					HRResource.GetResource("；职位编制数：", "009004027342") + "[" + positionNumber + "]" +
					HRResource.GetResource("；应有在编人数：", "009004027343") + "[" + nextInPositionNumber + "]" +
					HRResource.GetResource("；当前职位不允许在编人数超过编制数！", "009004027344") +
					HRResource.GetResource("编制已满，不能为当前职位再增加在编职员！", "009004027345") +
					HRResource.GetResource("当前所选员工类别为在编员工类别，因此不能修改员工类别！", "009004027352") +
					HRResource.GetResource("请先调整相应职位的编制或修改其职位上在职职员的是否在编属性！", "009004027349") +
					@" 
";
			}

			return strResult;
		}

		/// <summary>
		/// Same test as the method above without the old-type check. positionid arrives as text and
		/// is parsed by new Guid, which throws on malformed input.
		/// </summary>
		public static string ChangeEmpTypeIsInPositionNumber(string positionid, string empType)
		{
			if (!EmployeeWorkInfo.IsInPositionNumberType(short.Parse(empType)))
			{
				return "";
			}

			PositionDB p = new PositionDB(new Guid(positionid));
			if (p.IsAllowExceed == 1)
				return "";

			DataTable dtb = PositionDB.GetPositionSettingsProperty(positionid.ToString());

			string sql = "nextInPositionNumberOwnerCount >= positionNumber";

			DataRow[] drs = dtb.Select(sql);

			string strResult = "";
			string positionName = "";
			string positionNumber = "";
			string nextInPositionNumber = "";

			for (int i = 0; i < drs.Length; i++)
			{
				positionName = drs[i]["positionName"].ToString();
				positionNumber = drs[i]["positionNumber"].ToString();
				nextInPositionNumber = drs[i]["nextInPositionNumberOwnerCount"].ToString();
				strResult = strResult + "" + HRResource.GetResource("职位：", "009004027346") + "[" + positionName + "]" +
					HRResource.GetResource("；职位编制数：", "009004027342") + "[" + positionNumber + "]" +
					HRResource.GetResource("；应有在编人数：", "009004027343") + "[" + nextInPositionNumber + "]" +
					HRResource.GetResource("；该职位在编人数已满或已超过编制！", "009004027347") +
					HRResource.GetResource("不能将该职位编制属性设置为[不允许在编人数超过编制]！", "009004027348") +
					HRResource.GetResource("请先调整相应职位的编制或修改其职位上在职职员的是否在编属性！", "009004027349") +
					@" 
";
			}

			return strResult;
		}

		public static string IsEnableChangeAllowExceed(string isAllowExceed)
		{
			// Allowing excess is never refused.
			if (isAllowExceed == "1")
				return "";

			// An empty id string is passed, so the rows checked are whatever
			// GetPositionSettingsProperty returns for that argument.
			DataTable dtb = PositionDB.GetPositionSettingsProperty("");

			// Strictly greater: a position exactly at its headcount may still be switched to
			// disallow excess, while a count of 6 against 5 is refused.
			string sql = "nextInPositionNumberOwnerCount > positionNumber";

			DataRow[] drs = dtb.Select(sql);

			string strResult = "";
			string positionName = "";
			string positionNumber = "";
			string nextInPositionNumber = "";

			for (int i = 0; i < drs.Length; i++)
			{
				positionName = drs[i]["positionName"].ToString();
				positionNumber = drs[i]["positionNumber"].ToString();
				nextInPositionNumber = drs[i]["nextInPositionNumberOwnerCount"].ToString();
				strResult = strResult + "" + HRResource.GetResource("职位：", "009004027346") + "[" + positionName + "]" +
					HRResource.GetResource("；职位编制数：", "009004027342") + "[" + positionNumber + "]" +
					HRResource.GetResource("；应有在编人数：", "009004027343") + "[" + nextInPositionNumber + "]" +
					HRResource.GetResource("；该职位在编人数已满或已超过编制！", "009004027347") +
					HRResource.GetResource("不能将[允许在编人数超过编制]切换为[不允许在编人数超过编制]！", "009004027353") +
					HRResource.GetResource("请先调整相应职位的编制或修改其职位上在职职员的是否在编属性！", "009004027349") +
					@" 
";
			}

			return strResult;
		}

		public static DataTable GetPositionSettingsProperty(string positionids)
		{
			return PositionDB.GetPositionSettingsProperty(positionids);
		}

		public static int GetPositionSettingsCount(Guid positionid)
		{
			// Returns the first row's nextInPositionNumberOwnerCount, or 0 when there are no rows.
			DataTable dtb = GetPositionSettingsProperty(positionid.ToString());
			if (dtb != null && dtb.Rows.Count > 0)
			{
				return DbUtils.GetInt32Value(dtb.Rows[0]["nextInPositionNumberOwnerCount"], 0);
			}

			return 0;
		}

		public static string UpdatePositionsAllowExceed(string positionids, string isAllowExceeds)
		{
			DataTable dtb = PositionDB.GetPositionSettingsProperty(positionids);
			string positionCodes = "";
			string result = "";
			string positionName = "";
			string positionNumber = "";
			string nextInPositionNumber = "";


			// The i-th flag is paired with the i-th settings row. isAllowExceeds must therefore
			// list its flags in the order those rows come back and have at least as many entries.
			string[] aa = isAllowExceeds.Split(',');
			for (int i = 0; i < dtb.Rows.Count; i++)
			{
				// Enabling excess is always accepted and encoded as "id!1".
				if (aa[i] == "1")
				{
					positionCodes = positionCodes + "," + dtb.Rows[i]["PositionID"].ToString() + "!1";
				}
				else
				{
					// Disabling is refused with a message while nextExceedCount is above 0;
					// otherwise it is encoded as "id!0".
					int nextExceedCount = DbUtils.GetInt32Value(dtb.Rows[i]["nextExceedCount"], 0);
					if (nextExceedCount > 0)
					{
						positionName = dtb.Rows[i]["positionName"].ToString();
						positionNumber = dtb.Rows[i]["positionNumber"].ToString();
						nextInPositionNumber = dtb.Rows[i]["nextInPositionNumberOwnerCount"].ToString();
						result = result + "" + HRResource.GetResource("职位：", "009004027346") + "[" + positionName + "]" +
							HRResource.GetResource("；职位编制数：", "009004027342") + "[" + positionNumber + "]" +
							HRResource.GetResource("；应有在编人数：", "009004027343") + "[" + nextInPositionNumber + "]" +
							HRResource.GetResource("；该职位在编人数已满或已超过编制！", "009004027347") +
							HRResource.GetResource("不能将该职位编制属性设置为[不允许在编人数超过编制]！", "009004027348") +
							HRResource.GetResource("请先调整相应职位的编制或修改其职位上在职职员的是否在编属性！", "009004027349") +
							@" 
";
					}
					else
					{
						positionCodes = positionCodes + "," + dtb.Rows[i]["PositionID"].ToString() + "!0";
					}
				}
			}

			if (positionCodes != "")
			{
				// After the leading comma is dropped, the list reads like "g1!1,g2!0". Only
				// accepted positions reach PositionDB, and nothing is written when none were
				// accepted.
				positionCodes = positionCodes.Substring(1);//去掉第一个逗号
				PositionDB.UpdatePositionsAllowExceed(positionCodes);
			}

			return result;
		}

		public static bool IsExistsPositionSelfCode(string positionSelfCode)
		{
			return PositionDB.IsExistsPositionSelfCode(positionSelfCode);
		}

		/// <summary>
		/// An empty string means the new headcount is acceptable. isAllowExceed is read once,
		/// before the loop.
		/// </summary>
		public static string CheckPositionSetting(Guid positionId, int number)
		{
            //检查是否在正常范围之内
			DataTable dtb = PositionDB.GetPositionSettingsProperty(positionId.ToString());

			string strResult = "";
			string positionName = "";
			int positionNumber = 0;
            int nextInPositionNumber=0;
			int isAllowExceed = 0;
			PositionDB p = new PositionDB(positionId);
			isAllowExceed = p.IsAllowExceed;

			for (int i = 0; i < dtb.Rows.Count; i++)
			{
				// An empty positionNumber cell leaves the previous value in place, which is 0 for
				// the first row.
				if (dtb.Rows[i]["positionNumber"].ToString() !=string.Empty)
				{
					positionNumber = int.Parse(dtb.Rows[i]["positionNumber"].ToString());
				}

                //填写的职位编制数大于或等于原职位编制数
				if (number >= positionNumber)
				{
					// Raising or keeping the headcount returns at once, and so does a position
					// that allows excess. A message comes only when the number drops below the
					// existing in-number count: current 5, new 3 and count 4 give 4 > 3 and a
					// message, while a count of 3 passes.
					return string.Empty;
				}

				if (isAllowExceed == 1)
				{
					return string.Empty;
				}
                //已存在在编职员个数
                nextInPositionNumber = DbUtils.GetInt32Value(dtb.Rows[i]["nextInPositionNumberOwnerCount"], 0);
                //当前设置的职位编制数小于当前该职位上已有的在编职员个数  
                if(nextInPositionNumber>number)
				{
					// strResult is overwritten, not appended, so the returned text covers a single
					// row.
					positionName = dtb.Rows[i]["positionName"].ToString();
					strResult = ""
						+ HRResource.GetResource("职位：", "009004027346") + 
						"[" + positionName + "]" +
                        HRResource.GetResource("；职位编制数：", "009004027342") +
                        "[" + positionNumber + "]" +
                        HRResource.GetResource("；应有在编人数：", "009004027343") +
						"[" + nextInPositionNumber + "]\r\n" +
                        HRResource.GetResource("该职位编制已满！", "009004027354") +                        
                        HRResource.GetResource("不能减小该职位的编制！", "009004027355") + 
						"\r\n" + HRResource.GetResource("如果减小该职位的编制，请先修改职位的编制属性或者修改其职位上在职职员的是否在编属性！", "009004027356");
				}
			}

			return strResult;
		}

		/// <summary>
		/// 获取职位上职员的姓名
		/// </summary>
		/// <param name="positionId"></param>
		/// <returns></returns>
		public static DataTable GetEmpByPositionId(Guid positionId)
		{
			string sql;
			DataTable dt;

			// Builds a display name per assignment. Primary without a transfer type gives the
			// plain name, and non-primary without one adds the part-time label. Type 0 adds the
			// seconded-out label, type 1 adds the seconded-in label, and any other combination
			// gives NULL. Only status 1 employees are returned, with no ORDER BY.
			sql = @"SELECT a.EmID,a.PositionID,
					'Name' = CASE WHEN a.IsPrimary = '1' and a.TempTransferType is NULL THEN b.name 
						WHEN a.IsPrimary <> '1' and a.TempTransferType is NULL THEN b.Name +'"
				  + HRResource.GetResource("[兼职]", "009004025515") + @"'
						WHEN a.TempTransferType = 0 THEN b.Name +'"
				  + HRResource.GetResource("[借调调出]", "009004027284") + @"'
						WHEN a.TempTransferType = 1 THEN b.Name +'"
				  + HRResource.GetResource("[借调调入]", "009004027331") + @"'
						END
						FROM ORG_Position_Employee as a 
							join hm_employees as b 
								on a.emid=b.em_id where b.status=1 and 
									 (a.PositionID = ?) ";

			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("id", positionId));

			return dt;
		}

		/// <summary>
		/// 获取职位上职员的姓名
		/// </summary>
		/// <param name="positionID"></param>
		/// <returns></returns>
		public static string GetEmpNameByPositionID(Guid positionID)
		{
			// Joins the display names with commas and no spaces.
			DataTable dt = GetEmpByPositionId(positionID);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (dt != null && dt.Rows.Count > 0)
			{
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					// The separator goes in only once the builder holds text, so a leading row
					// with a NULL name, read as empty text, adds no comma.
					if (sb.ToString().Length != 0)
					{
						sb.Append("," + dt.Rows[i]["Name"].ToString());
					}
					else
					{
						sb.Append(dt.Rows[i]["Name"].ToString());
					}
				}
			}

			return sb.ToString();
		}
		/// <summary>
		///  当前职位职位系统名称
		/// </summary>
		/// <param name="positionId"></param>
		/// <returns></returns>
		public static string GetJobSystemName(Guid positionId)
		{
			// Company decides the source. If the company's position system is a reference, the
			// unit found by its PositionSystemKey is named; otherwise the company's own name is
			// used. With no company, the position's own unit name is returned.
			Position position = new Position(positionId);
			Company comm = position.Company;
			if (comm != null)
			{
				bool isRefer = comm.PositionSystemIsReferrence;
				if (isRefer)
				{
					OrganizationalUnit org = JobSystem.GetOrgUnitByJobSystemKey(comm.PositionSystemKey);
					return org.Name;
				}
				else
				{
					return comm.Name;
				}
			}
			else
			{
				//若公司为空，则取所在组织的名称
				OrganizationalUnit org = position.OrganizationalUnit;
				return org.Name;
			}
		}

        public static System.Data.DataTable getPostionList(string ids)
        {
            System.Data.DataTable dt;
            StringBuilder inList = new StringBuilder();
            System.Collections.ArrayList parms = new System.Collections.ArrayList();
            // Each comma part is trimmed of spaces and single quotes, empty parts are skipped, and
            // each id is bound as its own Guid parameter. "'a', 'b'," yields the marker list
            // "?,?", and a part that is not a Guid makes new Guid throw.
            foreach (string part in ids.Split(','))
            {
                string idText = part.Trim().Trim('\'').Trim();
                if (idText.Length == 0)
                {
                    continue;
                }
                if (inList.Length > 0)
                {
                    inList.Append(",");
                }
                inList.Append("?");
                parms.Add(DbUtils.MakeGuidInParam("", new Guid(idText)));
            }
            string sql = "select ID,Name,UnitID,Number_,ParentID,Code,IsPrincipal,Type,JobID from ORG_Position where ID IN (" + inList.ToString() + ") order by code";
            // The ArrayList is converted to the parameter array in the same order as the markers.
            DbUtils.RunSelectCommand(sql, out dt, (IDbDataParameter[])parms.ToArray(typeof(IDbDataParameter)));
            return dt;
        }
		/// <summary>
		/// 根据职位Id获取岗位名称
		/// </summary>
		/// <param name="positionId"></param>
		/// <returns></returns>
		private string GetJobName(Guid positionId)
		{
			DataTable dtb;
			// Because of the inner join, a position without a job, or with a JobID not in Org_Job,
			// returns no row and so an empty string. A NULL name also gives an empty string.
			string strSQL = @"
							SELECT oj.Name From Org_Position op
                                   INNER JOIN Org_Job oj on op.JobID = oj.ID
                                       WHERE op.ID = ?
							";
			DbUtils.RunSelectCommand(strSQL, out dtb,
				DbUtils.MakeGuidInParam("", positionId));
			if (dtb != null && dtb.Rows.Count > 0)
			{
				if (dtb.Rows[0]["Name"] != DBNull.Value)
					return dtb.Rows[0]["Name"].ToString();
				else
					return string.Empty;
			}
			else
			{
				return string.Empty;
			}
		}

        /// <summary>
        /// 获取当前组织下与源职位同名的其他职位
        /// </summary>
        /// <param name="sourcePositionId"></param>
        /// <param name="destinationPositionId"></param>
        /// <returns></returns>
        public DataTable GetSourcePositionAndDestinationPositionInfo(Guid sourcePositionId, Guid destinationPositionId)
        {
            // Finds live positions in the destination's unit whose name, trimmed at both ends,
            // equals the source's trimmed name, excluding the source itself. Parameters follow the
            // ? order: the destination id, then the source id twice. The instance id is not used.
            string strSQL = @"
							SELECT op.NAME,op.IsDelete 
										FROM ORG_Position op
										INNER JOIN ORG_Position destination ON destination.UnitID = op.UnitID AND destination.ID =?
										INNER JOIN ORG_Position source ON RTRIM(LTRIM(source.Name)) = RTRIM(LTRIM(op.Name)) AND source.ID =?
                                              WHERE op.ID <> ? AND op.IsDelete = 0
							";
            DataTable dt = new DataTable();
            DbUtils.RunSelectCommand(strSQL, out dt,
                    DbUtils.MakeGuidInParam("", destinationPositionId),
                    DbUtils.MakeGuidInParam("", sourcePositionId),
                    DbUtils.MakeGuidInParam("", sourcePositionId));
            return dt;
        }

        public static bool IsExistsPositionName(string positionName, Guid unitID)
        {
            return PositionDB.IsExistsPositionName(positionName, unitID);
        }
        /// <summary>
        /// 相应的人是否能够管理在编职位,定时器和mgr控制
        /// </summary>
        /// <param name="positionId"></param>
        /// <param name="empId"></param>
        /// <param name="dimissionDate"></param>
        /// <returns></returns>
        public static System.Data.DataTable getPosUnitSettingByempId(Guid positionId, Guid empId, DateTime dimissionDate)
        {
            System.Data.DataTable dt = new DataTable();
            string strSql;
            // A default date means no dimission date, so records with a null dimission date are
            // looked up.
            if (dimissionDate == DateTime.MinValue)
            {
                strSql = @"
						SELECT * FROM Wf_biz_InpositionInfo
							WHERE PositionID=? AND EM_ID=? AND DimissionDate is null
						";
                DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("", positionId),
                    DbUtils.MakeGuidInParam("", empId));
            }
            else
            {
                // With a real date, only records whose DimissionDate equals it exactly are
                // returned.
                strSql = @"
						SELECT * FROM Wf_biz_InpositionInfo
							WHERE PositionID=? AND EM_ID=? AND DimissionDate=?
						";
                DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("", positionId),
                    DbUtils.MakeGuidInParam("", empId), DbUtils.MakeDateTimeInParam("", dimissionDate));
            }
            return dt;
        }

        public static DataTable GetPositionProperyCtg()
        {
            // Returns the items of every item class with the fixed business type, excluding
            // deleted ones, ordered by FNumber.
            string strSql = @"SELECT a.FItemID,a.FItemclassID,a.FNumber,a.FName,a.FParentID,a.FLevel 
						FROM HR_Base_Item a
						JOIN HR_Base_Itemclass b on b.FItemClassID=a.FItemClassID 
						WHERE b.FBusinessTypeID = '173191B1-9F19-4FCB-A38C-D262567E5E6F' 
						AND a.FDeleted=0 
						ORDER BY a.FNumber ";

            DataTable dt = new DataTable();

            DbUtils.RunSelectCommand(strSql, out dt);

            return dt;
        }

        public static DataTable GetPositionPropertyDetail()
        {
            // Links public codes to items through HR_Base_ItemRef by matching FrefID against FID
            // converted to NVARCHAR(200). The category filter sits in the last join's ON clause,
            // which for an inner join filters the same as a WHERE would.
            string strSql = @"SELECT  c.FitemID as [CateID],  c.Fnumber as [CateCode],  c.Fname as [CateName],  
						a.[FID] as  [FID], a.[FNumber] AS [FNumber], a.[FName] AS [FName], 
						a.[FIndex] AS [FIndex] 
						From HR_Base_PublicCode a  
						Inner JOIN HR_Base_ItemRef b on convert(Nvarchar(200),a.FID)=b.FrefID 
						Inner JOIN HR_Base_Item c on b.FItemID=c.FItemid  
						Inner JOIN HR_Base_Itemclass d on d.FItemClassID=c.FItemClassid  
						AND a.FCategoryTypeID='173191B1-9F19-4FCB-A38C-D262567E5E6F'
						ORDER BY a.FINDEX";

            DataTable dt = new DataTable();
            DbUtils.RunSelectCommand(strSql, out dt);

            return dt;
        }

        public static DataTable GetEmployeesInfoByPosIDs(string posIDs)
        {
            DataTable dt = new DataTable();

            // An empty string skips the query and returns an empty table with no columns.
            if (posIDs.Length > 0)
            {
                // Quotes are doubled first, then each comma becomes quote-comma-quote, so "x,y"
                // becomes "'x','y'". Spaces after commas stay inside the quotes.
                posIDs = "'" + EscapeSql(posIDs).Replace(",", "','") + "'";

                // Returns only primary assignments, with the position name as PName.
                string sql = @"SELECT hm.EM_ID,hm.Name,ope.PositionID,P.name as PName
					FROM HM_Employees hm
					INNER JOIN org_position_employee ope ON hm.EM_ID=ope.EmID and ope.IsPrimary=1
						and ope.PositionID IN({0}) 
                    INNER JOIN org_position P ON P.id=ope.PositionID";

                sql = string.Format(sql, posIDs);

                DbUtils.RunSelectCommand(sql, out dt);
            }

            return dt;
        }
        public static Guid GetCompanyID(Guid positionID)
        {
            DataTable dt = new DataTable();
            string sql;
            // The left join matches every company unit whose k3UnitCode is a prefix of the
            // position's unit code (CHARINDEX returning 1), so company "01" matches unit "0102".
            // The ID from the first returned row is taken.
            sql = @"select z.ID
				FROM ORG_Position  Inner JOIN ORG_Unit u ON u.ID = ORG_Position.UnitID  AND ORG_Position.IsDelete = '0'
				left join 
				(  
					select ORG_Unit.* from 
					ORG_Company  Inner JOIN   ORG_Unit on ORG_Company.unitid=  ORG_Unit.ID ) z
					on charindex( z.k3UnitCode,u.k3UnitCode, 1) =1 
					where org_position.id=?
					order by  u.k3UnitCode
				";

            Guid siteID;
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeGuidInParam("", positionID));
            // Both no row (a missing or deleted position) and a NULL company ID (no prefix match)
            // give Guid.Empty.
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["ID"] == DBNull.Value || dt.Rows[0]["ID"] == null)
                {
                    siteID = Guid.Empty;
                }
                else
                {
                    siteID = new Guid(dt.Rows[0]["ID"].ToString());
                }
            }
            else
            {
                siteID = Guid.Empty;
            }
            return siteID;
        }
        /// <summary>
        /// 职位相关的异动流程
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isValidStatus">0进行中 1审核通过</param>
        /// <returns></returns>
        public static DataTable GetRelatedTransation(Guid id, int isValidStatus)
        {
            // Loads the position only to read its Code, then filters by that code as a prefix.
            return Position.GetRelatedTransation(new Position(id).Code, isValidStatus);
        }
        /// <summary>
        /// 职位相关的异动流程
        /// </summary>
        /// <param name="code"></param>
        /// <param name="isValidStatus">0进行中 1审核通过</param>
        /// <returns></returns>
        public static DataTable GetRelatedTransation(string code, int isValidStatus)
        {
            // {0} is the status, {1} the escaped code prefix and {2}-{7} the localized type
            // labels. Workflow tables with before and after positions contribute one branch per
            // side, so a record appears twice when both sides match different positions; UNION
            // merges the two only when the sides are equal. A UNION takes its column names from
            // the first branch, which is why the outer query joins on PositioinID. The code filter
            // in WHERE drops rows whose position is missing.
            string strSql = @"
            SELECT t.ID,EmployeeName,TransationType,(u.FullName+'/'+p.Name) AS PositionName,ApplicationDate,EffectiveDate
            FROM
            (
                select ID,EmployeeName,'{2}' AS TransationType,ApplicationDate,RedployDate AS [EffectiveDate],A_PositionID AS PositioinID
                from Wf_biz_RedployInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{2}' AS TransationType,ApplicationDate,RedployDate AS [EffectiveDate],B_PositionID AS PositioinID
                from Wf_biz_RedployInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{3}' AS TransationType,ApplicationDate,InUnActivatedServiceDate AS [EffectiveDate],PositionID
                from Wf_biz_InUnActivatedServiceInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{4}' AS TransationType,ApplicationDate,InActiveServiceDate AS [EffectiveDate],A_PositionID AS PositioinID
                from Wf_biz_InActiveServiceInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{4}' AS TransationType,ApplicationDate,InActiveServiceDate AS [EffectiveDate],B_PositionID AS PositioinID
                from Wf_biz_InActiveServiceInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{5}' AS TransationType,ApplicationDate,ReEngageBeginDate AS [EffectiveDate],B_PositionID AS PositionID
                from Wf_biz_ReEngageInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{6}' AS TransationType,ApplicationDate,TransferOutDate AS [EffectiveDate],A_PositionID AS PositioinID
                from Wf_biz_TransferOutInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{6}' AS TransationType,ApplicationDate,TransferOutDate AS [EffectiveDate],B_PositionID AS PositioinID
                from Wf_biz_TransferOutInfo WHERE IsValidStatus = {0}
                union
                select ID,EmployeeName,'{7}' AS TransationType,ApplicationDate,TransferInDate AS [EffectiveDate],C_PositionID AS PositionID
                from Wf_biz_TransferInInfo WHERE IsValidStatus = {0}
            ) AS t
                LEFT JOIN ORG_Position p ON t.PositioinID = p.ID
                LEFT JOIN ORG_Unit u ON p.UnitID = u.ID
            WHERE p.Code LIKE '{1}%'
            ORDER BY TransationType,PositionName";

            DataTable dt;
            // isValidStatus is formatted as a plain number, and code passes through EscapeSql
            // before it is placed in the LIKE literal.
            strSql = string.Format(strSql, isValidStatus, EscapeSql(code)
                , HRResource.GetResource("异动", "009019031897")
                , HRResource.GetResource("在职转不在职", "009020034723")
                , HRResource.GetResource("不在职转在职", "009020034724")
                , HRResource.GetResource("返聘", "009004025804")
                , HRResource.GetResource("借调调出", "009020034725")
                , HRResource.GetResource("借调调入", "009020034597"));
            DbUtils.RunSelectCommand(strSql, Isolation.Default, out dt);
            return dt;
        }

        /// <summary>
        /// 复制职位描述到目标职位
        /// </summary>
        /// <param name="fromPos"></param>
        /// <param name="toPosID"></param>
        public static void CopyPositionDescription(Position fromPos, Guid toPosID)
        {
            // Every step writes to the target position's description, obtained through
            // toPos.Description. None of the steps deletes the target's existing duties,
            // requirements, competencies or custom rows, so copying twice adds them twice.
            Position toPos = new Position(toPosID);
            PositionDescription toPosDes = toPos.Description;
            PositionDescription fromPosDes = fromPos.Description;
            //复制基本信息(已存在 也执行该）
            UpdateBaseDescription(fromPos, toPosDes);
            //复制描述责任
            CopyDescriptionDuty(fromPosDes, toPosDes.ID);
            //复制职位要求
            CopyPositionRequirement(fromPosDes, toPosDes.ID);
            //复制职位能力要求
            CopyPositionCompetency(fromPos, toPosID);
            //复制自定义表
            CopyPosCustomTableInfo(fromPos, toPosID);
        }

        /// <summary>
        /// 复制职位说明基本信息
        /// </summary>
        /// <param name="fromPos"></param>
        /// <param name="toDes"></param> 
        public static void UpdateBaseDescription(Position fromPos, PositionDescription toDes)
        {
            PositionDescription fromPosDes = fromPos.Description;
            // Copies the purpose, responsibility and description text while keeping the target's
            // own CreateTime.
            toDes.Update(fromPosDes.Purpose, fromPosDes.Responsibility, fromPosDes.Description, toDes.CreateTime);
        }

        /// <summary>
        /// 复制描述责任
        /// </summary>
        /// <param name="fromPsDes"></param>
        /// <param name="toPosDesID"></param>
        public static void CopyDescriptionDuty(PositionDescription fromPsDes, Guid toPosDesID)
        {
            // Creates one new duty on the target for each source duty, with the same description
            // and weight.
            foreach (PositionDescDuty pdd in fromPsDes.Duties)
            {
                PositionDescDuty.Create(toPosDesID, pdd.Description, pdd.Weight);
            }
        }

        /// <summary>
        /// 复制职位要求
        /// </summary>
        /// <param name="fromPsDes"></param>
        /// <param name="toPosDesID"></param>
        public static void CopyPositionRequirement(PositionDescription fromPsDes, Guid toPosDesID)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into ORG_PDescriptionExtraReq(ID,Description,PositionDescriptionID,Title,Importance,ListOrder)");
            // A single INSERT ... SELECT copies every requirement row of the source description
            // under the target description id, with a fresh newid() key per row. The leading
            // spaces of the appended line keep the two halves of the statement apart.
            sql.AppendLine("    select newid(),Description,'" + toPosDesID + "',Title,Importance,ListOrder from ORG_PDescriptionExtraReq where PositionDescriptionID = '" + fromPsDes.ID.ToString() + "'");
            DbUtils.RunCommand(sql.ToString());           
        }

        /// <summary>
        /// 复制职位能力要求
        /// </summary>
        /// <param name="fromPos"></param>
        /// <param name="toPosID"></param>
        public static void CopyPositionCompetency(Position fromPos, Guid toPosID)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into HR_CMP_PositionCompetency(ID,PositionID,CompetencyID,LevelID,ImportID)");
            // Same INSERT ... SELECT pattern, keyed by position id, copying the competency, level
            // and import id.
            sql.AppendLine("    select newid(),'" + toPosID + "',CompetencyID,LevelID,ImportID from HR_CMP_PositionCompetency where PositionID = '" + fromPos.ID.ToString()+"'");
            DbUtils.RunCommand(sql.ToString());
        }

        /// <summary>
        /// 复制职位备注信息
        /// </summary>
        /// <param name="fromPos"></param>
        /// <param name="toPosID"></param>
        public static void CopyPosCustomTableInfo(Position fromPos, Guid toPosID)
        {
            // Compared with ToUpper below because Guid.ToString yields lowercase hex, while this
            // constant is uppercase.
            string posFieldId = "266993DD-17F6-4F6D-8634-CA6BF201BFD1";
            Table posTable = new Table(new Guid("C645DE4E-FCF5-47A8-83A7-CB30660D21A4"));
            FieldValue posFldVal = new FieldValue(new Guid(posFieldId), fromPos.ID);
            // Reads the custom-table rows whose position field equals the source id; only the
            // first row is copied.
            System.Data.DataTable fromPosTableInfo = posTable.GetData(posFldVal);
            if (fromPosTableInfo.Rows.Count > 0)
            {
                DataRow drInfo = fromPosTableInfo.Rows[0];
                FieldValueCollection fvc = new FieldValueCollection();
                foreach (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField tfd in posTable.Fields)
                {
                    // The position field gets the target id, one fixed field id is left out, and
                    // every other field takes the source row's value by its SysName.
                    if ((tfd.ID).ToString().ToUpper() == posFieldId)
                    {
                        FieldValue fv = new FieldValue(tfd.ID, toPosID);
                        fvc.Add(fv);
                    }
                    else if (tfd.ID.ToString().ToUpper() != "B21914DC-B447-428C-B8F0-4C0783AE3E76")
                    {
                        FieldValue fv = new FieldValue(tfd.ID, drInfo[tfd.SysName]);
                        fvc.Add(fv);
                    }
                }
                // Inserts one new row for the target; nothing is written when the source had no
                // row.
                posTable.CreateRow(fvc);
            }
        }

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeSql(string value)
		{
			// Doubles single quotes so the value can sit inside a quoted SQL literal: it's becomes
			// it''s. null passes through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}
        #endregion
    }
}
