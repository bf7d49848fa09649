// Stand-in for the platform's data access (Kingdee.BOS), which cannot be had here: runs the
// caller's SQL with its parameters on the connection that the KDConnectionInfo names, through
// the program's database layer (System.Data.OleDb names, pointed at the replacement in
// stubs/OleDb).
using System;
using System.Data;
using System.Data.OleDb;

namespace Kingdee.BOS.SystemFramework
{
    public static class KDDataAccess
    {
        /// <summary>Runs the statement; true once it has run (a failure throws).</summary>
        public static bool ExecuteSQL(KDConnectionInfo connInfo, string sql, params KDParameter[] parameters)
        {
            using (OleDbConnection conn = new OleDbConnection(connInfo.ConnectionString))
            using (OleDbCommand cmd = MakeCommand(conn, sql, parameters))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        public static DataSet GetDataSet(KDConnectionInfo connInfo, string sql, params KDParameter[] parameters)
        {
            DataSet ds = new DataSet();
            using (OleDbConnection conn = new OleDbConnection(connInfo.ConnectionString))
            using (OleDbCommand cmd = MakeCommand(conn, sql, parameters))
            {
                conn.Open();
                new OleDbDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }

        public static DataTable GetTable(KDConnectionInfo connInfo, string sql, params KDParameter[] parameters)
        {
            DataSet ds = GetDataSet(connInfo, sql, parameters);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        private static OleDbCommand MakeCommand(OleDbConnection conn, string sql, KDParameter[] parameters)
        {
            // The platform binds @name markers by name; OLE DB binds ? markers in order of appearance.
            System.Collections.Generic.List<KDParameter> byName = new System.Collections.Generic.List<KDParameter>();
            if (parameters != null)
            {
                sql = System.Text.RegularExpressions.Regex.Replace(sql, @"(?<![@\w])@\w+", m =>
                {
                    KDParameter named = Array.Find(parameters, x => string.Equals(x.Name, m.Value, StringComparison.OrdinalIgnoreCase));
                    if (named == null) return m.Value;
                    byName.Add(named);
                    return "?";
                });
            }
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            if (parameters != null)
            {
                foreach (KDParameter p in byName.Count > 0 ? byName.ToArray() : parameters)
                {
                    // A Bool parameter that carries a number (the approval opinions 1, 2, -1, 0) keeps the number.
                    OleDbParameter op = new OleDbParameter(p.Name, p.DataType == KDDataType.Bool && p.Value is int ? OleDbType.Integer : ToOleDbType(p.DataType));
                    if (p.Size > 0 && p.DataType != KDDataType.Text)
                    {
                        op.Size = p.Size;
                    }
                    op.Value = p.Value ?? DBNull.Value;
                    cmd.Parameters.Add(op);
                }
            }
            return cmd;
        }

        private static OleDbType ToOleDbType(KDDataType type)
        {
            switch (type)
            {
                case KDDataType.Int: return OleDbType.Integer;
                case KDDataType.Bool: return OleDbType.Boolean;
                case KDDataType.DateTime: return OleDbType.Date;
                case KDDataType.Text: return OleDbType.LongVarWChar;
                case KDDataType.AnsiStringFix: return OleDbType.Char;
                case KDDataType.String:
                case KDDataType.KDString: return OleDbType.VarChar;
                default: return OleDbType.VarWChar;
            }
        }
    }
}
