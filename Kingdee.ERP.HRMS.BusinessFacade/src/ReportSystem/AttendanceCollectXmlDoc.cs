/*
 * Builds an XML report definition for attendance summary records, with a ReportList root holding
 * one Report. GetXmlDoc calls GetFilterFields once, which runs a single SQL batch that collects
 * nine fixed employee, unit, card and position fields plus the summary table's own fields, with
 * captions taken from the columns for the current culture. That one DataTable is then passed to
 * three builders, which write the Condition (filter) section, the Sort section and the Project
 * (display) section. Each builder matches rows on a lowercased "table.field" key to decide which
 * fields to skip, relabel, lock or leave unchecked. The class holds no fields, so the only thing
 * shared between the calls is the XmlDocument that every element is created from.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.SystemFrameworks.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using System.Collections;
using System.Xml;
using Kingdee.ERP.HRMS.Common;


namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// Builds the report definition for attendance summary records from the field metadata tables,
    /// in the caption language of the current culture.
    /// </summary>
    public class AttendanceCollectXmlDoc
    {

        /// <summary>
        /// The class keeps no state, so one instance can be reused for any number of GetXmlDoc
        /// calls.
        /// </summary>
        public AttendanceCollectXmlDoc()
        {

        }

        /// <summary>
        /// Builds a ReportList holding one Report. Its Condition, Sort and Project sections are all
        /// built from a single GetFilterFields result, so they list the same fields in the same
        /// Sequence_ order.
        /// </summary>
        public XmlDocument GetXmlDoc(string reportName, string userAccount)
        {
            // LoadXml gives the document its ReportList root. The Report element is filled in
            // first and only appended to that root at the end.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ReportList></ReportList>");
            // The section elements are created from doc so they can be appended to it. Nodes
            // created by another XmlDocument could not be appended here.
            XmlElement _report = doc.CreateElement("Report");

            // The current culture name is stored on the report, and the same culture decides which
            // caption columns GetFilterFields reads.
            _report.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);
        
            // reportName is written unchanged as the text of Name. The same value is passed on to
            // the section builders.
            XmlElement _name = doc.CreateElement("Name");
            _name.AppendChild(doc.CreateTextNode(reportName));
            _report.AppendChild(_name);

            // _name is reused as a holder for each top-level section element in turn. Here it
            // holds Comment, whose text comes from the resource lookup using the given default
            // text and key.
            _name = doc.CreateElement("Comment");
            _name.AppendChild(doc.CreateTextNode(HRResource.GetResource("我的考勤汇总记录", "009004026874")));
            _report.AppendChild(_name);

            // The query runs once, and its rows feed the condition, sort and display lists below.
            // A metadata change seen by one section is therefore seen by all three.
            DataTable _dt = GetFilterFields();

            // The append order fixes the child order of Report as Name, Comment, Condition, Sort,
            // Project, HighLevel, StatisticMode, From.
            _report.AppendChild(MakeConditionElement(_dt, doc, reportName));
            _report.AppendChild(MakeSortElement(_dt, doc, reportName));
            _report.AppendChild(MakeProjectElement(_dt, doc, reportName));
         
            // HighLevel holds a single Url child that points to the query page with tabPageType=0,
            // as a relative path.
            _name = doc.CreateElement("HighLevel");
            
            XmlElement _Url = doc.CreateElement("Url");
            _Url.AppendChild(doc.CreateTextNode("../ATSManage/AttendanceCollectQuery.aspx?tabPageType=0"));
            _name.AppendChild(_Url);
            _report.AppendChild(_name);

            // StatisticMode gets a Url child with no text, so the element is present but carries
            // no address.
            _name = doc.CreateElement("StatisticMode");
            _Url = doc.CreateElement("Url");
            _name.AppendChild(_Url);
            _report.AppendChild(_name);

            _name = doc.CreateElement("From");
            _Url = doc.CreateElement("FromTable");
            // The report data comes from HR_ATS_EmpAttendTotal, the same table whose fields are
            // listed after the fixed fields.
            _Url.AppendChild(doc.CreateTextNode("HR_ATS_EmpAttendTotal"));
            _name.AppendChild(_Url);
            _report.AppendChild(_name);
           
            // The Report is attached only after all of its children exist, so the returned
            // document holds exactly one complete Report under ReportList.
            doc.DocumentElement.AppendChild(_report);
            return doc;
        }

        /// <summary>
        /// 获取可用于过滤的字段列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetFilterFields()
        {
            // These defaults are the simplified Chinese columns. They also serve as the fallback
            // when the culture name matches no case.
            string FieldsName = "tab.Name";
            string TablesName = "field.Name";
            string FRefShowFieldName = "field.FRefShowFieldName";
            // 使用客户端当前区域语言的名称字段
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                // The culture name is compared after ToLower, so "zh-CHS" matches here. Only the
                // exact names zh-chs, zh-cht and en pick a case.
                case "zh-chs"://简体中文
                    FieldsName = "tab.Name";
                    TablesName = "field.Name";
                    FRefShowFieldName = "field.FRefShowFieldName";
                    break;
                case "zh-cht"://繁体中文
                    FieldsName = "tab.Name_CHT";
                    TablesName = "field.Name_Cht";
                    FRefShowFieldName = "field.FRefShowFieldName_CHT";
                    break;
                case "en"://英语
                    FieldsName = "tab.Name_EN";
                    TablesName = "field.Name_EN";
                    FRefShowFieldName = "field.FRefShowFieldName_EN";
                    break;
                // Any other name lands here and reads the default columns. For example, "en-US"
                // lowercases to "en-us", which does not equal "en", so it gets the simplified
                // Chinese captions rather than the English ones.
                default:
                    FieldsName = "tab.Name";
                    TablesName = "field.Name";
                    FRefShowFieldName = "field.FRefShowFieldName";
                    break;
            }
            // This batch fixes the column order of the report. The nine fixed fields get Sequence_
            // 10000 to 10008, in the order listed. After the last SET, @sequence is 10009. Each
            // remaining summary field then gets its own Sequence_ plus 10009, or plus 11009 when
            // its Sequence_ is not positive. For example, Sequence_ 5 becomes 10014 and Sequence_
            // 0 becomes 11009. The final SELECT sorts on this value.
            string SQLFields =
                @"
					DECLARE @sequence AS INT
					SET @sequence = 10000
                    --职员代码
					SELECT tab.ID as TableID,
										field.ID as FieldID,
										Name = {0},
										field.sys_field_name_ as SysName,
										TableName = {1},
										tab.sys_table_name,
										field.DataType,
										field.DataLength,
										field.FWeiSu,            
										field.AllowNull ,
										field.Built_in,
										field.Category,
										@sequence Sequence_,--field.Sequence_,
										field.Remark,
										field.InputType,
										field.ff7parameter,
										field.RefFieldID,
										field.FRefTableName,
										field.FRefFieldName,
										field.FRefTableNameAS,
										FDataTypeFormat,
										FRefShowFieldName = {2},
										field.FBusinessTypeID 
                                    INTO #tempATSCollect                        
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'hm_employees' and field.sys_field_name_ = 'Code'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
                    --职员姓名
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name = {0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'hm_employees' and field.sys_field_name_ = 'Name'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
                    --出勤日期
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name = {0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										INNER JOIN HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'hr_ats_empattendtotal' and field.sys_field_name_ = 'FAttendDay'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
					--组织单元名称
                    INSERT INTO #tempATSCollect
					               SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name ={0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                           
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'org_unit' and field.sys_field_name_ = 'Name'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
					--组织单元全称
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name ={0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'org_unit' and field.sys_field_name_ = 'FullName'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
					--组织单元架构码
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name ={0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'org_unit' and field.sys_field_name_ = 'K3UnitCode'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
					--考勤卡号
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name = {0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'hr_ats_baseinfo' and field.sys_field_name_ = 'FCardID'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
                    --职位代码
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name = {0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'org_position' and field.sys_field_name_ = 'PositionSelfCode'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1	
                    --职位名称
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name = {0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											@sequence Sequence_,--field.Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'org_position' and field.sys_field_name_ = 'Name'
									ORDER BY field.Sequence_,
											field.Name
					SET @sequence=@sequence+1
					--计算考勤汇总记录的字段
					INSERT INTO #tempATSCollect
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name = {0},
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											case when field.Sequence_>0 then field.Sequence_ + @sequence else field.Sequence_ + @sequence + 1000 end as Sequence_,
											field.Remark,
											field.InputType,
											field.ff7parameter,
											field.RefFieldID,
											field.FRefTableName,
											field.FRefFieldName,
											field.FRefTableNameAS,
											FDataTypeFormat,
											FRefShowFieldName = {2},
											field.FBusinessTypeID                         
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'hr_ats_empattendtotal' and field.sys_field_name_ not in
											( 'FID','FEmpID','FOperator','FOperateTime','FOperatorIP','FOperatorHost','FAnnualDay',
												'FMarriageDay','FSickDay','FPersonalDay','FMaternityDay','FAttendDay') 
									ORDER BY field.Sequence_,field.Name
					SELECT * FROM #tempATSCollect ORDER BY Sequence_
					DROP TABLE #tempATSCollect";
            // The argument order matters here. TablesName holds the field-name column and fills
            // {0} (Name). FieldsName holds the table-name column and fills {1} (TableName).
            // FRefShowFieldName fills {2}. Swapping the first two would show table captions where
            // field captions belong.
            SQLFields = String.Format(SQLFields, TablesName, FieldsName, FRefShowFieldName);
            // Each fixed-field SELECT matches one table name and one field name. If the metadata
            // has no such row, that field is simply absent from the result, and @sequence still
            // advances, so the later numbers do not shift. The summary-field SELECT leaves out
            // FAttendDay because it is already among the fixed fields. It also leaves out the
            // identity and operator columns and several day-count columns. The ORDER BY clauses
            // inside the inserts do not set the result order. Only the final SELECT on Sequence_
            // does that.
            DataTable _DT;
            // The batch creates the temp table with SELECT INTO, returns its rows, then drops it,
            // and all of this happens in one command. The returned table is the output of the
            // final SELECT, read under READ_UNCOMMITTED and handed back as it is.
            DbUtils.RunSelectCommand(SQLFields, Data.Isolation.READ_UNCOMMITTED, out _DT);
            return _DT;
        }

        /// <summary>
        /// Builds the Condition section by appending, in list order, every element that
        /// MakeConditionVariable returns.
        /// </summary>
        private XmlElement MakeConditionElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement ConditionNode = doc.CreateElement("Condition");

            ArrayList varList = new ArrayList();
            varList = this.MakeConditionVariable(doc, dt);

            // The list mixes Variable elements with option elements, and all of them are
            // XmlElement, so the cast holds for every entry.
            foreach (XmlElement varNode in varList)
            {
                ConditionNode.AppendChild((XmlElement)varNode);
            }

            return ConditionNode;
        }

        /// <summary>
        /// 生成条件中的变量XML节点内容
        /// </summary>
        /// <returns></returns>
        private ArrayList MakeConditionVariable(XmlDocument doc, DataTable dt)
        {
            // Condition entries are collected in output order. Each reference field's option
            // elements come immediately before its Variable.
            ArrayList _arraylist = new ArrayList();

            // The first Variable has empty table, field and fieldName, so it is always the first
            // entry in the condition list, even when dt has no rows.
            XmlElement varNone = doc.CreateElement("Variable");
            varNone.SetAttribute("table", "");
            varNone.SetAttribute("field", "");
            varNone.SetAttribute("fieldName", "");
            _arraylist.Add(varNone);
            foreach (DataRow dr in dt.Rows)
            {
                // Both parts are trimmed and lowercased so the comparisons below ignore case and
                // stray spaces. For example, table "HM_Employees " and field "Code" give
                // "hm_employees.code".
                string TableField =
                    dr["sys_table_name"].ToString().Trim().ToLower() + "." +
                    dr["SysName"].ToString().Trim().ToLower();
                // The employee, unit, position and card fields, plus FStatus, can be displayed but
                // are excluded from the filter conditions. The braces after continue form a plain
                // block, so it runs for every row that is not skipped.
                if (TableField == "hm_employees.code" ||
                    TableField == "hm_employees.name" ||
                    TableField == "org_unit.name" ||
                    TableField == "org_unit.fullname" ||
                    TableField == "org_unit.k3unitcode" ||
                    TableField == "org_position.positionselfcode" ||
                    TableField == "org_position.name" ||
                    TableField == "hr_ats_baseinfo.fcardid" ||
                    TableField == "hr_ats_empattendtotal.fstatus") 
                    continue;
                {
                    // Here table and field keep the metadata values as they are, untrimmed. Only
                    // the comparison key is normalized.
                    XmlElement varNode = doc.CreateElement("Variable");
                    varNode.SetAttribute("table", dr["sys_table_name"].ToString());
                    varNode.SetAttribute("field", dr["SysName"].ToString());
                    // The attendance day shows a fixed resource caption instead of the caption
                    // stored in the field metadata. The sort and display lists do the same.
                    if (TableField == "hr_ats_empattendtotal.fattendday")
                    {
                        varNode.SetAttribute("fieldName", HRResource.GetResource("日汇总日期", "009004026876")); 
                    }
                    else
                    {
                        varNode.SetAttribute("fieldName", dr["Name"].ToString());
                    }

                    string DataType;
                    // The database type name is mapped to the value type the report uses. Types
                    // not listed here, including NVARCHAR, are treated as string.
                    switch (dr["DataType"].ToString().ToUpper())
                    {
                        // The type name is upper-cased before matching, so "decimal" and "Decimal"
                        // both map to decimal.
                        case "DECIMAL":
                            DataType = "decimal";
                            break;
                        case "INT":
                            DataType = "int";
                            break;
                        case "UNIQUEIDENTIFIER":
                            DataType = "Guid";
                            break;
                        case "DATETIME":
                            DataType = "datetime";
                            break;
                        case "NVARCHAR":
                            DataType = "string";
                            break;
                        default:
                            DataType = "string";
                            break;
                    }

                    // displayType starts as the metadata InputType and may be overwritten with
                    // "select" just below.
                    varNode.SetAttribute("valueType", DataType);
                    varNode.SetAttribute("displayType", dr["InputType"].ToString());
                    // An empty valueRef marks a Variable that has no option list. It is replaced
                    // only when the reference test below passes.
                    varNode.SetAttribute("valueRef", "");

                    // A field becomes a dropdown only when it names a reference field and its
                    // input type is not f7. Otherwise displayType keeps the InputType from the
                    // metadata and valueRef stays empty.
                    if (DBNull.Value != dr["FRefFieldName"] &&
                       dr["FRefFieldName"].ToString() != "" && dr["InputType"].ToString().ToLower() != "f7")
                    {

                        varNode.SetAttribute("displayType", "select");
                        // The option elements are named by this string. Fields that share the same
                        // reference table, alias and field get the same element name, and their
                        // option rows are added once per such field.
                        string valueRef = "select_" + dr["FRefTableName"].ToString() + "_" + dr["FRefTableNameAs"].ToString() + "_" + dr["FRefFieldName"].ToString();
                        // A DBNull business type becomes the empty string, which
                        // AddRefFieldXmlSelectDataItem reads as "no category filter".
                        string businessId = "";
                        if (dr["FBusinessTypeID"] == DBNull.Value)
                        {
                            businessId = "";
                        }
                        else
                        {
                            businessId = dr["FBusinessTypeID"].ToString();
                        }
                        // valueRef is set on the Variable before its options are queried. A
                        // reference with no matching rows still leaves the Variable pointing at a
                        // name that has no option elements.
                        varNode.SetAttribute("valueRef", valueRef);
                        // The option elements go into the same list before the Variable that uses
                        // them, so they end up as children of Condition next to the Variable
                        // nodes.
                        AddRefFieldXmlSelectDataItem(ref doc, ref _arraylist, valueRef, 
                            dr["FRefFieldName"].ToString(), 
                            dr["FRefShowFieldName"].ToString(), dr["FRefTablename"].ToString(),businessId);
                    }
                    // The Variable is added after any option elements, so in Condition each
                    // field's options directly precede it.
                    _arraylist.Add(varNode);
                }
            }
            return _arraylist;
        }
        /// <summary>
        /// 增加XML中含有引用字段的条件项
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="list">所有条件</param>
        /// <param name="nodeName">select节点的name,value表名_字段</param>
        private void AddRefFieldXmlSelectDataItem(ref XmlDocument doc, ref ArrayList list, string nodeName, string refFieldName, string refShowFieldName, string refTableName,string businessId)
        {
            // Builds "SELECT refField,refShowField FROM refTable", with the three names inserted
            // as given. A WHERE clause on FCategoryTypeID is added only when businessId is not
            // empty.
            System.Text.StringBuilder selectSql = new System.Text.StringBuilder();
            selectSql.Append("SELECT \r\n");
            selectSql.Append(refFieldName + ",");
            selectSql.Append(refShowFieldName);
            selectSql.Append(" FROM ");
            selectSql.Append(refTableName + "\r\n");
            if (businessId != "")
            {
                // Single quotes are doubled so the value stays inside the string literal. For
                // example, A'B is written as 'A''B'.
                selectSql.Append(" WHERE FCategoryTypeID='" + businessId.Replace("'", "''") + "' ");
            }
            DataTable dt;
            DbUtils.RunSelectCommand(selectSql.ToString(), Data.Isolation.READ_UNCOMMITTED, out dt);
            // Zero rows adds nothing to the list. The caller's Variable is still added afterwards
            // with its valueRef.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each result row becomes one element named nodeName. The new elements are
                    // added to the caller's list, which MakeConditionElement later appends under
                    // Condition.
                    XmlElement item = doc.CreateElement(nodeName);
                    // The value comes from column 0 (the reference field) and the text from column
                    // 1 (the show field), in the order the SELECT lists them.
                    item.SetAttribute("value", dr[0].ToString());
                    item.SetAttribute("text", dr[1].ToString());
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Builds the Sort section from MakeSortVariable's list, keeping its order, which follows
        /// Sequence_.
        /// </summary>
        private XmlElement MakeSortElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement SortNode = doc.CreateElement("Sort");

            ArrayList varList = new ArrayList();
            varList = this.MakeSortVariable(doc, dt);

            foreach (XmlElement varNode in varList)
            {
                SortNode.AppendChild((XmlElement)varNode);
            }

            return SortNode;
        }

        /// <summary>
        /// 生成排序字段XML节点内容
        /// </summary>
        /// <returns></returns>
        private ArrayList MakeSortVariable(XmlDocument doc, DataTable dt)
        {
            ArrayList _arraylist = new ArrayList();
            
            // There is no leading empty Variable here, unlike the condition list, so an empty dt
            // gives an empty Sort element.
            foreach (DataRow dr in dt.Rows)
            {
                string TableField =
                 dr["sys_table_name"].ToString().Trim().ToLower() + "." +
                 dr["SysName"].ToString().Trim().ToLower();
                // Sorting excludes the same fields as the filter conditions, and every remaining
                // field defaults to ascending with no statistics.
                if (TableField == "hm_employees.code" ||
                    TableField == "hm_employees.name" ||
                    TableField == "org_unit.name" ||
                    TableField == "org_unit.fullname" ||
                    TableField == "org_unit.k3unitcode" ||
                    TableField == "org_position.positionselfcode" ||
                    TableField == "org_position.name" ||
                    TableField == "hr_ats_baseinfo.fcardid" ||
                    TableField == "hr_ats_empattendtotal.fstatus") 
                    continue;

                // The same skip list and the same attendance-day caption as in the condition list
                // keep the Sort and Condition fields matched one to one. Reference fields are the
                // exception, since only Condition adds option elements for them.
                XmlElement varNode = doc.CreateElement("Variable");
                varNode.SetAttribute("table", dr["sys_table_name"].ToString());
                varNode.SetAttribute("field", dr["SysName"].ToString());
                if (TableField == "hr_ats_empattendtotal.fattendday")
                {
                    varNode.SetAttribute("fieldName", HRResource.GetResource("日汇总日期", "009004026876"));
                }
                else
                {
                    varNode.SetAttribute("fieldName", dr["Name"].ToString());
                }
                // All sort variables start as ASC with statistics off. Nothing in this class
                // changes these values per field.
                varNode.SetAttribute("sort", "ASC");
                varNode.SetAttribute("displayStatistic", "false");
                varNode.SetAttribute("statistic", "false");

                _arraylist.Add(varNode);
            }
            return _arraylist;
        }
        /// <summary>
        /// Builds the Project section by appending MakeProjectVariable's elements by index, in the
        /// same Sequence_ order.
        /// </summary>
        private XmlElement MakeProjectElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement ProjectNode = doc.CreateElement("Project");

            ArrayList varList = new ArrayList();
            varList = this.MakeProjectVariable(doc, dt);

            for (int i = 0; i < varList.Count; i++)
            {
                ProjectNode.AppendChild((XmlElement)varList[i]);
            }
            return ProjectNode;
        }

        /// <summary>
        /// 生成显示字段XML节点内容
        /// </summary>
        /// <returns></returns>
        private ArrayList MakeProjectVariable(XmlDocument doc, DataTable dt)
        {
            // Display columns are collected one per row of dt, minus FStatus.
            ArrayList _arraylist = new ArrayList();

            foreach (DataRow dr in dt.Rows)
            {
                string TableField =
                 dr["sys_table_name"].ToString().Trim().ToLower() + "." +
                 dr["SysName"].ToString().Trim().ToLower();
                // Only FStatus is left out of the displayed columns. Every other field returned by
                // GetFilterFields, including the employee, unit and position fields, can be shown.
                if (TableField == "hr_ats_empattendtotal.fstatus") continue;

                XmlElement varNode = (XmlElement)doc.CreateElement("Variable");

                // Unlike the condition and sort lists, table and field are trimmed before they are
                // written here.
                varNode.SetAttribute("table", dr["sys_table_name"].ToString().Trim());
                varNode.SetAttribute("field", dr["SysName"].ToString().Trim());
                if (TableField == "hr_ats_empattendtotal.fattendday")
                {
                    varNode.SetAttribute("fieldName", HRResource.GetResource("日汇总日期", "009004026876"));
                }
                else
                {
                    varNode.SetAttribute("fieldName", dr["Name"].ToString());
                }
                // The reference attributes are written empty for every display column, including
                // fields that Condition turns into dropdowns.
                varNode.SetAttribute("refTable", string.Empty);
                varNode.SetAttribute("refField", string.Empty);
                varNode.SetAttribute("showField",string.Empty);
                varNode.SetAttribute("fBusinessTypeID", "");
                // Employee code, employee name, unit name and attendance day are locked and
                // disabled, so they always stay in the displayed columns.
                if ( TableField == "hm_employees.code" ||
                    TableField == "hm_employees.name" ||
                    TableField == "org_unit.name" ||
                    TableField == "hr_ats_empattendtotal.fattendday")
                {
                    // isLock and disabled are set only for these four keys. All other columns get
                    // neither attribute.
                    varNode.SetAttribute("isLock", "true");
                    varNode.SetAttribute("disabled", "true");
                }
                // A row starts unchecked if it is one of the listed secondary fields or its
                // Sequence_ is above 10100. With the numbering from GetFilterFields, the nine
                // fixed fields are never above 10100. A summary field is above it when its own
                // Sequence_ is above 91, or zero or below. For example, Sequence_ 5 gives 10014
                // and is checked, while 0 gives 11009 and is unchecked. int.Parse throws if
                // Sequence_ is DBNull.
                if (TableField == "org_unit.fullname" ||
                    TableField == "org_unit.k3unitcode" ||
                    TableField == "org_position.positionselfcode" ||
                    TableField == "org_position.name" ||
                    TableField == "hr_ats_baseinfo.fcardid" ||
                    int.Parse(dr["Sequence_"].ToString())>10100)
                {
                    varNode.SetAttribute("checked", "false");
                }
                else
                {
                    varNode.SetAttribute("checked", "true");
                }
                _arraylist.Add(varNode);
            }
            return _arraylist;
        }
    }
}
