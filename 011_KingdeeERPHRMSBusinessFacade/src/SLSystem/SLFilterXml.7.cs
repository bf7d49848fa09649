#region Using NameSpace
using System;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Resources;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.K3.HR.Common.Utils;
using Kingdee.K3.HR.Common.Const;
using Kingdee.K3.HR.Common.BusinessEntity;
using Kingdee.ERP.HRMS.Common.BusinessEntity.PRMFieldMapping;
using Kingdee.ERP.HRMS.Common.BusinessEntity.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.K3.ClientRunTime;
#endregion


namespace Kingdee.ERP.HRMS.BusinessFacade.SLSystem
{
    #region 薪酬方案过滤XML
    public partial class SLFilterXml
    {

        #region 变量过滤
        /// <summary>
        /// Returns a fragment of filter &lt;Variable&gt; entries. When flag is true, only the
        /// identity and change fields are returned; when false, only the record-status entry. The
        /// two sets are never joined here, because each branch returns at once.
        /// </summary>
        private string GetVariableString(string language, bool flag)
        {
            // Holds the lowercased language only for the switch. A null language throws before any
            // case is matched.
            string text;
            // Language keys are matched after ToLower, so "EN" and "zh-CHT" work too. Any other
            // value, including "zh-chs", falls to the Simplified Chinese default.
            if (flag)
            {
                switch ((text = language.ToLower()))
                {
                    case "en":
                        // The first entry has every attribute empty, so it lists a blank choice
                        // ahead of the real fields.
                        return @"
							<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""Employee Code"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""Employee Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitName"" fieldName=""Unit Name"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""Effect Date"" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""Change Type"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeTypeTree"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""Change Reason"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeReasonTree"" ></Variable>
							";
                        break;
                    case "zh-cht":
                        return @"
							<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""職員代碼"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""職員姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitName"" fieldName=""組織單元名稱"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""變更類型"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeTypeTree"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""變更原因"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeReasonTree"" ></Variable>
							
							";
                        break;
                    default:
                        return @"
							<Variable table="""" field="""" fieldName="""" valueType="""" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""职员代码"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""职员姓名"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitName"" fieldName=""组织单元名称"" valueType=""string"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" valueType=""datetime"" displayType="""" valueRef="""" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""变更类型"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeTypeTree"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""变更原因"" valueType=""Guid"" displayType=""dialog"" valueRef=""ChangeReasonTree"" ></Variable>
							";
                        break;
                }
            }
            // Reached only when flag is false. It gives the status filter, a Select whose options
            // come from "Select_SLStatus".
            switch ((text = language.ToLower()))
            {
                case "zh-cht":
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""記錄狀態"" valueType=""guid"" displayType=""Select"" valueRef=""Select_SLStatus"" ></Variable>
								";
                    break;
                case "en":
                    return @"<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""Record Status"" valueType=""guid"" displayType=""Select"" valueRef=""Select_SLStatus"" ></Variable>";
                    break;
                default:
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""记录状态"" valueType=""guid"" displayType=""Select"" valueRef=""Select_SLStatus"" ></Variable>
								";
                    break;
            }
        }
        #endregion

        #region 项目
        /// <summary>
        /// Returns a fragment of display-column &lt;Variable&gt; entries, all checked by default.
        /// flag picks between the employee and change columns and the status, remark and
        /// schema-name columns. Each branch returns alone.
        /// </summary>
        private string GetProjectString(string language, bool flag)
        {
            string text;
            if (flag)
            {
                switch ((text = language.ToLower()))
                {
                    case "en":
                        // Coded columns resolve their stored ID through hr_base_publiccode.FID.
                        // The shown name column follows the language: FName_EN here, FName_CHT for
                        // Traditional and FName for the default.
                        return @"			
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""Employee Code"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""Employee Name"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitFullName"" fieldName=""Unit Full Name"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""Effect Date"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""Change Type"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_EN"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""Change Reason"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_EN"" columnWidth=""50px"" checked=""true""></Variable>
							";
                        break;
                    case "zh-cht":
                        return @"		
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""職員代碼"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""職員姓名"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitFullName"" fieldName=""組織單元全名稱"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""變更類型"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_CHT"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""變更原因"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName_CHT"" columnWidth=""50px"" checked=""true""></Variable>							
							";
                        break;
                    default:
                        return @"			
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""职员代码"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""职员姓名"" checked=""true""></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""UnitFullName"" fieldName=""组织单元全名称"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""变更类型"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName"" columnWidth=""50px"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""变更原因"" refTable=""hr_base_publiccode"" refField=""FID"" showField=""FName"" columnWidth=""50px"" checked=""true""></Variable>							
							";
                        break;
                }
            }
            // Reached only when flag is false.
            switch ((text = language.ToLower()))
            {
                case "en":
                    // In every language, the status column joins on FEnum rather than FID and
                    // always shows FName. Rows are limited by the fBusinessTypeID value.
                    // locked="true" is set only on this column.
                    return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FCheckUser"" fieldName=""Check User"" checked=""true""></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""Record Status"" refTable=""hr_base_publiccode"" refField=""FEnum"" showField=""FName"" fBusinessTypeID=""F13BE816-561B-4EF2-AEAD-96A959753AE9"" columnWidth=""50px"" checked=""true"" locked=""true""></Variable>	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRemark"" fieldName=""Remark"" checked=""true""></Variable>
							<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""Salary Schema Name"" checked=""true""></Variable>
							";
                    break;
                case "zh-cht":
                    return @"	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FCheckUser"" fieldName=""批准人"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""記錄狀態"" refTable=""hr_base_publiccode"" refField=""FEnum"" showField=""FName"" fBusinessTypeID=""F13BE816-561B-4EF2-AEAD-96A959753AE9"" columnWidth=""50px"" checked=""true"" locked=""true""></Variable>	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRemark"" fieldName=""備註"" checked=""true""></Variable>
							<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名稱"" checked=""true""></Variable>
							";
                    break;
                default:
                    return @"	
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FCheckUser"" fieldName=""批准人"" checked=""true""></Variable>							
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""记录状态"" refTable=""hr_base_publiccode"" refField=""FEnum"" showField=""FName"" fBusinessTypeID=""F13BE816-561B-4EF2-AEAD-96A959753AE9"" columnWidth=""50px"" checked=""true"" locked=""true""></Variable>		
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRemark"" fieldName=""备注"" checked=""true""></Variable>
							<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名称"" checked=""true""></Variable>
							";
                    break;
            }
        }
        #endregion

        #region 排序
        /// <summary>
        /// Returns a fragment of sort &lt;Variable&gt; entries, all ascending. Entries are listed
        /// in the order they are returned: effect date, then employee code, name, unit and change
        /// fields. displayStatistic and statistic are true only for date, code and unit.
        /// </summary>
        private string GetSortString(string language, bool flag)
        {
            string text;
            if (flag)
            {
                switch ((text = language.ToLower()))
                {
                    case "en":
                        // The unit is sorted on OrderCode rather than UnitName, while keeping the
                        // unit-name label.
                        return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""Effect Date"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""Employee Code"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""Employee Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""OrderCode"" fieldName=""Unit Name"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""Change Type"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""Change Reason"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
                        break;
                    case "zh-cht":
                        return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""職員代碼"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""職員姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""OrderCode"" fieldName=""組織單元名稱"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""變類型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""變更原因"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
                        break;
                    default:
                        return @"
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FValidDate"" fieldName=""生效日期"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmpCode"" fieldName=""职员代码"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""EmployeeName"" fieldName=""职员姓名"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""v_HR_SLHisReport"" field=""OrderCode"" fieldName=""组织单元名称"" sort=""ASC"" displayStatistic=""true"" statistic=""true"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FRecordType"" fieldName=""变更类型"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FReason"" fieldName=""变更原因"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
							";
                        break;
                }
            }
            // Reached only when flag is false. It gives the status and schema-name sorts, with no
            // statistics.
            switch ((text = language.ToLower()))
            {
                case "zh-cht":
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""記錄狀態"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名稱"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								";
                    break;
                case "en":
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""Record Status"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""Salary Schema Name"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								";
                    break;
                default:
                    return @"
								<Variable table=""HR_PL_SalaryLayout_DefAmount"" field=""FStatus"" fieldName=""记录状态"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								<Variable table=""HR_PL_Version"" field=""FName"" fieldName=""薪酬方案名称"" sort=""ASC"" displayStatistic=""false"" statistic=""false"" ></Variable>
								";
                    break;
            }
        }
        #endregion
        #region 生成自定义字段的下拉数据集
        /// <summary>
        /// 生成自定义字段的下拉数据集
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dr"></param>
        /// <param name="parentElem"></param>
        private void MakeInputOptionSelectNode(XmlDocument doc, DataRow dr, XmlElement parentElem)
        {
            // Adds one child element to parentElem for each option row of a user-defined field.
            // When there are no options, nothing is added.
            TableFactory tableFactory = new TableFactory();
            // The element name is the table name followed by the field name with no separator. For
            // example, "v_HR_SLHisReport" + "EmpCode" gives "v_HR_SLHisReportEmpCode". If the
            // joined text is not a valid XML name, including an empty one, CreateElement throws
            // XmlException.
            string tableFieldName = dr["FSqlTableName"].ToString() + dr["FSqlFieldName"].ToString();
            // dr["id"] must hold GUID text; otherwise the Guid constructor throws FormatException.
            DataTable dt = tableFactory.GetOptions(new Guid(dr["id"].ToString()));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlElement selectElem = doc.CreateElement(tableFieldName);
                // Option rows are expected to carry "FieldValue" and "Text_" columns. A DBNull in
                // either of them becomes an empty attribute.
                selectElem.SetAttribute("value", dt.Rows[i]["FieldValue"].ToString());
                selectElem.SetAttribute("text", dt.Rows[i]["Text_"].ToString());
                parentElem.AppendChild(selectElem);
            }
        }
        #endregion
        #region 是否参与编号
        /// <summary>
        /// 是否参与编号
        /// </summary>
        /// <param name="tableSysName">资料维度系统名称</param>
        /// <returns></returns>
        private bool IsExistFieldInCode(string tableSysName)
        {
            // Reports true when the table with this system name belongs to at least one of the
            // three listed categories.
            DataTable dt;
            // The "?" is a positional parameter marker, so the single parameter below fills it by
            // position, not by its name.
            string sqlScript = @"SELECT B.Name
								FROM HRMS_TableCategoryMembers A
								INNER JOIN HRMS_Tables B ON A.TableID = B.ID
								WHERE A.CategoryID IN ( 
														'3DE32DA9-B832-458B-9EC4-C4CC5D13B084',
														'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
														'DFD806C0-5B47-4BBC-874F-1A83AF81C5DE'
														)
								And B.sys_table_name = ?";
            // The name is passed as NVarChar with size 50.
            DbUtils.RunSelectCommand(sqlScript, out dt, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName, 50) });
            // Duplicate memberships still just give true. An empty or unmatched name gives false.
            return dt.Rows.Count > 0;
        }
        #endregion
        #region 是否固定F7类型
        /// <summary>
        /// 是否固定F7类型
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool IsFixedF7Type(string tableName, out string type)
        {
            // Maps an organisation table to its fixed tree-picker type. The match ignores case. On
            // false, type is left as string.Empty, so callers should read type only when true is
            // returned.
            bool isFixedF7Type = false;
            type = string.Empty;
            // A null tableName throws here.
            switch (tableName.ToLower())
            {
                case "org_job":
                    type = "JobTree";
                    isFixedF7Type = true;
                    break;
                case "org_unit":
                    type = "UnitTree";
                    isFixedF7Type = true;
                    break;
                case "org_position":
                    type = "PositionTree";
                    isFixedF7Type = true;
                    break;
                case "org_jobgrade":
                    type = "GradeTree";
                    isFixedF7Type = true;
                    break;
                case "org_jobcategory": //职务序列
                    type = "JobCategoryTree";
                    isFixedF7Type = true;
                    break;
                default:
                    break;
            }
            return isFixedF7Type;
        }
        #endregion
        #region 生成字段下拉数据集
        /// <summary>
        /// 生成字段下拉数据集
        /// </summary>
        /// <param name="doc">数据集</param>
        /// <param name="dataRow">下拉数据集定义行</param>
        /// <param name="parentElem">parent node element</param>
        private void MakeSelectNode(XmlDocument doc, DataRow dataRow, XmlElement parentElem)
        {
            // The element name is built the same way as in MakeInputOptionSelectNode, so option
            // nodes for a field share one tag. For example, "HR_PL_SalaryLayout_DefAmount" +
            // "FStatus" gives "HR_PL_SalaryLayout_DefAmountFStatus".
            string tableFieldName = dataRow["FSqlTableName"].ToString() + dataRow["FSqlFieldName"].ToString();
            string refTable = dataRow["FRefSqlTableName"].ToString();
            // The DataRow indexer returns DBNull.Value rather than null for missing data, and
            // DBNull converts to an empty string. So the empty-string test is what skips the
            // suffix for both DBNull and blank values.
            if (dataRow["FBusinessTypeID"] != null && dataRow["FBusinessTypeID"].ToString() != string.Empty)
            {
                // The business type is passed inside the table argument after "!". For example,
                // "hr_base_publiccode" with type X becomes "hr_base_publiccode!X". The suffix is
                // added only when a type is present.
                refTable += "!" + dataRow["FBusinessTypeID"].ToString();
            }
            // Arguments are passed in the order table, shown field, key field. The returned table
            // is then read through fixed "ID" and "Name" columns.
            DataTable dt = TableDB.GetRefFieldDataTable(refTable, dataRow["FRefShowSqlFieldName"].ToString(), dataRow["FRefSqlFieldName"].ToString());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlElement selectElem = doc.CreateElement(tableFieldName);
                // A missing "ID" or "Name" column throws ArgumentException. A DBNull value becomes
                // an empty attribute.
                selectElem.SetAttribute("value", dt.Rows[i]["ID"].ToString());
                selectElem.SetAttribute("text", dt.Rows[i]["Name"].ToString());
                parentElem.AppendChild(selectElem);
            }
        }
        #endregion
    }
    #endregion
}
