using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
    /// <summary>
    /// 个人能力（IPersonalCompetency）的共同部分：一行个人能力记录（ID、人、能力、等级、说明）。
    /// </summary>
    public abstract class PersonalCompetency : IPersonalCompetency
    {
        private readonly PersonalCompetencyDB m_db;
        private DataRow m_row;
        private Guid m_id;
        private Guid m_personID;
        private Guid m_competencyID;
        private Guid m_levelID;
        private string m_comment = "";

        protected PersonalCompetency(PersonalCompetencyDB db)
        {
            m_db = db;
        }

        /// <summary>
        /// 按主键读取
        /// </summary>
        protected PersonalCompetency(PersonalCompetencyDB db, Guid id) : this(db)
        {
            DataTable table = db.GetEntityData(id.ToString());
            if (table.Rows.Count == 0)
                throw new ArgumentNullException();
            m_row = table.Rows[0];
            m_id = id;
            m_personID = DbUtils.GetGuidValue(m_row[db.PersonColumn]);
            m_competencyID = DbUtils.GetGuidValue(m_row["CompetencyID"]);
            m_levelID = DbUtils.GetGuidValue(m_row["LevelID"]);
            m_comment = DbUtils.GetStringValue(m_row["Comment"]);
        }

        public Guid ID { get { return m_id; } }
        public Guid PersonID { get { return m_personID; } }
        public Guid CompetencyID { get { return m_competencyID; } }
        public Guid LevelID { get { return m_levelID; } }
        public string Comment { get { return m_comment; } }

        /// <summary>
        /// 个人 personalID 的能力（id, categoryName, content, competencyID, realLevelName, LevelID, comment, IsDefaultSingletonValue）
        /// </summary>
        public DataTable GetPersonalCompetencyList(Guid personalID)
        {
            return m_db.GetPersonalCompetencyList(personalID);
        }

        /// <summary>
        /// 保存当前的值：读出的记录更新，新对象（主键为空时先生成）插入
        /// </summary>
        public void Save()
        {
            DataTable table;
            if (m_row == null)
            {
                if (m_id == Guid.Empty)
                    m_id = Guid.NewGuid();
                table = m_db.EmptyTable;
                m_row = table.NewRow();
                table.Rows.Add(m_row);
            }
            else
            {
                table = m_row.Table;
            }
            m_row["ID"] = m_id;
            m_row[m_db.PersonColumn] = m_personID;
            m_row["CompetencyID"] = m_competencyID;
            m_row["LevelID"] = DbUtils.GetNullValue(m_levelID);
            m_row["Comment"] = DbUtils.GetNullValue(m_comment);
            m_db.Save(table);
        }

        public void Delete()
        {
            m_db.Delete(m_id.ToString());
        }
    }

    /// <summary>
    /// 员工的能力（HR_CMP_EmployeeCompetency）
    /// </summary>
    public class PersonCompetency : PersonalCompetency
    {
        public PersonCompetency() : base(PersonalCompetencyDB.Employee)
        {
        }

        public PersonCompetency(Guid id) : base(PersonalCompetencyDB.Employee, id)
        {
        }
    }

    /// <summary>
    /// 应聘者的能力（HR_CMP_ApplicantCompetency）
    /// </summary>
    public class ApplicantCompetency : PersonalCompetency
    {
        public ApplicantCompetency() : base(PersonalCompetencyDB.Applicant)
        {
        }

        public ApplicantCompetency(Guid id) : base(PersonalCompetencyDB.Applicant, id)
        {
        }
    }
}
