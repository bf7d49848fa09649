/*
 * Copies a single business-table row into a history table, following one HistoryRelation and its
 * field-mapping details. Save first calls Check and then BuildSQL. BuildSQL reads the source table
 * name, selects rows using BusiWhere, and, based on OperType, hands the first row to
 * BuildInsertSQL or BuildUpdateSQL, which subclasses supply. Save executes the resulting SQL only
 * when it is not empty. ParseRuleInsert builds an INSERT from the mapped fields. It puts any extra
 * columns from nameValueCollection before them, and it offers the hooks InitOtherFieldValue and
 * UpdateBeforeInsert for subclasses to fill.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.ServerCommon;

namespace Kingdee.K3.HR.BusinessFacade
{
    public abstract class ParseRule
    {
        /// <summary>
        /// The relation supplies the table IDs, BusiWhere and OperType; the details supply the
        /// pairs of business and history field IDs.
        /// </summary>
        protected HistoryRelation historyRelation;
        protected IList<HistoryRelationDetail> historyRelationDetail;
        protected Guid emID;

        public ParseRule(HistoryRelation hr,IList<HistoryRelationDetail> hrd,Guid emID)
        {
            this.historyRelation = hr;
            this.historyRelationDetail = hrd;
            this.emID = emID;
        }        

        /// <summary>
        /// By default the check always passes; a subclass can override it to stop Save.
        /// </summary>
        public virtual bool Check()
        {
            return true;
        }

        public virtual void Save()
        {
            if (!Check())
            {
                // When the check fails, no SQL is built or executed.
                throw new Exception("check failure!");
            }
            
             string sql = BuildSQL ();

             // An empty string means either no source row was found or no field could be mapped.
             if (sql != "")
             {
                 
                 DbUtils.ExecuteNonQuery(sql);

             }
        }
        /// <summary>
        /// 创建SQL语句，依据业务表信息从源业务表中查询数据并创建算法要执行的SQL语句
        /// </summary>
        /// <returns></returns>
        protected string BuildSQL()
        {
            string retValue = "";

            StringBuilder selectSource = new StringBuilder();
            // GetHRMSTableInfo must return at least one row, because Rows[0] is read without a
            // check.
            TableInfo tableInfo = new TableInfo();
            //源数据表信息
            DataTable sourceBusiTable = tableInfo.GetHRMSTableInfo(historyRelation.BusiTableID);
            //源数据表名
            string sourceBusiTableName = sourceBusiTable.Rows[0]["sys_table_name"].ToString();

            // BusiWhere is appended verbatim after the table name, so it must be a complete clause
            // such as a where clause, or empty to read every row.
            selectSource.Append("select * from ");
            selectSource.Append(sourceBusiTableName);
            selectSource.Append(" ");
            selectSource.Append(historyRelation.BusiWhere);

            DataTable sourceBusiTableRow = DbUtils.ExecuteDataTable(selectSource.ToString());
            //获取源数据表中fields列表
            if (sourceBusiTableRow == null || sourceBusiTableRow.Rows.Count == 0)
            {
                return retValue;   //如果没有源表数据，则什么也不做，这儿有两层意思，一个是时间点早于最后一笔数据变更的时间点，二是时间点晚于。
            }
            DataTable busiFieldRow = tableInfo.GetHRMSFieldInfo(historyRelation.BusiTableID);
            // Only the first source row is copied, even when BusiWhere matches several rows. An
            // OperType of 0 builds an insert, and any other value builds an update.
            if (historyRelation.OperType == 0)
            {//insert(正式表->历史表) 或者 insert- insert(历史表-> 历史表)   
                //面向历史表生成insert sql
                retValue = BuildInsertSQL(sourceBusiTableRow.Rows[0], busiFieldRow);
            }
            else
            {//update(正式表->历史表)    
                //面向历史表生成update sql
                retValue = BuildUpdateSQL(sourceBusiTableRow.Rows[0], busiFieldRow);
            }
            return retValue;
        }

        protected abstract string BuildUpdateSQL(DataRow dr,DataTable sourceTableFields);
        protected abstract string BuildInsertSQL(DataRow dr,DataTable sourceTableFields);
        /// <summary>
      /// 取得与field对应的字段名
      /// </summary>
      /// <param name="tableFields"></param>
      /// <param name="id"></param>
      /// <returns></returns>
        protected string GetFieldName(DataTable tableFields, Guid id)
        {
            // Looks up the field's row by the ID or FieldID column, whichever the metadata table
            // has, and returns its sys_field_name_. It returns an empty string when no row matches
            // or the column is absent.
            string retValue = "";
            DataRow[] rows=new DataRow[1];
            if (tableFields.Columns.Contains("ID"))
            {
                // The ID is compared as text, for example ID='<guid string>'.
                rows = tableFields.Select("ID='" + id.ToString() + "'");
            }
            else if(tableFields.Columns.Contains("FieldID"))
            {
                rows = tableFields.Select("FieldID='" + id.ToString() + "'");
            }
            if (rows!=null&&rows.Length > 0&& rows[0].Table.Columns.Contains("sys_field_name_"))
            {
               retValue = rows[0]["sys_field_name_"].ToString();
            }
            return retValue;
        }
    }

    public class ParseRuleInsert : ParseRule
    {
        /// <summary>
        /// Holds extra column names and values that are placed before the mapped columns;
        /// subclasses fill it in InitOtherFieldValue.
        /// </summary>
        protected System.Collections.Specialized.NameValueCollection nameValueCollection;

        public ParseRuleInsert(HistoryRelation historyRelation, IList<HistoryRelationDetail> historyRelationDetailCollection, Guid emID)
            : base(historyRelation, historyRelationDetailCollection, emID)
        {
            nameValueCollection = new System.Collections.Specialized.NameValueCollection();
        }

        protected override string BuildInsertSQL(DataRow dr, DataTable sourceTableFields)
        {
                StringBuilder insertSql = new StringBuilder();
                StringBuilder columnNames = new StringBuilder();
                StringBuilder columnValues = new StringBuilder();

                TableInfo tableInfo = new TableInfo();
                //目标数据表
                DataTable goalTableInfo = tableInfo.GetHRMSTableInfo(historyRelation.HisTableID);

                // The target table's metadata must have at least one row, just as for the source
                // table.
                string goalTableName = goalTableInfo.Rows[0]["sys_table_name"].ToString();
                DataTable goalFields = tableInfo.GetHRMSFieldInfo(historyRelation.HisTableID);

                string key;
                string fieldID;
                // A mapping is used only when both the business field and the history field
                // resolve to column names; any other mapping is silently skipped.
                foreach (HistoryRelationDetail hrd in historyRelationDetail)
                {
                    //源业务表的字段id
                    //sourceTableFields:源业务表的字段列表
                    key = GetFieldName(sourceTableFields, hrd.BusiFieldID);

                    fieldID = GetFieldName(goalFields, hrd.HisFieldID);

                    if (key != "" && fieldID != "")
                    {
                        // DBNull becomes the literal null. Every other value is written as a
                        // quoted string with its single quotes doubled, so O'Brien becomes
                        // 'O''Brien', and the database converts it to the column's type.
                        if (dr[key] == System.DBNull.Value)
                        {
                            columnNames.Append(fieldID);
                            columnNames.Append(",");
                            columnValues.Append("null");
                            columnValues.Append(",");
                        }
                        else
                        {
                            columnNames.Append(fieldID);
                            columnNames.Append(",");
                            columnValues.Append("'");
                            columnValues.Append(dr[key].ToString().Replace("'", "''"));
                            columnValues.Append("'");
                            columnValues.Append(",");
                        }
                    }
                }
                // The hooks run only when at least one field was mapped, and they run before the
                // INSERT text is assembled.
                if (columnNames.Length > 0 )
                {
                    //初始化其他字段
                    this.InitOtherFieldValue();
                    //其他表中数据的变更
                    this.UpdateBeforeInsert(goalTableName);

                    // Removes the trailing comma that each appended name and value leaves behind.
                    columnNames = columnNames.Remove(columnNames.Length - 1, 1);
                    columnValues = columnValues.Remove(columnValues.Length - 1, 1);

                    insertSql.Append("insert into ");
                    insertSql.Append(goalTableName);
                    insertSql.Append("(");
                    // The extra keys are read once and used in the same order for both the name
                    // list and the value list, so each name lines up with its value. For example,
                    // an extra FA of 'x' and a mapped FB of 'y' give insert into T(FA,FB)
                    // values('x','y').
                    string[]keys = nameValueCollection.AllKeys;
                    foreach (string extraField in keys )
                    {
                        insertSql.Append(extraField);
                        insertSql.Append(",");
                    }
                    insertSql.Append(columnNames.ToString());
                    insertSql.Append(") values(");
                    foreach (string extraField in keys)
                    {
                        string extraValue=nameValueCollection.Get(extraField);
                        // A key with a null value is written as SQL null. NameValueCollection.Get
                        // joins several values added under the same key with commas.
                        if (extraValue == null)
                        {
                            insertSql.Append("null");
                            insertSql.Append(",");
                        }
                        else
                        {
                            insertSql.Append("'");
                            insertSql.Append(extraValue.Replace("'", "''"));
                            // Each extra value ends with a comma, so the mapped values follow
                            // directly without a separator check.
                            insertSql.Append("',");
                        }
                    }
                    insertSql.Append(columnValues);
                    insertSql.Append(")");

                    return insertSql.ToString();
                }

                //没有数据项，不执行 
                return "";
        }

        /// <summary>
        /// Runs just before the INSERT text is built, so values added to nameValueCollection here
        /// become extra columns; the base version adds nothing.
        /// </summary>
        protected virtual void InitOtherFieldValue()
        {
        }

        /// <summary>
        /// Receives the target table name and runs before Save executes the INSERT; the base
        /// version does nothing.
        /// </summary>
        protected virtual void UpdateBeforeInsert(string goalTableName)
        {
        }

        protected override string BuildUpdateSQL(DataRow dr, DataTable sourceTableFields)
        {
            // Always returns an empty string, so Save executes nothing when OperType is not 0.
            return "";
        }    
    }
}
