using System;

namespace Kingdee.K3.HR.Common.SqlBuilder
{
    /// <summary>
    /// 表单取数的SQL构造器。
    /// 只含已编译的调用处用到的成员：表单取数事件参数为每次取数新建一个。
    /// </summary>
    [Serializable]
    public class SqlBuildFacotry
    {
        public SqlBuildFacotry()
        {
        }
    }
}

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 表单分页取数的一页数据。
    /// 只含已编译的调用处用到的成员：表单取数事件参数只传递它。
    /// </summary>
    [Serializable]
    public class PageData
    {
    }
}
