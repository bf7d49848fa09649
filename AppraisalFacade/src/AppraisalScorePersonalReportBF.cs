using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 个人考核评分明细报表：每个考核对象的每个评分节点一行（视图 v_HR_AP_ActivityObjectiveScoreInfo 按目标展开的评分汇总成行），
    /// 所选的各目标成一列（页面给出的 caseObjects：object_0 = Max(case … then 得分 …)）。
    /// </summary>
    public class AppraisalScorePersonalReportBF
    {
        /// <summary>
        /// 明细数据：selectProjects 为所选列（以逗号分隔；object_n 为目标列），strWhere、strOrder 为页面拼好的条件与排序，
        /// caseObjects 为各目标列的聚合表达式。非目标列与排序列作分组列。
        /// </summary>
        public static DataTable GetDetailData(string selectProjects, string strWhere, string strOrder, string caseObjects)
        {
            List<string> groupColumns = new List<string>();
            foreach (string project in selectProjects.Split(','))
            {
                string column = project.Trim();
                if (column.Length > 0 && !column.StartsWith("object_") && !groupColumns.Contains(column))
                {
                    groupColumns.Add(column);
                }
            }
            foreach (string item in strOrder.Split(','))
            {
                string column = item.Trim().Split(' ')[0];
                if (column.Length > 0 && !groupColumns.Contains(column))
                {
                    groupColumns.Add(column);
                }
            }
            return AppraisalReportDB.GetActivityObjectiveScores(string.Join(",", groupColumns.ToArray()), caseObjects, strWhere, strOrder);
        }
    }
}
