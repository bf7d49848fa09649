/*
 * Wraps one position description whose stored data is read through a PositionDescriptionDB built
 * from its ID. Each property reads that object when it is accessed. Create, Update, Drop and the
 * skill edits are static PositionDescriptionDB calls keyed by the stored ID. Skills, duties, extra
 * requirements and the owning Position are built as new objects on every read. Nothing here checks
 * that the ID exists; Exists is the separate test for that.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    [Serializable]
    public class PositionDescription
	{
        private Guid m_id;
        private PositionDescriptionDB m_pdDB;

        /// <summary>
        /// The data object is built before the ID is stored, and the constructor does no existence
        /// check of its own.
        /// </summary>
        public PositionDescription(Guid id)
        {
            m_pdDB = new PositionDescriptionDB(id);
            m_id = id;
        }

        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        public static bool Exists(Guid id)
        {
            return PositionDescriptionDB.Exists(id);
        }

        /// <summary>
        /// Same as calling the constructor, so an unknown ID still returns an instance; call Exists
        /// first when that matters.
        /// </summary>
        public static PositionDescription GetPositionDescription(Guid id)
        {
            return new PositionDescription(id);
        }

        public static System.Data.DataTable SkillList(Guid positionid)
        {
            return PositionDescriptionDBInfo.SkillList(positionid);
        }

        /// <summary>
        /// A new SkillCollection is built from the skill ID table on every read.
        /// </summary>
        public SkillCollection Skills
        {
            get
            {
                DataTable tb = m_pdDB.SkillIDs;
                return new SkillCollection(tb);
            }
        }

        /// <summary>
        /// Duties and ExtraReqs pass this whole instance to their List methods, not just the ID.
        /// </summary>
        public PositionDescDutyCollection Duties
        {
            get
            {
                return PositionDescDuty.List(this);
            }
        }

        public PositionDescExtraReqCollection ExtraReqs
        {
            get
            {
                return PositionDescExtraReq.List(this);
            }
        }
        public String Purpose
        {
            get
            {
                return (String)m_pdDB.Purpose;
            }
        }
        public Position Position
        {
            get
            {
                // Casts the stored position key to Guid and wraps it in a new Position on every
                // read.
                Guid gOrg_Position = (Guid)m_pdDB.PositionID;
                return new Position(gOrg_Position);
            }
        }
        public String Responsibility
        {
            get
            {
                return (String)m_pdDB.Responsibility;
            }
        }
        public String Description
        {
            get
            {
                return (String)m_pdDB.Description;
            }
        }
        public DateTime CreateTime
        {
            get
            {
                return (DateTime)m_pdDB.CreateTime;
            }
        }
        public DateTime EndTime
        {
            get
            {
                return (DateTime)m_pdDB.EndTime;
            }
        }
        /// <summary>
        /// Returns the ID of the new description, which can then be passed to
        /// GetPositionDescription.
        /// </summary>
        public static Guid Create(Guid PositionID, String Purpose, String Responsibility, String Description, DateTime CreateDate)
        {
            return PositionDescriptionDB.Create(PositionID, Purpose, Responsibility, Description, CreateDate);
        }
        public void Drop()
        {
            PositionDescriptionDB.Drop(m_id);
        }
        /// <summary>
        /// This overload takes only a creation date; the next one takes both a begin date and an
        /// end date.
        /// </summary>
        public void Update(String Purpose, String Responsibility, String Description, DateTime CreateDate)
        {
            PositionDescriptionDB.Update(m_id, Purpose, Responsibility, Description, CreateDate);
        }
        public void Update(String Purpose, string Responsibility, String Description, DateTime BeginDate, DateTime EndDate)
        {
            PositionDescriptionDB.Update(m_id, Purpose, Responsibility, Description, BeginDate, EndDate);
        }
        /// <summary>
        /// Importance and level are bytes, so each is limited to 0–255 before it reaches the data
        /// layer.
        /// </summary>
        public void AddSkill(Guid skillid, byte importance, byte level)
        {
            PositionDescriptionDB.AddSkill(m_id, skillid, importance, level);
        }
        public void UpdateSkill(Guid skillid, byte importance, byte level)
        {
            PositionDescriptionDB.UpdateSkill(m_id,skillid, importance, level);
        }
        public void RemoveSkill(Guid skillid)
        {
            PositionDescriptionDB.RemoveSkill(m_id, skillid);
        }


        /// <summary>
        /// 根据职位ID获取职位描述开始时间
        /// </summary>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public static DateTime GetCreateDateByPositionID(Guid positionId)
        {
            // Unlike the other static calls, this one goes through a new PositionDescriptionDBInfo
            // instance.
            PositionDescriptionDBInfo ds = new PositionDescriptionDBInfo();
            return ds.GetCreateDateByPositionID(positionId);
        }
    }
}
