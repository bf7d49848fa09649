/*
 * Builds the XML that describes the employee contract batch-assignment screen: a ReportList
 * holding one Report with the current culture name, a fixed name, a localized comment and a
 * Condition element. GetEmployeeContractCalCulatorXmlDoc calls MakeConditionElement, which joins
 * fixed Variable definitions to the option lists from GetVariableValue; that method reads
 * categories and contracts from the database and appends GetVariableString's organization tree
 * element. Each Variable's valueRef names the option tag (Select_ContractCategory or
 * Select_Contract) that supplies its choices, and valueRelatedField ties contract options to the
 * chosen category.
 */
using System;
using System.Xml;
using System.Data;
using System.Text;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 创建员工合同赋值界面Xml 的条件
    /// </summary>
    public class EmployeeContractCalCulatorXmlDoc
    {
        public EmployeeContractCalCulatorXmlDoc()
        {

        }
        /// <summary>
        /// 获得员工合同赋值的XmlDoc
        /// </summary>
        public XmlDocument GetEmployeeContractCalCulatorXmlDoc()
        {

            XmlDocument xmlDoc = new XmlDocument();

            string xmlData = @"<ReportList></ReportList>";

            // Loading an empty ReportList gives the document element that the finished Report is
            // appended to at the end.
            xmlDoc.LoadXml(xmlData);

            //创建根节点
            XmlElement root = xmlDoc.CreateElement("Report");

            // Records the current culture name as currentInfo; the Comment text and the showName
            // captions are resolved through the same HRResource lookup.
            root.SetAttribute("currentInfo", Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name);

            //更新报表对象时必需：名称和备注
            //名称
            XmlElement node = xmlDoc.CreateElement("Name");
            // Name is a fixed literal and is not localized; only the Comment text goes through the
            // resource lookup.
            node.AppendChild(xmlDoc.CreateTextNode("EmployeeIndueCalculator"));
            root.AppendChild(node);
            //备注
            node = xmlDoc.CreateElement("Comment");
            node.AppendChild(xmlDoc.CreateTextNode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工合同批赋值", "009004027288")));
            root.AppendChild(node);

            //加入条件项
            root.AppendChild(this.MakeConditionElement(xmlDoc));

            // Report is attached only after all of its children are built, so the result is
            // ReportList with a single Report child.
            xmlDoc.DocumentElement.AppendChild(root);

            return xmlDoc;
        }

        /// <summary>
        /// 创建条件
        /// </summary>
        private XmlElement MakeConditionElement(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("Condition");
            // Seven Variable definitions on HM_Em_Contracts: category and contract are select
            // lists, the four date fields use datetime display, and Remarks is nText with field
            // Remarks but fieldName Remark. The contract Variable's valueRelatedField is
            // ContractCategory, which pairs it with the RelateFieldValue carried by each
            // Select_Contract option.
            string _conditionXmlStr = @"
			<Variable table=""HM_Em_Contracts"" field=""ContractCategory"" fieldName=""ContractCategory"" showName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同类别", "009004027289") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_ContractCategory"" valueRelatedField=""""></Variable>			
			<Variable table=""HM_Em_Contracts"" field=""contract"" fieldName=""contract"" showName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同名称", "009004027290") + @""" valueType=""string"" displayType=""select"" valueRef=""Select_Contract"" valueRelatedField=""ContractCategory""></Variable>	
			<Variable table=""HM_Em_Contracts"" field=""SignatureDate_"" fieldName=""SignatureDate_"" showName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同签订日期", "009004027291") + @""" valueType=""string"" displayType=""datetime"" valueRef="""" valueRelatedField=""""></Variable>			
			<Variable table=""HM_Em_Contracts"" field=""BeginDate_"" fieldName=""BeginDate_"" showName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同生效日期", "009004027292") + @""" valueType=""string"" displayType=""datetime"" valueRef="""" valueRelatedField=""""></Variable>	
			<Variable table=""HM_Em_Contracts"" field=""EndDate_"" fieldName=""EndDate_"" showName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同到期日期", "009004027293") + @""" valueType=""string"" displayType=""datetime"" valueRef="""" valueRelatedField=""""></Variable>		
			<Variable table=""HM_Em_Contracts"" field=""Terminatedate_"" fieldName=""Terminatedate_""  showName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同终止日期", "009004027294") + @""" valueType=""string"" displayType=""datetime"" valueRef="""" valueRelatedField=""""></Variable>
			<Variable table=""HM_Em_Contracts"" field=""Remarks"" fieldName=""Remark""  showName=""" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("备注", "009004027295") + @""" valueType=""nText"" displayType="""" valueRef="""" valueRelatedField=""""></Variable>";
            string _contractConditionStr = GetVariableValue();
            // Setting InnerXml parses the joined string into child nodes, so the option elements
            // become siblings of the Variables inside Condition; text that is not well-formed
            // makes this throw an XmlException.
            node.InnerXml = _conditionXmlStr + _contractConditionStr;
            return node;
        }
        /// <summary>
        /// 获取常数字符串
        /// </summary>
        private string GetVariableValue()
        {
            // Joins each item of one item class to the contracts in that category; the LEFT JOIN
            // keeps categories with no contract, and their ContractID and ContractName come back
            // as database nulls.
            string _getContractCategorySql = @"SELECT hb.FItemID as CategoryID,hb.FName as CategoryName,ec.ContractID,ec.Name AS ContractName
							FROM HR_Base_Item hb
							LEFT JOIN hm_em_contractinfo ec on ec.CategoryID=hb.FItemID
							WHERE hb.fitemclassid='14BA6361-D49E-48DB-9468-996922AC36CB'";
            DataTable _dataTable = new DataTable();
            StringBuilder _newStr = new StringBuilder();
            StringBuilder _oldStr = new StringBuilder();
            // Fills _dataTable from the query; the out parameter replaces the empty DataTable
            // created above.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(_getContractCategorySql, out _dataTable);
            string _categoryID = string.Empty;
            string _categoryName = string.Empty;
            string _contractID = string.Empty;
            string _contractName = string.Empty;
            string _tempXml = "";
            string _variableStr = "";
            for (int i = 0; i < _dataTable.Rows.Count; i++)
            {
                // SecurityElement.Escape replaces &, <, >, quotes and apostrophes with entities,
                // because these values are formatted into attribute text that InnerXml later
                // parses.
                _categoryID = System.Security.SecurityElement.Escape(_dataTable.Rows[i]["CategoryID"].ToString());
                _categoryName = System.Security.SecurityElement.Escape(_dataTable.Rows[i]["CategoryName"].ToString());
                // A DataRow indexer returns DBNull.Value rather than null for a database null, and
                // DBNull's ToString is empty, so a category row without a contract yields an empty
                // ID and name here.
                if (_dataTable.Rows[i]["CategoryID"] != null)
                {
                    _contractID = System.Security.SecurityElement.Escape(_dataTable.Rows[i]["ContractID"].ToString());
                }
                if (_dataTable.Rows[i]["ContractName"] != null)
                {
                    _contractName = System.Security.SecurityElement.Escape(_dataTable.Rows[i]["ContractName"].ToString());
                }
                // Only rows with both a contract ID and a name produce a Select_Contract option,
                // carrying the category name and ID as related values; for example, category A
                // with contracts c1 and c2 gives two options that both point at A.
                if (_contractID.Length > 0 && _contractName.Length > 0)
                {
                    _tempXml = @"<Select_Contract Text=""{0}"" Value=""{1}"" RelateFieldText=""{2}"" RelateFieldValue=""{3}""></Select_Contract>";
                    _tempXml = string.Format(_tempXml, _contractName, _contractID, _categoryName, _categoryID);
                    _newStr.Append(_tempXml);
                }
                // The join repeats a category once per contract, so a category option is added
                // only when its escaped name is not already found in the built option text. An
                // empty name gives IndexOf 0, so no option is added for it.
                if (_oldStr.ToString().IndexOf(_categoryName) < 0)
                {
                    _tempXml = @"<Select_ContractCategory Text=""{0}"" Value=""{1}"" RelateFieldText=""{2}"" RelateFieldValue=""{3}""></Select_ContractCategory>";
                    _tempXml = string.Format(_tempXml, _categoryName, _categoryID, "", "");
                    _oldStr.Append(_tempXml);
                }
            }
            // Contract options come first, then category options, then the organization unit tree
            // element.
            _variableStr = _newStr.ToString() + _oldStr.ToString();
            _variableStr += GetVariableString();
            return _variableStr;
        }
        /// <summary>
        /// 获取部分参数字符串
        /// </summary>
        private string GetVariableString()
        {
            //通用的选择按钮
            return "<UnitTree url=\"Public/F7Select.aspx?SelectType=orgunit&amp;AllowMultiSelect=false&amp;ShowLevel=10&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7OrgUnitXML.xml\" title=\"" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元树", "009004027296") + "\" feature=\"dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes;scroll:no\"></UnitTree>";
        }
    }
}
