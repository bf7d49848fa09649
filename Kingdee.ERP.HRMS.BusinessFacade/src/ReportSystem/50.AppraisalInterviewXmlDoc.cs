/*
 * Builds the XML definition of an appraisal interview tracking report: a ReportList root holding
 * one Report element. GetXmlDoc reads the current culture name and passes it to three helpers,
 * which build the Condition, Sort and Project sections. Each helper first fills its section with
 * fixed Variable entries for "en", "zh-cht" or "zh-chs", then adds one Variable for each
 * "column;caption" string given to the constructor, so the extra fields appear in all three
 * sections in the same order. The Report also carries a name, a comment, an advanced-query page
 * URL and the source view name. Any other culture name yields sections holding only the caller's
 * fields.
 */
using System;
using System.Xml;
using System.Resources;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// 绩效面谈报表《面谈记录》
	/// </summary>
	public class AppraisalInterviewXmlDoc
	{
		/// <summary>
		/// View name written as the table attribute of every caller-supplied Variable. It matches
		/// the literal used in the fixed XML and in FromTable, so all entries point at the same
		/// view.
		/// </summary>
		private string _tableName;
		/// <summary>
		/// Each entry must have the form "column;caption". The array is stored as given and read
		/// again by every helper call, so changes made to it before GetXmlDoc runs show up in the
		/// output.
		/// </summary>
		private string[] _fieldArray;
		/// <summary>
		/// Nothing is checked here. A null array only fails later, when the first helper's foreach
		/// throws NullReferenceException inside GetXmlDoc.
		/// </summary>
		public  AppraisalInterviewXmlDoc(string[] fieldArray)
		{
			_fieldArray=fieldArray;
			_tableName="v_HR_ReportAppraisalInterviewTrack";
		}

		/// <summary>
		/// Each call builds a new document. Report children appear in this order: Name, Comment,
		/// Condition, Sort, Project, HighLevel, From.
		/// </summary>
		public XmlDocument GetXmlDoc()
		{
			// The culture name (for example "zh-CHS") is stored on Report as the currentInfo
			// attribute. Each helper lowercases it before matching, so "zh-CHS" and "zh-chs"
			// choose the same branch.
			string currentInfo=HRResource.GetCultureInfo().Name;

			XmlDocument doc=new XmlDocument();
			// Loading the root from a literal guarantees that DocumentElement is non-null when
			// Report is attached at the end.
			doc.LoadXml("<ReportList></ReportList>");
			XmlElement report=doc.CreateElement("Report");
			// The currentInfo attribute holds the culture name unchanged, not the lowercased form
			// the helpers compare against.
			report.SetAttribute("currentInfo",currentInfo);
			//名称
			XmlElement name=doc.CreateElement("Name");
			// This name is fixed for every culture. Only the captions inside the three sections
			// are localized.
			name.AppendChild(doc.CreateTextNode("AppraisalInterviewTrackReport"));
			report.AppendChild(name);	
			//说明
			XmlElement comment=doc.CreateElement("Comment");
			comment.AppendChild(doc.CreateTextNode("目标下达及面谈确认查询"));
			report.AppendChild(comment);
			//条件	
			report.AppendChild(MakeConditionElement(doc,currentInfo));		
			//排序
			report.AppendChild(MakeSortElement(doc,currentInfo));
			//字段
			report.AppendChild(MakeProjectElement(doc,currentInfo));
			//高级查询
			XmlElement highLevel=doc.CreateElement("HighLevel");
			XmlElement highLevelUrl=doc.CreateElement("Url");
			// The relative path of the advanced-query page is stored as text for whatever reads
			// the definition. Nothing in this class opens it.
			highLevelUrl.AppendChild(doc.CreateTextNode(@"../Appraisal/AppraisalInterviewTrackReport_Advance.aspx"));
			highLevel.AppendChild(highLevelUrl);
			report.AppendChild(highLevel);
			//来源
			XmlElement from=doc.CreateElement("From");
			XmlElement fromTable=doc.CreateElement("FromTable");
			// The same view name as _tableName, written out as a separate literal.
			fromTable.AppendChild(doc.CreateTextNode("v_HR_ReportAppraisalInterviewTrack"));
			from.AppendChild(fromTable);

			report.AppendChild(from);

			// Report is attached only after all its children are built, so the returned document
			// is complete.
			doc.DocumentElement.AppendChild(report);

			return doc;
		}

		/// <summary>
		/// Builds the Condition section: localized filter variables and the Select_Confirm option
		/// list, followed by one select-type Variable per caller field. An unmatched language
		/// leaves the fixed part empty.
		/// </summary>
		private XmlElement MakeConditionElement(XmlDocument doc,string language)
		{
			XmlElement condition=doc.CreateElement("Condition");
			switch(language.ToLower())
			{
				case "en":
					// InnerXml parses the literal into child nodes of condition. It starts with a
					// Variable whose attributes are all empty, then two numeric filters and two
					// Select_Confirm option elements. The Select_Confirm options are what the
					// valueRef set below refers to by name.
					condition.InnerXml=@"<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />
								<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""Total Targets"" valueType=""numeric"" displayType="""" valueRef="""">
								</Variable>
								<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""Released Targets"" valueType=""numeric"" displayType="""" valueRef="""">
								</Variable>
								<Select_Confirm value=""Confirmed"" text=""Confirmed"">
								</Select_Confirm>
								<Select_Confirm value=""Not Confirmed"" text=""Not Confirmed"">
								</Select_Confirm>";
					break;
				case "zh-cht" :
					condition.InnerXml=@"<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />
								<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""目標總數"" valueType=""numeric"" displayType="""" valueRef="""">
								</Variable>
								<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""已下達目標數"" valueType=""numeric"" displayType="""" valueRef="""">
								</Variable>
								<Select_Confirm value=""已確認"" text=""已確認"">
								</Select_Confirm>
								<Select_Confirm value=""未確認"" text=""未確認"">
								</Select_Confirm>";
					break;
				case "zh-chs" :
					condition.InnerXml=@"<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />
								<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""目标总数"" valueType=""numeric"" displayType="""" valueRef="""">
								</Variable>
								<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""已下达目标数"" valueType=""numeric"" displayType="""" valueRef="""">
								</Variable>
								<Select_Confirm value=""已确认"" text=""已确认"">
								</Select_Confirm>
								<Select_Confirm value=""未确认"" text=""未确认"">
								</Select_Confirm>";
					break;
				default :
					break;
			}
			// Runs after the switch, so caller fields always follow the fixed entries. For
			// "ColA;Caption A", Split gives ["ColA", "Caption A"], which become field="ColA" and
			// fieldName="Caption A". Parts after the second are ignored. An entry without ';'
			// makes strTemp[1] throw IndexOutOfRangeException.
			XmlElement variable=null;
			foreach(string field in _fieldArray)
			{
				string[] strTemp=field.Split(';');
				variable=doc.CreateElement("Variable");
				variable.SetAttribute("table",_tableName);
				variable.SetAttribute("field",strTemp[0]);//列
				variable.SetAttribute("fieldName",strTemp[1]);//名称
				variable.SetAttribute("valueType","string");
				variable.SetAttribute("displayType","select");
				// Links each caller field to the Select_Confirm options as a string-valued select
				// filter. For an unmatched language this element holds no such options.
				variable.SetAttribute("valueRef","Select_Confirm");
				condition.AppendChild(variable);
			}
			return condition;
		}

		/// <summary>
		/// Builds the Sort section: ten fixed columns, each ascending with statistics turned off,
		/// then the caller fields with the same settings.
		/// </summary>
		private XmlElement MakeSortElement(XmlDocument doc,string language)
		{
			XmlElement sort=doc.CreateElement("Sort");
			switch(language.ToLower())
			{
				case "en":
					// All fixed entries use sort="ASC", displayStatistic="false" and
					// statistic="false". The three language branches differ only in their
					// fieldName captions.
					sort.InnerXml=@"<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SolutionName"" fieldName=""Appraisal Scheme"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""CurrentPeriod"" fieldName=""Eval. Cycle"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgName"" fieldName=""Organization Unit"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgFullName"" fieldName=""Organization Full Unit"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""PosName"" fieldName=""Position"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EM_Name"" fieldName=""Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EmpCode"" fieldName=""Employee Code"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""Total Targets"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""IsSentDown"" fieldName=""Targe release complete"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""Released Targets"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>";
					break;
				case "zh-cht" :
					sort.InnerXml=@"<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SolutionName"" fieldName=""考核方案"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""CurrentPeriod"" fieldName=""考核週期"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgName"" fieldName=""組織單元"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgFullName"" fieldName=""組織單元全稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""PosName"" fieldName=""職位"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EM_Name"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EmpCode"" fieldName=""職員代碼"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""目標總數"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""IsSentDown"" fieldName=""目標下達是否完成"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""已下達目標數"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>";
					break;
				case "zh-chs" :
					sort.InnerXml=@"<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SolutionName"" fieldName=""考核方案"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""CurrentPeriod"" fieldName=""考核周期"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgName"" fieldName=""组织单元"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgFullName"" fieldName=""组织单元全称"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""PosName"" fieldName=""职位"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EM_Name"" fieldName=""姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EmpCode"" fieldName=""职员代码"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""目标总数"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""IsSentDown"" fieldName=""目标下达是否完成"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""已下达目标数"" sort=""ASC"" displayStatistic=""false"" statistic=""false"">
									</Variable>";
					break;
				default :
					break;
			}
            // Same parsing as in MakeConditionElement. Each "column;caption" entry adds an
            // ascending, non-statistic sort Variable after the fixed ones, and an entry without
            // ';' throws IndexOutOfRangeException.
            XmlElement variable = null;
            foreach (string field in _fieldArray)
            {
                string[] strTemp = field.Split(';');
                variable = doc.CreateElement("Variable");
                variable.SetAttribute("table", _tableName);
                variable.SetAttribute("field", strTemp[0]);//列
                variable.SetAttribute("fieldName", strTemp[1]);//名称
                variable.SetAttribute("sort", "ASC");
                variable.SetAttribute("displayStatistic", "false");
                variable.SetAttribute("statistic", "false");
                sort.AppendChild(variable);
            }
            // For an unmatched language, this section contains only the caller fields.
            return sort;
        }

		/// <summary>
		/// Builds the Project section, the list of output columns. It holds the same ten fixed
		/// columns as Sort, each marked checked="true", followed by the caller fields, which are
		/// also checked.
		/// </summary>
		private XmlElement MakeProjectElement(XmlDocument doc,string language)
		{
			XmlElement project=doc.CreateElement("Project");
			switch(language.ToLower())
			{
				case "en":
					// The whitespace between elements in the literal is parsed along with them;
					// only the Variable elements carry data.
					project.InnerXml=@"<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SolutionName"" fieldName=""Appraisal Scheme"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""CurrentPeriod"" fieldName=""Eval. Cycle"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgName"" fieldName=""Organization Unit"" checked=""true"">
									</Variable>
	                                <Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgFullName"" fieldName=""Organization Full Unit"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""PosName"" fieldName=""Position"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EM_Name"" fieldName=""Name"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EmpCode"" fieldName=""Employee Code"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""Total Targets"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""IsSentDown"" fieldName=""Targe release complete"" checked=""true"">
									</Variable>   
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""Released Targets"" checked=""true"">
									</Variable>";
					break;
				case "zh-cht" :
                    project.InnerXml = @"<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SolutionName"" fieldName=""考核方案"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""CurrentPeriod"" fieldName=""考核週期"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgName"" fieldName=""組織單元"" checked=""true"">
									</Variable>
	                                <Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgFullName"" fieldName=""組織單元全稱"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""PosName"" fieldName=""職位"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EM_Name"" fieldName=""姓名"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EmpCode"" fieldName=""職員代碼"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""目標總數"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""IsSentDown"" fieldName=""目標下達是否完成"" checked=""true"">
									</Variable>   
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""已下達目標數"" checked=""true"">
									</Variable>";
					break;
				case "zh-chs" :
                    project.InnerXml = @"<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SolutionName"" fieldName=""考核方案"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""CurrentPeriod"" fieldName=""考核周期"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgName"" fieldName=""组织单元"" checked=""true"">
									</Variable>
	                                <Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""OrgFullName"" fieldName=""组织单元全称"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""PosName"" fieldName=""职位"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EM_Name"" fieldName=""姓名"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""EmpCode"" fieldName=""职员代码"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""ObjCount"" fieldName=""目标总数"" checked=""true"">
									</Variable>
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""IsSentDown"" fieldName=""目标下达是否完成"" checked=""true"">
									</Variable>   
									<Variable table=""v_HR_ReportAppraisalInterviewTrack"" field=""SentCount"" fieldName=""已下达目标数"" checked=""true"">
									</Variable>";
					break;
				default :
					break;
			}
			// Same "column;caption" parsing as in the other two helpers, so every caller field is
			// both sortable and selected for output. An entry without ';' throws
			// IndexOutOfRangeException.
			XmlElement variable=null;
			foreach(string field in _fieldArray)
			{
				string[] strTemp=field.Split(';');
				variable=doc.CreateElement("Variable");
				variable.SetAttribute("table",_tableName);
				variable.SetAttribute("field",strTemp[0]);
				variable.SetAttribute("fieldName",strTemp[1]);
				variable.SetAttribute("checked","true");
				project.AppendChild(variable);
			}
			// The returned element still belongs to doc, so GetXmlDoc can append it directly into
			// the Report element.
			return project;

		}
	}
}
