/*
 * Builds the LEFT JOIN part of a report query from an XML list of report fields. MakeTableJoinSql
 * walks each Sort/Variable node and keeps only the fields that are shown or used in advanced
 * filtering. For each kept field it appends a join of the field's table to the header table and,
 * where a reference table is given, a join to that reference table as well. GetAdvConditionFields
 * turns a '~'-separated parameter into the lower-cased "table.field" keys that MakeTableJoinSql
 * matches against. For the hm_employees header, the header-table list from HRMS_TABLES adds a
 * default-singleton condition to joins of those tables. The caller's builder already holds the
 * FROM text and is changed in place.
 */
using System;
using Kingdee.ERP.HRMS.Data;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 报表语句构造者
    /// </summary>
    public class ReportSqlConstructor
    {
        /// <summary>
        /// 创建联表Sql
        /// </summary>
        /// <param name="from"></param>
        /// <param name="xmlNode"></param>
        /// <param name="conditionFields"></param>
        /// <param name="fromTableName"></param>
        /// <returns></returns>
        public StringBuilder MakeTableJoinSql(StringBuilder from, XmlNode xmlNode, string[] conditionFields, string fromTableName)
        {
            // Each Variable node must carry the table, field, fieldName, refTable, refField,
            // showField and checked attributes, because .Value is read directly and a missing one
            // throws NullReferenceException.
            XmlNodeList nodelist = xmlNode.SelectNodes("Sort/Variable");
            bool isbanding = false;
            // dt stays an empty table unless the header is exactly "hm_employees"; that test is
            // case-sensitive, while the later header tests lower-case and trim the name.
            DataTable dt = new DataTable();
            if (fromTableName == "hm_employees")
                dt = GetMutiTable();
            for (int i = 0; i < nodelist.Count; i++)
            {
                string tableName = nodelist[i].Attributes["table"].Value.Trim();
                string fieldId = nodelist[i].Attributes["field"].Value.Trim();
                string fieldName = nodelist[i].Attributes["fieldName"].Value.Trim();
                string refTable = nodelist[i].Attributes["refTable"].Value.Trim();
                string refField = nodelist[i].Attributes["refField"].Value.Trim();
                string refShow = nodelist[i].Attributes["showField"].Value.Trim();
                string refShowed = nodelist[i].Attributes["checked"].Value.Trim();
                string businessTypeID = "";
                if (nodelist[i].Attributes["fBusinessTypeID"] != null && nodelist[i].Attributes["fBusinessTypeID"].Value != string.Empty)
                    businessTypeID = nodelist[i].Attributes["fBusinessTypeID"].Value.Trim().Replace("'", "''");
                string mutistr = GetMutiTableSql(dt, tableName, fromTableName);      //表体的sql
                // The key is lower-cased and trimmed to match the form GetAdvConditionFields
                // produces: table "HM_Employees" and field " Name" give "hm_employees.name".
                string conditionFieldId = tableName.ToLower().Trim() + "." + fieldId.ToLower().Trim();
                //判断是否为条件筛选字段
                isbanding = false;
                if (conditionFields != null)
                {
                    for (int j = 0; j < conditionFields.Length; j++)
                    {
                        if (conditionFieldId == conditionFields[j].ToLower().Trim())
                        {
                            isbanding = true;
                            break;
                        }
                    }
                }
                // A field that is neither checked for display nor a filter field adds no join at
                // all.
                if (refShowed.ToLower().Trim() == "true" || isbanding)	//refShowed.ToLower().Trim()=="true"  isbanding   被选择显示、被绑定引用 
                {
                    if (refTable != "" && refField != "" && refShow != "")	//存在linktable
                    {
                        // Presence is tested by a case-insensitive substring search over the whole
                        // FROM text built so far; the refTable checks below use a case-sensitive
                        // search.
                        if (from.ToString().ToUpper().IndexOf(tableName.ToUpper()) != -1)
                        {
                            if (from.ToString().IndexOf(refTable) == -1)
                            {
                                // For HR_BASE_PUBLICCODE with a business type, the join is
                                // narrowed to rows of that category.
                                if (businessTypeID != string.Empty && refTable.ToUpper() == "HR_BASE_PUBLICCODE")
                                {
                                    from.Append(@"LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = " + tableName + "." + fieldId + " And " + refTable + ".FCategoryTypeID = '" + businessTypeID + "'");
                                }
                                else
                                {
                                    from.Append(@"LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = " + tableName + "." + fieldId + " ");
                                    from.Append("\n");
                                }
                            }
                        }
                        else
                        {
                            // The field's table is not joined yet, so it is first joined to the
                            // header by a key that depends on the header: PositionID for
                            // org_position, UnitID for org_unit, EM_ID otherwise. mutistr is added
                            // to the ON clause.
                            if (fromTableName.ToLower().Trim() == "org_position")		//岗位单据头
                                from.Append(@"LEFT JOIN " + tableName + " ON " + tableName + ".PositionID = " + fromTableName + ".ID " + mutistr);
                            else if (fromTableName.ToLower().Trim() == "org_unit")			//部门单据头
                                from.Append(@"LEFT JOIN " + tableName + " ON " + tableName + ".UnitID = " + fromTableName + ".ID " + mutistr);
                            else
                                from.Append(@"LEFT JOIN " + tableName + " ON " + tableName + ".EM_ID = " + fromTableName + ".EM_ID " + mutistr);
                            from.Append("\n");
                            // The reference join is added only after the owning table is joined,
                            // because its ON clause refers to tableName.fieldId.
                            if (from.ToString().IndexOf(refTable) == -1)
                            {
                                if (businessTypeID != string.Empty && refTable.ToUpper() == "HR_BASE_PUBLICCODE")
                                {
                                    from.Append(@"LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = " + tableName + "." + fieldId + " And " + refTable + ".FCategoryTypeID = '" + businessTypeID + "'");
                                }
                                else
                                {
                                    from.Append(@"LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = " + tableName + "." + fieldId + " ");
                                    from.Append("\n");
                                }
                            }
                        }
                    }
                    else	//不存在linktable
                    {
                        // Without a reference table, only the field's own table is joined, and
                        // only if it is absent. For headers other than the three listed, the
                        // continue skips both the join and the newline.
                        if (from.ToString().IndexOf(tableName) == -1)
                        {
                            if (fromTableName.ToLower().Trim() == "hm_employees")			//职员单据头
                            {
                                from.Append(@"LEFT JOIN " + tableName + " ON " + tableName + ".EM_ID = " + fromTableName + ".EM_ID ");
                            }
                            else if (fromTableName.ToLower().Trim() == "org_position")		//岗位单据头
                            {
                                from.Append(@"LEFT JOIN " + tableName + " ON " + tableName + ".PositionID = " + fromTableName + ".ID ");
                            }
                            else if (fromTableName.ToLower().Trim() == "org_unit")			//部门单据头
                            {
                                from.Append(@"LEFT JOIN " + tableName + " ON " + tableName + ".UnitID = " + fromTableName + ".ID ");
                            }
                            else
                            {
                                continue;
                            }
                            from.Append("\n");
                        }
                    }
                }
            }
            // Returns the same builder instance the caller passed in.
            return from;
        }

        /// <summary>
        /// 获取表示单据表头表头的表（必须为职员单据头、部门单据头、岗位单据头、合同单据头、基础资料）
        /// </summary>
        /// <returns></returns>
        private DataTable GetMutiTable()
        {
            DataTable dt;
            string sql = @"
					SELECT Sys_table_name FROM HRMS_TABLES WHERE TABLETYPE=2
					";
            // Reads the names of header tables (TABLETYPE=2) under read-uncommitted isolation;
            // GetMutiTableSql compares against the first column.
            DbUtils.RunSelectCommand(sql, Isolation.ReadUnCommitted, out dt);
            return dt;
        }

        /// <summary>
        /// 获取表示单据表体的字符串
        /// </summary>
        /// <param name="mutiTable">当前查询功能中所有单据头的列表</param>
        /// <param name="tableName">表名</param>
        /// <param name="fromTableName">当前查询功能的单据头</param>
        /// <returns></returns>
        private string GetMutiTableSql(DataTable mutiTable, string tableName, string fromTableName)
        {
            StringBuilder sql = new StringBuilder();
            int count = 0;
            tableName = tableName.ToLower();
            count = mutiTable.Rows.Count;
            // Only for the hm_employees header and only when tableName is one of the listed header
            // tables. A listed "HM_Edu" yields " AND hm_edu.IsDefaultSingletonValue =1 ", which is
            // appended to that table's ON clause; otherwise "" is returned.
            if (fromTableName == "hm_employees" && mutiTable != null && count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (mutiTable.Rows[i][0].ToString().ToLower() == tableName)
                    {
                        sql.Append(" AND " + tableName + ".IsDefaultSingletonValue =1 ");
                        break;
                    }
                }
            }
            return sql.ToString();
        }
        /// <summary>
        /// 获取高级筛选中作为参数传入的高级筛选字段
        /// </summary>
        /// <returns></returns>
        public string[] GetAdvConditionFields(string strParam)
        {
            // A null or empty parameter returns null, which MakeTableJoinSql treats as having no
            // filter fields.
            if (strParam != "" && strParam != string.Empty && strParam != null)
            {
                // Each '~' item is comma-separated, with the table at index 1 and the field at
                // index 2. "x,HM_Employees,Name~" gives ["hm_employees.name", ""], so a trailing
                // '~' leaves an empty key. An item with fewer than three parts throws
                // IndexOutOfRangeException.
                string[] items = strParam.Split('~');
                string[] conditionFields = new string[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    conditionFields[i] = string.Empty;
                    if (items[i] != "" && items[i] != string.Empty && items[i] != null)
                    {
                        string[] item = items[i].Split(',');
                        conditionFields[i] = item[1].ToLower().Trim() + "." + item[2].ToLower().Trim();
                    }
                }
                return conditionFields;
            }
            return null;
        }
    }
}
