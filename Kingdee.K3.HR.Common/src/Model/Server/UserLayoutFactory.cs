using System;
using Kingdee.K3.HR.Common.Model.Form;

namespace Kingdee.K3.HR.Common.Model.Server
{
    /// <summary>
    /// 按类型名创建布局处理类
    /// </summary>
    public static class UserLayoutFactory
    {
        public static UserLayoutBase Create(string userLayoutType)
        {
            return (UserLayoutBase)Environment.CreateInstance(userLayoutType);
        }
    }
}
