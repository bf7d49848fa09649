/*
 * Wraps one row of Org_UnitEconomyCategory and reads its ID, Name and Code columns straight from
 * that row on every property access. The static methods query the table through DbUtils and wrap
 * each returned row, returning null when nothing matches.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class OrgUnitEconomyCategory
    {
        private DataRow _rowCache;
        /// <summary>
        /// A null row is rejected here, so the properties always have a row to read from.
        /// </summary>
        public OrgUnitEconomyCategory(DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            _rowCache = dataRow;
        }

        public static OrgUnitEconomyCategory GetOrgUnitEconomyCategory(Guid id)
        {
            string strSql = "Select * From Org_UnitEconomyCategory Where ID = ?";
            DataTable dataTable;
            // The parameter binds to the positional ? in the SQL; only the first returned row is
            // wrapped.
            DbUtils.RunSelectCommand(strSql, out dataTable, DbUtils.MakeGuidInParam("@ID", id));
            if (dataTable.Rows.Count > 0)
            {
                return new OrgUnitEconomyCategory(dataTable.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        public Guid ID
        {
            get
            {
                // Parses the column's string form, so a DBNull ID (which becomes an empty string)
                // or any non-GUID text makes the Guid constructor throw FormatException.
                return new Guid(this._rowCache["ID"].ToString());
            }
        }
        public string Name
        {
            get
            {
                return this._rowCache["Name"].ToString();
            }
        }
        public string Code
        {
            get
            {
                return this._rowCache["Code"].ToString();
            }
        }
        /// <summary>
        /// 取得所有单位经济类型
        /// </summary>
        /// <returns></returns>
        public static System.Collections.ArrayList OrgUnitEconomyCategoryList()
        {
            string strSql = "Select * From Org_UnitEconomyCategory";
            DataTable dataTable;
            DbUtils.RunSelectCommand(strSql, out dataTable);
            // An empty table yields null rather than an empty list, so callers must test for null
            // before iterating.
            if (dataTable.Rows.Count > 0)
            {
                System.Collections.ArrayList allUnitProperityCategory = new System.Collections.ArrayList();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    allUnitProperityCategory.Add(new OrgUnitEconomyCategory(dataTable.Rows[i]));
                }
                return allUnitProperityCategory;
            }
            else
            {
                return null;
            }
        }

    }
}
