// Stand-in for the platform's SQL dialect translator (Kingdee.BOS), which cannot be had here.
// The program's SQL is T-SQL; the database layer (the OLE DB replacement) turns it into the
// dialect of the server it reaches, so T-SQL is handed on unchanged.
using System;

namespace Kingdee.BOS.SystemFramework.Constraint
{
    public class Translate
    {
        public string TranSql(string sql, DB db)
        {
            switch (db)
            {
                case DB.Sqlserver:
                    return sql;
                default:
                    throw new NotSupportedException("SQL translation to " + db + " is not available.");
            }
        }
    }
}
