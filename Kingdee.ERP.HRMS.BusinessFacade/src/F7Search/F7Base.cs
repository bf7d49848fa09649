using System;
using System.Data;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
    /// F7基类
	/// </summary>
	public abstract class F7Base:IF7Manager
	{
        /// <summary>
        /// Protected, so only derived F7 classes create instances.
        /// </summary>
        protected F7Base()
		{
		}

        #region 抽象属性
        /// <summary>
        /// 获取实例
        /// </summary>
        public abstract IF7Manager NewInstance { get;}

        /// <summary>
        /// 获取F7类型
        /// </summary>
        public abstract string Type { get;}

        /// <summary>
        /// 获取F7名称
        /// </summary>
        public abstract string Name { get;}

        /// <summary>
        /// 主键字段
        /// </summary>
        public abstract string PrimaryKeyField { get;}
        #endregion
        #region 获取F7共有的方法

		/// <summary>
        /// 获取查询结果
		/// </summary>
		public abstract DataTable GetSearchResult(string conditionField,
                                                  string conditionValue,
                                                  XmlNode xmlNode,
                                                  string[] rangs,
                                                  string conditionParams,
                                                  string strCompare);

        /// <summary>
        /// 获取查询结果
        /// </summary>
        public abstract DataTable GetLastSearchResult(string conditionSql,
                                                      XmlNode xmlNode,
                                                      string[] rangs);

        /// <summary>
        /// 获取高级查询
        /// </summary>
        public abstract DataTable GetAdvSearchResult(string[] conditionFields,
                                                     string conditionString,
                                                     XmlNode xmlNode,
                                                     string[] rangs,
                                                     string conditionParams);

        /// <summary>
        /// 构建SELETCT 语句块，根据变量表和定制值
        /// </summary>
        /// <param name="select">Select语句块，为空则新建</param>
        /// <param name="xmlNode">模型XML节点</param>
        /// <param name="conditionField">条件字段•</param>
        /// <returns></returns>
        public virtual StringBuilder MakeSelectSql(StringBuilder select, XmlNode xmlNode, string conditionField)
        {
            // Every Variable node must carry all nine attributes read below; a missing one makes
            // the Attributes indexer return null, and reading .Value then throws
            // NullReferenceException.
            XmlNodeList nodeList = xmlNode.SelectNodes("Project/Variable");

            for (int i = 0; i < nodeList.Count; i++)
            {
                string tableName = nodeList[i].Attributes["table"].Value.Trim();
                string fieldName = nodeList[i].Attributes["field"].Value.Trim();
                string fieldAlias = nodeList[i].Attributes["fieldName"].Value.Trim();
                string fieldAlias1 = nodeList[i].Attributes["showName"].Value.Trim();
                string valueType = nodeList[i].Attributes["valueType"].Value.Trim();
                string refTable = nodeList[i].Attributes["refTable"].Value.Trim();
                string refField = nodeList[i].Attributes["refField"].Value.Trim();
                string showField = nodeList[i].Attributes["showField"].Value.Trim();
                string check = nodeList[i].Attributes["checked"].Value.Trim();

                // The lowercase table.field key, for example table "T" and field "Code" giving
                // "t.code", is compared with the trimmed, lowercased condition field and searched
                // for in the text already built.
                string fullField = tableName.ToLower().Trim() + "." + fieldName.ToLower().Trim();
                // conditionField must not be null, because it is lowercased for the comparison;
                // the condition field is added even when the variable is unchecked, so the query
                // can filter on it.
                if (check.ToLower().Trim() == "true" || fullField == conditionField.ToLower().Trim())
                {
                    // The search here is case-sensitive against the existing text, while fullField
                    // is lowercase, so a column written with capitals earlier in select is not
                    // seen as present; the array overload lowercases both sides instead.
                    if (select.ToString().IndexOf(fullField) == -1)
                    {
                        // A variable with no reference table shows its own column; one with a
                        // reference table shows that table's display field, which relies on the
                        // matching LEFT JOIN from MakeTableJoinSql.
                        if (refTable == "")
                        {
                            if (valueType.ToLower().Trim() == "datetime")
                            {
                                // Builds a year-month-day string by casting each part to varchar,
                                // with no zero padding, so month 3 and day 5 become "3" and "5" in
                                // the result.
                                select.Append(", Cast(Year(" +
                                               fullField +
                                               " ) as varchar(4)) + '-' + Cast(Month(" +
                                               fullField +
                                               ") as varchar(2)) + '-' +  Cast(day(" +
                                               fullField +
                                               ") as varchar(2)) AS [" + fieldAlias + "]");
                            }
                            else if (valueType.ToLower().Trim() == "bit")
                            {
                                //用来兼容以前用c#语句写的拼接，因为解析枚举的略微不同，所以，统一改成这样。
                                select.Append(", CASE " + fullField + " WHEN  0 THEN '"+HRResource.GetResource("否","009004027316")+"' WHEN 1 THEN '"+HRResource.GetResource("是","009004027315")+"' ELSE '' END AS [" + fieldAlias + "]");
                            }
                            else
                            {
                                // Each fragment starts with ", ", so the caller's select must
                                // already hold at least one column before these are appended.
                                select.Append(", " + fullField + " AS [" + fieldAlias + "]");
                            }
                        }
                        else
                        {
                            // Only the alias comes from the variable here; the column is
                            // refTable.showField, which the condition field also resolves to
                            // through refConditionField.
                            select.Append(", " + refTable + "." + showField + " AS [" + fieldAlias + "]");
                        }
                    }
                }
            }
            // The same builder that was passed in is returned, now extended.
            return select;
        }

        /// <summary>
        /// 构建SELETCT 语句块，根据变量表和定制值
        /// </summary>
        /// <param name="select">Select语句块，为空则新建</param>
        /// <param name="xmlNode">模型XML节点</param>
        /// <param name="conditionFields">条件字段</param>
        /// <returns></returns>
        public virtual StringBuilder MakeSelectSql(StringBuilder select, XmlNode xmlNode, string[] conditionFields)
        {
            // Same rules as the single-field overload, except that a variable counts as a
            // condition when it matches any entry of conditionFields.
            XmlNodeList nodeList = xmlNode.SelectNodes("Project/Variable");
            bool isCondition = false;
            for (int i = 0; i < nodeList.Count; i++)
            {
                string tableName = nodeList[i].Attributes["table"].Value.Trim();
                string fieldName = nodeList[i].Attributes["field"].Value.Trim();
                string fieldAlias = nodeList[i].Attributes["fieldName"].Value.Trim();
                string fieldAlias1 = nodeList[i].Attributes["showName"].Value.Trim();
                string valueType = nodeList[i].Attributes["valueType"].Value.Trim();
                string refTable = nodeList[i].Attributes["refTable"].Value.Trim();
                string refField = nodeList[i].Attributes["refField"].Value.Trim();
                string showField = nodeList[i].Attributes["showField"].Value.Trim();
                string check = nodeList[i].Attributes["checked"].Value.Trim();

                string fullField = tableName.ToLower().Trim() + "." + fieldName.ToLower().Trim();
                // Reset for each variable so that a match on an earlier variable does not carry
                // over to this one.
                isCondition = false;
                // A null array means that only variables marked checked are selected.
                if (conditionFields != null)
                {
                    for (int j = 0; j < conditionFields.Length; j++)
                    {
                        // Each entry is trimmed and lowercased before comparison, so entries must
                        // not be null.
                        if (fullField == conditionFields[j].ToLower().Trim())
                        {
                            isCondition = true;
                            break;
                        }
                    }
                }

                if (check.ToLower().Trim() == "true" || isCondition)
                {
                    // Both sides are lowercased here, so a column already written in any letter
                    // case counts as present.
                    if (select.ToString().ToLower().IndexOf(fullField.ToLower()) == -1)
                    {
                        if (refTable == "")
                        {
                            if (valueType.ToLower().Trim() == "datetime")
                            {
                                select.Append(", Cast(Year(" +
                                               fullField +
                                               " ) as varchar(4)) + '-' + Cast(Month(" +
                                               fullField +
                                               ") as varchar(2)) + '-' +  Cast(day(" +
                                               fullField +
                                               ") as varchar(2)) AS [" + fieldAlias + "]");
                            }
                            else if (valueType.ToLower().Trim() == "bit")
                            {
                                //用来兼容以前用c#语句写的拼接，因为解析枚举的略微不同，所以，统一改成这样。
                                select.Append(", CASE " + fullField + " WHEN  0 THEN '" + HRResource.GetResource("否","009004027316") + "' WHEN 1 THEN '" + HRResource.GetResource("是","009004027315") + "' ELSE '' END AS [" + fieldAlias + "]");
                            }
                            else
                            {
                                select.Append(", " + fullField + " AS [" + fieldAlias + "]");
                            }
                        }
                        else
                        {
                            select.Append(", " + refTable + "." + showField + " AS [" + fieldAlias + "]");
                        }
                    }
                }
            }
            return select;
        }

        /// <summary>
        /// 构建FROM JOIN语句块，根据字段对应表
        /// </summary>
        public virtual StringBuilder MakeTableJoinSql(StringBuilder from, XmlNode xmlNode, string conditionField, string fromTableName, out string refConditionField)
        {
            // refConditionField is cleared first, so it stays empty unless the condition field
            // turns out to be a reference variable.
            XmlNodeList nodeList = xmlNode.SelectNodes("Project/Variable");
            refConditionField = "";
            //查找多数据集的表，hm_employees需要特殊处理
            DataTable mutiData = new DataTable();
            // The comparison is exact and case-sensitive; for any other from table mutiData stays
            // an empty table, and GetMutiTableSql then returns an empty string for every variable.
            if (fromTableName == "hm_employees")
            {
                mutiData = GetMutiTable();
            }
            for (int i = 0; i < nodeList.Count; i++)
            {
                string tableName = nodeList[i].Attributes["table"].Value.Trim();
                string fieldName = nodeList[i].Attributes["field"].Value.Trim();
                string fieldAlias = nodeList[i].Attributes["fieldName"].Value.Trim();
                string fieldAlias1 = nodeList[i].Attributes["showName"].Value.Trim();
                string valueType = nodeList[i].Attributes["valueType"].Value.Trim();
                string refTable = nodeList[i].Attributes["refTable"].Value.Trim();
                string refField = nodeList[i].Attributes["refField"].Value.Trim();
                string showField = nodeList[i].Attributes["showField"].Value.Trim();
                string check = nodeList[i].Attributes["checked"].Value.Trim();
                // Empty unless the node carries a non-empty fBusinessTypeID attribute, which
                // limits public-code joins to one category.
                string fBusinessTypeID = "";
                //判断是否有业务类型
                if (nodeList[i].Attributes["fBusinessTypeID"] != null && nodeList[i].Attributes["fBusinessTypeID"].Value != string.Empty)
                {
                    fBusinessTypeID = nodeList[i].Attributes["fBusinessTypeID"].Value.Trim();
                }
                // Worked out for each variable, but appended only to the first join of a table in
                // the reference branch below.
                string multiTableSql = GetMutiTableSql(mutiData, tableName,fromTableName);
                string fullField = tableName.ToLower().Trim() + "." + fieldName.ToLower().Trim();
                //找到关联引用字段
                if (check.ToLower().Trim() == "true" || fullField == conditionField.ToLower().Trim())
                {
                    // A variable is treated as a reference only when refTable, refField and
                    // showField are all non-empty; otherwise it falls to the plain join branch.
                    if (refTable != "" && refField != "" && showField != "")
                    {
                        // When the condition field is a reference column, the filter must run on
                        // the joined display column, so " refTable.showField " is handed back for
                        // MakeConditionSql to use in its place.
                        if (fullField == conditionField.ToLower().Trim())
                        {
                            refConditionField = " " + refTable + "." + showField + " ";
                        }

                        //判断是否为修改的情况
                        if (from.ToString().ToUpper().IndexOf(" " + tableName.ToUpper() + " ") != -1)
                        {
                            // This check on refTable is case-sensitive, unlike the uppercase check
                            // on tableName above.
                            if (from.ToString().IndexOf(" " + refTable + " ") == -1)//过滤掉重复添加的
                            {
                                // Joins to the public code table also filter on FCategoryTypeID so
                                // that only codes of the variable's business type match.
                                if (fBusinessTypeID != string.Empty && refTable.ToUpper() == "HR_BASE_PUBLICCODE")
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " And " + refTable + ".FCategoryTypeID = '" + fBusinessTypeID + "'");
                                }
                                else
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " ");
                                    from.Append("\n");
                                }
                            }
                        }

                        else//第一次进来的情况
                        {
                            // The join key depends on the from table: org_position joins on
                            // PositionID = org_position.ID, org_unit joins on UnitID =
                            // org_unit.ID, and anything else, hm_employees included, joins on
                            // EM_ID; for example fromTableName "org_unit" and table T give "LEFT
                            // JOIN T ON T.UnitID = org_unit.ID ".
                            string joinField = fromTableName.ToLower().Trim() == "org_position" ? ".PositionID = " + fromTableName + ".ID "
                                             : fromTableName.ToLower().Trim() == "org_unit" ? ".UnitID = " + fromTableName + ".ID "
                                             : ".EM_ID = " + fromTableName + ".EM_ID ";
                            // The variable's own table has to be joined before its reference
                            // table, because the reference join's ON clause names
                            // tableName.fieldName.
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + joinField + multiTableSql);
                            from.Append("\n");
                            // Searched again after the table join was appended, so a reference
                            // table already present in the text is not joined a second time.
                            if (from.ToString().IndexOf(" " + refTable + " ") == -1)//过滤掉重复添加的
                            {
                                if (fBusinessTypeID != string.Empty && refTable.ToUpper() == "HR_BASE_PUBLICCODE")
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " And " + refTable + ".FCategoryTypeID = '" + fBusinessTypeID + "'");
                                }
                                else
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " ");
                                    from.Append("\n");
                                }
                            }
                        }
                    }

                    else if (from.ToString().ToUpper().IndexOf(" " + tableName.ToUpper() + " ") == -1)
                    {
                        // A plain variable's table is joined only when the from table is one of
                        // the three known ones; any other from table leaves the join to the
                        // caller.
                        if (fromTableName.ToLower().Trim() == "hm_employees")
                        {
                            //这里可以内外嵌套，因为hmEmployees基本是最主体的，hmEmployees与其他表应该是左关联的
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + ".EM_ID = " + fromTableName + ".EM_ID ");
                        }
                        else if (fromTableName.ToLower().Trim() == "org_position")
                        {
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + ".PositionID = " + fromTableName + ".ID ");
                        }
                        else if (fromTableName.ToLower().Trim() == "org_unit")
                        {
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + ".UnitID = " + fromTableName + ".ID ");
                        }
                        else
                        {
                            // Skips the newline as well, so nothing at all is appended for this
                            // variable.
                            continue;
                        }

                        from.Append("\n");
                    }
                }
            }

            // refConditionField has been set by now if the condition field was a reference
            // variable.
            return from;
        }

        /// <summary>
        /// Same join rules as the single-field overload, but it matches any entry of
        /// conditionFields and has no out parameter, so a reference condition's display column is
        /// not reported back to the caller.
        /// </summary>
        public virtual StringBuilder MakeTableJoinSql(StringBuilder from, XmlNode xmlNode, string[] conditionFields, string fromTableName)
        {
            XmlNodeList nodeList = xmlNode.SelectNodes("Project/Variable");
            bool isCondition = false;
            //查找多数据集的表，hm_employees需要特殊处理
            DataTable mutiData = new DataTable();
            // As in the other overload, only the exact lowercase name hm_employees loads the
            // multi-dataset list.
            if (fromTableName == "hm_employees")
            {
                mutiData = GetMutiTable();
            }
            for (int i = 0; i < nodeList.Count; i++)
            {
                string tableName = nodeList[i].Attributes["table"].Value.Trim();
                string fieldName = nodeList[i].Attributes["field"].Value.Trim();
                string fieldAlias = nodeList[i].Attributes["fieldName"].Value.Trim();
                string fieldAlias1 = nodeList[i].Attributes["showName"].Value.Trim();
                string valueType = nodeList[i].Attributes["valueType"].Value.Trim();
                string refTable = nodeList[i].Attributes["refTable"].Value.Trim();
                string refField = nodeList[i].Attributes["refField"].Value.Trim();
                string showField = nodeList[i].Attributes["showField"].Value.Trim();
                string check = nodeList[i].Attributes["checked"].Value.Trim();
                string fBusinessTypeID = "";
                //判断是否有业务类型
                if (nodeList[i].Attributes["fBusinessTypeID"] != null && nodeList[i].Attributes["fBusinessTypeID"].Value != string.Empty)
                {
                    fBusinessTypeID = nodeList[i].Attributes["fBusinessTypeID"].Value.Trim();
                }
                // Used only when the table is joined for the first time in the reference branch.
                string multiTableSql = GetMutiTableSql(mutiData, tableName, fromTableName);
                string fullField = tableName.ToLower().Trim() + "." + fieldName.ToLower().Trim();
                // Cleared for each variable; a null conditionFields leaves only checked variables
                // in play.
                isCondition = false;
                if (conditionFields != null)
                {
                    for (int j = 0; j < conditionFields.Length; j++)
                    {
                        if (fullField == conditionFields[j].ToLower().Trim())
                        {
                            isCondition = true;
                            break;
                        }
                    }
                }

                // Checked variables and condition variables get joins; all other variables are
                // passed over.
                if (check.ToLower().Trim() == "true" || isCondition)
                {

                    if (refTable != "" && refField != "" && showField != "")
                    {
                        //判断是否为修改的情况
                        if (from.ToString().ToUpper().IndexOf(" " + tableName.ToUpper() + " ") != -1)
                        {
                            if (from.ToString().IndexOf(" " + refTable + " ") == -1)//过滤掉重复添加的
                            {
                                if (fBusinessTypeID != string.Empty && refTable.ToUpper() == "HR_BASE_PUBLICCODE")
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " And " + refTable + ".FCategoryTypeID = '" + fBusinessTypeID + "'");
                                }
                                else
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " ");
                                    from.Append("\n");
                                }
                            }
                        }

                        else//第一次进来的情况
                        {
                            // Same key choice as the other overload: PositionID for org_position,
                            // UnitID for org_unit, otherwise EM_ID.
                            string joinField = fromTableName.ToLower().Trim() == "org_position" ? ".PositionID = " + fromTableName + ".ID "
                                             : fromTableName.ToLower().Trim() == "org_unit" ? ".UnitID = " + fromTableName + ".ID "
                                             : ".EM_ID = " + fromTableName + ".EM_ID ";
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + joinField + multiTableSql);
                            from.Append("\n");
                            if (from.ToString().IndexOf(" " + refTable + " ") == -1)//过滤掉重复添加的
                            {
                                if (fBusinessTypeID != string.Empty && refTable.ToUpper() == "HR_BASE_PUBLICCODE")
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " And " + refTable + ".FCategoryTypeID = '" + fBusinessTypeID + "'");
                                }
                                else
                                {
                                    from.Append("LEFT JOIN " + refTable + " ON " + refTable + "." + refField + " = "
                                                + tableName + "." + fieldName + " ");
                                    from.Append("\n");
                                }
                            }
                        }
                    }

                    else if (from.ToString().ToLower().IndexOf(" " + tableName.ToLower() + " ") == -1)
                    {
                        // Plain variables only; as above, an unknown from table leads to continue,
                        // with no join and no newline.
                        if (fromTableName.ToLower().Trim() == "hm_employees")
                        {
                            //这里可以内外嵌套，因为hmEmployees基本是最主体的，hmEmployees与其他表应该是左关联的
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + ".EM_ID = " + fromTableName + ".EM_ID ");
                        }
                        else if (fromTableName.ToLower().Trim() == "org_position")
                        {
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + ".PositionID = " + fromTableName + ".ID ");
                        }
                        else if (fromTableName.ToLower().Trim() == "org_unit")
                        {
                            from.Append("LEFT JOIN " + tableName + " ON " + tableName + ".UnitID = " + fromTableName + ".ID ");
                        }
                        else
                        {
                            continue;
                        }
                        from.Append("\n");
                    }
                }
            }
            return from;
        }

        /// <summary>
        /// 获取所有多数据集表
        /// </summary>
        /// <returns></returns>
        private DataTable GetMutiTable()
        {
            // Reads the table names whose TABLETYPE is 2; the first column of the result is what
            // GetMutiTableSql compares against.
            string sSql = @"
					SELECT Sys_table_name FROM HRMS_TABLES WHERE TABLETYPE=2
					";
            DataTable mutiData = new DataTable();
            // The result comes back through the out parameter; the empty table created above is
            // only its initial value.
            DbUtils.RunSelectCommand(sSql, Isolation.Default, out mutiData);
            return mutiData;
        }

        /// <summary>
        /// 多数据集特殊处理语句，在启用实体值中加入默认实体值条件
        /// </summary>
        /// <param name="mutiTable">多数据集表名集合</param>
        /// <param name="tableName">当前表名</param>
        /// <param name="fromTableName">FormTable表名</param>
        /// <returns></returns>
        private string GetMutiTableSql(DataTable mutiTable, string tableName, string fromTableName)
        {
            StringBuilder result = new StringBuilder();
            object mutiname = new object();
            int count = 0;
            // Lowercased so that it matches the lowercased names from the first column regardless
            // of letter case.
            tableName = tableName.ToLower();
            // Rows is read before the null test, so callers must pass a non-null table, as both
            // join builders do.
            count = mutiTable.Rows.Count;
            //当不为hm_employees时，不需要再特殊处理
            if (fromTableName == "hm_employees" && mutiTable != null && count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (mutiTable.Rows[i][0].ToString().ToLower() == tableName)
                    {
                        // For a listed table T this yields " AND T.IsDefaultSingletonValue =1 ",
                        // which keeps only the default row of that table so one employee does not
                        // produce several rows; the loop stops at the first match.
                        result.Append(" AND " + tableName + ".IsDefaultSingletonValue =1 ");
                        break;
                    }
                }
            }
            // Empty when no rule applies, so appending it after the join key changes nothing.
            return result.ToString();
        }

        /// <summary>
        /// 构建WHERE条件语句块，根据输入的条件
        /// </summary>
        /// <param name="where"></param>
        /// <param name="conditionField"></param>
        /// <param name="conditionValue"></param>
        /// <param name="refConditionField"></param>
        /// <returns></returns>
        public virtual StringBuilder MakeConditionSql(StringBuilder where, string conditionField, string conditionValue, string refConditionField, string conditionParams, string strCompare)
        {
            // Nothing is added for an empty field, an empty value, "@void" or "." (the key an
            // empty table and an empty field produce), but conditionParams below is still
            // appended.
            if (conditionField != "" && conditionValue != "" && conditionField != "@void" && conditionField != ".")
            {
                // The reference display column found by MakeTableJoinSql replaces the raw field,
                // so the search runs on what the user sees.
                if (refConditionField != "")
                {
                    conditionField = refConditionField;
                }
                if (conditionValue != null)
                {
                    // Single quotes are doubled so that the value stays inside the SQL string
                    // literal, for example O'Neil becomes O''Neil.
                    conditionValue = conditionValue.Replace("'", "''");
                }
                // For entry and due date fields a value that parses as a date becomes an exact
                // match in the current culture's short date format; any other text falls back to a
                // contains LIKE.
                if ((conditionField.ToLower().IndexOf("enterdate") != -1) || (conditionField.ToLower().IndexOf("induedate") != -1))
                {
                    try
                    {
                        where.Append(" and " + conditionField + " = '" + DateTime.Parse(conditionValue.Trim()).ToShortDateString() + "' ");
                    }
                    catch
                    {
                        where.Append(" and " + conditionField + " like '%" + conditionValue.Trim() + "%' ");
                    }
                }
                else if (strCompare.ToString().ToUpper() == "IN")
                {
                        // Comma, semicolon and their full-width forms all become "','", so "A,B;C"
                        // ends up as IN ('A','B','C'); a joined list of several values fails to
                        // parse as a date and takes the catch branch.
                        conditionValue = conditionValue.Replace(",", "','")
                            .Replace(";", "','")
                            .Replace("，", "','")
                            .Replace("；", "','");
                        try
                        {
                            where.Append(" and " + conditionField + " IN ('" + DateTime.Parse(conditionValue.Trim()).ToShortDateString() + "')");
                        }
                        catch
                        {
                            where.Append(" and " + conditionField + " IN ('" + conditionValue.Trim() + "')");
                            
                        }
                    
                }
                else if (strCompare.ToString().ToUpper() == "BLIKE")
                {
                    // All separators are turned into ASCII commas and the value is split; each
                    // piece becomes an exact date match when it parses and a contains LIKE when it
                    // does not, joined by OR inside one pair of parentheses, so "ab；cd" gives (f
                    // LIKE '%ab%' OR f LIKE '%cd%' ).
                    conditionValue = conditionValue.Replace(",", ",")
                        .Replace(";", ",")
                        .Replace("，", ",")
                        .Replace("；", ",");
                    string[] list = conditionValue.Split(',');
                    where.Append(" and (");
                    for (int conditionValueIndex = 0; conditionValueIndex < list.Length; conditionValueIndex++)
                    {
                        try
                        {
                            // The first piece has no leading OR; an empty piece, as in "a,,",
                            // becomes LIKE '%%'.
                            if (conditionValueIndex == 0)
                            {
                                where.Append( conditionField + " = '" + DateTime.Parse(list[conditionValueIndex].Trim()).ToShortDateString() + "'");
                            }
                            else
                            {
                                where.Append(" OR " + conditionField + " = '" + DateTime.Parse(list[conditionValueIndex].Trim()).ToShortDateString() + "'");
                            }
                        }
                        catch
                        {
                            if (conditionValueIndex == 0)
                            {
                                where.Append( conditionField + " LIKE '%" + list[conditionValueIndex].Trim() + "%' ");
                            }
                            else
                            {
                                where.Append(" OR " + conditionField + " LIKE '%" + list[conditionValueIndex].Trim() + "%' ");
                            }
                        }
                    }
                    where.Append(")");
                }
                else
                {

                    // DateTime.Parse runs while the string is being built, before Append is
                    // called, so a value that is not a date adds nothing here and control moves to
                    // the catch branch.
                    try
                    {
                        //判断查询时间时where子句的生成
                        if (conditionField.ToLower().Trim().IndexOf("hr_base_item.fnumber") != -1)
                        {
                            where.Append(" and ((" + conditionField + " like '" + conditionValue.Trim() +
                                         "%') OR ( " + conditionField + " = '" + DateTime.Parse(
                                         conditionValue.Trim()).ToShortDateString() + "') ) ");
                        }
                        else
                        {
                            where.Append(" and ((" + conditionField + " like '%" + conditionValue.Trim() +
                                         "%') OR ( " + conditionField + " = '" + DateTime.Parse(
                                         conditionValue.Trim()).ToShortDateString() + "') ) ");
                        }
                    }
                    catch
                    {
                        //判断查询职位、职务（编码）时where子句的生成
                        //如果该职位编码与父级编码相同（如：10001和10001.1），需从查询条件中剔除该编码
                        if (conditionField.ToLower().Trim().IndexOf("hr_base_item.fnumber") != -1)
                        {
                            where.Append(" and " + conditionField + " like '" + conditionValue.Trim() + "%' ");
                        }
                        else if (conditionField.ToLower().Trim().IndexOf("hi.fnumber") != -1)
                        {
                            //联动层级项目：fnumber为带点的字符串，需要反过来查找个体而不是模糊查询
                            where.Append(" and (" + conditionField + "='" + conditionValue.Trim() + "' OR " +
                                         conditionField + " like '" + conditionValue.Trim() + ".%' )");
                        }
                        else
                        {
                            where.Append(" and " + conditionField + " like '%" + conditionValue.Trim() + "%' ");
                        }
                    }
                }
            }
            // Appended as given, after " and ", whether or not a field condition was added.
            if (conditionParams != "")
            {
                where.Append(" and " + conditionParams);
            }
            // Every fragment begins with " and ", so the where builder must already hold a WHERE
            // clause with at least one predicate.
            return where;
        }

        /// <summary>
        /// 构建预定义查询语句
        /// </summary>
        /// <param name="where"></param>
        /// <param name="conditionString"></param>
        /// <param name="conditionParams"></param>
        /// <returns></returns>
        public virtual StringBuilder MakeConditionSql(StringBuilder where, string conditionString, string conditionParams)
        {
            // Each part is wrapped in parentheses, so an OR inside conditionString or
            // conditionParams stays grouped and cannot widen the rest of the WHERE clause.
            if (conditionString != "")
            {
                where.Append(" and (" + conditionString + ")");

            }
            if (conditionParams != "")
            {
                where.Append(" and (" + conditionParams + ")");
            }

            // As with the other overload, the leading " and " needs an existing predicate in
            // where.
            return where;
        }
        #endregion
    }
}
