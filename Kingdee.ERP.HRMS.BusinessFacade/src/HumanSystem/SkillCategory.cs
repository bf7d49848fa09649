/*
 * Wraps skill categories. Each instance keeps its ID and a SkillCategoryDB built from it, and
 * reads Name, PositionSystemKey and skills through that object. Drop and Update come in static and
 * instance forms, and the instance form passes the stored ID. List returns the categories under a
 * given parent ID as a SkillCategoryCollection.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    [Serializable]
    public class SkillCategory
	{
        Guid m_id;
        SkillCategoryDB m_SkillCategoryDB;
        /// <summary>
        /// The constructor does no existence check, so call Exists first when the ID may be
        /// unknown.
        /// </summary>
        public SkillCategory(Guid id)
        {
            m_id = id;
            m_SkillCategoryDB = new SkillCategoryDB(id);
        }
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }
        public String Name
        {
            get
            {
                return m_SkillCategoryDB.Name;
            }
        }
        public SkillCollection Skills
        {
            get
            {
                // A new SkillCollection is built from the skill ID table on every read.
                DataTable tb = m_SkillCategoryDB.SkillIDs;
                return new SkillCollection(tb);
            }
        }
        public Guid PositionSystemKey
        {
            get
            {
                return m_SkillCategoryDB.PositionSystemKey;
            }
        }
        /// <summary>
        /// Only wraps the ID in a new Grade; nothing is looked up here.
        /// </summary>
        public static Grade GetGrade(Guid skillcategoryid)
        {
            return new Grade(skillcategoryid);
        }
        public static bool Exists(Guid skillcategoryid)
        {
            return SkillCategoryDB.Exists(skillcategoryid);
        }
        public static SkillCategoryCollection List(Guid psid)
        {
            DataTable tb = SkillCategoryDB.List(psid);
            return new SkillCategoryCollection(tb);
        }
        public static Guid Create(Guid ssid, String name)
        {
            return SkillCategoryDB.Create(ssid, name);
        }
        public static void Drop(Guid skillcategoryid)
        {
            SkillCategoryDB.Drop(skillcategoryid);
        }
        public void Drop()
        {
            SkillCategoryDB.Drop(m_id);
        }
        /// <summary>
        /// Quash is a separate SkillCategoryDB operation from Drop, and both act on the stored ID.
        /// </summary>
        public void Quash()
        {
            SkillCategoryDB.Quash(m_id);
        }
        public static void Update(Guid skillcategoryid, String newname)
        {
            SkillCategoryDB.Update(skillcategoryid, newname);
        }
        public void Update(String newname)
        {
            SkillCategoryDB.Update(m_id, newname);
        }
        public static void CopySkillSystemKey(Guid newssid, Guid sourcepsid)
        {
            SkillCategoryDB.CopySkillSystem(newssid, sourcepsid);
        }

    }
}
