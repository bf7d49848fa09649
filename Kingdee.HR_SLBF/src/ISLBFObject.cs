using System;
using System.Data;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬业务对象接口：SLBF.Instance.GetTypeObject 返回的对象，页面按条件取其数据。
    /// </summary>
    public interface ISLBFObject
    {
        /// <summary>
        /// 按条件取列表（strWhere 为 where 之后的条件，如 "FID = '...'"）
        /// </summary>
        DataTable GetList(string strWhere);

        /// <summary>
        /// 按附加条件取数（filter 以 " And ..." 开头，接在对象的基本查询之后）
        /// </summary>
        DataTable GetAnyTable(string filter);
    }
}
