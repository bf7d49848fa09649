/*
 * Generic single-table data access: a subclass passes its table and key column to the constructor,
 * and the shared methods splice those names into SQL text with string.Format while row values
 * travel as typed parameters through DbUtils. Delete, GetItem and GetEntity match on the key
 * column, GetAll reads the whole table, and CheckExists tests a uniqueness condition on any named
 * column.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Kingdee.K3.HR.DataAccess
{
    public class BaseDB
    {
        /// <summary>
        /// Table and key column names go in as text, not as parameters. The parameterless
        /// constructor leaves both null, which string.Format renders as empty, so a subclass using
        /// it must assign them before any query method runs.
        /// </summary>
        protected string m_tableName;
        protected string m_primaryKey;
        public BaseDB()
        { }

        public BaseDB(string tableName, string primaryKey)
        {
            m_tableName = tableName;
            m_primaryKey = primaryKey;
        }

        public virtual int Add(Object entity)
        {
            return 0;
        }

        public virtual void Update(Object entity)
        {
        }

        public virtual void Delete(int id)
        {
            string strSQL = "DELETE FROM {0} WHERE {1} = @id";
            strSQL = string.Format(strSQL, m_tableName, m_primaryKey);
            Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteNonQuery(strSQL, Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeInt32InParam("@id", id));
        }

        public virtual void Delete(Guid id)
        {
            string strSQL = "DELETE FROM {0} WHERE {1} = @id";
            strSQL = string.Format(strSQL, m_tableName, m_primaryKey);
            Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteNonQuery(strSQL, Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeGuidInParam("@id", id));
        }

        public DataSet GetItem(int id)
        {
            string strSQL = "SELECT * FROM {0} WHERE {1} = @id";
            strSQL = string.Format(strSQL, m_tableName, m_primaryKey);
            return Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataSet(strSQL, Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeInt32InParam("@id", id));
        }

        public DataSet GetItem(Guid id)
        {
            string strSQL = "SELECT * FROM {0} WHERE {1} = @id";
            strSQL = string.Format(strSQL, m_tableName, m_primaryKey);
            return Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataSet(strSQL, Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeGuidInParam("@id", id));
        }

        /// <summary>
        /// Returns an open reader rather than a filled DataSet and does not dispose it, so the
        /// caller reads the row and must dispose the reader.
        /// </summary>
        public IDataReader GetEntity(int id)
        {
            string strSQL = "SELECT * FROM {0} WHERE {1} = @id";
            strSQL = string.Format(strSQL, m_tableName, m_primaryKey);
            return Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteReader(strSQL, Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeInt32InParam("@id", id));
        }

        public DataSet GetAll()
        {
            string strSQL = "SELECT * FROM {0}";
            strSQL = string.Format(strSQL, this.m_tableName);
            return Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteDataSet(strSQL);
        }

        /// <summary>
        /// fieldValue becomes text through Convert.ToString, with null becoming an empty string,
        /// and is compared as nvarchar(4000). The scalar is 1 when any row matches, and a null
        /// scalar is read as no match.
        /// </summary>
        public bool CheckExists(string fieldName, object fieldValue)
        {
            object returnValue;
            string strSQL = "SELECT 1 FROM {0} WHERE {1} = @fieldValue";
            strSQL = string.Format(strSQL, m_tableName, fieldName);
            returnValue = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteScalar(strSQL,
                Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeNVarCharInParam("@fieldValue", Convert.ToString(fieldValue), 4000));
            if (returnValue == null) return false;
            return true;
        }
        /// <summary>
        /// Same test, but rows whose oldField equals oldValue are ignored. For example, it checks
        /// that a new name is unused by every row except the one being edited, whose key is passed
        /// as oldValue.
        /// </summary>
        public bool CheckExists(string fieldName, object fieldValue, string oldField, object oldValue)
        {
            object returnValue;
            string strSQL = "SELECT 1 FROM {0} WHERE {1} = @fieldValue And {2} <> @oldValue";
            strSQL = string.Format(strSQL, m_tableName, fieldName, oldField);
            returnValue = Kingdee.K3.HR.ServerCommon.Data.DbUtils.ExecuteScalar(strSQL,
                Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeNVarCharInParam("@fieldValue", Convert.ToString(fieldValue), 4000),
                Kingdee.K3.HR.ServerCommon.Data.DbUtils.MakeNVarCharInParam("@oldValue", Convert.ToString(oldValue), 4000));
            if (returnValue == null) return false;
            return true;
        }
    }
}
