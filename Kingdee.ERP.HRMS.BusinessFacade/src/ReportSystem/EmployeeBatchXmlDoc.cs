/*
 * Builds the XML definition of the employee batch query report and turns the filter string posted
 * back from that page into data tables kept in the ASP.NET session. GetEmployeeBatchXmlDoc
 * assembles a ReportList document whose Condition and Sort children are filled from field metadata
 * queries. Each condition variable points, through its valueRef, at a select list or pick dialog
 * declared inside the same Condition element. GetDataSourceByFilter, called directly or through
 * InitDataSource, splits a $-separated filter into where, order, editable-field and range parts,
 * left-joins every referenced table to v_EmployeeBatch and stores the results under fixed session
 * keys. The EnableApprail and EnableTrain flags are set while the range part is parsed and read
 * later when the joins are built, so that order within one call matters.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.Web.Utils;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// Instances carry state only in the two flags below. Once set to true they are never reset, so
	/// a later GetDataSourceByFilter call on the same object still adds the appraisal or training
	/// joins from an earlier call.
	/// </summary>
	public class EmployeeBatchXmlDoc
	{
		//是否启用考核表。根据此值，判断是否需要联表。
		private bool EnableApprail = false;
		//是否启用培训记录表。根据此值，判断是否需要联表。
		private bool EnableTrain = false;

		public EmployeeBatchXmlDoc() { }

		#region 生成Refesh Dataset的定义
		/// <summary>
		/// Returns &lt;ReportList&gt;&lt;Report currentInfo="culture"&gt;, with the children Name,
		/// Comment, Condition, Sort, Project, HighLevel, StatisticMode and From in that order.
		/// Every call runs the metadata queries again, and an exception from any of them propagates
		/// out of this method.
		/// </summary>
		public XmlDocument GetEmployeeBatchXmlDoc()
		{
			XmlDocument doc = new XmlDocument();
			// The root is loaded from a literal so that DocumentElement exists when the finished
			// Report is attached at the end.
			doc.LoadXml("<ReportList></ReportList>");
			
			XmlElement xNode = doc.CreateElement("Report");
			// The culture name is the same one MakeConditionElement and MakeSortElement test to
			// choose a localized name column. The page can therefore tell which language the
			// fieldName attributes are in.
			xNode.SetAttribute("currentInfo",HRResource.GetCultureInfo().Name);

			XmlElement xChildNode = doc.CreateElement("Name");
			// This is a fixed report code written as plain text. It does not depend on the
			// culture.
			xChildNode.AppendChild(doc.CreateTextNode("YGPCX"));
			xNode.AppendChild(xChildNode);

			xChildNode = doc.CreateElement("Comment");
			xChildNode.AppendChild(doc.CreateTextNode(HRResource.GetResource("员工批查询", "009004026904")));
			xNode.AppendChild(xChildNode);

			///条件节点
			xNode.AppendChild(MakeConditionElement(doc, HRResource.GetCultureInfo()));
			///排序节点
			xNode.AppendChild(MakeSortElement(doc));
			///方案节点
			xNode.AppendChild(MakeProjectElement(doc));

			///上一层报表
			xChildNode = doc.CreateElement("HighLevel");
			// HighLevel holds the relative URL of the page one level up from this report.
			xChildNode.AppendChild(doc.CreateTextNode("../HumanManage/EmployeeBatchAdvance.aspx"));
			xNode.AppendChild(xChildNode);
			///统计方式
			xChildNode = doc.CreateElement("StatisticMode");
			// StatisticMode gets only an empty Url child. This keeps the element shape the same as
			// the From element below.
			xChildNode.AppendChild(doc.CreateElement("Url"));
			xNode.AppendChild(xChildNode);
			///来自
			xChildNode = doc.CreateElement("From");
			XmlElement xUrlNode = doc.CreateElement("Url");
			xChildNode.AppendChild(xUrlNode);
			xNode.AppendChild(xChildNode);

			// The Report element is attached only after all of its children are built. A failure
			// part way through therefore leaves no half-filled report in the document.
			doc.DocumentElement.AppendChild(xNode);

			return doc;
		}
		/// <summary>
		/// 生成条件节点
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="info"></param>
		/// <returns></returns>
		private XmlElement MakeConditionElement(XmlDocument doc,System.Globalization.CultureInfo info)
		{
			///得到从日常工作发起的多对一查询援引
			///其中ID在C中保存FieldID,在HRMS中为表的ID
			string unionMultiTable=string.Empty;

			// A non-blank session value named BatchSelectedMultiTable widens the field query below
			// with an OR branch. That branch also lets in fields of the table of type 2 whose ID
			// equals this value. Single quotes are doubled so the value stays one SQL literal; for
			// example ab'c becomes 'ab''c'.
			if (System.Web.HttpContext.Current.Session["BatchSelectedMultiTable"] != null && System.Web.HttpContext.Current.Session["BatchSelectedMultiTable"].ToString().Trim() != "")
			{
				string varSession=System.Web.HttpContext.Current.Session["BatchSelectedMultiTable"].ToString().Trim();

				unionMultiTable=" OR (C.TableType=2 and C.id = '"+varSession.Replace("'", "''")+"') ";

			}
            // The name column depends on the culture. "zh-cht" reads Name_CHT, "en" reads Name_EN,
            // and any other culture (including "en-US", since the test is an exact match after
            // lowercasing) reads Name. Every branch aliases the column as Name, so later code
            // always reads dr["Name"].
            string sqlCmd = @"SELECT distinct  A.ID, A.Name,";

            if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                sqlCmd = @"Select distinct A.ID,A.Name_CHT as Name , ";
            }
            else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                sqlCmd = @"Select distinct A.ID,A.Name_EN as Name ,";
            }

            // Selects the fields of tables in one table category that also belong to a second
            // table category and a field category, or that come from the session table above.
            // Uniqueidentifier fields with neither a business type nor a display field are left
            // out, as are EM_ID text-box references and one excluded table. The three LEFT joins
            // supply the referenced field, its table and its display field, which are null when
            // the field references nothing. Rows are ordered by TableID so variables of one table
            // stay together.
            sqlCmd = sqlCmd + @" A.sys_field_name_ As FieldSysName, A.DataType, 
									A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, A.InputType,
									F.sys_table_name As RefTableSysName,								
									E.sys_field_name_ AS RefFieldSysName, 
									G.sys_field_name_ As RefDisplayFieldSysName
								FROM HRMS_Fields A
								Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
								Inner Join HRMS_Tables C ON A.TableID = C.ID
								LEFT OUTER JOIN HRMS_Fields E ON A.RefFieldID = E.ID
								LEFT OUTER JOIN HRMS_Tables F ON E.TableID = F.ID
								LEFT OUTER JOIN HRMS_Fields G ON A.RefShowFieldID = G.ID
								Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 
								And (( Exists
										(
											SELECT TableID
												FROM HRMS_TableCategoryMembers
													Where categoryID ='A0BD2295-E955-488E-AE6B-974918722F77' And TableID = A.TableID
										)
									And Exists
										(
											SELECT FieldID
												FROM HRMS_FieldCategoryMembers
												Where CategoryID = '3FC99AC2-5938-4FD2-B559-D4C4562B25E4' and FieldID = A.ID  
										)
									)" + unionMultiTable + @")
									AND NOT (A.DataType  ='UniqueIdentifier' AND A.FBusinessTypeID IS NULL AND  A.RefShowFieldID IS NULL) AND  NOT ( A.DataType  ='UniqueIdentifier' AND A.InputType = 'TextBox'  and A.RefShowFieldID IS NOT  NULL And A.sys_field_name_ = 'EM_ID')
									And A.TableID NOT IN ('0597D86F-4EBF-475D-9E99-B210BBADF0D2')
								Order by A.TableID";

            DataTable dt;
			// RunSelectCommand hands the result back through the out parameter. The loop below
			// reads the columns by the aliases chosen in the query.
			DbUtils.RunSelectCommand(sqlCmd, out dt);

			XmlElement condition = doc.CreateElement("Condition");

			// condition1 is another reference to the same element, not a copy. Filling either one
			// fills the element that the method returns.
			XmlElement condition1 = condition;

			///固定的条件变量、下拉选项及选择对话框
			condition1.InnerXml = @"
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef=""""></Variable>
			<Variable table=""v_EmployeeBatch"" field=""UnitID"" fieldName=""" + HRResource.GetResource("组织单元", "009004025468") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""UnitTree"" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""UName"" fieldName=""" + HRResource.GetResource("组织单元名称", "009004026939") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""PositionID"" fieldName=""" + HRResource.GetResource("职位", "009004025463") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""PositionTree"" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""PName"" fieldName=""" + HRResource.GetResource("职位名称", "009004026940") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""EM_ID"" fieldName=""" + HRResource.GetResource("员工", "009004025467") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""EmployeeTree"" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""EName"" fieldName=""" + HRResource.GetResource("员工姓名", "009004026941") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""JobID"" fieldName=""" + HRResource.GetResource("职务", "009004026905") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""JobTree"" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""JobName"" fieldName=""" + HRResource.GetResource("职务名称", "009004026942") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""JobCatergoryID"" fieldName=""" + HRResource.GetResource("职务类型", "009004026906") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""JobCategoryTree"" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""JobCatergoryName"" fieldName=""" + HRResource.GetResource("职务类型名称", "009004026943") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""JobGradeID"" fieldName=""" + HRResource.GetResource("职等", "009004026907") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""GradeTree"" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""JobGradeName"" fieldName=""" + HRResource.GetResource("职等名称", "009004026944") + @""" valueType=""string"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""JobGradeOrderNum"" fieldName=""" + HRResource.GetResource("职等序号", "009004026945") + @""" valueType=""int"" displayType="""" valueRef="""" ></Variable>
			<Variable table=""v_EmployeeBatch"" field=""SpecialityCode"" fieldName=""" + HRResource.GetResource("职称", "009004026908") + @""" valueType=""Guid"" displayType=""dialog"" valueRef=""SpecialityTree""></Variable>
			<Variable table=""v_EmployeeBatch"" field=""SpecialityCodeName"" fieldName=""" + HRResource.GetResource("职称名称", "009004026946") + @""" valueType=""string"" displayType="""" valueRef=""""></Variable>
			<Variable table=""v_EmployeeBatch"" field=""SpecialityCatergory"" fieldName=""" + HRResource.GetResource("职称类别", "009004026909") + @""" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityCategoryTree""></Variable>
			<Variable table=""v_EmployeeBatch"" field=""SpecialityLevel"" fieldName=""" + HRResource.GetResource("职称级别", "009004026910") + @""" valueType=""string"" displayType=""dialog"" valueRef=""SpecialityLevelTree""></Variable>
			<Select_SendDown value=""1"" text=""" + HRResource.GetResource("男性", "009004026911") + @"""></Select_SendDown>
			<Select_SendDown value=""2"" text=""" + HRResource.GetResource("女性", "009004026912") + @"""></Select_SendDown>
			<Select_SendDown value=""9"" text=""" + HRResource.GetResource("未说明", "009004026913") + @"""></Select_SendDown>
			<Select_MarridStatus value=""1"" text=""" + HRResource.GetResource("未婚", "009004026914") + @"""></Select_MarridStatus>
			<Select_MarridStatus value=""2"" text=""" + HRResource.GetResource("已婚", "009004026915") + @"""></Select_MarridStatus>
			<Select_MarridStatus value=""3"" text=""" + HRResource.GetResource("离婚", "009004026916") + @"""></Select_MarridStatus>
			<Select_MarridStatus value=""9"" text=""" + HRResource.GetResource("其它", "009004026917") + @"""></Select_MarridStatus>
			<Select_Health value=""1"" text=""" + HRResource.GetResource("健康或良好", "009004026918") + @"""></Select_Health>
			<Select_Health value=""2"" text=""" + HRResource.GetResource("一般或较弱", "009004026919") + @"""></Select_Health>
			<Select_Health value=""3"" text=""" + HRResource.GetResource("有病", "009004026920") + @"""></Select_Health>
			<Select_Health value=""4"" text=""" + HRResource.GetResource("有生理缺陷", "009004026921") + @"""></Select_Health>
			<Select_Health value=""5"" text=""" + HRResource.GetResource("残废", "009004026922") + @"""></Select_Health>
			<Select_IsDefaultSingletonValue value=""0"" text=""" + HRResource.GetResource("否", "009004025588") + @"""></Select_IsDefaultSingletonValue>
			<Select_IsDefaultSingletonValue value=""1"" text=""" + HRResource.GetResource("是", "009004025587") + @"""></Select_IsDefaultSingletonValue>
			<NationTree url=""Trees/NationNewTree.aspx"" title=""" + HRResource.GetResource("民族树", "009004026923") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></NationTree>
			<UnitTree url=""Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml"" title=""" + HRResource.GetResource("组织单元树", "009004026902") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></UnitTree>
			<EmployeeTree url=""Public/F7Select.aspx?SelectType=employee&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7EmployeeXML.xml"" title=""" + HRResource.GetResource("职员树", "009004026900") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></EmployeeTree>
			<PositionTree url=""Public/F7Select.aspx?SelectType=position&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionXML.xml"" title=""" + HRResource.GetResource("职位树", "009004026901") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></PositionTree>
			<WorkTypeTree url=""Public/F7Select.aspx?SelectType=HM_EM_WorkType&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=FInPosition%20=%200&amp;displayField=Name&amp;xmlpath=&amp;showlevel=3"" title=""" + HRResource.GetResource("员工类别树", "009004026924") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></WorkTypeTree>
			<GradeTree url=""Public/F7Select.aspx?SelectType=grade&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobGradeXML.xml"" title=""" + HRResource.GetResource("职等树", "009004026925") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></GradeTree>
			<JobTree url=""Public/F7Select.aspx?SelectType=job&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobXML.xml"" title=""" + HRResource.GetResource("职务树", "009004026926") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobTree>
			<JobCategoryTree url=""Public/F7Select.aspx?SelectType=jobcategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7JobCategoryXML.xml"" title=""" + HRResource.GetResource("职务类型树", "009004026927") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></JobCategoryTree>
			<DiplomaDegreeTree url=""Trees/DiplomaDegreeTree.aspx"" title=""" + HRResource.GetResource("学历树", "009004026935") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DiplomaDegreeTree>
			<BloodTypeTree url=""Trees/BloodTypeTree.aspx"" title=""" + HRResource.GetResource("血型树", "009004026936") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></BloodTypeTree>
			<SpecialityTree url=""Public/F7Select.aspx?SelectType=speciality&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleXML.xml"" title=""" + HRResource.GetResource("职称树", "009004026928") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></SpecialityTree>
			<SpecialityLevelTree url=""Public/F7Select.aspx?SelectType=specialitylevel&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PositionTitleLevelXML.xml"" title=""" + HRResource.GetResource("职称级别树", "009004026929") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></SpecialityLevelTree>
			<SpecialityCategoryTree url=""Public/F7Select.aspx?SelectType=specialitycategory&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath= ../XMLF7/F7PositionTitleCategoryXML.xml"" title=""" + HRResource.GetResource("职称类别树", "009004026930") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></SpecialityCategoryTree>
			<UnitLevelTree url=""Trees/UnitLevelTree.aspx"" title=""" + HRResource.GetResource("组织级别树", "009004026931") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></UnitLevelTree>
			<RetireTypeTree url=""Trees/RetireTypeTree.aspx"" title=""" + HRResource.GetResource("离退类别树", "009004026932") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></RetireTypeTree>
			<DimissionTypeTree url=""Trees/DimissionTypeTree.aspx"" title=""" + HRResource.GetResource("辞职类别树", "009004026933") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></DimissionTypeTree>
			<FireTypeTree url=""Trees/FireTypeTree.aspx"" title=""" + HRResource.GetResource("辞退类别树", "009004026934") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no""></FireTypeTree>
			<CertificateCategoryTree url=""Public/F7Select.aspx?SelectType=HM_EM_CertificateClass&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;InParam=&amp;displayField=FName&amp;xmlpath=&amp;showlevel=3"" title=""" + HRResource.GetResource("证件类别树", "009004026938") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no""></CertificateCategoryTree><CostCenterTree url=""Public/F7Select.aspx?SelectType=pubcode&amp;AllowMultiSelect=false&amp;CustomRootItemData=KD01&amp;TableXml=&amp;InParam=6E533FFF-9B79-435B-BFF9-5D60E80BFEB5&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7PublicCodeXML.xml"" title=""" + HRResource.GetResource("成本中心", "009004026947") + @""" feature=""dialogWidth:700px;dialogHeight:500px;center:yes;help:no;resizable:yes;status:no;scroll:no""></CostCenterTree>";

			// Variables for the metadata rows are appended after the fixed children. Option
			// elements that MakeConditionVariable generates are appended before the Variable they
			// belong to.
			foreach (DataRow dr in dt.Rows)
			{
				// The ID is trimmed and upper-cased so that a lower-case GUID string from the
				// database still matches the case labels.
				string id=dr["ID"].ToString().ToUpper().Trim();

                switch (id)
                {
                    // Rows with any of these four field IDs produce no variable, so they never
                    // appear as conditions.
                    case "B4AAE086-7C63-46C6-B57E-A1D1916FF483":
                    case "654E2717-DCA8-4DAF-8E1E-86EAAC0A87CC":
                    case "75FC2949-F3BF-47BB-AB16-A1041ED61C1C":
                    case "EF4DEC59-4E07-4DE9-AB5D-E39241A18447":
                        break;

                    default:
                        MakeConditionVariable(doc, dr, condition);
                        break;
                }
			}

			// The Condition element is returned unattached. GetEmployeeBatchXmlDoc appends it to
			// the Report.
			return condition1;
		}

		/// <summary>
		/// 该表在FDL相关的类中是否存在相关解析代码
		/// </summary>
		/// <param name="tableSysName"></param>
		/// <returns></returns>
		private bool IsExistFieldInCode(string tableSysName)
		{
			//判断是否有相关代码返回
			string sqlCmd = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
														'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
													)
								And B.sys_table_name = ?";

			DataTable dt;

			// The ? placeholder is bound positionally to a 50-character NVarChar parameter. The
			// query returns rows only when the given table belongs to one of the three listed
			// table categories.
			DbUtils.RunSelectCommand(sqlCmd, out dt,DbUtils.MakeNVarCharInParam("sys_table_name",tableSysName,50));
			// Only the existence of a row matters. The selected Name column is never read.
			return dt.Rows.Count > 0;
		}

		/// <summary>
		/// Adds one option element per row of the referenced table, all named with the same
		/// valueRef string that MakeConditionVariable puts on the variable. The page can then find
		/// a field's options by element name.
		/// </summary>
		private void MakeSelectNode(XmlDocument doc,DataRow dr,XmlElement parentElem)
		{
			// The element name is the table system name joined directly to the field system name;
			// for example T1 and F1 give T1F1. CreateElement throws if the result is not a valid
			// XML name.
			string valueRef=dr["TableSysName"].ToString()+dr["FieldSysName"].ToString();

			string refTableSysName=dr["RefTableSysName"].ToString();


			// A DBNull business type converts to an empty string and is skipped. Otherwise it is
			// appended after "!"; for example table R with business type B becomes "R!B".
			if (dr["FBusinessTypeID"] != null  && dr["FBusinessTypeID"].ToString()!=string.Empty)
			{
				refTableSysName=refTableSysName+"!"+ dr["FBusinessTypeID"].ToString();
			}

			// The display field and the value field of the reference are passed to
			// GetRefFieldDataTable. The result is read through its ID and Name columns.
			DataTable dtData = Kingdee.ERP.HRMS.DataAccess.BaseSystemDB.TableDB.GetRefFieldDataTable(refTableSysName,dr["RefDisplayFieldSysName"].ToString(),dr["RefFieldSysName"].ToString());

			// An empty result adds no options, but the variable still carries displayType
			// "select".
			for (int i = 0; i < dtData.Rows.Count; i++)
			{
				XmlElement xv = doc.CreateElement(valueRef);

				xv.SetAttribute("value",dtData.Rows[i]["ID"].ToString());

				xv.SetAttribute("text",dtData.Rows[i]["Name"].ToString());

				parentElem.AppendChild(xv);
			}
		}

		/// <summary>
		/// Creates one Variable element with the attributes table, field, fieldName, valueType,
		/// displayType and valueRef. Any option elements it needs are appended to parentElem first,
		/// and the Variable itself is appended last.
		/// </summary>
		private void MakeConditionVariable(XmlDocument doc,DataRow dr,XmlElement parentElem)
		{
			XmlElement xe = doc.CreateElement("Variable");

			// Each of the first three attributes falls back to an empty string when no row is
			// given.
			xe.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());

			xe.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());

			xe.SetAttribute("fieldName", dr == null ? string.Empty : dr["Name"].ToString());

			if (dr == null)
			{
				xe.SetAttribute("valueType", string.Empty);
			}
			else
			{
				SqlDbType sqlType;
				// The stored DataType text is parsed case-insensitively into SqlDbType, and text
				// that does not parse falls back to Variant. For example, "nvarchar" becomes
				// NVarChar and yields "string", while "float" parses to Float, has no case below,
				// and also yields "string".
				if (!System.Enum.TryParse(dr["DataType"].ToString(), true, out sqlType)) sqlType = SqlDbType.Variant;

				switch (sqlType)
				{
					case SqlDbType.DateTime:
					case SqlDbType.SmallDateTime:
						xe.SetAttribute("valueType", "datetime");
						break;
					case SqlDbType.Decimal:
					case SqlDbType.Money:
						xe.SetAttribute("valueType", "numeric");
						break;
					case SqlDbType.Char:
					case SqlDbType.NChar:
					case SqlDbType.NVarChar:
					case SqlDbType.VarChar:
						// These two character-typed fields are reported as Guid rather than
						// string, so the page treats their values as identifiers.
						if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F" || dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")
						{
							xe.SetAttribute("valueType", "Guid");
						}
						else
						{
							xe.SetAttribute("valueType", "string");
						}
						break;
					case SqlDbType.BigInt:
					case SqlDbType.Int:
					case SqlDbType.SmallInt:
					case SqlDbType.TinyInt:
						xe.SetAttribute("valueType", "int");
						break;
					case SqlDbType.Image:
					case SqlDbType.NText:
					case SqlDbType.Text:
						xe.SetAttribute("valueType", "text");
						break;
					case SqlDbType.UniqueIdentifier:
						xe.SetAttribute("valueType", "Guid");
						break;
					case SqlDbType.Bit:
						xe.SetAttribute("valueType", "bit");
						break;
					default:
						xe.SetAttribute("valueType", "string");
						break;
				}
			}

			// Fields with these IDs are bound to the fixed dialogs and select lists declared in
			// MakeConditionElement. This ID is upper-cased but not trimmed, unlike the check in
			// the caller.
			switch (dr["ID"].ToString().ToUpper())
			{
				case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "UnitLevelTree");
					break;
				case "C360A2DF-CC20-4A33-8710-C5F798A99694":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "PositionTree");
					break;
				case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
					xe.SetAttribute("displayType", "select");
					xe.SetAttribute("valueRef", "Select_SendDown");
					break;
				case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "NationTree");
					break;
				case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
					xe.SetAttribute("displayType", "select");
					xe.SetAttribute("valueRef", "Select_Health");
					break;
				case "7598AFFF-373F-419F-91F0-59066549AE7E":
					xe.SetAttribute("displayType", "select");
					xe.SetAttribute("valueRef", "Select_MarridStatus");
					break;
				case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "WorkTypeTree");
					break;
				case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "JobTree");
					break;
				case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "BloodTypeTree");
					break;
				case "E840944C-3EAB-4425-B767-205C2A4224AB":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "RetireTypeTree");
					break;
				case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "DimissionTypeTree");
					break;
				case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "FireTypeTree");
					break;
				case "B1A4B1AB-49B4-4319-9BB0-CDE9943820B3":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "CertificateCategoryTree");
					break;
				case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205":
					xe.SetAttribute("displayType", "dialog");
					xe.SetAttribute("valueRef", "CostCenterTree");
					break;

				default:
					// A field that references another field becomes a select list only when its
					// referenced table is in one of the categories IsExistFieldInCode checks. In
					// that case its options are generated from the referenced table's rows;
					// otherwise it stays a plain input.
					if (dr["RefFieldSysName"] != DBNull.Value)
					{
						//如果存在关联的代码表
						if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))
						{
							xe.SetAttribute("displayType", "select");
							xe.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());

							MakeSelectNode(doc, dr, parentElem);
						}
						else
						{
							xe.SetAttribute("displayType", string.Empty);
							xe.SetAttribute("valueRef", string.Empty);
						}
					}
					else if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
					{
						xe.SetAttribute("displayType", "select");
						xe.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
					}
					else if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
					{
						if (dr["DataType"].ToString().ToLower().Trim() == "bit")
						{
							xe.SetAttribute("displayType", "select");
							xe.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
						}
						else
						{
							xe.SetAttribute("displayType", "select");
							xe.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());

							MakeInputOptionSelectNode(doc, dr, parentElem);
						}
					}
					else
					{
						// Bit fields without a reference or drop-down still use the yes/no list.
						// Every other field gets empty displayType and valueRef, which marks a
						// free-text input.
						if (dr["DataType"].ToString().ToLower().Trim() == "bit")
						{
							xe.SetAttribute("displayType", "select");
							xe.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
						}
						else
						{
							xe.SetAttribute("displayType", "");
							xe.SetAttribute("valueRef", "");
						}
					}
					break;
			}

			// The Variable is appended only after any option elements that the branches above
			// added.
			parentElem.AppendChild(xe);
		}

		private XmlElement MakeSortElement(XmlDocument doc)
		{
            // This stays empty, so unlike the condition query the session-selected table never
            // adds sort fields.
            string unionMultiTable = string.Empty;

            // Uses the same field filter as the condition query without the reference joins, and
            // also leaves out the listed long text and binary types. SQL Server cannot order by
            // text, ntext or image columns.
            string sqlCmd = @"SELECT DISTINCT A.ID, A.Name, A.sys_field_name_ As FieldSysName, A.DataType, A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, A.InputType
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 
									And (( EXISTS
										(SELECT TableID
											FROM HRMS_TableCategoryMembers
											Where categoryID = 'A0BD2295-E955-488E-AE6B-974918722F77' AND TableID=A.TableID) 
										And  EXISTS
											(
											SELECT FieldID
											FROM HRMS_FieldCategoryMembers
											Where CategoryID = '3FC99AC2-5938-4FD2-B559-D4C4562B25E4' AND FieldID = A.ID
											)
										)
										" + unionMultiTable +@"
										)
										AND NOT (A.DataType  ='UniqueIdentifier'AND A.FBusinessTypeID IS NULL AND  A.RefShowFieldID IS NULL ) AND  NOT ( A.DataType  ='UniqueIdentifier' AND A.InputType = 'TextBox'  and A.RefShowFieldID IS NOT  NULL And A.sys_field_name_ = 'EM_ID')
										AND A.TableID NOT IN ('0597D86F-4EBF-475D-9E99-B210BBADF0D2')
										And A.DataType not in('text','ntext','iamge')
									Order by A.TableID";

			// The three culture variants differ only in the name column. Any change to the filter
			// must be made in all three strings.
			if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
			{
                sqlCmd = @"SELECT DISTINCT A.ID, A.Name_CHT as Name, A.sys_field_name_ As FieldSysName, A.DataType, A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, A.InputType
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 
									And (( EXISTS
										(SELECT TableID
											FROM HRMS_TableCategoryMembers
											Where categoryID = 'A0BD2295-E955-488E-AE6B-974918722F77' AND TableID=A.TableID) 
										And  EXISTS
											(
											SELECT FieldID
											FROM HRMS_FieldCategoryMembers
											Where CategoryID = '3FC99AC2-5938-4FD2-B559-D4C4562B25E4' AND FieldID = A.ID
											)
										)
										" + unionMultiTable + @"
										)
										AND NOT (A.DataType  ='UniqueIdentifier' AND A.FBusinessTypeID IS NULL AND  A.RefShowFieldID IS NULL) AND  NOT ( A.DataType  ='UniqueIdentifier' AND A.InputType = 'TextBox'  and A.RefShowFieldID IS NOT  NULL And A.sys_field_name_ = 'EM_ID')
										AND A.TableID NOT IN ('0597D86F-4EBF-475D-9E99-B210BBADF0D2')
										And A.DataType not in('text','ntext','iamge')										
									Order by A.TableID";
			}
			else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
			{
				sqlCmd = @"SELECT DISTINCT A.ID, A.Name_En as Name, A.sys_field_name_ As FieldSysName, A.DataType, A.TableID,A.FBusinessTypeID, C.Sys_table_name As TableSysName, A.InputType
									FROM HRMS_Fields A
									Inner Join HRMS_TableCategoryMembers B ON A.TableID = B.TableID
									Inner Join HRMS_Tables C ON A.TableID = C.ID
									Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 
									And (( EXISTS
										(SELECT TableID
											FROM HRMS_TableCategoryMembers
											Where categoryID = 'A0BD2295-E955-488E-AE6B-974918722F77' AND TableID=A.TableID) 
										And  EXISTS
											(
											SELECT FieldID
											FROM HRMS_FieldCategoryMembers
											Where CategoryID = '3FC99AC2-5938-4FD2-B559-D4C4562B25E4' AND FieldID = A.ID
											)
										)
									" + unionMultiTable + @"
									)
									AND NOT (A.DataType  ='UniqueIdentifier' AND A.FBusinessTypeID IS NULL AND  A.RefShowFieldID IS NULL) AND  NOT (A.DataType  ='UniqueIdentifier' AND A.InputType = 'TextBox'  and A.RefShowFieldID IS NOT  NULL And A.sys_field_name_ = 'EM_ID')
									AND A.TableID NOT IN ('0597D86F-4EBF-475D-9E99-B210BBADF0D2')
									And A.DataType not in('text','ntext','iamge')
									Order by A.TableID";
			}

			DataTable dt;

			DbUtils.RunSelectCommand(sqlCmd, out dt);

			XmlElement sort=doc.CreateElement("Sort");

			// Every returned field becomes one sort Variable. No field IDs are skipped here,
			// unlike in the condition list.
			foreach (DataRow dr in dt.Rows)
			{
				sort.AppendChild(MakeSortVariable(doc,dr));
			}

			return sort;
		}

		/// <summary>
		/// The Project element holds only the URL of the project page.
		/// </summary>
		private XmlElement MakeProjectElement(XmlDocument doc)
		{
			XmlElement xmlElem = doc.CreateElement("Project");

			XmlElement urlElem = doc.CreateElement("Url");
			urlElem.AppendChild(doc.CreateTextNode("../HumanManage/EmployeeBatchProject.aspx"));
			
			xmlElem.AppendChild(urlElem);

			return xmlElem;
		}

		/// <summary>
		/// Each sort variable defaults to ascending order with statistics off. The page reads these
		/// attributes as the initial state of each sort column.
		/// </summary>
		private XmlElement MakeSortVariable(XmlDocument doc,DataRow dr)
		{
			XmlElement xe=doc.CreateElement("Variable");

			xe.SetAttribute("table",dr == null ? string.Empty : dr["TableSysName"].ToString());

			xe.SetAttribute("field",dr == null ? string.Empty : dr["FieldSysName"].ToString());

			xe.SetAttribute("fieldName",dr == null ? string.Empty : dr["Name"].ToString());

			xe.SetAttribute("sort","ASC");

			xe.SetAttribute("displayStatistic","false");

			xe.SetAttribute("statistic","false");

			return xe;
		}	



		#endregion

		#region 处理Dataset
		/// <summary>
		/// 按条件查询员工批数据，结果放入Session
		/// </summary>
		/// <param name="filter">以$分隔：条件$排序$修改字段$范围</param>
		public void GetDataSourceByFilter(string filter)
		{
			// An empty or null filter returns before the session is touched, so the session keeps
			// the tables from any earlier call.
			if (filter == "" || filter == null)
			{
				return;
			}

			DataTable dtSingle = new DataTable();
			DataTable dtBatch = new DataTable();
			DataTable dtMulti = new DataTable();

			TableFieldCollection modifyFields = new TableFieldCollection();
			TableFieldCollection multiFields = new TableFieldCollection();

			// The expected form is where$order$editable$range, for example "T1.A = 1$T1.A
			// DESC$T1.F1,T2.F2&T3.F3$default~01". Fewer than four parts throws
			// IndexOutOfRangeException below.
			string[] parts = filter.Split('$');

			ArrayList tables = new ArrayList();
			string[] modifyItems;
			string[] multiItems = new string[0];
			bool hasMulti = false;

			// "&" separates the editable fields from the multi-row fields, and only the first two
			// groups are used. For example, "T1.F1,T2.F2&T3.F3" gives editable items T1.F1 and
			// T2.F2 and multi item T3.F3.
			if (parts[2].IndexOf("&") >= 0)
			{
				hasMulti = true;
				string[] groups = parts[2].Split('&');
				modifyItems = groups[0].Split(',');
				multiItems = groups[1].Split(',');
			}
			else
			{
				modifyItems = parts[2].Split(',');
			}

			///能修改的字段
			string selectFields = "";

			for (int i = 0; i < modifyItems.Length; i++)
			{
				// "undefined" is skipped, because it arrives for empty selections from the page.
				if (modifyItems[i] != "undefined" && modifyItems[i] != "")
				{
					// Each item is Table.Field, optionally followed by a space and more text that
					// is ignored. An item without a dot throws when index 1 is read. Table names
					// go into the list upper-cased, so the same table with different casing is
					// joined once.
					string[] tableAndField = modifyItems[i].Split('.');

					if (tableAndField[0].Trim() != "")
					{
						if (!tables.Contains(tableAndField[0].Trim().ToUpper()))
						{
							tables.Add(tableAndField[0].Trim().ToUpper());
						}

						string[] fieldParts = tableAndField[1].Trim().Split(' ');

						if (fieldParts[0].Trim() != "")
						{
							TableField field;

							// The NAME field of HM_EM_SPECIALITY_EMPLOYEE is resolved against
							// HM_EM_SPECIALITY. That table is joined through the link table in the
							// join loop below.
							if (tableAndField[0].Trim().ToUpper() == "HM_EM_SPECIALITY_EMPLOYEE" && fieldParts[0].Trim().ToUpper() == "NAME")
							{
								field = TableField.GetTableField("HM_EM_SPECIALITY", fieldParts[0].Trim());
							}
							else
							{
								field = TableField.GetTableField(tableAndField[0].Trim(), fieldParts[0].Trim());
							}

							modifyFields.Add(field);

							// Builds a column expression such as "T1.[F1] As 'F1',". For one field
							// ID it reads HM_EM_Speciality and aliases the column as Speciality
							// plus the field name, so it does not collide with another column of
							// the same name.
							if (field.ID.ToString().ToUpper() != "C3DBC58C-2556-44B8-95F1-DF73E96981E1")
							{
								selectFields += tableAndField[0].Trim() + ".[" + fieldParts[0].Trim() + "] As '" + fieldParts[0].Trim() + "',";
							}
							else
							{
								selectFields += "HM_EM_Speciality.[" + fieldParts[0].Trim() + "] As 'Speciality" + fieldParts[0].Trim() + "',";
							}

							// For this field ID the select list also gets EmploymentUnitID as
							// HireUnitID. HM_Em_WorkInfo must then be among the joined tables.
							if (field.ID.ToString().ToUpper() == "1CC9063C-52D1-416D-AB69-F25A5F9F7E37")
							{
								selectFields += "HM_Em_WorkInfo.[EmploymentUnitID] As 'HireUnitID',";
							}
						}
					}
				}
			}

			// Removes the trailing comma; for example "T1.[F1] As 'F1',T2.[F2] As 'F2'," loses its
			// last character.
			if (selectFields.Length > 0 && selectFields.IndexOf(",") >= 0)
			{
				selectFields = selectFields.Substring(0, selectFields.Length - 1).Trim();
			}

			// Multi-row fields are only resolved into TableField objects. They are not selected,
			// and they feed the MultiFields and MultiTables session entries.
			if (hasMulti)
			{
				for (int j = 0; j < multiItems.Length; j++)
				{
					if (multiItems[j] != "")
					{
						string[] tableAndField = multiItems[j].Split('.');

						if (tableAndField[0].Trim() != "")
						{
							string[] fieldParts = tableAndField[1].Trim().Split(' ');

							if (fieldParts[0].Trim() != "")
							{
								multiFields.Add(TableField.GetTableField(tableAndField[0].Trim(), fieldParts[0].Trim()));
							}
						}
					}
				}
			}

			XmlDocument schemaDoc = new XmlDocument();
			XmlElement schemaElem = schemaDoc.CreateElement("Schema");
			schemaDoc.AppendChild(schemaElem);

			XmlElement whereElem = schemaDoc.CreateElement("Where");
			// The where text is stored as plain text. The order part is parsed as XML markup, so
			// an order string containing "<" or a bare "&" throws here.
			whereElem.InnerText = parts[0];
			schemaElem.AppendChild(whereElem);

			XmlElement orderElem = schemaDoc.CreateElement("Order");
			orderElem.InnerXml = parts[1];
			schemaElem.AppendChild(orderElem);

			///条件中用到的表
			string whereText = parts[0].Replace("(", "").Replace(")", "").ToUpper();
			whereText = whereText.Replace(" AND ", "|").Replace(" OR ", "|");

			foreach (string whereItem in whereText.Split('|'))
			{
				if (whereItem != "")
				{
					string[] items = whereItem.Split('.');

					if (items.Length == 2)
					{
						string tableName = items[0].Trim();

						if (!tables.Contains(tableName.ToUpper()))
						{
							tables.Add(tableName.ToUpper());
						}
					}
				}
			}

			///排序中用到的表
			ArrayList orderFields = new ArrayList();
			// The sort direction words are removed and each comma piece is kept as a column. For
			// example "T1.A DESC,T2.B" gives the columns "T1.A " and "T2.B" and the tables T1 and
			// T2. These columns are added to both select lists, because SQL Server requires ORDER
			// BY items to appear in the select list of a DISTINCT query.
			string orderText = parts[1].ToUpper().Replace("DESC", "").Replace("ASC", "");

			foreach (string orderField in orderText.Split(','))
			{
				if (orderField != "")
				{
					orderFields.Add(orderField);

					string tableName = orderField.Split('.')[0].Trim();

					if (!tables.Contains(tableName.ToUpper()))
					{
						tables.Add(tableName.ToUpper());
					}
				}
			}

			// Order parts given as <Field tableName="..."> elements add their tables here as well.
			XmlNodeList orderNodes = schemaDoc.SelectNodes("./Schema/Order/Field");

			for (int k = 0; k < orderNodes.Count; k++)
			{
				if (orderNodes[k] != null && orderNodes[k].NodeType == XmlNodeType.Element)
				{
					string tableName = ((XmlElement)orderNodes[k]).GetAttribute("tableName");

					if (!tables.Contains(tableName.ToUpper()))
					{
						tables.Add(tableName.ToUpper());
					}
				}
			}

			// The base view is already in the FROM clause, so it must not be left-joined to
			// itself.
			if (tables.Contains("V_EMPLOYEEBATCH"))
			{
				tables.Remove("V_EMPLOYEEBATCH");
			}

			///组织范围、考核及培训条件
			string rangeWhere = "";

			// The range part has the form kind~value[~option][~option]. "default" carries
			// comma-separated unit codes, "undefined" means no unit filter, and any other kind
			// carries a unit GUID.
			if (parts[3].Trim() != "")
			{
				string[] range = parts[3].Split('~');

				if (range[0] == "default")
				{
					string[] codes = range[1].Split(',');

					for (int i = 0; i < codes.Length; i++)
					{
						if (i == 0)
						{
							// Each code becomes a prefix match, and the matches are ORed together.
							// "default~01,0203" gives " And ( (v_EmployeeBatch.UCode Like '01%')
							// Or (v_EmployeeBatch.UCode Like '0203%') ) ".
							rangeWhere = rangeWhere + " (v_EmployeeBatch.UCode Like '" + EscapeSqlValue(codes[i]) + "%') ";
						}
						else
						{
							rangeWhere = rangeWhere + " Or (v_EmployeeBatch.UCode Like '" + EscapeSqlValue(codes[i]) + "%') ";
						}
					}

					if (rangeWhere.Trim() != "")
					{
						rangeWhere = " And (" + rangeWhere + ") ";
					}
				}
				else if (range[0] != "undefined")
				{
					// A value that is not a GUID throws FormatException. This happens outside the
					// try block below, so the exception reaches the caller.
					Guid unitId = new Guid(range[1]);
					string unitCode = OrganizationalUnit.GetOrganizationalUnit(unitId).Code;
					rangeWhere = " And v_EmployeeBatch.UCode Like '" + EscapeSqlValue(unitCode) + "%' ";
				}
				else
				{
					rangeWhere = "";
				}

				// With three items, the third is either the appraisal option or the training
				// option. With four, the third is read only as appraisal and the fourth only as
				// training, so their positions are fixed.
				if (range.Length == 3)
				{
					string[] options = range[2].Split('!');

					if (options[0] == "enableApprail")
					{
						rangeWhere += MakeApprailWhere(options);
					}
					else if (options[0] == "enableTrain")
					{
						rangeWhere += MakeTrainWhere(options);
					}
				}

				if (range.Length == 4)
				{
					string[] options = range[2].Split('!');

					if (options[0] == "enableApprail")
					{
						rangeWhere += MakeApprailWhere(options);
					}

					options = range[3].Split('!');

					if (options[0] == "enableTrain")
					{
						rangeWhere += MakeTrainWhere(options);
					}
				}
			}

			try
			{
				// The first query returns the fixed identity columns plus the editable columns,
				// and its result becomes SingleModifyDT.
				string baseFields = "distinct v_EmployeeBatch.EM_ID, v_EmployeeBatch.EName, v_EmployeeBatch.UName, v_EmployeeBatch.PName ,v_EmployeeBatch.SpecialityCode ";
				string fields = selectFields == "" ? baseFields : baseFields + "," + selectFields;

				for (int i = 0; i < orderFields.Count; i++)
				{
					fields = fields + "," + orderFields[i].ToString();
				}

				string sqlWhere = GetSqlWhere(schemaDoc);
				string sqlOrder = GetSqlOrder(schemaDoc);
				// An empty where becomes the always-true " 1<> 2 ". The statement then still has a
				// valid Where clause for the range text to follow.
				string whereClause = sqlWhere == "" ? " 1<> 2 " : "(" + sqlWhere + ")";
				string orderClause = sqlOrder == "" ? "" : " Order by " + sqlOrder;

				string joins = "";

				// Each table is left-joined on EM_ID, so every referenced table must have an EM_ID
				// column. Joining one-to-many tables repeats employee rows, and DISTINCT removes
				// only rows that are fully identical.
				for (int i = 0; i < tables.Count; i++)
				{
					if (tables[i].ToString().Trim().ToUpper() == "HM_EM_SPECIALITY_EMPLOYEE")
					{
						// The speciality table is reached through its link table on EM_ID and then
						// on SpecialityID. This is the join the HM_EM_SPECIALITY and
						// HM_EM_Speciality columns above rely on.
						if (joins.ToUpper().IndexOf("HM_EM_SPECIALITY_EMPLOYEE") <= 0)
						{
							joins += " Left Join  HM_EM_Speciality_Employee ON HM_EM_Speciality_Employee.EM_ID = v_EmployeeBatch.EM_ID  Left Join HM_EM_SPECIALITY ON HM_EM_SPECIALITY.ID=HM_EM_Speciality_Employee.SpecialityID ";
						}
					}
					else
					{
						joins = joins + "Left Join " + tables[i] + " ON " + tables[i] + ".EM_ID=v_EmployeeBatch.EM_ID ";
					}
				}

				// These flags are set only while the range options are parsed above. The range
				// must therefore be processed before the joins are built, or the score and
				// training columns would have no table.
				if (EnableApprail)
				{
					joins += "Left Join APD_Gather ON APD_Gather.EM_ID = v_EmployeeBatch.EM_ID ";
				}

				if (EnableTrain)
				{
					joins += @" left join HR_TR_EmpTrainNote ON HR_TR_EmpTrainNote.EmployeeID = v_EmployeeBatch.EM_ID
                           left join HR_TR_examclass ON HR_TR_EmpTrainNote.ExamClassID=HR_TR_examclass.ID                            
                           left join HM_EM_ContractInfo ON HR_TR_EmpTrainNote.contractID=HM_EM_ContractInfo.ContractID 
                           left join HM_EM_Accessories ON HR_TR_EmpTrainNote.certificateID = HM_EM_Accessories.ID ";
				}

				// The result has the shape "Select distinct ... From v_EmployeeBatch Left Join T1
				// ON T1.EM_ID=v_EmployeeBatch.EM_ID Where (where) And (...) Order by ...".
				string sqlCmd = "Select " + fields + " From v_EmployeeBatch " + joins + "Where " + whereClause + rangeWhere + orderClause;

				DbUtils.RunSelectCommand(sqlCmd, out dtSingle);

				// The second query uses the same joins, filter and order with a fixed set of date
				// columns. Its result is used for BatchCopyDT and MultiDT.
				string batchFields = @" distinct v_EmployeeBatch.EM_ID, v_EmployeeBatch.EName, v_EmployeeBatch.UName, v_EmployeeBatch.PName ,
                                  v_EmployeeBatch.EnterDate ,v_EmployeeBatch.InDueDate ,v_EmployeeBatch.InPosDate ";

				for (int i = 0; i < orderFields.Count; i++)
				{
					batchFields = batchFields + "," + orderFields[i].ToString();
				}

				sqlCmd = "Select " + batchFields + " From v_EmployeeBatch " + joins + "Where " + whereClause + rangeWhere + orderClause;

				DbUtils.RunSelectCommand(sqlCmd, out dtBatch);

				// DataTable is a reference type, so MultiDT and BatchCopyDT refer to the same
				// table object.
				dtMulti = dtBatch;
			}
			catch (Exception)
			{
				// The exception is not rethrown. Execution continues after the catch, and the same
				// keys are then set again to whatever tables the locals hold at that point.
				System.Web.HttpContext.Current.Session["SingleModifyDT"] = null;
				System.Web.HttpContext.Current.Session["SingleModifyFields"] = null;
				System.Web.HttpContext.Current.Session["BatchCopyDT"] = null;
				System.Web.HttpContext.Current.Session["BatchCopyFields"] = null;
				System.Web.HttpContext.Current.Session["MultiDT"] = null;
				System.Web.HttpContext.Current.Session["MultiFields"] = null;
				System.Web.HttpContext.Current.Session["MultiTables"] = null;
			}

			System.Web.HttpContext.Current.Session["SingleModifyDT"] = dtSingle;
			// Both field entries refer to the same modifyFields collection object.
			System.Web.HttpContext.Current.Session["SingleModifyFields"] = modifyFields;
			System.Web.HttpContext.Current.Session["BatchCopyDT"] = dtBatch;
			System.Web.HttpContext.Current.Session["BatchCopyFields"] = modifyFields;
			System.Web.HttpContext.Current.Session["MultiDT"] = dtMulti;
			System.Web.HttpContext.Current.Session["MultiFields"] = multiFields;

			// Collects the distinct tables of the multi-row fields by using
			// TableCollection.Contains. The result goes into the session with the other entries.
			TableCollection multiTables = new TableCollection();

			foreach (TableField field in multiFields)
			{
				if (!multiTables.Contains(field.Table))
				{
					multiTables.Add(field.Table);
				}
			}

			System.Web.HttpContext.Current.Session["MultiTables"] = multiTables;
		}

		/// <summary>
		/// 考核条件：期间!客观分!调查分!总分!调整总分，每项为 运算符*值*AND|OR 或 null
		/// </summary>
		private string MakeApprailWhere(string[] options)
		{
			// Setting this flag makes GetDataSourceByFilter add the APD_Gather join, even when
			// every score slot is "null".
			EnableApprail = true;

			// options[1] is the period and is always applied. options[2] to options[5] hold the
			// objective, survey, total and adjusted total score conditions.
			string where = " And APD_Gather.periodID = '" + EscapeSqlValue(options[1]) + "'";

			return where + MakeOptionWhere(options, 2, new string[] {
				"APD_Gather.ObjectiveScore",
				"APD_Gather.SurveyScore",
				"APD_Gather.TotalScore",
				"APD_Gather.TotalEditScore"
			});
		}

		/// <summary>
		/// 培训条件，每项为 运算符*值*AND|OR 或 null
		/// </summary>
		private string MakeTrainWhere(string[] options)
		{
			// Training options carry no period. options[1] to options[12] map in order to the
			// twelve columns below, and shorter arrays throw IndexOutOfRangeException.
			EnableTrain = true;

			return MakeOptionWhere(options, 1, new string[] {
				"HR_TR_EmpTrainNote.ActivityID",
				"HR_TR_EmpTrainNote.ClassID",
				"HR_TR_EmpTrainNote.RealTimes",
				"HR_TR_EmpTrainNote.TrainCost",
				"HM_EM_ContractInfo.name",
				"HM_EM_Accessories.name",
				"HR_TR_examclass.mark",
				"HR_TR_examclass.IsPass",
				"HR_TR_examclass.GradeCode",
				"HR_TR_EmpTrainNote.NoteStatus",
				"HR_TR_EmpTrainNote.StartDate",
				"HR_TR_EmpTrainNote.EndDate"
			});
		}

		/// <summary>
		/// Each slot is either "null" or op*value*connector. For example, with start 2 and only
		/// options[3] set to "&gt;*80*AND", the result is " And ( APD_Gather.SurveyScore&gt;'80'
		/// AND  2&lt;&gt;1  )". The connector of the last non-null slot is closed with an
		/// always-true term after AND or an always-false term after OR, so it does not change the
		/// result.
		/// </summary>
		private string MakeOptionWhere(string[] options, int start, string[] columns)
		{
			string[] condition = null;
			string where = " And (";

			for (int i = 0; i < columns.Length; i++)
			{
				if (options[start + i] != "null")
				{
					// Mixed connectors are joined without inner parentheses, so SQL precedence
					// evaluates AND before OR.
					condition = options[start + i].Split('*');
					//运算符与逻辑连接来自页面，只取其所列的，不拼入其他文字
					if (Array.IndexOf(new string[] { "=", ">", "<", ">=", "<=", "<>" }, condition[0]) < 0 || condition[2] != "AND" && condition[2] != "OR")
					{
						// A slot with fewer than three parts throws IndexOutOfRangeException when
						// it is checked. An operator outside the list or any connector other than
						// AND or OR throws ArgumentException; both occur before the try block in
						// GetDataSourceByFilter, so they reach its caller.
						throw new ArgumentException(options[start + i]);
					}
					where = where + " " + columns[i] + condition[0] + "'" + EscapeSqlValue(condition[1]) + "' " + condition[2] + " ";
				}
			}

			if (condition != null)
			{
				if (condition[2] == "AND")
				{
					where += " 2<>1 ";
				}
				else if (condition[2] == "OR")
				{
					where += " 1=2 ";
				}
			}

			// When every slot is "null" no condition is added, but the flag set by the caller
			// still causes the join.
			if (where == " And (")
			{
				return "";
			}

			return where + " )";
		}

		private string EscapeSqlValue(string value)
		{
			// Doubling single quotes keeps the value inside one literal; for example O'Neil
			// becomes O''Neil. A null value is returned as null, and string concatenation then
			// adds nothing.
			return value == null ? value : value.Replace("'", "''");
		}
		#endregion

		#region 初始化时生成节点
		public string InitDataSource(Guid empId,string sqlWhere)
		{
			// Returns "nofield" when the employee has no editable fields, and runs no query in
			// that case.
			string modifySQL=GetRedeployModifySQL(empId);

			if(modifySQL=="nofield")
			{
				return modifySQL;
			}

			// Produces "where$$fields$$", which splits into where, an empty order, the field list,
			// and empty range parts. A field item such as "T.F AS 'F'" is then read as table T and
			// field F, because the text after the first space is ignored.
			sqlWhere=sqlWhere +"$$"+ modifySQL+"$$";

			GetDataSourceByFilter(sqlWhere);

			// An empty string means the session tables were rebuilt.
			return "";

		}
		/// <summary>
		/// 得到能修改的字段，做成sql语句放到$$*$$
		/// </summary>
		/// <param name="empId"></param>
		/// <returns></returns>
		private string GetRedeployModifySQL(Guid empId)
		{
			// Joins each row into "Table.Field AS 'Field'", separated by commas. A null or empty
			// result gives "nofield".
			DataTable dt=GetRedeployModifyField(empId);

			if (dt != null && dt.Rows.Count>0)
			{
				string strField = "";

				foreach (DataRow dr in dt.Rows)
				{
					if (strField == "")
					{
						strField = dr["TableSysName"].ToString() + "." + dr["FieldSysName"].ToString() + " AS '" + dr["FieldSysName"].ToString() + "'";
					}
					else
					{
						strField += "," + dr["TableSysName"].ToString() + "." + dr["FieldSysName"].ToString() + " AS '" + dr["FieldSysName"].ToString() + "'";
					}
				}

				return strField;
			}
			else
			{
				return "nofield";
			}
		}

		private DataTable GetRedeployModifyField(Guid empId)
		{
			bool bIsIsSetDBRight = false;

			// Per-employee field rights apply only when the EmpDataRight parameter's FValue is
			// exactly "1" after trimming and lowercasing. A missing parameter leaves them off.
			DataTable checkSetDBRight = BaseInfo.GetSysParamValue("EmpDataRight");

			if (checkSetDBRight != null && checkSetDBRight.Rows.Count > 0)
			{
				bIsIsSetDBRight = (checkSetDBRight.Rows[0]["FValue"].ToString().ToLower().Trim()=="1"?true:false);
			}

			string sqlWhere = "";

			DataTable dr;

			if(!bIsIsSetDBRight)
			{
				// Without field rights, every non-text field in the modifiable field category is
				// returned, ordered by table sequence, table and field sequence.
				sqlWhere =@" 
									SELECT A.ID As FieldID, A.sys_field_name_ As FieldSysName,B.Sys_table_name As TableSysName
										FROM HRMS_Fields A
											INNER JOIN HRMS_FieldCategoryMembers ON  A.ID = HRMS_FieldCategoryMembers.FieldID
											Inner Join HRMS_Tables B ON A.TableID = B.ID
											Where A.DataType not in('text','ntext','iamge')
												And  HRMS_FieldCategoryMembers.CategoryID = '1134714D-66CC-4A3B-BC84-0AAA24142C2F'
													Order by B.FSequence, A.TableID, A.Sequence_
							";
			}
			else
			{
				// With field rights, the same fields are kept only if they have right type 2. That
				// right can be granted to the employee directly, or through a scheme owned by the
				// employee, by an active position they hold, or by an active unit whose code
				// prefixes their unit's code. Fields granted several times appear once because of
				// the GROUP BY.
				sqlWhere = @" 
									SELECT A.ID As FieldID, A.sys_field_name_ As FieldSysName,B.Sys_table_name As TableSysName
										FROM HRMS_Fields A
											INNER JOIN HRMS_FieldCategoryMembers ON  A.ID = HRMS_FieldCategoryMembers.FieldID
											Inner Join HRMS_Tables B ON A.TableID = B.ID  
                                INNER Join 
												( select Fr.FieldID as FieldID
															from (
																select FieldID,rightType from HRMS_EmployeeRight_Field where  em_id =  '" + empId + @"' and rightType =2
																union
																select distinct hdf.FFieldID as FieldID,hdf.FRightType as rightType 
																	from HRMS_DataRightScheme_Field hdf 
																	join (select hdo.schemaid as SchemaId
																						from hm_employees hm
																							join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
																							join org_position op on op.id = ope.positionid and op.isdelete=0
																							join org_unit ou on ou.id = op.unitid and ou.statusid=1 
																							join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
																								where hdo.schemaid is not null and hm.EM_ID = '" + empId + @"'
																					union
																						select hou.schemaid as SchemaId
																						from hm_employees hm
																							join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
																							join org_position op on op.id = ope.positionid and op.isdelete=0
																							join org_unit ou on ou.id = op.unitid and ou.statusid=1 
																							join (select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
																								where hou.schemaid is not null and hm.EM_ID = '"  + empId + @"'
																				) hs on hs.SchemaID = hdf.FSchemeID
																					WHERE hdf.FRightType = 2
															) Fr group by Fr.FieldID 
									) C ON A.ID = C.FieldID 
										WHERE HRMS_FieldCategoryMembers.CategoryID = '1134714D-66CC-4A3B-BC84-0AAA24142C2F'
											AND A.DataType not in('text','ntext','iamge')
											Order by B.FSequence, A.TableID, A.Sequence_ 
						";
			}

			DbUtils.RunSelectCommand(sqlWhere,out dr);

			return dr;
		}
		#endregion

		#region 处理xml
		/// <summary>
		/// Returns the text of the first Where node, or an empty string when there is none.
		/// </summary>
		private string GetSqlWhere(XmlDocument schemaContentDoc)
		{
			StringBuilder sb = new StringBuilder("");

			XmlNodeList ndlsWhere = schemaContentDoc.SelectNodes("./Schema/Where");

			if (ndlsWhere.Count > 0)
			{
				sb.Append(ndlsWhere[0].InnerText);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns the raw inner markup of the Order node. For plain order text this equals the
		/// input, apart from XML escaping.
		/// </summary>
		private string GetSqlOrder(XmlDocument schemaContentDoc)
		{
			StringBuilder sb = new StringBuilder("");

			XmlNodeList ndlsOrders = schemaContentDoc.SelectNodes("./Schema/Order");

			if (ndlsOrders.Count > 0)
			{
				sb.Append(ndlsOrders[0].InnerXml);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Adds one element per stored option of the field, named like MakeSelectNode's elements so
		/// that the variable's valueRef finds them. The rows are read through their FieldValue and
		/// Text_ columns.
		/// </summary>
		private void MakeInputOptionSelectNode(XmlDocument doc,DataRow dr,XmlElement parentElem)
		{
			TableFactory tableFactory = new TableFactory();

			string valueRef = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();

			//返回文本内容和字段值
			DataTable dtData = tableFactory.GetOptions(new Guid(dr["id"].ToString()));

			for (int i = 0; i < dtData.Rows.Count; i++)
			{
				XmlElement xv=doc.CreateElement(valueRef);

				xv.SetAttribute("value",dtData.Rows[i]["FieldValue"].ToString());
				xv.SetAttribute("text",dtData.Rows[i]["Text_"].ToString());

				parentElem.AppendChild(xv);
			}
		}
		#endregion
	}
}
