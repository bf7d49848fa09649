/*
 * Loads HR table and field metadata from the hrms_tables and hrms_fields tables, and maps database
 * type names to SqlDbType values. Every query goes through GetDataTable, which hands the SQL text
 * to DbUtils.RunSelectCommand and returns the filled table. GetHrTableMetaData can also load a
 * table's fields. While doing so it records which field is the foreign key and which holds the
 * default singleton value. Lookups that do not find exactly one row throw instead of returning
 * null.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Kingdee.ERP.HRMS.Data;


namespace Kingdee.ERP.HRMS.Common
{
    public class HrDbHelp
    {
        public HrDbHelp()
        {
        }
        public static HrFieldMetaData GetHrFieldMetaData(Guid fieldID)
        {
            HrFieldMetaData item = new HrFieldMetaData();
            // Guid.ToString gives the hyphenated form, so the id fits inside the quoted literal as
            // written.
            DataTable dt = GetDataTable(string.Format("select * from hrms_fields where id = '{0}'",fieldID.ToString()));
            
            // Both zero rows and duplicate rows fail here, so callers get a result only when the
            // id matches exactly one record.
            if(dt.Rows.Count!=1)
               throw new Exception(string.Format("field[{0}] is not found in hrms_fields", fieldID.ToString()));
           
            item  =new HrFieldMetaData(dt.Rows[0]);
            return item;
        }
        public static HrTableMetaData GetHrTableMetaData(Guid tableID,bool isInitFields)
        {
            HrTableMetaData item = new HrTableMetaData();
            DataTable dt = GetDataTable(string.Format("select * from hrms_tables where id = '{0}'", tableID.ToString()));

            if (dt.Rows.Count != 1)
                throw new Exception(string.Format("table[{0}] is not found in hrms_tables", tableID.ToString()));

            // The placeholder created above is replaced here; with isInitFields false the returned
            // object has no fields added to HtFieldList.
            item = new HrTableMetaData(dt.Rows[0]);
            
            if (isInitFields)
            {
                // Every field row whose tableid matches is loaded, in the order the query returns
                // them.
                string sql = string.Format("select * from hrms_fields where tableid = '{0}'", tableID.ToString());
                DataTable dt_fields = GetDataTable(sql);
                HrFieldMetaData fi;
                foreach (DataRow r in dt_fields.Rows)
                {
                    fi=new HrFieldMetaData(r);
                    // Matching is case-insensitive, and views never get a ForeignKeyID or
                    // DefaultSingletonValueFieldID. If several fields match, the last one wins.
                    if (!item.IsView && fi.Sys_field_name_.ToLower() == "em_id")
                        item.ForeignKeyID = fi.ID;
                    if (!item.IsView && fi.Sys_field_name_.ToLower() == "isdefaultsingletonvalue")
                        item.DefaultSingletonValueFieldID = fi.ID;

                    // One specific field has its display names replaced in Chinese, Traditional
                    // Chinese and English, whatever the database holds.
                    if (fi.ID == new Guid("8B27D948-C2EC-41CD-86EE-2B01FF91F97B"))
                    {
                        fi.Name = "录用组织单元名称";
                        fi.Name_Cht = "錄用組織單元名稱";
                        fi.Name_En = "Name of employing org. unit";
                    }

                    item.HtFieldList.Add(fi.ID, fi);
                }
            }
            return item;
        }
        public static SqlDbType ConvertToSqlDbType(string datatype)
        {
            // This starting value is never returned as a fallback, because every case either
            // assigns a result or throws.
            SqlDbType result = SqlDbType.UniqueIdentifier;
            // Matching is case-insensitive, so "NVarChar" and "nvarchar" both give
            // SqlDbType.NVarChar; a null datatype throws before any case is checked.
            switch (datatype.ToLower())
            {
                
                case "uniqueidentifier":
                    result = SqlDbType.UniqueIdentifier;
                    break;
                case "nvarchar":
                    result = SqlDbType.NVarChar;
                    break;
                case "varchar":
                    result = SqlDbType.VarChar;
                    break;
                case "int":
                    result = SqlDbType.Int;
                    break;
                case "datetime":
                    result = SqlDbType.DateTime;
                    break;
                case "decimal":
                    result = SqlDbType.Decimal;
                    break;
                case "bit":
                    result = SqlDbType.Bit;
                    break;
                case "tinyint":
                    result = SqlDbType.TinyInt;
                    break;
                case "nchar":
                    result = SqlDbType.NChar;
                    break;
                default:
                    // Unlisted types such as "bigint" throw, with the type name as the message.
                    throw new Exception(datatype);
            }
            return result;
        }
        public static DataTable GetDataTable(string selectString)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(selectString, out dt);
            return dt;
        }
    }

}
