/*
 * Reads 职种 records from the Org_UnitTrade table. Each instance keeps one DataRow and answers every
 * property from that cached row without querying again. Both static lookups run a select through
 * DbUtils and wrap the rows they get back.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{

    [Serializable]
    public class OrgUnitTrade
    {
        /// <summary>
        /// Row the instance was built from; no member here writes back to it.
        /// </summary>
        private DataRow _rowCache;

        public OrgUnitTrade(DataRow dataRow)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }
            _rowCache = dataRow;
        }

        /// <summary>
        /// 根据ID获取职种
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>返回职种，不存在时返回null</returns>
        public static OrgUnitTrade GetOrgUnitTrade(Guid id)
        {
            string strSql = "Select * From Org_UnitTrade Where ID = ?";
            DataTable dataTable;
            DbUtils.RunSelectCommand(strSql, out dataTable, DbUtils.MakeGuidInParam("@ID", id));
            // Only the first matching row is used, and no match gives null rather than an
            // exception.
            if (dataTable.Rows.Count > 0)
            {
                return new OrgUnitTrade(dataTable.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        #region 属性

        /// <summary>
        /// 获取职种ID
        /// </summary>
        public Guid ID
        {
            // The value goes through ToString and is parsed again, so a DBNull ID becomes an empty
            // string and new Guid throws FormatException.
            get { return new Guid(_rowCache["ID"].ToString()); }
        }

        /// <summary>
        /// 获取职种名称
        /// </summary>
        public string Name
        {
            // A DBNull column turns into an empty string here, and the same holds for Code.
            get { return _rowCache["Name"].ToString(); }
        }

        /// <summary>
        /// 职种编码
        /// </summary>
        public string Code
        {
            get { return _rowCache["Code"].ToString(); }
        }
        #endregion 属性

        /// <summary>
        /// 获取职种列表
        /// </summary>
        /// <returns></returns>
        public static ArrayList OrgUnitTradeList()
        {
            string strSql = "Select * From Org_UnitTrade";
            DataTable dataTable;
            DbUtils.RunSelectCommand(strSql, out dataTable);
            // An empty table returns null rather than an empty list, so callers must test for null
            // before iterating.
            if (dataTable.Rows.Count > 0)
            {
                ArrayList list = new ArrayList();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    list.Add(new OrgUnitTrade(dataTable.Rows[i]));
                }
                return list;
            }
            else
            {
                return null;
            }
        }
    }
}
