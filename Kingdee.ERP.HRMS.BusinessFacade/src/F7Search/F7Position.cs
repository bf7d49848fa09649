/*
 * Builds and runs the SQL behind the position lookup. Each of the three search methods builds the
 * query the same way. It starts with a fixed column list and adds the columns MakeSelectSql takes
 * from the XML field dictionary. It joins a fixed chain from ORG_POSITION, adds the joins
 * MakeTableJoinSql supplies, then appends a WHERE clause, a filter on the caller's unit codes and
 * a fixed sort, and reads the result into a DataTable. Before the select is built, the
 * IsShowUnitFullName system parameter may mark the UnitFullName variable on the caller's XmlNode
 * as checked, and that change stays on the node.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.BusinessDomain.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// 职位F7
    /// </summary>
    public class F7Position : F7Base
    {
        /// <summary>
        /// Returned by Type; every instance reports the same value.
        /// </summary>
        private static readonly string TYPE = "position";
        public F7Position()
            : base()
        { }

        /// <summary>
        /// Builds a new F7Position on every read, so callers never share one instance through this
        /// property.
        /// </summary>
        public override IF7Manager NewInstance
        {
            get
            {
                return new F7Position();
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
        /// Names the column that identifies a row; it matches ORG_POSITION.ID, the first column
        /// every query here selects.
        /// </summary>
        public override string PrimaryKeyField
        {
            get
            {
                return "ID";
            }
        }
        /// <summary>
        /// The out tablename from MakeTableJoinSql is passed on to MakeConditionSql, so the joins
        /// must be built before the condition. Unlike the other two searches, any failure while
        /// running the query is caught, and the method returns an empty DataTable with no columns.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string sql = "";
            StringBuilder sb = new StringBuilder();

            StringBuilder sb2 = new StringBuilder();

            // DISTINCT collapses rows that the one-to-many joins below repeat when all selected
            // columns are equal, for example several ORG_JOBCLASS rows for one job.
            sb.Append(@" SELECT DISTINCT ORG_POSITION.ID, 
                                            ORG_UNIT.CODE,ORG_UNIT.FullName as UnitFullName,
                                            ORG_POSITION.CODE,
                                            ORG_UNIT.ORDERCODE,
                                            ORG_POSITION.NUMBER_ AS Number,
                                            v_HR_PositionOwnerCount.nextRequireNumber ");
            DataTable dtCaption = BaseInfo.GetSysParamValue("IsShowUnitFullName");
            // The flag is set before MakeSelectSql receives xmlNode. The dictionary must hold a
            // Variable with fieldName UnitFullName and a checked attribute, or the chained calls
            // throw a NullReferenceException.
            if (dtCaption != null && dtCaption.Rows.Count > 0 && dtCaption.Rows[0]["FValue"].ToString().Trim() == "1")
            {
                xmlNode.SelectSingleNode("Project/Variable[@fieldName=\"UnitFullName\"]").Attributes["checked"].Value = "true";
            }
            sb = MakeSelectSql(sb, xmlNode, conditionField);

            sb.Append("\n");

            // The inner join keeps only positions that have a row in v_HR_PositionOwnerCount. The
            // other joins are left joins, so a position with no unit still joins here, but the
            // unit-code filter later drops it because a null code matches no comparison.
            sb2.Append(@"FROM ORG_POSITION  INNER JOIN v_HR_PositionOwnerCount ON ORG_POSITION.ID = v_HR_PositionOwnerCount.PositionID   
					  LEFT JOIN ORG_UNIT                    ON ORG_UNIT.ID = ORG_POSITION.UNITID  
					  LEFT JOIN ORG_POSITION PARENTPOSITION ON PARENTPOSITION.ID = ORG_POSITION.PARENTID 
					  LEFT JOIN ORG_JOB                     ON ORG_JOB.ID = ORG_POSITION.JOBID 
					  LEFT JOIN ORG_JOBCATEGORY             ON ORG_JOB.JOBCATEGORYID = ORG_JOBCATEGORY.ID  
					  LEFT JOIN ORG_JOBCLASS                ON ORG_JOBCLASS.JOBID = ORG_JOB.ID 
					  LEFT JOIN ORG_JOBGRADE                ON ORG_JOBCLASS.GRADEID = ORG_JOBGRADE.ID  ");
            sb2.Append("\n");
            string tablename = "";
            sb2 = MakeTableJoinSql(sb2, xmlNode, conditionField, "ORG_POSITION", out tablename);

            sb2.Append("\n");

            StringBuilder condition = new StringBuilder();

            // Deleted positions are excluded before any user condition is added.
            condition.Append(" where ORG_POSITION.isdelete=0 ");

            condition = MakeConditionSql(condition, conditionField, conditionValue, tablename, conditionParams, strCompare);
            sql = sb.ToString() + sb2.ToString() + condition.ToString();

            // rangs must not be null. An empty array appends "and 1=0", so the caller gets no rows
            // rather than every unit.
            int length = rangs.Length;
            if (length > 0)
            {
                string strUnit = " and (";

                for (int i = 0; i < length; i++)
                {
                    // Single quotes are doubled so a code stays inside its SQL literal; null and
                    // empty entries add nothing.
                    string unitCode = rangs[i] == null ? null : rangs[i].Replace("'", "''");

                    if (unitCode != "" && unitCode != string.Empty && unitCode != null)
                    {
                        // Each code matches the unit itself or any code that starts with it
                        // followed by a dot. With rangs {"01","02"} the text becomes " and (
                        // (ORG_UNIT.code ='01' or ORG_UNIT.code like '01.%') or (ORG_UNIT.code
                        // ='02' or ORG_UNIT.code like '02.%'))".
                        if (i == (length - 1))
                        {
                            strUnit += "(ORG_UNIT.code ='" + unitCode + "' or ORG_UNIT.code like '" + unitCode + ".%'))";
                        }
                        else
                        {
                            strUnit += " (ORG_UNIT.code ='" + unitCode + "' or ORG_UNIT.code like '" + unitCode + ".%') or ";
                        }
                    }

                }
                // Only the last entry closes the group with "))". If that entry was skipped, the
                // text ends in " and (" or a trailing "or ", and " 1=0)" closes it. For example,
                // {"01", ""} gives "... like '01.%') or  1=0)".
                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                sql += strUnit;
            }
            else
            {
                sql += "and 1=0";
            }
            // Rows come back in unit order code, then position code.
            sql += " ORDER BY ORG_UNIT.OrderCODE ,ORG_POSITION.code";
            DataTable dt;
            try
            {
                // Read-uncommitted isolation lets the read proceed without waiting on locks held
                // by open transactions, so it may include their uncommitted rows.
                DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out dt);
            }
            catch
            {
                dt = new DataTable();

            }
            return dt;
        }

        /// <summary>
        /// Reloads the rows picked in an earlier search. conditionSql is placed verbatim inside
        /// ORG_POSITION.ID IN (...), and neither MakeSelectSql nor MakeTableJoinSql gets any
        /// condition fields. No isdelete filter is added here, so only that list and the unit range
        /// bound the rows.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            #region 根据上次查询列表取数据
            string sql = "";
            StringBuilder sb = new StringBuilder();

            StringBuilder sb2 = new StringBuilder();

            sb.Append(@" SELECT DISTINCT ORG_POSITION.ID, 
                                            ORG_UNIT.CODE,ORG_UNIT.FullName as UnitFullName,
                                            ORG_POSITION.CODE,
                                            ORG_UNIT.ORDERCODE,
                                            ORG_POSITION.NUMBER_ AS Number, 
                                            v_HR_PositionOwnerCount.nextRequireNumber ");
            DataTable dtCaption = BaseInfo.GetSysParamValue("IsShowUnitFullName");
            if (dtCaption != null && dtCaption.Rows.Count > 0 && dtCaption.Rows[0]["FValue"].ToString().Trim() == "1")
            {
                xmlNode.SelectSingleNode("Project/Variable[@fieldName=\"UnitFullName\"]").Attributes["checked"].Value = "true";
            }
            sb = MakeSelectSql(sb, xmlNode, "");

            sb.Append("\n");

            sb2.Append(@"FROM ORG_POSITION  INNER JOIN v_HR_PositionOwnerCount ON ORG_POSITION.ID = v_HR_PositionOwnerCount.PositionID       
					  LEFT JOIN ORG_UNIT                    ON ORG_UNIT.ID = ORG_POSITION.UNITID  
					  LEFT JOIN ORG_POSITION PARENTPOSITION ON PARENTPOSITION.ID = ORG_POSITION.PARENTID 
					  LEFT JOIN ORG_JOB                     ON ORG_JOB.ID = ORG_POSITION.JOBID 
					  LEFT JOIN ORG_JOBCATEGORY             ON ORG_JOB.JOBCATEGORYID = ORG_JOBCATEGORY.ID  
					  LEFT JOIN ORG_JOBCLASS                ON ORG_JOBCLASS.JOBID = ORG_JOB.ID 
					  LEFT JOIN ORG_JOBGRADE                ON ORG_JOBCLASS.GRADEID = ORG_JOBGRADE.ID  ");
            sb2.Append("\n");
            // The cast to string[] selects the array overload of MakeTableJoinSql, which returns
            // no table name.
            sb2 = MakeTableJoinSql(sb2, xmlNode, (string[])null, "ORG_POSITION");
            sb2.Append("\n");
            StringBuilder condition = new StringBuilder();

            condition.Append(" where  ");
            // An empty list yields "1=2", so the query returns no rows instead of every position.
            if (conditionSql != "")
            {
                condition.Append(" ORG_POSITION.ID in (" + conditionSql + ")");
            }
            else
            {
                condition.Append(" 1=2");
            }

            sql = sb.ToString() + sb2.ToString() + condition.ToString();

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
                            strUnit += "(ORG_UNIT.code ='" + unitCode + "' or ORG_UNIT.code like '" + unitCode + ".%'))";
                        }
                        else
                        {
                            strUnit += " (ORG_UNIT.code ='" + unitCode + "' or ORG_UNIT.code like '" + unitCode + ".%') or ";
                        }
                    }
                }
                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                sql += strUnit;
            }
            else
            {
                sql += "and 1=0";
            }
            sql += " ORDER BY ORG_UNIT.OrderCODE ,ORG_POSITION.code";
            DataTable dt;

            // There is no try/catch here, so a failing query propagates to the caller.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out dt);

            return dt;
            #endregion
        }

        /// <summary>
        /// Multi-field search. conditionFields drive both the extra selected columns and the extra
        /// joins, and conditionString goes to the two-argument MakeConditionSql after the isdelete
        /// filter. The unit range, sort and isolation match GetSearchResult, except that errors
        /// propagate.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string sql = "";
            StringBuilder sb = new StringBuilder();

            StringBuilder sb2 = new StringBuilder();

            sb.Append(@" SELECT DISTINCT ORG_POSITION.ID, 
                                            ORG_UNIT.CODE,ORG_UNIT.FullName as UnitFullName,
                                            ORG_POSITION.CODE,
                                            ORG_UNIT.ORDERCODE,
                                            ORG_POSITION.NUMBER_ AS Number, 
                                            v_HR_PositionOwnerCount.nextRequireNumber ");
            DataTable dtCaption = BaseInfo.GetSysParamValue("IsShowUnitFullName");
            if (dtCaption != null && dtCaption.Rows.Count > 0 && dtCaption.Rows[0]["FValue"].ToString().Trim() == "1")
            {
                xmlNode.SelectSingleNode("Project/Variable[@fieldName=\"UnitFullName\"]").Attributes["checked"].Value = "true";
            }
            sb = MakeSelectSql(sb, xmlNode, conditionFields);
            sb.Append("\n");
            sb2.Append(@"FROM ORG_POSITION INNER JOIN v_HR_PositionOwnerCount ON ORG_POSITION.ID = v_HR_PositionOwnerCount.PositionID    
					  LEFT JOIN ORG_UNIT                    ON ORG_UNIT.ID = ORG_POSITION.UNITID  
					  LEFT JOIN ORG_POSITION PARENTPOSITION ON PARENTPOSITION.ID = ORG_POSITION.PARENTID 
					  LEFT JOIN ORG_JOB                     ON ORG_JOB.ID = ORG_POSITION.JOBID 
					  LEFT JOIN ORG_JOBCATEGORY             ON ORG_JOB.JOBCATEGORYID = ORG_JOBCATEGORY.ID  
					  LEFT JOIN ORG_JOBCLASS                ON ORG_JOBCLASS.JOBID = ORG_JOB.ID 
					  LEFT JOIN ORG_JOBGRADE                ON ORG_JOBCLASS.GRADEID = ORG_JOBGRADE.ID  ");
            sb2.Append("\n");
            sb2 = MakeTableJoinSql(sb2, xmlNode, conditionFields, "ORG_POSITION");
            sb2.Append("\n");
            StringBuilder condition = new StringBuilder();

            condition.Append(" where ORG_POSITION.isdelete=0 ");

            condition = MakeConditionSql(condition, conditionString, conditionParams);

            sql = sb.ToString() + sb2.ToString() + condition.ToString();

            // Same unit-code range as GetSearchResult: empty rangs gives no rows, and a skipped
            // last entry is closed with " 1=0)".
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
                            strUnit += "(ORG_UNIT.code ='" + unitCode + "' or ORG_UNIT.code like '" + unitCode + ".%'))";
                        }
                        else
                        {
                            strUnit += " (ORG_UNIT.code ='" + unitCode + "' or ORG_UNIT.code like '" + unitCode + ".%') or ";
                        }
                    }
                }
                if (!strUnit.EndsWith("))")) strUnit += " 1=0)";
                sql += strUnit;
            }
            else
            {
                sql += "and 1=0";
            }
            sql += " ORDER BY ORG_UNIT.OrderCODE ,ORG_POSITION.code";

            DataTable dt;

            DbUtils.RunSelectCommand(sql,Isolation.ReadUncommitted, out dt);

            return dt;
        }

        /// <summary>
        /// 取得默认的数据字典XmlDocument
        /// </summary>
        public XmlDocument GetXmlDoc()
        {
            XmlDocument xmlDoc = null;

            // A new F7XMLDoc loads the default dictionary by key on each call; nothing is cached
            // here.
            F7XMLDoc F7Doc = new F7XMLDoc();

            xmlDoc = F7Doc.GetXmlDoc("F7PositionDictionaryXML", "F7职位数据字典XML");

            return xmlDoc;
        }

        /// <summary>
        /// 获取部门下属的职位
        /// </summary>
        protected DataTable GetSubPosByOrg(Guid unitid, string[] rangs)
        {
            // Passes straight through to Position.GetSubPosByOrg with the caller's unit range
            // unchanged.
            return Position.GetSubPosByOrg(unitid, rangs);
        }

        /// <summary>
        /// 获取职位下属的职位
        /// </summary>
        protected DataTable GetSubPosByPos(Guid positionid, string[] rangs)
        {
            // Passes straight through to Position.GetSubPosByPos with the caller's unit range
            // unchanged.
            return Position.GetSubPosByPos(positionid, rangs);
        }
    }
}
