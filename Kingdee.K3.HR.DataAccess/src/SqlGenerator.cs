/*
 * Builds SELECT statements for an entity type from its metadata. The base query lists every mapped
 * column of the mapped table, and the other two methods append either a primary-key filter or a
 * single foreign-key filter. Each result carries ParamFields that pair entity property names with
 * SQL parameter names.
 */
using System;
using System.Linq;
using System.Text;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// SQLGenerator
    /// </summary>
    public class SqlGenerator
    {
        public SqlStruct GenerateSimpleSelectSql(Type entityType)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            string tableName = MetaDataManager.GetMetaData(entityType).MapTable;
            string[] columns = MetaDataManager.GetDbColumns(entityType).ToArray();
            sqlBuilder.Append("SELECT ");
            // Columns are joined with commas, with no WHERE clause, and the parameter list is
            // null.
            sqlBuilder.Append(string.Join(",", columns));
            sqlBuilder.Append(" FROM ");
            sqlBuilder.Append(tableName);

            return new SqlStruct(sqlBuilder.ToString(), null);
        }

        public SqlStruct GenerateSelectSqlByPrimaryKey(Type entityType)
        {
            string sql = this.GenerateSimpleSelectSql(entityType).SQL;

            EntityMetaData md = MetaDataManager.GetMetaData(entityType);
            string[] where = new string[md.PrimaryKeys.Length];
            ParamField[] paramFields = new ParamField[md.PrimaryKeys.Length];
            for (int i = 0; i < md.PrimaryKeys.Length; i++)
            {
                string proName = md.PrimaryKeys[i];
                string columnName = md.FieldMetaDatas[proName].ColumnName;
                where[i] = new StringBuilder().Append(md.MapTable).Append(".").Append(columnName).Append("=@").Append(columnName).ToString();
                paramFields[i] = new ParamField(proName, "@" + columnName);
            }

            StringBuilder sqlBuilder = new StringBuilder(sql);
            sqlBuilder.Append(" WHERE ");
            sqlBuilder.Append(string.Join(" AND ", where));
            return new SqlStruct(sqlBuilder.ToString(), paramFields);
        }

        public SqlStruct GenerateSelectSqlByParent(Type entityType, string forignKey)
        {
            string sqlHead = this.GenerateSimpleSelectSql(entityType).SQL;

            string column = forignKey;

            // The foreign key name is used as both the column name and the property name, without
            // a table prefix.
            string where = column + "=@" + column;

            ParamField[] paramFields = new ParamField[] { new ParamField(forignKey, "@" + column) };
            StringBuilder sqlBuilder = new StringBuilder(sqlHead);
            sqlBuilder.Append(" WHERE ");
            sqlBuilder.Append(where);

            return new SqlStruct(sqlBuilder.ToString(), paramFields);
        }
    }
}
