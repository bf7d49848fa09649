/*
 * Manages 专业类别 rows in HM_EM_Speciality_Category. Each instance caches one DataRow, either passed
 * in or loaded by ID or name, together with the name it had when loaded. Property setters change
 * only that cached row, and Update writes Name and Description back. Names are kept unique by
 * checking Exist before a rename, and Create applies the same check. Delete refuses while any
 * speciality in the category is assigned to an employee; otherwise it removes the category's
 * specialities and then the category.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 专业类别
	/// </summary>
    [Serializable]
    public class SpecialCategory
	{
        /// <summary>
        /// Cached row; the Name and Description setters write only here until Update is called.
        /// </summary>
        private DataRow cacheRow;
        /// <summary>
        /// Name as loaded, set only in the constructors; Update compares against it to decide
        /// whether the uniqueness check is needed.
        /// </summary>
        private string oldName = String.Empty;
        public SpecialCategory(DataRow dataRow)
        {
            if (dataRow == null)
            {
                // A null row raises NullReferenceException here.
                throw new NullReferenceException();
            }
            cacheRow = dataRow;
            oldName = DbUtils.GetStringValue(cacheRow["Name"]);
        }
        public SpecialCategory(Guid id)
        {
            // Get reads no instance fields, so it can run before cacheRow is set; a missing ID
            // throws the 对象不存在 resource message.
            DataRow curRow = this.Get(id);
            if (curRow == null)
            {
                throw new Exception(HRResource.GetResource("对象不存在", "009004027386"));
            }
            cacheRow = curRow;
            oldName = DbUtils.GetStringValue(cacheRow["Name"]);
        }
        public SpecialCategory(String name)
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
                // Read from the index_ column, which Create does not set; the list methods sort by
                // it.
                return DbUtils.GetInt32Value(cacheRow["index_"]);
            }
        }

        public static bool Create(string name, string description)
        {
            // Returns false without inserting when the name is already in use; a null name or
            // description is stored as an empty string.
            if (!Exist(name))
            {
                string sqlT = @"Insert into HM_EM_Speciality_Category(ID,Name,Description) values('{0}',?,?)";
                Guid id = System.Guid.NewGuid();
                // The new ID is formatted into the SQL text, while name and description are passed
                // as parameters in the order of the ? marks.
                string sqlCreate = String.Format(sqlT, id.ToString());
                DbUtils.RunCommand(sqlCreate,
                    DbUtils.MakeNVarCharInParam("@Name", name ?? String.Empty, 4000),
                    DbUtils.MakeNVarCharInParam("@Description", description ?? String.Empty, 4000));

                return true;
            }
            return false;
        }

        public static ArrayList GetAllCategories()
        {
            // Returns an empty list, not null, when the table has no rows.
            ArrayList categories = new ArrayList();

            DataTable tbCategories;
            string sqlSelect = @"SELECT *
				       FROM HM_EM_Speciality_Category order by index_";
            DbUtils.RunSelectCommand(sqlSelect, out tbCategories);
            foreach (DataRow dr in tbCategories.Rows)
            {
                categories.Add(new SpecialCategory(dr));
            }
            return categories;
        }

        public static DataTable GetAllCategoriesDataFormat()
        {
            DataTable tbCategories;
            string sqlSelect = @"SELECT *
				       FROM HM_EM_Speciality_Category order by index_";
            DbUtils.RunSelectCommand(sqlSelect, out tbCategories);

            return tbCategories;
        }

        public bool Update()
        {
            // Example: loaded as "A" and left unchanged, only Description is written and the
            // result is true. Renamed to "B", the row is written only if no category is already
            // named "B"; otherwise it returns false and nothing changes.
            if (oldName == this.Name)
            {
                string sql = "UPDATE HM_EM_Speciality_Category SET Description=? Where ID = '" + this.ID.ToString() + "'";

                DbUtils.RunCommand(sql, DbUtils.MakeNVarCharInParam("@Description", this.Description ?? String.Empty, 4000));
                return true;
            }
            else if (!Exist(this.Name))
            {
                string sql = "UPDATE HM_EM_Speciality_Category SET Name=?,Description=? Where ID = '" + this.ID.ToString() + "'";

                DbUtils.RunCommand(sql,
                    DbUtils.MakeNVarCharInParam("@Name", this.Name ?? String.Empty, 4000),
                    DbUtils.MakeNVarCharInParam("@Description", this.Description ?? String.Empty, 4000));
                return true;
            }
            return false;
        }

        public bool Delete()
        {
            string sql = @"SELECT *
				         FROM HM_EM_Speciality 
                              WHERE CategoryID = '" + this.ID.ToString() + @"'";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            // With no specialities in the category, only the category row is deleted.
            if (dt.Rows.Count <= 0)
            {
                sql = "DELETE HM_EM_Speciality_Category Where ID = '" + this.ID.ToString() + "'";
                DbUtils.RunCommand(sql);
                return true;
            }

            else
            {
                string strGuid = string.Empty;
                foreach(DataRow dr in dt.Rows)
                {
                    // Builds a quoted ID list for IN: for IDs x and y it becomes "'x','y',", and
                    // the next line removes the trailing comma. The string is never empty here
                    // because the table has at least one row.
                    strGuid += "'" + DbUtils.GetGuidValue(dr["ID"]).ToString() + "',";
                }
                string strIn=strGuid.Remove(strGuid.Length-1,1);
                sql = @"SELECT *
				              FROM HM_EM_Speciality_Employee 
                                   WHERE SpecialityID in ("+ strIn+ ")";
                dt=null;
                DbUtils.RunSelectCommand(sql, out dt);
                // Any employee holding one of these specialities blocks the delete, and nothing is
                // removed.
                if (dt.Rows.Count > 0)
                {
                    return false;
                }
                else
                {
                    sql = null;
                    // Specialities go first, then the category row.
                    sql = "DELETE HM_EM_Speciality Where CategoryID= '" + this.ID + "'";
                    DbUtils.RunCommand(sql);

                    sql = null;
                    sql = "DELETE HM_EM_Speciality_Category Where ID= '" + this.ID + "'";
                    DbUtils.RunCommand(sql);
                    return true;
                }
            }

        }
        /// <summary>
        /// True when any row already has this name; a null name is matched as an empty string.
        /// </summary>
        private static bool Exist(string Name)
        {
            DataTable dt;
            string strSql = @"SELECT *
				       FROM HM_EM_Speciality_Category
				          WHERE Name=?";
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("@Name", Name ?? String.Empty, 4000));
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the first matching row or null, and the name overload behaves the same way.
        /// </summary>
        public DataRow Get(Guid id)
        {
            DataTable dt;
            string strSql = @"SELECT *
				       FROM HM_EM_Speciality_Category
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
        public DataRow Get(string name)
        {
            DataTable dt;
            string strSql = @"SELECT *
				       FROM HM_EM_Speciality_Category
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
        /// <summary>
        /// Results are ordered by index_, and an empty category gives an empty list.
        /// </summary>
        public ArrayList GetSpecialities()
        {
            ArrayList specialities = new ArrayList();

            DataTable tbSpecialities;
            string sqlSelect = @"SELECT *
				         FROM HM_EM_Speciality 
                              WHERE CategoryID = '" + this.ID.ToString() + "' order by index_";
            DbUtils.RunSelectCommand(sqlSelect, out tbSpecialities);
            foreach (DataRow dr in tbSpecialities.Rows)
            {
                specialities.Add(new Speciality(dr));
            }
            return specialities;
        }
    }
}
