using System;
using System.Collections.Specialized;

namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// 基于异常对象的发布器接口
    /// <seealso cref="Publisher"/>
    /// </summary>
    public interface IPublishException
    {
        /// <summary>
        /// Core 发布方法
        /// </summary>
        /// <param name="exception">异常对象</param>
        /// <param name="additionalInfo">异常相关信息</param>
        /// <param name="configSettings">配置文件项[在web.config文件`中也可以获取]</param>
        void Publish(Exception exception,NameValueCollection additionalInfo, NameValueCollection configSettings);
    }
}
