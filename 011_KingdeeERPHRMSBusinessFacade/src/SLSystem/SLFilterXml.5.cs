#region using

using System;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessRules.XmlRules;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    /// <summary>
    /// 创建过滤XML文档。
    /// </summary>
    public partial class SLFilterXml
    {
        /// <summary>
        /// 薪点标准明细报表
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetSLPointSTDetailXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            string sVar = "";
            string sPoint = "";
            string sProject = "";
            //常用变量
            System.Data.DataTable dt = null;
            //注释
            XmlElement NewElement = doc.CreateElement("Comment");
            NewElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("薪点标准明细报表", "009004027095")));
            reportElement.AppendChild(NewElement);

            //条件
            XmlElement ConditionElement = doc.CreateElement("Condition");
            // The ampersands in the SalaryItemF7 url are written as &amp; because the text is
            // parsed by InnerXml. The FSItemID variable's valueRef names the SalaryItemF7 element
            // declared in the same fragment.
            sVar = @"			
			<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" />			
			<Variable table=""hpss"" field=""FSItemID"" fieldName=""" + HRResource.GetResource("项目", "009004027096") + @"""  valueType=""Guid"" displayType=""dialog"" valueRef=""SalaryItemF7""></Variable>	
		
			<SalaryItem url=""SLSystem/SLSalaryItemTree.aspx"" title=""" + HRResource.GetResource("薪酬项目树", "009004027097") + @""" feature=""dialogWidth:300px;dialogHeight:385px;center:yes;help:no;resizable:yes;status:no;scroll:no"">      </SalaryItem>
			<SalaryItemF7 url=""Public/F7Select.aspx?SelectType=salary_item&amp;AllowMultiSelect=false&amp;ShowLevel=3&amp;CustomRootItemData=KD01&amp;TableXml=&amp;DisplayType=report&amp;xmlPath=../XMLF7/F7Salary_ItemXML.xml"" title=""" + HRResource.GetResource("薪酬项目树", "009004027097") + @""" feature=""dialogWidth:700px;dialogHeight:500px;status:no;resizable:yes""></SalaryItemF7>
    		";
            //非定制映射薪酬项目表
            dt = this.getSalaryPointItem();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // The culture name is compared exactly and case-sensitively here. Any other
                    // name, including a different casing, falls to the FName column.
                    if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                        sVar += @"<Variable table=""" + dt.Rows[i]["FSPointFieldName"] + @""" field=""FName_Cht"" fieldName=""" + dt.Rows[i]["FName"] + @"""  valueType=""string"" displayType="""" valueRef="""" ></Variable> ";
                    else if (HRResource.GetCultureInfo().Name.Equals("en"))
                        sVar += @"<Variable table=""" + dt.Rows[i]["FSPointFieldName"] + @""" field=""FName_En"" fieldName=""" + dt.Rows[i]["FName"] + @"""  valueType=""string"" displayType="""" valueRef="""" ></Variable> ";
                    else
                        sVar += @"<Variable table=""" + dt.Rows[i]["FSPointFieldName"] + @""" field=""FName"" fieldName=""" + dt.Rows[i]["FName"] + @"""  valueType=""string"" displayType="""" valueRef="""" ></Variable> ";
                }
            }
            // The fragment is parsed as XML, and database names are concatenated without escaping.
            // A name containing a quote, "<" or "&" makes this assignment throw.
            ConditionElement.InnerXml = sVar;
            reportElement.AppendChild(ConditionElement);
            XmlElement OrderElement = doc.CreateElement("Sort");
            sPoint = @"
			<Variable table=""hpss"" field=""FSItemID"" fieldName=""" + HRResource.GetResource("项目", "009004027096") + @"""  sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>	
			";
            //非定制映射薪酬项目表
            dt = this.getSalaryPointItem();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //非定制映射薪酬项目表
                    sPoint += @"<Variable table=""HR_PL_SalaryPointItem"" field=""" + dt.Rows[i]["FSPointFieldName"] + @""" fieldName=""" + dt.Rows[i]["FName"] + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable> ";
                }
            }
            // The amount sort column is always appended last, after the fixed item column and
            // every pay-point column.
            sPoint += @"<Variable table=""hpss"" field=""FAmount"" fieldName=""" + HRResource.GetResource("金额", "009004027099") + @"""  sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>	";
            OrderElement.InnerXml = sPoint;
            reportElement.AppendChild(OrderElement);

            XmlElement NewProjectElement = doc.CreateElement("Project");
            //非定制映射薪酬项目表
            dt = this.getSalaryPointItem();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //非定制映射薪酬项目表
                    sProject += @"<Variable table=""HR_PL_SalaryPointItem"" field=""" + dt.Rows[i]["FSPointFieldName"] + @""" fieldName=""" + dt.Rows[i]["FName"] + @"""  checked=""true"" ></Variable> ";
                }
            }
            NewProjectElement.InnerXml = sProject;
            reportElement.AppendChild(NewProjectElement);
        }
        /// <summary>
        /// 薪酬变更历史记录报表
        /// </summary>
        /// <param name="reportElement"></param>
        /// <param name="doc"></param>
        private void GetSLHistoryXmlDoc(XmlElement reportElement, XmlDocument doc)
        {
            string culture = HRResource.GetCultureInfo().Name;
            string sItem = string.Empty;
            // The name is lowercased before matching, so "zh-CHT" and "zh-cht" both select the
            // traditional Chinese label. Any unmatched culture uses the simplified label.
            switch (culture.ToLower())
            {
                case "en":
                    {
                        sItem = "Item";
                        break;
                    }
                case "zh-cht":
                    {
                        sItem = "項目";
                        break;
                    }
                default:
                    {
                        sItem = "项目";
                        break;
                    }
            }
            //常用变量
            System.Data.DataTable dt = null;
            System.Data.DataTable dtProperty = null;
            //注释
            XmlElement NewElement = doc.CreateElement("Comment");
            NewElement.AppendChild(doc.CreateTextNode(HRResource.GetResource("薪酬变更历史记录报表", "009004027100")));
            reportElement.AppendChild(NewElement);

            //项目--在X1列作为项目名称的左节点显示
            XmlElement NewProjectElement = doc.CreateElement("Project");
            // GetProjectString(culture, true) supplies the leading fixed columns, and the false
            // call at the end supplies the trailing ones.
            System.Text.StringBuilder sProject = new StringBuilder(GetProjectString(culture, true));
            //动态薪资项目表		
            dt = this.getSalaryItem();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemName = string.Empty;
                    // The item name column follows the lowercased, trimmed culture, matching the
                    // prefix chosen for sItem above.
                    switch (HRResource.GetCultureInfo().Name.ToLower().Trim())
                    {
                        case "zh-cht":
                            itemName = dt.Rows[i]["FItemName_CHT"].ToString();
                            break;
                        case "en":
                            itemName = dt.Rows[i]["FItemName_EN"].ToString();
                            break;
                        default:
                            itemName = dt.Rows[i]["FItemName"].ToString();
                            break;
                    }
                    // Field names are wrapped in brackets, and the label is the culture prefix
                    // plus the item name, e.g. "Item" and "Base" give "Item.Base". Salary items
                    // start unchecked in the project list.
                    sProject.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  checked=\"false\" ></Variable> ");
                    sProject.Append("\n");
                }
            }
            NewProjectElement.InnerXml = sProject.ToString();

            //非定制映射属性
            dtProperty = this.getSalaryProperty(0);
            if (dtProperty != null && dtProperty.Rows.Count > 0)
            {
                for (int i = 0; i < dtProperty.Rows.Count; i++)
                {
                    NewProjectElement.AppendChild(MakeProjectVariable(doc, dtProperty.Rows[i], culture));
                }
            }
            // Reading InnerXml serializes the property nodes appended above, and assigning it back
            // reparses the whole element. The tail from GetProjectString(culture, false) therefore
            // lands after them. The final order is the fixed head, then salary items, then
            // properties, then the fixed tail.
            NewProjectElement.InnerXml = NewProjectElement.InnerXml + GetProjectString(culture, false);

            reportElement.AppendChild(NewProjectElement);
            XmlElement ConditionElement = doc.CreateElement("Condition");
            //条件
            System.Text.StringBuilder sVar = new StringBuilder("");

            // Condition order is GetConditionString, then the fixed head variables, then salary
            // items, then untyped and typed properties, then the fixed tail.
            sVar.Append(GetConditionString(culture));

            sVar.Append(GetVariableString(culture, true));
            //动态薪资项目表
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemName = string.Empty;
                    switch (HRResource.GetCultureInfo().Name.ToLower().Trim())
                    {
                        case "zh-cht":
                            itemName = dt.Rows[i]["FItemName_CHT"].ToString();
                            break;
                        case "en":
                            itemName = dt.Rows[i]["FItemName_EN"].ToString();
                            break;
                        default:
                            itemName = dt.Rows[i]["FItemName"].ToString();
                            break;
                    }
                    string type = string.Empty;
                    // Any code not listed falls back to "string", so an unknown data type is still
                    // filterable as text.
                    switch (dt.Rows[i]["FDataType"].ToString())//t_PAItem的数据类型字段,文本(2)\long文本(200)\日期(7)\shor日期格式(135)\布尔值(11)
                    {
                        case "2":
                        case "200":
                            type = "string";
                            break;
                        case "7":
                        case "135":
                            type = "datetime";
                            break;
                        case "11":
                            type = "bit";
                            break;
                        case "3":
                            type = "int";	//整数
                            break;
                        case "5":	//小数
                        case "6":	//货币
                            type = "numeric";
                            break;
                        default:
                            type = "string";
                            break;
                    }
                    // Boolean items get a Select editor bound to Select_IsDefaultSingletonValue.
                    // All other types get a free-entry editor.
                    if (type == "bit")
                    {
                        sVar.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  valueType=\"" + type + "\"  displayType=\"Select\" valueRef=\"Select_IsDefaultSingletonValue\" ></Variable> ");
                        sVar.Append("\n");
                    }
                    else
                    {
                        sVar.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  valueType=\"" + type + "\"  displayType=\"\" valueRef=\"\" ></Variable> ");
                        sVar.Append("\n");
                    }
                }
            }
            //非定制映射属性

            if (dtProperty != null && dtProperty.Rows.Count > 0)
            {
                // Properties with a null FDataType are written as plain text variables keyed
                // "[table!field]". Only rows with a data type go through MakeConditionVariable,
                // which may give them richer editors.
                DataRow[] drs = dtProperty.Select("FDataType is NULL");
                foreach (DataRow dr in drs)
                {
                    sVar.Append("<Variable table=\"hr_pl_salarylayout_defprop\" field=\"[" + dr["FSqlTableName"].ToString() + "!" + dr["FSqlFieldName"].ToString() + "]\" fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dr["FieldName"].ToString() + "\"  valueType=\"" + dr["FDataType"].ToString() + "\"  displayType=\"\" valueRef=\"\" ></Variable> ");
                    sVar.Append("\n");
                }

                // Assigning InnerXml replaces every child, so it must run before
                // MakeConditionVariable appends typed property nodes. If the order were reversed,
                // those nodes would be discarded.
                ConditionElement.InnerXml = sVar.ToString();
                drs = dtProperty.Select("FDataType is not NULL");
                foreach (DataRow dr in drs)
                {
                    MakeConditionVariable(doc, dr, ConditionElement, culture);
                }
            }
            else
                ConditionElement.InnerXml = sVar.ToString();

            // This round-trips the children through text so the fixed tail from
            // GetVariableString(culture, false) comes after the typed property conditions. Each
            // node must serialize to XML that reparses in this context.
            ConditionElement.InnerXml = ConditionElement.InnerXml + GetVariableString(culture, false);
            reportElement.AppendChild(ConditionElement);

            XmlElement OrderElement = doc.CreateElement("Sort");
            //排序
            System.Text.StringBuilder sOrderBy = new StringBuilder(GetSortString(culture, true));
            //动态薪资项目表		
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemName = string.Empty;
                    switch (HRResource.GetCultureInfo().Name.ToLower().Trim())
                    {
                        case "zh-cht":
                            itemName = dt.Rows[i]["FItemName_CHT"].ToString();
                            break;
                        case "en":
                            itemName = dt.Rows[i]["FItemName_EN"].ToString();
                            break;
                        default:
                            itemName = dt.Rows[i]["FItemName"].ToString();
                            break;
                    }
                    // Every dynamic item is sortable ascending with no statistics, in the
                    // FEmpField order returned by getSalaryItem.
                    sOrderBy.Append("<Variable table=\"HR_PL_SalaryLayout_DefAmount\" field=\"[" + dt.Rows[i]["FEmpField"].ToString() + "]\" fieldName=\"" + sItem + "." + itemName + "\"  sort=\"ASC\" displayStatistic=\"false\" statistic=\"false\" ></Variable> ");
                    sOrderBy.Append("\n");
                }
            }
            //非定制映射属性
            dtProperty = this.getSalaryProperty(1);
            if (dtProperty != null && dtProperty.Rows.Count > 0)
            {
                for (int i = 0; i < dtProperty.Rows.Count; i++)
                {
                    sOrderBy.Append("<Variable table=\"hr_pl_salarylayout_defprop\" field=\"[" + dtProperty.Rows[i]["FSqlTableName"].ToString() + "!" + dtProperty.Rows[i]["FSqlFieldName"].ToString() + "]\" fieldName=\"" + HRResource.GetResource("属性", "009004027098") + "." + dtProperty.Rows[i]["FieldName"].ToString() + "\"  sort=\"ASC\" displayStatistic=\"false\" statistic=\"false\" ></Variable> ");
                    sOrderBy.Append("\n");
                }
            }
            sOrderBy.Append(GetSortString(culture, false));
            OrderElement.InnerXml = sOrderBy.ToString();

            reportElement.AppendChild(OrderElement);
        }

        /// <summary>
        /// 从表HR_PL_EntityProp取非定制映射实体属性
        /// </summary>
        private System.Data.DataTable getSalaryProperty(int iFlg)
        {
            System.Data.DataTable dtProperty = new System.Data.DataTable();
            string strSql = "";
            string sField = "";

            // Any query failure is swallowed. Callers then see an empty or null table, and the
            // report is built without property entries, which is why every caller checks for null
            // and zero rows.
            try
            {
                //非定制映射
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    sField = "hvpepp.FFieldName_CHT";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    sField = "hvpepp.FFieldName_EN";
                }
                else
                {
                    sField = "hvpepp.FFieldName";
                }
                // The localized name column is aliased to FieldName, so callers read one column
                // name whatever the culture.
                strSql = " select hvpepp.FID AS ID,hvpepp.FSqlTableName," + sField + " as FieldName,hvpepp.FSqlFieldName,hvpepp.FDataType,hvpepp.FRefSqlTableName,hvpepp.FRefSqlFieldName, ";
                strSql += " hvpepp.FRefShowSqlFieldName,hvpepp.FrefTableType,hvpepp.FLinkSqlFieldName,hvpepp.FBusinessTypeID,hvpepp.FInputType from HR_PL_EntityProp hpep ";
                strSql += " inner join  HR_V_PL_EntityPropPool hvpepp on hpep.FID = hvpepp.FID ";
                strSql += " where hpep.FisVisibled = 1 ";
                // Flag 1 excludes long-text and binary types. Any other value returns all visible
                // properties.
                if (iFlg == 1)
                {
                    strSql += " and FDataType not in ('ntext','text','image') ";
                }
                // Results follow FIndex, which fixes the order of property entries in every
                // section built from them.
                strSql += " order by hvpepp.FIndex ";
                DbUtils.RunSelectCommand(strSql, out dtProperty, new IDbDataParameter[] { });
            }
            catch
            {
            }
            return dtProperty;
        }
        /// <summary>
        /// 取从动态映射表HR_PL_SalaryLayout_DefAmount中映射的薪资项目表中映射项目
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable getSalaryItem()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            string strSql = "";
            try
            {
                // Only items with FisValidation = 1 are returned. Ordering by FEmpField keeps the
                // project, condition and sort lists in the same item order.
                strSql = @" 
					SELECT I.FID,P.FITEMNAME,P.FITEMNAME_CHT,P.FITEMNAME_EN,P.FEmpField,P.FDataType,P.FFieldType,P.FFieldSize,P.Fweisu
								FROM HR_PL_SLItem I 
								Inner JOIN t_PAItem P ON (P.FITEMID = I.FITEMID AND I.FisValidation = 1)
								Order by P.FEmpField
					";

                // Errors are swallowed here as well, leaving the report with no dynamic salary
                // items.
                DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { });
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 非定制映射薪酬项目表,获取与薪酬标准没有关联,且薪酬类型=0
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable getSalaryPointItem()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            string strSql = "";
            string sItem = "";
            try
            {
                if (HRResource.GetCultureInfo().Name.Equals("zh-CHT"))
                {
                    sItem = "FName_Cht";
                }
                else if (HRResource.GetCultureInfo().Name.Equals("en"))
                {
                    sItem = "FName_En";
                }
                else
                {
                    sItem = "FName";
                }
                // The localized name is aliased to FName so callers read dt["FName"] in every
                // culture. Rows follow FCode, which sets the column order in all three sections.
                strSql = " select FSPointFieldName," + sItem + " as FName from HR_PL_SalaryPointItem order by FCode	";
                // A failed read is swallowed. The report then shows only its fixed entries.
                DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { });
            }
            catch
            {
            }
            return dt;
        }
    }
}
