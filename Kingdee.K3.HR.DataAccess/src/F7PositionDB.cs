/*
 * Supplies data for a position picker limited to non-deleted positions whose unit code is 'KD01'
 * or starts with 'KD01.'. One query returns the unit code that groups a given position, the other
 * a detail list of positions with unit, parent position, job, category, open count and localized
 * position-type columns. Both add the caller's unit permission SQL after their own filters, and
 * the detail list also adds the inherited MakeConditionSql output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.DataAccess
{
    public class F7PositionDB:F7BaseDB
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public F7PositionDB()
        { 
        
        }

        /// <summary>
        /// 获取分组键值（以ID为参数）
        /// </summary>
        /// <param name="id"></param>
        /// <param name="unitCodeSQL"></param>
        /// <returns></returns>
        public string GetGroupKeyValue(string id, string unitCodeSQL)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" SELECT org_unit.code ");
            sbSql.Append(@"                FROM org_unit 
                    INNER JOIN org_position ON org_unit.id = org_position.unitid
                WHERE ORG_POSITION.isdelete = 0  
                    AND ((ORG_UNIT.code ='KD01' or ORG_UNIT.code like 'KD01.%'))  
                    AND ORG_Position.ID = @id ");
            // The permission SQL follows the ID filter verbatim, so it must be empty or begin with
            // a connector such as AND.
            sbSql.Append(unitCodeSQL);
            string sql = sbSql.ToString();
            // A malformed id throws from new Guid; a position that is deleted, outside the KD01
            // code tree, or removed by the permission SQL yields a null scalar and so an empty
            // string.
            object result = DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@id", new Guid(id)));
            if (result != null)
            {
                return result.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 获取详细信息到列表
        /// </summary>
        /// <param name="conditionList">过滤条件列表</param>
        /// <param name="unitCodeSQL">单位权限SQL</param>
        /// <returns></returns>
        public DataTable GetDetailData(List<F7FieldCondition> conditionList, string unitCodeSQL)
        {
            StringBuilder sbSql = new StringBuilder();
            string conditionSql = MakeConditionSql(conditionList);
            string nameColumn = "fname";
            // The position-type name column follows the UI language: "chs" in any case keeps
            // fname, while for example "en" gives fname_en, which is put in place of {0} below.
            if (!ResourceProxy.Language.Equals("chs", StringComparison.OrdinalIgnoreCase))
            {
                nameColumn = nameColumn + "_" + ResourceProxy.Language;
            }
            // The inner join to v_HR_PositionOwnerCount drops positions that have no row there;
            // DISTINCT folds the repeated rows the ORG_JOBCLASS and ORG_JOBGRADE joins give when a
            // job has several classes, since none of their columns are selected.
            sbSql.Append(@" SELECT DISTINCT ORG_POSITION.ID AS [PositionID], 
                                ORG_UNIT.ID AS [UnitID],
	                            ORG_UNIT.CODE AS [UnitCode],
	                            ORG_UNIT.FullName as [UnitFullName],
	                            ORG_POSITION.CODE AS [PositionCode],
	                            ORG_UNIT.ORDERCODE AS [UnitOrderCode],
	                            ORG_POSITION.Name AS [PositionName], 
	                            ORG_UNIT.Name AS [UnitName], 
	                            PARENTPOSITION.Name AS [ParentPositionName],
	                            ORG_POSITION.Number_ AS [Number],
                                v_HR_PositionOwnerCount.nextRequireNumber, 
	                            ORG_JOB.ID AS [JobID],
								ORG_JOB.Name AS [JobName],  
	                            ORG_JOBCATEGORY.Name AS [JobCategoryName],
                                HR_BASE_PUBLICCODE.{0} AS [PosPropertyName]
                            FROM ORG_POSITION INNER JOIN v_HR_PositionOwnerCount ON ORG_POSITION.ID = v_HR_PositionOwnerCount.PositionID 
                               LEFT JOIN ORG_UNIT                    ON ORG_UNIT.ID = ORG_POSITION.UNITID  
                               LEFT JOIN ORG_POSITION PARENTPOSITION ON PARENTPOSITION.ID = ORG_POSITION.PARENTID 
                               LEFT JOIN ORG_JOB                     ON ORG_JOB.ID = ORG_POSITION.JOBID 
                               LEFT JOIN ORG_JOBCATEGORY             ON ORG_JOB.JOBCATEGORYID = ORG_JOBCATEGORY.ID  
                               LEFT JOIN ORG_JOBCLASS                ON ORG_JOBCLASS.JOBID = ORG_JOB.ID 
                               LEFT JOIN ORG_JOBGRADE                ON ORG_JOBCLASS.GRADEID = ORG_JOBGRADE.ID
                               LEFT JOIN HR_BASE_PUBLICCODE          ON HR_BASE_PUBLICCODE.FID = ORG_POSITION.TYPE 
                            WHERE ORG_POSITION.isdelete=0  AND ((ORG_UNIT.code ='KD01' OR ORG_UNIT.CODE LIKE 'KD01.%')) ");
            // Conditions, then permission SQL, then the ORDER BY are appended in that order, so
            // both filters stay inside the WHERE clause.
            sbSql.Append(conditionSql);
            sbSql.Append(unitCodeSQL);
            sbSql.Append("  ORDER BY ORG_UNIT.OrderCODE ,ORG_POSITION.code ");
            // string.Format runs over the whole assembled text, including the condition and
            // permission SQL, so any literal brace in those parts is read as format syntax.
            return DbUtils.ExecuteDataTable(string.Format(sbSql.ToString(), nameColumn));
        }
    }
}
