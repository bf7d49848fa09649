/*
 * Turns a saved filter scheme row into a ParseFiltrate. Comma-separated condition groups become
 * FiltrateColoumn objects and then a SQL WHERE fragment. '~'-separated sort and column entries
 * become SortData and ProjectData lists, and the XML content field is handed to XmlSchemaBuild.
 * GetDefaultFiltrate and GetFiltrate fetch scheme rows through an IConditionOfSelect remoting
 * proxy and pass them to GetParseFiltrate, which runs each parser and then the SQL builder that
 * reads the parser's result. GetSimpleParseFiltrate does the same for conditions, sorts and
 * columns, but keeps no raw text and skips the XML content. Every method is static and no state is
 * shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using Kingdee.K3.HR.BusinessFacade.Interface;
using System.Data;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.Common;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// Holds only static helpers. Each method works from its arguments or from a fresh service
    /// proxy, so the public methods can be called in any order.
    /// </summary>
    public class ParseDataRow
    {
        /// <summary>
        /// 获取过滤列
        /// </summary>
        /// <param name="strfiltrateData"></param>
        public static FiltrateColoumnsCol GetfiltrateDataColoumnsCol(string strfiltrateData)
        {
            // Reads the condition text as a flat comma list in which each condition takes exactly
            // 14 slots: 0 left bracket, 1 source table, 2 field, 3 field name, 4 value type, 5
            // operator, 7 passed value, 8 compare value, 9 reference table, 10 display member, 11
            // right bracket, 12 logic operator, 13 reference alias. Slot 6 is not read.
            FiltrateColoumnsCol filtrateDatas = new FiltrateColoumnsCol();
            int i = 0;
            string[] strOutEmployeeSetDatas = strfiltrateData.Split(new char[] { ',' });
            // Integer division drops any incomplete trailing group. For example, 30 items give
            // count 2, and items 28 and 29 are ignored. A value that itself contains a comma
            // shifts every later slot.
            int count = strOutEmployeeSetDatas.Length / 14;
            for (int j = 0; j < count; j++)
            {
                // k is the first slot of group j, so group 2 starts at index 28 and ends at index
                // 41.
                int k = j * 14;
                // Groups with an empty field name are skipped, so the collection can hold fewer
                // entries than count.
                if (strOutEmployeeSetDatas[k + 3] != "")
                {
                    FiltrateColoumn filtrateColoumn = new FiltrateColoumn();
                    filtrateColoumn.schemaID = i;
                    filtrateColoumn.leftBracket = strOutEmployeeSetDatas[k + 0];
                    filtrateColoumn.SourceTable = strOutEmployeeSetDatas[k + 1];
                    filtrateColoumn.Field = strOutEmployeeSetDatas[k + 2];
                    filtrateColoumn.FieldName = strOutEmployeeSetDatas[k + 3];
                    filtrateColoumn.ValueType = strOutEmployeeSetDatas[k + 4];
                    filtrateColoumn.compareOperation = strOutEmployeeSetDatas[k + 5];
                    // When GetfiltrateSql builds the condition, a non-empty FieldValue takes
                    // priority over compareValue.
                    filtrateColoumn.FieldValue = strOutEmployeeSetDatas[k + 7]; //传值校验
                    filtrateColoumn.compareValue = strOutEmployeeSetDatas[k + 8];//传值校验
                    filtrateColoumn.FRefTableName = strOutEmployeeSetDatas[k + 9];
                    // This assignment relies on a new FiltrateColoumn already holding an
                    // F7FieldInfo object.
                    filtrateColoumn.F7FieldInfo.F7DisplayMember = strOutEmployeeSetDatas[k + 10];
                    filtrateColoumn.rightBracket = strOutEmployeeSetDatas[k + 11];
                    filtrateColoumn.logicOperation = strOutEmployeeSetDatas[k + 12];
                    filtrateColoumn.FRefTableNameAS = strOutEmployeeSetDatas[k + 13];  //传值校验
                    filtrateDatas.Add(filtrateColoumn);
                }
            }
            return filtrateDatas;
        }

        /// <summary>
        /// 根据过滤列获取sql
        /// </summary>
        /// <param name="filtrateDatas"></param>
        /// <returns></returns>
        public static string GetfiltrateSql(FiltrateColoumnsCol filtrateDatas)
        {
            // Writes one condition per column in collection order: the left bracket, the
            // comparison, the right bracket and then the column's logic operator. Grouping and
            // AND/OR therefore come straight from the stored text.
            StringBuilder filterSql = new StringBuilder();
            // The null and not-null operators are matched against these localized resource texts.
            // The stored operator must equal the label in the current language, or it is written
            // into the SQL verbatim.
            string ls_IsNULL = ResManager.LoadKDString("为空", "005034000061", SubSystemType.HR);
            string ls_IsNotNULL = ResManager.LoadKDString("不为空", "005034000046", SubSystemType.HR);
            int i = 0;
            foreach (FiltrateColoumn filtrateColoumn in filtrateDatas)
            {
                filterSql.Append(filtrateColoumn.leftBracket + " ");

                // A non-empty FieldValue wins. Otherwise compareValue is used, even when it is
                // empty too.
                string strFieldValue = "";
                //如果传值有值,给传值赋值
                if (filtrateColoumn.FieldValue != "")
                {
                    strFieldValue = filtrateColoumn.FieldValue;
                }
                else
                {
                    strFieldValue = filtrateColoumn.compareValue;
                }
                // Doubles single quotes so a value such as it's becomes it''s and stays whole
                // inside the quoted SQL literals built below.
                if (strFieldValue != null)
                    strFieldValue = strFieldValue.Replace("'", "''");

                // Only DATETIME gets format-aware handling. Every other value type goes through
                // the default branch, and so does DATETIME with any other operator.
                switch (filtrateColoumn.ValueType.ToUpper())
                {
                    case "DATETIME":
                        if (filtrateColoumn.compareOperation == "="
                            || filtrateColoumn.compareOperation == ">="
                            || filtrateColoumn.compareOperation == "<="
                            || filtrateColoumn.compareOperation == "<>"
                            || filtrateColoumn.compareOperation == ">"
                            || filtrateColoumn.compareOperation == "<")
                        {
                            // An empty value is left as it is and compared as ''. A non-empty
                            // value is parsed with the current culture and rewritten in the
                            // column's FDataTypeFormat, so its text has the same shape as the
                            // converted column. Unparsable text makes Convert.ToDateTime throw.
                            if (strFieldValue != "")
                            {
                                DateTime dtFiledValue = Convert.ToDateTime(strFieldValue);
                                strFieldValue = dtFiledValue.ToString(filtrateColoumn.FDataTypeFormat);
                            }
                            // Each pattern turns the column into text of the same shape as the
                            // formatted value. SQL Server style 120 gives yyyy-mm-dd hh:mi:ss (19
                            // characters). SUBSTRING from position 0 with length 17 keeps 16
                            // characters, up to the minutes, and length 11 keeps the 10-character
                            // date. Style 108 gives hh:mi:ss, and length 6 keeps the 5-character
                            // hh:mi. Any other format compares the raw column with the quoted
                            // text.
                            string conditionFormat = "";
                            switch (filtrateColoumn.FDataTypeFormat)
                            {
                                case "yyyy-MM-dd HH:mm:ss":
                                    conditionFormat = "Convert(nvarchar(30),{0},120) {1} '{2}'";
                                    break;
                                case "yyyy-MM-dd HH:mm":
                                    conditionFormat = "SubString(Convert(nvarchar(30),{0},120),0,17) {1} '{2}'";
                                    break;
                                case "yyyy-MM-dd":
                                    conditionFormat = "SubString(Convert(nvarchar(30),{0},120),0,11) {1} '{2}'";
                                    break;
                                case "HH:mm:ss":
                                    conditionFormat = "Convert(nvarchar(30),{0},108) {1} '{2}'";
                                    break;
                                case "HH:mm":
                                    conditionFormat = "SubString(Convert(nvarchar(30),{0},108),0,6) {1} '{2}'";
                                    break;
                                default:
                                    conditionFormat = "{0} {1} '{2}'";
                                    break;
                            }
                            // The listed formats are fixed-width with the largest unit first, so
                            // plain text comparison follows time order.
                            switch (filtrateColoumn.compareOperation)
                            {
                                case "=":
                                case ">=":
                                case "<=":
                                case "<":
                                    filterSql.AppendFormat(conditionFormat, filtrateColoumn.SourceTable + "." + filtrateColoumn.Field, filtrateColoumn.compareOperation, strFieldValue);
                                    break;
                                // Not-equal also keeps rows whose column is null, because a null
                                // never satisfies <> in SQL.
                                case "<>":
                                    filterSql.Append(" (");
                                    filterSql.AppendFormat(conditionFormat, filtrateColoumn.SourceTable + "." + filtrateColoumn.Field, filtrateColoumn.compareOperation, strFieldValue);
                                    filterSql.Append(" or ");
                                    filterSql.Append(filtrateColoumn.SourceTable + "." + filtrateColoumn.Field);
                                    filterSql.Append(" is null)");
                                    break;
                                // For the date-only format, "greater than day D" becomes column >=
                                // D+1 on the raw column. A row stamped late on day D is therefore
                                // excluded, and every time on D+1 is included.
                                // DateTimeUtil.ToDateString supplies the date text. With an empty
                                // value nothing is appended for the comparison, but the column's
                                // brackets and logic operator still are.
                                case ">":
                                    if (strFieldValue != "")
                                    {
                                        if (filtrateColoumn.FDataTypeFormat == "yyyy-MM-dd")
                                        {
                                            DateTime dtFiledValue = Convert.ToDateTime(strFieldValue);
                                            strFieldValue = DateTimeUtil.ToDateString(dtFiledValue.AddDays(1));

                                            filterSql.Append(filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + ">='" + strFieldValue + "'");
                                        }
                                        else
                                            filterSql.AppendFormat(conditionFormat, filtrateColoumn.SourceTable + "." + filtrateColoumn.Field, filtrateColoumn.compareOperation, strFieldValue);
                                    }
                                    break;
                            }
                        }
                        else
                        { goto default; }
                        break;
                    default:
                        // Values are quoted by default. For a NUMERIC or INT type whose value
                        // parses as an invariant-culture number, the bare text is used: 12.5 is
                        // written as 12.5, while abc stays 'abc'.
                        string ls_FieldValue = "'" + strFieldValue + "'";
                        decimal ld_NumValue;
                        if ((ParseFiltrate.ConverToChildControlType(filtrateColoumn.ValueType) == ChildControlType.NUMERIC
                            || ParseFiltrate.ConverToChildControlType(filtrateColoumn.ValueType) == ChildControlType.INT)
                            && decimal.TryParse(strFieldValue, NumberStyles.Float, CultureInfo.InvariantCulture, out ld_NumValue))
                        {
                            ls_FieldValue = strFieldValue;
                        }
                        switch (filtrateColoumn.compareOperation.ToUpper())
                        {
                            // As in the date branch, not-equal adds "or column is null" so that
                            // null rows are kept.
                            case "<>":
                                filterSql.Append(" (" + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " " + filtrateColoumn.compareOperation + ls_FieldValue + " or " + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " is null) ");
                                break;
                            case "NOT LIKE":
                                // NOT LIKE wraps the value in % on both sides, making it a
                                // does-not-contain test, and also keeps null rows. A % or _ inside
                                // the value still acts as a wildcard.
                                filterSql.Append(" (" + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " " + filtrateColoumn.compareOperation + " '%" + strFieldValue + "%' or " + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " is null) ");
                                break;
                            default:
                                if (filtrateColoumn.compareOperation == ls_IsNULL)
                                {
                                    // For character types an empty string counts as null. Other
                                    // types test for null only.
                                    if (filtrateColoumn.ValueType.ToUpper() == "STRING"
                                        || filtrateColoumn.ValueType.ToUpper() == "NVARCHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "VARCHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "NCHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "CHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "TEXT"
                                        || filtrateColoumn.ValueType.ToUpper() == "NTEXT")
                                        filterSql.Append(" (" + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + "='' or " + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " is null) ");
                                    else
                                        filterSql.Append(" (" + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " is null) ");
                                }
                                else if (filtrateColoumn.compareOperation == ls_IsNotNULL)
                                {
                                    // Mirrors the null case: for character types, not-null also
                                    // requires a non-empty string.
                                    if (filtrateColoumn.ValueType.ToUpper() == "STRING"
                                        || filtrateColoumn.ValueType.ToUpper() == "NVARCHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "VARCHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "NCHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "CHAR"
                                        || filtrateColoumn.ValueType.ToUpper() == "TEXT"
                                        || filtrateColoumn.ValueType.ToUpper() == "NTEXT")
                                        filterSql.Append(" (" + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + "<>'' and " + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " is not null) ");
                                    else
                                        filterSql.Append(" (" + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " is not null) ");
                                }
                                else
                                {
                                    // Any other operator, for example = or >=, is written verbatim
                                    // between the column and the value. LIKE becomes a contains
                                    // test with % on both sides.
                                    filterSql.Append(" " + filtrateColoumn.SourceTable + "." + filtrateColoumn.Field + " " + filtrateColoumn.compareOperation + " ");
                                    if (filtrateColoumn.compareOperation.ToUpper() == "LIKE")
                                        filterSql.Append(" '%" + strFieldValue + "%'");
                                    else
                                        filterSql.Append(ls_FieldValue);
                                }
                                break;
                        }
                        break;
                }

                // The right bracket follows the comparison, so a stored ")" closes a group opened
                // by an earlier column.
                filterSql.Append(filtrateColoumn.rightBracket);
                // i starts at 0 and is at most Count-1 at this point, so this test holds for every
                // column. Each column's logicOperation is appended, the last column's included,
                // and the string ends with whatever the final column stores there.
                if (i < filtrateDatas.Count)
                    filterSql.Append(" " + filtrateColoumn.logicOperation + " ");

                i++;
            }
            return filterSql.ToString();
        }
       
        /// <summary>
        /// 获取排序列
        /// </summary>
        /// <param name="strSortData"></param>
        private static SortDatas GetSortDatas(string strSortData)
        {

            // Sort text is a '~' list of entries, each a comma list: 0 sort name, 1 source table,
            // 2 field, 3 field name, 4 direction.
            SortDatas sortDatas = new SortDatas();

            int i = 0;
            string[] strOutEmployeeSetDatas = strSortData.Split(new char[] { '~' });
            if (strOutEmployeeSetDatas.Length > 0)
            {
                for (int j = 0; j < strOutEmployeeSetDatas.Length; j++)
                {
                    string[] strOutEmployeeSetData = strOutEmployeeSetDatas[j].Split(new char[] { ',' });
                    // Entries with fewer than four parts are skipped, such as the empty piece
                    // after a trailing '~'.
                    if (strOutEmployeeSetData.Length > 3)
                    {
                        SortData sortData = new SortData();
                        sortData.schemaID = i;
                        sortData.sortName = strOutEmployeeSetData[0];
                        sortData.sourceTable = strOutEmployeeSetData[1];
                        sortData.field = strOutEmployeeSetData[2];
                        sortData.fieldName = strOutEmployeeSetData[3];
                        sortData.sort = strOutEmployeeSetData[4];
                        // Duplicates are detected through sortDatas.Contains with the field name.
                        // schemaID advances only when an entry is added, so the IDs run 0, 1, 2
                        // without gaps.
                        if (!sortDatas.Contains(sortData.fieldName))
                        {
                            sortDatas.Add(sortData);
                            i += 1;
                        }
                    }
                }
            }
            return sortDatas;
        }

        /// <summary>
        /// 获取排序sql
        /// </summary>
        /// <param name="sortDatas"></param>
        /// <returns></returns>
        private static string GetSortSql(SortDatas sortDatas)
        {
            // Joins entries as "table.field direction" separated by commas. For example, two
            // entries give "A.x ASC,B.y DESC". No ORDER BY keyword is added.
            StringBuilder sortSql = new StringBuilder();
            foreach (SortData sortData in sortDatas)
            {
                sortSql.Append(sortData.sourceTable + "." + sortData.field + " " + sortData.sort + ",");
            }
            // Removes the trailing comma. An empty collection returns an empty string.
            if (sortSql.ToString() != "")
            {
                sortSql = sortSql.Remove(sortSql.Length - 1, 1);
            }

            return sortSql.ToString();
        }

        /// <summary>
        /// 获取列
        /// </summary>
        /// <param name="strProjectDatas"></param>
        private static ProjectDatas GetProjectDatas(string strProjectDatas)
        {
            // Column text uses the same '~' then ',' layout: 0 source table, 1 field, 2 field
            // name, 3 checked flag, 4 field type. Entry order is kept and duplicates are not
            // filtered.
            ProjectDatas projectDatas = new ProjectDatas();
            string[] strOutEmployeeSetDatas = strProjectDatas.Split(new char[] { '~' });
            if (strOutEmployeeSetDatas.Length > 0)
            {
                for (int j = 0; j < strOutEmployeeSetDatas.Length; j++)
                {
                    string[] strOutEmployeeSetData = strOutEmployeeSetDatas[j].Split(new char[] { ',' });
                    if (strOutEmployeeSetData.Length > 3)
                    {
                        ProjectData projectData = new ProjectData();
                        projectData.sourceTable = strOutEmployeeSetData[0].ToString();
                        projectData.field = strOutEmployeeSetData[1].ToString();
                        projectData.fieldName = strOutEmployeeSetData[2].ToString();
                        // An empty flag leaves checkedSelect at its default. Otherwise
                        // Convert.ToBoolean accepts True or False in any letter case and throws
                        // FormatException for any other text.
                        if (strOutEmployeeSetData[3].ToString() != "")
                            projectData.checkedSelect = Convert.ToBoolean(strOutEmployeeSetData[3].ToString());
                        projectData.fieldType = strOutEmployeeSetData[4].ToString();
                        projectDatas.Add(projectData);
                    }
                }
            }
            return projectDatas;
        }

        /// <summary>
        /// 获取默认过滤条件
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public static ParseFiltrate GetDefaultFiltrate(string reportName)
        {
            // Stays null when the user has no default scheme for the report.
            ParseFiltrate parseFiltrate = null;
            // A proxy is created on every call. The query is scoped to the report name and to the
            // current HR user's ID from ClientInfo.
            IConditionOfSelect conditionService = RemotingHelper.CreateProxy<IConditionOfSelect>();
            Guid userID = ClientInfo.HRUser.HRUserID;
            DataTable dt = conditionService.GetPUBFilterSchemaDT(reportName, userID);
            // A default scheme is a row with MyDefaultID set. If several rows qualify, only the
            // first in table order is used.
            DataRow[] defaultRows = dt.Select("MyDefaultID IS NOT NULL");
            if (defaultRows.Length > 0)
            {
                parseFiltrate = GetParseFiltrate(defaultRows[0]);
            }

            return parseFiltrate;
        }

        /// <summary>
        /// 获取过滤设置
        /// </summary>
        /// <param name="schemaID"></param>
        /// <returns></returns>
        public static ParseFiltrate GetFiltrate(Guid schemaID)
        {
            // The scheme is fetched by ID. An empty result table makes Rows[0] throw instead of
            // returning null.
            ParseFiltrate parseFiltrate = null;
            IConditionOfSelect conditionService = RemotingHelper.CreateProxy<IConditionOfSelect>();
            DataTable dt = conditionService.GetPuBFilterSchema(schemaID);
            parseFiltrate = GetParseFiltrate(dt.Rows[0]);
            return parseFiltrate;
        }

        /// <summary>
        /// 将DataRow解析成ParseFiltrate
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static ParseFiltrate GetParseFiltrate(DataRow row)
        {
            // A null row yields an empty ParseFiltrate rather than null, so callers always get an
            // object back.
            ParseFiltrate parseFiltrate = new ParseFiltrate();
            if (row != null)
            {
                // Each of the four columns is optional. DBNull leaves that tab at its default.
                if (row["Conditions"] != DBNull.Value)
                {
                    // Order matters here: the SQL builder reads the collection parsed just above.
                    // BaseValue keeps the original text unchanged.
                    parseFiltrate.filtrateTab.FiltrateColoumnsCol = GetfiltrateDataColoumnsCol(row["Conditions"].ToString());
                    parseFiltrate.filtrateTab.outStringValue = GetfiltrateSql(parseFiltrate.filtrateTab.FiltrateColoumnsCol);
                    parseFiltrate.filtrateTab.BaseValue = row["Conditions"].ToString();
                }

                if (row["Sorts"] != DBNull.Value)
                {
                    parseFiltrate.sortTab.sortDatas = GetSortDatas(row["Sorts"].ToString());
                    // The sort SQL is built from the list parsed just above, and the raw sort text
                    // is kept in BaseValue.
                    parseFiltrate.sortTab.outStringValue = GetSortSql(parseFiltrate.sortTab.sortDatas);
                    parseFiltrate.sortTab.BaseValue = row["Sorts"].ToString();
                }

                if (row["Projects"] != DBNull.Value)
                {
                    parseFiltrate.projectTab.projectDatas = GetProjectDatas(row["Projects"].ToString());
                    // Column entries get no SQL text; only the parsed list and the raw text are
                    // stored.
                    parseFiltrate.projectTab.BaseValue = row["Projects"].ToString();
                }
                if (row["content"] != DBNull.Value)
                {
                    //构建XMLSchema
                    XmlSchemaBuild xmlSchemaBuild = new XmlSchemaBuild();
                    // The XML content is parsed once. Its condition and advanced outputs are each
                    // copied into both outData and BaseValue of their tabs.
                    xmlSchemaBuild.ParseContent(row["content"].ToString());
                    parseFiltrate.conditionTab.outData = xmlSchemaBuild.strConditions;
                    parseFiltrate.conditionTab.BaseValue = xmlSchemaBuild.strConditions;

                    parseFiltrate.advanceTab.outData = xmlSchemaBuild.advance;
                    parseFiltrate.advanceTab.BaseValue = xmlSchemaBuild.advance;
                }
            }
            return parseFiltrate;
        }

        /// <summary>
        /// Runs the same parsing as GetParseFiltrate but sets no BaseValue and never reads the
        /// content column. A row without a content column therefore works here, whereas
        /// GetParseFiltrate would throw on it.
        /// </summary>
        public static ParseFiltrate GetSimpleParseFiltrate(DataRow row)
        {
            ParseFiltrate parseFiltrate = new ParseFiltrate();
            if (row != null)
            {
                if (row["Conditions"] != DBNull.Value)
                {
                    parseFiltrate.filtrateTab.FiltrateColoumnsCol = GetfiltrateDataColoumnsCol(row["Conditions"].ToString());
                    parseFiltrate.filtrateTab.outStringValue = GetfiltrateSql(parseFiltrate.filtrateTab.FiltrateColoumnsCol);
                }

                if (row["Sorts"] != DBNull.Value)
                {
                    parseFiltrate.sortTab.sortDatas = GetSortDatas(row["Sorts"].ToString());
                    parseFiltrate.sortTab.outStringValue = GetSortSql(parseFiltrate.sortTab.sortDatas);
                }

                if (row["Projects"] != DBNull.Value)
                {
                    parseFiltrate.projectTab.projectDatas = GetProjectDatas(row["Projects"].ToString());
                }
            }
            return parseFiltrate;
        }
    }
}
