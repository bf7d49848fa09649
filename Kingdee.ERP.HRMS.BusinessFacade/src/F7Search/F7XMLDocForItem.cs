/*
 * Builds an XmlDocument that describes a report query design for one table. The Report element
 * holds the table name, a comment, a Condition block of filter variables with their option lists,
 * a Project block of result columns, and a fixed From source. GetXmlDoc drives the build.
 * MakeConditionElement and MakeProjectElement each run the field-metadata query from GetSQLString
 * separately and turn every returned field row into a Variable element. In the Condition block, a
 * Variable's valueRef names sibling elements that carry its choices; these come from the
 * per-language fixed block, a referenced table, or a field's option list. The current culture name
 * picks the label language everywhere.
 */
using System;
using System.Data;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.Data;
using System.Collections.Generic;
using Kingdee.K3.ClientRunTime.Culture;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Text;
using System.Data.SqlClient;

//*****************************************************
// 描述：报表查询统计设计的XML文本文档封装类
//*****************************************************
namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// 报表查询统计设计时的文档对象，用于对字段进行有选择性的加载，而不要将全部字段都全部列出
    /// </summary>
    public class F7XMLDocForItem
    {

        /// <summary>
        /// The class has no fields, so each GetXmlDoc call depends only on its arguments, the
        /// current culture and the database, and one instance can build any number of documents.
        /// </summary>
        public F7XMLDocForItem()
        {
        }

        #region 公共方法

        /// <summary>
        /// 生成报表查询统计设计的XMLDocument
        /// </summary>
        /// <returns></returns>
        public XmlDocument GetXmlDoc(string tableName, string comment)
        {
            // LoadXml gives the document its ReportList root, so DocumentElement is non-null when
            // the finished Report is attached at the end; the root ends up with exactly one Report
            // child.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");
            XmlElement reportElem = doc.CreateElement("Report");
            //多语言处理，存储当前语言信息
            string language = HRResource.GetCultureInfo().Name;
            // The culture name is stored on the Report and passed down to choose label columns.
            // Downstream it is lower-cased and compared with "en" and "zh-cht" only, so "en-US"
            // becomes "en-us", matches neither, and falls back to the Name column and the default
            // block.
            reportElem.SetAttribute("currentInfo", language);
            //创键<name>子节点
            XmlElement nameElem = doc.CreateElement("Name");
            // CreateTextNode keeps the table name as character data, so characters such as "&" or
            // "<" are escaped when the document is written out rather than being read as markup.
            nameElem.AppendChild(doc.CreateTextNode(tableName));
            reportElem.AppendChild(nameElem);
            //创建<Comment>子节点
            nameElem = doc.CreateElement("Comment");
            nameElem.AppendChild(doc.CreateTextNode(comment));
            reportElem.AppendChild(nameElem);
            // Children end up in the order Name, Comment, Condition, Project, From. Both builders
            // query the database, so a failing query propagates out of GetXmlDoc and no document
            // is returned.
            reportElem.AppendChild(MakeConditionElement(doc, tableName, language));
            reportElem.AppendChild(MakeProjectElement(doc, tableName, language));

            //创建查询数据表子节点
            nameElem = doc.CreateElement("From");
            XmlElement fromTableElem = doc.CreateElement("FromTable");
            // The From source is the same constant for every table; tableName only narrows which
            // fields appear in Condition and Project.
            fromTableElem.AppendChild(doc.CreateTextNode("v_Report_Relation"));
            nameElem.AppendChild(fromTableElem);
            reportElem.AppendChild(nameElem);

            // The Report element is attached only after all of its children are built, so the root
            // never holds a half-built report.
            doc.DocumentElement.AppendChild(reportElem);

            return doc;
        }

        #endregion

        #region 过滤条件方法

        /// <summary>
        /// 生成过滤条件XML
        /// </summary>
        /// <param name="doc">所生成字符的XmlDocument对象</param>
        /// <param name="tableName">表名</param>
        /// <param name="language">语言版本</param>
        /// <returns></returns>
        private XmlElement MakeConditionElement(XmlDocument doc, string tableName, string language)
        {
            //添加过滤条件
            string strSql = GetSQLString(tableName);
            DataTable tables;
            // The table name is bound as an nvarchar parameter of size 50 instead of being spliced
            // into the SQL text; the result holds one row per selectable field of that table.
            DbUtils.RunSelectCommand(strSql, out tables, DbUtils.MakeNVarCharInParam("tableName", tableName, 50));

            // Condition mixes two kinds of children: Variable elements, and option or dialog
            // elements whose element name equals some Variable's valueRef value.
            XmlElement parentElem = doc.CreateElement("Condition");

            //先写入一些常用的-Select控件值（日期状态：未开始、进行中、已完成），和一些组件
            StringBuilder sb = new StringBuilder();
            // GetConditionString supplies the fixed option lists and dialog definitions, such as
            // Select_SendDown or PositionTree, that the hard-coded field IDs in
            // MakeConditionVariable point at.
            sb.Append(GetConditionString(language));
            // The fixed block has to be set before the loop below. Assigning InnerXml replaces all
            // existing children, so setting it after the field Variables and their option nodes
            // were appended would discard them. The block's text is parsed as XML, which is why
            // query strings inside it escape "&" as "&amp;".
            parentElem.InnerXml = sb.ToString();

            //追加所有的字段节点
            foreach (DataRow row in tables.Rows)
            {
                // Each row appends its own option elements, if any, and then its Variable, so a
                // field's generated options come just before the field's Variable in document
                // order.
                MakeConditionVariable(doc, row, parentElem, language);
            }

            // The element belongs to doc but has no parent yet; GetXmlDoc attaches it under
            // Report.
            return parentElem;
        }

        /// <summary>
        /// 逐一添加Confition下面各节点变量
        /// </summary>
        /// <param name="doc">所生成字符的XmlDocument对象</param>
        /// <param name="dr">当前记录</param>
        /// <param name="parentElem">父对象元素</param>
        /// <param name="language">语言版本</param>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
        {
            // One Variable describes one filterable field: where it lives (table, field), how it
            // is labelled (showName), its value kind (valueType), and how a value is picked
            // (displayType, valueRef).
            XmlElement variable = doc.CreateElement("Variable");
            // Both field and fieldName carry the same FieldSysName value.
            variable.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            variable.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            variable.SetAttribute("fieldName", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            string showname;
            // The label column follows the lower-cased culture name: "en" reads Name_En, "zh-cht"
            // reads Name_CHT, and anything else, for example "zh-cn", reads Name.
            switch (language.ToLower())
            {
                case "en":
                    showname = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    showname = dr["Name_CHT"].ToString();
                    break;
                default:
                    showname = dr["Name"].ToString();
                    break;
            }
            // DBNull label columns come out as empty strings through ToString, so a missing
            // translation gives an empty showName rather than an exception.
            variable.SetAttribute("showName", dr == null ? string.Empty : showname);
            if (dr == null)
            {
                variable.SetAttribute("valueType", string.Empty);
            }
            else
            {
                // The parse ignores case, so "nvarchar" maps to SqlDbType.NVarChar. A DataType
                // that names no SqlDbType member is read as Variant and takes the default type.
                SqlDbType type;
                if (!System.Enum.TryParse(dr["DataType"].ToString(), true, out type)) type = SqlDbType.Variant;
                // Examples traced through the mapping: "smalldatetime" becomes "datetime", "money"
                // becomes "numeric", "tinyint" becomes "int", and "ntext" becomes "text". "bit"
                // parses to SqlDbType.Bit and "uniqueidentifier" to SqlDbType.UniqueIdentifier;
                // neither is listed, so both become "string".
                switch (type)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        variable.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        variable.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        variable.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        variable.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.NText:
                        variable.SetAttribute("valueType", "text");
                        break;
                    default:
                        variable.SetAttribute("valueType", "string");//其他的都认为是string
                        break;
                }
            }

            // The field ID is upper-cased so it matches these upper-case GUID literals whatever
            // case the ID column renders in. Each listed ID is wired to an element that exists in
            // every language branch of GetConditionString. A "dialog" target carries url, title
            // and window-feature attributes, while a "select" target is a list of value/text
            // pairs.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
                    // UnitLevelTree is one of the dialog definitions in the fixed block; the same
                    // pattern holds for every "dialog" case below.
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "C360A2DF-CC20-4A33-8710-C5F798A99694":
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    // Select_SendDown is a fixed value/text list whose coded values ("1", "2",
                    // "9") stay the same in all three languages while the text is localized.
                    variable.SetAttribute("displayType", "select");
                    variable.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
                    variable.SetAttribute("displayType", "select");
                    variable.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E":
                    variable.SetAttribute("displayType", "select");
                    variable.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB":
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
                    variable.SetAttribute("displayType", "dialog");
                    variable.SetAttribute("valueRef", "FireTypeTree");
                    break;
                default:
                    //不是基础资料的，并且又是基础资料类型的，是选项卡。
                    if (dr["RefFieldSysName"] == DBNull.Value)
                    {
                        //inputType
                        if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
                        {
                            // An unreferenced field whose InputType, trimmed and lower-cased, is
                            // "dropdownlist" becomes a select. Its valueRef is TableSysName
                            // followed directly by FieldSysName; for example, table "T_A" and
                            // field "Sex" give "T_ASex".
                            variable.SetAttribute("displayType", "select");
                            variable.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            // The option elements are named with the same concatenation as
                            // valueRef, which is what ties them to this Variable; changing one
                            // side without the other breaks the link.
                            MakeInputOptionSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            // Any other unreferenced field gets empty displayType and valueRef, so
                            // no choice list is offered for it.
                            variable.SetAttribute("displayType", string.Empty);
                            variable.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    else
                    {
                        //基础资料
                        if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            // A referenced field gets a generated option list only when its
                            // referenced table belongs to one of the categories checked by
                            // IsExistFieldInCode.
                            variable.SetAttribute("displayType", "select");
                            variable.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            // MakeSelectNode appends one option element for every row that the
                            // reference lookup returns.
                            MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            // A referenced field whose table is outside those categories gets no
                            // options, the same as a plain input field.
                            variable.SetAttribute("displayType", string.Empty);
                            variable.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    break;
            }

            // The Variable is appended only after any option elements, which fixes the order noted
            // in MakeConditionElement.
            parentElem.AppendChild(variable);
        }

        /// <summary>
        /// 判断是否存在需要判断的代码
        /// </summary>
        /// <param name="tableSysName"></param>
        /// <returns></returns>
        private bool IsExistFieldInCode(string tableSysName)
        {
            // Checks whether the table with the given system name is a member of any of the three
            // category IDs in the query; it runs one query for each referenced field row.
            DataTable dataTable;

            // The table system name is bound as an nvarchar parameter of size 50; the category IDs
            // are fixed in the SQL text.
            const string strsql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID in ( '3DE32DA9-B832-458B-9EC4-C4CC5D13B084','E9309364-50A4-4B67-A8D1-CB5EFE07293C','DFD806C0-5B47-4BBC-874F-1A83AF81C5DE') 
								And B.sys_table_name = ?";
            DbUtils.RunSelectCommand(strsql, out dataTable, DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50));
            // Any positive count means membership, so a table that sits in several of the
            // categories still gives true, and an empty result gives false.
            return dataTable.Rows.Count > 0;

        }

        /// <summary>
        /// 构建数据库表中被引用的字段选择节点
        /// </summary>
        /// <param name="doc">所生成字符的XmlDocument对象</param>
        /// <param name="dr">当前记录</param>
        /// <param name="parentElem">父对象元素</param>
        private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // This must equal the valueRef set at the call site, because the option elements are
            // found by this element name.
            string selectName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            string refTableName = dr["RefTableSysName"].ToString();

            // A DBNull FBusinessTypeID is not null, but its ToString is empty, so only a non-empty
            // value adds the suffix. For example, "T_Ref" with business type "X" becomes
            // "T_Ref!X", and the combined string goes to the lookup as is.
            if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                refTableName += "!" + dr["FBusinessTypeID"].ToString();
            }

            // The lookup receives the possibly suffixed table name, the display field and the key
            // field. The loop below reads columns named "ID" and "Name", so the returned table
            // must expose those two columns.
            DataTable table = TableDB.GetRefFieldDataTable(refTableName, dr["RefDisplayFieldSysName"].ToString(),
                                                           dr["RefFieldSysName"].ToString());
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Each option is an empty element carrying value and text attributes, in the order
                // the lookup returned its rows; an empty lookup adds nothing.
                XmlElement selectOption = doc.CreateElement(selectName);
                selectOption.SetAttribute("value", table.Rows[i]["ID"].ToString());
                selectOption.SetAttribute("text", table.Rows[i]["Name"].ToString());
                parentElem.AppendChild(selectOption);
            }
        }

        /// <summary>
        /// 选项卡=枚举项
        /// </summary>
        /// <param name="doc">所生成字符的XmlDocument对象</param>
        /// <param name="dr">当前记录</param>
        /// <param name="parentElem">父对象元素</param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // A fresh TableFactory is created for each dropdown field; the option list is keyed by
            // the field's own ID.
            TableFactory tableFactory = new TableFactory();
            string selectName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // dr["id"] resolves to the ID column because DataRow column lookup falls back to
            // case-insensitive matching. new Guid throws FormatException if the ID text is not a
            // GUID.
            DataTable dt = tableFactory.GetOptions(new Guid(dr["id"].ToString()));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlElement selectOption = doc.CreateElement(selectName);
                // The option rows must provide FieldValue and Text_ columns; FieldValue becomes
                // the stored value and Text_ the shown text.
                selectOption.SetAttribute("value", dt.Rows[i]["FieldValue"].ToString());
                selectOption.SetAttribute("text", dt.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(selectOption);
            }
        }

        /// <summary>
        /// 生成结果显示字段XML字符串
        /// </summary>
        /// <param name="doc">所生成字符的XmlDocument对象</param>
        /// <param name="tableName">表名</param>
        /// <param name="language">语言版本</param>
        /// <returns></returns>
        private XmlElement MakeProjectElement(XmlDocument doc, string tableName, string language)
        {
            // Project lists every field from the same query as a result column, each marked
            // checked, with one chosen field moved to the front.
            XmlElement parentElem = doc.CreateElement("Project");
            string strSql = GetSQLString(tableName);
            DataTable tables;
            // This second query fills its own DataTable, so removing a row below does not affect
            // the Condition block built from the earlier query.
            DbUtils.RunSelectCommand(strSql, out tables, DbUtils.MakeNVarCharInParam("tableName", tableName, 50));

            // DataTable.Select returns the rows that match the filter; with no match the array is
            // empty and the columns keep query order.
            DataRow[] drs = tables.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");
            //把名字属性抽出来，在结果集中依次显示。
            if (drs.Length > 0)
            {
                // When parentElem is still empty, FirstChild is null, and InsertBefore with a null
                // reference node appends. The matched field therefore becomes the first column
                // either way.
                parentElem.InsertBefore(MakeProjectVariable(doc, drs[0], language), parentElem.FirstChild);
                // Removing the row before the loop keeps the same field from being emitted a
                // second time. The removal happens outside the enumeration, so the collection is
                // not changed mid-loop.
                tables.Rows.Remove(drs[0]);
            }
            foreach (DataRow row in tables.Rows)
            {
                // The remaining fields follow in the order of the query result.
                parentElem.AppendChild(MakeProjectVariable(doc, row, language));
            }
            return parentElem;
        }

        /// <summary>
        /// 添加所有Project下变量集到指定XML对象中
        /// </summary>
        /// <param name="doc">所生成字符的XmlDocument对象</param>
        /// <param name="dr">当前记录</param>
        /// <param name="language">语言版本</param>
        /// <returns></returns>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            // Unlike the Condition variable, a result column also carries the reference table, key
            // field and display field. It receives a fixed width, and it takes no displayType or
            // valueRef.
            XmlElement variable = doc.CreateElement("Variable");
            variable.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            variable.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            variable.SetAttribute("fieldName", dr == null ? string.Empty : dr["FieldSysName"].ToString());

            // For an unreferenced field the LEFT JOINs leave these columns as DBNull, and ToString
            // turns them into empty attributes.
            variable.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
            variable.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
            variable.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
            // Every column gets the same fixed width text "100PX"; nothing here reads a width from
            // the metadata.
            variable.SetAttribute("columnWidth", dr == null ? string.Empty : "100PX");
            // Here the business type is kept as its own attribute, whereas MakeSelectNode appends
            // it to the reference table name with "!".
            variable.SetAttribute("fBusinessTypeID", dr == null ? string.Empty : dr["FBusinessTypeID"].ToString());
            if (dr == null)
            {
                variable.SetAttribute("valueType", string.Empty);
            }
            else
            {
                SqlDbType type;
                if (!System.Enum.TryParse(dr["DataType"].ToString(), true, out type)) type = SqlDbType.Variant;
                // Same value-kind mapping as the Condition variables, so a field has the same
                // valueType in both blocks.
                switch (type)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        variable.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        variable.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        variable.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        variable.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.NText:
                        variable.SetAttribute("valueType", "text");
                        break;
                    default:
                        variable.SetAttribute("valueType", "string");//其他的都认为是string
                        break;
                }
            }
            string showname;
            // Same label-column choice as in MakeConditionVariable: only "en" and "zh-cht" after
            // lower-casing select a translated column.
            switch (language.ToLower())
            {
                case "en":
                    showname = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    showname = dr["Name_CHT"].ToString();
                    break;
                default:
                    showname = dr["Name"].ToString();
                    break;
            }
            variable.SetAttribute("showName", dr == null ? string.Empty : showname);
            // Every column starts selected, so the designer shows all loaded fields as chosen
            // until the user clears them.
            variable.SetAttribute("checked", "true");
            return variable;
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 读取指定表字段的SQL语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>读取指定表字段的SQL语句</returns>
        private string GetSQLString(string tableName) //一定要加上FSequence，否则后面基础资料选项出不来
        {
            // The query returns one distinct row per field and skips the table's primary key
            // field. A uniqueidentifier field is kept only when it has a reference. The LEFT JOINs
            // let unreferenced fields through with DBNull reference columns, and that DBNull is
            // what MakeConditionVariable tests to pick its branch. The single "?" placeholder is
            // filled by the parameter the callers pass.
            string strsql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
		                        A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
		                        A.TableID, A.FBusinessTypeID,C.Sys_table_name As TableSysName, C.FSequence, 
		                        F.sys_table_name As RefTableSysName,							
		                        E.sys_field_name_ AS RefFieldSysName, 
		                        G.sys_field_name_ As RefDisplayFieldSysName
	                        FROM HRMS_Fields A	                        
	                        Inner Join HRMS_Tables C ON A.TableID = C.ID And A.ID <> C.PrimaryKeyID                           
	                        LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
	                        LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
	                        LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID   where ((A.datatype<> 'uniqueidentifier') or (A.datatype = 'uniqueidentifier' and A.RefFieldID is not null)) 
                    and C.sys_table_name=? Order by C.FSequence ";

            // Both callers receive the same SQL text, so the Condition and Project blocks list the
            // same set of fields.
            return strsql;
        }

        #endregion

        #region 手工定制代码区

        /// <summary>
        /// Returns the fixed block of option lists and dialog definitions as XML text, parsed into
        /// the Condition element by MakeConditionElement. All three branches declare the same
        /// element names and URLs. Labels are localized, and lists whose values are words
        /// (Select_NoteStatus, Select_IsPass) also localize their values. The GradeTree URL carries
        /// a language-specific permission name.
        /// </summary>
        private string GetConditionString(string language)
        {
            switch (language.ToLower())
            {
                case "en":
                    // English branch, taken only when the lower-cased culture name is exactly
                    // "en".
                    return @"
							<Select_NoteStatus value=""Not Started"" text=""Not Started"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Ongoing"" text=""Ongoing"" ></Select_NoteStatus>
							<Select_NoteStatus value=""Completed"" text=""Completed"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""Not Submitted"" text=""Not Submitted"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Approving"" text=""Approving"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Passed"" text=""Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Not Passed"" text=""Not Passed"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Started"" text=""Started"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""Completed"" text=""Completed"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""Passed"" text=""Passed"" ></Select_IsPass>
							<Select_IsPass value=""Not Passed"" text=""Not Passed"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""excellent""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""well""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""eligible""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""disqualification""></Select_ScoreGrade>

							<Select_IsAttended value=""Yes"" text=""Yes"" ></Select_IsAttended>
							<Select_IsAttended value=""No"" text=""No"" ></Select_IsAttended>	
							<ClassTypeTree url=""Trees/PublicCodeTree.aspx?type=classtype"" title=""Course Nature"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ClassTypeTree>					
							<TrainTypeTree url=""Trees/PublicCodeTree.aspx?type=traintype"" title=""Training Type"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></TrainTypeTree>						
		
							<Select_SendDown value=""1"" text=""Male""></Select_SendDown>
							<Select_SendDown value=""2"" text=""Female""></Select_SendDown>
							<Select_SendDown value=""9"" text=""Unsure""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""Unmarried""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""Married""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""Divorced""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""Other""></Select_MarridStatus>
							<Select_Health value=""1"" text=""Healthy Or Well""></Select_Health>
							<Select_Health value=""2"" text=""Generic Or Weak""></Select_Health>
							<Select_Health value=""3"" text=""Sick""></Select_Health>
							<Select_Health value=""4"" text=""Malformed""></Select_Health>
							<Select_Health value=""5"" text=""Deformed""></Select_Health>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""Clan Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""Company Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""Department Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""Position Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=二级菜单-人事管理报表"" title=""Rank Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Trees/JobTree.aspx"" title=""Job Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""Job Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""Education Information Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""Blood Group Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""Professional Title Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""Professional Title Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""Professional Title Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""Organization Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""Retirements Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""Resignation Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""Dismissal Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							";

                // Traditional Chinese branch, taken only when the lower-cased culture name is
                // exactly "zh-cht".
                case "zh-cht":
                    return @"
							<Select_NoteStatus value=""未進行"" text=""未進行"" ></Select_NoteStatus>
							<Select_NoteStatus value=""進行中"" text=""進行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批中"" text=""審批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批通過"" text=""審批通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""審批未通過"" text=""審批未通過"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活動開始"" text=""活動開始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活動結束"" text=""活動結束"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""通過"" text=""通過"" ></Select_IsPass>
							<Select_IsPass value=""未通過"" text=""未通過"" ></Select_IsPass>		
							
							<Select_ScoreGrade value=""000"" text=""優秀""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""良好""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""合格""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""不合格""></Select_ScoreGrade>

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>	
							<ClassTypeTree url=""Trees/PublicCodeTree.aspx?type=classtype"" title=""課程性質"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ClassTypeTree>					
							<TrainTypeTree url=""Trees/PublicCodeTree.aspx?type=traintype"" title=""培訓類別"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></TrainTypeTree>						
		

							<Select_SendDown value=""1"" text=""男性""></Select_SendDown>
							<Select_SendDown value=""2"" text=""女性""></Select_SendDown>
							<Select_SendDown value=""9"" text=""未說明""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""未婚""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""已婚""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""離婚""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""其他""></Select_MarridStatus>
							<Select_Health value=""1"" text=""健康或良好""></Select_Health>
							<Select_Health value=""2"" text=""一般或較弱""></Select_Health>
							<Select_Health value=""3"" text=""有病""></Select_Health>
							<Select_Health value=""4"" text=""有生理缺陷""></Select_Health>
							<Select_Health value=""5"" text=""殘廢""></Select_Health>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部門樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""職位樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=二級功能表-人事管理報表"" title=""職等樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Trees/JobTree.aspx"" title=""職務樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""職務類型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""學歷樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""職稱樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""職稱級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""職稱類型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""組織級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""離退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辭職類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辭退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							";
            }
            // Simplified Chinese block, returned for every other culture name, including "en-us"
            // or "zh-tw", since the switch matches only exact lower-cased names.
            return @"
							<Select_NoteStatus value=""未进行"" text=""未进行"" ></Select_NoteStatus>
							<Select_NoteStatus value=""进行中"" text=""进行中"" ></Select_NoteStatus>
							<Select_NoteStatus value=""已完成"" text=""已完成"" ></Select_NoteStatus>
							
							<Select_ActivityStatus value=""未提交"" text=""未提交"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批中"" text=""审批中"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批通过"" text=""审批通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""审批未通过"" text=""审批未通过"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活动开始"" text=""活动开始"" ></Select_ActivityStatus>
							<Select_ActivityStatus value=""活动结束"" text=""活动结束"" ></Select_ActivityStatus>
							
							<Select_IsPass value=""通过"" text=""通过"" ></Select_IsPass>
							<Select_IsPass value=""未通过"" text=""未通过"" ></Select_IsPass>
		
							<Select_ScoreGrade value=""000"" text=""优秀""></Select_ScoreGrade>
							<Select_ScoreGrade value=""001"" text=""良好""></Select_ScoreGrade>
							<Select_ScoreGrade value=""002"" text=""合格""></Select_ScoreGrade>
							<Select_ScoreGrade value=""003"" text=""不合格""></Select_ScoreGrade>
			

							<Select_IsAttended value=""是"" text=""是"" ></Select_IsAttended>
							<Select_IsAttended value=""否"" text=""否"" ></Select_IsAttended>	
							<ClassTypeTree url=""Trees/PublicCodeTree.aspx?type=classtype"" title=""课程性质"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ClassTypeTree>					
							<TrainTypeTree url=""Trees/PublicCodeTree.aspx?type=traintype"" title=""培训类别"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></TrainTypeTree>						
		
							<Select_SendDown value=""1"" text=""男性""></Select_SendDown>
							<Select_SendDown value=""2"" text=""女性""></Select_SendDown>
							<Select_SendDown value=""9"" text=""未说明""></Select_SendDown>
							<Select_MarridStatus value=""1"" text=""未婚""></Select_MarridStatus>
							<Select_MarridStatus value=""2"" text=""已婚""></Select_MarridStatus>
							<Select_MarridStatus value=""3"" text=""离婚""></Select_MarridStatus>
							<Select_MarridStatus value=""9"" text=""其它""></Select_MarridStatus>
							<Select_Health value=""1"" text=""健康或良好""></Select_Health>
							<Select_Health value=""2"" text=""一般或较弱""></Select_Health>
							<Select_Health value=""3"" text=""有病""></Select_Health>
							<Select_Health value=""4"" text=""有生理缺陷""></Select_Health>
							<Select_Health value=""5"" text=""残废""></Select_Health>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部门树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""职位树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition=0&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName=二级菜单-人事管理报表"" title=""职等树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Trees/JobTree.aspx"" title=""职务树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Trees/JobCategoryTree.aspx"" title=""职务类型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""学历树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""职称树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""职称级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""职称类型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""组织级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""离退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辞职类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辞退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							";
        }
        #endregion


    }
}
