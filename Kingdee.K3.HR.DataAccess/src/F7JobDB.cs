/*
 * Supplies the data for a job picker: a three-level tree of position systems, job categories and
 * jobs, the category that groups a given job, and a filtered detail list of jobs. Every query
 * takes position systems from active units under one fixed framework ID, drawn from companies and
 * business groups, and skips deleted categories and jobs. The detail list picks its company filter
 * from JobSystemDB.ManageModel, then appends the inherited MakeConditionSql output and the
 * caller's unit permission SQL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// Inherits MakeConditionSql from F7BaseDB; GetDetailData appends its output to the job query.
    /// </summary>
    public class F7JobDB:F7BaseDB
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public F7JobDB()
        { 
        
        }

        /// <summary>
        /// 获取分组键值
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetGroupKeyValue(string id)
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append(" SELECT JobCategoryID \r\n");
            sbSql.Append("                  FROM ORG_Job\r\n");
            sbSql.Append("                  WHERE ID = @ID ");
            string sql = sbSql.ToString();
            // The id text is parsed with new Guid, so a null or non-GUID string throws before any
            // query runs; the value is then bound as a GUID parameter rather than spliced into the
            // SQL.
            object result = DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@ID", new Guid(id)));
            // A null scalar means no job has this ID, and the caller gets an empty string instead
            // of a category ID.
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
        /// 从数据库得到树表的数据，供Controller加入到树表控件
        /// </summary>
        /// <returns></returns>
        public DataTable GetGroupData()
        {
            StringBuilder sbSql = new StringBuilder();
            // Level 0 rows are position systems whose ID and ParentID are both the system key, so
            // they act as roots; level 1 rows are non-deleted categories of those systems,
            // parented by the system key; level 2 rows are non-deleted jobs in those categories,
            // parented by their category. Companies count only with IsReferrence_PS = 0, while
            // every active business group counts. Sorting by level, then firstIndex and
            // secondIndex, places every parent before its children and groups siblings by parent
            // key and index.
            sbSql.Append(@" --获取职务体系
				Select A.PositionSystemKey As ID, A.PositionSystemKey as ParentID, B.Name As Name,
						0 as Level, cast(B.CategoryID as varchar(32)) as firstIndex, b.Code as secondIndex
							From ORG_Company A 
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID
							Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
							And A.IsReferrence_PS = 0
							AND B.StatusID = 1 
				union Select PositionSytemKey As ID, PositionSytemKey as ParentID, B.Name As Name,
						0 as Level, cast(B.CategoryID as varchar(32)) as firstIndex, b.Code as secondIndex
							From ORG_BusinessGroup A 
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID
							Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
							And B.StatusID = 1 
				UNION ALL
				--获取职务类别
				SELECT ID, PositionSystemKey as ParentID, Name, 
						1 as Level, cast(PositionSystemKey as varchar(128)) as firstIndex, cast(ORG_JobCategory.index_ as varchar(32))as secondIndex
							FROM ORG_JobCategory 
							WHERE PositionSystemKey IN 
							(
								Select A.PositionSystemKey 
										From ORG_Company A 
										INNER JOIN ORG_Unit B ON A.UnitID = B.ID
										Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
										And A.IsReferrence_PS = 0
										AND B.StatusID = 1 
									union Select PositionSytemKey 
										From ORG_BusinessGroup A 
										INNER JOIN ORG_Unit B ON A.UnitID = B.ID
										Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
										And B.StatusID = 1
							)
							and isdelete=0 
				UNION ALL
				--获取职务类别下的职务
				SELECT ORG_Job.ID, ORG_Job.JobCategoryID as ParentID, Name,
						2 as Level, cast(ORG_Job.JobCategoryID as varchar(100)) as firstIndex, cast(ORG_Job.index_ as varchar(32)) as secondIndex
							FROM ORG_Job 
							INNER JOIN 
								(
									SELECT ID , Index_ as JobCategoryIndex FROM ORG_JobCategory 
										WHERE PositionSystemKey IN 
											(
												Select A.PositionSystemKey 
														From ORG_Company A 
														INNER JOIN ORG_Unit B ON A.UnitID = B.ID
														Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
														And A.IsReferrence_PS = 0
														AND B.StatusID = 1 
													union Select PositionSytemKey 
														From ORG_BusinessGroup A 
														INNER JOIN ORG_Unit B ON A.UnitID = B.ID
														Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
														And B.StatusID = 1
											)
											and isdelete=0 
									)  as JobCategory ON ORG_Job.JobCategoryID = JobCategory.ID
							and isdelete=0 
				Order by level, firstIndex, secondIndex");

            // The table has columns ID, ParentID, Name, Level, firstIndex and secondIndex, and
            // every non-root row comes after the row its ParentID names.
            return DbUtils.ExecuteDataTable(sbSql.ToString());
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
            // The condition SQL is built before the base query is chosen, so both management modes
            // get the same filters.
            string conditionSql = MakeConditionSql(conditionList);
            //根据管理模式控制选单职务的数据权限
            if (JobSystemType.MultiJobSystem == (JobSystemDB.ManageModel))
            {
                // In multi-system mode every active company under the framework contributes its
                // position system, whatever its IsReferrence_PS, so jobs from all those systems
                // are listed.
                sbSql.Append(@" --获取职务类别下的职务
				SELECT ORG_Job.ID, ORG_Job.Name AS JobName, ORG_JobCategory.Name AS JobCategoryName,ORG_Job.Description AS Description, Org_Unit.UnitName
				FROM ORG_Job 
				INNER JOIN  ORG_JobCategory ON ORG_Job.JobCategoryID = ORG_JobCategory.ID and ORG_Job.isdelete=0 
				INNER JOIN 
				(
					SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As Code 
							FROM  ORG_Company A  
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
							WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' AND B.StatusID = 1  
					UNION 
					SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As Code 
							FROM  ORG_BusinessGroup A   
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
							WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1 

				) AS Org_Unit ON ORG_JobCategory.PositionSystemKey = Org_Unit.JobSystemID	--别名取为Org_Unit为了方便后面的权限控制
				WHERE Org_Job.isdelete=0 and ORG_JobCategory.isdelete=0  ");
            }
            else //默认为任职资格的管理模式,即单职务体系管理模式
            {
                // In any other mode only companies with IsReferrence_PS = 0 and active business
                // groups contribute, the same systems GetGroupData shows as tree roots.
                sbSql.Append(@" --获取职务类别下的职务
				SELECT ORG_Job.ID, ORG_Job.Name AS JobName, ORG_JobCategory.Name AS JobCategoryName,ORG_Job.Description AS Description, Org_Unit.UnitName
				FROM ORG_Job 
				INNER JOIN  ORG_JobCategory ON ORG_Job.JobCategoryID = ORG_JobCategory.ID and ORG_Job.isdelete=0 
				INNER JOIN 
				(
					SELECT A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As Code 
							FROM  ORG_Company A  
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID  
							WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And A.IsReferrence_PS = 0 AND B.StatusID = 1  
					UNION 
					SELECT PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName, 
							B.CategoryID As UnitCategoryID,B.Code As Code 
							FROM  ORG_BusinessGroup A   
							INNER JOIN ORG_Unit B ON A.UnitID = B.ID   
							WHERE B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' And B.StatusID = 1 

				) AS Org_Unit ON ORG_JobCategory.PositionSystemKey = Org_Unit.JobSystemID	--别名取为Org_Unit为了方便后面的权限控制
				WHERE Org_Job.isdelete=0 and ORG_JobCategory.isdelete=0  ");
            }
            // Both base queries end inside a WHERE clause, so the condition SQL and then the
            // permission SQL are added verbatim and must each be empty or start with a connector
            // such as AND.
            sbSql.Append(conditionSql);
            sbSql.Append(unitCodeSQL);
            // No ORDER BY is added, so the row order of the detail list is left to the database.
            return DbUtils.ExecuteDataTable(sbSql.ToString());
        }
    }
}
