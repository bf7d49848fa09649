/*
 * Builds the XML condition document for a batch-assignment screen by handing the work to a
 * separate builder class. GetXmlDoc picks a builder from a key that is matched without regard to
 * case. It knows only the employee contract key and returns null for any other non-empty key. The
 * employee property builder is reached through its own public method, which takes a position ID
 * instead of a key.
 */
using System;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 生成员工业务条件
    /// </summary>
    public class CalculatorXmlDoc
    {
        public CalculatorXmlDoc()
        { }
        public XmlDocument GetXmlDoc(string type)
        {
            // A null or empty type raises ArgumentNullException before ToLower is called on it.
            if (type == null || type == "")
            {
                throw new ArgumentNullException();
            }

            XmlDocument xmlDoc = null;
            switch (type.ToLower())
            {
                case "employeecontractcalculator"://员工合同指定
                    {
                        xmlDoc = this.GetEmployeeContractCalCulatorXmlDoc();
                        break;
                    }
            }
            return xmlDoc;
        }

        /// <summary>
        /// 员工属性批赋值，应用的Public文件夹下
        /// </summary>
        public XmlDocument GetEmployeeIndueCalculatorXmlDoc(Guid positionID)
        {
            EmployeeIndueCalculatorXmlDoc xmlDoc = new EmployeeIndueCalculatorXmlDoc();
            return xmlDoc.GetEmployeeIndueCalculatorXmlDoc(positionID);
        }

        /// <summary>
        /// 员工合同批赋值，应用的Public文件夹下
        /// </summary>
        private XmlDocument GetEmployeeContractCalCulatorXmlDoc()
        {
            EmployeeContractCalCulatorXmlDoc xmlDoc = new EmployeeContractCalCulatorXmlDoc();
            return xmlDoc.GetEmployeeContractCalCulatorXmlDoc();
        }
    }
}
