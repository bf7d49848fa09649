/*
 * Builds XML report definitions for attendance queries. Each public GetReport variant reads one
 * table's attendance fields and wraps them in a ReportList holding a single Report. That Report
 * has a name, a localized comment, Condition, Sort and Project sections, advanced-query and
 * statistic-mode page links, and the source table. The three section builders walk the same field
 * collection and make one Variable per field. Key columns (EM_ID, PositionID, UnitID,
 * AuditOperator) are mapped to lookup tables, and PutChildElement decides where each Variable
 * goes. RemoveNotUsed is a separate static filter over field collections.
 */
using System;
using System.Data;
using System.Text;
using System.Xml ;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem ;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem {
	/// <summary>
	///YGKQ	员工考勤统计分析查询
	/// </summary>
	public class AttendanceControlReport {
		/// <summary>
		/// The parameterless variants read this table, every FromTable element names it, and
		/// Variables for non-key fields use it as their table attribute.
		/// </summary>
		public const string AttendanceTableName = "HM_EM_Attendance_Records" ;
		public const string VocationTableName = "HRMS_VocationTypes" ;
		/// <summary>
		/// Only GetReport(string) writes this value as the report Name; the other two reports write
		/// their own literal names.
		/// </summary>
		public const string AttendanceControlReportName = "YGKQ" ;//考勤分析报表名称
		/// <summary>
		/// These SysName constants are compared with each field's SysName to choose lookup tables,
		/// to exclude fields and to pick the insertion position in PutChildElement.
		/// </summary>
		public const string EmployeeIDColumnName = "EM_ID" ;				//员工ID
		public const string PositionIDColumnName = "PositionID" ;			//职位ID
		public const string AuditStatusColumnName = "AuditStatus" ;			//审核状态
		public const string OrgUnitIDColumnName = "UnitID" ;				//组织单元ID
		public const string BeginDateColumnName = "BeginDate" ;				//开始日期
		public const string EndDateColumnName = "EndDate" ;					//截止日期
		public const string AuditerIDColumnName = "AuditOperator" ;			//审核人ID
		public const string IDColumnName = "ID" ;							//ID
		/// <summary>
		/// These labels are resolved once per instance, at construction, in whatever culture is
		/// active then; they become fieldName attributes for the mapped key columns.
		/// </summary>
		public string EmployeeColumnName = HRMS.Common.HRResource.GetResource("职员姓名","009004027514");//职员姓名
		public string PositionColumnName = HRMS.Common.HRResource.GetResource("职位","009004025463");//职位
		public string OrgUnitColumnName = HRMS.Common.HRResource.GetResource("组织单元","009004025468");//组织单元
		public string AuditerColumnName = HRMS.Common.HRResource.GetResource("审核人","009004027515");               //审核人			
		public AttendanceControlReport() {
		}

		/// <summary>
		/// Same as GetReport(string) on the attendance-records table.
		/// </summary>
		public System.Xml.XmlDocument GetReport () {
			return this.GetReport (AttendanceControlReport.AttendanceTableName) ;
		}//方法结束
 
		/// <summary>
		///出勤项目统计查询
		/// </summary>
		public System.Xml.XmlDocument GetReport2 () {
			// Same as GetReport2(string) on the attendance-records table.
			return this.GetReport2 (AttendanceControlReport.AttendanceTableName) ;
		}//方法结束

		/// <summary>
		///JQGL	假期管理查询
		/// </summary>
		public System.Xml.XmlDocument GetVocationTypeQuotaReport () {
			// Fields are read from the attendance-records table here too, not from
			// VocationTableName.
			return this.GetVocationTypeQuotaReport(AttendanceControlReport.AttendanceTableName) ;
		}//方法结束
		/// <summary>
		///出勤项目统计查询
		/// </summary>
		public System.Xml.XmlDocument GetReport2(string tableName) {
			// One AttendanceFields collection drives Condition, Sort and Project, so a field added
			// to it shows up in all three, subject to each section's own exclusions.
			Table TB = Table.GetTableBySysName(tableName) ;
			TableFieldCollection Fields = TB.AttendanceFields ;
			
			XmlDocument doc = new XmlDocument() ;
			// The root is ReportList, and exactly one Report child is appended to it at the end.
			doc.LoadXml ("<ReportList></ReportList>") ;

			XmlElement report = doc.CreateElement("Report") ;
			// currentInfo records the culture name, so the consumer knows which language the
			// resolved labels are in.
			report.SetAttribute("currentInfo",HRMS.Common.HRResource.GetCultureInfo().Name) ;

			XmlElement ele = doc.CreateElement("Name") ;
			ele.AppendChild(doc.CreateTextNode("KQTJBB")) ;
			report.AppendChild (ele) ;

			ele = doc.CreateElement ("Comment") ;
			ele.AppendChild(doc.CreateTextNode(HRMS.Common.HRResource.GetResource("员工考勤统计查询","009004027516"))) ;
			report.AppendChild (ele) ;
			// The order of these appends fixes the section order in the output: Condition, Sort,
			// Project, then the links and the source.
			report.AppendChild (MakeConditionElement(doc,Fields)) ;
			report.AppendChild (MakeSortElement(doc,Fields)) ;
			report.AppendChild (MakeProjectElement(doc,Fields)) ;
			
			//高级查询Url
			ele = doc.CreateElement ("HighLevel") ;
			ele.AppendChild (doc.CreateTextNode("../Report/AttendandDetail_Advance.aspx")) ;
			report.AppendChild (ele) ;
			//统计模式Url
			ele = doc.CreateElement("StatisticMode") ;
			// Only this report supplies a statistic-mode page as text; the other two put an empty
			// Url element here instead.
			ele.AppendChild (doc.CreateTextNode("../Report/AttendandDetail_Statistic.aspx")) ;
			report.AppendChild (ele) ;
			//数据来源
			ele = doc.CreateElement ("From") ;
			XmlElement subEle = doc.CreateElement ("FromTable") ;
			// FromTable always names the attendance-records constant, whichever tableName was used
			// to read the fields.
			subEle.AppendChild (doc.CreateTextNode (AttendanceControlReport.AttendanceTableName)) ;
			ele.AppendChild (subEle) ;
			report.AppendChild (ele)  ;

			doc.DocumentElement.AppendChild (report) ;
			return doc ;
		}

		/// <summary>
		///请假类型额度查询
		/// </summary>
		public System.Xml.XmlDocument GetVocationTypeQuotaReport(string tableName) {
			Table TB = Table.GetTableBySysName(tableName) ;
			TableFieldCollection Fields = TB.AttendanceFields ;
			
			XmlDocument doc = new XmlDocument() ;
			doc.LoadXml ("<ReportList></ReportList>") ;

			XmlElement report = doc.CreateElement("Report") ;
			report.SetAttribute("currentInfo",HRMS.Common.HRResource.GetCultureInfo().Name) ;

			XmlElement ele = doc.CreateElement("Name") ;
			ele.AppendChild(doc.CreateTextNode("JQGL")) ;
			report.AppendChild (ele) ;

			ele = doc.CreateElement ("Comment") ;
			ele.AppendChild(doc.CreateTextNode(HRMS.Common.HRResource.GetResource("请假类型额度查询","009004027517"))) ;
			report.AppendChild (ele) ;
			report.AppendChild (MakeConditionElement(doc,Fields)) ;
			report.AppendChild (MakeSortElement(doc,Fields)) ;
			report.AppendChild (MakeProjectElement(doc,Fields)) ;
			
			//高级查询Url
			ele = doc.CreateElement ("HighLevel") ;
			ele.AppendChild (doc.CreateTextNode("../Attendance/VocationManagement_Advance.aspx")) ;
			report.AppendChild (ele) ;
			//统计模式Url
			ele = doc.CreateElement("StatisticMode") ;
			// An empty Url child stands where GetReport2 writes a page path.
			ele.AppendChild (doc.CreateElement ("Url")) ;
			report.AppendChild (ele) ;
			//数据来源
			ele = doc.CreateElement ("From") ;
			XmlElement subEle = doc.CreateElement ("FromTable") ;
			subEle.AppendChild (doc.CreateTextNode (AttendanceControlReport.AttendanceTableName)) ;
			ele.AppendChild (subEle) ;
			report.AppendChild (ele)  ;

			doc.DocumentElement.AppendChild (report) ;
			return doc ;
		}
		
		/// <summary>
		///YGKQ 考勤分析报表
		/// </summary>
		public System.Xml.XmlDocument GetReport(string tableName) {
			Table TB = Table.GetTableBySysName(tableName) ;
			TableFieldCollection Fields = TB.AttendanceFields ;
			
			XmlDocument doc = new XmlDocument() ;
			doc.LoadXml ("<ReportList></ReportList>") ;

			XmlElement report = doc.CreateElement("Report") ;
			report.SetAttribute("currentInfo",HRMS.Common.HRResource.GetCultureInfo().Name) ;

			XmlElement ele = doc.CreateElement("Name") ;
			ele.AppendChild(doc.CreateTextNode(AttendanceControlReport.AttendanceControlReportName)) ;
			report.AppendChild (ele) ;

			ele = doc.CreateElement ("Comment") ;
			ele.AppendChild(doc.CreateTextNode(HRMS.Common.HRResource.GetResource("员工考勤统计查询","009004027516"))) ;
			report.AppendChild (ele) ;
			report.AppendChild (MakeConditionElement(doc,Fields)) ;
			report.AppendChild (MakeSortElement(doc,Fields)) ;
			report.AppendChild (MakeProjectElement(doc,Fields)) ;
			
			//高级查询Url
			ele = doc.CreateElement ("HighLevel") ;
			ele.AppendChild (doc.CreateTextNode("../Attendance/AttendanceReport_Advance.aspx")) ;
			report.AppendChild (ele) ;
			//统计模式Url
			ele = doc.CreateElement("StatisticMode") ;
			ele.AppendChild (doc.CreateElement ("Url")) ;
			report.AppendChild (ele) ;
			//数据来源
			ele = doc.CreateElement ("From") ;
			XmlElement subEle = doc.CreateElement ("FromTable") ;
			subEle.AppendChild (doc.CreateTextNode (AttendanceControlReport.AttendanceTableName)) ;
			ele.AppendChild (subEle) ;
			report.AppendChild (ele)  ;

			doc.DocumentElement.AppendChild (report) ;
			return doc ;
		}
		
		/// <summary>
		/// 是否做查询条件处理,目前所有字段都加入查询条件
		/// </summary>
		/// <param name="field"></param>
		private bool IsCondition(TableField field) {  
			// Every field passes, so in MakeConditionElement only the three SysName exclusions
			// remove fields from the filter list.
			return true;
		}

		/// <summary>
		/// 制作<Variable></Variable>
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		private XmlElement MakeConditionVariable(XmlDocument doc,TableField field) {
			// SetVariableAttrib first fills table, field and fieldName. valueType is then chosen
			// from the SQL type, and finally three fixed field IDs switch the input to a tree
			// dialog.
			XmlElement condition = doc.CreateElement ("Variable") ;
			SetVariableAttrib (condition,field) ;
			
			if (field == null) 
				condition.SetAttribute ("valueType",string.Empty) ;
			else {
				// For example, a SmallDateTime column gets "datetime" and Money gets "numeric",
				// while NChar and any other unlisted type fall through to "string".
				if (field.DataType == SqlDbType.DateTime || field.DataType == SqlDbType.SmallDateTime) 
					condition.SetAttribute ("valueType","datetime") ;
				else if (field.DataType == SqlDbType.Money || field.DataType == SqlDbType.Decimal) 
					condition.SetAttribute ("valueType","numeric") ;
				else if (field.DataType ==  SqlDbType.VarChar || field.DataType == SqlDbType.NVarChar || field.DataType == SqlDbType.Char) 
					condition.SetAttribute ("valueType","string") ;
				else if (field.DataType ==  SqlDbType.Bit) {
					// Bit fields show as a select whose options are the Select_IsBit elements that
					// MakeConditionElement seeds at the top of Condition.
					condition.SetAttribute ("valueType","int") ;
					condition.SetAttribute ("displayType","select") ;
					condition.SetAttribute ("valueRef","Select_IsBit") ;
				}    
				else if (field.DataType ==  SqlDbType.TinyInt || field.DataType == SqlDbType.SmallInt || field.DataType == SqlDbType.Int || field.DataType == SqlDbType.BigInt) 
					condition.SetAttribute ("valueType","int") ;
				else if (field.DataType == SqlDbType.UniqueIdentifier) 
					condition.SetAttribute ("valueType","Guid") ;
				else if (field.DataType == SqlDbType.NText) 
					condition.SetAttribute ("valueType","text") ;
				else
					condition.SetAttribute ("valueType","string") ;
			}
			// These override any displayType set above. Their valueRef names the EmployeeTree or
			// PositionTree element that MakeConditionElement appends only when such a field was
			// seen, so the reference resolves inside the same Condition. Two of the IDs share the
			// employee tree.
			if (field.ID == new Guid("B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C")) {
				condition.SetAttribute("displayType","dialog") ;
				condition.SetAttribute("valueRef","EmployeeTree") ;
			}
			else if (field.ID == new Guid("7F8D4A2A-8CEF-41E5-9D5F-8049A6993AFB")) {
				condition.SetAttribute("displayType","dialog") ;
				condition.SetAttribute("valueRef","PositionTree") ;
			}
			else if (field.ID == new Guid("B8FE0E09-F63A-40E0-B33E-3073A4FAE2F6")) {
				condition.SetAttribute("displayType","dialog") ;
				condition.SetAttribute("valueRef","EmployeeTree") ;
			}
			return condition ;
		}
		/// <summary>
		/// Filters match key columns by identifier. The employee and approver map to the EM_ID
		/// column, and position and unit map to the ID column of their own tables, so the filter
		/// value is an id rather than a typed name.
		/// </summary>
		private void SetVariableAttrib(XmlElement condition,TableField field) {
			//员工编码
			if (field.SysName == "EM_ID") {
				condition.SetAttribute("field",field == null ? string.Empty : EmployeeIDColumnName) ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : EmployeeColumnName) ;
				condition.SetAttribute("table",field == null ? string.Empty : "HM_Employees") ;
			}
            //职位编码
			else if (field.SysName == "PositionID" ) {
				condition.SetAttribute("field", field == null ? string.Empty : "ID") ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : PositionColumnName) ;
				condition.SetAttribute("table", field == null ? string.Empty : "ORG_Position") ;
			}
            //组织Code
			else if (field.SysName ==  "UnitID" ) {
                condition.SetAttribute("field", field == null ? string.Empty : "ID") ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : OrgUnitColumnName) ;
				condition.SetAttribute("table", field == null ? string.Empty : "ORG_Unit") ;
			}
            //审批人
			else if (field.SysName == "AuditOperator") {
				condition.SetAttribute("field", field == null ? string.Empty : EmployeeIDColumnName) ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : field.Name) ;
				// The approver uses table "A" as given and keeps the field's own Name as its label
				// instead of a resource string.
				condition.SetAttribute("table", field == null ? string.Empty : "A") ;
			}else {
				// Every other field filters on its own column in the attendance-records table and
				// is labelled with its Name.
				condition.SetAttribute("table",field == null ? string.Empty : AttendanceTableName) ;
				condition.SetAttribute("field",field == null ? string.Empty : field.SysName) ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : field.Name) ;
			}
		}
		/// <summary>
		/// Mirrors SetVariableAttrib but targets each lookup table's Name column, so output columns
		/// show readable names instead of ids.
		/// </summary>
		private void SetProjectVariableAttrib(XmlElement condition,TableField field) {
			//员工编码
			if (field.SysName == "EM_ID") {
				condition.SetAttribute("field",field == null ? string.Empty : "Name") ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : EmployeeColumnName) ;
				condition.SetAttribute("table",field == null ? string.Empty : "HM_Employees") ;
			}
            //职位编码
			else if (field.SysName == "PositionID" ) {
				condition.SetAttribute("field", field == null ? string.Empty : "Name") ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : PositionColumnName) ;
				condition.SetAttribute("table", field == null ? string.Empty : "ORG_Position") ;
			}
            //组织Code
			else if (field.SysName ==  "UnitID" ) {
				condition.SetAttribute("field", field == null ? string.Empty : "Name") ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : OrgUnitColumnName) ;
				condition.SetAttribute("table", field == null ? string.Empty : "ORG_Unit") ;
			}
            //审批人
			else if (field.SysName == "AuditOperator") {
				condition.SetAttribute("field", field == null ? string.Empty : "Name") ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : field.Name) ;
				condition.SetAttribute("table", field == null ? string.Empty : "A") ;
			}
			else 
			{
				condition.SetAttribute("table",field == null ? string.Empty : AttendanceTableName) ;
				condition.SetAttribute("field",field == null ? string.Empty : field.SysName) ;
				condition.SetAttribute("fieldName", field == null ? string.Empty : field.Name) ;
			}
		}//方法结束
		/// <summary>
		/// 制作<Variable></Variable>
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		private XmlElement MakeSortVariable(XmlDocument doc,TableField field) {
			// Sort keys differ from output columns: employees and approvers sort by Name, while
			// positions and units sort by Code.
			XmlElement sort = doc.CreateElement ("Variable") ;
			if (field.SysName == "EM_ID") {
				sort.SetAttribute("field",field == null ? string.Empty : "Name") ;
				sort.SetAttribute("fieldName", field == null ? string.Empty : EmployeeColumnName) ;
				sort.SetAttribute("table",field == null ? string.Empty : "HM_Employees") ;
			}
            //职位编码
			else if (field.SysName == "PositionID" ) {
				sort.SetAttribute("field", field == null ? string.Empty : "Code") ;
				sort.SetAttribute("fieldName", field == null ? string.Empty : PositionColumnName) ;
				sort.SetAttribute("table", field == null ? string.Empty : "ORG_Position") ;
			}
            //组织Code
			else if (field.SysName ==  "UnitID" ) {
				sort.SetAttribute("field", field == null ? string.Empty : "Code") ;
				sort.SetAttribute("fieldName", field == null ? string.Empty : OrgUnitColumnName) ;
				sort.SetAttribute("table", field == null ? string.Empty : "ORG_Unit") ;
			}
            //审批人
			else if (field.SysName == "AuditOperator") {
				sort.SetAttribute("field", field == null ? string.Empty : "Name") ;
				sort.SetAttribute("fieldName", field == null ? string.Empty : field.Name) ;
				sort.SetAttribute("table", field == null ? string.Empty : "A") ;
			}
			else {
				sort.SetAttribute("table",field == null ? string.Empty : AttendanceTableName) ;
				sort.SetAttribute("field",field == null ? string.Empty : field.SysName) ;
				sort.SetAttribute("fieldName", field == null ? string.Empty : field.Name) ;
			}

			// Every sort variable starts in ascending order with statistics turned off.
			sort.SetAttribute("sort","ASC") ;//排序
			sort.SetAttribute("displayStatistic","false") ;//显示统计
			sort.SetAttribute("statistic","false") ;//是否做统计
			return sort ;
		}
		
		/// <summary>
		/// 获取参照节点接待点
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private XmlNode GetRefNode (XmlElement parent,int index) {
			// The five labels are resolved in the current culture on every call; the array order
			// is the order GetRefNode walks back through.
			string[] Names = { 
								 HRMS.Common.HRResource.GetResource("员工姓名","009004026941"),
								 HRMS.Common.HRResource.GetResource("职位","009004025463"),
								 HRMS.Common.HRResource.GetResource("组织单元","009004025468"),
								 HRMS.Common.HRResource.GetResource("开始日期","009004027518"),
								 HRMS.Common.HRResource.GetResource("截止日期","009004027519"),
    						 } ;
			// Walks back from index to 0 and returns the first Variable whose field attribute
			// equals one of these labels. For example, index 2 tries the unit label, then the
			// position label, then the employee-name label. Index must stay within 0–4; callers
			// pass 0–3.
			for (int i = index ; i >= 0 ; i--) {
				XmlNode result = parent.SelectSingleNode ("./Variable[@field='" + Names[i] + "']") ;
				if (result != null) {
					return result ;
				}
			}
			// A null result makes InsertBefore append the child at the end.
			return null ;
		}//方法结束
		
		
		/// <summary>
		/// 添加节点到父节点里面
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		/// <param name="name"></param>
		private void PutChildElement(XmlElement parent,XmlElement child,string name) {
			// Each listed key column goes before the Variable that GetRefNode finds for the given
			// index. For EM_ID, or when GetRefNode finds nothing, InsertBefore with a null
			// reference appends the child, just as the final AppendChild does for all other
			// columns.
			if (name == EmployeeIDColumnName) {
				parent.InsertBefore (child,null) ;
				return ;
			}
			if (name == PositionIDColumnName) {
				parent.InsertBefore (child,this.GetRefNode(parent,0)) ;
				return ;
			}
			if (name == OrgUnitIDColumnName) {
				parent.InsertBefore (child,this.GetRefNode(parent,1)) ;
				return ;
			}
			if (name == BeginDateColumnName) {
				parent.InsertBefore (child,this.GetRefNode(parent,2)) ;
				return ;
			}
			if (name == EndDateColumnName) {
				parent.InsertBefore (child,this.GetRefNode(parent,3)) ;
				return ;
			}
			parent.AppendChild (child) ;
		}//方法结束

		/// <summary>
		///制作<Variable></Variable>
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		private XmlElement MakeProjectVariable(XmlDocument doc,TableField field) {
			// Project variables are created checked, so every listed field is selected for output
			// by default.
			XmlElement project = doc.CreateElement ("Variable") ;
			SetProjectVariableAttrib (project,field) ;
			project.SetAttribute("checked","true") ;
			return project ;
		}

		/// <summary>
		/// 制作<Condition></Condition>
		/// </summary>
		/// <returns></returns>
		private XmlElement MakeConditionElement(XmlDocument doc,TableFieldCollection fields) {
			// Condition is built in three stages: seeded XML, then one Variable per eligible
			// field, then dialog descriptors for any dialog fields found.
			XmlElement condition = doc.CreateElement ("Condition") ;
			bool hasEmployee = false ,hasPosition = false,hasEmpManager = false;
			StringBuilder sb = new StringBuilder() ;
			string strCurrentLanguage = HRMS.Common.HRResource.GetCultureInfo().Name ;
			// The seeded Select_IsBit options back every bit-type filter; the empty Variable
			// placeholder follows them.
			sb.Append(GetConditionString(strCurrentLanguage) );
			sb.Append("<Variable table=\"\" field=\"\" fieldName=\"\" valueType=\"\" displayType=\"\" valueRef=\"\"></Variable>");
			// Assigning InnerXml replaces any existing children, so it must happen before the loop
			// adds the field variables.
			condition.InnerXml = sb.ToString() ;

			for ( int i = 0 ; i < fields.Count ; i ++ ) {
				// UnitID, ID and AuditStatus never become filters, though UnitID and AuditStatus
				// still appear in Sort and Project.
				if (fields[i].SysName != AttendanceControlReport.OrgUnitIDColumnName &&
					fields[i].SysName != AttendanceControlReport.IDColumnName &&
					fields[i].SysName != AttendanceControlReport.AuditStatusColumnName &&
					   IsCondition (fields[i])){
					this.PutChildElement (condition,this.MakeConditionVariable(doc,fields[i]),fields[i].SysName) ;
					// For the field with this ID, an extra filter on HM_Employees.Code is added.
					// InsertBefore with a null reference puts it after Condition's current
					// children.
					if (fields[i].ID == new Guid("B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C")) {
						hasEmployee = true ;
						XmlElement employeeCode = doc.CreateElement("Variable") ;
						employeeCode.SetAttribute("field","Code") ;
						employeeCode.SetAttribute("fieldName",HRMS.Common.HRResource.GetResource("职员代码","009004027520")) ;
						employeeCode.SetAttribute("table","HM_Employees") ;
						employeeCode.SetAttribute("displayType","") ;
						employeeCode.SetAttribute("valueType","string") ;
						employeeCode.SetAttribute("valueRef", string.Empty) ;
						condition.InsertBefore (employeeCode,null) ;
					} else if (fields[i].ID == new Guid("7F8D4A2A-8CEF-41E5-9D5F-8049A6993AFB"))
						hasPosition = true ;
					else if ( fields[i].ID == new Guid ("B8FE0E09-F63A-40E0-B33E-3073A4FAE2F6"))
						hasEmpManager = true ;
				}
			}

			// One EmployeeTree descriptor serves both employee-dialog fields and is added only
			// once, even when both are present.
			if (hasEmployee || hasEmpManager) {
				XmlElement employeeTree = doc.CreateElement ("EmployeeTree") ;
				employeeTree.SetAttribute ("url","Public/F7Select.aspx?SelectType=employee&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7EmployeeXML.xml") ;
				employeeTree.SetAttribute ("title",HRMS.Common.HRResource.GetResource("职员树","009004026900")) ;
				employeeTree.SetAttribute ("feature","dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes") ;
				condition.AppendChild (employeeTree) ;
			}//职员树
			
			// PositionTree is emitted only if the position-dialog field was among the filters.
			if (hasPosition) {
				XmlElement positionTree = doc.CreateElement ("PositionTree") ;
				positionTree.SetAttribute ("url","Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml") ;
				positionTree.SetAttribute ("title",HRMS.Common.HRResource.GetResource("职位树","009004026901")) ;
				positionTree.SetAttribute ("feature","dialogWidth:700px;dialogHeight:500px;scroll:no;status:no;resizable:yes") ;
				condition.AppendChild (positionTree) ;
			}//职位树
			return condition ;
		}//方法结束
		
		/// <summary>
		///制作<Sort></Sort>
		/// </summary>
		/// <returns></returns>
		private XmlElement MakeSortElement(XmlDocument doc,TableFieldCollection fields) {
			// Every field except ID yields a sort variable, so Sort can list more columns than
			// Condition.
			XmlElement sort = doc.CreateElement ("Sort") ;
			for (int i = 0 ; i < fields.Count ;i++) {
				if (fields[i].SysName != AttendanceControlReport.IDColumnName) {
					this.PutChildElement(sort,this.MakeSortVariable(doc,fields[i]),fields[i].SysName) ;
					//插入员工代码Sort,以便按编码排序
					if (fields[i].ID == new Guid("B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C")) {
						XmlElement employeeCode = doc.CreateElement("Variable") ;
						employeeCode.SetAttribute("field","Code") ;
						employeeCode.SetAttribute("fieldName",HRMS.Common.HRResource.GetResource("职员代码","009004027520")) ;
						employeeCode.SetAttribute("table","HM_Employees") ;
						employeeCode.SetAttribute("sort","ASC") ;//排序
						employeeCode.SetAttribute("displayStatistic","false") ;//显示统计
						employeeCode.SetAttribute("statistic","false") ;//是否做统计
						// XmlNode.InsertAfter with a null reference inserts at the start, so the
						// employee-code key becomes the first Sort child.
						sort.InsertAfter (employeeCode,null) ;
					}
				}				
			}
			return sort ;
		}

		/// <summary>
		///制作<Project></Project>
		/// </summary>
		/// <returns></returns>
		private XmlElement MakeProjectElement(XmlDocument doc,TableFieldCollection fields) {
			XmlElement project = doc.CreateElement ("Project") ;
			for (int i = 0 ; i < fields.Count ;i++) {
				if (fields[i].SysName != AttendanceControlReport.IDColumnName) {
					    this.PutChildElement(project,this.MakeProjectVariable(doc,fields[i]),fields[i].SysName) ;
				}
				// This check sits outside the ID filter, so the code column is added whenever a
				// field with this ID appears. As in Sort, InsertAfter with null places it first.
				if (fields[i].ID == new Guid("B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C")) {
					XmlElement employeeCode = doc.CreateElement("Variable") ;
					employeeCode.SetAttribute("field","Code") ;
					employeeCode.SetAttribute("fieldName",HRMS.Common.HRResource.GetResource("职员代码","009004027520")) ;
					employeeCode.SetAttribute("table","HM_Employees") ;
					employeeCode.SetAttribute("checked","true") ;
					project.InsertAfter (employeeCode,null) ;
				}
			}
			return project ;
		}//方法结束

		/// <summary>
		/// 剔除表结构中不显示的字段
		/// </summary>
		/// <param name="fields"></param>
		/// <returns></returns>
		public static TableFieldCollection RemoveNotUsed(TableFieldCollection fields) {
			// Builds a new collection and only reads the input; kept fields stay in their original
			// order.
			TableFieldCollection resutField = new TableFieldCollection();
			
			for(int i=0;i<fields.Count;i++)
			{
				// A field is kept only if IsAllowedDisplay accepts it and its ID, compared as
				// uppercase text, matches neither fixed ID below.
				if(AttendanceItemDisplayRecord.IsAllowedDisplay(fields[i]))
				{
					Guid fieldId=fields[i].ID;
					string strGuid=fieldId.ToString().ToUpper();
					if("E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9"!=strGuid)//RETROACTIVEID 不显示
					{
					     if("484EB1B6-F686-4D66-91D1-A07A99038836"!=fields[i].ID.ToString().ToUpper())//OtherFlag 不显示
					     {
						    resutField.Add(fields[i]);
					     }
					}
				}
			}
			return resutField;
		}
		private string GetConditionString(string language)
		{
			string retV;
			// The name is lowercased, so "EN" also matches. Only the exact name "en" gives Yes/No
			// labels; every other name, including "zh-CHT" and regional names such as "en-US",
			// gets the Chinese labels.
			switch (language.ToLower())
			{
				case "en":
					
				retV = 
					@"
							<Select_IsBit value=""1"" text=""Yes"" ></Select_IsBit>
							<Select_IsBit value=""0"" text=""No"" ></Select_IsBit>
							";break;
				case "zh-cht":
					retV = @"
							<Select_IsBit value=""1"" text=""是"" ></Select_IsBit>
							<Select_IsBit value=""0"" text=""否"" ></Select_IsBit>							
							";break;
				default:
					retV = @"					
							<Select_IsBit value=""1"" text=""是"" ></Select_IsBit>
							<Select_IsBit value=""0"" text=""否"" ></Select_IsBit>													
							";break;
			}
			// The result is raw XML text, parsed when MakeConditionElement assigns it through
			// InnerXml.
			return retV;
		}
	}//类结束
}//命名空间结束
