/*
 * Reads and maintains HR permission assignments for positions and for CC users. It also works out,
 * for an employee or position, which organisational unit codes each right may act on. Instances
 * wrap one HRMS_Permissions row and load it lazily, while nearly all the work is in static methods
 * that build SQL, run it through DbUtils or the RightManageDB classes, and post-process the
 * DataTables. Rights reach a position three ways, all merged with UNION: direct rows in
 * HRMS_PositionRight, rights of groups the position belongs to, and two fixed groups. The first
 * fixed group applies to everyone, the second only to principal positions. Range resolution then
 * turns each right's stored range into unit codes, falling back to the position's company code
 * and, for principal positions, the code of the unit they head.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	/// <summary>
	/// 权限类
	/// </summary>
	public class Right
	{
		/// <summary>
		/// Range levels used by GetEmpRightRange, GetRangesOfAll and AdjustPositionRight. NoneRange
		/// applies when the permission's RightType is false or its default range is disabled;
		/// DefaultRange when it is range-typed but not Updated; AdvanceRange when it is both
		/// range-typed and Updated. GetUserPermissionRanges uses the literals 0, 1 and 2 with the
		/// same meaning.
		/// </summary>
		private const int NoneRange = 0;
		private const int DefaultRange = 1;
		private const int AdvanceRange = 2;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="ID">权限ID</param>
		public Right(Guid ID)
		{
			// Only the ID is stored here; RowCache stays null, so the first read of Name,
			// Name_CHT, Name_EN or Type runs Load.
			this.m_id = ID;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="row">权限信息表的一行</param>
		public Right(DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException();
			// The row is cached as given and no query is run, so it must already carry the ID,
			// Name, name_CHT, name_EN and RightType columns that the getters read.
			this.RowCache = row;
			this.m_id = DbUtils.GetGuidValue(this.RowCache["ID"]);
		}

		/// <summary>
		/// Holds the HRMS_Permissions row for this right once it is known; null means not yet
		/// loaded.
		/// </summary>
		protected DataRow RowCache;

		private Guid m_id;
		///<summary>
		/// 权限的ID
		///</summary>
		public Guid ID
		{
			get{return m_id;}
			set{m_id = value;}
		}

		///<summary>
		/// 权限的中文名
		///</summary>
		public string Name
		{
			get
			{
				// Lazy load: the first property read queries the database, and later reads reuse
				// the cached row.
				if(RowCache == null)
					Load(m_id);
				return DbUtils.GetStringValue(RowCache["Name"]);
			}
			set
			{
				throw new Exception("To do!");
			}
		}

		/// <summary>
		/// 繁体中文权限名
		/// </summary>
		public string Name_CHT
		{
			get
			{
				if(RowCache == null)
					Load(m_id);
				// Load selects the column as Name_cht; DataRow lookup by name falls back to a
				// case-insensitive match, so "name_CHT" still resolves.
				return DbUtils.GetStringValue(RowCache["name_CHT"]);
			}
			set
			{
				throw new Exception("To do!");
			}
		}

		/// <summary>
		/// 英文权限名
		/// </summary>
		public string Name_EN
		{
			get
			{
				if(RowCache == null)
					Load(m_id);
				return DbUtils.GetStringValue(RowCache["name_EN"]);
			}
			set
			{
				throw new Exception("To do!");
			}
		}

		///<summary>
		/// 权限的类型
		///</summary>
		public RightType Type
		{
			get
			{
				if(RowCache == null)
					Load(m_id);
				// The stored RightType is read as a boolean, and Enum.ToObject maps false to 0 and
				// true to 1, so only those two RightType values can come back.
				return (RightType)Enum.ToObject(typeof(RightType),
					DbUtils.GetBooleanValue(this.RowCache["RightType"]));
			}
			set
			{
				throw new Exception("To do!");
			}
		}

		/// <summary>
		/// 加载权限信息
		/// </summary>
		/// <param name="ID">权限ID</param>
		protected void Load(Guid ID)
		{
			DataTable dt;
			// Reads the same five columns the property getters use, for exactly one permission ID.
			string sql = "Select ID,Name,RightType,Name_cht,Name_en From HRMS_Permissions Where ID='"+ID.ToString()+"'";
			DbUtils.RunSelectCommand(sql,out dt);
			// A missing permission throws rather than leaving RowCache null, so a property read on
			// a deleted right fails with this message.
			if(dt.Rows.Count==0)
				throw new Exception(HRResource.GetResource("当前ID：", "009004026752")+ID.ToString()+HRResource.GetResource("在表HRMS_Permissions中已不存在", "009004026753"));
			this.RowCache = dt.Rows[0];
		}

		/// <summary>
		/// 验证职位是否拥有此权限
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rID">权限ID</param>
		/// <returns>拥有权限返回1，不存在权限返回0</returns>
		public static int HowRights(Guid pID,Guid rID)
		{
			// Whether the position is a principal decides if the second fixed group counts: endStr
			// becomes " 1=1" for a principal and " 1=0" otherwise.
			string cmdTxt = "Select Count(*) From ORG_Position Where ID = '"+pID.ToString()+"' And IsPrincipal = 1";
			string endStr;
			int count = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(cmdTxt),0);
			if (count == 0)
			{
				endStr = " 1=0";
			}
			else
			{
				endStr = " 1=1";
			}
			// Unions three sources filtered to the same rID: direct position grants, grants
			// through the position's groups, and the two fixed groups. Because every branch yields
			// only RightID equal to rID and UNION removes duplicates, the count is 1 when any
			// source grants the right and 0 otherwise.
			cmdTxt = "Select Count(*) From (Select RightID From HRMS_PositionRight  Where PositionID='"+pID.ToString()+"'" +
				" And RightID='"+rID.ToString()+"'" +
				" "+
				" Union"+
				" "+
				" Select B.RightID From HRMS_RightGroup_Position A Left Join HRMS_RightGroup_Right B On A.GroupID=B.GroupID" +
				" Where A.PositionID='"+pID.ToString()+"' And B.RightID='"+rID.ToString()+"'"+
				" "+
				" Union"+
				" "+
				" Select RightID From HRMS_RightGroup_Right" +
				" Where (GroupID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}'" +
				" Or (GroupID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}'" +
				"     And "+ endStr +"))"+
				" And RightID='"+rID.ToString()+"'"+
				")  As C";
			count = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(cmdTxt),0);
			return count;
		}

		/// <summary>
		/// 删除权限
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rID">权限ID</param>
		/// <param name="uID">权限范围ID</param>
		public static void DeleteRightRange(Guid pID, Guid rID, Guid uID)
		{
			// Removes a single range row, matched on position, right and range unit together;
			// other ranges for the same right are kept.
			string cmdTxt =
				@"Delete HRMS_PositionRight_Range
					  Where PositionID = '"+ pID.ToString() +
				@"' And RightID = '"+ rID.ToString() +
				@"' And Range = '"+ uID.ToString() +"'";
			DbUtils.RunCommand(cmdTxt);
		}


		/// <summary>
		/// 获得职位所拥有的所有权限，包括通过分组方式获得的权限
		/// </summary>
		/// <param name="pID">职位的ID</param>
		/// <returns>权限对象引用的数组</returns>
		public static ArrayList GetAllRights(Guid pID)
		{
			ArrayList lst=new ArrayList();
			DataTable dt;
			// Delegates to Position.GetPermissions, which per the summary includes group-derived
			// rights; each row is wrapped as a Right holding only its ID.
			HumanSystem.Position position=new HumanSystem.Position(pID);
			dt=position.GetPermissions();
			foreach(DataRow row in dt.Rows)
			{
				// Only the ID is taken here, so reading a name later costs one HRMS_Permissions
				// query per Right object.
				lst.Add(new Right((Guid)row["ID"]));
			}
			return lst;
		}

		/// <summary>
		/// 获得职位所拥有的所有除管理权外的权限，包括通过分组方式获得的权限
		/// </summary>
		/// <param name="pID">职位的ID</param>
		/// <returns>权限对象引用的数组</returns>
		public static ArrayList GetAllRightsExceptManageRight(Guid pID)
		{
			ArrayList lst=new ArrayList();
			DataTable dt;
			HumanSystem.Position position=new HumanSystem.Position(pID);
			// Same as GetAllRights but uses GetPermissionsExceptManageRight; SetRight relies on
			// this narrower list when deciding which rights to delete.
			dt=position.GetPermissionsExceptManageRight();
			foreach(DataRow row in dt.Rows)
			{
				lst.Add(new Right((Guid)row["ID"]));
			}
			return lst;
		}

		/// <summary>
		/// 根据职位ID获取其拥有的权限集合能包括通过分组方式获得的权限
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <returns></returns>
		public static DataTable GetAllRightsByPositionID(Guid pID)
		{
			DataTable dt;
			HumanSystem.Position position=new HumanSystem.Position(pID);
			dt=position.GetPermissions();
			return dt;
		}

		/// <summary>
		/// 获得员工自身所有职位拥有的、实际分配的权范围的集合
		/// </summary>
		/// <param name="empID">员工ID</param>
		/// <returns>权限详细信息集合</returns>
		public static DataTable GetEmpRightRange(Guid empID)
		{
			// Guid.Empty means no right filter, so ranges for every right of every self position
			// are returned.
			return GetEmpRightRange(empID,Guid.Empty);
		}

		/// <summary>
		/// 获得员工自身所有职位拥有的、实际分配的权范围的集合
		/// </summary>
		/// <param name="empID">员工ID</param>
		/// <param name="rightID">权限ID</param>
		/// <returns>权限详细信息集合</returns>
		/// <remarks>
		/// 此处这样取值是无条件的。例如：有几个表的名字都为考勤、管理权范围的，那么如果用权限名称取得单位，此处就会变成一个了
		/// </remarks>
		public static DataTable GetEmpRightRange(Guid empID, Guid rightID)
		{
			// Result schema. ImportRow copies values into columns of matching name, so only these
			// six columns survive from the query rows (Updated, for example, is dropped).
			DataTable dt = new DataTable();
			DataColumn dCol = new DataColumn("pCode", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("rName", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("uCode", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("Type", System.Type.GetType("System.Byte"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("uID", typeof(Guid));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("RightID", typeof(Guid));
			dt.Columns.Add(dCol);

			// For manager-group and CEO-group employees, @@Every becomes " 1=0", which removes the
			// first fixed group's rights from the query; every other employee keeps them.
			RightGroupClass rgc = RightGroup.GetEmployeeGroups(empID);
			string endStr = " 1=1";
			if (rgc == RightGroupClass.ManagerGroup)
			{
				endStr = " 1=0";
			}
			else if (rgc == RightGroupClass.CEOGroup)
			{
				endStr = " 1=0";
			}

			string rName, uUpdate;
			string cmdTxt;
			DataTable rangeDt;
			Guid positionId;
			// One query per position the employee holds; rows from every position are appended to
			// the same result, so a right held through two positions appears twice.
			DataTable dtPosition = HumanSystem.Position.GetSelfPositions(empID);
			DataRow row;
			Guid oID;
			int count;
			foreach(DataRow posRow in dtPosition.Rows)
			{
				row = posRow;				
				oID = DbUtils.GetGuidValue(row["ID"]);
				// @@Con is decided per position: " 1=1" only when this position is a principal,
				// which admits the second fixed group's rights.
				cmdTxt = "Select Count(*) From ORG_Position Where ID = '"+row["ID"].ToString()+"' And IsPrincipal = 1";
				count = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(cmdTxt),0);
				if (count == 0)
				{
					uUpdate = " 1=0";
				}
				else
				{
					uUpdate = " 1=1";
				}
				if (rightID == Guid.Empty )
				{
					// The union gathers direct grants with their ranges, group grants with ranges
					// stored for this position, fixed-group rights with ranges stored for this
					// position, and fixed-group rights with a null range. It then joins position
					// code, permission name/flags and range unit code.
					cmdTxt = 
						@"Select C.Code As pCode,D.Name As rName,E.Code As uCode,D.Updated As Updated,D.RightType As Type,E.ID As uID,RightTable.RightID 
					From (
					--Select distinct PositionID,RightID,Range 
						--From HRMS_PositionRight_Range 
						--Where PositionID=?
					--Union
						Select distinct A.PositionID,A.RightID,B.Range 
						From HRMS_PositionRight A 
						Left Join HRMS_PositionRight_Range B On A.PositionID=B.PositionID And A.RightID=B.RightID
						Where A.PositionID=?
                    Union 
						Select ? As PositionID,B.RightID,C.Range 
						From HRMS_RightGroup_Position A Inner Join HRMS_RightGroup_Right B On A.GroupID=B.GroupID
                        Left Join HRMS_PositionRight_Range C On A.PositionID=C.PositionID And C.RightID=B.RightID
						Where A.PositionID=?
                    Union
                        --处理我的工作台以及组织单元负责人组的权限范围
                        SELECT B.POSITIONID,B.RIGHTID,B.RANGE 
                        FROM HRMS_RightGroup_Right A
                        Left Join HRMS_PositionRight_Range B On (A.RIGHTID=B.RIGHTID)
                        WHERE ((A.GROUPID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}'  And @@Every)
                        Or (A.GROUPID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}' And  @@Con))
                        AND B.POSITIONID=?  
                    Union
						Select ? As PositionID,B.RightID,null As Range 
						From HRMS_RightGroup A Inner Join HRMS_RightGroup_Right B On A.ID=B.GroupID 
						Where (A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688410' And @@Every) Or (A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688411' And @@Con)
                    ) As RightTable
					Left Outer Join Org_Position C On RightTable.PositionID=C.ID
					Left Outer Join HRMS_Permissions D On RightTable.RightID=D.ID
					Left Outer Join Org_Unit E On RightTable.Range=E.ID ";
				}
				else
				{

					cmdTxt = 
						@"Select C.Code As pCode,D.Name As rName,E.Code As uCode,D.Updated As Updated,D.RightType As Type,E.ID As uID,RightTable.RightID 
					From (
					--Select distinct PositionID,RightID,Range 
						--From HRMS_PositionRight_Range 
						--Where PositionID=? and rightID='@@RightID'
					--Union
						Select distinct A.PositionID,A.RightID,B.Range 
						From HRMS_PositionRight A 
						Left Join HRMS_PositionRight_Range B On A.PositionID=B.PositionID And A.RightID=B.RightID
						Where A.PositionID=? and B.rightID='@@RightID'
                    Union 
						Select ? As PositionID,B.RightID,C.Range 
						From HRMS_RightGroup_Position A Inner Join HRMS_RightGroup_Right B On A.GroupID=B.GroupID
                        Left Join HRMS_PositionRight_Range C On A.PositionID=C.PositionID And C.RightID=B.RightID
						Where A.PositionID=? and B.rightID='@@RightID'
                    Union
                        --处理我的工作台以及组织单元负责人组的权限范围
                        SELECT B.POSITIONID,B.RIGHTID,B.RANGE 
                        FROM HRMS_RightGroup_Right A
                        Left Join HRMS_PositionRight_Range B On (A.RIGHTID=B.RIGHTID)
                        WHERE ((A.GROUPID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}'  And @@Every)
                        Or (A.GROUPID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}' And  @@Con))
                        AND B.POSITIONID=?  and B.rightID='@@RightID'
                    Union
						Select ? As PositionID,B.RightID,null As Range 
						From HRMS_RightGroup A Inner Join HRMS_RightGroup_Right B On A.ID=B.GroupID 
						Where ((A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688410' And @@Every) Or (A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688411' And @@Con)) and B.rightID='@@RightID'
                    ) As RightTable
					Left Outer Join Org_Position C On RightTable.PositionID=C.ID
					Left Outer Join HRMS_Permissions D On RightTable.RightID=D.ID
					Left Outer Join Org_Unit E On RightTable.Range=E.ID ";

					// Narrows every branch to the requested right by textual substitution of the
					// @@RightID token.
					cmdTxt = cmdTxt.Replace("@@RightID",rightID.ToString());
				}

				// The @@Con and @@Every tokens are replaced with literal SQL conditions, so each
				// fixed group is switched on or off per position and per employee class.
				cmdTxt = cmdTxt.Replace("@@Con",uUpdate);
				cmdTxt = cmdTxt.Replace("@@Every",endStr);
				positionId = new Guid(row["ID"].ToString());
				// Five positional parameters, all the same position ID, one for each active ?
				// placeholder in the query.
				DbUtils.RunSelectCommand(cmdTxt,
					out rangeDt,
					DbUtils.MakeGuidInParam("",positionId),
					DbUtils.MakeGuidInParam("",positionId),
					DbUtils.MakeGuidInParam("",positionId),
					DbUtils.MakeGuidInParam("",positionId),
					DbUtils.MakeGuidInParam("",positionId));
				// companyCode is the fallback unit code for default ranges; companyManagerUnitCode
				// is empty unless this position is a non-deleted principal, in which case it is
				// the code of the unit it heads.
				string companyCode = GetCompanyCode((Guid)row["ID"]);
				string companyManagerUnitCode = GetUnitCodeOfManager(oID);
				foreach(DataRow drRange in rangeDt.Rows)
				{
					int rangeType = 0;
					bool rangeUpdate = true;

					// A stored FEnableDefaultRange of "0" for this position and right forces
					// NoneRange below and also skips the manager-unit block.
					rangeUpdate = IsEnableDefaultRange(positionId,new Guid(drRange["RightID"].ToString()));

					if(DbUtils.GetBooleanValue(drRange["Type"]) && rangeUpdate != false)
					{
						if(DbUtils.GetBooleanValue(drRange["Updated"],false))
							rangeType = AdvanceRange;//可查，可增加，可修改
						else
							rangeType = DefaultRange;//可查，可增加，不可修改
					}
					else
					{
						rangeType = NoneRange;//不可查，也不可增加，不可修改。
					}

					if (rangeType == DefaultRange)
					{
						// With no stored range, a DefaultRange right covers the company.
						if (drRange["uCode"] == System.DBNull.Value || drRange["uCode"].ToString() == "")
						{
							drRange["uCode"] = companyCode;
						}
						else if (drRange["uCode"].ToString().IndexOf(companyCode,0) == -1)
						{
							// Company and range codes are unrelated (neither contains the other).
							// Example: companyCode "0101", uCode "0203". A copy with uCode "0101"
							// is imported first, then the original row is restored and imported at
							// the end, giving two rows.
							if (companyCode.IndexOf(drRange["uCode"].ToString(),0) == -1 && drRange["uCode"].ToString() != companyCode)
							{
								string oldCode = drRange["uCode"].ToString();

								drRange["uCode"] = companyCode;

								// The same DataRow is imported twice with different uCode values;
								// the value must be restored before the final ImportRow or the
								// original range is lost.
								dt.ImportRow(drRange);

								drRange["uCode"] = oldCode;
							}
							
						}
						else
						{
							// The range code contains the company code (for example "010105"
							// against "0101"), so it is widened to the company. A range code that
							// is contained in the company code, such as "01", falls through
							// unchanged.
							drRange["uCode"] = companyCode;
						}
					}
					else if (rangeType == AdvanceRange)
					{
						rName = DbUtils.GetStringValue(drRange["rName"]);

						// An Updated right with no stored range gets the company code only when it
						// is the sole row with that permission name in this position's results; if
						// other rows share the name, the null range is kept.
						if (drRange["uCode"]==System.DBNull.Value && rangeDt.Select("rName='"+rName+"'").Length==1 )
						{
							drRange["uCode"] = companyCode;
						}
					}

					#region 基础层次单位管理权
					//判断是否分配了编制单位的管理权
					if(companyManagerUnitCode != string.Empty)
					{
						// For a principal position, the unit it heads is merged into the range
						// using the same three cases as the company code. The difference is that
						// the disjoint case adds a fresh row instead of importing a modified copy.
						if(rangeUpdate /*基础情况下的可修改*/)
						{
							if (drRange["uCode"] == System.DBNull.Value || drRange["uCode"].ToString() == "")
							{
								drRange["uCode"] = companyManagerUnitCode;
							}
							else if (drRange["uCode"].ToString().IndexOf(companyManagerUnitCode,0) == -1)
							{
								if (companyManagerUnitCode.IndexOf(drRange["uCode"].ToString(),0) == -1)
								{
									#region 避免相同的记录，向DT中复制两次
									// A manager-unit row for the same permission name may already
									// exist from an earlier row or position; this scan over the
									// whole result prevents adding it twice.
									bool bCopy = true;
									foreach(DataRow drNew in dt.Rows)
									{
										if(DbUtils.GetStringValue(drNew["uCode"]).Trim() == companyManagerUnitCode 
											&& DbUtils.GetStringValue(drNew["rName"]).Trim() == DbUtils.GetStringValue(drRange["rName"]).Trim())
										{
											bCopy = false;
											break;
										}
									}
									#endregion

									if(bCopy)
									{
										DataRow drNewManager = dt.NewRow();
										drNewManager["pCode"] = drRange["pCode"];
										drNewManager["rName"] = drRange["rName"];	
										drNewManager["uCode"] = companyManagerUnitCode;					
										drNewManager["Type"] = drRange["Type"];
										drNewManager["uID"] = drRange["uID"];
										drNewManager["RightID"] = drRange["RightID"];	
										dt.Rows.Add(drNewManager);
									}
								}
							}
							else
							{
								drRange["uCode"] = companyManagerUnitCode;
							}
						}
					}
					#endregion

					// Every query row ends up in the result once, carrying whatever uCode the
					// steps above left in it.
					dt.ImportRow(drRange);
				}
			}
			return dt;
		}

		/// <summary>
		/// 职位添加权限
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rIDs">权限IDs</param>
		/// <remarks>
		/// DELETE FROM HRMS_RIGHTMANAGEMENT  WHERE (ACCOUNT = ' @comp0000000000') AND (RIGHTID = '1D7559D6-E63E-4EAE-8458-8DCEE6C2D9A9') AND (SUBSYSID = 'A19F6B43-0DC4-497a-90E4-F7A0817817E6')
		/// DELETE FROM HRMS_RIGHTMANAGEMENT_RANGE  WHERE (ACCOUNT = N' @comp0000000000') AND (SUBSYSID = 'A19F6B43-0DC4-497a-90E4-F7A0817817E6') AND (RIGHTID = '1D7559D6-E63E-4EAE-8458-8DCEE6C2D9A9')
		/// INSERT INTO HRMS_PositionRight (UnitCode, RightID, PositionID, OP, InputTime, UpdateTime) VALUES (@comp0000000000, '1D7559D6-E63E-4EAE-8458-8DCEE6C2D9A9',  @comp0000000000, '螙', CONVERT(DATETIME, '2007-06-12 17:43:50', 120), CONVERT(DATETIME, '2007-06-12 17:43:50', 120))
		///(@comp0000000000 varchar(13),@comp0000000000 varchar(13))
		/// </remarks>
		public static void SetRight(Guid pID, string[] rIDs)
		{
			// Synchronises the position's direct rights with rIDs: current rights missing from
			// rIDs are deleted, and the entries left over in rIDs are added. Manage rights are
			// outside the compared list, so they are neither deleted nor matched here.
			ArrayList list = GetAllRightsExceptManageRight(pID);

			foreach(Right right in list)
			{
				bool b = false;
                int j = rIDs.Length;
				for(int i=0;i<j;i++)
				{
					// A matched entry is set to null in the caller's array, so afterwards only
					// unmatched IDs remain. A malformed ID string throws FormatException from new
					// Guid, and a duplicate ID is nulled only once, so its other copy still
					// reaches AddRight.
					if (rIDs[i] != null && right.ID==new Guid(rIDs[i]))
					{
						rIDs[i]=null;
						b=true;
						break;
					}
					else
					{
						b=false;
					}
				}
				if(!b)
				{
					// DeleteRight skips rights that come from the fixed groups, so those stay even
					// when absent from rIDs.
					DeleteRight(pID,right.ID);
				}
			}
			DataAccess.HumanSystemDB.RightManageDBUpdate updater=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBUpdate();
			// Adds only the entries not nulled above, which are the rights the position does not
			// yet have through the compared list.
			foreach(string rIDString in rIDs)
			{
				if (rIDString!=null)
				{
					updater.AddRight(pID.ToString(),rIDString);
				}
			}
		}

		/// <summary>
		/// 删除权限
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rID">权限ID</param>
		public static void DeleteRight(Guid pID,Guid rID)
		{
			// Rights supplied by the fixed groups cannot be removed per position; the call does
			// nothing for them.
			if (!ExistInFixedGroup(pID,rID))
			{
				DataAccess.HumanSystemDB.RightManageDBUpdate updater=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBUpdate();
				DataAccess.HumanSystemDB.RightManageDBInfo infoer=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
				DataTable groups=infoer.GetGroupList(pID.ToString(),rID.ToString());

				if (groups.Rows.Count>0)
				{
					for (int i=0;i<groups.Rows.Count;i++)
					{
						// Every group that gives this position the right is handed to
						// DeleteAndCopyGroupPosition before the direct grant is removed.
						updater.DeleteAndCopyGroupPosition(groups.Rows[i]["ID"].ToString(),pID.ToString());
					}
				}
			
				updater.DeletePositionRight(pID.ToString(),rID.ToString());

				//选择删除权限包含台帐单据，选择删除台帐单据，填充界面的同时删除台帐字段编辑权限
				if(rID.ToString().ToLower() == "D6388136-CC5E-43D9-B5A2-393FF0D2D10C".ToLower())
				{
					// Deleting this one specific right also clears the position's table-level and
					// field-level rights.
					TableRight.DeleteEmployeeRightForTable(pID);
					FieldRight.DeleteEmployeeRightForField(pID);
				}
			}		
		}

		/// <summary>
		/// 批量删除权限
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rIDs">权限ID数组</param>
		public static void DeleteRights(Guid pID,string[] rIDs)
		{
			// Each string must parse as a Guid; deletion stops at the first that does not, leaving
			// earlier deletions done.
			foreach(string rIDString in rIDs)
			{
				DeleteRight(pID,new Guid(rIDString));
			}
		}

		/// <summary>
		/// 获取职位的权限范围
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rID">权限ID</param>
		/// <returns>权限范围单位对象数组</returns>
		public static ArrayList GetRanges(Guid pID,Guid rID)
		{
			ArrayList ranges=new ArrayList();
			DataTable dt;
			// Rows with a null Range are excluded, so the list holds only explicitly assigned
			// units.
			string sql="Select Range From HRMS_PositionRight_Range Where PositionID='"+pID.ToString()
				+"'  And RightID='"+rID.ToString()+"' And Range is not null ";
			DbUtils.RunSelectCommand(sql, out dt);
			foreach(DataRow row in dt.Rows)
			{
				// One OrganizationalUnit lookup per range row, in the order the query returns
				// them.
				ranges.Add(HumanSystem.OrganizationalUnit.GetOrganizationalUnit((Guid)row["Range"]));
			}
			return ranges;
		}

		/// <summary>
		/// 获取当前职位的所有权限设置中包括从权限分组获得的权限设置
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rID">职位权限ID</param>
		/// <returns>包括从权限分组获得的权限设置的集合</returns>
		public static DataTable GetRangesOfAll(Guid pID,Guid rID)
		{
			string cmdTxt;
			DataTable dt = new DataTable();
			DataTable orginaldt = new DataTable();
			DataColumn dCol = new DataColumn("ID", typeof(Guid));
			orginaldt.Columns.Add(dCol);
			dCol = new DataColumn("RangeName", typeof(string));
			orginaldt.Columns.Add(dCol);
			dCol = new DataColumn("Mode", typeof(string));
			orginaldt.Columns.Add(dCol);

			// dt and orginaldt share the ID/RangeName/Mode schema. dt receives the single default
			// row first and orginaldt collects the added rows, which are appended afterwards so
			// the default always comes first.
			dt = orginaldt.Copy();

			// Principal status enables the second fixed group, as in HowRights.
			cmdTxt = "Select Count(*) From ORG_Position Where ID = '"+pID.ToString()+"' And IsPrincipal = 1";
			int count = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(cmdTxt),0);
			string endStr;
			if (count == 0)
			{
				endStr = " 1=0";
			}
			else
			{
				endStr = " 1=1";
			}
			// Same four-way union as GetEmpRightRange but for one position and one right. The
			// final filter on E.StatusID = 1 keeps only rows whose range unit exists and is
			// active, ordered by the unit's OrderCode.
			cmdTxt = "Select C.Code As pCode,D.Name As rName,E.Code As uCode,D.Updated As Updated,D.RightType As Type,E.ID As uID "+ 
				"From (Select distinct A.PositionID,A.RightID,B.Range From HRMS_PositionRight A "+
				"Left Join HRMS_PositionRight_Range B On A.PositionID=B.PositionID "+ 
				"And A.RightID=B.RightID "+
				"Where A.PositionID='"+pID.ToString()+"' And A.RightID='"+rID.ToString()+"'"+
				"  Union  --处理我的工作台以及组织单元负责人组的权限范围\r\n"+
                " SELECT B.POSITIONID,B.RIGHTID,B.RANGE FROM HRMS_RightGroup_Right A"+
                " Left Join HRMS_PositionRight_Range B On (A.RIGHTID=B.RIGHTID)"+
                " WHERE (A.GROUPID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}' OR"+
				"(A.GROUPID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}' And  "+endStr+")) AND B.POSITIONID='"+pID.ToString()+"' And B.RightID='"+rID.ToString()+"'"+
				"  Union Select '"+pID.ToString()+"' As PositionID,B.RightID,null As Range "+
				"From HRMS_RightGroup A "+ 
				"Inner Join HRMS_RightGroup_Right B "+
				"On A.ID=B.GroupID "+
				"Where (A.ID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}' Or (A.ID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}' And "+
				endStr+
				"))"+ 
				"And RightID='"+rID.ToString()+"'  UNION  "+
				"Select '"+pID.ToString()+"' As PositionID,B.RightID,C.Range  From HRMS_RightGroup_Position A  "+ 
				"Inner Join HRMS_RightGroup_Right B On A.GroupID=B.GroupID "+

				" Left Join HRMS_PositionRight_Range C "+
				"On A.PositionID=C.PositionID "+
				" And C.RightID=B.RightID "+

				" Where A.PositionID='"+pID.ToString()+
				"'  and b.rightid='"+rID.ToString()+
				"' ) As RightTable "+
				"Left Outer Join Org_Position C On RightTable.PositionID=C.ID "+
				"Left Outer Join HRMS_Permissions D On RightTable.RightID=D.ID "+
				"Left Outer Join Org_Unit E On RightTable.Range=E.ID where E.StatusID = 1 "
				+"ORDER BY E.OrderCode";

			DataTable dtSelf = new DataTable();
			DbUtils.RunSelectCommand(cmdTxt, out dtSelf);
			DataRow defaultRow = null;

			foreach(DataRow selfrow in dtSelf.Rows)
			{
				int rangeType = 0;

				// Classifies each row the same way as GetEmpRightRange, except that the
				// per-position default-range flag is not consulted here.
				if(DbUtils.GetBooleanValue(selfrow["Type"]))
				{
					if(DbUtils.GetBooleanValue(selfrow["Updated"],false))
						rangeType = AdvanceRange;//可查，可增加，可修改
					else
						rangeType = DefaultRange;//可查，可增加，不可修改
				}
				else
				{
					rangeType = NoneRange;//不可查，也不可增加，不可修改。
				}
				// Looked up once per row; the value depends only on pID.
				string companyCode = GetCompanyCode(pID);
				if (rangeType == DefaultRange)
				{
					if (selfrow["uCode"] != null && selfrow["uCode"].ToString() != "")
					{
						// The first DefaultRange row with a range code creates the one
						// default-range row, named after the company unit; later rows reuse it.
						if (defaultRow == null)
						{
							defaultRow = dt.NewRow();
							defaultRow["ID"] = Guid.NewGuid();
							defaultRow["RangeName"] = GetFullNameOfUnit(companyCode);
							defaultRow["Mode"] = HRResource.GetResource("默认范围", "009004026754");
							dt.Rows.Add(defaultRow);
						}

						// A range code not containing the company code is listed separately as an
						// added range. Codes inside the company are already covered by the default
						// row.
						if (selfrow["uCode"].ToString().IndexOf(companyCode,0) == -1 && selfrow["uCode"]!= System.DBNull.Value &&  selfrow["uCode"].ToString() != "")
						{
							DataRow addedRow = orginaldt.NewRow();
							addedRow["ID"] = DbUtils.GetGuidValue(selfrow["uID"]);
							addedRow["RangeName"] = GetFullNameOfUnit(selfrow["uCode"].ToString());
							addedRow["Mode"] = HRResource.GetResource("增加", "009004026755");
							orginaldt.Rows.Add(addedRow);
						}
					}
				}
				else if (rangeType == AdvanceRange)
				{
					// An Updated right without a range code is shown as an added range on the
					// whole company.
					if (System.Convert.IsDBNull(selfrow["uCode"]))
					{
						DataRow addedRow = orginaldt.NewRow();
						addedRow["ID"] = HumanSystem.Company.GetCompanyIDFromCode(companyCode);
						addedRow["RangeName"] = GetFullNameOfUnit(companyCode);
						addedRow["Mode"] = HRResource.GetResource("增加", "009004026755");
						orginaldt.Rows.Add(addedRow);
					}
					else
					{
						DataRow addedRow = orginaldt.NewRow();
						addedRow["ID"] = DbUtils.GetGuidValue(selfrow["uID"]);
						addedRow["RangeName"] = GetFullNameOfUnit(selfrow["uCode"].ToString());
						addedRow["Mode"] = HRResource.GetResource("增加", "009004026755");
						orginaldt.Rows.Add(addedRow);
					}
				}
				else
				{
					// NoneRange rows are listed as added ranges only when they have a range code.
					if (selfrow["uCode"]!= System.DBNull.Value && selfrow["uCode"].ToString() != "")
					{
						DataRow addedRow = orginaldt.NewRow();
						addedRow["ID"] = DbUtils.GetGuidValue(selfrow["uID"]);
						addedRow["RangeName"] = GetFullNameOfUnit(selfrow["uCode"].ToString());
						addedRow["Mode"] = HRResource.GetResource("增加", "009004026755");
						orginaldt.Rows.Add(addedRow);
					}
				}
			}

			// When no DefaultRange row produced a default, the position's own full name is used,
			// so the result always has exactly one default-range row. SetDefaultRangeStatus relies
			// on this, treating a result of more than one row as having real ranges.
			if (defaultRow == null)
			{
				HumanSystem.Position position = HumanSystem.Position.GetPosition(pID);
				defaultRow = dt.NewRow();
				defaultRow["ID"] = Guid.NewGuid();
				defaultRow["RangeName"] = position.FullName;
				defaultRow["Mode"] = HRResource.GetResource("默认范围", "009004026754");
				dt.Rows.Add(defaultRow);
			}
			foreach(DataRow rangeRow in orginaldt.Rows)
			{
				dt.ImportRow(rangeRow);
			}
			return dt;
		}
		/// <summary>
		/// 批量设置权限范围
		/// </summary>
		/// <param name="pID"></param>
		/// <param name="rIDs"></param>
		/// <param name="ranges"></param>
		public static void SetBatchRange(string pID,string[] rIDs,string[] ranges)
		{
			// Applies every range to every right; for example, 2 rights and 3 ranges make 6
			// SetRange calls.
			foreach(string strRIDs in rIDs)
			{
				foreach(string strRanges in ranges)
				{
					SetRange(pID.ToString(),strRIDs,strRanges);
				}

			}

		}
		/// <summary>
		/// 判断用户是否有某个权限
		/// </summary>
		/// <param name="account"></param>
		/// <param name="rightID"></param>
		/// <returns></returns>
		public static bool IsUserHasRight(string account, Guid rightID)
		{
			// Only the user's primary position counts, and the account is matched through the
			// employee link in HRMS_Users.
			string sql = @"select pr.positionID from V_PositionRight pr 
                        inner join ORG_Position_Employee pe on pr.positionID=pe.positionID
                        inner join HRMS_Users us on us.fempid=pe.emid
                        where pe.IsPrimary=1 and us.account=? and pr.rightID=?";

			DataTable dt=new DataTable();
			DbUtils.RunSelectCommand(sql,out dt,
                DbUtils.MakeNVarCharInParam("",account,50),
                DbUtils.MakeGuidInParam("",rightID));

			// True as soon as one matching position row exists.
			if (dt.Rows!=null && dt.Rows.Count>0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 设置权限范围
		/// </summary>
		/// <param name="pID"></param>
		/// <param name="rID"></param>
		/// <param name="Ranges"></param>
		public static void SetRanges(string pID, string rID, string[] Ranges)
		{
			string uCodes = "null", cmdTxt;
			// Both IDs are embedded in string literals, so single quotes are doubled first.
			string pIDSql = SqlEscape(pID);
			string rIDSql = SqlEscape(rID);
			//第一项为全，则清空范围！
			if(Ranges.Length == 1 && Ranges[0] == "")
			{
				// A single empty entry clears the ranges by setting Range to null rather than
				// deleting the rows, so the position-right rows stay, and the same clearing is
				// then applied to all child permissions.
				cmdTxt = "Update HRMS_PositionRight_Range set Range=null " +
					      "Where PositionID = '" + pIDSql +
					      "' AND RightID = '" + rIDSql + "'";
				DbUtils.RunCommand(cmdTxt);
				DataTable dt;
				cmdTxt = "Select ID From HRMS_Permissions Where ParentId = '"+rIDSql+"'";
				dt = new DataTable();
				DbUtils.RunSelectCommand(cmdTxt,out dt);
				foreach (DataRow dr in dt.Rows)
				{
					SetRanges(pID,dr["ID"].ToString(),Ranges);
				}
				return;
			}
			//构建范围代码串
			int i;
			// Builds a quoted IN list from the Ranges entries. These are matched against
			// ORG_Unit.ID below, so the entries are unit IDs, not codes.
			for (i = 0; i < Ranges.Length; i++)
			{
				if (i == 0)
				{
					uCodes = "'"+SqlEscape(Ranges[i])+"'";
				}
				else
				{
					uCodes = uCodes + ",'"+SqlEscape(Ranges[i])+"'";
				}
			}
			ArrayList lst = new ArrayList();
			DataTable unitTable;
			// Skipped when the list is just the empty literal ''; lst then stays empty.
			if (uCodes != "''")
			{
                // Only active units are resolved to their codes, so inactive or unknown IDs drop
                // out.
                cmdTxt = "Select ID,Code From ORG_Unit Where StatusID = 1 And ID In (" + uCodes + ")";

				DbUtils.RunSelectCommand(cmdTxt, out unitTable);
				foreach (DataRow row in unitTable.Rows)
				{
					lst.Add(row["Code"].ToString());
				}
			}
			// Removes any code that starts with another selected code, keeping only the topmost
			// units. Example: ["01","0102","03"]; with i at "01", "0102" matches and is removed, j
			// steps back, and the result is ["01","03"].
			for (i=0;i < lst.Count;i++)
			{
				for (int j=0;j<lst.Count;j++)
				{
					// The match must be at position 0 (a true prefix) and the codes must differ,
					// so identical codes are not removed against themselves.
					if(lst[j].ToString().IndexOf(lst[i].ToString(),0)==0
						&& lst[j].ToString()!= lst[i].ToString())
					{
						lst.Remove(lst[j]);
						// When the removed element sat at or before i, the outer index is stepped
						// back so the element that shifted into i's slot is not skipped.
						if (j<=i)
						{
							i=i-1;
						}
						j=j-1;
					}
				}
			}
			// With no codes left the IN list is the literal null, which matches no unit, so the
			// delete below leaves the right with no range rows.
			string lstUCode = "null";
			for (int j = 0; j < lst.Count; j++)
			{
				if(j==0)
				{
					lstUCode = "'"+lst[j].ToString()+"'";
				}
				else
				{
					lstUCode = lstUCode + ",'"+lst[j].ToString()+"'";
				}
			}
			// Existing ranges are deleted before the insert so the new set replaces rather than
			// adds to them; reversing these two steps would wipe the new rows.
			cmdTxt = "Delete HRMS_PositionRight_Range Where PositionID = '" + pIDSql +
				"' And RightID = '" + rIDSql + "'";
			DbUtils.RunCommand(cmdTxt);
			// One new range row per listed code, restricted to units with CategoryID of at most 4.
			cmdTxt = "Insert Into HRMS_PositionRight_Range(ID,PositionID,RightID,Range) " +
				"Select newID(),'"+pIDSql+"','"+rIDSql+"',ID From ORG_Unit Where CategoryID <=4 And Code In ("+lstUCode+")";
			DbUtils.RunCommand(cmdTxt);

			DataTable dtChildren;
			// Each child permission, found by ParentId, gets the same Ranges, and its own call
			// recurses further down the permission tree.
			cmdTxt = "Select ID From HRMS_Permissions Where ParentId = '"+rIDSql+"'";
			dtChildren = new DataTable();
			DbUtils.RunSelectCommand(cmdTxt,out dtChildren);
			foreach (DataRow dr in dtChildren.Rows)
			{
				SetRanges(pID,dr["ID"].ToString(),Ranges);
			}
		}

		/// <summary>
		/// 设置权限范围
		/// </summary>
		/// <param name="pID"></param>
		/// <param name="rID"></param>
		/// <param name="Range"></param>
		public static void SetRange(string pID,string rID,string Range)
		{
			// Delegates entirely to RightManageDBUpdate.SetRange for one position, right and
			// range.
			DataAccess.HumanSystemDB.RightManageDBUpdate updater=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBUpdate();
			updater.SetRange(pID,rID,Range);
		}

		/// <summary>
		/// 验证权限是否来自固定分组
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rID">权限ID</param>
		/// <returns></returns>
		public static bool ExistInFixedGroup(Guid pID,Guid rID)
		{
			string sql;
			int c;
			// A right in the first fixed group counts as fixed for every position.
			sql = "Select Count(*) From HRMS_RightGroup_Right Where GroupID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}'" +
				 " And RightID='"+rID.ToString()+"'";
			c = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql),0);

			if (c>0)
			{
				return true;
			}
			else//验证是否是负责人
			{
				// The second fixed group counts only for principal positions, so its rights are
				// fixed there and removable elsewhere.
				sql = "Select Count(*) From ORG_Position Where ID = '"+pID.ToString()+"' And IsPrincipal = 1";
				c = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql),0);
				if (c>0)
				{
					sql = "Select Count(*) From HRMS_RightGroup_Right Where GroupID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}'" +
						" And RightID='"+rID.ToString()+"'";
					c = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql),0);
					if (c>0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 是否存在给普通员工赋权限中包含人事头像、人事人员、公共文件柜等labelID
		/// </summary>
		/// <param name="pID"></param>
		/// <param name="rIDs"></param>
		/// <returns></returns>
		public static bool ExistEmployeeInputRight(Guid pID, string rIDs)
		{
			// Collects distinct permission IDs that are either held by the position in
			// V_PositionRight or listed in rIDs, then checks whether one specific ID is among
			// them. Because of the inner join, a listed ID counts only when it appears in
			// V_PositionRight for some position.
			string sql = " select count(*) from (" +
				            " select distinct c.id" + 
				             " from V_PositionRight as a  " + 
				             " join HRMS_Permissions as c on a.RightID =c.id " + 
				             " where a.PositionID='" + pID.ToString() + "'" +
				              " or c.id in ( "+GuidListSql(rIDs)+" )) a"+
				              " where a.id = 'D6388136-CC5E-43D9-B5A2-393FF0D2D10C'"+
				              "";
			int c = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql),0);
			if (c > 0)
			{
				return true;
			}
			return false;			
		}

		/// <summary>
		/// 获取可编辑权限的职位集
		/// </summary>
		/// <param name="pID">职位ID</param>
		/// <param name="rID">权限ID</param>
		/// <returns></returns>
		public static ArrayList GetSource(Guid pID,Guid rID)
		{
			ArrayList lst = new ArrayList();
			DataAccess.HumanSystemDB.RightManageDBInfo infoer=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			// Starts with the names of the groups that give this position the right.
			DataTable groups=infoer.GetGroupList(pID.ToString(),rID.ToString());
			foreach (DataRow dr in groups.Rows)
			{
				lst.Add(dr["Name"]);
			}
			string cmdTxt,pName;
			// Looks for a direct grant of the right to the position, fetching the position name
			// through the left join.
			cmdTxt ="Select B.Name From HRMS_PositionRight A Left Outer Join ORG_Position B On A.PositionID=B.ID \r\n" +
				" Where A.PositionID='"+pID.ToString()+"' And A.RightID='"+rID.ToString()+"'";
			pName = DbUtils.GetStringValue(DbUtils.RunScalarCommand(cmdTxt));
			
			// A plain placeholder object is appended when the lookup yields a non-null name, so
			// the list count reflects the direct grant as well as each group.
			if (pName != null)
			{
				lst.Add(new object());
			}
			
			return lst;
		}

		/// <summary>
		/// 获取公司编码
		/// </summary>
		/// <param name="pID"></param>
		/// <returns></returns>
		public static string GetCompanyCode(Guid pID)
		{
			string cmdTxt; 
			string companyCode = null;

			// Finds the unit of the position within one fixed framework, requiring the unit to be
			// active, and left-joins its department record to see whether it belongs to a company.
			cmdTxt="SELECT A.Code, f.CompanyID,B.UnitID FROM ORG_Unit A INNER JOIN ORG_Position B ON B.UnitID = A.ID "+
				"LEFT OUTER JOIN ORG_Department f ON f.UnitID = A.ID "+
				"WHERE (A.FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}') AND A.statusid=1 And B.ID = '"+pID.ToString()+"'";

			DataTable dtCode = new DataTable();
			DbUtils.RunSelectCommand(cmdTxt,out dtCode);
			// If several rows come back, the last one decides; with none the result stays null.
			for (int i = 0; i < dtCode.Rows.Count; i++)
			{
				DataRow drTmp = dtCode.Rows[i];
				// A department with a CompanyID reports the company unit's code; otherwise the
				// position's own unit code is used.
				if(drTmp["CompanyID"].ToString() != null && drTmp["CompanyID"].ToString() != string.Empty)
				{
					Guid CompId = new Guid(drTmp["CompanyID"].ToString());
					companyCode = HumanSystem.OrganizationalUnit.GetOrganizationalUnit(CompId).Code;
				}
				else
				{
					companyCode = drTmp["Code"].ToString();
				}
			}
			return companyCode;
		}
		/// <summary>
		/// 获取公司编码之星
		/// </summary>
		/// <param name="pCode"></param>
		/// <returns></returns>
		public static string GetCompanyCode(string pCode)
		{
			string cmdTxt; 
			string companyCode = null;

			// Same lookup as the Guid overload but by position code; the code is quote-escaped
			// because it is embedded as a literal.
			cmdTxt="SELECT A.Code, f.CompanyID,B.UnitID FROM ORG_Unit A INNER JOIN ORG_Position B ON B.UnitID = A.ID "+
				"LEFT OUTER JOIN ORG_Department f ON f.UnitID = A.ID "+
				"WHERE (A.FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}') AND A.statusid=1 And B.Code = '"+SqlEscape(pCode)+"'";

			DataTable dtCode = new DataTable();
			DbUtils.RunSelectCommand(cmdTxt,out dtCode);
			for (int i = 0; i < dtCode.Rows.Count; i++)
			{
				DataRow drTmp = dtCode.Rows[i];
				if(drTmp["CompanyID"].ToString() != null && drTmp["CompanyID"].ToString() != string.Empty)
				{
					Guid CompId = new Guid(drTmp["CompanyID"].ToString());
					companyCode = HumanSystem.OrganizationalUnit.GetOrganizationalUnit(CompId).Code;
				}
				else
				{
					companyCode = drTmp["Code"].ToString();
				}
			}
			return companyCode;
		}


		/// <summary>
		/// 取得一个权限的ID
		/// </summary>
		/// <param name="permissionname"></param>
		/// <returns></returns>
		public static string GetPermissionID(string permissionname)
		{
			string sql = "Select ID From HRMS_Permissions Where Name='"+SqlEscape(permissionname)+"'";
			object o = DbUtils.RunScalarCommand(sql);
			// Returns the ID as text, or an empty string when no permission has that name.
			if (o!=null)
			{
				return o.ToString();
			}
			return "";
		}

		/// <summary>
		/// 根据当前用户，获得其对于指定权限能够操作的单位编码的集合
		/// </summary>
		/// <param name="user">用户对象</param>
		/// <param name="permissionname">权限标识</param>
		/// <returns>单位编码的集合，以分号隔开</returns>
		public static string[] GetUserPermissionRanges(User user, string permissionname)
		{
			HumanSystem.Employee owner = user.Owner;
			// Only users linked to an employee have positions, so others are rejected.
			if (owner == null)
				throw new Exception(HRResource.GetResource("此用户不是员工！", "009004026756"));

			DataTable dt = new DataTable();
			DataColumn dCol = new DataColumn("pCode", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("rName", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("uCode", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("Type", System.Type.GetType("System.Byte"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("uID", typeof(Guid));
			dt.Columns.Add(dCol);


			string sql = "Select ID From HRMS_Permissions Where Name = '"+SqlEscape(permissionname)+"'";
			// The permission name is resolved to its ID once, then used in every per-position
			// query.
			Guid rightID = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sql));

            Guid empId = user.Owner.ID;
			DataTable dtPosition = HumanSystem.Position.GetSelfPositions(empId);
			DataRow drTmp;
			string cmdTxt;
			string endStr;
			DataTable dtPermission;
			foreach (DataRow drTmpPos in dtPosition.Rows)
			{
				drTmp = drTmpPos;
				cmdTxt = "Select Count(*) From ORG_Position Where ID = '"+drTmp["ID"].ToString()+"' And IsPrincipal = 1";
				int count = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(cmdTxt),0);
				if (count == 0)
				{
					endStr = " 1=0";
				}
				else
				{
					endStr = " 1=1";
				}
				// Unlike GetEmpRightRange, this query takes only explicitly stored range rows plus
				// the fixed-group rights (the second group only for principals); plain direct and
				// group grants without a range row are not included.
				sql = "Select C.Code As pCode,D.Name As rName,E.Code As uCode,D.Updated As Updated,D.RightType As Type,E.ID As uID From "
					+"(Select distinct PositionID,RightID,Range From HRMS_PositionRight_Range Where PositionID='"+drTmp["ID"].ToString()
					+"' And RightID='"+rightID+"' "
					+"Union Select '"+drTmp["ID"].ToString()
					+"' As PositionID,B.RightID,null As Range " +
					"From HRMS_RightGroup A "+
					"Inner Join HRMS_RightGroup_Right B "+
					"On A.ID=B.GroupID "+
					"Where (A.ID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}' Or (A.ID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}' And "
					+ endStr+")) "+
					"And RightID='"+rightID+"' "+
					") As RightTable "+
					"Left Outer Join Org_Position C On RightTable.PositionID=C.ID "+
					"Left Outer Join HRMS_Permissions D On RightTable.RightID=D.ID "+
					"Left Outer Join Org_Unit E On RightTable.Range=E.ID  ";
				DbUtils.RunSelectCommand(sql,out dtPermission);
				// Company code of the current position, used as the default range.
				string cmp = GetCompanyCode((Guid)drTmp["ID"]);
				foreach (DataRow drTmpPermission in dtPermission.Rows)
				{
					// Same classification as NoneRange/DefaultRange/AdvanceRange: 2 when
					// range-typed and Updated, 1 when range-typed only, 0 otherwise.
					int result = 0;
					if(DbUtils.GetBooleanValue(drTmpPermission["Type"]))
					{
						if(DbUtils.GetBooleanValue(drTmpPermission["Updated"],false))
							result = 2;
						else
							result = 1;
					}
					else
						result = 0;

					// In this method only two cases add to dt: the disjoint code case below, which
					// imports a copy carrying the company code, and result 0, which imports the
					// row as is. The other branches change uCode on the query row without
					// importing it.
					if (result == 1)
					{
						if (drTmpPermission["uCode"] == System.DBNull.Value || drTmpPermission["uCode"].ToString() == "")
						{
							drTmpPermission["uCode"] = cmp;
						}
						else if (drTmpPermission["uCode"].ToString().IndexOf(cmp,0) == -1)
						{
							// Neither code contains the other: a copy with the company code is
							// imported, then the original code is restored on the query row.
							if (cmp.IndexOf(drTmpPermission["uCode"].ToString(),0) == -1)
							{
								string oldCode = drTmpPermission["uCode"].ToString();

								drTmpPermission["uCode"] = cmp;

								dt.ImportRow(drTmpPermission);

								drTmpPermission["uCode"] = oldCode;
							}
						}
						else
						{
							drTmpPermission["uCode"] = cmp;
						}
					}
					else if (result == 2)
					{
						if (drTmpPermission["uCode"] == null)
						{
							drTmpPermission["uCode"] = cmp;
						}
					}
					else
					{
						dt.ImportRow(drTmpPermission);
					}
				}
			}


			#region 在原有基础上编制单位也继承员工编制管理权
			string[] users = new string[0];
			string temp = "";
			// Joins every non-null uCode in dt into a quoted IN list; codes are inserted without
			// escaping.
			foreach(DataRow permissionRow in dt.Rows)
			{
				if (permissionRow["uCode"] != System.DBNull.Value)
				{
					if (temp == "")
					{
						temp = "'" + permissionRow["uCode"].ToString() + "'";
					}
					else
					{
						temp = temp + ",'"+ permissionRow["uCode"].ToString() + "'";
					}
				}
			}
			// With no codes the IN list becomes null, so the unit query matches nothing and an
			// empty array is returned.
			if (temp == "")
			{
				temp = "null";
			}
			string cmdText;
			// Keeps only codes of active units in the fixed framework, without duplicates and
			// sorted by code; the returned array is just those codes.
			cmdText = @"SELECT Distinct A.Code,A.CategoryID,C.Code As oCode FROM ORG_Unit A " +
				"LEFT OUTER JOIN ORG_Department B ON B.UnitID = A.ID "+
				"LEFT OUTER JOIN ORG_Unit C ON B.UnitID = C.ID " +
				"WHERE (A.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (A.StatusID = 1)"+
				"AND A.Code In ("+temp+") ORDER BY A.Code";

			DataTable unitTable = new DataTable();
			DbUtils.RunSelectCommand(cmdText,out unitTable);
			ArrayList orgUsers = new ArrayList();
			for (int i = 0; i < unitTable.Rows.Count; i++)
			{
				DataRow dr = unitTable.Rows[i];
				orgUsers.Add(dr["Code"].ToString());
			}
			users = (string[])orgUsers.ToArray(typeof(string));

			#endregion
			return users;
		}



		/// <summary>
		/// 根据员工，获得其对于指定权限能够操作的单位编码的集合
		/// </summary>
		/// <param name="empID">员工ID</param>
		/// <param name="permissionname">权限标识</param>
		/// <returns>单位编码的集合，以分号隔开</returns>
		public static string[] GetUserPermissionRanges(Guid empID, string permissionname)
		{
			// Same algorithm as the User overload but starts from an employee ID, so there is no
			// owner check.
			DataTable dt = new DataTable();
			DataColumn dCol = new DataColumn("pCode", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("rName", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("uCode", System.Type.GetType("System.String"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("Type", System.Type.GetType("System.Byte"));
			dt.Columns.Add(dCol);
			dCol = new DataColumn("uID", typeof(Guid));
			dt.Columns.Add(dCol);


			string sql = "Select ID From HRMS_Permissions Where Name = '"+SqlEscape(permissionname)+"'";
			Guid rightID = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sql));

            Guid empId = empID;
			DataTable dtPosition = HumanSystem.Position.GetSelfPositions(empId);
			DataRow drTmp;
			string cmdTxt;
			string endStr;
			DataTable dtPermission;
			foreach (DataRow drTmpPos in dtPosition.Rows)
			{
				drTmp = drTmpPos;
				cmdTxt = "Select Count(*) From ORG_Position Where ID = '"+drTmp["ID"].ToString()+"' And IsPrincipal = 1";
				int count = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(cmdTxt),0);
				if (count == 0)
				{
					endStr = " 1=0";
				}
				else
				{
					endStr = " 1=1";
				}
				sql = "Select C.Code As pCode,D.Name As rName,E.Code As uCode,D.Updated As Updated,D.RightType As Type,E.ID As uID From "
					+"(Select distinct PositionID,RightID,Range From HRMS_PositionRight_Range Where PositionID='"+drTmp["ID"].ToString()
					+"' And RightID='"+rightID+"' "
					+"Union Select '"+drTmp["ID"].ToString()
					+"' As PositionID,B.RightID,null As Range " +
					"From HRMS_RightGroup A "+
					"Inner Join HRMS_RightGroup_Right B "+
					"On A.ID=B.GroupID "+
					"Where (A.ID='{FD700B48-F4D7-4807-9EF0-1F1F80688410}' Or (A.ID='{FD700B48-F4D7-4807-9EF0-1F1F80688411}' And "
					+ endStr+")) "+
					"And RightID='"+rightID+"' "+
					") As RightTable "+
					"Left Outer Join Org_Position C On RightTable.PositionID=C.ID "+
					"Left Outer Join HRMS_Permissions D On RightTable.RightID=D.ID "+
					"Left Outer Join Org_Unit E On RightTable.Range=E.ID  ";
				DbUtils.RunSelectCommand(sql,out dtPermission);
				string cmp = GetCompanyCode((Guid)drTmp["ID"]);
				foreach (DataRow drTmpPermission in dtPermission.Rows)
				{
					int result = 0;
					if(DbUtils.GetBooleanValue(drTmpPermission["Type"]))
					{
						if(DbUtils.GetBooleanValue(drTmpPermission["Updated"],false))
							result = 2;
						else
							result = 1;
					}
					else
						result = 0;

					if (result == 1)
					{
						if (drTmpPermission["uCode"] == System.DBNull.Value || drTmpPermission["uCode"].ToString() == "")
						{
							drTmpPermission["uCode"] = cmp;
						}
						else if (drTmpPermission["uCode"].ToString().IndexOf(cmp,0) == -1)
						{
							if (cmp.IndexOf(drTmpPermission["uCode"].ToString(),0) == -1)
							{
								string oldCode = drTmpPermission["uCode"].ToString();

								drTmpPermission["uCode"] = cmp;

								dt.ImportRow(drTmpPermission);

								drTmpPermission["uCode"] = oldCode;
							}
						}
						else
						{
							drTmpPermission["uCode"] = cmp;
						}
					}
					else if (result == 2)
					{
						if (drTmpPermission["uCode"] == null)
						{
							drTmpPermission["uCode"] = cmp;
						}
					}
					else
					{
						dt.ImportRow(drTmpPermission);
					}
				}
			}


			#region 在原有基础上编制单位也继承员工编制管理权
			string[] users = new string[0];
			string temp = "";
			foreach(DataRow permissionRow in dt.Rows)
			{
				if (permissionRow["uCode"] != System.DBNull.Value)
				{
					if (temp == "")
					{
						temp = "'" + permissionRow["uCode"].ToString() + "'";
					}
					else
					{
						temp = temp + ",'"+ permissionRow["uCode"].ToString() + "'";
					}
				}
			}
			if (temp == "")
			{
				temp = "null";
			}
			string cmdText;
			cmdText = @"SELECT Distinct A.Code,A.CategoryID,C.Code As oCode FROM ORG_Unit A " +
				"LEFT OUTER JOIN ORG_Department B ON B.UnitID = A.ID "+
				"LEFT OUTER JOIN ORG_Unit C ON B.UnitID = C.ID " +
				"WHERE (A.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (A.StatusID = 1)"+
				"AND A.Code In ("+temp+") ORDER BY A.Code";

			DataTable unitTable = new DataTable();
			DbUtils.RunSelectCommand(cmdText,out unitTable);
			ArrayList orgUsers = new ArrayList();
			for (int i = 0; i < unitTable.Rows.Count; i++)
			{
				DataRow dr = unitTable.Rows[i];
				orgUsers.Add(dr["Code"].ToString());
			}
			users = (string[])orgUsers.ToArray(typeof(string));

			#endregion
			return users;
		}

		/// <summary>
		/// 获取权限列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPermissionListData(int groupClass)
		{
			// Maps the UI culture to the language ID stored in HRMS_WebReport: "zh-cht" gives 3,
			// "en" gives 2, and any other culture gives 1.
			string lang = HRResource.GetCultureInfo().Name.ToLower();
			int langID;
			switch (lang)
			{
				case "zh-cht":
					langID = 3;
					break;
				case "en":
					langID = 2;
					break;
				default:
					langID = 1;
					break;
			}

			DataTable dt;

			// Permissions with no web report row are kept through the IS NULL branch; those with
			// reports appear only in the current language.
			string cmdTxt = @"SELECT hp.*, hw.LanguageType FROM HRMS_Permissions hp
							LEFT JOIN HRMS_WebReport hw ON hp.ID = hw.ID 
						WHERE (hw.LanguageType=? OR hw.LanguageType IS NULL) AND hp.FGroupType=1 ";

			//一般员工即使有默认管理员权限
			if (groupClass != (int)RightGroupClass.ManagerGroup && groupClass != (int)RightGroupClass.CEOGroup)
				cmdTxt += " And hp.ID not in (SELECT ID FROM HRMS_Permissions Where RightCode='1')";

			//删除系统类型的权限节点
			cmdTxt += GetMenuSort();

			//菜单有序排布
			cmdTxt += " order by hp.sequence";
			// The ? placeholder is bound positionally to the language ID.
			DbUtils.RunSelectCommand(cmdTxt, out dt,
				DbUtils.MakeInt32InParam("LanguageType", langID));
			return dt;
		}


        /// <summary>
        /// 获取菜单排序，k3版本 7 7  K3的版本问题导致菜单显示不正常条件不是很严谨....k3系统初始化的时候会插入对应的菜单，所以菜单是否把异常导致的菜单删除
        /// </summary>
        /// <returns></returns>
        static string GetMenuSort()
        {
            // Returns SQL text appended after the WHERE conditions, so any non-empty value must
            // begin with " and".
            string strMenuSort = "";

            //less K3 版本 
            K3Version init = HRMSRuntime.DbSetting.K3Version;
            // Only the legacy K3 version excludes six fixed permission IDs from the menu; other
            // versions add no condition.
            if (init == K3Version.legacy)
                strMenuSort = " and hp.id <> '7A92B7DB-D49E-4B00-9AF1-281D581BF746' and hp.id <> '91F0E7FB-70B8-438A-994C-845A9970FE04' and hp.id <> 'B142CEA1-0EE6-4318-909C-335DEFB0F90F' and hp.id <> 'E052DD2B-964C-46F8-A855-A4EADBDEB000'  and hp.id <> 'F24FD5DB-E5E2-43B3-B263-CFA5F802918A'  and hp.id <> '3D183818-B506-4B70-B468-344B07E0A730' ";

            return strMenuSort;
        }


		/// <summary>
		/// 获取管理员权限列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetPermissionListDataOfAdministrtor()
		{
			// Returns at most 6 rows: the root permission, renamed, and its children except one
			// ID. The first five characters of each child's name are dropped, so a 9-character
			// name keeps its last 4.
			string cmdText = @"
							SELECT TOP 6 ID, 'Name' = (CASE WHEN ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN '初始化设置'
								ELSE SUBSTRING (Name,6,Len(Name)-5) END), Category, Description, TreeLevel, ParentId, Sequence, 
								RightType, RightCode, Name_CHT, Name_EN
							FROM HRMS_Permissions
							WHERE (ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' OR ParentId = '474D4031-08AB-4C0D-A079-CC83DB82A503') 
							AND ID <>'3B343398-B6BE-4E07-8818-21132C0E91A8'
							ORDER BY Sequence
						";

			DataTable dt;
			DbInfo dbInfo = new DbInfo();
			// Runs through a DbInfo instance instead of the static DbUtils used elsewhere.
			dbInfo.RunSelectCommand(cmdText,out dt);
			return dt;
		}


		/// <summary>
		/// 获取管理员静态权限列表
		/// </summary>
		/// <returns></returns>
		public static DataTable GetStaticPermissionListOfAdministrtor()
		{
			// Six fixed permissions. STUFF removes the first five characters of the Chinese names,
			// the same trimming as SUBSTRING above, while English names are kept except for the
			// renamed root.
			string cmdText = @"
						SELECT ID, 'Name'=(CASE WHEN ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN '初始化设置' ELSE STUFF(Name, 1, 5, '') END),
								'Name_cht'=(CASE WHEN ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN '初始化設置' ELSE STUFF(Name_cht, 1, 5, '') END),
								'Name_en'=(CASE WHEN ID = '474D4031-08AB-4C0D-A079-CC83DB82A503' THEN 'Initialization' ELSE Name_en END), 
								Category, Description, TreeLevel, ParentId, Sequence, 
								RightType, RightCode
						FROM HRMS_Permissions
						WHERE ID in ('474D4031-08AB-4C0D-A079-CC83DB82A503','64384594-B5F7-444A-96FE-7A6C53624186','203D5E11-F06B-4EA2-8835-1638C341E534',
						'CE990C5C-0939-4C44-9942-1BC7BFBC6F70','64384594-B5F7-444A-96FE-7A6C53624187','D6388136-CC5E-43D9-B5A2-393FF0D2D10C')
						ORDER BY Sequence
						";

			DataTable dt;
			DbInfo dbInfo = new DbInfo();
			dbInfo.RunSelectCommand(cmdText,out dt);
			return dt;
		}

		#region private functions
		/// <summary>
		/// 根据单位的财务代码获得其全称
		/// </summary>
		/// <param name="unitCode">单位财务代码</param>
		/// <returns>单位全程</returns>
		protected static string GetFullNameOfUnit(object unitCode)
		{
			// A DBNull code yields an empty name instead of a lookup.
			if(System.Convert.IsDBNull(unitCode))
				return "";

			// Codes are resolved within the base framework.
			return HumanSystem.
				OrganizationalUnit.
				GetOrganizationalUnit(HumanSystem.Framework.BaseFramework.ID,unitCode.ToString()).
				FullName;
		}

		/// <summary>
		/// 根据职位，获取编制的管理部门,如果职位不是编制负责人，则返回空
		/// </summary>
		/// <param name="positionId">职位id</param>
		/// <returns>编制的管理部门Code</returns>
		/// <remarks>
		/// select b.Code 
		///	from org_position a
		///	inner join org_unit b on a.UnitID=b.ID
		///	where a.IsPrincipal=1 and a.id=	   8f7c1552-be9d-4961-b684-2bdd9058ccd7
		/// </remarks>
		protected static string GetUnitCodeOfManager(Guid positionId)
		{
			// Only a non-deleted principal position yields a code, namely that of the unit it
			// belongs to.
			string cmdTxt = "Select B.Code From ORG_Position A Inner Join ORG_Unit B On B.ID = A.UnitID "+
				" Where A.IsDelete=0 And A.IsPrincipal=1 And A.ID='"+positionId.ToString()+"'";

			// No row means the position heads no unit; callers test for string.Empty to skip
			// manager-unit handling.
			object code=DbUtils.RunScalarCommand(cmdTxt);
			if(code == null)
			{
				return string.Empty;
			}

			return DbUtils.GetStringValue(code);
		}

		/// <summary>
		/// 转义SQL字符串常量中的单引号
		/// </summary>
		/// <param name="value">原始值</param>
		/// <returns>转义后的值</returns>
		private static string SqlEscape(string value)
		{
			// Doubles single quotes for embedding in a SQL literal; for example, a'b becomes a''b,
			// and null is returned unchanged.
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// 将逗号分隔的ID列表转换为SQL中的GUID常量列表
		/// </summary>
		/// <param name="list">ID列表</param>
		/// <returns>SQL常量列表</returns>
		private static string GuidListSql(string list)
		{
			string result = "";
			// Splits on commas, tolerating spaces and surrounding single quotes around each entry.
			foreach (string part in (list == null ? "" : list).Split(','))
			{
				string item = part.Trim().Trim('\'').Trim();
				if (item.Length == 0)
					continue;
				// Each non-empty entry must parse as a Guid or a FormatException is thrown; a
				// literal null, in any case, passes through unquoted.
				string sqlItem = string.Equals(item, "null", StringComparison.OrdinalIgnoreCase)
					? "null" : "'" + new Guid(item).ToString() + "'";
				result = result.Length == 0 ? sqlItem : result + "," + sqlItem;
			}
			// An empty list yields null, so IN (null) matches no row instead of producing invalid
			// SQL.
			return result.Length == 0 ? "null" : result;
		}

		/// <summary>
		/// 根据职位获取对应权限的集合
		/// </summary>
		/// <param name="empFilter">查询职位的筛选条件</param>
		/// <returns></returns>
		public static DataTable GetPositionRightByEmp(string empFilter)
		{
			DataTable dt;
			// empFilter is inserted into the WHERE clause as raw SQL, and only employees with
			// Status 1 are considered.
			string empStr = string.Format(@"select distinct B.positionid from HM_Employees A
						left join org_position_employee B on B.emid = A.Em_ID 
						where A.Status = 1 and ({0}) ", empFilter);
			DbUtils.RunSelectCommand(empStr, out dt);
			ArrayList arr = new ArrayList();
			string posStr = "";
			foreach (DataRow dr in dt.Rows)
			{
				// Keeps each position ID once; the DISTINCT query already mostly ensures this.
				if (!arr.Contains(dr["positionid"]))
				{
					arr.Add(dr["positionid"]);
					if (posStr.Length > 0)
					{
						posStr += ",";
					}
					posStr += dr["positionid"].ToString();
				}
			}
			// With no matching rows the split yields a single empty string, which GetPositionRight
			// still quotes into its IN list.
			return GetPositionRight(posStr.Split(','));
		}
		/// <summary>
		/// 调整菜单权限
		/// </summary>
		/// <param name="dv"></param>
		/// <returns></returns>
		public static DataView ChangeMenuRightRange(DataView dv)
		{
			// Within rows sharing a RightID, keeps the one whose uCode is the broadest and drops
			// the others. Example: "01" and "0102" for the same right keeps "01". A row with an
			// empty uCode is dropped whenever another row for that right exists.
			for (int i = 0; i < dv.Count; i++)
			{
				for (int j = i + 1; j < dv.Count; j++)
				{
					if (dv[i]["RightID"].ToString() == dv[j]["RightID"].ToString())
					{
						// Here the i row is dropped because it is empty or its code contains the j
						// row's code; the break restarts scanning from the row that takes its
						// place.
						if (dv[i]["uCode"].ToString().Length == 0
							|| (dv[i]["uCode"].ToString().IndexOf(dv[j]["uCode"].ToString())>-1
							&& dv[j]["uCode"].ToString().Length > 0))
						{
							dv[i].Delete();
							// Deleted rows leave a view that shows current rows, so the index is
							// stepped back to avoid skipping the next row.
							i--;
							break;
						}
						else if (dv[j]["uCode"].ToString().Length == 0
							|| (dv[j]["uCode"].ToString().IndexOf(dv[i]["uCode"].ToString())>-1
                            && dv[i]["uCode"].ToString().Length > 0)
                            || dv[j]["uCode"].ToString() == dv[i]["uCode"].ToString())
						{
							// Otherwise the j row is dropped when it is empty, contains the i
							// row's code, or equals it; j steps back for the same reason.
							dv[j].Delete();
							j--;
						}
					}
				}
			}
			return dv;
		}

		/// <summary>
		/// 根据id取职位对应的权限
		/// </summary>
		/// <param name="pIDs"></param>
		/// <returns></returns>
		public static DataTable GetPositionRight(string[] pIDs)
		{
			DataTable dtResult = new DataTable();
			string strID = "";
			for (int i = 0; i < pIDs.Length; i++)
			{
				if (strID.Length > 0)
				{
					strID += ",";
				}
				strID += string.Format("'{0}'", SqlEscape(pIDs[i]));
			}
			// Rows with a null RightID are filtered out before the ranges are adjusted.
			string sqlStr = "select * from v_HR_PositionPermissions where PositionID in (" + strID + ") AND RightID IS NOT NULL";
			DbUtils.RunSelectCommand(sqlStr, out dtResult);
			return AdjustPositionRight(dtResult);
		}
		/// <summary>
		/// 调整职位权限的权限范围
		/// </summary>
		/// <param name="positionRight"></param>
		/// <returns></returns>
		public static DataTable AdjustPositionRight(DataTable positionRight)
		{
			// dtResult takes the view's schema but no rows; every output row is built explicitly
			// below.
			DataTable dtResult = positionRight.Clone();
			foreach (DataRow dr in positionRight.Rows)
			{
				DataRow drNew;
				Guid pID = DbUtils.GetGuidValue(dr["PositionID"]);
				string posCode = "";
				string posFullName = "";
				string posOrderCode = "";
				string posUnitID = "";
				// The default range is the company when the position's unit belongs to one, and
				// otherwise the position's own unit; code, full name, order code and ID are
				// switched together.
				if (dr["CompanyID"] == System.DBNull.Value)
				{
					posCode = DbUtils.GetStringValue(dr["PositionUnitCode"]);
					posFullName = DbUtils.GetStringValue(dr["PositionUnit"]);
					posOrderCode = DbUtils.GetStringValue(dr["PositionUnitOrderCode"]);
					posUnitID = DbUtils.GetStringValue(dr["PositionUnitID"]);
				}
				else
				{
					posCode = DbUtils.GetStringValue(dr["CompanyCode"]);
					posFullName = DbUtils.GetStringValue(dr["CompanyName"]);
					posOrderCode = DbUtils.GetStringValue(dr["CompanyOrderCode"]);
					posUnitID = DbUtils.GetStringValue(dr["CompanyID"]);
				}
				string UnitCode = "";
				string uUnit = "";
				string uOrderCode = "";
				string uUnitID = "";
				// Only a principal position that is not deleted gets a manager unit; otherwise
				// UnitCode stays empty and the manager block is skipped.
				if (DbUtils.GetInt16Value(dr["IsPrincipal"]) == 1 && !DbUtils.GetBooleanValue(dr["isdelete"],false))
				{
					UnitCode = DbUtils.GetStringValue(dr["PositionUnitCode"]);
					uUnit = DbUtils.GetStringValue(dr["PositionUnit"]);
					uOrderCode = DbUtils.GetStringValue(dr["PositionUnitOrderCode"]);
					uUnitID = DbUtils.GetStringValue(dr["PositionUnitID"]);
				}
				bool rangeUpdate = true;
				// A missing FEnableDefaultRange counts as enabled; only an explicit false disables
				// the default range.
				if (!DbUtils.GetBooleanValue(dr["FEnableDefaultRange"], true))
				{
					rangeUpdate = false;
				}
				int rangeType = 0;
				if (DbUtils.GetBooleanValue(dr["Type"]) && rangeUpdate != false)
				{
					if (DbUtils.GetBooleanValue(dr["Updated"], false))
						rangeType = AdvanceRange;//可查，可增加，可修改
					else
						rangeType = DefaultRange;//可查，可增加，不可修改
				}
				else
				{
					rangeType = NoneRange;//不可查，也不可增加，不可修改。
				}
				// Same three-way code comparison as GetEmpRightRange, but here all four unit
				// fields move together.
				if (rangeType == DefaultRange)
				{
					if (dr["uCode"] == System.DBNull.Value || dr["uCode"].ToString() == "")
					{
						dr["uCode"] = posCode;
						dr["uFullName"] = posFullName;
						dr["uOrderCode"] = posOrderCode;
						dr["uID"] = posUnitID;
					}
					else if (dr["uCode"].ToString().IndexOf(posCode, 0) == -1)
					{
						// For unrelated codes an extra row carrying the default unit's code and
						// name is added before the position's own row.
						if (posCode.IndexOf(dr["uCode"].ToString(), 0) == -1 && dr["uCode"].ToString() != posCode)
						{
							drNew = dtResult.NewRow();
							drNew["pCode"] = dr["pCode"];
							drNew["PositionID"] = dr["PositionID"];
							drNew["rName"] = dr["rName"];
							drNew["MenuNameCht"] = dr["MenuNameCht"];
							drNew["MenuNameEn"] = dr["MenuNameEn"];
							drNew["uCode"] = posCode;
							drNew["uFullName"] = posFullName;
							dr["uOrderCode"] = posOrderCode;
							dr["uID"] = posUnitID;
							drNew["Type"] = dr["Type"];
							drNew["RightID"] = dr["RightID"];
							drNew["MenuLevel"] = dr["MenuLevel"];
							drNew["uOrderCode"] = dr["uOrderCode"];
							drNew["MenuSequence"] = dr["MenuSequence"];
							dtResult.Rows.Add(drNew);
						}
					}
					else
					{
						dr["uCode"] = posCode;
						dr["uFullName"] = posFullName;
						dr["uOrderCode"] = posOrderCode;
						dr["uID"] = posUnitID;
					}
				}
				else if (rangeType == AdvanceRange)
				{
					// Filters on both position and permission name, so a null range is widened to
					// the default unit only when this position has that one row for the right.
					string strRightName = DbUtils.GetStringValue(dr["rName"]);
					if (dr["uCode"] == System.DBNull.Value
						&& positionRight.Select(string.Format("PositionID='{0}' and rName='{1}'", pID.ToString(), strRightName)).Length == 1)
					{
						dr["uCode"] = posCode;
						dr["uFullName"] = posFullName;
						dr["uOrderCode"] = posOrderCode;
						dr["uID"] = posUnitID;
					}
				}

				#region 基础层次单位管理权
				//判断是否分配了编制单位的管理权
				if (UnitCode != string.Empty)
				{
					// Merges the unit the position heads into the range with the same rules,
					// adding a separate row when the codes are unrelated.
					if (rangeUpdate)
					{
						if (dr["uCode"] == System.DBNull.Value || dr["uCode"].ToString() == "")
						{
							dr["uCode"] = UnitCode;
							dr["uFullName"] = uUnit;
							dr["uOrderCode"] = uOrderCode;
							dr["uID"] = uUnitID;
						}
						else if (dr["uCode"].ToString().IndexOf(UnitCode, 0) == -1)
						{
							if (UnitCode.IndexOf(dr["uCode"].ToString(), 0) == -1)
							{
								DataRow drNewManager = dtResult.NewRow();
								drNewManager["pCode"] = dr["pCode"];
								drNewManager["PositionID"] = dr["PositionID"];
								drNewManager["rName"] = dr["rName"];
								drNewManager["MenuNameCht"] = dr["MenuNameCht"];
								drNewManager["MenuNameEn"] = dr["MenuNameEn"];
								drNewManager["uCode"] = UnitCode;
								drNewManager["Type"] = dr["Type"];
								drNewManager["uID"] = uUnitID;
								drNewManager["RightID"] = dr["RightID"];
								drNewManager["uFullName"] = uUnit;
								drNewManager["MenuLevel"] = dr["MenuLevel"];
								drNewManager["uOrderCode"] = uOrderCode;
								drNewManager["MenuSequence"] = dr["MenuSequence"];
								dtResult.Rows.Add(drNewManager);
							}
						}
						else
						{
							dr["uCode"] = UnitCode;
							dr["uFullName"] = uUnit;
							dr["uOrderCode"] = uOrderCode;
							dr["uID"] = uUnitID;
						}
					}
				}
				#endregion
				// Each input row always produces one final row carrying its possibly rewritten
				// range; extra rows added above come before it.
				DataRow drNewRight = dtResult.NewRow();
				drNewRight["pCode"] = dr["pCode"];
				drNewRight["PositionID"] = dr["PositionID"];
				drNewRight["rName"] = dr["rName"];
				drNewRight["MenuNameCht"] = dr["MenuNameCht"];
				drNewRight["MenuNameEn"] = dr["MenuNameEn"];
				drNewRight["uCode"] = dr["uCode"];
				drNewRight["Type"] = dr["Type"];
				drNewRight["uID"] = dr["uID"];
				drNewRight["uFullName"] = dr["uFullName"];
				drNewRight["MenuLevel"] = dr["MenuLevel"];
				drNewRight["uOrderCode"] = dr["uOrderCode"];
				drNewRight["MenuSequence"] = dr["MenuSequence"];
				drNewRight["RightID"] = dr["RightID"];
				dtResult.Rows.Add(drNewRight);
			}
			return dtResult;
		}

		/// <summary>
		/// 获得某个用户的权限集
		/// </summary>
		/// <param name="ccUserID">CC用户ID</param>
		/// <returns></returns>
		public static ArrayList GetCCUserRights(Guid ccUserID)
		{
			ArrayList lst=new ArrayList();
			// Wraps each ID as a lazily loaded Right, as GetAllRights does.
			DataTable dt = GetCCUserRightsDataTable(ccUserID);
			foreach(DataRow row in dt.Rows)
			{
				lst.Add(new Right((Guid)row["ID"]));
			}
			return lst;
		}

		/// <summary>
		/// 获得某个用户的权限集
		/// </summary>
		/// <param name="ccUserID">CC用户ID</param>
		/// <returns></returns>
		public static DataTable GetCCUserRightsDataTable(Guid ccUserID)
		{
			 // Thin pass-through to the data-access layer.
			 DataAccess.HumanSystemDB.RightManageDBInfo infoer=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			 return infoer.GetCCUserRightsDataTable(ccUserID);
		}

		/// <summary>
		/// 获得所有的CC用户权限集
		/// </summary>
		/// <returns></returns>
		public static DataTable GetCCUserAllRights()
		{
            DataAccess.HumanSystemDB.RightManageDBInfo infoer = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			return infoer.GetCCUserAllRights();
		}

		/// <summary>
		/// 设置CC用户的权限
		/// </summary>
		/// <param name="ccUserID">CC用户ID</param>
		/// <param name="rIDs">权限IDs</param>
		/// <remarks>
		/// DELETE FROM HRMS_RIGHTMANAGEMENT  WHERE (ACCOUNT = ' @comp0000000000') AND (RIGHTID = '1D7559D6-E63E-4EAE-8458-8DCEE6C2D9A9') AND (SUBSYSID = 'A19F6B43-0DC4-497a-90E4-F7A0817817E6')
		/// DELETE FROM HRMS_RIGHTMANAGEMENT_RANGE  WHERE (ACCOUNT = N' @comp0000000000') AND (SUBSYSID = 'A19F6B43-0DC4-497a-90E4-F7A0817817E6') AND (RIGHTID = '1D7559D6-E63E-4EAE-8458-8DCEE6C2D9A9')
		/// INSERT INTO HRMS_PositionRight (UnitCode, RightID, PositionID, OP, InputTime, UpdateTime) VALUES (@comp0000000000, '1D7559D6-E63E-4EAE-8458-8DCEE6C2D9A9',  @comp0000000000, '螙', CONVERT(DATETIME, '2007-06-12 17:43:50', 120), CONVERT(DATETIME, '2007-06-12 17:43:50', 120))
		///(@comp0000000000 varchar(13),@comp0000000000 varchar(13))
		/// </remarks>
		public static void SetCCUserRight(Guid ccUserID, string[] rIDs)
		{
			// Same synchronisation as SetRight, but for a CC user. Nothing is exempt from
			// deletion, and additions go through AddCCUserRight.
			ArrayList list = GetCCUserRights(ccUserID);

			foreach(Right right in list)
			{
				bool b = false;
                int j = rIDs.Length;
				for(int i=0;i<j;i++)
				{
					if (rIDs[i] != null && right.ID==new Guid(rIDs[i]))
					{
						rIDs[i]=null;
						b=true;
						break;
					}
					else
					{
						b=false;
					}
				}
				if(!b)
				{
					// DeletePositionRight is called with the CC user ID in the position-ID
					// argument.
					DataAccess.HumanSystemDB.RightManageDBUpdate updater=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBUpdate();
					updater.DeletePositionRight(ccUserID.ToString(),right.ID.ToString());
				}
			}
			DataAccess.HumanSystemDB.RightManageDBUpdate add=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBUpdate();
			foreach(string rIDString in rIDs)
			{
				if (rIDString != null)
				{
					add.AddCCUserRight(ccUserID.ToString(),rIDString);
				}
			}
		}

		/// <summary>
		/// 获取权限范围
		/// </summary>
		/// <param name="ccUserID">CC用户ID</param>
		/// <param name="rID">权限ID</param>
		/// <returns>权限范围单位对象数组</returns>
		public static DataTable GetCCUserRangesOfAll(Guid ccUserID, Guid rID)
		{
            // Thin pass-through to the data-access layer.
            DataAccess.HumanSystemDB.RightManageDBInfo infoer = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			return infoer.GetCCUserRangesOfAll(ccUserID,rID);
		}

		/// <summary>
		/// 获取CC用户的权限范围集合
		/// </summary>
		/// <param name="ccUserID">CC用户ID</param>
		/// <returns>权限范围单位对象数组</returns>
		public static DataTable GetCCUserRightRange(Guid ccUserID)
		{
            // Thin pass-through to the data-access layer.
            DataAccess.HumanSystemDB.RightManageDBInfo infoer = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			return infoer.GetCCUserRightRange(ccUserID);
		}

		/// <summary>
		/// 获取CC用户无报表权限
		/// </summary>
		/// <param name="ccUserID">CC用户ID</param>
		/// <returns>无报表权限集合</returns>
		public static DataTable GetCCUserNoReportPermissions(Guid ccUserID)
		{
            // Thin pass-through to the data-access layer.
            DataAccess.HumanSystemDB.RightManageDBInfo infoer = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			return infoer.GetCCUserNoReportPermissions(ccUserID);
		}

		/// <summary>
		/// 是否默认启用权限范围
		/// </summary>
		/// <param name="positionID">职位ID</param>
		/// <param name="rightID">权限ID</param>
		/// <returns>布尔值</returns>
		public static bool IsEnableDefaultRange(Guid positionID,Guid rightID)
		{
            DataAccess.HumanSystemDB.RightManageDBInfo infoer = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			// With no stored row the default range counts as enabled.
			DataTable dt=infoer.GetPositionRightDefaultRange(positionID,rightID);
			bool returnValue=true;
			if (dt.Rows.Count>0)
			{
				// Only the exact text "0" disables it; "1", an empty value or a DBNull value leave
				// it enabled.
				string status=dt.Rows[0]["FEnableDefaultRange"].ToString();
				if(status=="0")
				{
					returnValue=false;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// 设置权限范围的状态---是否默认启用
		/// </summary>
		/// <param name="positionID"></param>
		/// <param name="rightID"></param>
		/// <param name="status"></param>
		/// <returns></returns>
		public static bool SetDefaultRangeStatus(Guid positionID,Guid rightID,string status)
		{
			DataAccess.HumanSystemDB.RightManageDBUpdate updater=new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBUpdate();
			bool returnValue=true;
			DataTable dt=new DataTable();
			try
			{
				DataTable dtRelation = new DataTable();
				dtRelation.Columns.Add("ID");
				// Collects the given right and its related rights for this position; each is then
				// updated separately.
				GetRelateRights(ref dtRelation,positionID, rightID);
				if (dtRelation!=null&&dtRelation.Rows.Count!=0)
				{
					foreach(DataRow dr in dtRelation.Rows)
					{
						string rID=dr["ID"].ToString();
						if (rID.Length!=0)
						{
							Guid Id=new Guid(rID);

							// When disabling ("0"), the current range list is fetched first.
							if (status.Equals("0"))
							{
								dt=GetRangesOfAll(positionID,Id);
							}
							// Disabling is applied only when the range list has more than its one
							// guaranteed default row, meaning explicit ranges exist; enabling is
							// always applied.
							if(dt.Rows.Count>1 ||!status.Equals("0"))
							{
								updater.SetDefaultRangeStatus(positionID,Id,status);
							}
							// dt is reused across iterations, so it is cleared to keep the next
							// right's check from seeing stale rows.
							dt.Clear();	
						}
					}
						
				}
			}
			catch
			{
				// Any failure, including a malformed related ID, is swallowed and reported as
				// false; updates already made for earlier rights remain.
				returnValue=false;
			}
			return returnValue;
		}

		/// <summary>
		/// 获取父节点相关的多有权限节点
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="rightID"></param>
		public static void GetRelateRights(ref DataTable dt,Guid rightID)
		{
            DataAccess.HumanSystemDB.RightManageDBInfo infoer = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			// Fills dt in place through the data-access layer.
			infoer.GetRelateRights(ref dt,rightID);
		}

		/// <summary>
		/// 获取父节点相关职位的所有权限节点
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="rightID"></param>
		public static void GetRelateRights(ref DataTable dt,Guid positionID, Guid rightID)
		{
            DataAccess.HumanSystemDB.RightManageDBInfo infoer = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.RightManageDBInfo();
			// Position-specific variant; fills dt in place through the data-access layer.
			infoer.GetRelateRights(ref dt,positionID,rightID);
		}

		#endregion private functions

	
	}
}
