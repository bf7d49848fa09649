/*
 * Builds and runs the SQL behind the job grade lookup. Each query selects ORG_JobGrade.id plus the
 * columns the model XML asks for, joins grades to their grade system and to the organization unit
 * that owns that system, adds any extra joins and filters, and sorts by unit name and then grade
 * order. GetSearchResult handles a single-field search, GetAdvSearchResult a filter string, and
 * GetLastSearchResult reloads rows for a given set of IDs. The select, join and condition parts
 * come from F7Base helpers and are concatenated in that order into one statement read under
 * ReadUncommitted.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// F7JobGrade 的摘要说明。
    /// </summary>
    public class F7JobGrade : F7Base
    {
        /// <summary>
        /// Key this lookup reports through Type.
        /// </summary>
        private readonly static string TYPE = "grade";

        public F7JobGrade()
        {
        }

        public override IF7Manager NewInstance
        {
            get
            {
                // Each call gives a fresh object, so searches don't share state through this
                // property.
                return new F7JobGrade();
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
                // The display name is looked up by resource key on each call.
                return HRResource.GetResource("职员F7查询", "009018052243");
            }
        }

        public override string PrimaryKeyField
        {
            get
            {
                // Column the lookup treats as the key; it matches the first selected column,
                // ORG_JobGrade.id.
                return "ID";
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="conditionField">查询字段</param>
        /// <param name="conditionValue">查询值</param>
        /// <param name="xmlNode">模型xml</param>
        /// <param name="rangs">可查询的数据范围列表,目前未使用。数据范围权限功能不做了，"使用过滤器"功能即可</param>
        /// <param name="conditionParams">查询的过滤器编码，多个用逗号分隔</param>
        /// <returns></returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder fromSql = new StringBuilder();
            StringBuilder whereSql = new StringBuilder();
            StringBuilder tableJoin = new StringBuilder();

            //1. select sql
            fromSql.Append(" SELECT ORG_JobGrade.id ");
            // Appends the columns named in the model XML to the select list after the id.
            fromSql = MakeSelectSql(fromSql, xmlNode, conditionField);
            fromSql.Append("\n");

            //2. from sql
            tableJoin.Append(@" 		FROM ORG_JobGrade
								INNER JOIN ORG_JobGradeSystem ON ORG_JobGrade.gradesystemid = ORG_JobGradeSystem.gradesystemid
								INNER JOIN (
								        SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
								                    B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								            FROM ORG_Company A  
								            INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
								            WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0  AND B.StatusID = 1  
								        UNION 
                                        SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
								                    B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								            FROM ORG_BusinessGroup A   
								            INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
								            WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  
								) JobSystem ON ORG_JobGradeSystem.positionsystemkey = JobSystem.jobsystemid  ");

            // The derived JobSystem table above lists each unit's job system key, taken from
            // ORG_Company rows with IsReferrence_PS = 0 and from ORG_BusinessGroup rows, for units
            // in one fixed framework with StatusID 1. UNION drops duplicate rows, and the inner
            // join keeps only grades whose system belongs to such a unit.
            tableJoin.Append("\n");
            string conNumber = "";
            // MakeTableJoinSql hands back conNumber through its out parameter and MakeConditionSql
            // needs it, so the join part must be built before the where part.
            tableJoin = MakeTableJoinSql(tableJoin, xmlNode, conditionField, "ORG_JobGrade", out conNumber);
            tableJoin.Append("\n");

            //3.where sql
            whereSql.Append(" where ORG_JobGrade.isdelete=0 ");
            // Soft-deleted grades are excluded first, then the condition built from the field,
            // value, filter codes and comparison mode is appended.
            whereSql = MakeConditionSql(whereSql, conditionField, conditionValue, conNumber, conditionParams, strCompare);

            strSql = fromSql.ToString() + tableJoin.ToString() + whereSql.ToString();

            // Ordering by unit name and then Index_ groups grades under their unit in their stored
            // order.
            strSql += " ORDER BY JobSystem.unitname,ORG_JobGrade.Index_  ";
            DataTable dt;
            try
            {
                // ReadUncommitted lets the query read rows that other transactions have not
                // committed yet.
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            }
            catch
            {
                // Any failure of the query yields an empty table instead of an exception, so
                // callers see no results; the other two methods let errors propagate.
                dt = new DataTable();
            }
            return dt;
        }

        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";
            StringBuilder fromSql = new StringBuilder();
            StringBuilder whereSql = new StringBuilder();
            StringBuilder tableJoin = new StringBuilder();

            //1. select sql
            fromSql.Append(" SELECT ORG_JobGrade.id ");
            fromSql = MakeSelectSql(fromSql, xmlNode, "");
            fromSql.Append("\n");

            //2. from sql
            tableJoin.Append(@" 		FROM ORG_JobGrade
								INNER JOIN ORG_JobGradeSystem ON ORG_JobGrade.gradesystemid = ORG_JobGradeSystem.gradesystemid
								INNER JOIN (
								        SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
								                    B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								            FROM ORG_Company A  
								            INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
								            WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0  AND B.StatusID = 1  
								        UNION 
                                        SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
								                    B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								            FROM ORG_BusinessGroup A   
								            INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
								            WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  
								) JobSystem ON ORG_JobGradeSystem.positionsystemkey = JobSystem.jobsystemid  ");

            tableJoin.Append("\n");
            // No condition fields are passed, so only the joins the model XML needs are added.
            tableJoin = MakeTableJoinSql(tableJoin, xmlNode, (string[])null, "ORG_JobGrade");
            tableJoin.Append("\n");

            //3.where sql
            whereSql.Append(" where  ");
            // conditionSql is placed verbatim inside IN (...) as a list or subquery of IDs, and an
            // empty string becomes 1=2, which returns no rows. This query has no isdelete filter,
            // so deleted grades with matching IDs still come back.
            if (conditionSql != "")
                whereSql.Append(" ORG_JobGrade.ID in (" + conditionSql + ")");
            else
                whereSql.Append(" 1=2");

            strSql = fromSql.ToString() + tableJoin.ToString() + whereSql.ToString();

            strSql += " ORDER BY JobSystem.unitname,ORG_JobGrade.Index_  ";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }

        /// <summary>
        /// 通过过滤器进行高级查询
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            String strSql = "";
            StringBuilder fromSql = new StringBuilder();
            StringBuilder whereSql = new StringBuilder();
            StringBuilder tableJoin = new StringBuilder();

            //1. select sql
            fromSql.Append(" SELECT ORG_JobGrade.id ");
            // The condition field list drives both the extra select columns here and the extra
            // joins below.
            fromSql = MakeSelectSql(fromSql, xmlNode, conditionFields);
            fromSql.Append("\n");

            //2. from sql
            tableJoin.Append(@" 		FROM ORG_JobGrade
								INNER JOIN ORG_JobGradeSystem ON ORG_JobGrade.gradesystemid = ORG_JobGradeSystem.gradesystemid
								INNER JOIN (
								        SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
								                    B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								            FROM ORG_Company A  
								            INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
								            WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0  AND B.StatusID = 1  
								        UNION 
                                        SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
								                    B.CategoryID As UnitCategoryID,B.Code As UnitCode 
								            FROM ORG_BusinessGroup A   
								            INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
								            WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1  
								) JobSystem ON ORG_JobGradeSystem.positionsystemkey = JobSystem.jobsystemid  ");

            tableJoin.Append("\n");
            tableJoin = MakeTableJoinSql(tableJoin, xmlNode, conditionFields, "ORG_JobGrade");
            tableJoin.Append("\n");

            //3.where sql
            whereSql.Append(" where ORG_JobGrade.isdelete=0 ");
            // The filter string and filter codes take the place of the single field and value used
            // by GetSearchResult.
            whereSql = MakeConditionSql(whereSql, conditionString, conditionParams);

            strSql = fromSql.ToString() + tableJoin.ToString() + whereSql.ToString();

            strSql += " ORDER BY JobSystem.unitname,ORG_JobGrade.Index_  ";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }
    }
}
