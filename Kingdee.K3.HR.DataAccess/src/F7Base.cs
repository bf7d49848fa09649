/*
 * Plain data holders: SqlStruct pairs a SQL string with ParamField entries, and each ParamField
 * maps a parameter name to a field name.
 */
namespace Kingdee.K3.HR.DataAccess{
    public class SqlStruct
    {
        private string sql;
        private ParamField[] paramFields;

        /// <summary>
        /// Leaves both values null until the properties are set.
        /// </summary>
        public SqlStruct()
        {
        }

        /// <summary>
        /// Stores the array reference itself, so later changes to the caller's array show through
        /// ParamFields.
        /// </summary>
        public SqlStruct(string sql, ParamField[] paramFields)
        {
            this.sql = sql;
            this.paramFields = paramFields;
        }

        public string SQL
        {
            get { return sql; }
            set { sql = value; }
        }

        public ParamField[] ParamFields
        {
            get { return paramFields; }
            set { paramFields = value; }
        }

    }

    public class ParamField
    {
        private string paramName;
        private string fieldName;

        public ParamField(string paramName, string fieldName)
		{
			this.paramName = paramName;
			this.fieldName = fieldName;
		}

        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

    }

}
