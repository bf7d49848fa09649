/*
 * Wraps LedgerSetupDB to read, save, insert and delete ledger page-format schemas; each method
 * creates its own LedgerSetupDB, passes its arguments through unchanged and returns that call's
 * result, keeping no state between calls.
 */
using Kingdee.ERP.HRMS.DataAccess.ReportDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 描述：报表设置组件
    /// </summary>
    public class LedgerSetup
	{
        /// <summary>
        /// 获取Schema
        /// </summary>
        public string GetDefaultSchema(string userID, string ledgerName)
        {
            // The schema is looked up by user and ledger name, and the data layer's string is
            // returned as is.
            LedgerSetupDB db = new LedgerSetupDB();
            return db.GetPageFormatDetail(userID, ledgerName);
        }

        /// <summary>
        /// 保存Schema
        /// </summary>
        public bool SaveDefaultSchema(string blobString, string settingName)
        {
            // Saving is keyed by setting name alone, while inserting also takes a user and a
            // ledger name.
            LedgerSetupDB db = new LedgerSetupDB();
            return db.SavePageFormat(blobString, settingName);
        }

        /// <summary>
        /// 插入Schema
        /// </summary>
        public bool InsertDefaultSchema(string userID, string ledgerName, string blobString, string settingName)
        {
            LedgerSetupDB db = new LedgerSetupDB();
            return db.InsertPageFormat(userID, ledgerName, blobString, settingName);
        }

        /// <summary>
        /// 删除用户的Schema
        /// </summary>
        public bool DeleteUserDefaultSchema(string userID, string ledgerName)
        {
            LedgerSetupDB db = new LedgerSetupDB();
            return db.DeletePageFormat(userID, ledgerName);
        }

        /// <summary>
        /// 删除公有的Schema
        /// </summary>
        public bool DeletePublicDefaultSchema(string settingName)
        {
            // The public schema is deleted by setting name only, while the per-user delete uses
            // user and ledger name.
            LedgerSetupDB db = new LedgerSetupDB();
            return db.DeletePublicPageFormat(settingName);
        }


	}
}
