// Stand-in for the COM middleware HrmsSystem (sign-in, licence, payroll bridge, SMS), which cannot
// be had here. Plain stand-in: only the members that the program calls. Every licence question is
// answered "no licence", and nothing passes that check. The account sets it lists are the one
// database that the connection setting names (the environment variable HR_DB_CONNECTION, else
// appSettings "ConnectionString" of the web root's Web.config). Sign-in checks the account's
// password against the program's own user table (HRMS_Users), then finds no licence.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Security.Cryptography;
using System.Text;
using ADODB;
using Stubs.OleDb;

namespace HrmsSystem
{
    public interface SystemFuncs
    {
        int LogStart(string funcName);
        void LogEnd(int funcID, int status);
        long Login(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection);
        long LoginCRM(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection);
        long LoginCRMSSO(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection);
        bool Logout(string systemID, string databaseID, string workstation);
        Recordset GetDBLists(string companyNumber, string password);
        Recordset GetHRSerciveAcctList();
        int GetLicenseNumber(string newSysKey);
        int GetGrantEmployeeSum();
        object VerifyCompany(string companyNumber, string password);
        string GetProfile(string ssosrv, string category, string def);
        string GetAccountName(int accId);
        string GetPortServerAddress();
        object CheckACard(string propStr, string userName, string password, string acctName, string languageType);
        string GetLicenseInfo();
        string GetServerUrl(string clientID, string language);
        string CheckLicFile(string language);
    }

    public class SystemFuncsClass : SystemFuncs
    {
        /// <summary>The sign-in middleware's code for "no licence card could be found".</summary>
        public const long NoLicence = -1;

        private static int lastLogID;

        public int LogStart(string funcName) { return ++lastLogID; }
        public void LogEnd(int funcID, int status) { }

        /// <summary>The sign-in middleware's code for "the sign-in record does not exist".</summary>
        public const long NoRecord = -6;

        /// <summary>
        /// Signs in to the account set's database that connection names: an account whose password
        /// does not match HRMS_Users is refused (NoRecord); a matching one gets the licence answer,
        /// which is always NoLicence.
        /// </summary>
        public long Login(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection)
        {
            if (!PasswordMatches(connection, userName, password))
            {
                return NoRecord;
            }
            return NoLicence;
        }

        /// <summary>
        /// Whether HRMS_Users holds the account with this password (PasswordHashValue: the MD5
        /// digest of the password's UTF-16LE text).
        /// </summary>
        private static bool PasswordMatches(string connection, string userName, string password)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connection;
            builder.Remove("Language");
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.Unicode.GetBytes(password ?? ""));
            }
            using (OleDbConnection conn = new OleDbConnection(builder.ConnectionString))
            using (OleDbCommand cmd = new OleDbCommand("SELECT count(1) FROM HRMS_Users WHERE Account = ? AND PasswordHashValue = ?", conn))
            {
                cmd.Parameters.Add(new OleDbParameter("Account", userName ?? ""));
                cmd.Parameters.Add(new OleDbParameter("PasswordHashValue", hash));
                conn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar()) == 1;
            }
        }
        public long LoginCRM(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection) { return NoLicence; }
        public long LoginCRMSSO(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection) { return NoLicence; }
        public bool Logout(string systemID, string databaseID, string workstation) { return true; }

        /// <summary>
        /// The account sets: one row, account set 1, for the database of the connection setting
        /// (none when the setting is empty). Columns as the program reads them: FAcctID, FAcctNumber,
        /// FAcctName, the connection string at index 5, FIsPort.
        /// </summary>
        public Recordset GetDBLists(string companyNumber, string password)
        {
            DataTable table = new DataTable("AccountSets");
            table.Columns.Add("FAcctID", typeof(int));
            table.Columns.Add("FAcctNumber", typeof(string));
            table.Columns.Add("FAcctName", typeof(string));
            table.Columns.Add("FDBName", typeof(string));
            table.Columns.Add("FServer", typeof(string));
            table.Columns.Add("FConnectString", typeof(string));
            table.Columns.Add("FIsPort", typeof(int));
            string connection = ConnectionSetting();
            if (connection.Length > 0)
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connection;
                string database = builder.ContainsKey("Initial Catalog") ? builder["Initial Catalog"].ToString() : "";
                string server = builder.ContainsKey("Data Source") ? builder["Data Source"].ToString() : "";
                table.Rows.Add(1, "01", database, database, server, connection, 0);
            }
            return new Recordset(table);
        }

        private static string ConnectionSetting()
        {
            string connection = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(connection))
            {
                connection = ConfigurationManager.AppSettings["ConnectionString"];
            }
            return connection ?? "";
        }

        public Recordset GetHRSerciveAcctList() { return new Recordset(); }

        public int GetLicenseNumber(string newSysKey) { return 0; }
        public int GetGrantEmployeeSum() { return 0; }
        public object VerifyCompany(string companyNumber, string password) { return 0; }
        public string GetProfile(string ssosrv, string category, string def) { return def; }
        public string GetAccountName(int accId) { return ""; }
        public string GetPortServerAddress() { return null; }
        public object CheckACard(string propStr, string userName, string password, string acctName, string languageType) { return 3; }
        public string GetLicenseInfo() { return ""; }
        public string GetServerUrl(string clientID, string language) { return ""; }
        public string CheckLicFile(string language) { return "no licence"; }
    }

    public class EbsPaHrClsClass
    {
        public object GetPersonPaPutData(string sDsn, string empID, string con) { return new Recordset(); }
        public object GetPersonPaFundData(string sDsn, string empID, string con) { return new Recordset(); }
        public object GetPaEmpCurData(string sDsn, int type, string empID) { return new Recordset(); }
        public string SaveAutoMatchHrData(string sDsn, string varArr) { return ""; }
        public string SaveHrOperationData(string sDsn, int lngClsID, string varArr) { return ""; }
    }

    public class EbsBaseClsClass
    {
        public void SetHRUserInfo(string dsn, string userName, string newName, string primaryGroup, string encodePwd) { }
        public void DeleteUser(string dsn, string userName) { }
        public void CreateUser(string dsn, string userName, string domainAccount, string primaryGroup, string description, int empId, int saftMode,
            string machineName, string ipAddress, int isHrUser, string ssoUserName) { }
    }

    public class KDMobileForNetClass
    {
        public string SmsSendForDotNet(ref string recipients, ref string content, string constring, bool isNeedReply, string funcNumber) { return ""; }
        public Array ReceiveSms(string propStr) { return new object[0]; }
    }
}
