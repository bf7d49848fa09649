/*
 * Resolves workflow participants into Person objects from the HR and organisation data. Relation
 * lookups take an employee or user id, or a position id, and build SQL against the position,
 * position-employee, employee and user tables. The position tree is walked either through ParentID
 * links or through dotted position codes. Other lookups go through the HR facade objects:
 * Employee, User and OrganizationalUnit. Every query result passes through one private
 * row-to-Person converter, so each query must return the same column set. An empty result comes
 * back as null rather than as an empty array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.WfAdapter
{
    public class OrgManager
    {

        // 获取们职互联系的指定类型人员
        public static Person[] GetPersons(int orgType, string participantType, string personId, string relation)
        {
            // A null or empty participant type returns null before any lookup. Every other value
            // is uppercased and routed to GetHumanResource, exactly as HUMAN is, so orgType and
            // relation do not affect the result.
            if (participantType == null || participantType.Length == 0)
            {
                return null;
            }
            switch (participantType.ToUpper())
            {
                case "HUMAN":
                    return GetHumanResource(personId);
                default:
                    return GetHumanResource(personId);
            }
        }

        #region 人力资源活动参与者解析
        public static Person[] GetHumanResource(string personId)
        {
            return null;
        }


        /// <summary>
        /// 关系类型目前只有以下:
        /// ___________________________
        /// IndirectSupervisor		间接上级
        /// Self			本身
        /// Subordinate			直属下级
        /// Supervisor			上级
        /// Confrere			同事
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="relationType"></param>
        /// <returns></returns>
        public static Person[] GetRelationTargetPersonList(string empId, string relationType)
        {
            // A null id is rejected here. A null relationType reaches the default branch and
            // throws, because switching on a null string matches no case label.
            if (empId == null)
                throw new ArgumentNullException("empId");
            string strSQL;
            DataTable dtCode;
            // The id is quote-doubled once and then concatenated into each query. For example, an
            // id containing O'B becomes O''B, so it stays inside the quoted literal. Each query
            // matches it against both the employee id and the user id, so either kind of id is
            // accepted.
            string safeEmpId = SqlEscape(empId);
            switch (relationType)
            {
                case "Confrere":
                    // dt and strCode are declared in this case, but a switch block is one scope,
                    // so the Subordinate case reuses both. Wrapping this case in its own braces
                    // would stop that case from compiling.
                    DataTable dt;
                    strSQL = @"SELECT a.code 
                                FROM ORG_Position a 
                                    INNER JOIN ORG_Position_Employee b ON a.ID = b.PositionID 
                                    INNER JOIN HRMS_Users U ON U.FEmpID = b.EMID 
                                WHERE U.FEmpID = '" + safeEmpId + "' or U.ID = '" + safeEmpId + "'";
                    DbUtils.RunSelectCommand(strSQL, out dt);
                    if (dt == null || dt.Rows.Count == 0)
                        throw new Exception("获取职员职位出错");
                    // Only the first returned position code is used. If the employee matches
                    // several positions, the row order of this unordered query decides which one
                    // counts.
                    string strCode = dt.Rows[0][0].ToString();
                    string strOtherGrade = "";
                    // The code drops its last five characters, which are one dot and a
                    // four-character segment. For example, 0001.0002 (length 9) gives the prefix
                    // 0001, so the next query matches codes like 0001.% with length 9, which are
                    // siblings at the same depth. A code of four characters or fewer leaves the
                    // prefix empty, and the pattern becomes '.%'.
                    if (strCode.Length > 4)
                        strOtherGrade = strCode.Substring(0, strCode.Length - 5);
                    // Colleagues are active employees in undeleted positions under the same parent
                    // prefix at the same depth; a row is dropped when either the employee id or
                    // the user id equals the given id.
                    strSQL = @"SELECT B.EM_ID,B.Name AS EmployeeName,B.Mobile,B.Email,C.ID AS PositionID 
								FROM ORG_Position_Employee A 
								INNER JOIN HM_Employees B ON A.EmID = B.EM_ID 
                                INNER JOIN HRMS_Users U ON U.FEmpID = B.EM_ID 
								INNER JOIN ORG_Position C ON A.PositionID = C.ID  
									WHERE B.status=1  
									AND (A.EmID <> '" + safeEmpId + @"' AND U.ID <> '" + safeEmpId + @"') 
									AND C.IsDelete=0 
									AND C.Code LIKE '" + strOtherGrade + @".%' 
									AND Length(C.Code)=" + strCode.Length.ToString();
                    break;
                case "IndirectSupervisor":
                    // Takes the employee's primary positions, matched by employee id or by user id
                    // through the UNION, moves up two ParentID links, and returns active holders
                    // of that grandparent position. The position and its parent must both be
                    // undeleted, and DISTINCT removes repeated grandparents.
                    strSQL = @"SELECT b.EM_ID,b.Name AS EmployeeName,b.Mobile,b.Email,a.PositionID
                                FROM ORG_Position_Employee AS a 
                                    INNER JOIN hm_employees AS b ON a.emid=b.em_id 
				                WHERE b.status=1 and a.PositionID in 
					                    (SELECT DISTINCT op.ParentID 
                                             FROM ORG_Position
						                         INNER JOIN ORG_Position op ON op.ID = ORG_Position.ParentID 
                                         WHERE ORG_Position.IsDelete = 0 AND op.IsDelete = 0 AND ORG_Position.ID IN 
						                            (SELECT PositionID  
                                                        FROM  ORG_Position_Employee 
                                                        WHERE IsPrimary = 1 AND EmID = '" + safeEmpId + @"'
						                                 UNION
							                              SELECT a.PositionID  
                                                             FROM ORG_Position_Employee a 
                                                                 INNER JOIN HRMS_Users U ON a.emid=U.FEmpID 
						                                     WHERE a.IsPrimary = 1 and U.ID = '" + safeEmpId + "'))";
                    break;
                case "Self":
                    // Returns the matched employee's own primary-position row or rows, and only
                    // while the employee status is 1. The Status and IsPrimary filters sit in the
                    // join condition rather than the WHERE clause.
                    strSQL = @"SELECT B.EM_ID,B.Name AS EmployeeName,B.Mobile,B.Email,A.PositionID
                                FROM ORG_Position_Employee A 
                                    INNER JOIN HM_Employees B On A.EmID = B.EM_ID AND Status = 1 AND a.IsPrimary=1 
                                    INNER JOIN HRMS_Users U ON U.FEmpID = B.EM_ID
                                WHERE U.FEmpID = '" + safeEmpId + "' or U.ID = '" + safeEmpId + "'";
                    break;
                case "Subordinate":
                    // Fetches the employee's position code, as the Confrere case does. Here the
                    // code itself is the prefix, so the following query looks one level down.
                    strSQL = @"SELECT a.code 
                                  FROM ORG_Position a 
                                     INNER JOIN ORG_Position_Employee b ON a.ID = b.PositionID 
                                     INNER JOIN HRMS_Users U ON U.FEmpID = b.EMID 
							      WHERE U.FEmpID ='" + safeEmpId + "' OR U.ID = '" + safeEmpId + "'";
                    DbUtils.RunSelectCommand(strSQL, out dt);
                    if (dt == null || dt.Rows.Count == 0)
                        throw new Exception("获取职员职位出错");
                    dtCode = dt;
                    strCode = dtCode.Rows[0][0].ToString();
                    // For example, code 0001 (length 4) matches codes like 0001.% with length 9,
                    // which are direct child positions only. The employee, matched by employee id
                    // or by user id, is excluded from the result.
                    strSQL = @"SELECT B.EM_ID,B.Name AS EmployeeName,B.Mobile,B.Email,A.PositionID
								FROM ORG_Position_Employee A 
								    INNER JOIN HM_Employees B ON A.EmID = B.EM_ID 
                                    INNER JOIN HRMS_Users U ON U.FEmpID = B.EM_ID
								    INNER JOIN ORG_Position C ON A.PositionID = C.ID 
								WHERE B.status=1 
									AND (A.EmID <> '" + safeEmpId + @"' AND U.ID <> '" + safeEmpId + @"') 
									AND C.IsDelete=0 
									AND C.Code LIKE '" + strCode + @".%' 
									AND Length(C.Code)=" + (strCode.Length + 5).ToString();
                    break;
                case "Supervisor":
                    // Returns active holders of the ParentID of the employee's primary positions,
                    // one level up. The employee is matched by employee id or, through the UNION,
                    // by user id.
                    strSQL = @"SELECT b.EM_ID,b.Name AS EmployeeName,b.Mobile,b.Email,a.PositionID
								FROM ORG_Position_Employee AS a 
                                    INNER JOIN hm_employees AS b ON a.emid = b.em_id 
								WHERE b.status=1 AND a.PositionID IN 
										(SELECT ParentID  
                                             FROM ORG_Position 
                                             WHERE id IN 
												(SELECT PositionID  
												      FROM  ORG_Position_Employee 
													  WHERE IsPrimary = 1 AND EmID = '" + safeEmpId + @"'
												  UNION
												  SELECT a.PositionID  
													  FROM ORG_Position_Employee a 
                                                          INNER JOIN HRMS_Users U ON a.emid = U.FEmpID
													      WHERE a.IsPrimary = 1 AND U.ID = '" + safeEmpId + "'" +
                                                       @"             )
                                         )";
                    break;
                default:
                    // Relation names are matched case-sensitively, so anything outside the five
                    // names above, including a different casing, throws.
                    throw new Exception("职员关系不支持");
            }

            DataTable dtPerson;
            // Every case that does not throw leaves strSQL selecting EM_ID, EmployeeName, Mobile,
            // Email and PositionID, which are the columns GetPerson(DataTable) reads. No rows
            // gives null, not an empty array.
            DbUtils.RunSelectCommand(strSQL, out dtPerson);
            if (dtPerson == null || dtPerson.Rows.Count == 0)
                return null;

            // The ArrayList is copied into a typed array, keeping the query's row order.
            ArrayList arr = GetPerson(dtPerson);
            Person[] persons = new Person[arr.Count];
            arr.CopyTo(persons);
            return persons;
        }

        public static Person[] GetRelationTargetPersonListByPos(string posId, string relationType)
        {
            // Same contract as the employee version, except that the id is a position id and every
            // relation is computed through ParentID links only, with no code-prefix matching.
            if (posId == null)
                throw new ArgumentNullException("posId");
            string strSQL;
            string safePosId = SqlEscape(posId);
            switch (relationType)
            {
                case "Confrere":
                    // Returns active holders of every position sharing the given position's
                    // parent. Holders of the given position itself are included, since nothing
                    // excludes them.
                    strSQL = @"SELECT A.EM_ID,A.Name as EmployeeName,A.Mobile,A.Email,B.PositionID 
							FROM HM_Employees A 
							INNER JOIN ORG_Position_Employee B On B.EmID = A.EM_ID
							INNER JOIN  ORG_Position C ON C.ID=B.PositionId
							WHERE A.status=1 and C.ParentID = (SELECT ParentID FROM ORG_Position 
							WHERE id='" + safePosId + "')";
                    break;
                case "IndirectSupervisor":
                    // Goes two levels up. The inner query gives the parent, and the outer one
                    // returns that parent's ParentID only if the parent row has IsDelete = 0;
                    // active holders of the resulting grandparent are returned.
                    strSQL = @"SELECT b.EM_ID,b.Name as EmployeeName,b.Mobile,b.Email,a.PositionID
								FROM ORG_Position_Employee as a inner join hm_employees as b on a.emid=b.em_id 
									where b.status=1 and a.PositionID in ( SELECT ParentID FROM ORG_Position WHERE IsDelete = 0 AND ID IN
																								(SELECT ParentID  FROM ORG_Position WHERE id= '" + safePosId + "'))";
                    break;
                case "Self":
                    // Returns the active holders of the given position itself.
                    strSQL = @"Select b.EM_ID,b.Name as EmployeeName,b.Mobile,b.Email,a.PositionID
								From ORG_Position_Employee A 
								Inner Join HM_Employees B On A.EmID = B.EM_ID AND Status = 1 where a.PositionID='" + safePosId + "'";
                    break;
                case "Subordinate":
                    // Returns active holders of the positions whose ParentID is the given
                    // position, one level down.
                    strSQL = @"Select b.EM_ID,b.Name as EmployeeName,b.Mobile,b.Email,a.PositionID
								From ORG_Position_Employee A 
								Inner Join HM_Employees B On A.EmID = B.EM_ID 
								Inner Join ORG_Position C On A.PositionID = C.ID 
								Where B.status=1 
									And c.ParentID='" + safePosId + "'";
                    break;
                case "Supervisor":
                    // Returns active holders of the given position's parent, one level up.
                    strSQL = @"SELECT b.EM_ID,b.Name as EmployeeName,b.Mobile,b.Email,a.PositionID
								FROM ORG_Position_Employee as a inner join hm_employees as b on a.emid=b.em_id 
									where b.status=1 and a.PositionID in (
										SELECT ParentID  FROM ORG_Position WHERE id ='" + safePosId + "')";
                    break;
                default:
                    throw new Exception("职员关系不支持");
            }
            DataTable dt;
            DbUtils.RunSelectCommand(strSQL, out dt);
            if (dt == null || dt.Rows.Count == 0)
                return null;

            ArrayList arr = GetPerson(dt);
            Person[] persons = new Person[arr.Count];
            arr.CopyTo(persons);
            return persons;
        }


        /// <summary>
        /// Turns each row into a Person in row order. Every input table must carry the EM_ID,
        /// EmployeeName, Mobile, EMail and PositionID columns, including the tables returned by the
        /// Employee facade methods.
        /// </summary>
        private static ArrayList GetPerson(DataTable dt)
        {
            ArrayList arr = new ArrayList();
            Person Person;
            foreach (DataRow dr in dt.Rows)
            {
                Person = new Person();
                // EM_ID and EmployeeName go through ToString, so a DBNull value becomes an empty
                // string. Mobile, EMail and PositionID map DBNull to null instead.
                Person.Id = dr["EM_ID"].ToString();
                Person.Name = dr["EmployeeName"].ToString();
                Person.Mobile = dr["Mobile"] is System.DBNull ? null : dr["Mobile"].ToString();
                // The queries alias this column as Email. DataTable column lookup is
                // case-insensitive by default, so EMail still finds it.
                Person.Email = dr["EMail"] is System.DBNull ? null : dr["EMail"].ToString();
                Person.ResourcePositionID = dr["PositionID"] is System.DBNull ? null : dr["PositionID"].ToString();
                arr.Add(Person);
            }
            return arr;
        }

        /// <summary>
        /// Returns null for a missing employee or for one whose ID is Guid.Empty. Otherwise it
        /// copies the contact fields, and the position id comes from the employee's primary
        /// position.
        /// </summary>
        public static Person GetPerson(Employee employee)
        {
            if (employee == null || employee.ID == Guid.Empty)
                return null;
            Person person = new Person();
            person.Id = employee.ID.ToString();
            person.Name = employee.Name;
            person.Mobile = employee.Mobile;
            person.Email = employee.EMail;
            person.ResourcePositionID = employee.PrimaryPosition.ID.ToString();
            return person;
        }

        /// <summary>
        /// The id is parsed as a Guid, so a malformed string throws. It is tried first as an
        /// employee id and then as a user id, in which case the user's owning employee is used.
        /// </summary>
        public static Person GetPerson(string resourceId)
        {
            Employee employee = Employee.GetEmployee(new Guid(resourceId));
            if (employee == null)
            {
                User user = User.GetUser(new Guid(resourceId));
                if (user == null)
                    return null;
                employee = user.Owner;
            }
            else
            {
                // Only an employee found directly must have Accession status. An employee reached
                // through a user's owner is not status-checked here.
                if (employee.Status != Status.Accession)
                    return null;
            }
            return GetPerson(employee);
        }

        /// <summary>
        /// Reuses the shared row converter on the facade's table for the position. A missing or
        /// empty table gives null.
        /// </summary>
        public static Person[] GetPositionHolders(string positionId)
        {
            DataTable dt = Employee.GetEmployeeListByPositionID(new Guid(positionId));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            ArrayList arr = GetPerson(dt);
            Person[] persons = new Person[arr.Count];
            arr.CopyTo(persons);
            return persons;
        }

        /// <summary>
        /// The flag only selects which GetEmployeeListByUnitID overload runs: the one-argument form
        /// when true, or the form taking 0 when false.
        /// </summary>
        public static Person[] GetOrgMembers(string orgUnitId, bool includeSubMember)
        {

            DataTable dt;
            if (includeSubMember)
            {
                dt = Employee.GetEmployeeListByUnitID(new Guid(orgUnitId));
            }
            else
            {
                dt = Employee.GetEmployeeListByUnitID(new Guid(orgUnitId), 0);
            }

            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            ArrayList arr = GetPerson(dt);
            Person[] persons = new Person[arr.Count];
            arr.CopyTo(persons);
            return persons;
        }

        public static Person[] GetOrgPrincipal(string orgUnitId)
        {
            // Returns either null or a one-element array holding the unit's principal. The result
            // is null when the unit is missing or when the principal converts to null.
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid(orgUnitId));
            if (unit == null)
            {
                return null;
            }
            ArrayList arr = new ArrayList();

            Person person = GetPerson(unit.Principal);
            if (person == null)
            {
                return null;
            }
            arr.Add(person);
            Person[] persons = new Person[arr.Count];
            arr.CopyTo(persons);
            return persons;
        }

        public static String GetOrgIdOfEmployee(string employeeId)
        {
            // The employee is built from the parsed Guid, and the unit id is read from its
            // OrganizationalUnit property.
            Employee employee = new Employee(new Guid(employeeId));
            if (employee != null)
            {
                return employee.OrganizationalUnit.ID.ToString();
            }
            return null;
        }

        public static String GetOrgNameOfEmployee(string employeeId)
        {
            Employee employee = new Employee(new Guid(employeeId));
            if (employee != null)
            {
                return employee.OrgUnitName;
            }
            return null;
        }

        public static Person[] GetPersonByJob(String jobId)
        {
            // Returns distinct active employees holding any position whose jobid matches. The job
            // id is quote-doubled before it is concatenated into the query.
            string strSQL = @"select distinct a.EM_ID,a.Name as EmployeeName,a.Mobile,a.Email,b.PositionID 
							from hm_employees a
							inner join org_position_employee b on a.em_id=b.emid
							inner join org_position c on b.Positionid=c.id
							where a.status=1 and c.jobid='" + SqlEscape(jobId) + "'";
            DataTable dtPerson;
            DbUtils.RunSelectCommand(strSQL, out dtPerson);
            if (dtPerson == null || dtPerson.Rows.Count == 0)
                return null;

            ArrayList arr = GetPerson(dtPerson);
            Person[] persons = new Person[arr.Count];
            arr.CopyTo(persons);
            return persons;
        }

        /// <summary>
        /// Doubles each single quote so that a value stays inside a SQL string literal; a null
        /// input returns null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
