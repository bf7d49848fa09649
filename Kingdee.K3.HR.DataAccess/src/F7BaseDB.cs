/*
 * Turns a list of F7FieldCondition objects into a SQL WHERE fragment, and reads an optional row
 * limit from the same kind of list. MakeConditionSql sends each condition through
 * MakeFieldConditionSql. It appends ungrouped results with AND and collects grouped ones per
 * GroupIndex into OR-joined sets, which it adds at the end as parenthesised AND terms.
 * GetRecordCount scans the list for a special TOPRECORDCOUNT entry. The methods are static and
 * share no state.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
    #region F7BaseDB
    public abstract class F7BaseDB
    {
        #region MakeConditionSql
        /// <summary>
        /// 组合查询条件
        /// </summary>
        /// <param name="conditionList"></param>
        /// <returns></returns>
        public static string MakeConditionSql(List<F7FieldCondition> conditionList)
        {
            if (conditionList == null)
            {
                // A null list gives an empty fragment; a non-empty result always starts with " AND
                // ", so callers append it after an existing condition.
                return string.Empty;
            }
            string conditionSql = string.Empty;
            //将where条件分类为and和$or的树型结构
            // whereClauseGroup用于缓存$or条件
            string fieldCondition;
            // Keys are GroupIndex values; each value is the OR-joined text gathered so far for
            // that group.
            System.Collections.Hashtable whereClauseGroup = new System.Collections.Hashtable();

            foreach (F7FieldCondition _FieldCondition in conditionList)
            {
                fieldCondition = MakeFieldConditionSql(_FieldCondition);
                // Conditions that produce no text are skipped, so they neither add an AND term nor
                // open a group.
                if (fieldCondition != string.Empty)
                {
                    //$or条件处理
                    if (_FieldCondition.GroupIndex > 0)
                    {
                        if (whereClauseGroup.ContainsKey(_FieldCondition.GroupIndex))
                        {
                            // Example: two conditions with GroupIndex 2 producing x and y end up
                            // as "x OR y" under key 2, later emitted as " AND (x OR y)".
                            whereClauseGroup[_FieldCondition.GroupIndex] = whereClauseGroup[_FieldCondition.GroupIndex] + " OR " + fieldCondition;
                        }
                        else
                        {
                            whereClauseGroup.Add(_FieldCondition.GroupIndex, fieldCondition);
                        }
                    }
                    //一般的and条件处理
                    else
                    {
                        conditionSql += " AND " + fieldCondition;
                    }
                }
            }
            //构造$or条件
            foreach (int iIndex in whereClauseGroup.Keys)
            {
                // Group terms come after all plain AND terms; Hashtable key order is not fixed, so
                // their order in the text may vary.
                conditionSql = conditionSql + " AND (" + whereClauseGroup[iIndex] + ")";
            }

            return conditionSql;
        }
        #endregion
        #region GetRecordCount
        /// <summary>
        /// 分析条件，获取最大记录数
        /// </summary>
        /// <param name="conditionList"></param>
        /// <returns></returns>
        public static int GetRecordCount(List<F7FieldCondition> conditionList)
        {
            if (conditionList == null)
            {
                // -1 means no limit was found.
                return -1;
            }
            int recordCount = -1;
            foreach (F7FieldCondition _FieldCondition in conditionList)
            {
                // The limit entry is recognised by the name TOPRECORDCOUNT and an empty operator;
                // the break means only the first match counts.
                if (_FieldCondition.FieldValue != null && _FieldCondition.FieldOperator == string.Empty &&
                    _FieldCondition.FieldName == "TOPRECORDCOUNT")
                {
                    try
                    {
                        // The unboxing cast succeeds only when the value is a boxed int; a long or
                        // string throws and the catch yields -1.
                        recordCount = (int)_FieldCondition.FieldValue;
                        break;
                    }
                    catch
                    {
                        recordCount = -1;
                        break;
                    }
                }
            }
            return recordCount;
        }
        #endregion
        #region MakeFieldConditionSql
        /// <summary>
        /// 构造条件
        /// </summary>
        /// <param name="fieldCondition"></param>
        /// <returns></returns>
        private static string MakeFieldConditionSql(F7FieldCondition fieldCondition)
        {
            // Since && binds tighter than ||, a condition is skipped when it is null, its value is
            // null, or its operator, name and value text are all empty.
            if (fieldCondition == null || fieldCondition.FieldValue == null ||
                fieldCondition.FieldOperator.Length == 0 && fieldCondition.FieldName.Length == 0 && fieldCondition.FieldValue.ToString().Length == 0)
            {
                return string.Empty;
            }
            //编写，构造表达式

            string whereClause = string.Empty;
            //1、 表达式属性为空
            if (fieldCondition.FieldName.Length == 0)
            {
                // With no field name, the value text is used verbatim as a whole expression,
                // without quoting or escaping.
                whereClause = fieldCondition.FieldValue.ToString();
            }
            else
            {
                //2、 表达式属性不为空
                whereClause = string.Empty;
                string field = fieldCondition.FieldName;
                if (!fieldCondition.TableName.Equals(string.Empty))
                {
                    // Qualifies the column, e.g. table T and field Age give "T.Age".
                    field = fieldCondition.TableName + "." + field;
                }
                // Only LIKE wraps the escaped value in % wildcards; every other operator gets it
                // in plain single quotes, so values are always written as string literals.
                switch (fieldCondition.FieldOperator.ToUpper())
                {
                    case "LIKE":
                        whereClause = " '%" + CommonUtils.MakeSqlEscapeVarChar(fieldCondition.FieldValue.ToString()) + "%' ";
                        break;
                    default:
                        whereClause = " '" + CommonUtils.MakeSqlEscapeVarChar(fieldCondition.FieldValue.ToString()) + "' ";
                        break;
                }
                // Example: table T, field Age, operator ">=" and value 30 give " T.Age >=  '30' ".
                string conditionExpression = " " + field + " " + fieldCondition.FieldOperator + " " + whereClause;
                return conditionExpression;
            }

            return whereClause;
        }
        #endregion
    }
    #endregion
}
