/*
 * Represents one user group row from HRMS_UserGroups. It also reads and changes the group's
 * membership, which is held in two link tables: HRMS_UserGroup_Members links users directly, and
 * HRMS_UserGroupPositionMembers links positions. Reads run a fresh DbInfo select on every call,
 * and simple writes go through DbUpdate. Creating, deleting and direct user membership are handed
 * to RoleRule. The group named Everyone is handled specially, and identity and equality rest only
 * on the group ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Security;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	/// <summary>
	/// The four fields are set once by the constructor and never reassigned, so each instance is a
	/// snapshot of the row at load time.
	/// </summary>
	public class UserGroup : IEntry
	{
		private Guid m_id;
        private string m_name;
		private string m_desc;
        private bool m_builtin;

        /// <summary>
        /// This schema is built once and shared by all callers; it is never handed out directly,
        /// only as a clone.
        /// </summary>
        private static DataTable s_schemaTable = null;

		/// <summary>
		/// The row must contain ID, Name, Built_in and Description columns; GetUserGroup(string)
		/// and the collection classes pass rows from HRMS_UserGroups selects.
		/// </summary>
		public UserGroup(DataRow dataRow)
		{               
            m_id = DbUtils.GetGuidValue(dataRow["ID"]);
            m_name = DbUtils.GetStringValue(dataRow["Name"]);
            m_builtin = DbUtils.GetBooleanValue(dataRow["Built_in"]);
            m_desc = DbUtils.GetStringValue(dataRow["Description"]);
		}

        public static DataTable SchemaTable
        {
            get
            {
                if (s_schemaTable == null)
                {
                    s_schemaTable = new DataTable();
                    s_schemaTable.Columns.Add("ID", typeof(object));
                    s_schemaTable.Columns.Add("Name", typeof(object));
                    s_schemaTable.Columns.Add("built_in", typeof(object));
                    s_schemaTable.Columns.Add("Description", typeof(object));
                }

                // Clone copies the columns but no rows, so each caller gets its own empty table
                // and can add rows without touching the shared template.
                return s_schemaTable.Clone();
            }
        }

        /// <summary>
        /// The row must have the columns that SchemaTable defines; CopyTo writes the same four
        /// values the constructor reads.
        /// </summary>
        public void CopyTo(DataRow dataRow)
        {
            dataRow["ID"] = m_id;
            dataRow["Name"] = m_name;
            dataRow["built_in"] = m_builtin;
            dataRow["Description"] = m_desc;
        }

        /// <summary>
        /// The ID lookup is delegated to UserGroupFactory, unlike the name lookup below, which
        /// queries the table itself.
        /// </summary>
        public static UserGroup GetUserGroup(Guid groupId)
        {
            return UserGroupFactory.Instance.GetUserGroup(groupId);
        }        

        /// <summary>
        /// Matches the name exactly, passed as an NVarChar parameter of length 50. It returns null
        /// when no row matches, and the first row when several do. A null name throws instead.
        /// </summary>
        public static UserGroup GetUserGroup(string groupName)
		{
            if (groupName == null)
            {
                throw new ArgumentNullException("groupName");
            }

			string sql = @"
					SELECT ID, Name, Description, Built_in
						FROM HRMS_UserGroups
							Where Name = ?
						";
            DataTable dataTable;
            DbInfo db = new DbInfo();           
            db.RunSelectCommand(sql,out dataTable,DbUtils.MakeNVarCharInParam("@Name",groupName,50));

            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

			DataRow dataRow = dataTable.Rows[0];

            return new UserGroup(dataRow);
		}

        /// <summary>
        /// Runs the name query on every access and returns null if no group of that name exists.
        /// </summary>
        public static UserGroup Everyone
        {
            get
            {
                return UserGroup.GetUserGroup("Everyone");
            }
        }

        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        public PrincipleType PrincipleType
        {
            get
            {
                return PrincipleType.UserGroup;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// The '?' placeholders are positional, so the parameters must stay in the order name,
        /// description, ID. The fields of this instance keep their old values; reload the group to
        /// see the update.
        /// </summary>
        public void Update(string name, string description)
        {
            string sql = @"
					Update HRMS_UserGroups
						SET Name = ?, Description = ?
							WHERE ID = ?
						";
            DbUpdate db = new DbUpdate();
            db.RunCommand(sql, new IDbDataParameter[] { 
                    DbUtils.MakeNVarCharInParam("Name", name, 50),
                    DbUtils.MakeNVarCharInParam("Description", description, 500),
                    DbUtils.MakeGuidInParam("ID", m_id)
                });

        }
       

        public string Description
        {
            get
            {
                return m_desc;
            }
        }

        /// <summary>
        /// For Everyone, every row of HRMS_Users is returned. For any other group, only users
        /// linked directly through HRMS_UserGroup_Members are returned. Users who belong through a
        /// position are not included here; GetAllMemberByUserCollection covers both kinds.
        /// </summary>
        public UserCollection Members
        {
            get
            {
                string sql;
                DataTable userDataTable;
                DbInfo db;

                if (this.Name == "Everyone")
                {
                    sql = @"
					SELECT ID, Account, Deleted, NTAccount, PasswordHashValue, 
							LastLoginDateTime, Built_in, SysUser, Description
								FROM HRMS_Users 
						";
                    db = new DbInfo();
                    db.RunSelectCommand(sql, out userDataTable);
                }
                else
                {
                    sql = @"
					SELECT ID, Account, Deleted, NTAccount, PasswordHashValue, 
							LastLoginDateTime, Built_in, SysUser, Description
								FROM HRMS_Users 
									WHERE ID IN
												(
													SELECT  UserID
														FROM HRMS_UserGroup_Members
															WHERE GroupID = ?
												)
						";

                    db = new DbInfo();
                    db.RunSelectCommand(sql, out userDataTable, DbUtils.MakeGuidInParam("ID", m_id));
                }

                return new UserCollection(userDataTable);
            }
        }

        /// <summary>
        /// A null position yields an empty collection rather than an exception.
        /// </summary>
        public static UserGroupCollection GetPositionInUserGroups(Position position)
        {
            if (position == null)
            {
                return new UserGroupCollection();
            }

            string sql;
            DataTable dt = null;
            sql = @"
				SELECT * FROM HRMS_UserGroups
					WHERE Id IN (
									SELECT GroupID
										FROM HRMS_UserGroupPositionMembers
											WHERE (PositionID = ?)
								)
				";
            DbInfo db = new DbInfo();
            // The inner select collects group IDs linked to the position, and the outer select
            // loads those full group rows.
            db.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("PositionID", position.ID));

            return new UserGroupCollection(dt);

        }

        /// <summary>
        /// Only the link table is read, and PositionID is aliased to ID so the resulting table has
        /// the column name PositionCollection is given.
        /// </summary>
        public PositionCollection MemberPositions
        {
            get
            {
                string sql;
                DataTable PositionDataTable = null;
                sql = "SELECT PositionID AS ID FROM HRMS_UserGroupPositionMembers  WHERE (GroupID = ?) ";
                DbInfo db = new DbInfo();
                db.RunSelectCommand(sql, out PositionDataTable, DbUtils.MakeGuidInParam("GroupID", m_id));

                return new PositionCollection(PositionDataTable);
            }
        }

        /// <summary>
        /// Returns a table with an ID, a name and a constant label column that tells position rows
        /// from user rows. Everyone is recognised here by the factory's group ID rather than by
        /// name. For that group, all users except one fixed ID are listed.
        /// </summary>
        public DataTable GetAllMemberByDataTable()
        {
            string sql;
            DataTable memberTable = null;
            DbInfo db = new DbInfo();
            if (this.ID == UserGroupFactory.EveryOneGourpId)
            {
                sql = @"
					
					SELECT ID, Account AS Name, '用户' as '类型'  FROM HRMS_Users
						WHERE Id <> '{B75AE613-1440-4F26-9AF0-71611100927A}'
					";
                db.RunSelectCommand(sql, out memberTable, DbUtils.MakeGuidInParam("GroupID", m_id), DbUtils.MakeGuidInParam("GroupID1", m_id));
            }
            else
            {

                // UNION drops exact duplicate rows, and both halves bind the same group ID in
                // order.
                sql = @"
					SELECT ID, Name, '岗位' as '类型'  FROM ORG_Position
					WHERE ID IN
					(
					SELECT PositionID
						FROM HRMS_UserGroupPositionMembers
							Where GroupID = ?
					)
					UNION
					SELECT ID, Account, '用户' as '类型'  FROM HRMS_Users
					WHERE ID IN
					(
					SELECT UserID
						FROM HRMS_UserGroup_Members 
							Where GroupID = ?
					)";

                db.RunSelectCommand(sql, out memberTable, DbUtils.MakeGuidInParam("GroupID", m_id), DbUtils.MakeGuidInParam("GroupID1", m_id));
            }

            return memberTable;
        }

        /// <summary>
        /// Collects users whose FEmpID is an employee held in any position linked to the group,
        /// plus users linked directly. Because both sets feed one IN list, a user reached both ways
        /// appears once. There is no Everyone special case here.
        /// </summary>
        public UserCollection GetAllMemberByUserCollection()
        {
            string sql;
            DataTable memberTable = null;
            sql = @"
					SELECT ID, Account, Deleted, NTAccount, PasswordHashValue, 
							LastLoginDateTime, Built_in, SysUser, Description
								FROM HRMS_Users
									WHERE ID IN
											(
												SELECT ID 
													FROM HRMS_Users 
														WHERE FEmpID IN 
																		( 
																			SELECT EmID 
																				FROM ORG_Position_Employee 
																					WHERE PositionID IN 
																										(SELECT PositionID 
																											FROM HRMS_UserGroupPositionMembers 
																												WHERE GroupID = ?
																										) 
																		) 
												UNION 

												SELECT UserID 
													FROM HRMS_UserGroup_Members 
														Where GroupID = ?
											)
					";
            DbInfo db = new DbInfo();
            db.RunSelectCommand(sql, out memberTable, DbUtils.MakeGuidInParam("GroupID", m_id), DbUtils.MakeGuidInParam("GroupID", m_id));

            return new UserCollection(memberTable);
        }

        public void AddPositionMember(Position position)
        {
            // The Position overload dereferences position, so a null argument throws
            // NullReferenceException.
            this.AddPositionMember(position.ID);
        }

        public void AddPositionMember(Guid positionid)
        {
            string sql = "INSERT INTO HRMS_UserGroupPositionMembers  (GroupID, PositionID)  VALUES (?, ?)";
            DbUpdate db = new DbUpdate();
            // Inserts one link row per call.
            db.RunCommand(sql, DbUtils.MakeGuidInParam("GroupID", m_id), DbUtils.MakeGuidInParam("PositionID", positionid));
        }

        public void RemovePositionMember(Position position)
        {
            this.RemovePositionMember(position.ID);
        }

        public void RemovePositionMember(Guid positionid)
        {
            // Deletes every row for this group and position pair; nothing happens when no row
            // matches.
            string sql = "DELETE FROM HRMS_UserGroupPositionMembers  WHERE (GroupID = ?)  AND (PositionID = ?) ";
            DbUpdate db = new DbUpdate();
            db.RunCommand(sql, DbUtils.MakeGuidInParam("GroupID", m_id), DbUtils.MakeGuidInParam("PositionID", positionid));
        }


        /// <summary>
        /// Only direct membership in HRMS_UserGroup_Members counts, so a user who belongs only
        /// through a position gives false. A null user throws.
        /// </summary>
        public bool HasMember(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            string sql;
            DbInfo db = new DbInfo();

            sql = @"
					SELECT COUNT(*) 
						FROM HRMS_UserGroup_Members 
							WHERE GroupID = ? 
									AND UserID = ?
					";
            db = new DbInfo();
            // COUNT(*) is unboxed straight to int, and any nonzero count means membership.
            int recordCount = (int)db.RunScalarCommand(sql, DbUtils.MakeGuidInParam("GroupID", m_id), DbUtils.MakeGuidInParam("UserID", user.ID));

            return (recordCount != 0);

        }

        /// <summary>
        /// Unlike the User overload, a null position returns false instead of throwing.
        /// </summary>
        public bool HasMember(Position position)
        {
            if (position == null)
            {
                return false;
            }

            string sql;
            DbInfo db = new DbInfo();

            sql = @"
					SELECT COUNT(*) FROM HRMS_UserGroupPositionMembers 
						WHERE GroupID = ? AND PositionID = ?
					";
            db = new DbInfo();
            int recordCount = (int)db.RunScalarCommand(sql, DbUtils.MakeGuidInParam("GroupID", m_id),DbUtils.MakeGuidInParam("PositionID", position.ID));

            return (recordCount != 0);
        }

        /// <summary>
        /// Runs one HasMember query per position of the employee and stops at the first match. An
        /// employee with no positions gives false.
        /// </summary>
        public bool HasMemberByPosition(Employee employee)
        {
            foreach(Position position in employee.Positions)
            {
                if(HasMember(position))
                {
                    return true;
                }
            }
            return false;
        }

        public bool BuiltIn
        {
            get{
                return m_builtin;
            }
        }

		/// <summary>
		/// Counts rows with an exact name match, with the name sent as a 50-character NVarChar
		/// parameter.
		/// </summary>
		public static bool Exists(string groupName)
		{
            if (groupName == null)
            {
                throw new ArgumentNullException("groupName");
            }


            string sql = @"
					SELECT Count(*)
								FROM HRMS_UserGroups
										Where Name = ?
						";
            DbInfo db = new DbInfo();
            int recordCount = (int)db.RunScalarCommand(sql, DbUtils.MakeNVarCharInParam("@Name", groupName, 50));

            return (recordCount > 0);
		}

		/// <summary>
		/// Guid.Empty is rejected the same way a null name is rejected above.
		/// </summary>
		public static bool Exists(Guid groupId)
		{
            if (groupId == Guid.Empty)
            {
                throw new ArgumentNullException("groupId");
            }


            string sql = @"
					SELECT Count(*)
								FROM HRMS_UserGroups
										Where ID = ?
						";
            DbInfo db = new DbInfo();
            int recordCount = (int)db.RunScalarCommand(sql, DbUtils.MakeGuidInParam("@ID", groupId));

            return (recordCount > 0);
		}

		/// <summary>
		/// Adding to the group named Everyone is ignored, since Members already treats every user
		/// as belonging to it.
		/// </summary>
		public void AddMember(User user)
		{
            if (this.Name == "Everyone")
            {
                return;
            }

			RoleRule roleRule = new RoleRule();
			roleRule.AddMember(m_id, user.ID);
		}

        public void AddMember(Guid userid)
        {
            if (this.Name == "Everyone")
            {
                return;
            }

            RoleRule roleRule = new RoleRule();
            roleRule.AddMember(m_id, userid);
        }

		/// <summary>
		/// There is no Everyone check here; the removal always goes to RoleRule.
		/// </summary>
		public void DropMember(User user)
		{
			RoleRule roleRule = new RoleRule();
			roleRule.RemoveMember(m_id, user.ID);
		}

		public void DropMember(Guid userId)
		{
			RoleRule roleRule = new RoleRule();
			roleRule.RemoveMember(m_id, userId);
		}

		/// <summary>
		/// Returns every group row with all columns, for UserGroupCollection to read.
		/// </summary>
		public static UserGroupCollection GetUserGroupList()
		{
			string sql = @"
					SELECT *
						FROM HRMS_UserGroups 
						";
            DataTable dataTable;
            DbInfo db = new DbInfo();
            db.RunSelectCommand(sql, out dataTable);            

			return new UserGroupCollection(dataTable); 
		}

		/// <summary>
		/// Joins the user's direct memberships and adds the group named EveryOne. UNION removes
		/// duplicates, so a group appears once even if it is matched both ways. A null user throws
		/// when user.ID is read.
		/// </summary>
		public static UserGroupCollection GetUserGroupList(User user)
		{
			string sql = @"
					SELECT A.*
						FROM HRMS_UserGroups A, HRMS_UserGroup_Members B
							WHERE A.ID = B.GroupID
								AND UserID = ?
					UNION 
					
					SELECT *
						FROM HRMS_UserGroups 
							WHERE (Name = N'EveryOne')
						";
            DataTable dataTable;
            DbInfo db = new DbInfo();
            db.RunSelectCommand(sql, out dataTable, DbUtils.MakeGuidInParam("ID", user.ID));  

			return new UserGroupCollection(dataTable);
		}
        
		public static UserGroupCollection Select(string conditionstring)
		{
			throw new Exception("To be supplied");
		}

		/// <summary>
		/// RoleRule creates the row and returns its new ID, which is then reloaded through the
		/// factory, so the returned object reflects the stored row.
		/// </summary>
		public static UserGroup AddUserGroup(string name, string description)
		{
			RoleRule roleRule = new RoleRule();
			Guid groupId = roleRule.CreateUserGroup(name, description);
			return UserGroup.GetUserGroup(groupId);
		}

		/// <summary>
		/// Built-in groups are silently left in place; only other groups are passed to
		/// RoleRule.DropEntry.
		/// </summary>
		public void Drop()
		{
            if (m_builtin)
            {
                return;
            }
			RoleRule roleRule = new RoleRule();
			roleRule.DropEntry(m_id);
		}
        #region IEntry 成员
        /// <summary>
        /// 获得哈希码
        /// </summary>
        public override int  GetHashCode()
        {
 	         // The hash depends only on the ID, matching Equals, so two instances loaded for the
 	         // same group hash alike.
 	         return this.m_id.GetHashCode();
        }
        #endregion
        #region IEntry 成员
        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj is UserGroup && ((UserGroup)obj).m_id == m_id;
 	         
        }

        #endregion

        /// <summary>
        /// Both arguments are cast to object so the null checks use reference comparison instead of
        /// calling this operator again. Two nulls are equal, one null is unequal, and otherwise the
        /// IDs decide.
        /// </summary>
        public static bool operator ==(UserGroup item1, UserGroup item2)
        {
            object obj1 = item1;
            object obj2 = item2;
            if (obj1 == null && obj2 == null)
                return true;
            else if (obj1 == null)
                return false;
            else if (obj2 == null)
                return false;
            else if (item1.m_id == item2.m_id)
                return true;
            else
                return false;
        }
        public static bool operator !=(UserGroup item1, UserGroup item2)
        {
            return !(item1 == item2);
        }
    }
}
