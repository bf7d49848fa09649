/*
 * Manages 专业级别 rows in HM_EM_Speciality_Level. Each instance caches one DataRow together with the
 * name it had when loaded. Setters edit only the cached row, and Update writes it back, checking
 * name uniqueness only when the name has changed. Create applies the same uniqueness check. Delete
 * counts the specialities that reference the level and removes the level only when that count is
 * zero.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 专业级别类
	/// </summary>
    [Serializable]
    public class SpecialLevel
	{
        /// <summary>
        /// Cached row; the Name and Description setters touch only this until Update runs.
        /// </summary>
        private DataRow cacheRow;
        /// <summary>
        /// Name at load time, set only in the constructors; Update uses it to tell a rename apart
        /// from a description-only edit.
        /// </summary>
        private string oldName = String.Empty;
        public SpecialLevel(DataRow dataRow)
        {
            if (dataRow == null)
            {
                // A null row raises NullReferenceException.
                throw new NullReferenceException();
            }
            cacheRow = dataRow;
            oldName = DbUtils.GetStringValue(cacheRow["Name"]);
        }
        public SpecialLevel(Guid id)
        {
            // Get reads no instance fields, so it can be called before cacheRow is set; a missing
            // ID or name throws the 对象不存在 resource message.
            DataRow curRow = this.Get(id);
            if (curRow == null)
            {
                throw new Exception(HRResource.GetResource("对象不存在", "009004027386"));
            }
            cacheRow = curRow;
            oldName = DbUtils.GetStringValue(cacheRow["Name"]);
        }
        public SpecialLevel(String name)
        {
            DataRow curRow = this.Get(name);
            if (curRow == null)
            {
                throw new Exception(HRResource.GetResource("对象不存在", "009004027386"));
            }
            cacheRow = curRow;
            oldName = DbUtils.GetStringValue(cacheRow["Name"]);
        }
        public Guid ID
        {
            get
            {
                return DbUtils.GetGuidValue(cacheRow["ID"]);
            }
        }
        public String Name
        {
            get
            {
                return DbUtils.GetStringValue(cacheRow["Name"]);
            }
            set
            {
                cacheRow["Name"] = value;
            }
        }

        public String Description
        {
            get
            {
                return DbUtils.GetStringValue(cacheRow["Description"]);
            }
            set
            {
                cacheRow["Description"] = value;
            }
        }

        public int Index
        {
            get
            {
                // Comes from Index_, which Create never sets; both list methods order by it.
                return DbUtils.GetInt32Value(cacheRow["index_"]);
            }
        }

        public static bool Create(string name, string description)
        {
            // A duplicate name returns false with nothing inserted; a null name or description is
            // stored as an empty string.
            if (!Exist(name))
            {
                string sqlT = @"Insert into HM_EM_Speciality_Level(ID,Name,Description) values('{0}',?,?)";
                Guid id = System.Guid.NewGuid();
                string sqlCreate = String.Format(sqlT, id.ToString());
                DbUtils.RunCommand(sqlCreate,
                    DbUtils.MakeNVarCharInParam("@Name", name ?? String.Empty, 4000),
                    DbUtils.MakeNVarCharInParam("@Description", description ?? String.Empty, 4000));

                return true;
            }
            return false;
        }

        public static ArrayList GetAllLevels()
        {
            // An empty table gives an empty list rather than null.
            ArrayList levels = new ArrayList();

            DataTable tbCategories;
            string sqlSelect = @"SELECT *
				       FROM HM_EM_Speciality_Level order by Index_";
            DbUtils.RunSelectCommand(sqlSelect, out tbCategories);
            foreach (DataRow dr in tbCategories.Rows)
            {
                levels.Add(new SpecialLevel(dr));
            }
            return levels;
        }
        /// <summary>
        /// Same query as GetAllLevels, but returns the DataTable without wrapping its rows.
        /// </summary>
        public static DataTable GetAllLevelsTableFormat()
        {
            DataTable tb;
            string sqlSelect = @"SELECT *
				       FROM HM_EM_Speciality_Level order by Index_";
            DbUtils.RunSelectCommand(sqlSelect, out tb);
            
            return tb;
        }

        public bool Update()
        {
            // With the name unchanged, only Description is written. With a changed name, the row
            // is written only if Exist finds no level already using it, and otherwise the method
            // returns false.
            if (oldName == this.Name)
            {
                string sql = "UPDATE HM_EM_Speciality_Level SET Description=? Where ID = '" + this.ID.ToString() + "'";

                DbUtils.RunCommand(sql, DbUtils.MakeNVarCharInParam("@Description", this.Description ?? String.Empty, 4000));
                return true;
            }
            else if (!Exist(this.Name))
            {
                string sql = "UPDATE HM_EM_Speciality_Level SET Name=?,Description=? Where ID = '" + this.ID.ToString() + "'";

                DbUtils.RunCommand(sql,
                    DbUtils.MakeNVarCharInParam("@Name", this.Name ?? String.Empty, 4000),
                    DbUtils.MakeNVarCharInParam("@Description", this.Description ?? String.Empty, 4000));
                return true;
            }
            return false;
            
        }
        private static bool Exist(string Name)
        {
            DataTable dt;
            string strSql = @"SELECT *
				       FROM HM_EM_Speciality_Level
				          WHERE Name=?";
            // A null name is matched as an empty string, as in Create.
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("@Name", Name ?? String.Empty, 4000));
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        public bool Delete()
        {
            string sql = @"SELECT count(*)
                        FROM HM_EM_Speciality 
                              WHERE LevelID = '" + this.ID.ToString() + @"'";
            // Any speciality that uses this level makes Delete return false without deleting
            // anything.
            int count = (int)DbUtils.RunScalarCommand(sql);
            if (count > 0)
            {
                return false;
            }
            else
            {
                sql = "DELETE HM_EM_Speciality_Level Where ID = '" + this.ID.ToString() + "'";
                DbUtils.RunCommand(sql);
                return true;
            }
        }
        public DataRow Get(Guid id)
        {
            DataTable dt;
            string strSql = @"SELECT *
				       FROM HM_EM_Speciality_Level
				          WHERE ID='" + id.ToString() + "'";
            DbUtils.RunSelectCommand(strSql, out dt);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the first row with this name, or null when there is none.
        /// </summary>
        public DataRow Get(string name)
        {
            DataTable dt;
            string strSql = @"SELECT *
				       FROM HM_EM_Speciality_Level
				          WHERE Name=?";
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("@Name", name ?? String.Empty, 4000));
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            else
            {
                return null;
            }
        }
    }
}
