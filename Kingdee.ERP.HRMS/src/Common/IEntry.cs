using System;
using System.Data;

namespace Kingdee.ERP.HRMS.Common
{
   /// <summary>
    /// 实体接口
    /// </summary>
    public interface IEntry
    {
        /// <summary>
        /// 取得实体ID
        /// </summary>
        Guid ID{get;}

        /// <summary>
        /// 将实体数据复制到DataRow实例中
        /// </summary>
        /// <param name="dataRow">DataRow实例</param>
        void CopyTo(DataRow dataRow);
    }
}
