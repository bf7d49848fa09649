using System.Collections;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager
{
    /// <summary>
    /// 将.Net Framework中集合类的操作方法重载后的代理类
    /// </summary>
    public class InternalCollectionBase : CollectionBase
    {
        /// <summary>
        /// 用类型句柄创建ArrayList对象
        /// </summary>
        public InternalCollectionBase()
            : base()
        {
        }
    }
}
