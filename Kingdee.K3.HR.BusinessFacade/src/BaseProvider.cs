using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.SqlBuilder;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 基础数据服务（客户端 DBInfo 经 Remoting 调用）：按SQL取数，按SQL构造器取表单的数据
    /// </summary>
    public class BaseProvider : MarshalByRefObject, IBaseProvider
    {
        public DataTable GetInfoBySQL(string sql)
        {
            return DbUtils.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 表单的一页数据：SQL构造器的选择语句的结果
        /// </summary>
        public PageData GetPageDataByStringBuilder(SqlBuildFacotry sqlBuild)
        {
            PageData pageData = new PageData();
            pageData.Data = DbUtils.ExecuteDataTable(sqlBuild.BuildSql());
            return pageData;
        }
    }
}
