/*
 * Builds and runs the SQL behind the F7 pickers for employees and organisation units. GetDetailSQL
 * supplies a shared column list and join chain without the SELECT keyword. The GetDetailData
 * overloads put SELECT, SELECT TOP n or SELECT DISTINCT in front of it, add optional roster and
 * shift joins, and append a WHERE that keeps only units whose code is 'KD01' or starts with
 * 'KD01.'. Caller filters, the unitCodeSQL fragment and an ORDER BY follow, all joined as text, so
 * each fragment must be valid SQL where it lands. Failures in the detail queries come back as an
 * empty DataTable.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// F7员工ID
    /// </summary>
    public class F7EmployeeDB : F7BaseDB
    {
        #region GetDetailSQL            
        /// <summary>
        /// 项目在F7选择员工时，默认显示的员工内容
        /// </summary>
        string GetDetailSQL(string whereCondition)
        {
           whereCondition=whereCondition.ToUpper();
            StringBuilder sb = new StringBuilder();
            // The text starts at the column list, so callers must write SELECT, SELECT TOP n or
            // SELECT DISTINCT before it.
            sb.Append(@"ORG_POSITION.ID AS POSITIONID,
                        HM_EMPLOYEES.EM_ID , 
                        HM_EMPLOYEES.NAME AS [NAME],
                        ORG_Position.Name [POSITIONNAME], 
                        ORG_JOB.NAME AS [JOBNAME], 
                        ORG_Unit.Code AS [UNITCODE],
                        ORG_Unit.ID AS [UNITID],
                        ORG_Unit.FullName AS [UNITFULLNAME], 
                        ORG_Unit.Name AS [UNITNAME],
                        HM_EMPLOYEES.CODE AS [EMPLOYEECODE], 
                        HM_EM_SEX_CODE.SEXTYPE AS [SEX],
                        HM_EMPLOYEES.SEX AS [SEXID],
                        HM_Employees.Status,
                        HR_ATS_BaseInfo.FCardID,
                        Leader.EM_ID as LeaderID,
                        Leader.Name as LeaderName,
                        Leader.Code as LeaderCode
                FROM HM_Employees   ");
            // Join order matters because each ON clause refers to a table joined on an earlier
            // line; for example ORG_Position needs ORG_Position_Employee, and Leader needs
            // HR_ATS_BaseInfo.
            sb.AppendLine(GetJoinKeyWord(whereCondition, "HM_Em_WorkInfo ") + " HM_Em_WorkInfo          ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "HM_EM_WorkType") + " HM_EM_WorkType          ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_ ");
            // Only the link with IsPrimary = '1' is joined, so an employee's other positions add
            // no rows.
            sb.AppendLine(GetJoinKeyWord(whereCondition, "ORG_Position_Employee") + " ORG_Position_Employee   ON ORG_Position_Employee.EmID = HM_Employees.EM_ID AND ORG_Position_Employee.IsPrimary = '1'  ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "ORG_Position") + " ORG_Position            ON ORG_Position_Employee.PositionID = ORG_Position.ID ");
            // A unit that fails StatusID = '1' leaves the unit columns null. The later WHERE on
            // ORG_Unit.code then drops that employee even though this is a LEFT JOIN.
            sb.AppendLine(GetJoinKeyWord(whereCondition, "ORG_Unit") + " ORG_Unit                ON ORG_Unit.ID = ORG_Position.UnitID AND ORG_Unit.StatusID = '1'    ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "Org_JobClass") + " Org_JobClass            ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID AND Org_JobClass.IsDeleted = '0'  ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "Org_Job") + " ORG_Job                 ON ORG_Position.JobID = ORG_Job.ID AND ORG_Job.IsDelete = '0'  ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "Org_JobGrade") + " Org_JobGrade            ON Org_JobGrade.ID = Org_JobClass.GradeID AND Org_JobGrade.IsDelete = '0' ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "HM_EM_Sex_Code") + " HM_EM_Sex_Code          ON HM_EM_Sex_Code.ID = HM_Employees.Sex ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "HR_ATS_BaseInfo") + " HR_ATS_BaseInfo         ON HM_Employees.EM_ID = HR_ATS_BaseInfo.FEmpID ");
            sb.AppendLine(GetJoinKeyWord(whereCondition, "Leader") + " HM_Employees Leader     ON HR_ATS_BaseInfo.FLeaderID = Leader.EM_ID ");
            return sb.ToString();
        }
        /// <summary>
        /// 获取数据查询JOIN关键字
        /// </summary>
        string GetJoinKeyWord(string whereCondition, string tableName)
        {
            // Both arguments are ignored, so every join in GetDetailSQL is a LEFT JOIN.
            return " LEFT JOIN ";
        }
        #endregion

        #region GetGroupKeyValue
        /// <summary>
        /// 获取人员部门等分组字段的值
        /// </summary>
        public string GetGroupKeyValue(string id, string unitCodeSQL)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"SELECT  org_unit.code
                    FROM HM_Employees  
                        LEFT JOIN ORG_Position_Employee     ON ORG_Position_Employee.EmID = HM_Employees.EM_ID    
                        LEFT JOIN ORG_Position              ON ORG_Position_Employee.PositionID = ORG_Position.ID   AND ORG_Position.IsDelete = '0'  
                        LEFT JOIN ORG_Unit                  ON ORG_Unit.ID = ORG_Position.UnitID AND ORG_Unit.StatusID = '1'                                     
                    WHERE 1 = 1   
                        and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%'))  
                        and HM_Employees.EM_ID = @EM_ID ");
            // unitCodeSQL follows the last condition directly, so it must continue the WHERE
            // clause, for example by starting with AND.
            sb.Append(unitCodeSQL);
            string sql = sb.ToString();
            // new Guid(id) throws when id is not GUID text, before any query runs.
            IDbDataParameter[] p = new IDbDataParameter[1]
                                       {
                                           DbUtils.MakeGuidInParam("@EM_ID", new System.Guid(id))
                                       };
            object unitCode = DbUtils.ExecuteScalar(sql, p);
            if (unitCode != null)
            {
                return unitCode.ToString();
            }
            return string.Empty;
        }
        #endregion

        #region GetGroupData
        /// <summary>
        /// 获取项目人员部门F7
        /// </summary>
        public DataTable GetGroupData(string unitCodeSQL)
        {
            StringBuilder sb = new StringBuilder();
            // ParentCode removes the last dot-separated segment. For 'KD01.02.03', reverse gives
            // '30.20.10DK', CHARINDEX finds the dot at 3, and LEFT keeps 10 - 3 = 7 characters,
            // giving 'KD01.02'. A code with no dot, such as 'KD01', gets CHARINDEX 0 and becomes
            // its own parent.
            sb.Append(
                     @" select left(code, len(code) - charindex('.', reverse(code))) ParentCode, 
                            Code, 
                            id , 
                            Name, 
                            fullname
                     from org_unit 
                     where 1 = 1  and  ORG_Unit.StatusID = '1'  
                          and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%'))");
            // The extra filter goes before ORDER BY. Because a prefix sorts first, ordering by
            // code puts each unit ahead of its children.
            sb.Append(unitCodeSQL);
            sb.Append(
                    " ORDER BY ORG_Unit.code ");
            return DbUtils.ExecuteDataTable(sb.ToString());
        }
        #endregion
        #region GetDetailData
        /// <summary>
        /// 项目F7员工选择
        /// </summary>
        public DataTable GetDetailData(List<F7FieldCondition> conditionList, string unitCodeSQL)
        {
            StringBuilder sb = new StringBuilder();
            // The condition text is appended to the WHERE as it stands, so it must start with its
            // own connector such as AND.
            string whereString = MakeConditionSql(conditionList);
            int recordCounts = GetRecordCount(conditionList);
            // A positive count caps the rows; for example 50 gives ' SELECT TOP 50 '. Zero or less
            // returns every match. This overload does not use DISTINCT.
            if (recordCounts > 0)
            {
                sb.AppendFormat(" SELECT TOP {0} ", recordCounts);
            }
            else
            {
                sb.Append(" SELECT ");
            }

            sb.Append(GetDetailSQL(whereString));
            sb.Append(
                        @" WHERE 1 = 1   
                                    and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%')) ");
            sb.Append(whereString);
            sb.Append(unitCodeSQL);
            sb.Append(" ORDER BY HM_EMPLOYEES.CODE ");

            // Any failure yields an empty table with no columns, so callers cannot tell a failed
            // query from one with no matches.
            try
            {
                return DbUtils.ExecuteDataTable(sb.ToString());
            }
            catch
            {
                return new DataTable();
            }
        }
        #endregion

        #region GetDetailData
        /// <summary>
        /// 分页项目F7员工选择
        /// </summary>
        public DataTable GetDetailData(string whereString, string sortString, string unitCodeSQL)
        {
            // Passes a null condition list, so the three string arguments alone shape the query.
            return GetDetailData(whereString,sortString,unitCodeSQL ,null);
           
        }

        /// <summary>
        /// 分页项目F7员工选择
        /// </summary>
        public DataTable GetDetailData(string whereString, string sortString, string unitCodeSQL, List<F7FieldCondition> conditionList)
        {
            whereString += MakeConditionSql(conditionList);
            StringBuilder sb = new StringBuilder();
            // DISTINCT collapses the repeated rows the roster and shift joins produce for
            // employees with several such rows, because none of their columns are selected.
            sb.Append(" SELECT DISTINCT ");
            sb.Append(GetDetailSQL(whereString));
            // The roster join is added only when the filter text names HR_ATS_EmpRoster, so the
            // filter can refer to its columns. As an INNER JOIN it also drops employees who have
            // no roster row.
            if (whereString.ToUpper().IndexOf("HR_ATS_EMPROSTER") > 0)
            {
                sb.Append(@" INNER JOIN 
                                (SELECT DISTINCT FEmpid , FShiftID
                                 FROM HR_ATS_EmpRoster 
                                 ) 
                               HR_ATS_EmpRoster on HR_ATS_EmpRoster.FEmpID = HM_Employees.EM_ID ");
            }
            // HR_ATS_CapacityShift follows the same pattern: it is joined only when named, and
            // employees without a shift rule row are excluded.
            if (whereString.ToUpper().IndexOf("HR_ATS_CAPACITYSHIFT") > 0)
            {
                sb.Append(@" INNER JOIN 
                                (SELECT DISTINCT FEmpID, FShiftRuleID 
                                 FROM HR_ATS_CapacityShift )
                                HR_ATS_CapacityShift
                                ON HR_ATS_CapacityShift.FEmpID = HM_Employees.EM_ID  ");

            }

            sb.Append(
                       @" WHERE 1 = 1   
                                    and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%')) ");

            // The wrapper ' AND ( 1 = 1 ... ) ' keeps an OR in the caller's text from escaping the
            // unit filter. For example, ' AND A OR B' becomes ' AND ( 1 = 1  AND A OR B ) '.
            if (whereString.Trim().Length > 0)
            {
                whereString = " AND ( 1 = 1 " + whereString + " ) ";
            }
            sb.Append(whereString);
            sb.Append(unitCodeSQL);

            // An empty sortString falls back to employee code; otherwise it is used verbatim as
            // the ORDER BY list.
            if (sortString.Length == 0)
            {
                sb.Append(" ORDER BY HM_EMPLOYEES.CODE ");
            }
            else
            {
                sb.Append(" ORDER BY " + sortString);
            }

            try
            {
                return DbUtils.ExecuteDataTable(sb.ToString());
            }
            catch
            {
                return new DataTable();
            }
        }
        /// <summary>
        /// 人名牌员工选择
        /// </summary>
        public DataTable GetDetailData(string selectedFields, string joinString, string whereString, string sortString, string unitCodeSQL)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT DISTINCT ");
            // selectedFields goes ahead of the standard column list, which starts with a column
            // name, so it must end with a comma.
            if (selectedFields.Trim().Length > 0)
            {
                sb.AppendLine(selectedFields);
            }
            sb.Append(GetDetailSQL(whereString));
            if (whereString.ToUpper().IndexOf("HR_ATS_EMPROSTER") > 0)
            {
                sb.Append(@" INNER JOIN 
                                (SELECT DISTINCT FEmpid , FShiftID
                                 FROM HR_ATS_EmpRoster 
                                 ) 
                               HR_ATS_EmpRoster on HR_ATS_EmpRoster.FEmpID = HM_Employees.EM_ID ");
            }
            if (whereString.ToUpper().IndexOf("HR_ATS_CAPACITYSHIFT") > 0)
            {
                sb.Append(@" INNER JOIN 
                                (SELECT DISTINCT FEmpID, FShiftRuleID 
                                 FROM HR_ATS_CapacityShift )
                                HR_ATS_CapacityShift
                                ON HR_ATS_CapacityShift.FEmpID = HM_Employees.EM_ID  ");
            }

            // Caller joins come after the built-in and optional joins, so they may refer to any of
            // those tables.
            if (!string.IsNullOrEmpty(joinString))
            {
                sb.AppendLine(joinString);
            }
            sb.Append(
                @" WHERE 1 = 1   
                                    and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%')) ");

            if (whereString.Trim().Length > 0)
            {
                whereString = " AND ( 1 = 1 " + whereString + " ) ";
            }
            sb.Append(whereString);
            sb.Append(unitCodeSQL);

            // A null or empty sortString falls back to ordering by employee code.
            if (string.IsNullOrEmpty(sortString))
            {
                sb.Append(" ORDER BY HM_EMPLOYEES.CODE ");
            }
            else
            {
                sb.Append(" ORDER BY " + sortString);
            }

            try
            {
                return DbUtils.ExecuteDataTable(sb.ToString());
            }
            catch
            {
                return new DataTable();
            }
        }
        #endregion
    }
}
