/*
 * Returns the administrator notice setting, creating a new NoticeSettingDB on each call and
 * returning its GetAdminEmail result.
 */
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary> 

    /// 通知设置管理业务实现类

    /// </summary> 

    public class NoticeSettingMaintain
    {
        /// <summary>

        /// 取管理员邮箱

        /// </summary>
        /// <returns></returns>
        public NoticeSetting GetAdminEmail()
        {
            NoticeSettingDB noticeSettingDB = new NoticeSettingDB();
            return noticeSettingDB.GetAdminEmail();
        }
    }
}
