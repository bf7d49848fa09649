/*
 * Turns a caller-given report name into an XML report definition: a ReportList root holding one
 * Report element with the name, the report ID, filter, sort and column options, an advanced-page
 * link, a statistics-page link and the source view. GetXmlDoc first calls the subclass's Initial
 * to set the protected fields. Three builders then each query the field catalogue for the report
 * and narrow the tables by the same HTTP session values. Catalogue rows become Variable elements,
 * mixed with fixed entries whose text follows the current culture. Two further queries list the
 * tables, and one table's fields, that an employee holds rights to for a report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using Kingdee.K3.HR.Common;
using System.Web;
using Kingdee.ERP.HRMS.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;


namespace Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition
{
    /// <summary>
    /// Base for the reports on staff who have left active service. It builds one report definition
    /// as XML, with filter, sort and column options, from the field catalogue and the session's
    /// table choice. Subclasses supply the report id, the page paths and the two values fed into
    /// the condition URLs by overriding Initial.
    /// </summary>
    public abstract class BaseOutOfPosition
    {
        /// <summary>
        /// The subclass must set reportID in Initial, or GetXmlDoc throws.
        /// </summary>
        protected string reportID;
        /// <summary>
        /// Fixed by the constructor and written out as the report's FromTable. Because it is
        /// private and readonly, a subclass cannot change it, so every report built from this class
        /// reads from the same view.
        /// </summary>
        private readonly string reportViewName;
        /// <summary>
        /// The subclass must set this page name in Initial. It is added after
        /// "../OutOfPositionManage/".
        /// </summary>
        protected string advPath;
        /// <summary>
        /// This must be set in Initial, because GetXmlDoc checks it for null, even though no method
        /// shown here reads it.
        /// </summary>
        protected string detailPath;
        /// <summary>
        /// This fills the {1} placeholder in the GradeTree URL.
        /// </summary>
        protected string menuId;
        /// <summary>
        /// This fills the {0} placeholder in the WorkTypeTree URL.
        /// </summary>
        protected string inPosition;

        /// <summary>
        /// Runs at the start of every GetXmlDoc call, before any field is checked or read. An
        /// override must set reportID, advPath and detailPath to non-null values, or GetXmlDoc
        /// throws. menuId and inPosition may stay null, and then they format as empty text in the
        /// picker URLs.
        /// </summary>
        protected abstract void Initial();

        /// <summary>
        /// Protected, so the class is only ever built through a subclass, and the view name is set
        /// before any overridden Initial can run.
        /// </summary>
        protected BaseOutOfPosition()
        {
            // The same view name also appears as the table of the fixed PositionCode sort entry
            // and of two fixed columns in GetProjectString.
            this.reportViewName = "HR_V_OutOfPosition_Relation";
        }

        /// <summary>
        /// Initial runs first so that the subclass fields are set before they are checked.
        /// </summary>
        public virtual XmlDocument GetXmlDoc(string reportName)
        {
            // Because Initial runs on every call, a subclass can set its fields there rather than
            // in its own constructor. The base constructor has already run by this point.
            Initial();
            // reportViewName is set in the constructor, so in practice this test fails only on the
            // subclass fields. The exception has no parameter name.
            if (reportID == null || reportViewName == null || advPath == null || detailPath == null)
            {
                throw new ArgumentNullException();
            }

            // A new document is created on each call, so nothing built by an earlier call is
            // shared or reused. The Report element is filled completely and is attached to the
            // root only at the end.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");
            XmlElement reportElem = doc.CreateElement("Report");

            // The culture name is stored on the Report element, and it chooses the language of all
            // fixed text below.
            String language = HRResource.GetCultureInfo().Name;
            reportElem.SetAttribute("currentInfo", language);

            // The report name is written exactly as given. The same string also selects the
            // catalogue rows in all three builders, the statistics page and the report-specific
            // fixed columns, so any change to its spelling must match in all of those places.
            XmlElement tmpElem = doc.CreateElement("Name");
            tmpElem.AppendChild(doc.CreateTextNode(reportName));
            reportElem.AppendChild(tmpElem);

            // tmpElem is reused as a variable for each simple child, but every CreateElement call
            // gives a fresh node, so the elements appended earlier are not affected.
            tmpElem = doc.CreateElement("Comment");
            // The Comment element carries the report ID, not a description.
            tmpElem.AppendChild(doc.CreateTextNode(reportID));
            reportElem.AppendChild(tmpElem);

            // The three option sections are built in the order Condition, Sort, Project, which is
            // also their order inside Report. Each builder runs its own catalogue query. The
            // condition builder may also run further queries for each field that has a reference
            // or a dropdown list.
            reportElem.AppendChild(MakeConditionElement(doc, reportName, language));

            reportElem.AppendChild(MakeSortElement(doc, reportName, language));

            reportElem.AppendChild(MakeProjectElement(doc, reportName, language));

            // An empty advPath passes the null check above and gives the bare folder path,
            // ../OutOfPositionManage/, as the link.
            tmpElem = doc.CreateElement("HighLevel");
            XmlElement url2Elem = doc.CreateElement("Url");
            // The Url is relative and is joined by plain string concatenation, with no escaping of
            // advPath.
            url2Elem.AppendChild(doc.CreateTextNode("../OutOfPositionManage/" + advPath));
            tmpElem.AppendChild(url2Elem);
            reportElem.AppendChild(tmpElem);

            // The switch below compares the report name exactly, case included. For example,
            // retireemployeereport in lower case takes the default page, not the retirement page.
            tmpElem = doc.CreateElement("StatisticMode");
            // One Url element is created and exactly one switch branch fills it, so StatisticMode
            // always holds a single link.
            XmlElement urlElement = doc.CreateElement("Url");
            // Report names other than the two listed use the inactive-service statistics page.
            switch (reportName)
            {
                case "RetireEmployeeReport":
                    urlElement.AppendChild(doc.CreateTextNode("../OutOfPositionManage/RetireEmployeeManagement_Stat.aspx"));
                    break;
                case "DimissionEmployeeReport":
                    urlElement.AppendChild(doc.CreateTextNode("../OutOfPositionManage/DimissionEmployeeManagement_Stat.aspx"));
                    break;
                default:
                    urlElement.AppendChild(doc.CreateTextNode("../OutOfPositionManage/InUnactivatedServiceEmployeeManagement_Stat.aspx"));
                    break;
            }
            tmpElem.AppendChild(urlElement);
            reportElem.AppendChild(tmpElem);

            // From holds a single FromTable element. The tables named in the condition, sort and
            // column Variables are not listed here.
            tmpElem = doc.CreateElement("From");

            XmlElement fromTableElem = doc.CreateElement("FromTable");

            // Every report built here reads from the same relation view.
            fromTableElem.AppendChild(doc.CreateTextNode(this.reportViewName));

            tmpElem.AppendChild(fromTableElem);
            reportElem.AppendChild(tmpElem);

            // At this point the Report children stand in the order Name, Comment, Condition, Sort,
            // Project, HighLevel, StatisticMode, From.
            doc.DocumentElement.AppendChild(reportElem);

            return doc;
        }

        /// <summary>
        /// Builds the Condition element. Its children are a blank Variable, the fixed variables,
        /// the fixed option lists and picker definitions, and then the catalogue fields for this
        /// report. Each catalogue field is preceded by any option nodes it needs. An override
        /// replaces the whole section, including the table filter, so the filter rules shared with
        /// the other two builders would then have to be repeated there by hand.
        /// </summary>
        protected virtual XmlElement MakeConditionElement(XmlDocument doc, string reportName, string language)
        {
            // Each branch below overwrites this value, so the empty start value never reaches the
            // SQL.
            string filterString = "";
                      
            // The three report element builders pick tables in the same way. A non-blank
            // "SelectedMultiTable" session value limits them to the base tables (type 1) plus that
            // one type-2 table. Otherwise, if "SetMultiTableSingletonValue" is true, the type-2
            // tables in one fixed category are added. If neither applies, only type-1 tables are
            // used. Any change here must be repeated in MakeSortElement and MakeProjectElement.
            if (System.Web.HttpContext.Current.Session["SelectedMultiTable"] != null && System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                // The test above trims a copy of the value, but the value read here is not
                // trimmed, so any surrounding spaces stay inside the quoted id.
                String tableID = System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString();
                // Single quotes are doubled because the session value is placed inside a SQL
                // string literal. For example, a'b becomes a''b.
                filterString = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = '" + tableID.Replace("'", "''") + "')) ";
            }
            else if (System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()) == true)
            {
                // bool.Parse in the test above accepts True or False in any case and with
                // surrounding spaces. Any other stored text throws FormatException instead of
                // falling through to the type-1 filter. The Exists test keeps a type-2 table only
                // when it belongs to the one category named in the subquery, while type-1 tables
                // pass whatever their category.
                filterString = @" And ( C.TableType = 1 Or Exists(SELECT H.ID 
															FROM HRMS_Tables H
															Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
															Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																And H.Tabletype = 2 and  H.ID = C.id )) ";
            }
            else
            {
                // With neither session value set, type-2 tables are left out entirely, and only
                // type-1 fields can be filtered.
                filterString = " And C.TableType = 1 ";
            }

            // Three field IDs are always left out of the filter list. The '?' markers are
            // positional, so the parameters passed below must stay in the order ReportName, then
            // status.
            string sqlCmd = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,						
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName,
										A.FBusinessTypeID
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
									And D.status = ? " + filterString + "Order by C.FSequence";

            // MakeConditionVariable, MakeSelectNode and MakeInputOptionSelectNode read the
            // selected columns by name. Dropping or renaming one, such as RefFieldSysName or
            // FBusinessTypeID, makes that DataRow lookup throw for every row. The join to
            // HRMS_TableCategoryMembers can repeat a field once for each category its table
            // belongs to. Distinct collapses those repeats because no category column is selected.
            DataTable dataTable;
            // The status value chooses which membership of the report field list is read.
            // Conditions use 2, sort fields use 4 and columns use 1. The same field can therefore
            // appear in one list and not in another.
            DbUtils.RunSelectCommand(sqlCmd, out dataTable,
                DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
                DbUtils.MakeInt32InParam("status", 2)
                );

            // The element belongs to doc but is not attached here. GetXmlDoc appends it to the
            // Report element.
            XmlElement element = doc.CreateElement("Condition");
            StringBuilder strBuilder = new StringBuilder();
            // The fixed variables and the fixed option lists are joined into one fragment, so both
            // are parsed together in the single InnerXml assignment below. A malformed entry in
            // either one makes that assignment throw XmlException.
            strBuilder.Append(GetVariableString(language));
            // The condition XML holds the placeholders {0} and {1}. {0} is filled with inPosition
            // in the WorkTypeTree URL, and {1} with menuId in the GradeTree URL. string.Format
            // reads every brace, so any literal '{' or '}' added to these strings must be doubled,
            // or the call throws FormatException. A null field simply formats as an empty string.
            strBuilder.Append(string.Format(GetConditionString(language), inPosition, menuId));
            // The blank Variable goes first, then the fixed variables and option lists, then one
            // Variable per catalogue row. Setting InnerXml replaces any children, so this must
            // happen before the loop appends the catalogue variables.
            element.InnerXml = @"
					<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
					" + strBuilder.ToString();

            // With no matching rows, the Condition element keeps only the blank and fixed entries
            // and is still returned. Each row is passed together with element itself, so
            // MakeConditionVariable can append option nodes as well as the Variable.
            foreach (DataRow dr in dataTable.Rows)
            {
                MakeConditionVariable(doc, dr, element, language);
            }

            return element;
        }

        /// <summary>
        /// Builds the Sort element from the fixed sort entries, followed by one Variable for each
        /// catalogue field listed for this report under the sort status. Unlike the condition
        /// builder, it adds no option nodes and makes no query per row.
        /// </summary>
        protected virtual XmlElement MakeSortElement(XmlDocument doc, string reportName, string language)
        {
            string filterString = "";
           
            // The table filter must stay the same as in MakeConditionElement, or a table could be
            // filterable but not sortable.
            if (System.Web.HttpContext.Current.Session["SelectedMultiTable"] != null && System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                // Quotes are doubled as in the condition builder, so one session value gives
                // identical filter text in both sections.
                String tableID = System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString();
                filterString = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = '" + tableID.Replace("'", "''") + "')) ";
            }
            else if (System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()) == true)
            {
                filterString = @" And ( C.TableType = 1 Or Exists(SELECT H.ID 
															FROM HRMS_Tables H
															Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
															Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																And H.Tabletype = 2 and  H.ID = C.id ))  ";
            }
            else
            {
                filterString = " And C.TableType = 1 ";
            }

            // This query leaves out the reference-table joins because sort variables only need the
            // table, the field and the localised name.
            string sqlCmd = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT, 
									A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID, C.Sys_table_name As TableSysName, C.FSequence,  A.InputType,A.FBusinessTypeID
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
									And D.status = ? " + filterString + "Order by C.FSequence";

            // This query excludes none of the field IDs that are kept out of the filter list.
            // Those fields can therefore still be offered for sorting if the report lists them
            // under the sort status.
            DataTable dataTable;
            DbUtils.RunSelectCommand(sqlCmd, out dataTable,
                    DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
                    DbUtils.MakeInt32InParam("status", 4)
                    );

            // InnerXml is set before the loop, because setting it afterwards would replace the
            // Variables that the loop appends.
            XmlElement element = doc.CreateElement("Sort");
            // The fixed sort variables come before the catalogue fields.
            element.InnerXml = GetSortString(language);

            // Rows are ordered only by table sequence, so the order of fields inside one table is
            // whatever the database returns.
            foreach (DataRow dr in dataTable.Rows)
            {
                // MakeSortVariable returns its element instead of appending it, so this loop does
                // the appending in row order.
                element.AppendChild(MakeSortVariable(doc, dr, language));
            }

            return element;
        }

        /// <summary>
        /// Builds the Project element, the list of selectable columns. One catalogue field is
        /// lifted to the front. The fixed columns for the report name come next, then the other
        /// catalogue fields listed under the column status. This is the only builder whose query
        /// returns RefTableType, which MakeProjectVariable reads for every non-singleton field.
        /// </summary>
        protected virtual XmlElement MakeProjectElement(XmlDocument doc, string reportName, string language)
        {
            string filterString = "";
            
            if (System.Web.HttpContext.Current.Session["SelectedMultiTable"] != null && System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                // The same quoting and filter text as in the other two builders keeps the column
                // list drawn from the same tables as the filter and sort lists.
                String tableID = System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString();
                filterString = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = '" + tableID.Replace("'", "''") + "')) ";
            }
            else if (System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(System.Web.HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()) == true)
            {
                filterString = @" And ( C.TableType = 1 Or Exists(SELECT H.ID 
															FROM HRMS_Tables H
															Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
															Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																And H.Tabletype = 2 and  H.ID = C.id )) ";
            }
            else
            {
                filterString = " And C.TableType = 1 ";
            }

            // RefTableType is selected here and nowhere else, because MakeProjectVariable writes
            // it to refTableType. The LEFT joins leave the reference columns as DBNull for fields
            // that have no reference.
            string sqlCmd = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
										A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
										A.TableID, C.Sys_table_name As TableSysName, C.FSequence, 
										F.sys_table_name As RefTableSysName,F.TableType As RefTableType,						
										E.sys_field_name_ AS RefFieldSysName, 
										G.sys_field_name_ As RefDisplayFieldSysName,
										A.FBusinessTypeID
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where  D.ReportName = ?
									And D.status = ? " + filterString + "Order by C.FSequence";

            // Status 1 is also the value that GetRightTables and GetFieldsByEmployee use, so the
            // permission lists and this column list draw on the same report field memberships.
            DataTable dataTable;
            DbUtils.RunSelectCommand(sqlCmd, out dataTable,
                    DbUtils.MakeNVarCharInParam("ReportName", reportName, 50),
                    DbUtils.MakeInt32InParam("status", 1)
                    );


            // The fixed columns from GetProjectString carry no refTable or fBusinessTypeID
            // attributes. Every catalogue column gets both, possibly empty, so code reading this
            // XML sees two shapes of Variable.
            XmlElement element = doc.CreateElement("Project");

            // Which fixed columns are added depends on the report name. Names other than the three
            // known reports get only the common ones.
            element.InnerXml = GetProjectString(language, reportName);
            // The catalogue row with this ID is lifted out of the result and placed ahead of the
            // fixed columns from GetProjectString, so it is always the first column. It is removed
            // from the table afterwards so the loop below does not add it a second time. Only the
            // first match is moved. If the report has no such field, the fixed columns stay first.
            DataRow[] rows = dataTable.Select("ID='5C5420A1-CBC6-4263-AD63-0E801A3511A9'");
            if (rows.Length > 0)
            {
                // If the fixed XML held no elements, FirstChild would be null and InsertBefore
                // would append instead, which still leaves this field first.
                element.InsertBefore(MakeProjectVariable(doc, rows[0], language), element.FirstChild);
                // The row is removed before the foreach starts. Changing the row collection while
                // it is being enumerated would throw.
                dataTable.Rows.Remove(rows[0]);
            }

            foreach (DataRow dr in dataTable.Rows)
            {
                // Every remaining row becomes a column, in table sequence order, after the fixed
                // columns.
                element.AppendChild(MakeProjectVariable(doc, dr, language));
            }

            return element;

        }

        /// <summary>
        /// Turns one catalogue row into a condition Variable with table, field, localised name,
        /// value type, picker kind and option reference. Option nodes needed by the picker are
        /// appended to parentElem first, and then the Variable itself is appended. The method
        /// returns nothing, so its only effect is on parentElem.
        /// </summary>
        protected virtual void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
        {
            XmlElement element = doc.CreateElement("Variable");

            #region 设置Attribute

            #region table
            // TableSysName and FieldSysName are the system names aliased in the condition query. A
            // DBNull value gives an empty attribute, because DBNull formats as empty text.
            element.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            #endregion

            #region field
            element.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            #endregion

            #region fieldName
            string fieldName;
            // Only "en" and "zh-cht" (in any case) choose another name column. Every other culture
            // shows Name.
            switch (language.ToLower())
            {
                case "en":
                    // A DBNull Name_En gives an empty fieldName. There is no fallback to the Name
                    // column, and the same holds for Name_CHT below.
                    fieldName = dr["Name_En"].ToString();
                    break;

                case "zh-cht":
                    fieldName = dr["Name_CHT"].ToString();
                    break;

                default:
                    fieldName = dr["Name"].ToString();
                    break;
            }
            element.SetAttribute("fieldName", dr == null ? string.Empty : fieldName);
            #endregion

            #region valueType
            if (dr == null)
                element.SetAttribute("valueType", string.Empty);
            else
            {
                // DataType holds a SqlDbType member name. Case is ignored, so "nvarchar"
                // works. Any other text is read as Variant and takes the default type.
                SqlDbType dataType;
                // Besides names, Enum.TryParse also accepts a numeric string and reads it as the
                // enum's underlying value. For example, datetime parses to DateTime and gives the
                // datetime type, while an unknown text such as money2 fails, becomes Variant and
                // gives string.
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out dataType)) dataType = SqlDbType.Variant;
                // Every case sets valueType exactly once, so a catalogue condition Variable always
                // carries this attribute.
                switch (dataType)
                {
                    // Only DateTime and SmallDateTime count as dates here. Date, DateTime2 and
                    // DateTimeOffset reach the default and are typed string.
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        element.SetAttribute("valueType", "datetime");
                        break;
                    // SmallMoney is not listed, so it falls to the default and is typed string
                    // rather than numeric.
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        element.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NChar:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        // These two string-typed fields are typed as Guid, which overrides their
                        // stored type. Every other character field is typed as string.
                        if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F" || dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")
                            element.SetAttribute("valueType", "Guid");
                        else
                            element.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        element.SetAttribute("valueType", "int");
                        break;
                    // Image is grouped with the text types, so binary fields get the text value
                    // type.
                    case SqlDbType.Image:
                    case SqlDbType.NText:
                    case SqlDbType.Text:
                        element.SetAttribute("valueType", "text");
                        break;
                    // UniqueIdentifier fields get Guid directly, the same value that the two
                    // character fields above are given.
                    case SqlDbType.UniqueIdentifier:
                        element.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.Bit:
                        element.SetAttribute("valueType", "bit");
                        break;
                    // Types not listed here, such as Float or Real, fall back to string.
                    default:
                        element.SetAttribute("valueType", "string");
                        break;
                }
            }
            #endregion

            #region displayType and valueRef
            // The listed field IDs use fixed pickers. Each one's valueRef names an element defined
            // in GetConditionString, so a valueRef without a matching element there leaves the
            // picker with no definition. The comparison uses the upper-case ID, so the case labels
            // must stay upper case.
            switch (dr["ID"].ToString().ToUpper())
            {
                // These fixed cases take precedence over the catalogue-based choice in the default
                // branch. No per-field query runs for them, and their options or dialog definition
                // come only from GetConditionString.
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "C360A2DF-CC20-4A33-8710-C5F798A99694":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "PositionTree");
                    break;
                // In the GetConditionString XML, a select reference names repeated elements that
                // carry value and text, while a dialog reference names one element that carries
                // url, title and feature. Each valueRef in these cases follows that split.
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    element.SetAttribute("displayType", "select");
                    element.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "NationTree");
                    break;
                case "03490E78-5FF8-4C80-8A46-727AEE6979CD":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
                    element.SetAttribute("displayType", "select");
                    element.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E":
                    element.SetAttribute("displayType", "select");
                    element.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "FireTypeTree");
                    break;

                case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "ContractCategoryTree");
                    break;

                case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205":
                    element.SetAttribute("displayType", "dialog");
                    element.SetAttribute("valueRef", "CostCenterTree");
                    break;
                default:
                    {
                        // The default branch chooses a picker from the catalogue. A field with no
                        // reference field gets a yes/no list, its own input options, or a plain
                        // input. A field with a reference field gets a list read from the
                        // referenced table.
                        if (dr["RefFieldSysName"] == DBNull.Value)
                        {
                            // The column name is compared after lower-casing and trimming, so
                            // "IsDefaultSingletonValue" in any case is matched.
                            if (dr["FieldSysName"] != null && dr["FieldSysName"] != DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                            {
                                // This name test runs before the input-type test, so such a field
                                // gets the shared yes/no list even when it is also marked as a
                                // dropdown.
                                element.SetAttribute("displayType", "select");
                                element.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            }
                            else
                            {
                                // The inputtype and DataType tests lower-case and trim their
                                // values, so the catalogue may store these values in any case. Bit
                                // fields always use the shared yes/no list, whatever their input
                                // type.
                                if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
                                {
                                    // Bit is checked here on the raw DataType text, not on the
                                    // value parsed for valueType. Only the text bit, after
                                    // trimming and lower-casing, matches, so a numeric DataType
                                    // that parsed to Bit above does not.
                                    if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                                    {
                                        // The yes/no options for this reference come from
                                        // GetConditionString, so no options query runs for this
                                        // field.
                                        element.SetAttribute("displayType", "select");
                                        element.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                    }
                                    else
                                    {
                                        element.SetAttribute("displayType", "select");
                                        // valueRef is the table system name joined to the field
                                        // system name with no separator. For example, table HM_X
                                        // and field Sex give HM_XSex. MakeInputOptionSelectNode
                                        // uses the same joined string as the tag of each option
                                        // element, which is how the picker finds its options.
                                        element.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                                        // One options query runs for each dropdown field, and its
                                        // option nodes are placed in the Condition element ahead
                                        // of this Variable.
                                        MakeInputOptionSelectNode(doc, dr, parentElem);
                                    }
                                }
                                else
                                {
                                    // A bit field that is not a dropdown still gets the yes/no
                                    // list, the same as a dropdown bit field.
                                    if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                                    {
                                        element.SetAttribute("displayType", "select");
                                        element.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                    }
                                    else
                                    {
                                        // Empty displayType and valueRef are still written, so
                                        // every catalogue Variable has both attributes. Empty
                                        // values mean a plain input.
                                        element.SetAttribute("displayType", string.Empty);
                                        element.SetAttribute("valueRef", string.Empty);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A referenced field becomes a select only when its reference table is
                            // in one of the three categories checked by IsExistFieldInCode. For
                            // any other reference table the input is left plain.
                            if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                            {
                                element.SetAttribute("displayType", "select");
                                // The valueRef is built from the same joined names as in the
                                // dropdown case, so a table and field pair uses the same tag
                                // however its options are filled.
                                element.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                                // MakeSelectNode reads the reference columns from this same row,
                                // which the condition query fills through its LEFT joins.
                                MakeSelectNode(doc, dr, parentElem);
                            }
                            else
                            {
                                element.SetAttribute("displayType", string.Empty);
                                element.SetAttribute("valueRef", string.Empty);
                            }
                        }
                    }
                    break;
            }
            #endregion

            #endregion

            // The Variable is appended only after its option nodes. MakeInputOptionSelectNode and
            // MakeSelectNode have already added those nodes to parentElem, so inside the Condition
            // element a field's option nodes come before its own Variable.
            parentElem.AppendChild(element);
        }

        /// <summary>
        /// Returns true when the table with this system name belongs to at least one of three fixed
        /// categories. A name longer than 50 characters is passed through the 50-character
        /// parameter, so it may not match.
        /// </summary>
        protected virtual bool IsExistFieldInCode(string tableSysName)
        {
            // Only whether any row exists matters. The selected B.Name is never read.
            DataTable dt;
            string sqlCmd = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE ((A.CategoryID = '3DE32DA9-B832-458B-9EC4-C4CC5D13B084') OR
									(A.CategoryID = 'E9309364-50A4-4B67-A8D1-CB5EFE07293C') OR (A.CategoryID = 'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'))
								And B.sys_table_name = ?";
            // This runs once for each referenced field in the condition list, with no caching
            // between fields or between calls.
            DbUtils.RunSelectCommand(sqlCmd, out dt,
                DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50));

            // A true result lets the caller build a select list from the referenced table. False
            // leaves the field as a plain input.
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// Adds one option element per row of the referenced table. The tag is the joined table and
        /// field system name, and each option's value and text come from the ID and Name columns of
        /// the returned table.
        /// </summary>
        protected virtual void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            string xmlTagName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            string refTableSysName = dr["RefTableSysName"].ToString();
            // If a business type is set, it is added to the table name after '!'. For example, T1
            // with type X becomes T1!X, and TableDB.GetRefFieldDataTable receives that combined
            // string.
            if(dr["FBusinessTypeID"]!=null && dr["FBusinessTypeID"].ToString()!=string.Empty)
            {
                refTableSysName = refTableSysName + "!" + dr["FBusinessTypeID"].ToString();
            }
            // GetRefFieldDataTable receives the display field before the key field. The loop below
            // then reads the ID and Name columns of the returned table.
            DataTable dataTable = TableDB.GetRefFieldDataTable(refTableSysName, dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());

            // An empty result adds no option nodes, so the select picker has nothing to offer.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The same tag is repeated for every option, so the Condition element gets one
                // sibling element per option under this shared name.
                XmlElement nodeElement = doc.CreateElement(xmlTagName);
                nodeElement.SetAttribute("value", dataTable.Rows[i]["ID"].ToString());
                nodeElement.SetAttribute("text", dataTable.Rows[i]["Name"].ToString());
                parentElem.AppendChild(nodeElement);
            }
        }

        /// <summary>
        /// Adds the field's input options as option elements. Each option takes FieldValue as its
        /// value and Text_ as its text.
        /// </summary>
        void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // A new factory is created on each call, which means one for each dropdown field in
            // the condition list.
            TableFactory tableFactory = new TableFactory();

            // The tag is built the same way as the valueRef in MakeConditionVariable, which is
            // what links these options to that Variable.
            string xmlTagName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // new Guid throws FormatException if the id column is not a GUID string.
            DataTable dataTable = tableFactory.GetOptions(new Guid(dr["id"].ToString()));
            // An empty options table adds nothing, so the dropdown then has no choices.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                XmlElement nodeElement = doc.CreateElement(xmlTagName);
                nodeElement.SetAttribute("value", dataTable.Rows[i]["FieldValue"].ToString());
                nodeElement.SetAttribute("text", dataTable.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(nodeElement);
            }
        }

        /// <summary>
        /// Sort variables default to ascending, with no statistics shown and none computed. Only
        /// the fixed PositionCode entry in GetSortString turns statistics on.
        /// </summary>
        protected virtual XmlElement MakeSortVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement element = doc.CreateElement("Variable");

            // Sort variables carry only table, field, localised name and the sort and statistic
            // flags. No type or picker attributes are written.
            element.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());

            element.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());

            string fieldName;
            switch (language.ToLower())
            {
                case "en":
                    fieldName = dr["Name_En"].ToString();
                    break;

                case "zh-cht":
                    fieldName = dr["Name_CHT"].ToString();
                    break;

                default:
                    fieldName = dr["Name"].ToString();
                    break;
            }
            element.SetAttribute("fieldName", dr == null ? string.Empty : fieldName);

            element.SetAttribute("sort", "ASC");
            element.SetAttribute("displayStatistic", "false");
            element.SetAttribute("statistic", "false");

            return element;
        }

        /// <summary>
        /// Builds one column Variable from a catalogue row. The singleton-value field gets a fixed
        /// reference to a public code table and a fixed business type. Any other field copies its
        /// reference table, field, table type, display field and business type from the row. The
        /// name and the default tick are set after either branch.
        /// </summary>
        protected virtual XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement element = doc.CreateElement("Variable");

            string fieldName;
            // The singleton-value field is shown from a public code table, not from its catalogue
            // reference. The display column follows the current culture, and the business type is
            // fixed.
            if (dr["FieldSysName"] != null && dr["FieldSysName"] != DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
            {
                #region 设置Attribute
                #region table
                element.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                #endregion

                #region field
                element.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                #endregion
                // refTableType is written as 0 for this field only. Every other field takes
                // RefTableType from the catalogue.
                element.SetAttribute("refTable", "HR_Base_PublicCode");
                element.SetAttribute("refField", "FEnum");
                element.SetAttribute("refTableType", "0");
                // This switch compares the exact culture name, case included, while the fieldName
                // switches lower-case it. A culture named with different case, such as "zh-cht",
                // falls to the default and shows FName.
                switch (HRResource.GetCultureInfo().Name)
                {
                    // zh-CHS and the default both choose FName, so only zh-CHT and en change the
                    // display column.
                    case "zh-CHS":
                        element.SetAttribute("showField", "FName");
                        break;
                    case "zh-CHT":
                        element.SetAttribute("showField", "FName_CHT");
                        break;
                    case "en":
                        element.SetAttribute("showField", "FName_EN");
                        break;
                    default:
                        element.SetAttribute("showField", "FName");
                        break;
                }
                #endregion

                // This fixed value is written in place of the row's own FBusinessTypeID.
                element.SetAttribute("fBusinessTypeID", "36923DC7-D782-4A8E-AB5E-BB97F80D069B");
            }
            else
            {
                #region 设置Attribute
                #region table
                element.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                #endregion

                #region field
                element.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                #endregion

                #region refTable
                // For fields with no reference, the LEFT joins give DBNull here, which becomes an
                // empty attribute.
                element.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
                #endregion

                #region refField
                element.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
                #endregion

                #region refTableType
                // Only the column query selects RefTableType, so passing a row from the condition
                // or sort query here would make this lookup throw.
                element.SetAttribute("refTableType", dr == null ? string.Empty : dr["RefTableType"].ToString());
                #endregion

                #region showField
                element.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
                #endregion
                // All six reference attributes are written even when empty, so every non-singleton
                // column Variable has the same attribute set.
                element.SetAttribute("fBusinessTypeID", dr == null ? string.Empty : dr["FBusinessTypeID"].ToString());
            }
            #region fieldName
            // The name follows the language argument, while showField above follows the culture
            // read from HRResource. GetXmlDoc passes that culture's name, so the two choices agree
            // when the call comes from there.
            switch (language.ToLower())
            {
                case "en":
                    fieldName = dr["Name_En"].ToString();
                    break;

                case "zh-cht":
                    fieldName = dr["Name_CHT"].ToString();
                    break;

                default:
                    fieldName = dr["Name"].ToString();
                    break;
            }
            element.SetAttribute("fieldName", dr == null ? string.Empty : fieldName);
            #endregion


            #region checked
            // Four fixed field IDs are always ticked. Any other field is ticked only when its
            // table is the one stored in SelectedMultiTable. That comparison ignores case and
            // surrounding spaces in the session value, but not in TableID.
            switch (dr["ID"].ToString().ToUpper())
            {
                // This is the field ID that MakeProjectElement moves to the front, so the first
                // column is always ticked.
                case "5C5420A1-CBC6-4263-AD63-0E801A3511A9":
                    element.SetAttribute("checked", "true");
                    break;

                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    element.SetAttribute("checked", "true");
                    break;
                case "8762B980-A695-4C87-8BF3-B21060D8C920":
                    element.SetAttribute("checked", "true");
                    break;

                case "0314703F-843C-46F1-8887-DF363372523A":
                    element.SetAttribute("checked", "true");
                    break;

                default:
                    // Unlike the table filters, this test does not skip a blank session value. It
                    // only checks for null.
                    if (HttpContext.Current.Session["SelectedMultiTable"] != null)
                    {
                        string tableAuth = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                        // For example, a session value of " ab12 " upper-cased and trimmed gives
                        // AB12, which matches a TableID of ab12 after upper-casing. A TableID with
                        // surrounding spaces would not match, because only the session side is
                        // trimmed.
                        if (tableAuth.ToUpper().Trim() == dr["TableID"].ToString().ToUpper())
                            element.SetAttribute("checked", "true");
                        else
                            element.SetAttribute("checked", "false");
                    }
                    else
                        element.SetAttribute("checked", "false");
                    break;

            }
            #endregion

            #endregion

            return element;

        }

        /// <summary>
        /// Lists the employee's permitted personnel tables that have at least one column field in
        /// the given report. Returns null, not an empty table, when there are none, so callers must
        /// check for null.
        /// </summary>
        public virtual DataTable GetRightTables(Guid EmployeeID, string reportName)
        {
            // The rights come from three sources: the employee's own grants, schemes owned by the
            // employee or by an active position they hold, and schemes owned by an organisation
            // unit that contains their unit. The highest rightType per table wins, and tables
            // whose highest right is 0 are dropped.
            string cmdText =
            @"SELECT distinct ht.ID,ht.sys_table_name,ht.name,ht.TableType,ht.IsLocked,ht.FSequence,hrt.tableid,hrt.rightType 
							FROM hrms_tables ht
							inner join
							(
								--已受权的表
								select Fr.tableid as tableid,max(Fr.rightType) as rightType
								from
								(
									--个人的
									select tableid,rightType from HRMS_EmployeeRight_Table where EM_ID = ? 
									
									union

									select distinct hdt.FTableID as tableid,hdt.FRightType as rightType from HRMS_DataRightScheme_Table hdt 
									join (
										--方案里是emp/position的
										select hdo.schemaid as SchemaId
										from hm_employees hm
										join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
										join org_position op on op.id = ope.positionid and op.isdelete=0
										join org_unit ou on ou.id = op.unitid and ou.statusid=1 
										join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
										where hdo.schemaid is not null and hm.EM_ID = ? 
										union
										
										--方案里是组织单元的
										select hou.schemaid as SchemaId
										from hm_employees hm
										join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
										join org_position op on op.id = ope.positionid and op.isdelete=0
										join org_unit ou on ou.id = op.unitid and ou.statusid=1 
										join (
											select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit'
										) hou on ou.code like hou.code+'%'
										where hou.schemaid is not null and hm.EM_ID = ? 
									) hs on hs.SchemaID = hdt.FSchemeID
									inner join HRMS_DataRightScheme hd on hdt.FSchemeID = hd.FID And hd.FIsDeleted = 0
								) Fr Group By Fr.tableid

							) hrt on hrt.tableid = ht.id and hrt.RightType>0
							join HRMS_TableCategoryMembers htcmA on htcmA.tableid = ht.id and htcmA.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'/*人事信息表*/
							join HRMS_TableCategoryMembers htcmB on htcmB.tableid = hrt.tableid and (htcmB.CategoryID ='A0BD2295-E955-488E-AE6B-974918722F77'/*一对一员工信息表*/ 
							or htcmB.CategoryID='3D8926E5-AF3E-4F51-82F8-8665FAA2488D'/*一对多员工信息表*/) 							
							left join HRMS_Fields e on ht.id = e.tableid
							inner join PUB_ReportFieldMembers f ON f.FieldID = e.ID And f.status = 1
							where f.ReportName = ? 
							Order by ht.FSequence
						";
            // A personal grant counts with no further status checks. A scheme counts only for an
            // employee with status 1, in a position not deleted, within a unit with status 1, and
            // only if the scheme is not marked deleted. A unit-owned scheme applies by code
            // prefix. For example, a scheme owned by the unit with code 01 reaches an employee in
            // unit 0102, since 0102 is like 01%.
            DataTable objectTable;
            // The three employee parameters fill the three EM_ID markers in the order they appear
            // in the SQL text. The names are not used to match them.
            DbUtils.RunSelectCommand(cmdText, out objectTable,
                DbUtils.MakeGuidInParam("emid1", EmployeeID),
                DbUtils.MakeGuidInParam("emid2", EmployeeID),
                DbUtils.MakeGuidInParam("emid3", EmployeeID),
                DbUtils.MakeNVarCharInParam("reportName", reportName, 100));
            // Each table must sit in the fixed category joined as htcmA and in at least one of the
            // two joined as htcmB. It must also have at least one field listed for the report
            // under status 1. The inner join on report members makes the left join to fields act
            // as an inner join, and Distinct then folds the per-field rows into one per table. A
            // null table and an empty one both become null here.
            if (objectTable != null && objectTable.Rows.Count > 0)
            {

                return objectTable;
            }
            else
            {
                return null;
            }
        }

        #region 获取字段权限

        /// <summary>
        /// Returns the given table's fields that the employee has a non-zero right to and that are
        /// columns of the report, ordered by Sequence_.
        /// </summary>
        public DataTable GetFieldsByEmployee(Guid tableID, Guid EmployeeID, string reportName)
        {
            // The SQL is built as text from the display-name column for the culture, an optional
            // exclusion list, an optional UNION half for two tables, and then the rights query.
            // The employee and table IDs are written into the text as hyphenated Guid strings.
            // Only the report name is passed as a parameter, and it fills the single '?' marker.
            DataTable tableInfo;
            string cmdText = "";
            string mulitlanguage = "";
            // Without an alias, the default keeps the column name Name. A DataTable lookup by
            // "name" still finds it, because column lookups ignore case when the name is unique.
            mulitlanguage = "HRMS_Fields.Name";
            // Every branch yields a column named "name". The default keeps HRMS_Fields.Name, while
            // the two other languages alias their own column to that name.
            switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower().Trim())
            {
                case "zh-cht":
                    mulitlanguage = " HRMS_Fields.Name_cht as name ";
                    break;
                case "en":
                    mulitlanguage = " HRMS_Fields.Name_en as name ";
                    break;
                default:
                    break;
            }
            // This stays empty for every table except the one tested below, so the extra
            // conditions apply only to that table.
            string notInFields = "";
            // For this table, locked fields and the listed identity columns are left out.
            if (tableID == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))
            {
                // The list compares sys_field_name_, so these are field system names. IsLocked <>
                // 1 also drops rows whose IsLocked is null, because a comparison with null is
                // never true.
                notInFields = " and HRMS_Fields.IsLocked <> 1 and sys_field_name_ not in ('IDCardID','Name','Code','UniqueCertificateClass','PastportNum','Status')";
            }
            // For these two tables, the fields of one fixed table are added through the UNION with
            // RightType 2, without any permission check or report filter. Both halves of the UNION
            // must keep the same column order.
            if (tableID == new Guid("ABDBF650-145C-40E6-A683-E62359185E0A")||tableID==new Guid("9B262E37-B055-4C74-8665-BA570919B5A9"))
            {
                // UNION removes rows repeated across the two halves, and the ORDER BY at the end
                // of the second half sorts the combined result. A field found in both halves with
                // different RightType values stays twice. Within each half, the LEFT join to input
                // options can give one row per option. Distinct folds them, since InputOptionID
                // comes out as 'true' when any option row exists and null otherwise.
                cmdText = @"SELECT DISTINCT HRMS_Fields.ID, " + mulitlanguage + @", sys_field_name_ AS SysName, DataType, DataLength, HRMS_Fields.TableID, RefFieldID, 
								RefShowFieldID, AllowNull, DefaultExpress, InputType,FF7Parameter, Remark, Status, HRMS_Fields.Built_in, 
								Category, Alias, Sequence_ ,IsLocked,FBusinessTypeID,FF7NameFieldID,
								'InputOptionID' = CASE  when HRMS_Fields_InputOptions.ID is not null   THEN 'true'								
								WHEN HRMS_Fields_InputOptions.ID is not null THEN 'false'  ELSE NULL END,2 as RightType
								FROM HRMS_Fields                             
								LEFT JOIN HRMS_Fields_InputOptions  ON HRMS_Fields.ID = HRMS_Fields_InputOptions.FieldID AND HRMS_Fields_InputOptions.ID IS NOT NULL
								WHERE  HRMS_Fields.TableID = 'ED4D348C-8CBF-40AA-8192-3E3AA0797B27' 
								AND HRMS_Fields.ID<>'{908423ED-CD8E-4970-9E4D-5084F127D756}'
                    UNION
                                ";
            }
            // RightType is the highest of the employee's own grant and their scheme grants. A
            // field with no grant, or only grants of 0, is left out.
            cmdText = cmdText + @"SELECT DISTINCT HRMS_Fields.ID, " + mulitlanguage + @", sys_field_name_ AS SysName, DataType, DataLength, HRMS_Fields.TableID, RefFieldID, 
								RefShowFieldID, AllowNull, DefaultExpress, InputType,FF7Parameter, Remark, HRMS_Fields.Status, HRMS_Fields.Built_in, 
								Category, Alias, Sequence_ ,IsLocked,FBusinessTypeID,FF7NameFieldID,
								'InputOptionID' = CASE  when HRMS_Fields_InputOptions.ID is not null   THEN 'true'								
								WHEN HRMS_Fields_InputOptions.ID is not null THEN 'false'  ELSE NULL END,RightType 
							    FROM HRMS_Fields
                            inner join (
													select Fr.FieldID as FieldID,max(Fr.rightType) as rightType
														from (
															select FieldID,rightType from HRMS_EmployeeRight_Field where  em_id =  '" + EmployeeID.ToString() + @"'
																union
															select distinct hdf.FFieldID as FieldID,hdf.FRightType as rightType from HRMS_DataRightScheme_Field hdf 
																join (select hdo.schemaid as SchemaId
																	from hm_employees hm
																		join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
																		join org_position op on op.id = ope.positionid and op.isdelete=0
																		join org_unit ou on ou.id = op.unitid and ou.statusid=1 
																		join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
																	where hdo.schemaid is not null and hm.EM_ID = '" + EmployeeID.ToString() + @"'
																	union
																	select hou.schemaid as SchemaId
																	from hm_employees hm
																		join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
																		join org_position op on op.id = ope.positionid and op.isdelete=0
																		join org_unit ou on ou.id = op.unitid and ou.statusid=1 
																		join (select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
																	where hou.schemaid is not null and hm.EM_ID = '" + EmployeeID.ToString() + @"') hs on hs.SchemaID = hdf.FSchemeID
																	inner join HRMS_DataRightScheme hd on hdf.FSchemeID = hd.FID And hd.FIsDeleted = 0
														) Fr group by Fr.FieldID 
                                ) hrf on HRMS_Fields.ID = hrf.FieldID
                                LEFT JOIN HRMS_Fields_InputOptions ON HRMS_Fields.ID = HRMS_Fields_InputOptions.FieldID AND HRMS_Fields_InputOptions.ID IS NOT NULL 
								INNER JOIN PUB_ReportFieldMembers f ON f.FieldID = HRMS_Fields.ID And f.status = 1  
                                WHERE (HRMS_Fields.TableID = '" + tableID.ToString() + @"') AND (hrf.RightType<>0 AND hrf.RightType is not null) " + notInFields + @"
								AND f.ReportName = ? 
							    ORDER BY HRMS_Fields.Sequence_";

            // A null report name is sent as an empty string, so only report member rows with an
            // empty name could match.
            DbUtils.RunSelectCommand(cmdText, out tableInfo,
                DbUtils.MakeNVarCharInParam("reportName", reportName ?? string.Empty, 100));
            // Unlike GetRightTables, this method applies no null or empty check and returns
            // whatever the query produced.
            return tableInfo;
        }

        #endregion


        #region Help Attributes

        //添加自己实现的相关Xml字符串。
        protected virtual string GetConditionString(string language)
        {
            // Each language returns the same set of option lists and picker definitions, with
            // translated titles and texts. In the default branch, PositionTypeTree sits after the
            // yes/no list rather than after the training tree. Ampersands in URLs are written as
            // &amp; because the text is parsed as XML when it is assigned to InnerXml, where a
            // bare & would throw.
            switch (language.ToLower())
            {
                // For several lists, such as Select_IsPass and Select_NoteStatus, the value is the
                // translated text itself, so the submitted value differs by language. Coded lists
                // such as Select_Health and Select_SendDown keep the same values in every
                // language.
                case "en":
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Position Type"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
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
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""Position Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree  url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=fInPosition={0}&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:780px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></WorkTypeTree>				
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName={1}"" title=""Rank Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""Job Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""Job Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>				
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""Education Information Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""Blood Group Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""Professional Title Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""Professional Title Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""Professional Title Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""Organization Level Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""Retirements Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""Resignation Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""Dismissal Type Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""Contract Category Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""Cost Center Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
                // Element names and valueRef targets are identical to the English branch. Only
                // titles and option texts change, and the {0} and {1} placeholders appear in the
                // same two URLs.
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
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""職位分類屬性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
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
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部門樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""職位樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree  url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=fInPosition={0}&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:780px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName={1}"" title=""職等樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""職務樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""職務類型樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""學歷樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""職稱樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""職稱級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""職稱類型樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
							<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""組織級別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
							<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""離退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
							<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""辭職類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
							<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""辭退類別樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
							<ContractCategoryTree url=""Trees/ContractCategoryTree.aspx"" title=""合同類別"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></ContractCategoryTree>
							<CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""成本中心"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>
							";
                // Every culture other than en and zh-cht lands here. For example, a culture named
                // en-US lowers to en-us, which is not en, so it gets this simplified Chinese text.
                // zh-CHT lowers to zh-cht and does not land here.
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
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>
							<PositionTypeTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=173191B1-9F19-4FCB-A38C-D262567E5E6F&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""职位分类属性"" feature=""dialogWidth:798px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></PositionTypeTree>
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部门树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""职位树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree  url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=fInPosition={0}&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:780px;dialogHeight:550px;status:no;resizable:yes;scroll:no""></WorkTypeTree>
							<GradeTree url=""Trees/GradeSystemTree.aspx?permissionName={1}"" title=""职等树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></GradeTree>
							<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""职务树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
							<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""职务类型树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>
							<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""学历树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
							<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""血型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
							<SpecialityTree url=""Trees/SpecialityNewTree.aspx"" title=""职称树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityTree>
							<SpecialityLevelTree url=""Trees/SpecialityLevelTree.aspx"" title=""职称级别树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityLevelTree>
							<SpecialityCategoryTree url=""Trees/SpecialityCategoryTree.aspx"" title=""职称类型树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></SpecialityCategoryTree>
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
        /// With an empty report name, no report-specific category or reason columns are added.
        /// </summary>
        protected virtual string GetProjectString(string language)
        {
            return GetProjectString(language, "");
        }

        /// <summary>
        /// Builds the fixed column XML in three parts: three organisation columns, two
        /// report-specific columns for a known report name, and ten columns from v_Report_StatInfo
        /// with default ticks. The organisation and report-specific columns carry no checked
        /// attribute. The result is assigned to InnerXml, so it must be well-formed as a fragment.
        /// </summary>
        protected virtual string GetProjectString(string language, string reportName)
        {
            string projectXml = "";
            // The outer switch picks the language and the inner one the report name. The three
            // language branches list the same tables and fields in the same order, and only
            // fieldName is translated.
            switch (language.ToLower())
            {
                case "en":
                    projectXml = @"
                            <Variable table=""OU"" field=""Name"" fieldName=""Affiliated organization"" ></Variable>	
                            <Variable table=""HR_V_OutOfPosition_Relation"" field=""CompanyName"" fieldName=""Previous Company"" ></Variable>	
                            <Variable table=""HR_V_OutOfPosition_Relation"" field=""DepartmentName"" fieldName=""Original Dept."" ></Variable>";
                    // Each known report adds two columns, a category and a reason, from its own
                    // tables. An unknown name adds neither.
                    switch (reportName)
                    {
                        // Each case name must equal the report name exactly, case included.
                        // GetXmlDoc's statistics-page switch uses the same names, but it reaches
                        // InUnactivatedServiceEmployeeReport only through its default branch.
                        case "InUnactivatedServiceEmployeeReport":
                            projectXml += @"
                                <Variable table=""WBIT"" field=""Name"" fieldName=""Inactivity Type"" ></Variable>
                                <Variable table=""HECI"" field=""Name"" fieldName=""Reason for being inactive"" ></Variable>";
                            break;
                        // Table names keep the case written here, so retirement uses lower-case
                        // wbr and hecd while the other reports use upper-case WBIT, HECI and HECD.
                        // Nothing normalises them.
                        case "RetireEmployeeReport":
                            projectXml += @"
                                <Variable table=""wbr"" field=""Name"" fieldName=""Retirement Category"" ></Variable>
                                <Variable table=""hecd"" field=""Name"" fieldName=""Reason for Retirement"" ></Variable>";
                            break;
                        // The resignation category comes from the DimissionType field of its own
                        // view, rather than from a Name column as in the other two reports.
                        case "DimissionEmployeeReport":
                            projectXml += @"
                                <Variable table=""HR_V_Wf_Dimission"" field=""DimissionType"" fieldName=""Dimission Category"" ></Variable>
                                <Variable table=""HECD"" field=""Name"" fieldName=""Reason for Demission"" ></Variable>";
                            break;          
                    }
                    // These ten columns are added for every report name, known or not.
                    // EmployeeName, JobName, Speciality and Age start ticked, and the rest start
                    // unticked.
                    projectXml += @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" checked=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""Professional Title"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" checked=""false"" ></Variable>";
                    break;

                // Same layout as the English branch, with traditional Chinese names.
                case "zh-cht":
                    projectXml = @"
                            <Variable table=""OU"" field=""Name"" fieldName=""掛靠組織單元"" ></Variable>	
                            <Variable table=""HR_V_OutOfPosition_Relation"" field=""CompanyName"" fieldName=""原所在公司"" ></Variable>	
                            <Variable table=""HR_V_OutOfPosition_Relation"" field=""DepartmentName"" fieldName=""原所在部門"" ></Variable>";
                    switch (reportName)
                    {
                        case "InUnactivatedServiceEmployeeReport":
                            projectXml += @"
                                <Variable table=""WBIT"" field=""Name"" fieldName=""不在職類別"" ></Variable>
                                <Variable table=""HECI"" field=""Name"" fieldName=""不在職原因"" ></Variable>";
                            break;
                        case "RetireEmployeeReport":
                            projectXml += @"
                                <Variable table=""wbr"" field=""Name"" fieldName=""離退休類別"" ></Variable>
                                <Variable table=""hecd"" field=""Name"" fieldName=""離退休原因"" ></Variable>";
                            break;
                        case "DimissionEmployeeReport":
                            projectXml += @"
                                <Variable table=""HR_V_Wf_Dimission"" field=""DimissionType"" fieldName=""離職類別"" ></Variable>
                                <Variable table=""HECD"" field=""Name"" fieldName=""離職原因"" ></Variable>";
                            break;
                    }
                    projectXml += @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" checked=""false""></Variable> 
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""職稱"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" checked=""false"" ></Variable>
							";
                    break;

                // Any language other than en and zh-cht, after lower-casing, gets this simplified
                // Chinese layout.
                default:
                    projectXml = @"
                            <Variable table=""OU"" field=""Name"" fieldName=""挂靠组织单元"" ></Variable>	
                            <Variable table=""HR_V_OutOfPosition_Relation"" field=""CompanyName"" fieldName=""原所在公司"" ></Variable>	
                            <Variable table=""HR_V_OutOfPosition_Relation"" field=""DepartmentName"" fieldName=""原所在部门"" ></Variable>";
                    switch (reportName)
                    {
                        case "InUnactivatedServiceEmployeeReport":
                            projectXml += @"
                                <Variable table=""WBIT"" field=""Name"" fieldName=""不在职类别"" ></Variable>
                                <Variable table=""HECI"" field=""Name"" fieldName=""不在职原因"" ></Variable>";
                            break;
                        case "RetireEmployeeReport":
                            projectXml += @"
                                <Variable table=""wbr"" field=""Name"" fieldName=""离退休类别"" ></Variable>
                                <Variable table=""hecd"" field=""Name"" fieldName=""离退休原因"" ></Variable>";
                            break;
                        case "DimissionEmployeeReport":
                            projectXml += @"
                                <Variable table=""HR_V_Wf_Dimission"" field=""DimissionType"" fieldName=""离职类别"" ></Variable>
                                <Variable table=""HECD"" field=""Name"" fieldName=""离职原因"" ></Variable>";
                            break;
                    }
                    projectXml += @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" checked=""true"" ></Variable>			
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Speciality"" fieldName=""职称"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" checked=""true"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" checked=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" checked=""false"" ></Variable>
							";
                    break;
            }
            // The text is returned unparsed, so any error in it shows up only when
            // MakeProjectElement assigns it to InnerXml.
            return projectXml;
        }

        /// <summary>
        /// These are the fixed condition variables that always come before the catalogue fields.
        /// Their valueRef values must match element names in GetConditionString.
        /// </summary>
        protected virtual string GetVariableString(string language)
        {
            // Returns thirteen fixed variables in the same order for every language: name, top
            // diploma, age, job, job name, job type, job type name, job level name, rank, rank
            // name, title, title type and title level. Only fieldName is translated. Table, field,
            // type and picker stay the same in every branch.
            switch (language.ToLower())
            {
                // JobGradeID is the only fixed entry whose picker, GradeTree, takes a formatted
                // value, menuId. The other dialog pickers here have URLs without placeholders.
                // SpecialityCatergory and SpecialityLevel are typed string but still use dialog
                // pickers.
                case "en":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""Job"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""Job Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""Rank"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
                case "zh-cht":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""職務"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""職務類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""職等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
                default:
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" valueType=""Guid"" displayType=""dialog"" valueRef=""DiplomaDegreeTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" valueType=""int"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobID"" fieldName=""职务"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergoryID"" fieldName=""职务类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" valueType=""string"" displayType="""" valueRef=""""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGradeID"" fieldName=""职等"" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
							";
            }
        }

        /// <summary>
        /// PositionCode is the only fixed sort entry that shows and computes statistics.
        /// </summary>
        protected virtual string GetSortString(string language)
        {
            // Returns eleven fixed sort entries, all ascending: ten from v_Report_StatInfo and
            // PositionCode from the relation view. This list offers SpecialityCode where the
            // column list offers Speciality, and it has no JobID or grade ID entries.
            switch (language.ToLower())
            {
                case "en":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""Highest Education"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""Age"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""Job"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""Job Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""Job Level Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""Rank Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""Professional Title"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""Professional Title Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""Professional Title Level"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""HR_V_OutOfPosition_Relation"" field=""PositionCode"" fieldName=""Position"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							";

                // Same entries and flags as the English branch, with traditional Chinese names.
                case "zh-cht":
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高學歷"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年齡"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""職務"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""職務類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
                            <Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""職級名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""職等名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""職稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""職稱類別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""職稱級別"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""HR_V_OutOfPosition_Relation"" field=""PositionCode"" fieldName=""職位"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							";
                // Every other culture, after lower-casing, gets these simplified Chinese names
                // with the same entries and flags.
                default:
                    return @"
							<Variable table=""v_Report_StatInfo"" field=""EmployeeName"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""TopDiploma"" fieldName=""最高学历"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""Age"" fieldName=""年龄"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobName"" fieldName=""职务"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobCatergory"" fieldName=""职务类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobLevelName"" fieldName=""职级名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""JobGrade"" fieldName=""职等名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCode"" fieldName=""职称"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityCatergory"" fieldName=""职称类别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""v_Report_StatInfo"" field=""SpecialityLevel"" fieldName=""职称级别"" sort=""ASC"" displayStatistic=""false"" statistic=""false""></Variable>
							<Variable table=""HR_V_OutOfPosition_Relation"" field=""PositionCode"" fieldName=""职位"" sort=""ASC"" displayStatistic=""true"" statistic=""true""></Variable>
							";
            }
        }

        #endregion
    }
}
