/*
 * Gives the business layer direct access to table metadata and table contents. It reads rows of
 * hrms_tables (all of them, one by ID, or those linked to a category), runs ad hoc SELECT
 * statements, and builds a SELECT that renames each physical column to its display name. It also
 * flattens a DataTable into delimited text and adds or removes a table's category links. Every
 * method is static and creates its own database object per call, so calls share no state.
 * GetTableData relies on the one-argument RunSelectCommand, the only overload that wraps failures
 * with the SQL text.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// 数据库表结构辅助类
    /// </summary>
    public class DataEngineUtils
    {
        #region standard
        /// <summary>
        /// 标准表结构分类目录ID
        /// </summary>
        public readonly static System.Guid StandardCategoryId = new System.Guid("{3DE32DA9-B832-458B-9EC4-C4CC5D13B084}");
        /// <summary>
        /// 人事信息分类目录ID
        /// </summary>
        public readonly static System.Guid HumanInfoCategoryId = new System.Guid("{6E1D1B8A-127D-4F92-AD56-3646A8CF0215}");
        /// <summary>
        /// 风险登记、审核、生效、审批流程中，任职资格评估
        /// </summary>
        public readonly static System.Guid HrStardardCategoryId = new System.Guid("{E9309364-50A4-4B67-A8D1-CB5EFE07293C}");
        #endregion

        #region 数据表管理
        /// <summary>
        /// 获取数据库中表的集合
        /// </summary>
        public static DataTable GetTableListData()
        {
            // Sorted by Category first and Name second, so the tables of one category come out
            // together.
            string sql = "SELECT * FROM hrms_tables order by Category, Name";

            DbInfo db = new DbInfo();
            DataTable src;
            db.RunSelectCommand(sql, out src);

            return src;
        }
        /// <summary>
        /// 根据表ID数据库中某表的结构信息
        /// </summary>
        public static DataTable GetTableInfoById(System.Guid tableId)
        {
            string sql = @"
					SELECT * FROM hrms_tables 
						WHERE ID = ?
				";

            DbInfo db = new DbInfo();
            DataTable src;
            // The ? placeholder is positional, so the single Guid parameter binds to it by order,
            // not by the name given.
            db.RunSelectCommand(sql, out src, DbUtils.MakeGuidInParam("ID", tableId));

            return src;
        }
        /// <summary>
        /// 获取数据库中属于某一分类下的表的集合
        /// </summary>
        /// <param name="categoryId">分类ID</param>
        public static DataTable GetTableListDataByCategory(System.Guid categoryId)
        {
            // Selects the tables whose ID appears among the membership rows of the given category;
            // a table linked to the category more than once still appears once, because IN only
            // tests membership.
            string sql = @"
					SELECT * FROM hrms_tables 
						WHERE ID IN (
									SELECT TableID
										FROM HRMS_TableCategoryMembers 
											WHERE CategoryID = ?
									)
						order by Name
				";

            DbInfo db = new DbInfo();
            DataTable src;
            db.RunSelectCommand(sql, out src, DbUtils.MakeGuidInParam("CategoryID", categoryId));

            return src;
        }

        /// <summary>
        /// 执行最简单的单表查询, 不过滤语言
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static DataTable RunSelectCommand(string sql)
        {
            DbInfo db = new DbInfo();
            DataTable dtReturn;
            try
            {
                db.RunSelectCommand(sql, out dtReturn);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message is the SQL text and
                // whose inner exception is the original, so the failing statement travels with the
                // error; the finally block disposes the database object on both paths.
                throw new Exception(sql, ex);
            }
            finally
            {
                db.Dispose();
            }
            return dtReturn;
        }
        /// <summary>
        /// Parameter names are left empty because the statements use positional placeholders; each
        /// of these overloads reads under ReadCommitted isolation.
        /// </summary>
        public static DataTable RunSelectCommand(string sql, System.Guid pramValue)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, out dt, DbUtils.MakeGuidInParam("", pramValue));
            return dt;
        }
        public static DataTable RunSelectCommand(string sql, int pramValue)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, out dt, DbUtils.MakeInt32InParam("", pramValue));
            return dt;
        }
        public static DataTable RunSelectCommand(string sql, int pramValueFirst, Guid pramValueSecond)
        {
            DataTable dt;
            // Parameters bind in order, so the int fills the first placeholder and the Guid the
            // second.
            DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, out dt, DbUtils.MakeInt32InParam("", pramValueFirst), DbUtils.MakeGuidInParam("", pramValueSecond));
            return dt;
        }
        /// <summary>
        /// 获取数据库某表的所有数据
        /// </summary>
        /// <param name="table"></param>
        public static DataTable GetTableData(Table table)
        {
            string sql;
            TableFieldCollection tFCollection = table.Fields;

            // Builds, for example, Select [f1] AS [Age], [f2] AS [Dept] from [t_emp] Order by 1
            // when the fields have system names f1, f2 and names Age, Dept, so columns come back
            // under their display names, sorted by the first field.
            sql = "Select ";
            for (int i = 0; i < tFCollection.Count; i++)
            {
                if (i != 0)
                    sql += ", ";
                sql += "[" + tFCollection[i].SysName + "] AS [" + tFCollection[i].Name + "]";
            }
            sql = sql + " from [" + table.SysName + "] Order by 1";
            return DataEngineUtils.RunSelectCommand(sql);
        }
        /// <summary>
        /// Joins rows with ';' and the cells of a row with ',' using each value's ToString; a 2x2
        /// table holding a, b and c, d gives a,b;c,d, and a table with no rows gives an empty
        /// string.
        /// </summary>
        public static string MakeString(DataTable dataTable)
        {
            string ret = "";
            int columnCount = dataTable.Columns.Count;
            for (int row = 0; row < dataTable.Rows.Count; row++)
            {
                if (row != 0)
                    ret += ";";
                for (int i = 0; i < columnCount; i++)
                {
                    if (i != 0)
                        ret += ",";
                    ret += dataTable.Rows[row][i].ToString();
                }
            }
            return ret;
        }
        #endregion

        #region 设置(更改)表所属分类



        /// <summary>
        /// 设置(更改)表所属分类, por mandatory use Transaction
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="add_categoryIds"></param>
        /// <param name="remove_categoryIds"></param>
        public static void SetTableCategory(System.Guid tableId, System.Guid[] add_categoryIds, System.Guid[] remove_categoryIds)
        {
            // All additions run before any removal; the method opens no transaction itself, so the
            // caller has to wrap the call in one for the changes to apply together.
            for (int i = 0; i < add_categoryIds.Length; i++)
            {
                TableCategoryDB.AddMemberTable(add_categoryIds[i], tableId);
            }
            for (int i = 0; i < remove_categoryIds.Length; i++)
            {
                TableCategoryDB.DropMemberTable(remove_categoryIds[i], tableId);
            }
        }
        #endregion
    }
}
