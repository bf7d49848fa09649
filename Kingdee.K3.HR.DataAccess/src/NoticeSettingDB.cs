/*
 * Loads the mail server settings and administrator address from RC_SmtpAddress into a
 * NoticeSetting, reading all four columns as text.
 */
using System.Data;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 通知设置数据仓
    /// </summary>
    public class NoticeSettingDB
    {
        /// <summary>
        /// 查询管理员邮箱设置表
        /// </summary>
        /// <returns></returns>
        public NoticeSetting GetAdminEmail()
        {
            const string sql = @"
							select SMTPAddress,AuthenAccount,AuthenPassword,AdminEmail from RC_SmtpAddress
						";
            DataTable dataTable = DbUtils.ExecuteDataTable(sql);
            // The table must hold exactly one row; with none or several rows the method returns
            // null, so callers must handle a missing configuration.
            if (dataTable != null && dataTable.Rows.Count == 1)
            {
                NoticeSetting noticeSetting = new NoticeSetting();
                // A DBNull column becomes an empty string through ToString.
                noticeSetting.AdminEmail = dataTable.Rows[0]["AdminEmail"].ToString();
                noticeSetting.AuthenAccount = dataTable.Rows[0]["AuthenAccount"].ToString();
                noticeSetting.AuthenPassword = dataTable.Rows[0]["AuthenPassword"].ToString();
                noticeSetting.SMTPAddress = dataTable.Rows[0]["SMTPAddress"].ToString();
                return noticeSetting;
            }
            return null;
        }
    }
}
