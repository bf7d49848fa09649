using System.Xml;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
   public partial class SLFilterXml
    {
        public SLFilterXml()
        {

        }

        /// <summary>
        /// Builds one &lt;ReportList&gt; holding a single &lt;Report&gt; for the given type; an
        /// unknown type still yields Name and an empty HighLevel Url, with no condition fields.
        /// </summary>
        public XmlDocument GetXmlDoc(string type)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<ReportList></ReportList>");
            XmlElement element = xmlDoc.CreateElement("Report");
            // Stamps the current UI culture name so the filter page can localize labels for that
            // culture.
            element.SetAttribute("currentInfo", HRResource.GetCultureInfo().Name);

            
            XmlElement ele = xmlDoc.CreateElement("Name");
            ele.AppendChild(xmlDoc.CreateTextNode(type));
            element.AppendChild(ele);


            string url = "";
            switch (type)
            {
                case "SalaryPointGradeFilter":
                    // Several types share one condition builder; only the advanced-page address
                    // differs, so adding a type means choosing both.
                    GetSLGradeXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeSchemeAdvance.aspx";
                    break;
                case "SLDefGradeEdit":
                     // The grade editor and the grade detail report share these fields but open
                     // different advanced pages.
                     GetSLGradeEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeEditAdvance.aspx";
                     break;
                case "SLDefSalaryEdit":
                     GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeEditAdvance.aspx";
                     break;

                case "SLRptDefGradeDetail":
                    GetSLGradeEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeReportAdvance.aspx";
                    break;
                case "SLRptDefValueDetail":
                    GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeReportAdvance.aspx";
                    break;
                case "SLRptDefValueStatistic":
                    GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLGradeStatisticReportAdvance.aspx";
                    break;
                case "SLPointSTDetail":
                    GetSLPointSTDetailXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLSalaryReportAdvance.aspx";
                    break;
                case "SLSalaryDataToPA":
                    GetSLSalaryEditXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLSalaryDataToPAAdvance.aspx";
                    break;
                case "SLHistoryRpt":
                    GetSLHistoryXmlDoc(element, xmlDoc);
                    url = "../SLSystem/SLHisRptCondition.aspx";
                    break;

            }


            // HighLevel is always written, even when url stays empty, so readers can rely on the
            // element existing.
            ele = xmlDoc.CreateElement("HighLevel");
            XmlElement elem = xmlDoc.CreateElement("Url");
            elem.AppendChild(xmlDoc.CreateTextNode(url));
            ele.AppendChild(elem);
            element.AppendChild(ele);


            // Runs after HighLevel so StatisticMode and From follow it in document order.
            switch (type)
            {
                // Only the value statistic and history reports carry a StatisticMode page; other
                // types omit the element entirely.
                case "SLRptDefValueStatistic":

                    ele = xmlDoc.CreateElement("StatisticMode");
                    elem = xmlDoc.CreateElement("Url");
                    elem.AppendChild(xmlDoc.CreateTextNode("../SLSystem/SLGradeStatisticReportStatSet.aspx"));
                    ele.AppendChild(elem);
                    element.AppendChild(ele);
                    break;
                case "SLHistoryRpt":
                    ele = xmlDoc.CreateElement("StatisticMode");
                    elem = xmlDoc.CreateElement("Url");
                    elem.AppendChild(xmlDoc.CreateTextNode("../SLSystem/SLHisRptAdvance.aspx"));
                    ele.AppendChild(elem);
                    element.AppendChild(ele);

                    // The history report alone names its source table here.
                    ele = xmlDoc.CreateElement("From");
                    XmlElement elemFromTable = xmlDoc.CreateElement("FromTable");
                    elemFromTable.AppendChild(xmlDoc.CreateTextNode("HR_PL_SalaryLayout_DefProp"));
                    ele.AppendChild(elemFromTable);
                    element.AppendChild(ele);
                   
                    break;
            }



            // The Report element is attached last, after all children are built, as the single
            // child of ReportList.
            xmlDoc.DocumentElement.AppendChild(element);
            return xmlDoc;
        }


    }
}
