/*
 * Loads rows for a lookup list by building a SELECT from an F7Parameter: the main table's value
 * and display columns, then extra detail columns, filtered by condition text from
 * MakeConditionSql, which F7TableInfoDB inherits from F7BaseDB. The query runs through
 * DbUtils.ExecuteDataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    public class F7TableInfoDB:F7BaseDB
    {
        /// <summary>
        /// 加载分组列标题
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataTable GetGroupTitleData(string tableName)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"

                ");
            return null; 
        }

        /// <summary>
        /// 加载分组的关键字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetGroupKeyValue(string id)
        {
            return string.Empty;
        }

        /// <summary>
        /// 获取分组数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetGroupData()
        {
           return null;
        }

        /// <summary>
        /// 获取明细数据
        /// </summary>
        /// <param name="f7Parameter"></param>
        /// <param name="conditionList"></param>
        /// <returns></returns>
        public DataTable GetDetailData(F7Parameter f7Parameter, List<F7FieldCondition> conditionList)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            DataTable detailTable;

            try
            {
                // Value and display columns always come first, so callers can rely on them being
                // columns 0 and 1.
                sqlBuilder.AppendFormat(@" select  {0}.{1} ",
                    f7Parameter.TableName, f7Parameter.ValueMember);

                sqlBuilder.AppendFormat(@"        ,{0}.{1} ",
                            f7Parameter.TableName, f7Parameter.DisplayMember);

                foreach (F7FieldProject fieldProject in f7Parameter.DetailDisplayFields)
                {
                    // Skips a detail field that repeats the main table's value or display column,
                    // compared case-insensitively; e.g. with FItemID and FName as members,
                    // t_item.FNAME is skipped but t_Item.FNumber is added.
                    if (fieldProject.TableName.ToUpper().Equals(f7Parameter.TableName.ToUpper())
                        && (fieldProject.FieldName.ToUpper().Equals(f7Parameter.ValueMember.ToUpper())
                        || fieldProject.FieldName.ToUpper().Equals(f7Parameter.DisplayMember.ToUpper())))
                    {
                        continue;
                    }
                    sqlBuilder.AppendFormat(@" , {0}.{1}  ",
                        fieldProject.TableName, fieldProject.FieldName);
                }

                sqlBuilder.AppendFormat(@" from {0} ", f7Parameter.TableName);
                // The where 1 = 1 lets the condition text be appended whether or not it is empty.
                sqlBuilder.AppendLine(@" where 1 = 1 ");
                string sqlCondition = MakeConditionSql(conditionList);

                sqlBuilder.Append(sqlCondition);

                detailTable = DbUtils.ExecuteDataTable(sqlBuilder.ToString());
            }
            catch
            {
                // Any exception, from a null parameter to a failed query, yields an empty
                // DataTable with no columns, so callers can't tell a failure from no matches.
                detailTable = new DataTable();
            }
            return detailTable;
        }
    }
}
