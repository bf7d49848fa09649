/*
 * Builds an XML report definition for attendance records: it reads field metadata from the
 * HRMS_Fields and HRMS_Tables tables in the current UI language and returns a ReportList document
 * holding one Report element. GetXmlDoc is the only public entry point. It stores the user
 * account, runs one metadata query through GetFilterFields, and passes the ordered rows to three
 * section builders: Condition, Sort and Project. Condition also runs one lookup query for each
 * referencing field, to fill drop-down options, and that lookup is filtered by the stored account.
 * The lookup tables filled in the constructor decide which fields each section leaves out or marks
 * as checked.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;


namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// Each instance keeps the language-dependent default field set chosen when it was built, and
    /// the user account of its most recent GetXmlDoc call.
    /// </summary>
    public class PersonalCalcAttendFilterXmlDoc
    {
        #region 构造变量
        /// <summary>
        /// Set at the start of every GetXmlDoc call and read only by GetAttachConditionForSelect; a
        /// null or empty value turns off every per-user restriction on drop-down options.
        /// </summary>
        private string _userAccount;
        /// <summary>
        /// Keys have the form "table.field" and are matched against metadata rows in
        /// MakeProjectVariable to set checked="true". Hashtable keys are case-sensitive by default,
        /// so the spelling must match the stored metadata exactly.
        /// </summary>
        private Hashtable _defaultSelectedFields = new Hashtable();
        /// <summary>
        /// Fields listed here are left out of the Condition and Sort sections only; the Project
        /// section still lists them.
        /// </summary>
        private Hashtable _conditionRemoveFields = new Hashtable();
        private Hashtable _fixedFields = new Hashtable();
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化构造报表
        /// </summary>
        public PersonalCalcAttendFilterXmlDoc()
        {
            // The three initialisers fill separate tables and can run in any order.
            // InitSelectedField reads the UI culture here, once per instance, so a later culture
            // change does not alter the default shift-name key.
            InitSelectedField();
            InitConditionRemovedField();
            InitFixedFields();
        }
        /// <summary>
        /// 初始化字段,这些字段始终在报表中显示，不允许用户进行选择
        /// </summary>
        private void InitFixedFields()
        {
            // Hashtable.Add throws ArgumentException on a duplicate key, so repeating a key in any
            // of these initialisers makes the constructor fail.
            _fixedFields.Add("HM_Employees.Code", true);
            _fixedFields.Add("HM_Employees.Name", true);
            _fixedFields.Add("HR_ATS_EmpCalcAttend.FAttendDay", true);
            _fixedFields.Add("ORG_Unit.Name", true);
        }
        /// <summary>
        /// 初始化筛选条件中需要移除的字段
        /// </summary>
        private void InitConditionRemovedField()
        {
            // These seven keys cover the columns shown as fixed identity columns, so they are
            // offered neither as filter conditions nor as sort keys.
            _conditionRemoveFields.Add("HM_Employees.Code", true);
            _conditionRemoveFields.Add("HM_Employees.Name", true);
            _conditionRemoveFields.Add("ORG_Unit.Name", true);
            _conditionRemoveFields.Add("ORG_Unit.FullName", true);
            _conditionRemoveFields.Add("ORG_Unit.K3UnitCode", true);
            _conditionRemoveFields.Add("HR_ATS_BaseInfo.FCardID", true);
            _conditionRemoveFields.Add("ORG_Position.Name", true);
        }

        /// <summary>
        /// 默认的显示字段,其余显示在字段选择框中,添加单个相应字段到hash表中
        /// </summary>
        private void InitSelectedField()
        {
            string sName;
            // Matching is exact, so a culture such as "en-US" is not "en" and falls to the default
            // "FName".
            switch (HRResource.GetCultureInfo().Name)
            {
                case "zh-CHS":
                    sName = "FName";
                    break;
                case "zh-CHT":
                    sName = "FName_Cht";
                    break;
                case "en":
                    sName = "FName_EN";
                    break;
                default:
                    sName = "FName";
                    break;
            }

            //默认的显示字段,其余显示在字段选择框中
            _defaultSelectedFields.Add("HM_Employees.Code", true);
            // Every key added from here on gets checked="true" in the Project section when a
            // metadata row with the same table and field name exists. A key with no matching row
            // has no effect.
            _defaultSelectedFields.Add("HM_Employees.Name", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FAttendDay", true);
            _defaultSelectedFields.Add("ORG_Unit.Name", true);
            _defaultSelectedFields.Add("ORG_Unit.FullName", true);
            _defaultSelectedFields.Add("ORG_Unit.K3UnitCode", true);
            _defaultSelectedFields.Add("HR_ATS_BaseInfo.FCardID", true);
            _defaultSelectedFields.Add("ORG_Position.Name", true);
            _defaultSelectedFields.Add("HR_ATS_ShiftInfo.FCode", true);
            // The key depends on the culture. For example, zh-CHT gives
            // "HR_ATS_ShiftInfo.FName_Cht", which pairs with the shift-name field queried through
            // placeholder {3} in GetFilterFields.
            _defaultSelectedFields.Add("HR_ATS_ShiftInfo." + sName, true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyTo1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyTo2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom3", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyTo3", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom4", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyTo4", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom5", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FDutyTo5", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLateMinute1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLateMinute2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLateMinute3", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLateMinute4", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLateMinute5", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute3", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute4", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute5", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour3", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour4", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour5", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FOT1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FOT2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FOT3", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FOT4", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FFactLabor", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FExcpType", true);
            _defaultSelectedFields.Add("hr_base_publiccode.name", true);
            // The FSheetNo row comes from hr_ats_empeditattend and is placed at sequence 20000 by
            // GetFilterFields, between the calculated fields and the leave-type fields.
            _defaultSelectedFields.Add("HR_ATS_EmpEditAttend.FSheetNo", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLeaveType1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FOffSetTime1", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLeaveType2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FOffSetTime2", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FLeaveType3", true);
            _defaultSelectedFields.Add("HR_ATS_EmpCalcAttend.FOffSetTime3", true);
        }

        #endregion

        /// <summary>
        /// 获得报表的XMLDoc文件
        /// </summary>
        public XmlDocument GetXmlDoc(string reportName, string userAccount)
        {
            // This must be stored before MakeConditionElement runs, because the drop-down option
            // queries it triggers read this field for their per-user filters.
            _userAccount = userAccount;

            XmlDocument doc = new XmlDocument();
            // The root ReportList gets exactly one Report child, appended at the end of this
            // method.
            doc.LoadXml("<ReportList></ReportList>");

            XmlElement element;

            XmlElement reportRoot = doc.CreateElement("Report");
            // The culture name is recorded so the consumer knows which language column the field
            // captions came from.
            reportRoot.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);//将当前语言放入xml
            //报表名称
            element = doc.CreateElement("Name");
            // reportName becomes the text of the Name element; the section builders receive it but
            // do not read it.
            element.AppendChild(doc.CreateTextNode(reportName));
            reportRoot.AppendChild(element);
            //报表注释
            element = doc.CreateElement("Comment");
            // The Comment element always holds the fixed text "CommentContent".
            element.AppendChild(doc.CreateTextNode("CommentContent"));
            reportRoot.AppendChild(element);


            // One query result feeds all three sections, so the row order (ascending Sequence_)
            // fixes the order of the Variable elements in Condition, Sort and Project alike.
            DataTable filterFields = GetFilterFields();
            //report/condition
            reportRoot.AppendChild(MakeConditionElement(filterFields, doc, reportName));
            //Sort
            reportRoot.AppendChild(MakeSortElement(filterFields, doc, reportName));
            //Project
            reportRoot.AppendChild(MakeProjectElement(filterFields, doc, reportName));
            //高级对话框
            element = doc.CreateElement("HighLevel");
            XmlElement elementSub = doc.CreateElement("Url");
            // The HighLevel element carries only a relative page URL and no field data.
            elementSub.AppendChild(doc.CreateTextNode("../ATSManage/PersonalCalcFilterHighLevel.aspx"));
            element.AppendChild(elementSub);
            reportRoot.AppendChild(element);
            //统计方式
            element = doc.CreateElement("StatisticMode");
            // StatisticMode gets an empty Url child.
            elementSub = doc.CreateElement("Url");
            element.AppendChild(elementSub);
            reportRoot.AppendChild(element);
            //主表
            element = doc.CreateElement("From");
            elementSub = doc.CreateElement("FromTable");
            // HR_ATS_EmpCalcAttend is named as the main table of the report, the same table that
            // supplies most of the queried fields.
            elementSub.AppendChild(doc.CreateTextNode("HR_ATS_EmpCalcAttend"));
            
            element.AppendChild(elementSub);
            
            reportRoot.AppendChild(element);
            // The Report children end up in this order: Name, Comment, Condition, Sort, Project,
            // HighLevel, StatisticMode, From.
            doc.DocumentElement.AppendChild(reportRoot);
            return doc;
        }
        /// <summary>
        /// 取出报表可用的字段数据
        /// </summary>
        private DataTable GetFilterFields()
        {
            //根据视图，得出筛选条件、显示字段，分组统计，自定义报表。
            DataTable dataTable;
            // These initial values are overwritten in every branch of the switch below, including
            // default.
            string nameField = "tab.Name";
            string nameFieldField = "field.Name";
            string nameRefShowFieldName = "field.FRefShowFieldName";
            // s1 to s3 hold complete SQL string literals, quotes included, so they can be placed
            // directly into the CASE expression as placeholders {4} to {6}.
            string sName;
            string s1, s2, s3;
            // The culture picks the name columns for placeholders {0} to {2}: the field caption,
            // the table caption and the reference display column. Any culture other than the three
            // listed uses the same columns as zh-CHS.
            switch (HRResource.GetCultureInfo().Name)
            {
                case "zh-CHS":
                    nameField = "tab.Name";
                    nameFieldField = "field.Name";
                    nameRefShowFieldName = "field.FRefShowFieldName";
                    sName = "FName";
                    s1 = "'请假类型1小时数'";
                    s2 = "'请假类型2小时数'";
                    s3 = "'请假类型3小时数'";
                    break;
                case "zh-CHT":
                    nameField = "tab.Name_CHT";
                    nameFieldField = "field.Name_Cht";
                    nameRefShowFieldName = "field.FRefShowFieldName_CHT";
                    sName = "FName_Cht";
                    s1 = "'請假類型1小時數'";
                    s2 = "'請假類型2小時數'";
                    s3 = "'請假類型3小時數'";
                    break;
                case "en":
                    nameField = "tab.Name_EN";
                    nameFieldField = "field.Name_EN";
                    nameRefShowFieldName = "field.FRefShowFieldName_EN";
                    sName = "FName_en";
                    s1 = "'HolidayType1(H)'";
                    s2 = "'HolidayType2(H)'";
                    s3 = "'HolidayType3(H)'";
                    break;
                default:
                    nameField = "tab.Name";
                    nameFieldField = "field.Name";
                    nameRefShowFieldName = "field.FRefShowFieldName";
                    sName = "FName";
                    s1 = "'请假类型1小时数'";
                    s2 = "'请假类型2小时数'";
                    s3 = "'请假类型3小时数'";
                    break;
            }


            // The first SELECT INTO creates #temp1 and fixes its column layout, so every later
            // INSERT must list the same columns in the same order. Sequence_ is assigned
            // explicitly: org unit Name 10000, FullName 10001, K3UnitCode 10002, employee Code
            // 10003, FCardID 10004, employee Name 10005, position Name 10006, FAttendDay 10007,
            // shift FCode 10008 and shift name 10009. The counter still increments when a WHERE
            // matches no row. Remaining calculated fields then get their own Sequence_ plus 10010
            // (5 becomes 10015), while rows with Sequence_ of 0 or below keep it and sort first.
            string strSQL = string.Format(@"
					Declare @sequence as int
					set @sequence = 10000
					--组织单元名称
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
									into #temp1
									From HRMS_Fields field 
										Inner join HRMS_Tables tab on field.TableId = tab.ID   
									Where tab.sys_table_name = 'org_unit' and field.sys_field_name_ = 'Name'
									ORDER BY field.Sequence_,
												field.Name
					set @sequence=@sequence+1
					--组织单元全称
					insert into #temp1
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
					set @sequence=@sequence+1
					--组织单元架构码
					insert into #temp1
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
					set @sequence=@sequence+1
					--职员代码
					insert into #temp1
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
									Where tab.sys_table_name = 'hm_employees' and field.sys_field_name_ = 'Code'
									ORDER BY field.Sequence_,
												field.Name
					set @sequence=@sequence+1
					--考勤卡号
					insert into #temp1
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
					set @sequence=@sequence+1
					--职员姓名
					insert into #temp1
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
					set @sequence=@sequence+1
					--职位名称
					insert into #temp1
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
					set @sequence=@sequence+1
					--考勤日期
					insert into #temp1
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
									Where tab.sys_table_name = 'hr_ats_empcalcattend' and field.sys_field_name_ = 'FAttendDay'
									ORDER BY field.Sequence_,
												field.Name
					set @sequence=@sequence+1
					--班次代码
					insert into #temp1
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
									Where tab.sys_table_name = 'hr_ats_shiftinfo' and field.sys_field_name_ = 'FCode'
									ORDER BY field.Sequence_,
												field.Name
					set @sequence=@sequence+1
					--班次名称
					insert into #temp1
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
									Where tab.sys_table_name = 'hr_ats_shiftinfo' and field.sys_field_name_ = '{3}'
									ORDER BY field.Sequence_,
												field.Name
					set @sequence=@sequence+1
					--计算考勤记录的字段(补签卡单号之前的字段)
					insert into #temp1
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
											case when field.Sequence_>0 then field.Sequence_ + @sequence else field.Sequence_ end as Sequence_,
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
									Where tab.sys_table_name = 'hr_ats_empcalcattend' and field.sys_field_name_ not in
											( 'FID','FEmpID','FOperator','FOperateTime','FOperatorIP','FOperatorHost','FStatus',
												'FCheckUser','FAttendDay','FShiftID','FOffsetID','FLeaveType1','FOffSetTime1',
												'FLeaveType2','FOffSetTime2','FLeaveType3','FOffSetTime3'
											)
									ORDER BY field.Sequence_,
												field.Name
--补签卡单号
					set @sequence=20000
					insert into #temp1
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
									Where tab.sys_table_name = 'hr_ats_empeditattend' and field.sys_field_name_ = 'FSheetNo'
									ORDER BY field.Sequence_,
												field.Name
--设置补签卡单号的名称为异常冲销单号
					update #temp1 set name=(select {0} from hrms_fields field where id='9750D31C-659B-4685-80FB-3B88A8C924C5') from #temp1  where sys_table_name = 'hr_ats_empeditattend' and SysName = 'FSheetNo'
					set @sequence=@sequence+1
--计算考勤记录剩余部分
					insert into #temp1
									SELECT tab.ID as TableID,
											field.ID as FieldID,
											Name = case 
												when field.sys_field_name_='foffsettime1' and sys_table_name='hr_ats_empcalcattend' then {4} 
												when field.sys_field_name_='foffsettime2' and sys_table_name='hr_ats_empcalcattend' then {5} 
												when field.sys_field_name_='foffsettime3' and sys_table_name='hr_ats_empcalcattend' then {6} 
												else {0}
											end,
											field.sys_field_name_ as SysName,
											TableName = {1},
											tab.sys_table_name,
											field.DataType,
											field.DataLength,
											field.FWeiSu,            
											field.AllowNull ,
											field.Built_in,
											field.Category,
											case when field.Sequence_>0 then field.Sequence_ + @sequence else field.Sequence_ end as Sequence_,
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
									Where tab.sys_table_name = 'hr_ats_empcalcattend' and field.sys_field_name_ in
											('FLeaveType1','FOffSetTime1','FLeaveType2','FOffSetTime2','FLeaveType3','FOffSetTime3')
									AND field.Sequence_>0
									ORDER BY field.Sequence_,
												field.Name
					select *
					from #temp1
					order by Sequence_

					drop table #temp1
			", nameFieldField, nameField, nameRefShowFieldName, sName, s1, s2, s3);
            // The batch sets @sequence to 20000 for FSheetNo, renames that row from the
            // HRMS_Fields row with the given ID, and adds leave fields at their Sequence_ plus
            // 20001 (3 becomes 20004). Those leave fields need Sequence_ above 0, and the
            // offset-time rows get the s1 to s3 captions. The final SELECT returns #temp1 ordered
            // by Sequence_ and then drops it. Calculated fields stay ahead of FSheetNo only while
            // their own Sequence_ stays below 9990. The query runs under read-uncommitted
            // isolation.
            DbUtils.RunSelectCommand(strSQL, Isolation.ReadUnCommitted, out dataTable);
            return dataTable;
        }

        /// <summary>
        /// 构造条件
        /// </summary>
        private XmlElement MakeConditionElement(DataTable dt, XmlDocument doc, string reportName)
        {
            // Variable elements are appended in list order, so any option elements created for a
            // field come before that field's own Variable.
            XmlElement conditionRoot = doc.CreateElement("Condition");

            // The list mixes Variable elements with option elements named after their select_
            // node, in the order MakeConditionVariable produced them.
            ArrayList conditionArrayList = MakeConditionVariable(doc, dt);
            
            for (int i = 0; i < conditionArrayList.Count; i++)
            {
                conditionRoot.AppendChild((XmlElement)conditionArrayList[i]);
            }

            return conditionRoot;
        }

        /// <summary>
        /// Turns each metadata row not in _conditionRemoveFields into a condition Variable. For
        /// fields that reference another table and are not F7 inputs, it also adds the option
        /// elements of a drop-down.
        /// </summary>
        private ArrayList MakeConditionVariable(XmlDocument doc, DataTable dt)
        {
            ArrayList alist = new ArrayList();
            
            // The Condition section always begins with one Variable whose six attributes are all
            // empty, ahead of the field variables.
            XmlElement element = doc.CreateElement("Variable");
            element.SetAttribute("table", "");
            element.SetAttribute("field", "");
            element.SetAttribute("fieldName", "");
            element.SetAttribute("valueType", "");
            element.SetAttribute("displayType", "");
            element.SetAttribute("valueRef", "");
            alist.Add(element);

            foreach (DataRow dr in dt.Rows)
            {
                // The key is built as sys_table_name + "." + SysName and compared
                // case-sensitively, for example "HM_Employees.Code".
                if (_conditionRemoveFields.Contains(dr["sys_table_name"].ToString() + "." + dr["SysName"].ToString())) continue;
                element = doc.CreateElement("Variable");
                element.SetAttribute("table", dr["sys_table_name"].ToString());
                element.SetAttribute("field", dr["SysName"].ToString());
                element.SetAttribute("fieldName", dr["Name"].ToString());
                string valueType;
                // SQL types are mapped to value types after upper-casing, so "nvarchar" matches
                // NVARCHAR and gives "string". ID, INT and TINYINT give "int"; DATETIME, BIT and
                // any unlisted type give "string".
                switch (dr["DataType"].ToString().ToUpper())
                {
                    case "MONEY":
                        valueType = "money";
                        break;
                    case "FLOAT":
                        valueType = "float";
                        break;
                    case "DECIMAL":
                        valueType = "decimal";
                        break;
                    case "INT":
                    case "TINYINT":
                    case "ID":
                        valueType = "int";
                        break;
                    case "UNIQUEIDENTIFIER":
                        valueType = "Guid";
                        break;
                    case "DATETIME":
                        valueType = "string";
                        break;
                    case "BIT":
                        valueType = "string";
                        break;
                    case "TEXT":
                    case "VARCHAR":
                    case "NCHAR":
                    case "CHAR":
                    case "NTEXT":
                    case "NVARCHAR":
                        valueType = "string";
                        break;
                    default:
                        valueType = "string";
                        break;
                }
                element.SetAttribute("valueType", valueType);
                // displayType starts as the stored InputType and is replaced by "select" below
                // when a drop-down is built.
                element.SetAttribute("displayType", dr["InputType"].ToString());
                //如果输入类型不是F7,且有引用字段,则将单位换为下拉框,否则如果值较少，看上去非常羞扭
                element.SetAttribute("valueRef", "");
                // A drop-down is built only when FRefFieldName is neither DBNull nor empty and
                // InputType, compared case-insensitively, is not "f7". F7 fields keep their
                // original display type and an empty valueRef.
                if ((DBNull.Value != dr["FRefFieldName"]) && dr["FRefFieldName"].ToString() != "" && dr["InputType"].ToString().ToLower() != "f7")
                {
                    element.SetAttribute("displayType", "select");

                    // The node name joins the referenced table, its alias and the referenced
                    // field. For example "ORG_Unit", "u" and "ID" give "select_ORG_Unit_u_ID", and
                    // an empty alias leaves two underscores together. It becomes an XML element
                    // name, so CreateElement throws XmlException if it is not a valid name.
                    string nodeName = "select_" + dr["FRefTableName"].ToString() + "_" + dr["FRefTableNameAs"].ToString() + "_" + dr["FRefFieldName"].ToString();
                    element.SetAttribute("valueRef", nodeName);

                    string businessId;
                    // A DBNull business type becomes an empty string, which tells
                    // AddRefFieldXmlSelectDataItem to add no FCategoryTypeID filter.
                    if (dr["FBusinessTypeID"] == DBNull.Value)
                    {
                        businessId = "";
                    }
                    else
                    {
                        businessId = dr["FBusinessTypeID"].ToString();
                    }
                    
                    element.SetAttribute("valueRef", nodeName);
                    // The option elements are added to alist before the Variable itself, which is
                    // added on the next line. Every referencing field runs its own query, even
                    // when its node name equals another field's.
                    AddRefFieldXmlSelectDataItem(ref doc, ref alist, nodeName, dr["FRefFieldName"].ToString(), dr["FRefShowFieldName"].ToString(), dr["FRefTablename"].ToString(), businessId);
                }
                alist.Add(element);
            }
            return alist;
        }

        /// <summary>
        /// Builds and runs "SELECT refField,showField FROM refTable WHERE &lt;condition&gt;", with
        /// "AND FCategoryTypeID='&lt;id&gt;'" appended when businessId is not empty. It adds one
        /// element per result row: column 0 goes to value and column 1 to text.
        /// </summary>
        private void AddRefFieldXmlSelectDataItem(ref XmlDocument doc, ref ArrayList list, string nodeName, string refFieldName, string refShowFieldName, string refTableName, string businessId)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT \r\n");
            //如果引用字段分户列，连接在一起
            sb.Append(refFieldName + ",");
            sb.Append(refShowFieldName);
            sb.Append(" FROM ");
            sb.Append(refTableName + "\r\n");
            sb.Append(" WHERE ");
            sb.Append(GetAttachConditionForSelect(refTableName));
            if (businessId != "")
            {
                // Single quotes in the id are doubled so the value stays inside the SQL string
                // literal.
                sb.Append(" AND FCategoryTypeID='" + businessId.Replace("'", "''") + "' ");
            }
            DataTable tempTable;
            DbUtils.RunSelectCommand(sb.ToString(), Isolation.ReadUnCommitted, out tempTable);
            // An empty result adds no option elements; the Variable still points at the node name
            // through valueRef.
            if (tempTable.Rows.Count > 0)
            {
                XmlElement xmlItem;
                foreach (DataRow row in tempTable.Rows)
                {
                    xmlItem = doc.CreateElement(nodeName);
                    xmlItem.SetAttribute("value", row[0].ToString());
                    xmlItem.SetAttribute("text", row[1].ToString());
                    list.Add(xmlItem);
                }
            }
        }
        /// <summary>
        /// 取得获取公用基础资料下拉框项的附加条件
        /// </summary>
        /// <param name="tableName"></param>
        private string GetAttachConditionForSelect(string tableName)
        {
            // Without an account, every table gets the always-true "1=1", including
            // hr_ats_empeditattend, whose sheets are otherwise limited to one employee.
            if ((_userAccount == null) || (_userAccount.Length == 0))
                return "1=1";
            string sCondition;
            switch (tableName.ToLower())
            {
                case "hr_ats_shiftinfo":
                    // The returned range strings are used as ORG_Unit codes, so shifts are limited
                    // to the user's units plus public shifts.
                    string[] ranges = User.GetUser(_userAccount).GetUserRanges(Guid.Empty);
                    // An empty range list means no restriction. Two codes "01" and "02" give "
                    // FUnitID in (select ORG_Unit.ID from ORG_Unit where Code in ('01','02')) OR
                    // FIsPublic=1 ".
                    if (ranges.Length > 0)
                    {
                        StringBuilder unitIdSubquery = new StringBuilder();
                        unitIdSubquery.Append("(select ORG_Unit.ID from ORG_Unit where Code in (");
                        foreach (string code in ranges)
                        {
                            unitIdSubquery.Append("'");
                            // Quotes in a code are doubled. A null code appends nothing, so it
                            // produces an empty literal '' in the list.
                            unitIdSubquery.Append(code == null ? null : code.Replace("'", "''"));
                            unitIdSubquery.Append("',");
                        }
                        if (unitIdSubquery.Length > 0)
                        {
                            // The builder always holds the subquery prefix at this point, and
                            // removing the last character drops the comma after the final code.
                            unitIdSubquery.Remove(unitIdSubquery.Length - 1, 1);
                        }
                        unitIdSubquery.Append("))");
                        sCondition = string.Format(" FUnitID in {0} OR FIsPublic=1 ", unitIdSubquery.ToString());
                    }
                    else
                        sCondition = @"1=1";
                    break;
                case "hr_ats_holidaytype":
                    // Only holiday types with FStatus=1 are offered.
                    sCondition = " FStatus=1 ";
                    break;
                case "hr_ats_empeditattend":
                    User user = User.GetUser(_userAccount);
                    // Sheets are limited to the employee who owns the account, by comparing FEmpID
                    // with the owner's ID.
                    sCondition = " FEmpID='" + user.Owner.ID.ToString() + "' ";
                    break;
                default:
                    // Any other referenced table gets no extra restriction.
                    sCondition = @"1=1";
                    break;
            }
            return sCondition;
        }

        /// <summary>
        /// 构造转序
        /// </summary>
        private XmlElement MakeSortElement(DataTable dt, XmlDocument doc, string reportName)
        {
            // Sort elements follow the metadata row order, not any sort priority.
            XmlElement sortRoot = doc.CreateElement("Sort");

            ArrayList sortArraryList = MakeSortVariable(doc, dt);

            foreach (object s in sortArraryList)
            {
                sortRoot.AppendChild((XmlElement)s);
            }
            return sortRoot;
        }

        private ArrayList MakeSortVariable(XmlDocument doc, DataTable dt)
        {
            ArrayList alist = new ArrayList();
            XmlElement element;
            foreach (DataRow dr in dt.Rows)
            {
                // The same removal set as the Condition section is used, so Condition and Sort
                // always list the same fields in the same order.
                if (_conditionRemoveFields.Contains(dr["sys_table_name"].ToString() + "." + dr["SysName"].ToString())) continue;
                element = doc.CreateElement("Variable");
                element.SetAttribute("table", dr["sys_table_name"].ToString());
                element.SetAttribute("field", dr["SysName"].ToString());
                element.SetAttribute("fieldName", dr["Name"].ToString());
                // Every sort variable starts ascending, with statistics neither shown nor
                // computed.
                element.SetAttribute("sort", "ASC");
                element.SetAttribute("displayStatistic", "false");
                element.SetAttribute("statistic", "false");
                alist.Add(element);
            }
            return alist;
        }
        /// <summary>
        /// 构造显示属性和排序属性
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="doc"></param>
        /// <param name="reportName"></param>
        private XmlElement MakeProjectElement(DataTable dt, XmlDocument doc, string reportName)
        {
            // Unlike Condition and Sort, the Project section lists every metadata row, including
            // those in _conditionRemoveFields.
            XmlElement projectRoot = doc.CreateElement("Project");
            ArrayList projectArrayList = MakeProjectVariable(doc, dt);

            for (int i = 0; i < projectArrayList.Count; i++)
            {
                projectRoot.AppendChild((XmlElement)projectArrayList[i]);
            }
            return projectRoot;
        }

        /// <summary>
        /// Each row gets empty refTable, refField and showField attributes, plus a checked flag
        /// taken from _defaultSelectedFields.
        /// </summary>
        private ArrayList MakeProjectVariable(XmlDocument doc, DataTable dt)
        {
            ArrayList alist = new ArrayList();
            XmlElement element;
            foreach (DataRow dr in dt.Rows)
            {
                element = doc.CreateElement("Variable");
                // Values are trimmed here, unlike in the other sections, so padding stored in the
                // metadata does not stop the key match below.
                element.SetAttribute("table", dr["sys_table_name"].ToString().Trim());
                element.SetAttribute("field", dr["SysName"].ToString().Trim());
                element.SetAttribute("fieldName", dr["Name"].ToString().Trim());
                element.SetAttribute("refTable", string.Empty);
                element.SetAttribute("refField", string.Empty);
                element.SetAttribute("showField", string.Empty);
                // For example table "HR_ATS_EmpCalcAttend" and field "FOT1" give
                // "HR_ATS_EmpCalcAttend.FOT1", which is in the default set and so is checked.
                string key = dr["sys_table_name"].ToString().Trim() + "." + dr["SysName"].ToString().Trim();
                if (_defaultSelectedFields.Contains(key))
                {
                    element.SetAttribute("checked", "true");
                }
                else
                {
                    // Fields outside the default set are still listed, but unchecked, for the user
                    // to pick.
                    element.SetAttribute("checked", "false");
                }
                alist.Add(element);
            }
            return alist;
        }
    }
}
