/*
 * Intersects two comma-separated code lists by prefix: a code from either list is kept when it
 * starts with some code of the other list. getIntesectionSingle runs once in each direction,
 * loading one list into a DataTable and querying it with LIKE patterns built by escapeLikeValue.
 * Both passes add to one Hashtable keyed by position, which the array overload then joins with
 * commas.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 扩展函数工具类
    /// </summary>
    public class FunctionUtils
    {
        public FunctionUtils()
        {
            
        }

        ///求两个逗号隔开序列的交集
        public static string getRangesIntesection(string range1, string range2)
        {
            string[] ar1 = range1.Split(',') ;
            string[] ar2 = range2.Split(',');
            return getRangesIntesection(ar1,ar2);
        }

        ///求两个逗号隔开序列的交集
        public static string getRangesIntesection(string range1, string[] ar2)
        {
            string[] ar1 = range1.Split(',');
            return getRangesIntesection(ar1, ar2);
        }


        ///求两个均为字符数组的交集
        public static string getRangesIntesection(string[] ar1, string[] ar2)
        {

            // For "01,0201" and "02", the first pass finds "0201" under prefix "02" and the second
            // finds nothing, so the result is "0201".
            System.Collections.Hashtable intersectionHt = new System.Collections.Hashtable();
            System.Text.StringBuilder resultSB = new System.Text.StringBuilder();

            
            //两个数组的遍历
            getIntesectionSingle(ar1, ar2,ref intersectionHt);
            getIntesectionSingle(ar2, ar1, ref intersectionHt);
            //得到字符串
            for (int i = 0; i < intersectionHt.Count; i++)
            {          
                // Keys run from 0 to Count-1 in the order codes were found, so reading by index
                // keeps that order.
                resultSB.Append(intersectionHt[i]);
                resultSB.Append(",");
            }
            intersectionHt = null;
            
            if (resultSB.Length > 0)
            {
                // Drops the trailing comma; with no match the result is an empty string.
                resultSB.Remove(resultSB.Length - 1, 1);
            }
            return resultSB.ToString();
        }

        private static void getIntesectionSingle(string[] ar1, string[] ar2, ref System.Collections.Hashtable ht)
        {

            System.Data.DataTable tb = new System.Data.DataTable();
             tb.Columns.Add("Code", System.Type.GetType("System.String"));
            //构造数据表
            for (int i = 0; i < ar1.Length; i++)
            {                
                System.Data.DataRow row = tb.NewRow();
                row[0] = ar1[i];
                tb.Rows.Add(row);
            }
            // New keys continue from the current count, so the second pass appends after the first
            // without overwriting it.
            int j = ht.Count - 1; //指针应该指到表尾
            //两个数组的遍历
            for (int i = 0; i < ar2.Length; i++)
            {
                //取出满足条件的数值
            System.Data.DataRow[] rowArray = tb.Select("code like '" + escapeLikeValue(ar2[i]) + "%'");
                // An empty code becomes the pattern '%' and matches every row, so an empty list,
                // which Split turns into one empty code, lets every code of the other list
                // through.
                if (rowArray.Length > 0)
                {

                    for (int k = 0; k < rowArray.Length; k++)
                    {
                        // Skips codes already found by either pass or repeated within the list.
                        if (!ht.ContainsValue(rowArray[k][0]))
                        {
                            j++;
                            ht.Add(j, rowArray[k][0]);
                        }
                    }
                }
            }

            tb.Clear();
            tb = null;
        }

        /// <summary>
        /// 转义过滤表达式中LIKE的值
        /// </summary>
        private static string escapeLikeValue(string value)
        {
            // Brackets, * and % are wrapped in brackets so they match literally, and quotes are
            // doubled so the value cannot close the quoted pattern; a null code concatenates as
            // empty and matches every row.
            if (value == null)
            {
                return value;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

    }
}
