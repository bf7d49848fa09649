/*
 * Exposes table and field metadata to remote callers, mostly by creating a fresh TableInfoDB for
 * each call and returning its DataTable unchanged. GetRefFieldInfo turns a table's reference-field
 * rows into one UNION ALL query, with one SELECT per reference plus one per non-empty
 * FToteFieldName1 to FToteFieldName3 column, and has TableInfoDB run it.
 * SynchronizationTableStruct compares the field metadata of a source and a target table and
 * gathers ALTER TABLE and HRMS_Fields statements from the private SQL builders into one batch. If
 * any populated column could not be changed it throws a CheckException; otherwise it runs the
 * batch between blocks that switch four named foreign keys off and back on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// Derives from MarshalByRefObject so remoting clients call it through a proxy. It has no
    /// fields, and each method makes its own TableInfoDB, so calls share no state.
    /// </summary>
    public class TableInfo : MarshalByRefObject, Kingdee.K3.HR.BusinessFacade.Interface.ITableInfo
    {
        /// <summary>
        /// 取得计算公式更新用表结构信息
        /// </summary>
        /// <returns>计算公式更新用表结构信息</returns>
        public DataTable GetFormulaUpdateTable()
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetFormulaUpdateTable();
        }

        public DataTable GetHRMSTableInfo()
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetHRMSTableInfo();
        }

        public DataTable GetHRMSTableInfo(Guid tableID)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetHRMSTableInfo(tableID);
        }

        public DataTable GetHRMSFieldInfo(Guid tableID)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetHRMSFieldInfo(tableID);
        }

        /// <summary>
        /// 存数据表中含有字段名 
        /// </summary>
        /// <param name="tableName">存数据表真实名</param>
        /// <returns>数据字典表中含有ID的表</returns>
        public DataTable GetHRMSFieldInfo(string tableName)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetHRMSFieldInfo(tableName);
        }

        /// <summary>
        /// Each reference-field row becomes one or more SELECTs over HRMS_Fields, joined by UNION
        /// ALL. The finished text goes to GetFieldItem, and null is returned when the table has no
        /// reference rows.
        /// </summary>
        public DataTable GetRefFieldInfo(Guid tableID)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            DataTable dtRefField;
            int dtCount;
            int sequence;
            string sRefShowFieldID;
            string sFRefTableName;
            string sFRefFieldName;
            string sRefShowFieldName;
            string sLinkFieldName;
            string sBusinessTypeID;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string sToteFieldName = "FToteFieldName";
            string sToteFieldName1;

            string sField = "field.Name";

            // Picks which HRMS_Fields name column is appended to each display name by UI language:
            // CHT uses Name_Cht, EN uses Name_EN, and anything else uses Name. The comparison is
            // made on the upper-cased language, so "en" matches too.
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    sField = "field.Name_Cht";
                    break;
                case "EN":
                    sField = "field.Name_EN";
                    break;
                default:
                    sField = "field.Name";
                    break;
            }
            // The result is used without a null check, so TableInfoDB must return a table. An
            // empty one skips the loop and leads to the null return at the end.
            dtRefField = tableInfoDB.GetRefFieldInfo(tableID);
            dtCount = dtRefField.Rows.Count;

            for (int i = 0; i < dtCount; i++)
            {
                sRefShowFieldID = dtRefField.Rows[i]["RefShowFieldID"].ToString().Trim();
                sFRefTableName = dtRefField.Rows[i]["FRefTableName"].ToString().Trim();
                sFRefFieldName = dtRefField.Rows[i]["FRefFieldName"].ToString().Trim();
                sRefShowFieldName = dtRefField.Rows[i]["Name"].ToString().Trim();
                sLinkFieldName = dtRefField.Rows[i]["sys_field_name_"].ToString().Trim();
                sBusinessTypeID = dtRefField.Rows[i]["FBusinessTypeID"].ToString().Trim();
                // Sequence_ must hold an integer. A database NULL becomes an empty string, and
                // Convert.ToInt32 throws a FormatException on it.
                sequence = Convert.ToInt32(dtRefField.Rows[i]["Sequence_"].ToString().Trim());

                if (sRefShowFieldID.Length >= 0)
                {
                    // When FRefTableName differs from FRefTableNameAS, a new GUID becomes the
                    // output row's ID, so that ID matches no HRMS_Fields row. When the two are
                    // equal, the stored RefShowFieldID is kept.
                    if (!sFRefTableName.Equals(dtRefField.Rows[i]["FRefTableNameAS"].ToString().Trim()))
                    {
                        sRefShowFieldID = Guid.NewGuid().ToString();


                    }

                    else
                    {
                        sRefShowFieldID = dtRefField.Rows[i]["RefShowFieldID"].ToString().Trim();
                    }
                    // Skipping the separator for row 0 keeps the query from starting with UNION
                    // ALL. The inner SELECTs below can always prepend it because this one is
                    // written first for each row.
                    if (i != 0)
                    {
                        sb.Append(" Union All \r\n");
                    }
                    // Metadata values go in as quoted literals through EscapeSqlValue, while
                    // sField is a column name and is concatenated as is. Name is built as the
                    // display name, an underscore and the field's name in the chosen language, so
                    // "Dept" and "Code" give Dept_Code. Sequence_ is an int and goes in unquoted.
                    sb.Append(" SELECT ID='" + EscapeSqlValue(sRefShowFieldID) + "',Name='" + EscapeSqlValue(sRefShowFieldName) + "_'+" + sField + ", \r\n");
                    sb.Append(" LinkField = '" + EscapeSqlValue(sLinkFieldName) + "',field.sys_field_name_,field.DataType,field.DataLength, \r\n");
                    sb.Append(" field.FWeiSu,field.Built_in,Sequence_=" + sequence + ", \r\n");
                    sb.Append(" FRefTableName='" + EscapeSqlValue(sFRefTableName) + "',FRefTableNameAS='" + EscapeSqlValue(dtRefField.Rows[i]["FRefTableNameAS"].ToString().Trim()) + "',");
                    sb.Append(" FRefFieldName='" + EscapeSqlValue(sFRefFieldName) + "',FBusinessTypeID ='" + EscapeSqlValue(sBusinessTypeID) + "'");
                    sb.Append(" From HRMS_Fields field \r\n");
                    // The field is looked up by the RefShowFieldID as stored, even when the output
                    // ID above was replaced with a new GUID.
                    sb.Append(" Where field.ID ='" + EscapeSqlValue(dtRefField.Rows[i]["RefShowFieldID"].ToString().Trim()) + "' \r\n");
                }



                //处理三个综合显示
                for (int j = 1; j <= 3; j++)
                {
                    // Builds the column names FToteFieldName1, FToteFieldName2 and FToteFieldName3
                    // in turn. Each one that holds a name adds a SELECT that finds that field by
                    // its sys_field_name_ rather than by ID.
                    sToteFieldName = "FToteFieldName" + j.ToString();
                    sToteFieldName1 = dtRefField.Rows[i][sToteFieldName].ToString().Trim();
                    if (sToteFieldName1.Length > 0)
                    {
                        // The alias test is repeated for each extra SELECT, so when table name and
                        // alias differ, every added row gets its own fresh GUID.
                        if (!sFRefTableName.Equals(dtRefField.Rows[i]["FRefTableNameAS"].ToString().Trim()))
                            sRefShowFieldID = Guid.NewGuid().ToString();
                        else
                            sRefShowFieldID = dtRefField.Rows[i]["RefShowFieldID"].ToString().Trim();

                        sb.Append(" Union All \r\n");
                        sb.Append(" SELECT ID='" + EscapeSqlValue(sRefShowFieldID) + "',Name='" + EscapeSqlValue(sRefShowFieldName) + "_'+" + sField + ",  \r\n");
                        sb.Append(" LinkField = '" + EscapeSqlValue(sLinkFieldName) + "',field.sys_field_name_,field.DataType,field.DataLength,  \r\n");
                        sb.Append(" field.FWeiSu,field.Built_in,Sequence_=" + sequence + ",  \r\n");

                        sb.Append(" FRefTableName='" + EscapeSqlValue(sFRefTableName) + "',FRefTableNameAS='" + EscapeSqlValue(dtRefField.Rows[i]["FRefTableNameAS"].ToString().Trim()) + "',");
                        sb.Append(" FRefFieldName='" + EscapeSqlValue(sFRefFieldName) + "',FBusinessTypeID ='" + EscapeSqlValue(sBusinessTypeID) + "'");

                        sb.Append(" From HRMS_Fields field  \r\n");
                        // The join limits the name match to fields whose table's sys_table_name
                        // equals FRefTableName.
                        sb.Append(" Inner Join HRMS_Tables tab on field.TableId=tab.ID  \r\n");
                        sb.Append(" Where field.sys_field_name_ ='" + EscapeSqlValue(sToteFieldName1) + "'  \r\n");
                        sb.Append(" AND tab.sys_table_name='" + EscapeSqlValue(sFRefTableName) + "'  \r\n");
                    }
                }
            }
            // With no rows there is no SQL to run, so null is returned instead of a table, and
            // callers must handle null.
            if (sb.Length <= 0)
            {
                return null;
            }
            return tableInfoDB.GetFieldItem(sb.ToString());
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a T-SQL string literal, so it's becomes
        /// it''s. Null passes through unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        public DataTable GetRefViewInfo(Guid tableID)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetRefViewInfo(tableID);
        }

        public DataTable GetRefViewItemInfo(string refViewName)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetRefViewField(refViewName);
        }

        public DataTable GetFieldRefData(Guid fieldID)
        {
            string sRefFieldName = string.Empty;                  //(如:FieldValue)
            string sRefShowFieldName = string.Empty;                //(如:FieldValue_CHT)
            string sRefTable = string.Empty;                  //表名(如:HRMS_DataDict)
            string fBusinessTypeID = string.Empty;
            TableInfoDB tableInfoDB = new TableInfoDB();
            DataTable dtRefDict = tableInfoDB.GetFieldRefDictInfo(fieldID);
            // Rows[0] is read without a count check, so a field with no reference-dictionary row
            // throws here. The four values read from that row are all GetFieldRefDataInfo
            // receives.
            sRefFieldName = dtRefDict.Rows[0]["RefFieldName"].ToString().Trim();
            sRefShowFieldName = dtRefDict.Rows[0]["RefShowFieldName"].ToString().Trim();
            sRefTable = dtRefDict.Rows[0]["RefTable"].ToString().Trim();
            fBusinessTypeID = dtRefDict.Rows[0]["FBusinessTypeID"].ToString().Trim();

            return tableInfoDB.GetFieldRefDataInfo(sRefFieldName, sRefShowFieldName, sRefTable, fBusinessTypeID);
        }

        /// <summary>
        /// 取得报表读取字段信息
        /// </summary>
        /// <param name="reportName">报表名</param>
        /// <returns>报表读取字段信息</returns>
        public DataTable GetReportFieldInfo(string reportName)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetReportFieldInfo(reportName);
        }

        /// <summary>
        /// 根据字段ID取得信息
        /// </summary>
        public DataTable GetFieldInfoByID(string ids)
        {
            TableInfoDB _db = new TableInfoDB();
            return _db.GetFieldInfoByID(ids);
        }

        /// <summary>
        /// 根据字段ID取得字段中文名称
        /// </summary>
        public string GetFieldNameByID(string ids)
        {
            TableInfoDB _db = new TableInfoDB();
            return _db.GetFieldNameByID(ids);
        }

        /// <summary>
        /// 取得高级组织件的字段列表
        /// </summary>
        /// <param name="tableID">打表ID列表</param>
        /// <param name="excludeField">排除该字段</param>
        /// <param name="includeField">包含该字段</param>
        /// <returns>高级查询的字段列表</returns>
        public DataTable GetHRMSFieldInfo(List<Guid> tableID, List<Guid> excludeField, List<Guid> includeField)
        {
            TableInfoDB tableInfoDB = new TableInfoDB();
            return tableInfoDB.GetHRMSFieldInfo(tableID, excludeField, includeField);
        }

        /// <summary>
        /// 把sourceTable同步到targetTable中
        /// </summary>
        /// <param name="sourceTableID">源表</param>
        /// <param name="targetTableID">目标表</param>
        /// <param name="excludeFields">不需要同步的字段</param>
        public void SynchronizationTableStruct(Guid sourceTableID, Guid targetTableID, IList<Guid> excludeFields)
        {
            //获取源表的表结构描述
            TableInfoDB tbInfo = new TableInfoDB();
            // Both tables' field rows come from the same call, so they share one column layout.
            // The table names are read from row 0, so either table having no fields throws here.
            DataTable targetTable = tbInfo.GetHRMSFieldInfo(targetTableID);
            DataTable sourceTable = tbInfo.GetHRMSFieldInfo(sourceTableID);

            string targetTableName = targetTable.Rows[0]["TableName"].ToString();
            string sourceTableName = sourceTable.Rows[0]["TableName"].ToString();
            string targetTableSysName = targetTable.Rows[0]["sys_table_name"].ToString();
            string sourceTableSysName = sourceTable.Rows[0]["sys_table_name"].ToString();
            string sourceFieldType;
            string targetFieldType;
            string sourceFieldLength;
            string targetFieldLength;
            string sourceFieldName;
            string sourceFieldId;
            string targetFieldId;
            string sourceFieldWeiSu;
            string targetFieldWeiSu;

            StringBuilder sbUpdateSql = new StringBuilder();
            StringBuilder sbErrorMsg = new StringBuilder();

            // Each source field not in excludeFields falls into one case. If it is missing from
            // the target, it is added. If DataType, DataLength or FWeiSu differ, the column is
            // altered where allowed. If only other metadata differs, the HRMS_Fields row is
            // replaced.
            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // FieldID must parse as a Guid, or new Guid throws a FormatException.
                // excludeFields may be empty but must not be null.
                if (excludeFields.Contains(new Guid(sourceRow["FieldID"].ToString())))
                    continue;//忽略在排除中

                //检测字段是否存在
                string optionName = string.Format(" sys_field_name_ = '{0}'",
                    sourceRow["sys_field_name_"].ToString());
                // DataTable.Select compares strings case-insensitively unless the table's
                // CaseSensitive is set, so field names differing only in case count as the same
                // field.
                DataRow[] targetRows = targetTable.Select(optionName);
                if (targetRows.Length > 0)
                {
                    //检测字段类型是否改变
                    sourceFieldType = targetRows[0]["DataType"].ToString().ToUpper();
                    sourceFieldLength = targetRows[0]["DataLength"].ToString();
                    targetFieldType = sourceRow["DataType"].ToString().ToUpper();
                    targetFieldLength = sourceRow["DataLength"].ToString();
                    sourceFieldName = targetRows[0]["sys_field_name_"].ToString();
                    sourceFieldId = targetRows[0]["FIELDID"].ToString();
                    sourceFieldWeiSu = targetRows[0]["FWeiSu"].ToString();
                    targetFieldWeiSu = sourceRow["FWeiSu"].ToString();
                    // Types are compared upper-cased, and length and FWeiSu as strings. Any
                    // difference counts as a physical change; when all three match, the
                    // metadata-only branch below runs.
                    if (sourceFieldType != targetFieldType || sourceFieldLength != targetFieldLength ||
                        sourceFieldWeiSu != targetFieldWeiSu)
                    {
                        // If the target column already holds data, the change is made only when
                        // the source length or FWeiSu is larger than the current one, and
                        // otherwise an error line is collected. A column with no data is altered
                        // whatever the change.
                        if (isExistDataNotNull(targetTableSysName, sourceFieldName, sourceFieldType))
                        {
                            //长度是否大于原字段，如果元数据表中新字段长度变大则发生自动修改
                            //否则要提示有数据冲突，要求手工修改
                            if (int.Parse(sourceFieldLength) < int.Parse(targetFieldLength) ||
                                int.Parse(sourceFieldWeiSu) < int.Parse(targetFieldWeiSu))
                            {
                                sbUpdateSql.AppendLine(GetUpdateFieldSQL(sourceRow, targetTableSysName,
                                    targetTableID.ToString(), sourceFieldId));
                            }
                            else
                            {
                                // Errors are collected rather than thrown at once, so one run
                                // reports every conflicting column. The message names the target
                                // table, its sys_table_name, the target column's display name and
                                // its field name.
                                sbErrorMsg.AppendFormat(   //{0}[{1}]中{2}[{3}]字段已经存在数据,此列同步修改失败!
                                                        ResManager.LoadKDString("{0}[{1}]中{2}[{3}]字段已经存在数据,此列同步修改失败!", "005036055610",
                                                        ResourceProxy.Language, SubSystemType.PM, new object[0]),
                                                        new object[] { targetTableName, targetTableSysName, targetRows[0]["name"].ToString(), sourceFieldName });
                                sbErrorMsg.AppendLine();
                            }
                        }
                        else
                        {
                            sbUpdateSql.AppendLine(GetUpdateFieldSQL(sourceRow, targetTableSysName,
                                targetTableID.ToString(), sourceFieldId));
                        }
                    }
                        //非物理属性相关信息修改 
                    else
                    {                        
                        // Compares every column of the metadata row except FIELDID, TABLEID,
                        // TABLENAME and SYS_TABLE_NAME, and stops at the first mismatch. Equals on
                        // the boxed cells compares values, and DBNull against DBNull counts as
                        // equal.
                        bool isReaply = false;
                        DataRow tmpTargetRow = targetRows[0];
                        foreach (DataColumn selectColumn in sourceTable.Columns)
                        {
                            if (!selectColumn.ColumnName.ToUpper().Equals("FIELDID") &&
                                !selectColumn.ColumnName.ToUpper().Equals("TABLEID") &&
                                !selectColumn.ColumnName.ToUpper().Equals("TABLENAME") &&
                                !selectColumn.ColumnName.ToUpper().Equals("SYS_TABLE_NAME") &&
                                !tmpTargetRow[selectColumn.ColumnName].Equals(sourceRow[selectColumn.ColumnName]))
                            {
                                isReaply = true;
                                break;
                            }
                        }

                        if(isReaply)
                        {
                            targetFieldId = targetRows[0]["FieldID"].ToString();
                            sourceFieldId = sourceRow["FieldID"].ToString();
                            // Only metadata changes here: the target's HRMS_Fields row is deleted
                            // and re-inserted as a copy of the source row, under the target's
                            // field ID and table ID.
                            sbUpdateSql.AppendLine(GetUpdateMetaDataSQL(targetTableID.ToString(), 
                                targetFieldId, sourceFieldId));
                        }
                    }
                }
                else//目标没有的字段
                {
                    // A field the target lacks gets both a physical column and a new HRMS_Fields
                    // row.
                    sbUpdateSql.AppendLine(GetAddFieldSQL(sourceRow, targetTableSysName, targetTableID.ToString()));
                }
            }

            //删除目标表中扩展字段
            DataRow[] arrTargetRows = targetTable.Select("sys_field_name_ like 'HRMS_UserField%'");
            // Extension fields are those whose sys_field_name_ starts with HRMS_UserField. A
            // target extension field with no same-named source extension field is dropped only
            // when its column holds no data; a populated one is left in place with no error.
            // excludeFields is not consulted in this pass.
            DataRow[] arrSourceRows = sourceTable.Select("sys_field_name_ like 'HRMS_UserField%'");
            foreach (DataRow targetRow in arrTargetRows)
            {
                bool isFindField = false;
                //查看是否在源表的扩展字段中
                foreach (DataRow row in arrSourceRows)
                {
                    // This comparison is ordinal and case-sensitive, unlike the DataTable.Select
                    // match above.
                    if (targetRow["sys_field_name_"].ToString() == row["sys_field_name_"].ToString())
                    {
                        isFindField = true;
                        break;
                    }
                }
                if (isFindField)
                    continue;

                sourceFieldType = targetRow["DataType"].ToString().ToUpper();
                sourceFieldName = targetRow["sys_field_name_"].ToString();
                if (!isExistDataNotNull(targetTableSysName, sourceFieldName, sourceFieldType))
                {
                    sbUpdateSql.AppendLine(GetDeleteFieldSQL(targetTableSysName,
                        targetRow["sys_field_name_"].ToString(),
                        targetRow["FieldID"].ToString()));
                }

            }
            // Any collected conflict stops the run before SQL executes, so no change is applied,
            // including changes to columns that had no conflict.
            if (sbErrorMsg.Length > 0)
            {
                throw new Kingdee.K3.HR.Common.ExceptionHandle.CheckException(sbErrorMsg.ToString());
            }
            //如果没有发生修改则直接返回，不执行
            if (sbUpdateSql.Length > 0)
            {
                // The whole batch is sent in one ExecuteNonQuery call, and nothing is sent when no
                // statement was collected. Each of the four foreign keys is set to NOCHECK before
                // the changes and back to CHECK after, but only if a constraint of that name
                // exists.
                string sql = string.Format(@"
                    --禁用外键约束
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A   inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id   WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_TAB_FK_HRMS_T_HRMS_TAB' ) 
                      ALTER TABLE HRMS_TableCategoryMembers NOCHECK CONSTRAINT FK_HRMS_TAB_FK_HRMS_T_HRMS_TAB 
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A  inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id  WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_TAB_FK_HRMS_T_HRMS_FIE' )
                      ALTER TABLE HRMS_Tables NOCHECK CONSTRAINT FK_HRMS_TAB_FK_HRMS_T_HRMS_FIE 
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A  inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id  WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_FIE_FK_HRMS_F_HRMS_FIE' )
                      ALTER TABLE HRMS_Fields NOCHECK CONSTRAINT FK_HRMS_FIE_FK_HRMS_F_HRMS_FIE 
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A  inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id  WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_FIE_FK_HRMS_F_HRMS_TAB' )
                      ALTER TABLE HRMS_Fields NOCHECK CONSTRAINT FK_HRMS_FIE_FK_HRMS_F_HRMS_TAB 
                    
                    --在目标表中增加不存在的字段----开始
                   {0}
                    --在目标表中增加不存在的字段----结束

                    --启用外键约束
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A   inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id   WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_TAB_FK_HRMS_T_HRMS_TAB' ) 
                      ALTER TABLE HRMS_TableCategoryMembers CHECK CONSTRAINT FK_HRMS_TAB_FK_HRMS_T_HRMS_TAB 
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A  inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id  WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_TAB_FK_HRMS_T_HRMS_FIE' )
                      ALTER TABLE HRMS_Tables CHECK CONSTRAINT FK_HRMS_TAB_FK_HRMS_T_HRMS_FIE 
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A  inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id  WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_FIE_FK_HRMS_F_HRMS_FIE' )
                      ALTER TABLE HRMS_Fields CHECK CONSTRAINT FK_HRMS_FIE_FK_HRMS_F_HRMS_FIE 
                    if exists ( SELECT A.Name AS TableName, C.Name AS FKeyName FROM sysobjects A  inner JOIN sysreferences B ON A.id = B.fkeyid inner JOIN sysobjects C ON B.constid = C.id  WHERE (A.xtype = 'U') AND c.name ='FK_HRMS_FIE_FK_HRMS_F_HRMS_TAB' )
                      ALTER TABLE HRMS_Fields CHECK CONSTRAINT FK_HRMS_FIE_FK_HRMS_F_HRMS_TAB 
                    
                ", sbUpdateSql.ToString());
                DbUtils.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// Runs a SELECT 1 over the column and reports whether any row came back. The type decides
        /// whether the condition also compares against an empty string, and the ToLower lets
        /// callers pass upper-cased type names. Table and column names are formatted straight into
        /// the SQL.
        /// </summary>
        private bool isExistDataNotNull(string tableSysName, string columName, string columType)
        {
            string checkSql = "";
            switch (columType.ToLower())
            {
                case "decimal":
                case "numeric":
                case "int":
                case "uniqueidentifier":
                    checkSql = string.Format("select 1 from {0} where {1} is not null",
                            tableSysName, columName);
                    break;
                default:
                    checkSql = string.Format("select 1 from {0} where {1} is not null or {1} <> ''",
                            tableSysName, columName);
                    break;
            }
            DataTable dt = DbUtils.ExecuteDataTable(checkSql);

            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// Produces a DELETE of the target field's HRMS_Fields row, then an INSERT copying the
        /// source field's row. The target field keeps its ID and table but takes every other column
        /// from the source.
        /// </summary>
        private string GetUpdateMetaDataSQL(string targetTableID, string targetFieldID,
            string sourceFieldID)
        {
            StringBuilder sbResult = new StringBuilder();

            sbResult.AppendFormat(@"
                    --1. 删除在目标表字段在数据字典中信息
                    DELETE HRMS_Fields
                    WHERE ID = '{0}'                    
                ", targetFieldID);
            // The target ID is quoted here because {0} in the INSERT template is unquoted, which
            // lets GetAddFieldSQL pass the expression newid() in the same slot.
            sbResult.AppendFormat(GetInsertHRMSFieldsSQL(), 
                "'" + targetFieldID + "'",
                targetTableID, sourceFieldID);
            return sbResult.ToString();
        }

        /// <summary>
        /// Returns a composite format string. {0} is the new ID expression inserted raw, {1} is the
        /// target table ID inside quotes, and {2} is the ID of the HRMS_Fields row to copy. Every
        /// other column is copied unchanged, so the column list has to match HRMS_Fields.
        /// </summary>
        private string GetInsertHRMSFieldsSQL()
        {
            return @"                    
                    --在数据字典中加入字段描述信息
                    INSERT INTO HRMS_Fields
                        (ID, Name,Name_EN,Name_CHT, sys_field_name_, DataType, DataLength, 
                         TableID,  RefFieldID, RefShowFieldID,FbusinessTypeID, AllowNull, 
                         DefaultExpress, InputType, Remark, Status, Built_in,  Category, 
                         Alias, Sequence_, FWeiSu, ImpPaDisPlay,Islocked,FRefFieldName,FRefShowFieldName,
                         FRefShowFieldName_CHT,FRefShowFieldName_EN,FRefTableName,FRefTableNameAS,FToteFieldName1,
                         FToteFieldName2,FToteFieldName3,FRefViewFieldID,FRefViewFieldName,FRefViewName,FRefViewNameAS,
                         FOperator, FOperatorIP, FOperateTime, FOperatorHost, FDataTypeFormat)
                    SELECT {0}/*FieldID*/,Name,Name_EN,Name_CHT, sys_field_name_, DataType, DataLength, 
                         '{1}'/*TableID*/,  RefFieldID, RefShowFieldID,FbusinessTypeID, AllowNull, 
                         DefaultExpress, InputType, Remark, Status, Built_in,  Category, 
                         Alias, Sequence_, FWeiSu, ImpPaDisPlay,Islocked,FRefFieldName,FRefShowFieldName,
                         FRefShowFieldName_CHT,FRefShowFieldName_EN,FRefTableName,FRefTableNameAS,FToteFieldName1,
                         FToteFieldName2,FToteFieldName3,FRefViewFieldID,FRefViewFieldName,FRefViewName,FRefViewNameAS,
                         FOperator, FOperatorIP, FOperateTime, FOperatorHost, FDataTypeFormat
                    FROM HRMS_Fields WHERE id = '{2}' 
                     
                ";
        }

        /// <summary>
        ///  获取删除的SQL语句
        /// </summary>
        private string GetDeleteFieldSQL(string targetTableSysName, 
            string targetFieldSysName, string targetFieldId)
        {
            // Emits one IF EXISTS block. The column is dropped and its HRMS_Fields row deleted
            // only when syscolumns shows the column on the table, and the Begin opened here is
            // closed by the End appended last.
            StringBuilder sbResult = new StringBuilder();
            sbResult.AppendFormat(@"
                    --删除目标表的字段
                    IF EXISTS(SELECT 1 FROM syscolumns WHERE id = object_id(N'{0}')
                        AND Name = '{1}')
                    Begin
                    ALTER TABLE {0} DROP COLUMN {1}",
                targetTableSysName, targetFieldSysName);


            sbResult.AppendFormat(@"
                    --删除目标表字段描述
                    DELETE HRMS_Fields
                    WHERE ID = '{0}'",targetFieldId);
            sbResult.Append(@" End ");

            return sbResult.ToString();

        }

        /// <summary>
        /// Builds an ALTER COLUMN to the source field's type and size, guarded by a syscolumns
        /// check. Inside the same Begin and End, the target's HRMS_Fields row is replaced from the
        /// source. For nvarchar length 100, the statement reads ALTER TABLE T ALTER COLUMN F
        /// nvarchar (100).
        /// </summary>
        private string GetUpdateFieldSQL(DataRow fieldRow, string targetTableName,
            string targetTableId,string targetFieldId)
        {
            StringBuilder sbResult = new StringBuilder();
            string sourceFieldId = fieldRow["FieldID"].ToString();
            string fieldName = fieldRow["sys_field_name_"].ToString();
            string fieldType = fieldRow["DataType"].ToString();
            string fieldLength = fieldRow["DataLength"].ToString();
            string fieldWeiSu = fieldRow["FWeiSu"].ToString();
            // Builds the size suffix from the type. Text types give " (len) ", for example " (50)
            // ". Decimal gives " (len,places) ", for example " (18,2) ". All other types get none.
            // numeric is sized the same way as decimal.
            switch (fieldType.ToLower())
            {
                case "varchar":
                case "nvarchar":
                case "char":
                case "nchar":
                case "text":
                case "ntext":
                    fieldLength = string.Format(" ({0}) ", fieldLength);
                    break;
                case "numeric":
                case "decimal":
                    fieldLength = string.Format(" ({0},{1}) ", fieldLength, fieldWeiSu);
                    break;
                default:
                    fieldLength = string.Empty;
                    break;
            }

            sbResult.AppendFormat(@"
                    --更新目标表的字段
                    IF EXISTS(SELECT 1 FROM syscolumns WHERE id = object_id(N'{0}')
                        AND Name = '{1}')
                    Begin
                    ALTER TABLE {0} ALTER COLUMN {1} {2} {3} 
                    
                ", targetTableName, fieldName, fieldType, fieldLength);

            // AppendFormat treats this finished text as a format string, so it must contain no {
            // or }. GUIDs in the default string format have none.
            sbResult.AppendFormat(GetUpdateMetaDataSQL(targetTableId, 
                targetFieldId, sourceFieldId));
            sbResult.AppendFormat(" End ");
            return sbResult.ToString();
        }

        /// <summary>
        /// 获取增加的SQL
        /// </summary>
        /// <param name="fieldRow"></param>
        /// <returns></returns>
        private string GetAddFieldSQL(DataRow fieldRow, string targetTableName,
            string targetTableId)
        {
            // Works like GetUpdateFieldSQL but guards with IF NOT EXISTS and issues ADD. A new
            // HRMS_Fields row is inserted only when the column is actually added, so an existing
            // column leaves the metadata untouched too.
            StringBuilder sbResult = new StringBuilder();
            string sourceFieldId = fieldRow["FieldID"].ToString();
            string fieldName = fieldRow["sys_field_name_"].ToString();
            string fieldType = fieldRow["DataType"].ToString();
            string fieldLength = fieldRow["DataLength"].ToString();
            string fieldWeiSu = fieldRow["FWeiSu"].ToString();
            // Size suffix per type: varchar of length 50 gives " (50) ", decimal of length 18 with
            // FWeiSu 2 gives " (18,2) ", and int gives nothing.
            switch (fieldType.ToLower())
            {
                case "varchar":
                case "nvarchar":
                case "char":
                case "nchar":
                case "text":
                case "ntext":
                    fieldLength = string.Format(" ({0}) ", fieldLength);
                    break;
                case "numeric":
                case "decimal":
                    fieldLength = string.Format(" ({0},{1}) ", fieldLength, fieldWeiSu);
                    break;
                default:
                    fieldLength = string.Empty;
                    break;
            }

            sbResult.AppendFormat(@"
                    --1. 在目标表中增加新的字段
                    IF NOT EXISTS(SELECT 1 FROM syscolumns WHERE id = object_id(N'{0}')
                        AND Name = '{1}')
                    Begin
                    ALTER TABLE {0} ADD {1} {2} {3} 
                    
                ", targetTableName, fieldName, fieldType, fieldLength);
            // newid() goes into {0} unquoted, so SQL Server generates the new field's ID. The
            // source field's ID in {2} picks the row to copy.
            sbResult.AppendFormat(GetInsertHRMSFieldsSQL(), "newid()",
                targetTableId, sourceFieldId);
            sbResult.AppendFormat(" End ");

            return sbResult.ToString();
        }
    }
}
