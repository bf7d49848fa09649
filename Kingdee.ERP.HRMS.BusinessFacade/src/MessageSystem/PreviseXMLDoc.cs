/*
 * Builds an XML report definition for an employee query: a ReportList root holding one Report with
 * its name, its culture, a fixed comment, a Condition block and a From table.
 * GetEmployeePreviseXmlDoc is the public entry point. It calls MakePreviseConditionElement, which
 * reads the report's field list from the database, filtered by a table choice kept in the web
 * session, and turns each row into a Variable element through MakeConditionVariable. The Condition
 * block also gets fixed variables and option or dialog lists, chosen by culture from
 * GetPreviseVariableString and GetConditionString. Select and dialog variables find their choices
 * through valueRef, which names elements of that block; MakeSelectNode and
 * MakeInputOptionSelectNode add such elements for fields whose choices come from the database.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessRules;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using BaseSystemDB = Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;


namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// Declares no fields, so each call works only on the XmlDocument passed along and on the
    /// database and session state it reads while running. One instance can build several documents
    /// in turn without any state carried between them.
    /// </summary>
    public class PreviseXMLDoc
    {
        public PreviseXMLDoc()
        {

        }

        /// <summary>
        /// 得到员工查询结果的XML文档
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public XmlDocument GetEmployeePreviseXmlDoc(string reportName)
        {
            // A fresh document is created on every call, so each caller gets an independent tree.
            // The Condition element must be built from this same document, because an XmlDocument
            // refuses to append nodes that another document created.
            XmlDocument doc = new XmlDocument();
            // Parsing a one-element root gives DocumentElement a value for the final append. The
            // Report element is only created at this point and is not attached until all of its
            // children are in place.
            doc.LoadXml("<ReportList></ReportList>");
            XmlElement report = doc.CreateElement("Report");
            // The culture name is read once and passed down, so the header attribute, the fixed
            // fragments and the per-field labels all use the same language. Later switches
            // lower-case it and compare whole strings: "zh-CHT" picks the Traditional branch,
            // while "en-US" becomes "en-us", matches no case and falls to the Simplified Chinese
            // default.
            string language = HRResource.GetCultureInfo().Name;
            // Stores the culture name as it is, so a consumer reading currentInfo sees for example
            // "en-US", even when the labels inside came from the default branch.
            report.SetAttribute("currentInfo", language);
            XmlElement element = doc.CreateElement("Name");
            // A text node is escaped when the document is serialized, so a report name containing
            // "<" or "&" is kept as text and is not parsed as markup.
            element.AppendChild(doc.CreateTextNode(reportName));
            report.AppendChild(element);

            element = doc.CreateElement("Comment");
            // This text is fixed and is not switched by language, unlike the labels placed inside
            // Condition.
            element.AppendChild(doc.CreateTextNode("事务预警"));
            report.AppendChild(element);
            // Built here so the children of Report come in the order Name, Comment, Condition,
            // From. This call runs the database queries and reads the session, so it needs a
            // current web request.
            report.AppendChild(MakePreviseConditionElement(doc, reportName, language));

            element = doc.CreateElement("From");
            XmlElement fromTableElement = doc.CreateElement("FromTable");
            // Names the view the report reads from. The fixed PositionID variable from
            // GetPreviseVariableString points at this same view, while the other fixed variables
            // point at v_Report_StatInfo.
            fromTableElement.AppendChild(doc.CreateTextNode("v_Report_Relation"));
            element.AppendChild(fromTableElement);
            report.AppendChild(element);
            // Report is attached last, so its subtree is complete when it joins the document. The
            // returned document holds exactly one Report under ReportList.
            doc.DocumentElement.AppendChild(report);
            return doc;
        }

        /// <summary>
        /// 条件变量
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="reportName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        private XmlElement MakePreviseConditionElement(XmlDocument doc, string reportName, string language)
        {
            // Extra SQL for the end of the WHERE clause. Every branch below overwrites it, so
            // whatever the session holds, the query gets one of two TableType filters.
            string multiTabeWhere = "";
            // Stays null unless the session names a table. Whether it is null later decides
            // whether a third SQL parameter is created.
            string multiTableId = null;

            // Reads session state through HttpContext.Current, which only exists during a web
            // request. A missing key gives the same filter as a blank value.
            if (HttpContext.Current.Session["SelectedMultiTable"] != null)
            {
                string ssss = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                // A value that is blank after trimming counts as no selection, so both "" and "  "
                // limit the query to TableType 1 fields.
                if (ssss.Trim() == string.Empty)
                    multiTabeWhere = " And C.TableType = 1 ";
                else
                {
                    // Keeps all TableType 1 fields and adds TableType 2 fields only from the table
                    // whose id equals the session value. The "?" is positional and this fragment
                    // lands after the status test in the SQL, so its parameter must stay third.
                    multiTabeWhere = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = ?)) ";
                    multiTableId = ssss;
                }
            }
            else
                multiTabeWhere = " And C.TableType = 1 ";

            // Selects the fields registered for this report with their three name columns, type
            // and input info, their table's system name and sequence. Through left joins it also
            // gets the referenced table, referenced field and display field names, which are
            // DBNull when the field references nothing. The joins to category and report members
            // can repeat a field; DISTINCT collapses those repeats. The "--" comment ends at its
            // line. Both filter fragments end with a space, which keeps "Order by" apart from the
            // last condition.
            string sql = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,A.FBusinessTypeID,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,										
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where ((A.ID <> '5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9') AND (A.ID <>'BA67FADA-E67A-46AF-9E02-CB5D0CD13281'))
                                    AND A.ID <> 'CF3F8B40-A3C0-47AA-93FC-2455F144D151'--兼职职级
									And D.ReportName = ?
									And D.status = ? " + multiTabeWhere + "Order by C.FSequence";
            // The array size is set from multiTableId: two parameters for the plain filter, three
            // when the table-id placeholder is present. This keeps the array length equal to the
            // number of "?" marks in the SQL.
            var condition = new IDbDataParameter[multiTableId == null ? 2 : 3];
            // Placeholders bind by position, not by name, so ReportName must be first and status
            // second. The declared size is 50 characters.
            condition[0] = DbUtils.MakeNVarCharInParam("ReportName", reportName, 50);
            // Only report-field rows whose status column equals 2 are returned.
            condition[1] = DbUtils.MakeInt32InParam("status", 2);
            if (multiTableId != null)
                condition[2] = DbUtils.MakeNVarCharInParam("id", multiTableId, multiTableId.Length);
            DataTable dt;
            // Fills dt through the out parameter. An empty result leaves Condition with only its
            // fixed content, and the loop below then does nothing.
            DbUtils.RunSelectCommand(sql, out dt, condition);

            // Created from the same document and returned unattached; GetEmployeePreviseXmlDoc
            // appends it to Report.
            XmlElement rootElement = doc.CreateElement("Condition");
            StringBuilder sb = new StringBuilder();
            // Both fragments go into one builder and are assigned at once, so a markup error in
            // either fragment shows up as an exception at the InnerXml assignment, not here.
            sb.Append(GetPreviseVariableString(language));
            sb.Append(GetConditionString(language));
            // Setting InnerXml replaces any children and parses the string as XML, so the fixed
            // strings must stay well-formed and keep "&" escaped as "&amp;". The blank Variable is
            // always the first child, followed by the fixed variables and then the option lists.
            // Table-driven variables come after all of these.
            rootElement.InnerXml = @"
											<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
											" + sb.ToString();

            // Rows arrive in FSequence order, so the table-driven variables follow that order. A
            // single call may append option elements to rootElement before it appends its
            // Variable, so lists and variables can be interleaved in the block.
            foreach (DataRow dr in dt.Rows)
            {
                MakeConditionVariable(doc, dr, rootElement, language);
            }
            return rootElement;
        }

        /// <summary>
        /// Turns one field row into a Variable element. The element gets the table and field system
        /// names, a label for the culture, a valueType mapped from the stored DataType, and a
        /// displayType and valueRef chosen from the field id or from its reference and input
        /// settings. For selects whose options come from the database, it first appends the option
        /// elements to parentElem and then the Variable after them.
        /// </summary>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
        {
            // Created from doc so it can go under parentElem, which belongs to the same document.
            XmlElement element = doc.CreateElement("Variable");
            element.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            element.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            string name;
            SqlDbType sqldbtype;
            // Chooses the label column by culture: "en" reads Name_En, "zh-cht" reads Name_CHT,
            // and any other name, including "en-us", reads Name.
            switch (language.ToLower())
            {
                case "en":
                    name = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    name = dr["Name_CHT"].ToString();
                    break;
                default:
                    name = dr["Name"].ToString();
                    break;
            }
            element.SetAttribute("fieldName", dr == null ? string.Empty : name);
            if (dr == null)
                element.SetAttribute("valueType", string.Empty);
            else
            {
                // Parsing ignores case, so "nvarchar" and "NVarChar" both work. A DataType that is
                // not a SqlDbType member name is read as Variant and takes the default type.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqldbtype)) sqldbtype = SqlDbType.Variant;
                // Sorts SQL types into six valueType words. For example, "smalldatetime" parses to
                // SmallDateTime and gives "datetime", and "money" gives "numeric". "bit" and
                // "float" parse to members that no case lists and fall to "string", the same as
                // unparsable text read as Variant. "Guid" is capitalized, matching the fixed
                // variables.
                switch (sqldbtype)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        element.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Money:
                    case SqlDbType.Decimal:
                        element.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        element.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        element.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.NText:
                        element.SetAttribute("valueType", "text");
                        break;
                    case SqlDbType.UniqueIdentifier:
                        element.SetAttribute("valueType", "Guid");
                        break;
                    default:
                        element.SetAttribute("valueType", "string");
                        break;
                }
            }

            // The id is upper-cased before matching, so an id stored in lower case still matches
            // its case. Each listed id forces a displayType and a valueRef that names an element
            // in the GetConditionString fragment, so these names must match that fragment exactly,
            // for example "Select_MarridStatus".
            switch (dr["ID"].ToString().ToUpper())
            {
                // A dialog valueRef points at a single element that carries url, title and window
                // features. A select valueRef points at a run of same-named elements, each with a
                // value and a text.
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1": //单位级别
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "C360A2DF-CC20-4A33-8710-C5F798A99694": //职位
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "PositionTree");
                    break;
                // These select cases reuse lists from the fixed fragment, so they make no database
                // query for options.
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0": //下放
                    element.SetAttribute("displayType", "select");
                    element.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4": //民族
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963": //健康状况
                    element.SetAttribute("displayType", "select");
                    element.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E": //婚姻状况
                    element.SetAttribute("displayType", "select");
                    element.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16": //员工类型
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE": //职 务
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1": //血型
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB": //离退类别
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD": // 辞职类别
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1": // 解雇/开除类别
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79": // 合同类别
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "ContractCategoryTree");
                    break;
                case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205": // 成本中心
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "CostCenterTree");
                    break;
                // Reached for every other id. A field with no reference is handled entirely in the
                // next block, which breaks out of the switch in each of its branches. Only fields
                // with a reference reach the IsExistFieldInCode check further down.
                default: //如果不为以上ID，则继续判断
                    // DBNull.Value is a single shared instance, so this reference test finds the
                    // SQL NULL that the left join on RefFieldID yields for fields that reference
                    // nothing.
                    if (dr["RefFieldSysName"] == DBNull.Value)//没有关联显示值
                    {
                        // The system name is compared after lower-casing and trimming, so "
                        // IsDefaultSingletonValue " also matches. Such a field reuses the fixed
                        // Select_IsDefaultSingletonValue list, whose values are 0 and 1.
                        if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim()=="isdefaultsingletonvalue")
                        {
                            element.SetAttribute("displayType", "select");
                            element.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            break;
                        }
                        else if (dr["inputtype"].ToString().ToLower().Trim()=="dropdownlist")
                        {
                            //特殊处理
                            if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                            {
                                // A bit column shown as a drop-down takes the same fixed 0/1 list,
                                // and the break skips the option lookup below. The "inputtype" and
                                // "DataType" lookups reach their columns because DataRow names
                                // fall back to a case-insensitive match.
                                element.SetAttribute("displayType", "select");
                                element.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                break;
                            }

                            // Other drop-down fields get a valueRef made by joining the table and
                            // field system names; for example, table "T1" and field "Sex" give
                            // "T1Sex". The next call creates option elements with exactly that
                            // name, which is how this Variable is linked to its list.
                            element.SetAttribute("displayType", "select");
                            element.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            //生成OptionSelect节点在XML里
                            MakeInputOptionSelectNode(doc, dr, parentElem);                                
                            break;

                        }
                        else
                        {
                            // A field with no reference and no drop-down input gets an empty
                            // displayType and valueRef, like the blank Variable, so no list or
                            // dialog is linked to it.
                            element.SetAttribute("displayType", string.Empty);
                            element.SetAttribute("valueRef", string.Empty);
                            break;
                        }
                    }

                    //检查引用主表是否在此检索中存在			
                    if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))			
                    {
                        // The referenced table passed the category check, so this field becomes a
                        // select whose options are read from that table. valueRef uses the same
                        // table-plus-field name that MakeSelectNode gives each option element.
                        element.SetAttribute("displayType", "select");
                        element.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                        MakeSelectNode(doc, dr, parentElem);
                    }
                    else
                    {
                        // A reference into a table outside those categories gets no list, and
                        // MakeSelectNode is not called, so no options are read for it.
                        element.SetAttribute("displayType", string.Empty);
                        element.SetAttribute("valueRef", string.Empty);
                    }
                    break;
            }
            // Appended after any option elements added above, so in the Condition block a
            // database-driven list comes before the Variable that names it.
            parentElem.AppendChild(element);
        }

        /// <summary>
        /// Returns true when the given system table name belongs to at least one of three fixed
        /// table categories. MakeConditionVariable uses the answer to decide whether a referenced
        /// table's rows become a select list. It runs one query per referenced field, so a report
        /// with many such fields runs that many lookups.
        /// </summary>
        private bool IsExistFieldInCode(string tableSysName)
        {
            DataTable dt;
            // The three category ids are literals in the SQL. A table found under more than one of
            // them returns several rows, which still counts as true because only the row count is
            // tested.
            string sql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE ((A.CategoryID = '3DE32DA9-B832-458B-9EC4-C4CC5D13B084') OR
									(A.CategoryID = 'E9309364-50A4-4B67-A8D1-CB5EFE07293C') OR (A.CategoryID = 'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'))
								And B.sys_table_name = ?";
            var condition = new IDbDataParameter[1];
            // Binds the single "?" by position, with the same 50-character size as the report name
            // parameter.
            condition[0] = DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50);
            DbUtils.RunSelectCommand(sql, out dt, condition);
            // Any matching row gives true; an empty result gives false.
            return (dt.Rows.Count > 0);
        }

        /// <summary>
        /// 生成SelectNode节点在XML里
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            //取出引用表字段内容			

            string elemName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // Starts from the referenced table's system name. When the row has a business type id,
            // the id is added after "!" so the lookup gets both in one string; for example, "T2"
            // and type "X" give "T2!X".
            string refTableName = dr["RefTableSysName"].ToString();
            // A DataRow returns DBNull, not null, for a SQL NULL, and DBNull.ToString() is empty.
            // So it is the empty-string test that skips rows without a type id.
            if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                refTableName = refTableName + "!" + dr["FBusinessTypeID"].ToString();
            }
            // Passes the table string together with the display and referenced field names. The
            // loop then reads the columns "ID" and "Name" from the result, so the returned table
            // must have columns with those names.
            DataTable refTableDt = BaseSystemDB.TableDB.GetRefFieldDataTable(refTableName,
                dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());
            // Adds one element per returned row, all with the same table-plus-field name, so
            // together they form the list that the Variable's valueRef points at. With zero rows
            // the list is empty, and the Variable is still marked as a select.
            for (int i = 0; i < refTableDt.Rows.Count; i++)
            {
                // CreateElement needs a valid XML name, so system names whose concatenation holds
                // characters such as spaces make this call throw.
                XmlElement childElem = doc.CreateElement(elemName);
                childElem.SetAttribute("value", refTableDt.Rows[i]["ID"].ToString());
                childElem.SetAttribute("text", refTableDt.Rows[i]["Name"].ToString());
                parentElem.AppendChild(childElem);
            }
        }

        /// <summary>
        /// 生成OptionSelectNode节点在XML里(选项表)
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // A new factory is created on each call. It supplies the option rows of a drop-down
            // field, keyed by the field's id.
            TableFactory TFactory = new TableFactory();

            string elemName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // The "id" lookup finds the ID column through the case-insensitive fallback, and its
            // text is parsed into a Guid. Text that is not a GUID throws FormatException before
            // any option element is added.
            DataTable refTableDt = TFactory.GetOptions(new System.Guid(dr["id"].ToString()));
            // Options are added in the order returned, with FieldValue as value and Text_ as text.
            // Each element takes the table-plus-field name that the Variable holds as its
            // valueRef.
            for (int i = 0; i < refTableDt.Rows.Count; i++)
            {
                XmlElement childElem = doc.CreateElement(elemName);
                childElem.SetAttribute("value", refTableDt.Rows[i]["FieldValue"].ToString());
                childElem.SetAttribute("text", refTableDt.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(childElem);
            }
        }

        /// <summary>
        /// Returns the fixed fragment of option lists and dialog descriptors for the culture. Its
        /// element names are the targets of valueRef, both in the fixed variables and in the id
        /// cases of MakeConditionVariable, so renaming an element here means changing those
        /// references too. A list is a run of same-named elements, each with a value and a text; a
        /// dialog element carries a url, a title and a feature string of window settings.
        /// </summary>
        private string GetConditionString(string language)
        {
            // Uses the same lower-cased whole-string matching as the other switches: only "en" and
            // "zh-cht" have their own text, and every other name gets the Simplified Chinese
            // fragment.
            switch (language.ToLower())
            {
                // The status, pass and attendance lists use their display words as values, so
                // those values change with the language. ScoreGrade, SendDown, MarridStatus,
                // Health and IsDefaultSingletonValue keep the same codes in all three branches.
                case "en":
                    // Dialog entries carry the page url, a title and the dialog feature string.
                    // The "&amp;" in urls is required because the string is parsed as XML.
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
                            <Select_IsDefaultSingletonValue value=""0"" text=""No""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""Yes""></Select_IsDefaultSingletonValue>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""Clan Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""Company Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""Department Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""Position Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""Rank Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
                            <JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""Job Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""Job Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""Education Information Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""Blood Group Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Public/F7Select.aspx?SelectType=speciality&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleXML.xml"" title=""Professional Title Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
                            <SpecialityLevelTree url=""Public/F7Select.aspx?SelectType=specialitylevel&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleLevelXML.xml"" title=""Professional Title Level Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Public/F7Select.aspx?SelectType=specialitycategory&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleCategoryXML.xml"" title=""Professional Title Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""Organization Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""Retirements Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""Resignation Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""Dismissal Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""Contract Category Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Cost Center Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";

                // Holds the same elements and urls as the English branch, with Traditional Chinese
                // titles and texts. The IsDefaultSingletonValue list keeps the English texts "No"
                // and "Yes" here as well.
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
							<Select_IsDefaultSingletonValue value=""0"" text=""No""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""Yes""></Select_IsDefaultSingletonValue>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部門樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath= ../XMLF7/F7PositionXML.xml"" title=""職位樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""職等樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
                            <JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""職務樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""職務類型樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""學歷樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Public/F7Select.aspx?SelectType=speciality&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleXML.xml"" title=""職稱樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
                            <SpecialityLevelTree url=""Public/F7Select.aspx?SelectType=specialitylevel&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleLevelXML.xml"" title=""職稱級別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Public/F7Select.aspx?SelectType=specialitycategory&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleCategoryXML.xml"" title=""職稱類型樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""組織級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""離退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辭職類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辭退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同類別"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
                // Used for any other culture name, with Simplified Chinese texts. It has the same
                // set of element names as the other branches, so the fixed valueRef targets exist
                // whichever branch is chosen.
                default:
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
                            <Select_IsDefaultSingletonValue value=""0"" text=""No""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""Yes""></Select_IsDefaultSingletonValue>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部门树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
                            <PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""职位树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""职等树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
                            <JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""职务树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""职务类型树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""学历树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Public/F7Select.aspx?SelectType=speciality&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleXML.xml"" title=""职称树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
                            <SpecialityLevelTree url=""Public/F7Select.aspx?SelectType=specialitylevel&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleLevelXML.xml"" title=""职称级别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Public/F7Select.aspx?SelectType=specialitycategory&amp;AllowMultiSelect=false&amp;CustomRootItemData=RangesCode&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleCategoryXML.xml"" title=""职称类型树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""组织级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""离退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辞职类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辞退类别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同类别"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
            }

        }

        /// <summary>
        /// 得到检索变量字符串
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        private string GetPreviseVariableString(string language)
        {
            // Returns thirteen fixed Variable elements for the culture. All but PositionID point
            // at v_Report_StatInfo; PositionID points at v_Report_Relation, the report's From
            // table. Each dialog entry's valueRef names a tree element in the GetConditionString
            // fragment, so the two strings must change together.
            switch (language.ToLower())
            {
                // English labels. Table, field, valueType, displayType and valueRef are the same
                // in all three branches; only fieldName changes.
                case "en":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>                            
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_Relation"" field=""PositionID"" fieldName=""Position"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""Job Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
　　　　　　　　　　　　　　<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""Job Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Job Rank Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""Job Rank Order Number"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergoryID"" fieldName=""Professional Title Type"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevelID"" fieldName=""Professional Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
				
                // Traditional Chinese labels for the same thirteen fields, with the same
                // attributes as the other branches.
                case "zh-cht":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_Relation"" field=""PositionID"" fieldName=""職位"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""職等序號"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergoryID"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevelID"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
                // Simplified Chinese labels, returned for any culture name other than "en" and
                // "zh-cht", including region-qualified names such as "en-US" or "zh-CN".
                default:
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_Relation"" field=""PositionID"" fieldName=""职位"" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeOrderNum"" fieldName=""职等序号"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergoryID"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevelID"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
            }
        }

    }
}
