/*
 * Builds an in-memory XML report definition for a personal-fund query. GetXmlDoc creates a
 * ReportList root holding one Report element, tags it with the current culture name, and then
 * appends the name, comment, condition, sort, project, upper-level link, statistic mode and source
 * view children in a fixed order. The condition and sort helpers return empty elements.
 * MakeProjectElement fills a Project element with the three Variable elements that
 * MakeProjectVariable builds for the year, period and count columns. Every node is created by the
 * same XmlDocument, which is required because a node can only be appended inside the document that
 * created it.
 */
using System.Xml;
using System.Collections;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class PersonalFundXmlDoc
    {
        public PersonalFundXmlDoc()
        {
        }
        /// <summary>
        /// 获得报表XML结构
        /// </summary>
        public XmlDocument GetXmlDoc(string reportName, string userAccount)
        {
            XmlDocument xmlDoc = new XmlDocument();            
            // Loading a literal empty ReportList gives the document the root element that
            // DocumentElement depends on when the Report is attached at the end.
            xmlDoc.LoadXml("<ReportList></ReportList>");
            
            // The Report element is filled completely before it is attached to the root, so each
            // call produces exactly one Report under ReportList.
            XmlElement xe = xmlDoc.CreateElement("Report");
            //当前线程CurrentCulture
            xe.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            //报表定义
            XmlElement name = xmlDoc.CreateElement("Name");
            name.AppendChild(xmlDoc.CreateTextNode(reportName));
            xe.AppendChild(name);

            //报表说明
            name = xmlDoc.CreateElement("Comment");
            // The comment text is the fixed resource from HRResource.GetResource and does not
            // depend on reportName.
            name.AppendChild(xmlDoc.CreateTextNode(HRResource.GetResource("个人基金查询","009004027333")));
            xe.AppendChild(name);

            //报表定义_条件
            xe.AppendChild(MakeConditionElement(xmlDoc, reportName));
            //报表定义_排序
            xe.AppendChild(MakeSortElement(xmlDoc, reportName));
            //报表定义_项目列表
            xe.AppendChild(MakeProjectElement(xmlDoc, reportName));
            //报表定义_向上级查询
            name = xmlDoc.CreateElement("HighLevel");
            // The upper-level link holds a fixed relative page address with tabPageType=1 as its
            // only Url.
            XmlElement url = xmlDoc.CreateElement("Url");
            url.AppendChild(xmlDoc.CreateTextNode("../HrPay/PersonalPayHistoryInfoQuery.aspx?tabPageType=1"));
            name.AppendChild(url);
            xe.AppendChild(name);
            
            //报表定义_统计方式
            name = xmlDoc.CreateElement("StatisticMode");
            // The Url variable is reused here, so StatisticMode gets a new Url element that is
            // left empty.
            url = xmlDoc.CreateElement("Url");
            name.AppendChild(url);
            xe.AppendChild(name);
            
            //From
            name = xmlDoc.CreateElement("From");
            XmlElement fromTable = xmlDoc.CreateElement("FromTable");
            // The report always reads from the v_Report_HRIndex view, whatever reportName is.
            fromTable.AppendChild(xmlDoc.CreateTextNode("v_Report_HRIndex"));
            name.AppendChild(fromTable);
            
            xe.AppendChild(name);
            xmlDoc.DocumentElement.AppendChild(xe);
            
            return xmlDoc;
        }
      
        /// <summary>
        /// 创建条件区域
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="reportName">报表名</param>
        private XmlElement MakeConditionElement(XmlDocument doc, string reportName)
        {

            XmlElement condition = doc.CreateElement("Condition");
            
            return condition;
        }
        
        /// <summary>
        /// 创建排序区
        /// </summary>
        private XmlElement MakeSortElement(System.Xml.XmlDocument doc, string reportName)
        {
            System.Xml.XmlElement sort = doc.CreateElement("Sort");
            return sort;
        }
        /// <summary>
        /// 报表定义_项目列表
        /// </summary>
        private XmlElement MakeProjectElement(XmlDocument doc, string reportName)
        {
            System.Xml.XmlElement xeProject = doc.CreateElement("Project");

            // The returned elements were created by doc and are not yet attached, so appending
            // them here is valid and keeps their order: FYear, FPeriod, then FPutNO.
            ArrayList al = MakeProjectVariable(doc);

            for (int i = 0; i < al.Count; i++)
            {
                // The cast is needed because ArrayList stores object.
                xeProject.AppendChild((XmlElement)al[i]);
            }

            return xeProject;
        }
        /// <summary>
        /// 查询结果变量(与存储过程对应)
        /// </summary>
        private ArrayList MakeProjectVariable(XmlDocument doc)
        {
            ArrayList al = new ArrayList();

            // Each Variable gets the same seven attributes: an empty table, the column field, a
            // localized fieldName, three empty ref attributes, and checked set to true so that the
            // column starts out selected.
            System.Xml.XmlElement xeVarible = doc.CreateElement("Variable");
            xeVarible.SetAttribute("table", "");
            xeVarible.SetAttribute("field", "FYear");
            xeVarible.SetAttribute("fieldName", HRResource.GetResource("年度","009004026999"));
            xeVarible.SetAttribute("refTable", string.Empty);
            xeVarible.SetAttribute("refField", string.Empty);
            xeVarible.SetAttribute("showField", string.Empty);            
            xeVarible.SetAttribute("checked", "true");
            al.Add(xeVarible);

            xeVarible = doc.CreateElement("Variable");
            xeVarible.SetAttribute("table", "");
            xeVarible.SetAttribute("field", "FPeriod");
            xeVarible.SetAttribute("fieldName", HRResource.GetResource("期间","009004027020"));
            xeVarible.SetAttribute("refTable", string.Empty);
            xeVarible.SetAttribute("refField", string.Empty);
            xeVarible.SetAttribute("showField", string.Empty);
            xeVarible.SetAttribute("checked", "true");
            al.Add(xeVarible);


            xeVarible = doc.CreateElement("Variable");
            xeVarible.SetAttribute("table", "");
            xeVarible.SetAttribute("field", "FPutNO");
            xeVarible.SetAttribute("fieldName", HRResource.GetResource("次数", "009004027334"));
            xeVarible.SetAttribute("refTable", string.Empty);
            xeVarible.SetAttribute("refField", string.Empty);
            xeVarible.SetAttribute("showField", string.Empty);
            xeVarible.SetAttribute("checked", "true");
            al.Add(xeVarible);

            // The list always holds exactly three detached elements, and the caller is responsible
            // for placing them in the tree.
            return al;
        }
    }
}
