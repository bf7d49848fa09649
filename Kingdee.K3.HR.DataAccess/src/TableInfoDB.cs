/*
 * Reads the HRMS metadata catalog and returns each query result as a DataTable. The catalog covers
 * table definitions in HRMS_Tables, field definitions in HRMS_Fields, category membership and
 * report field membership. Most methods first map the uppercased ResourceProxy.Language to a
 * display-column variant (CHT, EN or the default) and splice that column name into the SELECT, so
 * the same query returns labels in the caller's language under a fixed alias. Most caller values
 * reach SQL as DbUtils parameters: QuoteName bracket-quotes identifiers, and BuildGuidInList
 * expands comma-separated ID strings into numbered GUID parameters. GetTableStructure reads SQL
 * Server's system tables for a physical table's column layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;


namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// Declares no fields, so no state carries over between calls; each method builds and runs its
    /// own query.
    /// </summary>
    public class TableInfoDB : BaseDB
    {
        /// <summary>
        /// Passes the catalog table name "HRMS_Tables" and the key column "ID" to the BaseDB
        /// constructor; nothing else is set up.
        /// </summary>
        public TableInfoDB()
            : base("HRMS_Tables", "ID")
        {
        }

        /// <summary>
        /// 获取HRMS信息，用于更新公式执行顺序
        /// </summary>
        public DataTable GetFormulaUpdateTable()
        {
            // Only a column name changes with the language. Because the language is uppercased
            // first, "en" and "EN" both select Name_EN and "cht" selects Name_Cht; any other
            // value, including an empty one, falls back to Name. The same mapping recurs in the
            // methods below with their own column sets.
            String strName = "Name";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "Name_Cht";
                    break;
                case "EN":
                    strName = "Name_EN";
                    break;
                default:
                    strName = "Name";
                    break;
            }
            // Only tables flagged FisFormulaUpdate = 1 that are not views (IsView = 0) are
            // returned, ordered by FSequence so callers receive them in formula-update order. The
            // chosen column is aliased back to Name, so readers use one column name in every
            // language.
            string getHrmsTableSql = @"
                            SELECT ID,Name=" + strName + @",Description,sys_table_name
                            FROM hrms_tables 
                            WHERE FisFormulaUpdate = 1 And IsView = 0
                            Order By FSequence Asc
                            ";
            // The SQL holds a single SELECT, so the first table of the returned set is its whole
            // result.
            return DbUtils.ExecuteDataSet(getHrmsTableSql).Tables[0];
        }

        /// <summary>
        /// 【机构管理】获取HRMS信息
        /// </summary>
        /// <returns>基本结构表</returns>
        public DataTable GetHRMSTableInfo()
        {
            // The table name and the category name are localized together. Both carry their join
            // alias because tab and cat each have a Name column and an unqualified name would be
            // ambiguous.
            String strName = "tab.Name";
            String strCategoryName = "cat.Name";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "tab.Name_Cht";
                    strCategoryName = "cat.Name_Cht";
                    break;
                case "EN":
                    strName = "tab.Name_EN";
                    strCategoryName = "cat.Name_EN";
                    break;
                default:
                    strName = "tab.Name";
                    strCategoryName = "cat.Name";
                    break;
            }
            // The INNER JOINs through HRMS_TableCategoryMembers leave out any table with no
            // category membership. A table linked to two categories comes back as two rows, one
            // per CategoryName.
            string getHrmsTableSql = @"
                            SELECT tab.ID, Name=" + strName + @",tab.sys_table_name, tab.Description,tab.Built_in, 
                            tab.Category,tab.FSequence,tab.Islocked ,tab.FIsSameStruct,tab.FIsFormulaUpdate,
                            CategoryName=" + strCategoryName + @" 
                            FROM HRMS_Tables tab  
                            INNER JOIN HRMS_TableCategoryMembers member ON tab.ID = member.TableID  
                            INNER JOIN HRMS_TableCategories cat ON cat.ID = member.CategoryID
                            Order By tab.FSequence Asc
                            ";
            return DbUtils.ExecuteDataSet(getHrmsTableSql).Tables[0];
        }
        
        /// <summary>
        /// 获取HRMS信息(包括自定义或指定表)
        /// </summary>
        /// <returns>基本结构表</returns>
        public DataTable GetHRMSTableInfo(Guid tabldID)
        {
            // Uses the same language mapping as the parameterless overload, so both return the
            // same column set.
            String strName = "tab.Name";
            String strCategoryName = "cat.Name";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "tab.Name_Cht";
                    strCategoryName = "cat.Name_Cht";
                    break;
                case "EN":
                    strName = "tab.Name_EN";
                    strCategoryName = "cat.Name_EN";
                    break;
                default:
                    strName = "tab.Name";
                    strCategoryName = "cat.Name";
                    break;
            }
            // LEFT JOINs keep the requested table even when it has no category; CategoryName is
            // then null. A table in several categories still yields several rows, even though it
            // is filtered to one ID.
            string getHrmsTableSql = @"
                            SELECT tab.ID, Name=" + strName + @",tab.sys_table_name, tab.Description,tab.Built_in, 
                            tab.Category,tab.FSequence,tab.Islocked ,tab.FIsSameStruct,tab.FIsFormulaUpdate,
                            CategoryName=" + strCategoryName + @" 
                            FROM HRMS_Tables tab  
                            LEFT JOIN HRMS_TableCategoryMembers member ON tab.ID = member.TableID  
                            LEFT JOIN HRMS_TableCategories cat ON cat.ID = member.CategoryID
                            WHERE tab.ID=@TableID 
                            Order By tab.FSequence Asc
                            ";
            // The GUID goes in as the @TableID parameter, not as text in the SQL.
            return DbUtils.ExecuteDataTable(getHrmsTableSql, DbUtils.MakeGuidInParam("@TableID", tabldID));
        }

        /// <summary>
        /// 获取字段
        /// </summary>
        public DataTable GetHRMSFieldInfo(Guid tableID)
        {
            // The referenced display-field name has its own per-language columns (_CHT and _EN),
            // which switch along with the field name.
            String strName = "field.Name";
            String strRefShowFieldName = "field.FRefShowFieldName";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "field.Name_Cht";
                    strRefShowFieldName = "field.FRefShowFieldName_CHT";
                    break;
                case "EN":
                    strName = "field.Name_EN";
                    strRefShowFieldName = "field.FRefShowFieldName_EN";
                    break;
                default:
                    strName = "field.Name";
                    strRefShowFieldName = "field.FRefShowFieldName";
                    break;
            }
            // Each field is joined to its owning table. Only the field name and referenced display
            // name are localized here; TableName is always tab.Name. Sequence_ sets the order and
            // Name breaks ties between equal sequences.
            string getHrmsTableSql = @"
                            SELECT FieldID=field.ID, Name=" + strName + @", field.sys_field_name_, tab.Name as TableName, 
                                tab.sys_table_name,  field.DataType, field.DataLength,field.TableID,  field.FWeiSu,
                                field.AllowNull , field.Built_in, field.Category, field.Sequence_, field.Remark,field.InputType,field.ff7parameter,
                                field.RefFieldID, field.FRefTableName, field.FRefFieldName,field.FRefTableNameAS,FDataTypeFormat, 
                                FRefShowFieldName=" + strRefShowFieldName + @", field.FBusinessTypeID, FDataTypeFormat                               
                            From HRMS_Fields field 
                              Inner join HRMS_Tables tab on field.TableId=tab.ID   
                            Where field.TableID =@TableID 
                            ORDER BY field.Sequence_, field.Name
                            ";

            // Returns the fields of the given table ID. If the ID matches no table, the result has
            // the columns but no rows.
            return DbUtils.ExecuteDataSet(getHrmsTableSql, DbUtils.MakeGuidInParam("@TableID", tableID)).Tables[0];
        }


        /// <summary>
        /// 获取字段
        /// </summary>
        public DataTable GetHRMSFieldInfo(string sysTableName)
        {
            // This overload also localizes the table name, so three columns move together with the
            // language.
            String strTableName = "tab.Name";
            String strName = "field.Name";
            String strRefShowFieldName = "field.FRefShowFieldName";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strTableName = "tab.Name_CHT";
                    strName = "field.Name_Cht";
                    strRefShowFieldName = "field.FRefShowFieldName_CHT";
                    break;
                case "EN":
                    strTableName = "tab.Name_EN";
                    strName = "field.Name_EN";
                    strRefShowFieldName = "field.FRefShowFieldName_EN";
                    break;
                default:
                    strTableName = "tab.Name";
                    strName = "field.Name";
                    strRefShowFieldName = "field.FRefShowFieldName";
                    break;
            }
            // Returns the same column set as the GUID overload, but selects the table by its
            // physical sys_table_name and returns TableName in the caller's language.
            string getHrmsTableSql = @"
                 SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name = " + strName + @",
                        field.sys_field_name_,
                        TableName = " + strTableName + @",
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = " + strRefShowFieldName + @",
                        field.FBusinessTypeID,
                        FDataTypeFormat                               
                 From HRMS_Fields field 
                     Inner join HRMS_Tables tab on field.TableId = tab.ID   
                 Where tab.sys_table_name = @sys_table_name
                 ORDER BY field.Sequence_,
                             field.Name
                            ";

            // The name is bound as an nvarchar parameter of size 100.
            return DbUtils.ExecuteDataTable(getHrmsTableSql, DbUtils.MakeNVarCharInParam("@sys_table_name", sysTableName, 100));
        }

        /// <summary>
        /// 获取表
        /// </summary>
        public DataTable GetHRMSTableInfo(string sysTableName)
        {
            // Only the table's display name depends on the language here.
            String strTableName = "tab.Name";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strTableName = "tab.Name_CHT";
                    break;
                case "EN":
                    strTableName = "tab.Name_EN";
                    break;
                default:
                    strTableName = "tab.Name";
                    break;
            }
            // Reads only HRMS_Tables. If several catalog rows share the same sys_table_name, all
            // of them come back ordered by FSequence.
            string getHrmsTableSql = @"
                 SELECT tab.ID as TableID,
                        TableName = " + strTableName + @",
                        tab.sys_table_name,
                        tab.Description
                 From HRMS_Tables tab  
                 Where tab.sys_table_name = @sys_table_name
                 ORDER BY tab.FSequence
                            ";

            return DbUtils.ExecuteDataTable(getHrmsTableSql, DbUtils.MakeNVarCharInParam("@sys_table_name", sysTableName, 100));
        }

        /// <summary>
        /// 取得字段关联的参照字段(Field.RefFieldID)
        /// </summary>
        public DataTable GetRefFieldScheme()
        {
            // Localizes only the field name; TableName below stays tab.Name.
            String strName = "field.Name";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "field.Name_Cht";
                    break;
                case "EN":
                    strName = "field.Name_EN";
                    break;
                default:
                    strName = "field.Name";
                    break;
            }
            // The condition 1=2 is never true, so the query always returns zero rows. The
            // DataTable still carries every selected column, giving callers an empty table with
            // the field schema to fill.
            string getSql = @"
                            SELECT field.ID, Name=" + strName + @", field.sys_field_name_, tab.Name as TableName, 
                                tab.sys_table_name,  field.DataType, field.DataLength,field.TableID,  field.FWeiSu,
                                field.AllowNull , field.Built_in, field.Category, field.Sequence_, field.Remark,field.InputType  
                            From HRMS_Fields field 
                                Inner join HRMS_Tables tab on field.TableId=tab.ID   
                            Where 1=2 
                            ";
            return DbUtils.ExecuteDataSet(getSql).Tables[0];
        }

        /// <summary>
        /// 取得关联字段信息
        /// </summary>
        public DataTable GetRefFieldInfo(Guid tableID)
        {
            // The columns are unqualified because only HRMS_Fields is queried. The EN variant of
            // the display-field column is written FRefShowFieldName_En.
            String strName = "Name";
            String strFRefShowFieldName = "FRefShowFieldName";

            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "Name_Cht";
                    strFRefShowFieldName = "FRefShowFieldName_CHT";
                    break;
                case "EN":
                    strName = "Name_EN";
                    strFRefShowFieldName = "FRefShowFieldName_En";
                    break;
                default:
                    strName = "Name";
                    strFRefShowFieldName = "FRefShowFieldName";
                    break;
            }
            // Keeps only the table's fields whose RefFieldID is set, that is the fields that point
            // at another field, together with the reference table, alias and the three
            // FToteFieldName columns.
            string strSql = @"
                            SELECT ID,Name=" + strName + @",sys_field_name_,  DataType, DataLength, FWeiSu, Built_in,
                                Sequence_ ,RefFieldID,FRefFieldName,RefShowFieldID,FRefShowFieldName=" + strFRefShowFieldName + @", 
                                FBusinessTypeID,FRefTableName,FRefTableNameAS,FToteFieldName1,FToteFieldName2,FToteFieldName3  
                            From HRMS_Fields     
                            Where TableID =@TableID and RefFieldID  IS NOT NULL  
                            ORDER BY Sequence_, Name  
                            ";
            return DbUtils.ExecuteDataSet(strSql, DbUtils.MakeGuidInParam("@TableID", tableID)).Tables[0];
        }

        /// <summary>
        /// 取得数字类型的字段做为指标
        /// <param name="sql">查询语句</param>
        /// <returns>DataTable</returns>
        /// </summary>
        public DataTable GetFieldItem(string sql)
        {
            // Runs the caller-supplied SQL text as given, with no parameters, and returns the
            // first result table. Its columns depend entirely on the caller's query.
            return DbUtils.ExecuteDataSet(sql).Tables[0];
        }

        /// <summary>
        /// 取得“其它系统信息”里定义的信息
        /// </summary>
        public DataTable GetRefViewInfo(Guid tableID)
        {
            // The field name and the name of the referenced view are localized as a pair.
            String strName = "field.Name";
            String strTableName = "tab.Name";

            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "field.Name_Cht";
                    strTableName="tab.Name_Cht";
                    break;
                case "EN":
                    strName = "field.Name_EN";
                    strTableName = "tab.Name_EN";
                    break;
                default:
                    strName = "field.Name";
                    strTableName = "tab.Name";
                    break;
            }
            // Only fields with FRefViewFieldID set are listed. The LEFT JOIN matches the field's
            // FRefViewName against sys_table_name, so RefViewName holds the catalog's localized
            // view name, or null when no catalog row has that name.
            string strSql = @"SELECT field.ID, Name=" + strName + @", field.sys_field_name_,field.DataType, 
                            field.DataLength, field.FWeiSu, field.Built_in, field.Sequence_ ,field.FRefViewFieldID,
                            field.FRefViewFieldName,field.FRefViewName,field.FRefViewNameAS,RefViewName=" + strTableName + @"  
                            From HRMS_Fields field
                            Left Join HRMS_Tables tab on tab.sys_table_name = field.FRefViewName   
                            Where field.TableID =@TableID and FRefViewFieldID  is not null                            
                            ORDER BY field.Sequence_, field.Name 
                        ";
            return DbUtils.ExecuteDataSet(strSql, DbUtils.MakeGuidInParam("@TableID", tableID)).Tables[0];
        }

        /// <summary>
        /// 获取视图的字段
        /// </summary>
        /// <param name="refViewName">视图名称</param>
        public DataTable GetRefViewField(string refViewName)
        {
            // Only the field name is localized; the other columns are language-neutral.
            String strName = "field.Name";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "field.Name_Cht";
                    break;
                case "EN":
                    strName = "field.Name_EN";
                    break;
                default:
                    strName = "field.Name";
                    break;
            }
            // Looks the view up by its physical name in the catalog and lists its fields. With no
            // ORDER BY, row order is not fixed by the query.
            string getSql = @"
                            SELECT field.ID, Name=" + strName + @", field.sys_field_name_, 
                                field.DataType, field.DataLength, field.FWeiSu, field.Built_in, field.Sequence_ 
                            From HRMS_Fields field 
                                Inner join HRMS_Tables tab on field.TableId=tab.ID 
                            Where tab.sys_table_name =@refViewName
                            ";
            // Unlike the other name lookups, this parameter is sized 50, not 100.
            return DbUtils.ExecuteDataSet(getSql, DbUtils.MakeNVarCharInParam("@refViewName", refViewName, 50)).Tables[0];
        }

        /// <summary>
        /// 获取表的结构
        /// </summary>
        /// <param name="tableName">表名称</param>
        public DataTable GetTableStructure(string tableName)
        {
            /*
             * 功能描述：得到表中的详细结构
             * 参数：表名
             */
            StringBuilder structureSql = new StringBuilder();
            // The result has one row per column of a user table (xtype 'U'), with dtproperties
            // excluded. IsKeyField counts PK objects whose index contains this column, following
            // syscolumns, then sysindexkeys, then sysindexes, then sysobjects; a nonzero count
            // marks a primary-key column. ColumnLength is the PRECISION property, a null Scale
            // becomes 0, and a column with no default gets '' as DefaultValue.
            structureSql.Append(@"SELECT	d.name as TableName, 	-- 表名
	                            a.colorder , 		--字段序号, 
	                            a.name as ColumnName, 	-- 字段名, 
	                            COLUMNPROPERTY( a.id,a.name,'IsIdentity') as IsIdentity ,	--标识 
	                            (SELECT count(*) 
		                                FROM sysobjects 
		                                WHERE (name in 
			 	                            (SELECT name 
			                                 FROM sysindexes 
			                                 WHERE (id = a.id) 
			                                       AND (indid in (SELECT indid 
					                                  FROM sysindexkeys 
					                                  WHERE (id = a.id) 
							                                AND (colid in (SELECT colid 
									                               FROM syscolumns 
									                               WHERE (id = a.id) 
										                            AND (name = a.name)
									                               )
						      		                            )
				 	    	                                  )
					                               )
			   	                            )
		    	                              ) 
			                              AND (xtype = 'PK')
	                            ) as IsKeyField ,	--主键	
	                            b.name  as ColumnType, 	--类型, 
	                            a.length as ByteLength,	--占用字节数, 
	                            COLUMNPROPERTY(a.id,a.name,'PRECISION') as ColumnLength, 	--长度, 
	                            isnull(COLUMNPROPERTY(a.id,a.name,'Scale'),0) as ColumnScale, 	--小数位数, 
	                            a.isnullable,				--允许空, 
	                            isnull(e.text,'') as DefaultValue	--默认值 
                            FROM syscolumns a 
                                left join systypes b on a.xtype=b.xusertype 
                                inner join sysobjects d on a.id=d.id and d.xtype='U' and d.name<>'dtproperties' 
                                left join syscomments e on a.cdefault=e.id 
                            where d.name = @TableName 
                            order by a.id,a.colorder ");
            // The parameter size is taken from tableName.Length, so a null tableName throws
            // NullReferenceException before any query runs.
            return DbUtils.ExecuteDataTable(structureSql.ToString(), DbUtils.MakeNVarCharInParam("@TableName", tableName, tableName.Length));
        }
        /// <summary>
        /// 取得“免导入表”
        /// </summary>
        public DataTable GetIOTable(List<string> tableNameList)
        {
            // Only the Name column is localized in this lookup.
            String strName = "Name";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strName = "Name_Cht";
                    break;
                case "EN":
                    strName = "Name_EN";
                    break;
                default:
                    strName = "Name";
                    break;
            }
            // Holds the extra OR clauses; it stays empty when the list has no entries.
            string whereTableName = string.Empty;
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // The counter gives each name its own parameter, so repeated names still bind
            // separately.
            int paramIndex = 0;
            foreach (string tableName in tableNameList)
            {
                // Post-increment numbers the parameters from zero: the first name becomes
                // @TableName0, the second @TableName1.
                string paramName = "@TableName" + paramIndex++;
                // For the list {"A","B"} this appends " OR sys_table_name = @TableName0 " and then
                // " OR sys_table_name = @TableName1 ".
                whereTableName += string.Format(" OR sys_table_name = {0} ", paramName);
                // A null entry is bound as an empty string rather than a null value.
                parameters.Add(DbUtils.MakeNVarCharInParam(paramName, tableName ?? string.Empty, 100));
            }
            // The fixed table name in the IN clause always matches, and the OR clauses follow it
            // in the WHERE. An empty list therefore returns only that fixed table; a null list
            // throws in the foreach above.
            string getHrmsTableSql = @"
                            SELECT ID, Name=" + strName + @",Description,sys_table_name
                            FROM hrms_tables 
                            WHERE upper(sys_table_name) IN ('HR_ATS_ORIGINALITYCARD')
                            " + whereTableName + @"
                            Order By FSequence Asc
                            ";
            // The result is returned unchanged; null is only the initial value before execution.
            DataTable dt = null;
            dt = DbUtils.ExecuteDataTable(getHrmsTableSql, parameters.ToArray());
            return dt;
        }

        /// <summary>
        /// 取得字段的数据字典相关信息
        /// </summary>
        /// <param name="fieldID">field字段的ID值</param>
        public DataTable GetFieldRefDictInfo(Guid fieldID)
        {
            // The LEFT JOINs are followed by non-null checks on every joined name. In effect, a
            // row comes back only when the field's reference field, its show field and the
            // reference field's table all resolve; otherwise the result is empty. The
            // RefFieldName, RefShowFieldName and refTable columns line up with the first three
            // parameters of GetFieldRefDataInfo.
            string strSql = @"Select field.ID,field.RefFieldID,RefShowFieldID=field.RefShowFieldID,field.FBusinessTypeID,
                            RefFieldName=refField.sys_field_name_,RefShowFieldName=refShowField.sys_field_name_,
                            refTable=refTable.sys_table_name
                            From HRMS_fields field
                              Left Join HRMS_fields refField on refField.ID = field.RefFieldID
                              Left Join HRMS_fields refShowField on refShowField.ID = field.RefShowFieldID
                              Left Join HRMS_Tables refTable on refTable.ID = refField.TableID
                            Where field.RefFieldID is not null And refField.sys_field_name_ is not null 
                              And refShowField.sys_field_name_ is not null And refTable.sys_table_name is not null
                              And field.ID=@fieldID
                            ";
            // The field ID goes in as the @fieldID GUID parameter.
            return DbUtils.ExecuteDataSet(strSql, DbUtils.MakeGuidInParam("@fieldID", fieldID)).Tables[0];
        }

        /// <summary>
        /// 得到引用数据
        /// </summary>
        /// <param name="refFieldName">引用的ID</param>
        /// <param name="refShowFieldName">引用的Name</param>
        /// <param name="refTable">引用的表</param>
        /// <param name="businessTypeID">业务类型</param>
        public DataTable GetFieldRefDataInfo(string refFieldName,string refShowFieldName,
            string refTable,string businessTypeID)
        {
            // Column and table names cannot be bound as parameters, so each is bracket-quoted by
            // QuoteName. Whatever the source names are, the results are aliased FID and FName.
            string strSql = @"Select FID=" + QuoteName(refFieldName) + @",FName=" + QuoteName(refShowFieldName) + @" 
                            From " + QuoteName(refTable) + @" 
                            ";
            // The table name is compared in lowercase, so any casing of hr_base_publiccode is
            // filtered by category type. Every other table returns all its rows.
            if (refTable.ToLower() == "hr_base_publiccode")
            {
                strSql = strSql + @" Where FCategoryTypeID=@businessTypeID";
                // A null businessTypeID is bound as an empty string.
                return DbUtils.ExecuteDataSet(strSql, DbUtils.MakeNVarCharInParam("@businessTypeID", businessTypeID ?? string.Empty, 100)).Tables[0];
            }
            return DbUtils.ExecuteDataSet(strSql).Tables[0];
        }

        /// <summary>
        /// 得到报表结构
        /// </summary>
        public DataTable GetReportFieldInfo(string reportName)
        {
            // Localizes the same three columns as the sys_table_name overload of GetHRMSFieldInfo.
            String strTableName = "tab.Name";
            String strName = "field.Name";
            String strRefShowFieldName = "field.FRefShowFieldName";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strTableName = "tab.Name_CHT";
                    strName = "field.Name_Cht";
                    strRefShowFieldName = "field.FRefShowFieldName_CHT";
                    break;
                case "EN":
                    strTableName = "tab.Name_EN";
                    strName = "field.Name_EN";
                    strRefShowFieldName = "field.FRefShowFieldName_EN";
                    break;
                default:
                    strTableName = "tab.Name";
                    strName = "field.Name";
                    strRefShowFieldName = "field.FRefShowFieldName";
                    break;
            }
            // The INNER JOIN to PUB_ReportFieldMembers keeps only fields registered for the named
            // report and adds their member.Status. Rows are sorted by table sequence, then field
            // sequence, then name, so a report's fields group by table.
            string getHrmsTableSql = @"
                 SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name = " + strName + @",
                        field.sys_field_name_,
                        TableName = " + strTableName + @",
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = " + strRefShowFieldName + @",
                        field.FBusinessTypeID,
                        FDataTypeFormat,
                        member.Status                               
                 From HRMS_Fields field 
                    Inner join HRMS_Tables tab on field.TableId = tab.ID   
                    Inner Join PUB_ReportFieldMembers member On field.ID = member.FieldID
                 Where member.ReportName = @reportName                 
                 ORDER BY tab.Fsequence,
                            field.Sequence_,
                            field.Name
                            ";

            // The report name is bound as an nvarchar parameter of size 100.
            return DbUtils.ExecuteDataTable(getHrmsTableSql, DbUtils.MakeNVarCharInParam("@reportName", reportName, 100));
        }

        /// <summary>
        /// 获取字段根据条件
        /// </summary>
        /// <param name="ids">字段ID列表</param>
        public DataTable GetFieldInfoByID(string ids)
        {
            // The list must exist before the SQL string is built: BuildGuidInList fills it while
            // producing the IN clause, and the same list is then passed to execution.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            String strTableName = "tab.Name";
            String strName = "field.Name";
            String strRefShowFieldName = "field.FRefShowFieldName";
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    strTableName = "tab.Name_CHT";
                    strName = "field.Name_Cht";
                    strRefShowFieldName = "field.FRefShowFieldName_CHT";
                    break;
                case "EN":
                    strTableName = "tab.Name_EN";
                    strName = "field.Name_EN";
                    strRefShowFieldName = "field.FRefShowFieldName_EN";
                    break;
                default:
                    strTableName = "tab.Name";
                    strName = "field.Name";
                    strRefShowFieldName = "field.FRefShowFieldName";
                    break;
            }
            // Looks fields up directly by ID across all tables. If ids holds no usable token, the
            // clause becomes IN (NULL) and no rows match.
            string getHrmsTableSql = @"
                 SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name = " + strName + @",
                        field.sys_field_name_,
                        TableName = " + strTableName + @",
                        tab.sys_table_name,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = " + strRefShowFieldName + @",
                        field.FBusinessTypeID,
                        FDataTypeFormat
                 From HRMS_Fields field 
                    Inner join HRMS_Tables tab on field.TableId = tab.ID 
                 Where field.ID in (" + BuildGuidInList(ids, parameters) + @")
                 ORDER BY tab.Fsequence,
                            field.Sequence_,
                            field.Name
                            ";

            return DbUtils.ExecuteDataTable(getHrmsTableSql, parameters.ToArray());
        }

        //根据id获取字段信息
        public string GetFieldNameByID(string ids)
        {
            // Filled by BuildGuidInList while the SQL is built, then used to run it.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Returns the physical table and field names for each listed field ID.
            string strSql = @"select field.sys_field_name_ as FieldName,tab.sys_table_name as TableName
                        from Hrms_Fields field Inner join HRMS_Tables tab on field.TableId = tab.ID 
                        where field.id in (" + BuildGuidInList(ids, parameters) + ")";
            DataTable dt = DbUtils.ExecuteDataTable(strSql, parameters.ToArray());
            string sFieldNames = "";
            // The null and empty checks make an unmatched or empty ID list return an empty string.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row adds an uppercased "[TABLE#FIELD]," token. Table t1 with field f1
                    // gives "[T1#F1],", and the trailing comma after the last token is kept.
                    sFieldNames += "[" + (dr["TableName"].ToString() + "#" + dr["FieldName"].ToString()).ToUpper() + "],";
                }
            }
            return sFieldNames;
        }

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket inside it, so "a]b" becomes
        /// "[a]]b]". A null name throws NullReferenceException.
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Turns a comma-separated list of IDs into parameter names for an IN clause and adds one
        /// GUID parameter per ID to the caller's list.
        /// </summary>
        private static string BuildGuidInList(string ids, List<IDbDataParameter> parameters)
        {
            StringBuilder names = new StringBuilder();
            // A null ids string is treated as empty and yields no parameters.
            foreach (string item in (ids ?? string.Empty).Split(','))
            {
                // Strips whitespace, then single quotes, then whitespace again. The input " 'x' "
                // becomes x, and blank entries such as those from ",," are skipped.
                string token = item.Trim().Trim('\'').Trim();
                if (token.Length == 0)
                {
                    continue;
                }
                // Names come from the list's current count, so numbering continues after any
                // parameters already present. Input "a,b" on an empty list gives @ID0 and @ID1.
                string paramName = "@ID" + parameters.Count;
                if (names.Length > 0)
                {
                    names.Append(",");
                }
                names.Append(paramName);
                // A token that is not a valid GUID throws FormatException, which stops the whole
                // query.
                parameters.Add(DbUtils.MakeGuidInParam(paramName, new Guid(token)));
            }
            // Returning "NULL" keeps "IN (NULL)" valid SQL that matches nothing when no IDs were
            // given.
            return names.Length > 0 ? names.ToString() : "NULL";
        }

        /// <summary>
        /// 获取指定表的字段
        /// </summary>
        public DataTable GetHRMSFieldInfo(List<Guid> tableID, List<Guid> excludeField, List<Guid> includeField)
        {
            // Each list becomes a comma-separated run of quoted GUID literals, placed straight
            // into the SQL text.
            string sTabId = "";
            string sExField = "";
            string sInField = "";
            // A null list for any of the three arguments throws in its foreach.
            foreach (Guid id in tableID)
            {
                sTabId = sTabId + "'" + id.ToString() + "',";
            }
            foreach (Guid id in excludeField)
            {
                sExField = sExField + "'" + id.ToString() + "',";
            }
            foreach (Guid id in includeField)
            {
                sInField = sInField + "'" + id.ToString() + "',";
            }
            if (sTabId.Length>0)
            {
                // Drops the trailing comma left by the loop, so "'g1','g2'," becomes "'g1','g2'".
                sTabId = sTabId.Substring(0, sTabId.Length - 1);
            }
            else
            {
                // "tab.ID in (NULL)" matches no table, so with no table IDs only explicitly
                // included fields come back.
                sTabId = "NULL";
            }

            if (sExField.Length > 0)
            {
                sExField = sExField.Substring(0, sExField.Length - 1);
            }
            else
            {
                // A subquery that returns no rows makes "NOT IN" exclude nothing. "NOT IN (NULL)"
                // would evaluate to unknown for every row and drop all the table's fields.
                sExField = "SELECT CAST(NULL AS uniqueidentifier) WHERE 1=0";
            }

            if (sInField.Length > 0)
            {
                sInField = sInField.Substring(0, sInField.Length - 1);
            }
            else
            {
                // "field.ID in (NULL)" matches nothing, so with no included IDs the result holds
                // only fields of the listed tables.
                sInField = "NULL";
            }
            
            String strTableName="tab.Name";
            String strName = "field.Name";
            String strRefShowFieldName = "field.FRefShowFieldName";
            // Same three-column language mapping as the other field queries.
            switch (ResourceProxy.Language.ToUpper())
            {
                case "CHT":
                    
                    strTableName = "tab.Name_CHT";
                    strName = "field.Name_Cht";
                    strRefShowFieldName = "field.FRefShowFieldName_CHT";
                    break;
                case "EN":
                    strTableName = "tab.Name_EN";
                    strName = "field.Name_EN";
                    strRefShowFieldName = "field.FRefShowFieldName_EN";
                    break;
                default:
                    strTableName = "tab.Name";
                    strName = "field.Name";
                    strRefShowFieldName = "field.FRefShowFieldName";
                    break;
            }
            // A field is returned if it is in the include list, or if it belongs to a listed table
            // and is not in the exclude list. The exclude list applies only to the table branch,
            // so a field in both the include and exclude lists is still returned. tabFsequence
            // exposes the table order used for sorting.
            string strSql = @"
                 SELECT tab.ID as TableID,
                        field.ID as FieldID,
                        Name = " + strName + @",
                        field.sys_field_name_,
                        TableName = " + strTableName + @",
                        tab.sys_table_name,
                        tab.Fsequence as tabFsequence,
                        field.DataType,
                        field.DataLength,
                        field.FWeiSu,            
	                    field.AllowNull ,
                        field.Built_in,
                        field.Category,
                        field.Sequence_,
                        field.Remark,
                        field.InputType,
                        field.ff7parameter,
                        field.RefFieldID,
                        field.FRefTableName,
                        field.FRefFieldName,
                        field.FRefTableNameAS,
                        FDataTypeFormat,
                        FRefShowFieldName = " + strRefShowFieldName + @",
                        field.FBusinessTypeID,
                        FDataTypeFormat
                 From HRMS_Fields field 
                    Inner join HRMS_Tables tab on field.TableId = tab.ID 
                 Where field.ID in (" + sInField + @")
                    or (tab.ID in (" + sTabId + @") and field.ID not in (" + sExField + @"))
                 ORDER BY tab.Fsequence,
                            field.Sequence_,
                            field.Name
                            ";

            // Runs with no parameters, since every ID is already written into the SQL text as a
            // literal.
            return DbUtils.ExecuteDataTable(strSql);
        }
    }
}
