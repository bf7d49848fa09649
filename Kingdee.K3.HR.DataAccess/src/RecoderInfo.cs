/*
 * Runs read queries on ORG_Record_Info: an existence check by ID, the full list, and a list
 * filtered by source and type in order of creation. LoadData runs query text supplied by the
 * caller and returns the result as a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
	/// <summary>
	/// 记录单查询信息库访问
	/// </summary>
	public class RecoderInfo
	{
        /// <summary>
        /// 是否存在记录单
        /// </summary>
        /// <param name="recoderId"></param>
        /// <returns></returns>
        public bool Exists(Guid recoderId)
        {
            string sql = @"SELECT count(1)
						FROM ORG_Record_Info 
						WHERE (ID = @recoderId) 
					";
            DataTable dt = DbUtils.ExecuteDataTable(sql,
                DbUtils.MakeGuidInParam("@recoderId", recoderId));
            bool result = false;
            if (dt != null && dt.Rows.Count == 1)
            {
                // count(1) sits in column 0, and any count above 0 means the record exists.
                int count = int.Parse(dt.Rows[0][0].ToString());
                if (count > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 获取记录单列表
        /// </summary>
        /// <returns></returns>
        public DataTable List()
        {
            string sql = @"SELECT * FROM ORG_Record_Info  ";
            DataTable dt = DbUtils.ExecuteDataTable(sql);
            return dt;
        }  
        public DataTable LoadData(string sql)
        {
            DataTable dt = new DataTable();
            // Empty text skips the database and returns a new DataTable with no columns or rows.
            if (sql.Length > 0)
            {
                dt = DbUtils.ExecuteDataTable(sql);

            }

            return dt;
        }
        /// <summary>
        /// 获取记录单列表
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public DataTable List(int type,Guid sourceId)
        {
            // Rows come back oldest first, ordered by CreateDate ascending.
            string sql = @"SELECT * FROM ORG_Record_Info 
					 where SourceID = @sourceId and Type=@type 
					Order by CreateDate ";
            DataTable dt = DbUtils.ExecuteDataTable(sql,
                DbUtils.MakeGuidInParam("@sourceId", sourceId),
                DbUtils.MakeInt32InParam("@type", type));
            return dt;
        }  
	}
}
