/*
 * Builds and runs the SQL behind an employee lookup keyed on HM_Employees.EM_ID, limited in its
 * normal searches to employees with status 3, or status 1 with EngagerType 2. Each search method
 * opens the SELECT with EM_ID and adds the columns MakeSelectSql takes from the field dictionary.
 * It joins work info, work type, position link, position, unit, job class, job and grade, and adds
 * the joins MakeTableJoinSql supplies. It then appends a WHERE clause and a filter on the caller's
 * unit codes, and sorts by unit, position and link index. GetXmlDoc gives the default dictionary,
 * and the protected helpers defer to Employee.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    public class F7ReEngage : F7Base
    {
        private static readonly string TYPE = "reengage";
        public F7ReEngage()
            : base()
        {
        }

        /// <summary>
        /// Returns a fresh F7ReEngage each time it is read.
        /// </summary>
        public override IF7Manager NewInstance
        {
            get
            {
                return new F7ReEngage();
            }
        }


        public override string Type
        {
            get
            {
                return TYPE;
            }
        }

        public override string Name
        {
            get
            {
                return HRResource.GetResource("职员F7查询", "009018052243");
            }
        }

        /// <summary>
        /// Matches HM_Employees.EM_ID, the first column each query here selects.
        /// </summary>
        public override string PrimaryKeyField
        {
            get
            {
                return "EM_ID";
            }
        }

        /// <summary>
        /// The tablename out of MakeTableJoinSql feeds MakeConditionSql, so the joins are built
        /// first. Any exception while running the query is caught, and an empty DataTable with no
        /// columns is returned.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string sql = "";
            StringBuilder sb = new StringBuilder();
           
            StringBuilder sb2 = new StringBuilder();

            // There is no DISTINCT here, so an employee linked to several positions through
            // ORG_Position_Employee comes back once per link.
            sb.Append(" SELECT  HM_Employees.EM_ID ");
            sb = MakeSelectSql(sb, xmlNode, conditionField);

            sb.Append("\n");

            // All joins are left joins, but the filter below compares ORG_Unit.code. An employee
            // with no position, or a position with no unit, therefore has a null code and is
            // dropped.
            sb2.Append(" FROM HM_Employees   \r\n" +
                   "						LEFT JOIN HM_Em_WorkInfo            ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID \r\n" +
                   "						LEFT JOIN HM_EM_WorkType            ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_  \r\n" +
                   "						LEFT JOIN ORG_Position_Employee     ON ORG_Position_Employee.EmID = HM_Employees.EM_ID  \r\n" +
                   "						LEFT JOIN ORG_Position              ON ORG_Position_Employee.PositionID = ORG_Position.ID  \r\n" +
                   "						LEFT JOIN ORG_Unit                  ON ORG_Unit.ID = ORG_Position.UnitID   \r\n" +
                   "						LEFT JOIN Org_JobClass              ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID \r\n" +
                   "						LEFT JOIN ORG_Job                   ON ORG_Position.JobID = ORG_Job.ID   \r\n" +
                   "						LEFT JOIN Org_JobGrade              ON Org_JobGrade.ID = Org_JobClass.GradeID");
            sb2.Append("\n");

            string tablename = "";

            sb2 = MakeTableJoinSql(sb2, xmlNode, conditionField, "hm_employees", out tablename);

            sb2.Append("\n");
          
            StringBuilder condition = new StringBuilder();

            // Only employees with status 3, or status 1 together with EngagerType 2, are
            // candidates; MakeConditionSql then adds the user's condition.
            condition.Append(" where (HM_Employees.status=3 or (HM_Employees.status=1 and HM_Employees.EngagerType=2)) ");

            condition = MakeConditionSql(condition, conditionField, conditionValue, tablename, conditionParams, strCompare);

            // The range clause goes into the condition builder before the SQL is assembled. rangs
            // must not be null, and an empty array adds " and 1=0", which yields no rows.
            int length = rangs.Length;
            if (length > 0)
            {
                string strUnit = " and (";

                for (int i = 0; i < length; i++)
                {
                    // Doubles single quotes so the code stays one SQL literal; null or empty
                    // entries add nothing.
                    string unitCode = rangs[i] == null ? null : rangs[i].Replace("'", "''");

                    if (unitCode != "" && unitCode != string.Empty && unitCode != null)
                    {
                        // A code matches itself and any code beginning with it plus a dot; "01"
                        // gives "(ORG_Unit.code ='01' or ORG_Unit.code like '01.%')". Only the
                        // last entry closes the outer parenthesis.
                        if (i == (length - 1))
                        {
                            strUnit += "(ORG_Unit.code ='" + unitCode + "' or ORG_Unit.code like '" + unitCode + ".%'))";
                        }
                        else
                        {
                            strUnit += " (ORG_Unit.code ='" + unitCode + "' or ORG_Unit.code like '" + unitCode + ".%') or ";
                        }
                    }

                }

                // When the last entry was skipped, " 1=0)" closes the group. With {"", ""} the
                // clause is " and ( 1=0)", which matches nothing.
                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                condition.Append(strUnit);

            }
            else
            {
                condition.Append(" and 1=0 ");
            }

            sql = sb.ToString() + sb2.ToString() + condition.ToString();
            //根据组织排序
            sql += " order by ORG_Unit.ordercode,ORG_Position.code,ORG_Position_Employee.index_";
            DataTable dt;

            try
            {
                // Read-uncommitted isolation: the query does not wait for locks held by other
                // transactions and may include their uncommitted changes.
                DbUtils.RunSelectCommand(sql,Isolation.ReadUncommitted, out dt);
            }
            catch (Exception ex)
            {
                dt = new DataTable();
            }

            return dt;
        }

        /// <summary>
        /// Reloads earlier picks. conditionSql goes verbatim into HM_Employees.EM_ID IN (...),
        /// MakeSelectSql gets no condition field, and MakeTableJoinSql gets the null-array
        /// overload. The status filter is not applied here, so only the ID list and unit range
        /// bound the rows, and query errors propagate.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            #region 根据上次查询列表取数据
            string sql = "";
            StringBuilder sb = new StringBuilder();

            StringBuilder sb2 = new StringBuilder();

            sb.Append(" SELECT  HM_Employees.EM_ID ");
            sb = MakeSelectSql(sb, xmlNode, "");

            sb.Append("\n");

            sb2.Append(" FROM HM_Employees   \r\n" +
                                      "						LEFT JOIN HM_Em_WorkInfo            ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID \r\n" +
                                      "						LEFT JOIN HM_EM_WorkType            ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_  \r\n" +
                                      "						LEFT JOIN ORG_Position_Employee     ON ORG_Position_Employee.EmID = HM_Employees.EM_ID        \r\n" +
                                      "						LEFT JOIN ORG_Position              ON ORG_Position_Employee.PositionID = ORG_Position.ID   \r\n" +
                                      "						LEFT JOIN ORG_Unit                  ON ORG_Unit.ID = ORG_Position.UnitID \r\n" +
                                      "						LEFT JOIN Org_JobClass              ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID   \r\n" +
                                      "						LEFT JOIN ORG_Job                   ON ORG_Position.JobID = ORG_Job.ID \r\n" +
                                      "						LEFT JOIN Org_JobGrade              ON Org_JobGrade.ID = Org_JobClass.GradeID ");
            sb2.Append("\n");
            sb2 = MakeTableJoinSql(sb2, xmlNode, (string[])null, "hm_employees");

            sb2.Append("\n");
          
            StringBuilder condition = new StringBuilder();

            condition.Append(" where  ");
            // An empty ID list becomes "1=2", so nothing is returned.
            if (conditionSql != "")
            {
                condition.Append(" HM_Employees.EM_ID in (" + conditionSql + ")");
            }
            else
            {
                condition.Append(" 1=2");
            }
            sql = sb.ToString() + sb2.ToString() + condition.ToString();

            // The range is appended to the finished SQL string here rather than to the condition
            // builder, which yields the same text. Empty rangs again returns no rows.
            int length = rangs.Length;
            if (length > 0)
            {
                string strUnit = " and (";

                for (int i = 0; i < length; i++)
                {
                    string unitCode = rangs[i] == null ? null : rangs[i].Replace("'", "''");

                    if (unitCode != "" && unitCode != string.Empty && unitCode != null)
                    {
                        if (i == (length - 1))
                        {
                            strUnit += "(ORG_Unit.code ='" + unitCode + "' or ORG_Unit.code like '" + unitCode + ".%'))";
                        }
                        else
                        {
                            strUnit += " (ORG_Unit.code ='" + unitCode + "' or ORG_Unit.code like '" + unitCode + ".%') or ";
                        }
                    }

                }

                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                sql += strUnit;
            }
             else
            {
                sql += " and 1=0 ";
            }
             sql += " order by ORG_Unit.ordercode,ORG_Position.code,ORG_Position_Employee.index_";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out dt);
            return dt;
            #endregion
        }

        /// <summary>
        /// Multi-field search. conditionFields choose the extra columns and joins, and the
        /// two-argument MakeConditionSql appends conditionString after the status filter. Range,
        /// sort and isolation follow GetSearchResult, but a failing query throws to the caller.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string sql = "";
            StringBuilder sb = new StringBuilder();

            StringBuilder sb2 = new StringBuilder();

            sb.Append(" SELECT  HM_Employees.EM_ID ");
            sb = MakeSelectSql(sb, xmlNode, conditionFields);

            sb.Append("\n");

            sb2.Append(" FROM HM_Employees   \r\n" +
                                  "						LEFT JOIN HM_Em_WorkInfo            ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID \r\n" +
                                  "						LEFT JOIN HM_EM_WorkType            ON HM_EM_WorkType.ID = HM_Em_WorkInfo.Type_  \r\n" +
                                  "						LEFT JOIN ORG_Position_Employee     ON ORG_Position_Employee.EmID = HM_Employees.EM_ID \r\n" +
                                  "						LEFT JOIN ORG_Position              ON ORG_Position_Employee.PositionID = ORG_Position.ID   \r\n" +
                                  "						LEFT JOIN ORG_Unit                  ON ORG_Unit.ID = ORG_Position.UnitID\r\n" +
                                  "						LEFT JOIN Org_JobClass              ON Org_JobClass.ID = HM_Em_WorkInfo.GradeID   \r\n" +
                                  "						LEFT JOIN ORG_Job                   ON ORG_Position.JobID = ORG_Job.ID\r\n" +
                                  "						LEFT JOIN Org_JobGrade              ON Org_JobGrade.ID = Org_JobClass.GradeID ");
           
            sb2.Append("\n");

            sb2 = MakeTableJoinSql(sb2, xmlNode, conditionFields, "hm_employees");

            sb2.Append("\n");

            StringBuilder condition = new StringBuilder();

            condition.Append(" where (HM_Employees.status=3 or (HM_Employees.status=1 and HM_Employees.EngagerType=2)) ");

            condition = MakeConditionSql(condition, conditionString, conditionParams);

            // Empty rangs adds " and 1=0". Otherwise each code and the codes starting with it plus
            // a dot are joined with OR, and " 1=0)" closes the group if the last entry was
            // skipped.
            int length = rangs.Length;
            if (length > 0)
            {
                string strUnit = " and (";

                for (int i = 0; i < length; i++)
                {
                    string unitCode = rangs[i] == null ? null : rangs[i].Replace("'", "''");

                    if (unitCode != "" && unitCode != string.Empty && unitCode != null)
                    {
                        if (i == (length - 1))
                        {
                            strUnit += "(ORG_Unit.code ='" + unitCode + "' or ORG_Unit.code like '" + unitCode + ".%'))";
                        }
                        else
                        {
                            strUnit += " (ORG_Unit.code ='" + unitCode + "' or ORG_Unit.code like '" + unitCode + ".%') or ";
                        }
                    }

                }

                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                condition.Append(strUnit);

            }
            else
            {
                condition.Append(" and 1=0 ");
            }

            sql = sb.ToString() + sb2.ToString() + condition.ToString();
            //根据组织排序
            sql += " order by ORG_Unit.ordercode,ORG_Position.code,ORG_Position_Employee.index_";
            DataTable dt;

            // No try/catch here, unlike GetSearchResult.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out dt);

            return dt;
        }

        /// <summary>
        /// 取得默认的数据字典XmlDocument
        /// </summary>
        public XmlDocument GetXmlDoc()
        {
            XmlDocument xmlDoc = null;

            // A new F7XMLDoc loads the default dictionary by key on each call.
            F7XMLDoc F7Doc = new F7XMLDoc();

            xmlDoc = F7Doc.GetXmlDoc("F7ReEngageDictionaryXML", "F7职员数据字典XML");

            return xmlDoc;
        }

        /// <summary>
        /// 获取所属部门直属的职员
        /// </summary>
        protected DataTable GetEmpByUnitID(Guid unitid, string[] rangs)
        {
            // Passes straight through to Employee.GetEmpByUnitID with the caller's unit range.
            return Employee.GetEmpByUnitID(unitid, rangs);
        }

        /// <summary>
        /// 获取所属职位直属的职员
        /// </summary>
        protected DataTable GetEmpByPositionID(Guid positionid, string[] rangs)
        {
            // Passes straight through to Employee.GetEmpByPositionID with the caller's unit range.
            return Employee.GetEmpByPositionID(positionid, rangs);
        }
    }
}
