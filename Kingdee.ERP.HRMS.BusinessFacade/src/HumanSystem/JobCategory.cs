using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 职能类别（职务体系中职务的分类）
    /// </summary>
    [Serializable]
    public class JobCategory
    {
        private Guid m_id;
        private DataRow RowCache;

        public JobCategory(Guid id)
        {
            m_id = id;
            RowCache = JobCategoryDB.GetJobCategory(id);
        }

        public Guid ID
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return RowCache == null ? null : RowCache["Name"].ToString(); }
        }

        /// <summary>
        /// 序号；设置时保存
        /// </summary>
        public int Index
        {
            get { return RowCache == null ? -1 : Convert.ToInt32(RowCache["Index_"]); }
            set
            {
                JobCategoryDB.Update(m_id, Name, value);
                RowCache = JobCategoryDB.GetJobCategory(m_id);
            }
        }

        /// <summary>
        /// 所属的职务体系
        /// </summary>
        public Guid PositionSystemKey
        {
            get { return RowCache == null ? Guid.Empty : (Guid)RowCache["PositionSystemKey"]; }
        }

        /// <summary>
        /// 类别下未撤销的职务
        /// </summary>
        public JobCollection Jobs
        {
            get { return new JobCollection(JobDB.List(m_id)); }
        }

        /// <summary>
        /// 修改名称与序号（序号为页面输入的整数文本）
        /// </summary>
        public void Update(string name, string index)
        {
            JobCategoryDB.Update(m_id, name, int.Parse(index));
        }

        /// <summary>
        /// 撤销职能类别
        /// </summary>
        public void Quash()
        {
            JobCategoryDB.Quash(m_id);
        }

        /// <summary>
        /// 职务体系中是否已有同名的职务
        /// </summary>
        public static bool IsExistJob(Guid positionSystemKey, string jobName)
        {
            return JobCategoryDB.ExistJob(positionSystemKey, jobName);
        }

        /// <summary>
        /// 建立职能类别（序号为页面输入的整数文本）
        /// </summary>
        public static Guid Create(Guid positionSystemKey, string name, string index)
        {
            return JobCategoryDB.Create(positionSystemKey, name, int.Parse(index));
        }

        /// <summary>
        /// 集团职务体系的职能类别（ID、Name），按序号
        /// </summary>
        public static DataTable GetAllCategoryForBusinessGroup()
        {
            return JobCategoryDB.ListForBusinessGroup();
        }

        /// <summary>
        /// 职务体系的职能类别，按序号
        /// </summary>
        public static JobCategoryCollection List(Guid positionSystemKey)
        {
            return new JobCategoryCollection(JobCategoryDB.List(positionSystemKey));
        }
    }
}
