/*
 * Builds the settings behind a report scheme's option tabs (condition, project, filter, sort and
 * advanced) from one of two sources: field metadata fetched through an ITableInfo remoting proxy,
 * or a per-language XML definition file. Every loader appends entries to the tab objects created
 * in the constructor, so calling several loaders, or one loader twice, adds to the entries already
 * there. Filter columns get a control type from ConverToChildControlType. RebindFiltrateColumn
 * later settles the final control and, for F7 columns, fetches their choice list through
 * IConditionOfSelect. ParseFiltrates is a list of these objects looked up by schemaName, and
 * GetSourceNameList turns it into a name/display-name table.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using System.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.BusinessFacade.Interface;
using System.IO;
using System.Xml;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 报表方案数据保存类
    /// </summary>
    public class ParseFiltrate
    {
        /// <summary>
        /// ParseFiltrates uses this value as the lookup key for Contains, IndexOf, GetParseFiltrate
        /// and Remove by name. Together with _disaplayName, it also decides whether
        /// GetSourceNameList lists this entry.
        /// </summary>
        private String _schemaName;//表名
        /// <summary>
        /// Only stored and returned through SchemaCaseName; no loader in this class fills or reads
        /// it.
        /// </summary>
        private String _schemaCaseName;
        /// <summary>
        /// Like _schemaCaseName, only passed through its property; nothing here builds or reads
        /// this table.
        /// </summary>
        private DataTable _schemaDt;
        private Guid _selectedSchemaID;//方案的唯一标识
        /// <summary>
        /// Paired with _schemaName as the SourceDisaplayName column in GetSourceNameList.
        /// </summary>
        private String _disaplayName;//选项卡标题
        /// <summary>
        /// The constructor creates the tab objects and the loaders add entries to them. If a setter
        /// swaps one out, later loads write into the new object, not the old one.
        /// </summary>
        private ConditionOfSelectTab _conditionTab;//筛选条件面板
        private ProjectTab _projectTab;//项目面板
        private FiltrateTab _filtrateTab;//过滤面板
        private SortTab _sortTab;//排序面板
        /// <summary>
        /// Same type as _conditionTab, but its visibility and control type come from the separate
        /// AdanceCtrl element in the XML.
        /// </summary>
        private ConditionOfSelectTab _advanceTab;//高级面板

        /// <summary>
        /// Filled from the ReportName attribute of a Report element in parseXmlImp.
        /// </summary>
        private String _filtateTabName;//获得获取报表存储信息
        /// <summary>
        /// Filled from the Report element's CurrentInfo attribute, which is the same language code
        /// ParseXml matches against the user's language.
        /// </summary>
        private string _currentInfo;
        /// <summary>
        /// Filled from the Report element's ReportTitle attribute.
        /// </summary>
        private string _reportTitle;

        /// <summary>
        /// Every tab starts hidden. Only a TabVisible="True" attribute on the matching XML element
        /// shows it; the database loaders never change visibility.
        /// </summary>
        public ParseFiltrate()
        {
            ///构建Tab标签控件 -- 筛选条件
            _conditionTab = new ConditionOfSelectTab();
            _conditionTab.TabVisible = false;

            //构建Tab标签控件 -- 项目
            _projectTab = new ProjectTab();
            _projectTab.TabVisible = false;

            //构建Tab标签控件 -- 排序
            _sortTab = new SortTab();
            _sortTab.TabVisible = false;

            //构建Tab标签控件 -- 过滤
            _filtrateTab = new FiltrateTab();
            _filtrateTab.TabVisible = false;

            //构建Tab标签控件 -- 高级
            _advanceTab = new ConditionOfSelectTab();
            _advanceTab.TabVisible = false;
        }

        /// <summary>
        /// 表名
        /// </summary>
        public String schemaName
        {
            get
            {
                return _schemaName;
            }
            set
            {
                _schemaName = value;
            }
        }

        public String SchemaCaseName
        {
            get { return _schemaCaseName; }
            set { _schemaCaseName = value; }
        }

        public DataTable SchemaDt
        {
            get
            {
                return _schemaDt;
            }
            set
            {
                _schemaDt = value;
            }
        }

        /// <summary>
        /// 方案的唯一标识
        /// </summary>
        public Guid SelectedSchemaID
        {
            get
            {
                return _selectedSchemaID;
            }
            set
            {
                _selectedSchemaID = value;
            }
        }

        /// <summary>
        /// 选项卡标题
        /// </summary>
        public String DisaplyName
        {
            get
            {
                return _disaplayName;
            }
            set
            {
                _disaplayName = value;
            }
        }

        /// <summary>
        /// 筛选条件面板
        /// </summary>
        public ConditionOfSelectTab conditionTab
        {
            get
            {
                return _conditionTab;
            }
            set
            {
                _conditionTab = value;
            }
        }

        /// <summary>
        /// 项目面板
        /// </summary>
        public ProjectTab projectTab
        {
            get
            {
                return _projectTab;
            }
            set
            {
                _projectTab = value;
            }
        }

        /// <summary>
        /// 过滤面板
        /// </summary>
        public FiltrateTab filtrateTab
        {
            get
            {
                return _filtrateTab;
            }
            set
            {
                _filtrateTab = value;
            }
        }

        /// <summary>
        /// 排序面板
        /// </summary>
        public SortTab sortTab
        {
            get
            {
                return _sortTab;
            }
            set
            {
                _sortTab = value;
            }
        }

        /// <summary>
        /// 高级面板
        /// </summary>
        public ConditionOfSelectTab advanceTab
        {
            get
            {
                return _advanceTab;
            }
            set
            {
                _advanceTab = value;
            }
        }

        /// <summary>
        /// 取获取报表存储信息
        /// </summary>
        public String filtateTabName
        {
            get { return _filtateTabName; }
            set { _filtateTabName = value; }
        }

        /// <summary>
        /// Set only when parseXmlImp reads a Report element itself. That happens when ParseXml
        /// falls back to parsing the whole file, because the language-matched path passes only the
        /// Report element's inner XML.
        /// </summary>
        public string currentInfo
        {
            get
            {
                return _currentInfo;
            }
            set
            {
                _currentInfo = value;
            }
        }

        /// <summary>
        /// Filled under the same condition as currentInfo: only when a Report element's own
        /// attributes reach parseXmlImp.
        /// </summary>
        public string reportTitle
        {
            get
            {
                return _reportTitle;
            }
            set
            {
                _reportTitle = value;
            }
        }


        /// <summary>
        /// 从字段配置表中读取数据
        /// </summary>
        /// <param name="tableID"></param>
        /// <param name="removeField"></param>
        public void GetDataFromFieldInfo(Guid tableID, string[] removeField)
        {
            // Every metadata row whose "table.field" is not in removeField is added to three tabs
            // at once: one filter column (unless excluded below), one project entry and one sort
            // entry.
            ITableInfo proxy = RemotingHelper.CreateProxy<ITableInfo>();
            DataTable dtHRMSField = proxy.GetHRMSFieldInfo(tableID);
            // The flag is reset to false at the start of each row, so this initial value never
            // reaches the check below.
            bool isRm = true;
            foreach (DataRow dr in dtHRMSField.Rows)
            {
                isRm = false;
                // removeField must not be null. Entries are compared in "table.field" form; for
                // example, a row with sys_table_name "T" and sys_field_name_ "F" is skipped when
                // removeField holds "T.F".
                if (removeField.Length > 0)
                {
                    foreach (string rf in removeField)
                    {
                        // Adding the two column objects to the string "." joins them into one
                        // string, so == compares text, not references.
                        if (dr["sys_table_name"] + "." + dr["sys_field_name_"] == rf)
                            isRm = true;
                    }
                }
                if (isRm == false)
                {
                    FiltrateColoumn filtrateColoumn = new FiltrateColoumn();
                    filtrateColoumn.SourceTable = dr["sys_table_name"].ToString();
                    filtrateColoumn.Field = dr["sys_field_name_"].ToString();
                    filtrateColoumn.FieldName = dr["Name"].ToString();
                    filtrateColoumn.ValueType = dr["DataType"].ToString();
                    // DBNull.ToString() yields an empty string, so a null FRefTableName arrives
                    // here as "" and is caught by the exclusion test below.
                    filtrateColoumn.FRefTableName = dr["FRefTableName"].ToString();
                    filtrateColoumn.FRefTableNameAS = dr["FRefTableNameAS"].ToString();
                    // These optional reference columns become String.Empty when the database value
                    // is null, so later checks only need to test for "".
                    filtrateColoumn.FRefFieldName = dr["FRefFieldName"]
                        is DBNull ? String.Empty : dr["FRefFieldName"].ToString();
                    filtrateColoumn.FRefShowFieldName = dr["FRefShowFieldName"]
                        is DBNull ? String.Empty : dr["FRefShowFieldName"].ToString();
                    filtrateColoumn.BusinessTypeID = dr["FBusinessTypeID"]
                        is DBNull ? String.Empty : dr["FBusinessTypeID"].ToString();
                    // The stored format is an integer code that FieldInfo.GetFieldDataFormat maps
                    // to a format string. When it is null, the property keeps its default.
                    if (dr["FDataTypeFormat"] != DBNull.Value)
                    {
                        filtrateColoumn.FDataTypeFormat = FieldInfo.GetFieldDataFormat(Convert.ToInt32(dr["FDataTypeFormat"]));
                    }
                    if (dr["inputtype"] != DBNull.Value)
                    {
                        // When inputtype is null, CurControlType keeps its default, and
                        // GetDisplayCtrlType later derives the control from ValueType.
                        filtrateColoumn.CurControlType = ConverToChildControlType(dr["inputtype"].ToString());
                    }
                    if (!dr["ff7parameter"].Equals(DBNull.Value))
                    {
                        // The ff7parameter text is handed to FieldF7Info to build the F7 popup
                        // settings; a null value leaves F7FieldInfo untouched.
                        FieldF7Info fF7Info = new FieldF7Info(dr["ff7parameter"].ToString());
                        filtrateColoumn.F7FieldInfo = fF7Info;
                    }
                    //过滤条件 中没有 负责人和HR档案业务范围
                    if (!(filtrateColoumn.FRefTableName == "" && filtrateColoumn.ValueType == "uniqueidentifier"))
                    {
                        // A uniqueidentifier column maps to an F7 control in
                        // ConverToChildControlType. RebindFiltrateColumn only loads an F7 choice
                        // list when FRefTableName is non-empty, so such a column is kept out of
                        // the filter tab but still goes to the project and sort tabs.
                        _filtrateTab.FiltrateColoumnsCol.Add(filtrateColoumn);
                    }

                    // Project entries start unchecked; the XML path is the only one that can
                    // preselect them through the Checked attribute.
                    ProjectData projectData = new ProjectData();
                    projectData.sourceTable = dr["sys_table_name"].ToString();
                    projectData.field = dr["sys_field_name_"].ToString();
                    projectData.fieldName = dr["Name"].ToString();
                    projectData.fieldType = dr["DataType"].ToString();
                    // The (int) cast unboxes, so FWeiSu must come back as Int32; any other numeric
                    // type throws InvalidCastException. A null value gives 0.
                    projectData.FWeiSu = dr["FWeiSu"] == DBNull.Value ? 0 : ((int)dr["FWeiSu"]);
                    projectData.checkedSelect = false;
                    if (dr["FDataTypeFormat"] != DBNull.Value)
                    {
                        projectData.FDataTypeFormat = FieldInfo.GetFieldDataFormat(Convert.ToInt32(dr["FDataTypeFormat"]));
                    }
                    _projectTab.projectDatas.Add(projectData);

                    // Sort entries from metadata default to ascending order with both statistic
                    // flags set to the string "true".
                    SortData sortData = new SortData();
                    sortData.sourceTable = dr["sys_table_name"].ToString();
                    sortData.field = dr["sys_field_name_"].ToString();
                    sortData.fieldName = dr["Name"].ToString();
                    sortData.sort = "ASC";
                    sortData.displayStatistic = "true";
                    sortData.statistic = "true";
                    _sortTab.sortDatas.Add(sortData);
                }
            }
        }

        /// <summary>
        /// 根据报表名，读取字段
        /// </summary>
        /// <param name="reportName"></param>
        public void LoadFieldFromReport(String reportName)
        {
            // Unlike GetDataFromFieldInfo, each row goes to at most one tab, chosen by its Status
            // column: "1" is project, "2" is filter, "4" is sort. Any other status is ignored.
            ITableInfo proxy = RemotingHelper.CreateProxy<ITableInfo>();
            DataTable dtHRMSField = proxy.GetReportFieldInfo(reportName);

            foreach (DataRow dr in dtHRMSField.Rows)
            {
                //过滤文本类型的字段
                if (dr["datatype"] != DBNull.Value && reportName.ToUpper().Trim().Equals("ATTENDANCETOTALREPORT") && ((dr["datatype"].ToString().ToUpper() == "NTEXT")
                                   || (dr["datatype"].ToString().ToUpper() == "TEXT")
                                   || (dr["datatype"].ToString().ToUpper() == "IMAGE")))
                {
                    // The text/ntext/image skip applies only when the report name, trimmed and
                    // upper-cased, is ATTENDANCETOTALREPORT. For example, "AttendanceTotalReport "
                    // drops an NTEXT field, while every other report keeps such fields.
                    continue;
                }
                // Status is compared as trimmed text, so " 2" and "2" both route to the filter
                // tab.
                switch (dr["Status"].ToString().Trim())
                {
                    //状态为 1 的字段，加入项目面板
                    case "1":
                        //注：SQL Server 2008 中类型为text的列有bug，不能将其使用group by 语句，
                        //以员工档案为例，构建的SQL语句在SQL Server 2005中可以执行，在2008中不能执行
                        if (reportName.ToUpper().Trim().Equals("EMPLOYEEFILTERSCHEME")
                            || reportName.ToUpper().Trim().Equals("ATTENDANCETOTALREPORT")
                            || reportName.ToUpper().Trim().Equals("ATTENDANCEDETAILREPORT")
                            )
                        {
                            // Only the three report names tested above (trimmed, upper-cased)
                            // receive status-1 fields. For any other report name, a status-1 row
                            // is dropped entirely.
                            ProjectData projectData = new ProjectData();
                            projectData.sourceTable = dr["sys_table_name"].ToString();
                            projectData.field = dr["sys_field_name_"].ToString();
                            projectData.fieldName = dr["Name"].ToString();
                            projectData.fieldType = dr["DataType"].ToString();
                            projectData.FWeiSu = dr["FWeiSu"] == DBNull.Value ? 0 : ((int)dr["FWeiSu"]);
                            projectData.checkedSelect = false;
                            if (dr["FDataTypeFormat"] != DBNull.Value)
                            {
                                projectData.FDataTypeFormat = FieldInfo.GetFieldDataFormat(Convert.ToInt32(dr["FDataTypeFormat"]));
                            }
                            _projectTab.projectDatas.Add(projectData);
                        }
                        break;
                    //状态为 2 的字段，加入筛选面板
                    case "2":
                        // Builds the filter column with the same mapping and null handling as
                        // GetDataFromFieldInfo.
                        FiltrateColoumn filtrateColoumn = new FiltrateColoumn();
                        filtrateColoumn.SourceTable = dr["sys_table_name"].ToString();
                        filtrateColoumn.Field = dr["sys_field_name_"].ToString();
                        filtrateColoumn.FieldName = dr["Name"].ToString();
                        filtrateColoumn.ValueType = dr["DataType"].ToString();
                        filtrateColoumn.FRefTableName = dr["FRefTableName"].ToString();
                        filtrateColoumn.FRefTableNameAS = dr["FRefTableNameAS"].ToString();
                        filtrateColoumn.FRefFieldName = dr["FRefFieldName"]
                            is DBNull ? String.Empty : dr["FRefFieldName"].ToString();
                        filtrateColoumn.FRefShowFieldName = dr["FRefShowFieldName"]
                            is DBNull ? String.Empty : dr["FRefShowFieldName"].ToString();
                        filtrateColoumn.BusinessTypeID = dr["FBusinessTypeID"]
                            is DBNull ? String.Empty : dr["FBusinessTypeID"].ToString();
                        if (dr["FDataTypeFormat"] != DBNull.Value)
                        {
                            filtrateColoumn.FDataTypeFormat = FieldInfo.GetFieldDataFormat(Convert.ToInt32(dr["FDataTypeFormat"]));
                        }
                        if (dr["inputtype"] != DBNull.Value)
                        {
                            filtrateColoumn.CurControlType = ConverToChildControlType(dr["inputtype"].ToString());
                        }
                        if (!dr["ff7parameter"].Equals(DBNull.Value))
                        {
                            FieldF7Info fF7Info = new FieldF7Info(dr["ff7parameter"].ToString());
                            filtrateColoumn.F7FieldInfo = fF7Info;
                        }
                        //过滤条件 中没有 负责人和HR档案业务范围
                        if (!(filtrateColoumn.FRefTableName == "" && filtrateColoumn.ValueType == "uniqueidentifier"))
                        {
                            // Applies the same uniqueidentifier-without-reference exclusion as in
                            // GetDataFromFieldInfo.
                            _filtrateTab.FiltrateColoumnsCol.Add(filtrateColoumn);
                        }
                        break;
                    //状态为 4 的字段，加入排序面板
                    case "4":
                        // Status-4 rows get the same ascending, statistics-on defaults as the
                        // other metadata loaders.
                        SortData sortData = new SortData();
                        sortData.sourceTable = dr["sys_table_name"].ToString();
                        sortData.field = dr["sys_field_name_"].ToString();
                        sortData.fieldName = dr["Name"].ToString();
                        sortData.sort = "ASC";
                        sortData.displayStatistic = "true";
                        sortData.statistic = "true";
                        _sortTab.sortDatas.Add(sortData);
                        break;
                }
            }//end foreach
        }

        /// <summary>
        /// 从数据表中读取row数据，添加到project控件中
        /// </summary>
        /// <param name="fieldRows"></param>
        public void BuildProject(System.Collections.IEnumerable fieldRows)
        {
            // Every element must be a DataRow, or the foreach cast throws. Each row must also
            // carry FieldID and TableID columns, which this loader copies and the other project
            // loaders do not.
            foreach (DataRow dr in fieldRows)
            {
                ProjectData projectData = new ProjectData();
                projectData.sourceTable = dr["sys_table_name"].ToString();
                projectData.field = dr["sys_field_name_"].ToString();
                projectData.fieldName = dr["Name"].ToString();
                projectData.fieldType = dr["DataType"].ToString();
                // Same Int32 unboxing rule as the other loaders; a null FWeiSu becomes 0.
                projectData.FWeiSu = dr["FWeiSu"] == DBNull.Value ? 0 : ((int)dr["FWeiSu"]);
                projectData.checkedSelect = false;
                projectData.FieldID = dr["FieldID"].ToString();
                projectData.TableID = dr["TableID"].ToString();
                if (dr["FDataTypeFormat"] != DBNull.Value)
                {
                    projectData.FDataTypeFormat = FieldInfo.GetFieldDataFormat(Convert.ToInt32(dr["FDataTypeFormat"]));
                }
                _projectTab.projectDatas.Add(projectData);
            }
        }

        /// <summary>
        /// 从数据集中读取，添加到Filter
        /// </summary>
        /// <param name="fieldRows"></param>
        public void BuildFilter(System.Collections.IEnumerable fieldRows)
        {
            // Each element must be a DataRow with the usual metadata columns plus TableName, which
            // only this loader copies into SourceTableName.
            foreach (DataRow dr in fieldRows)
            {
                FiltrateColoumn filtrateColoumn = new FiltrateColoumn();
                filtrateColoumn.SourceTable = dr["sys_table_name"].ToString();
                filtrateColoumn.SourceTableName = dr["TableName"].ToString();
                filtrateColoumn.Field = dr["sys_field_name_"].ToString();
                filtrateColoumn.FieldName = dr["Name"].ToString();
                filtrateColoumn.ValueType = dr["DataType"].ToString();
                filtrateColoumn.FRefTableName = dr["FRefTableName"].ToString();
                filtrateColoumn.FRefTableNameAS = dr["FRefTableNameAS"].ToString();
                filtrateColoumn.FRefFieldName = dr["FRefFieldName"]
                    is DBNull ? String.Empty : dr["FRefFieldName"].ToString();
                filtrateColoumn.FRefShowFieldName = dr["FRefShowFieldName"]
                    is DBNull ? String.Empty : dr["FRefShowFieldName"].ToString();
                filtrateColoumn.BusinessTypeID = dr["FBusinessTypeID"]
                    is DBNull ? String.Empty : dr["FBusinessTypeID"].ToString();
                if (dr["FDataTypeFormat"] != DBNull.Value)
                {
                    filtrateColoumn.FDataTypeFormat = FieldInfo.GetFieldDataFormat(Convert.ToInt32(dr["FDataTypeFormat"]));
                }
                if (dr["inputtype"] != DBNull.Value)
                {
                    filtrateColoumn.CurControlType = ConverToChildControlType(dr["inputtype"].ToString());
                }
                if (!dr["ff7parameter"].Equals(DBNull.Value))
                {
                    FieldF7Info fF7Info = new FieldF7Info(dr["ff7parameter"].ToString());
                    filtrateColoumn.F7FieldInfo = fF7Info;
                }
                // Same exclusion as the other loaders with the operands swapped: uniqueidentifier
                // columns with no reference table are not added.
                if (!(filtrateColoumn.ValueType == "uniqueidentifier" && filtrateColoumn.FRefTableName == ""))
                {
                    _filtrateTab.FiltrateColoumnsCol.Add(filtrateColoumn);
                }
            }

        }

        public void BuildSort(System.Collections.IEnumerable fieldRows)
        {
            // Adds one ascending sort entry per row and ignores every column other than table,
            // field and name.
            foreach (DataRow dr in fieldRows)
            {
                SortData sortData = new SortData();
                sortData.sourceTable = dr["sys_table_name"].ToString();
                sortData.field = dr["sys_field_name_"].ToString();
                sortData.fieldName = dr["Name"].ToString();
                sortData.sort = "ASC";
                sortData.displayStatistic = "true";
                sortData.statistic = "true";
                _sortTab.sortDatas.Add(sortData);
            }
        }

        /// <summary>
        /// 把文件解析到项目控件中
        /// </summary>
        /// <param name="xmlpath"></param>
        public void ParseXml(String xmlpath)
        {
            // The file path is the executing assembly's directory joined to xmlpath with no
            // separator inserted, so xmlpath must begin with one. For example, "C:\App" plus
            // "\Reports\R.xml" gives "C:\App\Reports\R.xml".
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string path = System.IO.Path.GetDirectoryName(executingAssembly.Location);
            xmlpath = path + xmlpath;

            //路径文件打开
            XmlDocument doc = new XmlDocument();
            // With no resolver, neither the document nor the reader below fetches external DTDs or
            // entities.
            doc.XmlResolver = null;
            // Load runs outside the try block, so a missing or malformed file throws to the caller
            // instead of being swallowed.
            doc.Load(xmlpath);
            XmlTextReader txtReader = null;
            try
            {
                //解析文件中，根据当前语言分别进行读取
                //1-简体中文 ，2-英语(美国) ，3-繁体中文，4 - 英国英语 
                string strInfo = ClientInfo.UserSelf.Language.ToUpper();
                // Picks the first Report element whose CurrentInfo equals the upper-cased user
                // language. The XPath comparison is case-sensitive, so the file must store these
                // codes in upper case.
                XmlNode node = doc.SelectSingleNode("ReportList/Report[@CurrentInfo='" + strInfo + "']");
                if (node != null)
                {
                    // The matched Report's children are wrapped in a new ReportList root and
                    // parsed on their own. The Report element's attributes are not part of its
                    // inner XML, so currentInfo, filtateTabName and reportTitle stay unset on this
                    // path.
                    System.IO.StringReader reader = new StringReader("<?xml version='1.0' encoding='utf-8' ?><ReportList>" + node.InnerXml + "</ReportList>");
                    txtReader = new XmlTextReader(reader);   //设置字符文件读取
                }
                else
                {
                    // With no language match, the whole file is parsed. Entries from every Report
                    // block are then added, and the Report attributes read last overwrite earlier
                    // ones.
                    txtReader = new XmlTextReader(xmlpath);   //设置字符文件读取
                }
                txtReader.XmlResolver = null;
                // The empty catch below ends parsing with no error reported. Entries added before
                // the exception stay in the tabs; for example, a bad Width value stops the read
                // part-way through.
                parseXmlImp(txtReader);
            }
            catch
            {
                //解析文件出错

            }
        }

        /// <summary>
        /// Reads forward through the stream and dispatches on element name wherever the element
        /// sits; nesting is not checked. Each element's attributes are walked with
        /// MoveToNextAttribute, and unknown element or attribute names are ignored.
        /// </summary>
        private void parseXmlImp(XmlTextReader reader)
        {
            /************************************************************************/
            /* 使用XMLReader读取XML文件 */
            /************************************************************************/
            String columnName = "";
            // columnName keeps its value across elements, which is how a ChildCol finds the
            // FiltratePara read before it.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Report":
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "CurrentInfo":
                                        // These three attributes are only seen when a Report
                                        // element is in the stream, which is the whole-file
                                        // fallback in ParseXml.
                                        _currentInfo = reader.Value;
                                        break;
                                    case "ReportName":
                                        _filtateTabName = reader.Value;
                                        break;
                                    case "ReportTitle":
                                        _reportTitle = reader.Value;
                                        break;
                                }
                            }
                            break;
                        case "ConditionCtrl":
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "TabVisible":
                                        // TabVisible goes through ConverToBool, so only the exact
                                        // text "True" makes a tab visible.
                                        _conditionTab.TabVisible = ConverToBool(reader.Value);
                                        break;
                                    case "type":
                                        _conditionTab.ChildControlType = reader.Value;
                                        break;
                                }
                            }
                            break;
                        case "Project":
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "TabVisible":
                                        _projectTab.TabVisible = ConverToBool(reader.Value);
                                        break;
                                    case "type":
                                        _projectTab.ChildControlType = reader.Value;
                                        break;
                                }
                            }

                            break;
                        case "ProjectPara":
                            // Each ProjectPara element becomes one new project entry. Attributes
                            // it lacks leave ProjectData's own defaults.
                            ProjectData projectData = new ProjectData();
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "SourceTable":
                                        projectData.sourceTable = reader.Value;
                                        break;
                                    case "Field":
                                        projectData.field = reader.Value;
                                        break;
                                    case "FieldName":
                                        projectData.fieldName = reader.Value;
                                        break;
                                    case "DataType":
                                        projectData.fieldType = reader.Value;
                                        break;
                                    case "FWeiSu":
                                        // A non-numeric or empty FWeiSu does not throw; TryParse
                                        // leaves weiShu at 0.
                                        int weiShu = 0;
                                        int.TryParse(reader.Value, out weiShu);
                                        projectData.FWeiSu = weiShu;
                                        break;
                                    case "FDataTypeFormat":
                                        // The XML gives the format string directly, whereas the
                                        // database loaders map an integer code through
                                        // GetFieldDataFormat.
                                        projectData.FDataTypeFormat =
                                            reader.Value;
                                        break;
                                    case "Checked":
                                        projectData.checkedSelect = ConverToBool(reader.Value);
                                        break;
                                    case "IsForce":
                                        projectData.IsForce = ConverToBool(reader.Value);
                                        break;
                                    case "IsEdit":
                                        projectData.IsEdit = ConverToBool(reader.Value);
                                        break;
                                    case "Width":
                                        // Unlike FWeiSu, Width uses Convert.ToInt32, which throws
                                        // on empty or non-numeric text and so ends the whole parse
                                        // through ParseXml's catch.
                                        projectData.Width = Convert.ToInt32(reader.Value);
                                        break;
                                    case "ControlType":
                                        projectData.ControlType = reader.Value;
                                        break;
                                    case "ControlDataSource":
                                        projectData.ControlDataSource = reader.Value;
                                        break;
                                }
                            }
                            _projectTab.projectDatas.Add(projectData);
                            break;
                        case "Filtrate":
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "TabVisible":
                                        _filtrateTab.TabVisible = ConverToBool(reader.Value);
                                        break;
                                    case "type":
                                        _filtrateTab.ChildControlType = reader.Value;
                                        break;
                                }
                            }
                            break;
                        case "FiltratePara":
                            // Filter columns from XML are always added. The uniqueidentifier
                            // exclusion used by the database loaders does not apply here.
                            FiltrateColoumn filtrateColoumn = new FiltrateColoumn();
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "SourceTable":
                                        filtrateColoumn.SourceTable = reader.Value;
                                        break;
                                    case "Field":
                                        filtrateColoumn.Field = reader.Value;
                                        break;
                                    case "FieldName":
                                        // The display name is remembered so that later ChildCol
                                        // elements can attach options to this column.
                                        columnName = reader.Value;
                                        filtrateColoumn.FieldName = reader.Value;
                                        break;
                                    case "ValueType":
                                        filtrateColoumn.ValueType = reader.Value;
                                        break;
                                    case "ControlType":
                                        filtrateColoumn.CurControlType = ConverToChildControlType(reader.Value);
                                        break;
                                    case "RefFieldName":
                                        filtrateColoumn.FRefFieldName = reader.Value;
                                        break;
                                    case "RefTableName":
                                        filtrateColoumn.FRefTableName = reader.Value;
                                        break;
                                    case "RefShowFieldName":
                                        filtrateColoumn.FRefShowFieldName = reader.Value;
                                        break;
                                    case "RefShowFieldID":
                                        filtrateColoumn.RefShowFieldID = reader.Value;
                                        break;
                                    case "f7DiplayField":
                                        // These two attributes write into F7FieldInfo in place. A
                                        // later F7Parameter attribute on the same element replaces
                                        // the whole F7FieldInfo, so they only take effect when
                                        // they come after it.
                                        filtrateColoumn.F7FieldInfo.F7DisplayMember = reader.Value;
                                        break;
                                    case "f7DiplayType":
                                        filtrateColoumn.F7FieldInfo.F7Type = reader.Value;
                                        break;
                                    case "DataType":
                                        filtrateColoumn.FieldType = reader.Value;
                                        break;
                                    case "FDataTypeFormat":
                                        filtrateColoumn.FDataTypeFormat = reader.Value;
                                        break;
                                    case "ValueLength":
                                        // An empty ValueLength means no limit recorded (0);
                                        // non-numeric text throws and ends the parse.
                                        if (reader.Value != "")
                                            filtrateColoumn.maxLength = Convert.ToInt32(reader.Value);
                                        else
                                            filtrateColoumn.maxLength = 0;
                                        break;
                                    case "BusinessTypeID":
                                        filtrateColoumn.BusinessTypeID = reader.Value;
                                        break;
                                    case "F7Parameter":
                                        // Builds a fresh FieldF7Info from the parameter text,
                                        // discarding any F7 settings made by earlier attributes of
                                        // this element.
                                        FieldF7Info fF7Info = new FieldF7Info(reader.Value);
                                        filtrateColoumn.F7FieldInfo = fF7Info;
                                        break;
                                }
                            }
                            _filtrateTab.FiltrateColoumnsCol.Add(filtrateColoumn);
                            break;
                        case "ChildCol":
                            // Finds the target column by the most recent FiltratePara FieldName.
                            // For example, after FieldName="Sex", each following ChildCol adds a
                            // row to that column's list. If no column matches, including before
                            // any FiltratePara, the element is skipped.
                            FiltrateColoumn filtrateColoumn1 = _filtrateTab.FiltrateColoumnsCol.GetFiltrateColoumn(columnName);
                            if (filtrateColoumn1 == null)
                            {
                                break;
                            }
                            // ChildColDataSource must already have Value and Text columns;
                            // attributes it lacks leave those cells at the table's defaults.
                            DataRow dataRow = filtrateColoumn1.ChildColDataSource.NewRow();
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "Value":
                                        dataRow["Value"] = reader.Value;
                                        break;
                                    case "Text":
                                        dataRow["Text"] = reader.Value;
                                        break;
                                }
                            }
                            filtrateColoumn1.ChildColDataSource.Rows.Add(dataRow);
                            break;
                        case "PopWndName":
                            // Recognised so it has a case of its own, but no data is read from it.
                            break;
                        case "Sort":
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "TabVisible":
                                        _sortTab.TabVisible = ConverToBool(reader.Value);
                                        break;
                                    case "type":
                                        _sortTab.ChildControlType = reader.Value;
                                        break;
                                }
                            }
                            break;
                        case "SortPara":
                            // No sort direction or statistic defaults are set here. Missing
                            // attributes keep SortData's own values, unlike the "ASC"/"true"
                            // defaults of the database loaders.
                            SortData sortData = new SortData();
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "SourceTable":
                                        sortData.sourceTable = reader.Value;
                                        break;
                                    case "Field":
                                        sortData.field = reader.Value;
                                        break;
                                    case "FieldName":
                                        sortData.fieldName = reader.Value;
                                        break;
                                    case "Sort":
                                        sortData.sort = reader.Value;
                                        break;
                                    case "DisplayStatistic":
                                        sortData.displayStatistic = reader.Value;
                                        break;
                                    case "Statistic":
                                        sortData.statistic = reader.Value;
                                        break;
                                }
                            }
                            _sortTab.sortDatas.Add(sortData);
                            break;
                        // The element name must be spelled exactly AdanceCtrl for the advanced
                        // tab's settings to be read.
                        case "AdanceCtrl":
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "TabVisible":
                                        _advanceTab.TabVisible = ConverToBool(reader.Value);
                                        break;
                                    case "type":
                                        _advanceTab.ChildControlType = reader.Value;
                                        break;
                                }
                            }
                            break;
                    }
                }
            }

        }
        /// <summary>
        /// 重新绑定查询条件
        /// </summary>
        /// <param name="filtrateColoumnsCol"></param>
        /// <returns></returns>
        public static FiltrateColoumnsCol RebindFiltrateCols(FiltrateColoumnsCol filtrateColoumnsCol)
        {
            // Each column is updated in place, and the same collection instance is returned.
            foreach (FiltrateColoumn item in filtrateColoumnsCol)
            {
                RebindFiltrateColumn(item);
            }
            return filtrateColoumnsCol;
        }

        /// <summary>
        /// 重新绑定查询条件
        /// </summary>
        /// <param name="filtrateColoumn"></param>
        /// <returns></returns>
        public static FiltrateColoumn RebindFiltrateColumn(FiltrateColoumn filtrateColoumn)
        {
            // A TEXTEDIT control is replaced by the type derived from ValueType. For example,
            // TEXTEDIT with ValueType "uniqueidentifier" becomes F7, while an explicit POPUPWND is
            // kept.
            filtrateColoumn.CurControlType = GetDisplayCtrlType(filtrateColoumn.CurControlType, filtrateColoumn.ValueType);
            if (filtrateColoumn.CurControlType == ChildControlType.F7
                && filtrateColoumn.FRefShowFieldName != null && filtrateColoumn.FRefShowFieldName != ""
                && filtrateColoumn.FRefFieldName != null && filtrateColoumn.FRefFieldName != ""
                && filtrateColoumn.FRefTableName != null && filtrateColoumn.FRefTableName != "")
            {
                // A remote lookup runs only for F7 columns whose reference table, value field and
                // display field are all non-empty.
                IConditionOfSelect proxy = RemotingHelper.CreateProxy<IConditionOfSelect>();
                string strWhere = string.Empty;
                // BusinessTypeID takes priority as the lookup condition.
                // F7FieldInfo.BusinessCondition is used only when BusinessTypeID is empty.
                if (!string.IsNullOrEmpty(filtrateColoumn.BusinessTypeID))
                {
                    strWhere = filtrateColoumn.BusinessTypeID;
                }
                else if (filtrateColoumn.F7FieldInfo != null && filtrateColoumn.F7FieldInfo.BusinessCondition != null)
                {
                    strWhere = filtrateColoumn.F7FieldInfo.BusinessCondition.ToString();
                }
                DataTable dt = null;
                if (filtrateColoumn.FRefTableName == "HR_ATS_HolidayType")
                {
                    // Holiday types use a dedicated lookup that takes no condition, so strWhere is
                    // not applied here.
                    dt = proxy.GetHolidayType(filtrateColoumn.FRefFieldName, filtrateColoumn.FRefShowFieldName);
                }
                else
                {
                    dt = proxy.GetFiltrateCtrlSource(filtrateColoumn.FRefTableName, filtrateColoumn.FRefFieldName, filtrateColoumn.FRefShowFieldName, strWhere);
                }
                // This replaces the whole data source, including any rows added from ChildCol
                // elements during XML parsing.
                filtrateColoumn.ChildColDataSource = dt;
            }

            return filtrateColoumn;
        }

        /// <summary>
        /// The comparison is case-sensitive and exact: "True" gives true; "true", "1", "" and
        /// anything else give false.
        /// </summary>
        private bool ConverToBool(String strValue)
        {
            bool value = false;
            if ("" != strValue)
            {
                if ("True" == strValue) value = true;
                else value = false;
            }
            return value;
        }
        /// <summary>
        /// 转化为类型
        /// </summary>
        /// <param name="strInPutType"></param>
        /// <returns></returns>
        public static ChildControlType ConverToChildControlType(String strInPutType)
        {
            // A null input is treated as TEXTBOX and so yields TEXTEDIT.
            if (strInPutType == null)
            {
                strInPutType = "TEXTBOX";
            }
            // Matching is case-insensitive because of ToUpper; for example, "nvarchar" and
            // "NVarChar" both give TEXTEDIT.
            switch (strInPutType.ToUpper())
            {
                case "COMBOBOXEDIT":
                    return ChildControlType.COMBOBOXEDIT;
                case "BIT":
                case "DROPDOWNLIST":
                    // Bit fields and drop-down inputs both become a LOOKUPEDIT.
                    return ChildControlType.LOOKUPEDIT;
                case "POPUPWND":
                    return ChildControlType.POPUPWND;
                case "NUMERIC":
                    return ChildControlType.NUMERIC;
                case "TEXTBOX":
                case "VARCHAR":
                case "NVARCHAR":
                case "TEXT":
                case "CHAR":
                case "NCHAR":
                case "NTEXT":
                case "IMAGE":
                case "TEXTEDIT":
                    return ChildControlType.TEXTEDIT;
                case "DATETIME":
                    return ChildControlType.DATETIME;
                case "TIMEEDIT":
                    return ChildControlType.TIMEEDIT;
                case "INT":
                case "TINYINT":
                case "INTEGER":
                case "ID":
                    return ChildControlType.INT;
                case "DECIMAL":
                case "MONEY":
                case "FLOAT":
                case "CURRENCY":
                    // Decimal-like SQL types share the NUMERIC control with an explicit NUMERIC
                    // input type.
                    return ChildControlType.NUMERIC;
                case "F7":
                case "UNIQUEIDENTIFIER":
                    return ChildControlType.F7;
                default:
                    // Any unrecognised name falls back to a plain text editor, for example "xml"
                    // or "bigint".
                    return ChildControlType.TEXTEDIT;
            }
        }

        /// <summary>
        /// 获取显示控件类型
        /// </summary>
        /// <param name="curCtrlType"></param>
        /// <param name="curValueType"></param>
        /// <returns></returns>
        public static ChildControlType GetDisplayCtrlType(ChildControlType curCtrlType, string curValueType)
        {
            // TEXTEDIT counts as "not specified": only then is the control derived from the value
            // type. For example, TEXTEDIT with "datetime" gives DATETIME, and any other control
            // type passes through unchanged.
            ChildControlType ctrlType = ChildControlType.TEXTEDIT;
            if (curCtrlType == ChildControlType.TEXTEDIT)
            {//根据字段类型判断
                ctrlType = ConverToChildControlType(curValueType);
            }
            else
            {//根据参数判断           
                ctrlType = curCtrlType;
            }
            return ctrlType;
        }
    }



    /// <summary>
    /// Typed list of ParseFiltrate objects. Add accepts duplicates, and every lookup by schema name
    /// uses case-sensitive equality and stops at the first match.
    /// </summary>
    public class ParseFiltrates : System.Collections.CollectionBase
    {
        public ParseFiltrate this[int index]
        {
            // The setter accepts any object, but the getter casts, so only ParseFiltrate instances
            // should be stored.
            get { return ((ParseFiltrate)(List[index])); }
            set { List[index] = value; }
        }

        /// <summary>
        /// 构造一次Tab项
        /// </summary>
        /// <param name="parseFiltrates"></param>
        /// <returns></returns>
        public static DataTable GetSourceNameList(ParseFiltrates parseFiltrates)
        {
            // Both columns reject DBNull. One row is added per entry whose schema name and display
            // name are not empty strings, in list order.
            DataTable dtTabV = new DataTable();
            DataColumn col1 = new DataColumn();
            col1.DataType = System.Type.GetType("System.String");
            col1.AllowDBNull = false;
            col1.ColumnName = "SourceName";

            DataColumn col2 = new DataColumn();
            col2.DataType = System.Type.GetType("System.String");
            col2.AllowDBNull = false;
            col2.ColumnName = "SourceDisaplayName";

            dtTabV.Columns.Add(col1);
            dtTabV.Columns.Add(col2);

            foreach (ParseFiltrate pf in parseFiltrates)
            {
                // Entries with an empty schema name or display name get no row, so they get no
                // tab.
                if (pf.schemaName != "" && pf.DisaplyName != "")
                {
                    DataRow newSort = dtTabV.NewRow();
                    newSort["SourceName"] = pf.schemaName;
                    newSort["SourceDisaplayName"] = pf.DisaplyName;
                    dtTabV.Rows.Add(newSort);
                }
            }

            return dtTabV;
        }



        /// <summary>
        /// Returns the index at which the item was added.
        /// </summary>
        public int Add(ParseFiltrate parseFiltrate)
        {
            return List.Add(parseFiltrate);
        }

        public bool Contains(ParseFiltrate parseFiltrate)
        {
            return List.Contains(parseFiltrate);
        }

        /// <summary>
        /// Returns true on the first entry whose schemaName equals the given text.
        /// </summary>
        public bool Contains(String strSchemaName)
        {
            foreach (Object pf in List)
            {
                ParseFiltrate parseFiltrate = (ParseFiltrate)pf;
                if (parseFiltrate.schemaName == strSchemaName)
                {
                    return true;
                }
            }
            return false;
        }

        public int IndexOf(ParseFiltrate parseFiltrate)
        {
            return List.IndexOf(parseFiltrate);
        }

        /// <summary>
        /// Returns the index of the first entry with the given schema name, or -1 when none
        /// matches.
        /// </summary>
        public int IndexOf(String strSchemaName)
        {
            for (int i = 0; i < List.Count; ++i)
            {
                ParseFiltrate parseFiltrate = (ParseFiltrate)List[i];
                if (parseFiltrate.schemaName == strSchemaName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns null when no entry has the given schema name.
        /// </summary>
        public ParseFiltrate GetParseFiltrate(String strSchemaName)
        {
            for (int i = 0; i < List.Count; ++i)
            {
                ParseFiltrate parseFiltrate = (ParseFiltrate)List[i];
                if (parseFiltrate.schemaName == strSchemaName)
                {
                    return parseFiltrate;
                }
            }
            return null;
        }

        public void Insert(int index, ParseFiltrate parseFiltrate)
        {
            List.Insert(index, parseFiltrate);
        }

        public void Remove(ParseFiltrate parseFiltrate)
        {
            List.Remove(parseFiltrate);
        }

        /// <summary>
        /// Removes only the first entry with the given schema name; a missing name does nothing.
        /// </summary>
        public void Remove(String strSchemaName)
        {
            for (int i = 0; i < List.Count; ++i)
            {
                ParseFiltrate parseFiltrate = (ParseFiltrate)List[i];
                if (parseFiltrate.schemaName == strSchemaName)
                {
                    this.Remove(parseFiltrate);
                    return;
                }
            }
        }

    }
}
