/*
 * Builds and runs the employee lookup queries for an F7 search. Each of the three search methods
 * assembles a SELECT from the XML field dictionary, adds a fixed chain of LEFT JOINs from
 * HM_Employees through work info, position, unit and job tables, adds a WHERE clause, and reads
 * the rows under ReadUncommitted isolation. The base-class helpers MakeSelectSql, MakeTableJoinSql
 * and MakeConditionSql supply the dictionary-driven parts, and their output is then patched by
 * string replacement, so the exact spellings they emit matter. Every query keeps only units whose
 * code equals or descends from one of the caller's ranges, and rows come back ordered by unit
 * order code, position code and position-employee index.
 */
#region
using System; 
using System.Text; 
using System.Data; 
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    public class F7Employee : F7Base
    {
        /// <summary>
        /// Value returned by Type; it is static and read-only, so every instance reports the same
        /// key.
        /// </summary>
        private static readonly string TYPE = "employee";
        public F7Employee()
        { }

        /// <summary>
        /// Each read returns a new F7Employee rather than this instance.
        /// </summary>
        public override IF7Manager NewInstance
        {
            get { return new F7Employee(); }
        }

        public override string Type
        {
            get { return TYPE; }
        }

        public override string Name
        {
            get
            {
                return Kingdee.ERP.HRMS.Common.HRResource.GetResource("[兼职]","009004025515" /*[兼职]*/);
            }
        }

        /// <summary>
        /// EM_ID is also the second column of every SELECT built below, so each result row carries
        /// the key under this name.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "EM_ID"; }
        }


        /// <summary>
        /// Quick search on one field. conditionField and conditionValue reach MakeConditionSql
        /// together with the table name that MakeTableJoinSql reports through its out parameter.
        /// strCompare and conditionParams are passed along untouched. An employee holding several
        /// positions yields one row per position, because ORG_Position_Employee is joined per
        /// assignment.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder strSelect = new StringBuilder();
            StringBuilder strJoin = new StringBuilder();
            // PositionID and EM_ID are always the first two columns, ahead of whatever the
            // dictionary adds.
            strSelect.Append(" SELECT  ORG_Position.ID AS PositionID,HM_Employees.EM_ID ");
            //获取查询返回字段  
            strSelect = MakeSelectSql(strSelect, xmlNode, conditionField);
            strSelect.Append("\n");
            
            // Because every join is LEFT, a unit whose StatusID is not '1', or a deleted position,
            // job, class or grade, joins as NULL columns instead of removing the employee row.
            strJoin.Append(" FROM HM_Employees   "
						+ @"
						LEFT JOIN HM_Em_WorkInfo            ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID 
						LEFT JOIN HM_EM_WorkType            ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_  
						LEFT JOIN ORG_Position_Employee     ON ORG_Position_Employee.EmID = HM_Employees.EM_ID    
						LEFT JOIN ORG_Position              ON ORG_Position_Employee.PositionID = ORG_Position.ID   AND ORG_Position.IsDelete = '0'  
						LEFT JOIN ORG_Unit                  ON ORG_Unit.ID = ORG_Position.UnitID AND ORG_Unit.StatusID = '1'    
						LEFT JOIN Org_JobClass              ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID AND Org_JobClass.IsDeleted = '0'  
						LEFT JOIN ORG_Job                   ON ORG_Position.JobID = ORG_Job.ID AND ORG_Job.IsDelete = '0'   
						LEFT JOIN Org_JobGrade              ON Org_JobGrade.ID = Org_JobClass.GradeID AND Org_JobGrade.IsDelete = '0' ");
            strJoin.Append("\n");
            //获取查询表连接部分
            string strTableName = "";
            // The out value names the table that owns conditionField, and MakeConditionSql needs
            // it next, so this call must come before the WHERE is built.
            strJoin = MakeTableJoinSql(strJoin, xmlNode, conditionField, "hm_employees", out strTableName);
            strJoin.Append("\n");
            
            StringBuilder strWhere = new StringBuilder();
            // 1<>2 is always true, which lets every later clause start with 'and'.
            strWhere.Append(" where 1<>2 ");
            strWhere = MakeConditionSql(strWhere, conditionField, conditionValue, strTableName, conditionParams, strCompare);
            //获取权限条件
            int intNum = rangs.Length;

            // Each range code admits the unit with that code and its descendants through the
            // dotted prefix. For rangs {"01","02"} this builds and ( (ORG_Unit.code ='01' or
            // ORG_Unit.code like '01.%') or (ORG_Unit.code ='02' or ORG_Unit.code like '02.%')).
            // An empty rangs array takes the else branch, and ' and 1=0 ' then matches no row.
            if (intNum > 0)
            {
                string strUnit = " and (";
                for (int i = 0; i < intNum; i++)
                {
                    string strNumber = rangs[i];
                    // Empty or null entries are skipped. If the last entry is skipped, the clause
                    // is left ending in ' or ' or in the bare opening parenthesis.
                    if (!(strNumber == "" || strNumber == string.Empty || strNumber == null))
                    {
                        // Single quotes are doubled so that a code stays inside its SQL string
                        // literal.
                        strNumber = strNumber.Replace("'", "''");
                        if (i == intNum - 1)
                            strUnit = strUnit + "(ORG_Unit.code ='" + strNumber + "' or ORG_Unit.code like '" + strNumber + ".%'))";
                        else
                            strUnit = strUnit + " (ORG_Unit.code ='" + strNumber + "' or ORG_Unit.code like '" + strNumber + ".%') or ";
                    }
                }
                // Only a clause that was closed by the last entry ends in '))'. Otherwise ' 1=0)'
                // closes it: {"01",""} ends as ... or  1=0), and {""} becomes and ( 1=0), which
                // matches nothing.
                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                strWhere.Append(strUnit);
            }
            else
                strWhere.Append(" and 1=0 ");
            // The SELECT text is upper-cased on the next statement so the Replace patterns can be
            // written in upper case. The CASE texts are inserted after that and keep their own
            // case.
            string strPositionName = strSelect.ToString();
            // A primary assignment with no temporary transfer shows the plain position name. A
            // non-primary one gets the part-time label appended. TempTransferType 0 and 1 get the
            // seconded-out and seconded-in labels. Any other combination falls through the CASE to
            // NULL.
            string localPositionName = "'PositionName' = CASE WHEN ORG_Position_Employee.IsPrimary = '1' and ORG_Position_Employee.TempTransferType is NULL THEN ORG_Position.name " +
				@"
				WHEN ORG_Position_Employee.IsPrimary <> '1' and ORG_Position_Employee.TempTransferType is NULL THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[兼职]","009004025515" /*[兼职]*/) + @"'
				WHEN ORG_Position_Employee.TempTransferType = 0 THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调调出]","009004027284" /*[借调调出]*/) + @"'
				WHEN ORG_Position_Employee.TempTransferType = 1 THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调调入]","009004027331" /*[借调调入]*/) + @"'
				END ";
            // This takes effect only if MakeSelectSql emitted exactly ORG_POSITION.NAME AS
            // [POSITIONNAME] once upper-cased; otherwise the plain name column stays.
            strPositionName = strPositionName.ToUpper().Replace("ORG_POSITION.NAME AS [POSITIONNAME]", localPositionName);

            string strUnitFullName = "";

            // Only primary rows that carry a temporary transfer get the after-secondment unit
            // label. Every other row returns ORG_Unit.FullName unchanged.
            strUnitFullName = @"
								'UnitFullName' = case when ORG_Position_Employee.IsPrimary = '1' and ORG_Position_Employee.TempTransferType is not  NULL THEN ORG_Unit.FullName +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调后从属组织单元]", "009004027332" /*[借调后从属组织单元]*/) + @"'
							  Else ORG_Unit.FullName End 
							";

            // Matches the upper-cased select text in the same way as the position name rewrite
            // above.
            strPositionName = strPositionName.Replace("ORG_UNIT.FULLNAME AS [UNITFULLNAME]", strUnitFullName);

            // The ORDER BY is appended before the relay rewrites, so those replacements scan the
            // whole statement.
            strSql = strPositionName + strJoin.ToString() + strWhere.ToString();
            strSql += " order by ORG_Unit.ordercode,ORG_Position.code,ORG_Position_Employee.index_";

            //兼职者的第一工作为当前工作人员，导致顶岗者无法查询;
            if (strSql.IndexOf("LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID") != -1)
            {
                // This runs only when the dictionary added the HR_MothballManpower join. It joins
                // second copies, ORG_Position2 and ORG_Job2, on the relay position and job IDs, so
                // the relay columns read those names instead of the employee's own position and
                // job. The match needs the join text exactly, including the double space before
                // AND.
                strSql = strSql.Replace("LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID  AND hr_mothballmanpower.IsDefaultSingletonValue =1", "LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID  AND hr_mothballmanpower.IsDefaultSingletonValue =1 Left join ORG_Position ORG_Position2 on ORG_Position2.[ID] = HR_MothballManpower.[FRelayPositionID] left join ORG_Job ORG_Job2 on  ORG_Job2.[ID] = HR_MothballManpower.[FRelayJObID] ");
                // The select part was upper-cased earlier, so only the upper-case pattern can
                // match here.
                strSql = strSql.Replace("ORG_POSITION.NAME AS [FRELAYPOSITIONID]", "ORG_POSITION2.NAME AS [FRELAYPOSITIONID]");
                strSql = strSql.Replace("ORG_JOB.NAME AS [FRELAYJOBID]", "ORG_JOB2.NAME AS [FRELAYJOBID] ");
                // Redirects conditions written as 'and  ORG_Position.Name' or 'and  ORG_Job.Name'
                // to the second copies; the two spaces after 'and' are part of the match.
                strSql = strSql.Replace("and  ORG_Position.Name", "and  ORG_Position2.Name ");
                strSql = strSql.Replace("and  ORG_Job.Name", "and  ORG_Job2.Name ");
            }
            DataTable dt;
            try
            {
                //立即执行SQL语句（最好确保逐条语句无误才能这样操作：否则如果包含用户信息，则可能连sql的条语句都无法显示出来，达不到显示报错语句的效果）
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            }
            catch
            {
                // Any exception from running the query leaves the caller with an empty table that
                // has no columns.
                dt = new DataTable();
            }

            return dt;
        }


        /// <summary>
        /// Reloads an earlier result. conditionSql is placed verbatim inside HM_Employees.EM_ID in
        /// (...), so it must be an ID list or a one-column subquery, and an empty string yields 1=2
        /// and no rows. The unit-range filter, labels and ordering still apply.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";
            StringBuilder strSelect = new StringBuilder();
            StringBuilder strJoin = new StringBuilder();
            strSelect.Append(" SELECT  ORG_Position.ID AS PositionID,HM_Employees.EM_ID ");
            //获取查询返回字段  
            strSelect = MakeSelectSql(strSelect, xmlNode, "");
            strSelect.Append("\n");

            strJoin.Append(" FROM HM_Employees   "
						+ @"
						LEFT JOIN HM_Em_WorkInfo            ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID 
						LEFT JOIN HM_EM_WorkType            ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_  
						LEFT JOIN ORG_Position_Employee     ON ORG_Position_Employee.EmID = HM_Employees.EM_ID    
						LEFT JOIN ORG_Position              ON ORG_Position_Employee.PositionID = ORG_Position.ID   AND ORG_Position.IsDelete = '0'  
						LEFT JOIN ORG_Unit                  ON ORG_Unit.ID = ORG_Position.UnitID AND ORG_Unit.StatusID = '1'    
						LEFT JOIN Org_JobClass              ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID AND Org_JobClass.IsDeleted = '0'  
						LEFT JOIN ORG_Job                   ON ORG_Position.JobID = ORG_Job.ID AND ORG_Job.IsDelete = '0'   
						LEFT JOIN Org_JobGrade              ON Org_JobGrade.ID = Org_JobClass.GradeID AND Org_JobGrade.IsDelete = '0' ");
            strJoin.Append("\n");
            //获取查询表连接部分
            strJoin = MakeTableJoinSql(strJoin, xmlNode, null, "hm_employees");
            strJoin.Append("\n");


            StringBuilder strWhere = new StringBuilder();
            // There is no always-true seed here; either the IN list or 1=2 must follow before the
            // range clause's 'and'.
            strWhere.Append(" where  ");
            if (conditionSql != "")
            {
                strWhere.Append(" HM_Employees.EM_ID in (" + conditionSql + ")"); ;
            }
            else
            {
                strWhere.Append(" 1=2");
            }

            //获取权限条件
            int intNum = rangs.Length;

            if (intNum > 0)
            {
                string strUnit = " and (";
                for (int i = 0; i < intNum; i++)
                {
                    string strNumber = rangs[i];
                    if (!(strNumber == "" || strNumber == string.Empty || strNumber == null))
                    {
                        strNumber = strNumber.Replace("'", "''");
                        if (i == intNum - 1)
                            strUnit = strUnit + "(ORG_Unit.code ='" + strNumber + "' or ORG_Unit.code like '" + strNumber + ".%'))";
                        else
                            strUnit = strUnit + " (ORG_Unit.code ='" + strNumber + "' or ORG_Unit.code like '" + strNumber + ".%') or ";
                    }
                }
                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                strWhere.Append(strUnit);
            }
            else
                strWhere.Append(" and 1=0 ");

            string strPositionName = strSelect.ToString();
            string localPositionName = "'PositionName' = CASE WHEN ORG_Position_Employee.IsPrimary = '1' and ORG_Position_Employee.TempTransferType is NULL THEN ORG_Position.name " +
				@"
				WHEN ORG_Position_Employee.IsPrimary <> '1' and ORG_Position_Employee.TempTransferType is NULL THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[兼职]","009004025515" /*[兼职]*/) + @"'
				WHEN ORG_Position_Employee.TempTransferType = 0 THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调调出]","009004027284" /*[借调调出]*/) + @"'
				WHEN ORG_Position_Employee.TempTransferType = 1 THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调调入]","009004027331" /*[借调调入]*/) + @"'
				END ";
            strPositionName = strPositionName.ToUpper().Replace("ORG_POSITION.NAME AS [POSITIONNAME]", localPositionName);

            string strUnitFullName = "";

            strUnitFullName = @"
								'UnitFullName' = case when ORG_Position_Employee.IsPrimary = '1' and ORG_Position_Employee.TempTransferType is not  NULL THEN ORG_Unit.FullName +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调后从属组织单元]", "009004027332" /*[借调后从属组织单元]*/) + @"'
							  Else ORG_Unit.FullName End 
							";

            strPositionName = strPositionName.Replace("ORG_UNIT.FULLNAME AS [UNITFULLNAME]", strUnitFullName);


            strSql = strPositionName + strJoin.ToString() + strWhere.ToString();
            strSql += " order by ORG_Unit.ordercode,ORG_Position.code,ORG_Position_Employee.index_";
            //兼职者的第一工作为当前工作人员，导致顶岗者无法查询
            if (strSql.IndexOf("LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID") != -1)
            {
                strSql = strSql.Replace("LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID  AND hr_mothballmanpower.IsDefaultSingletonValue =1", "LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID  AND hr_mothballmanpower.IsDefaultSingletonValue =1 Left join ORG_Position ORG_Position2 on ORG_Position2.ID = HR_MothballManpower.FRelayPositionID left join ORG_Job ORG_Job2 on  ORG_Job2.ID = HR_MothballManpower.FRelayJObID ");
                strSql = strSql.Replace("ORG_POSITION.NAME AS [FRELAYPOSITIONID]", "ORG_POSITION2.NAME AS [FRELAYPOSITIONID]");
                strSql = strSql.Replace("ORG_JOB.NAME AS [FRELAYJOBID]", "ORG_JOB2.NAME AS [FRELAYJOBID] ");
                // In this method the conditions are matched as written against
                // HR_MothballManpower.FRelayPositionID and FRelayJobID, and they are redirected to
                // the names of the second copies.
                strSql = strSql.Replace("and  HR_MothballManpower.FRelayPositionID", "and  ORG_Position2.Name ");
                strSql = strSql.Replace("and  HR_MothballManpower.FRelayJobID", "and  ORG_Job2.Name ");
            }
            // Nothing catches a failure here, so an exception from the query reaches the caller.
            DataTable dt = new DataTable();
            //立即执行SQL语句（最好确保逐条语句无误才能这样操作：否则如果包含用户信息，则可能连sql的条语句都无法显示出来，达不到显示报错语句的效果）
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);

            return dt;
        }


        /// <summary>
        /// Advanced search. conditionFields decide the extra select columns and joins, while
        /// conditionString and conditionParams become the conditions through MakeConditionSql.
        /// Range filtering, position and unit labels, and ordering match the other two searches.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string strSql = "";
            StringBuilder strSelect = new StringBuilder();
            StringBuilder strJoin = new StringBuilder();
            strSelect.Append(" SELECT  ORG_Position.ID AS PositionID,HM_Employees.EM_ID ");
            //获取查询返回字段  
            strSelect = MakeSelectSql(strSelect, xmlNode, conditionFields);
            strSelect.Append("\n");

            strJoin.Append(" FROM HM_Employees   "
						+ @"
						LEFT JOIN HM_Em_WorkInfo            ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID 
						LEFT JOIN HM_EM_WorkType            ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_  
						LEFT JOIN ORG_Position_Employee     ON ORG_Position_Employee.EmID = HM_Employees.EM_ID    
						LEFT JOIN ORG_Position              ON ORG_Position_Employee.PositionID = ORG_Position.ID   AND ORG_Position.IsDelete = '0'  
						LEFT JOIN ORG_Unit                  ON ORG_Unit.ID = ORG_Position.UnitID AND ORG_Unit.StatusID = '1'    
						LEFT JOIN Org_JobClass              ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID AND Org_JobClass.IsDeleted = '0'  
						LEFT JOIN ORG_Job                   ON ORG_Position.JobID = ORG_Job.ID AND ORG_Job.IsDelete = '0'   
						LEFT JOIN Org_JobGrade              ON Org_JobGrade.ID = Org_JobClass.GradeID AND Org_JobGrade.IsDelete = '0' ");
            strJoin.Append("\n");
            //获取查询表连接部分
            strJoin = MakeTableJoinSql(strJoin, xmlNode, conditionFields, "hm_employees");
            strJoin.Append("\n");

            StringBuilder strWhere = new StringBuilder();
            strWhere.Append(" where 1<>2 ");
            // This overload takes no table name; the condition string is expected to qualify its
            // own columns.
            strWhere = MakeConditionSql(strWhere, conditionString, conditionParams);
            //获取权限条件
            int intNum = rangs.Length;
            if (intNum > 0)
            {
                string strUnit = " and (";
                for (int i = 0; i < intNum; i++)
                {
                    string strNumber = rangs[i];
                    if (!(strNumber == "" || strNumber == string.Empty || strNumber == null))
                    {
                        strNumber = strNumber.Replace("'", "''");
                        if (i == intNum - 1)
                            strUnit = strUnit + "(ORG_Unit.code ='" + strNumber + "' or ORG_Unit.code like '" + strNumber + ".%'))";
                        else
                            strUnit = strUnit + " (ORG_Unit.code ='" + strNumber + "' or ORG_Unit.code like '" + strNumber + ".%') or ";
                    }
                }
                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                strWhere.Append(strUnit);
            }
            else
                strWhere.Append(" and 1=0 ");

            string strPositionName = strSelect.ToString();
            string localPositionName = "'PositionName' = CASE WHEN ORG_Position_Employee.IsPrimary = '1' and ORG_Position_Employee.TempTransferType is NULL THEN ORG_Position.name " +
				@"
				WHEN ORG_Position_Employee.IsPrimary <> '1' and ORG_Position_Employee.TempTransferType is NULL THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[兼职]","009004025515" /*[兼职]*/) + @"'
				WHEN ORG_Position_Employee.TempTransferType = 0 THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调调出]","009004027284" /*[借调调出]*/) + @"'
				WHEN ORG_Position_Employee.TempTransferType = 1 THEN ORG_Position.Name +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调调入]","009004027331" /*[借调调入]*/) + @"'
				END ";
            strPositionName = strPositionName.ToUpper().Replace("ORG_POSITION.NAME AS [POSITIONNAME]", localPositionName);

            string strUnitFullName = "";

            strUnitFullName = @"
								'UnitFullName' = case when ORG_Position_Employee.IsPrimary = '1' and ORG_Position_Employee.TempTransferType is not  NULL THEN ORG_Unit.FullName +'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[借调后从属组织单元]", "009004027332" /*[借调后从属组织单元]*/) + @"'
							  Else ORG_Unit.FullName End 
							";

            strPositionName = strPositionName.Replace("ORG_UNIT.FULLNAME AS [UNITFULLNAME]", strUnitFullName);

            strSql = strPositionName + strJoin.ToString() + strWhere.ToString();
            strSql += " order by ORG_Unit.ordercode,ORG_Position.code,ORG_Position_Employee.index_";
            //兼职者的第一工作为当前工作人员，导致顶岗者无法查询
            if (strSql.IndexOf("LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID") != -1)
            {
                // The rewritten join spells the relay columns in square brackets, so the
                // unbracketed replacements below do not touch it.
                strSql = strSql.Replace("LEFT JOIN HR_MothballManpower ON HR_MothballManpower.EM_ID = hm_employees.EM_ID  AND hr_mothballmanpower.IsDefaultSingletonValue =1", "LEFT JOIN HR_MothballManpower ON HR_MothballManpower.[EM_ID] = hm_employees.EM_ID  AND hr_mothballmanpower.IsDefaultSingletonValue =1 Left join ORG_Position ORG_Position2 on ORG_Position2.ID = HR_MothballManpower.[FRelayPositionID] left join ORG_Job ORG_Job2 on  ORG_Job2.ID = HR_MothballManpower.[FRelayJObID] ");
                strSql = strSql.Replace("ORG_POSITION.NAME AS [FRELAYPOSITIONID]", "ORG_POSITION2.NAME AS [FRELAYPOSITIONID]");
                strSql = strSql.Replace("ORG_JOB.NAME AS [FRELAYJOBID]", "ORG_JOB2.NAME AS [FRELAYJOBID] ");
                // These replace every remaining HR_MothballManpower.FRelayPositionID or
                // FRelayJobID reference in the statement, not only those that follow 'and'.
                strSql = strSql.Replace("HR_MothballManpower.FRelayPositionID", "ORG_Position2.Name ");
                strSql = strSql.Replace("HR_MothballManpower.FRelayJobID", "ORG_Job2.Name ");
            }
            // As in GetLastSearchResult, a failed query throws to the caller rather than returning
            // an empty table.
            DataTable dt = new DataTable();
            //立即执行SQL语句（最好确保逐条语句无误才能这样操作：否则如果包含用户信息，则可能连sql的条语句都无法显示出来，达不到显示报错语句的效果）
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);

            return dt;
        }

        /// <summary>
        /// 获取职员数据字典
        /// </summary>
        /// <returns></returns>
        public XmlDocument GetXmlDoc()
        {
            XmlDocument xmldoc = null;
            F7XMLDoc f7xml = new F7XMLDoc();

            // Loads the employee field dictionary through F7XMLDoc by its key; the second argument
            // is its Chinese-titled description.
            xmldoc = f7xml.GetXmlDoc("F7EmployeeDictionaryXML", "F7职员数据字典XML");

            return xmldoc;
        }


        protected DataTable GetEmpByUnitID(Guid unitid, string[] rangs)
        {
            // Delegates to Employee with the same unit ranges; none of the SQL built in this class
            // is used on this path.
            return Employee.GetEmpByUnitID(unitid, rangs);
        }


        protected DataTable GetEmpByPositionID(Guid positionid, string[] rangs)
        {
            // Delegates to Employee with the same unit ranges, as the unit lookup above does.
            return Employee.GetEmpByPositionID(positionid, rangs);
        }
    }
}
