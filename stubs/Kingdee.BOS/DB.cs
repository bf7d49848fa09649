// Stand-in for the maker's platform assembly Kingdee.BOS (database kinds), which cannot be had
// here: plain stand-in, the members its callers name.
namespace Kingdee.BOS.SystemFramework
{
    public enum DB
    {
        Sqlserver = 0,
        Oracle = 1,
        Sybase = 2,
        DB2 = 3,
        MSSQL2000 = Sqlserver,
        SqlServer2000 = Sqlserver,
        MSSQL2005 = 4,
        Oracle10G = 5,
        MySQL5 = 6,
        Mssql = Sqlserver,
        Mysql = MySQL5,
        Pgsql = 7,
        MsServer = Sqlserver
    }
}
