using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 审批代理的业务外观：代理的查询、删除与启用/停用，交给工作流的 ProxyDB。
    /// </summary>
    public class Proxy
    {
        private readonly ProxyDB m_db = new ProxyDB();

        public Proxy()
        {
        }

        #region 查询
        /// <summary>
        /// 按ID取代理；不存在时为 null
        /// </summary>
        public ProxyInfo GetProxyInfo(Guid id)
        {
            List<ProxyInfo> list = GetProxyInfos(new Guid[] { id });
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>
        /// 以逗号分隔的代理ID取代理
        /// </summary>
        public List<ProxyInfo> GetProxyInfos(string strIDs)
        {
            List<Guid> ids = new List<Guid>();
            foreach (string id in (strIDs ?? string.Empty).Split(','))
            {
                if (id.Trim().Length > 0)
                {
                    ids.Add(new Guid(id.Trim()));
                }
            }
            return GetProxyInfos(ids.ToArray());
        }

        private List<ProxyInfo> GetProxyInfos(Guid[] ids)
        {
            List<ProxyInfo> list = new List<ProxyInfo>();
            if (ids.Length == 0)
            {
                return list;
            }
            // ID 为 Guid，格式化后不含引号
            string[] quoted = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                quoted[i] = "'" + ids[i].ToString() + "'";
            }
            foreach (DataRow row in m_db.Select("FID IN (" + string.Join(",", quoted) + ")").Rows)
            {
                list.Add(new ProxyInfo(row));
            }
            return list;
        }

        /// <summary>
        /// 管理员的代理列表（条件见 ProxyDB.Select）
        /// </summary>
        public DataTable GetProxyList(Dictionary<string, object> dicWhere)
        {
            return AddStatusName(m_db.Select(dicWhere));
        }

        /// <summary>
        /// 被代理人本人的代理列表（where 中已含被代理人）
        /// </summary>
        public DataTable GetProxyInfo(Dictionary<string, object> dicWhere)
        {
            return AddStatusName(m_db.Select(dicWhere));
        }

        /// <summary>
        /// 列表按 FStatusName 搜索状态名称
        /// </summary>
        private static DataTable AddStatusName(DataTable dt)
        {
            if (dt == null || dt.Columns.Contains("FStatusName"))
            {
                return dt;
            }
            dt.Columns.Add("FStatusName", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row["FStatusName"] = GetStatusName((ProxyStatus)Convert.ToInt32(row["FStatus"]));
            }
            return dt;
        }

        public static string GetStatusName(ProxyStatus status)
        {
            switch (status)
            {
                case ProxyStatus.NotEnable: return HRResource.GetResource("未启用", "");
                case ProxyStatus.Enabled: return HRResource.GetResource("已启用", "");
                case ProxyStatus.Disabled: return HRResource.GetResource("停用", "");
                case ProxyStatus.Failure: return HRResource.GetResource("已失效", "");
                default: return string.Empty;
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// 删除代理及其流程
        /// </summary>
        public void Delete(params Guid[] ids)
        {
            m_db.ClearProcess(ids);
            m_db.Delete(ids);
        }

        /// <summary>
        /// 改变代理状态，返回改变的条数
        /// </summary>
        public int UpdateProxyStatus(ProxyStatus status, params Guid[] ids)
        {
            return m_db.UpdateProxyStatus((int)status, ids);
        }
        #endregion
    }
}
