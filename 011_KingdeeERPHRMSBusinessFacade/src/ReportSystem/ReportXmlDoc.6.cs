using System;
using System.Data;
using System.Xml;
using System.Web;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 生成ReportXmlDoc
    /// </summary>
    public partial class ReportXmlDoc
    {
        /// <summary>
        /// 获取表权限
        /// </summary>
        public TableRight TableRightHelper
        {
            get
            {
                // The helper is created on first use and then reused for the life of this
                // instance, bound to the employee's ID at that moment.
                if (_tableRightHelper == null)
                {
                    _tableRightHelper = new TableRight(CurrentEmployee.ID);
                }
                return _tableRightHelper;
            }
        }
        /// <summary>
        /// 获取字段权限
        /// </summary>
        public FieldRight FieldRightHelper
        {
            get
            {
                // As with TableRightHelper, this is created once per instance from the current
                // employee's ID.
                if (_fieldRightHelper == null)
                {
                    _fieldRightHelper = new FieldRight(CurrentEmployee.ID);
                }
                return _fieldRightHelper;
            }
        }
        /// <summary>
        /// 获取当前登录雇员
        /// </summary>
        public static Employee CurrentEmployee
        {
            get
            {
                DataTable dTable;
                // The account lookup uses the authenticated identity name of the current request.
                // It needs an HTTP context.
                string userName = HttpContext.Current.User.Identity.Name;
                string sql = @"SELECT B.*,A.ID AS Userid
									FROM HRMS_Users A
									Inner Join HM_Employees B On A.FEmpID = B.EM_ID
									Where A.Account = ?";
                // This runs a query on every access, because the property is static and not
                // cached. A caller that reads it several times hits the database each time.
                DbUtils.RunSelectCommand(sql, out dTable, DbUtils.MakeNVarCharInParam("Account", userName, 50));
                if (dTable.Rows.Count > 0)
                {
                    return new Employee(dTable.Rows[0]);
                }
                else
                {
                    // An account with no linked employee yields an Employee built from Guid.Empty
                    // rather than null.
                    return new Employee(Guid.Empty);
                }
            }
        }
        #region 构建条件字段XML
        /// <summary>
        /// 构建变量XmlElement
        /// </summary>
        /// <param name="doc">条件字段XML document</param>
        /// <param name="dr">根据DataRow构造XML</param>
        /// <param name="parentElem">父节点</param>
        /// <param name="language"></param>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem,string language)
        {
            XmlElement xmlElem = doc.CreateElement("Variable");
            xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            String Name;//根据资料集选择语言版本
            // Only "en" and "zh-cht" pick a translated caption, compared in lower case. Any other
            // language, including "zh-chs", falls back to the Name column.
            switch (language.ToLower())
            {
                case "en":
                    Name = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    Name = dr["Name_CHT"].ToString();
                    break;
                default:
                    Name = dr["Name"].ToString();
                    break;
            }
            xmlElem.SetAttribute("fieldName", dr == null ? string.Empty : Name);
            if (dr == null)
            {
                xmlElem.SetAttribute("valueType", string.Empty);
            }
            else
            {
                //FieldName:int/string
                SqlDbType type = (SqlDbType)Enum.Parse(typeof(SqlDbType), dr["DataType"].ToString(), true);
                switch (type)
                {
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                        xmlElem.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        xmlElem.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NChar:
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                        // These two fields are stored as character types but are reported with
                        // valueType "Guid", not "string".
                        if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F" || dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")//身份证类型
                        {
                            xmlElem.SetAttribute("valueType", "Guid");
                            break;
                        }
                        xmlElem.SetAttribute("valueType", "string");
                        break;
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.SmallInt:
                    case SqlDbType.TinyInt:
                        xmlElem.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.UniqueIdentifier:
                        xmlElem.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.Image:
                    case SqlDbType.NText:
                    case SqlDbType.Text:
                        xmlElem.SetAttribute("valueType", "text");
                        break;
                    case SqlDbType.Bit:
                        xmlElem.SetAttribute("valueType", "bit");
                        break;
                    default:
                        xmlElem.SetAttribute("valueType", "string");
                        break;
                }
            }
            //是否启用Select
            switch (dr["ID"].ToString().ToUpper())
            {
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1"://单位职阶
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "51C8538A-A616-4DC7-B03F-581196CC619F"://所属部门
                case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B"://试用期部门
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "UnitTree");
                    break;
                case "198D6B22-77D4-4304-9997-622E254C6072"://所属岗位
                case "C360A2DF-CC20-4A33-8710-C5F798A99694"://试用期岗位
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0"://是否派遣
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "select");
                    xmlElem.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4"://国籍
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963"://健康状况
                    xmlElem.SetAttribute("displayType", "select");
                    xmlElem.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E"://婚姻状况
                    xmlElem.SetAttribute("displayType", "select");
                    xmlElem.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16"://工时类别
                    //Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE"://职务
                case "144E664C-3805-4D03-B0A1-5CB49C906727"://原职务
                    // Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1"://血型
                    // Dialog || Select
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB"://退休类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD"://离职类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1"://辞退类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79"://合同类型
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "ContractCategoryTree");
                    break;
                case "03490E78-5FF8-4C80-8A46-727AEE6979CD"://所属职位类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                case "4AC748D1-D2DB-4F02-A5C1-02536A964F23"://原职位类别
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                case "7862F3B2-77AE-4230-A6D3-5EEC9A91E205"://成本中心
                    xmlElem.SetAttribute("displayType", "dialog");
                    xmlElem.SetAttribute("valueRef", "CostCenterTree");
                    break;
                case "B3E7DC3F-8C43-43D0-A18B-EE71F04558B3"://请假类型
                    xmlElem.SetAttribute("displayType", "select");
                    // The valueRef here is built from the referenced table and field, not from
                    // TableSysName + FieldSysName as in the default branch. It must stay equal to
                    // the element name GetOptionSelectNode uses, or the select finds no options.
                    xmlElem.SetAttribute("valueRef", dr["RefTableSysName"].ToString() + dr["RefFieldSysName"].ToString());
                    // The option elements are appended to parentElem before this Variable is
                    // appended at the end of the method. In the output they therefore come before
                    // the variable that refers to them.
                    GetOptionSelectNode(doc, dr, parentElem);
                    break;
                default:
                    // Fields with no reference field get a select only when they are the singleton
                    // flag, a dropdownlist input or a bit column. Every other field ends with
                    // empty displayType and valueRef.
                    if (dr["RefFieldSysName"] == System.DBNull.Value)
                    {
                        if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                        {
                            xmlElem.SetAttribute("displayType", "select");
                            xmlElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            break;
                        }
                        //如果是输入并且不是日期，就是下拉列表 date的inputtype可能是dropdownlist不知道为什么。。
                        if (dr["inputtype"].ToString().ToLower().Trim() == "dropdownlist")
                        {
                            // A bit column entered through a dropdownlist uses the shared yes/no
                            // list rather than its own input options.
                            if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                            {
                                xmlElem.SetAttribute("displayType", "select");
                                xmlElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                break;
                            }
                            xmlElem.SetAttribute("displayType", "select");
                            // The valueRef must equal the textNode element name that
                            // MakeInputOptionSelectNode creates. For example, table "T" and field
                            // "F" give valueRef "TF" and option elements named <TF>. The same
                            // table-plus-field name is used in MakeSelectNode.
                            xmlElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            //取出自由输入选项
                            MakeInputOptionSelectNode(doc, dr, parentElem);
                            break;
                        }
                        if (dr["DataType"].ToString().ToLower().Trim() == "bit")
                        {
                            //inptype会应该dropdownlist的不知道为什么
                            xmlElem.SetAttribute("displayType", "select");
                            xmlElem.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            break;
                        }
                        xmlElem.SetAttribute("displayType", string.Empty);
                        xmlElem.SetAttribute("valueRef", string.Empty);
                    }
                    else
                    {
                        //检查数据字典对应字段名对应的RefTable是否存在代码库中
                        if (IsExistFieldInCode(dr["RefTableSysName"].ToString()))
                        {
                            xmlElem.SetAttribute("displayType", "select");
                            xmlElem.SetAttribute("valueRef", dr["TableSysName"].ToString() + dr["FieldSysName"].ToString());
                            MakeSelectNode(doc, dr, parentElem);
                        }
                        else
                        {
                            xmlElem.SetAttribute("displayType", string.Empty);
                            xmlElem.SetAttribute("valueRef", string.Empty);
                        }
                    }
                    break;
            }
            // The Variable is appended last, after any option elements added by the branches
            // above.
            parentElem.AppendChild(xmlElem);
        }
        /// <summary>
        /// 检查数据字典对应字段名对应的RefTable是否存在代码库中
        /// [附加列表：附加]结构分类成员表
        /// [字典列表：公共]-公共类别库 
        /// </summary>
        /// <param name="tableSysName"></param>
        /// <returns></returns>
        private Boolean IsExistFieldInCode(string tableSysName)
        {
            DataTable dt;
            string sql = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
														'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
            // The table name parameter is limited to 50 characters. Any match in the listed
            // categories counts, and duplicates do not change the result.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50));
            return dt.Rows.Count > 0;
        }
        /// <summary>
        /// 构建Select
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // 先取出refTable的name和value
            string textNode = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            //如果有Select节点有业务类型，将它拼入tablename
            string refTableSysName = dr["RefTableSysName"].ToString();
            if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                // A business type is passed to GetRefFieldDataTable as a suffix after "!", for
                // example "RefTbl!<type id>". When FBusinessTypeID is empty, the plain table name
                // is used.
                refTableSysName = refTableSysName + "!" + dr["FBusinessTypeID"].ToString();
            }
            // The option elements read their "ID" and "Name" columns from the returned table,
            // whatever the ref field and display field are called.
            DataTable dtOption = TableDB.GetRefFieldDataTable(refTableSysName, dr["RefDisplayFieldSysName"].ToString(), dr["RefFieldSysName"].ToString());
            for (int index = 0; index < dtOption.Rows.Count; index++)
            {
                XmlElement xmlElemOption;
                // Options are sibling elements of the Variable nodes, all under parentElem. The
                // element name is what links them to a variable's valueRef, so a field listed
                // twice appends its options twice under the same name.
                xmlElemOption = doc.CreateElement(textNode);
                xmlElemOption.SetAttribute("value", dtOption.Rows[index]["ID"].ToString());
                xmlElemOption.SetAttribute("text", dtOption.Rows[index]["Name"].ToString());
                parentElem.AppendChild(xmlElemOption);

            }
        }
        #endregion
        #region 构建排序字段XML
        /// <summary>
        /// 构建排序变量XmlElement
        /// </summary>
        /// <param name="doc">条件字段XML document</param>
        /// <param name="dr">根据DataRow构造XML</param>
        /// <param name="language"></param>
        private XmlElement MakeSortVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement xmlElem = doc.CreateElement("Variable");
            xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
            xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
            String Name;//根据资料集选择语言版本
            switch (language.ToLower())
            {
                case "en":
                    Name = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    Name = dr["Name_CHT"].ToString();
                    break;
                default:
                    Name = dr["Name"].ToString();
                    break;
            }
            xmlElem.SetAttribute("fieldName", dr == null ? string.Empty : Name);
            // Sort variables always start ascending with no statistics. The designer is left to
            // change these.
            xmlElem.SetAttribute("sort", "ASC");
            xmlElem.SetAttribute("displayStatistic", "false");            
            xmlElem.SetAttribute("statistic","false");
            return xmlElem;
        }
        #endregion
        #region 构建选择字段XML
        /// <summary>
        /// 构建选择字段XmlElement
        /// </summary>
        /// <param name="doc">条件字段XML document</param>
        /// <param name="dr">根据DataRow构造XML</param>
        /// <param name="language"></param>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement xmlElem = doc.CreateElement("Variable");
            //生效
            if (dr["FieldSysName"] != null && dr["FieldSysName"] != System.DBNull.Value && dr["FieldSysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
            {
                xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                xmlElem.SetAttribute("refTable", "HR_Base_PublicCode");
                xmlElem.SetAttribute("refField", "FEnum");
                xmlElem.SetAttribute("refTableType", "0");
                // Here the caption column is chosen from the current culture name, which is
                // matched exactly and case-sensitively. The fieldName caption below follows the
                // language argument instead, so the two can differ.
                switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name)
                {
                    case "zh-CHS":
                        xmlElem.SetAttribute("showField", "FName");
                        break;
                    case "zh-CHT":
                        xmlElem.SetAttribute("showField", "FName_CHT");
                        break;
                    case "en":
                        xmlElem.SetAttribute("showField", "FName_EN");
                        break;
                    default:
                        xmlElem.SetAttribute("showField", "FName");
                        break;
                }
                // The singleton flag is always shown through the public code table, filtered by
                // this fixed business type and its FEnum value, whatever its dictionary row says.
                xmlElem.SetAttribute("fBusinessTypeID", "36923DC7-D782-4A8E-AB5E-BB97F80D069B");
            }
            else
            {
                xmlElem.SetAttribute("table", dr == null ? string.Empty : dr["TableSysName"].ToString());
                xmlElem.SetAttribute("field", dr == null ? string.Empty : dr["FieldSysName"].ToString());
                xmlElem.SetAttribute("refTable", dr == null ? string.Empty : dr["RefTableSysName"].ToString());
                xmlElem.SetAttribute("refField", dr == null ? string.Empty : dr["RefFieldSysName"].ToString());
                xmlElem.SetAttribute("refTableType", dr == null ? string.Empty : dr["RefTableType"].ToString());
                //代码库类型 显示名字
                if (dr["RefTableSysName"].ToString().ToLower().Trim() == "hr_base_publiccode" && dr["RefDisplayFieldSysName"].ToString().ToLower().Trim() == "fname")
                {
                    switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name)
                    {
                        case "zh-CHS":
                            xmlElem.SetAttribute("showField", "FName");
                            break;
                        case "zh-CHT":
                            xmlElem.SetAttribute("showField", "FName_CHT");
                            break;
                        case "en":
                            xmlElem.SetAttribute("showField", "FName_EN");
                            break;
                        default:
                            xmlElem.SetAttribute("showField", "FName");
                            break;
                    }
                }
                else
                {
                    xmlElem.SetAttribute("showField", dr == null ? string.Empty : dr["RefDisplayFieldSysName"].ToString());
                }
                xmlElem.SetAttribute("fBusinessTypeID", dr == null ? string.Empty : dr["FBusinessTypeID"].ToString());
            }
            String Name;//根据资料集选择语言版本
            switch (language.ToLower())
            {
                case "en":
                    Name = dr["Name_En"].ToString();
                    break;
                case "zh-cht":
                    Name = dr["Name_CHT"].ToString();
                    break;
                default:
                    Name = dr["Name"].ToString();
                    break;
            }
            xmlElem.SetAttribute("fieldName", dr == null ? string.Empty : Name);
            #region 选择字段的，该字段应该自动勾选上
            // These four fields are always pre-checked in the output column list.
            switch (dr["ID"].ToString().ToUpper())
            {
                case "5C5420A1-CBC6-4263-AD63-0E801A3511A9"://雇员姓名
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0"://是否派遣
                case "8762B980-A695-4C87-8BF3-B21060D8C920"://归属代码,
                case "0314703F-843C-46F1-8887-DF363372523A":// 离职日期
                    xmlElem.SetAttribute("checked", "true");
                    break;
                default:
                    //如果是页面单视图中来   且选中菜单是本字段所在的资料集的话
                    if (System.Web.HttpContext.Current.Session["SelectedMultiTable"] != null)
                    {
                        string SelectTableId = System.Web.HttpContext.Current.Session["SelectedMultiTable"].ToString();
                        if (SelectTableId.ToUpper().Trim() == dr["TableID"].ToString().ToUpper())
                        {
                            xmlElem.SetAttribute("checked", "true");
                        }
                        else
                        {
                            xmlElem.SetAttribute("checked", "false");
                        }
                    }
                    else
                    {
                        xmlElem.SetAttribute("checked", "false");
                    }
                    break;
            }
            #endregion
            return xmlElem;
        }
        /// <summary>
        /// 构建InputOptionSelect
        /// </summary>
        /// <param name="doc">document</param>
        /// <param name="dr">数据行</param>
        /// <param name="parentElem">父节点</param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            //Option
            BusinessFacade.BaseSystem.TableFactory tableDB = new BusinessFacade.BaseSystem.TableFactory();
            string textNode = dr["TableSysName"].ToString() + dr["FieldSysName"].ToString();
            // The dictionary row's own ID selects the options, so "id" must hold a GUID string;
            // anything else makes the Guid constructor throw.
            DataTable dtOption = tableDB.GetOptions(new Guid(dr["id"].ToString()));
            for (int index = 0; index < dtOption.Rows.Count; index++)
            {
                XmlElement xmlElemOption;
                xmlElemOption = doc.CreateElement(textNode);
                // For this list, option values come from "FieldValue" and captions from "Text_".
                xmlElemOption.SetAttribute("value", dtOption.Rows[index]["FieldValue"].ToString());
                xmlElemOption.SetAttribute("text", dtOption.Rows[index]["Text_"].ToString());
                parentElem.AppendChild(xmlElemOption);
            }
        }

        /// <summary>
        /// Unlike the other option builders, this one ignores the field's own option rows and
        /// always lists the rows of GetHolidayType. Its child elements are named from
        /// RefTableSysName + RefFieldSysName, which matches the valueRef set for this field in
        /// MakeConditionVariable.
        /// </summary>
        private void GetOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            //Option
            BusinessFacade.BaseSystem.TableFactory tableDB = new BusinessFacade.BaseSystem.TableFactory();
            string textNode = dr["RefTableSysName"].ToString() + dr["RefFieldSysName"].ToString();

            DataTable dtOption = tableDB.GetHolidayType();
            for (int index = 0; index < dtOption.Rows.Count; index++)
            {
                XmlElement xmlElemOption;
                xmlElemOption = doc.CreateElement(textNode);
                // For this list, holiday type options use "FID" as the value and "FName" as the
                // text, always in the FName column whatever the language.
                xmlElemOption.SetAttribute("value", dtOption.Rows[index]["FID"].ToString());
                xmlElemOption.SetAttribute("text", dtOption.Rows[index]["FName"].ToString());
                parentElem.AppendChild(xmlElemOption);
            }
        }
        #endregion
    }
}
