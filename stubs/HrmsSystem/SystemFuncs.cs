// Stand-in for the COM middleware HrmsSystem (sign-in, licence, payroll bridge, SMS), which cannot
// be had here. Plain stand-in: only the members that the program calls. Every licence question is
// answered "no licence", and nothing passes that check.
using System;
using System.Data;
using ADODB;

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

        public long Login(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection) { return NoLicence; }
        public long LoginCRM(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection) { return NoLicence; }
        public long LoginCRMSSO(string systemID, string databaseID, string workstation, object data, string userName, string password, ref string connection) { return NoLicence; }
        public bool Logout(string systemID, string databaseID, string workstation) { return true; }

        public Recordset GetDBLists(string companyNumber, string password) { return new Recordset(); }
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
