/*
 * Wraps one recruit-type record by its Guid and keeps no other state. Each property get creates a
 * new RecruitTypeDBInfo to read the value, and each set creates a new RecruitTypeDBUpdate to write
 * it at once, so a read after a write returns whatever the data layer now holds. GetTypes returns
 * the whole list as a DataTable.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    public class RecruitType
    {
        private Guid m_id;
        public RecruitType(Guid ID)
        {
            m_id = ID;
        }
        public Guid ID
        {
            get { return m_id; }
        }
        /// <summary>
        /// There is no Save step: assigning this property writes through immediately, one
        /// data-layer call per assignment.
        /// </summary>
        public string RecruitTypeName
        {
            get
            {
                RecruitTypeDBInfo rdb = new RecruitTypeDBInfo();
                return rdb.GetRecruitTypeName(m_id);
            }
            set
            {
                RecruitTypeDBUpdate rdb = new RecruitTypeDBUpdate();
                rdb.SetRecruitTypeName(m_id, value);
            }
        }
        public string Remark
        {
            get
            {
                RecruitTypeDBInfo rdb = new RecruitTypeDBInfo();
                return rdb.GetRemark(m_id);
            }
            set
            {
                RecruitTypeDBUpdate rdb = new RecruitTypeDBUpdate();
                rdb.SetRemark(m_id, value);
            }
        }
        public static DataTable GetTypes()
        {
            RecruitTypeDBInfo rdb = new RecruitTypeDBInfo();
            DataTable dt = rdb.GetTypes();
            return dt;
        }
    }
}
