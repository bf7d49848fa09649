/*
 * Supplies data for a speciality picker that is grouped by category. GetGroupData returns
 * categories and specialities together as one parent/child list. GetDetailData returns the flat
 * speciality list with category and level names. GetGroupKeyValue maps a chosen speciality back to
 * its category. Every query ends in "WHERE 1 = 1", so the caller's extentailWhereSql can be
 * appended as raw text and must either be empty or start with AND.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;
using System.Data.SqlClient;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 岗位职衔类
    /// </summary>
    public class F7PositionTitleDB : F7BaseDB
    {
        /// <summary>
        /// 获得当前选择记录的
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>GroupKey</returns>
        public string GetGroupKeyValue(string id, string extentailWhereSql)
        {
            // Because both joins are inner joins, a speciality with no matching category or level
            // row yields no category here.
            string sqlText = @"SELECT HM_EM_Speciality_Category.ID  
                                FROM HM_EM_Speciality_Category
                                    INNER JOIN HM_EM_Speciality ON HM_EM_Speciality.CategoryID = HM_EM_Speciality_Category.ID
                                    INNER JOIN HM_EM_Speciality_Level ON HM_EM_Speciality_Level.ID = HM_EM_Speciality.LevelID
                                WHERE 1 = 1 AND HM_EM_Speciality.ID = @FID  ";
            sqlText += string.Format("{0}", extentailWhereSql);
            // new Guid(id) throws for null or non-GUID text. When no row matches, Convert.ToString
            // turns the null scalar into an empty string.
            return Convert.ToString(DbUtils.ExecuteScalar(sqlText, DbUtils.MakeGuidInParam("@FID", new Guid(id))));
        }

        /// <summary>
        /// 获得岗位职衔类别分组数据
        /// </summary>
        /// <returns>Group数据</returns>
        public DataTable GetGroupData(string extentailWhereSql)
        {
            // Categories get ParentID NULL and specialities get their CategoryID as ParentID,
            // which forms a two-level tree. UNION also drops duplicate rows. Any filter appended
            // later must name the columns through the Title alias.
            string sqlText = @"  SELECT Title.ID,Title.ParentID,Title.Name,Title.Index_
                                FROM (
                                          SELECT HM_EM_Speciality_Category.ID,HM_EM_Speciality_Category.Name,ParentID = null,HM_EM_Speciality_Category.Index_
                                              FROM HM_EM_Speciality_Category 
                                        UNION     
                                          SELECT HM_EM_Speciality.ID,HM_EM_Speciality.Name,HM_EM_Speciality.CategoryID AS ParentID,HM_EM_Speciality.Index_
                                              FROM HM_EM_Speciality ) AS Title WHERE 1 = 1 ";
            sqlText += string.Format("{0}", extentailWhereSql);
            // ORDER BY is added after the appended filter, so the filter text cannot carry its own
            // ORDER BY.
            sqlText += " ORDER BY Title.Name ";
            return DbUtils.ExecuteDataTable(sqlText);
        }
        /// <summary>
        /// 获得岗位职衔数据
        /// </summary>
        /// <returns>岗位职衔数据</returns>
        public DataTable GetDetailData(List<F7FieldCondition> conditionList, string extentailWhereSql)
        {
            StringBuilder sqlText = new StringBuilder();
            // The base class builds the filter from the field conditions, and it is appended
            // before the caller's raw filter.
            string conditionSql = MakeConditionSql(conditionList);
            // RTRIM removes trailing spaces from the text columns. The inner joins leave out
            // specialities whose category or level row is missing.
            sqlText.Append(@"SELECT HM_EM_Speciality.ID AS [ID],
                                   RTRIM(HM_EM_Speciality.Name) AS [Name],
                                   RTRIM(HM_EM_Speciality_Category.Name) AS [CategoryName],
                                   RTRIM(HM_EM_Speciality_Level.Name) AS [LevelName],
                                   RTRIM(HM_EM_Speciality.Description) AS [Description]
                                FROM HM_EM_Speciality_Category
                                    INNER JOIN HM_EM_Speciality ON HM_EM_Speciality.CategoryID = HM_EM_Speciality_Category.ID
                                    INNER JOIN HM_EM_Speciality_Level ON HM_EM_Speciality_Level.ID = HM_EM_Speciality.LevelID
                                WHERE 1 = 1 ");
            sqlText.Append(conditionSql);
            sqlText.Append(extentailWhereSql);

            // Rows are listed in stored Index_ order, not by name as in GetGroupData.
            sqlText.Append(" ORDER BY HM_EM_Speciality.Index_ ");
            return DbUtils.ExecuteDataTable(sqlText.ToString());
        }
    }
}
