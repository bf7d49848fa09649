/*
 * Builds and runs the SQL behind a lookup of employees listed in HM_EM_OutOfPositionManageUnit,
 * joined to their org unit, workflow record and employee row. Each of the three search methods
 * builds the query in three StringBuilders: the select list, the FROM and joins, and the WHERE
 * clause. The column and join parts come from helpers inherited from F7Base. Each method then adds
 * the same org-unit scope filter built from rangs, orders by unit order code and employee name,
 * and reads with uncommitted isolation. The simple, recent-use and advanced searches differ only
 * in how the extra WHERE conditions are formed.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.Field;
using Kingdee.ERP.HRMS.SystemFrameworks.Filed;
using Kingdee.ERP.HRMS.SystemFrameworks.Table;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.Sys;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// F7 lookup provider for the "outofposition" type; its only field is a static constant, so
    /// instances hold no per-call state.
    /// </summary>
    public class F7EmployeeOutOfPosition : F7Base
    {
        private static readonly string TYPE = "outofposition";

        public F7EmployeeOutOfPosition()
        {
        }

        #region IF7Manager Members
        /// <summary>
        /// Type
        /// </summary>
        public override string Type
        {
            get
            {
                return TYPE;
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        public override string Name
        {
            get
            {
                // Display name is looked up through HRResource by key, with the Chinese text as
                // the default.
                return HRResource.GetResource("不在岗职员F7查询", "009018052242");
            }
        }

        /// <summary>
        /// PrimaryKeyField
        /// </summary>
        public override string PrimaryKeyField
        {
            get
            {
                // Column that every query below selects first, so each result row is keyed by
                // EM_ID.
                return "EM_ID";
            }
        }
        /// <summary>
        /// 查询当前用户可查看工作范围
        /// </summary>
        /// <param name="conditionField">查询字段</param>
        /// <param name="conditionValue">查询值</param>
        /// <param name="xmlNode">查询节点</param>
        /// <param name="rangs">工作范围</param>
        /// <returns></returns>
        public override System.Data.DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder strb = new StringBuilder();
            StringBuilder strb2 = new StringBuilder();

            //正则获取要查询的字段名
            strb.Append(@" SELECT  HM_EM_OutOfPositionManageUnit.EM_ID ");
            // The base helper appends the extra columns described by xmlNode after EM_ID;
            // conditionField is passed along so the matching column can be included.
            strb = MakeSelectSql(strb, xmlNode, conditionField);
            strb.Append("\n");

            strb2.Append(@" FROM HM_EM_OutOfPositionManageUnit   
						 JOIN ORG_Unit                  ON ORG_Unit.ID = HM_EM_OutOfPositionManageUnit.UnitID   
                         JOIN Wf_biz_InUnActivatedServiceInfo ON Wf_biz_InUnActivatedServiceInfo.ID = HM_EM_OutOfPositionManageUnit.ProcessID
                         JOIN HM_Employees ON HM_Employees.EM_ID = HM_EM_OutOfPositionManageUnit.EM_ID
						 ");
            strb2.Append("\n");

            //获取varcahr类型的表名
            string tableName = "";
            // Besides adding joins for the fields in xmlNode, this returns through tableName the
            // table that MakeConditionSql later uses to qualify the search field, so it must run
            // first.
            strb2 = MakeTableJoinSql(strb2, xmlNode, conditionField, "HM_EM_OutOfPositionManageUnit", out tableName);
            strb2.Append("\n");

            StringBuilder strb3 = new StringBuilder();
            // Fixed filters applied before any user condition: only rows with IsCurStatus=1 whose
            // employee has Status=4.
            strb3.Append(" where HM_EM_OutOfPositionManageUnit.IsCurStatus=1 and HM_Employees.Status=4 ");

            //正则获取搜索框中的条件语句
            strb3 = MakeConditionSql(strb3, conditionField, conditionValue, tableName, conditionParams, strCompare);

            //获取环境工作范围
            int paramCount = rangs.Length;
            // Scope filter: each non-empty range code matches that unit or any descendant whose
            // code starts with the code plus a dot. For example, {"01","01.02"} gives " and
            // ((code='01' or code like '01.%') or (code='01.02' or code like '01.02.%'))".
            if (paramCount > 0)
            {
                string tmpStr = " and (";
                for (int i = 0; i < paramCount; i++)
                {
                    string eachRang = rangs[i];
                    // Null and empty entries are skipped, so they add no OR term.
                    if (eachRang != "" && eachRang != string.Empty && eachRang != null)
                    {
                        // Quotes are doubled because the code is spliced into a SQL string
                        // literal.
                        eachRang = eachRang.Replace("'", "''");
                        // Only the entry at the last index closes the outer parenthesis; earlier
                        // ones end with " or ".
                        if (i == paramCount - 1)
                        {
                            tmpStr = tmpStr + "(ORG_Unit.code ='" + eachRang + "' or ORG_Unit.code like '" + eachRang + ".%'))";
                        }
                        else
                        {
                            tmpStr = tmpStr + " (ORG_Unit.code ='" + eachRang + "' or ORG_Unit.code like '" + eachRang + ".%') or ";
                        }
                    }
                }
                // If the last entry was empty or null, the text ends in " or " or "(". Appending "
                // 1=0)" closes the group with a term that is always false, so {"01",""} still
                // matches unit 01 and {""} matches nothing.
                if (!tmpStr.EndsWith(")"))
                {
                    tmpStr = tmpStr + " 1=0)";
                }
                strb3.Append(tmpStr);
            }
            else
            {
                // An empty rangs array means the user has no work range, so the query is forced to
                // return no rows.
                strb3.Append(" and 1=0 ");
            }
            strSql = strb.ToString() + strb2.ToString() + strb3.ToString();
            strSql += " order by ORG_Unit.ordercode,HM_EM_OutOfPositionManageUnit.EmployeeName";


            DataTable dt;
            // Any database error is swallowed here, and the caller gets an empty table instead of
            // an exception; the other two search methods let errors propagate.
            try
            {
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            }
            catch
            {
                dt = new System.Data.DataTable();
            }
            return dt;
        }
        /// <summary>
        /// 获取最近使用统计和最近使用的数据
        /// </summary>
        /// <param name="conditionSql">统计sql</param>
        /// <param name="xmlNode">节点</param>
        /// <param name="rangs">范围rang</param>
        /// <returns>返回获取的数据datatable</returns>
        public override System.Data.DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";
            StringBuilder strb = new StringBuilder();
            StringBuilder strb2 = new StringBuilder();

            //正则获取要查询的字段名
            strb.Append(@" SELECT  HM_EM_OutOfPositionManageUnit.EM_ID ");
            // An empty conditionField is passed because this lookup has no typed search field,
            // only the recent-use id list.
            strb = MakeSelectSql(strb, xmlNode, "");
            strb.Append("\n");

            strb2.Append(@" FROM HM_EM_OutOfPositionManageUnit   
						 JOIN ORG_Unit                  ON ORG_Unit.ID = HM_EM_OutOfPositionManageUnit.UnitID   
                         JOIN Wf_biz_InUnActivatedServiceInfo ON Wf_biz_InUnActivatedServiceInfo.ID = HM_EM_OutOfPositionManageUnit.ProcessID
                         JOIN HM_Employees ON HM_Employees.EM_ID = HM_EM_OutOfPositionManageUnit.EM_ID
						 ");
            strb2.Append("\n");

            //获取varcahr类型的表名
            strb2 = MakeTableJoinSql(strb2, xmlNode, (string[])null, "HM_EM_OutOfPositionManageUnit");
            strb2.Append("\n");

            StringBuilder strb3 = new StringBuilder();
            strb3.Append(" where  HM_EM_OutOfPositionManageUnit.IsCurStatus=1 AND HM_Employees.Status=4 AND ");
            // conditionSql is placed verbatim inside IN (...), so it must be a subquery or id list
            // that returns EM_ID values. When it is empty, 1=2 makes the result empty, because
            // there are no recent entries to show.
            if (conditionSql != "")
            {
                strb3.Append(" HM_EM_OutOfPositionManageUnit.EM_ID in (" + conditionSql + ")");
            }
            else
            {
                strb3.Append(" 1=2");
            }

            //获取环境工作范围
            int paramCount = rangs.Length;
            if (paramCount > 0)
            {
                string tmpStr = " and (";
                for (int i = 0; i < paramCount; i++)
                {
                    string eachRang = rangs[i];
                    if (eachRang != "" && eachRang != string.Empty && eachRang != null)
                    {
                        eachRang = eachRang.Replace("'", "''");
                        if (i == paramCount - 1)
                        {
                            tmpStr = tmpStr + "(ORG_Unit.code ='" + eachRang + "' or ORG_Unit.code like '" + eachRang + ".%'))";
                        }
                        else
                        {
                            tmpStr = tmpStr + " (ORG_Unit.code ='" + eachRang + "' or ORG_Unit.code like '" + eachRang + ".%') or ";
                        }
                    }
                }
                if (!tmpStr.EndsWith(")"))
                {
                    tmpStr = tmpStr + " 1=0)";
                }
                strb3.Append(tmpStr);
            }
            else
            {
                strb3.Append(" and 1=0 ");
            }
            strSql = strb.ToString() + strb2.ToString() + strb3.ToString();
            strSql += " order by ORG_Unit.ordercode,HM_EM_OutOfPositionManageUnit.EmployeeName";

            DataTable dt;
            // Unlike GetSearchResult, a failing query throws to the caller here.
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }
        /// <summary>
        /// 高级查询
        /// </summary>
        public override System.Data.DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string strSql = "";
            StringBuilder strb = new StringBuilder();
            StringBuilder strb2 = new StringBuilder();

            //正则获取要查询的字段名
            strb.Append(@" SELECT  HM_EM_OutOfPositionManageUnit.EM_ID ");
            // Advanced search passes several fields at once, so the select list and joins cover
            // all of them.
            strb = MakeSelectSql(strb, xmlNode, conditionFields);
            strb.Append("\n");

            strb2.Append(@" FROM HM_EM_OutOfPositionManageUnit   
						 JOIN ORG_Unit                  ON ORG_Unit.ID = HM_EM_OutOfPositionManageUnit.UnitID   
                         JOIN Wf_biz_InUnActivatedServiceInfo ON Wf_biz_InUnActivatedServiceInfo.ID = HM_EM_OutOfPositionManageUnit.ProcessID
                         JOIN HM_Employees ON HM_Employees.EM_ID = HM_EM_OutOfPositionManageUnit.EM_ID
						 ");
            strb2.Append("\n");

            //获取varcahr类型的表名
            strb2 = MakeTableJoinSql(strb2, xmlNode, conditionFields, "HM_EM_OutOfPositionManageUnit");
            strb2.Append("\n");

            StringBuilder strb3 = new StringBuilder();
            strb3.Append(" where HM_EM_OutOfPositionManageUnit.IsCurStatus=1 AND HM_Employees.Status=4 ");

            //正则获取搜索框中的条件语句
            strb3 = MakeConditionSql(strb3, conditionString, conditionParams);

            //获取环境工作范围
            int paramCount = rangs.Length;
            if (paramCount > 0)
            {
                string tmpStr = " and (";
                for (int i = 0; i < paramCount; i++)
                {
                    string eachRang = rangs[i];
                    if (eachRang != "" && eachRang != string.Empty && eachRang != null)
                    {
                        eachRang = eachRang.Replace("'", "''");
                        if (i == paramCount - 1)
                        {
                            tmpStr = tmpStr + "(ORG_Unit.code ='" + eachRang + "' or ORG_Unit.code like '" + eachRang + ".%'))";
                        }
                        else
                        {
                            tmpStr = tmpStr + " (ORG_Unit.code ='" + eachRang + "' or ORG_Unit.code like '" + eachRang + ".%') or ";
                        }
                    }
                }
                if (!tmpStr.EndsWith(")"))
                {
                    tmpStr = tmpStr + " 1=0)";
                }
                strb3.Append(tmpStr);
            }
            else
            {
                strb3.Append(" and 1=0 ");
            }
            strSql = strb.ToString() + strb2.ToString() + strb3.ToString();
            strSql += " order by ORG_Unit.ordercode,HM_EM_OutOfPositionManageUnit.EmployeeName";

            DataTable dt;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUncommitted, out dt);
            return dt;
        }

        public override IF7Manager NewInstance
        {
            get
            {
                // Returns a new provider each time, so callers never share an instance.
                return new F7EmployeeOutOfPosition();
            }
        }
        #endregion
    }
}
