/*
 * Builds the XML configuration of the personal pay query report: a ReportList holding one Report
 * with culture, name, localized comment, Condition, Sort, Project, HighLevel, StatisticMode and
 * From elements. GetXmlDoc loads the user's scheme items once through PAItem.GetSchemeItemData and
 * passes that table to each Make method. Condition and Sort come back empty. Project lists year,
 * period and payment count columns, then one column per scheme item, with the caption column
 * chosen by the current culture. The report reads from v_Report_HRIndex, and its advanced function
 * links to the personal pay history page.
 */
using System;
using System.Data;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 报表中心中的个人查询报表数据生成类
    /// </summary>
    public class PersonalPayXmlDoc
    {
        #region 初始化

        public PersonalPayXmlDoc()
        {

        }
        #endregion

        #region 方法
        /// <summary>
        /// 个人薪资查询报表配置
        /// </summary>
        /// <param name="reportName">报表名称</param>
        /// <param name="userAccount">用户账号</param>
        public XmlDocument GetXmlDoc(string reportName, string userAccount)
        {

            XmlDocument xmlDoc = new XmlDocument();

            string xmlData = @"<ReportList></ReportList>";

            // The empty ReportList is the document element that the finished Report is appended
            // to.
            xmlDoc.LoadXml(xmlData);

            //创建根节点
            XmlElement root = xmlDoc.CreateElement("Report");

            root.SetAttribute("currentInfo", Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name);

            //更新报表对象时必需：名称和备注
            //名称
            XmlElement node = xmlDoc.CreateElement("Name");
            // reportName goes in as a text node, so XmlDocument escapes any markup characters in
            // it when the document is written.
            node.AppendChild(xmlDoc.CreateTextNode(reportName));
            root.AppendChild(node);
            //备注
            node = xmlDoc.CreateElement("Comment");
            node.AppendChild(xmlDoc.CreateTextNode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("个人薪资查询", "009004027336")));
            root.AppendChild(node);

            // Fetched once for the user account; its rows become Project columns, and the same
            // table is passed to the Condition and Sort builders, which do not read it.
            System.Data.DataTable dtItem = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PAItem.GetSchemeItemData(userAccount);

            //加入条件项
            root.AppendChild(this.MakeConditionElement(dtItem, xmlDoc, reportName));

            //加入排序项
            root.AppendChild(this.MakeSortElement(dtItem, xmlDoc, reportName));


            //加入报表项
            root.AppendChild(this.MakeProjectElement(dtItem, xmlDoc, reportName));

            //高级功能
            node = xmlDoc.CreateElement("HighLevel");
            XmlElement nodeHighLevelUrl = xmlDoc.CreateElement("Url");
            // Relative URL of the history query page, with a fixed tabPageType of 0.
            nodeHighLevelUrl.AppendChild(xmlDoc.CreateTextNode("../HrPay/PersonalPayHistoryInfoQuery.aspx?tabPageType=0"));
            node.AppendChild(nodeHighLevelUrl);
            root.AppendChild(node);


            //加入统计方式
            node = xmlDoc.CreateElement("StatisticMode");
            XmlElement nodeStatisticsUrl = xmlDoc.CreateElement("Url");
            // StatisticMode carries only an empty Url element.
            node.AppendChild(nodeStatisticsUrl);

            root.AppendChild(node);
            node = xmlDoc.CreateElement("From");
            XmlElement fromNode = xmlDoc.CreateElement("FromTable");
            // All report columns are read from this view.
            fromNode.AppendChild(xmlDoc.CreateTextNode("v_Report_HRIndex"));
            node.AppendChild(fromNode);
            root.AppendChild(node);
            // The Report children appear in the order they were appended: Name, Comment,
            // Condition, Sort, Project, HighLevel, StatisticMode, From.
            xmlDoc.DocumentElement.AppendChild(root);

            return xmlDoc;
        }

        /// <summary>
        /// Returns an empty Condition element; the table and report name are not used.
        /// </summary>
        private XmlElement MakeConditionElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement node = doc.CreateElement("Condition");
            return node;
        }

        /// <summary>
        /// Returns an empty Sort element; its arguments are not used either.
        /// </summary>
        private XmlElement MakeSortElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement node = doc.CreateElement("Sort");
            return node;
        }

        private XmlElement MakeProjectElement(DataTable dt, XmlDocument doc, string reportName)
        {
            XmlElement node = doc.CreateElement("Project");
            //加入报表项目
            System.Collections.ArrayList alProjectVar = this.MakeProjectVariable(doc, dt);
            // The cast relies on MakeProjectVariable putting only XmlElement objects in the list.
            for (int i = 0; i < alProjectVar.Count; i++)
            {
                node.AppendChild((XmlElement)alProjectVar[i]);
            }
            return node;
        }

        private System.Collections.ArrayList MakeProjectVariable(XmlDocument doc, DataTable dt)
        {
            System.Collections.ArrayList resultAl = new System.Collections.ArrayList();
            //加入年度与期间
            System.Xml.XmlElement fYearVarElement = doc.CreateElement("Variable");
            fYearVarElement.SetAttribute("table", "");
            fYearVarElement.SetAttribute("field", "FYear");
            fYearVarElement.SetAttribute("fieldName", Kingdee.ERP.HRMS.Common.HRResource.GetResource("年度", "009004026999"));
            fYearVarElement.SetAttribute("refTable", string.Empty);
            fYearVarElement.SetAttribute("refField", string.Empty);
            fYearVarElement.SetAttribute("showField", string.Empty);
            fYearVarElement.SetAttribute("checked", "true");
            resultAl.Add(fYearVarElement);

            System.Xml.XmlElement fperiodVarElement = doc.CreateElement("Variable");
            fperiodVarElement.SetAttribute("table", "");
            fperiodVarElement.SetAttribute("field", "FPeriod");
            fperiodVarElement.SetAttribute("fieldName", Kingdee.ERP.HRMS.Common.HRResource.GetResource("期间", "009004027020"));
            fperiodVarElement.SetAttribute("refTable", string.Empty);
            fperiodVarElement.SetAttribute("refField", string.Empty);
            fperiodVarElement.SetAttribute("showField", string.Empty);
            fperiodVarElement.SetAttribute("checked", "true");
            resultAl.Add(fperiodVarElement);
            //加入发放次次数
            System.Xml.XmlElement fPutNoVarElement = doc.CreateElement("Variable");
            fPutNoVarElement.SetAttribute("table", "");
            fPutNoVarElement.SetAttribute("field", "FPutNO");
            fPutNoVarElement.SetAttribute("fieldName", Kingdee.ERP.HRMS.Common.HRResource.GetResource("次数", "009004027334"));
            fPutNoVarElement.SetAttribute("refTable", string.Empty);
            fPutNoVarElement.SetAttribute("refField", string.Empty);
            fPutNoVarElement.SetAttribute("showField", string.Empty);
            fPutNoVarElement.SetAttribute("checked", "true");
            resultAl.Add(fPutNoVarElement);

            string itemname = "";
            // Chooses the caption column of the scheme item table from the lower-cased culture
            // name: zh-chs uses FItemName, zh-cht uses FItemName_CHT, en uses FItemName_EN, and
            // any other culture falls back to FItemName.
            switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-chs":
                    itemname = "FItemName";
                    break;
                case "zh-cht":
                    itemname = "FItemName_CHT";
                    break;
                case "en":
                    itemname = "FItemName_EN";
                    break;
                default:
                    itemname = "FItemName";
                    break;
            }

            //加入方案项目及员工字段
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each scheme item row adds one column whose field is its FEmpField value and
                // whose caption comes from the chosen culture column; if either column is missing
                // from the table, the indexer throws ArgumentException.
                System.Xml.XmlElement variableElement = doc.CreateElement("Variable");
                variableElement.SetAttribute("table", "");
                variableElement.SetAttribute("field", dt.Rows[i]["FEmpField"].ToString());
                variableElement.SetAttribute("fieldName", dt.Rows[i][itemname].ToString());
                variableElement.SetAttribute("refTable", string.Empty);
                variableElement.SetAttribute("refField", string.Empty);
                variableElement.SetAttribute("showField", string.Empty);
                variableElement.SetAttribute("checked", "true");
                resultAl.Add(variableElement);
            }

            // For example, a user with two scheme items gets five columns: year, period, count,
            // then the two items in table order.
            return resultAl;
        }

        #endregion
    }
}
