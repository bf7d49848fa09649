/*
 * Builds an in-memory report definition for HR target statistics. GetXmlDoc creates a ReportList
 * root holding one Report element and fills its Project section from the list returned by
 * Target.List(). MakeProjectElement asks MakeProjectVariable for each target's Variable elements
 * and appends them in that order, so column order follows the target list. Every element is
 * created from the one XmlDocument passed down the calls, because XmlDocument's AppendChild
 * rejects a node created by another document. Localized labels come from HRResource at build time,
 * so the output depends on the current culture.
 */
using System.Collections;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// TargetXmlDoc 的摘要说明。
	/// </summary>
	public class TargetXmlDoc
	{
		/// <summary>
		/// Holds no state; each GetXmlDoc call builds and returns a new document.
		/// </summary>
		public TargetXmlDoc()
		{		}

		/// <summary>
		/// Builds the group staffing report definition: name, localized comment, empty Condition
		/// and Sort, one Project variable per target, advanced page URL, and the v_Report_HRIndex
		/// source view.
		/// </summary>
		public XmlDocument GetXmlDoc(string reportName)
		{
			XmlDocument xmlDoc = new XmlDocument();
			
			// The Report element built below is attached to this root only after all its children
			// are in place.
			xmlDoc.LoadXml("<ReportList></ReportList>");
			
			/// Report节点
			XmlElement elmReport = xmlDoc.CreateElement("Report");		
			// Records the culture the localized labels were resolved in.
			elmReport.SetAttribute("currentInfo",HRResource.GetCultureInfo().Name);
			
			/// 名称节点
			XmlElement elm = xmlDoc.CreateElement("Name");
			elm.AppendChild(xmlDoc.CreateTextNode(reportName));
			elmReport.AppendChild(elm);
				
			/// 注释
			elm = xmlDoc.CreateElement("Comment");
			elm.AppendChild(xmlDoc.CreateTextNode(
                HRResource.GetResource("集团人力资源指标统计报表", "009004027389")));            
			elmReport.AppendChild(elm);
			
			// The target list is read once here and passed to each section builder.
			ArrayList targetDefList= Target.List();
			
			/// 条件
			elmReport.AppendChild(MakeConditionElement(targetDefList,xmlDoc,reportName));

			/// 排序
			elmReport.AppendChild(MakeSortElement(targetDefList,xmlDoc,reportName));

			/// 统计节点
			elmReport.AppendChild(MakeProjectElement(targetDefList,xmlDoc,reportName));

			/// 高级模式
			elm = xmlDoc.CreateElement("HighLevel");
			XmlElement url = xmlDoc.CreateElement("Url");
			url.AppendChild(xmlDoc.CreateTextNode("../Report/GroupHRStatAdv.aspx"));
			elm.AppendChild(url);
			elmReport.AppendChild(elm);

			/// 自定义表
			elm = xmlDoc.CreateElement("StatisticMode");
			// The StatisticMode Url gets no text node, so it serializes as an empty element.
			url = xmlDoc.CreateElement("Url");
			elm.AppendChild(url);
			elmReport.AppendChild(elm);

			/// 数据表来源
			elm = xmlDoc.CreateElement("From");
			System.Xml.XmlElement fromTable = xmlDoc.CreateElement("FromTable");
			// Every Variable's table attribute names this same view, so the two must change
			// together.
			fromTable.AppendChild(xmlDoc.CreateTextNode("v_Report_HRIndex"));
			elm.AppendChild(fromTable);  
			elmReport.AppendChild(elm);

			xmlDoc.DocumentElement.AppendChild(elmReport);
			return xmlDoc;
		}

		private XmlElement MakeConditionElement(ArrayList fields,XmlDocument doc,string reportName)
		{
			// The element is created by doc but not attached; GetXmlDoc appends it to Report.
			XmlElement element = doc.CreateElement("Condition");
			return element;
		}
		private XmlElement MakeSortElement(ArrayList fields,XmlDocument doc,string reportName)
		{
			XmlElement element = doc.CreateElement("Sort");
			return element;
		}

		/// <summary>
		/// Project variables keep the order of Target.List(), and each target adds one or three
		/// elements.
		/// </summary>
		private XmlElement MakeProjectElement(ArrayList fields,XmlDocument doc,string reportName)
		{
			XmlElement element = doc.CreateElement("Project");
			
			// foreach casts each entry to Target, so any other object type in the list throws
			// InvalidCastException.
			foreach (Target te in fields)
			{
				ArrayList _items = MakeProjectVariable(doc,te);
				for(int i=0;i<_items.Count;i++)
				{
					// This cast relies on MakeProjectVariable adding only XmlElement objects to
					// its list.
					element.AppendChild((System.Xml.XmlElement)_items[i]);
				}              
			}
			return element;
		}

		/// <summary>
		/// Field format is "&lt;Target_ID&gt;#&lt;split&gt;#&lt;label&gt;". Split -1 means an
		/// unsplit target; 0, 1 and 2 mean total, established and non-established.
		/// </summary>
		private ArrayList MakeProjectVariable(XmlDocument doc,Target target)
		{
			ArrayList xmlElementList = new ArrayList();
			
			// Only targets with NeedInPositionType 0 get a single column; any other value gets
			// three.
			if( target.NeedInPositionType == 0 )
			{
				XmlElement element = doc.CreateElement("Variable");
				element.SetAttribute("table","v_Report_HRIndex");
				// Example: a target with ID g and name N becomes field "g#-1#N" with fieldName
				// "N"; in every Variable the text after the second # equals fieldName.
				element.SetAttribute("field", target.Target_ID.ToString() + "#-1#" +
					target.Name);
				element.SetAttribute("fieldName",target.Name);
				// refTable, refField and showField are written as empty strings for unsplit and
				// split variables alike.
				element.SetAttribute("refTable","");
				element.SetAttribute("refField","");
				element.SetAttribute("showField","");
				element.SetAttribute("checked","true");

				xmlElementList.Add( element );
			}
			else
			{
                XmlElement totalElement = doc.CreateElement( "Variable" );
                totalElement.SetAttribute( "table", "v_Report_HRIndex" );
                // Example: if the total label resolves to L, target N gives field "g#0#N-L" and
                // fieldName "N-L".
                totalElement.SetAttribute( "field", target.Target_ID.ToString() + "#0#" +
                    target.Name + "-" + HRResource.GetResource("全部", "009004027391"));
                totalElement.SetAttribute( "fieldName", target.Name + "-" + HRResource.GetResource("全部", "009004027391"));
                totalElement.SetAttribute( "refTable", "" );
                totalElement.SetAttribute( "refField", "" );
                totalElement.SetAttribute( "showField", "" );
                // Only the total column starts checked; the established and non-established
                // columns start unchecked.
                totalElement.SetAttribute( "checked", "true" );
				xmlElementList.Add( totalElement );

                // Same shape as the total column, with split code 1 and its own resource label.
                XmlElement establishedElement = doc.CreateElement( "Variable" );
                establishedElement.SetAttribute( "table", "v_Report_HRIndex" );
                establishedElement.SetAttribute( "field", target.Target_ID.ToString() + "#1#" +
                    target.Name + "-" + HRResource.GetResource("在编", "009004027392"));
                establishedElement.SetAttribute( "fieldName", target.Name + "-" + HRResource.GetResource("在编", "009004027392"));
                establishedElement.SetAttribute( "refTable", "" );
                establishedElement.SetAttribute( "refField", "" );
                establishedElement.SetAttribute( "showField", "" );
                establishedElement.SetAttribute( "checked", "false" );
				xmlElementList.Add( establishedElement );

                // The three split elements are added in total, established, non-established order,
                // and MakeProjectElement keeps that order.
                XmlElement nonEstablishedElement = doc.CreateElement( "Variable" );
                nonEstablishedElement.SetAttribute( "table", "v_Report_HRIndex" );
                nonEstablishedElement.SetAttribute( "field", target.Target_ID.ToString() + "#2#" +
                    target.Name + "-" + HRResource.GetResource("不在编", "009004027337"));
                nonEstablishedElement.SetAttribute( "fieldName", target.Name + "-" + HRResource.GetResource("不在编", "009004027337"));
                nonEstablishedElement.SetAttribute( "refTable", "" );
                nonEstablishedElement.SetAttribute( "refField", "" );
                nonEstablishedElement.SetAttribute( "showField", "" );
                nonEstablishedElement.SetAttribute( "checked", "false" );
				xmlElementList.Add( nonEstablishedElement );
			}
		
			// Neither branch attaches its elements; the caller appends each one under Project.
			return xmlElementList;
		}
		

	}
}
