using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 工作目标：职员在一个目标周期内的一项目标及其权重（BM_Target）。每次读取都到数据库。
    /// </summary>
    public class Target
    {
        private Guid m_id;

        public Target(Guid id)
        {
            m_id = id;
        }

        public Guid ID
        {
            get { return m_id; }
        }

        // 权重
        public int Weight
        {
            get
            {
                TargetDBInfo DB = new TargetDBInfo();
                return DB.GetWeight(m_id);
            }
        }

        // 职员在目标周期内的工作目标
        public static TargetCollection GetTargets(Guid empid, Guid targetperiodid)
        {
            TargetDBInfo DB = new TargetDBInfo();
            return new TargetCollection(DB.GetTargets(empid, targetperiodid));
        }
    }
}
