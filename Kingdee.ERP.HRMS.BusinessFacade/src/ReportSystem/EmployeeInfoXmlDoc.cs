/*
 * Builds the XML design document for the employee report in the local query designer: a ReportList
 * root holding one Report element with a name, a Condition section, a Sort section and empty
 * layout elements. Condition and Sort each start from fixed, language-specific XML fragments and
 * then gain one Variable per field row read from the field dictionary tables. Condition can also
 * gain option elements, read from option tables or from the referenced tables. The current culture
 * name picks the label language throughout. GetEmployeeInfoXmlDoc drives the build, and each call
 * runs several database queries, some of them once per field row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using System.Data;
using System.Web;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 人事报表本地查询报表设计中的XML数据文件
    /// </summary>
    public class EmployeeInfoXmlDoc
    {
        /// <summary>
        /// 构造函数 
        /// </summary>
        public EmployeeInfoXmlDoc()
        { 
        }
        #region Public Functions

        /// <summary>
        /// 获取含有语言信息的Employee结果集中数据信息
        /// </summary>
        /// <returns>System.Xml.XmlDocument返回结果集XML文件</returns>
        public XmlDocument GetEmployeeInfoXmlDoc()
        {
            //定义空的报表XML文件
            XmlDocument XmlDoc = new XmlDocument();
            // The root is parsed from a literal, so DocumentElement is the ReportList element.
            // Every node below is created by this same XmlDocument, which is required: XmlDocument
            // rejects, with an ArgumentException, a child created by a different document.
            XmlDoc.LoadXml("<ReportList></ReportList>");

            //拼接报表信息集合LocalSearch返回的查询模板设计XML文件
            XmlElement newPersonel = XmlDoc.CreateElement("Report");
            //报表XML文件中当前语言版本信息
            newPersonel.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);
            //选择报表对象
            XmlElement ReportName = XmlDoc.CreateElement("Name");
            // ReportName is a single variable reused for each new child element. Each element must
            // be appended before the variable is reassigned, or that element is dropped from the
            // document.
            ReportName.AppendChild(XmlDoc.CreateTextNode("Employee"));
            newPersonel.AppendChild(ReportName);
            //选择报表关键字
            ReportName = XmlDoc.CreateElement("Comment");
            // Comment carries the same literal text as Name.
            ReportName.AppendChild(XmlDoc.CreateTextNode("Employee"));
            newPersonel.AppendChild(ReportName);
            //指定报表查询字段条件信息
            newPersonel.AppendChild(MakeConditionElement(XmlDoc));
            //指定排序字段信息
            newPersonel.AppendChild(MakeSortElement(XmlDoc));
            //开始
            ReportName = XmlDoc.CreateElement("Project");

            // Project is appended empty, after Condition and Sort. The finished child order of
            // Report is Name, Comment, Condition, Sort, Project, HighLevel, StatisticMode, From.
            newPersonel.AppendChild(ReportName);
            //设置报表的 layout low or high
            ReportName = XmlDoc.CreateElement("HighLevel");
            // HighLevel is left without content or attributes.
            newPersonel.AppendChild(ReportName);
            //设置报表的统计方式 横和纵的    
            ReportName = XmlDoc.CreateElement("StatisticMode");
            // StatisticMode is also left empty.
            newPersonel.AppendChild(ReportName);
            // From is the last child of Report and is also empty.
            ReportName = XmlDoc.CreateElement("From");
            newPersonel.AppendChild(ReportName);
            // Report is attached to the root only after all of its children are built. The
            // returned document therefore holds exactly one Report under ReportList.
            XmlDoc.DocumentElement.AppendChild(newPersonel);
            return XmlDoc;
        }

        #endregion

        #region F7筛选条件数据集条件值及查询字段构造部分函数

        /// <summary>
        /// 获得Employee字段字典信息
        /// </summary>

        private DataTable GetEmployeeDictionary(int status)
        {
            #region "employees表字段筛选条件"
            //此处在处理字段过滤条件时多加限定条件
            #endregion
            string FieldFilterString = @"And A.ID not in ('5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态字段
                                                    ,'654E2717-DCA8-4DAF-8E1E-86EAAC0A87CC' --离职时间
                                                    ,'B4AAE086-7C63-46C6-B57E-A1D1916FF483' --离退休时间
                                                    ,'91B677FD-3538-419C-B01B-08DEBF67554A' --用户ID
                                                    ,'37CFF7E1-16E5-4DB7-B680-21AABB4BE88A' --工资代码
                                                    ,'1BD55F2A-CBE3-40B0-9030-29651BB76B0D' --员工ID
                                                    ,'CB25FACB-5849-47AB-8142-CDD91F1FA3A3' --员工姓名
													,'E4CF25D5-BE8E-44F5-B171-73E938735E8A' --职员代码
                                                    ) ";


            // Through the inner join on B, only fields whose table belongs to this fixed category
            // are returned. The same category ID also appears in the table filter of the
            // MakeSortElement overload that takes a report name.
            string TableCategoryID = "6E1D1B8A-127D-4F92-AD56-3646A8CF0215";
            // Returns one row per field registered in PUB_ReportFieldMembers for the given report
            // name and status. The left joins resolve the field's reference: E is the field named
            // by RefFieldID, F is E's table, and G is the field named by RefShowFieldID. When
            // RefFieldID is null, RefFieldSysName and RefTableSysName come back as DBNull, which
            // MakeConditionVariable tests. FieldFilterString holds -- line comments, so the line
            // breaks in the verbatim strings are required. Joined onto one line, the first --
            // would comment out the remaining IDs, the closing parenthesis and the ORDER BY.
            string strSQL = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT,
									A.sys_field_name_ As FieldSysName, A.DataType,A.InputType,
									A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence, 
									F.sys_table_name As RefTableSysName,										
									E.sys_field_name_ AS RefFieldSysName, 
									G.sys_field_name_ As RefDisplayFieldSysName
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID And B.CategoryID = '" + TableCategoryID + @"'
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
									LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
									LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
									Where D.ReportName = ? And D.status = ?
                                    /*--------------------------下列字段不做条件过滤-----------------------------*/
                                    " + FieldFilterString + " Order by C.FSequence ";
            // The report name bound to the first ? is this fixed string, not a value passed in by
            // the caller. The local only shares the class's name; it is a plain string.
            string EmployeeInfoXmlDoc = "F7EmployeeDictionaryXML";
            // RunSelectCommand takes the table as an out argument, so it must assign a table of
            // its own. The instance created here is replaced.
            DataTable employeeDictionary = new DataTable();
            // The two ? marks are filled in order, first the report name as nvarchar(50) and then
            // the status. MakeConditionElement passes 2 and MakeSortElement passes 4, so the two
            // sections can list different sets of fields.
            DbUtils.RunSelectCommand(strSQL
                                    , out employeeDictionary
                                    , DbUtils.MakeNVarCharInParam("ReportName", EmployeeInfoXmlDoc, 50)
                                    , DbUtils.MakeInt32InParam("status", status)
                );
            // The query orders rows only by the table's FSequence. Fields of the same table come
            // back in an order the query does not fix, and that order carries through to the
            // Variable elements built from them.
            return employeeDictionary;
        }
        /// <summary>
        /// 生成查询字段条件查询值XML文件构造函数
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private XmlElement MakeConditionElement(XmlDocument doc)
        {
            // Reads the field rows registered with status 2. Each row becomes one Variable below,
            // with possible option elements.
            DataTable employeeDictionary = this.GetEmployeeDictionary(2);

            // Condition is created by doc so that it and all of its children can be appended into
            // the same document.
            XmlElement conditionElem = doc.CreateElement("Condition");

            // The two fixed fragments are concatenated as text first, because they are parsed in
            // one step below.
            StringBuilder conditionValue = new StringBuilder();
            //在此考虑显示的语言来预先拼接字符串
            string tempCurrentLanguage = HRResource.GetCultureInfo().Name;
            // The lookup elements come first, then the fixed project Variables. Both helpers pick
            // their branch from the same culture name.
            conditionValue.Append(this.GetConditionString(tempCurrentLanguage));
            conditionValue.Append(this.GetProjectString(tempCurrentLanguage));

            // InnerXml parses the text as an XML fragment and replaces every existing child. It
            // must therefore run before the loop: set afterwards, it would discard the Variables
            // that the loop appends. A fragment that is not well-formed makes this assignment
            // throw XmlException.
            conditionElem.InnerXml = conditionValue.ToString();
            //打开下面就是动态查询条件下能数据库中取得值的情况
            foreach (DataRow dr in employeeDictionary.Rows)
            {
                // Each row appends its own Variable to conditionElem. Some rows first append
                // option elements that the Variable's valueRef names.
                this.MakeConditionVariable(doc, dr, conditionElem, tempCurrentLanguage);
            }
            // Resulting child order: the lookup elements from GetConditionString, then the eleven
            // fixed Variables from GetProjectString, then, for each dictionary row, any option
            // elements followed by that row's Variable.
            return conditionElem;
        }

        /// <summary>
        /// 生成某其中一个查询字段条件查询值XML片断
        /// </summary>
        /// <param name="doc">查询条件查询值XML文件</param>
        /// <param name="dr">字段数据行</param>
        /// <param name="parentElem">集成的父XmlElement</param>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
        {
            // One Variable describes one queryable field. Its attributes are table, field,
            // fieldName, valueType, displayType and valueRef.
            XmlElement valueElem = doc.CreateElement("Variable");
            // table holds the system name of the table that owns the field, taken from
            // TableSysName.
            valueElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());//该属性定义了字典表系统表名称
            // field holds the field's system column name.
            valueElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());//该属性定义了员工实体表或字典表系统字段名称
            // SetAttribute on an attribute that already exists replaces its value. The system name
            // written here is therefore overwritten with the localized label further down.
            valueElem.SetAttribute("fieldName", dr == null ? string.Empty : dr["FieldSysName"].ToString());//该属性定义了字典表字段系统名称


            //根据实体表系统表字段名称，员工类别表多语言信息Name、Name_En、Name_CHT，一定要和XML临时数据库中存储的数据库的相应字段一座对应
            string strTableName = string.Empty;

            // The match is exact after lowercasing, so only the culture names "en" and "zh-cht"
            // select Name_En and Name_CHT. A name such as "en-US" lowercases to "en-us", matches
            // neither case, and falls to the Name column. GetProjectString, GetConditionString and
            // GetSortString use the same rule, so labels and lists stay in one language.
            switch (language.ToLower())
            {
                case "en": strTableName = dr["Name_En"].ToString(); break;
                case "zh-cht": strTableName = dr["Name_CHT"].ToString(); break;
                default: strTableName = dr["Name"].ToString(); break;
            }
            // This is the final fieldName: the label column chosen by the switch above.
            valueElem.SetAttribute("fieldName", dr == null ? string.Empty : strTableName);
            #region 设置valueType属性
            // A null row gets an empty valueType. Every other row is classified from its DataType
            // text.
            if (dr == null)
            {
                valueElem.SetAttribute("valueType", string.Empty);
            }
            else
            {
                // The parse ignores case here, so a stored type such as "nvarchar" maps to
                // SqlDbType.NVarChar. A DataType that is empty, or is not a SqlDbType name, is read
                // as Variant and takes the default type.
                SqlDbType sqlDataType;
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlDataType)) sqlDataType = SqlDbType.Variant;

                // Worked cases: DataType "smalldatetime" parses to SmallDateTime and gives
                // "datetime"; "money" gives "numeric"; "tinyint" gives "int"; "uniqueidentifier"
                // gives "Guid". "float" parses to a SqlDbType not listed here and falls to the
                // default branch.
                switch (sqlDataType)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        valueElem.SetAttribute("valueType", "datetime"); //该属性定义了员工实体表或字典表系统字段的数据类型
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        valueElem.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        valueElem.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.Int:
                    case SqlDbType.BigInt:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        valueElem.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.NText:
                    case SqlDbType.Text:
                    // Image is grouped with NText and Text, so all three are written with
                    // valueType "text".
                    case SqlDbType.Image: // 对image类型的处理
                        valueElem.SetAttribute("valueType", "text");
                        break;
                    case SqlDbType.UniqueIdentifier:
                        // "Guid" is written with a capital G, unlike the other valueType values,
                        // which are all lower case.
                        valueElem.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.Bit:
                        // A bit column gets valueType "bit" here, while MakeSortVariable writes
                        // "string" for the same field.
                        valueElem.SetAttribute("valueType", "bit");
                        break;
                    default:
                        // Variant (an empty or unparsed DataType) and any other type not listed
                        // above are written as "string".
                        valueElem.SetAttribute("valueType", "string");
                        break;
                }
            }

            #endregion
            //特殊字段进行控制displayType为select的显示是不接受用户手工在文本框输入内容的，它的数据只能来自于字典表数据
            switch (dr["ID"].ToString().ToUpper())
            {
                // The row ID is upper-cased before the comparison, so an ID stored in lower case
                // still matches these upper-case literals. Each case fixes displayType and sets
                // valueRef to the name of an element that GetConditionString places in the same
                // Condition element.
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1"://所属公司/部门 没有维护的数据集
                    // A "dialog" entry names a Tree element whose url, title and feature
                    // attributes describe the popup to open.
                    valueElem.SetAttribute("displayType", "dialog");
                    // UnitLevelTree must exist under that exact name in every language branch of
                    // GetConditionString.
                    valueElem.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "C360A2DF-CC20-4A33-8710-C5F798A99694"://职位没有维护的数据集
                    valueElem.SetAttribute("displayType", "dialog");
                    // PositionTree's url in GetConditionString points to Public/F7Select.aspx, not
                    // to a Trees page.
                    valueElem.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0"://是否指标下放
                    // A "select" entry names a fixed option list, here the Select_SendDown
                    // elements, which have three values in every language.
                    valueElem.SetAttribute("displayType", "select");
                    valueElem.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4"://民族
                    valueElem.SetAttribute("displayType", "dialog");
                    // NationTree is the element with the url Trees/NationNewTree.aspx in
                    // GetConditionString.
                    valueElem.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963"://健康状况 
                    valueElem.SetAttribute("displayType", "select");
                    // Select_Health holds the codes 1 to 5, the same in every language branch;
                    // only the text differs.
                    valueElem.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E"://婚姻状态
                    valueElem.SetAttribute("displayType", "select");
                    // Select_MarridStatus holds the codes 1, 2, 3 and 9 in every language branch.
                    valueElem.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16"://员工类别
                    valueElem.SetAttribute("displayType", "dialog");
                    // WorkTypeTree opens a larger dialog (700 by 500 pixels) than most of the
                    // other trees.
                    valueElem.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE"://职务
                    valueElem.SetAttribute("displayType", "dialog");
                    // JobTree points to Trees/JobTree.aspx.
                    valueElem.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1"://血型
                    valueElem.SetAttribute("displayType", "dialog");
                    // BloodTypeTree is another dialog entry in GetConditionString.
                    valueElem.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB"://离退类型
                    valueElem.SetAttribute("displayType", "dialog");
                    // RetireTypeTree, DimissionTypeTree and FireTypeTree are three separate
                    // elements with separate urls.
                    valueElem.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD"://辞职类型
                    valueElem.SetAttribute("displayType", "dialog");
                    valueElem.SetAttribute("valueRef", "DimissionTypeTree");
                    // DimissionTypeTree pairs with the dialog display type like the other tree
                    // entries.
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1"://辞退类型
                    valueElem.SetAttribute("displayType", "dialog");
                    valueElem.SetAttribute("valueRef", "FireTypeTree");
                    // FireTypeTree is the last of the ID-specific cases; every other ID goes to
                    // the default branch below.
                    break;
                default:
                    //未处理过的实体表字段设置input类型为string的文本输入框只能允许输入用户自定义的文本值
                    if (dr["RefFieldSysName"] != DBNull.Value)
                    {

                        //如果有外键表字段并且在临时XML数据库中通过拼接的存储表名表名 + 字段名是否重复来做选择显示
                        if (this.IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            // The field refers to a table that IsExistFieldInCode found in one of
                            // its three categories. valueRef is the owning table's system name
                            // joined to the field's system name, for example HM_Employees and Code
                            // give HM_EmployeesCode. MakeSelectNode then names its option elements
                            // with this same string.
                            valueElem.SetAttribute("displayType", "select");
                            valueElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            // The options are appended to parentElem before this Variable is
                            // appended at the end of the method, so in the output they come before
                            // the Variable that names them.
                            this.MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            // A reference to a table outside those categories gets no lookup: both
                            // attributes are written but empty.
                            valueElem.SetAttribute("displayType", string.Empty);
                            valueElem.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    else  //没有外键表字段
                    {
                        // The name is compared lowercased and trimmed, so
                        // "IsDefaultSingletonValue" with any letter case or surrounding spaces
                        // matches. Such a field uses the fixed 0/1 list from GetConditionString,
                        // with no database lookup.
                        if (dr["FieldSysName"] != null && dr["FieldSysName"] != DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                        {

                            valueElem.SetAttribute("displayType", "select");
                            valueElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");

                        }
                        else
                        {
                            // dr["inputtype"] resolves to the InputType column even though the
                            // case differs, because DataRow lookup by name falls back to a
                            // case-insensitive match. The value is also lowercased and trimmed
                            // before it is compared with "dropdownlist".
                            if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")  //单选集
                            {
                                //是否设置成默认询值
                                if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                                {
                                    // Here bit is detected by comparing the DataType text, not the
                                    // SqlDbType parsed above. A dropdown bit field reuses the
                                    // fixed 0/1 list instead of reading options.
                                    valueElem.SetAttribute("displayType", "select");
                                    valueElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                }
                                else
                                {

                                    valueElem.SetAttribute("displayType", "select");
                                    // A non-bit dropdown field gets the same table-plus-field
                                    // valueRef as a referencing field, for example
                                    // HM_EmployeesCode.
                                    valueElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                                    // Its options come from TableFactory.GetOptions rather than
                                    // from a referenced table, and they are appended ahead of this
                                    // Variable.
                                    this.MakeInputOptionSelectNode(doc, dr, parentElem);
                                }
                            }
                            else//多选集
                            {
                                //是否设置成默认询值
                                if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                                {
                                    // A non-dropdown bit field also gets the fixed 0/1 list.
                                    valueElem.SetAttribute("displayType", "select");
                                    valueElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");

                                }
                                else
                                {
                                    // Every remaining field gets empty displayType and valueRef,
                                    // so no option list or dialog is attached to it.
                                    valueElem.SetAttribute("displayType", string.Empty);
                                    valueElem.SetAttribute("valueRef", string.Empty);

                                }
                            }

                        }

                    }
                    // In every branch above the Variable has displayType and valueRef set, even if
                    // only to empty strings.
                    break;
            }

            // The Variable is appended last, after any option elements that were added for it.
            parentElem.AppendChild(valueElem);
        }

        /// <summary>
        /// 为查询选择字段Combox查询条件值XML返回数据体
        /// </summary>
        /// <param name="language">当前语言</param>
        /// <returns></returns>
        private string GetProjectString(string language)
        {

            // Each branch returns eleven fixed Variables with identical table, field and valueType
            // values; only the fieldName labels differ. The first Variable has every attribute
            // empty. The other ten cover employee, position, job, job class, job grade (name and
            // Index_), unit (name and full name), work type and employee code, and all of them
            // have empty displayType and valueRef.
            switch (language.ToLower())
            {
                case "en":
                    // The English labels are used only when the culture name is exactly "en" after
                    // lowercasing.
                    return @"
							<Variable table="""" field=""""  fieldName="""" valueType="""" displayType="""" valueRef="""" />
							<Variable table=""HM_Employees"" field=""NAME""  fieldName=""Employee Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Position"" field=""Name""  fieldName=""Position Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Job"" field=""Name""  fieldName=""Job Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobClass"" field=""Name"" fieldName=""Job Grade Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable> 
							<Variable table=""Org_JobGrade"" field=""Name""  fieldName=""Job Level Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobGrade"" field=""Index_""  fieldName=""Job Level Order"" valueType=""int"" displayType="""" valueRef="""" >
								</Variable>
							<Variable table=""ORG_Unit"" field=""Name""  fieldName=""Org.Unit Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Unit"" field=""FullName""  fieldName=""Org.Unit Full Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""HM_EM_WorkType"" field=""Name""  fieldName=""Employee Type Name"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
								<Variable table=""HM_Employees"" field=""Code""  fieldName=""Employee Code"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>";
                case "zh-cht":
                    // The Traditional Chinese branch is chosen only when the lowercased culture
                    // name is "zh-cht".
                    return @"
							<Variable table="""" field=""""  fieldName="""" valueType="""" displayType="""" valueRef="""" />
							<Variable table=""HM_Employees"" field=""NAME""  fieldName=""職員姓名"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Position"" field=""Name""  fieldName=""職位名稱"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Job"" field=""Name""  fieldName=""職務名稱"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobClass"" field=""Name""  fieldName=""職級名稱"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobGrade"" field=""Name""  fieldName=""職等名稱"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobGrade"" field=""Index_""  fieldName=""职等序號"" valueType=""int"" displayType="""" valueRef="""" >
								</Variable>
							<Variable table=""ORG_Unit"" field=""Name""  fieldName=""所屬公司/部門"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Unit"" field=""FullName""  fieldName=""組織單元全名稱"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""HM_EM_WorkType"" field=""Name""  fieldName=""員工類別名稱"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""HM_Employees"" field=""Code""  fieldName=""職員代碼"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>";
                default:
                    // Any other culture name, including an empty one, gets the default labels.
                    return @"
							<Variable table="""" field=""""  fieldName="""" valueType="""" displayType="""" valueRef="""" />
							<Variable table=""HM_Employees"" field=""NAME""  fieldName=""职员姓名"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Position"" field=""Name""  fieldName=""职位名称"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Job"" field=""Name""       fieldName=""职务名称"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobClass"" field=""Name""  fieldName=""职级名称"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobGrade"" field=""Name""  fieldName=""职等名称"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""Org_JobGrade"" field=""Index_""  fieldName=""职等序号"" valueType=""int"" displayType="""" valueRef="""" >
							</Variable>
							<Variable table=""ORG_Unit"" field=""Name""  fieldName=""所属公司/部门"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""ORG_Unit"" field=""FullName""  fieldName=""组织单元全名称"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""HM_EM_WorkType"" field=""Name""  fieldName=""员工类别名称"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>
							<Variable table=""HM_Employees"" field=""Code""  fieldName=""职员代码"" valueType=""string"" displayType="""" valueRef="""">
							</Variable>";

            }
        }

        /// <summary>
        /// 生成下拉菜单式查询字段条件选择项XML片断
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // A new TableFactory is created for each dropdown field row that reaches this method.
            TableFactory tableFactory = new TableFactory();
            //输入项值 以TableSysName + FieldSysName方式在临时XML数据库中存储数据
            string strTableName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // new Guid throws FormatException if the row's ID text is not a GUID. dr["id"] reaches
            // the ID column through DataRow's case-insensitive name lookup. The loop below reads
            // the FieldValue and Text_ columns from the returned table.
            DataTable options = tableFactory.GetOptions(new Guid(dr["id"].ToString()));
            // One element is added per option row. If the table has no rows, no elements are
            // added, while the Variable still names this element name in its valueRef.
            for (int i = 0; i < options.Rows.Count; i++)
            {
                // The element name is the concatenated table and field name. It must equal the
                // valueRef written by MakeConditionVariable, which builds the same string from the
                // same two columns.
                XmlElement selectElem = doc.CreateElement(strTableName);
                selectElem.SetAttribute("value", options.Rows[i]["FieldValue"].ToString());
                // value is the stored option value and text is the label shown for it.
                selectElem.SetAttribute("text", options.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(selectElem);
            }
        }

        /// <summary>
        ///  是否是关联实体字典表要独立到XML临时存储数据库中
        /// </summary>
        /// <param name="tableSysName">关联实体字典表系统名称</param>
        /// <returns></returns>
        private bool IsExistFieldInCode(string tableSysName)
        {
            // dt is assigned by RunSelectCommand through its out parameter.
            DataTable dt;

            // Checks whether the table with the given system name belongs to any of three fixed
            // categories. This query runs once for every condition field that has a reference
            // field and no ID-specific case.
            string strTempSQL = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE 
									A.CategoryID IN ( '3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
												  'E9309364-50A4-4B67-A8D1-CB5EFE07293C',	
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE')
								And B.sys_table_name = ?";
            // The single ? is filled with the table system name as nvarchar(50).
            DbUtils.RunSelectCommand(strTempSQL, out dt, DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50));
            // One or more matching rows gives true. A table listed in several of the categories
            // still gives true, because only the row count is checked.
            return dt.Rows.Count > 0;
        }
        /// <summary>
        /// 生成下拉菜单式查询字段条件选择项XML片断
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {

            //按照TableSysName + FieldSysName的方式存储在XML数据库中
            string strTableName = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            //如果字典表字段有外键则根据外键对应的表以及外键对应的关键显示字段和值字段来选择数据库中存储的数据
            //有业务类别的外键表在表名后加上业务类别主键
            string refTable = dr["RefTableSysName"].ToString();
            // dr["FBusinessTypeID"] holds DBNull, not null, for a null column, and DBNull's
            // ToString returns an empty string. So the second test is the one that keeps a null
            // business type from being appended.
            if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                // Example: a reference table named HM_EM_WorkType with business type ID 7 becomes
                // "HM_EM_WorkType!7" when passed to GetRefFieldDataTable.
                refTable = refTable + "!" + dr["FBusinessTypeID"].ToString();
            }

            // The arguments are passed as table, display field name, then value field name. The
            // loop below reads columns named ID and Name from the returned table.
            DataTable values = TableDB.GetRefFieldDataTable(refTable, dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());
            // Each returned row adds one option element. Zero rows adds none, while the Variable's
            // valueRef still names this element.
            for (int i = 0; i < values.Rows.Count; i++)
            {
                // The element name must match the valueRef set just before this call, for example
                // HM_EmployeesCode.
                XmlElement selectElem = doc.CreateElement(strTableName);
                // value takes the row's ID column and text takes its Name column.
                selectElem.SetAttribute("value", values.Rows[i]["ID"].ToString());
                selectElem.SetAttribute("text", values.Rows[i]["Name"].ToString());
                parentElem.AppendChild(selectElem);
            }
        }
        /// <summary>
        /// 得到查询条件查询值XML数据体
        /// </summary>
        /// <param name="language">当前语言</param>
        /// <returns></returns>
        private string GetConditionString(string language)
        {

            // Some lists use the same codes in every branch: Select_ScoreGrade (000 to 003),
            // Select_Health, Select_MarridStatus, Select_SendDown and
            // Select_IsDefaultSingletonValue. The status lists (Select_NoteStatus,
            // Select_ActivityStatus, Select_IsPass, Select_IsAttended) instead use the display
            // text as the value, so the value differs by language: Select_IsPass gives "Passed"
            // under "en" but "通过" under the default branch.
            switch (language.ToLower())
            {
                // The caller parses this text as XML, so every ampersand inside a url attribute
                // must stay written as &amp;; a bare & makes InnerXml throw. Element names such as
                // Select_Health or NationTree are what valueRef attributes point to. A name
                // changed here must change in all three branches and in MakeConditionVariable.
                case "en": return @"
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
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""Position Tree"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition%20=%200&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""Employee Type Tree"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""Rank Tree"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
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
                // The Traditional Chinese branch keeps the same element names and urls as the
                // other two branches; only the text values and titles differ.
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
							<Select_IsDefaultSingletonValue value=""0"" text=""否""></Select_IsDefaultSingletonValue>
							<Select_IsDefaultSingletonValue value=""1"" text=""是""></Select_IsDefaultSingletonValue>
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部門樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""職位樹"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition%20=%200&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""員工類別樹"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""職等樹"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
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
                // The default branch is returned for every culture name other than "en" and
                // "zh-cht".
                default: return @"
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
								
							<NationTree url=""Trees/NationNewTree.aspx"" title=""民族树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>			
							<CompanyTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit2&amp;ShowType=OrgUnit1,OrgUnit2&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""公司树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CompanyTree>
							<DepartmentTree url=""Trees/QuickTree.aspx?SelectType=OrgUnit4&amp;ShowType=OrgUnit&amp;ShowLevel=11&amp;FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;CustomRootItem=true&amp;CustomRootItemDataType=Code"" title=""部门树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DepartmentTree>
							<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""职位树"" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></PositionTree>
							<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition%20=%200&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""员工类别树"" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></WorkTypeTree>
							<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""职等树"" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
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
        }
        /// <summary>
        /// 生成某其中一个查询字段排序信息XML片断
        /// </summary>
        /// <param name="doc">查询条件查询值XML文件</param>
        /// <param name="dr">字段数据行</param>
        private XmlElement MakeSortVariable(XmlDocument doc, DataRow dr)
        {
            // Sort Variables use the same table, field, fieldName and valueType attributes as
            // condition Variables. They add refField, refTable, showField, columnWidth, checked
            // and sort.
            XmlElement valueElem = doc.CreateElement("Variable");
            // A null row gives empty table, field and fieldName attributes.
            valueElem.SetAttribute("table",    dr==null? string.Empty: dr["TableSysName"].ToString());
            valueElem.SetAttribute("field",     dr==null? string.Empty: dr["FieldSysName"].ToString());
            // fieldName always comes from the Name column here, whatever the culture, while
            // MakeConditionVariable picks Name_En or Name_CHT by language.
            valueElem.SetAttribute("fieldName", dr==null? string.Empty: dr["Name"].ToString());

            // A null row gets an empty valueType; any other row is classified from its DataType
            // text.
            if (dr == null)
            {
                valueElem.SetAttribute("valueType", string.Empty);
            }
            else
            {
                // Same case-insensitive parse as in MakeConditionVariable, with the same
                // Variant for an empty or unknown type. This mapping has no cases for
                // text, Guid or bit, so those fields sort as "string".
                SqlDbType sqlDataType;
                if (!Enum.TryParse(dr["DataType"].ToString(), true, out sqlDataType)) sqlDataType = SqlDbType.Variant;

                // Worked cases: "datetime" gives "datetime", "decimal" gives "numeric", "bigint"
                // gives "int", and "uniqueidentifier" falls to the default and gives "string".
                switch (sqlDataType)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        valueElem.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        valueElem.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        valueElem.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.Int:
                    case SqlDbType.BigInt:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        valueElem.SetAttribute("valueType", "int");
                        break;
                    default:
                        valueElem.SetAttribute("valueType", "string");
                        break;
                }
            }
            
            // The reference attributes are always empty for dictionary rows, matching the empty
            // values in the fixed entries from GetSortString.
            valueElem.SetAttribute("refField", string.Empty);
            valueElem.SetAttribute("refTable", string.Empty);
            valueElem.SetAttribute("showField", string.Empty);
            // Dictionary rows get an 80px width, while the fixed entries use 45px to 150px.
            valueElem.SetAttribute("columnWidth", "80px");
            // Dictionary rows start unchecked. In the fixed list, five of the nine entries are
            // checked.
            valueElem.SetAttribute("checked", "false");
            // Only dictionary rows carry a sort attribute; the fixed entries from GetSortString
            // have none.
            valueElem.SetAttribute("sort", "ASC");
            return valueElem;
        }
        /// <summary>
        /// 为查询排序字段combox选取返回XML数据
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        private string GetSortString(string language)
        {
            // Each branch returns nine fixed sort Variables with the same tables, fields, widths
            // and checked flags; only fieldName differs. Checked are employee name, position name,
            // job name, unit full name and employee code. Several field values here are "NAME"
            // where GetProjectString uses "Name" for the same tables.
            switch (language.ToLower())
            {
                case "en":
                    // The English sort labels are used only when the lowercased culture name is
                    // exactly "en".
                    return @"						
						<Variable table=""HM_Employees"" field=""NAME""  fieldName=""Employee Name"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""45px"" checked=""true"">
						</Variable>
						<Variable table=""ORG_Position"" field=""NAME""  fieldName=""Position Name"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""60px"" checked=""true"">
						</Variable>
						<Variable table=""ORG_Job"" field=""NAME""  fieldName=""Job Name"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""60px"" checked=""true"">
						</Variable>
						<Variable table=""Org_JobClass"" field=""NAME""  fieldName=""Job Grade Name"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>
						<Variable table=""Org_JobGrade"" field=""NAME""  fieldName=""Job Level Name"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>      
						<Variable table=""ORG_Unit"" field=""NAME""  fieldName=""Company/Department"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""150px"" checked=""false"">
						</Variable> 
						<Variable table=""ORG_Unit"" field=""FullName""  fieldName=""Org.Unit Full Name"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""150px"" checked=""true"">
						</Variable>
						<Variable table=""HM_EM_WorkType"" field=""Name""  fieldName=""Employee Type Name"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>
						<Variable table=""HM_Employees"" field=""Code""  fieldName=""Employee Code"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""true"">
						</Variable>";
                case "zh-cht":
                    // The Traditional Chinese sort labels are used only when the lowercased
                    // culture name is "zh-cht".
                    return @"						
						<Variable table=""HM_Employees"" field=""NAME""  fieldName=""職員姓名"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""45px"" checked=""true"">
						</Variable>
						<Variable table=""ORG_Position"" field=""NAME""  fieldName=""職位名稱"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""60px"" checked=""true"">
						</Variable>
						<Variable table=""ORG_Job"" field=""NAME""  fieldName=""職務名稱"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""60px"" checked=""true"">
						</Variable>
						<Variable table=""Org_JobClass"" field=""NAME""  fieldName=""職級名稱"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>
						<Variable table=""Org_JobGrade"" field=""NAME""  fieldName=""職等名稱"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>      
						<Variable table=""ORG_Unit"" field=""NAME""  fieldName=""所屬公司/部門"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""150px"" checked=""false"">
						</Variable> 
						<Variable table=""ORG_Unit"" field=""FullName""  fieldName=""組織單元全名稱"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""150px"" checked=""true"">
						</Variable>
						<Variable table=""HM_EM_WorkType"" field=""Name""  fieldName=""員工類別名稱"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>
						<Variable table=""HM_Employees"" field=""Code""  fieldName=""職員代碼"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""true"">
						</Variable>";
                // Any other culture name gets the default sort labels.
                default: return @"						        
						<Variable table=""HM_Employees"" field=""NAME"" fieldName=""职员姓名"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""45px"" checked=""true"">
						</Variable>
						<Variable table=""ORG_Position"" field=""NAME""  fieldName=""职位名称"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""60px"" checked=""true"">
						</Variable>
						<Variable table=""ORG_Job"" field=""NAME""  fieldName=""职务名称"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""60px"" checked=""true"">
						</Variable>
						<Variable table=""Org_JobClass"" field=""NAME""  fieldName=""职级名称"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>
						<Variable table=""Org_JobGrade"" field=""NAME""  fieldName=""职等名称"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>       
						<Variable table=""ORG_Unit"" field=""NAME""  fieldName=""所属公司/部门"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""150px"" checked=""false"">
						</Variable> 
						<Variable table=""ORG_Unit"" field=""FullName""  fieldName=""组织单元全名称"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""150px"" checked=""true"">
						</Variable>
						<Variable table=""HM_EM_WorkType"" field=""Name""  fieldName=""员工类别名称"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""false"">
						</Variable>
						<Variable table=""HM_Employees"" field=""Code""  fieldName=""职员代码"" valueType=""string"" refTable="""" refField="""" showField="""" columnWidth=""50px"" checked=""true"">
						</Variable>";
            }

        }

        /// <summary>
        /// 生成查询字段排序信息XML文件构造函数
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private XmlElement MakeSortElement(XmlDocument doc)
        {
            // Reads the field rows registered with status 4. The Condition section uses status 2,
            // so the two sections can list different fields.
            DataTable employeeDictionary = this.GetEmployeeDictionary(4);

            // Sort is created by doc so that it can be appended into the same document.
            XmlElement elSort = doc.CreateElement("Sort");
            StringBuilder sbSort = new StringBuilder();

            //在此考虑显示的语言来预先拼接字符串
            string tempCurrentLanguage = HRResource.GetCultureInfo().Name;
            // The culture name is read separately here, so it must not change between this call
            // and MakeConditionElement if labels are to stay in one language.
            sbSort.Append(this.GetSortString(tempCurrentLanguage));
            // Setting InnerXml replaces all children, so the fixed fragment must be loaded before
            // the loop appends the dictionary rows.
            elSort.InnerXml = sbSort.ToString();

            foreach (DataRow dr in employeeDictionary.Rows)
            {
                // Dictionary Variables follow the nine fixed ones, in the order the query returned
                // them.
                elSort.AppendChild(this.MakeSortVariable(doc, dr));
            }

            // The returned element holds the nine fixed Variables followed by one Variable per
            // status 4 row.
            return elSort;
        }

        /// <summary>
        /// 生成有组织单元的查询字段排序信息XML文件构造函数
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private XmlElement MakeSortElement(XmlDocument doc, string reportName)
        {
            // This initial empty value is replaced in every branch below.
            string TableFilterString = ""; //----不限制字段筛选
            // The culture name picks the GetSortString branch used below.
            string language = HRResource.GetCultureInfo().Name;
            // tableId stays null unless the first branch runs, and only then is a third parameter
            // added.
            string tableId = null;
            // HttpContext.Current is null outside an ASP.NET request, and Session is only
            // available when session state is enabled, so this overload must be called inside a
            // request that has a session. A stored value that is only whitespace counts as absent.
            if (HttpContext.Current.Session["SelectedMultiTable"] != null && HttpContext.Current.Session["SelectedMultiTable"].ToString().Trim() != string.Empty)
            {
                tableId = HttpContext.Current.Session["SelectedMultiTable"].ToString();
                // This filter adds a third ? mark, which is why the id parameter is added further
                // down in exactly that case.
                TableFilterString = " And ( C.TableType = 1 Or (C.TableType=2 and C.id = ?)) ";
            }
            else if (HttpContext.Current.Session["SetMultiTableSingletonValue"] != null && bool.Parse(HttpContext.Current.Session["SetMultiTableSingletonValue"].ToString()))
            {
                // bool.Parse accepts only "true" or "false" (case and surrounding spaces ignored)
                // and throws FormatException for any other stored text. The EXISTS test admits a
                // type 2 table only if it belongs to the same fixed category used in
                // GetEmployeeDictionary.
                TableFilterString = @" And ( C.TableType = 1 Or Exists(SELECT H.ID 
																			FROM HRMS_Tables H
																			Inner Join HRMS_TableCategoryMembers I ON H.ID = I.TableID
																			Where I.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
																				And H.Tabletype = 2 and  H.ID = C.id ))  ";

            }
            else
            {
                // With neither session value set, only TableType 1 tables are included.
                TableFilterString = " And C.TableType = 1 ";
            }

            // B is joined without a category condition, so a table in several categories yields
            // repeated rows, which DISTINCT collapses since no selected column comes from B. There
            // are no left joins, so reference columns are absent; MakeSortVariable does not read
            // them. Each TableFilterString value ends with a space, which is required because
            // "Order by" is appended directly after it.
            string strSQL = @"SELECT Distinct A.ID, A.Name, A.Name_En, A.Name_CHT, 
									A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, C.FSequence,  A.InputType
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Inner Join PUB_ReportFieldMembers D ON D.FieldID = A.ID
									Where D.ReportName = ?
                                    And A.ID <> '5C4482B5-7AAB-45C4-8EF5-06A198DEB4C9' --员工状态
                                    And A.ID <> '4BB13316-C86E-43F9-B8F4-EE3F2DB67442' --职位编码
                                    And A.DataType <> 'ntext'
									And D.status = ? " + TableFilterString + "Order by C.FSequence";

            // This instance is replaced by the table that RunSelectCommand assigns through its out
            // parameter.
            DataTable sortDictionary = new DataTable();
            // Parameters are added in the same order as the ? marks appear in the SQL: report
            // name, then status, then the optional table id.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(DbUtils.MakeNVarCharInParam("ReportName", reportName, 50));
            // The status is fixed at 4, the same value the one-argument MakeSortElement passes to
            // GetEmployeeDictionary.
            parameters.Add(DbUtils.MakeInt32InParam("status", 4));
            if (tableId != null)
            {
                // The session table id is bound as nvarchar(50) and compared with C.id in the
                // first filter.
                parameters.Add(DbUtils.MakeNVarCharInParam("id", tableId, 50));
            }
            // The parameter list is passed as an array, whose length matches the number of ? marks
            // in the chosen filter.
            DbUtils.RunSelectCommand(strSQL, out sortDictionary, parameters.ToArray());

            // The rest mirrors the one-argument overload: the fixed fragment first, then one
            // Variable per row.
            XmlElement elSort = doc.CreateElement("Sort");
            // InnerXml is set before the loop so that the appended rows are not discarded.
            elSort.InnerXml = GetSortString(language); ;
            // Rows arrive ordered by table FSequence, as the query requests.
            foreach (DataRow dr in sortDictionary.Rows)
            {
                // Each row passes through MakeSortVariable, so it gets the same defaults as in the
                // other overload: an 80px width, unchecked, ascending.
                elSort.AppendChild(this.MakeSortVariable(doc, dr));
            }
            // The Sort element is returned detached; the caller must append it into doc.
            return elSort;
        }
        #endregion
    }
}
