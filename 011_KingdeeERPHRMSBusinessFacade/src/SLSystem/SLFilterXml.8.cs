using System;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Cache;
using Kingdee.ERP.HRMS.Common.CommonEntity;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Performance;
using Kingdee.ERP.HRMS.ReportSystems.Report.ParameterControl;
using Kingdee.ERP.HRMS.Web.Utils;
namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    public partial class SLFilterXml
    {
        #region "private Methods"

        /// <summary>
        /// Appends one Variable element describing a salary-layout property to parentElem, setting
        /// its value type from FDataType and its input style and lookup source from the row ID or
        /// its reference columns. Dropdown and code-table fields also append their option nodes to
        /// parentElem.
        /// </summary>
        private void MakeConditionVariable(XmlDocument doc, DataRow dr, XmlElement parentElem, string language)
        {
            XmlElement elmVariable = doc.CreateElement("Variable");
            elmVariable.SetAttribute("table", "hr_pl_salarylayout_defprop");
            // The field reference takes the form "[table!field]", for example "[T!F]" when
            // FSqlTableName is T and FSqlFieldName is F.
            elmVariable.SetAttribute("field", "[" + dr["FSqlTableName"] + "!" + dr["FSqlFieldName"] + "]");

            string fieldName = dr["FieldName"].ToString();
            // For this one property ID the display name comes from a resource string instead of
            // the FieldName column.
            if (dr["ID"].ToString().ToUpper() == "9AB0E5C7-3DD6-4BBB-BE47-619049BD14DC")
            {
                fieldName = HRResource.GetResource("组织单元名称", "009004027101");
            }
            elmVariable.SetAttribute("fieldName", HRResource.GetResource("属性", "009004027098") + "." + fieldName);

            // This null check comes after dr has already been indexed, so a null row throws before
            // it is reached.
            if (dr == null)
            {
                elmVariable.SetAttribute("valueType", string.Empty);
            }
            else
            {
                // FDataType must be the name of an SqlDbType member, matched case-insensitively.
                // Any other text makes Enum.Parse throw.
                SqlDbType dt = (SqlDbType)Enum.Parse(typeof(SqlDbType), dr["FDataType"].ToString(), true);
                switch (dt)
                {
                    case SqlDbType.SmallDateTime:
                    case SqlDbType.DateTime:
                        elmVariable.SetAttribute("valueType", "datetime");
                        break;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                        elmVariable.SetAttribute("valueType", "numeric");
                        break;
                    case SqlDbType.NVarChar:
                    case SqlDbType.NChar:
                    case SqlDbType.VarChar:
                    case SqlDbType.Char:
                        // These two IDs are stored as character columns but are still filtered as
                        // Guid values.
                        if (dr["ID"].ToString().ToUpper() == "7E66B2E5-9E7D-46BD-A843-4DE70344F31F" || dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")
                        {
                            elmVariable.SetAttribute("valueType", "Guid");

                        }
                        else
                        {
                            elmVariable.SetAttribute("valueType", "string");
                        }
                        break;
                    case SqlDbType.SmallInt:
                    case SqlDbType.BigInt:
                    case SqlDbType.Int:
                    case SqlDbType.TinyInt:
                        elmVariable.SetAttribute("valueType", "int");
                        break;
                    case SqlDbType.UniqueIdentifier:
                        elmVariable.SetAttribute("valueType", "Guid");
                        break;
                    case SqlDbType.Image:
                    case SqlDbType.Text:
                    case SqlDbType.NText:
                        elmVariable.SetAttribute("valueType", "text");
                        break;
                    // Types not listed here, including bit, fall back to "string".
                    default:
                        elmVariable.SetAttribute("valueType", "string");
                        break;
                }

            }

            //组织单元，职务。
            switch (dr["ID"].ToString().ToUpper())
            {
                case "FD7AEB9F-4DE0-4045-A4AD-98E13A29D7A1":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "UnitLevelTree");
                    break;
                case "8B27D948-C2EC-41CD-86EE-2B01FF91F97B":
                    //组织单元。
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "UnitTree");
                    break;
                case "6B6F276F-27AC-45B5-9EF3-2F2382CA449C":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "PositionTree");
                    break;
                case "9AB0E5C7-3DD6-4BBB-BE47-619049BD14DC":
                    //组织单元名称
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "UnitTree");
                    break;
                case "7C48C65C-6AE5-4A58-8F7C-A1971FE8B7AB":
                    //职等类别。
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "GradeTree");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    elmVariable.SetAttribute("displayType", "select");
                    elmVariable.SetAttribute("valueRef", "Select_SendDown");
                    break;
                case "3E40DFE1-D3C0-4AD7-9EC5-BB9991539FA4":
                    //民族。
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "NationTree");
                    break;
                case "AB66419F-A4B9-4D2E-8EEC-5495027FC963":
                    elmVariable.SetAttribute("displayType", "select");
                    elmVariable.SetAttribute("valueRef", "Select_Health");
                    break;
                case "7598AFFF-373F-419F-91F0-59066549AE7E":
                    elmVariable.SetAttribute("displayType", "select");
                    elmVariable.SetAttribute("valueRef", "Select_MarridStatus");
                    break;
                case "46AADBBE-A802-481F-8CBA-9230D4C64F16":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "WorkTypeTree");
                    break;
                case "B211F665-041D-4FB7-8ADE-4EB41FA85FDE":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "JobTree");
                    break;
                case "CEAEF173-1AB4-4AD1-A811-B6B41B2155A1":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "BloodTypeTree");
                    break;
                case "E840944C-3EAB-4425-B767-205C2A4224AB":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "RetireTypeTree");
                    break;
                case "41CDD287-4E5A-4B49-8582-718A3521C6FD":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "DimissionTypeTree");
                    break;
                case "DB25852B-6866-447C-965A-FF6CB22C1DC1":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "FireTypeTree");
                    break;
                case "ECABC9C6-AB1B-4B7D-815F-46B2B4246C79":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "ContractCategoryTree");
                    break;
                case "03490E78-5FF8-4C80-8A46-727AEE6979CD":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                //职位级别属性比较特殊。先加载职务类型，在加载职位级别。
                case "4AC748D1-D2DB-4F02-A5C1-02536A964F23":
                    elmVariable.SetAttribute("displayType", "dialog");
                    elmVariable.SetAttribute("valueRef", "PositionTypeTree");
                    break;
                default:
                    { //字段描述与基础数据关联不上。
                        string sTreeName = String.Empty;
                        // With no reference field, only the isdefaultsingletonvalue column or a
                        // dropdown input gets a select list. Every other field is left with an
                        // empty display type and lookup.
                        if (dr["FRefSqlFieldName"] == System.DBNull.Value)
                        {
                            if (dr["FSqlFieldName"] != null && dr["FSqlFieldName"] != System.DBNull.Value && dr["FSqlFieldName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
                            {
                                elmVariable.SetAttribute("displayType", "select");
                                elmVariable.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                            }
                            else
                            {
                                if (dr["FInputType"].ToString().ToLower().Trim() == "dropdownlist")
                                {
                                    // A dropdown over a bit column reuses the shared yes/no list
                                    // and does not build its own option node.
                                    if (dr["FDataType"].ToString().ToLower().Trim() == "bit")
                                    {
                                        elmVariable.SetAttribute("displayType", "select");
                                        elmVariable.SetAttribute("valueRef", "Select_IsDefaultSingletonValue");
                                    }
                                    else
                                    {
                                        elmVariable.SetAttribute("displayType", "select");
                                        // The lookup name is the table name joined directly to the
                                        // field name. It must match the name used by the node that
                                        // MakeInputOptionSelectNode builds.
                                        elmVariable.SetAttribute("valueRef", dr["FSqlTableName"].ToString() + dr["FSqlFieldName"].ToString());
                                        //枚举（单下拉）属性过滤。
                                        MakeInputOptionSelectNode(doc, dr, parentElem);
                                    }
                                }
                                else
                                {
                                    elmVariable.SetAttribute("displayType", String.Empty);
                                    elmVariable.SetAttribute("valueRef", String.Empty);
                                }
                            }
                        }
                        else
                        {
                            //Check all the field in the string.
                            if (IsExistFieldInCode(dr["FRefSqlTableName"].ToString()))
                            {
                                elmVariable.SetAttribute("displayType", "select");
                                elmVariable.SetAttribute("valueRef", dr["FSqlTableName"].ToString() + dr["FSqlFieldName"].ToString());
                                MakeSelectNode(doc, dr, parentElem);
                            }
                            else
                            {
                                //还不是代码， 检查是否定义了固定树类型, 得使用资源文件定义。

                                if (IsFixedF7Type(dr["FRefSqlTableName"].ToString(), out sTreeName) && dr["FRefSqlFieldName"].ToString().ToLower() == "id")
                                {
                                    elmVariable.SetAttribute("displayType", "dialog");
                                    elmVariable.SetAttribute("valueRef", sTreeName);
                                }
                                else
                                {
                                    elmVariable.SetAttribute("displayType", String.Empty);
                                    elmVariable.SetAttribute("valueRef", String.Empty);
                                }
                            }
                        }
                        break;
                    }
            }
            // The element is appended last, after any option nodes, so those nodes come before it
            // in parentElem.
            parentElem.AppendChild(elmVariable);
        }

        /// <summary>
        /// Builds a selectable Variable element for the salary-layout filter and returns it without
        /// appending it. The four IDs below start out checked.
        /// </summary>
        private XmlElement MakeProjectVariable(XmlDocument doc, DataRow dr, string language)
        {
            XmlElement elmVariable = doc.CreateElement("Variable");

            //处理如果字段没有F7类型，而是基础数据的情况
            if (dr["FSqlFieldName"] != null && dr["FSqlFieldName"] != System.DBNull.Value && dr["FSqlFieldName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
            {
                elmVariable.SetAttribute("table", "hr_pl_salarylayout_defprop");
                elmVariable.SetAttribute("field", "[" + dr["FSqlTableName"] + "!" + dr["FSqlFieldName"] + "]");
                elmVariable.SetAttribute("refTable", "HR_Base_PublicCode");
                elmVariable.SetAttribute("refField", "FEnum");
                elmVariable.SetAttribute("refTableType", "0");
                // The display column follows the current UI culture. Any culture other than zh-CHT
                // or en reads the simplified-Chinese FName column.
                switch (HRResource.GetCultureInfo().Name)
                {
                    case "zh-CHS":
                        elmVariable.SetAttribute("showField", "FName");
                        break;
                    case "zh-CHT":
                        elmVariable.SetAttribute("showField", "FName_CHT");
                        break;
                    case "en":
                        elmVariable.SetAttribute("showField", "FName_EN");
                        break;
                    default:
                        elmVariable.SetAttribute("showField", "FName");
                        break;
                }

                elmVariable.SetAttribute("fBusinessTypeID", "36923DC7-D782-4A8E-AB5E-BB97F80D069B");
            }
            else
            {
                elmVariable.SetAttribute("table", "hr_pl_salarylayout_defprop");
                elmVariable.SetAttribute("field", "[" + dr["FSqlTableName"] + "!" + dr["FSqlFieldName"] + "]");
                elmVariable.SetAttribute("refTable", dr["FRefSqlTableName"].ToString());
                elmVariable.SetAttribute("refField", dr["FRefSqlFieldName"].ToString());
                // refTableType is "2" only for the exact value "multipale". Anything else,
                // including an empty value, gives "1".
                elmVariable.SetAttribute("refTableType", dr["FrefTableType"].ToString() == "multipale" ? "2" : "1");
                // The culture-specific name columns are used only when the public code table's
                // FName column is the one shown.
                if (dr["FRefSqlTableName"].ToString().ToLower().Trim() == "hr_base_publiccode" && dr["FRefShowSqlFieldName"].ToString().ToLower().Trim() == "fname")
                {
                    switch (HRResource.GetCultureInfo().Name)
                    {
                        case "zh-CHS":
                            elmVariable.SetAttribute("showField", "FName");
                            break;
                        case "zh-CHT":
                            elmVariable.SetAttribute("showField", "FName_CHT");
                            break;
                        case "en":
                            elmVariable.SetAttribute("showField", "FName_EN");
                            break;
                        default:
                            elmVariable.SetAttribute("showField", "FName");
                            break;
                    }
                }
                else
                {
                    elmVariable.SetAttribute("showField", dr["FRefShowSqlFieldName"].ToString());
                }
                elmVariable.SetAttribute("fBusinessTypeID", dr["FBusinessTypeID"].ToString());
            }
            string fieldName = dr["FieldName"].ToString();
            elmVariable.SetAttribute("fieldName", HRResource.GetResource("属性", "009004027098") + "." + fieldName);
            switch (dr["ID"].ToString().ToUpper())
            {
                case "5C5420A1-CBC6-4263-AD63-0E801A3511A9":
                    elmVariable.SetAttribute("checked", "true");
                    break;
                case "9AF80184-3E19-4A05-AF69-37802AA6ADF0":
                    //是否下派
                    elmVariable.SetAttribute("checked", "true");
                    break;
                case "8762B980-A695-4C87-8BF3-B21060D8C920":
                    elmVariable.SetAttribute("checked", "true");
                    break;
                case "0314703F-843C-46F1-8887-DF363372523A":
                    elmVariable.SetAttribute("checked", "true");
                    break;
                default:
                    elmVariable.SetAttribute("checked", "false");
                    break;
            }
            return elmVariable;
        }
        #endregion
    }
}
