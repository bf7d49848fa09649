/*
 * Wraps one row of the REC_TRM_Conclusion table as a read-only object. Its ID, Name and Index
 * properties convert that row's columns through DbUtils on every read. Instances come from the
 * static methods, which query the table and wrap each returned row. The constructor is internal,
 * so code in other assemblies cannot build one from an arbitrary row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    /// <summary>
    /// 试用结论。
    /// </summary>
    public class TRMConclusion
    {

        /// <summary>
        /// The row is held by reference, not copied, so the properties always show its current
        /// contents.
        /// </summary>
        protected DataRow _rowCache;

        internal TRMConclusion(DataRow dataRow)
        {
            // Because null is rejected here, the property getters can index the row without a
            // check.
            if (dataRow == null)
                throw new ArgumentNullException();

            _rowCache = dataRow;
        }
        #region Public Property

        public Int32 Id
        {
            get 
            {
                return DbUtils.GetInt32Value(_rowCache["ID"]);
            }
        }

        public String Name 
        {
            get
            {
                return DbUtils.GetStringValue(_rowCache["Name"]);
            }
        }
        public Int32 Index
        {
            get
            {
                return DbUtils.GetInt32Value(_rowCache["Index_"]);
            }
        }
        #endregion
        #region Public Static Method

        public static TRMConclusion GetTRMConclusion(Int32 id)
        {
            DataTable dataTable = GetTRMConclusionDB(id);
            // An unknown id gives an empty table and so a null result, which callers must test
            // for.
            if (dataTable.Rows.Count > 0)
            {
                return new TRMConclusion(dataTable.Rows[0]);
            }
            else
            {
                return null;
            }
        }
        #endregion


        #region DataBase Operation
        private static DataTable GetTRMConclusionDB(Int32 id)
        {
            string strSql = string.Concat(@"Select * From REC_TRM_Conclusion 
							Where ID=", id);
            DataTable dataTable;
            DbUtils.RunSelectCommand(strSql, out dataTable);
            return dataTable;
        }

       
   
        /// <summary>
        /// 获取所有试用结论
        /// </summary>
         /// <returns></returns>
        public static ArrayList GetTRMConclusionList()
        {
            string strSql;
            DataTable dataTable;
            ArrayList objArrayList = new ArrayList();
            // Rows come back in ascending Index_ order, so list position follows each item's
            // Index. An empty table yields an empty list, never null.
            strSql = @"Select * From REC_TRM_Conclusion Order By index_";
            DbUtils.RunSelectCommand(strSql, out dataTable);
            foreach (DataRow dr in dataTable.Rows)
            //提供试用结论列表
            {
                objArrayList.Add(new TRMConclusion(dr));
            }
            return objArrayList;
        }
        #endregion

    }
}
