/*
 * Wraps the HRMS_Users row of the built-in integration user and reads ID and Account from that row
 * each time they are requested. GetIntegrationUser fetches the row by a fixed id, and Update
 * rewrites its account and stored password values.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.SystemMgrDB;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.DataAccess.UserSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BizPolicy;
using Kingdee.ERP.HRMS.BusinessFacade.WfModel;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    /// <summary>
    /// 系统内置集成用户
    /// </summary>
    public class IntegrationUser
    {
        private DataRow _rowCache;

        public IntegrationUser(DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            // The row is kept rather than copied into fields, so the properties reflect later
            // changes to it.
            _rowCache = dataRow;
        }

        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get
            {
                return DbUtils.GetGuidValue(_rowCache["ID"]);
            }
        }

        /// <summary>
        ///登录名
        /// </summary>
        public string Account
        {
            get
            {
                return DbUtils.GetStringValue(_rowCache["Account"]);
            }
        }

        /// <summary>
        /// 得到系统内置集成用户
        /// </summary>
        /// <returns></returns>
        public static IntegrationUser GetIntegrationUser()
        {
            // The id is fixed, so exactly this one row is expected; if it is missing, the
            // localized exception below is thrown.
            string sqlText = "SELECT * FROM HRMS_Users Where id = '8EFA5F00-294F-4402-9B91-55BCEFDE2D12'";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sqlText, out dataTable);
            if (dataTable.Rows.Count > 0)
            {
                return new IntegrationUser(dataTable.Rows[0]);
            }
            throw new Exception(HRResource.GetResource("系统内置集成用户被删除了，请检查数据库是否存在！", "009004026726"));
        }

        /// <summary>
        /// 更新名字和密码
        /// </summary>
        /// <param name="account"></param>
        /// <param name="password">密码</param>
        public void Update(string account, string password)
        {
            // The password goes through three steps: LoginLib.Encode, then Base64 of that result's
            // UTF-16 bytes, then an MD5 hash of the Base64 text's UTF-16 bytes. Both the hash and
            // the encoded string are stored.
            string MD5EncPWD = LoginLib.Encode(password);
            string pwdString = Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(MD5EncPWD.ToCharArray()));
            byte[] pwdBytes = System.Text.Encoding.Unicode.GetBytes(pwdString.ToCharArray());
            HashAlgorithm hashAlg = CryptoConfig.CreateFromName("MD5") as HashAlgorithm;
            byte[] hashValue = hashAlg.ComputeHash(pwdBytes);

            string sqlText = @"
					Update Hrms_Users
						SET PasswordHashValue = ?, Account = ?, FSID = ? 
							WHERE ID = ?
						";
            // The SQL uses positional ? markers, so the parameters must stay in the order hash,
            // account, FSID, ID, whatever their names. Account is sized to 50 characters and FSID
            // to 255.
            DbUtils.RunCommand(sqlText, DbUtils.MakeBinaryInParam("@PwdHash", hashValue),
               DbUtils.MakeNVarCharInParam("@account", account, 50),
               DbUtils.MakeVarCharInParam("FSID", MD5EncPWD, 255),
                DbUtils.MakeGuidInParam("@ID", this.ID));
        }
    }
}
