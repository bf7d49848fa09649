using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
    /// <summary>
    /// 岗位能力的重要性（PositionCompetency.ImportID 的取值）
    /// </summary>
    public class PositionCompetencyImport
    {
        private readonly Guid m_id;
        private readonly string m_name;

        private PositionCompetencyImport(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["ID"]);
            m_name = DbUtils.GetStringValue(row["Name"]);
        }

        public Guid ID { get { return m_id; } }

        public string Name { get { return m_name; } }

        /// <summary>
        /// 全部重要性（PositionCompetencyImport），按名称排列
        /// </summary>
        public static ArrayList List()
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in PositionCompetencyImportDB.List().Rows)
            {
                list.Add(new PositionCompetencyImport(row));
            }
            return list;
        }
    }
}
